/*
 * Turns a parsed flowchart program into Visual Basic for Applications source text, and generation
 * runs inside the constructor. The Create methods write statements as lines through Add at an
 * indent level, and they nest bodies one level deeper through CreateBlock. The Get methods return
 * a GenerateExp that carries text, a precedence level and a result type, which lets enclosing
 * operators decide where parentheses are needed. CreateStart and CreateEnd frame the output, and
 * the helper procedures are emitted only when the GlobalUsage flags show they are used. Their
 * names must match the calls written by CreateInput, CreateOutput and GetFunction.
 */
using System;

namespace Flowgorithm
{
    /// <summary>
    /// Visual Basic for Applications
    /// </summary>
    public class GeneratorVBA : CodeGenerator
    {
        public GeneratorVBA(Stm.Program program)
        {
            // Generation happens during construction, so the overrides below run before the
            // constructor returns. They can rely on static data such as VBAKeywords, which the
            // language initializes before any instance is built.
            this.Generate(program);
        }

        /// <summary>
        /// Reserved words and built-in type names of VBA, exposed through Keywords. Some entries
        /// appear twice, such as Case, Else, Write and New.
        /// </summary>
        private static readonly string[] VBAKeywords = new string[] {"Call", "Case", "Close", "Const", "Declare", "DefBool", "DefByte", "DefCur", "DefDate", "DefDbl", "DefInt", "DefLng", "DefLngLng", "DefLngPtr", "DefObj", "DefSng", "DefStr", "DefVar", "Dim", "Do", "Else", "ElseIf", "End", "EndIf", "Enum", "Erase", "Event", "Exit", "For", "Friend", "Function", "Get", "Global", "GoSub", "GoTo", "If", "Implements", "Input", "Let", "Lock", "Loop", "LSet", "Next", "On", "Open", "Option", "Print", "Private", "Public", "Put", "RaiseEvent", "ReDim", "Rem", "Resume", "Return", "RSet", "Seek", "Select", "Set", "Static", "Stop", "Sub", "Type", "Unlock", "Wend", "While", "With", "Write", "Any", "As", "ByRef", "ByVal", "Case", "Each", "Else", "In", "New", "Shared", "Until", "WithEvents", "Write", "Optional", "ParamArray", "Preserve", "Spc", "Tab", "Then", "To", "AddressOf", "And", "Eqv", "Imp", "Is", "Like", "New", "Mod", "Not", "Or", "TypeOf", "Xor", "Currency", "Decimal", "Double", "Integer", "Long", "Object", "Single", "String", "Variant"};
        public override string[] Keywords
        {
            get { return VBAKeywords; }
        }

        /// <summary>
        /// Reports that VBA does not distinguish case in identifiers. This is also why the calls
        /// Acos and Asin built in GetFunction reach the ACos and ASin helpers emitted by CreateEnd.
        /// </summary>
        public override bool CaseSensitive
        {
            get { return false; }
        }

        public override bool IsMainLast
        {
            get { return false; }
        }

        /// <summary>
        /// Option Explicit makes VBA reject undeclared variables, which matches CreateDeclare
        /// writing a Dim for each declaration. The PI constant is emitted only when the program
        /// uses pi, and it is what the Pi case in GetFunction refers to.
        /// </summary>
        public override void CreateStart()
        {
            this.Add(0, "Option Explicit");
            if (GlobalUsage.Pi)
                this.Add(0, "Const PI = 3.14159265359");
            this.Add(0, "");
        }

