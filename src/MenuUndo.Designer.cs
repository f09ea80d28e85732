namespace Flowgorithm
{
    partial class MenuUndo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuUndo));
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnRedo = new System.Windows.Forms.Button();
            this.lblBackground = new System.Windows.Forms.Label();
            this.btnAttributes = new System.Windows.Forms.Button();
            this.btnChooseStyle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnUndo
            // 
            this.btnUndo.FlatAppearance.BorderSize = 0;
            this.btnUndo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUndo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUndo.Location = new System.Drawing.Point(8, 8);
            this.btnUndo.Margin = new System.Windows.Forms.Padding(0);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(216, 48);
            this.btnUndo.TabIndex = 161;
            this.btnUndo.TabStop = false;
            this.btnUndo.Text = "Undo";
            this.btnUndo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            this.btnUndo.MouseEnter += new System.EventHandler(this.btnUndo_MouseEnter);
            this.btnUndo.MouseLeave += new System.EventHandler(this.btnUndo_MouseLeave);
            // 
            // btnRedo
            // 
            this.btnRedo.FlatAppearance.BorderSize = 0;
            this.btnRedo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRedo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
            this.btnRedo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRedo.Location = new System.Drawing.Point(8, 60);
            this.btnRedo.Margin = new System.Windows.Forms.Padding(0);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(216, 48);
            this.btnRedo.TabIndex = 162;
            this.btnRedo.TabStop = false;
            this.btnRedo.Text = "Redo";
            this.btnRedo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRedo.UseVisualStyleBackColor = true;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            this.btnRedo.MouseEnter += new System.EventHandler(this.btnRedo_MouseEnter);
            this.btnRedo.MouseLeave += new System.EventHandler(this.btnRedo_MouseLeave);
            // 
            // lblBackground
            // 
            this.lblBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.lblBackground.Location = new System.Drawing.Point(-4, -4);
            this.lblBackground.Name = "lblBackground";
            this.lblBackground.Size = new System.Drawing.Size(96, 40);
            this.lblBackground.TabIndex = 163;
            // 
            // btnAttributes
            // 
            this.btnAttributes.FlatAppearance.BorderSize = 0;
            this.btnAttributes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnAttributes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAttributes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAttributes.Image = ((System.Drawing.Image)(resources.GetObject("btnAttributes.Image")));
            this.btnAttributes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAttributes.Location = new System.Drawing.Point(8, 112);
            this.btnAttributes.Margin = new System.Windows.Forms.Padding(0);
            this.btnAttributes.Name = "btnAttributes";
            this.btnAttributes.Size = new System.Drawing.Size(216, 48);
            this.btnAttributes.TabIndex = 164;
            this.btnAttributes.TabStop = false;
            this.btnAttributes.Text = "Attributes";
            this.btnAttributes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAttributes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAttributes.UseVisualStyleBackColor = true;
            this.btnAttributes.Click += new System.EventHandler(this.btnAttributes_Click);
            this.btnAttributes.MouseEnter += new System.EventHandler(this.btnAttributes_MouseEnter);
            this.btnAttributes.MouseLeave += new System.EventHandler(this.btnAttributes_MouseLeave);
            // 
            // btnChooseStyle
            // 
            this.btnChooseStyle.FlatAppearance.BorderSize = 0;
            this.btnChooseStyle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnChooseStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseStyle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChooseStyle.Image = ((System.Drawing.Image)(resources.GetObject("btnChooseStyle.Image")));
            this.btnChooseStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseStyle.Location = new System.Drawing.Point(8, 164);
            this.btnChooseStyle.Margin = new System.Windows.Forms.Padding(0);
            this.btnChooseStyle.Name = "btnChooseStyle";
            this.btnChooseStyle.Size = new System.Drawing.Size(216, 48);
            this.btnChooseStyle.TabIndex = 165;
            this.btnChooseStyle.TabStop = false;
            this.btnChooseStyle.Text = "Chart Style";
            this.btnChooseStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseStyle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnChooseStyle.UseVisualStyleBackColor = true;
            this.btnChooseStyle.Click += new System.EventHandler(this.btnChooseStyle_Click);
            this.btnChooseStyle.MouseEnter += new System.EventHandler(this.btnChooseStyle_MouseEnter);
            this.btnChooseStyle.MouseLeave += new System.EventHandler(this.btnChooseStyle_MouseLeave);
            // 
            // MenuUndo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(233, 219);
            this.ControlBox = false;
            this.Controls.Add(this.btnChooseStyle);
            this.Controls.Add(this.btnAttributes);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.btnRedo);
            this.Controls.Add(this.lblBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuUndo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.MenuUndo_Deactivate);
            this.Load += new System.EventHandler(this.MenuUndo_Load);
            this.VisibleChanged += new System.EventHandler(this.MenuUndo_VisibleChanged);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnUndo;
        private System.Windows.Forms.Button btnRedo;
        private System.Windows.Forms.Label lblBackground;
        private System.Windows.Forms.Button btnAttributes;
        private System.Windows.Forms.Button btnChooseStyle;
    }
}
