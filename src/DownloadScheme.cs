/*
 * Lets the user pick a color scheme from an online catalog, preview it, and hand it back through
 * the public ColorScheme field when the dialog closes with OK. On first show, if the shared
 * download list is empty, a timer delays fetching the catalog INI so the window can paint first;
 * otherwise the cached list is used directly. generateDirectory turns the list's "scheme" and
 * "category" sections into a two-level tree whose leaf Tags hold URLs. Selecting a leaf downloads
 * that scheme, or reuses it from a shared cache, and redraws the preview. A counter of work in
 * progress disables OK and Cancel and blocks closing until it drops back to zero.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Flowgorithm
{
    internal class DownloadScheme : Form
    {
        /// <summary>
        /// Count of active operations, raised and lowered by setWorking, and any nonzero value
        /// means busy. For example, Shown sets it to 1 while the timer waits, so a tree selection
        /// made during that time is ignored.
        /// </summary>
        private int isWorkingCounter;

        /// <summary>
        /// Result of the dialog. Load replaces it with a default scheme, and each downloaded or
        /// cached scheme the user selects replaces it again.
        /// </summary>
        public ColorScheme ColorScheme;

        private IContainer components;
        private Label lblPreviewBox;
        private Button btnCancel;
        private Button btnOK;
        private TreeView tvSchemes;
        private Label lblPad;
        private Label lblAbout;
        private Label lblShape;
        private PictureBox picWaitDirectory;
        private System.Windows.Forms.Timer timerDownload;

        public DownloadScheme()
        {
            InitializeComponent();

            FormsApp.SetFontAndScale(this);
            FormsApp.SetColors(this);

            lblShape.BackgroundImage = FormsApp.CreateHeader(lblShape);

            lblAbout.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
            lblAbout.BackgroundImage = FormsApp.CreateHeader(lblAbout);
            lblPad.BackgroundImage = FormsApp.CreateHeader(lblPad);

            Text = Main.Translation.Get("Download Color Scheme", "Title");
            lblAbout.Text = Main.Translation.Get("Download Color Scheme", "About");

            btnOK.Text = Main.Translation.Get("Name", "OK");
            btnCancel.Text = Main.Translation.Get("Name", "Cancel");

            // Keeps the preview column the same height as the tree so the two line up.
            lblPreviewBox.Height = tvSchemes.Height;

            // Centers the wait image over the tree; with the tree at x 16 and 368 wide and a
            // 64-wide image, Left = 16 + (368 - 64) / 2 = 168.
            picWaitDirectory.Left = tvSchemes.Left + (tvSchemes.Width - picWaitDirectory.Width) / 2;
            picWaitDirectory.Top = tvSchemes.Top + (tvSchemes.Height - picWaitDirectory.Height) / 2;
            picWaitDirectory.BackColor = tvSchemes.BackColor;

            tvSchemes.Font = FormsApp.FontGUIRelative(1.125, false);

            setupIcons();
        }

        private void setupIcons()
        {
            lblShape.Image = FormsApp.Icons["header download"];
        }

        private void DownloadScheme_Load(object sender, EventArgs e)
        {
            ColorScheme = new ColorScheme();
        }

        private bool isWorking
        {
            get
            {
                // Clamps a negative count back to zero, so an unmatched setWorking(false) cannot
                // leave the dialog stuck as busy.
                if (isWorkingCounter < 0) isWorkingCounter = 0;
                return isWorkingCounter != 0;
            }
        }

        private void setWorking(bool working)
        {
            // Each true must be paired with a false; refreshControls then enables or disables the
            // buttons from the new count.
            isWorkingCounter += working ? 1 : -1;
            refreshControls();
        }

        private bool loadWebsiteList()
        {
            // downloadText turns any failure into "", so an empty result means the shared list was
            // not parsed and stays as it was.
            string iniText = downloadText(FormsApp.FileLinkSchemeINI);
            if (iniText == "")
                return false;
            Main.DownloadFileList.ParseINI(iniText);
            return true;
        }

        private void generateDirectory()
        {
            // Scheme file names are relative to the Main section's Folder value, which gets a
            // trailing slash so that a file "a.ini" joins as folder/a.ini.
            string folder = Main.DownloadFileList["Main"]["Folder"].Text, url, categoryName, translatedName;
            if (!folder.EndsWith("/")) folder = folder + "/"; // Ensure that ends with slash

            // Maps category key to translated scheme name to URL; the tree later shows categories
            // in the order this manager holds them.
            SettingsManager sections = new SettingsManager();
            SettingsManager.Section r;

            // list of schemes
            for (int i = 0; i < Main.DownloadFileList.Count; i++)
            {
                r = Main.DownloadFileList[i];
                if (r.Name.ToLower() == "scheme")
                {
                    url = folder + r["file"].Text;
                    categoryName = r["category"].Text;
                    translatedName = getTranlatedName(r);
                    if (r["hidden"].Text.ToLower() != "true") // skip if hidden
                        sections[categoryName][translatedName].Text = url;
                }
            }

            // localized categories
            for (int i = 0; i < Main.DownloadFileList.Count; i++)
            {
                r = Main.DownloadFileList[i];
                if (r.Name.ToLower() == "category")
                {
                    categoryName = r["name"].Text;
                    translatedName = getTranlatedName(r);
                    // Only the display Name is replaced, while the category key used above remains
                    // the lookup, so schemes keep their grouping and the tree shows the translated
                    // title.
                    sections[categoryName].Name = translatedName;
                }
            }

            tvSchemes.BeginUpdate();
            tvSchemes.Nodes.Clear();
            TreeNode node;
            TreeNode firstNode = null;
            for(int i = 0; i < sections.Count; i++)
            {
                // Category nodes get no Tag, so tvSchemes_AfterSelect ignores them; only leaves
                // carry a URL.
                node = tvSchemes.Nodes.Add(sections[i].Name);
                if (i == 0) 
                    firstNode = node;
                for (int j = 0; j < sections[i].Count; j++)
                    node.Nodes.Add(sections[i][j].Key).Tag = cleanURL(sections[i][j].Text);
            }
            // BeginUpdate/EndUpdate suppress redraw while rebuilding, and the first category is
            // scrolled into view after everything is expanded.
            tvSchemes.ExpandAll();
            if (firstNode != null)
                firstNode.EnsureVisible();
            tvSchemes.EndUpdate();
        }

        /// <summary>
        /// Picks the most specific name available: the dialect key, then the language family key,
        /// then "en", and finally the section's own name.
        /// </summary>
        private string getTranlatedName(SettingsManager.Section section)
        {
            string res;
            string codeFamilyOnly = Main.Translation.CodeFamilyOnly;
            string codeDialectOnly = Main.Translation.CodeDialectOnly;
            if (section.Contains(codeDialectOnly)) // test if translation to a local code
                res = section[codeDialectOnly].Text;
            else if (section.Contains(codeFamilyOnly)) // test if translation to a language
                res = section[codeFamilyOnly].Text;
            else if (section.Contains("en")) // test if translation to english
                res = section["en"].Text;
            else // use the default name
                res = section.Name;
            return res;
        }

        /// <summary>
        /// Returns the trimmed UTF-8 body, or "" on any exception, so callers treat "" as failure;
        /// a blank response looks the same as a failed one.
        /// </summary>
        private string downloadText(string url)
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.Encoding = Encoding.UTF8;
                return webClient.DownloadString(url).Trim();
            }
            catch
            {
                return "";
            }
        }

        private string cleanURL(string original)
        {
            // Escapes only spaces, so "My Scheme.ini" becomes "My%20Scheme.ini".
            return original.Replace(" ", "%20");
        }

        private void updatePreview()
        {
            lblPreviewBox.Image = FormsApp.CreatePreview(ColorScheme, Main.ChartStyle, lblPreviewBox.Width, lblPreviewBox.Height);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void tvSchemes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Ignores selections while busy and on category nodes, which have no Tag.
            if (!isWorking && e.Node.Tag != null)
                setScheme(e.Node.Text, e.Node.Tag.ToString());
        }

        /// <summary>
        /// Runs on the UI thread and blocks while it downloads. setWorking brackets the whole body,
        /// and the finally block lowers the count even if parsing throws.
        /// </summary>
        private void setScheme(string translatedName, string url)
        {
            setWorking(true);

            try
            {
                if (url != "")
                {
                    // The URL is already escaped, so ".../Ocean%20Blue.ini" gives the key
                    // "Ocean%20Blue", which is also stored as ColorScheme.Code.
                    string filename = Path.GetFileNameWithoutExtension(url);
                    if (Main.DownloadedSchemeCache.Contains(filename))
                    {
                        ColorScheme = Main.DownloadedSchemeCache[filename];
                        updatePreview();
                    }
                    else
                    {
                        // Refresh forces the hourglass to paint at once, because the blocking
                        // download that follows would otherwise delay painting until it ends.
                        lblPreviewBox.BackColor = ColorScheme["Page"].FillColor;
                        lblPreviewBox.Image = FormsApp.Icons["header hourglass"];
                        lblPreviewBox.Refresh();
     
                        // MAKE SURE THAT WE DID NOT DOWNLOAD TOO QUICKLY SHOWING THIS IMAGE
                        // WE ACTUALLY WANT A BIT OF INDICATION THAT WORK DID OCCUR
                        string content;
                        DateTime before = DateTime.Now;
                        content = downloadText(url);
                        TimeSpan ts = DateTime.Now - before;
                        // Pads the wait to at least 500 ms: a 120 ms download sleeps 380 ms, while
                        // a 700 ms one gives -200 and does not sleep.
                        int sleep = 500 - (int)ts.TotalMilliseconds;
                        if (sleep > 0)
                            Thread.Sleep(sleep);

                        if (content == "")
                        {
                            // On failure the result resets to a default scheme and nothing is
                            // cached, so selecting the same node again retries the download.
                            lblPreviewBox.BackColor = Color.White;
                            lblPreviewBox.Image = FormsApp.Icons["header file not found"];
                            lblPreviewBox.Refresh();
                            ColorScheme = new ColorScheme();
                        }
                        else
                        {
                            ColorScheme = new ColorScheme(content);
                            ColorScheme.Code = filename;
                            ColorScheme.Name = translatedName;
                            // Each new scheme goes into the shared cache, which
                            // RemoveFromTopIfOver(12) then trims.
                            Main.DownloadedSchemeCache.Add(ColorScheme);
                            Main.DownloadedSchemeCache.RemoveFromTopIfOver(12);
                            updatePreview();
                        }
                    }
                }
            }
            finally
            {
                setWorking(false);
            }
        }

        private void btnHomepage_Click(object sender, EventArgs e)
        {
            FormsApp.OpenWebsite("http://www.flowchart-schemes.example/schemes");
        }

        private void downloadScheme_Shown(object sender, EventArgs e)
        {
            // The download list is shared across dialogs, so the catalog is fetched only while it
            // is empty; a failed fetch leaves it empty, and the next opening tries again.
            if(Main.DownloadFileList.Count == 0)
            {
                picWaitDirectory.BackgroundImage = FormsApp.Icons["header hourglass"];
                picWaitDirectory.Visible = true;
                // This count is lowered only in timerDownload_Tick, so the buttons and closing
                // stay blocked until the fetch attempt finishes.
                setWorking(true);
                timerDownload.Interval = 1000; // wait for the interface to fully show
                timerDownload.Start();
            }
            else
            {
                picWaitDirectory.Visible = false;
                setup();
            }
        }

        private void timerDownload_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire only once. The empty catch swallows any error
            // from setup, so the setWorking(false) after it still balances the call made in Shown.
            timerDownload.Stop();
            try
            {
                picWaitDirectory.Visible = true;
                if (loadWebsiteList())
                {
                    setup();
                    picWaitDirectory.Visible = false;
                }
                else
                {
                    // The wait image changes to the not-found icon and stays visible, and the tree
                    // stays empty.
                    picWaitDirectory.BackgroundImage = FormsApp.Icons["header file not found"];
                }
            }
            catch
            {
            }
            setWorking(false);
        }

        private void setup()
        {
            // The tree is built before the preview, which at this point shows the default scheme
            // set in Load.
            generateDirectory();
            updatePreview();
        }

        private void refreshControls()
        {
            btnCancel.Enabled = !isWorking;
            btnOK.Enabled = !isWorking;
        }

        private void DownloadScheme_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels every close attempt, including the window's close box, while the counter is
            // nonzero.
            e.Cancel = isWorking;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout in unscaled pixels; the constructor then applies scaling, header images and
        /// translated text on top of these values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DownloadScheme));
            this.lblPreviewBox = new Label();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.tvSchemes = new TreeView();
            this.lblPad = new Label();
            this.lblAbout = new Label();
            this.lblShape = new Label();
            this.picWaitDirectory = new PictureBox();
            this.timerDownload = new System.Windows.Forms.Timer(this.components);
            ((ISupportInitialize)this.picWaitDirectory).BeginInit();
            this.SuspendLayout();
            // 
            // lblPreviewBox
            // 
            this.lblPreviewBox.BackColor = Color.White;
            this.lblPreviewBox.BorderStyle = BorderStyle.FixedSingle;
            this.lblPreviewBox.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPreviewBox.Location = new Point(412, 96);
            this.lblPreviewBox.Name = "lblPreviewBox";
            this.lblPreviewBox.Size = new Size(140, 300);
            this.lblPreviewBox.TabIndex = 60;
            this.lblPreviewBox.TextAlign = ContentAlignment.BottomCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new Point(456, 412);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(96, 32);
            this.btnCancel.TabIndex = 65;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnOK.Location = new Point(352, 412);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(96, 32);
            this.btnOK.TabIndex = 64;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tvSchemes
            // 
            this.tvSchemes.Location = new Point(16, 96);
            this.tvSchemes.Name = "tvSchemes";
            this.tvSchemes.Size = new Size(368, 296);
            this.tvSchemes.TabIndex = 67;
            this.tvSchemes.AfterSelect += new TreeViewEventHandler(this.tvSchemes_AfterSelect);
            // 
            // lblPad
            // 
            this.lblPad.AutoEllipsis = true;
            this.lblPad.BackColor = Color.FromArgb(64, 128, 192);
            this.lblPad.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPad.ForeColor = Color.White;
            this.lblPad.Location = new Point(552, 0);
            this.lblPad.Name = "lblPad";
            this.lblPad.Size = new Size(20, 80);
            this.lblPad.TabIndex = 71;
            this.lblPad.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblAbout
            // 
            this.lblAbout.AutoEllipsis = true;
            this.lblAbout.BackColor = Color.FromArgb(32, 96, 160);
            this.lblAbout.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAbout.ForeColor = Color.White;
            this.lblAbout.Location = new Point(96, 0);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Size = new Size(456, 80);
            this.lblAbout.TabIndex = 70;
            this.lblAbout.Text = "About Text";
            this.lblAbout.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblShape
            // 
            this.lblShape.BackColor = Color.FromArgb(64, 128, 192);
            this.lblShape.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblShape.ForeColor = Color.White;
            this.lblShape.Image = Flowgorithm.Properties.Resources.Placeholder;
            this.lblShape.Location = new Point(0, 0);
            this.lblShape.Name = "lblShape";
            this.lblShape.Size = new Size(96, 80);
            this.lblShape.TabIndex = 69;
            this.lblShape.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // picWaitDirectory
            // 
            this.picWaitDirectory.BackgroundImageLayout = ImageLayout.Center;
            this.picWaitDirectory.Location = new Point(168, 208);
            this.picWaitDirectory.Name = "picWaitDirectory";
            this.picWaitDirectory.Size = new Size(64, 64);
            this.picWaitDirectory.TabIndex = 73;
            this.picWaitDirectory.TabStop = false;
            // 
            // timerDownload
            // 
            this.timerDownload.Tick += new EventHandler(this.timerDownload_Tick);
            // 
            // DownloadScheme
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(568, 457);
            this.Controls.Add(this.picWaitDirectory);
            this.Controls.Add(this.lblPad);
            this.Controls.Add(this.lblAbout);
            this.Controls.Add(this.lblShape);
            this.Controls.Add(this.tvSchemes);
            this.Controls.Add(this.lblPreviewBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadScheme";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Download Online Scheme";
            this.FormClosing += new FormClosingEventHandler(this.DownloadScheme_FormClosing);
            this.Load += new EventHandler(this.DownloadScheme_Load);
            this.Shown += new EventHandler(this.downloadScheme_Shown);
            ((ISupportInitialize)this.picWaitDirectory).EndInit();
            this.ResumeLayout(false);
        }
    }
}
