/*
 * Translates a parsed flowchart program into Lua source text. The constructor hands the program to
 * the inherited Generate, and the Create overrides each write one statement kind as lines through
 * Add, with an indent level. The Get overrides build expressions bottom-up as GenerateExp values
 * that carry text, a precedence rank and a result type. GlobalUsage flags connect the two: they
 * decide which helper functions CreateStart writes (index, sgn, tofixed) and whether main seeds
 * the random generator. Array subscripts and Char positions are zero-based in the flowchart, so
 * they pass through index(n), which shifts them onto Lua's 1-based strings and tables.
 */
namespace Flowgorithm
{
    public class GeneratorLua : CodeGenerator {
        public GeneratorLua(Stm.Program program)
        {
            Generate(program);
        }
        /// <summary>
        /// The list includes "index", the name of the helper that CreateStart may emit, alongside
        /// Lua's reserved words.
        /// </summary>
        public override string[] Keywords { get { return LuaKeywords; } }

        public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // The "-- Main" marker only appears when other functions exist that the main code
            // needs to be told apart from.
            if (program.FunctionCount > 1)
            {
                Add(function, 0, "-- Main");
            }
            if (GlobalUsage.Random)
            {
                // The seed is written before the main body, so every math.random call in it
                // follows seeding; os.time changes once per second.
                Add(0, "math.randomseed(os.time())   --Prepare random number generator");
                Add(0, "");
            }

            // Main's body is written at indent 0 as top-level script code, with no function
            // wrapper around it.
            CreateBlock(mapping, 0, function.Body);
        }

