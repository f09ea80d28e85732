/*
 * Turns a parsed flowchart program into MATLAB source text by overriding the statement and
 * expression hooks of CodeGenerator. The statement builders (CreateAssign, CreateFor, CreateIf and
 * the rest) write lines at an indent level through Add, and they recurse into nested blocks with
 * CreateBlock. GetExp handles expression text: it sends concatenations to getConcatExp and
 * everything else to the base class, while GetBinary, GetUnary, GetFunction, GetVariable and
 * GetInstance supply the MATLAB text for each expression kind. Each result is a GenerateExp
 * carrying its text, a precedence and a value type, and that type drives the num2str/str2num
 * coercion in concatenations. Zero-based subscripts are shifted by a generated index helper that
 * CreateStart emits only when GlobalUsage.Array is set, and incomplete statements become
 * commented-out placeholders.
 */
using System;
using System.Windows.Forms;
using Exp = Flowgorithm.ExpressionModel;
using Stm = Flowgorithm.ExpressionModel.Statements;

namespace Flowgorithm
{
    public class GeneratorMATLAB : CodeGenerator
    {
        public GeneratorMATLAB(Stm.Program program)
        {
            // Generate is called from the constructor, so every override below runs before
            // construction finishes and may only rely on state the base class already holds.
            Generate(program);
        }

        public override string[] Keywords
        {
            // Exposes the static MATLABKeywords table through the base class property.
            get { return MATLABKeywords; }
        }

        public override bool CaseSensitive
        {
            get { return false; }
        }

        public override bool IsMainLast
        {
            get { return true; }
        }

        public override void CreateStart()
        {
            // The index helper is emitted only when GlobalUsage.Array is set, which pairs with
            // GetVariable: every single-subscript access is written as index(...), so dropping
            // this block while arrays are in use would leave those calls undefined.
            if (GlobalUsage.Array)  // only if necessary
            {
                Add(0, "% Note: MATLAB uses 1-indexing for arrays.");
                Add(0, "% To compensate, the index function converts zero-based to 1-based.");
                Add(0, "function i = index(n)");
                // Example: index(0) returns 1 and index(4) returns 5, so a(index(0)) reads the
                // first MATLAB element.
                Add(1, "i = n + 1;");
                Add(0, "end");
            }

            // Emitted only when ToFixed is used; the ToFixed case in GetFunction formats as
            // "toFixed({0}, {1})" with the two argument texts.
            if (GlobalUsage.ToFixed) // only if necessary
            {
                Add(1, "function text = toFixed(value, digits)");
                // The %.*f format takes its precision from digits, so toFixed(3.14159, 2) yields
                // the text 3.14.
                Add(2, "text = sprintf(\"%.*f\", digits, value);");
                Add(1, "end");
                Add(0, "");
            }
        }

        public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // Main gets no function header and its body is written at indent 0, so its statements
            // sit at the top level of the script; the % main line only labels them.
            Add(function, 0, "% main");
            CreateBlock(mapping, 0, function.Body);
        }

        public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // The header joins getReturnNames and getParameters; a function returning r with
            // parameters x and array a gives "function [r a] = name(x a)".
            Add(function, 0, "function " + getReturnNames(mapping, function) + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
            CreateBlock(mapping, 1, function.Body);
            Add(function, 0, "end");
        }
        // get parameters with any intervening arrays
        private string getParameters(NameMapList mapping, Exp.ParameterList parameters)
        {
            // Joins the mapped parameter names with single spaces and trims the trailing one; an
            // empty list yields an empty string, giving name().
            int i;
            string text = "";
            for (i = 0; i < parameters.Count; i++)
            {
                Exp.Parameter p = parameters[i];
                text += mapping[p.Name].NewName + " ";
            }
            return text.Trim();
        }
        // get the function returns
        private string getReturnNames(NameMapList mapping, Stm.Function function)
        {
            // Collects the return variable (only when ReturnType is not None) followed by every
            // array parameter, all as output names of the generated function.
            int i;
            int count = 0;
            string text = "";
            string bracketText;
            if (function.ReturnType != Exp.BaseType.None)
            {
                text = mapping[function.ReturnVariable].NewName + " ";
                count = 1;
            }

            for (i = 0; i < function.Parameters.Count; i++)
            {
                Exp.Parameter p = function.Parameters[i];
                if (p.IsArray)
                {
                    text += mapping[p.Name].NewName + " ";
                    count++;
                }
            }

            // count decides the form: 0 gives an empty prefix, 1 gives "r = " without brackets,
            // and 2 or more gives a bracketed list such as "[r a] = ".
            switch (count)
            {
                case 0:
                    bracketText = "";
                    break;
                case 1:
                    bracketText = text.Trim() + " = ";
                    break;
                default:
                    bracketText = "[" + text.Trim() + "] = ";
                    break;
            }
            return bracketText;
        }

