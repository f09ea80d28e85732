/*
 * Checks Exp's values and evaluators without the GUI. Expression trees are built from Instance
 * literals made by I, R, S and B, run with Interpret.Run, and judged by their value's text and
 * status code. Two theories cover operators and intrinsic functions with both success and failure
 * codes; facts cover conversion checks, array subscript bounds in a ScopeEnviron, a file stream's
 * modes and end of file, and SimpleXML's FileReader on good and broken input.
 */
using System;
using System.IO;
using Flowgorithm;
using SimpleXML;
using Xunit;
using static Flowgorithm.Exp;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Operators, intrinsic functions, conversions and file streams, run through Exp's own interpreter.
    /// </summary>
    public class ExpTests
    {
        static Instance I(long n) => new Instance(n.ToString(), BaseType.Integer);
        /// <summary>
        /// Takes text, so a real literal such as "0.5" reaches Instance exactly as written.
        /// </summary>
        static Instance R(string n) => new Instance(n, BaseType.Real);
        static Instance S(string s) => new Instance(s);
        static Instance B(bool b) => new Instance(b);
        /// <summary>
        /// Builds the argument list for intrinsic function nodes, keeping the given order.
        /// </summary>
        static ExpressionList Args(params IExpression[] items)
        {
            var list = new ExpressionList();
            foreach (var item in items) list.Add(item);
            return list;
        }

        /// <summary>
        /// Each row holds a label, the expression, the expected value text (null when the row must
        /// fail) and the status. Mixed types widen: 2 + 0.5 gives 2.5, and 7 / 2 gives 3.5 even
        /// with two integers.
        /// </summary>
        public static TheoryData<string, IExpression, string, Status.Code> Operators => new TheoryData<string, IExpression, string, Status.Code>
        {
            { "int + real", new Add(I(2), R("0.5")), "2.5", Status.Code.Complete },
            { "int - int", new Subtract(I(7), I(10)), "-3", Status.Code.Complete },
            { "int * real", new Multiply(I(3), R("1.5")), "4.5", Status.Code.Complete },
            { "divide", new Divide(I(7), I(2)), "3.5", Status.Code.Complete },
            { "divide by zero", new Divide(I(1), I(0)), null, Status.Code.DivideByZero },
            { "mod", new Mod(I(7), I(3)), "1", Status.Code.Complete },
            { "mod by zero", new Mod(I(7), I(0)), null, Status.Code.ModulusByZero },
            { "power", new Power(I(2), I(10)), "1024", Status.Code.Complete },
            { "negate", new Negative(R("2.5")), "-2.5", Status.Code.Complete },
            { "concatenate", new Concatenate(S("a"), I(1)), "a1", Status.Code.Complete },
            { "string where a number is needed", new Add(S("a"), I(1)), null, Status.Code.MathTypeMismatch },
            { "less than", new LessThan(I(2), R("2.5")), "true", Status.Code.Complete },
            { "equal strings", new Equal(S("ab"), S("ab")), "true", Status.Code.Complete },
            { "compare string to number", new LessThan(S("a"), I(1)), null, Status.Code.CompareTypeMismatch },
            { "and", new And(B(true), B(false)), "false", Status.Code.Complete },
            { "or with a number", new Or(B(true), I(1)), null, Status.Code.BooleanTypeMismatch },
            { "not", new Not(B(false)), "true", Status.Code.Complete },
        };

        [Theory]
        [MemberData(nameof(Operators))]
        public void OperatorsFollowTheirTypeRules(string name, IExpression expression, string expected, Status.Code code)
        {
            // The value text is compared only when a row expects one, so failing rows check just
            // the status code.
            var (value, status) = Interpret.Run(expression);
            Assert.True(code == status, name + ": " + status);
            if (expected != null)
                Assert.True(expected == value.ToString(), name + ": " + value);
        }

        /// <summary>
        /// Rows show char is zero-based ("hello" at 1 is "e"), Int truncates toward zero (-2.7
        /// gives -2), and Int and ToInteger keep values beyond the 32-bit range.
        /// </summary>
        public static TheoryData<string, IExpression, string, Status.Code> Functions => new TheoryData<string, IExpression, string, Status.Code>
        {
            { "len", new Len(Args(S("hello"))), "5", Status.Code.Complete },
            { "char", new Exp.Char(Args(S("hello"), I(1))), "e", Status.Code.Complete },
            { "char wrong count", new Exp.Char(Args(S("hello"))), null, Status.Code.ArgCountMismatch },
            { "char wrong type", new Exp.Char(Args(I(1), I(1))), null, Status.Code.ArgTypeMismatch },
            { "abs", new Abs(Args(I(-4))), "4", Status.Code.Complete },
            { "int truncates", new Int(Args(R("-2.7"))), "-2", Status.Code.Complete },
            { "int of a large value", new Int(Args(R("3000000000.5"))), "3000000000", Status.Code.Complete },
            { "sqrt", new Sqrt(Args(I(16))), "4", Status.Code.Complete },
            { "sqrt of a string", new Sqrt(Args(S("x"))), null, Status.Code.ArgTypeMismatch },
            { "tointeger", new Exp.ToInteger(Args(S("42"))), "42", Status.Code.Complete },
            { "tointeger of a long integer", new Exp.ToInteger(Args(S("10000000000000000"))), "10000000000000000", Status.Code.Complete },
            { "toreal", new Exp.ToReal(Args(S("2.5"))), "2.5", Status.Code.Complete },
            { "tostring", new ToStringFn(Args(I(12))), "12", Status.Code.Complete },
            { "tocode", new ToCode(Args(S("A"))), "65", Status.Code.Complete },
            { "tochar", new ToChar(Args(I(66))), "B", Status.Code.Complete },
            { "tofixed", new ToFixed(Args(R("3.14159"), I(2))), "3.14", Status.Code.Complete },
        };

        [Theory]
        [MemberData(nameof(Functions))]
        public void IntrinsicFunctionsCheckTheirArguments(string name, IExpression expression, string expected, Status.Code code)
        {
            var (value, status) = Interpret.Run(expression);
            Assert.True(code == status, name + ": " + status);
            if (expected != null)
                Assert.True(expected == value.ToString(), name + ": " + value);
        }

        [Fact]
        public void ConversionsAcceptOnlyTheirType()
        {
            // Plain decimals pass but exponent notation does not; Boolean text is accepted in any
            // case but only as true or false.
            Assert.True(CanConvert("-1.5", BaseType.Real));
            Assert.False(CanConvert("1e5", BaseType.Real));
            Assert.False(CanConvert("1-2", BaseType.Integer));
            Assert.True(CanConvert("TRUE", BaseType.Boolean));
            Assert.False(CanConvert("yes", BaseType.Boolean));
            Assert.Equal(2L, new IntegerList(1, 2)[1]);
            // A long Instance prints all seventeen digits, with no exponent.
            Assert.Equal("10000000000000000", new Instance(10000000000000000L).ToString());
        }

        [Fact]
        public void ArraySubscriptsOutsideTheArrayAreRefused()
        {
            var global = new ScopeEnviron();
            // An integer array of size 3, so the asserts show index 3 is refused and valid
            // subscripts stop at 2.
            global.LocalVariables.Add(new Variable("a", 3, BaseType.Integer, VariableCategory.Local));
            Assert.Equal(Status.Code.BadSubscript, Interpret.Run(new Get("a", I(3)), global).Code);
            // A subscript beyond the 32-bit range is refused as well.
            Assert.Equal(Status.Code.BadSubscript, Interpret.Run(new Get("a", I(4294967296)), global).Code);
            // A name with no declaration gives VarNotDeclared.
            Assert.Equal(Status.Code.VarNotDeclared, Interpret.Run(new Get("b"), global).Code);
        }

        [Fact]
        public void FileStreamWritesThenReadsToTheEnd()
        {
            string path = Path.GetTempFileName();
            try
            {
                var stream = new Exp.Stream("file", true);
                Assert.True(stream.Open(path, Exp.Stream.AccessMode.Write));
                stream.Write("first");
                stream.Write("second");
                // Reading a stream opened for Write sets FileInvalidMode instead of returning
                // data.
                stream.Read();
                Assert.Equal(Status.Code.FileInvalidMode, stream.Status.Code);
                stream.Close();

                // Reopened for reading, the lines come back in write order, and EndOfFile turns
                // true only after the last one is read.
                Assert.True(stream.Open(path, Exp.Stream.AccessMode.Read));
                Assert.Equal("first", stream.Read().Text);
                Assert.False(stream.EndOfFile);
                Assert.Equal("second", stream.Read().Text);
                Assert.True(stream.EndOfFile);
                stream.Write("x");
                // Writing to a stream opened for Read also fails, and the status's second item
                // names the mode the write needed.
                Assert.Equal("Write", stream.Status[1].Value);
                stream.Close();
                // A path beneath a regular file cannot be opened, so Open returns false; the same
                // stream then opens the real file again.
                Assert.False(stream.Open(Path.Combine(path, "missing", "x.txt"), Exp.Stream.AccessMode.Read));
                Assert.True(stream.Open(path, Exp.Stream.AccessMode.Read));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void FileReaderReadsAttributesNodesCommentsAndHeader()
        {
            var reader = new FileReader();
            // ErrorText is the failure message. The input mixes a header, a comment, an attribute
            // and an escaped ampersand; the self-closing and the open-close child both count,
            // giving two nodes.
            Assert.True(reader.Parse("<?xml version=\"1.0\"?>\n<!-- note -->\n<root a=\"1\"><child name=\"x &amp; y\"/><child name=\"z\"></child></root>"), reader.ErrorText);
            Assert.Equal("root", reader.Document.Name);
            Assert.Equal("1", reader.Document.Attributes.Value("a"));
            Assert.Equal(2, reader.Document.Nodes.Count);
            Assert.Equal("x & y", reader.Document.Nodes[0].Attributes.Value("name"));

            var broken = new FileReader();
            // A mismatched closing tag fails the parse and leaves a non-empty error text.
            Assert.False(broken.Parse("<root><child></root>"));
            Assert.NotEqual("", broken.ErrorText);
        }
    }
}
