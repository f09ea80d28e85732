/*
 * Turns a Flowgorithm program into Perl source text. The constructor starts generation at once,
 * and the overrides below each emit Perl lines for one statement kind through Add at an indent
 * level. Nested bodies go back through CreateBlock, one level deeper. Expression methods return
 * GenerateExp values that carry text, a precedence level and a result type, and they nest by
 * calling GetExp on their operands. Statements that are still incomplete become commented
 * placeholders rather than runnable Perl. Helper subs for sign and toFixed are written only when
 * GlobalUsage flags them.
 */
using System;
using System.Collections.Generic;
using Flowgorithm.Exp;
using Flowgorithm.Stm;
using Flowgorithm.Util;

namespace Flowgorithm
{
  /// <summary>
  /// Perl code generation class
  /// </summary>
  public class GeneratorPerl : CodeGenerator
  {
    /// <summary>
    /// Generation runs inside the constructor, so the output is built as soon as the object exists
    /// and before any caller touches it.
    /// </summary>
    public GeneratorPerl(Flowgorithm.Stm.Program program)
    {
      // create the program right away
      Generate(program);
    }

    /// <summary>
    /// Perl keywords
    /// </summary>
    private static readonly string[] PerlKeywords = new string[] { };

    /// <summary>
    /// List of keywords for this language
    /// </summary>
    public override string[] Keywords { get { return PerlKeywords; } }

    /// <summary>
    /// Perl identifiers are case-sensitive, so names differing only by case stay distinct.
    /// </summary>
    public override bool CaseSensitive { get { return true; } }

    public override void CreateStart()
    {
      Add(0, "#!/usr/bin/perl");
      Add(0, "use strict;");
      Add(0, "use warnings;");
      Add(0, "use Math::Trig;");
      Add(0, "");

      // create the sign method if needed
      if (GlobalUsage.Sign)
      {
        // The sub's return statements have no semicolons, which Perl accepts because each is the
        // last statement in its block.
        Add(0, "# Perl lacks a sign function. This code implements it.");
        Add(0, "sub sign {");
        Add(1, "my ($value) = @_;");
        Add(1, "");
        Add(1, "if ($value == 0) {");
        Add(2, "return 0");
        Add(1, "}");
        Add(1, "elsif ($value < 0) {");
        Add(2, "return -1");
        Add(1, "}");
        Add(1, "else {");
        Add(2, "return 1");
        Add(1, "}");
        Add(0, "}");
        Add(0, "");
      }
      // sprintf's %0.*f takes the precision from the argument list before the value, so
      // toFixed(3.14159, 2) yields "3.14".
      if (GlobalUsage.ToFixed)
      {
        Add(0, "sub toFixed {");
        Add(1, "my ($value, $digits) = @_;");
        Add(1, "return sprintf(\"%0.*f\", $digits, $value);");
        Add(0, "}");
        Add(0, "");
      }
    }

    /// <summary>
    /// Perl needs no closing wrapper, so nothing is emitted after the functions.
    /// </summary>
    public override void CreateEnd()
    {
    }

    /// <summary>
    /// The main body is emitted at indent 0 as top-level script code, with no sub around it.
    /// </summary>
    public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
    {
      CreateBlock(mapping, 0, function.Body);
    }

    public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
    {
      Add(function, 0, "sub " + mapping[function.Name].NewName + " {");
      // create alias to arguments passed
      if (function.Parameters.Count >= 1)
      {
        // Copies the incoming @_ list into lexical variables named by getParameters. A function
        // with no parameters skips this line and the blank line after it.
        Add(function, 1, "my (" + getParameters(mapping, function.Parameters) + ") = @_;");
        Add(1, "");
      }
      CreateBlock(mapping, 1, function.Body);
      if (function.ReturnType != Exp.BaseType.None)
      {
        Add(1, "");
        // Only non-void functions emit this line. It returns the return variable's current value
        // as the sub's last statement.
        Add(function, 1, "return $" + mapping[function.ReturnVariable].NewName);
      }
      Add(function, 0, "}");
    }

    /// <summary>
    /// Format for renaming a name that conflicts, so a conflicting name like length would become
    /// length_value.
    /// </summary>
    public override string VariableConflictFormat { get { return "{0}_value"; } }

