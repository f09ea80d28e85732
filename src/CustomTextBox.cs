/*
 * Wraps a borderless TextBox in a user control that paints its own one-pixel frame and keeps the
 * inner box laid out inside the padding. Each paint first repositions the TextBox, so a size
 * change only needs to invalidate. Text and Font pass straight through to the inner box, and
 * ValueChanged is raised from its TextChanged only when the text differs from the last value
 * reported.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Flowgorithm
{
    class CustomTextBox : UserControl
    {
        private Color borderColor = SystemColors.ControlDark;

        private IContainer components;
        private TextBox txtEmbed;

        public event EventHandler ValueChanged;
        /// <summary>
        /// Last text reported through ValueChanged; because it starts empty, an initial empty text
        /// raises nothing.
        /// </summary>
        private string eventValue = "";

        public CustomTextBox()
        {
            Padding = new Padding(4);
            InitializeComponent();
        }

        private void CustomTextBox_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Also switches the vertical scroll bars on or off in arrange.
        /// </summary>
        public bool Multiline
        {
            get { return txtEmbed.Multiline; }
            set
            {
                txtEmbed.Multiline = value;
                arrange();
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
        }

        private void CustomTextBox_Paint(object sender, PaintEventArgs e)
        {
            arrange();
            draw(e.Graphics);
        }

        /// <summary>
        /// Multiline fills the padded interior inset by one pixel, while single line keeps the
        /// TextBox's own height and centres it vertically. At the designer size of 246 by 177 with
        /// a 15-pixel box, top is (177 - 15) / 2 = 81 and width is 246 - 8 - 2 = 236.
        /// </summary>
        private void arrange()
        {
            txtEmbed.BackColor = BackColor;
            txtEmbed.ForeColor = ForeColor;
            txtEmbed.BorderStyle = BorderStyle.None;
            txtEmbed.ScrollBars = (txtEmbed.Multiline) ? ScrollBars.Vertical : ScrollBars.None;

            int top;
            int left;
            int width;
            int height;

            if (txtEmbed.Multiline)
            {
                top = Padding.Top + 1;
                left = Padding.Left + 1;
                width = Width - Padding.Horizontal - 2;
                height = (Height - Padding.Vertical) - 2;
            }
            else
            {
                top = (Height - txtEmbed.Height) / 2;
                left = Padding.Left + 1;
                width = Width - Padding.Horizontal - 2;
                height = txtEmbed.Height;
            }

            txtEmbed.Location = new Point(left, top);
            // The size is left unchanged when padding leaves no room, e.g. a control 10 pixels
            // wide or narrower.
            if (height > 0 && width > 0)
            {
                txtEmbed.Size = new Size(width, height);
            }
        }

        private void draw(Graphics g)
        {
            g.Clear(BackColor);
            // A Transparent border colour turns the frame off.
            if (borderColor != Color.Transparent)
            {
                Pen borderPen = new Pen(borderColor, 1);
                g.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
            }
        }

        public override string Text
        {
            get { return txtEmbed.Text; }
            set
            {
                if (txtEmbed.Text != value)
                {
                    txtEmbed.Text = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets the inner TextBox's font; in single-line mode the box height follows the font,
        /// which shifts the centring on the next paint.
        /// </summary>
        public Font Font
        {
            get { return txtEmbed.Font; }
            set
            {
                txtEmbed.Font = value;
                Invalidate();
            }
        }

        private void CustomTextBox_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void txtEmbed_TextChanged(object sender, EventArgs e)
        {
            // Ignores TextChanged notifications that leave the text equal to the last reported
            // value.
            if (eventValue != txtEmbed.Text)
            {
                eventValue = txtEmbed.Text;
                ValueChanged?.Invoke(this, new EventArgs());
            }
        }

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
            this.txtEmbed = new TextBox();
            this.SuspendLayout();
            // 
            // txtEmbed
            // 
            this.txtEmbed.BorderStyle = BorderStyle.None;
            this.txtEmbed.Location = new Point(24, 28);
            this.txtEmbed.Name = "txtEmbed";
            this.txtEmbed.Size = new Size(196, 15);
            this.txtEmbed.TabIndex = 0;
            this.txtEmbed.TextChanged += new EventHandler(this.txtEmbed_TextChanged);
            // 
            // CustomTextBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.txtEmbed);
            this.DoubleBuffered = true;
            this.ForeColor = SystemColors.WindowText;
            this.Name = "CustomTextBox";
            this.Size = new Size(246, 177);
            this.Load += new EventHandler(this.CustomTextBox_Load);
            this.SizeChanged += new EventHandler(this.CustomTextBox_SizeChanged);
            this.Paint += new PaintEventHandler(this.CustomTextBox_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
