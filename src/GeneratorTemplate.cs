/*
 * Turns a parsed flowchart program into source text for a target language, reading every piece of
 * syntax from a ProgramTemplate. Each Create method builds CodeFlags from the statement's shape
 * and types, uses them to pick a line group from a template section, fills a FieldString with
 * generated pieces and renders the lines into ColorCode. Lines reading -->BLOCK, -->VARIABLES and
 * similar markers are replaced by recursively generated code. Expressions travel upward as
 * GenerateExp values carrying text, precedence and type, and templateCastAndPrec and
 * templateIncToPrec add casts and parentheses from the template's Cast, Needed and Precedence
 * entries. Incomplete statements come out as comments with placeholder words, and graphics or file
 * statements become comments when their template group is empty.
 */
using System;
using System.IO;

using Stm = Flowgorithm.Stm;
using Exp = Flowgorithm.Exp;


namespace Flowgorithm
{
    /// <summary>
    /// Code generator whose language-specific choices come from the ProgramTemplate in template;
    /// the overridden identity properties forward to it, and every Create and Get method reads its
    /// sections.
    /// </summary>
    internal class GeneratorTemplate : CodeGenerator
    {
        /// <summary>
        /// Shared by every member and dereferenced without a null check, so it must be set before
        /// any property or Create method runs; the constructor sets it through Template.
        /// </summary>
        ProgramTemplate template;
        /// <summary>
        /// Replacing the template at run time changes Key, Name, Extension and every later lookup,
        /// since none of them cache values.
        /// </summary>
        public ProgramTemplate Template
        {
            get { return template; }
            set { template = value; }
        }

        public override string Key
        {
            // Key, Name, Extension, IsTextRightToLeft and Keywords read the current template on
            // every access rather than values captured at construction.
            get { return template.Key; }
        }

        public override string Name
        {
            get { return template.Name; }
        }

        public override string Extension
        {
            get { return template.Extension; }
        }

        public override bool IsTextRightToLeft
        {
            get { return template.IsTextRightToLeft; }
        }

        public override string[] Keywords
        {
            get { return template.Keywords; }
        }

        public override string Options
        {
            get
            {
                // Raw text of the Options entry in the Language section, returned without field
                // substitution.
                return template.Get("Language", "Options").Text;
            }
        }

        public GeneratorTemplate(ProgramTemplate template)
        {
            Template = template;
        }

        //Convention
        public override NamingConvention FunctionConvention
        {
            get
            {
                // The convention word comes from the Convention entry of the Function ID section
                // and is mapped by getConvention.
                return getConvention(template.Get("Function ID", "Convention").Text);
            }
        }

        public override NamingConvention VariableConvention
        {
            get
            {
                // Variables read their own Convention entry, so functions and variables can follow
                // different naming rules.
                return getConvention(template.Get("Variable ID", "Convention").Text);
            }
        }

        /// <summary>
        /// Matching ignores case through ASCII.LCase, so "Camel" and "CAMEL" both give Camel;
        /// "none", an empty entry or any unknown word all give NoChange.
        /// </summary>
        NamingConvention getConvention(string name)
        {
            switch (ASCII.LCase(name))
            {
                case "camel":
                    return NamingConvention.Camel;
                case "proper":
                    return NamingConvention.Proper;
                case "lower":
                    return NamingConvention.Lower;
                case "upper":
                    return NamingConvention.Upper;
                case "none":
                    return NamingConvention.NoChange;
                default:
                    return NamingConvention.NoChange;
            }
        }

        // Variables
        public override string VariableFormat(string original, Exp.BaseType type)
        {
            FieldString build = new FieldString();
            CodeFlags flags = new CodeFlags();
            // The identifier's type goes into the flags, so the Normal entry can hold a different
            // line per type; the name field is then filled with the original name.
            flags.SetTypeFlags(type);

            build["name"] = original;
            // Text is set after the name field; substitution happens when ToString runs.
            build.Text = template.Get("Variable ID", "Normal", flags).Text;
            return build.ToString();
        }


        // Functions
        public override string FunctionFormat(string original, Exp.BaseType type)
        {
            FieldString build = new FieldString();
            CodeFlags flags = new CodeFlags();
            flags.SetTypeFlags(type);

            build["name"] = original;
            // Functions read the Function ID section, so function and variable names can be
            // decorated differently for the same type.
            build.Text = template.Get("Function ID", "Normal", flags).Text;
            return build.ToString();
        }

        // Variables
        public override string VariableConflictFormat(string original, Exp.BaseType type)
        {
            FieldString build = new FieldString();
            CodeFlags flags = new CodeFlags();
            flags.SetTypeFlags(type);

            build["name"] = original;
            // Same steps as VariableFormat, but the line comes from the Conflict entry, giving the
            // template a second spelling for a variable name.
            build.Text = template.Get("Variable ID", "Conflict", flags).Text;
            return build.ToString();
        }


        // Functions
        public override string FunctionConflictFormat(string original, Exp.BaseType type)
        {
            FieldString build = new FieldString();
            CodeFlags flags = new CodeFlags();
            flags.SetTypeFlags(type);

            build["name"] = original;
            // Function counterpart of VariableConflictFormat, reading the Conflict entry of the
            // Function ID section.
            build.Text = template.Get("Function ID", "Conflict", flags).Text;
            return build.ToString();
        }




        // Top level containter
        public override ColorCode CreateProgram(CodeFlags flags)
        {
            // Walks the Program section line by line; the three marker lines expand into main,
            // function headers and function bodies at the marker's indent, and every other line is
            // copied after field substitution, so the template alone decides where each part
            // lands.
            FieldString s = new FieldString();
            ColorCode code = new ColorCode();

            ProgramTemplate.Group group;
            group = template.Get("Program", "Text", flags);
            for (int index = 0; index < group.Count; index++)
            {
                ProgramTemplate.Line line = group[index];

                switch (line.Text)
                {
                    case "-->MAIN":
                        code.Add(CreateMain(line.Indent));
                        break;
                    case "-->HEADERS":
                        code.Add(CreateFunctionHeaders(line.Indent));
                        break;
                    case "-->FUNCTIONS":
                        code.Add(CreateFunctions(line.Indent));
                        break;
                    default:
                        // Only the built-in pipe and space fields exist on s here, so plain
                        // Program lines can use those but nothing program-specific.
                        s.Text = line.Text;
                        code.Add(line.Indent, s.ToString());
                        break;
                }
            }
            return code;
        }