        /// <summary>
        /// Appends helper procedures after all program procedures, each one guarded by its own
        /// usage flag. An unused helper is left out, and the shared explanatory comment appears
        /// only if at least one input or output helper follows.
        /// </summary>
        public override void CreateEnd()
        {
            if (GlobalUsage.Input || GlobalUsage.Output)
            {
                this.Add(0, "");
                this.Add(0, "' The following functions are called whenever the program needs to input or output data.");
                this.Add(0, "' You can change these functions to use other controls rather than pop-up windows.");
            }

            if (GlobalUsage.Input)
            {
                this.Add(0, "");
                // Val returns the number at the start of the typed text, so text that does not
                // begin with a number yields 0 rather than an error. Integer, Real and Boolean
                // inputs all go through this Double-returning function and are converted when
                // assigned.
                this.Add(0, "Function InputValue (Name As String) As Double");
                this.Add(1, "InputValue = Val(InputBox(\"Please enter a value for \" & Name))");
                this.Add(0, "End Function");
                this.Add(0, "");
                this.Add(0, "Function InputText (Name As String) As String");
                this.Add(1, "InputText = InputBox(\"Please enter a value for \" & Name)");
                this.Add(0, "End Function");
            }

            if (GlobalUsage.Output)
            {
                this.Add(0, "");
                // CreateOutput calls this as a statement, passing one text argument.
                this.Add(0, "Sub Output (Text As String)");
                this.Add(1, "Msgbox Text");
                this.Add(0, "End Sub");
            }

            if (GlobalUsage.ArcCos || GlobalUsage.ArcSin)
            {
                this.Add(0, "");
                this.Add(0, "' VBA does not define ArcCos or ArcSin. They are defined below.");
            }

            if (GlobalUsage.ArcCos)
            {
                this.Add(0, "");
                this.Add(0, "Function ACos(x as Double) As Double");
                // This is the arctangent form of arccosine, built only on Atn and Sqr. 2 * Atn(1)
                // equals pi / 2. At x = 1 or x = -1 the square root is 0, so those give 0 and pi
                // directly.
                this.Add(1, "If Abs(x) = 1 Then ACos = (1 - x) * 2 * Atn(1) Else ACos = Atn(-x / Sqr(1 - x ^ 2)) + 2 * Atn(1)");
                this.Add(0, "End Function");
            }

            if (GlobalUsage.ArcSin)
            {
                this.Add(0, "");
                this.Add(0, "Function ASin(x as Double) As Double");
                // This uses the same identity as ACos: asin(x) = atan(x / sqrt(1 - x^2)). At x = 1
                // or x = -1 the square root is 0, so those give x * pi / 2 directly.
                this.Add(1, "If Abs(x) = 1 Then ASin = x * 2 * Atn(1) Else ASin = Atn(x / Sqr(1 - x ^ 2))");
                this.Add(0, "End Function");
            }

            if (GlobalUsage.ToFixed)
            {
                this.Add(0, "");
                this.Add(0, "Function ToFixed(Value As Double, Digits As Long) As String");
                // The format string is a 0, a point and Digits zeros. For example, Digits 2 gives
                // "0.00", so 3.14159 becomes "3.14".
                this.Add(1, "ToFixed = Format(Value, \"0.\" & String(Digits, \"0\"))");
                this.Add(0, "End Function");
            }
        }

        public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // Main becomes a parameterless Sub, and its body is indented one level.
            this.Add(function, 0, "Sub Main");
            if (GlobalUsage.Random)
            {
                // Seeding comes before the body so that the first Rnd call already uses a
                // time-based seed. It is emitted only when random numbers are used.
                this.Add(1, "Randomize Timer   'Prepare random number generator");
                this.Add(1, "");
            }
            this.CreateBlock(mapping, 1, function.Body);
            this.Add(function, 0, "End Sub");
        }