        public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage)
        {
            // A function with no return type gets a plain function/end pair; otherwise the same
            // shape is written with a closing return of the mapped return variable, so the body is
            // expected to assign that variable.
            if (function.ReturnType == Exp.BaseType.None)
            {
                Add(function, 0, "function " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
                CreateBlock(mapping, 1, function.Body);
                Add(function, 0, "end");
            }
            else
            {
                Add(function, 0, "function " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
                CreateBlock(mapping, 1, function.Body);
                // A blank spacer line separates the body from the return statement.
                Add(2, "");
                Add(function, 1, "return " + mapping[function.ReturnVariable].NewName);
                Add(function, 0, "end");
            }
        }

        /// <summary>
        /// Joins the mapped parameter names with ", ", for example a and b give "a, b"; an empty
        /// list gives "". No types are written because Lua parameters are untyped.
        /// </summary>
        protected string getParameters(NameMapList Mapping, Exp.ParameterList Parameters)
        {
            int i;
            string s = "";

            for (i = 0; i < Parameters.Count; i++)
            {
                NameMap map = Mapping[Parameters[i].Name];

                if (i > 0)
                {
                    s += ", ";
                }
                s += map.NewName;
            }
            return s;
        }

        /// <summary>
        /// Flattens a tree of Concatenate nodes into a comma-separated argument list for io.write,
        /// left side first, recursing on both sides. For example (("x" &amp; y) &amp; "z") becomes
        /// the text for "x", then y, then "z", joined by ", ". The result is given rank 0 and type
        /// None because it is an argument list, not a Lua expression.
        /// </summary>
        protected GenerateExp getCout(NameMapList Mapping, Exp.IExpression Expression)
        {
            GenerateExp ret;

            if (Expression is Exp.Concatenate)
            {
                Exp.Concatenate conc = Expression as Exp.Concatenate;
                GenerateExp gen1 = getCout(Mapping, conc.Left);
                ret = getCout(Mapping, conc.Right);
                ret = new GenerateExp(gen1.Text + ", " + ret.Text, 0, Exp.BaseType.None);
            }
            else
            {
                ret = GetExp(Mapping, Expression);
            }
            return ret;
        }

        public override void CreateStart()
        {
            // Both arrays and Char generate calls to index(), so either flag is enough to require
            // the helper.
            if (GlobalUsage.Array || GlobalUsage.Char)
            {
                Add(0, "-- Note: Lua uses 1-indexing for arrays.");
                Add(0, "-- To compensate, the index function converts zero-based to 1-based.");
                Add(0, "function index(n)");
                // Converts a zero-based position to a 1-based one: index(0) returns 1 and index(4)
                // returns 5.
                Add(1, "return n + 1");
                Add(0, "end");
                Add(0, "");
            }
            if (GlobalUsage.Sign)
            {
                Add(0, "-- Lua lacks a sign function. This code implements it.");
                // Returns -1, 0 or 1 by sign; sgn(-3.5) returns -1.
                Add(0, "function sgn(n)");
                Add(1, "if n == 0 then");
                Add(2, "return 0");
                Add(1, "elseif n < 0 then");
                Add(2, "return -1");
                Add(1, "else");
                Add(2, "return 1");
                Add(1, "end");
                Add(0, "end");
                Add(0, "");
            }
            if (GlobalUsage.ToFixed)
            {
                Add(0, "function tofixed(value, digits)");
                // The format string is built at run time: tofixed(3.14159, 2) runs
                // string.format("%0.2f", 3.14159), giving "3.14".
                Add(1, "return string.format(\"%0.\" .. digits .. \"f\", value)");
                Add(0, "end");
                Add(0, "");
            }
        }

        public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
        {
            NameMap map = Mapping[item.VariableName];
            // The expression is rendered even when the statement is incomplete, but it is only
            // used on the complete path.
            GenerateExp exp1 = GetExp(Mapping, item.Expression);

            if (item.IsIncomplete())
            {
                Add(item, Indent, "-- variable = expression");
            }
            else
            {
                Add(item, Indent, GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + exp1.Text);
            }
        }

        public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "-- call()");
            }
            else
            {
                // A call statement is written as a bare call, so any returned value is discarded.
                Add(item, Indent, Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ")");
            }
        }

        public override void CreateComment(int indent, Stm.Comment item)
        {
            // Splitting on '\n' gives each line of a multi-line comment its own "-- " prefix, and
            // each piece goes through cleanString first.
            string[] parts = item.Text.Split('\n');
            for (int i = 0; i < parts.Length; i++)
            {
                Add(item, indent, "-- " + cleanString(parts[i]));
            }
        }

        public override void CreateDeclare(NameMapList mapping, int indent, Stm.Declare item)
        {
            string s;

            if (item.IsIncomplete())
            {
                s = "-- local variable;";
            }
            else
            {
                // An array becomes an empty table without a size, because Lua tables grow as
                // elements are assigned. A scalar declared with "local" starts as nil until it is
                // assigned.
                if (item.IsArray)
                {
                    s = "local " + mapping[item.VariableName].NewName + " = {}";
                }
                else
                {
                    s = "local " + mapping[item.VariableName].NewName;
                }
            }
            Add(item, indent, s);
        }

        public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "-- repeat");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "-- until");
            }
            else
            {
                // The flowchart Do loop repeats while its condition is true, but Lua's repeat ends
                // when its until condition is true. The whole condition is therefore negated in
                // parentheses: x < 5 becomes until not (x < 5).
                Add(item, Indent, "repeat");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "until not (" + GetExp(Mapping, item.Condition).Text + ")");
            }
        }

        public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
        {
            NameMap map = Mapping[item.Variable];

            if (item.IsIncomplete())
            {
                Add(item, Indent, "-- for variable = first,last,delta do");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "-- end");
            }
            else
            {
                // Lua's numeric for includes both bounds. The start and end values are separated
                // by a comma, and the step is added only when needed.
                string s = map.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + ", " + GetExp(Mapping, item.EndExpression).Text;
                string s2 = GetExp(Mapping, item.StepExpression).Text;
                switch (item.Direction)
                {
                    // An increasing step is omitted only when its text is exactly "1", Lua's
                    // default.
                    case Stm.LoopDirection.Increasing: if (s2 != "1") s += ", " + s2; break;
                    // A decreasing loop always gets the step text with "-" in front: start 10, end
                    // 1, step 2 give "for i = 10, 1, -2 do".
                    case Stm.LoopDirection.Decreasing: s += ", -" + s2; break;
                }
                Add(item, Indent, "for " + s + " do");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "end");
            }
        }

        public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
        {
            if (item.IsIncomplete())
            {
                Add(item, Indent, "-- if");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                // An else branch is written only when the false block has at least one statement,
                // so an empty false block leaves a plain if/end.
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "-- else");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "-- end");
            }
            else
            {
                Add(item, Indent, "if " + GetExp(Mapping, item.Condition).Text + " then");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                if (item.FalseBlock.Count >= 1)
                {
                    Add(item, Indent, "else");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                }
                Add(item, Indent, "end");
            }
        }

        public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
        {
            NameMap map = Mapping[item.VariableName];
            string s;

            if (item.IsIncomplete())
            {
                s = "-- variable = io.read()";
            }
            else
            {
                string s1 = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
                // The conversion is chosen by the mapped variable's declared type. For an array
                // element, that is the type mapped to the array name.
                switch (map.Type)
                {
                    // The comparison ignores case, so "TRUE" or "True" give true and any other
                    // text gives false.
                    case Exp.BaseType.Boolean: s = s1 + " = (string.lower(io.read()) == \"true\")"; break;
                    // Integer and Real both use tonumber, so an Integer input is not rounded, and
                    // non-numeric text gives nil.
                    case Exp.BaseType.Integer: s = s1 + " = tonumber(io.read())"; break;
                    case Exp.BaseType.Real: s = s1 + " = tonumber(io.read())"; break;
                    default: s = s1 + " = io.read()"; break;
                }
            }
            Add(item, Indent, s);
        }

        public override void CreateOutput(NameMapList mapping, int indent, Stm.Output item)
        {
            if (item.IsIncomplete())
            {
                Add(item, indent, "-- io.write()");
            }
            else
            {
                // io.write adds no line ending, so "\n" is passed as a final argument. For
                // example, "Total: " & t becomes io.write("Total: ", t, "\n").
                Add(item, indent, "io.write(" + getCout(mapping, item.Expression).Text + ", \"\\n\")");
            }
        }

        public override void CreateWhile(NameMapList mapping, int indent, Stm.WhileLoop item)
        {
            if (item.IsIncomplete())
            {
                Add(item, indent, "-- while");
                CreateBlock(mapping, indent + 1, item.Body);
                Add(item, indent, "-- end");
            }
            else
            {
                Add(item, indent, "while " + GetExp(mapping, item.Condition).Text + " do");
                CreateBlock(mapping, indent + 1, item.Body);
                Add(item, indent, "end");
            }
        }

        public override GenerateExp GetFunction(NameMapList mapping, Exp.Func func)
        {
            string s = "";
            Exp.BaseType t = Exp.BaseType.None;
            Exp.ExpressionList arg;
            GenerateExp exp1 = new GenerateExp();
            GenerateExp exp2 = new GenerateExp();

            arg = func.Arguments;
            // Only the first two arguments are rendered and used as {0} and {1} in the templates
            // below. A missing argument stays as the text of an empty GenerateExp.
            if (arg.Count >= 1) exp1 = GetExp(mapping, arg[0]);
            if (arg.Count >= 2) exp2 = GetExp(mapping, arg[1]);
            // Each case chooses a Lua template and the result type. The finished call gets rank
            // MAX because a call is an atom and needs no parentheses around it.
            switch (func.ID)
            {
                case Exp.ExpID.Abs: s = "math.abs({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.ArcCos: s = "math.acos({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.ArcSin: s = "math.asin({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.ArcTan: s = "math.atan({0})"; t = Exp.BaseType.Real; break;
                // string.sub with the same start and end takes one character, and index() shifts
                // the zero-based position: Char(s, 0) becomes string.sub(s, index(0), index(0)),
                // the first character.
                case Exp.ExpID.Char: s = "string.sub({0}, index({1}), index({1}))"; t = Exp.BaseType.String; break;
                case Exp.ExpID.Cos: s = "math.cos({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.ToFixed: s = "tofixed({0}, {1})"; t = Exp.BaseType.String; break;
                case Exp.ExpID.Int: s = "math.floor({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.Len: s = "string.len({0})"; t = Exp.BaseType.Integer; break;
                case Exp.ExpID.Log: s = "math.log({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.Log10: s = "math.log10({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.Pi: s = "math.pi"; t = Exp.BaseType.Real; break;
                // math.random(n) returns 1 to n, so subtracting 1 gives 0 to n-1. Random(6), for
                // example, yields 0 to 5.
                case Exp.ExpID.Random: s = "(math.random({0}) - 1)"; t = Exp.BaseType.Integer; break;
                case Exp.ExpID.Sgn: s = "sgn({0})"; t = Exp.BaseType.Integer; break;
                case Exp.ExpID.Sin: s = "math.sin({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.Size: s = "table.getn({0})"; t = Exp.BaseType.Integer; break;
                case Exp.ExpID.Sqrt: s = "math.sqrt({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.Tan: s = "math.tan({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.ToChar: s = "string.char({0})"; t = Exp.BaseType.String; break;
                case Exp.ExpID.ToCode: s = "string.byte({0})"; t = Exp.BaseType.Integer; break;
                case Exp.ExpID.ToInteger: s = "math.floor(tonumber({0}))"; t = Exp.BaseType.Integer; break;
                case Exp.ExpID.ToReal: s = "tonumber({0})"; t = Exp.BaseType.Real; break;
                case Exp.ExpID.ToString: s = "tostring({0})"; t = Exp.BaseType.String; break;
                // An unlisted function ID stops generation with an exception instead of writing
                // incomplete Lua.
                default: throw new System.Exception(func.ID.ToString() + " was not handled");
            }
            return new GenerateExp(string.Format(s, exp1.Text, exp2.Text), MAX, t);
        }



        public override GenerateExp GetBinary(NameMapList Mapping, Exp.BinaryOperator Binary)
        {
            // n is the operator's precedence rank, from Or (1) up to Power (8). It is passed to
            // ParanLeft and ParanRight for the two operands and stored on the result, so enclosing
            // expressions can compare against it.
            int n = 0;
            GenerateExp gen = new GenerateExp();
            string s = "";
            GenerateExp gexp1, gexp2;
            Exp.BaseType t = Exp.BaseType.None;

            gexp1 = GetExp(Mapping, Binary.Left);
            gexp2 = GetExp(Mapping, Binary.Right);
            switch (Binary.ID)
            {
                case Exp.OperID.Or: n = 1; s = "{0} or {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.And: n = 2; s = "{0} and {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.Equal: n = 3; s = "{0} == {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.NotEqual: n = 3; s = "{0} ~= {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.LessThan: n = 3; s = "{0} < {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.LessEqualThan: n = 3; s = "{0} <= {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.GreaterThan: n = 3; s = "{0} > {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.GreaterEqualThan: n = 3; s = "{0} >= {1}"; t = Exp.BaseType.Boolean; break;
                case Exp.OperID.Concatenate: n = 4; s = "{0} .. {1}"; t = Exp.BaseType.String; break;
                case Exp.OperID.Add: n = 5; s = "{0} + {1}"; t = Exp.BaseType.Real; break;
                case Exp.OperID.Substract: n = 5; s = "{0} - {1}"; t = Exp.BaseType.Real; break;
                case Exp.OperID.Multiply: n = 6; s = "{0} * {1}"; t = Exp.BaseType.Real; break;
                case Exp.OperID.Divide: n = 6; s = "{0} / {1}"; t = Exp.BaseType.Real; break;
                // Mod is written as a call to math.fmod, not as an infix operator, and is given
                // rank 0 instead of an operator rank.
                case Exp.OperID.Mod: n = 0; s = "math.fmod({0}, {1})"; t = Exp.BaseType.Real; break;
                // Power has the highest rank, above the unary rank 7. This matches Lua, where -x^2
                // means -(x^2).
                case Exp.OperID.Power: n = 8; s = "{0} ^ {1}"; t = Exp.BaseType.Real; break;
                default: throw new System.Exception(Binary.GetType().Name + " was not handled");
            }
            return new GenerateExp(string.Format(s, gexp1.ParanLeft(n), gexp2.ParanRight(n)), n, t);
        }

        public override GenerateExp GetUnary(NameMapList Mapping, Exp.UnaryOperator Operator)
        {
            int n = 0;
            GenerateExp gen = new GenerateExp();
            string s = "";
            GenerateExp gexp;
            Exp.BaseType t = Exp.BaseType.None;

            gexp = GetExp(Mapping, Operator.Operand);
            switch (Operator.ID)
            {
                // Negation keeps the operand's type, so negating an Integer stays Integer; Not
                // always gives Boolean.
                case Exp.OperID.Negative: n = 7; s = "-{0}"; t = gexp.Type; break;
                case Exp.OperID.Not: n = 7; s = "not {0}"; t = Exp.BaseType.Boolean; break;
                default: throw new System.Exception(Operator.GetType().Name + " was not handled");
            }
            // The operand is rendered through ParanUnary with rank 7 before the operator prefix is
            // added.
            return new GenerateExp(string.Format(s, gexp.ParanUnary(n)), n, t);
        }

        public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
        {
            string s = mapping[name].NewName;

            // Only a single subscript is translated. It is wrapped in index(), so a[i] becomes
            // a[index(i)], which reads element i+1 of the Lua table.
            if (subscripts.Count == 1)
            {
                s += "[index(" + GetExp(mapping, subscripts).Text + ")]";
            }
            // A variable reference gets rank 0, and its type comes from the name mapping rather
            // than from the subscript.
            return new GenerateExp(s, 0, mapping[name].Type);
        }

        private static readonly string[] LuaKeywords = new string[]
        {
            "and", "break", "do", "else", "elseif", "end", "false", "for", "function",
            "if", "in", "local", "nil", "not", "or", "repeat", "return", "then",
            "true", "until", "while", "index"
		};
    }
}
