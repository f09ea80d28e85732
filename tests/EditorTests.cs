/*
 * Drives the main editor window and its pop-up menus and dialogs through their own controls, with
 * each test body run inside Ui.Run. Helpers reach private controls by field name through Ui.Field,
 * click them and pump messages so handlers finish before asserting; menu finds an item by its
 * translated caption. Each test starts the app with Ui.Start, empty or with a saved file, and
 * checks the statements, file path, changed flag, window layout and zoom. The constructor creates
 * a temporary folder for saved files and sets up Main only once; Dispose closes every open form
 * and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program's windows and Main's program are process-wide: test classes that use them must not
// run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flowgorithm.Tests
{
    /// <summary>
    /// The main window and its pop-ups, driven through their own buttons and menu items on one
    /// UI thread (under Xvfb).
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Static, so all tests in the process share one path; the GUID keeps it apart from other
        /// runs.
        /// </summary>
        static readonly string folder = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));

        public EditorTests()
        {
            Directory.CreateDirectory(folder);
            Ui.Run(() =>
            {
                // Main.Setup runs only while Program is still null, so later tests reuse the
                // program built the first time.
                if (Main.Program == null) Main.Setup();
            });
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                // ToArray copies the forms first, since disposing a form removes it from OpenForms
                // while the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
                FormsApp.EditorWindow?.Dispose();
            });
            // Deletes recursively, so any files a test saved go with the folder.
            Directory.Delete(folder, true);
        }

        static T field<T>(object owner, string name)
        {
            return (T)Ui.Field(owner, name);
        }

        static void click(object form, string button)
        {
            field<Button>(form, button).PerformClick();
            // Pumps after the click so messages the handler queued are handled before the next
            // assertion.
            Ui.Pump();
        }

        /// <summary>Clicks the main window's menu item with the given caption key.</summary>
        static void menu(string key)
        {
            // Matches by translated caption, so the lookup follows the loaded language; only
            // first-level items of each top menu are searched, and First throws when none matches.
            string text = Main.Translation.Get("Editor", key);
            var item = field<MenuStrip>(FormsApp.EditorWindow, "mnuMain").Items.Cast<ToolStripMenuItem>()
                .SelectMany(top => top.DropDownItems.OfType<ToolStripMenuItem>()).First(i => i.Text == text);
            item.PerformClick();
            Ui.Pump();
        }

        static Stm.Block mainBody => Main.Program.DisplayFunction.Body;

        static string[] statements(Stm.Block block)
        {
            // The statements' type names in block order, such as {"Output", "Input"}.
            return Enumerable.Range(0, block.Count).Select(i => block[i].GetType().Name).ToArray();
        }

        /// <summary>Adds a shape through MenuAdd's button, as a click on a connector does.</summary>
        static void add(Stm.Block block, int index, string button)
        {
            // Opens the add menu at the block and index a connector would give; index -1 adds at
            // the end, as the paste below shows.
            FormsApp.ShowMenuAdd(100, 100, block, index);
            Ui.Pump();
            click(FormsApp.AddShapeMenuWindow, button);
        }

        static void select(Stm.Statement statement, Stm.Block block)
        {
            // Builds the selection as a mouse click would: one statement marked selected, held in
            // a SelectResult with its parent block, which the cut then uses.
            Main.Program.ClearSelection();
            statement.IsSelected = true;
            Main.Program.Selection = new Flowchart.SelectResult();
            Main.Program.Selection.Items.Add(statement);
            Main.Program.Selection.Parent = block;
        }

        string saveProgram(string name)
        {
            string path = Path.Combine(folder, name);
            // A separate Program, not Main's, so the file exists on disk before the app opens it.
            var program = new Stm.Program();
            program.Function(0).Body.Add(new Stm.Output { ExpressionText = "\"Hello\"" });
            program.Save(path);
            return path;
        }

        [Fact]
        public void StartWithAFileArgumentOpensIt()
        {
            string path = saveProgram("start.fprg");
            Ui.Run(() =>
            {
                Ui.Start(path);
                Assert.Equal(path, FormsApp.CurrentFilePath);
                Assert.Equal(new[] { "Output" }, statements(mainBody));
                Assert.Contains("start.fprg", FormsApp.EditorWindow.Text);
                Assert.True(GUI.Editor.IsOpen);
            });
        }

        [Fact]
        public void ShapesAreAddedCutPastedAndUndoneThroughThePopups()
        {
            Ui.Run(() =>
            {
                Ui.Start("");
                // Each add at index 0 inserts at the front, so the later Output ends up before
                // Input.
                add(mainBody, 0, "btnInput");
                add(mainBody, 0, "btnOutput");
                Assert.Equal(new[] { "Output", "Input" }, statements(mainBody));

                // Cut the output (MenuSelected), paste it after the input (MenuAdd's paste).
                select(mainBody[0], mainBody);
                FormsApp.ShowMenuSelected(100, 100);
                Ui.Pump();
                click(FormsApp.ClipboardMenuWindow, "btnCut");
                Assert.Equal(new[] { "Input" }, statements(mainBody));
                add(mainBody, -1, "btnPaste");
                Assert.Equal(new[] { "Input", "Output" }, statements(mainBody));

                FormsApp.ShowMenuUndo(100, 100);
                Ui.Pump();
                // Undo reverses only the paste, leaving Input alone, and the program stays marked
                // changed.
                click(FormsApp.UndoMenuWindow, "btnUndo");
                Assert.Equal(new[] { "Input" }, statements(mainBody));
                Assert.True(Main.Program.IsChanged);
            });
        }

        [Fact]
        public void SaveNewAndRecentFileRoundTrip()
        {
            string path = Path.Combine(folder, "round.fprg");
            Ui.Run(() =>
            {
                Ui.Start("");
                add(mainBody, 0, "btnOutput");
                // With a path already set, Save writes there and clears the changed flag.
                FormsApp.CurrentFilePath = path;
                menu("Save");
                Assert.True(File.Exists(path));
                Assert.False(Main.Program.IsChanged);

                menu("New");
                Assert.Equal(new string[0], statements(mainBody));
                Assert.Equal("", FormsApp.CurrentFilePath);

                // The saved file heads the recent files; its menu item opens it.
                Assert.Equal(path, FormsApp.MRU[0]);
                field<ToolStripMenuItem>(FormsApp.EditorWindow, "mnuRecent").DropDownItems[0].PerformClick();
                Ui.Pump();
                Assert.Equal(path, FormsApp.CurrentFilePath);
                Assert.Equal(new[] { "Output" }, statements(mainBody));
            });
        }

        [Fact]
        public void FunctionManagerAddsAndPastesAFunction()
        {
            Ui.Run(() =>
            {
                Ui.Start("");
                var manager = new FunctionManager { program = Main.Program };
                manager.Show();
                Ui.Pump();
                // Registers an action for when EditFunction shows, so btnAdd's dialog is answered
                // with a name and OK.
                Ui.WhenShown<EditFunction>(dialog =>
                {
                    dialog.FunctionName = "Twice";
                    dialog.DialogResult = DialogResult.OK;
                });
                click(manager, "btnAdd");
                Assert.NotNull(Main.Program.Function("Twice"));

                // The private currentFunction is set by reflection to make Twice the function to
                // copy; the paste then adds a copy named Twice2.
                manager.GetType().GetField("currentFunction", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(manager, Main.Program.Function("Twice"));
                click(manager, "btnCopy");
                click(manager, "btnPaste");
                Assert.NotNull(Main.Program.Function("Twice2"));
                Assert.True(manager.Changed);
            });
        }

        [Fact]
        public void ProgramAttributesLayoutAndZoomFromTheMenus()
        {
            Ui.Run(() =>
            {
                Ui.Start("");
                Ui.WhenShown<EditProgramAttributes>(dialog =>
                {
                    dialog.ProgramName = "Payroll";
                    dialog.Authors = "Ada";
                    dialog.DialogResult = DialogResult.OK;
                });
                menu("Program Attributes");
                Assert.Equal("Payroll", Main.Program.ProgramName);
                Assert.Equal("Ada", Main.Program.Authors);
                Assert.True(Main.Program.IsChanged);

                Ui.WhenShown<LayoutChooser>(dialog => click(dialog, "btnConsole"));
                menu("Layout Windows");
                Assert.True(GUI.Console.IsOpen);
                // The console layout leaves the editor narrower than 60% of the screen's working
                // width.
                Assert.True(FormsApp.EditorWindow.Width < Screen.PrimaryScreen.WorkingArea.Width * 0.6);

                // The turtle window opens in its slot the first time, beside the editor.
                Ui.WhenShown<LayoutChooser>(dialog => click(dialog, "btnTurtleConsole"));
                menu("Layout Windows");
                var turtle = (Form)GUI.Turtle.ViewScreen;
                // The message prints both bounds if the turtle window is not past the editor's
                // midpoint.
                Assert.True(turtle.Left > FormsApp.EditorWindow.Left + FormsApp.EditorWindow.Width / 2, turtle.Bounds + " beside " + FormsApp.EditorWindow.Bounds);

                float size = Main.Program.Font.Size;
                menu("Zoom In");
                Assert.True(Main.Program.Font.Size > size);

                // A chart scrolled to the right comes back into view when zooming out makes it fit.
                FormsApp.EditorWindow.Width = 320;
                while (GUI.Editor.CanZoom(1)) menu("Zoom In");
                var scroll = field<CustomHorizontalScroll>(FormsApp.EditorWindow, "hsChart");
                scroll.Value = scroll.Maximum;
                Ui.Pump();
                Assert.True(Main.Program.Window.X > 0);
                while (Main.Program.Font.Size > size) menu("Zoom Out");
                Assert.Equal(0, Main.Program.Window.X);
            });
        }

        [Fact]
        public void HomepageWithoutABrowserShowsTheErrorDialog()
        {
            Ui.Run(() =>
            {
                Ui.Start("");
                bool shown = false;
                // The handler closes the error dialog so the menu click returns and the flag can
                // be checked.
                Ui.WhenShown<ErrorDialog>(dialog => { shown = true; dialog.Close(); });
                menu("Homepage");
                Assert.True(shown);
            });
        }
    }
}