        public override ColorCode CreateMain(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
        {
            FieldString s = new FieldString();
            ColorCode code = new ColorCode();

            // Main reads its lines from the "main" section, while Block Extra is taken from the
            // Function section, so main and ordinary functions pass the same extra value to
            // CreateBlock.
            string section = "main";
            int blockFlags;
            blockFlags = template.Get("Function", "Block Extra", flags).TextToInt;

            ProgramTemplate.Group group;
            group = template.Get(section, "Text", flags);

            for (int index = 0; index < group.Count; index++)
            {
                ProgramTemplate.Line line = group[index];

                switch (line.Text)
                {
                    case "-->BLOCK":
                        // The function body is generated at the caller's indent plus the marker
                        // line's own indent, so nesting in the template adds to the surrounding
                        // depth.
                        code.Add(CreateBlock(mapping, flags, indent + line.Indent, function.Body, blockFlags));
                        break;
                    case "-->VARIABLES":
                        // The declarations listed come from flags.Declares, not from the function
                        // object, so they are whatever the caller put into the flags.
                        code.Add(createVariableHeaders(mapping, flags, indent + line.Indent, flags.Declares, function));
                        break;
                    case "-->FUNCTIONS":
                        // A -->FUNCTIONS marker inside main lets a template place the other
                        // functions within main's own text.
                        code.Add(CreateFunctions(indent + line.Indent));
                        break;
                    default:
                        s.Text = line.Text;
                        code.Add(function, indent + line.Indent, s.ToString());
                        break;
                }
            }
            return code;
        }

        public override ColorCode CreateFunction(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
        {
            // Full function definitions and header-only forms share makeFunction and differ only
            // in the template section read.
            return makeFunction(mapping, flags, indent, function, "function");
        }

        public override ColorCode CreateFunctionHeader(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
        {
            return makeFunction(mapping, flags, indent, function, "function header");
        }

        /// <summary>
        /// Fields are filled once before the loop and stay on s for every plain line, so any line
        /// of the section can use parameters, type, name or return. --&gt;PARAMETERS expands to one
        /// Parameter Header rendering per parameter, unlike the parameters field, which is a single
        /// joined string.
        /// </summary>
        private ColorCode makeFunction(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function, string section)
        {
            FieldString s = new FieldString();
            int blockFlags;
            ColorCode code = new ColorCode();

            // Block Extra is looked up with the caller's flags and passed to CreateBlock for
            // -->BLOCK lines.
            blockFlags = template.Get("Function", "Block Extra", flags).TextToInt;

            s["parameters"] = getParameters(mapping, function.Parameters);
            s["type"] = getTypeName(function.ReturnType);
            s["name"] = mapping[function.Name].NewName;
            // mapping must contain the function's return variable as well as its name, since both
            // indexer results are dereferenced directly.
            s["return"] = mapping[function.ReturnVariable].NewName;

            ProgramTemplate.Group group;
            group = template.Get(section, "Text", flags);

            for (int index = 0; index < group.Count; index++)
            {
                ProgramTemplate.Line line = group[index];

                switch (line.Text)
                {
                    case "-->BLOCK":
                        code.Add(CreateBlock(mapping, flags, indent + line.Indent, function.Body, blockFlags));
                        break;
                    case "-->VARIABLES":
                        code.Add(createVariableHeaders(mapping, flags, indent + line.Indent, flags.Declares, function));
                        break;
                    case "-->PARAMETERS":
                        code.Add(makeParameterHeaders(mapping, flags, indent + line.Indent, function));
                        break;
                    default:
                        s.Text = line.Text;
                        code.Add(function, indent + line.Indent, s.ToString());
                        break;
                }
            }
            return code;
        }

        /// <summary>
        /// Only the four value types map to a Types entry; any other BaseType, such as None, gives
        /// an empty string.
        /// </summary>
        string getTypeName(Exp.BaseType type)
        {
            switch (type)
            {
                case Exp.BaseType.Boolean:
                    return template.Get("Types", "Boolean").Text;
                case Exp.BaseType.Integer:
                    return template.Get("Types", "Integer").Text;
                case Exp.BaseType.Real:
                    return template.Get("Types", "Real").Text;
                case Exp.BaseType.String:
                    return template.Get("Types", "String").Text;
            }
            return "";
        }

        /// <summary>
        /// For parameters a, b and c, iteration 0 sets first, iteration 2 sets last, and the
        /// separator goes before b and c only, giving a, sep, b, sep, c; with no parameters the
        /// result is an empty string.
        /// </summary>
        string getParameters(NameMapList mapping, Exp.ParameterList parameters)
        {
            FieldString s = new FieldString();
            FieldString format = new FieldString();
            int i;
            string result = "";
            // The separator is formatted once with only the built-in fields, so it can't refer to
            // a parameter.
            s.Text = template.Get("Parameter", "Separator").Text;
            string separator = s.ToString();

            for (i = 0; i < parameters.Count; i++)
            {
                // A fresh flag set per parameter, not the caller's flags, so each Parameter Text
                // choice depends only on first, last and array.
                CodeFlags flags = new CodeFlags();
                flags["first"] = (i == 0);
                flags["last"] = (i == parameters.Count - 1);
                flags["array"] = parameters[i].IsArray;

                // Text is fetched before the fields are set; both are in place when ToString runs
                // below.
                format.Text = template.Get("Parameter", "Text", flags).Text;
                format["name"] = mapping[parameters[i].Name].NewName;
                format["type"] = getTypeName(parameters[i].Type);

                if (i != 0)
                {
                    result += separator;
                }
                result += format.ToString();
            }
            return result;
        }

        public override ColorCode CreateAssign(NameMapList mapping, CodeFlags flags, int indent, Stm.Assign item)
        {
            ColorCode code;
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();

            NameMap nameMap;
            GenerateExp dataExp;
            Exp.BaseType neededType;
            ProgramTemplate.Group group;
            int neededPrec;

            // Only the first subscript is used; ddd holds its raw generated text with no
            // precedence wrapping, while the variable field gets the full formatted access from
            // GetVariable.
            bool isArray = item.VariableSubscript != null && item.VariableSubscript.Count >= 1;
            nameMap = mapping[item.VariableName];
            dataExp = GetExp(mapping, item.Expression);
            string ddd = isArray ? GetExp(mapping, item.VariableSubscript[0]).Text : "";


            newFlags["incomplete"] = item.IsIncomplete;
            newFlags["array"] = isArray;
            // Both the target's and the expression's types go into the flags with distinct
            // suffixes, so Needed, Cast and Text can react to mixed pairs such as a Real variable
            // receiving an Integer expression.
            newFlags.SetTypeFlags(nameMap.Type, "-variable", dataExp.Type, "-expression", "=");
            neededPrec = template.Get("Assign", "Needed", newFlags).TextToInt;
            neededType = template.Get("Assign", "Cast", newFlags).TextToType();
            group = template.Get("Assign", "Text", newFlags);

            if (item.IsIncomplete)
            {
                // Incomplete assignments pass the caller's flags and no fields; makeIncomplete
                // fills the fields with placeholder words itself.
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["name"] = nameMap.NewName;
                s["subscript"] = ddd;
                s["variable"] = GetVariable(mapping, item.VariableName, item.VariableSubscript).Text;
                // The expression is cast to the Assign Cast type when it differs and a cast text
                // exists, then parenthesised if its precedence is below Assign Needed.
                s["expression"] = templateCastAndPrec(dataExp, neededPrec, neededType).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }


        /// <summary>
        /// callMapping resolves the callee's names while mapping resolves the caller's argument
        /// expressions; the arguments flag lets the template pick a different line for a call with
        /// no arguments.
        /// </summary>
        public override ColorCode CreateCall(NameMapList mapping, CodeFlags flags, int indent, Stm.Call item, NameMapList callMapping)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();

            newFlags["incomplete"] = item.IsIncomplete;
            newFlags["arguments"] = item.Arguments.Count >= 1;

            ProgramTemplate.Group group = template.Get("Call", "Text", newFlags);
            ColorCode code;

            if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                // The called name is looked up in callMapping, so a callee renamed to avoid a
                // conflict is written with its new name.
                s["name"] = callMapping[item.CallName].NewName;
                s["arguments"] = getArgumentList(mapping, item.CallName, item.Arguments, callMapping);
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override ColorCode CreateComment(NameMapList mapping, CodeFlags flags, int indent, Stm.Comment item)
        {
            return makeComment(item, indent, item.Text);
        }

        /// <summary>
        /// Text is trimmed, split on newline characters, and each piece is trimmed again and
        /// cleaned with the Replace Char 1 and Replace By 1 pair; every line of the Comment group
        /// is then emitted once per piece. The group lines' own indents are not added, so a
        /// two-line comment with a one-line group gives two output lines at indent.
        /// </summary>
        ColorCode makeComment(Stm.Statement source, int indent, string text)
        {
            string[] lines;
            ColorCode code = new ColorCode();
            FieldString s = new FieldString();

            // An empty Replace Char 1 entry gives (char)0 through getFirstChar.
            char findChar = getFirstChar(template.Get("Comment", "Replace Char 1").Text);
            string replaceChar = template.Get("Comment", "Replace By 1").Text;
            lines = text.Trim().Split(new char[] { '\n' });

            ProgramTemplate.Group group;
            group = template.Get("Comment", "Text");

            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                s["text"] = cleanString(lines[lineIndex].Trim(), new Replace(findChar, replaceChar));

                for (int index = 0; index < group.Count; index++)
                {
                    s.Text = group[index].Text;
                    code.Add(source, indent, s.ToString());
                }
            }
            return code;
        }

        public override ColorCode CreateDeclare(NameMapList mapping, CodeFlags flags, int indent, Stm.Declare item)
        {
            // Declarations inside a body use the Declare sections, and variable headers at the top
            // of a function use the Variable Header sections; makeDeclare serves both.
            return makeDeclare(mapping, flags, indent, item, "Declare", "Declare Name");
        }

        ColorCode createVariableHeader(NameMapList mapping, CodeFlags flags, int indent, Stm.Declare item)
        {
            return makeDeclare(mapping, flags, indent, item, "Variable Header", "Variable Header Name");
        }

        /// <summary>
        /// In merged mode every name from every Declare is pooled into one list and rendered
        /// through a single Variable Header Text group; otherwise each Declare goes through
        /// createVariableHeader with first and last set by its position among the declarations.
        /// </summary>
        ColorCode createVariableHeaders(NameMapList mapping, CodeFlags flags, int indent, Stm.StatementList declares, Stm.Function function)
        {
            int i, j;
            CodeFlags newFlags = new CodeFlags(flags);
            Stm.StringList newNames = new Stm.StringList();
            Stm.Declare declare;
            FieldString format = new FieldString();
            ColorCode code = new ColorCode();

            string mode = ASCII.LCase(template.Get("Variable Header", "Name Mode").Text);
            if (mode == "merged")
            {
                // Merge all names into one large list
                for (i = 0; i < declares.Count; i++)
                {
                    declare = declares[i] as Stm.Declare;
                    for (j = 0; j < declare.Names.Count; j++)
                    {
                        newNames.Add(declare.Names[j]);
                    }
                }

                // getNameList writes each name into format, and the joined result is then stored
                // in format's variables field before the group is rendered.
                format["variables"] = getNameList(mapping, flags, "Variable Header Name", newNames, format);
                // The function is passed as source, since the merged lines come from several
                // declarations rather than one.
                code.Add(makeTemplate(function, mapping, flags, indent, template.Get("Variable Header", "Text", newFlags), format, null, null));
            }
            else
            {
                for (i = 0; i < declares.Count; i++)
                {
                    // newFlags is reused across iterations, and first and last are overwritten
                    // each time, so each call sees the current declaration's position.
                    newFlags["first"] = (i == 0);
                    newFlags["last"] = (i == declares.Count - 1);
                    code.Add(createVariableHeader(mapping, newFlags, indent, declares[i] as Stm.Declare));
                }
            }

            return code;
        }

        /// <summary>
        /// Emits the Parameter Header group once per parameter, with flags for position, array and
        /// type, and fields for the mapped name, type name and both position styles; for the second
        /// parameter 0-index is "1" and 1-index is "2".
        /// </summary>
        ColorCode makeParameterHeaders(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
        {
            int i, j;
            CodeFlags newFlags = new CodeFlags(flags);
            Stm.StringList newNames = new Stm.StringList();
            FieldString format = new FieldString();
            ProgramTemplate.Group group;
            Exp.ParameterList parameters;
            ColorCode code = new ColorCode();

            parameters = function.Parameters;
            for (i = 0; i < parameters.Count; i++)
            {
                newFlags["first"] = (i == 0);
                newFlags["last"] = (i == parameters.Count - 1);
                newFlags["array"] = parameters[i].IsArray;

                newFlags.SetTypeFlags(parameters[i].Type);

                // The group is fetched per parameter because the flags differ per parameter, so an
                // array parameter can get a different header from a scalar one.
                group = template.Get("Parameter Header", "Text", newFlags);

                format["name"] = mapping[parameters[i].Name].NewName;
                format["type"] = getTypeName(parameters[i].Type);
                format["0-index"] = i.ToString();
                format["1-index"] = (i + 1).ToString();

                for (j = 0; j < group.Count; j++)
                {
                    // format is reused across parameters; name, type and both index fields are
                    // overwritten before each rendering, so no value leaks from the previous
                    // parameter.
                    format.Text = group[j].Text;
                    code.Add(function, indent + group[j].Indent, format.ToString());
                }


            }
            return code;
        }

        /// <summary>
        /// True only when the whole text parses as an int, so a size generated as "10" counts as
        /// constant while "n" or "n + 1" does not.
        /// </summary>
        bool isInteger(string text)
        {
            int result;
            return int.TryParse(text, out result);
        }

        ColorCode makeDeclare(NameMapList mapping, CodeFlags flags, int indent, Stm.Declare item, string section, string listSection)
        {
            // The declaration's own flags sit on top of the caller's, so the template also sees
            // first and last and the function's flags.
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            ColorCode code = new ColorCode();
            int index;
            ProgramTemplate.Group group;
            // The array size's generated text feeds both the size field and the constant-size test
            // below.
            GenerateExp size = GetExp(mapping, item.ArraySize);

            newFlags["incomplete"] = item.IsIncomplete;
            newFlags["array"] = item.IsArray;
            // constant-size lets the Declare template pick a separate line when the array size is
            // a plain integer literal.
            newFlags["constant-size"] = isInteger(size.Text);
            newFlags.SetTypeFlags(item.Type);
            group = template.Get(section, "Text", newFlags);

            if (item.IsIncomplete)
            {
                // Incomplete declarations get the caller's flags, while the group was chosen with
                // newFlags.
                code.Add(makeIncomplete(item, mapping, flags, indent, group, null, null));
            }
            else
            {
                s["type"] = getTypeName(item.Type);
                s["size"] = size.Text;
                // In singular mode each name is rendered through the whole group separately, with
                // name set and variables empty; otherwise one rendering carries all names joined
                // in variables. Declaring a, b and c gives three renderings in the first case and
                // one in the second.
                if (ASCII.LCase(template.Get(section, "Name Mode", newFlags).Text) == "singular")
                {
                    s["variables"] = "";
                    for (index = 0; index < item.Names.Count; index++)
                    {
                        s["name"] = mapping[item.Names[index]].NewName;
                        code.Add(makeTemplate(item, mapping, flags, indent, group, s, null, null));
                    }

                }
                else
                {
                    s["name"] = "";
                    // s itself is handed to getNameList, so each list entry's text can also use
                    // the type and size fields set above.
                    s["variables"] = getNameList(mapping, newFlags, listSection, item.Names, s);
                    code.Add(makeTemplate(item, mapping, flags, indent, group, s, null, null));
                }
            }
            return code;
        }

        /// <summary>
        /// The separator is formatted once with only the built-in fields, while each entry's Text
        /// is fetched per name with first and last flags and formatted through the caller's format,
        /// so fields already on format are available; names x and y give entry(x), separator,
        /// entry(y).
        /// </summary>
        string getNameList(NameMapList mapping, CodeFlags flags, string section, Stm.StringList names, FieldString format)
        {

            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            int i;
            string result = "";

            s.Text = template.Get(section, "Separator").Text;
            string separator = s.ToString();

            for (i = 0; i < names.Count; i++)
            {
                newFlags["first"] = (i == 0);
                newFlags["last"] = (i == names.Count - 1);
                // The name is written into the caller's FieldString, so after the loop format's
                // name field holds the last name in the list.
                format["name"] = mapping[names[i]].NewName;
                format.Text = template.Get(section, "Text", newFlags).Text;

                if (i != 0)
                {
                    result += separator;
                }
                result += format.ToString();

            }
            return result;
        }


        /// <summary>
        /// Arguments are matched by position to the called function's parameters when
        /// Program.Function finds it; p is 0 for an unknown function, so every argument then uses
        /// only its own type flags. With three arguments to a two-parameter function, the first two
        /// get argument-versus-parameter type flags, array-parameter and Parameter Name, and the
        /// third gets none of these.
        /// </summary>
        string getArgumentList(NameMapList mapping, string name, Exp.ExpressionList arguments, NameMapList callMapping)
        {
            FieldString s = new FieldString();
            int i, p, neededPrec;
            Stm.Function fn;
            string result = "";
            Exp.BaseType neededType;

            FieldString s2 = new FieldString();
            s2.Text = template.Get("Argument", "Separator").Text;
            string separator = s2.ToString();

            // name comes from the caller's mapping, while Parameter Name below comes from
            // callMapping, indexed by the callee's parameter names.
            s["name"] = mapping[name].NewName;
            fn = Program.Function(name);
            p = fn == null ? 0 : fn.Parameters.Count;

            for (i = 0; i < arguments.Count; i++)
            {
                // Fresh flags per argument, independent of the statement's flags.
                CodeFlags flags = new CodeFlags();
                GenerateExp expr;

                expr = GetExp(mapping, arguments[i]);
                flags["first"] = (i == 0);
                flags["last"] = (i == arguments.Count - 1);
                flags["literal"] = expr.IsLiteral;

                // Only arguments that have a matching parameter can compare their type with the
                // parameter's type.
                if (i < p)
                {
                    flags.SetTypeFlags(expr.Type, "", fn.Parameters[i].Type, "-parameter");
                    flags["array-parameter"] = fn.Parameters[i].IsArray;
                    s["Parameter Name"] = callMapping[fn.Parameters[i].Name].NewName;
                }
                else
                {
                    flags.SetTypeFlags(expr.Type);
                    // Parameter Name is cleared because s is reused, and the previous argument's
                    // value would otherwise remain.
                    s["Parameter Name"] = "";
                }

                // Needed and Cast are looked up with the per-argument flags, so an Integer
                // argument passed to a Real parameter can be cast and a low-precedence expression
                // parenthesised.
                neededPrec = template.Get("Argument", "Needed", flags).TextToInt;
                neededType = template.Get("Argument", "Cast", flags).TextToType();
                s["expression"] = templateCastAndPrec(expr, neededPrec, neededType).Text;
                s.Text = template.Get("Argument", "Text", flags).Text;

                if (i != 0)
                {
                    result += separator;
                }
                result += s.ToString();
            }
            return result;
        }


        public override ColorCode CreateDo(NameMapList mapping, CodeFlags flags, int indent, Stm.DoLoop item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();

            newFlags["incomplete"] = item.IsIncomplete;
            // block is false for an empty body, so the template can choose a separate line group
            // for a loop with no statements.
            newFlags["block"] = item.Body.Count >= 1;


            ProgramTemplate.Group group = template.Get("Do", "Text", newFlags);
            ColorCode code;

            if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, item.Body, null);
            }
            else
            {
                s["condition"] = GetExp(mapping, item.Condition).Text;
                // not condition is filled from the expression DeMorgan builds from the condition,
                // giving the template a second form to use where the target loop needs it.
                s["not condition"] = GetExp(mapping, DeMorgan(mapping, item.Condition)).Text;

                // The body is passed as the first block, which -->BLOCK or -->TRUEBLOCK lines
                // expand.
                code = makeTemplate(item, mapping, flags, indent, group, s, item.Body, null);
            }
            return code;
        }

        public override ColorCode CreateFor(NameMapList mapping, CodeFlags flags, int indent, Stm.ForLoop item)
        {
            string stepText;
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();

            // The step text is generated before the flags because the step flag compares it with
            // "1": a step generated as 1 sets step false, while 2 or a variable name sets it true.
            stepText = GetExp(mapping, item.StepExpression).Text;

            newFlags["incomplete"] = item.IsIncomplete;
            // inc is true only for Increasing, so the template picks the counting direction from
            // this flag.
            newFlags["inc"] = item.Direction == Stm.LoopDirection.Increasing;
            newFlags["step"] = stepText != "1";  // Usually not!
            newFlags["block"] = item.Body.Count >= 1;


            ProgramTemplate.Group group = template.Get("For", "Text", newFlags);
            ColorCode code;

            if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, item.Body, null);
            }
            else
            {
                s["name"] = mapping[item.Variable].NewName;
                // name is the bare mapped name, while variable is the full access text from
                // GetVariable without a subscript.
                s["variable"] = GetVariable(mapping, item.Variable, null).Text;
                s["start"] = GetExp(mapping, item.StartExpression).Text;
                s["end"] = GetExp(mapping, item.EndExpression).Text;
                s["step"] = stepText;                                 // Usually not!

                code = makeTemplate(item, mapping, flags, indent, group, s, item.Body, null);
            }
            return code;

        }


