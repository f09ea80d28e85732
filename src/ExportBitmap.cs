/*
 * Renders a single function's flowchart from the loaded program to a PNG file, with a chosen color
 * scheme, chart style, font size and margin. On load the form lists every function in
 * Main.Program, selects "main" as the current function and previews the ColorScheme and ChartStyle
 * fields, which the caller must set beforehand. The scheme and style buttons open selection
 * dialogs, replace those fields on OK and redraw the preview. Export prompts for a path, then
 * builds a separate Stm.Program around the current function, configures it and saves its rendered
 * Image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
    internal class ExportBitmap : Form
    {
        #region Constants
        #endregion

        #region Private Variables

        /// <summary>
        /// The function that export renders; it defaults to "main" on load and changes only when
        /// the list reports a clicked Stm.Function.
        /// </summary>
        private Stm.Function currentFunction;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Public Variables

        /// <summary>
        /// Used only to suggest a save name: for "Loop.fprg" and a function caption C the
        /// suggestion is "Loop - C", and a blank value gives just C. It must be non-null before
        /// Export is clicked, since it is trimmed unconditionally.
        /// </summary>
        public string FileName;

        /// <summary>
        /// Both fields feed the preview and Main.SetupProgram at export; the selection dialogs
        /// replace them in place.
        /// </summary>
        public ColorScheme ColorScheme;
        public ChartStyle ChartStyle;
        #endregion

        private Button btnDone;
        private Button btnExport;
        private Label lblFontSize;
        private Label lblMargin;
        private CustomOptionList lstFunctions;
        private CustomLabel lblCurrentStyle;
        private CustomLabel lblCurrentScheme;
        private Button btnChangeChartStyle;
        private Button btnChangeScheme;
        private Label lblColorPreview;
        private Label lblFunction;
        private Label lblColor;
        private Label lblStyle;
        private CustomTextBox txtMargin;
        private CustomTextBox txtFontSize;
        private Label lblIcon;
        private Label lblTitle;

        public ExportBitmap()
        {
            InitializeComponent();
            FormsApp.SetFontAndScale(this);
        }


        private void setupIcons()
        {
            lblIcon.Image = FormsApp.Icons["header export image"];
            btnChangeScheme.Image = FormsApp.Icons["toolbar browse"];
            btnChangeChartStyle.Image = FormsApp.Icons["toolbar browse"];
        }
        /// <summary>
        /// Colors, icons and translated text are applied before the list is filled, and the preview
        /// is drawn before the text boxes receive their defaults of margin 0 and font size 24.
        /// </summary>
        private void ExportFlowchart_Load(object sender, EventArgs e)
        {
            FormsApp.SetColors(this);
            setupIcons();
            applySettings();

            // Overrides the four rows set in InitializeComponent.
            lstFunctions.Rows = 10;

            for (int i = 0; i < Main.Program.FunctionCount; i++)
            {
                var function = Main.Program.Function(i);
                lstFunctions.Add(FormsApp.GetCaption(function), function.IsMain, function);
            }

            // The current function is looked up by name here rather than taken from the list.
            currentFunction = Main.Program.Function("main");

            updatePreview();

            txtMargin.Text = "0";
            txtFontSize.Text = "24";

        }
        private void applySettings()
        {
            lblTitle.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
            lblTitle.BackgroundImage = FormsApp.CreateHeader(lblTitle);
            lblIcon.BackgroundImage= FormsApp.CreateHeader(lblIcon);
            lblTitle.Font = FormsApp.FontGUIHeader();
            lblTitle.Text = Main.Translation.Get("Export Image", "Title");

            Text = Main.Translation.Get("Menu", "Tools");
            Text = Main.Translation.Get("Export Image", "Title");

            lblFunction.Text = Main.Translation.Get("Export Image", "Function Label");
            lblColor.Text = Main.Translation.Get("Export Image", "Color Label");
            lblStyle.Text = Main.Translation.Get("Export Image", "Style Label");
            lblFontSize.Text = Main.Translation.Get("Export Image", "Size Label");
            lblMargin.Text = Main.Translation.Get("Export Image", "Margin Label");

            btnExport.Text = Main.Translation.Get("Name", "Create");
            btnDone.Text = Main.Translation.Get("Name", "Done");
        }

        /// <summary>
        /// Called after every scheme or style change so that the captions and the preview image
        /// stay in step with the fields; the image is regenerated at the label's current size.
        /// </summary>
        private void updatePreview()
        {
            lblCurrentScheme.Text = FormsApp.GetCaption(ColorScheme);
            lblCurrentStyle.Text = FormsApp.GetCaption(ChartStyle);

            lblColorPreview.Image=FormsApp.CreatePreview(ColorScheme, ChartStyle, lblColorPreview.Width, lblColorPreview.Height);
        }


        private void btnExport_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the save prompt and export run and is re-enabled
            // whether the prompt was accepted or cancelled.
            btnExport.Enabled = false;
            string function = FormsApp.GetCaption(currentFunction);

            string filter = "PNG (*.png)|*.png";

            string fileName;
            if (FileName.Trim() == "")
                fileName = function;
            else
                fileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + " - " + function;
            var res = FormsApp.PromptFileSave(this, Main.Translation.Get("Dialog", "Save Image"), filter, "png", fileName);
            if (res.OK)
            {
                export(function, res.FileName);
            }
            btnExport.Enabled = true;
        }
        /// <summary>
        /// Renders into a new Stm.Program rather than Main.Program. The current function becomes
        /// its chart, selection and mouse-over state are cleared before drawing, and style, scheme
        /// and translation are applied before Refresh builds the Image that is saved. Any exception
        /// from parsing through saving is reported in an error message instead of propagating.
        /// </summary>
        private void export(string name, string filePath)
        {
            Stm.Program program = new Stm.Program();

            try
            {
                // Out-of-range input is clamped rather than rejected: font "1000" gives 512, and
                // margin "-5" gives 0.
                int fontSize = val(txtFontSize.Text, 4, 512);
                int margin = val(txtMargin.Text, 0, 100);

                program.Chart = currentFunction;
                program.Chart.SetSelection(false);
                program.ClearMouseOver();
                program.Font = FormsApp.FontGUI(fontSize);
                program.Margin = margin;

                Main.SetupProgram(program, ChartStyle, ColorScheme, Main.Translation);
                program.Refresh(true);

                program.Image.Save(filePath, System.Drawing.Imaging.ImageFormat.Png);

                // On success the user sees a message and the editor footer is set to the same
                // text.
                FormsApp.ShowMessage("Exported", "Name", name, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Success);
                GUI.Editor.Footer = Main.GetMessage("Exported", "Name", name);
            }
            catch (Exception e)
            {
                FormsApp.ShowMessage("Export Error", "Text", e.Message, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Error);
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Parses as double so that decimal input is accepted, then clamps to min..max; for example
        /// "600" with a range of 4..512 yields 512.
        /// </summary>
        private int val(string text, int min, int max)
        {
            double val;
            int result;
            if (double.TryParse(text, out val))
            {
                if (val < min)
                    val = min;
                if (val > max)
                    val = max;
            }
            else
                val = min;
            // Truncates toward zero after clamping, so a font size of "12.9" becomes 12. Text that
            // does not parse becomes min, so a blank font size gives 4.
            result = (int)val;
            return result;
        }

        private void txtMargin_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// ChartStyle is replaced before loading, so if LoadINI throws, the exception is swallowed
        /// and ChartStyle is left as the newly constructed object; the preview is redrawn in either
        /// case.
        /// </summary>
        private void openChartStyle(string filename)
        {
            try
            {
                ChartStyle = new ChartStyle();
                ChartStyle.LoadINI(filename);
            }
            catch
            {
            }
            updatePreview();


        }

        /// <summary>
        /// Opens the scheme dialog without an owner or the current values and copies back only
        /// ColorScheme on OK.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            var dialog = new SelectScheme();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ColorScheme = dialog.ColorScheme;
                updatePreview();
            }


        }

        /// <summary>
        /// Seeds the dialog with both current values but copies back only ColorScheme, so the chart
        /// style shown in the dialog is not changed here.
        /// </summary>
        private void btnChangeScheme_Click(object sender, EventArgs e)
        {
            var dialog = new SelectScheme();

            dialog.ColorScheme = ColorScheme;
            dialog.ChartStyle = ChartStyle;

            dialog.ShowApplyToAll = false;

            dialog.ShowDialog(this);

            if (dialog.DialogResult == DialogResult.OK)
            {
                ColorScheme = dialog.ColorScheme;
                updatePreview();
            }

        }

        /// <summary>
        /// Seeds the dialog with both current values but copies back only ChartStyle.
        /// </summary>
        private void btnChangeChartStyle_Click(object sender, EventArgs e)
        {
            var dialog = new SelectChartStyle();

            dialog.ColorScheme = ColorScheme;
            dialog.ChartStyle = ChartStyle;

            dialog.ShowDialog(this);
            if (dialog.DialogResult == DialogResult.OK)
            {
                ChartStyle = dialog.ChartStyle;
                updatePreview();
            }

        }

        /// <summary>
        /// The list passes the clicked item's object as sender; a sender that is not an
        /// Stm.Function leaves the current function unchanged.
        /// </summary>
        private void lstFunctions_ItemClicked(object sender, EventArgs e)
        {
            if (sender is Stm.Function)
                currentFunction = sender as Stm.Function;
        }
        #region "Windows Form Designer generated code"


        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportBitmap));
            this.lblFontSize = new System.Windows.Forms.Label();
            this.lblMargin = new System.Windows.Forms.Label();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.lstFunctions = new CustomOptionList();
            this.lblCurrentStyle = new CustomLabel();
            this.lblCurrentScheme = new CustomLabel();
            this.btnChangeChartStyle = new System.Windows.Forms.Button();
            this.btnChangeScheme = new System.Windows.Forms.Button();
            this.lblColorPreview = new System.Windows.Forms.Label();
            this.lblFunction = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblStyle = new System.Windows.Forms.Label();
            this.txtMargin = new CustomTextBox();
            this.txtFontSize = new CustomTextBox();
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFontSize
            // 
            this.lblFontSize.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFontSize.Location = new System.Drawing.Point(192, 376);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(240, 28);
            this.lblFontSize.TabIndex = 51;
            this.lblFontSize.Text = "Font Size:";
            this.lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMargin
            // 
            this.lblMargin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMargin.Location = new System.Drawing.Point(192, 292);
            this.lblMargin.Name = "lblMargin";
            this.lblMargin.Size = new System.Drawing.Size(240, 28);
            this.lblMargin.TabIndex = 58;
            this.lblMargin.Text = "Margin (in pixels):";
            this.lblMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDone
            // 
            this.btnDone.Font = new System.Drawing.Font("Arial", 9F);
            this.btnDone.Location = new System.Drawing.Point(524, 468);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(96, 32);
            this.btnDone.TabIndex = 101;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnExport
            // 
            this.btnExport.Font = new System.Drawing.Font("Arial", 9F);
            this.btnExport.Location = new System.Drawing.Point(420, 468);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(96, 32);
            this.btnExport.TabIndex = 100;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lstFunctions
            // 
            this.lstFunctions.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.CheckedBackColor = System.Drawing.SystemColors.Highlight;
            this.lstFunctions.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
            this.lstFunctions.Icon = CustomOption.DisplayIcon.Circle;
            this.lstFunctions.Location = new System.Drawing.Point(16, 124);
            this.lstFunctions.Mode = CustomOption.ClickMode.Radio;
            this.lstFunctions.Name = "lstFunctions";
            this.lstFunctions.Padding = new System.Windows.Forms.Padding(4);
            this.lstFunctions.Rows = 4;
            this.lstFunctions.ScrollArrowColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.ScrollBackColor = System.Drawing.SystemColors.Highlight;
            this.lstFunctions.ScrollBorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.ShowCheckMark = true;
            this.lstFunctions.Size = new System.Drawing.Size(160, 320);
            this.lstFunctions.TabIndex = 119;
            this.lstFunctions.ThumbBackColor = System.Drawing.SystemColors.Highlight;
            this.lstFunctions.ThumbBorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.ItemClicked += new System.EventHandler(this.lstFunctions_ItemClicked);
            // 
            // lblCurrentStyle
            // 
            this.lblCurrentStyle.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lblCurrentStyle.Location = new System.Drawing.Point(192, 208);
            this.lblCurrentStyle.Name = "lblCurrentStyle";
            this.lblCurrentStyle.Padding = new System.Windows.Forms.Padding(4);
            this.lblCurrentStyle.Size = new System.Drawing.Size(200, 36);
            this.lblCurrentStyle.TabIndex = 118;
            // 
            // lblCurrentScheme
            // 
            this.lblCurrentScheme.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lblCurrentScheme.Location = new System.Drawing.Point(192, 124);
            this.lblCurrentScheme.Name = "lblCurrentScheme";
            this.lblCurrentScheme.Padding = new System.Windows.Forms.Padding(4);
            this.lblCurrentScheme.Size = new System.Drawing.Size(200, 36);
            this.lblCurrentScheme.TabIndex = 117;
            // 
            // btnChangeChartStyle
            // 
            this.btnChangeChartStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeChartStyle.Location = new System.Drawing.Point(396, 208);
            this.btnChangeChartStyle.Name = "btnChangeChartStyle";
            this.btnChangeChartStyle.Size = new System.Drawing.Size(36, 36);
            this.btnChangeChartStyle.TabIndex = 116;
            this.btnChangeChartStyle.UseVisualStyleBackColor = true;
            this.btnChangeChartStyle.Click += new System.EventHandler(this.btnChangeChartStyle_Click);
            // 
            // btnChangeScheme
            // 
            this.btnChangeScheme.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeScheme.Location = new System.Drawing.Point(396, 124);
            this.btnChangeScheme.Name = "btnChangeScheme";
            this.btnChangeScheme.Size = new System.Drawing.Size(36, 36);
            this.btnChangeScheme.TabIndex = 115;
            this.btnChangeScheme.UseVisualStyleBackColor = true;
            this.btnChangeScheme.Click += new System.EventHandler(this.btnChangeScheme_Click);
            // 
            // lblColorPreview
            // 
            this.lblColorPreview.BackColor = System.Drawing.Color.White;
            this.lblColorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblColorPreview.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorPreview.Location = new System.Drawing.Point(460, 124);
            this.lblColorPreview.Name = "lblColorPreview";
            this.lblColorPreview.Size = new System.Drawing.Size(160, 320);
            this.lblColorPreview.TabIndex = 112;
            this.lblColorPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblFunction
            // 
            this.lblFunction.AutoEllipsis = true;
            this.lblFunction.Font = new System.Drawing.Font("Arial", 9F);
            this.lblFunction.Location = new System.Drawing.Point(16, 92);
            this.lblFunction.Margin = new System.Windows.Forms.Padding(0);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(160, 28);
            this.lblFunction.TabIndex = 113;
            this.lblFunction.Text = "Function:";
            this.lblFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblColor
            // 
            this.lblColor.AutoEllipsis = true;
            this.lblColor.Font = new System.Drawing.Font("Arial", 9F);
            this.lblColor.Location = new System.Drawing.Point(192, 92);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(240, 28);
            this.lblColor.TabIndex = 110;
            this.lblColor.Text = "Color Scheme:";
            this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStyle
            // 
            this.lblStyle.AutoEllipsis = true;
            this.lblStyle.Font = new System.Drawing.Font("Arial", 9F);
            this.lblStyle.Location = new System.Drawing.Point(192, 176);
            this.lblStyle.Name = "lblStyle";
            this.lblStyle.Size = new System.Drawing.Size(240, 28);
            this.lblStyle.TabIndex = 111;
            this.lblStyle.Text = "Chart Style:";
            this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMargin
            // 
            this.txtMargin.BackColor = System.Drawing.SystemColors.Window;
            this.txtMargin.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtMargin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMargin.Location = new System.Drawing.Point(192, 324);
            this.txtMargin.Multiline = false;
            this.txtMargin.Name = "txtMargin";
            this.txtMargin.Padding = new System.Windows.Forms.Padding(4);
            this.txtMargin.Size = new System.Drawing.Size(240, 36);
            this.txtMargin.TabIndex = 120;
            // 
            // txtFontSize
            // 
            this.txtFontSize.BackColor = System.Drawing.SystemColors.Window;
            this.txtFontSize.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtFontSize.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFontSize.Location = new System.Drawing.Point(192, 408);
            this.txtFontSize.Multiline = false;
            this.txtFontSize.Name = "txtFontSize";
            this.txtFontSize.Padding = new System.Windows.Forms.Padding(4);
            this.txtFontSize.Size = new System.Drawing.Size(240, 36);
            this.txtFontSize.TabIndex = 121;
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.lblIcon.Location = new System.Drawing.Point(0, 0);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(96, 80);
            this.lblIcon.TabIndex = 1006;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
            this.lblTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(96, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.lblTitle.Size = new System.Drawing.Size(540, 80);
            this.lblTitle.TabIndex = 1005;
            this.lblTitle.Text = "About Text";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExportBitmap
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(636, 514);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtFontSize);
            this.Controls.Add(this.txtMargin);
            this.Controls.Add(this.lstFunctions);
            this.Controls.Add(this.lblCurrentStyle);
            this.Controls.Add(this.lblCurrentScheme);
            this.Controls.Add(this.btnChangeChartStyle);
            this.Controls.Add(this.btnChangeScheme);
            this.Controls.Add(this.lblColorPreview);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.lblStyle);
            this.Controls.Add(this.lblMargin);
            this.Controls.Add(this.lblFontSize);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportBitmap";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Flowchart";
            this.Load += new System.EventHandler(this.ExportFlowchart_Load);
            this.ResumeLayout(false);

        }
            #endregion
    }
}