    /// <summary>
    /// function to get the name of the variable, handling reserved words
    /// </summary>
    /// <param name="mapping">mapping of name</param>
    /// <param name="name">name of variable</param>
    /// <param name="subscripts">parameter for arrays</param>
    public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
    {
      // simply get it and return it, nothing special to do for Perl
      string variableName = "$" + mapping[name].NewName;
      // Only a single subscript is appended. $name[i] is Perl's syntax for an element of @name, so
      // the "$" prefix stays. With zero subscripts the plain scalar name is returned.
      if (subscripts.Count == 1)
      {
        variableName = variableName + "[" + GetExp(mapping, subscripts).Text + "]";
      }
      return new GenerateExp(variableName, 0, mapping[name].Type);
    }

    /// <summary>
    /// Get code to handle parameters of the given user function
    /// </summary>
    /// <param name="parameters">function definition</param>
    /// <returns>arguments</returns>
    private string getParameters(NameMapList mapping, Flowgorithm.Exp.ParameterList parameters)
    {
      // Builds a comma-separated list such as "$a, @b, $c". Array parameters take the @ sigil and
      // scalars take $.
      int i;
      string arguments = "";
      for (i = 0; i < parameters.Count; i++)
      {
        NameMap map = mapping[parameters[i].Name];
        // comma if not the first parameter
        if (i > 0)
        {
          arguments = arguments + ", ";
        }
        // check for reference
        if (parameters[i].IsArray)
          arguments = arguments + "@" + map.NewName;
        else
          arguments = arguments + "$" + map.NewName;
      }
      return arguments;
    }

    /// <summary>
    /// The target text comes from GetVariable, so array elements become $name[index].
    /// </summary>
    public override void CreateAssign(NameMapList Mapping, int Indent, Assign item)
    {
      if (item.IsIncomplete())
      {
        Add(item, Indent, "# variable = value;");
      }
      else
      {
        // get the expression
        var exp = GetExp(Mapping, item.Expression);

        // generate code
        Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + exp.Text + ";");
      }
    }

    public override void CreateCall(NameMapList Mapping, int Indent, Call item)
    {
      if (item.IsIncomplete())
      {
        Add(item, Indent, "# call();");
      }
      else
      {
        // The argument list is generated as one expression list, so its text is already
        // comma-separated.
        Add(item, Indent, Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ");");
      }
    }

    public override void CreateComment(int indent, Comment item)
    {
      // Each line of a multi-line comment gets its own "#" prefix, because Perl has no block
      // comment syntax.
      string[] lines = item.Text.Split(new char[] { '\n' });
      for (int i = 0; i < lines.Length; i++)
      {
        Add(item, indent, "# " + cleanString(lines[i]));
      }
    }

    public override void CreateDeclare(NameMapList mapping, int indent, Stm.Declare item)
    {
      // Any exception while building the declaration, such as one raised while generating the
      // array size expression, is caught and replaced with a placeholder comment.
      try
      {
        if (item.IsIncomplete())
        {
          Add(item, indent, "# my variable;");
        }
        else
        {
          if (item.IsArray)
          {
            // Arrays are pre-filled with the list 0..size-1, so a size of 5 creates (0..4) with
            // five elements. The size may be any expression.
            Add(item, indent, "my @" + mapping[item.VariableName].NewName + " = (0..(" + GetExp(mapping, item.ArraySize).Text + ") - 1);");
          }
          else
          {
            // Scalars are declared without a value, so they start as undef until assigned or read.
            Add(item, indent, "my $" + mapping[item.VariableName].NewName + ";");
          }
        }
      }
      catch
      {
        Add(item, indent, "# my variable (array size bad)");
      }
    }

    /// <summary>
    /// Perl's do { } while runs the body once before testing the condition, which matches a
    /// post-test loop.
    /// </summary>
    public override void CreateDo(NameMapList Mapping, int Indent, DoLoop item)
    {
      if (item.IsIncomplete())
      {
        Add(item, Indent, "# do {");
        CreateBlock(Mapping, Indent + 1, item.Body);
        Add(item, Indent, "# } while expression;");
      }
      else
      {
        // build code
        Add(item, Indent, "do {");
        CreateBlock(Mapping, Indent + 1, item.Body);
        Add(item, Indent, "} while " + GetExp(Mapping, item.Condition).Text + ";");
      }
    }