        public override ColorCode CreateIf(NameMapList mapping, CodeFlags flags, int indent, Stm.IfBranch item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            ColorCode code = new ColorCode();

            newFlags["incomplete"] = item.IsIncomplete;
            newFlags["block"] = item.TrueBlock.Count >= 1;
            // else is set only when the false branch has statements, so a template can leave out
            // the else part for an empty false branch.
            newFlags["else"] = item.FalseBlock.Count >= 1;

            ProgramTemplate.Group group = template.Get("If", "Text", newFlags);

            if (item.IsIncomplete)
            {
                // Both branches are still generated for an incomplete If, so nested statements
                // appear even though the If line itself becomes a comment.
                code.Add(makeIncomplete(item, mapping, flags, indent, group, item.TrueBlock, item.FalseBlock));
            }
            else
            {
                s["condition"] = GetExp(mapping, item.Condition).Text;
                s["not condition"] = GetExp(mapping, DeMorgan(mapping, item.Condition)).Text;

                code.Add(makeTemplate(item, mapping, flags, indent, group, s, item.TrueBlock, item.FalseBlock));
            }
            return code;
        }


        public override ColorCode CreateInput(NameMapList mapping, CodeFlags flags, int indent, Stm.Input item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            ProgramTemplate.Group group;
            ColorCode code;

            // As in CreateAssign, only the first subscript is used, and dddd holds its raw
            // generated text.
            bool isArray = item.VariableSubscript != null && item.VariableSubscript.Count >= 1;
            string dddd = isArray ? GetExp(mapping, item.VariableSubscript[0]).Text : "";

            newFlags["incomplete"] = item.IsIncomplete;
            newFlags["array"] = isArray;
            // The type comes from the variable's mapping, so the Input template can choose a
            // different read form for each type.
            newFlags.SetTypeFlags(mapping[item.VariableName].Type);

            group = template.Get("Input", "Text", newFlags);

            if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["name"] = mapping[item.VariableName].NewName;
                s["subscript"] = dddd;
                s["variable"] = GetVariable(mapping, item.VariableName, item.VariableSubscript).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }


