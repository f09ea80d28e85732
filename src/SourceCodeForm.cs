/*
 * Shows the current flowchart program as source code in a chosen language, with a toolbar for the
 * language, line style, colors, padding, line numbers, zoom, run control, save and copy. The form
 * only lays out its picture box and scrollbar; generating and drawing the code, along with the
 * generator, zoom and toggles, live in the shared GUI.SourceCode object, which the form drives
 * through properties, Refresh and ZoomBy. Each new image arrives through ContentUpdated, which
 * shows it, sizes the scrollbar to the line count and resyncs the buttons. A nesting counter plus
 * the initializing flag mark the form as busy, so Resize and Scroll handlers skip work the form
 * itself started. On close, the language key and line-number setting go back to FormsApp, where
 * the constructor reads them the next time.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm {

internal class SourceCodeForm : Form, GUI.IViewScreen {

    /// <summary>
    /// The current flowchart file name without folder or extension, offered as the file name in the
    /// save dialog.
    /// </summary>
    public string DefaultFilename;
    /// <summary>
    /// Language chooser popup; showMenu disposes it and builds a new one on every opening.
    /// </summary>
    private MenuChooseGenerator menu;
    /// <summary>
    /// True for the whole constructor, so isWorking reports busy and the Resize and Scroll handlers
    /// do nothing while controls are built.
    /// </summary>
    private bool isInitializing;
    /// <summary>
    /// Count of setWorking(true) calls not yet matched by setWorking(false); nonzero means the form
    /// is updating its own controls.
    /// </summary>
    private int isWorkingLevel;

    public SourceCodeForm() {

        // Initialize controls

            isInitializing = true;
            isWorkingLevel = 0;
            InitializeComponent();
            // The designer code does not wire MouseWheel, so it is subscribed here.
            this.MouseWheel += new MouseEventHandler(SourceCodeViewer_MouseWheel);
            this.FormClosed += (sender, e) => GUI.NotifyClose(GUI.WindowID.SourceCode);

        // Set variables (the generator before the first refresh, which needs one)

            SetGeneratorToKey(FormsApp.SourceCodeLanguage);
            GUI.SourceCode.ShowLineNumbers = FormsApp.SourceCodeLineNumbers;
            // For example, a current path ending in "\loop.fprg" gives "loop".
            DefaultFilename = Path.GetFileNameWithoutExtension(FormsApp.CurrentFilePath);

        // Apply settings

            ApplySettings();
            menu = new MenuChooseGenerator();

        // Initialization Done

            isInitializing = false;

    }

    public void SetGeneratorToKey(string key) {

        GUI.SourceCode.SetGeneratorWithKey(key);

    }
    public void SetGeneratorFromFile(string filename) {

        // On failure GUI.SourceCode shows the error and keeps the previous generator.
        GUI.SourceCode.SetGeneratorFromFile(filename);

    }
    private void SourceCodeViewer_MouseWheel(object sender, MouseEventArgs e) {

        // updateScrollbars disables the scrollbar when all the code fits, and then wheel input is
        // ignored.
        if(vsCode.Enabled) {
            if(e.Delta < 0 && GUI.SourceCode.StartLine <= vsCode.Maximum - vsCode.LargeChange)
                GUI.SourceCode.StartLine += 1;
            if(e.Delta > 0 && GUI.SourceCode.StartLine > 0)
                GUI.SourceCode.StartLine -= 1;
            // The refresh ends in ContentUpdated, which moves the scrollbar thumb to the new
            // StartLine.
        }

    }

    /// <summary>
    /// Scaling runs first because arrangeControls measures from the toolbar's bottom edge, which
    /// depends on the font and scale.
    /// </summary>
    public void ApplySettings() {

        //Scale and set Font
        FormsApp.SetFontAndScale(this);

        // Redo controls
        arrangeControls();

        //Refresh Icons
        setupIcons();

        //Update Text
        Text = Main.Translation.Get("Source Code Viewer", "Title");
        btnLineStyleHanging.Text = Main.Translation.Get("Source Code Viewer", "Style Hanging");
        btnLineStyleAligned.Text = Main.Translation.Get("Source Code Viewer", "Style Aligned");
        btnChoose.ToolTipText = Main.Translation.Get("Source Code Viewer", "Language Label");
        btnLineStyle.ToolTipText = Main.Translation.Get("Source Code Viewer", "Style Label");
        btnZoomIn.ToolTipText = Main.Translation.Get("Menu", "Zoom In");
        btnZoomOut.ToolTipText = Main.Translation.Get("Menu", "Zoom Out");
        btnSave.ToolTipText = Main.Translation.Get("Menu", "Save");
        btnColors.ToolTipText = Main.Translation.Get("Source Code Viewer", "Show Colors");
        btnPadCode.ToolTipText = Main.Translation.Get("Source Code Viewer", "Pad Code");
        btnLineNumbers.ToolTipText = Main.Translation.Get("Source Code Viewer", "Line Numbers");
        btnCopy.ToolTipText = Main.Translation.Get("Source Code Viewer", "Copy Clipboard");
        btnRun.ToolTipText = Main.Translation.Get("Menu", "Run");
        btnStep.ToolTipText = Main.Translation.Get("Menu", "Step");
        btnPause.ToolTipText = Main.Translation.Get("Menu", "Pause");
        btnHalt.ToolTipText = Main.Translation.Get("Menu", "Stop");

        // Set styles
        picCode.BackColor = Main.Program.Styles["Page"].FillColor;

    }
    /// <summary>
    /// Replaces the designer's embedded images with FormsApp.Icons; btnLineStyle gets its image
    /// later, in refreshButtons, because it depends on the current line style.
    /// </summary>
    private void setupIcons() {

        btnChoose.Image = FormsApp.Icons["toolbar dropdown"];
        btnRun.Image = FormsApp.Icons["toolbar play"];
        btnStep.Image = FormsApp.Icons["toolbar step"];
        btnPause.Image = FormsApp.Icons["toolbar pause"];
        btnHalt.Image = FormsApp.Icons["toolbar halt"];
        btnLineStyleAligned.Image = FormsApp.Icons["toolbar line aligned"];
        btnLineStyleHanging.Image = FormsApp.Icons["toolbar line hanging"];
        btnPadCode.Image = FormsApp.Icons["toolbar pad code"];
        btnLineNumbers.Image = FormsApp.Icons["toolbar line numbers"];
        btnColors.Image = FormsApp.Icons["toolbar colors"];
        btnZoomIn.Image = FormsApp.Icons["toolbar zoom in"];
        btnZoomOut.Image = FormsApp.Icons["toolbar zoom out"];
        btnSave.Image = FormsApp.Icons["toolbar save"];
        btnCopy.Image = FormsApp.Icons["toolbar copy"];

    }

    /// <summary>
    /// The busy bracket keeps a resize caused during initialization or during the form's own update
    /// from relaying out and refreshing again.
    /// </summary>
    private void SourceCodeView_Resize(System.Object sender, System.EventArgs e) {

        if(!isWorking) {
            setWorking(true);
            arrangeControls();
            RefreshControls();
            setWorking(false);
        }

    }
    /// <summary>
    /// The window is placed at the exact location and size before it is restored and shown.
    /// </summary>
    public void Display(bool bringToFront, Point location, Size size) {

        FormsApp.ResizeWindowExact(this, location, size);
        WindowState = FormWindowState.Normal;
        Display(bringToFront);

    }
    public void Display(bool bringToFront) {

        try {

            // Errors while showing are ignored.
            if(WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            Show();

            if(bringToFront)
                this.BringToFront();

        } catch(Exception) {

        }

    }
    public void MakeActive() {
        Activate();
    }
    private void SourceCodeViewer_Load(object sender, System.EventArgs e) {

        // Centering keeps the checked background that RefreshControls sets behind each toggle's
        // icon.
        btnColors.BackgroundImageLayout = ImageLayout.Center;
        btnLineNumbers.BackgroundImageLayout = ImageLayout.Center;
        btnPadCode.BackgroundImageLayout = ImageLayout.Center;

        arrangeControls();
        // First render, after the controls have been laid out to their real size.
        Regenerate();


    }
    /// <summary>
    /// A "custom" key, matched without regard to case, has no translation entry, so the generator's
    /// own Name is shown; any other key is looked up as an entry in the "Source Code Viewer"
    /// section.
    /// </summary>
    private string getLanguageName(string key) {

        if(ASCII.EqualsNoCase(key, "custom"))
            return GUI.SourceCode.Generator.Name;
        else
            return Main.Translation.Get("Source Code Viewer", key);

    }
    /// <summary>
    /// Looks for "logo " plus the key, for example "logo custom" for the key "custom", and falls
    /// back to "logo custom" when no such icon exists.
    /// </summary>
    private Image getLanguageIcon(string code) {

        Image image;
        string name = "logo " + code;

        if(FormsApp.Icons.Contains(name))
            image = FormsApp.Icons[name];
        else
            image = FormsApp.Icons["logo custom"];

        return image;
    }

    private void refreshButtons() {

        string key = GUI.SourceCode.Generator.Key;

    // Language Buttons

        lblLanguage.Text = getLanguageName(key);
        lblLanguage.Image = getLanguageIcon(key);

    // LineStyleButton

        Image lineStyleImage;

        // Any style other than Aligned shows the hanging icon.
        switch(GUI.SourceCode.LineStyle) {

            case GUI.SourceCodeUI.LineStyleType.Aligned:
                lineStyleImage = FormsApp.Icons["toolbar line aligned"];
                break;
            default:
                lineStyleImage = FormsApp.Icons["toolbar line hanging"];
                break;

        }

        // The line-style button and its separator appear only when the generator's options contain
        // "align", checked as a lowercase substring.
        if(ASCII.LCase(GUI.SourceCode.Generator.Options).Contains("align")) {

            sepLineStyle.Visible = true;
            btnLineStyle.Visible = true;
            btnLineStyle.Image = lineStyleImage;

        }
        else {

            sepLineStyle.Visible = false;
            btnLineStyle.Visible = false;

        }

    }
    private void btnSave_Click(System.Object sender, System.EventArgs e) {
        saveAs();
    }

    /// <summary>
    /// With the designer sizes (client 851x448, toolbar bottom 52, scrollbar 24 wide), the picture
    /// is 827x396 at (0,52) and the scrollbar sits at x 827. The new size is passed to
    /// GUI.SourceCode so the rendering matches the visible area.
    /// </summary>
    private void arrangeControls() {

        Rectangle area;
        Rectangle bounds = this.ClientRectangle;

        area = new Rectangle(bounds.Left, bounds.Top + tsLanguage.Bottom, bounds.Width, bounds.Height - tsLanguage.Bottom);

        picCode.Location = new Point(area.Left, area.Top);
        picCode.Size = new Size(area.Width - vsCode.Width, area.Height);
        vsCode.Location = new Point(area.Right - vsCode.Width, area.Top);
        vsCode.Size = new Size(vsCode.Width, area.Height);
        GUI.SourceCode.SetSize(picCode.Size);

    }
    /// <summary>
    /// Called after changes that alter the generated text (pad code, line style), while the colors
    /// and line-number toggles only set properties.
    /// </summary>
    public void Regenerate() {

        // Flags, padding and program are set by GUI.SourceCode before it regenerates. Errors
        // are shown, and the buttons still reflect the current state.
        try {
            GUI.SourceCode.Refresh(true);
        }
        catch(Exception e) {
            FormsApp.ShowMessage("Internal Error", "Text", e.Message, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Error);
        }

    }
    /// <summary>
    /// Skipped while the form is busy, and StartLine is written only when it actually changes, so
    /// an unchanged position causes no extra work.
    /// </summary>
    private void vsCode_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e) {

        if(!isWorking) {

            if(e.NewValue != GUI.SourceCode.StartLine) {
                GUI.SourceCode.StartLine = e.NewValue;
            }

        }

    }
    private void vsCode_ValueChanged(object sender, EventArgs e) {
    }
    private void btnColors_Click(object sender, System.EventArgs e) {

        GUI.SourceCode.ShowColors = !GUI.SourceCode.ShowColors;

    }
    private void btnPadCode_Click(object sender, EventArgs e) {

        GUI.SourceCode.ShowPadCode = !GUI.SourceCode.ShowPadCode;
        Regenerate();

    }
    /// <summary>
    /// Clipboard.SetText rejects an empty string, so empty output is skipped with no message.
    /// </summary>
    private void btnCopy_Click(System.Object sender, System.EventArgs e) {

        string code;

        code = codeText();

        if(code != "") {
            Clipboard.SetText(code);
            FormsApp.ShowMessage("Clipboard Source", MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Information);
        }

    }
    /// <summary>
    /// Right-aligns index to the digit count of max: index 7 with max 120 gives "  7".
    /// </summary>
    private string numberPadded(int index, int max) {

        int w = max.ToString().Length;

        return index.ToString().PadLeft(w);


    }
    private string codeText() {

        return GUI.SourceCode.ToText();

    }
    /// <summary>
    /// The code is written as ASCII when every character is 127 or below, otherwise as UTF-8; with
    /// Encoding.UTF8, StreamWriter writes a byte order mark at the start of the file.
    /// </summary>
    private void save(string filename) {

        int i, a;
        bool foundNonASCII;
        Encoding codeEncoding;
        string code;

        code = codeText();

        // See if it is ASCII, or Unicode.
        i = 0;
        foundNonASCII = false;
        // The loop stops at the first character above 127.
        for(; i < code.Length && !foundNonASCII; i++) {
            a = code[i];
            if(a < 0 || a > 127) {
                foundNonASCII = true;
            }
        }

        if(foundNonASCII)
            codeEncoding = Encoding.UTF8;
        else
            codeEncoding = Encoding.ASCII;

        try {
            StreamWriter file = new StreamWriter(filename, false, codeEncoding);
            file.Write(code);
            file.Close();
        } catch(Exception e) {
            // Any failure to create or write the file is reported in a message, and the method
            // returns normally.
            FormsApp.ShowMessage("Save Error", "Text", e.Message, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Error);
        }

    }

    private void saveAs() {

        SaveFileDialog dialog = new SaveFileDialog();

        dialog.FileName = DefaultFilename;
        dialog.AddExtension = true;
        dialog.Title = Main.Translation.Get("Dialog", "Save Source Code");
        // For a generator named N with extension "txt", the filter is "N (*.txt)|*.txt"; with
        // AddExtension and DefaultExt, a name typed without an extension gets ".txt" added.
        dialog.Filter = getLanguageName(GUI.SourceCode.Generator.Key) + " (*." + GUI.SourceCode.Generator.Extension + ")|*." + GUI.SourceCode.Generator.Extension;
        dialog.DefaultExt = GUI.SourceCode.Generator.Extension;
        dialog.OverwritePrompt = true;
        if(dialog.ShowDialog() == DialogResult.OK) {
            save(dialog.FileName);
        }

    }

    private void picCode_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {

    }
    private void btnZoomIn_Click(System.Object sender, System.EventArgs e) {
        zoomBy(1);
    }
    private void btnZoomOut_Click(object sender, EventArgs e) {
        zoomBy(-1);
    }
    private void zoomBy(int Delta) {

        // GUI.SourceCode keeps the size within its table; the zoom buttons are disabled at
        // either end.
        GUI.SourceCode.ZoomBy(Delta);

    }

    /// <summary>
    /// Reads the run flags and zoom limits from GUI each time, marks active toggles with the
    /// checked background, then updates the language label and line-style button.
    /// </summary>
    public void RefreshControls() {

        btnZoomIn.Enabled = GUI.SourceCode.CanZoom(1);
        btnZoomOut.Enabled = GUI.SourceCode.CanZoom(-1);
        btnRun.Enabled = GUI.CanRun;
        btnStep.Enabled = GUI.CanStep;
        btnPause.Enabled = GUI.CanPause;
        btnHalt.Enabled = GUI.CanHalt;

        if(GUI.SourceCode.ShowColors)
            btnColors.BackgroundImage = FormsApp.Icons["toolbar checked background"];
        else
            btnColors.BackgroundImage = null;

        if(GUI.SourceCode.ShowLineNumbers)
            btnLineNumbers.BackgroundImage = FormsApp.Icons["toolbar checked background"];
        else
            btnLineNumbers.BackgroundImage = null;

        if(GUI.SourceCode.ShowPadCode)
            btnPadCode.BackgroundImage = FormsApp.Icons["toolbar checked background"];
        else
            btnPadCode.BackgroundImage = null;

        refreshButtons();
    }
    /// <summary>
    /// The scrollbar is enabled only when there is at least one line and the line count reaches
    /// LinesPerScreen. Value is set after Minimum and Maximum, because WinForms rejects a Value
    /// outside that range. A negative StartLine is shown as 0.
    /// </summary>
    private void updateScrollbars() {

        if(GUI.SourceCode.Count >= 1 && GUI.SourceCode.Count >= GUI.SourceCode.LinesPerScreen) {
            vsCode.LargeChange = GUI.SourceCode.LinesPerScreen;
            vsCode.Minimum = 0;
            vsCode.Maximum = GUI.SourceCode.Count - 1;
            vsCode.Value = (GUI.SourceCode.StartLine < 0) ? 0 : GUI.SourceCode.StartLine;
            vsCode.Enabled = true;
        }
        else {
            vsCode.LargeChange = GUI.SourceCode.LinesPerScreen;
            vsCode.Maximum = GUI.SourceCode.Count - 1;
            vsCode.Minimum = 0;
            vsCode.Value = 0;
            vsCode.Enabled = false;
        }

    }

    /// <summary>
    /// Calls nest: the form stays busy until every true has been matched by a false.
    /// </summary>
    private void setWorking(bool working) {
        isWorkingLevel += (working) ? 1 : -1;
    }
    /// <summary>
    /// Clamping keeps an unmatched false from hiding a later true: without it, a level of -1
    /// followed by true would read as 0 and idle.
    /// </summary>
    private bool isWorking {
        get {
            if(isWorkingLevel < 0)
                isWorkingLevel = 0;
            return (isWorkingLevel != 0 || isInitializing);
        }
    }
    /// <summary>
    /// Each new image also refreshes the scrollbar (guarded, so setting it does not scroll back)
    /// and the buttons.
    /// </summary>
    public void ContentUpdated(Image image) {

        setWorking(true);

        picCode.Image = image;
        updateScrollbars();
        RefreshControls();

        setWorking(false);

    }
    /// <summary>
    /// The state argument is not used; the buttons re-read GUI's Can flags instead.
    /// </summary>
    public void NotifyRunState(ExecuteState state) {
        RefreshControls();
    }
    private void btnChoose_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
    }
    private void btnChoose_Click(System.Object sender, System.EventArgs e) {
        showMenu();
    }

    /// <summary>
    /// The popup opens at the bottom-left of the choose button, or the bottom-right for
    /// right-to-left text, one pixel up so it meets the button's edge. The button's bounds are in
    /// toolbar coordinates, so they go through tsLanguage.PointToScreen before being set on the
    /// menu.
    /// </summary>
    private void showMenu() {

        // A fresh menu each time: under Mono a menu form that was hidden does not show again.
        if(menu != null)
            menu.Dispose();
        menu = new MenuChooseGenerator();

        Point x;
        int x1;
        int x2;

        x1 = (Main.IsTextRightToLeft) ? btnChoose.Bounds.Right : btnChoose.Bounds.Left;

        x2 = btnChoose.Bounds.Bottom - 1;
        x = tsLanguage.PointToScreen(new Point(x1, x2));

        menu.X = x.X;
        menu.Y = x.Y;
        menu.Viewer = this;
        menu.Show();

    }


    private void btnLineStyleHanging_Click(object sender, EventArgs e) {

        GUI.SourceCode.LineStyle = GUI.SourceCodeUI.LineStyleType.Hanging;
        Regenerate();

    }
    private void btnLineStyleAligned_Click(object sender, EventArgs e) {

        GUI.SourceCode.LineStyle = GUI.SourceCodeUI.LineStyleType.Aligned;
        Regenerate();

    }

    /// <summary>
    /// These are the same FormsApp fields the constructor reads, so the next viewer opens with this
    /// language and line-number setting.
    /// </summary>
    private void SourceCodeViewer_FormClosing(object sender, FormClosingEventArgs e) {

        // Save the current language
        FormsApp.SourceCodeLanguage = GUI.SourceCode.Generator.Key;
        FormsApp.SourceCodeLineNumbers = GUI.SourceCode.ShowLineNumbers;

    }

    /// <summary>
    /// KeyPreview is set in InitializeComponent, so these keys reach the form before its child
    /// controls. Keys.Add and Keys.Subtract are the numeric keypad keys, and zooming with them
    /// needs Ctrl.
    /// </summary>
    private void SourceCodeViewer_KeyDown(object sender, KeyEventArgs e) {

        switch(e.KeyCode) {
            case Keys.F5:
                if(GUI.CanRun)
                    GUI.Run();
                break;
            case Keys.F6:
                if(GUI.CanStep)
                    GUI.Step();
                break;
            case Keys.F7:
                if(GUI.CanPause)
                    GUI.Pause();
                break;
            case Keys.F8:
                if(GUI.CanHalt)
                    GUI.Halt();
                break;
            case Keys.Subtract:
                if(e.Control)
                    zoomBy(-1);
                break;
            case Keys.Add:
                if(e.Control)
                    zoomBy(1);
                break;
        }

    }

    /// <summary>
    /// No Can check here; RefreshControls disables the button when the action is not allowed.
    /// </summary>
    private void btnRun_Click(object sender, EventArgs e) {

        GUI.Run();

    }
    private void btnStep_Click(object sender, EventArgs e) {

        GUI.Step();

    }
    private void btnPause_Click(object sender, EventArgs e) {

        GUI.Pause();

    }
    private void btnHalt_Click(object sender, EventArgs e) {

        GUI.Halt();

    }
    private void btnDropdown_Click(object sender, EventArgs e) {
        showMenu();
    }
    /// <summary>
    /// Only flips the flag, with no Regenerate, like the colors toggle.
    /// </summary>
    private void btnLineNumbers_Click(object sender, EventArgs e) {

        GUI.SourceCode.ShowLineNumbers = !GUI.SourceCode.ShowLineNumbers;
    }

    /// <summary>
    /// ToString returns Label, so list controls display the label; the constructor's style argument
    /// is stored as Code.
    /// </summary>
    public class LabelListItem {

        public string Label;
        public string Code;

        public LabelListItem(string label, string style) {
            Label = label;
            Code = style;
        }

        public override string ToString() {
            return Label;
        }


    }

    protected override void Dispose(bool disposing) {

        if(disposing && components != null) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.
    //Do not modify it using the code editor.
    private System.Windows.Forms.PictureBox picCode;
    /// <summary>
    /// Its Value is the index of the first visible code line, kept equal to
    /// GUI.SourceCode.StartLine.
    /// </summary>
    private System.Windows.Forms.VScrollBar vsCode;
    private System.Windows.Forms.ToolStripSeparator sepLineStyle;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripButton btnZoomIn;
    private System.Windows.Forms.ToolStripButton btnZoomOut;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnLineNumbers;
    private System.Windows.Forms.ToolStripButton btnColors;
    private System.Windows.Forms.ToolStripButton btnPadCode;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton btnSave;
    private System.Windows.Forms.ToolStripButton btnCopy;
    /// <summary>
    /// Its Bottom edge is where arrangeControls starts the code area.
    /// </summary>
    private System.Windows.Forms.ToolStrip tsLanguage;
    private System.Windows.Forms.ToolStripDropDownButton btnLineStyle;
    private System.Windows.Forms.ToolStripMenuItem btnLineStyleHanging;
    private System.Windows.Forms.ToolStripMenuItem btnLineStyleAligned;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton btnRun;
    private System.Windows.Forms.ToolStripButton btnStep;
    private System.Windows.Forms.ToolStripButton btnPause;
    private System.Windows.Forms.ToolStripButton btnHalt;
    private System.Windows.Forms.ToolStripButton btnChoose;
    private System.Windows.Forms.ToolStripLabel lblLanguage;

    /// <summary>
    /// AutoScaleMode is None here; scaling is applied in ApplySettings through
    /// FormsApp.SetFontAndScale.
    /// </summary>
    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceCodeForm));
            this.picCode = new System.Windows.Forms.PictureBox();
            this.vsCode = new System.Windows.Forms.VScrollBar();
            this.sepLineStyle = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLineNumbers = new System.Windows.Forms.ToolStripButton();
            this.btnColors = new System.Windows.Forms.ToolStripButton();
            this.btnPadCode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.tsLanguage = new System.Windows.Forms.ToolStrip();
            this.lblLanguage = new System.Windows.Forms.ToolStripLabel();
            this.btnChoose = new System.Windows.Forms.ToolStripButton();
            this.btnLineStyle = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnLineStyleHanging = new System.Windows.Forms.ToolStripMenuItem();
            this.btnLineStyleAligned = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRun = new System.Windows.Forms.ToolStripButton();
            this.btnStep = new System.Windows.Forms.ToolStripButton();
            this.btnPause = new System.Windows.Forms.ToolStripButton();
            this.btnHalt = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.picCode)).BeginInit();
            this.tsLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // picCode
            // 
            this.picCode.BackColor = System.Drawing.Color.White;
            this.picCode.Location = new System.Drawing.Point(56, 60);
            this.picCode.Name = "picCode";
            this.picCode.Size = new System.Drawing.Size(192, 192);
            this.picCode.TabIndex = 1;
            this.picCode.TabStop = false;
            this.picCode.Paint += new System.Windows.Forms.PaintEventHandler(this.picCode_Paint);
            // 
            // vsCode
            // 
            this.vsCode.CausesValidation = false;
            this.vsCode.Location = new System.Drawing.Point(448, 52);
            this.vsCode.Name = "vsCode";
            this.vsCode.Size = new System.Drawing.Size(24, 204);
            this.vsCode.TabIndex = 2;
            this.vsCode.Scroll += new System.Windows.Forms.ScrollEventHandler(vsCode_Scroll);
            this.vsCode.ValueChanged += new System.EventHandler(vsCode_ValueChanged);
            // 
            // sepLineStyle
            // 
            this.sepLineStyle.Margin = new System.Windows.Forms.Padding(2);
            this.sepLineStyle.Name = "sepLineStyle";
            this.sepLineStyle.Padding = new System.Windows.Forms.Padding(4);
            this.sepLineStyle.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Padding = new System.Windows.Forms.Padding(4);
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 40);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(28, 40);
            this.btnZoomIn.Text = "Zoom In";
            this.btnZoomIn.Click += new System.EventHandler(btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(28, 40);
            this.btnZoomOut.Text = "Zoom Out";
            this.btnZoomOut.Click += new System.EventHandler(btnZoomOut_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Padding = new System.Windows.Forms.Padding(4);
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 40);
            // 
            // btnLineNumbers
            // 
            this.btnLineNumbers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLineNumbers.Image = ((System.Drawing.Image)(resources.GetObject("btnLineNumbers.Image")));
            this.btnLineNumbers.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnLineNumbers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLineNumbers.Margin = new System.Windows.Forms.Padding(2);
            this.btnLineNumbers.Name = "btnLineNumbers";
            this.btnLineNumbers.Size = new System.Drawing.Size(28, 40);
            this.btnLineNumbers.Text = "Line Numbers";
            this.btnLineNumbers.Click += new System.EventHandler(this.btnLineNumbers_Click);
            // 
            // btnColors
            // 
            this.btnColors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColors.Image = ((System.Drawing.Image)(resources.GetObject("btnColors.Image")));
            this.btnColors.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnColors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColors.Margin = new System.Windows.Forms.Padding(2);
            this.btnColors.Name = "btnColors";
            this.btnColors.Size = new System.Drawing.Size(28, 40);
            this.btnColors.Text = "Color Highlighting";
            this.btnColors.Click += new System.EventHandler(btnColors_Click);
            // 
            // btnPadCode
            // 
            this.btnPadCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPadCode.Image = ((System.Drawing.Image)(resources.GetObject("btnPadCode.Image")));
            this.btnPadCode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPadCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPadCode.Margin = new System.Windows.Forms.Padding(2);
            this.btnPadCode.Name = "btnPadCode";
            this.btnPadCode.Size = new System.Drawing.Size(28, 40);
            this.btnPadCode.Text = "Pad Code";
            this.btnPadCode.Click += new System.EventHandler(btnPadCode_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Padding = new System.Windows.Forms.Padding(4);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(28, 40);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Margin = new System.Windows.Forms.Padding(2);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(28, 40);
            this.btnCopy.Text = "Copy to Clipboard";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // tsLanguage
            // 
            this.tsLanguage.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLanguage.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsLanguage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblLanguage,
            this.btnChoose,
            this.sepLineStyle,
            this.btnLineStyle,
            this.toolStripSeparator4,
            this.btnLineNumbers,
            this.btnColors,
            this.btnPadCode,
            this.toolStripSeparator2,
            this.btnZoomIn,
            this.btnZoomOut,
            this.toolStripSeparator3,
            this.btnRun,
            this.btnStep,
            this.btnPause,
            this.btnHalt,
            this.toolStripSeparator1,
            this.btnSave,
            this.btnCopy});
            this.tsLanguage.Location = new System.Drawing.Point(0, 0);
            this.tsLanguage.Name = "tsLanguage";
            this.tsLanguage.Padding = new System.Windows.Forms.Padding(8, 4, 4, 4);
            this.tsLanguage.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsLanguage.Size = new System.Drawing.Size(851, 52);
            this.tsLanguage.TabIndex = 0;
            this.tsLanguage.Text = "Main";
            // 
            // lblLanguage
            // 
            this.lblLanguage.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.lblLanguage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLanguage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblLanguage.Margin = new System.Windows.Forms.Padding(2);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblLanguage.Padding = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.lblLanguage.Size = new System.Drawing.Size(110, 40);
            this.lblLanguage.Text = "Language";
            // 
            // btnChoose
            // 
            this.btnChoose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnChoose.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnChoose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnChoose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChoose.Margin = new System.Windows.Forms.Padding(2);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new System.Drawing.Size(36, 40);
            this.btnChoose.Click += new System.EventHandler(this.btnDropdown_Click);
            // 
            // btnLineStyle
            // 
            this.btnLineStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLineStyle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnLineStyleHanging,
            this.btnLineStyleAligned});
            this.btnLineStyle.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnLineStyle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnLineStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLineStyle.Margin = new System.Windows.Forms.Padding(2);
            this.btnLineStyle.Name = "btnLineStyle";
            this.btnLineStyle.Size = new System.Drawing.Size(46, 40);
            this.btnLineStyle.Text = "toolStripDropDownButton1";
            // 
            // btnLineStyleHanging
            // 
            this.btnLineStyleHanging.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnLineStyleHanging.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnLineStyleHanging.Name = "btnLineStyleHanging";
            this.btnLineStyleHanging.Size = new System.Drawing.Size(153, 38);
            this.btnLineStyleHanging.Text = "Hanging";
            this.btnLineStyleHanging.Click += new System.EventHandler(this.btnLineStyleHanging_Click);
            // 
            // btnLineStyleAligned
            // 
            this.btnLineStyleAligned.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnLineStyleAligned.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnLineStyleAligned.Name = "btnLineStyleAligned";
            this.btnLineStyleAligned.Size = new System.Drawing.Size(153, 38);
            this.btnLineStyleAligned.Text = "Aligned";
            this.btnLineStyleAligned.Click += new System.EventHandler(this.btnLineStyleAligned_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Padding = new System.Windows.Forms.Padding(4);
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 40);
            // 
            // btnRun
            // 
            this.btnRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRun.Image = ((System.Drawing.Image)(resources.GetObject("btnRun.Image")));
            this.btnRun.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRun.Margin = new System.Windows.Forms.Padding(2);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(28, 40);
            this.btnRun.Text = "Run";
            this.btnRun.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnStep
            // 
            this.btnStep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnStep.Image = ((System.Drawing.Image)(resources.GetObject("btnStep.Image")));
            this.btnStep.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnStep.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStep.Margin = new System.Windows.Forms.Padding(2);
            this.btnStep.Name = "btnStep";
            this.btnStep.Size = new System.Drawing.Size(28, 40);
            this.btnStep.Text = "Step";
            this.btnStep.Click += new System.EventHandler(this.btnStep_Click);
            // 
            // btnPause
            // 
            this.btnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPause.Image = ((System.Drawing.Image)(resources.GetObject("btnPause.Image")));
            this.btnPause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPause.Margin = new System.Windows.Forms.Padding(2);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(28, 40);
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnHalt
            // 
            this.btnHalt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHalt.Image = ((System.Drawing.Image)(resources.GetObject("btnHalt.Image")));
            this.btnHalt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHalt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHalt.Margin = new System.Windows.Forms.Padding(2);
            this.btnHalt.Name = "btnHalt";
            this.btnHalt.Size = new System.Drawing.Size(28, 40);
            this.btnHalt.Text = "Stop";
            this.btnHalt.Click += new System.EventHandler(this.btnHalt_Click);
            // 
            // SourceCodeViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(851, 448);
            this.Controls.Add(this.vsCode);
            this.Controls.Add(this.picCode);
            this.Controls.Add(this.tsLanguage);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SourceCodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Source Code Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(SourceCodeViewer_FormClosing);
            this.Load += new System.EventHandler(this.SourceCodeViewer_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SourceCodeViewer_KeyDown);
            this.Resize += new System.EventHandler(this.SourceCodeView_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.picCode)).EndInit();
            this.tsLanguage.ResumeLayout(false);
            this.tsLanguage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }



}

}