        public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
        {
            NameMap variable = Mapping[item.VariableName];
            GenerateExp value = GetExp(Mapping, item.Expression);
            // An incomplete assignment becomes a commented template, so the output still has a
            // line in its place.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "% variable = expression;");
                return;
            }
            // <var> = <value>;
            Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + value.Text + ";");
        }

        public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "% Call()");
                return;
            }
            // The whole argument list goes through GetExp as one expression to build the call
            // text; no result of the call is assigned.
            Add(item, Indent, Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ")");
        }

        public override void CreateComment(int indent, Stm.Comment item)
        {
            // Multi-line comment text is split on '\n' so that each line gets its own % prefix,
            // with cleanString applied line by line.
            string[] lines = item.Text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                Add(item, indent, "% " + cleanString(lines[i]));
            }
        }

        public override void CreateDeclare(NameMapList mapping, int indent, Stm.Declare item)
        {
            if (item.IsIncomplete()) return;    // no name of variable
            // Scalar declarations produce no code, because MATLAB creates a variable on its first
            // assignment; only arrays are preallocated, as a zeros column of the declared size.
            if (item.ArraySize.Count == 0) return;

            // create array: <name> = zeros(<max size>, 1);
            string text = mapping[item.VariableName].NewName + " = zeros(" + GetExp(mapping, item.ArraySize) + ", 1);";
            Add(item, indent, text);
        }

        public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
        {
            // Incomplete loops still emit their body between commented wrapper lines, so the
            // nested statements are not lost.
            if (item.IsIncomplete())
            {
                Add(item, Indent, "% while true    %This simulates a Do Loop");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent + 1, "% if ~(expression): break    %Exit loop");
                Add(item, Indent, "% end");
                return;
            }

            // MATLAB has no post-test loop, so the body runs inside while true and the condition
            // is tested after it; the body therefore always runs at least once.
            Add(item, Indent, "while true    %This simulates a Do Loop");
            CreateBlock(Mapping, Indent + 1, item.Body);
            // The ~( ) negates the flowchart condition: the loop goes on while the condition holds
            // and breaks on its first false result.
            Add(item, Indent + 1, "if ~(" + GetExp(Mapping, item.Condition).Text + ") break; end  %Exit loop");
            Add(item, Indent, "end");
        }

        public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
        {
            NameMap variable = Mapping[item.Variable];
            string text = "";

            if (item.IsIncomplete())
            {
                Add(item, Indent, "% for variable = start:end");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "% end");
                return;
            }
            
            // All three bounds are rendered before the direction is chosen; step is compared as
            // text, so only a literal "1" drops the middle term.
            string start = GetExp(Mapping, item.StartExpression).Text;
            string end = GetExp(Mapping, item.EndExpression).Text;
            string step = GetExp(Mapping, item.StepExpression).Text;

            switch (item.Direction)
            {
                case Stm.LoopDirection.Increasing:
                    // Example: start 0, end 10, step 2 gives "for i = 0:2:10", while step 1 gives
                    // "for i = 0:10".
                    if (step != "1")
                        text = "for " + variable.NewName + " = " + start + ":" + step + ":" + end;
                    else
                        text = "for " + variable.NewName + " = " + start + ":" + end;
                    break;

                case Stm.LoopDirection.Decreasing:
                    // Decreasing loops keep a positive step in the model and negate it here; start
                    // 10, end 0, step 1 gives "for i = 10:-(1):0", and the parentheses keep a
                    // compound step such as n + 1 whole.
                    text = "for " + variable.NewName + " = " + start + ":-(" + step + "):" + end;  // negate step
                    break;
            }
            Add(item, Indent, text);
            CreateBlock(Mapping, Indent + 1, item.Body); // body of code
            Add(item, Indent, "end");
        }

        public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "% if expression");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                // The else part is written only when the false block has at least one statement,
                // so an empty else never appears.
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "% else");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "% end");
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

        public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
        {
            
            // The prompt uses the variable's FriendlyName, while GetVariable supplies the mapped
            // target name, with an index(...) subscript when one is given.
            NameMap variable = Mapping[item.VariableName];
            string text;
            if (item.IsIncomplete())
            {
                text = "% variable = input()";
            }
            else
            {
                text = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text + " = input('Enter a value for " + variable.FriendlyName + "');";
            }
            Add(item, Indent, text);
        }

        public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "% disp(expression)");
                return;
            }
            // disp prints the expression's value on its own line.
            Add(item, Indent, "disp(" + GetExp(Mapping, item.Expression).Text + ")");
        }

        public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "% while expression");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "% end");
                return;
            }
            Add(item, Indent, "while " + GetExp(Mapping, item.Condition).Text);
            CreateBlock(Mapping, Indent + 1, item.Body);
            Add(item, Indent, "end");
        }

        public override GenerateExp GetExp(NameMapList mapping, Exp.IExpression expression)
        {
            // Only the outermost Concatenate gets brackets, because getConcatExp walks the whole
            // chain without adding any; a & b & c becomes one flat [a b c] rather than nested
            // arrays, typed String with precedence 0.
            if ((expression as Exp.Concatenate) != null)
                return new GenerateExp("[" + getConcatExp(mapping, expression).Text + "]", 0, Exp.BaseType.String);

            return base.GetExp(mapping, expression);
        }

        /// <summary>
        /// Recurses through Left and Right; each part that is not a concatenation goes to
        /// base.GetExp and is then coerced to String. Example: 'Total: ' &amp; n with n an Integer
        /// yields 'Total: ' num2str(n), which GetExp wraps as ['Total: ' num2str(n)].
        /// </summary>
        protected GenerateExp getConcatExp(NameMapList mapping, Exp.IExpression expression) // concatenates w/o []
        {
            GenerateExp exp1;
            GenerateExp exp2;
            Exp.Concatenate cat;
            GenerateExp returnExp = new GenerateExp();

            if ((expression as Exp.Concatenate) != null)
            {
                cat = expression as Exp.Concatenate;
                exp1 = getConcatExp(mapping, cat.Left);
                exp2 = getConcatExp(mapping, cat.Right);
                returnExp = new GenerateExp(coerce(exp1, Exp.BaseType.String) + " " + coerce(exp2, Exp.BaseType.String), 0, Exp.BaseType.String);
            }
            else
                returnExp = base.GetExp(mapping, expression);

            return returnExp;
        }

        private string coerce(int placeHolder, Exp.BaseType current, Exp.BaseType required)
        {
            // Returns a format pattern, not code: "{n}" when no change is needed (required is None
            // or the types match), otherwise str2num or num2str around the placeholder. A required
            // type outside the four listed cases, such as Character, also leaves "{n}".
            string text = "{" + placeHolder + "}";
            if (required != Exp.BaseType.None)
            {
                if (current != required)
                    switch (required)
                    {
                        case Exp.BaseType.Integer:
                        case Exp.BaseType.Real:
                        case Exp.BaseType.Boolean:
                            text = "str2num({" + placeHolder + "})";
                            break;
                        case Exp.BaseType.String:
                            text = "num2str({" + placeHolder + "})";
                            break;
                    }
            }
            return text;
        }

        private string coerce(GenerateExp exp, Exp.BaseType required)
        {
            // Builds the pattern for placeholder 0 and fills it with exp.Text; a Real x required
            // as String gives num2str(x), and a String stays unchanged.
            return string.Format(coerce(0, exp.Type, required), exp.Text);
        }

        public override GenerateExp GetInstance(NameMapList mapping, Exp.Instance instance)
        {
            // Strings and characters become single-quoted literals through toStringLiteral, with
            // each ' and \ escaped by a preceding backslash. Booleans become true or false, every
            // other type uses the value's ToString text, and all of them get MAX precedence.
            switch (instance.Type)
            {
                case Exp.BaseType.String:
                case Exp.BaseType.Character:
                    return new GenerateExp(toStringLiteral(instance.ToString(), 
                                                           "'", 
                                                            new Replace('\'', "\\'"),  // '
                                                            new Replace('\\', "\\\\")  // \
                                                          ), 
                                           MAX, instance.Type);

                case Exp.BaseType.Boolean:
                    return new GenerateExp(instance.ToBoolean() ? "true" : "false", MAX, instance.Type);
            }
            return new GenerateExp(instance.ToString(), MAX, instance.Type);
        }

        public override GenerateExp GetFunction(NameMapList Mapping, Exp.Func Func)
        {
            string format = "";
            Exp.BaseType returnType = Exp.BaseType.None;

            Exp.ExpressionList args;
            GenerateExp argumentOne = new GenerateExp();
            GenerateExp argumentTwo = new GenerateExp();

            args = Func.Arguments;

            // Up to two arguments are rendered before the switch, and the ones that are missing
            // stay as default GenerateExp values. Formats that use fewer placeholders ignore the
            // rest; pi, for example, uses neither argument.
            if (args.Count >= 1)
                argumentOne = GetExp(Mapping, args[0]);
            if (args.Count >= 2)
                argumentTwo = GetExp(Mapping, args[1]);

            switch (Func.ID)
            {
                /* MATH */
                case Exp.ExpID.Abs:
                    format = "abs({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ArcCos:
                    format = "acos({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ArcSin:
                    format = "asin({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ArcTan:
                    format = "atan({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Char:  // treats string as char array
                    format = "substring({0}, {1}, 1)";
                    returnType = Exp.BaseType.String;
                    break;

                case Exp.ExpID.Cos:
                    format = "cos({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ToFixed:

                    format = "toFixed({0}, {1})";
                    returnType = Exp.BaseType.String;
                    break;

                case Exp.ExpID.Int:
                    // floor rounds toward negative infinity, so -2.5 becomes -3; the result is
                    // still typed Real.
                    format = "floor({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Len:
                    format = "length({0})";
                    returnType = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Log:
                    format = "log({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Log10:
                    format = "log10({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Pi:
                    format = "pi";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Random:   // simulate Random() function
                    // With argument 10, rand() in [0, 1) is scaled by 10 and floored to an integer
                    // from 0 to 9; the parentheses keep a compound argument whole before scaling.
                    format = "floor(rand() * ({0}))";
                    returnType = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Sgn:
                    format = "sign({0})";
                    returnType = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Sin:
                    format = "sin({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Size:
                    format = "numel({0})";
                    returnType = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.Sqrt:
                    format = "sqrt({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.Tan:
                    format = "tan({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                /* OTHER */
                case Exp.ExpID.ToChar:
                    format = "char({0})";
                    returnType = Exp.BaseType.String;
                    break;

                case Exp.ExpID.ToCode:
                    // abs applied to a character gives its numeric code in MATLAB, for example
                    // abs('A') is 65.
                    format = "abs({0})";
                    returnType = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.ToInteger:
                    format = "str2num({0})";
                    returnType = Exp.BaseType.Integer;
                    break;

                case Exp.ExpID.ToReal:
                    format = "str2num({0})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.ExpID.ToString:
                    format = "num2str({0})";
                    returnType = Exp.BaseType.String;
                    break;

                default:
                    // Any function ID not listed here throws, so each new ID needs a case of its
                    // own.
                    throw new System.Exception(Func.ID.ToString() + " was not handled");
            }

            // Every form here is a call or a bare name, so the result is given MAX precedence.
            return new GenerateExp(string.Format(format, argumentOne.Text, argumentTwo.Text), MAX, returnType);
        }

        public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
        {
            string code;

            code = mapping[name].NewName;
            // With exactly one subscript, a(i) becomes a(index(i)), which reads element i + 1 at
            // run time; with no subscript the bare mapped name is returned. The result type comes
            // from the name map.
            if (subscripts.Count == 1)
                code += "(index(" + GetExp(mapping, subscripts).Text + "))";
            return new GenerateExp(code, 0, mapping[name].Type);
        }

        public override GenerateExp GetBinary(NameMapList Mapping, Exp.BinaryOperator Binary)
        {
            int precedence = 0;
            GenerateExp expression = new GenerateExp();
            string format = "";
            GenerateExp exp1, exp2;
            Exp.BaseType returnType = Exp.BaseType.None;

            // Both operands are rendered first; when the final text is built, each one's ParanLeft
            // or ParanRight receives this operator's precedence.
            exp1 = GetExp(Mapping, Binary.Left);
            exp2 = GetExp(Mapping, Binary.Right);

            // Precedence runs from 1 for || up to 8 for ^, with comparisons at 3, + and - at 4,
            // and * and / at 5. The number stored with the result is what enclosing operators pass
            // back to ParanLeft and ParanRight.
            switch (Binary.ID)
            {
                case Exp.OperID.Or:
                    precedence = 1;
                    format = "{0} || {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.And:
                    precedence = 2;
                    // MATLAB's && and || short-circuit, evaluating the right side only when the
                    // left does not already decide the result.
                    format = "{0} && {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.Equal:
                    precedence = 3;
                    format = "{0} == {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.NotEqual:
                    precedence = 3;
                    // MATLAB writes not-equal as ~=, the same tilde used for logical not in
                    // GetUnary.
                    format = "{0} ~= {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.LessThan:
                    precedence = 3;
                    format = "{0} < {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.LessEqualThan:
                    precedence = 3;
                    format = "{0} <= {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.GreaterThan:
                    precedence = 3;
                    format = "{0} > {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.GreaterEqualThan:
                    precedence = 3;
                    format = "{0} >= {1}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                case Exp.OperID.Concatenate:  // shouldn't reach here since these are coalesced
                    precedence = 0;
                    format = "[{0}, {1}]";
                    returnType = Exp.BaseType.String;
                    break;

                case Exp.OperID.Add:
                    precedence = 4;
                    format = "{0} + {1}";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Substract:
                    precedence = 4;
                    format = "{0} - {1}";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Multiply:
                    precedence = 5;
                    format = "{0} * {1}";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Divide:
                    precedence = 5;
                    format = "{0} / {1}";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Mod:
                    precedence = 0;
                    // Mod becomes a call to mod, so its operands appear as function arguments.
                    format = "mod({0}, {1})";
                    returnType = Exp.BaseType.Real;
                    break;

                case Exp.OperID.Power:
                    precedence = 8;
                    format = "{0} ^ {1}";
                    returnType = Exp.BaseType.Real;
                    break;

                default:
                    throw new System.Exception(Binary.GetType().Name + " was not handled");
            }

            // The operand texts fill {0} and {1}, and the operator's precedence and result type
            // are stored in the new GenerateExp for use by any enclosing expression.
            expression = new GenerateExp(string.Format(format, exp1.ParanLeft(precedence), exp2.ParanRight(precedence)), precedence, returnType);

            return expression;
        }

        public override GenerateExp GetUnary(NameMapList Mapping, Exp.UnaryOperator Operator)
        {
            int precedence = 0;
            GenerateExp expression = new GenerateExp();
            string format = "";
            GenerateExp operand;
            Exp.BaseType returnType = Exp.BaseType.None;
            // The operand is rendered before the switch so that Negative can reuse its type: -n
            // stays Integer when n is Integer, while Not always yields Boolean.
            operand = GetExp(Mapping, Operator.Operand);

            switch (Operator.ID)
            {
                case Exp.OperID.Negative:
                    precedence = 7;
                    format = "-{0}";
                    returnType = operand.Type;
                    break;

                case Exp.OperID.Not:
                    precedence = 3;
                    format = "~{0}";
                    returnType = Exp.BaseType.Boolean;
                    break;

                default:
                    // Unary operators other than Negative and Not throw here.
                    throw new System.Exception(Operator.GetType().Name + " was not handled");
            }

            // ParanUnary receives the operator's precedence when the operand text is placed after
            // the - or ~ sign.
            expression = new GenerateExp(string.Format(format, operand.ParanUnary(precedence)), precedence, returnType);

            return expression;
        }

        /// <summary>
        /// Reserved words returned by Keywords; true and false are listed along with the
        /// control-flow words.
        /// </summary>
        private static readonly string[] MATLABKeywords = {
            "break", "case", "catch", "continue", "else", "elseif", "end", "for", "function", "global", "if", "otherwise", "persistent", "return", "switch", "try", "while", "true", "false"
                                                    };
    }
}
