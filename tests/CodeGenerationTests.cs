/*
 * Tests the source code generators by building small flowchart programs, either from a sample file
 * or from XML written to a temporary file, and running a generator over each. The text helper
 * flattens a generator's line list into one string, and the generate helper wraps the template
 * found for a menu key. A theory runs every menu key against the shared sample file. The facts pin
 * exact Java and Python output, check condition negation in Lua, keyword renaming, template flags,
 * the auto pseudocode, and the code view's generator replacement.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Source code generation: every program template of the language menu, the auto pseudocode,
    /// the template rules (negation, renaming, flags) and the code view's generator swap.
    /// </summary>
    public class CodeGenerationTests
    {
        /// <summary>
        /// The path is resolved against the test assembly's base directory, so the sample .fprg
        /// files must be copied next to the built tests.
        /// </summary>
        static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        // Keys as MenuChooseGenerator passes them to GUI.SourceCode.SetGeneratorWithKey.
        public static TheoryData<string> MenuKeys => new TheoryData<string>
        {
            "ada", "applescript", "autohotkey", "bash", "c++", "c#", "excel", "fortran", "gaddis",
            "groovy", "ibo", "java", "javascript", "kotlin", "lua", "matlab", "nim", "pascal",
            "perl", "php", "powershell", "python", "qbasic", "ruby", "scala", "smalltalk", "swift",
            "transact-sql", "typescript", "vba", "vb"
        };

        static Stm.Program load(string fileName)
        {
            var program = new Stm.Program();
            program.Open(Path.Combine(DataFolder, fileName));
            return program;
        }

        /// <summary>
        /// A program from the text of a file, written to a temporary file and opened.
        /// </summary>
        static Stm.Program fromText(string mainBody, string functions = "")
        {
            // The XML wraps mainBody in a Main function of type None with no return variable, and
            // appends the extra functions after Main as sibling elements of program.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<?xml version=\"1.0\"?><program fileversion=\"3.0\"><attributes/>"
                + "<function name=\"Main\" type=\"None\" variable=\"\"><parameters/><body>" + mainBody
                + "</body></function>" + functions + "</program>");
            var program = new Stm.Program();
            program.Open(path);
            // The file is deleted as soon as Open returns, and the tests use only the program Open
            // built.
            File.Delete(path);
            return program;
        }

        static string text(CodeGenerator generator, Stm.Program program, string flags = "")
        {
            var result = new StringBuilder();
            // A null translation and empty flags unless a test passes some; the generator fills
            // its own line list, read back through Count and the indexer.
            generator.Generate(program, null, flags, false);
            for (int i = 0; i < generator.Count; i++)
                result.Append(new string(' ', generator[i].Indent * 4) + generator[i].Text + "\n");
            return result.ToString();
        }

        static string generate(string key, Stm.Program program, string flags = "")
        {
            // Each call builds a fresh GeneratorTemplate, so one test's generation never reuses
            // another's line list.
            return text(new GeneratorTemplate(Templates.GetTemplate(key)), program, flags);
        }

        [Theory]
        [MemberData(nameof(MenuKeys))]
        public void EveryMenuLanguageGeneratesTheSampleWithNoFieldLeft(string key)
        {
            ProgramTemplate template = Templates.GetTemplate(key);
            // An unknown key falls back to Java: each key must reach its own template.
            Assert.True(key == "java" || template != Templates.Java, key + " has no template of its own");
            Assert.NotEqual("", template.Name);

            string code = generate(key, load("AllStatements.fprg"));

            // Any of these brace fields left in the output means a template rule was emitted
            // without its field being filled; the match ignores case.
            Assert.Empty(Regex.Matches(code, @"\{(name|type|variable|variables|expression|condition|not condition|start|end|step|size|subscript|arguments|parameters|return|list|text|1|2|Characters|integral|fractional|Expression|Name|Subscript|pipe|space|0-index|1-index)\}", RegexOptions.IgnoreCase));
            // Output must also hold no run of letters and spaces wrapped in question marks.
            Assert.DoesNotMatch(@"\?[A-Za-z ]+\?", code);
            // Every statement kind made a line: the comment text, the calls and the output text.
            Assert.Contains("Every statement kind", code);
            Assert.Contains(" is the total", code);
            // Matched without case, since languages spell the ShowAll call's name with different
            // casing.
            Assert.Matches("(?i)showall", code);
        }

        [Fact]
        public void JavaOutputOfABranchAndALoop()
        {
            var program = fromText(
                "<declare name=\"n\" type=\"Integer\" size=\"\"/>"
                + "<input variable=\"n\"/>"
                + "<if expression=\"n &gt; 2\"><then><output expression=\"&quot;big &quot; &amp; n\" newline=\"True\"/></then>"
                + "<else><call expression=\"Show(n / 2)\"/></else></if>"
                + "<for variable=\"n\" start=\"10\" end=\"1\" direction=\"dec\" step=\"3\"><output expression=\"n\" newline=\"False\"/></for>",
                "<function name=\"Show\" type=\"None\" variable=\"\"><parameters><parameter name=\"x\" type=\"Real\" array=\"False\"/></parameters>"
                + "<body><output expression=\"x ^ 2\" newline=\"True\"/></body></function>");

            // Worked through: the decreasing For from 10 to 1 by 3 becomes n >= 1 with n -= 3; &
            // joins strings with +; ^ becomes Math.pow; Show is lowercased; and n / 2 is cast to
            // double because the parameter x is Real.
            Assert.Equal(
                "import java.util.*;\n" +
                "\n" +
                "public class JavaApplication {\n" +
                "    private static Scanner input = new Scanner(System.in);\n" +
                "\n" +
                "    public static void main(String[] args) {\n" +
                "        int n;\n" +
                "        n = Integer.parseInt(input.nextLine());\n" +
                "        if (n > 2) {\n" +
                "            System.out.println(\"big \" + n);\n" +
                "        } else {\n" +
                "            show((double) n / 2);\n" +
                "        }\n" +
                "        for (n = 10; n >= 1; n -= 3) {\n" +
                "            System.out.print(n);\n" +
                "        }\n" +
                "    }\n" +
                "    \n" +
                "    public static void show(double x) {\n" +
                "        System.out.println(Math.pow(x, 2));\n" +
                "    }\n" +
                "}\n",
                generate("java", program));
        }

        [Fact]
        public void PythonOutputOfADoLoopAndAFunction()
        {
            var program = fromText(
                "<declare name=\"total\" type=\"Integer\" size=\"\"/>"
                + "<declare name=\"list\" type=\"Real\" size=\"4\"/>"
                + "<assign variable=\"total\" expression=\"Twice(3) mod 4\"/>"
                + "<do expression=\"total &lt; 10 and list[0] = 0\"><assign variable=\"total\" expression=\"total + 1\"/>"
                + "<while expression=\"false\"></while></do>",
                "<function name=\"Twice\" type=\"Integer\" variable=\"r\"><parameters><parameter name=\"v\" type=\"Integer\" array=\"False\"/></parameters>"
                + "<body><declare name=\"r\" type=\"Integer\" size=\"\"/><assign variable=\"r\" expression=\"v * 2\"/></body></function>");

            // Functions come before the "# Main" marker. The name list becomes list_value, and a
            // Real array of size 4 becomes [0.0] * 4. The Do loop turns into while True with a
            // break on the negated condition, so "total < 10 and list[0] = 0" becomes "total >= 10
            // or list_value[0] != 0". The empty While body gets pass.
            Assert.Equal(
                "def Twice(v):\n" +
                "    r = 0\n" +
                "    r = v * 2\n" +
                "    return r\n" +
                "\n" +
                "# Main\n" +
                "total = 0\n" +
                "list_value = [0.0] * 4\n" +
                "total = Twice(3) % 4\n" +
                "while True:\n" +
                "    total = total + 1\n" +
                "    while False:\n" +
                "        pass\n" +
                "    if total >= 10 or list_value[0] != 0:\n" +
                "        break\n",
                generate("python", program));
        }

        [Fact]
        public void NotConditionNegatesEveryKindOfCondition()
        {
            var program = fromText(
                "<declare name=\"done\" type=\"Boolean\" size=\"\"/>"
                + "<declare name=\"n\" type=\"Integer\" size=\"\"/>"
                + "<do expression=\"Ready()\"><assign variable=\"n\" expression=\"1\"/></do>"
                + "<do expression=\"true\"><assign variable=\"n\" expression=\"2\"/></do>"
                + "<do expression=\"not done\"><assign variable=\"n\" expression=\"3\"/></do>"
                + "<do expression=\"n &gt;= 1 or done\"><assign variable=\"n\" expression=\"4\"/></do>",
                "<function name=\"Ready\" type=\"Boolean\" variable=\"r\"><parameters/>"
                + "<body><declare name=\"r\" type=\"Boolean\" size=\"\"/><assign variable=\"r\" expression=\"true\"/></body></function>");

            // Lua repeats until the negation of each Do condition, so every expression here is
            // shown in its negated form.
            string code = generate("lua", program);

            // A function call and a literal are negated by prefixing not. An existing not is
            // dropped. A comparison joined by or flips each part and becomes and: n >= 1 or done
            // gives n < 1 and not done.
            Assert.Contains("until not ready()", code);
            Assert.Contains("until not true", code);
            Assert.Contains("until done", code);
            Assert.Contains("until n < 1 and not done", code);
        }

        [Fact]
        public void NamesThatClashWithKeywordsAreRenamed()
        {
            // One declare lists three names separated by commas, two of them Java and Python
            // keywords.
            var program = fromText(
                "<declare name=\"class, while, Total\" type=\"Integer\" size=\"\"/>"
                + "<assign variable=\"class\" expression=\"while + Total\"/>");

            // Java adds a Value suffix to keyword names and camel-cases Total to total.
            Assert.Contains("classValue = whileValue + total;", generate("java", program));
            // Pascal keywords ignore case, and its variables keep their case after camel casing.
            Assert.Contains("whileValue", generate("pascal", program));
            // Python uses snake case for the suffix and leaves Total as it is.
            Assert.Contains("class_value = while_value + Total", generate("python", program));
        }

        [Fact]
        public void TemplateFlagsForArraysAndDeclarations()
        {
            // The sample declares arrays, and the Ada template writes a named array type line for
            // each element type expected below.
            string ada = generate("ada", load("AllStatements.fprg"));
            // Arrays of two types each get their type line.
            Assert.Contains("type Integer_Array is array", ada);
            Assert.Contains("type Unbounded_String_Array is array", ada);
            Assert.DoesNotContain("type Float_Array", ada);

            var custom = new ProgramTemplate();
            custom.Key = "custom";
            // Each Declare alternative carries flags after the bar. A leading ~ requires the flag
            // to be off, so middle applies when the declare is neither first nor last in its
            // block.
            custom.Load(new StringReader(
                "[Program]\nText = -->MAIN\n[Main]\nText = -->BLOCK\n"
                + "[Variable ID]\nNormal = {name}\n"
                + "[Declare]\nText = first {variables} | first\n     = last {variables} | last\n     = middle {variables} | ~first, ~last\n"
                + "[Declare Name]\nText = {name}\n"
                + "[Variable Access]\nText = {Name}\nPrecedence = 100\n[Integer Literal]\nText = {integral}\n"
                + "[Turn]\nText = turn({Expression})\n[Modulus]\nText = {1} % {2}\n"));
            // Worked: a opens the block and gets "first", b sits between statements and gets
            // "middle", and c closes the block and gets "last"; the Turn between them does not
            // change those flags.
            var program = fromText(
                "<declare name=\"a\" type=\"Integer\" size=\"\"/><declare name=\"b\" type=\"Integer\" size=\"\"/>"
                + "<turn expression=\"a mod 4\" rotate=\"left\"/><declare name=\"c\" type=\"Integer\" size=\"\"/>");

            // Declare sees the block's first and last flags; Turn gets the generated expression.
            Assert.Equal("first a\nmiddle b\nturn(a % 4)\nlast c\n", text(new GeneratorTemplate(custom), program));
        }

        [Fact]
        public void AutoPseudocodeFollowsTheLanguageFile()
        {
            // The English translation is given both to the generator and to Generate.
            var english = new Translation(Properties.Resources.Language_English);
            var program = load("AllStatements.fprg");
            var auto = new GeneratorAuto(english);
            auto.Generate(program, english, "", false);

            var code = new StringBuilder();
            // No indent padding here, so the assertions match bare line text.
            for (int i = 0; i < auto.Count; i++)
                code.Append(auto[i].Text + "\n");
            Assert.Contains("Function Main\n", code.ToString());
            Assert.Contains("Declare Integer count, i, total\n", code.ToString());
            // The sample's decreasing For loop is written with "down to" and its step in words,
            // not with code symbols.
            Assert.Contains("For i = 4 down to 0 step 2\n", code.ToString());
            Assert.Contains("Move the turtle home\n", code.ToString());
            Assert.DoesNotMatch(@"\?[A-Za-z ]+\?", code.ToString());
        }

        [Fact]
        public void CodeViewTakesASecondTemplateWithTheSameKey()
        {
            // Both templates share the key "custom", so only object identity tells the two
            // generators apart.
            var first = new ProgramTemplate() { Key = "custom" };
            var second = new ProgramTemplate() { Key = "custom" };
            var view = new CodeView(new Stm.Program());
            view.Generator = new GeneratorTemplate(first);
            var replacement = new GeneratorTemplate(second);

            // The view must accept the new generator even though its template key equals the
            // current one's.
            view.Generator = replacement;

            // Same checks reference identity, so an equal but different generator would fail.
            Assert.Same(replacement, view.Generator);
        }
    }
}
