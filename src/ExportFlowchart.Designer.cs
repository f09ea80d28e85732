namespace Flowgorithm
{
	partial class ExportFlowchart
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.TabPage tabPageStyle;
		private System.Windows.Forms.Label lblColorPreview;
		private System.Windows.Forms.Label lblStyle;
		private System.Windows.Forms.ComboBox cboChartStyle;
		private System.Windows.Forms.Label lblColor;
		private System.Windows.Forms.ComboBox cboColorScheme;
		private System.Windows.Forms.TabPage tabPageSize;
		private System.Windows.Forms.ComboBox cboFunctionName;
		private System.Windows.Forms.Label lblFunction;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Label lblFontSize;
		private System.Windows.Forms.ComboBox cboFontSize;
		private System.Windows.Forms.Label lblFontPreview;
		private System.Windows.Forms.Label lblFontHeader;
		private System.Windows.Forms.TabPage tabPageMargin;
		private System.Windows.Forms.Label lblMarginHeader;
		private System.Windows.Forms.Label lblMargin;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.ComboBox cboMargin;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportFlowchart));
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabPageStyle = new System.Windows.Forms.TabPage();
			this.lblColorPreview = new System.Windows.Forms.Label();
			this.lblStyle = new System.Windows.Forms.Label();
			this.cboChartStyle = new System.Windows.Forms.ComboBox();
			this.lblColor = new System.Windows.Forms.Label();
			this.cboColorScheme = new System.Windows.Forms.ComboBox();
			this.tabPageSize = new System.Windows.Forms.TabPage();
			this.lblFontHeader = new System.Windows.Forms.Label();
			this.lblFontPreview = new System.Windows.Forms.Label();
			this.lblFontSize = new System.Windows.Forms.Label();
			this.cboFontSize = new System.Windows.Forms.ComboBox();
			this.tabPageMargin = new System.Windows.Forms.TabPage();
			this.lblMarginHeader = new System.Windows.Forms.Label();
			this.lblMargin = new System.Windows.Forms.Label();
			this.cboFunctionName = new System.Windows.Forms.ComboBox();
			this.lblFunction = new System.Windows.Forms.Label();
			this.btnDone = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.cboMargin = new System.Windows.Forms.ComboBox();
			this.tabMain.SuspendLayout();
			this.tabPageStyle.SuspendLayout();
			this.tabPageSize.SuspendLayout();
			this.tabPageMargin.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			//
			// tabMain
			//
			this.tabMain.Controls.Add(this.tabPageStyle);
			this.tabMain.Controls.Add(this.tabPageSize);
			this.tabMain.Controls.Add(this.tabPageMargin);
			this.tabMain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabMain.Location = new System.Drawing.Point(12, 56);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(400, 220);
			this.tabMain.TabIndex = 52;
			//
			// tabPageStyle
			//
			this.tabPageStyle.Controls.Add(this.lblColorPreview);
			this.tabPageStyle.Controls.Add(this.lblStyle);
			this.tabPageStyle.Controls.Add(this.cboChartStyle);
			this.tabPageStyle.Controls.Add(this.lblColor);
			this.tabPageStyle.Controls.Add(this.cboColorScheme);
			this.tabPageStyle.Location = new System.Drawing.Point(4, 24);
			this.tabPageStyle.Name = "tabPageStyle";
			this.tabPageStyle.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageStyle.Size = new System.Drawing.Size(392, 192);
			this.tabPageStyle.TabIndex = 0;
			this.tabPageStyle.Text = "Style";
			this.tabPageStyle.UseVisualStyleBackColor = true;
			//
			// lblColorPreview
			//
			this.lblColorPreview.BackColor = System.Drawing.Color.White;
			this.lblColorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblColorPreview.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblColorPreview.Location = new System.Drawing.Point(252, 16);
			this.lblColorPreview.Name = "lblColorPreview";
			this.lblColorPreview.Size = new System.Drawing.Size(128, 160);
			this.lblColorPreview.TabIndex = 53;
			this.lblColorPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			//
			// lblStyle
			//
			this.lblStyle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStyle.Location = new System.Drawing.Point(12, 104);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(228, 24);
			this.lblStyle.TabIndex = 51;
			this.lblStyle.Text = "Chart Style:";
			this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cboChartStyle
			//
			this.cboChartStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboChartStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboChartStyle.FormattingEnabled = true;
			this.cboChartStyle.Location = new System.Drawing.Point(12, 132);
			this.cboChartStyle.Name = "cboChartStyle";
			this.cboChartStyle.Size = new System.Drawing.Size(216, 23);
			this.cboChartStyle.TabIndex = 52;
			this.cboChartStyle.SelectedIndexChanged += new System.EventHandler(this.cboChartStyle_SelectedIndexChanged);
			//
			// lblColor
			//
			this.lblColor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblColor.Location = new System.Drawing.Point(12, 16);
			this.lblColor.Name = "lblColor";
			this.lblColor.Size = new System.Drawing.Size(228, 24);
			this.lblColor.TabIndex = 50;
			this.lblColor.Text = "Color Scheme:";
			this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cboColorScheme
			//
			this.cboColorScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboColorScheme.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboColorScheme.FormattingEnabled = true;
			this.cboColorScheme.Location = new System.Drawing.Point(12, 44);
			this.cboColorScheme.Name = "cboColorScheme";
			this.cboColorScheme.Size = new System.Drawing.Size(216, 23);
			this.cboColorScheme.TabIndex = 50;
			this.cboColorScheme.SelectedIndexChanged += new System.EventHandler(this.cboColorScheme_SelectedIndexChanged);
			//
			// tabPageSize
			//
			this.tabPageSize.Controls.Add(this.lblFontHeader);
			this.tabPageSize.Controls.Add(this.lblFontPreview);
			this.tabPageSize.Controls.Add(this.lblFontSize);
			this.tabPageSize.Controls.Add(this.cboFontSize);
			this.tabPageSize.Location = new System.Drawing.Point(4, 24);
			this.tabPageSize.Name = "tabPageSize";
			this.tabPageSize.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSize.Size = new System.Drawing.Size(392, 192);
			this.tabPageSize.TabIndex = 1;
			this.tabPageSize.Text = "Size";
			this.tabPageSize.UseVisualStyleBackColor = true;
			//
			// lblFontHeader
			//
			this.lblFontHeader.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFontHeader.Location = new System.Drawing.Point(12, 12);
			this.lblFontHeader.Name = "lblFontHeader";
			this.lblFontHeader.Size = new System.Drawing.Size(368, 56);
			this.lblFontHeader.TabIndex = 57;
			this.lblFontHeader.Text = "The larger the font size you select, the larger the image. Font sizes of about 18 are enough for most cases.";
			this.lblFontHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblFontPreview
			//
			this.lblFontPreview.AutoEllipsis = true;
			this.lblFontPreview.BackColor = System.Drawing.Color.White;
			this.lblFontPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblFontPreview.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFontPreview.Location = new System.Drawing.Point(204, 88);
			this.lblFontPreview.Name = "lblFontPreview";
			this.lblFontPreview.Size = new System.Drawing.Size(176, 84);
			this.lblFontPreview.TabIndex = 55;
			this.lblFontPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblFontPreview.UseMnemonic = false;
			//
			// lblFontSize
			//
			this.lblFontSize.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFontSize.Location = new System.Drawing.Point(12, 80);
			this.lblFontSize.Name = "lblFontSize";
			this.lblFontSize.Size = new System.Drawing.Size(124, 24);
			this.lblFontSize.TabIndex = 51;
			this.lblFontSize.Text = "Font Size:";
			this.lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cboFontSize
			//
			this.cboFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFontSize.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboFontSize.FormattingEnabled = true;
			this.cboFontSize.Location = new System.Drawing.Point(12, 112);
			this.cboFontSize.Name = "cboFontSize";
			this.cboFontSize.Size = new System.Drawing.Size(148, 23);
			this.cboFontSize.TabIndex = 52;
			this.cboFontSize.SelectedIndexChanged += new System.EventHandler(this.cboFontSize_SelectedIndexChanged);
			//
			// tabPageMargin
			//
			this.tabPageMargin.Controls.Add(this.cboMargin);
			this.tabPageMargin.Controls.Add(this.lblMarginHeader);
			this.tabPageMargin.Controls.Add(this.lblMargin);
			this.tabPageMargin.Location = new System.Drawing.Point(4, 24);
			this.tabPageMargin.Name = "tabPageMargin";
			this.tabPageMargin.Size = new System.Drawing.Size(392, 192);
			this.tabPageMargin.TabIndex = 2;
			this.tabPageMargin.Text = "Margin";
			this.tabPageMargin.UseVisualStyleBackColor = true;
			//
			// lblMarginHeader
			//
			this.lblMarginHeader.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMarginHeader.Location = new System.Drawing.Point(12, 12);
			this.lblMarginHeader.Name = "lblMarginHeader";
			this.lblMarginHeader.Size = new System.Drawing.Size(368, 84);
			this.lblMarginHeader.TabIndex = 60;
			this.lblMarginHeader.Text = "Please select how much padding (in pixels) you want around the image. If you plan to insert the image into another document (e.g. Microsoft Word), it is recommended that you use 0.\r\n";
			this.lblMarginHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblMargin
			//
			this.lblMargin.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMargin.Location = new System.Drawing.Point(12, 116);
			this.lblMargin.Name = "lblMargin";
			this.lblMargin.Size = new System.Drawing.Size(184, 24);
			this.lblMargin.TabIndex = 58;
			this.lblMargin.Text = "Margin (in pixels):";
			this.lblMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cboFunctionName
			//
			this.cboFunctionName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFunctionName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboFunctionName.FormattingEnabled = true;
			this.cboFunctionName.Location = new System.Drawing.Point(96, 16);
			this.cboFunctionName.Name = "cboFunctionName";
			this.cboFunctionName.Size = new System.Drawing.Size(316, 23);
			this.cboFunctionName.TabIndex = 51;
			//
			// lblFunction
			//
			this.lblFunction.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFunction.Location = new System.Drawing.Point(12, 16);
			this.lblFunction.Margin = new System.Windows.Forms.Padding(0);
			this.lblFunction.Name = "lblFunction";
			this.lblFunction.Size = new System.Drawing.Size(80, 24);
			this.lblFunction.TabIndex = 55;
			this.lblFunction.Text = "Function:";
			this.lblFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// btnDone
			//
			this.btnDone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDone.Location = new System.Drawing.Point(316, 284);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new System.Drawing.Size(96, 32);
			this.btnDone.TabIndex = 54;
			this.btnDone.Text = "Done";
			this.btnDone.UseVisualStyleBackColor = true;
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			//
			// btnExport
			//
			this.btnExport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnExport.Location = new System.Drawing.Point(216, 284);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(96, 32);
			this.btnExport.TabIndex = 53;
			this.btnExport.Text = "Export";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			//
			// statusStrip
			//
			this.statusStrip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblStatus});
			this.statusStrip.Location = new System.Drawing.Point(0, 327);
			this.statusStrip.MinimumSize = new System.Drawing.Size(0, 32);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(425, 32);
			this.statusStrip.SizingGrip = false;
			this.statusStrip.TabIndex = 57;
			//
			// lblStatus
			//
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
			this.lblStatus.Size = new System.Drawing.Size(54, 27);
			this.lblStatus.Text = "Status";
			//
			// cboMargin
			//
			this.cboMargin.FormattingEnabled = true;
			this.cboMargin.Location = new System.Drawing.Point(12, 144);
			this.cboMargin.Name = "cboMargin";
			this.cboMargin.Size = new System.Drawing.Size(160, 23);
			this.cboMargin.TabIndex = 62;
			this.cboMargin.Text = "0";
			//
			// ExportFlowchart
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(425, 359);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.cboFunctionName);
			this.Controls.Add(this.lblFunction);
			this.Controls.Add(this.btnDone);
			this.Controls.Add(this.btnExport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportFlowchart";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Flowchart";
			this.Load += new System.EventHandler(this.ExportFlowchart_Load);
			this.tabMain.ResumeLayout(false);
			this.tabPageStyle.ResumeLayout(false);
			this.tabPageSize.ResumeLayout(false);
			this.tabPageMargin.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
