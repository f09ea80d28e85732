using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Interface languages: the language files against the English one, and the language dialog
    /// (ChangeTranslation) driven from the main window's menu on one UI thread (under Xvfb).
    /// Settings go to a registry folder of their own, removed afterwards.
    /// </summary>
    public class LanguageTests : IDisposable
    {
        const string registryFolder = "FlowchartEditor Language Tests";
        static readonly string folder = Path.Combine(Path.GetTempPath(), "language-tests-" + Guid.NewGuid().ToString("N"));
        readonly string savedFolder = Settings.RegistryFolder;

        public LanguageTests()
        {
            Directory.CreateDirectory(folder);
            Settings.RegistryFolder = registryFolder;
            Ui.Run(() =>
            {
                if (Main.Program == null) Main.Setup();
            });
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
                FormsApp.EditorWindow?.Dispose();
                Main.Translation = Main.FindTranslation("en");
            });
            Settings.RegistryFolder = savedFolder;
            Ui.RemoveSettings(registryFolder);
        }

        /// <summary>The Language_* resources (those Main.FindTranslation reads), by name; null where no file exists.</summary>
        static Dictionary<string, string> languageFiles()
        {
            return typeof(Properties.Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.Name.StartsWith("Language_"))
                .ToDictionary(p => p.Name, p => (string)p.GetValue(null));
        }

        /// <summary>Section name to its keys, repeated sections merged as Translation reads them.</summary>
        static Dictionary<string, HashSet<string>> sections(string text)
        {
            var ini = new SettingsManager(text);
            var result = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < ini.Count; i++)
            {
                string name = ini[i].Name.Trim();
                if (!result.ContainsKey(name)) result[name] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (int j = 0; j < ini[i].Count; j++) result[name].Add(ini[i][j].Key.Trim());
            }
            return result;
        }

        /// <summary>A private field, declared on the owner's class or a base class.</summary>
        static T field<T>(object owner, string name)
        {
            return (T)Ui.Field(owner, name);
        }

        /// <summary>Every item of the main window's menu bar and toolbar, drop-downs included.</summary>
        static IEnumerable<ToolStripItem> items(ToolStripItemCollection collection)
        {
            foreach (ToolStripItem item in collection)
            {
                yield return item;
                if (item is ToolStripDropDownItem)
                    foreach (ToolStripItem sub in items((item as ToolStripDropDownItem).DropDownItems)) yield return sub;
            }
        }

        static IEnumerable<ToolStripItem> editorItems()
        {
            return items(field<MenuStrip>(FormsApp.EditorWindow, "mnuMain").Items)
                .Concat(items(field<ToolStrip>(FormsApp.EditorWindow, "tlsMain").Items));
        }

        /// <summary>Opens the language dialog from the main window's menu; action runs once it is up.</summary>
        static void changeLanguage(Action<ChangeTranslation> action)
        {
            Ui.WhenShown(action);
            string text = Main.Translation.Get("Editor", "Language");
            editorItems().OfType<ToolStripMenuItem>().First(i => i.Text == text).PerformClick();
            Ui.Pump();
        }

        [Fact]
        public void EveryLanguageFileHoldsEverySectionAndKeyOfTheEnglishFile()
        {
            var english = sections(Properties.Resources.Language_English);
            var faults = new List<string>();
            foreach (var file in languageFiles().OrderBy(f => f.Key))
            {
                if (file.Value == null)
                {
                    faults.Add(file.Key + ": no file");
                    continue;
                }
                var have = sections(file.Value);
                var missing = new List<string>();
                foreach (var section in english)
                {
                    if (!have.ContainsKey(section.Key))
                        missing.Add("[" + section.Key + "]");
                    else
                        missing.AddRange(section.Value.Where(k => !have[section.Key].Contains(k)).Select(k => "[" + section.Key + "] " + k));
                }
                if (missing.Count > 0) faults.Add(file.Key + ": " + string.Join(", ", missing));
            }
            Assert.True(faults.Count == 0, "missing from the language files:\n" + string.Join("\n", faults));
        }

        [Fact]
        public void NoMenuOrToolbarItemShowsAMissingKeyInAnyLanguage()
        {
            var faults = new List<string>();
            Ui.Run(() =>
            {
                Ui.Start("");
                foreach (var file in languageFiles().Where(f => f.Value != null).OrderBy(f => f.Key))
                {
                    // What the language dialog's OK leads to in the main window.
                    FormsApp.SetupMainProgramTranslation(new Translation(file.Value));
                    GUI.ApplySettings();
                    var unknown = editorItems().Select(i => i.Text ?? "").Where(t => t.Length > 2 && t.StartsWith("?") && t.EndsWith("?")).Distinct().ToList();
                    if (unknown.Count > 0) faults.Add(file.Key + ": " + string.Join(", ", unknown));
                }
            });
            Assert.True(faults.Count == 0, "untranslated menu items:\n" + string.Join("\n", faults));
        }

        [Fact]
        public void ALanguageChosenInTheDialogReachesTheProgramAndTheSettings()
        {
            Ui.Run(() =>
            {
                Ui.Start("");
                changeLanguage(dialog => field<Button>(dialog, "btnENUK").PerformClick());
                Assert.Equal("en-gb", Main.Translation.Code);
                Assert.Equal("en-gb", Settings.Load("Language", "", false));

                // The next start reads it back, and no longer asks for a language.
                Main.Translation = Main.FindTranslation("en");
                FormsApp.LoadSettings();
                Assert.Equal("en-gb", Main.Translation.Code);
                Assert.False(FormsApp.MustPromptLanguage);
            });
        }

        [Fact]
        public void ALanguageFileLoadedFromDiskIsUsed()
        {
            string path = Path.Combine(folder, "Test.ini");
            File.WriteAllText(path, Properties.Resources.Language_English
                .Replace("[Main]\nCode=en\n", "[Main]\nCode=xx\n").Replace("[Editor]\nFile=File\n", "[Editor]\nFile=Fichier de test\n"));
            Ui.Run(() =>
            {
                Ui.Start("");
                changeLanguage(dialog =>
                {
                    // Ctrl+Alt+B shows the hidden Browse button; its file prompt is Mono's own dialog
                    // form, whose file name box and Open button are private fields of the FileDialog.
                    dialog.GetType().GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialog, new object[] { new KeyEventArgs(Keys.B | Keys.Control | Keys.Alt) });
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    int ticks = 0;
                    timer.Tick += (s, e) =>
                    {
                        // A few ticks after it shows, once the prompt has filled its file list.
                        Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                        if (prompt != null && ++ticks == 4)
                        {
                            timer.Stop();
                            object fileDialog = field<object>(prompt, "owner");
                            field<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
                            field<Button>(fileDialog, "openSaveButton").PerformClick();
                        }
                    };
                    timer.Start();
                    field<Button>(dialog, "btnBrowse").PerformClick();
                });
                Assert.Equal("xx", Main.Translation.Code);
                Assert.Contains(editorItems(), i => i.Text == "Fichier de test");
                Assert.Equal("xx", Settings.Load("Language", "", false));
            });
        }
    }
}
