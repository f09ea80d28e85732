/*
 * Shows a modal dialog where the user picks the interface language, either from a grid of language
 * buttons or, through a hidden Browse button, from an INI file. The constructor builds the
 * controls and applies the shared font, scaling and colours. The Load handler then sets the flag
 * icons, hover effects, translated captions and final window size. Every language button calls
 * choose with its code. The chosen Translation is stored in the public field and the dialog closes
 * with OK, so the caller reads that field after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// Fixed, centred dialog whose result is carried in DialogResult plus the Translation field;
    /// Cancel leaves that field as it was.
    /// </summary>
    internal class ChangeTranslation : Form
    {
        /// <summary>
        /// Holds the result; it is assigned only on the paths that also set DialogResult.OK, so
        /// callers should read it only after an OK result.
        /// </summary>
        public Translation Translation;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each language button is wired in InitializeComponent to its own Click handler, which
        /// passes a fixed code to choose.
        /// </summary>
        private Button btnGL;
        private Button btnUK;
        private Button btnTR;
        private Button btnTH;
        private Button btnSL;
        private Button btnRU;
        private Button btnRO;
        private Button btnPTBR;
        private Button btnPT;
        private Button btnPL;
        private Button btnNL;
        private Button btnMS;
        private Button btnMN;
        private Button btnKO;
        private Button btnJA;
        private Button btnIT;
        private Button btnID;
        private Button btnHU;
        private Button btnFR;
        private Button btnFA;
        private Button btnESMX;
        private Button btnES;
        private Button btnDE;
        private Button btnCS;
        private Button btnTW;
        private Button btnCN;
        private Button btnAR;
        private Button btnENUK;
        private Button btnEN;
        private Button btnHR;
        private Button btnTE;
        private Button btnCA;
        private Button btnSV;
        private Button btnHE;
        private Label lblIcon;
        private Label lblTitle;
        private Button btnAF;
        private Button btnTA;
        /// <summary>
        /// The footer's right and bottom edges define the client size that the Load handler sets.
        /// </summary>
        private Panel pnlFooter;
        /// <summary>
        /// Hidden on every load and shown only by the Ctrl+Alt keyboard toggle.
        /// </summary>
        private Button btnBrowse;
        private Button btnCancel;
        private Button btnLV;

        /// <summary>
        /// InitializeComponent must run first, because the FormsApp calls act on the controls it
        /// creates.
        /// </summary>
        public ChangeTranslation()
        {
            InitializeComponent();

            // set the windows settings
            FormsApp.SetFontAndScale(this);
            FormsApp.SetColors(this);
        }

        /// <summary>
        /// The icons and captions are set here rather than in the constructor, so they use the
        /// already scaled controls.
        /// </summary>
        private void ChooseLanguage_Load(object sender, EventArgs e)
        {
            // Browse starts hidden even if it was toggled on during an earlier showing.
            btnBrowse.Visible = false;
            btnBrowse.Enabled = true;

            setupIcons();
            applySettings();

            // Trims the window to end exactly at the footer. With the designer values, the footer
            // sits at (0,472) with size 764x64, so the client area becomes 764x536 instead of the
            // designer's 795x570, unless scaling moved the footer.
            this.ClientSize = new Size(pnlFooter.Right, pnlFooter.Bottom);
        }

        /// <summary>
        /// The header and footer bitmaps are built from the controls' current sizes, so this must
        /// run after scaling in the constructor.
        /// </summary>
        private void applySettings()
        {
            this.lblTitle.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
            this.lblTitle.BackgroundImage = (Bitmap)FormsApp.CreateHeader(this.lblTitle);
            this.lblIcon.BackgroundImage = (Bitmap)FormsApp.CreateHeader(this.lblIcon);
            this.pnlFooter.BackgroundImage = (Bitmap)FormsApp.CreateFooter(this.pnlFooter);
            this.lblTitle.Font = FormsApp.FontGUIHeader();

            // set text
            lblTitle.Text = Main.Translation.Get("Menu", "Change Language").Replace('.', ' ');
            // The caption stays fixed and is not translated, unlike the title label.
            this.Text = "Flowgorithm";
            btnBrowse.Text = Main.Translation.Get("Menu", "Open");
            btnCancel.Text = Main.Translation.Get("Name", "Cancel");
        }

        /// <summary>
        /// Replaces the resource images set in InitializeComponent with the shared icons looked up
        /// by "translation " plus a code.
        /// </summary>
        private void setupIcons()
        {
            this.lblIcon.Image = FormsApp.Icons["header translation"];

            // setup the translation icons
            this.btnENUK.Image = FormsApp.Icons["translation en-uk"];
            this.btnES.Image = FormsApp.Icons["translation es"];
            this.btnAF.Image = FormsApp.Icons["translation af"];
            this.btnAR.Image = FormsApp.Icons["translation ar"];
            this.btnCN.Image = FormsApp.Icons["translation cn"];
            this.btnCA.Image = FormsApp.Icons["translation ca"];
            this.btnCS.Image = FormsApp.Icons["translation cs"];
            this.btnDE.Image = FormsApp.Icons["translation de"];
            this.btnEN.Image = FormsApp.Icons["translation en"];
            this.btnESMX.Image = FormsApp.Icons["translation es-mx"];
            this.btnFA.Image = FormsApp.Icons["translation fa"];
            this.btnFR.Image = FormsApp.Icons["translation fr"];
            this.btnGL.Image = FormsApp.Icons["translation gl"];
            this.btnHR.Image = FormsApp.Icons["translation hr"];
            this.btnHE.Image = FormsApp.Icons["translation he"];
            this.btnHU.Image = FormsApp.Icons["translation hu"];
            this.btnID.Image = FormsApp.Icons["translation id"];
            this.btnIT.Image = FormsApp.Icons["translation it"];
            this.btnJA.Image = FormsApp.Icons["translation ja"];
            this.btnKO.Image = FormsApp.Icons["translation ko"];
            this.btnLV.Image = FormsApp.Icons["translation lv"];
            this.btnMN.Image = FormsApp.Icons["translation mn"];
            this.btnMS.Image = FormsApp.Icons["translation ms"];
            this.btnNL.Image = FormsApp.Icons["translation nl"];
            this.btnPL.Image = FormsApp.Icons["translation pl"];
            this.btnPT.Image = FormsApp.Icons["translation pt"];
            this.btnPTBR.Image = FormsApp.Icons["translation pt-br"];
            this.btnRO.Image = FormsApp.Icons["translation ro"];
            this.btnRU.Image = FormsApp.Icons["translation ru"];
            this.btnSL.Image = FormsApp.Icons["translation sl"];
            this.btnSV.Image = FormsApp.Icons["translation sv"];
            this.btnTA.Image = FormsApp.Icons["translation ta"];
            this.btnTE.Image = FormsApp.Icons["translation te"];
            this.btnTH.Image = FormsApp.Icons["translation th"];
            this.btnTR.Image = FormsApp.Icons["translation tr"];
            this.btnTW.Image = FormsApp.Icons["translation tw"];
            this.btnUK.Image = FormsApp.Icons["translation uk"];

            // Applies the shared hover styling to the language buttons.
            FormsApp.SetButtonHover(this.btnAF);
            FormsApp.SetButtonHover(this.btnAR);
            FormsApp.SetButtonHover(this.btnCA);
            FormsApp.SetButtonHover(this.btnCN);
            FormsApp.SetButtonHover(this.btnCS);
            FormsApp.SetButtonHover(this.btnEN);
            FormsApp.SetButtonHover(this.btnENUK);
            FormsApp.SetButtonHover(this.btnES);
            FormsApp.SetButtonHover(this.btnESMX);
            FormsApp.SetButtonHover(this.btnDE);
            FormsApp.SetButtonHover(this.btnFA);
            FormsApp.SetButtonHover(this.btnFR);
            FormsApp.SetButtonHover(this.btnGL);
            FormsApp.SetButtonHover(this.btnHE);
            FormsApp.SetButtonHover(this.btnHR);
            FormsApp.SetButtonHover(this.btnHU);
            FormsApp.SetButtonHover(this.btnID);
            FormsApp.SetButtonHover(this.btnIT);
            FormsApp.SetButtonHover(this.btnJA);
            FormsApp.SetButtonHover(this.btnKO);
            FormsApp.SetButtonHover(this.btnLV);
            FormsApp.SetButtonHover(this.btnMN);
            FormsApp.SetButtonHover(this.btnMS);
            FormsApp.SetButtonHover(this.btnNL);
            FormsApp.SetButtonHover(this.btnPL);
            FormsApp.SetButtonHover(this.btnPT);
            FormsApp.SetButtonHover(this.btnPTBR);
            FormsApp.SetButtonHover(this.btnRO);
            FormsApp.SetButtonHover(this.btnPL);
            FormsApp.SetButtonHover(this.btnRU);
            FormsApp.SetButtonHover(this.btnSL);
            FormsApp.SetButtonHover(this.btnSV);
            FormsApp.SetButtonHover(this.btnTA);
            FormsApp.SetButtonHover(this.btnTE);
            FormsApp.SetButtonHover(this.btnTH);
            FormsApp.SetButtonHover(this.btnTR);
            FormsApp.SetButtonHover(this.btnTW);
            FormsApp.SetButtonHover(this.btnUK);
        }

        /// <summary>
        /// Looks the code up through Main.FindTranslation and stores the result before setting
        /// DialogResult, so the value is in place when ShowDialog returns. Closing here ends the
        /// modal loop.
        /// </summary>
        private void choose(string code)
        {
            Translation = Main.FindTranslation(code);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds a fresh Translation from the chosen INI file instead of looking one up by code.
        /// If the file prompt is cancelled, nothing changes and the dialog stays open.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var result = FormsApp.PromptFileOpen(this, "Open Translation", "INI Files|*.ini|All files|*.*", "ini", "");
            if (result.OK)
            {
                Translation = new Translation();
                Translation.LoadINI(result.FileName, true);
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Either Ctrl+Alt+B or Ctrl+Alt+F1 flips the Browse button between shown and hidden. These
        /// keys reach the form even while a button has focus, because KeyPreview is set in
        /// InitializeComponent.
        /// </summary>
        private void ChangeLanguage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.B && e.Control && e.Alt)
                btnBrowse.Visible = !btnBrowse.Visible;
            else if (e.KeyCode == Keys.F1 && e.Control && e.Alt)
                btnBrowse.Visible = !btnBrowse.Visible;
        }

        /// <summary>
        /// Leaves Translation untouched, so it keeps whatever value it had.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnEN_Click(object sender, EventArgs e)
        {
            choose("en");
        }

        /// <summary>
        /// The codes passed here are what FindTranslation receives and need not match the icon
        /// keys. For example, this button passes "en-gb" while its icon key is "translation en-uk".
        /// </summary>
        private void btnENUK_Click(object sender, EventArgs e)
        {
            choose("en-gb");
        }

        private void btnAR_Click(object sender, EventArgs e)
        {
            choose("ar");
        }

        private void btnCN_Click(object sender, EventArgs e)
        {
            choose("cn");
        }

        private void btnTW_Click(object sender, EventArgs e)
        {
            choose("tw");
        }

        private void btnCS_Click(object sender, EventArgs e)
        {
            choose("cs");
        }

        private void btnDE_Click(object sender, EventArgs e)
        {
            choose("de");
        }

        private void btnES_Click(object sender, EventArgs e)
        {
            choose("es");
        }

        private void btnESMX_Click(object sender, EventArgs e)
        {
            choose("es-mx");
        }

        private void btnFA_Click(object sender, EventArgs e)
        {
            choose("fa");
        }

        private void btnFR_Click(object sender, EventArgs e)
        {
            choose("fr");
        }

        private void btnGL_Click(object sender, EventArgs e)
        {
            choose("gl");
        }

        private void btnHU_Click(object sender, EventArgs e)
        {
            choose("hu");
        }

        private void btnID_Click(object sender, EventArgs e)
        {
            choose("id");
        }

        private void btnIT_Click(object sender, EventArgs e)
        {
            choose("it");
        }

        private void btnJA_Click(object sender, EventArgs e)
        {
            choose("ja");
        }

        private void btnKO_Click(object sender, EventArgs e)
        {
            choose("ko");
        }

        private void btnMN_Click(object sender, EventArgs e)
        {
            choose("mn");
        }

        private void btnMS_Click(object sender, EventArgs e)
        {
            choose("ms");
        }

        private void btnNL_Click(object sender, EventArgs e)
        {
            choose("nl");
        }

        private void btnPL_Click(object sender, EventArgs e)
        {
            choose("pl");
        }

        private void btnPT_Click(object sender, EventArgs e)
        {
            choose("pt");
        }

        private void btnPTBR_Click(object sender, EventArgs e)
        {
            choose("pt-br");
        }

        private void btnRO_Click(object sender, EventArgs e)
        {
            choose("ro");
        }

        private void btnRU_Click(object sender, EventArgs e)
        {
            choose("ru");
        }

        private void btnSL_Click(object sender, EventArgs e)
        {
            choose("sl");
        }

        private void btnTH_Click(object sender, EventArgs e)
        {
            choose("th");
        }

        private void btnTR_Click(object sender, EventArgs e)
        {
            choose("tr");
        }

        private void btnUK_Click(object sender, EventArgs e)
        {
            choose("uk");
        }

        private void btnHR_Click(object sender, EventArgs e)
        {
            choose("hr");
        }

        private void btnTE_Click(object sender, EventArgs e)
        {
            choose("te");
        }

        private void btnSV_Click(object sender, EventArgs e)
        {
            choose("sv");
        }

        private void btnCA_Click(object sender, EventArgs e)
        {
            choose("ca");
        }

        private void btnHE_Click(object sender, EventArgs e)
        {
            choose("he");
        }

        private void btnAF_Click(object sender, EventArgs e)
        {
            choose("af");
        }

        private void btnTA_Click(object sender, EventArgs e)
        {
            choose("ta");
        }

        /// <summary>
        /// Follows the same pattern as every other language handler: one fixed code goes to choose.
        /// </summary>
        private void btnLV_Click(object sender, EventArgs e)
        {
            choose("lv");
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose rather than a finalizer
        /// and only when it exists; the base call then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Language buttons are 176x32 and laid out in columns at x = 20, 204, 388 and 572, with
        /// rows every 36 px starting at y = 100 (32 px of height plus a 4 px gap). TabIndex values
        /// set the keyboard focus order. The images loaded here are overwritten by setupIcons. The
        /// button that passes "te" is placed inside the footer panel and marked not visible.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeTranslation));
            this.btnGL = new System.Windows.Forms.Button();
            this.btnUK = new System.Windows.Forms.Button();
            this.btnTR = new System.Windows.Forms.Button();
            this.btnTH = new System.Windows.Forms.Button();
            this.btnSL = new System.Windows.Forms.Button();
            this.btnRU = new System.Windows.Forms.Button();
            this.btnRO = new System.Windows.Forms.Button();
            this.btnPTBR = new System.Windows.Forms.Button();
            this.btnPT = new System.Windows.Forms.Button();
            this.btnPL = new System.Windows.Forms.Button();
            this.btnNL = new System.Windows.Forms.Button();
            this.btnMS = new System.Windows.Forms.Button();
            this.btnMN = new System.Windows.Forms.Button();
            this.btnKO = new System.Windows.Forms.Button();
            this.btnJA = new System.Windows.Forms.Button();
            this.btnIT = new System.Windows.Forms.Button();
            this.btnID = new System.Windows.Forms.Button();
            this.btnHU = new System.Windows.Forms.Button();
            this.btnFR = new System.Windows.Forms.Button();
            this.btnFA = new System.Windows.Forms.Button();
            this.btnESMX = new System.Windows.Forms.Button();
            this.btnES = new System.Windows.Forms.Button();
            this.btnDE = new System.Windows.Forms.Button();
            this.btnCS = new System.Windows.Forms.Button();
            this.btnTW = new System.Windows.Forms.Button();
            this.btnCN = new System.Windows.Forms.Button();
            this.btnAR = new System.Windows.Forms.Button();
            this.btnENUK = new System.Windows.Forms.Button();
            this.btnEN = new System.Windows.Forms.Button();
            this.btnTA = new System.Windows.Forms.Button();
            this.btnAF = new System.Windows.Forms.Button();
            this.btnHE = new System.Windows.Forms.Button();
            this.btnCA = new System.Windows.Forms.Button();
            this.btnSV = new System.Windows.Forms.Button();
            this.btnHR = new System.Windows.Forms.Button();
            this.btnTE = new System.Windows.Forms.Button();
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnLV = new System.Windows.Forms.Button();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            this.btnGL.AutoEllipsis = true;
            this.btnGL.BackColor = System.Drawing.SystemColors.Control;
            this.btnGL.FlatAppearance.BorderSize = 0;
            this.btnGL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGL.Image = ((System.Drawing.Image)(resources.GetObject("btnGL.Image")));
            this.btnGL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGL.Location = new System.Drawing.Point(20, 424);
            this.btnGL.Name = "btnGL";
            this.btnGL.Size = new System.Drawing.Size(176, 32);
            this.btnGL.TabIndex = 90;
            this.btnGL.Tag = "";
            this.btnGL.Text = "Galego";
            this.btnGL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGL.UseVisualStyleBackColor = false;
            this.btnGL.Click += new System.EventHandler(this.btnGL_Click);
            // 
            // btnUK
            // 
            this.btnUK.AutoEllipsis = true;
            this.btnUK.BackColor = System.Drawing.SystemColors.Control;
            this.btnUK.FlatAppearance.BorderSize = 0;
            this.btnUK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUK.Image = ((System.Drawing.Image)(resources.GetObject("btnUK.Image")));
            this.btnUK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUK.Location = new System.Drawing.Point(388, 172);
            this.btnUK.Name = "btnUK";
            this.btnUK.Size = new System.Drawing.Size(176, 32);
            this.btnUK.TabIndex = 220;
            this.btnUK.Text = "Українська";
            this.btnUK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUK.UseVisualStyleBackColor = false;
            this.btnUK.Click += new System.EventHandler(this.btnUK_Click);
            // 
            // btnTR
            // 
            this.btnTR.AutoEllipsis = true;
            this.btnTR.BackColor = System.Drawing.SystemColors.Control;
            this.btnTR.FlatAppearance.BorderSize = 0;
            this.btnTR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTR.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTR.Image = ((System.Drawing.Image)(resources.GetObject("btnTR.Image")));
            this.btnTR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTR.Location = new System.Drawing.Point(388, 136);
            this.btnTR.Name = "btnTR";
            this.btnTR.Size = new System.Drawing.Size(176, 32);
            this.btnTR.TabIndex = 210;
            this.btnTR.Text = "Türkçe";
            this.btnTR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTR.UseVisualStyleBackColor = false;
            this.btnTR.Click += new System.EventHandler(this.btnTR_Click);
            // 
            // btnTH
            // 
            this.btnTH.AutoEllipsis = true;
            this.btnTH.BackColor = System.Drawing.SystemColors.Control;
            this.btnTH.FlatAppearance.BorderSize = 0;
            this.btnTH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTH.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTH.Image = ((System.Drawing.Image)(resources.GetObject("btnTH.Image")));
            this.btnTH.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTH.Location = new System.Drawing.Point(572, 244);
            this.btnTH.Name = "btnTH";
            this.btnTH.Size = new System.Drawing.Size(176, 32);
            this.btnTH.TabIndex = 650;
            this.btnTH.Text = "ภาษาไทย";
            this.btnTH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTH.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTH.UseVisualStyleBackColor = false;
            this.btnTH.Click += new System.EventHandler(this.btnTH_Click);
            // 
            // btnSL
            // 
            this.btnSL.AutoEllipsis = true;
            this.btnSL.BackColor = System.Drawing.SystemColors.Control;
            this.btnSL.FlatAppearance.BorderSize = 0;
            this.btnSL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSL.Image = ((System.Drawing.Image)(resources.GetObject("btnSL.Image")));
            this.btnSL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSL.Location = new System.Drawing.Point(204, 424);
            this.btnSL.Name = "btnSL";
            this.btnSL.Size = new System.Drawing.Size(176, 32);
            this.btnSL.TabIndex = 190;
            this.btnSL.Text = "Slovenski";
            this.btnSL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSL.UseVisualStyleBackColor = false;
            this.btnSL.Click += new System.EventHandler(this.btnSL_Click);
            // 
            // btnRU
            // 
            this.btnRU.AutoEllipsis = true;
            this.btnRU.BackColor = System.Drawing.SystemColors.Control;
            this.btnRU.FlatAppearance.BorderSize = 0;
            this.btnRU.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRU.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRU.Image = ((System.Drawing.Image)(resources.GetObject("btnRU.Image")));
            this.btnRU.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRU.Location = new System.Drawing.Point(572, 316);
            this.btnRU.Name = "btnRU";
            this.btnRU.Size = new System.Drawing.Size(176, 32);
            this.btnRU.TabIndex = 180;
            this.btnRU.Text = "русский";
            this.btnRU.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRU.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRU.UseVisualStyleBackColor = false;
            this.btnRU.Click += new System.EventHandler(this.btnRU_Click);
            // 
            // btnRO
            // 
            this.btnRO.AutoEllipsis = true;
            this.btnRO.BackColor = System.Drawing.SystemColors.Control;
            this.btnRO.FlatAppearance.BorderSize = 0;
            this.btnRO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRO.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRO.Image = ((System.Drawing.Image)(resources.GetObject("btnRO.Image")));
            this.btnRO.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRO.Location = new System.Drawing.Point(204, 388);
            this.btnRO.Name = "btnRO";
            this.btnRO.Size = new System.Drawing.Size(176, 32);
            this.btnRO.TabIndex = 170;
            this.btnRO.Text = "Română";
            this.btnRO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRO.UseVisualStyleBackColor = false;
            this.btnRO.Click += new System.EventHandler(this.btnRO_Click);
            // 
            // btnPTBR
            // 
            this.btnPTBR.AutoEllipsis = true;
            this.btnPTBR.BackColor = System.Drawing.SystemColors.Control;
            this.btnPTBR.FlatAppearance.BorderSize = 0;
            this.btnPTBR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPTBR.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPTBR.Image = ((System.Drawing.Image)(resources.GetObject("btnPTBR.Image")));
            this.btnPTBR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPTBR.Location = new System.Drawing.Point(204, 352);
            this.btnPTBR.Name = "btnPTBR";
            this.btnPTBR.Size = new System.Drawing.Size(176, 32);
            this.btnPTBR.TabIndex = 165;
            this.btnPTBR.Text = "Português - Brasil";
            this.btnPTBR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPTBR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPTBR.UseVisualStyleBackColor = false;
            this.btnPTBR.Click += new System.EventHandler(this.btnPTBR_Click);
            // 
            // btnPT
            // 
            this.btnPT.AutoEllipsis = true;
            this.btnPT.BackColor = System.Drawing.SystemColors.Control;
            this.btnPT.FlatAppearance.BorderSize = 0;
            this.btnPT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPT.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPT.Image = ((System.Drawing.Image)(resources.GetObject("btnPT.Image")));
            this.btnPT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPT.Location = new System.Drawing.Point(204, 316);
            this.btnPT.Name = "btnPT";
            this.btnPT.Size = new System.Drawing.Size(176, 32);
            this.btnPT.TabIndex = 160;
            this.btnPT.Text = "Português - Portugal";
            this.btnPT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPT.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPT.UseVisualStyleBackColor = false;
            this.btnPT.Click += new System.EventHandler(this.btnPT_Click);
            // 
            // btnPL
            // 
            this.btnPL.AutoEllipsis = true;
            this.btnPL.BackColor = System.Drawing.SystemColors.Control;
            this.btnPL.FlatAppearance.BorderSize = 0;
            this.btnPL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPL.Image = ((System.Drawing.Image)(resources.GetObject("btnPL.Image")));
            this.btnPL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPL.Location = new System.Drawing.Point(204, 280);
            this.btnPL.Name = "btnPL";
            this.btnPL.Size = new System.Drawing.Size(176, 32);
            this.btnPL.TabIndex = 150;
            this.btnPL.Text = "Polski";
            this.btnPL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPL.UseVisualStyleBackColor = false;
            this.btnPL.Click += new System.EventHandler(this.btnPL_Click);
            // 
            // btnNL
            // 
            this.btnNL.AutoEllipsis = true;
            this.btnNL.BackColor = System.Drawing.SystemColors.Control;
            this.btnNL.FlatAppearance.BorderSize = 0;
            this.btnNL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNL.Image = ((System.Drawing.Image)(resources.GetObject("btnNL.Image")));
            this.btnNL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNL.Location = new System.Drawing.Point(204, 244);
            this.btnNL.Name = "btnNL";
            this.btnNL.Size = new System.Drawing.Size(176, 32);
            this.btnNL.TabIndex = 140;
            this.btnNL.Text = "Nederlands";
            this.btnNL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNL.UseVisualStyleBackColor = false;
            this.btnNL.Click += new System.EventHandler(this.btnNL_Click);
            // 
            // btnMS
            // 
            this.btnMS.AutoEllipsis = true;
            this.btnMS.BackColor = System.Drawing.SystemColors.Control;
            this.btnMS.FlatAppearance.BorderSize = 0;
            this.btnMS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMS.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMS.Image = ((System.Drawing.Image)(resources.GetObject("btnMS.Image")));
            this.btnMS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMS.Location = new System.Drawing.Point(572, 424);
            this.btnMS.Name = "btnMS";
            this.btnMS.Size = new System.Drawing.Size(176, 32);
            this.btnMS.TabIndex = 670;
            this.btnMS.Text = "Melayu";
            this.btnMS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMS.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMS.UseVisualStyleBackColor = false;
            this.btnMS.Click += new System.EventHandler(this.btnMS_Click);
            // 
            // btnMN
            // 
            this.btnMN.AutoEllipsis = true;
            this.btnMN.BackColor = System.Drawing.SystemColors.Control;
            this.btnMN.FlatAppearance.BorderSize = 0;
            this.btnMN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMN.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMN.Image = ((System.Drawing.Image)(resources.GetObject("btnMN.Image")));
            this.btnMN.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMN.Location = new System.Drawing.Point(572, 280);
            this.btnMN.Name = "btnMN";
            this.btnMN.Size = new System.Drawing.Size(176, 32);
            this.btnMN.TabIndex = 660;
            this.btnMN.Text = "Монгол хэл";
            this.btnMN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMN.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMN.UseVisualStyleBackColor = false;
            this.btnMN.Click += new System.EventHandler(this.btnMN_Click);
            // 
            // btnKO
            // 
            this.btnKO.AutoEllipsis = true;
            this.btnKO.BackColor = System.Drawing.SystemColors.Control;
            this.btnKO.FlatAppearance.BorderSize = 0;
            this.btnKO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKO.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnKO.Image = ((System.Drawing.Image)(resources.GetObject("btnKO.Image")));
            this.btnKO.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnKO.Location = new System.Drawing.Point(572, 208);
            this.btnKO.Name = "btnKO";
            this.btnKO.Size = new System.Drawing.Size(176, 32);
            this.btnKO.TabIndex = 640;
            this.btnKO.Text = "한국어";
            this.btnKO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnKO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnKO.UseVisualStyleBackColor = false;
            this.btnKO.Click += new System.EventHandler(this.btnKO_Click);
            // 
            // btnJA
            // 
            this.btnJA.AutoEllipsis = true;
            this.btnJA.BackColor = System.Drawing.SystemColors.Control;
            this.btnJA.FlatAppearance.BorderSize = 0;
            this.btnJA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnJA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJA.Image = ((System.Drawing.Image)(resources.GetObject("btnJA.Image")));
            this.btnJA.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnJA.Location = new System.Drawing.Point(572, 172);
            this.btnJA.Name = "btnJA";
            this.btnJA.Size = new System.Drawing.Size(176, 32);
            this.btnJA.TabIndex = 630;
            this.btnJA.Text = "日本語";
            this.btnJA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnJA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnJA.UseVisualStyleBackColor = false;
            this.btnJA.Click += new System.EventHandler(this.btnJA_Click);
            // 
            // btnIT
            // 
            this.btnIT.AutoEllipsis = true;
            this.btnIT.BackColor = System.Drawing.SystemColors.Control;
            this.btnIT.FlatAppearance.BorderSize = 0;
            this.btnIT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIT.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIT.Image = ((System.Drawing.Image)(resources.GetObject("btnIT.Image")));
            this.btnIT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIT.Location = new System.Drawing.Point(204, 172);
            this.btnIT.Name = "btnIT";
            this.btnIT.Size = new System.Drawing.Size(176, 32);
            this.btnIT.TabIndex = 120;
            this.btnIT.Text = "Italiano";
            this.btnIT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIT.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnIT.UseVisualStyleBackColor = false;
            this.btnIT.Click += new System.EventHandler(this.btnIT_Click);
            // 
            // btnID
            // 
            this.btnID.AutoEllipsis = true;
            this.btnID.BackColor = System.Drawing.SystemColors.Control;
            this.btnID.FlatAppearance.BorderSize = 0;
            this.btnID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnID.Image = ((System.Drawing.Image)(resources.GetObject("btnID.Image")));
            this.btnID.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnID.Location = new System.Drawing.Point(572, 388);
            this.btnID.Name = "btnID";
            this.btnID.Size = new System.Drawing.Size(176, 32);
            this.btnID.TabIndex = 620;
            this.btnID.Tag = "240";
            this.btnID.Text = "Indonesia";
            this.btnID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnID.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnID.UseVisualStyleBackColor = false;
            this.btnID.Click += new System.EventHandler(this.btnID_Click);
            // 
            // btnHU
            // 
            this.btnHU.AutoEllipsis = true;
            this.btnHU.BackColor = System.Drawing.SystemColors.Control;
            this.btnHU.FlatAppearance.BorderSize = 0;
            this.btnHU.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHU.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHU.Image = ((System.Drawing.Image)(resources.GetObject("btnHU.Image")));
            this.btnHU.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHU.Location = new System.Drawing.Point(204, 136);
            this.btnHU.Name = "btnHU";
            this.btnHU.Size = new System.Drawing.Size(176, 32);
            this.btnHU.TabIndex = 110;
            this.btnHU.Tag = "230";
            this.btnHU.Text = "Magyar";
            this.btnHU.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHU.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHU.UseVisualStyleBackColor = false;
            this.btnHU.Click += new System.EventHandler(this.btnHU_Click);
            // 
            // btnFR
            // 
            this.btnFR.AutoEllipsis = true;
            this.btnFR.BackColor = System.Drawing.SystemColors.Control;
            this.btnFR.FlatAppearance.BorderSize = 0;
            this.btnFR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFR.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFR.Image = ((System.Drawing.Image)(resources.GetObject("btnFR.Image")));
            this.btnFR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFR.Location = new System.Drawing.Point(20, 388);
            this.btnFR.Name = "btnFR";
            this.btnFR.Size = new System.Drawing.Size(176, 32);
            this.btnFR.TabIndex = 80;
            this.btnFR.Tag = "";
            this.btnFR.Text = "Français";
            this.btnFR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFR.UseVisualStyleBackColor = false;
            this.btnFR.Click += new System.EventHandler(this.btnFR_Click);
            // 
            // btnFA
            // 
            this.btnFA.AutoEllipsis = true;
            this.btnFA.BackColor = System.Drawing.SystemColors.Control;
            this.btnFA.FlatAppearance.BorderSize = 0;
            this.btnFA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFA.Image = ((System.Drawing.Image)(resources.GetObject("btnFA.Image")));
            this.btnFA.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFA.Location = new System.Drawing.Point(388, 280);
            this.btnFA.Name = "btnFA";
            this.btnFA.Size = new System.Drawing.Size(176, 32);
            this.btnFA.TabIndex = 410;
            this.btnFA.Text = "فارسی";
            this.btnFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFA.UseVisualStyleBackColor = false;
            this.btnFA.Click += new System.EventHandler(this.btnFA_Click);
            // 
            // btnESMX
            // 
            this.btnESMX.AutoEllipsis = true;
            this.btnESMX.BackColor = System.Drawing.SystemColors.Control;
            this.btnESMX.FlatAppearance.BorderSize = 0;
            this.btnESMX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnESMX.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnESMX.Image = ((System.Drawing.Image)(resources.GetObject("btnESMX.Image")));
            this.btnESMX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnESMX.Location = new System.Drawing.Point(20, 352);
            this.btnESMX.Name = "btnESMX";
            this.btnESMX.Size = new System.Drawing.Size(176, 32);
            this.btnESMX.TabIndex = 70;
            this.btnESMX.Text = "Español - México";
            this.btnESMX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnESMX.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnESMX.UseVisualStyleBackColor = false;
            this.btnESMX.Click += new System.EventHandler(this.btnESMX_Click);
            // 
            // btnES
            // 
            this.btnES.AutoEllipsis = true;
            this.btnES.BackColor = System.Drawing.SystemColors.Control;
            this.btnES.FlatAppearance.BorderSize = 0;
            this.btnES.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnES.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnES.Image = ((System.Drawing.Image)(resources.GetObject("btnES.Image")));
            this.btnES.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnES.Location = new System.Drawing.Point(20, 316);
            this.btnES.Name = "btnES";
            this.btnES.Size = new System.Drawing.Size(176, 32);
            this.btnES.TabIndex = 60;
            this.btnES.Text = "Español - España";
            this.btnES.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnES.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnES.UseVisualStyleBackColor = false;
            this.btnES.Click += new System.EventHandler(this.btnES_Click);
            // 
            // btnDE
            // 
            this.btnDE.AutoEllipsis = true;
            this.btnDE.BackColor = System.Drawing.SystemColors.Control;
            this.btnDE.FlatAppearance.BorderSize = 0;
            this.btnDE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDE.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDE.Image = ((System.Drawing.Image)(resources.GetObject("btnDE.Image")));
            this.btnDE.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDE.Location = new System.Drawing.Point(20, 280);
            this.btnDE.Name = "btnDE";
            this.btnDE.Size = new System.Drawing.Size(176, 32);
            this.btnDE.TabIndex = 50;
            this.btnDE.Text = "Deutsch";
            this.btnDE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDE.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDE.UseVisualStyleBackColor = false;
            this.btnDE.Click += new System.EventHandler(this.btnDE_Click);
            // 
            // btnCS
            // 
            this.btnCS.AutoEllipsis = true;
            this.btnCS.BackColor = System.Drawing.SystemColors.Control;
            this.btnCS.FlatAppearance.BorderSize = 0;
            this.btnCS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCS.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCS.Image = ((System.Drawing.Image)(resources.GetObject("btnCS.Image")));
            this.btnCS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCS.Location = new System.Drawing.Point(20, 244);
            this.btnCS.Name = "btnCS";
            this.btnCS.Size = new System.Drawing.Size(176, 32);
            this.btnCS.TabIndex = 40;
            this.btnCS.Text = "Čeština";
            this.btnCS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCS.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCS.UseVisualStyleBackColor = false;
            this.btnCS.Click += new System.EventHandler(this.btnCS_Click);
            // 
            // btnTW
            // 
            this.btnTW.AutoEllipsis = true;
            this.btnTW.BackColor = System.Drawing.SystemColors.Control;
            this.btnTW.FlatAppearance.BorderSize = 0;
            this.btnTW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTW.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTW.Image = ((System.Drawing.Image)(resources.GetObject("btnTW.Image")));
            this.btnTW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTW.Location = new System.Drawing.Point(572, 136);
            this.btnTW.Name = "btnTW";
            this.btnTW.Size = new System.Drawing.Size(176, 32);
            this.btnTW.TabIndex = 610;
            this.btnTW.Text = "繁體中文";
            this.btnTW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTW.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTW.UseVisualStyleBackColor = false;
            this.btnTW.Click += new System.EventHandler(this.btnTW_Click);
            // 
            // btnCN
            // 
            this.btnCN.AutoEllipsis = true;
            this.btnCN.BackColor = System.Drawing.SystemColors.Control;
            this.btnCN.FlatAppearance.BorderSize = 0;
            this.btnCN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCN.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCN.Image = ((System.Drawing.Image)(resources.GetObject("btnCN.Image")));
            this.btnCN.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCN.Location = new System.Drawing.Point(572, 100);
            this.btnCN.Name = "btnCN";
            this.btnCN.Size = new System.Drawing.Size(176, 32);
            this.btnCN.TabIndex = 600;
            this.btnCN.Text = "简体中文";
            this.btnCN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCN.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCN.UseVisualStyleBackColor = false;
            this.btnCN.Click += new System.EventHandler(this.btnCN_Click);
            // 
            // btnAR
            // 
            this.btnAR.AutoEllipsis = true;
            this.btnAR.BackColor = System.Drawing.SystemColors.Control;
            this.btnAR.FlatAppearance.BorderSize = 0;
            this.btnAR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAR.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAR.Image = ((System.Drawing.Image)(resources.GetObject("btnAR.Image")));
            this.btnAR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAR.Location = new System.Drawing.Point(388, 244);
            this.btnAR.Name = "btnAR";
            this.btnAR.Size = new System.Drawing.Size(176, 32);
            this.btnAR.TabIndex = 400;
            this.btnAR.Text = "العربية";
            this.btnAR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAR.UseVisualStyleBackColor = false;
            this.btnAR.Click += new System.EventHandler(this.btnAR_Click);
            // 
            // btnENUK
            // 
            this.btnENUK.AutoEllipsis = true;
            this.btnENUK.BackColor = System.Drawing.SystemColors.Control;
            this.btnENUK.FlatAppearance.BorderSize = 0;
            this.btnENUK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnENUK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnENUK.Image = ((System.Drawing.Image)(resources.GetObject("btnENUK.Image")));
            this.btnENUK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnENUK.Location = new System.Drawing.Point(20, 136);
            this.btnENUK.Name = "btnENUK";
            this.btnENUK.Size = new System.Drawing.Size(176, 32);
            this.btnENUK.TabIndex = 15;
            this.btnENUK.Text = "English - British";
            this.btnENUK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnENUK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnENUK.UseVisualStyleBackColor = false;
            this.btnENUK.Click += new System.EventHandler(this.btnENUK_Click);
            // 
            // btnEN
            // 
            this.btnEN.AutoEllipsis = true;
            this.btnEN.BackColor = System.Drawing.SystemColors.Control;
            this.btnEN.FlatAppearance.BorderSize = 0;
            this.btnEN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEN.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEN.Image = ((System.Drawing.Image)(resources.GetObject("btnEN.Image")));
            this.btnEN.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEN.Location = new System.Drawing.Point(20, 100);
            this.btnEN.Name = "btnEN";
            this.btnEN.Size = new System.Drawing.Size(176, 32);
            this.btnEN.TabIndex = 10;
            this.btnEN.Text = "English - U.S.";
            this.btnEN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEN.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEN.UseVisualStyleBackColor = false;
            this.btnEN.Click += new System.EventHandler(this.btnEN_Click);
            // 
            // btnTA
            // 
            this.btnTA.AutoEllipsis = true;
            this.btnTA.BackColor = System.Drawing.SystemColors.Control;
            this.btnTA.FlatAppearance.BorderSize = 0;
            this.btnTA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTA.Image = ((System.Drawing.Image)(resources.GetObject("btnTA.Image")));
            this.btnTA.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTA.Location = new System.Drawing.Point(388, 388);
            this.btnTA.Name = "btnTA";
            this.btnTA.Size = new System.Drawing.Size(176, 32);
            this.btnTA.TabIndex = 500;
            this.btnTA.Text = "தமிழ்";
            this.btnTA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTA.UseVisualStyleBackColor = false;
            this.btnTA.Click += new System.EventHandler(this.btnTA_Click);
            // 
            // btnAF
            // 
            this.btnAF.AutoEllipsis = true;
            this.btnAF.BackColor = System.Drawing.SystemColors.Control;
            this.btnAF.FlatAppearance.BorderSize = 0;
            this.btnAF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAF.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAF.Image = ((System.Drawing.Image)(resources.GetObject("btnAF.Image")));
            this.btnAF.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAF.Location = new System.Drawing.Point(20, 172);
            this.btnAF.Name = "btnAF";
            this.btnAF.Size = new System.Drawing.Size(176, 32);
            this.btnAF.TabIndex = 20;
            this.btnAF.Text = "Afrikaans";
            this.btnAF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAF.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAF.UseVisualStyleBackColor = false;
            this.btnAF.Click += new System.EventHandler(this.btnAF_Click);
            // 
            // btnHE
            // 
            this.btnHE.AutoEllipsis = true;
            this.btnHE.BackColor = System.Drawing.SystemColors.Control;
            this.btnHE.FlatAppearance.BorderSize = 0;
            this.btnHE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHE.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHE.Image = ((System.Drawing.Image)(resources.GetObject("btnHE.Image")));
            this.btnHE.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHE.Location = new System.Drawing.Point(388, 316);
            this.btnHE.Name = "btnHE";
            this.btnHE.Size = new System.Drawing.Size(176, 32);
            this.btnHE.TabIndex = 420;
            this.btnHE.Tag = "";
            this.btnHE.Text = "עברית";
            this.btnHE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHE.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHE.UseVisualStyleBackColor = false;
            this.btnHE.Click += new System.EventHandler(this.btnHE_Click);
            // 
            // btnCA
            // 
            this.btnCA.AutoEllipsis = true;
            this.btnCA.BackColor = System.Drawing.SystemColors.Control;
            this.btnCA.FlatAppearance.BorderSize = 0;
            this.btnCA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCA.Image = ((System.Drawing.Image)(resources.GetObject("btnCA.Image")));
            this.btnCA.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCA.Location = new System.Drawing.Point(20, 208);
            this.btnCA.Name = "btnCA";
            this.btnCA.Size = new System.Drawing.Size(176, 32);
            this.btnCA.TabIndex = 30;
            this.btnCA.Text = "Català";
            this.btnCA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCA.UseVisualStyleBackColor = false;
            this.btnCA.Click += new System.EventHandler(this.btnCA_Click);
            // 
            // btnSV
            // 
            this.btnSV.AutoEllipsis = true;
            this.btnSV.BackColor = System.Drawing.SystemColors.Control;
            this.btnSV.FlatAppearance.BorderSize = 0;
            this.btnSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSV.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSV.Image = ((System.Drawing.Image)(resources.GetObject("btnSV.Image")));
            this.btnSV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSV.Location = new System.Drawing.Point(388, 100);
            this.btnSV.Name = "btnSV";
            this.btnSV.Size = new System.Drawing.Size(176, 32);
            this.btnSV.TabIndex = 200;
            this.btnSV.Text = "Svenska";
            this.btnSV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSV.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSV.UseVisualStyleBackColor = false;
            this.btnSV.Click += new System.EventHandler(this.btnSV_Click);
            // 
            // btnHR
            // 
            this.btnHR.AutoEllipsis = true;
            this.btnHR.BackColor = System.Drawing.SystemColors.Control;
            this.btnHR.FlatAppearance.BorderSize = 0;
            this.btnHR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHR.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHR.Image = ((System.Drawing.Image)(resources.GetObject("btnHR.Image")));
            this.btnHR.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHR.Location = new System.Drawing.Point(204, 100);
            this.btnHR.Name = "btnHR";
            this.btnHR.Size = new System.Drawing.Size(176, 32);
            this.btnHR.TabIndex = 100;
            this.btnHR.Text = "Hrvatski";
            this.btnHR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHR.UseVisualStyleBackColor = false;
            this.btnHR.Click += new System.EventHandler(this.btnHR_Click);
            // 
            // btnTE
            // 
            this.btnTE.AutoEllipsis = true;
            this.btnTE.BackColor = System.Drawing.SystemColors.Control;
            this.btnTE.FlatAppearance.BorderSize = 0;
            this.btnTE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTE.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTE.Image = ((System.Drawing.Image)(resources.GetObject("btnTE.Image")));
            this.btnTE.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTE.Location = new System.Drawing.Point(268, 16);
            this.btnTE.Name = "btnTE";
            this.btnTE.Size = new System.Drawing.Size(176, 32);
            this.btnTE.TabIndex = 301;
            this.btnTE.Text = "తెలుగు";
            this.btnTE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTE.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTE.UseVisualStyleBackColor = false;
            this.btnTE.Visible = false;
            this.btnTE.Click += new System.EventHandler(this.btnTE_Click);
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.lblIcon.Location = new System.Drawing.Point(0, 0);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(96, 80);
            this.lblIcon.TabIndex = 1002;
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
            this.lblTitle.Size = new System.Drawing.Size(688, 80);
            this.lblTitle.TabIndex = 1001;
            this.lblTitle.Text = "About Text";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnBrowse);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnTE);
            this.pnlFooter.Location = new System.Drawing.Point(0, 472);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(764, 64);
            this.pnlFooter.TabIndex = 1003;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(12, 12);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(148, 40);
            this.btnBrowse.TabIndex = 900;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(632, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 1000;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnLV
            // 
            this.btnLV.AutoEllipsis = true;
            this.btnLV.BackColor = System.Drawing.SystemColors.Control;
            this.btnLV.FlatAppearance.BorderSize = 0;
            this.btnLV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLV.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLV.Image = ((System.Drawing.Image)(resources.GetObject("btnLV.Image")));
            this.btnLV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLV.Location = new System.Drawing.Point(204, 208);
            this.btnLV.Name = "btnLV";
            this.btnLV.Size = new System.Drawing.Size(176, 32);
            this.btnLV.TabIndex = 130;
            this.btnLV.Text = "Latviešu";
            this.btnLV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLV.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLV.UseVisualStyleBackColor = false;
            this.btnLV.Click += new System.EventHandler(this.btnLV_Click);
            // 
            // ChangeTranslation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(795, 570);
            this.Controls.Add(this.btnLV);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.btnTA);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.btnAF);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnHE);
            this.Controls.Add(this.btnCA);
            this.Controls.Add(this.btnSV);
            this.Controls.Add(this.btnHR);
            this.Controls.Add(this.btnGL);
            this.Controls.Add(this.btnEN);
            this.Controls.Add(this.btnSL);
            this.Controls.Add(this.btnIT);
            this.Controls.Add(this.btnNL);
            this.Controls.Add(this.btnTW);
            this.Controls.Add(this.btnRO);
            this.Controls.Add(this.btnPT);
            this.Controls.Add(this.btnAR);
            this.Controls.Add(this.btnMN);
            this.Controls.Add(this.btnTH);
            this.Controls.Add(this.btnUK);
            this.Controls.Add(this.btnDE);
            this.Controls.Add(this.btnHU);
            this.Controls.Add(this.btnFR);
            this.Controls.Add(this.btnESMX);
            this.Controls.Add(this.btnJA);
            this.Controls.Add(this.btnES);
            this.Controls.Add(this.btnKO);
            this.Controls.Add(this.btnRU);
            this.Controls.Add(this.btnFA);
            this.Controls.Add(this.btnENUK);
            this.Controls.Add(this.btnCS);
            this.Controls.Add(this.btnID);
            this.Controls.Add(this.btnTR);
            this.Controls.Add(this.btnPL);
            this.Controls.Add(this.btnCN);
            this.Controls.Add(this.btnMS);
            this.Controls.Add(this.btnPTBR);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeTranslation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Language";
            this.Load += new System.EventHandler(this.ChooseLanguage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ChangeLanguage_KeyUp);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
