/*
 * A modal dialog that lets the user pick a color scheme, shows a preview of it and leaves the
 * choice in the public ColorScheme field once OK sets DialogResult. When the shared
 * Main.DownloadFileList is empty on first show, a one-shot timer downloads the scheme directory
 * INI. On success the category list gets a "Classic" entry of built-in schemes followed by the
 * downloaded categories; on failure it gets the built-in schemes only. Clicking a category fills
 * the second list with entries whose values are either built-in index strings or scheme URLs, and
 * clicking one of those selects that scheme. A busy counter disables OK and Cancel and blocks
 * closing while work runs, and a local .fclr file can be loaded instead.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;

namespace Flowgorithm
{
	class SelectScheme : System.Windows.Forms.Form
  {


    /// <summary>
    /// Nesting count of running operations: each setWorking(true) is paired with a
    /// setWorking(false), and any nonzero value means busy.
    /// </summary>
    private int isWorkingCounter = 0;
    /// <summary>
    /// Downloaded directory: one section per category, keyed by the raw category name, whose
    /// entries map translated scheme names to full file URLs.
    /// </summary>
    SettingsManager directory;

    /// <summary>
    /// Current selection, replaced by every pick or load; callers read it after the dialog returns
    /// OK.
    /// </summary>
    public ColorScheme ColorScheme;
    /// <summary>
    /// Left at its default and used only to render the preview.
    /// </summary>
    public ChartStyle ChartStyle;

		private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblPreviewBox;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label lblPad;
    private System.Windows.Forms.Label lblAbout;
    private System.Windows.Forms.Label lblShape;
    private System.Windows.Forms.PictureBox picWaitDirectory;
    private System.Windows.Forms.Timer timerDownload;
    private CustomOptionList lstColorScheme;
    private CustomOptionList lstCategory;
    private System.Windows.Forms.Label lblColor;
    private System.Windows.Forms.Button btnOpen;
    private CustomOption chkApplyToAll;

    public SelectScheme()
    {
      InitializeComponent();

      FormsApp.SetFontAndScale(this);
      FormsApp.SetColors(this, false, false);

      lblShape.BackgroundImage = FormsApp.CreateHeader(lblShape);
      lblAbout.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
      lblAbout.BackgroundImage = FormsApp.CreateHeader(lblAbout);
      lblPad.BackgroundImage = FormsApp.CreateHeader(lblPad);

      this.Text = Main.Translation.Get("Choose Color Scheme", "Title");
      lblAbout.Text = Main.Translation.Get("Choose Color Scheme", "About");
      btnOK.Text = Main.Translation.Get("Name", "OK");
      btnCancel.Text = Main.Translation.Get("Name", "Cancel");
      btnOpen.Text = Main.Translation.Get("Menu", "Open");
      chkApplyToAll.Text = Main.Translation.Get("Menu", "Apply Scheme To All");
      lblColor.Text = Main.Translation.Get("Choose Color Scheme", "Color Label");

      // Aligns the preview with the scheme list and centres the hourglass over the category list.
      lblPreviewBox.Top = lstColorScheme.Top;
      picWaitDirectory.Left = lstCategory.Left + (lstCategory.Width - picWaitDirectory.Width) / 2;
      picWaitDirectory.Top = lstCategory.Top + (lstCategory.Height - picWaitDirectory.Height) / 2;
      picWaitDirectory.BackColor = lstCategory.BackColor;

      directory = new SettingsManager();

      this.ColorScheme = new ColorScheme();
      this.ChartStyle = new ChartStyle();

      // Stays hidden unless the caller sets ShowApplyToAll.
      this.chkApplyToAll.Visible = false;
      setupIcons();
    }

    public bool ShowApplyToAll
    {
      set { this.chkApplyToAll.Visible = value; }
    }

    public bool ApplyToAll
    {
      get { return chkApplyToAll.Checked; }
      set { chkApplyToAll.Checked = value; }
    }

    private void setupIcons()
    {
      lblShape.Image = FormsApp.Icons["header download"];
    }

    /// <summary>
    /// Both lists are switched from the Checkbox mode set in the designer to Radio mode, with no
    /// check marks.
    /// </summary>
    private void SelectScheme_Load(object sender, System.EventArgs e)
    {
      lstCategory.Mode = CustomOption.ClickMode.Radio;
      lstCategory.Icon = CustomOption.DisplayIcon.SelectRight;
      lstCategory.ShowCheckMark = false;

      lstColorScheme.Mode = CustomOption.ClickMode.Radio;
      lstColorScheme.Icon = CustomOption.DisplayIcon.Circle;
      lstColorScheme.ShowCheckMark = false;
    }

    /// <summary>
    /// A counter that has gone negative is reset to zero here and reported as idle.
    /// </summary>
    private bool isWorking
    {
      get
      {
        if (isWorkingCounter < 0)
          isWorkingCounter = 0;
        return isWorkingCounter != 0;
      }
    }
    /// <summary>
    /// Every change re-evaluates the OK and Cancel buttons.
    /// </summary>
    private void setWorking(bool working)
    {
      isWorkingCounter += (working ? 1 : -1);
      refreshControls();
    }

    /// <summary>
    /// An empty result covers both a failed request and a blank response, because downloadText
    /// returns "" on any exception and trims its result; false sends the caller to the built-in
    /// fallback.
    /// </summary>
    private bool loadWebsiteList()
    {
      string text = downloadText(FormsApp.FileLinkSchemeINI);
      if (text == "")
        return false;

      Main.DownloadFileList.ParseINI(text, false);
      return true;
    }
    /// <summary>
    /// Runs two passes over the list: scheme sections first, so directory categories exist, then
    /// category sections to give them display names. The folder is given a trailing slash, so
    /// "schemes" plus "ocean.fclr" becomes "schemes/ocean.fclr". Schemes whose hidden value is
    /// "true" in any letter case are skipped.
    /// </summary>
    private void populateSchemesDownload()
    {
      int i;
      int j;

      // Add Schemes
      string folder = Main.DownloadFileList["Main"]["Folder"].Text;
      if (!folder.EndsWith("/"))
        folder += "/";
      for (i = 0; i < Main.DownloadFileList.Count; i++)
      {
        SettingsManager.Section section = Main.DownloadFileList[i];
        if (section.Name.ToLower() == "scheme")
        {
          string filename = folder + section["file"].Text;
          string category = section["category"].Text;
          string name = getTranlatedName(section);
          if (section["hidden"].Text.ToLower() != "true")
            this.directory[category][name].Text = filename;
        }
      }

      // Find Names for Categories
      for (i = 0; i < Main.DownloadFileList.Count; i++)
      {
        SettingsManager.Section section = Main.DownloadFileList[i];
        if (section.Name.ToLower() == "category")
        {
          string category = section["name"].Text;
          string name = getTranlatedName(section);
          // Replaces the raw category key with its translated name for display in lstCategory.
          this.directory[category].Name = name;
        }
      }

      lstCategory.StartUpdate();
      lstCategory.Rows = 10;
      // Values are the built-in indexes as strings ("0", "1", ...), which
      // lstColorScheme_ItemClicked later parses back into integers.
      SettingsManager.Section classic = new SettingsManager.Section();
      for (i = 0; i < Main.ColorSchemes.Count; i++)
      {
        classic.Add(Main.Translation.Get("Color Scheme", Main.ColorSchemes.NameAt(i), Main.ColorSchemes.NameAt(i)), i.ToString());
      }
      lstCategory.Add(Main.Translation.Get("Color Scheme", "Classic"), classic);
      // Downloaded categories follow Classic, in directory order.
      for (j = 0; j < directory.Count; j++)
      {
        lstCategory.Add(directory[j].Name, directory[j]);
      }
      lstCategory.EndUpdate();
    }
    /// <summary>
    /// Fallback used when the directory can't be fetched: only the Classic category of built-in
    /// schemes.
    /// </summary>
    private void populateSchemesBuiltIn()
    {
      // Add schemes
      lstCategory.StartUpdate();
      lstCategory.Rows = 10;
      SettingsManager.Section classic = new SettingsManager.Section();
      for (int i = 0; i < Main.ColorSchemes.Count; i++)
      {
        classic.Add(Main.Translation.Get("Color Scheme", Main.ColorSchemes.NameAt(i), Main.ColorSchemes.NameAt(i)), i.ToString());
      }
      lstCategory.Add(Main.Translation.Get("Color Scheme", "Classic"), classic);
      lstCategory.EndUpdate();
    }
    private void clearCategoryItems()
    {
      this.lstColorScheme.Clear();
    }
    /// <summary>
    /// Lists the chosen category's schemes with the same row count as the category list; values
    /// pass through cleanURL, which leaves index strings unchanged.
    /// </summary>
    private void updateCategoryItems(SettingsManager.Section category)
    {
      // Clear
      lstColorScheme.Clear();

      // Add schemes
      lstColorScheme.StartUpdate();
      lstColorScheme.Rows = lstCategory.Rows;
      for (int i = 0; i < category.Count; i++)
      {
        // Add directory scheme
        lstColorScheme.Add(category[i].Key, cleanURL(category[i].Text));
      }
      lstColorScheme.EndUpdate();

    }

    /// <summary>
    /// Picks the display name in this order: local dialect key, language family key, "en", then the
    /// section's own name.
    /// </summary>
    private string getTranlatedName(SettingsManager.Section section)
    {
      string result = "";
      string localFamily = Main.Translation.CodeFamilyOnly;
      string localDialect = Main.Translation.CodeDialectOnly;
      if (section.Contains(localDialect))
        result = section[localDialect].Text;
      else
      if (section.Contains(localFamily))
        result = section[localFamily].Text;
      else
      if (section.Contains("en"))
        result = section["en"].Text;
      else
        result = section.Name;
      return result;
    }

    /// <summary>
    /// Any exception yields "", so callers treat "" as failure; a response that is only whitespace
    /// also ends up as "".
    /// </summary>
    private string downloadText(string url)
    {
      string result;
      try
      {
        WebClient downloadString = new WebClient();
        downloadString.Encoding = Encoding.UTF8;
        result = downloadString.DownloadString(url);
      }
      catch
      {
        return "";
      }
      return result.Trim();
    }
    /// <summary>
    /// Only spaces are escaped, e.g. "my scheme.fclr" becomes "my%20scheme.fclr".
    /// </summary>
    private string cleanURL(string original)
    {
      return original.Replace(" ", "%20");
    }

    private void updatePreview()
    {
      lblPreviewBox.Image = FormsApp.CreatePreview(this.ColorScheme, this.ChartStyle, lblPreviewBox.Width, lblPreviewBox.Height, Color.Black);
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.OK;
      this.Close();
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void setScheme(ColorScheme scheme)
    {
      this.ColorScheme = scheme;
      updatePreview();
    }
    /// <summary>
    /// Runs on the UI thread and blocks it while downloading, so the hourglass is drawn with an
    /// explicit Refresh. The cache key is the file name without its extension, e.g.
    /// "folder/ocean.fclr" gives "ocean". Downloads are padded to at least 500 ms: one that takes
    /// 200 ms sleeps 300 more. The finally block keeps the busy counter balanced even if a step
    /// throws.
    /// </summary>
    private void setSchemeURL(string url)
    {
      setWorking(true);
      try
      {
        if (url != "")
        {
          string code = Path.GetFileNameWithoutExtension(url);
          if (Main.DownloadedSchemeCache.Contains(code))
          {
            this.ColorScheme = Main.DownloadedSchemeCache[code];
            updatePreview();
          }
          else
          {
            lblPreviewBox.BackColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowBody).FillColor;
            lblPreviewBox.Image = FormsApp.Icons["header hourglass"];
            lblPreviewBox.Refresh();
            string content;
            DateTime start = DateTime.Now;
            content = downloadText(url);
            TimeSpan diff = DateTime.Now - start;
            int wait = 500 - (int)diff.TotalMilliseconds;
            if (wait > 0)
              System.Threading.Thread.Sleep(wait);
            if (content == "")
            {
              lblPreviewBox.BackColor = Color.White;
              lblPreviewBox.Image = FormsApp.Icons["header file not found"];
              lblPreviewBox.Refresh();
              // The scheme falls back to the default, but updatePreview is not called, so the
              // not-found icon stays visible.
              this.ColorScheme = new ColorScheme();
            }
            else
            {
              this.ColorScheme = new ColorScheme(content);
              this.ColorScheme.Code = code;
              Main.DownloadedSchemeCache.Add(this.ColorScheme);
              // Keeps the shared cache bounded at 12 entries after each new download.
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

    /// <summary>
    /// The directory is fetched only when the shared list is empty; later openings reuse it. The
    /// one-second timer lets the form paint before the blocking download starts, and the busy count
    /// raised here is lowered at the end of timerDownload_Tick.
    /// </summary>
    private void SelectScheme_Shown(object sender, EventArgs e)
    {
      if (Main.DownloadFileList.Count == 0)
      {
        picWaitDirectory.BackgroundImage = FormsApp.Icons["header hourglass"];
        picWaitDirectory.Visible = true;
        picWaitDirectory.BringToFront();
        setWorking(true);
        timerDownload.Interval = 1000;
        timerDownload.Start();
      }
      else
      {
        picWaitDirectory.Visible = false;
        populateSchemesDownload();
      }
      updatePreview();
    }

    private void timerDownload_Tick(object sender, EventArgs e)
    {
      // Stopping first makes the tick run only once; any failure, reported or thrown, falls back
      // to built-in schemes and leaves the not-found icon visible.
      timerDownload.Stop();
      try
      {
        if (loadWebsiteList())
        {
          populateSchemesDownload();
          picWaitDirectory.Visible = false;
        }
        else
        {
          picWaitDirectory.BackgroundImage = FormsApp.Icons["header file not found"];
          populateSchemesBuiltIn();
        }
      }
      catch
      {
        picWaitDirectory.BackgroundImage = FormsApp.Icons["header file not found"];
        populateSchemesBuiltIn();
      }
      updatePreview();
      setWorking(false);
    }

    private void refreshControls()
    {
      btnCancel.Enabled = !isWorking;
      btnOK.Enabled = !isWorking;
    }

    /// <summary>
    /// Prevents closing while a download is in progress.
    /// </summary>
    private void DownloadScheme_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      e.Cancel = isWorking;
    }

    /// <summary>
    /// The sender is the clicked item's value, not the list control: a ColorScheme is applied
    /// directly, and a Section fills the scheme list.
    /// </summary>
    private void lstCategory_ItemClicked(object sender, EventArgs e)
    {
      if (sender is ColorScheme)
      {
        setScheme(sender as ColorScheme);
        clearCategoryItems();
      }
      else
      if (sender is SettingsManager.Section)
      {
        SettingsManager.Section section = sender as SettingsManager.Section;
        updateCategoryItems(section);
      }
    }

    /// <summary>
    /// A numeric value selects a built-in scheme by index; anything else is treated as a URL.
    /// Exceptions from either path are swallowed, so the previous scheme stays in place.
    /// </summary>
    private void lstColorScheme_ItemClicked(object sender, EventArgs e)
    {
      try
      {
        if (sender != null)
        {
          int num;
          if (Int32.TryParse(sender.ToString(), out num))
            setScheme(Main.ColorSchemes[num]);
          else
            setSchemeURL(sender.ToString());
        }
      }
      catch { }
    }

    private void lstCategory_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// After a file is loaded, all categories are unchecked and the scheme list is cleared, so no
    /// list entry appears to match the loaded scheme.
    /// </summary>
    private void btnOpen_Click(object sender, EventArgs e)
    {
      FormsApp.PromptFileResult result;
      string filter;
      filter = Main.Translation.Get("Dialog", "Color Scheme Files") + " (*.fclr)|*.fclr|" + Main.Translation.Get("Dialog", "All Files") + " (*.*)|*.*";
      result = FormsApp.PromptFileOpen(this, Main.Translation.Get("Dialog", "Open Color Scheme"), filter, "fclr", "");
      if (result.OK)
      {
        this.ColorScheme = new ColorScheme();
        this.ColorScheme.LoadINI(result.FileName);
        lstCategory.SetAllChecks(false);
        lstColorScheme.Clear();
        updatePreview();
      }
    }

    private void lblPad_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// A right-button double-click copies a 256 by 448 preview to the clipboard and reports the
    /// time in the footer.
    /// </summary>
    private void lblPreviewBox_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        Clipboard.SetImage(FormsApp.CreatePreview(this.ColorScheme, this.ChartStyle, 256, 448));
        GUI.SetFooterTranslation("Clipboard Image", "Time", DateTime.Now.ToLongTimeString());
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container, which owns the timer, only when called from Dispose
      // rather than from a finalizer.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Forms Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectScheme));
      this.lblPreviewBox = new System.Windows.Forms.Label();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.lblPad = new System.Windows.Forms.Label();
      this.lblAbout = new System.Windows.Forms.Label();
      this.lblShape = new System.Windows.Forms.Label();
      this.picWaitDirectory = new System.Windows.Forms.PictureBox();
      this.timerDownload = new System.Windows.Forms.Timer(this.components);
      this.lblColor = new System.Windows.Forms.Label();
      this.btnOpen = new System.Windows.Forms.Button();
      this.chkApplyToAll = new CustomOption();
      this.lstColorScheme = new CustomOptionList();
      this.lstCategory = new CustomOptionList();
      ((System.ComponentModel.ISupportInitialize)(this.picWaitDirectory)).BeginInit();
      this.SuspendLayout();
      // 
      // lblPreviewBox
      // 
      this.lblPreviewBox.BackColor = System.Drawing.Color.WhiteSmoke;
      this.lblPreviewBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPreviewBox.Location = new System.Drawing.Point(608, 136);
      this.lblPreviewBox.Name = "lblPreviewBox";
      this.lblPreviewBox.Size = new System.Drawing.Size(160, 320);
      this.lblPreviewBox.TabIndex = 60;
      this.lblPreviewBox.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.lblPreviewBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lblPreviewBox_MouseDoubleClick);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCancel.Location = new System.Drawing.Point(652, 556);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(120, 40);
      this.btnCancel.TabIndex = 65;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnOK.Location = new System.Drawing.Point(524, 556);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(120, 40);
      this.btnOK.TabIndex = 64;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // lblPad
      // 
      this.lblPad.AutoEllipsis = true;
      this.lblPad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
      this.lblPad.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPad.ForeColor = System.Drawing.Color.White;
      this.lblPad.Location = new System.Drawing.Point(764, 0);
      this.lblPad.Name = "lblPad";
      this.lblPad.Size = new System.Drawing.Size(20, 80);
      this.lblPad.TabIndex = 71;
      this.lblPad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblPad.Click += new System.EventHandler(this.lblPad_Click);
      // 
      // lblAbout
      // 
      this.lblAbout.AutoEllipsis = true;
      this.lblAbout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
      this.lblAbout.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblAbout.ForeColor = System.Drawing.Color.White;
      this.lblAbout.Location = new System.Drawing.Point(96, 0);
      this.lblAbout.Name = "lblAbout";
      this.lblAbout.Size = new System.Drawing.Size(672, 80);
      this.lblAbout.TabIndex = 70;
      this.lblAbout.Text = "About Text";
      this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblShape
      // 
      this.lblShape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
      this.lblShape.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblShape.ForeColor = System.Drawing.Color.White;
      this.lblShape.Image = global::Flowgorithm.Properties.Resources.Placeholder;
      this.lblShape.Location = new System.Drawing.Point(0, 0);
      this.lblShape.Name = "lblShape";
      this.lblShape.Size = new System.Drawing.Size(96, 80);
      this.lblShape.TabIndex = 69;
      this.lblShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // picWaitDirectory
      // 
      this.picWaitDirectory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.picWaitDirectory.Location = new System.Drawing.Point(540, 8);
      this.picWaitDirectory.Name = "picWaitDirectory";
      this.picWaitDirectory.Size = new System.Drawing.Size(64, 64);
      this.picWaitDirectory.TabIndex = 73;
      this.picWaitDirectory.TabStop = false;
      // 
      // timerDownload
      // 
      this.timerDownload.Tick += new System.EventHandler(this.timerDownload_Tick);
      // 
      // lblColor
      // 
      this.lblColor.Font = new System.Drawing.Font("Arial", 9F);
      this.lblColor.Location = new System.Drawing.Point(16, 96);
      this.lblColor.Name = "lblColor";
      this.lblColor.Size = new System.Drawing.Size(460, 32);
      this.lblColor.TabIndex = 77;
      this.lblColor.Text = "Color Scheme:";
      this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnOpen
      // 
      this.btnOpen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnOpen.Location = new System.Drawing.Point(16, 556);
      this.btnOpen.Name = "btnOpen";
      this.btnOpen.Size = new System.Drawing.Size(120, 40);
      this.btnOpen.TabIndex = 83;
      this.btnOpen.Text = "Load";
      this.btnOpen.UseVisualStyleBackColor = true;
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      // 
      // chkApplyToAll
      // 
      this.chkApplyToAll.Checked = false;
      this.chkApplyToAll.CheckedBackColor = System.Drawing.SystemColors.Highlight;
      this.chkApplyToAll.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
      this.chkApplyToAll.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
      this.chkApplyToAll.Icon = CustomOption.DisplayIcon.Square;
      this.chkApplyToAll.Location = new System.Drawing.Point(16, 476);
      this.chkApplyToAll.Mode = CustomOption.ClickMode.Checkbox;
      this.chkApplyToAll.Name = "chkApplyToAll";
      this.chkApplyToAll.Padding = new System.Windows.Forms.Padding(4);
      this.chkApplyToAll.ShowCheckMark = true;
      this.chkApplyToAll.Size = new System.Drawing.Size(564, 40);
      this.chkApplyToAll.TabIndex = 81;
      this.chkApplyToAll.UncheckedBackColor = System.Drawing.SystemColors.ControlLightLight;
      this.chkApplyToAll.UncheckedBorderColor = System.Drawing.SystemColors.ControlDark;
      // 
      // lstColorScheme
      // 
      this.lstColorScheme.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstColorScheme.CheckedBackColor = System.Drawing.SystemColors.Highlight;
      this.lstColorScheme.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstColorScheme.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
      this.lstColorScheme.Icon = CustomOption.DisplayIcon.Circle;
      this.lstColorScheme.Location = new System.Drawing.Point(304, 136);
      this.lstColorScheme.Mode = CustomOption.ClickMode.Checkbox;
      this.lstColorScheme.Name = "lstColorScheme";
      this.lstColorScheme.Padding = new System.Windows.Forms.Padding(4);
      this.lstColorScheme.Rows = 16;
      this.lstColorScheme.ScrollArrowColor = System.Drawing.SystemColors.ControlDark;
      this.lstColorScheme.ScrollBackColor = System.Drawing.SystemColors.Highlight;
      this.lstColorScheme.ScrollBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstColorScheme.ShowCheckMark = true;
      this.lstColorScheme.Size = new System.Drawing.Size(276, 320);
      this.lstColorScheme.TabIndex = 74;
      this.lstColorScheme.ThumbBackColor = System.Drawing.SystemColors.Highlight;
      this.lstColorScheme.ThumbBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstColorScheme.ItemClicked += new System.EventHandler(this.lstColorScheme_ItemClicked);
      // 
      // lstCategory
      // 
      this.lstCategory.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstCategory.CheckedBackColor = System.Drawing.SystemColors.Highlight;
      this.lstCategory.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstCategory.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
      this.lstCategory.Icon = CustomOption.DisplayIcon.Square;
      this.lstCategory.Location = new System.Drawing.Point(16, 136);
      this.lstCategory.Mode = CustomOption.ClickMode.Checkbox;
      this.lstCategory.Name = "lstCategory";
      this.lstCategory.Padding = new System.Windows.Forms.Padding(4);
      this.lstCategory.Rows = 5;
      this.lstCategory.ScrollArrowColor = System.Drawing.SystemColors.ControlDark;
      this.lstCategory.ScrollBackColor = System.Drawing.SystemColors.Highlight;
      this.lstCategory.ScrollBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstCategory.ShowCheckMark = true;
      this.lstCategory.Size = new System.Drawing.Size(276, 320);
      this.lstCategory.TabIndex = 76;
      this.lstCategory.ThumbBackColor = System.Drawing.SystemColors.Highlight;
      this.lstCategory.ThumbBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstCategory.ItemClicked += new System.EventHandler(this.lstCategory_ItemClicked);
      this.lstCategory.Load += new System.EventHandler(this.lstCategory_Load);
      // 
      // SelectScheme
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(783, 609);
      this.Controls.Add(this.btnOpen);
      this.Controls.Add(this.chkApplyToAll);
      this.Controls.Add(this.lblColor);
      this.Controls.Add(this.lstColorScheme);
      this.Controls.Add(this.picWaitDirectory);
      this.Controls.Add(this.lblPad);
      this.Controls.Add(this.lblAbout);
      this.Controls.Add(this.lblShape);
      this.Controls.Add(this.lblPreviewBox);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.lstCategory);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectScheme";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Download Online Scheme";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadScheme_FormClosing);
      this.Load += new System.EventHandler(this.SelectScheme_Load);
      this.Shown += new System.EventHandler(this.SelectScheme_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.picWaitDirectory)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }

}
