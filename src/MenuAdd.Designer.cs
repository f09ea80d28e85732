namespace Flowgorithm
{
    partial class MenuAdd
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuAdd));
            this.lblStatement = new System.Windows.Forms.Label();
            this.lblMiscellaneous = new System.Windows.Forms.Label();
            this.lblClipboard = new System.Windows.Forms.Label();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnComment = new System.Windows.Forms.Button();
            this.lblIO = new System.Windows.Forms.Label();
            this.btnDo = new System.Windows.Forms.Button();
            this.btnInput = new System.Windows.Forms.Button();
            this.btnWhile = new System.Windows.Forms.Button();
            this.btnOutput = new System.Windows.Forms.Button();
            this.btnCall = new System.Windows.Forms.Button();
            this.lblLoops = new System.Windows.Forms.Label();
            this.btnFor = new System.Windows.Forms.Button();
            this.btnDeclare = new System.Windows.Forms.Button();
            this.btnIf = new System.Windows.Forms.Button();
            this.lblControl = new System.Windows.Forms.Label();
            this.lblVariables = new System.Windows.Forms.Label();
            this.btnAssign = new System.Windows.Forms.Button();
            this.btnBreakpoint = new System.Windows.Forms.Button();
            this.lblBackground = new System.Windows.Forms.Label();
            this.lblGraphics = new System.Windows.Forms.Label();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnTurn = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnMoreLess = new System.Windows.Forms.Button();
            this.btnHome = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatement
            // 
            this.lblStatement.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatement.Location = new System.Drawing.Point(16, 128);
            this.lblStatement.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatement.Name = "lblStatement";
            this.lblStatement.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblStatement.Size = new System.Drawing.Size(472, 32);
            this.lblStatement.TabIndex = 158;
            this.lblStatement.Text = "Statement";
            this.lblStatement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMiscellaneous
            // 
            this.lblMiscellaneous.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMiscellaneous.Location = new System.Drawing.Point(256, 16);
            this.lblMiscellaneous.Margin = new System.Windows.Forms.Padding(0);
            this.lblMiscellaneous.Name = "lblMiscellaneous";
            this.lblMiscellaneous.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblMiscellaneous.Size = new System.Drawing.Size(232, 32);
            this.lblMiscellaneous.TabIndex = 157;
            this.lblMiscellaneous.Text = "Miscellaneous";
            this.lblMiscellaneous.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblClipboard
            // 
            this.lblClipboard.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClipboard.Location = new System.Drawing.Point(16, 16);
            this.lblClipboard.Margin = new System.Windows.Forms.Padding(0);
            this.lblClipboard.Name = "lblClipboard";
            this.lblClipboard.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblClipboard.Size = new System.Drawing.Size(232, 32);
            this.lblClipboard.TabIndex = 156;
            this.lblClipboard.Text = "Clipboard";
            this.lblClipboard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnPaste
            // 
            this.btnPaste.BackColor = System.Drawing.Color.Transparent;
            this.btnPaste.FlatAppearance.BorderSize = 0;
            this.btnPaste.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPaste.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPaste.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPaste.Font = new System.Drawing.Font("Arial", 9F);
            this.btnPaste.Image = global::Flowgorithm.Properties.Resources.Placeholder;
            this.btnPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPaste.Location = new System.Drawing.Point(16, 56);
            this.btnPaste.Margin = new System.Windows.Forms.Padding(0);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(168, 56);
            this.btnPaste.TabIndex = 1;
            this.btnPaste.TabStop = false;
            this.btnPaste.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPaste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPaste.UseVisualStyleBackColor = false;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            this.btnPaste.MouseEnter += new System.EventHandler(this.btnPaste_MouseEnter);
            this.btnPaste.MouseLeave += new System.EventHandler(this.btnPaste_MouseLeave);
            // 
            // btnComment
            // 
            this.btnComment.BackColor = System.Drawing.Color.Transparent;
            this.btnComment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnComment.FlatAppearance.BorderSize = 0;
            this.btnComment.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnComment.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnComment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnComment.Location = new System.Drawing.Point(256, 56);
            this.btnComment.Name = "btnComment";
            this.btnComment.Size = new System.Drawing.Size(112, 56);
            this.btnComment.TabIndex = 11;
            this.btnComment.TabStop = false;
            this.btnComment.UseVisualStyleBackColor = false;
            this.btnComment.Click += new System.EventHandler(this.btnComment_Click);
            this.btnComment.MouseEnter += new System.EventHandler(this.btnComment_MouseEnter);
            this.btnComment.MouseLeave += new System.EventHandler(this.btnComment_MouseLeave);
            // 
            // lblIO
            // 
            this.lblIO.AutoEllipsis = true;
            this.lblIO.BackColor = System.Drawing.Color.Transparent;
            this.lblIO.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIO.Location = new System.Drawing.Point(16, 168);
            this.lblIO.Name = "lblIO";
            this.lblIO.Size = new System.Drawing.Size(112, 32);
            this.lblIO.TabIndex = 150;
            this.lblIO.Text = "Input / Output";
            this.lblIO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblIO.UseMnemonic = false;
            // 
            // btnDo
            // 
            this.btnDo.BackColor = System.Drawing.Color.Transparent;
            this.btnDo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDo.FlatAppearance.BorderSize = 0;
            this.btnDo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDo.Location = new System.Drawing.Point(376, 336);
            this.btnDo.Name = "btnDo";
            this.btnDo.Size = new System.Drawing.Size(112, 56);
            this.btnDo.TabIndex = 53;
            this.btnDo.TabStop = false;
            this.btnDo.UseVisualStyleBackColor = false;
            this.btnDo.Click += new System.EventHandler(this.btnDo_Click);
            this.btnDo.MouseEnter += new System.EventHandler(this.btnDo_MouseEnter);
            this.btnDo.MouseLeave += new System.EventHandler(this.btnDo_MouseLeave);
            // 
            // btnInput
            // 
            this.btnInput.BackColor = System.Drawing.Color.Transparent;
            this.btnInput.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnInput.FlatAppearance.BorderSize = 0;
            this.btnInput.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInput.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnInput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInput.Location = new System.Drawing.Point(16, 208);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(112, 56);
            this.btnInput.TabIndex = 21;
            this.btnInput.TabStop = false;
            this.btnInput.UseVisualStyleBackColor = false;
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            this.btnInput.MouseEnter += new System.EventHandler(this.btnInput_MouseEnter);
            this.btnInput.MouseLeave += new System.EventHandler(this.btnInput_MouseLeave);
            // 
            // btnWhile
            // 
            this.btnWhile.BackColor = System.Drawing.Color.Transparent;
            this.btnWhile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnWhile.FlatAppearance.BorderSize = 0;
            this.btnWhile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnWhile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnWhile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWhile.Location = new System.Drawing.Point(376, 208);
            this.btnWhile.Name = "btnWhile";
            this.btnWhile.Size = new System.Drawing.Size(112, 56);
            this.btnWhile.TabIndex = 51;
            this.btnWhile.TabStop = false;
            this.btnWhile.UseVisualStyleBackColor = false;
            this.btnWhile.Click += new System.EventHandler(this.btnWhile_Click);
            this.btnWhile.MouseEnter += new System.EventHandler(this.btnWhile_MouseEnter);
            this.btnWhile.MouseLeave += new System.EventHandler(this.btnWhile_MouseLeave);
            // 
            // btnOutput
            // 
            this.btnOutput.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOutput.FlatAppearance.BorderSize = 0;
            this.btnOutput.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOutput.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOutput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOutput.Location = new System.Drawing.Point(16, 272);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(112, 56);
            this.btnOutput.TabIndex = 22;
            this.btnOutput.TabStop = false;
            this.btnOutput.UseVisualStyleBackColor = false;
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            this.btnOutput.MouseEnter += new System.EventHandler(this.btnOutput_MouseEnter);
            this.btnOutput.MouseLeave += new System.EventHandler(this.btnOutput_MouseLeave);
            // 
            // btnCall
            // 
            this.btnCall.BackColor = System.Drawing.Color.Transparent;
            this.btnCall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCall.FlatAppearance.BorderSize = 0;
            this.btnCall.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCall.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCall.Location = new System.Drawing.Point(256, 272);
            this.btnCall.Name = "btnCall";
            this.btnCall.Size = new System.Drawing.Size(112, 56);
            this.btnCall.TabIndex = 42;
            this.btnCall.TabStop = false;
            this.btnCall.UseVisualStyleBackColor = false;
            this.btnCall.Click += new System.EventHandler(this.btnCall_Click);
            this.btnCall.MouseEnter += new System.EventHandler(this.btnCall_MouseEnter);
            this.btnCall.MouseLeave += new System.EventHandler(this.btnCall_MouseLeave);
            // 
            // lblLoops
            // 
            this.lblLoops.AutoEllipsis = true;
            this.lblLoops.BackColor = System.Drawing.Color.Transparent;
            this.lblLoops.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoops.Location = new System.Drawing.Point(376, 168);
            this.lblLoops.Name = "lblLoops";
            this.lblLoops.Size = new System.Drawing.Size(112, 32);
            this.lblLoops.TabIndex = 153;
            this.lblLoops.Text = "Loops";
            this.lblLoops.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoops.UseMnemonic = false;
            // 
            // btnFor
            // 
            this.btnFor.BackColor = System.Drawing.Color.Transparent;
            this.btnFor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFor.FlatAppearance.BorderSize = 0;
            this.btnFor.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFor.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFor.Location = new System.Drawing.Point(376, 272);
            this.btnFor.Name = "btnFor";
            this.btnFor.Size = new System.Drawing.Size(112, 56);
            this.btnFor.TabIndex = 52;
            this.btnFor.TabStop = false;
            this.btnFor.UseVisualStyleBackColor = false;
            this.btnFor.Click += new System.EventHandler(this.btnFor_Click);
            this.btnFor.MouseEnter += new System.EventHandler(this.btnFor_MouseEnter);
            this.btnFor.MouseLeave += new System.EventHandler(this.btnFor_MouseLeave);
            // 
            // btnDeclare
            // 
            this.btnDeclare.BackColor = System.Drawing.Color.Transparent;
            this.btnDeclare.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDeclare.FlatAppearance.BorderSize = 0;
            this.btnDeclare.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeclare.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeclare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeclare.Location = new System.Drawing.Point(136, 208);
            this.btnDeclare.Margin = new System.Windows.Forms.Padding(0);
            this.btnDeclare.Name = "btnDeclare";
            this.btnDeclare.Size = new System.Drawing.Size(112, 56);
            this.btnDeclare.TabIndex = 31;
            this.btnDeclare.TabStop = false;
            this.btnDeclare.UseVisualStyleBackColor = false;
            this.btnDeclare.Click += new System.EventHandler(this.btnDeclare_Click);
            this.btnDeclare.MouseEnter += new System.EventHandler(this.btnDeclare_MouseEnter);
            this.btnDeclare.MouseLeave += new System.EventHandler(this.btnDeclare_MouseLeave);
            // 
            // btnIf
            // 
            this.btnIf.BackColor = System.Drawing.Color.Transparent;
            this.btnIf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnIf.FlatAppearance.BorderSize = 0;
            this.btnIf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnIf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIf.Location = new System.Drawing.Point(256, 208);
            this.btnIf.Name = "btnIf";
            this.btnIf.Size = new System.Drawing.Size(112, 56);
            this.btnIf.TabIndex = 41;
            this.btnIf.TabStop = false;
            this.btnIf.UseVisualStyleBackColor = false;
            this.btnIf.Click += new System.EventHandler(this.btnIf_Click);
            this.btnIf.MouseEnter += new System.EventHandler(this.btnIf_MouseEnter);
            this.btnIf.MouseLeave += new System.EventHandler(this.btnIf_MouseLeave);
            // 
            // lblControl
            // 
            this.lblControl.AutoEllipsis = true;
            this.lblControl.BackColor = System.Drawing.Color.Transparent;
            this.lblControl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblControl.Location = new System.Drawing.Point(256, 168);
            this.lblControl.Name = "lblControl";
            this.lblControl.Size = new System.Drawing.Size(112, 32);
            this.lblControl.TabIndex = 152;
            this.lblControl.Text = "Control";
            this.lblControl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblControl.UseMnemonic = false;
            // 
            // lblVariables
            // 
            this.lblVariables.AutoEllipsis = true;
            this.lblVariables.BackColor = System.Drawing.Color.Transparent;
            this.lblVariables.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVariables.Location = new System.Drawing.Point(136, 168);
            this.lblVariables.Name = "lblVariables";
            this.lblVariables.Size = new System.Drawing.Size(112, 32);
            this.lblVariables.TabIndex = 151;
            this.lblVariables.Text = "Variables";
            this.lblVariables.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblVariables.UseMnemonic = false;
            // 
            // btnAssign
            // 
            this.btnAssign.BackColor = System.Drawing.Color.Transparent;
            this.btnAssign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnAssign.FlatAppearance.BorderSize = 0;
            this.btnAssign.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAssign.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAssign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAssign.Location = new System.Drawing.Point(136, 272);
            this.btnAssign.Name = "btnAssign";
            this.btnAssign.Size = new System.Drawing.Size(112, 56);
            this.btnAssign.TabIndex = 32;
            this.btnAssign.TabStop = false;
            this.btnAssign.UseVisualStyleBackColor = false;
            this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
            this.btnAssign.MouseEnter += new System.EventHandler(this.btnAssign_MouseEnter);
            this.btnAssign.MouseLeave += new System.EventHandler(this.btnAssign_MouseLeave);
            // 
            // btnBreakpoint
            // 
            this.btnBreakpoint.BackColor = System.Drawing.Color.Transparent;
            this.btnBreakpoint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBreakpoint.FlatAppearance.BorderSize = 0;
            this.btnBreakpoint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBreakpoint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBreakpoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBreakpoint.Location = new System.Drawing.Point(376, 56);
            this.btnBreakpoint.Name = "btnBreakpoint";
            this.btnBreakpoint.Size = new System.Drawing.Size(112, 56);
            this.btnBreakpoint.TabIndex = 12;
            this.btnBreakpoint.TabStop = false;
            this.btnBreakpoint.UseVisualStyleBackColor = false;
            this.btnBreakpoint.Click += new System.EventHandler(this.btnBreakpoint_Click);
            this.btnBreakpoint.MouseEnter += new System.EventHandler(this.btnBreakpoint_MouseEnter);
            this.btnBreakpoint.MouseLeave += new System.EventHandler(this.btnBreakpoint_MouseLeave);
            // 
            // lblBackground
            // 
            this.lblBackground.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.lblBackground.Location = new System.Drawing.Point(0, 0);
            this.lblBackground.Name = "lblBackground";
            this.lblBackground.Size = new System.Drawing.Size(96, 60);
            this.lblBackground.TabIndex = 161;
            // 
            // lblGraphics
            // 
            this.lblGraphics.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphics.Location = new System.Drawing.Point(16, 408);
            this.lblGraphics.Margin = new System.Windows.Forms.Padding(0);
            this.lblGraphics.Name = "lblGraphics";
            this.lblGraphics.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblGraphics.Size = new System.Drawing.Size(232, 32);
            this.lblGraphics.TabIndex = 162;
            this.lblGraphics.Text = "Graphics";
            this.lblGraphics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnForward
            // 
            this.btnForward.BackColor = System.Drawing.Color.Transparent;
            this.btnForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnForward.FlatAppearance.BorderSize = 0;
            this.btnForward.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnForward.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForward.Location = new System.Drawing.Point(136, 448);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(112, 56);
            this.btnForward.TabIndex = 163;
            this.btnForward.TabStop = false;
            this.btnForward.UseVisualStyleBackColor = false;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            this.btnForward.MouseEnter += new System.EventHandler(this.btnForward_MouseEnter);
            this.btnForward.MouseLeave += new System.EventHandler(this.btnForward_MouseLeave);
            // 
            // btnTurn
            // 
            this.btnTurn.BackColor = System.Drawing.Color.Transparent;
            this.btnTurn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnTurn.FlatAppearance.BorderSize = 0;
            this.btnTurn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTurn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTurn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTurn.Location = new System.Drawing.Point(16, 448);
            this.btnTurn.Name = "btnTurn";
            this.btnTurn.Size = new System.Drawing.Size(112, 56);
            this.btnTurn.TabIndex = 164;
            this.btnTurn.TabStop = false;
            this.btnTurn.UseVisualStyleBackColor = false;
            this.btnTurn.Click += new System.EventHandler(this.btnTurn_Click);
            this.btnTurn.MouseEnter += new System.EventHandler(this.btnTurn_MouseEnter);
            this.btnTurn.MouseLeave += new System.EventHandler(this.btnTurn_MouseLeave);
            // 
            // btnWrite
            // 
            this.btnWrite.BackColor = System.Drawing.Color.Transparent;
            this.btnWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnWrite.FlatAppearance.BorderSize = 0;
            this.btnWrite.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnWrite.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnWrite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWrite.Location = new System.Drawing.Point(256, 512);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(112, 56);
            this.btnWrite.TabIndex = 169;
            this.btnWrite.TabStop = false;
            this.btnWrite.UseVisualStyleBackColor = false;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            this.btnWrite.MouseEnter += new System.EventHandler(this.btnWrite_MouseEnter);
            this.btnWrite.MouseLeave += new System.EventHandler(this.btnWrite_MouseLeave);
            // 
            // btnRead
            // 
            this.btnRead.BackColor = System.Drawing.Color.Transparent;
            this.btnRead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRead.FlatAppearance.BorderSize = 0;
            this.btnRead.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRead.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRead.Location = new System.Drawing.Point(256, 448);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(112, 56);
            this.btnRead.TabIndex = 168;
            this.btnRead.TabStop = false;
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            this.btnRead.MouseEnter += new System.EventHandler(this.btnRead_MouseEnter);
            this.btnRead.MouseLeave += new System.EventHandler(this.btnRead_MouseLeave);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(376, 512);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(112, 56);
            this.btnClose.TabIndex = 167;
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.Location = new System.Drawing.Point(376, 448);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(112, 56);
            this.btnOpen.TabIndex = 166;
            this.btnOpen.TabStop = false;
            this.btnOpen.UseVisualStyleBackColor = false;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.btnOpen.MouseEnter += new System.EventHandler(this.btnOpen_MouseEnter);
            this.btnOpen.MouseLeave += new System.EventHandler(this.btnOpen_MouseLeave);
            // 
            // lblFile
            // 
            this.lblFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFile.Location = new System.Drawing.Point(256, 408);
            this.lblFile.Margin = new System.Windows.Forms.Padding(0);
            this.lblFile.Name = "lblFile";
            this.lblFile.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblFile.Size = new System.Drawing.Size(232, 32);
            this.lblFile.TabIndex = 165;
            this.lblFile.Text = "Files";
            this.lblFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMoreLess
            // 
            this.btnMoreLess.BackColor = System.Drawing.Color.Transparent;
            this.btnMoreLess.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoreLess.FlatAppearance.BorderSize = 0;
            this.btnMoreLess.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMoreLess.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMoreLess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoreLess.Location = new System.Drawing.Point(232, 344);
            this.btnMoreLess.Margin = new System.Windows.Forms.Padding(0);
            this.btnMoreLess.Name = "btnMoreLess";
            this.btnMoreLess.Size = new System.Drawing.Size(40, 40);
            this.btnMoreLess.TabIndex = 171;
            this.btnMoreLess.TabStop = false;
            this.btnMoreLess.UseMnemonic = false;
            this.btnMoreLess.UseVisualStyleBackColor = true;
            this.btnMoreLess.Click += new System.EventHandler(this.btnMoreLess_Click);
            this.btnMoreLess.MouseEnter += new System.EventHandler(this.btnMoreLess_MouseEnter);
            this.btnMoreLess.MouseLeave += new System.EventHandler(this.btnMoreLess_MouseLeave);
            // 
            // btnHome
            // 
            this.btnHome.BackColor = System.Drawing.Color.Transparent;
            this.btnHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnHome.FlatAppearance.BorderSize = 0;
            this.btnHome.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnHome.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHome.Location = new System.Drawing.Point(16, 512);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(112, 56);
            this.btnHome.TabIndex = 172;
            this.btnHome.TabStop = false;
            this.btnHome.UseVisualStyleBackColor = false;
            this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
            this.btnHome.MouseEnter += new System.EventHandler(this.btnHome_MouseEnter);
            this.btnHome.MouseLeave += new System.EventHandler(this.btnHome_MouseLeave);
            // 
            // MenuAdd
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuPopup;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(499, 592);
            this.ControlBox = false;
            this.Controls.Add(this.btnHome);
            this.Controls.Add(this.btnMoreLess);
            this.Controls.Add(this.lblClipboard);
            this.Controls.Add(this.btnPaste);
            this.Controls.Add(this.lblBackground);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.lblMiscellaneous);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnInput);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDo);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnWhile);
            this.Controls.Add(this.lblGraphics);
            this.Controls.Add(this.lblIO);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.btnTurn);
            this.Controls.Add(this.btnComment);
            this.Controls.Add(this.btnAssign);
            this.Controls.Add(this.btnCall);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.lblLoops);
            this.Controls.Add(this.lblVariables);
            this.Controls.Add(this.btnFor);
            this.Controls.Add(this.lblControl);
            this.Controls.Add(this.btnDeclare);
            this.Controls.Add(this.btnBreakpoint);
            this.Controls.Add(this.lblStatement);
            this.Controls.Add(this.btnIf);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuAdd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.MenuAdd_Deactivate);
            this.Load += new System.EventHandler(this.MenuAdd_Load);
            this.VisibleChanged += new System.EventHandler(this.MenuAdd_VisibleChanged);
            this.MouseLeave += new System.EventHandler(this.MenuAdd_MouseLeave);
            this.ResumeLayout(false);

        }


        #endregion

        private System.Windows.Forms.Label lblStatement;
        private System.Windows.Forms.Label lblMiscellaneous;
        private System.Windows.Forms.Label lblClipboard;
        private System.Windows.Forms.Button btnPaste;
        private System.Windows.Forms.Button btnComment;
        private System.Windows.Forms.Label lblIO;
        private System.Windows.Forms.Button btnDo;
        private System.Windows.Forms.Button btnInput;
        private System.Windows.Forms.Button btnWhile;
        private System.Windows.Forms.Button btnOutput;
        private System.Windows.Forms.Button btnCall;
        private System.Windows.Forms.Label lblLoops;
        private System.Windows.Forms.Button btnFor;
        private System.Windows.Forms.Button btnDeclare;
        private System.Windows.Forms.Button btnIf;
        private System.Windows.Forms.Label lblControl;
        private System.Windows.Forms.Label lblVariables;
        private System.Windows.Forms.Button btnAssign;
        private System.Windows.Forms.Button btnBreakpoint;
        private System.Windows.Forms.Label lblBackground;
        private System.Windows.Forms.Label lblGraphics;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.Button btnTurn;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Button btnMoreLess;
        private System.Windows.Forms.Button btnHome;
    }
}
