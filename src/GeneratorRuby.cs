/*
 * Turns a parsed flowchart program into Ruby source text. The constructor calls `Generate`, and
 * the `CreateX` overrides of `CodeGenerator` add lines through `Add` at an indentation level,
 * using `CreateBlock` to recurse into nested bodies. Expressions are built as `GenerateExp` values
 * that carry text, a precedence level and a result type. The parent binary or unary operator uses
 * that precedence to decide on parentheses. Incomplete statements are written as Ruby comments.
 * Helper functions appear in the header only when `GlobalUsage` shows the program uses them.
 */
using System;

using NameMapList = System.Collections.Generic.List<Flowgorithm.NameMap>;

using Exp = Flowgorithm.Expressions;
using Stm = Flowgorithm.Statements;

namespace Flowgorithm
{
	/// <summary>
	/// Generates Ruby source code from a program.
	/// </summary>
	public class GeneratorRuby : CodeGenerator
	{

		#region Reserved Words
		
		// These are the Ruby reserved words which might conflict with
		// user's variable names. This is not an exhaustive list; only
		// those which we expect could plausibly be the chosen name,
		// although they might be appropriate otherwise.
		//
		private static readonly string[] RubyKeywords = {
			"BEGIN", "END", "alias", "and", "begin", "break", "case", "class",
			"def", "defined?", "do", "else", "elsif", "end", "ensure", "false",
			"for", "if", "in", "module", "next", "nil", "not", "or", "redo",
			"rescue", "retry", "return", "self", "super", "then", "true",
			"undef", "unless", "until", "when", "while", "yield",
            // Some functions defined in Ruby
			"rand",
		};
		/// <summary>
		/// Gives the `CodeGenerator` base the reserved names above, including the Ruby function
		/// `rand`, which `GetFunction` emits for Random.
		/// </summary>
		public override string[] Keywords {
			get { return RubyKeywords; }
		}

		#endregion Reserved Words

		#region Constructor

		public GeneratorRuby(Stm.Program program)
		{
			// Generation runs inside the constructor, so every override below runs before the
			// constructor returns.
			Generate(program);
		}

		#endregion Constructor

		#region Create Statements

		public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
		{
			// The `# Main` label is added only when there is more than one function. The main body
			// is written at indent 0 as top-level script, with no `def` around it.
			if (program.FunctionCount > 1)
				Add(function, 0, "# Main");
			CreateBlock(mapping, 0, function.Body);
		}

