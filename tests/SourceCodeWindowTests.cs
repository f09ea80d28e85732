/*
 * Tests for the source code window: choosing languages from its menu, saving, reading template
 * files, and following a running program. Each test runs on the shared window thread through
 * Ui.Run and loads a small program first, either through open or through Ui.Load. Languages are
 * chosen by clicking the menu's private buttons, which are reached by reflection through Ui.Field.
 * The tests share the global GUI.SourceCode viewer and the FormsApp settings, so Dispose closes
 * every window after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// The source code window: languages chosen through the language menu, saving, template
    /// files, and following a run.
    /// </summary>
    public class SourceCodeWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the class after each test, so every window is closed before the next test
        /// starts.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        /// <summary>
        /// Main declares count, assigns 3 to it and outputs it, so the Python text must contain
        /// "count = 3".
        /// </summary>
        const string Program = "<declare name=\"count\" type=\"Integer\" array=\"False\" size=\"\"/>" +
                               "<assign variable=\"count\" expression=\"3\"/>" +
                               "<output expression=\"count\" newline=\"True\"/>";

        /// <summary>
        /// The cast assumes that the viewer's screen is a SourceCodeForm.
        /// </summary>
        static SourceCodeForm open()
        {
            Ui.Load(Program);
            GUI.Display(GUI.WindowID.SourceCode);
            return (SourceCodeForm)GUI.SourceCode.ViewScreen;
        }

        /// <summary>
        /// Chooses a language as a user would: the menu's viewer is the form, and the named button
        /// field is clicked. The menu is then disposed so it does not stay among the open forms.
        /// </summary>
        static void choose(SourceCodeForm form, string button)
        {
            var menu = new MenuChooseGenerator { Viewer = form };
            menu.Show();
            ((Button)Ui.Field(menu, button)).PerformClick();
            menu.Dispose();
        }

        [Fact]
        public void ChosenLanguageIsShownAndSavedWithItsExtension()
        {
            Ui.Run(() =>
            {
                var form = open();
                choose(form, "btnPython");
                Assert.Equal("python", GUI.SourceCode.Generator.Key);
                Assert.Equal("Python", ((ToolStripLabel)Ui.Field(form, "lblLanguage")).Text);
                string python = GUI.SourceCode.ToText();
                Assert.Contains("count = 3", python);

                // Switching to auto proves that the text follows the generator. Python is then
                // chosen again so that the save below writes Python.
                choose(form, "btnAuto");
                Assert.NotEqual(python, GUI.SourceCode.ToText());
                choose(form, "btnPython");

                // Save through the window's own dialog: the name has no extension, the dialog adds
                // the language's.
                string folder = Path.Combine(Path.GetTempPath(), "runwin-" + Guid.NewGuid());
                Directory.CreateDirectory(folder);
                form.DefaultFilename = Path.Combine(folder, "count");
                // The save dialog is modal, so the click on btnSave blocks. This timer ticks
                // inside the dialog's message loop and looks for the first visible form with an
                // accept button other than the source window. It stops itself before clicking, so
                // it accepts only once and keeps DefaultFilename.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.AcceptButton != null && f != form);
                    if (dialog != null) { timer.Stop(); ((Button)dialog.AcceptButton).PerformClick(); }
                };
                timer.Start();
                ((ToolStripButton)Ui.Field(form, "btnSave")).PerformClick();
                timer.Dispose();
                // Exactly one file, named count.py, shows that the dialog added the language's
                // extension to "count".
                Assert.Equal(new[] { "count.py" }, Directory.GetFiles(folder).Select(Path.GetFileName).ToArray());
                Assert.Equal(python, File.ReadAllText(Path.Combine(folder, "count.py")));
                Directory.Delete(folder, true);
            });
        }

        [Fact]
        public void ClosingKeepsTheLanguageAndLineNumbersForTheNextWindow()
        {
            Ui.Run(() =>
            {
                var form = open();
                choose(form, "btnRuby");
                ((ToolStripButton)Ui.Field(form, "btnLineNumbers")).PerformClick();
                Assert.False(GUI.SourceCode.ShowLineNumbers);
                form.Close();
                Assert.Equal("ruby", FormsApp.SourceCodeLanguage);
                Assert.False(FormsApp.SourceCodeLineNumbers);

                // Setting other values on the live viewer before showing it again proves that
                // Display restores the values kept at close.
                GUI.SourceCode.SetGeneratorWithKey("auto");
                GUI.SourceCode.ShowLineNumbers = true;
                GUI.Display(GUI.WindowID.SourceCode);
                Assert.Equal("ruby", GUI.SourceCode.Generator.Key);
                Assert.False(GUI.SourceCode.ShowLineNumbers);
            });
        }

        [Fact]
        public void AFunctionNotShownHasTheColoursOfItsShapes()
        {
            Ui.Run(() =>
            {
                Ui.Load("<call expression=\"Greet()\"/><output expression=\"1\" newline=\"True\"/>",
                        "<function name=\"Greet\" type=\"None\" variable=\"\"><parameters/><body>" +
                        "<output expression=\"2\" newline=\"True\"/></body></function>");
                GUI.Display(GUI.WindowID.SourceCode);
                GUI.SourceCode.SetGeneratorWithKey("python");
                // Gathers the statement behind each generated line and keeps the outputs. One
                // output comes from Main and one from Greet, which is not shown on its own. Both
                // must use the same Output style object.
                var outputs = Enumerable.Range(0, GUI.SourceCode.Count).Select(i => GUI.SourceCode.Generator[i].Source)
                    .OfType<Stm.Output>().ToArray();
                Assert.Equal(2, outputs.Length);
                Assert.All(outputs, o => Assert.Same(Main.Program.Styles["Output"], o.Style));
            });
        }

        [Fact]
        public void ExitWithTheWindowOpenSavesItsLanguage()
        {
            Ui.Run(() =>
            {
                choose(open(), "btnJava");
                // Resetting the stored value means the language found at exit can only come from
                // the window that is still open.
                FormsApp.SourceCodeLanguage = "auto"; // as read at the start
                FormsApp.EditorWindow.Close();
                Assert.Equal("java", Settings.Load("Source Code Viewer", "Language", "", false));
                // Closing the editor ended it, so it is started again as Program.Main does.
                Ui.Start("");
            });
        }

        [Fact]
        public void RunScrollsTheCodeToTheRunningStatement()
        {
            Ui.Run(() =>
            {
                // Sixty output statements push the input statement far below the top of the code.
                // The run stops there to wait for input.
                Ui.Load("<declare name=\"n\" type=\"Integer\" array=\"False\" size=\"\"/>" +
                        string.Concat(Enumerable.Repeat("<output expression=\"1\" newline=\"True\"/>", 60)) +
                        "<input variable=\"n\"/>");
                GUI.Display(GUI.WindowID.SourceCode);
                GUI.SourceCode.SetGeneratorWithKey("python");
                // The code is scrolled to the top, so a start line above zero can only come from
                // following the run.
                GUI.SourceCode.StartLine = 0;
                GUI.Run();
                Assert.True(GUI.WaitForInput);
                Assert.True(GUI.SourceCode.StartLine > 0);
                // Stops the run that is still waiting for input.
                GUI.Halt();
            });
        }

        [Fact]
        public void TemplateFileReplacesTheGeneratorAndASecondFileReplacesTheFirst()
        {
            Ui.Run(() =>
            {
                open();
                string first = Path.GetTempFileName(), second = Path.GetTempFileName();
                // Each template has a Language section and a Program section. The Program text
                // appears in the generated code, which is how each file's effect is seen.
                File.WriteAllText(first, "[Language]\nName=First\nExtension=one\n\n[Program]\nText=FIRST PROGRAM\n");
                File.WriteAllText(second, "[Language]\nName=Second\nExtension=two\n\n[Program]\nText=SECOND PROGRAM\n");
                GUI.SourceCode.SetGeneratorFromFile(first);
                Assert.Contains("FIRST PROGRAM", GUI.SourceCode.ToText());
                GUI.SourceCode.SetGeneratorFromFile(second);
                Assert.Equal("two", GUI.SourceCode.Generator.Extension);
                Assert.Contains("SECOND PROGRAM", GUI.SourceCode.ToText());
                File.Delete(first);
                File.Delete(second);
            });
        }
    }
}
