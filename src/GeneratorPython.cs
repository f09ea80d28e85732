/*
 * Translates a parsed flowchart program into Python source text by overriding the generation hooks
 * of CodeGenerator, and runs the whole translation as soon as it is constructed. Statement
 * handlers append lines through Add at an indent level, and nested blocks go one level deeper
 * through CreateBlock. Expression handlers return GenerateExp values that carry text, a precedence
 * level and a result type, so an enclosing operator can decide on parentheses and conversions.
 * GlobalUsage flags decide which imports and helper functions are written at the top. Statements
 * flagged as incomplete become commented-out placeholder lines rather than runnable code.
 */
using System;
using System.Linq;
using Flowgorithm;
using Flowgorithm.Exp;

namespace Flowgorithm
{
    public class GeneratorPython : CodeGenerator
    {
        /// <summary>
        /// Generation runs inside the constructor, so the Python text is complete once the object
        /// exists and no separate call is needed.
        /// </summary>
        public GeneratorPython(Stm.Program program)
        {
            Generate(program);
        }

        /// <summary>
        /// Hands the base class the shared static list of names that generated identifiers should
        /// not collide with.
        /// </summary>
        public override string[] Keywords
        {
            get { return PythonKeywords; }
        }

        /// <summary>
        /// The math module is always imported; other helper code is emitted only when the program
        /// uses the feature that needs it. It is written first so the helpers are
        /// defined before any code that calls them.
        /// </summary>
        public override void CreateStart()
        {
            // Add Imports
            this.Add(0, "import math");
            // The random module is imported only when the program uses random numbers, which keeps
            // scripts that don't need it minimal.
            if (GlobalUsage.Random)
            {
                this.Add(0, "import random");
            }
            this.Add(0, "");

            // Add the Sign Function
            if (GlobalUsage.Sign)
            {
                this.Add(0, "# Python lacks a sign function. This code implements it.");
                this.Add(0, "def sgn(n):");
                this.Add(1, "if n == 0: return 0");
                this.Add(1, "elif n < 0: return -1");
                this.Add(1, "else: return 1");
                this.Add(0, "");
            }

            // Add ToFixed Function
            if (GlobalUsage.ToFixed)
            {
                // The helper uses printf-style formatting in which the * takes the precision from
                // digits; e.g. toFixed(3.14159, 2) returns "3.14".
                this.Add(0, "def toFixed(value, digits):");
                this.Add(1, "return \"%.*f\" % (digits, value)");
                this.Add(0, "");
            }
        }

        public override void Generate(Stm.Program program)
        {
            base.Generate(program);
        }

        public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // The "# Main" label is added only when the program has more than one function, to
            // separate the main code from the def blocks.
            if (this.program.FunctionCount > 1)
            {
                this.Add(function, 0, "# Main");
            }
            if (GlobalUsage.Random)
            {
                // The generator is seeded once before the main body, so any random call made later
                // in the script uses a seeded generator.
                this.Add(0, "random.seed()   #Prepare random number generator");
                this.Add(0, "");
            }
            // The main body is written at indent 0, so it runs as top-level script code instead of
            // inside a def.
            this.CreateBlock(mapping, 0, function.Body);
        }

        /// <summary>
        /// Emits a def using mapped names, writes the body one level in, and then appends the
        /// return line.
        /// </summary>
        public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // start function definition
            this.Add(function, 0, "def " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + "):");

            // generate statements
            this.CreateBlock(mapping, 1, function.Body);

