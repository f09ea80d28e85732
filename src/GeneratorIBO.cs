/*
 * Turns a Stm.Program into pseudocode text with function/end function, if/then/else/end if and
 * loop/end loop blocks. The constructor calls the CodeGenerator base's Generate, and the overrides
 * here supply the lines for each statement kind and the text for each expression kind. Statements
 * are written with Add at an indent level, and nested bodies go through CreateBlock at Indent + 1.
 * User names are written as their NewName from the NameMapList. Expressions return a GenerateExp
 * holding text, a precedence and a type, and operators pass their own precedence to the operand's
 * ParanLeft, ParanRight or ParanUnary when building their text.
 */
using System;
using Flowchart.Page;

namespace Flowgorithm
{
    public class GeneratorIBO : CodeGenerator
    {
        /// <summary>
        /// Generation runs inside the constructor, so there is no separate call to make after
        /// creating the generator.
        /// </summary>
        public GeneratorIBO(Stm.Program program)
        {
            Generate(program);
        }

        public override string[] Keywords
        {
            get
            {
                return keywords;
            }
        }

        /// <summary>
        /// Returns false, marking the output language's keywords as case-insensitive.
        /// </summary>
        public override bool CaseSensitive
        {
            get { return false; }
        }

        /// <summary>
        /// The twelve words reported through Keywords, shared by every instance.
        /// </summary>
        private static readonly string[] keywords = new string[]
        {
            "end", "if", "input", "else", "from", "function", "loop",
            "output", "step", "then", "to", "while"
        };

        /// <summary>
        /// Both are empty, so no lines are written before or after the functions.
        /// </summary>
        public override void CreateStart()
        {
        }

        public override void CreateEnd()
        {
        }

        public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // Main is always headed function Main, without a mapped name or parameter list, and
            // its body starts at indent 1.
            Add(function, 0, "function Main");
            CreateBlock(mapping, 1, function.Body);
            Add(function, 0, "end function");
        }

