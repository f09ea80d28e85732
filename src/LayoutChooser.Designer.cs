namespace Flowgorithm {
    partial class LayoutChooser {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutChooser));
            this.btnChartOnly = new System.Windows.Forms.Button();
            this.btnConsole = new System.Windows.Forms.Button();
            this.btnVariablesConsole = new System.Windows.Forms.Button();
            this.btnVariables = new System.Windows.Forms.Button();
            this.btnCodeConsole = new System.Windows.Forms.Button();
            this.btnCode = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnTurtleConsole = new System.Windows.Forms.Button();
            this.btnTurtle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnChartOnly
            // 
            this.btnChartOnly.FlatAppearance.BorderSize = 0;
            this.btnChartOnly.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChartOnly.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChartOnly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChartOnly.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChartOnly.Image = ((System.Drawing.Image)(resources.GetObject("btnChartOnly.Image")));
            this.btnChartOnly.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnChartOnly.Location = new System.Drawing.Point(16, 16);
            this.btnChartOnly.Name = "btnChartOnly";
            this.btnChartOnly.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnChartOnly.Size = new System.Drawing.Size(160, 160);
            this.btnChartOnly.TabIndex = 0;
            this.btnChartOnly.Text = "Chart Only";
            this.btnChartOnly.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnChartOnly.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnChartOnly.UseMnemonic = false;
            this.btnChartOnly.UseVisualStyleBackColor = true;
            this.btnChartOnly.Click += new System.EventHandler(this.btnChartOnly_Click);
            // 
            // btnConsole
            // 
            this.btnConsole.FlatAppearance.BorderSize = 0;
            this.btnConsole.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConsole.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConsole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConsole.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConsole.Image = ((System.Drawing.Image)(resources.GetObject("btnConsole.Image")));
            this.btnConsole.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnConsole.Location = new System.Drawing.Point(16, 184);
            this.btnConsole.Name = "btnConsole";
            this.btnConsole.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnConsole.Size = new System.Drawing.Size(160, 160);
            this.btnConsole.TabIndex = 1;
            this.btnConsole.Text = "Console";
            this.btnConsole.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnConsole.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConsole.UseMnemonic = false;
            this.btnConsole.UseVisualStyleBackColor = true;
            this.btnConsole.Click += new System.EventHandler(this.btnConsole_Click);
            // 
            // btnVariablesConsole
            // 
            this.btnVariablesConsole.FlatAppearance.BorderSize = 0;
            this.btnVariablesConsole.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVariablesConsole.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVariablesConsole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVariablesConsole.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVariablesConsole.Image = ((System.Drawing.Image)(resources.GetObject("btnVariablesConsole.Image")));
            this.btnVariablesConsole.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnVariablesConsole.Location = new System.Drawing.Point(184, 184);
            this.btnVariablesConsole.Name = "btnVariablesConsole";
            this.btnVariablesConsole.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnVariablesConsole.Size = new System.Drawing.Size(160, 160);
            this.btnVariablesConsole.TabIndex = 3;
            this.btnVariablesConsole.Text = "Variables & Console";
            this.btnVariablesConsole.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnVariablesConsole.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnVariablesConsole.UseMnemonic = false;
            this.btnVariablesConsole.UseVisualStyleBackColor = true;
            this.btnVariablesConsole.Click += new System.EventHandler(this.btnVariablesConsole_Click);
            // 
            // btnVariables
            // 
            this.btnVariables.FlatAppearance.BorderSize = 0;
            this.btnVariables.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVariables.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVariables.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVariables.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVariables.Image = ((System.Drawing.Image)(resources.GetObject("btnVariables.Image")));
            this.btnVariables.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnVariables.Location = new System.Drawing.Point(184, 16);
            this.btnVariables.Name = "btnVariables";
            this.btnVariables.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnVariables.Size = new System.Drawing.Size(160, 160);
            this.btnVariables.TabIndex = 2;
            this.btnVariables.Text = "Variables";
            this.btnVariables.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnVariables.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnVariables.UseMnemonic = false;
            this.btnVariables.UseVisualStyleBackColor = true;
            this.btnVariables.Click += new System.EventHandler(this.btnVariables_Click);
            // 
            // btnCodeConsole
            // 
            this.btnCodeConsole.FlatAppearance.BorderSize = 0;
            this.btnCodeConsole.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCodeConsole.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCodeConsole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCodeConsole.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCodeConsole.Image = ((System.Drawing.Image)(resources.GetObject("btnCodeConsole.Image")));
            this.btnCodeConsole.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCodeConsole.Location = new System.Drawing.Point(520, 184);
            this.btnCodeConsole.Margin = new System.Windows.Forms.Padding(0);
            this.btnCodeConsole.Name = "btnCodeConsole";
            this.btnCodeConsole.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnCodeConsole.Size = new System.Drawing.Size(160, 160);
            this.btnCodeConsole.TabIndex = 5;
            this.btnCodeConsole.Text = "Code & Console";
            this.btnCodeConsole.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCodeConsole.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCodeConsole.UseMnemonic = false;
            this.btnCodeConsole.UseVisualStyleBackColor = true;
            this.btnCodeConsole.Click += new System.EventHandler(this.btnCodeConsole_Click);
            // 
            // btnCode
            // 
            this.btnCode.FlatAppearance.BorderSize = 0;
            this.btnCode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCode.Image = ((System.Drawing.Image)(resources.GetObject("btnCode.Image")));
            this.btnCode.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCode.Location = new System.Drawing.Point(520, 16);
            this.btnCode.Name = "btnCode";
            this.btnCode.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnCode.Size = new System.Drawing.Size(160, 160);
            this.btnCode.TabIndex = 4;
            this.btnCode.Text = "Code";
            this.btnCode.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCode.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCode.UseMnemonic = false;
            this.btnCode.UseVisualStyleBackColor = true;
            this.btnCode.Click += new System.EventHandler(this.btnCode_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(560, 356);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnTurtleConsole
            // 
            this.btnTurtleConsole.FlatAppearance.BorderSize = 0;
            this.btnTurtleConsole.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTurtleConsole.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTurtleConsole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTurtleConsole.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTurtleConsole.Image = ((System.Drawing.Image)(resources.GetObject("btnTurtleConsole.Image")));
            this.btnTurtleConsole.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnTurtleConsole.Location = new System.Drawing.Point(352, 184);
            this.btnTurtleConsole.Margin = new System.Windows.Forms.Padding(0);
            this.btnTurtleConsole.Name = "btnTurtleConsole";
            this.btnTurtleConsole.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnTurtleConsole.Size = new System.Drawing.Size(160, 160);
            this.btnTurtleConsole.TabIndex = 8;
            this.btnTurtleConsole.Text = "Turtle Graphics & Console";
            this.btnTurtleConsole.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTurtleConsole.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTurtleConsole.UseMnemonic = false;
            this.btnTurtleConsole.UseVisualStyleBackColor = true;
            this.btnTurtleConsole.Click += new System.EventHandler(this.btnTurtleConsole_Click);
            // 
            // btnTurtle
            // 
            this.btnTurtle.FlatAppearance.BorderSize = 0;
            this.btnTurtle.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTurtle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTurtle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTurtle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTurtle.Image = ((System.Drawing.Image)(resources.GetObject("btnTurtle.Image")));
            this.btnTurtle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnTurtle.Location = new System.Drawing.Point(352, 16);
            this.btnTurtle.Name = "btnTurtle";
            this.btnTurtle.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.btnTurtle.Size = new System.Drawing.Size(160, 160);
            this.btnTurtle.TabIndex = 7;
            this.btnTurtle.Text = "Turtle Graphics";
            this.btnTurtle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTurtle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTurtle.UseMnemonic = false;
            this.btnTurtle.UseVisualStyleBackColor = true;
            this.btnTurtle.Click += new System.EventHandler(this.btnTurtle_Click);
            // 
            // LayoutChooser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(692, 410);
            this.Controls.Add(this.btnTurtleConsole);
            this.Controls.Add(this.btnTurtle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCodeConsole);
            this.Controls.Add(this.btnCode);
            this.Controls.Add(this.btnVariablesConsole);
            this.Controls.Add(this.btnVariables);
            this.Controls.Add(this.btnConsole);
            this.Controls.Add(this.btnChartOnly);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutChooser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select a Layout";
            this.Load += new System.EventHandler(this.LayoutChooser_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnChartOnly;
        private System.Windows.Forms.Button btnConsole;
        private System.Windows.Forms.Button btnVariablesConsole;
        private System.Windows.Forms.Button btnVariables;
        private System.Windows.Forms.Button btnCodeConsole;
        private System.Windows.Forms.Button btnCode;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnTurtleConsole;
        private System.Windows.Forms.Button btnTurtle;
    }
}