            // add return statement
            if (function.ReturnType != BaseType.None)
            {
                // The function's result variable is returned after the whole body; functions whose
                // return type is None get no return line.
                this.Add(function, 1, "return " + mapping[function.ReturnVariable].NewName);
            }
        }

        /// <summary>
        /// Joins the mapped names of the parameters with ", "; an empty parameter list gives an
        /// empty string, so the def line becomes "name():".
        /// </summary>
        private string getParameters(NameMapList Mapping, ParameterList Parameters)
        {
            int i;
            string s = "";
            for (i = 0; i < Parameters.Count; i++)
            {
                Flowgorithm.NameMap p = Mapping[Parameters[i].Name];
                if (i > 0)
                {
                    s += ", ";
                }
                s += p.NewName;
            }

            return s;
        }

        public override void CreateAssign(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.Assign item)
        {
            NameMap map = Mapping[item.VariableName];    //For checking if declared
            GenerateExp exp = GetExp(Mapping, item.Expression);

            // An incomplete assignment is written as a comment, so the script still parses while
            // the flowchart is unfinished.
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "# variable = expression");
            }
            else
            {
                // GetVariable supplies the target, subscript included, so an array element
                // assignment comes out in a form such as a[i] = value.
                this.Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + exp.Text);
            }
        }

        public override void CreateCall(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.Call item)
        {
            // An incomplete call becomes a comment; otherwise the mapped function name is emitted
            // with its argument list as a statement on its own.
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "# call()");
            }
            else
            {
                // start generating the call
                this.Add(item, Indent, Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ")");
            }
        }

        public override void CreateComment(int indent, Stm.Comment item)
        {
            // Each line of a multi-line comment gets its own "# " prefix, because a Python comment
            // ends at the line break.
            string[] lines = item.Text.Split(new System.Char[] { '\n' });
            for (int i = 0; i < lines.Length; i++)
            {
                this.Add(item, indent, "# " + cleanString(lines[i]));
            }
        }

        public override void CreateDeclare(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.Declare item)
        {
            // Only array declarations produce output; a declaration with no array size adds no
            // line at all.
            if (!item.IsIncomplete())
            {
                NameMap map = Mapping[item.VariableName];

                // see if this was declared as an array
                if (item.ArraySize.Count != 0)
                {
                    // get default value
                    string defaultValue;
                    // Arrays are filled with a default value that matches the element type: False
                    // for Boolean, an empty string for String, and 0 for every other type.
                    switch (map.Type)
                    {
                        case BaseType.Boolean: defaultValue = "False"; break;
                        case BaseType.String: defaultValue = "\"\""; break;
                        default: defaultValue = "0"; break;
                    }

                    // generate size expression
                    GenerateExp exp = GetExp(Mapping, item.ArraySize);
                    string list;
                    // Sizes with lower precedence than multiplication are parenthesised so the
                    // repetition covers the whole size; e.g. a size of n + 1 gives [0] * (n + 1),
                    // not [0] * n + 1.
                    if (exp.Precedence < 6)
                    {
                        list = "[" + defaultValue + "] * (" + exp.Text + ")";
                    }
                    else
                    {
                        list = "[" + defaultValue + "] * " + exp.Text;
                    }
                    Add(item, Indent, map.NewName + " = " + list);
                }
            }
        }

        public override void CreateDo(NameMapList Mapping, int Indent, Flowgorithm.Stm.DoLoop item)
        {
            if (item.IsIncomplete())
            {
                // Even an incomplete Do loop writes its body, one level in under the commented
                // header, so the statements inside are not lost.
                this.Add(item, Indent, "# while True:    #This simulates a Do Loop");
                CreateBlock(Mapping, Indent + 1, item.Body);
                this.Add(item, Indent + 1, "# if not(expression): break   #Exit loop");
            }
            else
            {
                // A Do loop is rebuilt as an endless while with a break at the end of the body, so
                // the body always runs at least once before the condition is checked.
                this.Add(item, Indent, "while True:    #This simulates a Do Loop");
                CreateBlock(Mapping, Indent + 1, item.Body);
                // The loop exits when the condition becomes false; e.g. with condition x < 5 the
                // body repeats while x is below 5 and stops after a pass that leaves x at 5 or
                // more.
                this.Add(item, Indent + 1, "if not(" + GetExp(Mapping, item.Condition).Text + "): break   #Exit loop");
            }
        }

        public override void CreateFor(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.ForLoop item)
        {
            // The loop variable's mapped name is looked up once and used as the Python for target.
            NameMap map = Mapping[item.Variable];

            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "# for variable in range(start, end):");
                CreateBlock(Mapping, Indent + 1, item.Body);
            }
            else
            {
                string s, step;

                // The step text is used as written; the decreasing branch negates it by putting a
                // minus sign in front of the text.
                step = GetExp(Mapping, item.StepExpression).Text;
                s = GetExp(Mapping, item.StartExpression).Text + ", " + GetExp(Mapping, item.EndExpression).Text;
                if (item.Direction == Stm.LoopDirection.Increasing)
                {
                    // range() stops before its end value, so the end is pushed one further to
                    // make the loop include the end value; e.g. start 1, end 10, step 1 gives
                    // range(1, 10 +1, 1), which yields 1 through 10.
                    s += " +1, " + step;
                }
                else if (item.Direction == Stm.LoopDirection.Decreasing)
                {
                    // For a decreasing loop the end is moved one lower and the step is
                    // negated; e.g. start 10, end 1, step 2 gives range(10, 1 -1, -2), which
                    // yields 10, 8, 6, 4, 2.
                    s += " -1, -" + step;
                }
                // The range arguments in s already include the end adjustment and the step, so
                // this line only wraps them in the for header.
                this.Add(item, Indent, "for " + map.NewName + " in range(" + s + "):");
                CreateBlock(Mapping, Indent + 1, item.Body);
            }
        }

        public override void CreateIf(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.IfBranch item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "# if expression:");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                // An else branch is emitted only when the false block holds at least one
                // statement, so an empty else never becomes a bare "else:".
                if (item.FalseBlock.Count >= 1)
                {
                    this.Add(item, Indent, "# else:");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }

            }
            else
            {
                this.Add(item, Indent, "if " + GetExp(Mapping, item.Condition).Text + ":");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    this.Add(item, Indent, "else:");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }

            }
        }

        public override void CreateInput(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.Input item)
        {
            NameMap map = Mapping[item.VariableName];

            string s;

            // Incomplete input becomes a placeholder comment instead of an assignment.
            if (item.IsIncomplete())
            {
                s = "# variable = input()";
            }
            else
            {
                // get variable and cast if needed
                string v = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
                // The conversion is chosen by the variable's declared type, because input() always
                // returns a string.
                switch (map.Type)
                {
                    case Exp.BaseType.Boolean:
                        // Boolean input is case-insensitive: "True", "TRUE" and "true" all give
                        // True, and any other text gives False.
                        s = v + " = (input().lower() == 'true')";
                        break;

                    case Exp.BaseType.Integer:
                        s = v + " = int(input())";
                        break;

                    case Exp.BaseType.Real:
                        s = v + " = float(input())";
                        break;

                    default:
                        s = v + " = input()";
                        break;
                }
            }
            this.Add(item, Indent, s);

        }

        public override void CreateOutput(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.Output item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "# print(expression)");
            }
            else
            {
                // Output maps directly to print with the generated expression text.
                this.Add(item, Indent, "print(" + GetExp(Mapping, item.Expression).Text + ")");
            }
        }

        public override void CreateWhile(Flowgorithm.NameMapList Mapping, int Indent, Flowgorithm.Stm.WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "# while expression:");
                CreateBlock(Mapping, Indent + 1, item.Body);
            }
            else
            {
                // The condition is tested before each pass, so the body may run zero times.
                this.Add(item, Indent, "while " + GetExp(Mapping, item.Condition).Text + ":");
                CreateBlock(Mapping, Indent + 1, item.Body);
            }
        }

        public override GenerateExp GetFunction(NameMapList mapping, Func func)
        {
            string text = "";
            BaseType type = BaseType.None;

            Exp.ExpressionList parameters;
            GenerateExp param0 = new GenerateExp();
            GenerateExp param1 = new GenerateExp();
            parameters = func.Arguments;
            // Arguments are generated only when present; for functions with fewer arguments the
            // unused placeholders receive the text of an empty GenerateExp.
            if (parameters.Count >= 1)
            {
                param0 = GetExp(mapping, parameters[0]);
            }
            if (parameters.Count >= 2)
            {
                param1 = GetExp(mapping, parameters[1]);
            }

            // Each case picks a Python format template and result type; {0} and {1} are later
            // filled with the first and second argument texts.
            switch (func.ID)
            {
                // The math functions are emitted with a math. prefix, using the math module
                // imported at the start of the script.
                case ExpID.Abs:
                    text = "math.fabs({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.ArcCos:
                    text = "math.acos({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.ArcSin:
                    text = "math.asin({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.ArcTan:
                    text = "math.atan({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.Char:
                    // Indexing binds tighter than any operator, so an argument built with an
                    // operator is wrapped first; e.g. concatenating a and b gives (a + b)[i].
                    if (param0.Precedence < MAX)
                    {
                        text = "({0})[{1}]";
                    }
                    else
                    {
                        text = "{0}[{1}]";
                    }
                    type = BaseType.Character;
                    break;

                case ExpID.Cos:
                    text = "math.cos({0})";
                    type = BaseType.Real;
                    break;

                // Calls the toFixed helper that CreateStart writes only when GlobalUsage.ToFixed
                // is set.
                case ExpID.ToFixed:
                    text = "toFixed({0}, {1})";
                    type = BaseType.String;
                    break;

                case ExpID.Int:
                    text = "int({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.Len:
                    text = "len({0})";
                    type = BaseType.Integer;
                    break;

                case ExpID.Log:
                    text = "math.log({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.Log10:
                    text = "math.log10({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.Pi:
                    // Pi takes no argument, so its template has no placeholder and the argument
                    // texts are ignored.
                    text = "math.pi";
                    type = BaseType.Real;
                    break;

                case ExpID.Random:
                    // random.random() returns a value from 0 up to but not including 1, so
                    // truncating the product gives 0 to n-1; e.g. an argument of 6 yields 0
                    // through 5.
                    text = "int(random.random() * ({0}))";
                    type = BaseType.Integer;
                    break;

                case ExpID.Sgn:
                    // Calls the sgn helper that CreateStart writes only when GlobalUsage.Sign is
                    // set.
                    text = "sgn({0})";
                    type = BaseType.Integer;
                    break;

                case ExpID.Sin:
                    text = "math.sin({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.Size:
                    text = "len({0})";
                    type = BaseType.Integer;
                    break;

                case ExpID.Sqrt:
                    text = "math.sqrt({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.Tan:
                    text = "math.tan({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.ToChar:
                    text = "chr({0})";
                    type = BaseType.String;
                    break;

                case ExpID.ToCode:
                    text = "ord({0})";
                    type = BaseType.Integer;
                    break;

                case ExpID.ToInteger:
                    text = "int({0})";
                    type = BaseType.Integer;
                    break;

                case ExpID.ToReal:
                    text = "float({0})";
                    type = BaseType.Real;
                    break;

                case ExpID.ToString:
                    text = "str({0})";
                    type = BaseType.String;
                    break;

                // Any function ID without a case stops generation with an exception that names the
                // ID.
                default:
                    throw new Exception(func.ID.ToString() + " was not handled");
            }

            // this is the final formated code
            return new GenerateExp(string.Format(text, param0.Text, param1.Text), MAX, type);
        }

        public override GenerateExp GetBinary(Flowgorithm.NameMapList Mapping, BinaryOperator Binary)
        {
            // The precedence scale used across the expression code runs from Or at 1, And at 2,
            // Not at 3, comparisons at 4, addition and concatenation at 5, multiplication,
            // division and modulo at 6, negation at 7 and power at 8, up to MAX for function
            // results.
            int Precedence = 0;
            GenerateExp Operator = new GenerateExp();
            string s = "";
            GenerateExp Left, Right;
            BaseType type = BaseType.None;

            // Both operands are generated first, so their types and precedences are known when the
            // template is chosen.
            Left = GetExp(Mapping, Binary.Left);
            Right = GetExp(Mapping, Binary.Right);
            switch (Binary.ID)
            {
                case OperID.Or:
                    Precedence = 1;
                    s = "{0} or {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.And:
                    Precedence = 2;
                    s = "{0} and {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.Equal:
                    Precedence = 4;
                    s = "{0} == {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.NotEqual:
                    Precedence = 4;
                    s = "{0} != {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.LessThan:
                    Precedence = 4;
                    s = "{0} < {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.LessEqualThan:
                    Precedence = 4;
                    s = "{0} <= {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.GreaterThan:
                    Precedence = 4;
                    s = "{0} > {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.GreaterEqualThan:
                    Precedence = 4;
                    s = "{0} >= {1}";
                    type = BaseType.Boolean;
                    break;

                case OperID.Concatenate:
                    Precedence = 5;
                    // coerce returns placeholder text, wrapping a non-string operand in str();
                    // e.g. a string left side and an integer right side give "{0} + str({1})".
                    s = coerce(0, Left.Type, BaseType.String) + " + " + coerce(1, Right.Type, BaseType.String);
                    type = BaseType.String;
                    break;

                case OperID.Add:
                    Precedence = 5;
                    s = "{0} + {1}";
                    type = BaseType.Real;
                    break;

                case OperID.Substract:
                    Precedence = 5;
                    s = "{0} - {1}";
                    type = BaseType.Real;
                    break;

                case OperID.Multiply:
                    Precedence = 6;
                    s = "{0} * {1}";
                    type = BaseType.Real;
                    break;

                case OperID.Divide:
                    Precedence = 6;
                    // When neither operand is real, the left side is wrapped in float() so the
                    // division gives a real result; e.g. integers 7 and 2 give float(7) / 2, which
                    // is 3.5.
                    if (Left.IsReal || Right.IsReal)
                    {
                        s = "{0} / {1}";
                    }
                    else
                    {
                        s = "float({0}) / {1}";
                    }
                    type = BaseType.Real;
                    break;

                case OperID.Mod:
                    Precedence = 6;
                    s = "{0} % {1}";
                    type = BaseType.Real;
                    break;

                case OperID.Power:
                    // Power has the highest operator precedence here, so its operands are wrapped
                    // only when they are looser than power.
                    Precedence = 8;
                    s = "{0} ** {1}";
                    type = BaseType.Real;
                    break;

                default:
                    // An operator without a case stops generation with an exception instead of
                    // emitting partial text.
                    throw new Exception(Binary.GetType().Name + " was not handled");
            }
            // The operands pass through ParanLeft and ParanRight with this operator's precedence,
            // and the result keeps that precedence for the next enclosing operator to compare.
            return new GenerateExp(string.Format(s, Left.ParanLeft(Precedence), Right.ParanRight(Precedence)), Precedence, type);
        }

        /// <summary>
        /// Builds a format placeholder for the given argument index, wrapped in a conversion call
        /// when the operand's type differs from the required one.
        /// </summary>
        private string coerce(int placeHolder, BaseType current, BaseType required)
        {
            String s = "{" + placeHolder + "}";

            // No wrapping is added when no type is required or the types already match; e.g. a
            // String operand with String required stays "{0}".
            if (required != BaseType.None && current != required)
            {
                // stay in the same type family
                switch (required)
                {
                    case BaseType.Boolean:
                    case BaseType.Integer:
                    case BaseType.Real: s = "float({" + placeHolder + "})"; break;
                    case BaseType.String: s = "str({" + placeHolder + "})"; break;
                }
            }

            return s;
        }

        public override Flowgorithm.GenerateExp GetUnary(Flowgorithm.NameMapList Mapping, Flowgorithm.Exp.UnaryOperator Operator)
        {
            int Precedence = 0;
            GenerateExp pOperator = new GenerateExp();
            string s = "";
            GenerateExp Expression;
            BaseType type = BaseType.None;

            Expression = GetExp(Mapping, Operator.Operand);
            switch (Operator.ID)
            {
                case OperID.Negative:
                    // Negation keeps the operand's type, so negating an Integer expression still
                    // yields an Integer.
                    Precedence = 7;
                    s = "-{0}";
                    type = Expression.Type;
                    break;

                case OperID.Not:
                    // Not sits between And and the comparisons, so in an expression like not a ==
                    // b the comparison is evaluated before the negation.
                    Precedence = 3;
                    s = "not {0}";
                    type = BaseType.Boolean;
                    break;

                default:
                    throw new Exception(Operator.GetType().Name + " was not handled");
            }
            
            // The operand is passed through ParanUnary with the operator's precedence, and the
            // result keeps that precedence for any enclosing operator.
            return new GenerateExp(string.Format(s, Expression.ParanUnary(Precedence)), Precedence, type);
        }

        /// <summary>
        /// Names that generated identifiers should avoid, returned through Keywords; besides Python
        /// reserved words, it includes True, False, None and several built-in and math function
        /// names.
        /// </summary>
        private static readonly string[] PythonKeywords = new[] {"and", "as", "assert", "break", "class", "continue", "def", "del",
        "elif", "else", "except", "exec", "finally", "for", "from", "global", "if", "import", "in", "is", "lambda", 
        "not", "or", "pass", "print", "raise", "return", "try", "while", "with", "yield", "True", "False", "None",
        "acos", "asin", "acos", "fabs", "chr", "str"};
    }
}
