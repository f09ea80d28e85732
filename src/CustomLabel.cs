/*
 * Shows one caption in a bordered panel. A child Label holds the text and font. Each paint first
 * lays that label out again, copying this control's colors and centering it vertically between the
 * horizontal paddings, then clears the surface and draws a one-pixel border. Text and Font pass
 * straight through to the label, and a Text change repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Flowgorithm
{
    internal class CustomLabel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label lblCaption;
        Color borderColor = SystemColors.ControlDark;

        public CustomLabel()
        {
            this.Padding = new Padding(4);
            InitializeComponent();
        }

        private void CustomLabel_Load(object sender, EventArgs e)
        {

        }

        #region Public Properties
        /// <summary>
        /// Border Color of the User Control
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Private Functions

        private void CustomLabel_Paint(object sender, PaintEventArgs e)
        {
            arrange();
            draw(e.Graphics);
        }

        /// <summary>
        /// Runs from every Paint, so the label follows resizes and color changes without handlers
        /// of its own; the label keeps its own height and only its position and width change.
        /// </summary>
        void arrange()
        {
            lblCaption.BackColor = this.BackColor;
            lblCaption.ForeColor = this.ForeColor;
            lblCaption.BorderStyle = BorderStyle.None;

            int Y, X, Width, Height;

            Height = lblCaption.Height;
            // Centers vertically: with this control 142 high and the label 32 high, Y is 55.
            Y = (this.Height - lblCaption.Height) / 2;
            X = Padding.Left + 1;
            // Leaves the padding plus one pixel on each side for the border: at width 188 and
            // padding 4, X is 5 and Width is 178.
            Width = this.Width - Padding.Horizontal - 2;
            // A control too narrow for its padding leaves the label where it last was.
            if ((Height > 0) && (Width > 0))
            {
                lblCaption.Location = new Point(X, Y);
                lblCaption.Size = new Size(Width, Height);
            }

        }

        void draw(Graphics g)
        {
            g.Clear(this.BackColor);
            // Setting BorderColor to Transparent turns the border off.
            if (BorderColor != Color.Transparent)
            {
                Pen p;
                p = new Pen(borderColor, 1);
                g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
        }

        #endregion


        public override string Text
        {
            get { return lblCaption.Text; }
            set 
            {
                if (lblCaption.Text != value)
                {
                    lblCaption.Text = value;
                    this.Invalidate();
                }
            }
        }

        public Font Font
        {
            get { return lblCaption.Font; }
            set { lblCaption.Font = value; }
        }


        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoEllipsis = true;
            this.lblCaption.Location = new System.Drawing.Point(28, 60);
            this.lblCaption.Margin = new System.Windows.Forms.Padding(0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(140, 32);
            this.lblCaption.TabIndex = 1;
            this.lblCaption.Text = "Caption";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCaption.UseMnemonic = false;
            // 
            // CustomLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblCaption);
            this.Name = "CustomLabel";
            this.Size = new System.Drawing.Size(188, 142);
            this.Load += new System.EventHandler(this.CustomLabel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomLabel_Paint);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
