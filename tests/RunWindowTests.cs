/*
 * Runs small programs and checks what the windows show afterwards: the console transcript and its
 * input prompt, the variable watch grid, the turtle's Logo and SVG output, and a run-time error.
 * Each test loads its program as statement XML, starts it with GUI.Run and then inspects GUI's
 * windows and state.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Programs run through GUI's own run path: console input with its type check, the variable
    /// watch, the turtle window and run-time errors.
    /// </summary>
    public class RunWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test and disposes it afterwards, so this runs after every
        /// test.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        /// <summary>
        /// Drops carriage returns and empty lines so transcripts compare as plain line lists
        /// whatever line endings the console writes.
        /// </summary>
        static string[] lines(string text)
        {
            return text.Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void InputIsTypeCheckedAndTheTranscriptShowsTheRun()
        {
            Ui.Run(() =>
            {
                // Attribute values are XML-escaped: &quot; wraps string literals and &amp; is the
                // & concatenation operator.
                Ui.Load("<declare name=\"n\" type=\"Integer\" array=\"False\" size=\"\"/>" +
                        "<output expression=\"&quot;Age?&quot;\" newline=\"True\"/>" +
                        "<input variable=\"n\"/>" +
                        "<output expression=\"&quot;Twice: &quot; &amp; n * 2\" newline=\"True\"/>");
                // The run halts at the input statement, with the input box enabled and the prompt
                // naming n.
                GUI.Run();
                Assert.True(GUI.WaitForInput);
                var form = (ConsoleForm)GUI.Console.ViewScreen;
                var box = (TextBox)Ui.Field(form, "txtInput");
                var prompt = (ToolStripStatusLabel)Ui.Field(form, "lblPrompt");
                Assert.True(box.Enabled);
                Assert.Contains("n", prompt.Text);

                // A word for an Integer is refused with the type message; the program still waits.
                box.Text = "ten";
                ((Button)Ui.Field(form, "btnEnter")).PerformClick();
                // A refused value stays in the box and neither advances nor stops the run.
                Assert.Contains("not a valid", prompt.Text);
                Assert.Equal("ten", box.Text);
                Assert.True(GUI.WaitForInput);
                Assert.Equal(ExecuteState.Running, GUI.CurrentState);

                // Submit accepts "21" for the Integer and Continue runs the last output, so 21 * 2
                // gives "Twice: 42"; the transcript shows the submitted input between the two
                // outputs and the box ends disabled.
                Assert.True(GUI.Console.Submit("21"));
                GUI.Continue();
                Assert.Equal(ExecuteState.Stopped, GUI.CurrentState);
                Assert.False(box.Enabled);
                Assert.Equal(new[] { "Age?", "21", "Twice: 42" }, lines(GUI.Console.ToText()));
            });
        }

        [Fact]
        public void OutputOfTheLastStatementOpensTheConsoleAndTheRunEnds()
        {
            Ui.Run(() =>
            {
                Ui.Load("<output expression=\"&quot;Hello, world&quot;\" newline=\"True\"/>");
                // A lone output opens the console by itself; the footer is checked against the
                // translated end message, so it holds whatever translation is loaded.
                GUI.Run();
                Assert.True(GUI.Console.IsOpen);
                Assert.Equal(new[] { "Hello, world" }, lines(GUI.Console.ToText()));
                Assert.Equal(ExecuteState.Stopped, GUI.CurrentState);
                Assert.Contains(Main.Translation.Get("Message", "Program Ended"), GUI.Editor.Footer);
            });
        }

        [Fact]
        public void VariableWatchListsScalarsAndArrayElements()
        {
            Ui.Run(() =>
            {
                Ui.Load("<declare name=\"total\" type=\"Integer\" array=\"False\" size=\"\"/>" +
                        "<declare name=\"marks\" type=\"Real\" array=\"True\" size=\"3\"/>" +
                        "<assign variable=\"total\" expression=\"7\"/>" +
                        "<assign variable=\"marks[1]\" expression=\"2.5\"/>");
                // The watch window is displayed before the run and refreshed after it, so its grid
                // reflects the final values.
                GUI.Display(GUI.WindowID.VariableWatch);
                GUI.Run();
                GUI.VariableWatch.Refresh();

                // The grid's type is not named here; reflection reads it as a list with Count and
                // an Item indexer whose entries are lists of cells, each with a Text.
                var grid = Ui.Field(Ui.Field(GUI.VariableWatch, "view"), "rendered");
                var cells = new System.Collections.Generic.List<string>();
                int columns = (int)grid.GetType().GetProperty("Count").GetValue(grid);
                for (int c = 0; c < columns; c++)
                {
                    object column = grid.GetType().GetProperty("Item").GetValue(grid, new object[] { c });
                    int rows = (int)column.GetType().GetProperty("Count").GetValue(column);
                    for (int r = 0; r < rows; r++)
                    {
                        object cell = column.GetType().GetProperty("Item").GetValue(column, new object[] { r });
                        cells.Add((string)Ui.Field(cell, "Text"));
                    }
                }
                // Cells are collected in the grid's own order, outer list first; with empty ones
                // dropped, total must sit next to 7, and marks next to its three elements, where
                // only index 1 holds 2.5 and the others the translated uninitialized label.
                string listed = string.Join("|", cells.Where(t => !string.IsNullOrEmpty(t)));
                Assert.Contains("total|7", listed);
                string none = Main.Translation.Get("Variable Watch", "Uninitialized Label");
                Assert.Contains("marks|" + none + "|2.5|" + none, listed);
            });
        }

        [Fact]
        public void TurtleCommandsReachTheViewAndItsSavedDrawing()
        {
            Ui.Run(() =>
            {
                // The pen is down for both forwards, so two segments are drawn; Refresh is called
                // before the drawing is read.
                Ui.Load("<forward expression=\"100\" pen=\"down\"/>" +
                        "<turn expression=\"90\" rotate=\"left\"/>" +
                        "<forward expression=\"50\" pen=\"down\"/>" +
                        "<turn expression=\"30\" rotate=\"right\"/>" +
                        "<home/>");
                GUI.Run();
                Assert.True(GUI.Turtle.IsOpen);
                GUI.Turtle.Refresh();
                // A left turn is a positive angle, which Logo writes as lt.
                Assert.Equal("fd 100 lt 90 fd 50 rt 30 home", GUI.Turtle.ToLogo().Trim());
                string svg = GUI.Turtle.ToSVG(System.Drawing.Color.Black, System.Drawing.Color.White);
                // The path starts at the origin with up as negative y: fd 100 reaches (0, -100),
                // the left turn faces negative x, and fd 50 reaches (-50, -100).
                Assert.Contains("d = \"M 0 0 L 0 -100 L -50 -100\"", svg);
            });
        }

        [Fact]
        public void RunTimeErrorStopsTheRunAndIsShown()
        {
            Ui.Run(() =>
            {
                Ui.Load("<declare name=\"x\" type=\"Integer\" array=\"False\" size=\"\"/>" +
                        "<assign variable=\"x\" expression=\"1 / 0\"/>" +
                        "<output expression=\"&quot;after&quot;\" newline=\"True\"/>");
                // The callback joins the text of every control on the error dialog, so shown stays
                // null unless the dialog appeared during the run.
                string shown = null;
                var timer = Ui.CloseWhenShown<ErrorDialog>(dialog => shown = string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                GUI.Run();
                timer.Dispose();
                // Dividing by zero ends the run at the assign, so the following output never
                // reaches the console.
                Assert.Equal(ExecuteState.Stopped, GUI.CurrentState);
                Assert.NotNull(shown);
                Assert.DoesNotContain("after", GUI.Console.ToText());
            });
        }
    }
}
