/*
 * Checks the expression parser and the variable-target parser against text: operator order and
 * keywords, the trees built for calls and array reads, error codes with the text they blame, and
 * which names count as identifiers. Evaluation cases go through Run and compare the result as a
 * string, while the other cases inspect the parser's Expression and Status directly.
 */
using Xunit;

namespace Flowgorithm.Tests
{
    public class ParserTests
    {
        /// <summary>
        /// Fails the test, naming the text, if parsing reports an error or the interpreter stops
        /// short of Complete; the global scope holds only Integer x = 5, so x is the one name the
        /// cases may use.
        /// </summary>
        static string Run(string text)
        {
            var parser = new ExpConverter();
            parser.Parse(text);
            Assert.False(parser.Status.IsError, text);
            var global = new Exp.ScopeEnviron();
            global.LocalVariables.Add(new Exp.Variable("x", "5", Exp.BaseType.Integer, Exp.VariableCategory.Local));
            var (value, code) = Interpret.Run(parser.Expression, global);
            Assert.Equal(Exp.Status.Code.Complete, code);
            return value.ToString();
        }

        /// <summary>
        /// Each result fixes a rule: 2 + 3 * 16 = 50 puts ^ above * above +; 10 - 4 - 3 = 3 and (2
        /// ^ 3) ^ 2 = 64 group from the left; -2 ^ 2 = 4 applies unary minus first; (17 MOD 5) * 2
        /// + 2 = 6 keeps MOD level with *; "a" &amp; 3 = "a3" puts + above &amp; above =; (not
        /// true) or true binds NOT tightly. Keywords match in any case, symbol and word operators
        /// mean the same, and PI works with or without parentheses.
        /// </summary>
        [Theory]
        [InlineData("2 + 3 * 4 ^ 2", "50")]
        [InlineData("10 - 4 - 3", "3")]
        [InlineData("2 ^ 3 ^ 2", "64")]
        [InlineData("-2 ^ 2", "4")]
        [InlineData("(2 + 3) * -x", "-25")]
        [InlineData("17 MOD 5 * 2 + 17 % 5", "6")]
        [InlineData("not true or true", "true")]
        [InlineData("NOT (false Or true) AND true || 1 <> 2 && 2 >= 2", "true")]
        [InlineData("\"a\" & 1 + 2 = \"a3\"", "true")]
        [InlineData("x * 2 == 10 and !(x < 5) and x <= 5 and x > 4 and x != 4", "true")]
        [InlineData("SQRT(16) + abs(-3) + Len(\"abc\")", "10")]
        [InlineData("ToFixed(PI, 2) & \"|\" & ToString(pi() > 3)", "3.14|true")]
        public void EvaluatesWithPrecedenceAndKeywords(string text, string expected)
        {
            Assert.Equal(expected, Run(text));
        }

        [Fact]
        public void LiteralsKeepTypeAndText()
        {
            var parser = new ExpConverter();
            parser.Parse("3.0");
            // A literal 3.0 stays a Real instance whose text is still "3.0", not a value rewritten
            // as 3.
            var real = Assert.IsType<Exp.Instance>(parser.Expression);
            Assert.Equal(Exp.BaseType.Real, real.Type);
            Assert.Equal("3.0", real.ToString());
        }

        [Fact]
        public void EmptyTextGivesNoExpression()
        {
            var parser = new ExpConverter();
            parser.Parse("   ");
            // Whitespace alone is not an error: Expression stays null and the status is Ok.
            Assert.Null(parser.Expression);
            Assert.Equal(Exp.Status.Code.Ok, parser.Status.Code);
        }