		public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
		{
			// The two cases share the header and body. A function with a return type also gets a
			// blank line and a `return` of its mapped return variable before `end`.
			switch (function.ReturnType)
			{
				case Exp.BaseType.None:
					Add(function, 0, "def " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
					CreateBlock(mapping, 1, function.Body);
					Add(function, 0, "end");
					break;
				default:
					Add(function, 0, "def " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
					CreateBlock(mapping, 1, function.Body);
					Add(2, "");
					Add(function, 1, "return " + mapping[function.ReturnVariable].NewName);
					Add(function, 0, "end");
					break;
			}
		}

		/// <summary>
		/// Joins the mapped parameter names with `", "`. An empty parameter list gives `""`, which
		/// produces `def name()`. For example, parameters `a` and `b` give `a, b`.
		/// </summary>
		protected string getParameters(NameMapList Mapping, Exp.ParameterList Parameters)
		{
			int i;
			string result = "";
			for (i = 0; i < Parameters.Count; i++)
			{
				NameMap mapping = Mapping[Parameters[i].Name];
				if (i > 0)
					result += ", ";
				result += mapping.NewName;
			}
			return result;
		}

		/// <summary>
		/// Add code to the header
		/// </summary>
		public override void CreateStart()
		{
			// `include Math` lets the unqualified `PI` emitted by `GetFunction` resolve.
			Add(0, "include Math");
			Add(0, "");

			// Emitted only when the program uses ToFixed. The format uses `*` to take the
			// precision from `digits`, so `toFixed(3.14159, 2)` gives `"3.14"`.
			if (GlobalUsage.ToFixed)
			{
				Add(0, "def toFixed(value, digits)");
				Add(1, "return \"%0.*f\" % [digits, value]");
				Add(0, "end");
				Add(0, "");
			}

			// Emitted only when Sgn is used. It returns -1, 0 or 1 and matches the `sgn({0})`
			// template in `GetFunction`.
			if (GlobalUsage.Sign)
			{
                Add(0, "# Ruby lacks a sign function. This code implements it.");
				Add(0, "def sgn(value)");
                Add(1, "if value == 0");
                Add(2, "return 0");
                Add(1, "elsif value < 0");
                Add(2, "return -1");
                Add(1, "else");
                Add(2, "return 1");
                Add(1, "end");
                Add(0, "end");
				Add(0, "");
			}

		}

		/// <summary>
		/// Add code to the footer
		/// </summary>
		public override void CreateEnd()
		{
		}

		/// <summary>
		/// Create source code statements. Assign a value to a variable.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent">Indentation increment</param>
		/// <param name="Item">Assignment Statement</param>
		public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
		{
			NameMap left = Mapping[item.VariableName];
			GenerateExp temp = GetExp(Mapping, item.Expression);
			// The expression is built before this check, but an incomplete assignment only emits a
			// placeholder comment.
			if (item.IsIncomplete())
			{
				Add(item, Indent, "# variable = expression");
				return;
			}
			// `GetVariable` builds the assignment target, including any array subscript.
			Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + temp.Text);
		}

		/// <summary>
		/// Call a library procedure.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item)
		{
			if (item.IsIncomplete())
			{
				Add(item, Indent, "# call()");
				return;
			}
			// The whole argument list is rendered as one expression text inside the parentheses.
			Add(item, Indent, Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ")");
		}

		/// <summary>
		/// Add a comment to the source code at the specified indentation level.
		/// </summary>
		/// <param name="indent"></param>
		/// <param name="item"></param>
		public override void CreateComment(int indent, Stm.Comment item)
		{
			// Splitting on `'\n'` gives each line of a multi-line comment its own `# ` prefix.
			string[] commentLines = item.Text.Split('\n');
			for (int i = 0; i < commentLines.Length; i++)
				Add(item, indent, "# " + cleanString(commentLines[i]));
		}

		/// <summary>
		/// Declare a variable. In Ruby only arrays need to be created.
		/// </summary>
		/// <param name="mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateDeclare(NameMapList mapping, int Indent, Stm.Declare item)
		{
			// Scalars need no declaration in Ruby, so only complete array declarations emit code.
			// For example, a declared size of 10 gives `x = Array.new(10)`.
			if (!(item.IsIncomplete()) && item.ArraySize.Count > 0)
				Add(item, Indent, mapping[item.VariableName].NewName + " = Array.new(" + GetExp(mapping, item.ArraySize) + ")");
		}

		/// <summary>
		/// Create a begin/end while loop, Ruby style syntax.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
		{
			if (item.IsIncomplete())
			{
				// Even when incomplete, the body is still generated as real code between commented
				// markers.
				Add(item, Indent, "# begin");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "# end while");
				return;
			}
			// `begin ... end while` runs the body once before testing the condition, matching a do
			// loop.
			Add(item, Indent, "begin");
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "end while (" + GetExp(Mapping, item.Condition).Text + ")");
		}

		/// <summary>
		/// Create this iterative loop using Ruby style syntax.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
		{
			NameMap variable = Mapping[item.Variable];
			if (item.IsIncomplete())
			{
				Add(item, Indent, "# for variable in first..last");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "# end");
				return;
			}
			
			// The step text is compared as a string, so only a literal `1` counts as the default
			// step.
			string stepSize = GetExp(Mapping, item.StepExpression).Text;
			
