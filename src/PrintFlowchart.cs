/*
 * Dialog where the user picks functions, a color scheme, a chart style, margins and orientation,
 * then prints each chosen function's chart on its own page. Load fills the controls from the saved
 * FormsApp printer settings and the program's functions. The Print button collects the checked
 * functions into printList, and print() shows the system print dialog seeded from the form before
 * starting the designer-made PrintDocument. Each PrintPage event renders the entry at printIndex
 * and advances it; EndPrint closes the form, and FormClosing saves the settings back. Margin text
 * boxes hold inches, while PrintDocument margins are in hundredths of an inch.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// Holds the shared print state: printList and printIndex are set by btnPrint_Click and
    /// consumed page by page in printer_PrintPage.
    /// </summary>
    class PrintFlowchart : Form
    {
        private IContainer components;

        private Button btnCancel;
        private Button btnPrint;

        private Label lblRight;
        private Label lblLeft;

        private CustomTextBox txtMarginRight;
        private CustomTextBox txtMarginLeft;
        private CustomTextBox txtMarginTop;
        private CustomTextBox txtMarginBottom;

        private Label lblTop;
        private Label lblBottom;

        private PrintDocument printer;
        private CustomOption optLandscape;
        private CustomOption optPortrait;
        private CustomOptionList lstFunctions;
        private CustomLabel lblCurrentStyle;
        private CustomLabel lblCurrentScheme;


        public Stm.Program Program;
        /// <summary>
        /// Used as the print job's document name when printing starts.
        /// </summary>
        public string DocumentName;

        /// <summary>
        /// Read by updatePreview during Load and applied to every printed page, so the caller sets
        /// these before showing the form.
        /// </summary>
        public ColorScheme ColorScheme;
        public ChartStyle ChartStyle;
        private Button btnChangeChartStyle;
        private Button btnChangeScheme;
        private Label lblColorPreview;
        private Label lblFunction;
        private Label lblColor;
        private Label lblStyle;
        private Label lblMargins;
        private Label lblLandscape;
        private Label lblPortrait;
        private Label lblIcon;
        private Label lblTitle;
        /// <summary>
        /// Holds the Stm.Function values of the checked rows, in list order; one page is printed
        /// per entry.
        /// </summary>
        private ArrayList printList;
        /// <summary>
        /// Index into printList of the next page to render; reset to 0 on each Print click.
        /// </summary>
        private int printIndex;
        /// <summary>
        /// Printer chosen last; seeds the print dialog and is saved on closing.
        /// </summary>
        private string printerName;

        public PrintFlowchart()
        {
            InitializeComponent();

            printList = new ArrayList();
            FormsApp.SetFontAndScale(this);
        }

        private void setupIcons()
        {
            lblIcon.Image = FormsApp.Icons["header print"];
            lblLandscape.Image = FormsApp.Icons["clipart page landscape"];
            lblPortrait.Image = FormsApp.Icons["clipart page portrait"];
            btnChangeScheme.Image = FormsApp.Icons["toolbar browse"];
            btnChangeChartStyle.Image = FormsApp.Icons["toolbar browse"];
        }

        private void applySettings()
        {
            lblTitle.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
            lblTitle.BackgroundImage = FormsApp.CreateHeader(lblTitle);
            lblIcon.BackgroundImage = FormsApp.CreateHeader(lblIcon);
            lblTitle.Font = FormsApp.FontGUIHeader();

            lblTitle.Text = Main.Translation.Get("Print", "Title");
            Text = Main.Translation.Get("Print", "Title");

            lblFunction.Text = Main.Translation.Get("Print", "Function Label");
            lblColor.Text = Main.Translation.Get("Print", "Color Label");
            lblStyle.Text = Main.Translation.Get("Print", "Style Label");
            lblMargins.Text = Main.Translation.Get("Print", "Margin Tab");
            lblTop.Text = Main.Translation.Get("Print", "Top Label");
            lblLeft.Text = Main.Translation.Get("Print", "Left Label");
            lblRight.Text = Main.Translation.Get("Print", "Right Label");
            lblBottom.Text = Main.Translation.Get("Print", "Bottom Label");
            btnPrint.Text = Main.Translation.Get("Name", "OK");
            btnCancel.Text = Main.Translation.Get("Name", "Cancel");

            optLandscape.Text = "";
            optPortrait.Text = "";
        }

        /// <summary>
        /// Text boxes get the saved margins as raw numbers in inches, not clamped here. Every
        /// function of Main.Program is listed with its row checked and the function object as the
        /// row value.
        /// </summary>
        private void PrintFlowchart_Load(object sender, System.EventArgs e)
        {
            PrinterSettings.StringCollection s = PrinterSettings.InstalledPrinters;
            FormsApp.SetColors(this);
            setupIcons();

            applySettings();

            txtMarginTop.Text = FormsApp.PrinterMarginTop.ToString();
            txtMarginBottom.Text = FormsApp.PrinterMarginBottom.ToString();
            txtMarginLeft.Text = FormsApp.PrinterMarginLeft.ToString();
            txtMarginRight.Text = FormsApp.PrinterMarginRight.ToString();
            landscape = FormsApp.PrinterLandscape;
            printerName = FormsApp.PrinterName;

            // Overrides the Rows value of 4 set in InitializeComponent.
            lstFunctions.Rows = 10;
            for (int i = 0; i < Main.Program.FunctionCount; i++)
            {
                Stm.Function f = Main.Program.Function(i);
                lstFunctions.Add(FormsApp.GetCaption(f), true, f);
            }

            updatePreview();
        }

        private void updatePreview()
        {
            lblCurrentScheme.Text = FormsApp.GetCaption(ColorScheme);
            lblCurrentStyle.Text = FormsApp.GetCaption(ChartStyle);
            lblColorPreview.Image = FormsApp.CreatePreview(ColorScheme, ChartStyle, lblColorPreview.Width, lblColorPreview.Height);
        }

        /// <summary>
        /// DoEvents lets the editor footer repaint while pages are still being rendered.
        /// </summary>
        private void setProgress(int page, int max)
        {
            GUI.Editor.Footer = Main.GetMessage("Printing", "page", page.ToString(), "max", max.ToString());
            System.Windows.Forms.Application.DoEvents ();
        }

        /// <summary>
        /// Margin units are hundredths of an inch, so 75 becomes 0.75.
        /// </summary>
        private double toInches(int marginUnits)
        {
            return marginUnits / 100.0;
        }

        /// <summary>
        /// Clamps to 0.0625 to 2 inches and truncates: 0.0625 gives 6, 0.5 gives 50, 3 gives 200.
        /// </summary>
        private int toMarginUnits(double inches)
        {
            if (inches < 0.0625) inches = 0.0625;
            else if (inches > 2) inches = 2.0;
            return (int)(inches * 100.0);
        }

        private int toMarginUnits(string text)
        {
            double d = toDouble(text);
            return toMarginUnits(d);
        }

        /// <summary>
        /// Text that does not parse under the current culture counts as 1 inch, so a blank margin
        /// box prints a 100-unit margin.
        /// </summary>
        private double toDouble(string text)
        {
            double d;
            if (!Double.TryParse(text, out d))
                d = 1;
            return d;
        }

        /// <summary>
        /// The setter checks exactly one of the two options, keeping them mutually exclusive.
        /// </summary>
        private bool landscape
        {
            get { return optLandscape.Checked; }
            set {
                optLandscape.Checked = value;
                optPortrait.Checked = !value;
            }
        }


        /// <summary>
        /// Reading parses and clamps the text box into hundredths; writing converts hundredths back
        /// to inches text. The same pattern repeats for the other three margins.
        /// </summary>
        private int marginTop
        {
            get { return toMarginUnits(txtMarginTop.Text); }
            set { txtMarginTop.Text = toInches(value).ToString(); }
        }

        private int marginLeft
        {
            get { return toMarginUnits(txtMarginLeft.Text); }
            set { txtMarginLeft.Text = toInches(value).ToString(); }
        }

        private int marginBottom
        {
            get { return toMarginUnits(txtMarginBottom.Text); }
            set { txtMarginBottom.Text = toInches(value).ToString(); }
        }

        private int marginRight
        {
            get { return toMarginUnits(txtMarginRight.Text); }
            set { txtMarginRight.Text = toInches(value).ToString(); }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// If no row is checked, printList stays empty and nothing is printed.
        /// </summary>
        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            printIndex = 0;
            printList = new ArrayList();
            for (int i = 0; i < lstFunctions.Total; i++)
                if (lstFunctions[i].Checked)
                    printList.Add(lstFunctions[i].Value);
            if (printList.Count >= 1) print();
        }

        /// <summary>
        /// The button is disabled for the duration so a second click cannot start another job. Any
        /// exception, including one from the dialog, is swallowed, and the button is re-enabled
        /// either way.
        /// </summary>
        private void print()
        {
            PrintDialog dialog = new PrintDialog();
            PrintDocument doc = new PrintDocument();

            btnPrint.Enabled = false;

            try
            {
                doc.DefaultPageSettings.Landscape = optLandscape.Checked;
                // The Margins constructor takes left, right, top, bottom, in hundredths of an
                // inch.
                doc.DefaultPageSettings.Margins = new Margins(marginLeft, marginRight, marginTop, marginBottom);
                dialog.Document = doc;
                dialog.PrinterSettings.PrinterName = printerName;
                dialog.AllowSomePages = false;
                dialog.AllowCurrentPage = false;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Choices made in the system dialog are copied back into the form so they are
                    // saved on closing and reused next time.
                    marginLeft = dialog.Document.DefaultPageSettings.Margins.Left;
                    marginTop = dialog.Document.DefaultPageSettings.Margins.Top;
                    marginRight = dialog.Document.DefaultPageSettings.Margins.Right;
                    marginBottom = dialog.Document.DefaultPageSettings.Margins.Bottom;
                    landscape = dialog.Document.DefaultPageSettings.Landscape;
                    printerName = dialog.PrinterSettings.PrinterName;
                    print(dialog.PrinterSettings.PrinterName, dialog.Document.DefaultPageSettings);
                }
            }
            catch { }

            btnPrint.Enabled = true;
        }


        /// <summary>
        /// Uses the designer PrintDocument, whose PrintPage and EndPrint handlers do the rendering.
        /// StandardPrintController prints without the framework's page-progress dialog; progress
        /// goes to the editor footer instead.
        /// </summary>
        private void print(string printerName, PageSettings settings)
        {
            try
            {
                printer.DocumentName = DocumentName;
                printer.PrintController = new System.Drawing.Printing.StandardPrintController();
                printer.PrinterSettings.PrinterName = printerName;
                printer.DefaultPageSettings = settings;
                printer.Print();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renders one function per call: it builds a temporary program around the function's
        /// chart, applies the chosen style, scheme and translation, and draws it top-aligned and
        /// horizontally centered inside MarginBounds.
        /// </summary>
        private void printer_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Rectangle margins = e.MarginBounds;
            float ratioX, ratioY;
            int imageWidth, imageHeight, x;
            Image image;
            string created;
            Stm.Program tempProgram = new Stm.Program();
            string sFilename;
            bool ssimple = true;

            created = "Created by Flowgorithm " + FormsApp.VersionFull + " (http://chart-tool.example)";

            try
            {
                setProgress(printIndex + 1, printList.Count);
                tempProgram.Chart = printList[printIndex] as Stm.Function;
                // Clears any selection so highlighted shapes do not print highlighted.
                tempProgram.Chart.SetSelection(false);
                tempProgram.Font = FormsApp.FontGUI(32);
                tempProgram.Margin = 4 * tempProgram.Scale;


                Main.SetupProgram(tempProgram, ChartStyle, ColorScheme, Main.Translation);

                sFilename = Path.GetTempFileName();
                tempProgram.ExportEMF(sFilename, created, ssimple);
                // Mono draws a Metafile blank, so the page shows the chart bitmap that ExportEMF's Refresh drew.
                image = new Bitmap(tempProgram.Image);

                // The image size is divided by 1.5 before it is compared with MarginBounds,
                // which is in hundredths of an inch. A 1200 by 1800 image counts as 800 by 1200.
                imageWidth = (int)Math.Ceiling(image.Width * 100.0 / 150.0);
                imageHeight = (int)Math.Ceiling(image.Height * 100.0 / 150.0);

                // When the scaled size overflows, the raw image is fitted using the smaller ratio.
                // With margins 650 by 900 and a 1200 by 1800 image, 800 exceeds 650; ratioX is
                // about 0.54 and ratioY is 0.5, so the image draws at 600 by 900.
                if (imageWidth > margins.Width || imageHeight > margins.Height)
                {
                    ratioX = (float)margins.Width / (float)image.Width;
                    ratioY = (float)margins.Height / (float)image.Height;


                    if (ratioX < ratioY)
                    {

                        imageWidth = (int)(image.Width * ratioX);
                        imageHeight = (int)(image.Height * ratioX);
                    }
                    else
                    {
                        imageWidth = (int)(image.Width * ratioY);
                        imageHeight = (int)(image.Height * ratioY);
                    }

                }

                // With the example above, x is (650 - 600) / 2 = 25, so the chart starts 25 units
                // right of the left margin.
                x = (margins.Width - imageWidth) / 2;

                // Fills the whole margin area with the chart background so it shows behind and
                // around the chart.
                if (ssimple)
                {
                    Brush b = new SolidBrush(tempProgram.BackColor);
                    e.Graphics.FillRectangle(b, e.MarginBounds);
                }

                e.Graphics.DrawImage(image, margins.Left + x, margins.Top, imageWidth, imageHeight);


                printIndex++;
                // The print job keeps raising PrintPage until every entry in printList has been
                // drawn.
                e.HasMorePages = printIndex < printList.Count;

                // The image is disposed before the temp file is deleted.
                // Failures here are swallowed so they are not reported as a print error.
                try
                {
                    image.Dispose();
                    File.Delete(sFilename);
                }
                catch { }
            }
            catch (Exception ex)
            {
                FormsApp.ShowMessage("Print Error", "Text", ex.Message, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Error);
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Closing with OK once the job ends also triggers FormClosing, which saves the settings.
        /// </summary>
        private void printer_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs on Cancel as well as after printing. Margins are saved as raw parsed inches,
        /// unclamped, with unparsable text saved as 1.
        /// </summary>
        private void PrintFlowchart_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            FormsApp.PrinterName = printerName;
            FormsApp.PrinterLandscape = landscape;
            FormsApp.PrinterMarginTop = toDouble(txtMarginTop.Text);
            FormsApp.PrinterMarginLeft = toDouble(txtMarginLeft.Text);
            FormsApp.PrinterMarginBottom = toDouble(txtMarginBottom.Text);
            FormsApp.PrinterMarginRight = toDouble(txtMarginRight.Text);
        }

        /// <summary>
        /// ChartStyle is replaced before loading, so a failed load keeps the new instance rather
        /// than the previous style; errors are not reported.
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

        private void btnDownload_Click(object sender, System.EventArgs e)
        {
            SelectScheme s = new SelectScheme();
            if (s.ShowDialog() == DialogResult.OK)
            {
                ColorScheme = s.ColorScheme;
                updatePreview();
            }
        }

        /// <summary>
        /// The picker receives both current values for its preview; the style is adopted only when
        /// it closes with OK.
        /// </summary>
        private void btnChangeChartStyle_Click(object sender, System.EventArgs e)
        {
            SelectChartStyle frm = new SelectChartStyle();
            frm.ColorScheme = ColorScheme;
            frm.ChartStyle = ChartStyle;
            frm.ShowDialog(this);
            if (frm.DialogResult == DialogResult.OK)
            {
                ChartStyle = frm.ChartStyle;
                updatePreview();
            }
        }

        /// <summary>
        /// Same flow as the chart style picker, with the apply-to-all choice hidden since the
        /// scheme only affects this printout.
        /// </summary>
        private void btnChangeScheme_Click(object sender, System.EventArgs e)
        {
            SelectScheme frm = new SelectScheme();
            frm.ColorScheme = ColorScheme;
            frm.ChartStyle = ChartStyle;
            frm.ShowApplyToAll = false;
            frm.ShowDialog(this);
            if (frm.DialogResult == DialogResult.OK)
            {
                ColorScheme = frm.ColorScheme;
                updatePreview();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides layout, this wires the form's Load and FormClosing handlers and the
        /// PrintDocument's PrintPage and EndPrint handlers that drive printing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintFlowchart));
            this.btnCancel = new Button();
            this.btnPrint = new Button();
            this.lblRight = new Label();
            this.lblLeft = new Label();
            this.lblTop = new Label();
            this.lblBottom = new Label();
            this.optLandscape = new CustomOption();
            this.optPortrait = new CustomOption();
            this.printer = new PrintDocument();
            this.btnChangeChartStyle = new Button();
            this.btnChangeScheme = new Button();
            this.lblColorPreview = new Label();
            this.lblFunction = new Label();
            this.lblColor = new Label();
            this.lblStyle = new Label();
            this.lblMargins = new Label();
            this.lblLandscape = new Label();
            this.lstFunctions = new CustomOptionList();
            this.lblCurrentStyle = new CustomLabel();
            this.lblCurrentScheme = new CustomLabel();
            this.txtMarginLeft = new CustomTextBox();
            this.txtMarginRight = new CustomTextBox();
            this.txtMarginTop = new CustomTextBox();
            this.txtMarginBottom = new CustomTextBox();
            this.lblPortrait = new Label();
            this.lblIcon = new Label();
            this.lblTitle = new Label();
            this.SuspendLayout();
            // btnCancel
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(592, 460);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 36);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // btnPrint
            this.btnPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.Location = new System.Drawing.Point(488, 460);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(96, 36);
            this.btnPrint.TabIndex = 100;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // lblRight
            this.lblRight.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRight.Location = new System.Drawing.Point(300, 360);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(80, 32);
            this.lblRight.TabIndex = 42;
            this.lblRight.Text = "Right";
            this.lblRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblLeft
            this.lblLeft.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLeft.Location = new System.Drawing.Point(300, 288);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(80, 32);
            this.lblLeft.TabIndex = 44;
            this.lblLeft.Text = "Left";
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblTop
            this.lblTop.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTop.Location = new System.Drawing.Point(212, 288);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(80, 32);
            this.lblTop.TabIndex = 47;
            this.lblTop.Text = "Top";
            this.lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblBottom
            this.lblBottom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBottom.Location = new System.Drawing.Point(212, 360);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(80, 32);
            this.lblBottom.TabIndex = 48;
            this.lblBottom.Text = "Bottom";
            this.lblBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // optLandscape
            this.optLandscape.Checked = false;
            this.optLandscape.CheckedBackColor = System.Drawing.SystemColors.Highlight;
            this.optLandscape.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
            this.optLandscape.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
            this.optLandscape.Icon = Flowgorithm.CustomOption.DisplayIcon.Circle;
            this.optLandscape.Location = new System.Drawing.Point(456, 324);
            this.optLandscape.Mode = Flowgorithm.CustomOption.ClickMode.Radio;
            this.optLandscape.Name = "optLandscape";
            this.optLandscape.Padding = new System.Windows.Forms.Padding(4);
            this.optLandscape.ShowCheckMark = true;
            this.optLandscape.Size = new System.Drawing.Size(48, 32);
            this.optLandscape.TabIndex = 50;
            this.optLandscape.UncheckedBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.optLandscape.UncheckedBorderColor = System.Drawing.SystemColors.ControlDark;
            // optPortrait
            this.optPortrait.Checked = false;
            this.optPortrait.CheckedBackColor = System.Drawing.SystemColors.Highlight;
            this.optPortrait.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
            this.optPortrait.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
            this.optPortrait.Icon = Flowgorithm.CustomOption.DisplayIcon.Circle;
            this.optPortrait.Location = new System.Drawing.Point(456, 380);
            this.optPortrait.Margin = new System.Windows.Forms.Padding(0);
            this.optPortrait.Mode = Flowgorithm.CustomOption.ClickMode.Radio;
            this.optPortrait.Name = "optPortrait";
            this.optPortrait.Padding = new System.Windows.Forms.Padding(4);
            this.optPortrait.ShowCheckMark = true;
            this.optPortrait.Size = new System.Drawing.Size(48, 32);
            this.optPortrait.TabIndex = 51;
            this.optPortrait.UncheckedBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.optPortrait.UncheckedBorderColor = System.Drawing.SystemColors.ControlDark;
            // printer
            this.printer.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printer_EndPrint);
            this.printer.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printer_PrintPage);
            // btnChangeChartStyle
            this.btnChangeChartStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeChartStyle.Location = new System.Drawing.Point(412, 196);
            this.btnChangeChartStyle.Name = "btnChangeChartStyle";
            this.btnChangeChartStyle.Size = new System.Drawing.Size(36, 36);
            this.btnChangeChartStyle.TabIndex = 2;
            this.btnChangeChartStyle.UseVisualStyleBackColor = true;
            this.btnChangeChartStyle.Click += new System.EventHandler(this.btnChangeChartStyle_Click);
            // btnChangeScheme
            this.btnChangeScheme.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeScheme.Location = new System.Drawing.Point(412, 120);
            this.btnChangeScheme.Name = "btnChangeScheme";
            this.btnChangeScheme.Size = new System.Drawing.Size(36, 36);
            this.btnChangeScheme.TabIndex = 1;
            this.btnChangeScheme.UseVisualStyleBackColor = true;
            this.btnChangeScheme.Click += new System.EventHandler(this.btnChangeScheme_Click);
            // lblColorPreview
            this.lblColorPreview.BackColor = System.Drawing.Color.White;
            this.lblColorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblColorPreview.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorPreview.Location = new System.Drawing.Point(528, 120);
            this.lblColorPreview.Name = "lblColorPreview";
            this.lblColorPreview.Size = new System.Drawing.Size(160, 320);
            this.lblColorPreview.TabIndex = 122;
            this.lblColorPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // lblFunction
            this.lblFunction.AutoEllipsis = true;
            this.lblFunction.Font = new System.Drawing.Font("Arial", 9F);
            this.lblFunction.Location = new System.Drawing.Point(16, 88);
            this.lblFunction.Margin = new System.Windows.Forms.Padding(0);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(184, 28);
            this.lblFunction.TabIndex = 123;
            this.lblFunction.Text = "Function:";
            this.lblFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblColor
            this.lblColor.AutoEllipsis = true;
            this.lblColor.Font = new System.Drawing.Font("Arial", 9F);
            this.lblColor.Location = new System.Drawing.Point(212, 88);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(240, 28);
            this.lblColor.TabIndex = 120;
            this.lblColor.Text = "Color Scheme:";
            this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblStyle
            this.lblStyle.AutoEllipsis = true;
            this.lblStyle.Font = new System.Drawing.Font("Arial", 9F);
            this.lblStyle.Location = new System.Drawing.Point(212, 168);
            this.lblStyle.Name = "lblStyle";
            this.lblStyle.Size = new System.Drawing.Size(236, 28);
            this.lblStyle.TabIndex = 121;
            this.lblStyle.Text = "Chart Style:";
            this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblMargins
            this.lblMargins.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMargins.Location = new System.Drawing.Point(212, 256);
            this.lblMargins.Name = "lblMargins";
            this.lblMargins.Size = new System.Drawing.Size(236, 28);
            this.lblMargins.TabIndex = 130;
            this.lblMargins.Text = "Margins:";
            this.lblMargins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblLandscape
            this.lblLandscape.Location = new System.Drawing.Point(404, 316);
            this.lblLandscape.Name = "lblLandscape";
            this.lblLandscape.Size = new System.Drawing.Size(48, 48);
            this.lblLandscape.TabIndex = 131;
            // lstFunctions
            this.lstFunctions.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.CheckedBackColor = System.Drawing.SystemColors.Highlight;
            this.lstFunctions.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
            this.lstFunctions.Icon = Flowgorithm.CustomOption.DisplayIcon.Square;
            this.lstFunctions.Location = new System.Drawing.Point(16, 120);
            this.lstFunctions.Mode = Flowgorithm.CustomOption.ClickMode.Checkbox;
            this.lstFunctions.Name = "lstFunctions";
            this.lstFunctions.Padding = new System.Windows.Forms.Padding(4);
            this.lstFunctions.Rows = 4;
            this.lstFunctions.ScrollBackColor = System.Drawing.Color.White;
            this.lstFunctions.ScrollBorderColor = System.Drawing.SystemColors.ControlDark;
            this.lstFunctions.ShowCheckMark = true;
            this.lstFunctions.Size = new System.Drawing.Size(180, 320);
            this.lstFunctions.TabIndex = 129;
            this.lstFunctions.ScrollBackColor = System.Drawing.SystemColors.Highlight;
            this.lstFunctions.ThumbBorderColor = System.Drawing.SystemColors.ControlDark;
            // lblCurrentStyle
            this.lblCurrentStyle.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lblCurrentStyle.Location = new System.Drawing.Point(208, 196);
            this.lblCurrentStyle.Name = "lblCurrentStyle";
            this.lblCurrentStyle.Padding = new System.Windows.Forms.Padding(4);
            this.lblCurrentStyle.Size = new System.Drawing.Size(200, 36);
            this.lblCurrentStyle.TabIndex = 128;
            // lblCurrentScheme
            this.lblCurrentScheme.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lblCurrentScheme.Location = new System.Drawing.Point(208, 120);
            this.lblCurrentScheme.Name = "lblCurrentScheme";
            this.lblCurrentScheme.Padding = new System.Windows.Forms.Padding(4);
            this.lblCurrentScheme.Size = new System.Drawing.Size(200, 36);
            this.lblCurrentScheme.TabIndex = 127;
            // txtMarginLeft
            this.txtMarginLeft.BackColor = System.Drawing.SystemColors.Window;
            this.txtMarginLeft.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtMarginLeft.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMarginLeft.Location = new System.Drawing.Point(300, 320);
            this.txtMarginLeft.Multiline = false;
            this.txtMarginLeft.Name = "txtMarginLeft";
            this.txtMarginLeft.Padding = new System.Windows.Forms.Padding(4);
            this.txtMarginLeft.Size = new System.Drawing.Size(80, 32);
            this.txtMarginLeft.TabIndex = 11;
            // txtMarginRight
            this.txtMarginRight.BackColor = System.Drawing.SystemColors.Window;
            this.txtMarginRight.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtMarginRight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMarginRight.Location = new System.Drawing.Point(300, 392);
            this.txtMarginRight.Multiline = false;
            this.txtMarginRight.Name = "txtMarginRight";
            this.txtMarginRight.Padding = new System.Windows.Forms.Padding(4);
            this.txtMarginRight.Size = new System.Drawing.Size(80, 32);
            this.txtMarginRight.TabIndex = 13;
            // txtMarginTop
            this.txtMarginTop.BackColor = System.Drawing.SystemColors.Window;
            this.txtMarginTop.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtMarginTop.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMarginTop.Location = new System.Drawing.Point(212, 320);
            this.txtMarginTop.Multiline = false;
            this.txtMarginTop.Name = "txtMarginTop";
            this.txtMarginTop.Padding = new System.Windows.Forms.Padding(4);
            this.txtMarginTop.Size = new System.Drawing.Size(80, 32);
            this.txtMarginTop.TabIndex = 10;
            // txtMarginBottom
            this.txtMarginBottom.BackColor = System.Drawing.SystemColors.Window;
            this.txtMarginBottom.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtMarginBottom.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMarginBottom.Location = new System.Drawing.Point(212, 392);
            this.txtMarginBottom.Multiline = false;
            this.txtMarginBottom.Name = "txtMarginBottom";
            this.txtMarginBottom.Padding = new System.Windows.Forms.Padding(4);
            this.txtMarginBottom.Size = new System.Drawing.Size(80, 32);
            this.txtMarginBottom.TabIndex = 12;
            // lblPortrait
            this.lblPortrait.Location = new System.Drawing.Point(404, 372);
            this.lblPortrait.Name = "lblPortrait";
            this.lblPortrait.Size = new System.Drawing.Size(48, 48);
            this.lblPortrait.TabIndex = 132;
            // lblIcon
            this.lblIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.lblIcon.Location = new System.Drawing.Point(0, 0);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(96, 80);
            this.lblIcon.TabIndex = 1006;
            // lblTitle
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
            this.lblTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(96, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.lblTitle.Size = new System.Drawing.Size(612, 80);
            this.lblTitle.TabIndex = 1005;
            this.lblTitle.Text = "About Text";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // PrintFlowchart
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(705, 509);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblPortrait);
            this.Controls.Add(this.lblLandscape);
            this.Controls.Add(this.lblMargins);
            this.Controls.Add(this.lstFunctions);
            this.Controls.Add(this.lblCurrentStyle);
            this.Controls.Add(this.lblCurrentScheme);
            this.Controls.Add(this.btnChangeChartStyle);
            this.Controls.Add(this.btnChangeScheme);
            this.Controls.Add(this.lblColorPreview);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.lblStyle);
            this.Controls.Add(this.optLandscape);
            this.Controls.Add(this.optPortrait);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lblBottom);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.txtMarginLeft);
            this.Controls.Add(this.txtMarginRight);
            this.Controls.Add(this.txtMarginTop);
            this.Controls.Add(this.txtMarginBottom);
            this.Controls.Add(this.lblRight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintFlowchart";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Flowchart";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintFlowchart_FormClosing);
            this.Load += new System.EventHandler(this.PrintFlowchart_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
