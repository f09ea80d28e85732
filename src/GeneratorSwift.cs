/*
 * Turns a parsed program of functions, statements and expressions into Swift source text by
 * overriding the CodeGenerator hooks. Statement hooks write lines through Add at an indent level.
 * Expression hooks return GenerateExp values that carry text, a precedence and a result type, so
 * the caller can add parentheses and conversions. Type mismatches go through the coerce overloads,
 * which build String.Format templates with numbered placeholders that wrap a value in Int(...)!,
 * Double(...) or String(...). The toFixed, input and sgn helpers and the random seed are emitted
 * only when the matching GlobalUsage flag is set, and incomplete statements become commented
 * placeholders.
 */
using System;

namespace Flowgorithm
{
    /// <summary>
    /// Reads base-class members that are not set here: program, GlobalUsage and MAX.
    /// </summary>
    public class GeneratorSwift : CodeGenerator
    {
        /// <summary>
        /// Generation runs inside the constructor, so every override below is called before the
        /// constructor returns.
        /// </summary>
        public GeneratorSwift(Stm.Program program)
        {
            Generate(program);
        }

        /// <summary>
        /// Exposed through Keywords. Besides language keywords it lists String, Double, Int and
        /// input, and input is the name of the helper function that CreateStart can emit.
        /// </summary>
        private static readonly string[] SwiftKeywords = {
            "class", "deinit", "enum", "extension", "func", "import", "init", "internal", "let", "operator", "private", "protocol", "public", "static", "struct", "subscript", "typealias", "var",
            "break", "case", "continue", "default", "defer", "do", "else", "fallthrough", "for", "guard", "if", "in", "repeat", "return", "switch", "where", "while",
            "as", "catch", "dynamicType", "false", "is", "nil", "self", "Self", "super", "true", "try",
            "String", "Double", "Int", "input"
        };

        public override string[] Keywords => SwiftKeywords;

        /// <summary>
        /// The main body is written at indent 0 as top-level statements, not wrapped in a function.
        /// The "// Main" label is added only when other functions exist to separate it from.
        /// </summary>
        public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            if (program.FunctionCount > 1)
            {
                Add(function, 0, "// Main");
            }
            // Seeding srandom from the current time before the first statement makes the random()
            // calls from GetFunction give different values on each run.
            if (GlobalUsage.Random)
            {
                Add(0, "srandom(UInt32(time(nil)))   //Prepare random number generator");
                Add(0, "");
            }
            CreateBlock(mapping, 0, function.Body);
        }