        public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            string parameters;
            // The parenthesized list is added only when there is at least one parameter, e.g.
            // function Sum (a, b[]); with none the header is just function Sum.
            if (function.Parameters.Count >= 1)
                parameters = " (" + getParameters(mapping, function.Parameters) + ")";
            else
                parameters = "";
            Add(function, 0, "function " + mapping[function.Name].NewName + parameters);
            CreateBlock(mapping, 1, function.Body);
            // Functions with a return type get a blank line at indent 2, added without a
            // statement, then return with the mapped return variable at indent 1.
            if (function.ReturnType != Exp.BaseType.None)
            {
                Add(2, "");
                Add(function, 1, "return " + mapping[function.ReturnVariable].NewName);
            }
            Add(function, 0, "end function");
        }

        public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
        {
            string newName = mapping[name].NewName;
            // Only a single subscript is written, e.g. x with subscript i gives x[i]; with any
            // other count the plain mapped name is returned. The result has precedence 0 and the
            // mapped type.
            if (subscripts.Count == 1)
                newName = newName + "[" + GetExp(mapping, subscripts).Text + "]";
            return new GenerateExp(newName, 0, mapping[name].Type);
        }

        private string getParameters(NameMapList mapping, Exp.ParameterList parameters)
        {
            string ret = "";
            // Joins parameters with ", " and marks arrays with []: a plain a and an array b give
            // "a, b[]".
            for (int i = 0; i < parameters.Count; i++)
            {
                NameMap N = mapping[parameters[i].Name];
                if (i > 0) ret += ", ";
                if (parameters[i].IsArray)
                    ret += N.NewName + "[]";
                else
                    ret += N.NewName;
            }
            return ret;
        }

        public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
        {
            // Incomplete statements emit a placeholder comment line instead of code; the other
            // Create methods follow the same pattern, keeping any body so nested shapes still
            // appear.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// variable = value");
                return;
            }
            GenerateExp E = GetExp(Mapping, item.Expression);
            // For x assigned y + 1 this writes "x = y + 1" at the given indent.
            Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + E.Text);
        }

        public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// Call()");
                return;
            }
            // All arguments are passed to GetExp as one list, and its text goes between the
            // parentheses after the mapped call name.
            Add(item, Indent, Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ")");
        }

        public override void CreateComment(int indent, Stm.Comment item)
        {
            string[] lines = item.Text.Split('\n');
            // Splitting on '\n' gives each comment line its own // line, each passed through
            // cleanString.
            for (int i = 0; i < lines.Length; i++)
                Add(item, indent, "// " + cleanString(lines[i]));
        }

        /// <summary>
        /// Declarations produce no lines.
        /// </summary>
        public override void CreateDeclare(NameMapList Mapping, int Indent, Stm.Declare item)
        {
        }

        public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// loop");
                // Even when incomplete, the body is still generated at Indent + 1 between the
                // placeholder lines.
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// while expression");
                Add(item, Indent, "// end loop");
                return;
            }
            // Post-test form: loop, the body, then while with the condition, then end loop.
            Add(item, Indent, "loop");
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "while " + GetExp(Mapping, item.Condition).Text);
            Add(item, Indent, "end loop");
        }

        public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
        {
            NameMap N = Mapping[item.Variable];
            if(item.IsIncomplete())
            {
                Add(item, Indent, "// loop variable from start To end");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// end loop ");
                return;
            }
            // For i from 1 to 10 this starts as "loop i from 1 to 10".
            string line = "loop " + N.NewName + " from " + GetExp(Mapping, item.StartExpression).Text + " to " + GetExp(Mapping, item.EndExpression).Text;
            string step = GetExp(Mapping, item.StepExpression).Text;
            // Increasing loops add step only when its text is not "1", so step 2 gives "... to 10
            // step 2". Decreasing loops always add the step with a minus sign, so i from 10 to 1
            // by 1 gives "loop i from 10 to 1 step -1". Any other direction adds no step.
            switch (item.Direction)
            {
                case Stm.LoopDirection.Increasing:
                    if (step != "1")
                        line += " step " + step;
                    break;
                case Stm.LoopDirection.Decreasing:
                    line += " step -" + step;
                    break;
            }
            Add(item, Indent, line);
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "end loop");
        }

        public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// if expression then");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                // The else part is written only when the false block holds at least one statement.
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "// else");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "// end if");
                return;
            }
            Add(item, Indent, "if " + GetExp(Mapping, item.Condition).Text + " then");
            CreateBlock(Mapping, Indent + 1, item.TrueBlock);
            if (item.FalseBlock.Count >= 1)
            {
                Add(item, Indent, "else");
                CreateBlock(Mapping, Indent + 1, item.FalseBlock);
            }
            Add(item, Indent, "end if");
        }

        public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// input variable");
                return;
            }
            // The input target goes through GetVariable, so a single array subscript appears as in
            // name[index].
            Add(item, Indent, "input " + GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text);
        }

        public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// output expression");
                return;
            }
            Add(item, Indent, "output " + GetExp(Mapping, item.Expression).Text);
        }

        public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// loop while expression");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// end loop");
                return;
            }
            // Pre-test form: the condition sits on the opening line as "loop while condition",
            // unlike CreateDo, which writes while after the body.
            Add(item, Indent, "loop while " + GetExp(Mapping, item.Condition).Text);
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "end loop");
        }

        /// <summary>
        /// Evaluates up to the first two arguments, then picks a format with {0} and {1}
        /// placeholders and a result type for the function ID.
        /// </summary>
        public override GenerateExp GetFunction(NameMapList mapping, Exp.Func func)
        {
            string text = "";
            Exp.BaseType type = Exp.BaseType.None;
            Exp.ExpressionList args;
            Exp.ExpID id = func.ID;
            GenerateExp arg1 = new GenerateExp();
            GenerateExp arg2 = new GenerateExp();

            args = func.Arguments;
            // Arguments that are absent keep an empty GenerateExp, and string.Format ignores
            // arguments a format does not use, so Pi ignores both and Abs ignores the second.
            if (args.Count >= 1)
                arg1 = GetExp(mapping, args[0]);
            if (args.Count >= 2)
                arg2 = GetExp(mapping, args[1]);

            switch (func.ID)
            {
                case Exp.ExpID.Abs:
                    text = "Abs({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ArcCos:
                    text = "ArcCos({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ArcSin:
                    text = "ArcSin({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ArcTan:
                    text = "ArcTan({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Char:
                    text = "Char({0}, {1})";
                    type = Exp.BaseType.String;
                    break;
                case Exp.ExpID.Cos:
                    text = "Cos({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ToFixed:
                    text = "ToFixed({0}, {1})";
                    type = Exp.BaseType.String;
                    break;
                // Int is typed Real here, not Integer.
                case Exp.ExpID.Int:
                    text = "Int({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Len:
                    text = "Len({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Log:
                    text = "Log({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Log10:
                    text = "Log10({0})";
                    type = Exp.BaseType.Real;
                    break;
                // Pi is written without parentheses.
                case Exp.ExpID.Pi:
                    text = "Pi";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Random:
                    text = "Random({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Sgn:
                    text = "Sgn({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Sin:
                    text = "Sin({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Size:
                    text = "Size({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Sqrt:
                    text = "Sqrt({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Tan:
                    text = "Tan({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ToChar:
                    text = "ToChar({0})";
                    type = Exp.BaseType.String;
                    break;
                case Exp.ExpID.ToCode:
                    text = "ToCode({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.ToInteger:
                    text = "ToInteger({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.ToReal:
                    text = "ToReal({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ToString:
                    text = "ToString({0})";
                    type = Exp.BaseType.String;
                    break;
                // Any function ID not listed throws, with the ID in the message.
                default:
                    throw new Exception(func.ID.ToString() + " was not handled");
            }
            // Calls carry the base's MAX precedence rather than an operator level.
            return new GenerateExp(string.Format(text, arg1.Text, arg2.Text), MAX, type);
        }

        /// <summary>
        /// Levels run from 1 for OR up to 7 for ^; each operand receives the level through
        /// ParanLeft or ParanRight, which decide whether it needs parentheses. For a + b * c the
        /// product has level 6 and the sum level 5.
        /// </summary>
        public override GenerateExp GetBinary(NameMapList mapping, Exp.BinaryOperator binary)
        {
            int precedence = 0;
            GenerateExp ret = new GenerateExp();
            string str = "";
            GenerateExp left, right;
            Exp.BaseType type = Exp.BaseType.None;

            left = GetExp(mapping, binary.Left);
            right = GetExp(mapping, binary.Right);

            switch (binary.ID)
            {
                case Exp.OperID.Or:
                    precedence = 1;
                    str = "{0} OR {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.And:
                    precedence = 2;
                    str = "{0} AND {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.Equal:
                    precedence = 3;
                    str = "{0} = {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.NotEqual:
                    precedence = 3;
                    // Not-equal is written with the single ≠ sign, while <= and >= use two
                    // characters.
                    str = "{0} ≠ {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.LessThan:
                    precedence = 3;
                    str = "{0} < {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.LessEqualThan:
                    precedence = 3;
                    str = "{0} <= {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.GreaterThan:
                    precedence = 3;
                    str = "{0} > {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                case Exp.OperID.GreaterEqualThan:
                    precedence = 3;
                    str = "{0} >= {1}";
                    type = Exp.BaseType.Boolean;
                    break;
                // Concatenation is written with + just like Add, but at level 4 below Add's 5 and
                // with String type.
                case Exp.OperID.Concatenate:
                    precedence = 4;
                    str = "{0} + {1}";
                    type = Exp.BaseType.String;
                    break;
                // Arithmetic results are typed Real whatever the operand types, so 2 + 3 with
                // Integer operands is still reported as Real.
                case Exp.OperID.Add:
                    precedence = 5;
                    str = "{0} + {1}";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.OperID.Substract:
                    precedence = 5;
                    str = "{0} - {1}";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.OperID.Multiply:
                    precedence = 6;
                    str = "{0} * {1}";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.OperID.Divide:
                    precedence = 6;
                    str = "{0} / {1}";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.OperID.Mod:
                    precedence = 6;
                    // mod is written in lowercase, while OR, AND and NOT are uppercase.
                    str = "{0} mod {1}";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.OperID.Power:
                    precedence = 7;
                    str = "{0} ^ {1}";
                    type = Exp.BaseType.Real;
                    break;
                default:
                    // Other operator IDs throw, naming the operator's class type.
                    throw new Exception(binary.GetType().Name + " was not handled");
            }
            return new GenerateExp(
                string.Format(str, left.ParanLeft(precedence), right.ParanRight(precedence)),
                precedence, type);
        }

        /// <summary>
        /// Negative and Not share level 8, above every binary level, and the operand is wrapped
        /// through ParanUnary with that level.
        /// </summary>
        public override GenerateExp GetUnary(NameMapList mapping, Exp.UnaryOperator unary)
        {
            int precedence = 0;
            GenerateExp ret = new GenerateExp();
            string str = "";
            GenerateExp operand;
            Exp.BaseType type = Exp.BaseType.None;

            operand = GetExp(mapping, unary.Operand);

            switch (unary.ID)
            {
                case Exp.OperID.Negative:
                    precedence = 8;
                    str = "-{0}";
                    // Negation keeps the operand's type, so negating an Integer stays Integer,
                    // while Not always gives Boolean.
                    type = operand.Type;
                    break;
                case Exp.OperID.Not:
                    precedence = 8;
                    str = "NOT {0}";
                    type = Exp.BaseType.Boolean;
                    break;
                default:
                    throw new Exception(unary.GetType().Name + " was not handled");
            }
            return new GenerateExp(
                string.Format(str, operand.ParanUnary(precedence)),
                precedence, type);
        }
    }
}