        public override ColorCode CreateOutput(NameMapList mapping, CodeFlags flags, int indent, Stm.Output item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            FieldString format = new FieldString();
            int neededPrec;
            GenerateExp expr;
            GenerateExpList columns;
            ProgramTemplate.Group group;
            ColorCode code;


            // Output Needed is read without flags; it governs the single expression field, while
            // the list field formats each concatenated piece separately.
            neededPrec = template.Get("Output", "Needed").TextToInt;

            expr = GetExp(mapping, item.Expression);
            // A concatenation is split into its pieces, so a statement written as "Total: " & x
            // gives two columns and sets multiple.
            columns = getGenerateExpList(mapping, item.Expression);

            newFlags["incomplete"] = item.IsIncomplete;
            newFlags["newline"] = item.Newline;
            newFlags["literal"] = expr.IsLiteral;
            // literal and variable come from the whole expression, letting the template choose a
            // simpler line for output of a single literal or variable.
            newFlags["variable"] = expr.IsVariable;
            newFlags["multiple"] = columns.Count >= 2;
            newFlags.SetTypeFlags(expr.Type);
            group = template.Get("Output", "Text", newFlags);

            if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {

                // Only precedence is applied to the expression here; no cast lookup happens for
                // output.
                s["expression"] = templateIncToPrec(expr, neededPrec).Text;
                s["list"] = getOutputList(columns, newFlags);
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        /// <summary>
        /// Each piece gets its own type flags, so strings and numbers can be formatted differently
        /// within one output statement; the separator is also looked up with the current piece's
        /// flags and placed before every piece but the first.
        /// </summary>
        string getOutputList(GenerateExpList list, CodeFlags flags)
        {
            string result = "";
            int i;
            ProgramTemplate.Group group;
            FieldString s = new FieldString();
            FieldString separator = new FieldString();

            CodeFlags newFlags = new CodeFlags(flags);
            for (i = 0; i < list.Count; i++)
            {
                newFlags.SetTypeFlags(list[i].Type);
                group = template.Get("Output List", "Text", newFlags);
                separator.Text = template.Get("Output List", "Separator", newFlags).Text;
                s["Expression"] = list[i].Text;
                // The group's Text is used as one string here, not line by line.
                s.Text = group.Text;

                if (i > 0)
                {
                    result += separator.ToString();
                }
                result += s.ToString();
            }
            return result;
        }

        public override ColorCode CreateWhile(NameMapList mapping, CodeFlags flags, int indent, Stm.WhileLoop item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();

            newFlags["incomplete"] = item.IsIncomplete;
            // block is false for an empty body, mirroring the Do loop, so an empty While can use
            // its own line group.
            newFlags["block"] = item.Body.Count >= 1;

            ProgramTemplate.Group group = template.Get("While", "Text", newFlags);
            ColorCode code;

            if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, item.Body, null);
            }
            else
            {
                s["condition"] = GetExp(mapping, item.Condition).Text;
                // As for Do, the condition and the DeMorgan-built form are both provided, and the
                // template uses whichever fits the target language.
                s["not condition"] = GetExp(mapping, DeMorgan(mapping, item.Condition)).Text;

                code = makeTemplate(item, mapping, flags, indent, group, s, item.Body, null);
            }
            return code;

        }

