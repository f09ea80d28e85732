namespace Flowgorithm
{
    using System;
    using Stm;
    using Exp;

    /// <summary>
    /// <b>(Subclass)</b> Code generator for QBasic
    /// </summary>
    public class GeneratorQB : CodeGenerator
	{
        #region Constructors
        /// <summary>
        /// <b>(Pass-through)</b> Constructor
        /// </summary>
        /// <param name="program">Program</param>
        public GeneratorQB(Program program)
        {
			// Generation runs entirely inside the constructor, so every override below is invoked
			// before the constructor returns and must not rely on fields that a further subclass
			// would set up in its own constructor.
			Generate(program);
		}
        #endregion

        #region Properties
        /// <summary>
        /// List of Keywords
        /// </summary>
        public override string[] Keywords
        {
            get
            {
                return QBKeywords;
            }
        }

        /// <summary>
        /// Whether Language is Case-Sensitive or not.
        /// </summary>
        public override bool CaseSensitive
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns whether Main Function goes at the end of all the Functions
        /// </summary>
        public override bool IsMainLast
        {
            get
            {
                return false;
            }
        }
        #endregion

        // Code for Beginning

        #region Create Methods
        /// <summary>
        /// <b>(Subclass)</b> Create Beginning of Code
        /// </summary>
        public override void CreateStart()
        {
            // DEFLNG A-Z has to come before every other line so that variables without a suffix
            // default to LONG. Real and String names carry # and $ suffixes from getTypeSuffix
            // instead.
            Add(0, "DEFLNG A-Z");
            if (GlobalUsage.Pi)
            {
                Add(0, "CONST PI = 3.14159265359");
            }
            if (GlobalUsage.ArcCos)
            {
                // The DECLARE lines for the helper functions are emitted only when the program
                // uses them. The matching bodies are emitted in CreateEnd under the same flags, so
                // each flag check here must stay paired with its body there.
                Add(0, "DECLARE FUNCTION ACos#(Value#)");
            }
            if (GlobalUsage.ArcSin)
            {
                Add(0, "DECLARE FUNCTION ASin#(Value#)");
            }
            if (GlobalUsage.Log10)
            {
                Add(0, "DECLARE FUNCTION Log10#(Value#)");
            }
            if(GlobalUsage.ToFixed)
            {
                // The $ suffix is required because the helper returns a string. The name in this
                // DECLARE line must match the FUNCTION ToFixed$ line in CreateEnd exactly.
                Add(0, "DECLARE FUNCTION ToFixed$(Value#, Digits)");
            }
            Add(0, "");
        }

        /// <summary>
        /// <b>(Subclass)</b> Create Function Header
        /// </summary>
        /// <param name="mapping">Mapping of old names to new names</param>
        /// <param name="function">Function to create header for</param>
        public override void CreateHeader(NameMapList mapping, Function function)
        {
            // The main routine is module-level code in QBasic and needs no DECLARE line. Only SUBs
            // and FUNCTIONs are declared.
            if (!function.IsMain)
            {
                string Header;
                NameMap NewName = GlobalMapping[function.Name];

                if (function.ReturnType != Exp.BaseType.None)
                {
                    // A FUNCTION name carries the type suffix of its return type, for example
                    // Area#. Its parameter list is always parenthesised, even when it is empty.
                    Header = "DECLARE FUNCTION " + varName(NewName.NewName, NewName.Type) + "(" + getParameters(mapping, function.Parameters) + ")";
                }
                else
                {
                    // A SUB gets parentheses only when it has parameters, which
                    // getParametersOptParams enforces.
                    Header = "DECLARE SUB " + NewName.NewName + getParametersOptParams(mapping, function.Parameters);
                }
                Add(0, Header);
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create compiler instructions for seperating declarations and functions
        /// </summary>
        public override void CreateHeaderEnd()
        {
            Add(0, "");
        }

        // Code for ending

        /// <summary>
        /// <b>(Subclass)</b> Create last commands in code
        /// </summary>
        public override void CreateEnd()
        {
            if (GlobalUsage.ArcCos || GlobalUsage.ArcSin)
            {
                Add(0, "' QB does not define ArcCos or ArcSin. They are defined below.");
            }
            if (GlobalUsage.ArcCos)
            {
                Add(0, "");
                Add(0, "FUNCTION ACos#(Value#)");
                // ACos is derived from ATN as pi/2 - atan(x / sqrt(1 - x^2)), where 2 * ATN(1) is
                // pi/2. At x = 1 or x = -1 the denominator becomes 0, so those give 0 and pi directly.
                Add(1, "IF ABS(Value#) = 1 THEN ACos# = (1 - Value#) * 2 * ATN(1) ELSE ACos# = 2 * ATN(1) - ATN(Value# / SQR(1 - Value# ^ 2))");
                Add(0, "END FUNCTION");
            }
            if (GlobalUsage.ArcSin)
            {
                Add(0, "");
                Add(0, "FUNCTION ASin#(Value#)");
                // ASin is computed as atan(x / sqrt(1 - x^2)). At x = 1 or x = -1 the denominator
                // becomes 0, so those give x * pi/2 directly.
                Add(1, "IF ABS(Value#) = 1 THEN ASin# = Value# * 2 * ATN(1) ELSE ASin# = ATN(Value# / SQR(1 - Value# ^ 2))");
                Add(0, "END FUNCTION");
            }
            if (GlobalUsage.Log10)
            {
                Add(0, "");
                Add(0, "FUNCTION Log10#(Value#)");
                // QBasic's LOG is the natural logarithm, so base 10 is obtained by change of base.
                // For example, LOG(100) / LOG(10) = 2.
                Add(1, "Log10# = LOG(Value#) / LOG(10)");
                Add(0, "END FUNCTION");
            }
            if (GlobalUsage.ToFixed)
            {
                Add(0, "");
                Add(0, "FUNCTION ToFixed$(Value#, Digits)");
                Add(1, "DIM Text$");
                Add(1, "");
                // STR$ adds a leading space for non-negative values, and LTRIM$ removes it. For
                // example, 3.5 gives " 3.5" from STR$, which becomes "3.5".
                Add(1, "Text$ = LTRIM$(STR$(Value#))");
                // Whole numbers have no decimal point after STR$, so one is appended first. This
                // keeps the INSTR lookup on the last line from returning 0.
                Add(1, "IF INSTR(Text$, \".\") = 0 THEN Text$ = Text$ + \".\"");
                Add(1, "Text$ = Text$ + STRING$(Digits, \"0\")");
                Add(1, "");
                // Zeros are padded on first and then the text is cut to Digits places after the
                // point. For example, with Value 3.5 and Digits 2, "3.5" becomes "3.500", which is
                // cut to "3.50". The extra digits are truncated, not rounded.
                Add(1, "ToFixed$ = LEFT$(Text$, INSTR(Text$, \".\") + Digits)");
                Add(0, "END FUNCTION");
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Prints out the statements in the Main function.
        /// </summary>
        /// <param name="mapping">Mapping of old to new names</param>
        /// <param name="function">Function to create</param>
        /// <param name="localUsage">Usage of local variables in function</param>
        public override void CreateMain(NameMapList mapping, Function function, CodeUsage localUsage)
        {
            // The "' Main" label is only useful for telling the main body apart from other
            // routines, so it is skipped when main is the only function.
            if (program.FunctionCount > 1)
            {
                Add(function, 0, "' Main");
            }
            if (GlobalUsage.Random)
            {
                // Randomize
                Add(0, "RANDOMIZE TIMER  'Prepare random number generator");
                Add(0, "");
            }
            CreateBlock(mapping, 0, function.Body);
            // END stops the module-level code so that execution does not run into the SUB and
            // FUNCTION bodies written after it.
            Add(0, "END   'Main");
		}

		/// <summary>
		/// Prints header for the Function and then prints out the statements in the function, Indented to one level.
		/// </summary>
		/// <param name="mapping">Mapping of old to new names</param>
		/// <param name="function">Function</param>
		/// <param name="localUsage">How local variables were used in the the program</param>
		public override void CreateFunction(NameMapList mapping, Function function, CodeUsage localUsage)
        {
            NameMap name = mapping[function.Name];
            if (function.ReturnType != BaseType.None)
            {
                // QBasic returns a value from a FUNCTION by assigning it to the function's own
                // name. The value held in the flowchart's return variable is copied there as the
                // last statement of the body.
                NameMap returnVariable = mapping[function.ReturnVariable];
                Add(function, 0, "FUNCTION " + varName(name.NewName, name.Type) + getParametersOptParams(mapping, function.Parameters));
                CreateBlock(mapping, 1, function.Body);
                Add(2, "");
                // The left side uses the bare name without the type suffix. QBasic accepts the
                // name with or without a matching suffix, so Area = x# is valid inside FUNCTION
                // Area#.
                Add(function, 1, name.NewName + " = " + varName(returnVariable.NewName, returnVariable.Type));
                Add(function, 0, "END FUNCTION");
            }
            else
            {
                Add(function, 0, "SUB " + name.NewName + getParametersOptParams(mapping, function.Parameters));
                CreateBlock(mapping, 1, function.Body);
                Add(function, 0, "END SUB");
            }
        }

        #endregion

        #region Statments and Functions
        #region Type methods

        /// <summary>
        /// Returns the Type Suffix for QBasic
        /// </summary>
        /// <overloads>(Subclass) Returns the Type Suffix</overloads>
        /// <param name="Type">Type</param>
        /// <returns>Type Suffix</returns>
        protected string getTypeSuffix(BaseType Type)
        {
            // Integer, Character and Boolean carry no suffix, so they take the DEFLNG A-Z default
            // from CreateStart. This means a Character variable has the LONG type, even though
            // character literals are emitted as quoted strings.
            switch (Type)
            {
                case BaseType.Integer:
                    return "";
                case BaseType.Real:
                    return "#";
                case BaseType.String:
                    return "$";
                case BaseType.Character:
                    return "";
                case BaseType.Boolean:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Auto converts (Coerces) Types in the situations where one Type is needed but another is given.
        /// Int to Real or String to Integer
        /// </summary>
        /// <param name="Current">Current Type</param>
        /// <param name="Required">Required Type</param>
        /// <returns>Coerced Type</returns>
        private string coerce(int placeHolder, BaseType current, BaseType required)
        {
            string buildcoerce = "{" + placeHolder + "}";

            // No conversion is applied when the types already match or when no type is required,
            // and the bare placeholder is returned. Character gets no case here, so a Character
            // target also falls through unchanged.
            if (required != BaseType.None && current != required)
            {
                switch (required)
                {
                    case BaseType.Integer:
                    case BaseType.Real:
                    case BaseType.Boolean:
                        // VAL parses leading numeric text and yields 0 when there is none, so a
                        // non-numeric string coerced to a number becomes 0 instead of an error.
                        buildcoerce = "VAL({" + placeHolder + "})";
                        break;
                    case BaseType.String:
                        buildcoerce = "STR$({" + placeHolder + "})";
                        break;

                }
            }
            return buildcoerce;
            }

        #endregion

        #region Get Methods

        /// <summary>
        /// <b>(Subclass)</b> Builds a Variable name (along with any array subscripts) and returns it
        /// <line>Name(expression)</line>
        /// </summary>
        /// <param name="mapping">Mapping of Old Names to New Names</param>
        /// <param name="name">Original name of variable</param>
        /// <param name="subscripts">Array subscripts</param>
        /// <returns>GenerateExp instance containing the text and precedence</returns>
        public override GenerateExp GetVariable(NameMapList mapping, string name, ExpressionList subscripts)
        {
            string name2 = varName(mapping[name].NewName, mapping[name].Type);
            // Only a single subscript is written out. The subscripts passed in for DIM are the
            // array size, so the same call emits both A(i) for element access and DIM A(n) for
            // declarations.
            if (subscripts.Count == 1)
            {
                // The DIM size is passed through as it is. QBasic treats it as the upper bound, so
                // DIM A(n) holds n + 1 elements, and Size reports UBOUND, which is n.
                name2 += "(" + GetExp(mapping, subscripts).Text + ")";
            }
            return new GenerateExp(name2, 0, mapping[name].Type);
        }

        #endregion

        #region Get Variable Names

        private string varName(string name, BaseType type)
        {
            return name + getTypeSuffix(type);
        }

        /// <summary>
        /// <b>(Subclass)</b> Gets the parameters for a function, in format:
        /// <line>(parameter1, parameter2, ...)</line>
        /// </summary>
        /// <param name="mapping">Mapping of old variable names to new variable names</param>
        /// <param name="parameters">Parameters</param>
        /// <returns>Text of Statement in language</returns>
        private string getParametersOptParams(NameMapList mapping, ParameterList parameters)
        {
            string buildgetParamsOpt = getParameters(mapping, parameters);

            // An empty parameter list produces no parentheses at all, because QBasic SUB and
            // FUNCTION lines accept a name on its own.
            if (buildgetParamsOpt != "")
            {
                buildgetParamsOpt = "(" + buildgetParamsOpt + ")";
            }
            return buildgetParamsOpt;
        }

        /// <summary>
        /// <b>(Subclass)</b> Gets the parameters for a function, in format:
        /// <line>parameter1, parameter2, ...</line>
        /// </summary>
        /// <param name="mapping">Mapping of old variable names to new variable names</param>
        /// <param name="parameters">Parameters</param>
        /// <returns>Text of Statement in language</returns>
        private string getParameters(NameMapList mapping, ParameterList parameters)
        {
            int counter;
            string buildparams = "";

            if (parameters.Count == 0)
            {
                buildparams = "";
            }
            else
            {
                for (counter = 0; counter < parameters.Count; counter++)
                {
                    NameMap name = mapping[parameters[counter].Name];
                    if (counter > 0)
                    {
                        buildparams += ", ";
                    }
                    if (parameters[counter].IsArray)
                    {
                        // An array parameter is marked with an empty () so that QBasic passes the
                        // whole array, for example Scores().
                        buildparams += varName(name.NewName, name.Type) + "()";
                    }
                    else
                    {
                        buildparams += varName(name.NewName, name.Type);
                    }
                }
            }
            return buildparams;
        }

        #endregion

        #region Create Statements

        /// <summary>
        /// <b>(Subclass)</b> Create a Assign Statement, in format:
        /// <line>LET variable = expression</line>
        /// </summary>
        /// <param name="Mapping">Mapping of Variables (Old name -> New Name)</param>
        /// <param name="Indent">Number of indents this statement should made at</param>
        /// <param name="item">Statement</param>
        public override void CreateAssign(NameMapList Mapping, int Indent, Assign item)
        {
            NameMap name = Mapping[item.VariableName];
            GenerateExp exp = GetExp(Mapping, item.Expression);
            if (item.IsIncomplete())
            {
                // An incomplete statement is emitted as a comment placeholder so that the QBasic
                // output still parses while the diagram is unfinished.
                Add(item, Indent, "'LET variable = expression");
            }
            else
            {
                // GetVariable returns a GenerateExp, which is concatenated directly here rather
                // than through .Text. This depends on how that type turns into a string.
                Add(item, Indent, "LET " + GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + exp.Text);
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create a Call Statement, in format:
        /// <line><i>name</i> <i>arguments</i></line>
        /// </summary>
        /// <param name="Mapping">Mapping of Variables (Old name -> New Name)</param>
        /// <param name="Indent">Number of indents this statement should made at</param>
        /// <param name="item">Statement</param>
        public override void CreateCall(NameMapList Mapping, int Indent, Call item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "' call");
            }
            else
            {
                // A QBasic SUB call without CALL takes its arguments without parentheses, for
                // example DrawBox 3, 4. This relies on GetExp of the argument list producing
                // comma-separated text.
                Add(item, Indent, Mapping[item.CallName].NewName + " " + GetExp(Mapping, item.Arguments).Text);
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create a Comment
        /// <line>' comment</line>
        /// </summary>
        /// <param name="indent">Number of indents</param>
        /// <param name="item">Comment instance</param>
        public override void CreateComment(int indent, Comment item)
        {
            // QBasic comments cannot span lines, so each line of the text becomes its own
            // apostrophe comment. A trailing carriage return from a CRLF break is left on each
            // piece for cleanString to deal with.
            string[] comment = item.Text.Split('\n');
            for (int counter = 0; counter < comment.Length; counter++)
            {
                Add(item, indent, "' " + cleanString(comment[counter]));
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create a Declare Variable Statement, in format:
        /// <line>DIM variable</line>
        /// </summary>
        /// <param name="mapping">Mapping of variable names</param>
        /// <param name="indent">Number of indents</param>
        /// <param name="item">Declare statement</param>
        public override void CreateDeclare(NameMapList mapping, int indent, Declare item)
        {
            string buildDeclare;
            if (item.IsIncomplete())
            {
                buildDeclare = "' DIM variable";
            }
            else
            {
                buildDeclare = "DIM " + GetVariable(mapping, item.VariableName, item.ArraySize);
            }
            Add(item, indent, buildDeclare);
        }

        /// <summary>
        /// <b>(Subclass)</b> Create a DoLoop, in format:
        /// <line>DO</line>
        /// <line>[block]</line>
        /// <line>LOOP WHILE <i>exp</i></line>
        /// </summary>
        /// <param name="Mapping">Mapping of variables</param>
        /// <param name="Indent">Number of indents</param>
        /// <param name="item">Statement</param>
        public override void CreateDo(NameMapList Mapping, int Indent, DoLoop item)
        {
            if (item.IsIncomplete())
            {
                // The body of an incomplete loop is still generated, and it stays live code even
                // though the DO and LOOP lines around it are commented out.
                Add(item, Indent, "' DO");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "' LOOP WHILE expression");
            }
            else
            {
                Add(item, Indent, "DO");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "LOOP WHILE " + GetExp(Mapping, item.Condition).Text);
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create a For Statement, in format:
        /// <line>FOR <i>variable</i> = <i>Start Exp</i> TO <i>End Exp</i> STEP <i>Step Exp </i></line>
        /// <line>[block]</line>
        /// <line>NEXT <i>variable</i></line>
        /// </summary>
        /// <param name="Mapping">Mapping of variables</param>
        /// <param name="Indent">Number of indents</param>
        /// <param name="item">Statement</param>
        public override void CreateFor(NameMapList Mapping, int Indent, ForLoop item)
        {
            NameMap name = Mapping[item.Variable];
            if (item.IsIncomplete())
            {
                Add(item, Indent, "' FOR variable = start TO end");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "' NEXT variable");
            }
            else
            {
                string buildstatement, varforname;


                varforname = varName(name.NewName, name.Type);
                buildstatement = "FOR " + varforname + " = " + GetExp(Mapping, item.StartExpression).Text + " TO " + GetExp(Mapping, item.EndExpression).Text;
                string step = GetExp(Mapping, item.StepExpression).Text;

                switch (item.Direction)
                {
                    case LoopDirection.Increasing:
                        // STEP is left out for the default increment of 1. This is a plain text
                        // comparison, so a step written as 1.0 or (1) still gets an explicit STEP.
                        if (step != "1")
                        {
                            buildstatement += " STEP " + step;
                        }
                        break;
                    case LoopDirection.Decreasing:
                        {
                            // A decreasing loop always writes an explicit negative STEP, because
                            // QBasic counts upward by default. A step of 1 becomes STEP -1. A step
                            // that is already negative, or not atomic, is prefixed with - as text,
                            // so -2 becomes STEP --2.
                            buildstatement += " STEP -" + step;
                        }
                        break;
                }

                Add(item, Indent, buildstatement);
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "NEXT " + varforname); 
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create an If Statement, in format:
        /// <line>IF <i>expression</i> THEN</line>
        /// <line>[true block statements]</line>
        /// <line>ELSE</line>
        /// <line>[false block statements]</line>
        /// <line>END IF</line>
        /// </summary>
        /// <param name="Mapping">Mapping of variables</param>
        /// <param name="Indent">Number of indents</param>
        /// <param name="item">Statement</param>
        public override void CreateIf(NameMapList Mapping, int Indent, IfBranch item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "' IF expression THEN");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                // ELSE is written only when the false branch has statements, which avoids an empty
                // ELSE section.
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "' ELSE");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "' END IF");

            }
            else
            {
                Add(item, Indent, "IF " + GetExp(Mapping, item.Condition).Text + " THEN");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "ELSE");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "END IF");
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create an Input Statement, in format:
        /// <line>INPUT <i>variable</i></line>
        /// </summary>
        /// <param name="Mapping">Mapping of old variable names to new names</param>
        /// <param name="Indent">Number of indents</param>
        /// <param name="item">Input statement</param>
        public override void CreateInput(NameMapList Mapping, int Indent, Input item)
        {
            NameMap name = Mapping[item.VariableName];
            string buildstatement;
            if (item.IsIncomplete())
            {
                buildstatement = "' INPUT variable";
            }
            else
            {
                buildstatement = "INPUT " + GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
            }
            Add(item, Indent, buildstatement);
        }

        /// <summary>
        /// <b>(Subclass)</b> Create an Output Statement, in format:
        /// <line>PRINT <i>exp</i></line>
        /// </summary>
        /// <param name="Mapping">Mapping of variables</param>
        /// <param name="Indent">Number of indents</param>
        /// <param name="item">Statement</param>
        public override void CreateOutput(NameMapList Mapping, int Indent, Output item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "' PRINT expression");
            }
            else
            {
                GenerateExp exp = GetExp(Mapping, item.Expression);
                Add(item, Indent, "PRINT " + exp.Text);
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Create a WhileLoop, in format:
        /// <line>DO WHILE <i>condition</i></line>
        /// <line>[block statements]</line>
        /// <line>LOOP</line>
        /// </summary>
        /// <param name="Mapping">Mapping of variables</param>
        /// <param name="Indent">Number of indents</param>
        /// <param name="item">Statement</param>
        public override void CreateWhile(NameMapList Mapping, int Indent, WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "' DO WHILE expression");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "' LOOP");
            }
            else
            {
                // DO WHILE tests the condition before the body, so the body can run zero times.
                // The DoLoop above uses LOOP WHILE, so its body always runs at least once.
                Add(item, Indent, "DO WHILE " + GetExp(Mapping, item.Condition).Text);
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "LOOP");
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Get Function
        /// <line>pi</line>
        /// <line>lib_func(exp)</line>
        /// <line>is_func(exp)</line>
        /// <line>char(exp, exp)</line>
        /// <line>len(exp)</line>
        /// <line>randominteger_func(exp)</line>
        /// <line>substring(exp, exp, exp)</line>
        /// <line>tochar_func(exp)</line>
        /// <line>tointeger_func(exp)</line>
        /// <line>toreal_func(exp)</line>
        /// <line>tostring_func(exp)</line>
        /// </summary>
        /// <param name="mapping">Mapping of old names to new names</param>
        /// <param name="func">Function</param>
        /// <returns>Generated Expression</returns>
        public override GenerateExp GetFunction(NameMapList mapping, Func func)
        {
            string buildFunction = "";
            BaseType type = BaseType.None;
            ExpressionList arguments;
            GenerateExp arg1 = new GenerateExp();
            GenerateExp arg2 = new GenerateExp();

            arguments = func.Arguments;
            if (arguments.Count >= 1)
            {
                arg1 = GetExp(mapping, arguments[0]);
            }
            if (arguments.Count >= 2)
            {
                arg2 = GetExp(mapping, arguments[1]);
            }
            switch (func.ID)
            {
                case ExpID.Abs: buildFunction = "ABS({0})"; type = BaseType.Real; break;
                case ExpID.ArcCos: buildFunction = "ACos#({0})"; type = BaseType.Real; break;
                case ExpID.ArcSin: buildFunction = "ASin#({0})"; type = BaseType.Real; break;
                case ExpID.ArcTan: buildFunction = "ATN({0})"; type = BaseType.Real; break;
                // MID$ counts character positions from 1, so the zero-based index from the
                // flowchart is shifted up by one.
                case ExpID.Char: buildFunction = "MID$({0}, {1} + 1, 1)"; type = BaseType.String; break;
                case ExpID.Cos: buildFunction = "COS({0})"; type = BaseType.Real; break;
                case ExpID.ToFixed: buildFunction = "ToFixed$({0}, {1})"; type = BaseType.String; break;
                case ExpID.Int: buildFunction = "INT({0})"; type = BaseType.Real; break;
                case ExpID.Len: buildFunction = "LEN({0})"; type = BaseType.Integer; break;
                case ExpID.Log: buildFunction = "LOG({0})"; type = BaseType.Real; break;
                case ExpID.Log10: buildFunction = "Log10#({0})"; type = BaseType.Real; break;
                case ExpID.Pi: buildFunction = "PI"; type = BaseType.Real; break;
                // RND yields a value in [0, 1), so INT(RND * n) gives 0 to n - 1. A non-atomic
                // argument is wrapped, so for n = a + 1 the text becomes INT(RND * (a + 1))
                // instead of INT(RND * a + 1).
                case ExpID.Random: buildFunction = arg1.IsAtomic ? "INT(RND * {0})" : "INT(RND * ({0}))"; type = BaseType.Integer; break;
                case ExpID.Sgn: buildFunction = "SGN({0})"; type = BaseType.Integer; break;
                case ExpID.Sin: buildFunction = "SIN({0})"; type = BaseType.Real; break;
                // UBOUND returns the highest index, which equals the size passed to DIM. For
                // example, an array of size 4 is written DIM A(4) and gives UBOUND 4.
                case ExpID.Size: buildFunction = "UBOUND({0})"; type = BaseType.Integer; break;
                case ExpID.Sqrt: buildFunction = "SQR({0})"; type = BaseType.Real; break;
                case ExpID.Tan: buildFunction = "TAN({0})"; type = BaseType.Real; break;
                case ExpID.ToChar: buildFunction = "CHR$({0})"; type = BaseType.String; break;
                case ExpID.ToCode: buildFunction = "ASC({0})"; type = BaseType.Integer; break;
                // ToInteger parses its string with VAL before INT, while Int above applies INT
                // directly. INT rounds toward negative infinity, so -2.5 becomes -3.
                case ExpID.ToInteger: buildFunction = "INT(VAL({0}))"; type = BaseType.Integer; break;
                case ExpID.ToReal: buildFunction = "VAL({0})"; type = BaseType.Real; break;
                case ExpID.ToString: buildFunction = "STR$({0})"; type = BaseType.String; break;
                default:
                    throw new Exception(func.ID + " was not handled");
            }
            // Missing arguments stay as an empty GenerateExp, so a template that uses {1} with
            // only one argument will format that slot with arg2's default text.
            return new GenerateExp(string.Format(buildFunction, arg1.Text, arg2.Text), MAX, type);
        }
        #endregion
        #region Instance and Operators

        /// <summary>
        /// <b>(Subclass)</b> Get a Generated Expression instance of an Instance
        /// </summary>
        /// <param name="mapping">Mapping</param>
        /// <param name="instance">Instance</param>
        /// <returns>Generated Expression</returns>
        public override GenerateExp GetInstance(NameMapList mapping, Instance instance)
        {
            switch (instance.Type)
            {
                case BaseType.String:
                case BaseType.Character:
                    // Strings and characters both become double-quoted literals, and each embedded
                    // quote is doubled, so the text He said "hi" is written as "He said ""hi""".
                    return new GenerateExp(toStringLiteral(instance.ToString(), "\"", new Replace('"', "\"\"")), MAX, instance.Type);
                case BaseType.Boolean:
                    // Booleans become -1 and 0 because the program is declared with DEFLNG. QBasic's
                    // own comparisons return -1, so a stored literal true and a computed true are
                    // equal, and NOT gives the expected result.
                    return new GenerateExp(instance.ToBoolean() ? "-1" : "0", MAX, instance.Type);
                default:
                    return new GenerateExp(instance.ToString(), MAX, instance.Type);
            }
        }

        /// <summary>
        /// <b>(Subclass)</b> Gets the code for a Binary Operator Use <c>GetExpr</c> to generate the operands.
        /// May use <c>GenParan</c> to assist with putting parenthesis around the text.
        /// </summary>
        /// <param name="mapping">Current Mapping</param>
        /// <param name="binary">Binary Expression</param>
        /// <returns>Generated Expression</returns>
        public override GenerateExp GetBinary(NameMapList mapping, BinaryOperator binary)
        {
            int Precedence = 0;
            GenerateExp result = new GenerateExp();
            string buildBinary = "";
            GenerateExp left, right;
            BaseType type = BaseType.None;
            left = GetExp(mapping, binary.Left);
            right = GetExp(mapping, binary.Right);
            switch (binary.ID)
            {
                case OperID.Or: Precedence = 1; buildBinary = "{0} OR {1}"; type = BaseType.Boolean; break;
                case OperID.And: Precedence = 2; buildBinary = "{0} AND {1}"; type = BaseType.Boolean; break;
                case OperID.Equal: Precedence = 4; buildBinary = "{0} = {1}"; type = BaseType.Boolean; break;
                case OperID.NotEqual: Precedence = 4; buildBinary = "{0} <> {1}"; type = BaseType.Boolean; break;
                case OperID.LessThan: Precedence = 4; buildBinary = "{0} < {1}"; type = BaseType.Boolean; break;
                case OperID.LessEqualThan: Precedence = 4; buildBinary = "{0} <= {1}"; type = BaseType.Boolean; break;
                case OperID.GreaterThan: Precedence = 4; buildBinary = "{0} > {1}"; type = BaseType.Boolean; break;
                case OperID.GreaterEqualThan: Precedence = 4; buildBinary = "{0} >= {1}"; type = BaseType.Boolean; break;
                // Concatenation reuses QBasic's + operator. Each side that is not already a string
                // is wrapped in STR$ through the {0} and {1} placeholders before the whole
                // template is formatted. For example, "N=" joined to the integer 5 becomes "N=" +
                // STR$(5). STR$ puts a leading space before non-negative numbers.
                case OperID.Concatenate: Precedence = 5; buildBinary = coerce(0, left.Type, BaseType.String) + " + " + coerce(1, right.Type, BaseType.String); type = BaseType.String; break;
                case OperID.Add: Precedence = 5; buildBinary = "{0} + {1}"; type = BaseType.Real; break;
                case OperID.Substract: Precedence = 5; buildBinary = "{0} - {1}"; type = BaseType.Real; break;
                case OperID.Multiply: Precedence = 6; buildBinary = "{0} * {1}"; type = BaseType.Real; break;
                case OperID.Divide: Precedence = 6; buildBinary = "{0} / {1}"; type = BaseType.Real; break;
                case OperID.Mod: Precedence = 6; buildBinary = "{0} MOD {1}"; type = BaseType.Real; break;
                case OperID.Power: Precedence = 8; buildBinary = "{0} ^ {1}"; type = BaseType.Real; break;
                default:
                    throw new Exception(binary.GetType().Name + " was not handled");
            }
            // The precedence numbers follow QBasic's binding order. OR is lowest at 1, then AND 2,
            // NOT 3, comparisons 4, + and - 5, * / MOD 6, unary minus 7 and ^ 8. ParanLeft and
            // ParanRight wrap an operand whose precedence is lower, for example (a + b) * c. QBasic
            // binds MOD more loosely than * and /, so a MOD result is marked one level lower.
            return new GenerateExp(string.Format(buildBinary, left.ParanLeft(Precedence), right.ParanRight(Precedence)), binary.ID == OperID.Mod ? Precedence - 1 : Precedence, type);
        }

        /// <summary>
        /// <b>(Subclass)</b> Gets the code for a Unary Operator Use <c>GetExpr</c> to generate the operand.
        /// May use <c>GenParan</c> to assist with putting parenthesis around the text.
        /// </summary>
        /// <param name="Mapping">Current Mapping</param>
        /// <param name="Operator">Unary Expression</param>
        /// <returns>Generated Expression</returns>
        public override GenerateExp GetUnary(NameMapList Mapping, UnaryOperator Operator)
        {
            int Precedence = 0;
            GenerateExp result = new GenerateExp();
            string buildUnary = "";
            GenerateExp operand;
            BaseType type = BaseType.None;
            operand = GetExp(Mapping, Operator.Operand);
            switch (Operator.ID)
            {
                // Negation keeps the operand's type, so negating a string-typed operand produces
                // text labelled as String.
                case OperID.Negative: Precedence = 7; buildUnary = "-{0}"; type = operand.Type; break;
                case OperID.Not: Precedence = 3; buildUnary = "NOT {0}"; type = BaseType.Boolean; break;
                default:
                    throw new Exception(Operator.GetType().Name + " was not handled");
            }
            // NOT sits at 3, below the comparisons, so NOT a = b is emitted without parentheses
            // and still means NOT (a = b).
            return new GenerateExp(string.Format(buildUnary, operand.ParanUnary(Precedence)), Precedence, type);
        }

        #endregion
        #endregion
        /// <summary>
        /// This is the list of QBasic reserved words used for renaming identifiers. Because
        /// CaseSensitive is false, identifiers are compared against these words without regard to
        /// case. Some entries appear twice, such as IOCTL and PRINT.
        /// </summary>
        private static readonly string[] QBKeywords = {
													   "ABS", "ACCESS", "AND", "APPEND", "AS", "ASC", "ATN", "AUTO", 
													   "BASE", "BEEP", "BLOAD", "BSAVE", "CALL", "CALLS", "CASE", "CDB",
													   "CHAIN", "CHDIR", "CHR", "CINT", "CIRCLE", "CLEAR", "CLOSE", 
													   "CLS", "COLOR", "COM", "COMMAND", "COMMON", "CONST", "CONT", 
													   "COS", "CSNG", "CSRLIN", "CVD", "CVDMBF", "CVI", "CVS", "CVSMBF", 
													   "DATA", "DATE", "DEF", "DEFDBL", "DEFINT", "DEFSNG", "DEFSTR", 
													   "DELETE", "DIM", "DO", "DRAW", "EDIT", "ELSE", "ELSEIF", "END", 
													   "ENVIRON", "EOF", "EQV", "ERASE", "ERDEV", "ERL", "ERR", "ERROR",
													   "EXIT", "EXP", "FIELD", "FILES", "FIX", "FN", "FOR", "FRE", 
													   "GET", "GO", "GOSUB", "GOTO", "HEX", "IF", "IMP", "INKEY", "INP",
													   "INPUT", "INSTR", "INT", "IOCTL", "IOCTL", "KEY", "KILL", "LBOUND", 
													   "LCOPY", "LEFT", "LEN", "LET", "LINE", "LIST", "LLIST", "LOAD", "LOC", 
													   "LOCAL", "LOCATE", "LOCK", "LOF", "LOG", "LOOP", "LPOS", "LPRINT", "LSET",
													   "MERGE", "MID", "MKD", "MKDIR", "MKDMBF", "MKI", "MKS", "MKSMBF", "MOD", 
													   "MOTOR", "NAME", "NEW", "NEXT", "NOISE", "NOT", "NULL", "OCT", "OFF", 
													   "ON", "OPEN", "OPTION", "OR", "OUT", "OUTPUT", "PAINT", "PALETTE", 
													   "PEEK", "PEN", "PLAY", "PMAP", "POINT", "POKE", "POS", "PRESET", 
													   "PRINT", "PRINT", "PSET", "PUT", "RANDOM", "RANDOMIZE", "READ", 
													   "REDIM", "REM", "RENUM", "RESET", "RESTORE", "RESUME", "RETURN", 
													   "RIGHT", "RMDIR", "RND", "RSET", "RUN", "SADD", "SAVE", "SCREEN", 
													   "SEG", "SELECT", "SGN", "SHARED", "SHELL", "SIN", "SOUND", "SPACE", 
													   "SPC", "SQR", "STATIC", "STEP", "STICK", "STOP", "STR", "STRIG", 
													   "STRING", "SUB", "SWAP", "SYSTEM", "TAB", "TAN", "THEN", "TIME", 
													   "TIMER", "TO", "TROFF", "TRON", "UBOUND", "UNLOCK", "UNTIL", "USING",
													   "USR", "USR0", "USR1", "USR2", "USR3", "USR4", "USR5", "USR6", "USR7",
													   "USR8", "USR9", "VAL", "VARPTR", "VIEW", "WAIT", "WEND", "WHILE", 
													   "WIDTH", "WINDOW", "WRITE", "XOR"};
	}
}
