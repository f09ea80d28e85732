namespace Flowgorithm
{
    internal partial class MenuChooseGenerator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuChooseGenerator));
            this.btnCSharp = new System.Windows.Forms.Button();
            this.btnCPP = new System.Windows.Forms.Button();
            this.btnJavaScript = new System.Windows.Forms.Button();
            this.btnJava = new System.Windows.Forms.Button();
            this.btnPerl = new System.Windows.Forms.Button();
            this.btnPascal = new System.Windows.Forms.Button();
            this.btnLua = new System.Windows.Forms.Button();
            this.btnSwift3 = new System.Windows.Forms.Button();
            this.btnScala = new System.Windows.Forms.Button();
            this.btnRuby = new System.Windows.Forms.Button();
            this.btnQBasic = new System.Windows.Forms.Button();
            this.btnPython = new System.Windows.Forms.Button();
            this.btnPHP = new System.Windows.Forms.Button();
            this.btnIBO = new System.Windows.Forms.Button();
            this.btnGaddis = new System.Windows.Forms.Button();
            this.btnVBNet = new System.Windows.Forms.Button();
            this.btnVBA = new System.Windows.Forms.Button();
            this.btnTypeScript = new System.Windows.Forms.Button();
            this.lblBackground = new System.Windows.Forms.Label();
            this.btnAuto = new System.Windows.Forms.Button();
            this.btnSmalltalk = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnPowershell = new System.Windows.Forms.Button();
            this.btnMATLAB = new System.Windows.Forms.Button();
            this.btnFortran = new System.Windows.Forms.Button();
            this.btnNim = new System.Windows.Forms.Button();
            this.btnBash = new System.Windows.Forms.Button();
            this.btnApplescript = new System.Windows.Forms.Button();
            this.btnTransactSQL = new System.Windows.Forms.Button();
            this.btnAda = new System.Windows.Forms.Button();
            this.btnKotlin = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnAutoHotKey = new System.Windows.Forms.Button();
            this.btnGroovy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCSharp
            // 
            this.btnCSharp.FlatAppearance.BorderSize = 0;
            this.btnCSharp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCSharp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCSharp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCSharp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCSharp.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnCSharp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCSharp.Location = new System.Drawing.Point(12, 204);
            this.btnCSharp.Margin = new System.Windows.Forms.Padding(0);
            this.btnCSharp.Name = "btnCSharp";
            this.btnCSharp.Size = new System.Drawing.Size(160, 48);
            this.btnCSharp.TabIndex = 30;
            this.btnCSharp.TabStop = false;
            this.btnCSharp.Text = "C#";
            this.btnCSharp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCSharp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCSharp.UseMnemonic = false;
            this.btnCSharp.UseVisualStyleBackColor = true;
            this.btnCSharp.Click += new System.EventHandler(this.btnCSharp_Click);
            // 
            // btnCPP
            // 
            this.btnCPP.FlatAppearance.BorderSize = 0;
            this.btnCPP.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCPP.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCPP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCPP.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCPP.Image = ((System.Drawing.Image)(resources.GetObject("btnCPP.Image")));
            this.btnCPP.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCPP.Location = new System.Drawing.Point(12, 252);
            this.btnCPP.Margin = new System.Windows.Forms.Padding(0);
            this.btnCPP.Name = "btnCPP";
            this.btnCPP.Size = new System.Drawing.Size(160, 48);
            this.btnCPP.TabIndex = 40;
            this.btnCPP.TabStop = false;
            this.btnCPP.Text = "C++";
            this.btnCPP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCPP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCPP.UseMnemonic = false;
            this.btnCPP.UseVisualStyleBackColor = true;
            this.btnCPP.Click += new System.EventHandler(this.btnCPP_Click);
            // 
            // btnJavaScript
            // 
            this.btnJavaScript.FlatAppearance.BorderSize = 0;
            this.btnJavaScript.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnJavaScript.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnJavaScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnJavaScript.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJavaScript.Image = ((System.Drawing.Image)(resources.GetObject("btnJavaScript.Image")));
            this.btnJavaScript.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnJavaScript.Location = new System.Drawing.Point(180, 12);
            this.btnJavaScript.Margin = new System.Windows.Forms.Padding(0);
            this.btnJavaScript.Name = "btnJavaScript";
            this.btnJavaScript.Size = new System.Drawing.Size(160, 48);
            this.btnJavaScript.TabIndex = 70;
            this.btnJavaScript.TabStop = false;
            this.btnJavaScript.Text = "JavaScript";
            this.btnJavaScript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnJavaScript.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnJavaScript.UseMnemonic = false;
            this.btnJavaScript.UseVisualStyleBackColor = true;
            this.btnJavaScript.Click += new System.EventHandler(this.btnJavaScript_Click);
            // 
            // btnJava
            // 
            this.btnJava.FlatAppearance.BorderSize = 0;
            this.btnJava.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnJava.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnJava.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnJava.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJava.Image = ((System.Drawing.Image)(resources.GetObject("btnJava.Image")));
            this.btnJava.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnJava.Location = new System.Drawing.Point(12, 396);
            this.btnJava.Margin = new System.Windows.Forms.Padding(0);
            this.btnJava.Name = "btnJava";
            this.btnJava.Size = new System.Drawing.Size(160, 48);
            this.btnJava.TabIndex = 60;
            this.btnJava.TabStop = false;
            this.btnJava.Text = "Java";
            this.btnJava.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnJava.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnJava.UseMnemonic = false;
            this.btnJava.UseVisualStyleBackColor = true;
            this.btnJava.Click += new System.EventHandler(this.btnJava_Click);
            // 
            // btnPerl
            // 
            this.btnPerl.FlatAppearance.BorderSize = 0;
            this.btnPerl.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPerl.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPerl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPerl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPerl.Image = ((System.Drawing.Image)(resources.GetObject("btnPerl.Image")));
            this.btnPerl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPerl.Location = new System.Drawing.Point(180, 300);
            this.btnPerl.Margin = new System.Windows.Forms.Padding(0);
            this.btnPerl.Name = "btnPerl";
            this.btnPerl.Size = new System.Drawing.Size(160, 48);
            this.btnPerl.TabIndex = 120;
            this.btnPerl.TabStop = false;
            this.btnPerl.Text = "Perl";
            this.btnPerl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPerl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPerl.UseMnemonic = false;
            this.btnPerl.UseVisualStyleBackColor = true;
            this.btnPerl.Click += new System.EventHandler(this.btnPerl_Click);
            // 
            // btnPascal
            // 
            this.btnPascal.FlatAppearance.BorderSize = 0;
            this.btnPascal.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPascal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPascal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPascal.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPascal.Image = ((System.Drawing.Image)(resources.GetObject("btnPascal.Image")));
            this.btnPascal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPascal.Location = new System.Drawing.Point(180, 252);
            this.btnPascal.Margin = new System.Windows.Forms.Padding(0);
            this.btnPascal.Name = "btnPascal";
            this.btnPascal.Size = new System.Drawing.Size(160, 48);
            this.btnPascal.TabIndex = 110;
            this.btnPascal.TabStop = false;
            this.btnPascal.Text = "Pascal / Delphi";
            this.btnPascal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPascal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPascal.UseMnemonic = false;
            this.btnPascal.UseVisualStyleBackColor = true;
            this.btnPascal.Click += new System.EventHandler(this.btnPascal_Click);
            // 
            // btnLua
            // 
            this.btnLua.FlatAppearance.BorderSize = 0;
            this.btnLua.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLua.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLua.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLua.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLua.Image = ((System.Drawing.Image)(resources.GetObject("btnLua.Image")));
            this.btnLua.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLua.Location = new System.Drawing.Point(180, 108);
            this.btnLua.Margin = new System.Windows.Forms.Padding(0);
            this.btnLua.Name = "btnLua";
            this.btnLua.Size = new System.Drawing.Size(160, 48);
            this.btnLua.TabIndex = 80;
            this.btnLua.TabStop = false;
            this.btnLua.Text = "Lua";
            this.btnLua.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLua.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLua.UseMnemonic = false;
            this.btnLua.UseVisualStyleBackColor = true;
            this.btnLua.Click += new System.EventHandler(this.btnLua_Click);
            // 
            // btnSwift3
            // 
            this.btnSwift3.FlatAppearance.BorderSize = 0;
            this.btnSwift3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSwift3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSwift3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwift3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSwift3.Image = ((System.Drawing.Image)(resources.GetObject("btnSwift3.Image")));
            this.btnSwift3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSwift3.Location = new System.Drawing.Point(348, 252);
            this.btnSwift3.Margin = new System.Windows.Forms.Padding(0);
            this.btnSwift3.Name = "btnSwift3";
            this.btnSwift3.Size = new System.Drawing.Size(160, 48);
            this.btnSwift3.TabIndex = 200;
            this.btnSwift3.TabStop = false;
            this.btnSwift3.Text = "Swift";
            this.btnSwift3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSwift3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSwift3.UseMnemonic = false;
            this.btnSwift3.UseVisualStyleBackColor = true;
            this.btnSwift3.Click += new System.EventHandler(this.btnSwift3_Click);
            // 
            // btnScala
            // 
            this.btnScala.FlatAppearance.BorderSize = 0;
            this.btnScala.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnScala.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnScala.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScala.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScala.Image = ((System.Drawing.Image)(resources.GetObject("btnScala.Image")));
            this.btnScala.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnScala.Location = new System.Drawing.Point(348, 156);
            this.btnScala.Margin = new System.Windows.Forms.Padding(0);
            this.btnScala.Name = "btnScala";
            this.btnScala.Size = new System.Drawing.Size(160, 48);
            this.btnScala.TabIndex = 180;
            this.btnScala.TabStop = false;
            this.btnScala.Text = "Scala";
            this.btnScala.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnScala.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnScala.UseMnemonic = false;
            this.btnScala.UseVisualStyleBackColor = true;
            this.btnScala.Click += new System.EventHandler(this.btnScala_Click);
            // 
            // btnRuby
            // 
            this.btnRuby.FlatAppearance.BorderSize = 0;
            this.btnRuby.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRuby.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRuby.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRuby.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRuby.Image = ((System.Drawing.Image)(resources.GetObject("btnRuby.Image")));
            this.btnRuby.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRuby.Location = new System.Drawing.Point(348, 108);
            this.btnRuby.Margin = new System.Windows.Forms.Padding(0);
            this.btnRuby.Name = "btnRuby";
            this.btnRuby.Size = new System.Drawing.Size(160, 48);
            this.btnRuby.TabIndex = 170;
            this.btnRuby.TabStop = false;
            this.btnRuby.Text = "Ruby";
            this.btnRuby.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRuby.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRuby.UseMnemonic = false;
            this.btnRuby.UseVisualStyleBackColor = true;
            this.btnRuby.Click += new System.EventHandler(this.btnRuby_Click);
            // 
            // btnQBasic
            // 
            this.btnQBasic.FlatAppearance.BorderSize = 0;
            this.btnQBasic.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnQBasic.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnQBasic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQBasic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQBasic.Image = ((System.Drawing.Image)(resources.GetObject("btnQBasic.Image")));
            this.btnQBasic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnQBasic.Location = new System.Drawing.Point(348, 60);
            this.btnQBasic.Margin = new System.Windows.Forms.Padding(0);
            this.btnQBasic.Name = "btnQBasic";
            this.btnQBasic.Size = new System.Drawing.Size(160, 48);
            this.btnQBasic.TabIndex = 160;
            this.btnQBasic.TabStop = false;
            this.btnQBasic.Text = "QBasic";
            this.btnQBasic.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnQBasic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnQBasic.UseMnemonic = false;
            this.btnQBasic.UseVisualStyleBackColor = true;
            this.btnQBasic.Click += new System.EventHandler(this.btnQBasic_Click);
            // 
            // btnPython
            // 
            this.btnPython.FlatAppearance.BorderSize = 0;
            this.btnPython.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPython.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPython.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPython.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPython.Image = ((System.Drawing.Image)(resources.GetObject("btnPython.Image")));
            this.btnPython.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPython.Location = new System.Drawing.Point(348, 12);
            this.btnPython.Margin = new System.Windows.Forms.Padding(0);
            this.btnPython.Name = "btnPython";
            this.btnPython.Size = new System.Drawing.Size(160, 48);
            this.btnPython.TabIndex = 150;
            this.btnPython.TabStop = false;
            this.btnPython.Tag = "";
            this.btnPython.Text = "Python";
            this.btnPython.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPython.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPython.UseMnemonic = false;
            this.btnPython.UseVisualStyleBackColor = true;
            this.btnPython.Click += new System.EventHandler(this.btnPython_Click);
            // 
            // btnPHP
            // 
            this.btnPHP.FlatAppearance.BorderSize = 0;
            this.btnPHP.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPHP.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPHP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPHP.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPHP.Image = ((System.Drawing.Image)(resources.GetObject("btnPHP.Image")));
            this.btnPHP.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPHP.Location = new System.Drawing.Point(180, 348);
            this.btnPHP.Margin = new System.Windows.Forms.Padding(0);
            this.btnPHP.Name = "btnPHP";
            this.btnPHP.Size = new System.Drawing.Size(160, 48);
            this.btnPHP.TabIndex = 130;
            this.btnPHP.TabStop = false;
            this.btnPHP.Text = "PHP";
            this.btnPHP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPHP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPHP.UseMnemonic = false;
            this.btnPHP.UseVisualStyleBackColor = true;
            this.btnPHP.Click += new System.EventHandler(this.btnPHP_Click);
            // 
            // btnIBO
            // 
            this.btnIBO.FlatAppearance.BorderSize = 0;
            this.btnIBO.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIBO.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnIBO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIBO.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIBO.Image = ((System.Drawing.Image)(resources.GetObject("btnIBO.Image")));
            this.btnIBO.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIBO.Location = new System.Drawing.Point(516, 204);
            this.btnIBO.Margin = new System.Windows.Forms.Padding(0);
            this.btnIBO.Name = "btnIBO";
            this.btnIBO.Size = new System.Drawing.Size(160, 48);
            this.btnIBO.TabIndex = 260;
            this.btnIBO.TabStop = false;
            this.btnIBO.Text = "IBO Pseudocode";
            this.btnIBO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIBO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnIBO.UseMnemonic = false;
            this.btnIBO.UseVisualStyleBackColor = true;
            this.btnIBO.Click += new System.EventHandler(this.btnIBO_Click);
            // 
            // btnGaddis
            // 
            this.btnGaddis.FlatAppearance.BorderSize = 0;
            this.btnGaddis.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnGaddis.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnGaddis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGaddis.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGaddis.Image = ((System.Drawing.Image)(resources.GetObject("btnGaddis.Image")));
            this.btnGaddis.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGaddis.Location = new System.Drawing.Point(516, 156);
            this.btnGaddis.Margin = new System.Windows.Forms.Padding(0);
            this.btnGaddis.Name = "btnGaddis";
            this.btnGaddis.Size = new System.Drawing.Size(160, 48);
            this.btnGaddis.TabIndex = 250;
            this.btnGaddis.TabStop = false;
            this.btnGaddis.Text = "Gaddis Pseudocode";
            this.btnGaddis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGaddis.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGaddis.UseMnemonic = false;
            this.btnGaddis.UseVisualStyleBackColor = true;
            this.btnGaddis.Click += new System.EventHandler(this.btnGaddis_Click);
            // 
            // btnVBNet
            // 
            this.btnVBNet.FlatAppearance.BorderSize = 0;
            this.btnVBNet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVBNet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVBNet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVBNet.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVBNet.Image = ((System.Drawing.Image)(resources.GetObject("btnVBNet.Image")));
            this.btnVBNet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVBNet.Location = new System.Drawing.Point(516, 60);
            this.btnVBNet.Margin = new System.Windows.Forms.Padding(0);
            this.btnVBNet.Name = "btnVBNet";
            this.btnVBNet.Size = new System.Drawing.Size(160, 48);
            this.btnVBNet.TabIndex = 240;
            this.btnVBNet.TabStop = false;
            this.btnVBNet.Text = "Visual Basic .NET";
            this.btnVBNet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVBNet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnVBNet.UseMnemonic = false;
            this.btnVBNet.UseVisualStyleBackColor = true;
            this.btnVBNet.Click += new System.EventHandler(this.btnVBNet_Click);
            // 
            // btnVBA
            // 
            this.btnVBA.FlatAppearance.BorderSize = 0;
            this.btnVBA.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVBA.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVBA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVBA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVBA.Image = ((System.Drawing.Image)(resources.GetObject("btnVBA.Image")));
            this.btnVBA.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVBA.Location = new System.Drawing.Point(348, 396);
            this.btnVBA.Margin = new System.Windows.Forms.Padding(0);
            this.btnVBA.Name = "btnVBA";
            this.btnVBA.Size = new System.Drawing.Size(160, 48);
            this.btnVBA.TabIndex = 230;
            this.btnVBA.TabStop = false;
            this.btnVBA.Text = "VBA";
            this.btnVBA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVBA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnVBA.UseMnemonic = false;
            this.btnVBA.UseVisualStyleBackColor = true;
            this.btnVBA.Click += new System.EventHandler(this.btnVBA_Click);
            // 
            // btnTypeScript
            // 
            this.btnTypeScript.FlatAppearance.BorderSize = 0;
            this.btnTypeScript.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTypeScript.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTypeScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTypeScript.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTypeScript.Image = ((System.Drawing.Image)(resources.GetObject("btnTypeScript.Image")));
            this.btnTypeScript.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTypeScript.Location = new System.Drawing.Point(348, 348);
            this.btnTypeScript.Margin = new System.Windows.Forms.Padding(0);
            this.btnTypeScript.Name = "btnTypeScript";
            this.btnTypeScript.Size = new System.Drawing.Size(160, 48);
            this.btnTypeScript.TabIndex = 220;
            this.btnTypeScript.TabStop = false;
            this.btnTypeScript.Text = "TypeScript";
            this.btnTypeScript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTypeScript.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTypeScript.UseMnemonic = false;
            this.btnTypeScript.UseVisualStyleBackColor = true;
            this.btnTypeScript.Click += new System.EventHandler(this.btnTypeScript_Click);
            // 
            // lblBackground
            // 
            this.lblBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.lblBackground.Location = new System.Drawing.Point(0, 0);
            this.lblBackground.Name = "lblBackground";
            this.lblBackground.Size = new System.Drawing.Size(72, 104);
            this.lblBackground.TabIndex = 161;
            // 
            // btnAuto
            // 
            this.btnAuto.FlatAppearance.BorderSize = 0;
            this.btnAuto.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAuto.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAuto.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAuto.Image = ((System.Drawing.Image)(resources.GetObject("btnAuto.Image")));
            this.btnAuto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAuto.Location = new System.Drawing.Point(516, 252);
            this.btnAuto.Margin = new System.Windows.Forms.Padding(0);
            this.btnAuto.Name = "btnAuto";
            this.btnAuto.Size = new System.Drawing.Size(160, 48);
            this.btnAuto.TabIndex = 270;
            this.btnAuto.TabStop = false;
            this.btnAuto.Text = "Auto Pseudocode";
            this.btnAuto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAuto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAuto.UseMnemonic = false;
            this.btnAuto.UseVisualStyleBackColor = true;
            this.btnAuto.Click += new System.EventHandler(this.btnAuto_Click);
            // 
            // btnSmalltalk
            // 
            this.btnSmalltalk.FlatAppearance.BorderSize = 0;
            this.btnSmalltalk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSmalltalk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSmalltalk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmalltalk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSmalltalk.Image = ((System.Drawing.Image)(resources.GetObject("btnSmalltalk.Image")));
            this.btnSmalltalk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSmalltalk.Location = new System.Drawing.Point(348, 204);
            this.btnSmalltalk.Margin = new System.Windows.Forms.Padding(0);
            this.btnSmalltalk.Name = "btnSmalltalk";
            this.btnSmalltalk.Size = new System.Drawing.Size(160, 48);
            this.btnSmalltalk.TabIndex = 190;
            this.btnSmalltalk.TabStop = false;
            this.btnSmalltalk.Text = "Smalltalk";
            this.btnSmalltalk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSmalltalk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSmalltalk.UseMnemonic = false;
            this.btnSmalltalk.UseVisualStyleBackColor = true;
            this.btnSmalltalk.Click += new System.EventHandler(this.btnSmalltalk_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpen.Location = new System.Drawing.Point(516, 396);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(0);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(160, 48);
            this.btnOpen.TabIndex = 500;
            this.btnOpen.TabStop = false;
            this.btnOpen.Text = "Open...";
            this.btnOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpen.UseMnemonic = false;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnPowershell
            // 
            this.btnPowershell.BackColor = System.Drawing.Color.White;
            this.btnPowershell.FlatAppearance.BorderSize = 0;
            this.btnPowershell.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPowershell.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPowershell.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPowershell.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPowershell.Image = ((System.Drawing.Image)(resources.GetObject("btnPowershell.Image")));
            this.btnPowershell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPowershell.Location = new System.Drawing.Point(180, 396);
            this.btnPowershell.Margin = new System.Windows.Forms.Padding(0);
            this.btnPowershell.Name = "btnPowershell";
            this.btnPowershell.Size = new System.Drawing.Size(160, 48);
            this.btnPowershell.TabIndex = 140;
            this.btnPowershell.TabStop = false;
            this.btnPowershell.Text = "Powershell";
            this.btnPowershell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPowershell.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPowershell.UseMnemonic = false;
            this.btnPowershell.UseVisualStyleBackColor = false;
            this.btnPowershell.Click += new System.EventHandler(this.btnPowershell_Click);
            // 
            // btnMATLAB
            // 
            this.btnMATLAB.FlatAppearance.BorderSize = 0;
            this.btnMATLAB.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMATLAB.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMATLAB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMATLAB.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMATLAB.Image = ((System.Drawing.Image)(resources.GetObject("btnMATLAB.Image")));
            this.btnMATLAB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMATLAB.Location = new System.Drawing.Point(180, 156);
            this.btnMATLAB.Margin = new System.Windows.Forms.Padding(0);
            this.btnMATLAB.Name = "btnMATLAB";
            this.btnMATLAB.Size = new System.Drawing.Size(160, 48);
            this.btnMATLAB.TabIndex = 90;
            this.btnMATLAB.TabStop = false;
            this.btnMATLAB.Text = "MATLAB/Octave";
            this.btnMATLAB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMATLAB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMATLAB.UseMnemonic = false;
            this.btnMATLAB.UseVisualStyleBackColor = true;
            this.btnMATLAB.Click += new System.EventHandler(this.btnMATLAB_Click);
            // 
            // btnFortran
            // 
            this.btnFortran.FlatAppearance.BorderSize = 0;
            this.btnFortran.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFortran.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFortran.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFortran.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFortran.Image = ((System.Drawing.Image)(resources.GetObject("btnFortran.Image")));
            this.btnFortran.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFortran.Location = new System.Drawing.Point(12, 300);
            this.btnFortran.Margin = new System.Windows.Forms.Padding(0);
            this.btnFortran.Name = "btnFortran";
            this.btnFortran.Size = new System.Drawing.Size(160, 48);
            this.btnFortran.TabIndex = 50;
            this.btnFortran.TabStop = false;
            this.btnFortran.Text = "Fortran";
            this.btnFortran.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFortran.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFortran.UseMnemonic = false;
            this.btnFortran.UseVisualStyleBackColor = true;
            this.btnFortran.Click += new System.EventHandler(this.btnFortran_Click);
            // 
            // btnNim
            // 
            this.btnNim.FlatAppearance.BorderSize = 0;
            this.btnNim.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNim.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNim.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNim.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNim.Image = ((System.Drawing.Image)(resources.GetObject("btnNim.Image")));
            this.btnNim.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNim.Location = new System.Drawing.Point(180, 204);
            this.btnNim.Margin = new System.Windows.Forms.Padding(0);
            this.btnNim.Name = "btnNim";
            this.btnNim.Size = new System.Drawing.Size(160, 48);
            this.btnNim.TabIndex = 100;
            this.btnNim.TabStop = false;
            this.btnNim.Text = "Nim";
            this.btnNim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNim.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNim.UseMnemonic = false;
            this.btnNim.UseVisualStyleBackColor = true;
            this.btnNim.Click += new System.EventHandler(this.btnNim_Click);
            // 
            // btnBash
            // 
            this.btnBash.FlatAppearance.BorderSize = 0;
            this.btnBash.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBash.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBash.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBash.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBash.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnBash.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBash.Location = new System.Drawing.Point(12, 156);
            this.btnBash.Margin = new System.Windows.Forms.Padding(0);
            this.btnBash.Name = "btnBash";
            this.btnBash.Size = new System.Drawing.Size(160, 48);
            this.btnBash.TabIndex = 20;
            this.btnBash.TabStop = false;
            this.btnBash.Text = "Bash";
            this.btnBash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBash.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBash.UseMnemonic = false;
            this.btnBash.UseVisualStyleBackColor = true;
            this.btnBash.Click += new System.EventHandler(this.btnBash_Click);
            // 
            // btnApplescript
            // 
            this.btnApplescript.FlatAppearance.BorderSize = 0;
            this.btnApplescript.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnApplescript.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnApplescript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplescript.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApplescript.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnApplescript.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplescript.Location = new System.Drawing.Point(12, 60);
            this.btnApplescript.Margin = new System.Windows.Forms.Padding(0);
            this.btnApplescript.Name = "btnApplescript";
            this.btnApplescript.Size = new System.Drawing.Size(160, 48);
            this.btnApplescript.TabIndex = 10;
            this.btnApplescript.TabStop = false;
            this.btnApplescript.Text = "Applescript";
            this.btnApplescript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplescript.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnApplescript.UseMnemonic = false;
            this.btnApplescript.UseVisualStyleBackColor = true;
            this.btnApplescript.Click += new System.EventHandler(this.btnApplescript_Click);
            // 
            // btnTransactSQL
            // 
            this.btnTransactSQL.FlatAppearance.BorderSize = 0;
            this.btnTransactSQL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTransactSQL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTransactSQL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTransactSQL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTransactSQL.Image = ((System.Drawing.Image)(resources.GetObject("btnTransactSQL.Image")));
            this.btnTransactSQL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTransactSQL.Location = new System.Drawing.Point(348, 300);
            this.btnTransactSQL.Margin = new System.Windows.Forms.Padding(0);
            this.btnTransactSQL.Name = "btnTransactSQL";
            this.btnTransactSQL.Size = new System.Drawing.Size(160, 48);
            this.btnTransactSQL.TabIndex = 210;
            this.btnTransactSQL.TabStop = false;
            this.btnTransactSQL.Text = "Transact SQL";
            this.btnTransactSQL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTransactSQL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTransactSQL.UseMnemonic = false;
            this.btnTransactSQL.UseVisualStyleBackColor = true;
            this.btnTransactSQL.Click += new System.EventHandler(this.btnTransactSQL_Click);
            // 
            // btnAda
            // 
            this.btnAda.FlatAppearance.BorderSize = 0;
            this.btnAda.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAda.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAda.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAda.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnAda.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAda.Location = new System.Drawing.Point(12, 12);
            this.btnAda.Margin = new System.Windows.Forms.Padding(0);
            this.btnAda.Name = "btnAda";
            this.btnAda.Size = new System.Drawing.Size(160, 48);
            this.btnAda.TabIndex = 5;
            this.btnAda.TabStop = false;
            this.btnAda.Text = "Ada";
            this.btnAda.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAda.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAda.UseMnemonic = false;
            this.btnAda.UseVisualStyleBackColor = true;
            this.btnAda.Click += new System.EventHandler(this.btnAda_Click);
            // 
            // btnKotlin
            // 
            this.btnKotlin.FlatAppearance.BorderSize = 0;
            this.btnKotlin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnKotlin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnKotlin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKotlin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnKotlin.Image = ((System.Drawing.Image)(resources.GetObject("btnKotlin.Image")));
            this.btnKotlin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnKotlin.Location = new System.Drawing.Point(180, 60);
            this.btnKotlin.Margin = new System.Windows.Forms.Padding(0);
            this.btnKotlin.Name = "btnKotlin";
            this.btnKotlin.Size = new System.Drawing.Size(160, 48);
            this.btnKotlin.TabIndex = 75;
            this.btnKotlin.TabStop = false;
            this.btnKotlin.Text = "Kotlin";
            this.btnKotlin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnKotlin.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnKotlin.UseMnemonic = false;
            this.btnKotlin.UseVisualStyleBackColor = true;
            this.btnKotlin.Click += new System.EventHandler(this.btnKotlin_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.FlatAppearance.BorderSize = 0;
            this.btnExcel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExcel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExcel.Image = ((System.Drawing.Image)(resources.GetObject("btnExcel.Image")));
            this.btnExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExcel.Location = new System.Drawing.Point(516, 12);
            this.btnExcel.Margin = new System.Windows.Forms.Padding(0);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(160, 48);
            this.btnExcel.TabIndex = 235;
            this.btnExcel.TabStop = false;
            this.btnExcel.Text = "VBA - Excel";
            this.btnExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExcel.UseMnemonic = false;
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnAutoHotKey
            // 
            this.btnAutoHotKey.FlatAppearance.BorderSize = 0;
            this.btnAutoHotKey.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAutoHotKey.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAutoHotKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAutoHotKey.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAutoHotKey.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnAutoHotKey.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAutoHotKey.Location = new System.Drawing.Point(12, 108);
            this.btnAutoHotKey.Margin = new System.Windows.Forms.Padding(0);
            this.btnAutoHotKey.Name = "btnAutoHotKey";
            this.btnAutoHotKey.Size = new System.Drawing.Size(160, 48);
            this.btnAutoHotKey.TabIndex = 15;
            this.btnAutoHotKey.TabStop = false;
            this.btnAutoHotKey.Text = "AutoHotKey";
            this.btnAutoHotKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAutoHotKey.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAutoHotKey.UseMnemonic = false;
            this.btnAutoHotKey.UseVisualStyleBackColor = true;
            this.btnAutoHotKey.Click += new System.EventHandler(this.btnAutoHotKey_Click);
            // 
            // btnGroovy
            // 
            this.btnGroovy.FlatAppearance.BorderSize = 0;
            this.btnGroovy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnGroovy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnGroovy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGroovy.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGroovy.Image = ((System.Drawing.Image)(resources.GetObject("btnGroovy.Image")));
            this.btnGroovy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGroovy.Location = new System.Drawing.Point(12, 348);
            this.btnGroovy.Margin = new System.Windows.Forms.Padding(0);
            this.btnGroovy.Name = "btnGroovy";
            this.btnGroovy.Size = new System.Drawing.Size(160, 48);
            this.btnGroovy.TabIndex = 55;
            this.btnGroovy.TabStop = false;
            this.btnGroovy.Text = "Groovy";
            this.btnGroovy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGroovy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGroovy.UseMnemonic = false;
            this.btnGroovy.UseVisualStyleBackColor = true;
            this.btnGroovy.Click += new System.EventHandler(this.btnGroovy_Click);
            // 
            // MenuChooseGenerator
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuPopup;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(689, 456);
            this.ControlBox = false;
            this.Controls.Add(this.btnGroovy);
            this.Controls.Add(this.btnAutoHotKey);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.btnKotlin);
            this.Controls.Add(this.btnAda);
            this.Controls.Add(this.btnTransactSQL);
            this.Controls.Add(this.btnApplescript);
            this.Controls.Add(this.btnBash);
            this.Controls.Add(this.btnNim);
            this.Controls.Add(this.btnFortran);
            this.Controls.Add(this.btnMATLAB);
            this.Controls.Add(this.btnPowershell);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnSmalltalk);
            this.Controls.Add(this.btnAuto);
            this.Controls.Add(this.btnIBO);
            this.Controls.Add(this.btnGaddis);
            this.Controls.Add(this.btnVBNet);
            this.Controls.Add(this.btnVBA);
            this.Controls.Add(this.btnTypeScript);
            this.Controls.Add(this.btnSwift3);
            this.Controls.Add(this.btnScala);
            this.Controls.Add(this.btnRuby);
            this.Controls.Add(this.btnQBasic);
            this.Controls.Add(this.btnPython);
            this.Controls.Add(this.btnPHP);
            this.Controls.Add(this.btnPerl);
            this.Controls.Add(this.btnPascal);
            this.Controls.Add(this.btnLua);
            this.Controls.Add(this.btnJavaScript);
            this.Controls.Add(this.btnJava);
            this.Controls.Add(this.btnCPP);
            this.Controls.Add(this.btnCSharp);
            this.Controls.Add(this.lblBackground);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuChooseGenerator";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.MenuChooseLanguage_Deactivate);
            this.Load += new System.EventHandler(this.MenuChooseGenerator_Load);
            this.VisibleChanged += new System.EventHandler(this.MenuChooseLanguage_VisibleChanged);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnCSharp;
        private System.Windows.Forms.Button btnCPP;
        private System.Windows.Forms.Button btnJavaScript;
        private System.Windows.Forms.Button btnJava;
        private System.Windows.Forms.Button btnPerl;
        private System.Windows.Forms.Button btnPascal;
        private System.Windows.Forms.Button btnLua;
        private System.Windows.Forms.Button btnSwift3;
        private System.Windows.Forms.Button btnScala;
        private System.Windows.Forms.Button btnRuby;
        private System.Windows.Forms.Button btnQBasic;
        private System.Windows.Forms.Button btnPython;
        private System.Windows.Forms.Button btnPHP;
        private System.Windows.Forms.Button btnIBO;
        private System.Windows.Forms.Button btnGaddis;
        private System.Windows.Forms.Button btnVBNet;
        private System.Windows.Forms.Button btnVBA;
        private System.Windows.Forms.Button btnTypeScript;
        private System.Windows.Forms.Label lblBackground;
        private System.Windows.Forms.Button btnAuto;
        private System.Windows.Forms.Button btnSmalltalk;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnPowershell;
        private System.Windows.Forms.Button btnMATLAB;
        private System.Windows.Forms.Button btnFortran;
        private System.Windows.Forms.Button btnNim;
        private System.Windows.Forms.Button btnBash;
        private System.Windows.Forms.Button btnApplescript;
        private System.Windows.Forms.Button btnTransactSQL;
        private System.Windows.Forms.Button btnAda;
        private System.Windows.Forms.Button btnKotlin;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnAutoHotKey;
        private System.Windows.Forms.Button btnGroovy;
    }
}
