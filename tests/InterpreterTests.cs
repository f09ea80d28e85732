/*
 * Tests programs built from statement objects and run one ExecuteStatement call at a time. Run
 * drives each program to its end, drains its console and turtle queues after every step, and feeds
 * typed inputs whenever the program waits. One test covers every statement kind, including a
 * function with array and scalar parameters and file writing and reading. Another test records
 * where each step stops. A theory checks that each run-time error ends the run before any later
 * output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Flowgorithm;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Programs built through the statement model and run by Program.ExecuteStatement.
    /// </summary>
    public class InterpreterTests
    {
        class RunLog
        {
            public List<string> Output = new List<string>();
            public List<string> Turtle = new List<string>();
            public List<Exp.BaseType> InputTypes = new List<Exp.BaseType>();
            public int Breakpoints;
            /// <summary>
            /// Last holds the result of the final step, which is the completion or the error.
            /// </summary>
            public Stm.Program.ExecuteResult Last;
        }

        // Runs to the end, typing the inputs one by one when the program asks for them.
        static RunLog Run(Stm.Program program, params string[] inputs)
        {
            var log = new RunLog();
            var queue = new Queue<string>(inputs);
            int steps = 0;
            do
            {
                // The queues are drained after every step so that log order follows execution
                // order.
                log.Last = program.ExecuteStatement();
                while (program.Output.Count > 0)
                {
                    var item = program.Output.Dequeue();
                    // Each entry joins the item's Text and Value with "|", as in "hello|1".
                    log.Output.Add(item.Text + "|" + item.Value);
                }
                while (program.Turtle.Count > 0)
                {
                    var item = program.Turtle.Dequeue();
                    log.Turtle.Add(item.Text + " " + item.Value);
                }
                if (log.Last.Response == Stm.Program.EvaluateResponse.WaitInput)
                {
                    log.InputTypes.Add(log.Last.InputType);
                    // Queue.Dequeue throws InvalidOperationException if the program asks for more
                    // inputs than were given.
                    program.Input.Enqueue(queue.Dequeue());
                }
                if (log.Last.Response == Stm.Program.EvaluateResponse.Breakpoint)
                    log.Breakpoints++;
                // The step cap turns a program that never ends into a failed assertion rather than
                // a hung test.
                Assert.True(++steps < 10000, "run does not end");
            } while (!program.IsEnded);
            return log;
        }

        /// <summary>
        /// names may list several comma-separated names, as in "n, i". A non-empty size declares an
        /// array, as a with size "3", whose indices run 0 to 2.
        /// </summary>
        static Stm.Declare Declare(string names, Exp.BaseType type, string size = "")
        {
            var s = new Stm.Declare { Type = type };
            s.NameText = names;
            s.SizeText = size;
            return s;
        }
        static Stm.Assign Assign(string variable, string expression)
        {
            var s = new Stm.Assign();
            s.VariableText = variable;
            s.ExpressionText = expression;
            return s;
        }
        static Stm.Input Input(string variable) => new Stm.Input { VariableText = variable };
        static Stm.Output Output(string expression, bool newline = true) => new Stm.Output { ExpressionText = expression, Newline = newline };
        static Stm.Call Call(string text) => new Stm.Call { CallText = text };
        static Stm.ForLoop For(string variable, string start, string end, string step, Stm.LoopDirection direction, params Stm.Statement[] body)
        {
            var s = new Stm.ForLoop { Variable = variable, StartExpressionText = start, EndExpressionText = end, StepExpressionText = step, Direction = direction };
            foreach (var b in body) s.Body.Add(b);
            return s;
        }
        /// <summary>
        /// The path is wrapped in double quotes so that the open expression is a string literal.
        /// </summary>
        static Stm.Open Open(string path, Exp.Stream.AccessMode mode) => new Stm.Open { ExpressionText = "\"" + path + "\"", Mode = mode };

        static void Fill(Stm.Block block, params Stm.Statement[] statements)
        {
            foreach (var s in statements) block.Add(s);
        }

        /// <summary>
        /// Total(v, k) sums v[0..k-1], writes the sum into v[0] (arrays are shared) and sets k to
        /// 0 (scalars are copied).
        /// </summary>
        static Stm.Function Total()
        {
            var f = new Stm.Function("Total") { ReturnType = Exp.BaseType.Integer, ReturnVariable = "t" };
            // The true flag marks v as the array parameter, and k is passed as a scalar.
            f.Parameters.Add(new Exp.Parameter("v", Exp.BaseType.Integer, true));
            f.Parameters.Add(new Exp.Parameter("k", Exp.BaseType.Integer, false));
            // j runs from 0 to k − 1 inclusive. With a = [3, 6, 9] and k = 3 the loop adds 3 + 6 +
            // 9 = 18.
            Fill(f.Body,
                Declare("t, j", Exp.BaseType.Integer),
                Assign("t", "0"),
                For("j", "0", "k - 1", "1", Stm.LoopDirection.Increasing, Assign("t", "t + v[j]")),
                Assign("v[0]", "t"),
                Assign("k", "0"));
            return f;
        }

        [Fact]
        public void ProgramRunsEveryStatementKind()
        {
            // The temp file is written by the first Open and read back by the second, then removed
            // in finally.
            string path = Path.GetTempFileName();
            try
            {
                var program = new Stm.Program();
                program.AddFunction(Total());
                var main = program.Function("Main");

                // With n = 3 this fills a[0..2] with 3, 6 and 9.
                var whileLoop = new Stm.WhileLoop { ExpressionText = "i < 3" };
                Fill(whileLoop.Body, Assign("a[i]", "(i + 1) * n"), Assign("i", "i + 1"));
                // b is read from the input "true", so only the true branch's output of s runs.
                var ifBranch = new Stm.IfBranch { ExpressionText = "b" };
                ifBranch.TrueBlock.Add(Output("s"));
                ifBranch.FalseBlock.Add(Output("\"no\""));
                // The do loop tests after its body. The decreasing For leaves i below 10, and this
                // loop then raises i to 10, the value printed later.
                var doLoop = new Stm.DoLoop { ExpressionText = "i < 10" };
                doLoop.Body.Add(Assign("i", "i + 1"));
                // The loop reads back the two written lines, "line1" and "3", until eof() is true.
                var readLoop = new Stm.WhileLoop { ExpressionText = "not eof()" };
                Fill(readLoop.Body, new Stm.Read { VariableText = "line" }, Output("line"));

                Fill(main.Body,
                    Declare("n, i", Exp.BaseType.Integer),
                    Declare("a", Exp.BaseType.Integer, "3"),
                    Declare("r", Exp.BaseType.Real),
                    Declare("s", Exp.BaseType.String),
                    Declare("b", Exp.BaseType.Boolean),
                    Input("n"), Input("r"), Input("s"), Input("b"),
                    new Stm.Breakpoint(),
                    Assign("i", "0"),
                    whileLoop,
                    ifBranch,
                    For("i", "1", "5", "2", Stm.LoopDirection.Increasing, Output("i", false)),
                    Output("\"\""),
                    For("i", "6", "2", "2", Stm.LoopDirection.Decreasing, Output("i", false)),
                    doLoop,
                    Call("Total(a, n)"),
                    Declare("x", Exp.BaseType.Integer),
                    Assign("x", "Total(a, n)"),
                    Output("x"), Output("a[0]"), Output("n"), Output("r * 2"), Output("i"),
                    new Stm.Forward { ExpressionText = "10" },
                    new Stm.Turn { ExpressionText = "90" },
                    new Stm.Forward { ExpressionText = "5", Pen = Stm.Forward.PenMode.Up },
                    new Stm.Home(),
                    Open(path, Exp.Stream.AccessMode.Write),
                    new Stm.Write { ExpressionText = "\"line1\"" },
                    new Stm.Write { ExpressionText = "n" },
                    new Stm.Close(),
                    Open(path, Exp.Stream.AccessMode.Read),
                    Declare("line", Exp.BaseType.String),
                    readLoop,
                    new Stm.Close());

                // The inputs are consumed in order by Input n, r, s and b. Since r = 2.5, r * 2
                // prints as 5.
                var log = Run(program, "3", "2.5", "hello", "true");

                Assert.Equal(Stm.Program.EvaluateResponse.Completed, log.Last.Response);
                Assert.Equal(new[] { Exp.BaseType.Integer, Exp.BaseType.Real, Exp.BaseType.String, Exp.BaseType.Boolean }, log.InputTypes.ToArray());
                Assert.Equal(1, log.Breakpoints);
                // a = [3, 6, 9]; Call Total: a[0] = 18; x = Total: 18 + 6 + 9 = 33; n stays 3
                Assert.Equal(new[] {
                    "Breakpoint|2", "hello|1", "1|0", "3|0", "5|0", "|1", "6|0", "4|0", "2|0",
                    "33|1", "33|1", "3|1", "5|1", "10|1", "line1|1", "3|1" }, log.Output);
                // Turn 90 is logged as "turn -90", and the pen-up Forward is logged as a move
                // rather than a draw.
                Assert.Equal(new[] { "draw 10", "turn -90", "move 5", "home 0" }, log.Turtle);
                // Each Write puts its value on its own line. Carriage returns are stripped so the
                // check holds with either line ending.
                Assert.Equal("line1\n3\n", File.ReadAllText(path).Replace("\r", ""));
                // Main's variables, each name without the space that followed the comma
                Assert.Equal("i", program.VirtualCallStack[0].Variables[1].Name);
            }
            finally
            {
                // The file is deleted even when an assertion fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void EachStepStopsAtTheNextStatementOrLoopTest()
        {
            var program = new Stm.Program();
            var loop = new Stm.WhileLoop { ExpressionText = "i < 2" };
            loop.Body.Add(Assign("i", "i + 1"));
            Fill(program.Function("Main").Body, Declare("i", Exp.BaseType.Integer), Assign("i", "0"), loop, Output("i"));

            var steps = new List<string>();
            do
            {
                var result = program.ExecuteStatement();
                // Each entry pairs the statement that is current after the step with that step's
                // response, or "end" once none is current.
                steps.Add((program.CurrentStatement == null ? "end" : program.CurrentStatement.ID.ToString()) + " " + result.Response);
            } while (!program.IsEnded);

            // The While test appears three times: it is true twice and then false when i reaches
            // 2.
            Assert.Equal(new[] {
                "Declare None", "Assign MemoryUpdated", "While MemoryUpdated", "Assign None", "While MemoryUpdated",
                "Assign None", "While MemoryUpdated", "Output None", "Output ConsoleUpdated", "end Completed" }, steps);
        }

        [Theory]
        [InlineData("undeclared variable", Exp.Status.Code.VarNotDeclared)]
        [InlineData("input of the wrong type", Exp.Status.Code.AssignTypeMismatch)]
        [InlineData("step zero", Exp.Status.Code.StepIsZero)]
        [InlineData("missing return variable", Exp.Status.Code.FuncMissingReturnVar)]
        [InlineData("wrong argument count", Exp.Status.Code.ArgCountMismatch)]
        [InlineData("array argument for a scalar", Exp.Status.Code.ArgTypeMismatch)]
        [InlineData("index out of range", Exp.Status.Code.BadSubscript)]
        [InlineData("array size beyond the int range", Exp.Status.Code.IllegalValue)]
        public void RunTimeErrorsStopTheRun(string error, Exp.Status.Code expected)
        {
            var program = new Stm.Program();
            var body = program.Function("Main").Body;
            // F declares a return variable r, but its body never declares r. Calling F is
            // therefore the missing-return-variable case.
            var f = new Stm.Function("F") { ReturnType = Exp.BaseType.Integer, ReturnVariable = "r" };
            f.Parameters.Add(new Exp.Parameter("p", Exp.BaseType.Integer, false));
            program.AddFunction(f);
            Stm.Statement failing;
            switch (error)
            {
                case "undeclared variable":
                    // z is never declared in Main.
                    failing = Assign("z", "1");
                    break;
                case "input of the wrong type":
                    Fill(body, Declare("n", Exp.BaseType.Integer));
                    // Run feeds "abc", which is not an Integer.
                    failing = Input("n");
                    break;
                case "step zero":
                    Fill(body, Declare("i", Exp.BaseType.Integer));
                    failing = For("i", "1", "3", "0", Stm.LoopDirection.Increasing);
                    break;
                case "missing return variable":
                    Fill(body, Declare("x", Exp.BaseType.Integer));
                    // F's body is empty, so r does not exist when F returns.
                    failing = Assign("x", "F(1)");
                    break;
                case "wrong argument count":
                    // F takes one parameter but is called with two arguments.
                    failing = Call("F(1, 2)");
                    break;
                case "array argument for a scalar":
                    Fill(body, Declare("a", Exp.BaseType.Integer, "2"));
                    // p is a scalar parameter, but a is an array.
                    failing = Call("F(a)");
                    break;
                case "index out of range":
                    Fill(body, Declare("a", Exp.BaseType.Integer, "3"));
                    // a has size 3, so index 3 is past the last element, a[2].
                    failing = Assign("a[3]", "1");
                    break;
                default:
                    // 4294967297 is 2^32 + 1, well above Int32's maximum of 2147483647.
                    failing = Declare("a", Exp.BaseType.Integer, "4294967297");
                    break;
            }
            Fill(body, failing, Output("\"not reached\""));

            // Only the wrong-type input case asks for input, so the other cases never use "abc".
            var log = Run(program, "abc");

            Assert.Equal(Stm.Program.EvaluateResponse.Error, log.Last.Response);
            Assert.Equal(expected, log.Last.Status.Code);
            // The output that follows the failing statement must never run.
            Assert.Empty(log.Output);
            Assert.False(program.IsRunning);
        }
    }
}
