/*
 * Exercises the edit dialogs end to end with a scripted user. A User object polls the open forms
 * on a Windows Forms timer, and each time a new EditDialog or ErrorDialog becomes the last visible
 * one it applies the next queued step of field values and button clicks. Edit and row pair this
 * with SetupInput and Display to edit a fresh statement, and the theory compares the statement's
 * text with the expected string. The facts go through GUI.Edit and FormsApp.AddFunctionDialog to
 * check Cancel, syntax errors shown in an ErrorDialog, and a function built in dialogs that a run
 * then calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// The edit dialogs driven as a user drives them: once a dialog shows, type into its named
    /// fields and press OK or Cancel.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// As the program starts, on this test's thread: the model, the forms, icons and
        /// settings, then the main window, which binds itself to GUI.Editor when shown.
        /// </summary>
        public DialogTests()
        {
            Main.Setup();
            FormsApp.Setup("");
            FormsApp.MustPromptLanguage = false;
            FormsApp.EditorWindow.Show();
            // Pumps the message queue a fixed twenty times so the just-shown window handles its
            // pending messages before a test opens any dialog; it is a count, not a wait on a
            // condition.
            for (int i = 0; i < 20; i++) Application.DoEvents();
        }

        public void Dispose()
        {
            // xUnit builds a new instance for every test, so each test's window is disposed here
            // and the constructor sets up again.
            FormsApp.EditorWindow.Dispose();
        }

        /// <summary>
        /// Acts on each dialog as it shows, one step per dialog: in order, types a value into a named
        /// field (name, value) or clicks a named button (name alone). A step that fails closes the
        /// dialog, and the failure is thrown when the user is done.
        /// </summary>
        class User : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks through the UI thread's message loop, so tick still runs
            /// while a modal dialog's own loop is pumping inside Display.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };
            /// <summary>
            /// Each element is one dialog's array of names and values, used up one per newly shown
            /// dialog in the order the dialogs appear.
            /// </summary>
            readonly Queue<object[]> steps;
            /// <summary>
            /// The dialog last acted on, so a dialog that stays visible over later ticks is not
            /// given a second step.
            /// </summary>
            Form current;
            /// <summary>
            /// Holds a step's exception until Dispose, because throwing inside a timer handler
            /// would not reach the test.
            /// </summary>
            Exception error;
            /// <summary>
            /// Every dialog acted on, in order; tests read Seen[1] as the dialog that followed the
            /// first one.
            /// </summary>
            public readonly List<Form> Seen = new List<Form>();

            public User(params object[][] steps)
            {
                this.steps = new Queue<object[]>(steps);
                timer.Tick += tick;
                timer.Start();
            }

            void tick(object sender, EventArgs e)
            {
                Form top = null;
                // Keeps the last match in OpenForms, the most recently opened form, so an
                // ErrorDialog raised over an EditDialog is chosen instead of it.
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && (f is EditDialog || f is ErrorDialog)) top = f;
                // Does nothing when no dialog shows, when the one shown was already handled, or
                // when no step is left.
                if (top == null || top == current || steps.Count == 0) return;
                current = top;
                Seen.Add(top);
                object[] step = steps.Dequeue();
                try
                {
                    for (int i = 0; i < step.Length; i++)
                    {
                        // Find searches nested child controls by Name; with no match the [0] index
                        // throws, and the catch below aborts the dialog.
                        Control c = top.Controls.Find((string)step[i], true)[0];
                        // A button takes only its name in the step; PerformClick runs its handler,
                        // such as btnOK closing the dialog.
                        if (c is Button button) { button.PerformClick(); continue; }
                        // Any other control takes the next element as its value and skips i past
                        // it. For {"Variable","x","Expression","y + 1","btnOK"}: i=0 sets
                        // Variable, i=2 sets Expression, i=4 clicks btnOK.
                        object value = step[++i];
                        // A combo takes an int index, a check box a bool, anything else string
                        // text; a value of the wrong type throws InvalidCastException here.
                        if (c is ComboBox box) box.SelectedIndex = (int)value;
                        else if (c is CheckBox check) check.Checked = (bool)value;
                        else c.Text = (string)value;
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                    // Setting DialogResult closes a modally shown form, so Display returns instead
                    // of waiting and the failure surfaces when the User is disposed.
                    top.DialogResult = DialogResult.Abort;
                }
            }

            public void Dispose()
            {
                timer.Dispose();
                // Rethrows a stored step failure at the end of the using block, after the timer is
                // stopped.
                if (error != null) throw error;
            }
        }

        /// <summary>
        /// Display shows the dialog with a null owner while the User's timer acts on it; Changed is
        /// expected true after OK and false after Cancel.
        /// </summary>
        static bool Edit(GUI.IDialog dialog, Stm.Statement statement, params object[] typed)
        {
            using (new User(typed))
            {
                dialog.SetupInput(statement);
                dialog.Display(null);
            }
            return dialog.Changed;
        }

        /// <summary>
        /// One row: a new statement edited in a new dialog, and the statement as the user then
        /// sees it.
        /// </summary>
        static object[] row<D, T>(object[] typed, Func<T, string> shown, string expected)
            where D : GUI.IDialog, new() where T : Stm.Statement, new()
        {
            // Deferred in a lambda so the dialog is built and shown when the theory runs, after
            // the constructor has set up the window, not when xUnit enumerates Rows.
            Func<string> edit = () =>
            {
                var statement = new T();
                Assert.True(Edit(new D(), statement, typed));
                Assert.False(statement.SyntaxStatus.IsError);
                return shown(statement);
            };
            // The dialog's type name comes first so a failing row names its dialog.
            return new object[] { typeof(D).Name, edit, expected };
        }

        public static IEnumerable<object[]> Rows()
        {

            yield return row<EditAssign, Stm.Assign>(new object[] { "Variable", "x", "Expression", "y + 1", "btnOK" },
                s => s.VariableText + " = " + s.ExpressionText, "x = y + 1");
            yield return row<EditCall, Stm.Call>(new object[] { "Call", "f(1)", "btnOK" },
                s => s.CallText, "f(1)");
            yield return row<EditComment, Stm.Comment>(new object[] { "Comment", "a note", "btnOK" },
                s => s.Text, "a note");
            // The expected text shows Type index 1 giving Real, and the checked Array with Size 10
            // applied to each name: a[10] and b[10].
            yield return row<EditDeclare, Stm.Declare>(new object[] { "Names", "a,b", "Type", 1, "Array", true, "Size", "10", "btnOK" },
                s => s.Type + " " + s.DeclareList(), "Real a[10], b[10]");
            yield return row<EditDo, Stm.DoLoop>(new object[] { "Expression", "x < 3", "btnOK" },
                s => s.ExpressionText, "x < 3");
            yield return row<EditWhile, Stm.WhileLoop>(new object[] { "Expression", "x > 3", "btnOK" },
                s => s.ExpressionText, "x > 3");
            yield return row<EditIf, Stm.IfBranch>(new object[] { "Expression", "x = 3", "btnOK" },
                s => s.ExpressionText, "x = 3");
            yield return row<EditInput, Stm.Input>(new object[] { "Variable", "name", "btnOK" },
                s => s.VariableText, "name");
            yield return row<EditRead, Stm.Read>(new object[] { "Variable", "line", "btnOK" },
                s => s.VariableText, "line");
            yield return row<EditWrite, Stm.Write>(new object[] { "Expression", "line & \"!\"", "btnOK" },
                s => s.ExpressionText, "line & \"!\"");
            yield return row<EditOutput, Stm.Output>(new object[] { "Expression", "\"Hi\"", "Newline", false, "btnOK" },
                s => s.ExpressionText + " " + s.Newline, "\"Hi\" False");
            // Direction index 1 shows as Decreasing, so the loop runs from 10 down to 1 with step
            // 2.
            yield return row<EditFor, Stm.ForLoop>(new object[] { "Variable", "i", "Start", "10", "End", "1", "Direction", 1, "Step", "2", "btnOK" },
                s => s.Variable + " " + s.StartExpressionText + " " + s.EndExpressionText + " " + s.Direction + " " + s.StepExpressionText,
                "i 10 1 Decreasing 2");
            // In these rows the combo indexes show through the statements' text: Pen 1 as Up,
            // Rotate 0 as Left, Mode 1 as Write, and Break 1 leaves AlwaysBreak False with a
            // condition.
            yield return row<EditForward, Stm.Forward>(new object[] { "Expression", "50", "Pen", 1, "btnOK" },
                s => s.ToString(), "Up 50");
            yield return row<EditTurn, Stm.Turn>(new object[] { "Expression", "90", "Rotate", 0, "btnOK" },
                s => s.ToString(), "Left 90");
            yield return row<EditOpen, Stm.Open>(new object[] { "Expression", "\"out.txt\"", "Mode", 1, "btnOK" },
                s => s.Mode + " " + s.ExpressionText, "Write \"out.txt\"");
            yield return row<EditBreakpoint, Stm.Breakpoint>(new object[] { "Break", 1, "Expression", "x > 2", "btnOK" },
                s => s.AlwaysBreak + " " + s.ExpressionText, "False x > 2");
        }

        [Theory]
        [MemberData(nameof(Rows))]
        public void OkWritesTheTypedValuesIntoTheStatement(string dialog, Func<string> edit, string expected)
        {
            string shown = edit();
            Assert.True(expected == shown, dialog + " gave " + shown);
        }

        [Fact]
        public void CancelLeavesTheStatementAsItWas()
        {
            var declare = new Stm.Declare { NameText = "n", Type = Exp.BaseType.Integer };
            // Every field is typed before btnCancel, so only Cancel keeps the statement at its
            // starting name n and type Integer.
            Assert.False(Edit(new EditDeclare(), declare, "Names", "a, b", "Type", 2, "Array", true, "Size", "3", "btnCancel"));
            Assert.Equal("n", declare.DeclareList());
            Assert.Equal(Exp.BaseType.Integer, declare.Type);

            var function = new Stm.Function("f");
            // Add is a button inside the function dialog that takes the typed parameter p; Cancel
            // afterwards still leaves no parameters and the old name.
            Assert.False(Edit(new EditFunction(), function, "Name", "g", "Parameter", "p", "Add", "btnCancel"));
            Assert.Equal("f", function.Name);
            Assert.Equal(0, function.Parameters.Count);
        }
        [Fact]
        public void AnInvalidExpressionShowsTheStatementsSyntaxErrorThroughGUIEdit()
        {
            var assign = new Stm.Assign { VariableText = "x", ExpressionText = "1" };
            Main.Program.DisplayFunction.Body.Add(assign);
            // The first step types an incomplete expression and presses OK; the second dismisses
            // the ErrorDialog that follows.
            using (var user = new User(new object[] { "Expression", "1 +", "btnOK" }, new object[] { "btnOK" }))
            {
                // GUI.Edit reports a change even though the text is invalid: the text is kept and
                // the status is set to an error.
                Assert.True(GUI.Edit(assign));
                Assert.Equal("1 +", assign.ExpressionText);
                Assert.True(assign.SyntaxStatus.IsError);
                var error = Assert.IsType<ErrorDialog>(user.Seen[1]);
                // The error dialog's title comes from the translation section for the status code,
                // and the editor footer starts with that title and " : ".
                string section = Main.GetStatusSection(assign.SyntaxStatus.Code);
                Assert.Equal(Main.Translation.Get(section, "Title"), error.Title);
                Assert.StartsWith(error.Title + " : ", GUI.Editor.Footer);
            }
        }

        [Fact]
        public void AFunctionNameThatIsNotANameOrIsTakenIsAnError()
        {
            Stm.Program program = Main.Program;
            program.Reset();
            // The second name differs from the first only in case, and the asserts show it is
            // still flagged DuplicateDef while the first stays valid.
            using (new User(new object[] { "Name", "Twice", "btnOK" }, new object[] { "Name", "twice", "btnOK" }))
            {
                FormsApp.AddFunctionDialog();
                FormsApp.AddFunctionDialog();
            }
            // Index 2 is the second of the two functions just added.
            Stm.Function second = program.Function(2);
            Assert.Equal("twice", second.Name);
            Assert.Equal(Exp.Status.Code.DuplicateDef, second.SyntaxStatus.Code);
            Assert.False(program.Function("Twice").SyntaxStatus.IsError);

            // Renames the duplicate twice: an invalid name gives IdentifierInvalid and an
            // ErrorDialog, and a free name gives Ok and no second dialog, leaving its second step
            // unused.
            foreach (var (name, code) in new[] { ("2x", Exp.Status.Code.IdentifierInvalid), ("Half", Exp.Status.Code.Ok) })
            {
                using (var user = new User(new object[] { "Name", name, "btnOK" }, new object[] { "btnOK" }))
                {
                    Assert.True(GUI.Edit(second));
                    Assert.Equal(code, second.SyntaxStatus.Code);
                    Assert.Equal(code != Exp.Status.Code.Ok, user.Seen.Count == 2 && user.Seen[1] is ErrorDialog);
                }
            }
        }

        [Fact]
        public void AFunctionGetsAReturnValueAndAParameterThatARunUses()
        {
            Stm.Program program = Main.Program;
            program.Reset();
            // Return Type index 0 and return variable r make the function return whatever its body
            // stores in r.
            using (new User(new object[] { "Name", "Twice", "Return Type", 0, "Return Variable", "r", "btnOK" }))
                FormsApp.AddFunctionDialog();
            Stm.Function twice = program.Function("Twice");
            using (new User(new object[] { "Parameter", "n", "Add", "btnOK" }))
                Assert.True(GUI.Edit(twice));
            // With r = n * 2, the call Twice(21) in Main returns 42.
            twice.Body.Add(new Stm.Assign { VariableText = "r", ExpressionText = "n * 2" });
            Stm.Block main = program.Function("Main").Body;
            main.Add(new Stm.Declare { NameText = "x", Type = Exp.BaseType.Integer });
            main.Add(new Stm.Assign { VariableText = "x", ExpressionText = "Twice(21)" });
            main.Add(new Stm.Output { ExpressionText = "x", Newline = true });

            string output = "";
            // Steps the program one statement at a time, requiring no error status, and drains its
            // output after each step until it ends; the collected text must be exactly "42".
            do
            {
                Assert.False(program.ExecuteStatement().Status.IsError);
                while (program.Output.Count > 0) output += program.Output.Dequeue().Text;
            } while (!program.IsEnded);
            Assert.Equal("42", output);
        }
    }
}