        public override ColorCode CreateTurn(NameMapList mapping, CodeFlags flags, int indent, Stm.Turn item)
        {
            ProgramTemplate.Group group;
            FieldString s = new FieldString();
            ColorCode code;

            CodeFlags newFlags = new CodeFlags(flags);
            // Left and right are separate flags, so the Turn section can hold one line group per
            // direction.
            newFlags["left"] = item.Rotate == Stm.Turn.Direction.Left;
            newFlags["right"] = item.Rotate == Stm.Turn.Direction.Right;
            group = template.Get("Turn", "Text", newFlags);

            // The empty-group check comes before the incomplete check, so with no Turn lines even
            // an incomplete turn is written as a comment of its own text.
            if (group.Count == 0)
            {
                //  Graphics not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["Expression"] = GetExp(mapping, item.Expression).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override ColorCode CreateForward(NameMapList mapping, CodeFlags flags, int indent, Stm.Forward item)
        {
            ProgramTemplate.Group group;
            FieldString s = new FieldString();
            ColorCode code;

            CodeFlags newFlags = new CodeFlags(flags);
            // The pen mode becomes up or down flags, so the Forward section can give a separate
            // line group for moving with the pen raised or lowered.
            newFlags["up"] = item.Pen == Stm.Forward.PenMode.Up;
            newFlags["down"] = item.Pen == Stm.Forward.PenMode.Down;

            group = template.Get("Forward", "Text", newFlags);

            if (group.Count == 0)
            {
                //  Graphics not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["Expression"] = GetExp(mapping, item.Expression).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }
        public override ColorCode CreateOpen(NameMapList mapping, CodeFlags flags, int indent, Stm.Open item)
        {
            ProgramTemplate.Group group;
            FieldString s = new FieldString();
            ColorCode code;

            CodeFlags newFlags = new CodeFlags(flags);
            // The access mode becomes read or write flags, so opening for reading and for writing
            // can use different template lines.
            newFlags["read"] = item.Mode == Exp.Stream.AccessMode.Read;
            newFlags["write"] = item.Mode == Exp.Stream.AccessMode.Write;

            group = template.Get("Open", "Text", newFlags);

            if (group.Count == 0)
            {
                //  File I/O not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["Expression"] = GetExp(mapping, item.Expression).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override ColorCode CreateClose(NameMapList mapping, CodeFlags flags, int indent, Stm.Close item)
        {
            ProgramTemplate.Group group;
            FieldString s = new FieldString();
            ColorCode code;

            CodeFlags newFlags = new CodeFlags(flags);
            // Close has no incomplete branch and sets only the built-in fields, so its group is
            // rendered as written when it has lines.
            group = template.Get("Close", "Text", newFlags);

            if (group.Count == 0)
            {
                //  File I/O not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else
            {
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override ColorCode CreateRead(NameMapList mapping, CodeFlags flags, int indent, Stm.Read item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            ProgramTemplate.Group group;
            ColorCode code;

            bool isArray = item.VariableSubscript != null && item.VariableSubscript.Count >= 1;
            string dddd = isArray ? GetExp(mapping, item.VariableSubscript[0]).Text : "";

            // No incomplete flag is set here, so the Read Text group is chosen by array and type
            // flags and the caller's flags alone.
            newFlags["array"] = isArray;
            newFlags.SetTypeFlags(mapping[item.VariableName].Type);

            group = template.Get("Read", "Text", newFlags);

            if (group.Count == 0)
            {
                //  File I/O not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["name"] = mapping[item.VariableName].NewName;
                s["subscript"] = dddd;
                s["variable"] = GetVariable(mapping, item.VariableName, item.VariableSubscript).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override ColorCode CreateWrite(NameMapList mapping, CodeFlags flags, int indent, Stm.Write item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();

            // The group is chosen by the caller's flags alone, so the written expression's type
            // can't select a different Write line.
            ProgramTemplate.Group group = template.Get("Write", "Text", newFlags);
            ColorCode code;

            if (group.Count == 0)
            {
                //  File I/O not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else if (item.IsIncomplete)
            {
                code = makeIncomplete(item, mapping, flags, indent, group, null, null);
            }
            else
            {
                s["Expression"] = GetExp(mapping, item.Expression).Text;
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override ColorCode CreateHome(NameMapList mapping, CodeFlags flags, int indent, Stm.Home item)
        {
            CodeFlags newFlags = new CodeFlags(flags);
            FieldString s = new FieldString();
            ColorCode code;

            ProgramTemplate.Group group;

            // Home has no fields of its own; its lines are copied with only the built-in fields
            // substituted.
            group = template.Get("Home", "Text", newFlags);

            if (group.Count == 0)
            {
                //  Graphics not turned on, just print a comment
                code = makeComment(item, indent, item.ToString());
            }
            else
            {
                code = makeTemplate(item, mapping, flags, indent, group, s, null, null);
            }
            return code;
        }

        public override bool CaseSensitive
        {
            get
            {
                // Whether identifiers are compared with case comes from the Language section's
                // Case Sensitive entry.
                return template.Get("Language", "Case Sensitive").TextToBoolean;
            }
        }


        /// <summary>
        /// Renders one statement's group: --&gt;BLOCK and --&gt;TRUEBLOCK expand block1 at indent
        /// plus the marker's indent, and other lines are formatted through format and added with
        /// source. The same format serves every line, so fields set by the caller apply throughout,
        /// and nested blocks receive the caller's flags rather than the statement's extra flags.
        /// </summary>
        ColorCode makeTemplate(Stm.Statement source, NameMapList mapping, CodeFlags flags, int indent, ProgramTemplate.Group group, FieldString format, Stm.Block block1, Stm.Block block2)
        {
            ProgramTemplate.Line line;
            ColorCode code = new ColorCode();

            for (int index = 0; index < group.Count; index++)
            {
                line = group[index];
                switch (line.Text)
                {
                    case "-->BLOCK":
                    case "-->TRUEBLOCK":
                        // Statements without a body pass null, so a block marker in their group
                        // produces nothing.
                        if (block1 != null)
                        {
                            code.Add(CreateBlock(mapping, flags, indent + line.Indent, block1));
                        }
                        break;
                    case "-->FALSEBLOCK":
                        if (block1 != null)
                        {
                            code.Add(CreateBlock(mapping, flags, indent + line.Indent, block2));
                        }
                        break;
                    default:
                        format.Text = line.Text;
                        code.Add(source, indent + line.Indent, format.ToString());
                        break;
                }

            }
            return code;
        }

        /// <summary>
        /// Looks up the display word for a placeholder in the Name section of translation; with no
        /// translation or a blank entry the result is " ... ", so a placeholder is never empty.
        /// </summary>
        private string getTranslationName(string key)
        {
            string s = "";

            if (translation != null)
            {
                s = translation.Get("Name", key, "");
            }

            if (s.Trim() == "")
            {
                s = " ... ";
            }

            return s;
        }

        /// <summary>
        /// Fills every field a statement template might use with a translated placeholder:
        /// expression and arguments share the expression word, and variable, variables and name
        /// share the name word. Each non-marker line is then written as a comment instead of code,
        /// while nested blocks are generated normally, so their statements still appear.
        /// </summary>
        ColorCode makeIncomplete(Stm.Statement source, NameMapList mapping, CodeFlags flags, int indent, ProgramTemplate.Group group, Stm.Block block1, Stm.Block block2)
        {
            ProgramTemplate.Line line;
            FieldString s = new FieldString();
            ColorCode code = new ColorCode();

            s["condition"] = getTranslationName("conditional");
            s["expression"] = getTranslationName("expression");
            s["arguments"] = getTranslationName("expression");
            s["variable"] = getTranslationName("name");
            s["variables"] = getTranslationName("name");
            s["name"] = getTranslationName("name");
            s["start"] = getTranslationName("start");
            s["end"] = getTranslationName("end");
            s["step"] = getTranslationName("step");
            s["type"] = getTranslationName("type");

            for (int index = 0; index < group.Count; index++)
            {
                line = group[index];
                switch (line.Text)
                {
                    case "-->BLOCK":
                    case "-->TRUEBLOCK":
                        if (block1 != null)
                        {
                            code.Add(CreateBlock(mapping, flags, indent + line.Indent, block1));
                        }
                        break;
                    case "-->FALSEBLOCK":
                        if (block1 != null)
                        {
                            code.Add(CreateBlock(mapping, flags, indent + line.Indent, block2));
                        }
                        break;
                    default:
                        s.Text = line.Text;
                        // Each rendered line goes through makeComment, so it also gets the Comment
                        // section's replacement character and its line group around it.
                        code.Add(makeComment(source, indent + line.Indent, s.ToString()));
                        break;
                }
            }
            return code;
        }


        // Expressions
        public override GenerateExp GetFunction(NameMapList mapping, Exp.Func func)
        {
            // Generates a built-in function: only the first two arguments are generated, and the
            // section named by funcName supplies text, precedence and the result type, with
            // typeDefault passed as the default for the Type lookup.
            string funcName;
            // Because these start as empty values rather than null, templateExp's two-argument
            // branch runs for every built-in, including ones such as Pi that take no arguments.
            GenerateExp left = new GenerateExp();
            GenerateExp right = new GenerateExp();
            Exp.BaseType typeDefault;

            Exp.ExpressionList args = func.Arguments;
            if (args.Count >= 1)
            {
                left = GetExp(mapping, args[0]);
            }
            if (args.Count >= 2)
            {
                right = GetExp(mapping, args[1]);
            }

            switch (func.ID)
            {
                case Exp.ID.Abs: funcName = "Abs"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.ArcCos: funcName = "ArcCos"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.ArcSin: funcName = "ArcSin"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.ArcTan: funcName = "ArcTan"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.Char: funcName = "Char"; typeDefault = Exp.BaseType.String; break;
                case Exp.ID.Cos: funcName = "Cos"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.EOF: funcName = "EOF"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.ID.Int: funcName = "Int"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.Len: funcName = "Len"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.LF: funcName = "LF"; typeDefault = Exp.BaseType.String; break;
                case Exp.ID.Log: funcName = "Log"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.Log10: funcName = "Log10"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.Pi: funcName = "Pi"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.Random: funcName = "Random"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.Sgn: funcName = "Sgn"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.Sin: funcName = "Sin"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.Size: funcName = "Size"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.Sqrt: funcName = "Sqrt"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.Tan: funcName = "Tan"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.ToChar: funcName = "ToChar"; typeDefault = Exp.BaseType.String; break;
                case Exp.ID.ToCode: funcName = "ToCode"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.ToInteger: funcName = "ToInteger"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.ID.ToFixed: funcName = "ToFixed"; typeDefault = Exp.BaseType.String; break;
                case Exp.ID.ToReal: funcName = "ToReal"; typeDefault = Exp.BaseType.Real; break;
                case Exp.ID.ToString: funcName = "ToString"; typeDefault = Exp.BaseType.String; break;
                // An ID without a case here throws, so adding a built-in needs a case and a
                // template section of the same name.
                default: throw new Exception(func.ID.ToString() + " was not handled");
            }

            return templateExp(funcName, typeDefault, left, right);
        }

        public override GenerateExp GetCall(NameMapList mapping, Exp.Call call, NameMapList callMapping)
        {
            // Builds a call used inside an expression; the Function call section supplies text and
            // precedence, chosen by the arguments flag and the type flags of the name's mapped
            // type.
            FieldString s = new FieldString();
            int prec;
            CodeFlags flags = new CodeFlags();
            Stm.Function fn;

            fn = Program.Function(call.Name);

            flags["arguments"] = call.Arguments.Count >= 1;
            flags.SetTypeFlags(mapping[call.Name].Type);

            s.Text = template.Get("Function call", "Text", flags).Text;
            s["name"] = callMapping[call.Name].NewName;
            s["arguments"] = getArgumentList(mapping, call.Name, call.Arguments, callMapping);

            prec = template.Get("Function call", "Precedence", flags).TextToInt;
            // The result type is the function's declared return type, or None when
            // Program.Function doesn't find the name.
            Exp.BaseType result = fn == null ? Exp.BaseType.None : fn.ReturnType;
            return new GenerateExp(s.ToString(), prec, result);
        }

        /// <summary>
        /// Shared engine for binary operators and built-ins: flags from both argument types and
        /// their literal status select Text, Precedence and Type from the named section, then each
        /// argument is cast and parenthesised per Cast 1 and Needed 1 or Cast 2 and Needed 2. If
        /// either argument is null the result is empty text with precedence 0 and type None.
        /// </summary>
        GenerateExp templateExp(string section, Exp.BaseType typeDefault, GenerateExp arg1, GenerateExp arg2)
        {
            FieldString s = new FieldString();
            int neededLeft, neededRight;
            CodeFlags flags = new CodeFlags();
            int prec = 0;
            Exp.BaseType result = Exp.BaseType.None;
            Exp.BaseType neededDefaultType;
            GenerateExp newArg1;
            GenerateExp newArg2;

            if (arg1 != null && arg2 != null)
            {

                flags.SetTypeFlags(arg1.Type, arg2.Type);
                flags["literal-1"] = arg1.IsLiteral;
                flags["literal-2"] = arg2.IsLiteral;

                s.Text = template.Get(section, "Text", flags).Text;
                prec = template.Get(section, "Precedence", flags).TextToInt;
                result = template.Get(section, "Type", flags).TextToType(typeDefault);

                // Needed entries are read without flags, so they can't vary by type. If Needed 1
                // is 6 and the left operand has precedence 4, it is wrapped by the Subexpression
                // template; at 6 or more it goes in unchanged.
                neededLeft = template.Get(section, "Needed 1").TextToInt;
                neededDefaultType = template.Get(section, "Cast 1", flags).TextToType(Exp.BaseType.None);
                newArg1 = templateCastAndPrec(arg1, neededLeft, neededDefaultType);
                s["1"] = newArg1.Text;

                neededRight = template.Get(section, "Needed 2").TextToInt;
                neededDefaultType = template.Get(section, "Cast 2", flags).TextToType(Exp.BaseType.None);
                newArg2 = templateCastAndPrec(arg2, neededRight, neededDefaultType);
                s["2"] = newArg2.Text;
            }
            return new GenerateExp(s.ToString(), prec, result);
        }

        /// <summary>
        /// Single-operand form used by unary operators; the second type flag is set from None and
        /// only field 1 is filled.
        /// </summary>
        GenerateExp templateExp(string section, Exp.BaseType typeDefault, GenerateExp arg1)
        {
            FieldString s = new FieldString();
            int neededLeft;
            CodeFlags flags = new CodeFlags();
            int prec = 0;
            Exp.BaseType result = Exp.BaseType.None;
            Exp.BaseType neededDefaultType;
            GenerateExp newArg1;

            if (arg1 != null)
            {

                flags.SetTypeFlags(arg1.Type, Exp.BaseType.None);
                flags["literal-1"] = arg1.IsLiteral;

                s.Text = template.Get(section, "Text", flags).Text;
                prec = template.Get(section, "Precedence", flags).TextToInt;
                result = template.Get(section, "Type", flags).TextToType(typeDefault);

                neededLeft = template.Get(section, "Needed 1").TextToInt;
                neededDefaultType = template.Get(section, "Cast 1", flags).TextToType(Exp.BaseType.None);
                newArg1 = templateCastAndPrec(arg1, neededLeft, neededDefaultType);
                s["1"] = newArg1.Text;
            }
            return new GenerateExp(s.ToString(), prec, result);
        }

        GenerateExp templateCastAndPrec(GenerateExp expr, int neededPrec, Exp.BaseType neededType)
        {
            // This function takes the expression and adds a cast if needed,
            // then adds parenthesis if needed.
            GenerateExp castExpr;
            GenerateExp incExpr;
            CodeFlags flags = new CodeFlags();
            FieldString s = new FieldString();

            // Flags combine the current type and the needed type, so the Cast section can hold a
            // separate text for each conversion, such as Integer to Real versus Real to String.
            flags.SetTypeFlags(expr.Type, "-current", neededType, "-cast", "-to-");
            flags["literal"] = expr.IsLiteral;
            flags["variable"] = expr.IsVariable;
            int newPrec;
            int neededPrecCast;
            string exprText = template.Get("Cast", "Text", flags).Text;

            // A cast is applied only when the Cast text for this pair is non-empty, a target type
            // is given and it differs from the current type; otherwise the expression passes
            // through unchanged.
            if (exprText != "" && neededType != Exp.BaseType.None && neededType != expr.Type)
            {
                Exp.BaseType newType = neededType;
                newPrec = template.Get("Cast", "Precedence", flags).TextToInt;
                neededPrecCast = template.Get("Cast", "Needed", flags).TextToInt;

                // The operand is first raised to the cast's own Needed precedence, so a sum is
                // parenthesised inside the cast; the cast result takes Cast Precedence and the
                // target type and is raised to neededPrec on return. With Cast Needed 10 an
                // operand at 4 is wrapped, then cast; with Cast Precedence 9 and neededPrec 6 the
                // result is left as is.
                incExpr = templateIncToPrec(expr, neededPrecCast);

                s.Text = exprText;
                s["Expression"] = incExpr.Text;
                castExpr = new GenerateExp(s.ToString(), newPrec, newType);
            }
            else
            {
                castExpr = expr;
            }
            return templateIncToPrec(castExpr, neededPrec);
        }

        /// <summary>
        /// Wraps only when the expression's precedence is strictly below the required value:
        /// precedence 5 with 7 needed is wrapped using the Subexpression Text and takes the
        /// Subexpression Precedence, while 7 with 7 needed is returned unchanged. The type is kept
        /// either way.
        /// </summary>
        GenerateExp templateIncToPrec(GenerateExp expr, int neededPrec)
        {
            GenerateExp incExp;
            if (expr.Precedence < neededPrec)
            {
                FieldString s = new FieldString();
                CodeFlags flags = new CodeFlags();
                flags.SetTypeFlags(expr.Type);

                int newPrec = template.Get("Subexpression", "Precedence", flags).TextToInt;
                s.Text = template.Get("Subexpression", "Text", flags).Text;
                s["Expression"] = expr.Text;
                incExp = new GenerateExp(s.ToString(), newPrec, expr.Type);
            }
            else
            {
                incExp = expr;
            }
            return incExp;
        }


        public override GenerateExp GetBinary(NameMapList mapping, Exp.BinaryOperator binary)
        {
            string operName;
            // Both operands are generated before the operator is examined, so their precedence and
            // type are known when templateExp decides casts and parentheses.
            GenerateExp left = GetExp(mapping, binary.Left);
            GenerateExp right = GetExp(mapping, binary.Right);
            Exp.BaseType typeDefault;

            switch (binary.ID)
            {
                case Exp.OperID.Or: operName = "Or"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.And: operName = "And"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.Equal: operName = "Equals"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.NotEqual: operName = "Not Equals"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.LessThan: operName = "Less Than"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.LessEqualThan: operName = "Less Equal Than "; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.GreaterThan: operName = "Greater Than"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.GreaterEqualThan: operName = "Greater Equal Than"; typeDefault = Exp.BaseType.Boolean; break;
                case Exp.OperID.Concatenate: operName = "Concatenate"; typeDefault = Exp.BaseType.String; break;

                // Arithmetic passes Real as the default result type and Mod passes Integer; the
                // operator section's Type entry, chosen with both operand types in the flags, is
                // what decides.
                case Exp.OperID.Add: operName = "Add"; typeDefault = Exp.BaseType.Real; break;
                case Exp.OperID.Substract: operName = "Subtract"; typeDefault = Exp.BaseType.Real; break;
                case Exp.OperID.Multiply: operName = "Multiply"; typeDefault = Exp.BaseType.Real; break;
                case Exp.OperID.Divide: operName = "Divide"; typeDefault = Exp.BaseType.Real; break;
                case Exp.OperID.Mod: operName = "Modulus"; typeDefault = Exp.BaseType.Integer; break;
                case Exp.OperID.Power: operName = "Power"; typeDefault = Exp.BaseType.Real; break;
                default: throw new Exception(binary.GetType().Name + " was not handled");
            }

            return templateExp(operName, typeDefault, left, right);
        }

        public override GenerateExp GetUnary(NameMapList mapping, Exp.UnaryOperator op)
        {
            string operName;

            GenerateExp dataExp = GetExp(mapping, op.Operand);
            Exp.BaseType typeDefault;

            switch (op.ID)
            {
                // Negate passes the operand's own type as the default, so negating an Integer
                // stays Integer unless the Negate section's Type says otherwise, while Not
                // defaults to Boolean.
                case Exp.OperID.Negative: operName = "Negate"; typeDefault = dataExp.Type; break;
                case Exp.OperID.Not: operName = "Not"; typeDefault = Exp.BaseType.Boolean; break;
                default: throw new Exception(op.GetType().Name + " was not handled");
            }

            return templateExp(operName, typeDefault, dataExp);
        }

        /// <summary>
        /// Formats a variable reference through the Variable Access section, with flags for its
        /// type, its SourceName, whether a subscript is present and whether the variable is an
        /// array; only the first subscript is used, parenthesised up to Variable Access Needed.
        /// </summary>
        public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
        {
            FieldString s = new FieldString();
            CodeFlags flags = new CodeFlags();
            NameMap variableMap;
            string subscriptText = "";
            int neededPrec;
            int subscriptCount;

            subscriptCount = subscripts == null ? 0 : subscripts.Count;
            variableMap = mapping[name];
            flags.SetTypeFlags(variableMap.Type);
            // The flag name is built at run time from SourceName, so the template must spell each
            // from- flag exactly as that name appears.
            flags["from-" + variableMap.SourceName] = true;
            flags["subscript"] = subscriptCount >= 1;
            flags["array"] = variableMap.IsArray;

            if (subscriptCount >= 1)
            {
                neededPrec = template.Get("Variable Access", "Needed", flags).TextToInt;
                GenerateExp subExp = GetExp(mapping, subscripts[0]);
                // The subscript text is parenthesised only if its precedence is below Needed, so a
                // plain index like i goes in as is.
                subscriptText = templateIncToPrec(subExp, neededPrec).Text;
            }
            int prec = template.Get("Variable Access", "Precedence", flags).TextToInt;
            s.Text = template.Get("Variable Access", "Text", flags).Text;
            s["Name"] = variableMap.NewName;
            s["Subscript"] = subscriptText;
            s["0-index"] = variableMap.Index0;
            s["1-index"] = variableMap.Index1;
            return new GenerateExp(s.ToString(), prec, variableMap.Type);
        }

        public override GenerateExp GetInstance(NameMapList mapping, Exp.Instance instance)
        {
            char findChar;
            char findChar2;
            string replaceChar;
            string replaceChar2;
            string section = "";
            string text;
            RealElements elements;
            FieldString s = new FieldString();

            // Strings get up to two character replacements before going into Characters, booleans
            // look up an entry named by the literal's own text, reals are split into integral and
            // fractional parts, and integers put their text in integral.
            switch (instance.Type)
            {
                case Exp.BaseType.String:
                    section = "String Literal";
                    findChar = getFirstChar(template.Get(section, "Replace Char 1").Text);
                    findChar2 = getFirstChar(template.Get(section, "Replace Char 2").Text);
                    replaceChar = template.Get(section, "Replace By 1").Text;
                    replaceChar2 = template.Get(section, "Replace By 2").Text;

                    // Both replacement pairs are passed to cleanString together, so one literal
                    // can have two different characters replaced.
                    text = cleanString(instance.ToString(), new Replace(findChar, replaceChar), new Replace(findChar2, replaceChar2));

                    s["Characters"] = text;
                    s.Text = template.Get("String Literal", "Text").Text;
                    break;

                case Exp.BaseType.Boolean:
                    section = "Boolean Literal";
                    // The entry key is the literal's ToString text, so the Boolean Literal section
                    // needs an entry under each spelling that text can take.
                    s.Text = template.Get(section, instance.ToString()).Text;
                    break;

                case Exp.BaseType.Real:
                    section = "Real Literal";
                    // A literal whose text is 3.25 fills integral with "3" and fractional with
                    // "25", letting the template choose the decimal mark.
                    elements = new RealElements(instance.ToString());

                    s["integral"] = elements.Integral;
                    s["fractional"] = elements.Fractional;
                    s.Text = template.Get(section, "Text").Text;
                    break;

                case Exp.BaseType.Integer:
                    section = "Integer Literal";
                    s["integral"] = instance.ToString();
                    s.Text = template.Get(section, "Text").Text;
                    break;
            }
            // Each literal kind reads its own Precedence entry from the section picked in the
            // switch.
            int prec = template.Get(section, "Precedence").TextToInt;
            if (prec == 0)          // Default, nothing to worry, never needs ()
            {
                prec = 100;
            }
            return new GenerateExp(s.ToString(), prec, instance.Type);
        }

        /// <summary>
        /// Returns the first character only, so "ab" gives 'a'; an empty string gives (char)0.
        /// </summary>
        char getFirstChar(string text)
        {
            if (text != "")
            {
                return text[0];
            }
            return (char)0;
        }

        /// <summary>
        /// SmartString with fields enabled and two fields, pipe and space, set in every instance,
        /// so any template text can reach a literal | or space by field name.
        /// </summary>
        class FieldString : Stm.SmartString
        {
            public FieldString()
                : base(false)
            {
                UseFields = true;

                this["pipe"] = "|";
                this["space"] = " ";
            }
        }


        /// <summary>
        /// Flattens nested concatenations left to right into separate generated pieces: a &amp; b
        /// &amp; c, parsed as (a &amp; b) &amp; c, gives [a, b, c], while any other expression
        /// gives a one-item list; the left list is extended in place with the right one and
        /// returned.
        /// </summary>
        GenerateExpList getGenerateExpList(NameMapList mapping, Exp.IExpression expression)
        {
            GenerateExpList list;
            if (expression is Exp.Concatenate)
            {
                Exp.Concatenate cat = expression as Exp.Concatenate;
                GenerateExpList leftList = getGenerateExpList(mapping, cat.Left);
                GenerateExpList rightList = getGenerateExpList(mapping, cat.Right);
                list = leftList;
                list.AddRange(rightList);
            }
            else
            {
                list = new GenerateExpList();
                list.Add(GetExp(mapping, expression));
            }
            return list;
        }

        enum TemplateType { Number, Integer, Real, String, None };

        /// <summary>
        /// Splits a real's text at the first '.': "3.25" gives Integral "3" and Fractional "25",
        /// "42" gives "42" and "0", a leading '-' is removed into Sign first, and blank text
        /// becomes "0" and "0".
        /// </summary>
        class RealElements
        {
            public char Sign;
            public string Integral;
            public string Fractional;
            public RealElements(string text)
            {
                Sign = '+';
                Integral = "0";
                Fractional = "0";
                if (text.Trim() == "")
                {
                    text = "0";
                }
                if (text.StartsWith("-"))
                {
                    Sign = '-';
                    text = text.Substring(1);
                }
                // Without a decimal point Fractional keeps its "0" default; ".5" gives an empty
                // Integral and Fractional "5".
                int index = text.IndexOf('.');
                if (index != -1)
                {
                    Integral = text.Substring(0, index);
                    Fractional = text.Substring(index + 1);
                }
                else
                {
                    Integral = text;
                }
            }
        }

    }
}