			string text;
			text = "for "
				+ variable.NewName
                + " in ("
				+ GetExp(Mapping, item.StartExpression).Text + ".."
				+ GetExp(Mapping, item.EndExpression).Text + ")";
			// Increasing from 1 to 10 by 2 gives `for i in (1..10).step(2)`, and a step of 1
			// leaves the plain range. Decreasing always appends a negated step, so 10 down to 1 by
			// 1 gives `for i in (10..1).step(-1)`.
			switch (item.Direction)
			{
				case Stm.LoopDirection.Increasing:
                    if (stepSize != "1")
                        text += ".step(" + stepSize + ")";
                    break;
				case Stm.LoopDirection.Decreasing:
					text += ".step(-" + stepSize + ")";
					break;
			}
			Add(item, Indent, text);
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "end");
		}

		/// <summary>
		/// Create an IF/ELSE/END block using Ruby style syntax.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
		{
			if (item.IsIncomplete())
			{
				Add(item, Indent, "# if");
				CreateBlock(Mapping, Indent + 1, item.TrueBlock);
				// The `else` part is written only when the false block has at least one statement.
				if (item.FalseBlock.Count >= 1)
				{
					Add(item, Indent, "# else");
					CreateBlock(Mapping, Indent + 1, item.FalseBlock);
				}
				Add(item, Indent, "# end");
				return;
			}
			Add(item, Indent, "if " + GetExp(Mapping, item.Condition).Text);
			CreateBlock(Mapping, Indent + 1, item.TrueBlock);
			if (item.FalseBlock.Count >= 1)
			{
				Add(item, Indent, "else");
				CreateBlock(Mapping, Indent + 1, item.FalseBlock);
			}
			Add(item, Indent, "end");
		}

		/// <summary>
		/// Gets user input. User inputs type is determined by the variable passed.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
		{
			NameMap variable = Mapping[item.VariableName];
			string text;
			if (item.IsIncomplete())
			{
				text = "# variable = gets.chomp";
			}
			else
			{
				string textVariable = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
				// The conversion is chosen by the mapped variable's type. For Boolean, input is
				// true only if its lowercase form equals `true`, so `TRUE` gives true and `yes`
				// gives false. Ruby's `to_i` and `to_f` turn non-numeric text into 0.
				switch (variable.Type)
				{
					case Exp.BaseType.Boolean:
						text = textVariable + " = (gets.chomp.downcase == \"true\")";
						break;
					case Exp.BaseType.Integer:
						text = textVariable + " = gets.chomp.to_i";
						break;
					case Exp.BaseType.Real:
						text = textVariable + " = gets.chomp.to_f";
						break;
					default:
						text = textVariable + " = gets.chomp";
						break;
				}
			}
			Add(item, Indent, text);
		}

		/// <summary>
		/// Output text to the console window.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item)
		{
			if (item.IsIncomplete())
			{
                Add(item, Indent, "# puts");
				return;
			}
			// `puts` prints the rendered expression followed by a newline.
			Add(item, Indent, "puts " + GetExp(Mapping, item.Expression).Text);
		}

		/// <summary>
		/// Create while loop using Ruby style syntax.
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Indent"></param>
		/// <param name="item"></param>
		public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item)
		{
			if (item.IsIncomplete())
			{
				// Like the other incomplete loops, the body stays as code between commented
				// `while` and `end` markers.
				Add(item, Indent, " # while");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "# end");
				return;
			}
			Add(item, Indent, "while " + GetExp(Mapping, item.Condition).Text);
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "end");
		}

		#endregion Create Statements

		#region Get Expressions

		/// <summary>
		/// Return code that is equivalent to the expression
		/// </summary>
		public override GenerateExp GetFunction(NameMapList Mapping, Exp.Func Func)
		{
			// Both arguments are rendered first. A missing one stays an empty `GenerateExp`, so
			// templates that use only `{0}` still format. The result gets `MAX` precedence because
			// each template is a call, a method suffix or a constant.
			string text = "";
			Exp.BaseType type = Exp.BaseType.None;
			Exp.ExpressionList args = Func.Arguments;

			GenerateExp argument1 = new GenerateExp();
			GenerateExp argument2 = new GenerateExp();
			if (args.Count >= 1)
				argument1 = GetExp(Mapping, args[0]);
			if (args.Count >= 2)
				argument2 = GetExp(Mapping, args[1]);

			switch (Func.ID)
			{
				case Exp.ExpID.Abs: text = "{0}.abs"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.ArcCos: text = "Math.acos({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.ArcSin: text = "Math.asin({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.ArcTan: text = "Math.atan({0})"; type = Exp.BaseType.Real; break;
				// Char indexes the string. For example, arguments `s` and `2` give `s[2]`.
				case Exp.ExpID.Char: text = "{0}[{1}]"; type = Exp.BaseType.Character; break;
				case Exp.ExpID.Cos: text = "Math.cos({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.ToFixed: text = "toFixed({0}, {1})"; type = Exp.BaseType.String; break;
				case Exp.ExpID.Int: text = "{0}.floor"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.Len: text = "{0}.length"; type = Exp.BaseType.Integer; break;
				case Exp.ExpID.Log: text = "Math.log({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.Log10: text = "Math.log10({0})"; type = Exp.BaseType.Real; break;
				// `PI` depends on the `include Math` written by `CreateStart`.
				case Exp.ExpID.Pi: text = "PI"; type = Exp.BaseType.Real; break;
				// `rand(n)` with a positive integer `n` returns an integer from 0 to n-1.
				case Exp.ExpID.Random: text = "rand({0})"; type = Exp.BaseType.Integer; break;
				case Exp.ExpID.Sgn: text = "sgn({0})"; type = Exp.BaseType.Integer; break;
				case Exp.ExpID.Sin: text = "Math.sin({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.Size: text = "{0}.length"; type = Exp.BaseType.Integer; break;
				case Exp.ExpID.Sqrt: text = "Math.sqrt({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.Tan: text = "Math.tan({0})"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.ToChar: text = "{0}.chr"; type = Exp.BaseType.String; break;
				case Exp.ExpID.ToCode: text = "{0}.ord"; type = Exp.BaseType.Integer; break;
				case Exp.ExpID.ToInteger: text = "{0}.to_i"; type = Exp.BaseType.Integer; break;
				case Exp.ExpID.ToReal: text = "{0}.to_f"; type = Exp.BaseType.Real; break;
				case Exp.ExpID.ToString: text = "{0}.to_s"; type = Exp.BaseType.String; break;
				default:
					// Any function ID missing from this switch throws rather than producing
					// partial output.
					throw new Exception(Func.ID + " was not handled");
			}
			return new GenerateExp(String.Format(text, argument1.Text, argument2.Text), MAX, type);
		}

		/// <summary>
		/// Returns code that is equivalent to the binary expression
		/// </summary>
		/// <param name="Mapping"></param>
		/// <param name="Binary"></param>
		/// <returns></returns>
		public override GenerateExp GetBinary(NameMapList Mapping, Exp.BinaryOperator Binary)
		{
			// Levels run from 1 (`||`) to 8 (`**`), and a higher number binds tighter. Unary
			// operators sit at 7 in `GetUnary`, between multiplication and power.
			int precedence = 0;
			string text = "";
			GenerateExp left, right;
			Exp.BaseType type = Exp.BaseType.None;

			/* links:			http://www.ruby-doc.org/core-1.8.7/Math.html
			 * precedence:		http://www.ruby-doc.org/docs/ProgrammingRuby/html/language.html
			 * hex and octal:   http://www.ruby-doc.org/docs/ProgrammingRuby/html/tut_literals.html
			 * 
			*/

			left = GetExp(Mapping, Binary.Left);	// Get left hand side formula expression
			right = GetExp(Mapping, Binary.Right);  // Get right hand side formula expression

			// Each case sets a `String.Format` template with `{0}` for the left operand and `{1}`
			// for the right. Multiply with an Add on the left gives `(a + b) * c`, because the
			// left operand's level 5 is below 6.
			switch (Binary.ID)
			{
				case Exp.OperID.Or:
					precedence = 1; text = "{0} || {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.And:
					precedence = 2; text = "{0} && {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.Equal:
					precedence = 3; text = "{0} == {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.NotEqual:
					precedence = 3; text = "{0} != {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.LessThan:
					precedence = 4; text = "{0} < {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.LessEqualThan:
					precedence = 4; text = "{0} <= {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.GreaterThan:
					precedence = 4; text = "{0} > {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.GreaterEqualThan:
					precedence = 4; text = "{0} >= {1}"; type = Exp.BaseType.Boolean;
					break;
				case Exp.OperID.Concatenate:
					// Concatenate builds its template through `coerce`, so an operand that is not
					// already a String gets `.to_s`. For example, `"Total: "` joined with an
					// Integer `n` gives `"Total: " + n.to_s`.
					precedence = 5; text = coerce(0, left, Exp.BaseType.String) + " + " + coerce(1, right, Exp.BaseType.String); type = Exp.BaseType.String;
					break;
				case Exp.OperID.Add:
					precedence = 5; text = "{0} + {1}"; type = Exp.BaseType.Real;
					break;
				case Exp.OperID.Substract:
					precedence = 5; text = "{0} - {1}"; type = Exp.BaseType.Real;
					break;
				case Exp.OperID.Multiply:
					precedence = 6; text = "{0} * {1}"; type = Exp.BaseType.Real;
					break;
				case Exp.OperID.Divide:
					precedence = 6; text = "{0} / {1}"; type = Exp.BaseType.Real;
					break;
				case Exp.OperID.Mod:
					precedence = 6; text = "{0} % {1}"; type = Exp.BaseType.Real;
					break;
				case Exp.OperID.Power:
					precedence = 8; text = "{0} ** {1}"; type = Exp.BaseType.Real;
					break;
				default:
					throw new Exception(Binary.GetType().Name + " was not handled");
			}

			// ParanLeft and ParanRight will add parenthesis to preserve math logic. For example 10 / (1 + 3).
			return new GenerateExp(String.Format(text, left.ParanLeft(precedence), right.ParanRight(precedence)), precedence, type);
		}

		/// <summary>
		/// Returns a format placeholder such as `{1}`, not code. It is left unchanged when
		/// `required` is `None` or the operand already has the required type. Otherwise Integer,
		/// Real and Boolean targets append `.to_f`, and String appends `.to_s`. A non-atomic
		/// operand is wrapped, as in `({1}).to_s`, so the conversion applies to the whole
		/// expression.
		/// </summary>
		private string coerce(int placeHolder, GenerateExp current, Exp.BaseType required)
		{
			string number = "{" + placeHolder + "}";
			if (required != Exp.BaseType.None)
				if (current.Type != required)
				{
					switch (required)
					{
						case Exp.BaseType.Integer:
						case Exp.BaseType.Real:
						case Exp.BaseType.Boolean:
							if (current.IsAtomic)
								number = "{" + placeHolder + "}.to_f";
							else
								number = "({" + placeHolder + "}).to_f";
							break;
						case Exp.BaseType.String:
							if (current.IsAtomic)
								number = "{" + placeHolder + "}.to_s";
							else
								number = "({" + placeHolder + "}).to_s";
							break;
					}
				}
			return number;
		}

		/// <summary>
		/// Both unary operators use level 7. Negative keeps the operand's type, while Not always
		/// yields Boolean. `ParanUnary` decides on parentheses for the operand against that level.
		/// </summary>
		public override GenerateExp GetUnary(NameMapList Mapping, Exp.UnaryOperator Operator)
		{
			int precedence = 0;
			string text = "";
			GenerateExp tempNumber;
			Exp.BaseType type = Exp.BaseType.None;

			tempNumber = GetExp(Mapping, Operator.Operand);
			switch (Operator.ID)
			{
				case Exp.OperID.Negative:
					precedence = 7; text = "-{0}"; type = tempNumber.Type;
					break;
				case Exp.OperID.Not:
					precedence = 7; text = "! {0}"; type = Exp.BaseType.Boolean;
					break;
				default:
					throw new Exception(Operator.GetType().Name + " was not handled");
			}
			return new GenerateExp(String.Format(text, tempNumber.ParanUnary(precedence)), precedence, type);
		}
		#endregion Get Expressions
	}
}