        /// <summary>
        /// Void functions become func name(params) { body }. Typed functions also get a -&gt;
        /// return type and a closing return of the mapped return variable, because the result is
        /// held in a named variable rather than in return statements. Example: an Integer function
        /// whose return variable maps to r ends with "return r" at indent 1.
        /// </summary>
        public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            if (function.ReturnType == Exp.BaseType.None)
            {
                Add(function, 0, "func " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ") {");
                CreateBlock(mapping, 1, function.Body);
                Add(function, 0, "}");
            }
            else
            {
                Add(function, 0, "func " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ") -> " + getTypeName(function.ReturnType) + " {");
                CreateBlock(mapping, 1, function.Body);
                Add(1, "");
                Add(function, 1, "return " + mapping[function.ReturnVariable].NewName);
                Add(function, 0, "}");
            }
        }

        /// <summary>
        /// Maps the four base types to Swift type names. Any other type, such as None or Unknown,
        /// yields an empty string.
        /// </summary>
        protected string getTypeName(Exp.BaseType Type)
        {
            switch (Type)
            {
                case Exp.BaseType.Boolean: return "Bool";
                case Exp.BaseType.Integer: return "Int";
                case Exp.BaseType.Real: return "Double";
                case Exp.BaseType.String: return "String";
                default: return "";
            }
        }

        /// <summary>
        /// Builds the comma-separated parameter list from the mapped names and types. Array
        /// parameters become inout [T], and getArguments puts &amp; before the matching argument.
        /// Example: an Integer array a followed by a Real x gives "inout a: [Int], x: Double".
        /// </summary>
        protected string getParameters(NameMapList mapping, Exp.ParameterList parameters)
        {
            string ret = "";
            for (int i = 0; i < parameters.Count; i++)
            {
                NameMap map = mapping[parameters[i].Name];
                if (i > 0) ret += ", ";
                if (parameters[i].IsArray)
                {
                    ret += "inout " + map.NewName + ": [" + getTypeName(map.Type) + "]";
                }
                else
                {
                    ret += map.NewName + ": " + getTypeName(map.Type);
                }
            }
            return ret;
        }

        /// <summary>
        /// Answers true, so the main body is ordered after the other functions.
        /// </summary>
        public override bool IsMainLast => true;

        /// <summary>
        /// Writes the preamble: the Foundation import, then each helper function that GlobalUsage
        /// marks as used.
        /// </summary>
        public override void CreateStart()
        {
            Add(0, "import Foundation");
            Add(0, "");

            if (GlobalUsage.ToFixed)
            {
                Add(1, "");
                // The "%.*f" format takes the digits count as its precision argument, so
                // toFixed(3.14159, 2) yields "3.14".
                Add(1, "func toFixed(value: Double, digits: Int) -> String {");
                Add(2, "return String(format: \"%.*f\", digits, value)");
                Add(1, "}");
            }
            if (GlobalUsage.Input)
            {
                // The emitted helper reads the data currently available on standard input and
                // decodes it as UTF-8 text.
                Add(0, "// This function implements a basic input function");
                Add(0, "func input() -> String {");
                Add(1, "let keyboard = NSFileHandle.fileHandleWithStandardInput()");
                Add(1, "let data = keyboard.availableData");
                Add(1, "return NSString(data: data, encoding: NSUTF8StringEncoding) as! String");
                Add(0, "}");
                Add(0, "");
            }
            if (GlobalUsage.Sign)
            {
                Add(0, "// Swift lacks a sign function. This code implements it.");
                // The helper takes a Double, so GetFunction's Sgn case converts Integer arguments
                // to Double first. It returns -1, 0 or 1 as Int.
                Add(0, "func sgn(value: Double) -> Int {");
                Add(1, "if value == 0 {");
                Add(2, "return 0");
                Add(1, "} else if value < 0 {");
                Add(2, "return -1");
                Add(1, "} else {");
                Add(2, "return 1");
                Add(1, "}");
                Add(0, "}");
                Add(0, "");
            }
        }

        /// <summary>
        /// The right-hand side is converted to the variable's mapped type by coerce. Example:
        /// assigning the Integer expression n + 1 to a Real variable x gives the template
        /// "Double({0})" and then "x = Double(n + 1)".
        /// </summary>
        public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
        {
            NameMap map = Mapping[item.VariableName];
            GenerateExp gen = GetExp(Mapping, item.Expression);
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// variable = expression");
            }
            else
            {
                Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + coerce(gen.Text, gen.Type, map.Type));
            }
        }

        /// <summary>
        /// Statement-level calls build their arguments through getArguments, so they get the same
        /// conversions and &amp; markers as calls inside expressions.
        /// </summary>
        public override void CreateCall(NameMapList mapping, int Indent, Stm.Call item)
        {
            if (item.IsIncomplete()) Add(item, Indent, "// call()");
            else Add(item, Indent, mapping[item.CallName].NewName + "(" + getArguments(mapping, item.CallName, item.Arguments) + ")");
        }

        /// <summary>
        /// A call inside an expression gets precedence MAX, the same value GetFunction gives
        /// built-in calls. Its type is the type stored in the callee's name map.
        /// </summary>
        public override GenerateExp GetCall(NameMapList mapping, Exp.Call call)
        {
            NameMap map = mapping[call.Name];
            return new GenerateExp(map.NewName + "(" + getArguments(mapping, call.Name, call.Arguments) + ")", MAX, map.Type);
        }

        /// <summary>
        /// Looks up the callee in the program to pair each argument with its parameter. If the
        /// callee is found, each argument is coerced to its parameter type, and array parameters
        /// get a leading &amp;. If it is not found, the whole list is generated as one expression.
        /// Example: calling f(Integer n, Real x) with the Integer literals 2 and 3 yields "2,
        /// Double(3)".
        /// </summary>
        private string getArguments(NameMapList mapping, string funcName, Exp.ExpressionList args)
        {
            String text = "";
            Stm.Function f = program.Function(funcName);
            if(f == null)
            {
                // Unknown function: pass the arguments through as they are
                text = GetExp(mapping, args).Text;
            }
            else
            {
                for (int i = 0; i < args.Count; i++)
                {
                    if (i >= 1) text += ", ";
                    // Unknown is used as the target for arguments past the declared parameter
                    // count. No case in coerce matches Unknown, so the text stays unchanged.
                    Exp.BaseType end = (i < f.Parameters.Count ? f.Parameters[i].Type : Exp.BaseType.Unknown);
                    GenerateExp gen = GetExp(mapping, args[i]);
                    if (f.Parameters[i].IsArray)
                    {
                        text += "&";
                    }

                    text += coerce(gen.Text, gen.Type, end);
                }
            }
            return text;
        }

        /// <summary>
        /// Splits only on '\n' and writes one // line per piece, each passed through cleanString.
        /// </summary>
        public override void CreateComment(int indent, Stm.Comment item)
        {
            string[] lines = item.Text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                Add(item, indent, "// " + cleanString(lines[i]));
            }
        }

        /// <summary>
        /// Scalars get only a type annotation, such as "var x: Int", with no initial value. Arrays
        /// are built with count set to the size expression and repeatedValue set to the type's zero
        /// value: 0.0 for Real, "" for String, false for Boolean and 0 for anything else.
        /// </summary>
        public override void CreateDeclare(NameMapList Mapping, int Indent, Stm.Declare item)
        {
            string text;
            if (item.IsIncomplete())
            {
                text = "// var variable: type";
            }
            else if (item.ArraySize.Count > 0)
            {
                string init;
                switch (item.Type)
                {
                    case Exp.BaseType.Real:
                        init = "0.0";
                        break;
                    case Exp.BaseType.String:
                        init = "\"\"";
                        break;
                    case Exp.BaseType.Boolean:
                        init = "false";
                        break;
                    default:
                        init = "0";
                        break;
                } text = "var " + Mapping[item.VariableName].NewName + " = [" + getTypeName(item.Type) + "](count: " + GetExp(Mapping, item.ArraySize) + ", repeatedValue: " + init + ")";
            }
            else
            {
                text = "var " + Mapping[item.VariableName].NewName + ": " + getTypeName(item.Type);
            }
            Add(item, Indent, text);
        }

        /// <summary>
        /// A post-test loop maps to repeat { } while cond, so the body runs at least once. When
        /// incomplete, the body is still generated between commented braces.
        /// </summary>
        public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// repeat {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// } while");
            }
            else
            {
                Add(item, Indent, "repeat {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "} while " + GetExp(Mapping, item.Condition).Text);
            }

        }

        /// <summary>
        /// Emits a three-clause for header with an inclusive end bound. Increasing uses &lt;= and
        /// +=, and Decreasing uses &gt;= and -=. The start, end and step are inserted without
        /// coerce. Example: Increasing i from 1 to 10 step 2 gives "for i = 1 ; i &lt;= 10 ; i += 2
        /// {".
        /// </summary>
        public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
        {
            NameMap map = Mapping[item.Variable];
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// for ;; {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// }");
            }
            else
            {

                switch (item.Direction)
                {
                    case Stm.LoopDirection.Increasing:
                        Add(item, Indent, "for " + map.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; " + map.NewName + " <= " + GetExp(Mapping, item.EndExpression).Text + " ; " + map.NewName + " += " + GetExp(Mapping, item.StepExpression).Text + " {");
                        break;
                    case Stm.LoopDirection.Decreasing:
                        Add(item, Indent, "for " + map.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; " + map.NewName + " >= " + GetExp(Mapping, item.EndExpression).Text + " ; " + map.NewName + " -= " + GetExp(Mapping, item.StepExpression).Text + " {");
                        break;
                }
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "}");
            }
        }

        /// <summary>
        /// The else branch is written only when the false block has at least one statement, so an
        /// empty false block gives a plain if. The same rule applies in the commented form.
        /// </summary>
        public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// if {");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "// } else {");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "// }");
            }
            else
            {
                Add(item, Indent, "if " + GetExp(Mapping, item.Condition).Text + " {");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "} else {");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "}");
            }
        }

        /// <summary>
        /// input() returns a String, so coerce converts it to the variable's type. Example: for an
        /// Integer variable n, coerce("input()", String, Integer) picks "Int({0})!", which gives "n
        /// = Int(input())!". A String variable gets the call unchanged.
        /// </summary>
        public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
        {
            NameMap map = Mapping[item.VariableName];
            string text;
            if (item.IsIncomplete())
            {
                text = "// variable = input()";
            }
            else
            {
                text = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text + " = " + coerce("input()", Exp.BaseType.String, map.Type);
            }
            Add(item, Indent, text);
        }

        /// <summary>
        /// The expression text is printed with no type conversion.
        /// </summary>
        public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// print()");
            }
            else
            {
                Add(item, Indent, "print(" + GetExp(Mapping, item.Expression).Text + ")");
            }

        }

        /// <summary>
        /// A pre-test loop, so the body may run zero times. Incomplete loops keep their body
        /// between commented braces, as CreateDo does.
        /// </summary>
        public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "// while {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// }");
            }
            else
            {
                Add(item, Indent, "while " + GetExp(Mapping, item.Condition).Text + " {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "}");
            }
        }

        /// <summary>
        /// Picks a format template for each built-in, then fills {0} and {1} with the first and
        /// second arguments' text in one String.Format call at the end. When fewer arguments are
        /// given, the default GenerateExp stands in for them. Templates built with coerce(p1.Type,
        /// target) already hold the {0} placeholder. Example: Sqrt of an Integer n gives
        /// "sqrt(Double({0}))" and then "sqrt(Double(n))".
        /// </summary>
        public override GenerateExp GetFunction(NameMapList Mapping, Exp.Func Func)
        {
            string text = "";
            Exp.BaseType end = Exp.BaseType.None;
            Exp.ExpressionList param;

            param = Func.Arguments;
            GenerateExp p1 = new GenerateExp();
            if (param.Count >= 1)
            {
                p1 = GetExp(Mapping, param[0]);
            }
            GenerateExp p2 = new GenerateExp();
            if (param.Count >= 2)
            {
                p2 = GetExp(Mapping, param[1]);
            }

            switch (Func.ID)
            {
                case Exp.ExpID.Abs:
                    text = "abs({0})";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ArcCos:
                    text = "acos(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ArcSin:
                    text = "asin(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ArcTan:
                    text = "atan(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Char:
                    text = "{0}[{1}]";
                    end = Exp.BaseType.String;
                    break;

                case Exp.ExpID.Cos:
                    text = "cos(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ToFixed:
                    // The second argument uses placeholder 1 so it is filled from p2's text.
                    // Example: a Real x and the Integer 2 need no conversion and give "toFixed(x,
                    // 2)".
                    text = "toFixed(" + coerce(p1.Type, Exp.BaseType.Real) + ", " + coerce(1, p2.Type, Exp.BaseType.Integer) + ")";
                    end = Exp.BaseType.String;
                    break;

                // Int is emitted as floor on a Double, and its result type stays Real rather than
                // Integer, so later coerce steps treat it as Real.
                case Exp.ExpID.Int:
                    text = "floor(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Len:
                    text = "count({0})";
                    end = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Log:
                    text = "log(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Log10:
                    text = "log10(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Pi:
                    text = "M_PI";
                    end = Exp.BaseType.Real;
                    break;

                // The argument is put in parentheses only when it is not atomic, so the remainder
                // applies to the whole expression, as in "(random() % (n + 1))". The outer
                // parentheses wrap the whole call.
                case Exp.ExpID.Random:
                    text = (p1.IsAtomic) ? "(random() % {0})" : "(random() % ({0}))";
                    end = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Sgn:
                    text = "sgn(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Sin:
                    text = "sin(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                // Size reads the .count property, while Len uses the count(...) function form.
                case Exp.ExpID.Size:
                    text = "{0}.count";
                    end = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Sqrt:
                    text = "sqrt(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Tan:
                    text = "tan(" + coerce(p1.Type, Exp.BaseType.Real) + ")";
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ToCode:
                    text = "UnicodeScalar({0})";
                    end = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.ToChar:
                    text = "String(UnicodeScalar({0}))";
                    end = Exp.BaseType.String;
                    break;

                // The result is only the coerce template. When the argument already has the target
                // type, the template is just "{0}" and the argument passes through unchanged.
                case Exp.ExpID.ToInteger:
                    text = coerce(p1.Type, Exp.BaseType.Integer);
                    end = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.ToReal:
                    text = coerce(p1.Type, Exp.BaseType.Real);
                    end = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ToString:
                    text = coerce(p1.Type, Exp.BaseType.String);
                    end = Exp.BaseType.String;
                    break;

                // Any built-in ID without a case here throws, so each new built-in needs its own
                // case.
                default:
                    throw new Exception(Func.ID + " was not handled");
            }

            return new GenerateExp(String.Format(text, p1.Text, p2.Text), MAX, end);
        }

        /// <summary>
        /// Formats the text straight into the template from the placeholder-0 overload. Example:
        /// coerce("x", Integer, Real) returns "Double(x)".
        /// </summary>
        private string coerce(string text, Exp.BaseType current, Exp.BaseType required)
        {
            return String.Format(coerce(0, current, required), text);
        }

        /// <summary>
        /// Returns a template with an unfilled {0}, which GetFunction fills later with the first
        /// argument.
        /// </summary>
        private string coerce(Exp.BaseType current, Exp.BaseType required)
        {
            return coerce(0, current, required);
        }

        /// <summary>
        /// Returns the bare "{n}" when the target is None or the types already match. Otherwise it
        /// wraps the placeholder in a conversion, and the Integer form adds ! after Int(...).
        /// Targets without a case, such as Boolean or Unknown, also keep "{n}". Example: coerce(1,
        /// Real, String) returns "String({1})".
        /// </summary>
        private string coerce(int placeHolder, Exp.BaseType current, Exp.BaseType required)
        {
            string ret = "{" + placeHolder + "}";
            if (required != Exp.BaseType.None && current != required)
            {
                switch (required)
                {
                    case Exp.BaseType.Integer:
                        ret = "Int({" + placeHolder + "})!";
                        break;
                    case Exp.BaseType.Real:
                        ret = "Double({" + placeHolder + "})";
                        break;
                    case Exp.BaseType.String:
                        ret = "String({" + placeHolder + "})";
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Generates both operands first, then picks the template, precedence and result type.
        /// Precedence runs from 1 for || up to 10 for power, and the operands' text is taken
        /// through ParanLeft and ParanRight with that precedence.
        /// </summary>
        public override GenerateExp GetBinary(NameMapList Mapping, Exp.BinaryOperator Binary)
        {
            int precedence = 0;
            string operation = "";
            GenerateExp p1, p2;
            Exp.BaseType type = Exp.BaseType.None;
            p1 = GetExp(Mapping, Binary.Left);
            p2 = GetExp(Mapping, Binary.Right);
            switch (Binary.ID)
            {
                case Exp.OperID.Or:
                    precedence = 1; operation = "{0} || {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.And:
                    precedence = 2; operation = "{0} && {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.Equal:
                    precedence = 3; operation = "{0} == {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.NotEqual:
                    precedence = 3; operation = "{0} != {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.LessThan:
                    precedence = 4; operation = "{0} < {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.LessEqualThan:
                    precedence = 4; operation = "{0} <= {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.GreaterThan:
                    precedence = 4; operation = "{0} > {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.GreaterEqualThan:
                    precedence = 4; operation = "{0} >= {1}"; type = Exp.BaseType.Boolean; break;
                case Exp.OperID.Concatenate:
                    // Each side is converted to String on its own, using placeholders 0 and 1.
                    // Example: a string literal joined with an Integer n gives "\"Age \" +
                    // String(n)".
                    precedence = 5; operation = coerce(0, p1.Type, Exp.BaseType.String) + " + " + coerce(1, p2.Type, Exp.BaseType.String); type = Exp.BaseType.String; break;
                case Exp.OperID.Add:
                    // Add, subtract, multiply and mod insert the operands unchanged. Only the
                    // result type comes from getMathType.
                    precedence = 5; operation = "{0} + {1}"; type = getMathType(p1.Type, p2.Type); break;
                case Exp.OperID.Substract:
                    precedence = 5; operation = "{0} - {1}"; type = getMathType(p1.Type, p2.Type); break;
                case Exp.OperID.Multiply:
                    precedence = 6; operation = "{0} * {1}"; type = getMathType(p1.Type, p2.Type); break;
                case Exp.OperID.Divide:
                    // The result of division is always Real. When neither side is Real, the left
                    // side is wrapped in Double, so 7 / 2 is emitted as "Double(7) / 2".
                    precedence = 6;
                    if (p1.Type == Exp.BaseType.Real || p2.Type == Exp.BaseType.Real)
                    {
                        operation = "{0} / {1}";
                    }
                    else
                    {
                        operation = "Double({0}) / {1}";
                    }
                    type = Exp.BaseType.Real;
                    break;
                case Exp.OperID.Mod:
                    precedence = 6; operation = "{0} % {1}"; type = getMathType(p1.Type, p2.Type); break;
                case Exp.OperID.Power:
                    // Precedence 10 is above every other operator here. Two Integer operands get
                    // their base wrapped in Double, so 2 ^ 3 becomes "pow(Double(2), 3)". The
                    // result type is always Real.
                    precedence = 10;
                    if (p1.Type == Exp.BaseType.Integer && p2.Type == Exp.BaseType.Integer)
                    {
                        operation = "pow(Double({0}), {1})";
                    }
                    else
                    {
                        operation = "pow({0}, {1})";
                    }
                    type = Exp.BaseType.Real; break;

                default: throw new Exception(Binary.GetType().Name + " was not handled");
            }
            return new GenerateExp(String.Format(operation, p1.ParanLeft(precedence), p2.ParanRight(precedence)), precedence, type);
        }

        /// <summary>
        /// Negation keeps the operand's type, and Not always yields Boolean. Both use precedence 7,
        /// which is above every binary operator except power.
        /// </summary>
        public override GenerateExp GetUnary(NameMapList Mapping, Exp.UnaryOperator Operator)
        {
            int precedence = 0;
            string operation = "";
            GenerateExp p1;
            Exp.BaseType type = Exp.BaseType.None;
            p1 = GetExp(Mapping, Operator.Operand);
            switch (Operator.ID)
            {
                case Exp.OperID.Negative:
                    precedence = 7; operation = "-{0}"; type = p1.Type; break;
                case Exp.OperID.Not:
                    precedence = 7; operation = "! {0}"; type = Exp.BaseType.Boolean; break;
                default: throw new Exception(Operator.GetType().Name + " was not handled");
            }
            return new GenerateExp(String.Format(operation, p1.ParanUnary(precedence)), precedence, type);
        }

        /// <summary>
        /// Returns Integer only when both sides are Integer. Any other pair gives Real, including a
        /// String or Unknown side. Example: Integer + Real gives Real.
        /// </summary>
        private Exp.BaseType getMathType(Exp.BaseType lhs, Exp.BaseType rhs)
        {
            if (lhs == Exp.BaseType.Integer && rhs == Exp.BaseType.Integer)
            {
                return Exp.BaseType.Integer;
            }
            else
            {
                return Exp.BaseType.Real;
            }
        }
    }
}
