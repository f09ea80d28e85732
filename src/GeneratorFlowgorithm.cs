/*
 * Turns a parsed Stm.Program into Flowgorithm-style pseudocode text by overriding the statement
 * and expression hooks of CodeGenerator. Generation runs inside the constructor, so the output is
 * complete once the object exists. Each Create method writes lines through Add with an indent
 * level and recurses into nested bodies through CreateBlock. Expression text comes from GetExp,
 * which reaches GetFunction, GetBinary and GetUnary here; each returns a GenerateExp holding text,
 * a precedence and a result type. Identifiers are emitted as the NewName found in the NameMapList,
 * and statements reporting IsIncomplete are written as lines starting with "... " in place of real
 * code.
 */
using System;
using Stm;
using Exp;

namespace Flowgorithm
{
    /// <summary>
    /// Emits no header or footer and has no reserved words of its own; all output comes from the
    /// per-construct overrides below.
    /// </summary>
    public class GeneratorFlowgorithm : CodeGenerator
    {
        /// <summary>
        /// Generate is called after the base constructor has finished, and the static keyword array
        /// is initialised before any instance exists, so Keywords already returns a value when
        /// generation starts.
        /// </summary>
        public GeneratorFlowgorithm(Stm.Program program)
        {
            //--- Generate Code ---
            Generate(program);
        }
        public override string[] Keywords
        {
            // The list is empty, so no identifier is reserved through it.
            get { return FlowgorithmKeywords; }
        }
        public override bool CaseSensitive
        {
            // Tells the base class that identifiers compare without regard to case.
            get { return false; }
        }
        /// <summary>
        /// Nothing is written before the first function.
        /// </summary>
        public override void CreateStart()
        {
        }
        /// <summary>
        /// Nothing is written after the last function.
        /// </summary>
        public override void CreateEnd()
        {
        }

        /// <summary>
        /// Main gets no parameter list and no Return line, unlike CreateFunction; its body sits one
        /// indent level deeper than the header and End.
        /// </summary>
        public override void CreateMain(NameMapList mapping, Function function, CodeUsage localUsage)
        {
            Add(function, 0, "Function Main");
            CreateBlock(mapping, 1, function.Body);
            Add(function, 0, "End");
        }
        /// <summary>
        /// Produces a header, the body at indent 1, an optional Return line and End, all tied to
        /// the same source function.
        /// </summary>
        public override void CreateFunction(NameMapList mapping, Function function, CodeUsage localUsage)
        {
            string parameters;
            // A function without parameters gets no parentheses at all, e.g. "Function Setup"
            // versus "Function Area (Real w, Real h)".
            if (function.Parameters.Count >= 1)
            {
                parameters = " (" + getParameters(mapping, function.Parameters) + ")";
            }
            else
            {
                parameters = "";
            }
            Add(function, 0, "Function " + mapping[function.Name].NewName + parameters);
            CreateBlock(mapping, 1, function.Body);
            // Only functions with a return type get a Return line, and it names the type plus the
            // mapped ReturnVariable, e.g. "Return Integer result".
            if (function.ReturnType != BaseType.None)
            {
                // An empty line separates the body from the Return line.
                Add(2, "");
                Add(function, 1, "Return " + getTypeName(function.ReturnType) + " " + mapping[function.ReturnVariable].NewName);
            }
            Add(function, 0, "End");
         }

        /// <summary>
        /// Covers the four value types; any other BaseType, None included, falls through to an
        /// empty string.
        /// </summary>
        private string getTypeName(BaseType Type)
        {
            switch (Type)
            {
                case BaseType.Boolean:
                    return "Boolean";
                case BaseType.Integer:
                    return "Integer";
                case BaseType.Real:
                    return "Real";
                case BaseType.String:
                    return "String";
            }
            return "";
        }
        /// <summary>
        /// Brackets are added only when exactly one subscript is present; with none, the text is
        /// just the mapped name. The type comes from the mapping entry, not from the subscript.
        /// </summary>
        public override GenerateExp GetVariable(NameMapList mapping, string name, ExpressionList subscripts)
        {
            string res = mapping[name].NewName;
            if (subscripts.Count == 1)
            {
                // The whole subscript list goes to GetExp, and its Text is placed inside the
                // brackets, e.g. "scores[i]".
                res += "[" + GetExp(mapping, subscripts).Text + "]";
            }
            return new GenerateExp(res, 0, mapping[name].Type);
        }
        /// <summary>
        /// The type of each parameter is read from its NameMap entry, not from the parameter
        /// itself. Two parameters, a scalar Integer "n" and a Real array "v", give "Integer n, Real
        /// Array v".
        /// </summary>
        private string getParameters(NameMapList mapping, ParameterList parameters)
        {
            string res = "";
            for (int i = 0; i < parameters.Count; i++)
            {
                NameMap m = mapping[parameters[i].Name];
                // The separator goes before every item except the first, so there is no trailing
                // comma and an empty list yields "".
                if (i > 0)  res += ", ";
                if (parameters[i].IsArray)
                    res += getTypeName(m.Type) + " Array " + m.NewName;
                else
                    res += getTypeName(m.Type) + " " + m.NewName;
            }
            return res;
        }

