namespace Flowgorithm
{
    partial class ChartStyleChooser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartStyleChooser));
            this.lblPreviewBox = new System.Windows.Forms.Label();
            this.lblStyle = new System.Windows.Forms.Label();
            this.cboChartStyle = new System.Windows.Forms.ComboBox();
            this.lblColor = new System.Windows.Forms.Label();
            this.cboColorScheme = new System.Windows.Forms.ComboBox();
            this.lblShape = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblAbout = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPreviewBox
            // 
            this.lblPreviewBox.BackColor = System.Drawing.Color.White;
            this.lblPreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPreviewBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreviewBox.Location = new System.Drawing.Point(280, 96);
            this.lblPreviewBox.Name = "lblPreviewBox";
            this.lblPreviewBox.Size = new System.Drawing.Size(128, 160);
            this.lblPreviewBox.TabIndex = 59;
            this.lblPreviewBox.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblStyle
            // 
            this.lblStyle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStyle.Location = new System.Drawing.Point(12, 176);
            this.lblStyle.Name = "lblStyle";
            this.lblStyle.Size = new System.Drawing.Size(228, 32);
            this.lblStyle.TabIndex = 57;
            this.lblStyle.Text = "Chart Style:";
            this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboChartStyle
            // 
            this.cboChartStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChartStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboChartStyle.FormattingEnabled = true;
            this.cboChartStyle.Location = new System.Drawing.Point(12, 208);
            this.cboChartStyle.Name = "cboChartStyle";
            this.cboChartStyle.Size = new System.Drawing.Size(228, 23);
            this.cboChartStyle.TabIndex = 58;
            this.cboChartStyle.SelectedIndexChanged += new System.EventHandler(this.cboChartStyle_SelectedIndexChanged);
            // 
            // lblColor
            // 
            this.lblColor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColor.Location = new System.Drawing.Point(12, 100);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(228, 32);
            this.lblColor.TabIndex = 55;
            this.lblColor.Text = "Color Scheme:";
            this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboColorScheme
            // 
            this.cboColorScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColorScheme.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboColorScheme.FormattingEnabled = true;
            this.cboColorScheme.Location = new System.Drawing.Point(12, 132);
            this.cboColorScheme.Name = "cboColorScheme";
            this.cboColorScheme.Size = new System.Drawing.Size(228, 23);
            this.cboColorScheme.TabIndex = 56;
            this.cboColorScheme.SelectedIndexChanged += new System.EventHandler(this.cboColorScheme_SelectedIndexChanged);
            // 
            // lblShape
            // 
            this.lblShape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.lblShape.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShape.ForeColor = System.Drawing.Color.White;
            this.lblShape.Image = global::Flowgorithm.Properties.Resources.Chart_Style_48;
            this.lblShape.Location = new System.Drawing.Point(0, 0);
            this.lblShape.Name = "lblShape";
            this.lblShape.Size = new System.Drawing.Size(76, 76);
            this.lblShape.TabIndex = 32;
            this.lblShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(312, 272);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(208, 272);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 61;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.Location = new System.Drawing.Point(244, 132);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 24);
            this.btnBrowse.TabIndex = 64;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblAbout
            // 
            this.lblAbout.AutoEllipsis = true;
            this.lblAbout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
            this.lblAbout.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbout.ForeColor = System.Drawing.Color.White;
            this.lblAbout.Location = new System.Drawing.Point(76, 0);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblAbout.Size = new System.Drawing.Size(344, 76);
            this.lblAbout.TabIndex = 65;
            this.lblAbout.Text = "About Text";
            this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChartStyleChooser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 316);
            this.Controls.Add(this.lblAbout);
            this.Controls.Add(this.lblShape);
            this.Controls.Add(this.cboChartStyle);
            this.Controls.Add(this.cboColorScheme);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblPreviewBox);
            this.Controls.Add(this.lblStyle);
            this.Controls.Add(this.lblColor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartStyleChooser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chart Style";
            this.Load += new System.EventHandler(this.ChartStyle_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblPreviewBox;
        private System.Windows.Forms.Label lblStyle;
        private System.Windows.Forms.ComboBox cboChartStyle;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.ComboBox cboColorScheme;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblShape;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblAbout;
    }
}
