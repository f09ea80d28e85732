/*
 * Tests colour schemes and chart styles end to end through their dialogs, each on the UI thread
 * given by Ui.Run. Because a dialog opened from the menu is modal and blocks until closed, each
 * test first arms whenDialog or whenFileDialog with what to do. It then opens the dialog, and that
 * action runs from a timer inside the dialog's own message loop. The test's assertions come after
 * the blocking call returns. The constructor points settings at a fresh registry key and empties
 * the download caches, Dispose removes that key and restores the saved one, and Catalogue serves
 * stub scheme files over local HTTP.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Colour schemes and chart styles chosen, downloaded and edited through their dialogs, opened
    /// from the main window's menu on one UI thread (under Xvfb).
    /// </summary>
    public class SchemeStyleTests : IDisposable
    {
        /// <summary>
        /// Serves stubs/schemes, the stand-in for the scheme catalogue server, on a free port of
        /// 127.0.0.1, with its own address in place of the catalogue's port-8000 folder.
        /// </summary>
        sealed class Catalogue : IDisposable
        {
            /// <summary>
            /// Closing this listener in Dispose makes the pending GetContext throw, which is what
            /// ends the serving thread.
            /// </summary>
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;

            public Catalogue()
            {
                // Walks up from the test binaries' folder until it finds one holding
                // stubs/schemes.
                string folder = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(folder, "stubs", "schemes")))
                    folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
                folder = Path.Combine(folder, "stubs", "schemes");
                string prefix = "http://127.0.0.1:" + FreePort() + "/";
                Url = prefix + "schemes.ini";
                listener.Prefixes.Add(prefix);
                listener.Start();
                // A background thread, so a listener left running does not keep the process alive;
                // requests are served one at a time.
                new Thread(() =>
                {
                    while (true)
                    {
                        HttpListenerContext context;
                        try { context = listener.GetContext(); } catch { return; }
                        // The URL path is unescaped and taken relative to the stub folder; for
                        // example "/a%20b.ini" is read as the file "a b.ini".
                        string path = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/')));
                        if (File.Exists(path))
                        {
                            // Addresses in a served file that point at port 8000 are rewritten to
                            // this server's prefix, so links in the catalogue lead back here.
                            byte[] data = Encoding.UTF8.GetBytes(File.ReadAllText(path).Replace("http://127.0.0.1:8000/", prefix));
                            context.Response.OutputStream.Write(data, 0, data.Length);
                        }
                        else
                            context.Response.StatusCode = 404;
                        // Close sends the response, with the file's bytes or an empty 404.
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped at once and only
            // the number is kept.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        readonly string folder = Path.Combine(Path.GetTempPath(), "style-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The key in use before the test, put back by Dispose.
        /// </summary>
        readonly string registryFolder = Settings.RegistryFolder;

        public SchemeStyleTests()
        {
            Directory.CreateDirectory(folder);
            // Mono's file dialogs fall back to the desktop folder when their last folder is gone,
            // and stop with a message when that is missing too.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // The settings of this run, the catalogue address among them, live under a key of their own.
            Settings.RegistryFolder = "FlowchartEditorTests" + Guid.NewGuid().ToString("N");
            Ui.Run(() =>
            {
                // Main is set up once per process; the download list and scheme cache are reset so
                // schemes fetched by an earlier test are not seen.
                if (Main.Program == null) Main.Setup();
                Main.DownloadFileList = new SettingsManager();
                Main.DownloadedSchemeCache = new ColorSchemeList();
            });
        }

        public void Dispose()
        {
            Ui.CloseAll();
            // Settings are removed while RegistryFolder still names the test's key, and only then
            // is the earlier key restored.
            Ui.RemoveSettings(Settings.RegistryFolder);
            Settings.RegistryFolder = registryFolder;
            Directory.Delete(folder, true);
        }

        static void start(string catalogue)
        {
            // The catalogue address is saved before FormsApp.Setup runs, and the window is shown
            // and pumped so its menus exist before a test clicks them.
            Settings.Save("Scheme Catalog", catalogue, false);
            FormsApp.Setup("");
            FormsApp.MustPromptLanguage = false;
            FormsApp.EditorWindow.Show();
            Ui.Pump();
        }

        static T field<T>(object owner, string name)
        {
            return (T)Ui.Field(owner, name);
        }

        static void mouseDown(Control control)
        {
            // Calls the protected OnMouseDown by reflection with one left click at (2, 2), so
            // MouseDown handlers run as for a real press.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
        }

        /// <summary>Clicks the row of a CustomOptionList, as the mouse does.</summary>
        static void clickRow(CustomOptionList list, string caption)
        {
            // Finds the first item with the caption and takes the CustomOption child at that same
            // index, so child order must follow item order.
            int row = Enumerable.Range(0, list.Count).First(i => list[i].Caption == caption);
            mouseDown(list.Controls.OfType<CustomOption>().ElementAt(row));
        }

        /// <summary>Clicks the main window's menu item with the given caption key.</summary>
        static void menu(string key)
        {
            // The caption comes from the current translation, and only the items one level under
            // each top menu are searched.
            string text = Main.Translation.Get("Editor", key);
            field<MenuStrip>(FormsApp.EditorWindow, "mnuMain").Items.Cast<ToolStripMenuItem>()
                .SelectMany(top => top.DropDownItems.OfType<ToolStripMenuItem>()).First(i => i.Text == text).PerformClick();
            Ui.Pump();
        }

        /// <summary>
        /// Runs an action on the dialog of type T once it is shown and ready; after 15 seconds
        /// without that, closes the modal dialogs of type T instead.
        /// </summary>
        static void whenDialog<T>(Func<T, bool> ready, Action<T> action) where T : Form
        {
            // Ticks arrive through the UI thread's message loop, which inside a modal dialog is
            // the dialog's loop. With 50 ms ticks, 300 ticks come to 15 seconds.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && ready(f));
                if (dialog != null)
                {
                    timer.Stop();
                    action(dialog);
                }
                else if (++ticks == 300)
                {
                    timer.Stop();
                    // Closing the stuck modal dialogs lets the blocking call return, so the test
                    // fails on its assertions instead of hanging.
                    foreach (T stuck in Application.OpenForms.OfType<T>().Where(f => f.Modal).ToArray()) stuck.Close();
                }
            };
            timer.Start();
        }

        static bool ready(SelectScheme dialog)
        {
            // Ready once the category list is filled and OK is enabled.
            return field<CustomOptionList>(dialog, "lstCategory").Count > 0 && field<Button>(dialog, "btnOK").Enabled;
        }

        [Fact]
        public void ChoosingASchemeRecoloursTheChart()
        {
            Ui.Run(() =>
            {
                // No catalogue answers, so only the built-in schemes are offered.
                start("http://127.0.0.1:" + FreePort() + "/schemes.ini");
                // Kept so the test can restore the normal translation after the dialog has closed.
                Translation english = Main.Translation;
                ColorScheme blueprints = Main.ColorSchemes["Blueprints"];
                string[] rows = null;
                string category = null;
                // A translation without scheme names: the rows show the schemes' codes.
                Main.Translation = new Translation("[Main]\nCode=xx\n");
                whenDialog<SelectScheme>(ready, dialog =>
                {
                    var categories = field<CustomOptionList>(dialog, "lstCategory");
                    category = categories[0].Caption;
                    clickRow(categories, category);
                    var schemes = field<CustomOptionList>(dialog, "lstColorScheme");
                    rows = Enumerable.Range(0, schemes.Count).Select(i => schemes[i].Caption).ToArray();
                    clickRow(schemes, "Blueprints");
                    mouseDown(field<CustomOption>(dialog, "chkApplyToAll"));
                    field<Button>(dialog, "btnOK").PerformClick();
                });
                // Blocks until the armed action presses OK.
                FormsApp.EditorWindow.ChooseColorScheme();
                // Read while the code-only translation is still set, so it matches what the dialog
                // showed as the first category.
                string classic = Main.Translation.Get("Color Scheme", "Classic");
                Main.Translation = english;
                Assert.Equal(classic, category);
                // Without scheme names in the translation, the rows must equal the scheme names in
                // the list's order.
                Assert.Equal(Enumerable.Range(0, Main.ColorSchemes.Count).Select(i => Main.ColorSchemes.NameAt(i)), rows);

                Assert.Same(blueprints, Main.ColorScheme);
                Color page = blueprints["Page"].FillColor;
                Assert.Equal(page, Main.Program.Styles["Page"].FillColor);
                // Pixel (1, 1) of the rendered chart lies on the page, so it must carry the
                // scheme's page fill.
                Assert.Equal(page.ToArgb(), Main.Program.Image.GetPixel(1, 1).ToArgb());
                // "Apply the scheme to all windows" was ticked: the main window takes the page colour too.
                Assert.True(FormsApp.ApplySchemeToWindows);
                Assert.Equal(page.ToArgb(), FormsApp.EditorWindow.BackColor.ToArgb());
            });
        }

        [Fact]
        public void ASchemeDownloadedFromTheCatalogueIsKeptAndSelectable()
        {
            // Disposing the catalogue closes its listener and stops its thread.
            using (var catalogue = new Catalogue())
            {
                Ui.Run(() =>
                {
                    start(catalogue.Url);
                    string[] offered = null;
                    // Ready once the tree holds nodes, meaning the catalogue list has arrived.
                    whenDialog<DownloadScheme>(dialog => field<TreeView>(dialog, "tvSchemes").Nodes.Count > 0, dialog =>
                    {
                        var tree = field<TreeView>(dialog, "tvSchemes");
                        // The tree has categories at the top level and schemes beneath them; this
                        // flattens it to the schemes, in order.
                        TreeNode[] schemes = tree.Nodes.Cast<TreeNode>().SelectMany(category => category.Nodes.Cast<TreeNode>()).ToArray();
                        offered = schemes.Select(node => node.Text).ToArray();
                        tree.SelectedNode = schemes.First(node => node.Text == "Night Sky");
                        field<Button>(dialog, "btnOK").PerformClick();
                    });
                    menu("Download Scheme");
                    Assert.Equal(new[] { "Night Sky", "Forest", "Sunset" }, offered);
                    ColorScheme downloaded = Main.ColorScheme;
                    Assert.Equal("Night Sky", downloaded.Name);
                    Assert.Equal(Color.FromArgb(0x10, 0x18, 0x30).ToArgb(), Main.Program.Styles["Page"].FillColor.ToArgb());
                    // The chosen scheme is the very instance kept in the download cache, not a
                    // copy.
                    Assert.Same(downloaded, Main.DownloadedSchemeCache["Night Sky"]);

                    // Back to a built-in scheme, then the downloaded one again from its catalogue category.
                    FormsApp.SetupMainProgramScheme(Main.ColorSchemes[0]);
                    whenDialog<SelectScheme>(ready, dialog =>
                    {
                        // The downloaded scheme is looked for under its catalogue category,
                        // "Dark".
                        clickRow(field<CustomOptionList>(dialog, "lstCategory"), "Dark");
                        clickRow(field<CustomOptionList>(dialog, "lstColorScheme"), "Night Sky");
                        field<Button>(dialog, "btnOK").PerformClick();
                    });
                    FormsApp.EditorWindow.ChooseColorScheme();
                    Assert.Same(downloaded, Main.ColorScheme);
                });
            }
        }

        /// <summary>
        /// Answers the next file dialog with a file name, under "All Files" when allFiles is set, so
        /// the dialog's default extension decides the extension.
        /// </summary>
        static void whenFileDialog(string fileName, bool allFiles)
        {
            whenDialog<Form>(dialog => dialog.GetType().Name == "DialogForm", dialog =>
            {
                // Exact ComboBox type only, leaving out subclasses; the filter box is a
                // DropDownList and the name box a DropDown.
                ComboBox[] boxes = controls(dialog).OfType<ComboBox>().Where(box => box.GetType() == typeof(ComboBox)).ToArray();
                if (allFiles)
                {
                    ComboBox filter = boxes.First(box => box.DropDownStyle == ComboBoxStyle.DropDownList);
                    // The last filter entry is taken to be "All Files".
                    filter.SelectedIndex = filter.Items.Count - 1;
                }
                boxes.First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                ((Button)dialog.AcceptButton).PerformClick();
            });
        }

        static System.Collections.Generic.IEnumerable<Control> controls(Control parent)
        {
            // Every descendant control, each parent before its children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(controls(child)));
        }

        [Fact]
        public void AStyleSavedByTheEditorLoadsBackTheSame()
        {
            // Where the save is expected to land once the style's extension is added to the bare
            // name.
            string path = Path.Combine(folder, "Mine.fcht");
            Ui.Run(() =>
            {
                start("");
                ChartStyle builtIn = Main.ChartStyle;
                Flowchart.ShapeType builtInInput = builtIn["Input"].Type;
                ChartStyle saved = null;
                ChartStyle kept = null;
                ChartStyle loaded = null;
                bool wasDescriptive = false, backByCaption = false;
                whenDialog<ChartStyleEditor>(dialog => true, dialog =>
                {
                    // Each part is changed by pressing its picture and then the wanted shape.
                    mouseDown(field<PictureBox>(dialog, "picInput"));
                    mouseDown(field<PictureBox>(dialog, "picShapeTrapezoid"));
                    mouseDown(field<PictureBox>(dialog, "picWhile"));
                    mouseDown(field<PictureBox>(dialog, "picShapeDiamond"));
                    // Recorded before the Descriptive option is toggled, so the loaded style can
                    // be checked against its opposite.
                    wasDescriptive = dialog.ChartStyle["While"].IsDescriptive;
                    mouseDown(field<CustomOption>(dialog, "chkDescriptive"));
                    // A press on the option's caption toggles it once: back, then over again.
                    Label caption = field<Label>(field<CustomOption>(dialog, "chkDescriptive"), "lblCaption");
                    mouseDown(caption);
                    backByCaption = dialog.ChartStyle["While"].IsDescriptive == wasDescriptive;
                    mouseDown(caption);
                    field<CustomTextBox>(dialog, "txtName").Text = "Mine";
                    // Saved under "All Files" with a bare name: the style's own extension is added.
                    whenFileDialog(Path.Combine(folder, "Mine"), true);
                    field<ToolStripButton>(dialog, "btnSaveAs").PerformClick();
                    saved = dialog.ChartStyle;
                    // A file that fails to load leaves the style being edited in place.
                    Ui.CloseWhenShown<MessageWindow>(message => { });
                    // Calls the dialog's private open(string) with a file that does not exist; the
                    // message it raises is closed by the line above.
                    dialog.GetType().GetMethod("open", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null)
                        .Invoke(dialog, new object[] { Path.Combine(folder, "Missing.fcht") });
                    kept = dialog.ChartStyle;
                    // After New, the saved file is opened only if the save wrote it; otherwise
                    // loaded stays null and the assertions below report it.
                    field<ToolStripButton>(dialog, "btnNew").PerformClick();
                    if (File.Exists(path))
                    {
                        whenFileDialog(path, false);
                        field<ToolStripButton>(dialog, "btnOpen").PerformClick();
                        loaded = dialog.ChartStyle;
                    }
                    // Closing the editor lets the blocking menu call return.
                    dialog.Close();
                });
                menu("Chart Style Editor");

                Assert.True(File.Exists(path), "saved with the chart style extension");
                // The failed open left the same style instance in the editor.
                Assert.Same(saved, kept);
                // Opening the file built a new instance rather than reusing the one saved.
                Assert.NotSame(saved, loaded);
                Assert.Equal("Mine", loaded.Name);
                Assert.Equal(Flowchart.ShapeType.Trapezoid, loaded["Input"].Type);
                Assert.Equal(!wasDescriptive, loaded["While"].IsDescriptive);
                Assert.True(backByCaption, "a press on the caption toggles once");
                for (int i = 0; i < saved.Count; i++)
                {
                    // Each element of the saved style is looked up by name in the loaded one and
                    // must match in shape and caption.
                    Assert.Equal(saved[i].Type, loaded[saved.NameAt(i)].Type);
                    Assert.Equal(saved[i].Caption, loaded[saved.NameAt(i)].Caption);
                }
                // The style last open in the editor becomes the program's style when the editor
                // closes.
                Assert.Same(loaded, Main.ChartStyle);
                // The editor worked on a copy: the built-in style it started from is as it was.
                Assert.Equal(builtInInput, builtIn["Input"].Type);
                Assert.NotEqual("", builtIn.Code);
                Assert.Equal(Flowchart.ShapeType.Trapezoid, Main.Program.Shapes["Input"]);
            });
        }
    }
}