        public override void CreateAssign(NameMapList Mapping, int Indent, Assign item)
        {
            // Incomplete statements become a fixed placeholder line and no expression is
            // generated.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... Assign variable = value");
                return;
            }
            GenerateExp exp = GetExp(Mapping, item.Expression);
            // Produces lines such as "Assign total = total + x", with the target formatted by
            // GetVariable so subscripts are kept.
            Add(item, Indent, "Assign " + GetVariable(Mapping,item.VariableName,item.VariableSubscript) + " = " + exp.Text);
        }

        public override void CreateCall(NameMapList Mapping, int Indent, Call item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... Call()");
                return;
            }
            // The mapped callee name and the argument text are joined by a single space.
            Add(item, Indent, Mapping[item.CallName].NewName + " " + GetExp(Mapping, item.Arguments).Text);
        }
        public override void CreateComment(int indent, Comment item)
        {
            // Splits on '\n' only, so each source line becomes its own "... " line; an empty
            // comment still yields one line because Split returns one empty element.
            string[] list = item.Text.Split(new char[] { '\n' });
            for (int i = 0; i < list.Length; i++)
            {
                Add(item, indent, "... " + cleanString(list[i]));
            }
        }
        /// <summary>
        /// Scalars come out as "Declare Real total"; arrays add "Array" after the type and a
        /// bracketed size.
        /// </summary>
        public override void CreateDeclare(NameMapList Mapping, int Indent, Declare item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... Declare type variable");
                return;
            }
            // Only NewName is used from the mapping here; the type comes from the Declare item.
            NameMap map = Mapping[item.VariableName];
            if (item.IsArray)
            {
                Add(item, Indent, "Declare " + getTypeName(item.Type) + " Array " + map.NewName + " [" + GetExp(Mapping, item.ArraySize) + "]");
            }
            else
            {
                Add(item, Indent, "Declare " + getTypeName(item.Type) + " " + map.NewName);
            }
        }
        public override void CreateDo(NameMapList Mapping, int Indent, DoLoop item)
        {
            // Even when incomplete the body is still generated, so statements nested inside are
            // not lost; placeholder lines surround it.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... Do");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "... Loop while expression");
                return;
            }
            // The condition is written after the body, matching a loop that tests at the bottom.
            Add(item, Indent, "Do");
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "Loop while " + GetExp(Mapping, item.Condition).Text);
        }
        public override void CreateFor(NameMapList Mapping, int Indent, ForLoop item)
        {
            // The lookup happens before the incomplete check, so it also runs for placeholder
            // loops.
            NameMap map = Mapping[item.Variable];
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... For variable = start To end");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "... Loop ");
                return;
            }
            string finalString =
                "For " + map.NewName + " = " + GetExp(Mapping, item.StartExpression).Text +
                " to " + GetExp(Mapping, item.EndExpression).Text;
            // The step is compared as text, so only the exact string "1" is omitted; any other
            // rendering of one still prints a step clause.
            string step = GetExp(Mapping, item.StepExpression).Text;
            // Increasing with step 2 gives "For i = 1 to 10 step 2"; Decreasing with step 1 gives
            // "For i = 10 to 1 decreasing". Any other Direction adds nothing after the end value.
            switch (item.Direction)
            {
                case LoopDirection.Increasing:
                    if (step != "1")
                    {
                        finalString += " step " + step;
                    }
                    break;
                case LoopDirection.Decreasing:
                    finalString += " decreasing";
                    if (step != "1")
                    {
                        finalString += " step " + step;
                    }
                    break;
            }
            Add(item, Indent, finalString);
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "Loop");
        }
        public override void CreateIf(NameMapList Mapping, int Indent, IfBranch item)
        {
            // The incomplete form keeps both branches and their nesting, using the same Else rule
            // as the complete form.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... If expression");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "... Else");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "... End");
                return;
            }
            Add(item, Indent, "If " + GetExp(Mapping, item.Condition).Text);
            CreateBlock(Mapping, Indent + 1, item.TrueBlock);
            // An empty FalseBlock produces no Else line at all, only the true block followed by
            // End.
            if (item.FalseBlock.Count >= 1)
            {
                Add(item, Indent, "Else");
                CreateBlock(Mapping, Indent + 1, item.FalseBlock);
            }
            Add(item, Indent, "End");
        }
        public override void CreateInput(NameMapList Mapping, int Indent, Input item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... Input variable");
                return;
            }
            // Input reuses GetVariable, so an array target keeps its subscript, e.g. "Input
            // values[i]".
            Add(item, Indent, "Input " + GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text);
        }
        public override void CreateOutput(NameMapList Mapping, int Indent, Output item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... Output expression");
                return;
            }
            // The expression's Text is written as it stands after "Output ".
            Add(item, Indent, "Output " + GetExp(Mapping, item.Expression).Text);
        }
        public override void CreateWhile(NameMapList Mapping, int Indent, WhileLoop item)
        {
            // Like the other loops, the incomplete form still generates the body between
            // placeholder lines.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "... While expression");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "... Loop");
                return;
            }
            // The condition is written before the body, unlike CreateDo where it follows the body.
            Add(item, Indent, "While " + GetExp(Mapping, item.Condition).Text);
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "Loop");
        }



        //============ Expressions ===========================
        public override GenerateExp GetFunction(NameMapList mapping, Func func)
        {
            //--- Read Attribtes ---
            string format = "";
            // Each case sets the output template and the type that parent expressions will see.
            BaseType resultType = BaseType.None;
            ExpressionList parameters;
            // Missing arguments keep these default GenerateExp values, so the two-argument
            // String.Format below still has both values to supply.
            GenerateExp parameter1 = new GenerateExp(), parameter2 = new GenerateExp();
            parameters = func.Arguments;
            // Only the first two arguments are converted; templates refer to at most {0} and {1}.
            if (parameters.Count >= 1) parameter1 = GetExp(mapping, parameters[0]);
            if (parameters.Count >= 2) parameter2 = GetExp(mapping, parameters[1]);
            switch (func.ID)
            {
                //================== Math Functions ===========================
                case ExpID.Abs:
                    format = "Abs({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.ArcCos:
                    format = "ArcCos({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.ArcSin:
                    format = "ArcSin({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.ArcTan:
                    format = "ArcTan({0})";
                    resultType = BaseType.Real;
                    break;
                // Both Char and ToFixed take two arguments and yield String.
                case ExpID.Char:
                    format = "Char({0}, {1})";
                    resultType = BaseType.String;
                    break;
                case ExpID.Cos:
                    format = "Cos({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.ToFixed:
                    format = "ToFixed({0}, {1})";
                    resultType = BaseType.String;
                    break;
                // Int is typed Real here, not Integer.
                case ExpID.Int:
                    format = "Int({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.Len:
                    format = "Len({0})";
                    resultType = BaseType.Integer;
                    break;
                case ExpID.Log:
                    format = "Log({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.Log10:
                    format = "Log10({0})";
                    resultType = BaseType.Real;
                    break;
                // Pi has no placeholders, so String.Format ignores both argument texts.
                case ExpID.Pi:
                    format = "Pi";
                    resultType = BaseType.Real;
                    break;
                case ExpID.Random:
                    format = "Random({0})";
                    resultType = BaseType.Integer;
                    break;
                case ExpID.Sgn:
                    format = "Sgn({0})";
                    resultType = BaseType.Integer;
                    break;
                case ExpID.Sin:
                    format = "Sin({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.Size:
                    format = "Size({0})";
                    resultType = BaseType.Integer;
                    break;
                case ExpID.Sqrt:
                    format = "Sqrt({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.Tan:
                    format = "Tan({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.ToChar:
                    format = "ToChar({0})";
                    resultType = BaseType.String;
                    break;
                case ExpID.ToCode:
                    format = "ToCode({0})";
                    resultType = BaseType.Integer;
                    break;
                case ExpID.ToInteger:
                    format = "ToInteger({0})";
                    resultType = BaseType.Integer;
                    break;
                case ExpID.ToReal:
                    format = "ToReal({0})";
                    resultType = BaseType.Real;
                    break;
                case ExpID.ToString:
                    format = "ToString({0})";
                    resultType = BaseType.String;
                    break;
                //--- Unhandled function, throw something ---
                default:
                    // Any ExpID not listed stops generation with an exception naming the ID.
                    throw new Exception(func.ID.ToString() + " was not handled");
            }
            // Two values are always passed; templates that use only {0} ignore the second. The
            // result is marked with precedence MAX instead of an operator level.
            return new GenerateExp(String.Format(format, parameter1.Text, parameter2.Text), MAX, resultType);
        }
        public override GenerateExp GetBinary(NameMapList mapping, BinaryOperator binary)
        {
            // Levels used below, from loosest to tightest: or 1, and 2, comparisons 3,
            // concatenation 4, addition and subtraction 5, multiplication, division and mod 6,
            // power 7.
            int precedence = 0;
            string format = "";
            GenerateExp left, right;
            BaseType resultType = BaseType.None;

            // Both operands are generated before the operator is known, so their own precedence
            // and text are ready for the bracketing step.
            left = GetExp(mapping, binary.Left);
            right = GetExp(mapping, binary.Right);

            switch (binary.ID)
            {
                case OperID.Or:
                    precedence = 1;
                    format = "{0} or {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.And:
                    precedence = 2;
                    format = "{0} and {1}";
                    resultType = BaseType.Boolean;
                    break;
                // Equality is written as a single "=", while inequality uses "!=".
                case OperID.Equal:
                    precedence = 3;
                    format = "{0} = {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.NotEqual:
                    precedence = 3;
                    format = "{0} != {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.LessThan:
                    precedence = 3;
                    format = "{0} < {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.LessEqualThan:
                    precedence = 3;
                    format = "{0} <= {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.GreaterThan:
                    precedence = 3;
                    format = "{0} > {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.GreaterEqualThan:
                    precedence = 3;
                    format = "{0} >= {1}";
                    resultType = BaseType.Boolean;
                    break;
                case OperID.Concatenate:
                    precedence = 4;
                    format = "{0} & {1}";
                    resultType = BaseType.String;
                    break;
                // All arithmetic operators report Real, even when both operands are Integer.
                case OperID.Add:
                    precedence = 5;
                    format = "{0} + {1}";
                    resultType = BaseType.Real;
                    break;
                case OperID.Substract:
                    precedence = 5;
                    format = "{0} - {1}";
                    resultType = BaseType.Real;
                    break;
                case OperID.Multiply:
                    precedence = 6;
                    format = "{0} * {1}";
                    resultType = BaseType.Real;
                    break;
                case OperID.Divide:
                    precedence = 6;
                    format = "{0} / {1}";
                    resultType = BaseType.Real;
                    break;
                case OperID.Mod:
                    precedence = 6;
                    format = "{0} mod {1}";
                    resultType = BaseType.Real;
                    break;
                case OperID.Power:
                    precedence = 7;
                    format = "{0} ^ {1}";
                    resultType = BaseType.Real;
                    break;
                default:
                    // The message names the operator node's class, not its ID.
                    throw new Exception(binary.GetType().Name + " was not handled");
            }
            // Each operand receives the parent precedence, and ParanLeft and ParanRight decide
            // from that whether it needs parentheses; the result then carries this operator's
            // level upward.
            return new GenerateExp(String.Format(format, left.ParanLeft(precedence), right.ParanRight(precedence)), precedence, resultType);
        }
        public override GenerateExp GetUnary(NameMapList mapping, UnaryOperator unary)
        {
            int precedence = 0;
            string format = "";
            GenerateExp operand;
            BaseType resultType = BaseType.None;

            operand = GetExp(mapping, unary.Operand);

            switch (unary.ID)
            {
                case OperID.Negative:
                    // Both unary operators use level 8, above every binary level listed above.
                    precedence = 8;
                    format = "-{0}";
                    // Negation keeps the operand's type, so an Integer stays Integer, while not
                    // always yields Boolean.
                    resultType = operand.Type;
                    break;
                case OperID.Not:
                    precedence = 8;
                    format = "not {0}";
                    resultType = BaseType.Boolean;
                    break;
                default:
                    throw new Exception(unary.GetType().Name + " was not handled");
            }
            // ParanUnary receives level 8, so the operand can be wrapped according to that level
            // before the prefix is applied.
            return new GenerateExp(String.Format(format, operand.ParanUnary(precedence)), precedence, resultType);
        }


        //=============== keywords =====================
        static readonly string[] FlowgorithmKeywords = new string[] {
        };

    }
}
