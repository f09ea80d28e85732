/*
 * Tests saving and reopening a program, refusing bad files, moving a shape through the clipboard,
 * undo and redo, and copying functions between programs. Programs are compared as the text that
 * describe writes, one line per statement with its ID and fields, so two programs match only when
 * structure, IDs and values all agree. sample builds the fullest program for these checks, and
 * clipboard tests run their bodies inside sta.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Editing a program: files, the shape and function clipboard, undo and redo.
    /// </summary>
    public class ProgramEditTests
    {
        /// <summary>
        /// Runs the body on an STA thread, as the clipboard needs, and rethrows its failure.
        /// </summary>
        private static void sta(Action body)
        {
            // The failure is captured instead of thrown so it fails the test on the calling
            // thread; Join ensures the body has finished before failure is checked, and the
            // original stays as the inner exception.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            // The apartment state must be set before Start, as it cannot be changed once the
            // thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("On the STA thread: " + failure.Message, failure);
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file; with null text it stays empty, serving as a
        /// save target or, once deleted, as a path known not to exist.
        /// </summary>
        private static string tempFile(string text)
        {
            string path = Path.GetTempFileName();
            if (text != null)
                File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Every function, its header and its statements, one line each with every field the
        /// file keeps, read through the statements' own properties.
        /// </summary>
        private static string describe(Stm.Program program)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < program.FunctionCount; i++)
            {
                Stm.Function f = program.Function(i);
                text.Append("function " + f.Name + " " + f.ReturnType + " " + f.ReturnVariable + " (");
                // Each parameter ends with ';' and carries its array flag, so a dropped, reordered
                // or retyped parameter changes the text.
                for (int p = 0; p < f.Parameters.Count; p++)
                    text.Append(f.Parameters[p].Name + " " + f.Parameters[p].Type + " " + f.Parameters[p].IsArray + ";");
                text.Append(")\n");
                // Statements start two spaces in, and each nested block adds two more.
                describe(text, f.Body, "  ");
            }
            return text.ToString();
        }

        private static void describe(StringBuilder text, Stm.Block block, string indent)
        {
            for (int i = 0; i < block.Count; i++)
            {
                Stm.Statement s = block[i];
                // Because the ID is written, a reopened, undone or pasted program only matches
                // when statement IDs are kept too.
                text.Append(indent + s.ID + ": ");
                // Kinds not listed, such as Home and Close in sample, write only their ID, so for
                // them only position and ID are compared.
                switch (s)
                {
                    case Stm.Input x: text.Append(x.VariableText); break;
                    case Stm.Output x: text.Append(x.ExpressionText + " | " + x.Newline); break;
                    case Stm.Declare x: text.Append(x.NameText + " | " + x.Type + " | " + x.SizeText); break;
                    case Stm.Assign x: text.Append(x.VariableText + " | " + x.ExpressionText); break;
                    case Stm.Call x: text.Append(x.CallText); break;
                    case Stm.Comment x: text.Append(x.Text); break;
                    case Stm.Breakpoint x: text.Append(x.ExpressionText + " | " + x.AlwaysBreak); break;
                    case Stm.Forward x: text.Append(x.ExpressionText + " | " + x.Pen); break;
                    case Stm.Turn x: text.Append(x.ExpressionText + " | " + x.Rotate); break;
                    case Stm.Open x: text.Append(x.ExpressionText + " | " + x.Mode); break;
                    case Stm.Read x: text.Append(x.VariableText); break;
                    case Stm.Write x: text.Append(x.ExpressionText); break;
                    // Both branches are written under their own marker lines, so a statement moved
                    // between the true and false blocks changes the text.
                    case Stm.IfBranch x:
                        text.Append(x.ExpressionText + "\n" + indent + "then\n");
                        describe(text, x.TrueBlock, indent + "  ");
                        text.Append(indent + "else\n");
                        describe(text, x.FalseBlock, indent + "  ");
                        break;
                    case Stm.WhileLoop x:
                        text.Append(x.ExpressionText + "\n");
                        describe(text, x.Body, indent + "  ");
                        break;
                    case Stm.DoLoop x:
                        text.Append(x.ExpressionText + "\n");
                        describe(text, x.Body, indent + "  ");
                        break;
                    case Stm.ForLoop x:
                        text.Append(x.Variable + " | " + x.StartExpressionText + " | " + x.EndExpressionText + " | " +
                            x.StepExpressionText + " | " + x.Direction + "\n");
                        describe(text, x.Body, indent + "  ");
                        break;
                }
                text.Append("\n");
            }
        }

        private static Stm.Output output(string expression)
        {
            // Only ExpressionText is set; tests tell shapes apart and check their order by this
            // text.
            Stm.Output s = new Stm.Output();
            s.ExpressionText = expression;
            return s;
        }

        /// <summary>
        /// A program with two functions that holds every statement kind, each with the
        /// non-default value of its flags, and texts that need escaping in XML.
        /// </summary>
        private static Stm.Program sample()
        {
            Stm.Program program = new Stm.Program();
            // These texts hold <, &, quotes, a newline and a non-ASCII letter, so saving must
            // escape and encode them and opening must restore them exactly.
            program.ProgramName = "Sample <1>";
            program.Authors = "A & B";
            program.About = "Line one\nLine \"two\" é";

            // Sum has an array parameter and a scalar one, a declare of two names in one text, and
            // a decreasing for loop with a step text, so each of those fields must survive a round
            // trip.
            Stm.Function sum = new Stm.Function("Sum");
            sum.ReturnType = Exp.BaseType.Integer;
            sum.ReturnVariable = "total";
            sum.Parameters.Add(new Exp.Parameter("values", Exp.BaseType.Integer, true));
            sum.Parameters.Add(new Exp.Parameter("n", Exp.BaseType.Integer, false));
            Stm.Declare total = new Stm.Declare();
            total.NameText = "total, i";
            total.Type = Exp.BaseType.Integer;
            sum.Body.Add(total);
            Stm.ForLoop loop = new Stm.ForLoop();
            loop.Variable = "i";
            loop.StartExpressionText = "n - 1";
            loop.EndExpressionText = "0";
            loop.StepExpressionText = "2";
            loop.Direction = Stm.LoopDirection.Decreasing;
            Stm.Assign add = new Stm.Assign();
            add.VariableText = "total";
            add.ExpressionText = "total + values[i]";
            loop.Body.Add(add);
            sum.Body.Add(loop);
            program.AddFunction(sum);

            // A new Program already holds a function named Main, fetched here rather than added.
            Stm.Block main = program.Function("Main").Body;
            Stm.Declare array = new Stm.Declare();
            array.NameText = "list";
            array.Type = Exp.BaseType.Real;
            array.SizeText = "10";
            main.Add(array);
            Stm.Input input = new Stm.Input();
            input.VariableText = "list[0]";
            main.Add(input);
            // With Newline off and a text full of <, & and quotes, both the flag and the escaping
            // of expressions are checked.
            Stm.Output noNewline = output("\"a < b & c\"");
            noNewline.Newline = false;
            main.Add(noNewline);
            Stm.Call call = new Stm.Call();
            call.CallText = "Sum(list, 10)";
            main.Add(call);
            // The false block holds a while loop around a Home shape, giving two levels of nesting
            // inside Main.
            Stm.IfBranch branch = new Stm.IfBranch();
            branch.ExpressionText = "list[0] > 1";
            branch.TrueBlock.Add(output("1"));
            Stm.WhileLoop whileLoop = new Stm.WhileLoop();
            whileLoop.ExpressionText = "false";
            whileLoop.Body.Add(new Stm.Home());
            branch.FalseBlock.Add(whileLoop);
            main.Add(branch);
            Stm.DoLoop doLoop = new Stm.DoLoop();
            doLoop.ExpressionText = "list[0] < 0";
            doLoop.Body.Add(new Stm.Close());
            main.Add(doLoop);
            Stm.Comment comment = new Stm.Comment();
            comment.Text = "Two\nlines";
            main.Add(comment);
            Stm.Breakpoint breakpoint = new Stm.Breakpoint();
            breakpoint.AlwaysBreak = false;
            breakpoint.ExpressionText = "list[0] = 2";
            main.Add(breakpoint);
            Stm.Forward forward = new Stm.Forward();
            forward.ExpressionText = "5";
            forward.Pen = Stm.Forward.PenMode.Up;
            main.Add(forward);
            Stm.Turn turn = new Stm.Turn();
            turn.ExpressionText = "90";
            turn.Rotate = Stm.Turn.Direction.Left;
            main.Add(turn);
            Stm.Open open = new Stm.Open();
            open.ExpressionText = "\"out.txt\"";
            open.Mode = Exp.Stream.AccessMode.Write;
            main.Add(open);
            Stm.Read read = new Stm.Read();
            read.VariableText = "list[1]";
            main.Add(read);
            Stm.Write write = new Stm.Write();
            write.ExpressionText = "list[1]";
            main.Add(write);
            return program;
        }

        [Fact]
        public void SavedProgramOpensAsTheSameProgram()
        {
            Stm.Program program = sample();
            string path = tempFile(null);
            program.Save(path);
            Assert.False(program.IsChanged);

            Stm.Program opened = new Stm.Program();
            opened.Open(path);
            File.Delete(path);

            // describe covers functions, statements and IDs; the header fields are compared one by
            // one, and an equal, non-empty SavedDate shows Save stamps it and Open reads it back.
            Assert.Equal(describe(program), describe(opened));
            Assert.Equal(program.ProgramName, opened.ProgramName);
            Assert.Equal(program.Authors, opened.Authors);
            Assert.Equal(program.About, opened.About);
            Assert.Equal(program.SavedDate, opened.SavedDate);
            Assert.NotEqual("", opened.SavedDate);
            // A freshly opened program counts as unchanged, has nothing to undo and displays Main.
            Assert.False(opened.IsChanged);
            Assert.False(opened.CanUndo);
            Assert.True(opened.DisplayFunction.IsMain);
        }

        [Fact]
        public void OpeningAMissingOrMalformedFileFailsAndKeepsTheProgram()
        {
            Stm.Program program = sample();
            string before = describe(program);
            // missing comes from creating and then deleting a temp file.
            string missing = tempFile(null);
            File.Delete(missing);
            // broken never closes its elements, so it is not well-formed XML; noMain is
            // well-formed but lacks Main; noBody has Main with no body element.
            string broken = tempFile("<?xml version=\"1.0\"?>\n<program>\n<function name=\"Main\" type=\"None\" variable=\"\">\n<body>\n");
            string noMain = tempFile("<?xml version=\"1.0\"?>\n<program>\n<function name=\"Other\" type=\"None\" variable=\"\">\n<body/>\n</function>\n</program>\n");
            string noBody = tempFile("<?xml version=\"1.0\"?>\n<program>\n<function name=\"Main\" type=\"None\" variable=\"\"/>\n</program>\n");

            // Every failed open must leave the statements, the name and the undo history as they
            // were.
            foreach (string path in new string[] { missing, broken, noMain, noBody })
            {
                Assert.ThrowsAny<Exception>(() => program.Open(path));
                Assert.Equal(before, describe(program));
                Assert.Equal("Sample <1>", program.ProgramName);
                // CanUndo is true here because sample's edits left undo history, which a failed
                // open must not wipe.
                Assert.True(program.CanUndo);
            }
            // missing was deleted already, so only the three written files are removed.
            File.Delete(broken);
            File.Delete(noMain);
            File.Delete(noBody);
        }

        [Fact]
        public void CutThenPasteMovesAShape()
        {
            sta(() =>
            {
                Stm.Program program = new Stm.Program();
                Stm.Block main = program.Function("Main").Body;
                main.Add(output("1"));
                main.Add(output("2"));
                main.Add(output("3"));

                // The selection is built by hand: the block it belongs to, its item list, and the
                // statement's own IsSelected flag.
                program.Selection = new Flowchart.SelectResult(main);
                program.Selection.Items.Add(main[1]);
                main[1].IsSelected = true;
                // Cutting removes the middle shape, leaving 1 and 3, and leaves a block on the
                // clipboard ready to paste.
                program.CutSelection();
                Assert.Equal(2, main.Count);
                Assert.True(program.CanPasteBlock());

                // Index 0 pastes before the first shape, giving 2, 1, 3, and the paste marks the
                // program changed.
                program.Paste(main, 0);
                Assert.Equal("2", (main[0] as Stm.Output).ExpressionText);
                Assert.Equal("1", (main[1] as Stm.Output).ExpressionText);
                Assert.Equal("3", (main[2] as Stm.Output).ExpressionText);
                Assert.True(program.IsChanged);
            });
        }

        [Fact]
        public void UndoThenRedoRestoresEachState()
        {
            // Insert and AddFunction each leave an undo point, and a description is taken after
            // each so every state can be compared exactly.
            Stm.Program program = new Stm.Program();
            string empty = describe(program);
            Stm.StatementList one = new Stm.StatementList();
            one.Add(output("1"));
            program.Insert(program.Function("Main").Body, -1, one);
            string inserted = describe(program);
            program.AddFunction(new Stm.Function("Extra"));
            string added = describe(program);
            // ChangeSeqNumber is read before undoing; after two undos and two redos it must be
            // higher, so stepping back does not restore the old number.
            int seq = program.ChangeSeqNumber;

            program.Undo();
            Assert.Equal(inserted, describe(program));
            program.Undo();
            Assert.Equal(empty, describe(program));
            // Two undos empty the history and bring back the new program with Main only.
            Assert.False(program.CanUndo);
            program.Redo();
            Assert.Equal(inserted, describe(program));
            program.Redo();
            Assert.Equal(added, describe(program));
            Assert.False(program.CanRedo);
            Assert.True(program.ChangeSeqNumber > seq);

            // A new change after an undo ends the redo chain.
            program.Undo();
            program.Insert(program.Function("Main").Body, 0, one);
            Assert.False(program.CanRedo);

            // An edit that changed nothing leaves no undo point; one that changed something does.
            Stm.Program edited = new Stm.Program();
            edited.Function("Main").Body.Add(output("1"));
            // SaveForUndo comes before the edit and RemoveUnnecessaryUndo after it; the point is
            // kept only when the program differs from it, as after the text changes to "2".
            edited.SaveForUndo();
            edited.RemoveUnnecessaryUndo();
            Assert.False(edited.CanUndo);
            edited.SaveForUndo();
            (edited.Function("Main").Body[0] as Stm.Output).ExpressionText = "2";
            edited.RemoveUnnecessaryUndo();
            Assert.True(edited.CanUndo);
        }

        [Fact]
        public void CopiedFunctionPastesIntoAnotherProgramAndUnderAFreeName()
        {
            sta(() =>
            {
                // sum is the description after "function Sum": the rest of its header and its
                // body, which a pasted copy must reproduce exactly, IDs included.
                Stm.Program program = sample();
                string sum = describe(program).Split(new string[] { "function Sum" }, StringSplitOptions.None)[1];
                // CopyFunctions takes the names of the functions to copy.
                program.CopyFunctions(new ArrayList { "Sum" });
                Assert.True(program.CanPasteFunctions());

                Stm.Program other = new Stm.Program();
                // Pasting into a program holding only Main adds Sum as its second and last
                // function.
                other.PasteFunctions();
                Assert.Equal(2, other.FunctionCount);
                Assert.EndsWith(sum, describe(other));

                // Pasting back into the source, where Sum exists, adds the copy under the free
                // name Sum2.
                program.PasteFunctions();
                Assert.NotNull(program.Function("Sum2"));
                Assert.Equal(3, program.FunctionCount);
            });
        }
    }
}
