using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm {
	internal partial class SelectChartStyle 
	{
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectChartStyle));
			this.lblPreviewBox = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblPad = new System.Windows.Forms.Label();
			this.lblAbout = new System.Windows.Forms.Label();
			this.lblShape = new System.Windows.Forms.Label();
			this.lblStyle = new System.Windows.Forms.Label();
			this.lstChartStyle = new Flowgorithm.CustomOptionList();
			this.btnOpen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPreviewBox
			// 
			this.lblPreviewBox.BackColor = System.Drawing.Color.White;
			this.lblPreviewBox.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblPreviewBox.Location = new System.Drawing.Point(440, 132);
			this.lblPreviewBox.Name = "lblPreviewBox";
			this.lblPreviewBox.Size = new System.Drawing.Size(160, 320);
			this.lblPreviewBox.TabIndex = 60;
			this.lblPreviewBox.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnCancel.Location = new System.Drawing.Point(480, 476);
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
			this.btnOK.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnOK.Location = new System.Drawing.Point(352, 476);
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
			this.lblPad.BackColor = System.Drawing.Color.FromArgb(64, 128, 192);
			this.lblPad.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblPad.ForeColor = System.Drawing.Color.White;
			this.lblPad.Location = new System.Drawing.Point(600, 0);
			this.lblPad.Name = "lblPad";
			this.lblPad.Size = new System.Drawing.Size(20, 80);
			this.lblPad.TabIndex = 71;
			this.lblPad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAbout
			// 
			this.lblAbout.AutoEllipsis = true;
			this.lblAbout.BackColor = System.Drawing.Color.FromArgb(32, 96, 160);
			this.lblAbout.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblAbout.ForeColor = System.Drawing.Color.White;
			this.lblAbout.Location = new System.Drawing.Point(96, 0);
			this.lblAbout.Name = "lblAbout";
			this.lblAbout.Size = new System.Drawing.Size(508, 80);
			this.lblAbout.TabIndex = 70;
			this.lblAbout.Text = "About Text";
			this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblShape
			// 
			this.lblShape.BackColor = System.Drawing.Color.FromArgb(64, 128, 192);
			this.lblShape.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblShape.ForeColor = System.Drawing.Color.White;
			this.lblShape.Image = global::Flowgorithm.Properties.Resources.Placeholder;
			this.lblShape.Location = new System.Drawing.Point(0, 0);
			this.lblShape.Name = "lblShape";
			this.lblShape.Size = new System.Drawing.Size(96, 80);
			this.lblShape.TabIndex = 69;
			this.lblShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblStyle
			// 
			this.lblStyle.Font = new System.Drawing.Font("Arial", 9.0f);
			this.lblStyle.Location = new System.Drawing.Point(20, 96);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(392, 32);
			this.lblStyle.TabIndex = 78;
			this.lblStyle.Text = "Chart Style:";
			this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lstChartStyle
			// 
			this.lstChartStyle.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.lstChartStyle.CheckedBackColor = System.Drawing.SystemColors.Highlight;
			this.lstChartStyle.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
			this.lstChartStyle.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
			this.lstChartStyle.Icon = Flowgorithm.CustomOption.DisplayIcon.Circle;
			this.lstChartStyle.Location = new System.Drawing.Point(20, 132);
			this.lstChartStyle.Mode = Flowgorithm.CustomOption.ClickMode.Radio;
			this.lstChartStyle.Name = "lstChartStyle";
			this.lstChartStyle.Padding = new System.Windows.Forms.Padding(4);
			this.lstChartStyle.Rows = 5;
			this.lstChartStyle.ScrollArrowColor = System.Drawing.SystemColors.ControlDark;
			this.lstChartStyle.ScrollBackColor = System.Drawing.SystemColors.Highlight;
			this.lstChartStyle.ScrollBorderColor = System.Drawing.SystemColors.ControlDark;
			this.lstChartStyle.ShowCheckMark = true;
			this.lstChartStyle.Size = new System.Drawing.Size(392, 320);
			this.lstChartStyle.TabIndex = 79;
			this.lstChartStyle.ThumbBackColor = System.Drawing.SystemColors.Highlight;
			this.lstChartStyle.ThumbBorderColor = System.Drawing.SystemColors.ControlDark;
			this.lstChartStyle.ItemClicked += new System.EventHandler(this.lstChartStyle_ItemClicked);
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(20, 476);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(120, 40);
			this.btnOpen.TabIndex = 81;
			this.btnOpen.Text = "Open";
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// SelectChartStyle
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(617, 531);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.lstChartStyle);
			this.Controls.Add(this.lblStyle);
			this.Controls.Add(this.lblPad);
			this.Controls.Add(this.lblAbout);
			this.Controls.Add(this.lblShape);
			this.Controls.Add(this.lblPreviewBox);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectChartStyle";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Download Online Scheme";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectcChartStyle_FormClosing);
			this.Load += new System.EventHandler(this.SelectChartStyle_Load);
			this.Shown += new System.EventHandler(this.SelectChartStyles_Shown);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Label lblPreviewBox;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblPad;
		private System.Windows.Forms.Label lblAbout;
		private System.Windows.Forms.Label lblShape;
		private System.Windows.Forms.Label lblStyle;
		private Flowgorithm.CustomOptionList lstChartStyle;
		private System.Windows.Forms.Button btnOpen;
	}
	
}