        [Fact]
        public void UserFunctionsAndArraysBecomeCallAndGet()
        {
            var parser = new ExpConverter();
            parser.Parse("Twice(a[i + 1], 2)");
            // A non-intrinsic name with parentheses becomes a Call with ValueRequired set, and a
            // name with brackets becomes a Get whose subscript keeps its own tree, here an Add for
            // i + 1.
            var call = Assert.IsType<Exp.Call>(parser.Expression);
            Assert.Equal("Twice", call.Name);
            Assert.True(call.ValueRequired);
            Assert.Equal(2, call.Arguments.Count);
            var get = Assert.IsType<Exp.Get>(call.Arguments[0]);
            Assert.Equal("a", get.Name);
            Assert.IsType<Exp.Add>(get.Subscript[0]);
        }

        /// <summary>
        /// Status[0] renders as field=value: the bad character, an unterminated string from its
        /// quote to the end, the last token when text ends early (an intrinsic name with no
        /// argument list included), the first token that cannot follow (a string literal shown
        /// without quotes), and for a reserved type name the Name field instead of Text.
        /// </summary>
        [Theory]
        [InlineData("1 + $", Exp.Status.Code.LexicalError, "Text", "$")]
        [InlineData("\"abc & x", Exp.Status.Code.LexicalError, "Text", "\"abc & x")]
        [InlineData("a +", Exp.Status.Code.SyntaxEnd, "Text", "+")]
        [InlineData("(a", Exp.Status.Code.SyntaxEnd, "Text", "a")]
        [InlineData("sin", Exp.Status.Code.SyntaxEnd, "Text", "sin")]
        [InlineData("a b", Exp.Status.Code.SyntaxUnexpected, "Text", "b")]
        [InlineData("f(1 \")\"", Exp.Status.Code.SyntaxUnexpected, "Text", ")")]
        [InlineData("* 2", Exp.Status.Code.SyntaxUnexpected, "Text", "*")]
        [InlineData("1 and or 2", Exp.Status.Code.SyntaxUnexpected, "Text", "or")]
        [InlineData("Integer + 1", Exp.Status.Code.IdentifierInvalid, "Name", "Integer")]
        public void ErrorsNameTheOffendingText(string text, Exp.Status.Code code, string field, string value)
        {
            var parser = new ExpConverter();
            parser.Parse(text);
            Assert.Null(parser.Expression);
            Assert.Equal(code, parser.Status.Code);
            Assert.Equal(field + "=" + value, parser.Status[0].ToString());
        }

        /// <summary>
        /// Surrounding spaces are dropped and one bracketed subscript is allowed; on any error the
        /// subscript list is empty while Name still holds what was read, even a name with a space.
        /// </summary>
        [Theory]
        [InlineData("total", "total", 0, Exp.Status.Code.Ok)]
        [InlineData(" a [i * 2] ", "a", 1, Exp.Status.Code.Ok)]
        [InlineData("my var[1]", "my var", 0, Exp.Status.Code.IdentifierInvalid)]
        [InlineData("a[1", "a", 0, Exp.Status.Code.SyntaxEnd)]
        [InlineData("a[]", "a", 0, Exp.Status.Code.SyntaxUnexpected)]
        [InlineData("a[1][2]", "a", 0, Exp.Status.Code.SyntaxUnexpected)]
        public void VariableWithSubscript(string text, string name, int count, Exp.Status.Code code)
        {
            var parser = new VarConverter();
            parser.Parse(text);
            Assert.Equal(name, parser.Name);
            Assert.Equal(count, parser.Subscripts.Count);
            Assert.Equal(code, parser.Status.Code);
        }

        /// <summary>
        /// A valid name starts with a letter and holds only letters and digits, so an underscore is
        /// refused; operator keywords and intrinsic function names are reserved.
        /// </summary>
        [Theory]
        [InlineData("x1", true)]
        [InlineData("", false)]
        [InlineData("1x", false)]
        [InlineData("x_1", false)]
        [InlineData("MOD", false)]
        [InlineData("ToString", false)]
        public void CheckIdentifierRefusesBadAndReservedNames(string name, bool valid)
        {
            var status = Stm.CheckIdentifier(name);
            Assert.Equal(valid ? Exp.Status.Code.Ok : Exp.Status.Code.IdentifierInvalid, status.Code);
        }
    }
}