        /// <summary>
        /// A function with a return type becomes a VBA Function, and any other becomes a Sub. VBA
        /// returns a value by assigning to the function's own name, so the flowchart's return
        /// variable is copied into that name after the body. For example, a function Total
        /// returning sum ends with "Total = sum". The return variable must therefore have an entry
        /// in mapping.
        /// </summary>
        public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            if (function.ReturnType != Exp.BaseType.None)
            {
                this.Add(function, 0, "Function " + mapping[function.Name].NewName + "(" + this.getParameters(mapping, function.Parameters) + ") As " + this.getTypeName(function.ReturnType));
                this.CreateBlock(mapping, 1, function.Body);
                this.Add(2, "");
                this.Add(function, 1, mapping[function.Name].NewName + " = " + mapping[function.ReturnVariable].NewName);
                this.Add(function, 0, "End Function");
            }
            else
            {
                this.Add(function, 0, "Sub " + mapping[function.Name].NewName + "(" + this.getParameters(mapping, function.Parameters) + ")");
                this.CreateBlock(mapping, 1, function.Body);
                this.Add(function, 0, "End Sub");
            }
        }

        /// <summary>
        /// Integer maps to Long and Real to Double. Any other type, including None, yields an empty
        /// string.
        /// </summary>
        private string getTypeName(Exp.BaseType Type)
        {
            string result;
            switch (Type)
            {
                case Exp.BaseType.Boolean:
                    result = "Boolean";
                    break;
                case Exp.BaseType.Integer:
                    result = "Long";
                    break;
                case Exp.BaseType.Real:
                    result = "Double";
                    break;
                case Exp.BaseType.String:
                    result = "String";
                    break;
                default:
                    result = "";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only a single subscript is appended, so with name a and index i the result is "a(i)". An
        /// empty subscript list leaves the bare name, which is how plain scalars and non-array
        /// declarations come out. The type comes from the name map rather than from the subscript.
        /// </summary>
        public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
        {
            string newName = mapping[name].NewName;
            if (subscripts.Count == 1)
            {
                newName = newName + "(" + this.GetExp(mapping, subscripts).Text + ")";
            }
            return new GenerateExp(newName, 0, mapping[name].Type);
        }

        /// <summary>
        /// Builds a comma-separated parameter list in declaration order. Array parameters get empty
        /// parentheses after the name. For example, an integer n and a real array list give "n As
        /// Long, list() As Double". Zero parameters give an empty string, so the header reads
        /// "Name()".
        /// </summary>
        private string getParameters(NameMapList mapping, Exp.ParameterList parameters)
        {
            int index;
            string result = "";
            for (index = 0; index < parameters.Count; index++)
            {
                NameMap map = mapping[parameters[index].Name];
                if (index > 0)
                {
                    result += ", ";
                }
                if (parameters[index].IsArray)
                {
                    result = result + map.NewName + "() As " + this.getTypeName(map.Type);
                }
                else
                {
                    result = result + map.NewName + " As " + this.getTypeName(map.Type);
                }
            }
            return result;
        }

        /// <summary>
        /// The expression is translated before the completeness check, so it runs even when the
        /// statement is written only as a commented placeholder.
        /// </summary>
        public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
        {
            NameMap map = Mapping[item.VariableName];
            GenerateExp exp = this.GetExp(Mapping, item.Expression);
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' variable = expression");
            }
            else
            {
                this.Add(item, Indent, this.GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + exp.Text);
            }
        }

        /// <summary>
        /// A VBA procedure called as a statement without the Call keyword takes its arguments after
        /// a space and without surrounding parentheses, for example "Show a, b".
        /// </summary>
        public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' call();");
            }
            else
            {
                this.Add(item, Indent, Mapping[item.CallName].NewName + " " + this.GetExp(Mapping, item.Arguments).Text);
            }
        }

        /// <summary>
        /// A VBA comment ends at the end of its line, so each line of a multi-line comment gets its
        /// own apostrophe.
        /// </summary>
        public override void CreateComment(int indent, Stm.Comment item)
        {
            string[] lines = item.Text.Split('\n');
            for (int index = 0; index < lines.Length; index++)
            {
                this.Add(item, indent, "' " + cleanString(lines[index]));
            }
        }

        /// <summary>
        /// For arrays, ArraySize passes through GetVariable as the single subscript, producing for
        /// example "Dim a(10) As Long". Scalars have no subscript and give "Dim x As Long".
        /// </summary>
        public override void CreateDeclare(NameMapList mapping, int indent, Stm.Declare item)
        {
            string code;
            if (item.IsIncomplete())
            {
                code = "' Dim variable As type";
            }
            else
            {
                code = "Dim " + this.GetVariable(mapping, item.VariableName, item.ArraySize) + " As " + this.getTypeName(item.Type);
            }
            this.Add(item, indent, code);
        }

        /// <summary>
        /// The flowchart do loop tests at the bottom, so the body runs at least once before the
        /// condition is checked, which is why the result is Do ... Loop While. When the loop is
        /// incomplete, only its header and footer are commented out. The body is still generated as
        /// ordinary lines.
        /// </summary>
        public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' Do");
                this.CreateBlock(Mapping, Indent + 1, item.Body);
                this.Add(item, Indent, "' Loop While expression");
            }
            else
            {
                this.Add(item, Indent, "Do");
                this.CreateBlock(Mapping, Indent + 1, item.Body);
                this.Add(item, Indent, "Loop While " + this.GetExp(Mapping, item.Condition).Text);
            }
        }

        /// <summary>
        /// Ascending loops with a step whose text is exactly "1" omit Step, since that is VBA's
        /// default. Descending loops always add a negated step. For example, from 10 down to 1 by 2
        /// gives "For i = 10 To 1 Step -2". A direction other than these two adds no Step clause.
        /// </summary>
        public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
        {
            NameMap map = Mapping[item.Variable];
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' For variable = start To end");
                this.CreateBlock(Mapping, Indent + 1, item.Body);
                this.Add(item, Indent, "' Next");
            }
            else
            {
                string code = "For " + map.NewName + " = " + this.GetExp(Mapping, item.StartExpression).Text + " To " + this.GetExp(Mapping, item.EndExpression).Text;
                string step = this.GetExp(Mapping, item.StepExpression).Text;
                switch (item.Direction)
                {
                    case Stm.LoopDirection.Increasing:
                        if (step != "1")
                        {
                            code = code + " Step " + step;
                        }
                        break;
                    case Stm.LoopDirection.Decreasing:
                        code = code + " Step -" + step;
                        break;
                }
                this.Add(item, Indent, code);
                this.CreateBlock(Mapping, Indent + 1, item.Body);
                // VBA accepts Next without the counter name.
                this.Add(item, Indent, "Next");
            }
        }

        /// <summary>
        /// An Else section is written only when the false branch holds at least one statement, so
        /// an empty false branch produces a plain If ... End If.
        /// </summary>
        public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' If expression Then");
                this.CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    this.Add(item, Indent, "' Else");
                    this.CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                this.Add(item, Indent, "' End If");
            }
            else
            {
                this.Add(item, Indent, "If " + this.GetExp(Mapping, item.Condition).Text + " Then");
                this.CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    this.Add(item, Indent, "Else");
                    this.CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                this.Add(item, Indent, "End If");
            }
        }

        /// <summary>
        /// The reader function is chosen by the variable's mapped type: String uses InputText, and
        /// the numeric and Boolean types use InputValue. The prompt shows item.VariableName, the
        /// flowchart's own name, rather than the renamed VBA identifier.
        /// </summary>
        public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
        {
            NameMap map = Mapping[item.VariableName];
            string code;
            if (item.IsIncomplete())
            {
                code = "' variable = Input()";
            }
            else
            {
                string name = this.GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
                switch (map.Type)
                {
                    case Exp.BaseType.Integer:
                    case Exp.BaseType.Real:
                    case Exp.BaseType.Boolean:
                        code = name + " = InputValue(\"" + item.VariableName + "\")";
                        break;
                    case Exp.BaseType.String:
                        code = name + " = InputText(\"" + item.VariableName + "\")";
                        break;
                    default:
                        code = name + " = Input()  'Type unknown";
                        break;
                }
            }
            this.Add(item, Indent, code);
        }

        /// <summary>
        /// This writes a call to the Output helper emitted by CreateEnd, with the expression as its
        /// single argument.
        /// </summary>
        public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' Output expression");
            }
            else
            {
                this.Add(item, Indent, "Output " + this.GetExp(Mapping, item.Expression).Text);
            }
        }

        /// <summary>
        /// This loop tests at the top, so the body may run zero times.
        /// </summary>
        public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                this.Add(item, Indent, "' Do While expression");
                this.CreateBlock(Mapping, Indent + 1, item.Body);
                this.Add(item, Indent, "' Loop");
            }
            else
            {
                this.Add(item, Indent, "Do While " + this.GetExp(Mapping, item.Condition).Text);
                this.CreateBlock(Mapping, Indent + 1, item.Body);
                this.Add(item, Indent, "Loop");
            }
        }

        /// <summary>
        /// Up to two arguments are translated first and are substituted into {0} and {1} of a
        /// format pattern. A missing argument leaves its default GenerateExp in place. Every result
        /// is marked with the MAX level, so enclosing operators never wrap a call in parentheses.
        /// </summary>
        public override GenerateExp GetFunction(NameMapList mapping, Exp.Func func)
        {
            string name = "";
            Exp.BaseType type = Exp.BaseType.None;
            Exp.ExpressionList arguments = func.Arguments;
            GenerateExp arg1 = new GenerateExp();
            GenerateExp arg2 = new GenerateExp();
            
            if (arguments.Count >= 1) arg1 = this.GetExp(mapping, arguments[0]);
            if (arguments.Count >= 2) arg2 = this.GetExp(mapping, arguments[1]);
            
            switch (func.ID)
            {
                case Exp.ExpID.Abs:
                    name = "Abs({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ArcCos:
                    name = "Acos({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ArcSin:
                    name = "Asin({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ArcTan:
                    name = "Atn({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Char:
                    // Mid counts from 1. The zero-based {1} index is shifted by one to match VBA's
                    // 1-based position.
                    name = arg2.IsAtomic ? "Mid({0}, {1} + 1, 1)" : "Mid({0}, ({1}) + 1, 1)";
                    type = Exp.BaseType.String;
                    break;
                case Exp.ExpID.Cos:
                    name = "Cos({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ToFixed:
                    name = "ToFixed({0}, {1})";
                    type = Exp.BaseType.String;
                    break;
                case Exp.ExpID.Int:
                    name = "Int({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Len:
                    name = "Len({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Log:
                    name = "Log({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Log10:
                    // VBA's Log is the natural logarithm, so base 10 uses a change of base, for
                    // example Log(100) / Log(10) = 2. The outer parentheses keep the division
                    // together, since the result is marked MAX and will not be parenthesised
                    // again.
                    name = "(Log({0}) / Log(10))";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Pi:
                    name = "PI";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Random:
                    // Rnd returns a value from 0 up to but not including 1, so Int(Rnd() * n)
                    // gives whole numbers from 0 to n - 1, for example 0 to 5 for n = 6. A
                    // non-atomic argument is wrapped so that the whole expression is multiplied.
                    // For example, a + 1 becomes Int(Rnd() * (a + 1)).
                    name = arg1.IsAtomic ? "Int(Rnd() * {0})" : "Int(Rnd() * ({0}))";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Sgn:
                    name = "Sgn({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Sin:
                    name = "Sin({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Size:
                    // VBA arrays here are declared with the element count as the upper bound, so
                    // the size is UBound. For example, an array declared with bound 10 reports a
                    // size of 10.
                    name = "UBound({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.Sqrt:
                    name = "Sqr({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.Tan:
                    name = "Tan({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ToChar:
                    name = "ChrW({0})";
                    type = Exp.BaseType.String;
                    break;
                case Exp.ExpID.ToCode:
                    name = "AscW({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.ToInteger:
                    name = "CInt({0})";
                    type = Exp.BaseType.Integer;
                    break;
                case Exp.ExpID.ToReal:
                    name = "CDbl({0})";
                    type = Exp.BaseType.Real;
                    break;
                case Exp.ExpID.ToString:
                    name = "CStr({0})";
                    type = Exp.BaseType.String;
                    break;
                default:
                    // An unmapped function ID stops generation with an exception instead of
                    // writing incomplete code.
                    throw new Exception(func.ID.ToString() + " was not handled");
            }
            return new GenerateExp(String.Format(name, arg1.Text, arg2.Text), MAX, type);
        }

        /// <summary>
        /// String and character literals are quoted with double quotes, and any embedded double
        /// quote is doubled as VBA requires. For example, the text say "hi" becomes "say ""hi""".
        /// Booleans become True or False, and other literals keep their default text form.
        /// </summary>
        public override GenerateExp GetInstance(NameMapList mapping, Exp.Instance instance)
        {
            GenerateExp result;
            switch (instance.Type)
            {
                case Exp.BaseType.String:
                case Exp.BaseType.Character:
                    result = new GenerateExp(this.toStringLiteral(instance.ToString(), "\"", new CodeGenerator.Replace[] { new CodeGenerator.Replace('"', "\"\"") }), MAX, instance.Type);
                    break;
                case Exp.BaseType.Boolean:
                    result = new GenerateExp(instance.ToBoolean() ? "True" : "False", MAX, instance.Type);
                    break;
                default:
                    result = new GenerateExp(instance.ToString(), MAX, instance.Type);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Both operands are translated before the operator is chosen. Each operand is then
        /// parenthesised against this operator's level. Higher numbers bind tighter: Or 1, And 2,
        /// comparisons 4, concatenation and addition 5, multiplication 6 and power 8. Not, in
        /// GetUnary, uses 3 and negation 7.
        /// </summary>
        public override GenerateExp GetBinary(NameMapList mapping, Exp.BinaryOperator binary)
        {
            int PrecLevel = 0;
            string oper = "";
            GenerateExp left, right;
            Exp.BaseType type = Exp.BaseType.None;
            left = this.GetExp(mapping, binary.Left);
            right = this.GetExp(mapping, binary.Right);
            switch (binary.ID)
            {
                case Exp.OperID.Or:
                    PrecLevel = 1;
                    oper = "{0} Or {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.And:
                    PrecLevel = 2;
                    oper = "{0} And {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.Equal:
                    PrecLevel = 4;
                    oper = "{0} = {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.NotEqual:
                    PrecLevel = 4;
                    oper = "{0} <> {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.LessThan:
                    PrecLevel = 4;
                    oper = "{0} < {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.LessEqualThan:
                    PrecLevel = 4;
                    oper = "{0} <= {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.GreaterThan:
                    PrecLevel = 4;
                    oper = "{0} > {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.GreaterEqualThan:
                    PrecLevel = 4;
                    oper = "{0} >= {1}";
                    type = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.Concatenate:
                    PrecLevel = 5;
                    oper = "{0} & {1}";
                    type = Exp.BaseType.String;
                    break;

                case Exp.OperID.Add:
                    PrecLevel = 5;
                    oper = "{0} + {1}";
                    type = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Substract:
                    PrecLevel = 5;
                    oper = "{0} - {1}";
                    type = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Multiply:
                    PrecLevel = 6;
                    oper = "{0} * {1}";
                    type = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Divide:
                    PrecLevel = 6;
                    oper = "{0} / {1}";
                    type = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Mod:
                    PrecLevel = 6;
                    oper = "{0} Mod {1}";
                    type = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Power:
                    PrecLevel = 8;
                    oper = "{0} ^ {1}";
                    type = Exp.BaseType.Real;
                    break;

                default:
                    // An unmapped operator ID stops generation with an exception.
                    throw new Exception(binary.GetType().Name + " was not handled");
            }
            // Operands are parenthesised only when their own level is lower than this operator's
            // level, so the precedence numbers must follow VBA's operator order. For example, (a +
            // b) * c keeps its parentheses because Add is level 5 and Multiply is level 6, while a
            // * b + c gets none. VBA binds Mod more loosely than * and /, so a Mod result is marked
            // one level lower.
            return new GenerateExp(String.Format(oper, left.ParanLeft(PrecLevel), right.ParanRight(PrecLevel)), binary.ID == Exp.OperID.Mod ? PrecLevel - 1 : PrecLevel, type);
        }

        /// <summary>
        /// Negation keeps the operand's type, so negating an Integer stays Integer. Not always
        /// yields Boolean. Not at level 3 lies between And and the comparisons, matching VBA, where
        /// Not is applied after a comparison such as a = b has been evaluated.
        /// </summary>
        public override GenerateExp GetUnary(NameMapList Mapping, Exp.UnaryOperator Operator)
        {
            int PrecLevel = 0;
            string oper = "";
            GenerateExp Operand;
            Exp.BaseType type = Exp.BaseType.None;
            Operand = this.GetExp(Mapping, Operator.Operand);
            switch (Operator.ID)
            {
                case Exp.OperID.Negative:
                    PrecLevel = 7;
                    oper = "-{0}";
                    type = Operand.Type;
                    break;
                case Exp.OperID.Not:
                    PrecLevel = 3;
                    oper = "Not {0}";
                    type = Exp.BaseType.Boolean;
                    break;
                default:
                    throw new Exception(Operator.GetType().Name + " was not handled");
            }
            // The operand is wrapped according to ParanUnary for this operator's level, and the
            // result carries that same level outward.
            return new GenerateExp(String.Format(oper, Operand.ParanUnary(PrecLevel)), PrecLevel, type);
        }
    }
}
