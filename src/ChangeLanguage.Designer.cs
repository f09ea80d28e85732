namespace Flowgorithm
{
    partial class ChangeLanguage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void SetupLanguageButton(System.Windows.Forms.Button button, System.ComponentModel.ComponentResourceManager resources, string name, int x, int y, int tabIndex, string text, System.EventHandler click)
        {
            button.AutoEllipsis = true;
            button.BackColor = System.Drawing.SystemColors.Control;
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button.Image = ((System.Drawing.Image)(resources.GetObject(name + ".Image")));
            button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button.Location = new System.Drawing.Point(x, y);
            button.Name = name;
            button.Size = new System.Drawing.Size(176, 32);
            button.TabIndex = tabIndex;
            button.Text = text;
            button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button.UseVisualStyleBackColor = false;
            button.Click += click;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeLanguage));
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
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
            this.pnlBody = new System.Windows.Forms.Panel();
            this.btnTA = new System.Windows.Forms.Button();
            this.btnAF = new System.Windows.Forms.Button();
            this.btnHE = new System.Windows.Forms.Button();
            this.btnCA = new System.Windows.Forms.Button();
            this.btnSV = new System.Windows.Forms.Button();
            this.btnHR = new System.Windows.Forms.Button();
            this.btnTE = new System.Windows.Forms.Button();
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(16, 444);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(148, 40);
            this.btnBrowse.TabIndex = 900;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(640, 444);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 1000;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // language buttons
            // 
            SetupLanguageButton(this.btnGL, resources, "btnGL", 208, 156, 120, "Galego", new System.EventHandler(this.btnGL_Click));
            this.btnGL.Tag = "";
            SetupLanguageButton(this.btnUK, resources, "btnUK", 576, 264, 300, "Українська", new System.EventHandler(this.btnUK_Click));
            SetupLanguageButton(this.btnTR, resources, "btnTR", 576, 228, 290, "Türkçe", new System.EventHandler(this.btnTR_Click));
            SetupLanguageButton(this.btnTH, resources, "btnTH", 576, 192, 280, "ภาษาไทย", new System.EventHandler(this.btnTH_Click));
            SetupLanguageButton(this.btnSL, resources, "btnSL", 576, 84, 270, "Slovenski", new System.EventHandler(this.btnSL_Click));
            SetupLanguageButton(this.btnRU, resources, "btnRU", 576, 48, 260, "русский", new System.EventHandler(this.btnRU_Click));
            SetupLanguageButton(this.btnRO, resources, "btnRO", 576, 12, 250, "Română", new System.EventHandler(this.btnRO_Click));
            SetupLanguageButton(this.btnPTBR, resources, "btnPTBR", 392, 300, 240, "Português - Brasil", new System.EventHandler(this.btnPTBR_Click));
            SetupLanguageButton(this.btnPT, resources, "btnPT", 392, 264, 230, "Português - Portugal", new System.EventHandler(this.btnPT_Click));
            SetupLanguageButton(this.btnPL, resources, "btnPL", 392, 228, 220, "Polski", new System.EventHandler(this.btnPL_Click));
            SetupLanguageButton(this.btnNL, resources, "btnNL", 392, 192, 210, "Nederlands", new System.EventHandler(this.btnNL_Click));
            SetupLanguageButton(this.btnMS, resources, "btnMS", 392, 156, 200, "Melayu", new System.EventHandler(this.btnMS_Click));
            SetupLanguageButton(this.btnMN, resources, "btnMN", 392, 120, 190, "Монгол хэл", new System.EventHandler(this.btnMN_Click));
            SetupLanguageButton(this.btnKO, resources, "btnKO", 392, 84, 180, "한국어", new System.EventHandler(this.btnKO_Click));
            SetupLanguageButton(this.btnJA, resources, "btnJA", 392, 48, 170, "日本語", new System.EventHandler(this.btnJA_Click));
            SetupLanguageButton(this.btnIT, resources, "btnIT", 392, 12, 160, "Italiano", new System.EventHandler(this.btnIT_Click));
            SetupLanguageButton(this.btnID, resources, "btnID", 208, 300, 150, "Indonesia", new System.EventHandler(this.btnID_Click));
            this.btnID.Tag = "240";
            SetupLanguageButton(this.btnHU, resources, "btnHU", 208, 264, 140, "Magyar", new System.EventHandler(this.btnHU_Click));
            this.btnHU.Tag = "230";
            SetupLanguageButton(this.btnFR, resources, "btnFR", 208, 120, 110, "Français", new System.EventHandler(this.btnFR_Click));
            this.btnFR.Tag = "";
            SetupLanguageButton(this.btnFA, resources, "btnFA", 208, 84, 100, "فارسی", new System.EventHandler(this.btnFA_Click));
            SetupLanguageButton(this.btnESMX, resources, "btnESMX", 208, 48, 90, "Español - México", new System.EventHandler(this.btnESMX_Click));
            SetupLanguageButton(this.btnES, resources, "btnES", 208, 12, 80, "Español - España", new System.EventHandler(this.btnES_Click));
            SetupLanguageButton(this.btnDE, resources, "btnDE", 24, 300, 70, "Deutsch", new System.EventHandler(this.btnDE_Click));
            SetupLanguageButton(this.btnCS, resources, "btnCS", 24, 264, 60, "Čeština", new System.EventHandler(this.btnCS_Click));
            SetupLanguageButton(this.btnTW, resources, "btnTW", 24, 192, 50, "繁體中文", new System.EventHandler(this.btnTW_Click));
            SetupLanguageButton(this.btnCN, resources, "btnCN", 24, 156, 40, "简体中文", new System.EventHandler(this.btnCN_Click));
            SetupLanguageButton(this.btnAR, resources, "btnAR", 24, 120, 30, "العربية", new System.EventHandler(this.btnAR_Click));
            SetupLanguageButton(this.btnENUK, resources, "btnENUK", 24, 48, 20, "English - British", new System.EventHandler(this.btnENUK_Click));
            SetupLanguageButton(this.btnEN, resources, "btnEN", 24, 12, 10, "English - U.S.", new System.EventHandler(this.btnEN_Click));
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.White;
            this.pnlBody.Controls.Add(this.btnTA);
            this.pnlBody.Controls.Add(this.btnAF);
            this.pnlBody.Controls.Add(this.btnHE);
            this.pnlBody.Controls.Add(this.btnCA);
            this.pnlBody.Controls.Add(this.btnSV);
            this.pnlBody.Controls.Add(this.btnHR);
            this.pnlBody.Controls.Add(this.btnGL);
            this.pnlBody.Controls.Add(this.btnSL);
            this.pnlBody.Controls.Add(this.btnEN);
            this.pnlBody.Controls.Add(this.btnTW);
            this.pnlBody.Controls.Add(this.btnPT);
            this.pnlBody.Controls.Add(this.btnMN);
            this.pnlBody.Controls.Add(this.btnUK);
            this.pnlBody.Controls.Add(this.btnHU);
            this.pnlBody.Controls.Add(this.btnESMX);
            this.pnlBody.Controls.Add(this.btnES);
            this.pnlBody.Controls.Add(this.btnRU);
            this.pnlBody.Controls.Add(this.btnENUK);
            this.pnlBody.Controls.Add(this.btnID);
            this.pnlBody.Controls.Add(this.btnPL);
            this.pnlBody.Controls.Add(this.btnMS);
            this.pnlBody.Controls.Add(this.btnPTBR);
            this.pnlBody.Controls.Add(this.btnCN);
            this.pnlBody.Controls.Add(this.btnTR);
            this.pnlBody.Controls.Add(this.btnCS);
            this.pnlBody.Controls.Add(this.btnFA);
            this.pnlBody.Controls.Add(this.btnKO);
            this.pnlBody.Controls.Add(this.btnJA);
            this.pnlBody.Controls.Add(this.btnFR);
            this.pnlBody.Controls.Add(this.btnDE);
            this.pnlBody.Controls.Add(this.btnTH);
            this.pnlBody.Controls.Add(this.btnAR);
            this.pnlBody.Controls.Add(this.btnRO);
            this.pnlBody.Controls.Add(this.btnNL);
            this.pnlBody.Controls.Add(this.btnIT);
            this.pnlBody.Location = new System.Drawing.Point(0, 80);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(776, 348);
            this.pnlBody.TabIndex = 7;
            // 
            // more language buttons
            // 
            SetupLanguageButton(this.btnTA, resources, "btnTA", 576, 156, 301, "தமிழ்", new System.EventHandler(this.btnTA_Click));
            SetupLanguageButton(this.btnAF, resources, "btnAF", 24, 84, 25, "Afrikaans", new System.EventHandler(this.btnAF_Click));
            SetupLanguageButton(this.btnHE, resources, "btnHE", 208, 192, 125, "עברית", new System.EventHandler(this.btnHE_Click));
            this.btnHE.Tag = "";
            SetupLanguageButton(this.btnCA, resources, "btnCA", 24, 228, 55, "Català", new System.EventHandler(this.btnCA_Click));
            SetupLanguageButton(this.btnSV, resources, "btnSV", 576, 120, 275, "Svenska", new System.EventHandler(this.btnSV_Click));
            SetupLanguageButton(this.btnHR, resources, "btnHR", 208, 228, 130, "Hrvatski", new System.EventHandler(this.btnHR_Click));
            SetupLanguageButton(this.btnTE, resources, "btnTE", 184, 444, 301, "తెలుగు", new System.EventHandler(this.btnTE_Click));
            this.btnTE.Visible = false;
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
            // ChangeLanguage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(776, 500);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnTE);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnBrowse);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeLanguage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Language";
            this.Load += new System.EventHandler(this.ChooseLanguage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ChangeLanguage_KeyUp);
            this.pnlBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnGL;
        private System.Windows.Forms.Button btnUK;
        private System.Windows.Forms.Button btnTR;
        private System.Windows.Forms.Button btnTH;
        private System.Windows.Forms.Button btnSL;
        private System.Windows.Forms.Button btnRU;
        private System.Windows.Forms.Button btnRO;
        private System.Windows.Forms.Button btnPTBR;
        private System.Windows.Forms.Button btnPT;
        private System.Windows.Forms.Button btnPL;
        private System.Windows.Forms.Button btnNL;
        private System.Windows.Forms.Button btnMS;
        private System.Windows.Forms.Button btnMN;
        private System.Windows.Forms.Button btnKO;
        private System.Windows.Forms.Button btnJA;
        private System.Windows.Forms.Button btnIT;
        private System.Windows.Forms.Button btnID;
        private System.Windows.Forms.Button btnHU;
        private System.Windows.Forms.Button btnFR;
        private System.Windows.Forms.Button btnFA;
        private System.Windows.Forms.Button btnESMX;
        private System.Windows.Forms.Button btnES;
        private System.Windows.Forms.Button btnDE;
        private System.Windows.Forms.Button btnCS;
        private System.Windows.Forms.Button btnTW;
        private System.Windows.Forms.Button btnCN;
        private System.Windows.Forms.Button btnAR;
        private System.Windows.Forms.Button btnENUK;
        private System.Windows.Forms.Button btnEN;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Button btnHR;
        private System.Windows.Forms.Button btnTE;
        private System.Windows.Forms.Button btnCA;
        private System.Windows.Forms.Button btnSV;
        private System.Windows.Forms.Button btnHE;
        private System.Windows.Forms.Label lblIcon;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnAF;
        private System.Windows.Forms.Button btnTA;
    }
}