    /// <summary>
    /// The loop variable's mapped name is looked up before the completeness check, so it is
    /// resolved even for incomplete loops.
    /// </summary>
    public override void CreateFor(NameMapList Mapping, int Indent, Flowgorithm.Stm.ForLoop item)
    {
      NameMap map = Mapping[item.Variable];

      if (item.IsIncomplete())
      {
        // build code
        Add(item, Indent, "# for (;;) {");
        CreateBlock(Mapping, Indent + 1, item.Body);
        Add(item, Indent, "# }");
      }
      else
      {
        // build code
        switch (item.Direction)
        {
          case LoopDirection.Increasing:
            // Increasing loops test with <= and add the step. For example, start 1, end 10 and
            // step 2 visit 1, 3, 5, 7 and 9.
            Add(item, Indent, "for ($" + map.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; $" + map.NewName + " <= " + GetExp(Mapping, item.EndExpression).Text + " ; $" + map.NewName + " += " + GetExp(Mapping, item.StepExpression).Text + ") {");
            break;
          case LoopDirection.Decreasing:
            // Decreasing loops test with >= and subtract the step. The step expression is
            // therefore a positive amount to take away.
            Add(item, Indent, "for ($" + map.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; $" + map.NewName + " >= " + GetExp(Mapping, item.EndExpression).Text + " ; $" + map.NewName + " -= " + GetExp(Mapping, item.StepExpression).Text + ") {");
            break;
        }
        CreateBlock(Mapping, Indent + 1, item.Body);
        Add(item, Indent, "}");
      }
    }

    public override void CreateIf(NameMapList Mapping, int Indent, Flowgorithm.Stm.IfBranch item)
    {
      if (item.IsIncomplete())
      {
        // build code
        Add(item, Indent, "# if (expression) {");
        CreateBlock(Mapping, Indent + 1, item.TrueBlock);
        // The else branch is written only when the false block has statements. Otherwise a single
        // closing brace ends the if.
        if (item.FalseBlock.Count >= 1)
        {
          Add(item, Indent, "# }");
          Add(item, Indent, "# else {");
          CreateBlock(Mapping, Indent + 1, item.FalseBlock);
        }
        Add(item, Indent, "# }");
      }
      else
      {
        // build code
        Add(item, Indent, "if (" + GetExp(Mapping, item.Condition).Text + ") {");
        CreateBlock(Mapping, Indent + 1, item.TrueBlock);
        if (item.FalseBlock.Count >= 1)
        {
          // The closing brace and the else go on separate lines.
          Add(item, Indent, "}");
          Add(item, Indent, "else {");
          CreateBlock(Mapping, Indent + 1, item.FalseBlock);
        }
        Add(item, Indent, "}");
      }
    }

    public override void CreateInput(NameMapList Mapping, int Indent, Input item)
    {
      if (item.IsIncomplete())
      {
        // The placeholder keeps the shape of a read followed by chomp.
        Add(item, Indent, "# variable = chomp(<>);");
        Add(item, Indent, "# chomp(variable);");
      }
      else
      {
        // build code
        string variableName = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
        // <> reads one line, including its newline, from standard input or from files named on the
        // command line. chomp then strips the trailing line ending.
        Add(item, Indent, variableName + " = <>;");
        Add(item, Indent, "chomp(" + variableName + ");");
      }
    }

    public override void CreateOutput(NameMapList Mapping, int Indent, Output item)
    {
      if (item.IsIncomplete())
      {
        Add(item, Indent, "# print expression;");
      }
      else
      {
        // build code
        Add(item, Indent, "print " + GetExp(Mapping, item.Expression).Text + ", \"\\n\";");
      }
    }

    public override void CreateWhile(NameMapList Mapping, int Indent, Flowgorithm.Stm.WhileLoop item)
    {
      if (item.IsIncomplete())
      {
        // build code
        Add(item, Indent, "# while (expression) {");
        CreateBlock(Mapping, Indent + 1, item.Body);
        Add(item, Indent, "# }");
      }
      else
      {
        // build code
        Add(item, Indent, "while (" + GetExp(Mapping, item.Condition).Text + ") {");
        CreateBlock(Mapping, Indent + 1, item.Body);
        Add(item, Indent, "}");
      }
    }

    /// <summary>
    /// Generates each argument first, at most two, and then substitutes their text into a Perl call
    /// pattern. The result is returned as a self-contained term with precedence MAX and the type
    /// chosen for that function.
    /// </summary>
    public override GenerateExp GetFunction(NameMapList mapping, Func func)
    {
      string format = "";
      BaseType type = BaseType.None;
      ExpressionList parameters;
      GenerateExp p1 = new GenerateExp();
      GenerateExp p2 = new GenerateExp();

      parameters = func.Arguments;
      if (parameters.Count >= 1)
      {
        p1 = GetExp(mapping, parameters[0]);
      }
      if (parameters.Count >= 2)
      {
        p2 = GetExp(mapping, parameters[1]);
      }

      switch (func.ID)
      {
        case ExpID.Abs:
          format = "abs({0})";
          type = BaseType.Real;
          break;
        case ExpID.ArcCos:
          format = "acos({0})";
          type = BaseType.Real;
          break;
        case ExpID.ArcSin:
          format = "asin({0})";
          type = BaseType.Real;
          break;
        case ExpID.ArcTan:
          format = "atan({0})";
          type = BaseType.Real;
          break;
        case ExpID.Char:
          // substr with a length of 1 picks one character at a zero-based offset.
          format = "substr({0}, {1}, 1)";
          type = BaseType.String;
          break;
        case ExpID.Cos:
          format = "cos({0})";
          type = BaseType.Real;
          break;
        case ExpID.ToFixed:
          format = "toFixed({0}, {1})";
          type = BaseType.String;
          break;
        case ExpID.Int:
          // Perl's int drops the fractional part toward zero, so int(-2.7) gives -2.
          format = "int({0})";
          type = BaseType.Real;
          break;
        case ExpID.Len:
          format = "length({0})";
          type = BaseType.Integer;
          break;
        case ExpID.Log:
          format = "log({0})";
          type = BaseType.Real;
          break;
        case ExpID.Log10:
          // Perl's log is natural, so base 10 uses the ratio of logs: log(1000)/log(10) is 3. The
          // outer parentheses keep the quotient whole when it is embedded.
          format = "(log({0})/log(10))";
          type = BaseType.Real;
          break;
        case ExpID.Pi:
          format = "pi";
          type = BaseType.Real;
          break;
        case ExpID.Random:
          // rand(n) gives a real value in [0, n), so int(rand(6)) yields an integer from 0 to 5.
          format = "int(rand({0}))";
          type = BaseType.Integer;
          break;
        case ExpID.Sgn:
          format = "sign({0})";
          type = BaseType.Integer;
          break;
        case ExpID.Sin:
          format = "sin({0})";
          type = BaseType.Real;
          break;
        case ExpID.Size:
          // An array in scalar context gives its element count. The text comes from the operand's
          // generated code, so "$list" becomes "scalar(@list)".
          format = "scalar(@" + p1.Text.TrimStart('$') + ")";
          type = BaseType.Integer;
          break;
        case ExpID.Sqrt:
          format = "sqrt({0})";
          type = BaseType.Real;
          break;
        case ExpID.Tan:
          format = "tan({0})";
          type = BaseType.Real;
          break;
        case ExpID.ToChar:
          format = "chr({0})";
          type = BaseType.String;
          break;
        case ExpID.ToCode:
          format = "ord({0})";
          type = BaseType.Integer;
          break;
        case ExpID.ToInteger:
          // These conversions pass the operand through unchanged and only relabel its type,
          // because Perl scalars convert between numbers and strings as needed.
          format = "{0}";
          type = BaseType.Integer;
          break;
        case ExpID.ToReal:
          format = "{0}";
          type = BaseType.Real;
          break;
        case ExpID.ToString:
          format = "{0}";
          type = BaseType.String;
          break;
        default:
          throw new Exception(func.ID + " was not handled");
      }
      // String.Format ignores unused arguments, so one-argument and zero-argument formats can
      // still receive both p1 and p2.
      return new GenerateExp(String.Format(format, p1.Text, p2.Text), MAX, type);
    }

    /// <summary>
    /// Precedence levels run from 1 for ||, 2 for &amp;&amp;, 3 for equality and 4 for ordering, to
    /// 5 for + - and ., 6 for * / % and 8 for **. Each level is passed to ParanLeft and ParanRight
    /// on the operands and stored on the result for the enclosing expression.
    /// </summary>
    public override GenerateExp GetBinary(NameMapList mapping, BinaryOperator binary)
    {
      int precedence = 0;
      GenerateExp str = new GenerateExp();
      string format = "";
      GenerateExp left, right;
      BaseType type = BaseType.None;

      left = GetExp(mapping, binary.Left);
      right = GetExp(mapping, binary.Right);

      switch (binary.ID)
      {
        case OperID.Or:
          precedence = 1;
          format = "{0} || {1}";
          type = BaseType.Boolean;
          break;
        case OperID.And:
          precedence = 2;
          format = "{0} && {1}";
          type = BaseType.Boolean;
          break;
        case OperID.Equal:
          precedence = 3;
          type = BaseType.Boolean;
          // Perl has separate string comparison operators. If either side is a string, eq, ne, lt,
          // le, gt and ge are used, so "10" and "9" compare as text rather than as numbers.
          if (left.IsString || right.IsString)
          {
            format = "{0} eq {1}";
          }
          else
          {
            format = "{0} == {1}";
          }
          break;
        case OperID.NotEqual:
          precedence = 3;
          type = BaseType.Boolean;
          if (left.IsString || right.IsString)
          {
            format = "{0} ne {1}";
          }
          else
          {
            format = "{0} != {1}";
          }
          break;
        case OperID.LessThan:
          precedence = 4;
          format = (left.IsString || right.IsString) ? "{0} lt {1}" : "{0} < {1}";
          type = BaseType.Boolean;
          break;
        case OperID.LessEqualThan:
          precedence = 4;
          format = (left.IsString || right.IsString) ? "{0} le {1}" : "{0} <= {1}";
          type = BaseType.Boolean;
          break;
        case OperID.GreaterThan:
          precedence = 4;
          format = (left.IsString || right.IsString) ? "{0} gt {1}" : "{0} > {1}";
          type = BaseType.Boolean;
          break;
        case OperID.GreaterEqualThan:
          precedence = 4;
          format = (left.IsString || right.IsString) ? "{0} ge {1}" : "{0} >= {1}";
          type = BaseType.Boolean;
          break;
        case OperID.Concatenate:
          // Concatenation shares level 5 with addition and subtraction, just as Perl's . shares
          // precedence with + and -.
          precedence = 5;
          format = "{0} . {1}";
          type = BaseType.String;
          break;
        case OperID.Add:
          precedence = 5;
          format = "{0} + {1}";
          // Arithmetic results are typed Real regardless of operand types.
          type = BaseType.Real;
          break;
        case OperID.Substract:
          precedence = 5;
          format = "{0} - {1}";
          type = BaseType.Real;
          break;
        case OperID.Multiply:
          precedence = 6;
          format = "{0} * {1}";
          type = BaseType.Real;
          break;
        case OperID.Divide:
          precedence = 6;
          format = "{0} / {1}";
          type = BaseType.Real;
          break;
        case OperID.Mod:
          precedence = 6;
          format = "{0} % {1}";
          type = BaseType.Real;
          break;
        case OperID.Power:
          // Level 8 sits above the unary level 7, matching Perl, where ** binds tighter than unary
          // minus. So -2 ** 2 evaluates to -4.
          precedence = 8;
          format = "{0} ** {1}";
          type = BaseType.Real;
          break;
        default:
          throw new Exception(binary.GetType().Name + " was not handled");
      }
      return new GenerateExp(String.Format(format, left.ParanLeft(precedence), right.ParanRight(precedence)), precedence, type);
    }

    public override GenerateExp GetUnary(NameMapList mapping, Exp.UnaryOperator unary)
    {
      int precedence = 0;
      GenerateExp str = new GenerateExp();
      string format = "";
      GenerateExp operand;
      BaseType type = BaseType.None;

      operand = GetExp(mapping, unary.Operand);

      switch (unary.ID)
      {
        case OperID.Negative:
          precedence = 7;
          format = "-{0}";
          // Negation keeps the operand's type, while ! always yields Boolean.
          type = operand.Type;
          break;
        case OperID.Not:
          precedence = 7;
          format = "! {0}";
          type = BaseType.Boolean;
          break;
        default:
          throw new Exception(unary.GetType().Name + " was not handled");
      }
      return new GenerateExp(String.Format(format, operand.ParanUnary(precedence)), precedence, type);
    }

    public override GenerateExp GetInstance(NameMapList mapping, Flowgorithm.Exp.Instance instance)
    {
      GenerateExp str;
      switch (instance.Type)
      {
        case BaseType.String:
        case BaseType.Character:
          // Strings and characters go through toStringLiteral with a double quote as the delimiter
          // and replacements for single quotes and backslashes.
          str = new GenerateExp(toStringLiteral(instance.ToString(), "\"", new Replace('\'', @"\'"), new Replace('\\', @"\\")), MAX, instance.Type);
          break;
        case BaseType.Boolean:
          // Perl has no boolean literals, so true and false become 1 and 0. They are typed
          // Integer, not Boolean.
          str = new GenerateExp(instance.ToBoolean() ? "1" : "0", MAX, BaseType.Integer);
          break;
        default:
          str = new GenerateExp(instance.ToString(), MAX, instance.Type);
          break;
      }
      return str;
    }
  }
}
