/*
 * Draws an option whose icon sits beside a caption label, acting either as a checkbox or as one
 * member of a radio group. Each paint first lays out the icon square and the label, mirrored for
 * RightToLeft. It then draws the chosen icon in checked or unchecked colors on a 16-unit grid
 * scaled to that square, adding a checkmark when checked. Mouse presses on the control or its
 * label go to handleClick, which flips or sets the state, repaints and raises ValueChanged. In
 * Radio mode a newly checked option clears every other Radio-mode CustomOption under the same
 * Parent through SetCheckNoUpdate, which raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;


namespace Flowgorithm
{
    internal class CustomOption : UserControl
    {
        #region Attributes
        /// <summary>
        /// Clicking sets this to checked and unchecks all others in
        /// the container
        /// Clicking toggles Checked but doesn't impact others
        /// </summary>
        public enum ClickMode
        {
            /// <summary>
            /// Acts as a radio group - clicking sets checked status true
            /// and uncheckes all others in the same container
            /// </summary>
            Radio
                ,
            /// <summary>
            /// Clicking toggles checked status. Ignores other options.
            /// </summary>
            Checkbox
        }
        /// <summary>
        /// Icon name to match with code drawing icon
        /// </summary>
        public enum DisplayIcon
        {
            /// <summary>
            /// Standard colored box
            /// </summary>
            Square,

            /// <summary>
            /// Standard colored circle
            /// </summary>
            Circle,

            /// <summary>
            /// Left arrow
            /// </summary>
            ArrowLeft,

            /// <summary>
            /// Right arrow
            /// </summary>
            ArrowRight,

            /// <summary>
            /// Pointing right like on LEGO EV3
            /// </summary>
            SelectRight
        }

        /// <summary>
        /// Radio button uses this
        /// </summary>
        Rectangle box;

        /// <summary>
        /// Backing field for Checked
        /// </summary>
        bool isChecked;

        /// <summary>
        /// Backing field for Mode
        /// </summary>
        ClickMode mode = ClickMode.Checkbox;

        /// <summary>
        /// Backing field for ShowCheckmark
        /// </summary>
        bool showCheckmark = true;

        /// <summary>
        /// Backing field for Icon
        /// </summary>
        DisplayIcon icon;

        /// <summary>
        /// Checked and unchecked states each take their own back and border color; the icon is
        /// filled and outlined in whichever pair matches isChecked at paint time, and
        /// checkmarkColor is used only for the checkmark stroke.
        /// </summary>
        Color uncheckedBackColor = SystemColors.ControlLightLight;
        Color uncheckedBorderColor = SystemColors.ControlDark;
        Color checkedBorderColor = SystemColors.ControlDark;
        Color checkmarkColor = SystemColors.HighlightText;
        Color checkedBackColor = SystemColors.Highlight;

        /// <summary>
        /// Container for user controls
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Label caption
        /// </summary>
        private Label lblCaption;

        #endregion

        #region Events
        /// <summary>
        /// EventHandler raised when control value changes
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets default constructor values
        /// </summary>
        public CustomOption()
        {
            // The padding sets the icon's inset: arrange makes the icon square as tall as the
            // control minus the vertical padding.
            this.Padding = new Padding(4);
            InitializeComponent();
        }

        private void CustomOption_Load(object sender, EventArgs e)
        {

        }

        #endregion 

        #region Public Properties

        /// <summary>
        /// See public enum ClickMode for definition.
        /// </summary>
        public ClickMode Mode
        {
            get { return mode; }
            set
            {
                // Switching mode alone does not change Checked or touch sibling options; it only
                // repaints.
                if (mode != value)
                {
                    mode = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Show a checkmark (like a checkbox) for checked state
        /// </summary>
        public bool ShowCheckMark
        {
            get { return showCheckmark; }
            set
            {
                if (showCheckmark != value)
                {
                    showCheckmark = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Icon/letter to display
        /// </summary>
        public DisplayIcon Icon
        {
            get { return icon; }
            set
            {
                if (icon != value)
                {
                    icon = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Border color when unchecked
        /// </summary>
        public Color UncheckedBorderColor
        {
            get { return uncheckedBorderColor; }
            set
            {
                if (uncheckedBorderColor != value)
                {
                    uncheckedBorderColor = value;
                    this.Invalidate();
                }
            }
        } 

        /// <summary>
        /// Back color when unchecked
        /// </summary>
        public Color UncheckedBackColor
        {
            get { return uncheckedBackColor; }
            set
            {
                if (uncheckedBackColor != value)
                {
                    uncheckedBackColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Border color when checked
        /// </summary>
        public Color CheckedBorderColor
        {
            get { return checkedBorderColor; }
            set
            {
                if (checkedBorderColor != value)
                {
                    checkedBorderColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Back color when checked
        /// </summary>
        public Color CheckedBackColor
        {
            get { return checkedBackColor; }
            set
            {
                if (checkedBackColor != value)
                {
                    checkedBackColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Color to draw the interior image/checkmark when checked
        /// </summary>
        public Color CheckmarkColor
        {
            get { return checkmarkColor; }
            set
            {
                if (checkmarkColor != value)
                {
                    checkmarkColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Value of whether this is checked or not
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Only an actual change repaints and raises ValueChanged; setting the same value
                // is ignored.
                if (isChecked != value)
                {
                    isChecked = value;
                    // Checking a Radio-mode option clears its Radio-mode siblings first;
                    // unchecking also reaches updateOthers, but that does nothing then, since it
                    // requires isChecked.
                    if (mode == ClickMode.Radio)
                    {
                        updateOthers();
                    }
                    this.Invalidate();
                    if (ValueChanged != null) ValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The text lives only in the child label, so the caption on screen and this property
        /// always agree.
        /// </summary>
        public override string Text
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        /// <summary>
        /// Font is read from and written to the caption label only; the icon size depends on the
        /// control height, not on the font.
        /// </summary>
        public Font Font
        {
            get { return lblCaption.Font; }
            set { lblCaption.Font = value; }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Called from each paint, so layout tracks size, padding and RightToLeft without resize
        /// handlers. At the designer size of 271 by 113 with padding 4, boxSize is 105 and spacer
        /// is 13. Left to right, the box is at (4, 4) and the label starts at x 122 with width 145.
        /// Right to left, the box moves to x 162 and the label starts at x 4.
        /// </summary>
        void arrange()
        {
            lblCaption.BackColor = this.BackColor;
            lblCaption.ForeColor = this.ForeColor;
            lblCaption.BorderStyle = BorderStyle.None;

            int boxSize, spacer, textLeft, textTop, textWidth, textHeight;

            // Set up box for drawing
            boxSize = this.Height - Padding.Vertical;
            // Integer division, so a box under 8 pixels gets no gap before the text.
            spacer = boxSize / 8;

            // Arrange controls
            switch (RightToLeft)
            {
                case RightToLeft.Yes:
                    box = new Rectangle(this.Width - Padding.Right - boxSize, Padding.Top, boxSize, boxSize);
                    textLeft = Padding.Left;
                    break;

                default:
                    box = new Rectangle(Padding.Left, Padding.Top, boxSize, boxSize);
                    textLeft = Padding.Left + box.Width + spacer;
                    break;
            }

            // Put label on
            textWidth = this.Width - Padding.Horizontal - boxSize - spacer;
            // The label spans the full control height, ignoring vertical padding, so its
            // middle-aligned text is centered on the whole control.
            textTop = 0;
            textHeight = this.Height;
            // When the control is too small to leave room beside the box, the caption is hidden
            // rather than given a zero or negative size.
            if ((textHeight > 0) && (textWidth > 0))
            {
                lblCaption.Location = new Point(textLeft, textTop);
                lblCaption.Size = new Size(textWidth, textHeight);
                lblCaption.Visible = true;
            }
            else
            {
                lblCaption.Visible = false;
            }

        }

        private void CustomOption_Paint(object sender, PaintEventArgs e)
        {
            if (this.Visible)
            {
                arrange();
                draw(e.Graphics);
            }
        }

        void draw(Graphics g)
        {
            Pen p, pCheck;
            Brush brush;
            // squeeze is the x position, in 16-unit grid coordinates, where each icon wants its
            // checkmark to start, so that the mark sits inside the shape.
            float squeeze = 0;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.Clear(BackColor);

            // The checkmark pen is 2 pixels wide and is not scaled with the icon.
            pCheck = new Pen(checkmarkColor, 2);
            if (isChecked)
            {
                brush = new SolidBrush(checkedBackColor);
                p = new Pen(checkedBorderColor, 1);
            }
            else
            {
                brush = new SolidBrush(uncheckedBackColor);
                p = new Pen(uncheckedBorderColor, 1);
            }


            // Icons are defined on a 16 by 16 grid; this converts grid units to pixels for the
            // current box. For example, a 105-pixel box gives about 6.56 pixels per unit.
            float scaleFactor = box.Height / 16.0f;

            // Circle has no case of its own and is drawn by the default branch, as is any value
            // not listed.
            switch (icon)
            {
                case DisplayIcon.ArrowLeft:
                    // The last point repeats the first so that DrawLines, which leaves a path
                    // open, outlines the whole arrow after FillPolygon fills it.
                    PointF[] pn = new PointF[8];
                    pn[0] = new PointF(1, 8);
                    pn[1] = new PointF(8, 15);
                    pn[2] = new PointF(8, 13);
                    pn[3] = new PointF(14, 13);
                    pn[4] = new PointF(14, 3);
                    pn[5] = new PointF(8, 3);
                    pn[6] = new PointF(8, 1);
                    pn[7] = new PointF(1, 8);
                    g.FillPolygon(brush, scaleOffset(pn, scaleFactor, box.Left, box.Top));
                    g.DrawLines(p, scaleOffset(pn, scaleFactor, box.Left, box.Top));
                    squeeze = 5.5f;
                    break;
                case DisplayIcon.ArrowRight:
                    pn = new PointF[8];
                    pn[0] = new PointF(2, 3);
                    pn[1] = new PointF(2, 13);
                    pn[2] = new PointF(8, 13);
                    pn[3] = new PointF(8, 15);
                    pn[4] = new PointF(15, 8);
                    pn[5] = new PointF(8, 1);
                    pn[6] = new PointF(8, 3);
                    pn[7] = new PointF(2, 3);
                    g.FillPolygon(brush, scaleOffset(pn, scaleFactor, box.Left, box.Top));
                    g.DrawLines(p, scaleOffset(pn, scaleFactor, box.Left, box.Top));
                    squeeze = 4.0f;
                    break;
                case DisplayIcon.SelectRight:
                    pn = new PointF[6];
                    pn[0] = new PointF(2, 2);
                    pn[1] = new PointF(2, 14);
                    pn[2] = new PointF(9, 14);
                    pn[3] = new PointF(15, 8);
                    pn[4] = new PointF(9, 2);
                    pn[5] = new PointF(2, 2);
                    g.FillPolygon(brush, scaleOffset(pn, scaleFactor, box.Left, box.Top));
                    g.DrawLines(p, scaleOffset(pn, scaleFactor, box.Left, box.Top));
                    squeeze = 4.0f;
                    break;
                case DisplayIcon.Square:
                    // The square is inset 2 grid units on each side and is 12 units wide.
                    // Rectangle.Truncate drops the fractions, so at scale 6.5625 with the box at x
                    // 4 it starts at x 17 and is 78 pixels wide.
                    RectangleF rf = new RectangleF(box.Left + scaleFactor * 2, box.Top + scaleFactor * 2,
                        scaleFactor * 12, scaleFactor * 12);
                    g.FillRectangle(brush, Rectangle.Truncate(rf));
                    g.DrawRectangle(p, Rectangle.Truncate(rf));
                    squeeze = 5;
                    break;
                default:
                    // The circle uses a 1-unit inset and a 14-unit diameter, so it fills more of
                    // the box than the square.
                    rf = new RectangleF(box.Left + scaleFactor * 1, box.Top + scaleFactor * 1,
                        scaleFactor * 14, scaleFactor * 14);
                    g.FillEllipse(brush, Rectangle.Truncate(rf));
                    g.DrawEllipse(p, Rectangle.Truncate(rf));
                    squeeze = 5;
                    break;
            }

            // The checkmark is two strokes in grid units: with squeeze 5 it runs from (5, 8) down
            // to (7, 10) and up to (11, 6), then is scaled and offset like the icon.
            if (isChecked && showCheckmark)
            {
                PointF[] pt = new PointF[3];
                pt[0] = new PointF(squeeze, 8);
                pt[1] = new PointF(squeeze + 2, 10);
                pt[2] = new PointF(squeeze + 6, 6);
                g.DrawLines(pCheck, scaleOffset(pt, scaleFactor, box.Left, box.Top));
            }

        }

        /// <summary>
        /// Maps grid points into pixels: each coordinate is multiplied by scale, truncated toward
        /// zero, then shifted by the box corner. With scale 6.5625 and the box at (4, 4), grid
        /// point (8, 15) becomes (56, 102), since 52.5 and 98.4375 truncate to 52 and 98.
        /// </summary>
        Point[] scaleOffset(PointF[] original, float scale, int left, int top)
        {
            Point[] offset = new Point[original.Length];
            for (int i = 0; i < original.Length; i++)
            {
                offset[i] = new Point(left + (int)(original[i].X * scale), top + (int)(original[i].Y * scale));
            }
            return offset;
        }

        /// <summary>
        /// Handle Mouse clicking to toggle checked status
        /// </summary>
        void handleClick(EventArgs e)
        {
            // Writes isChecked directly instead of through Checked, so it raises ValueChanged
            // itself, passing on the mouse arguments. In Radio mode a click always checks and
            // always raises the event, even if the option was already checked; Checkbox mode flips
            // the state.
            switch (mode)
            {
                case ClickMode.Radio:
                    isChecked = true;
                    updateOthers();
                    break;
                case ClickMode.Checkbox:
                    isChecked = !isChecked;
                    break;
            }           
            this.Invalidate();
            if (ValueChanged != null) ValueChanged(this, e); // Tell other controls about change
        }

        /// <summary>
        /// Uncheck all others
        /// </summary>
        void updateOthers()
        {
            try
            {
                // Runs only for a checked Radio-mode option that has a Parent, so grouping is by
                // container: options in different parents never clear each other here.
                if ((mode == ClickMode.Radio) && (isChecked) && (Parent != null))
                {
                    for (int i = 0; i < Parent.Controls.Count; i++)
                    {
                        if (Parent.Controls[i] is CustomOption)
                        {
                            CustomOption opt;
                            opt = Parent.Controls[i] as CustomOption;
                            // Checkbox-mode siblings are left alone, so radio and checkbox options
                            // can share one container.
                            if ((opt != this) && (opt.mode == CustomOption.ClickMode.Radio))
                            {
                                // Going through SetCheckNoUpdate rather than Checked keeps
                                // siblings from raising ValueChanged and from re-entering
                                // updateOthers.
                                opt.SetCheckNoUpdate(false);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Likely shutting down
            }
        }

        /// <summary>
        /// Set check and useful because it doesn't try to raise any events.
        /// </summary>
        /// <param name="check"></param>
        protected void SetCheckNoUpdate(bool check)
        {
            // Neither ValueChanged nor updateOthers runs, so listeners of an option cleared this
            // way hear nothing.
            isChecked = check;
            this.Invalidate();
        }

        /// <summary>
        /// Any mouse button counts as a click, and the state changes on the press rather than on
        /// the release.
        /// </summary>
        private void CustomOption_MouseDown(object sender, MouseEventArgs e)
        {
            handleClick(e);
        }

        /// <summary>
        /// The arguments still hold coordinates relative to the label; handleClick ignores them, so
        /// the offset does not matter.
        /// </summary>
        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            // Raising this control's MouseDown runs handleClick through CustomOption_MouseDown.
            base.OnMouseDown(e);
        }

        private void lblCaption_Click(object sender, EventArgs e)
        {
        }

        #endregion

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
            this.lblCaption.Location = new System.Drawing.Point(120, 4);
            this.lblCaption.Margin = new System.Windows.Forms.Padding(0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(140, 32);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Caption";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCaption.UseMnemonic = false;
            this.lblCaption.Click += new System.EventHandler(this.lblCaption_Click);
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
            // 
            // CustomOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblCaption);
            this.DoubleBuffered = true;
            this.Name = "CustomOption";
            this.Size = new System.Drawing.Size(271, 113);
            this.Load += new System.EventHandler(this.CustomOption_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomOption_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomOption_MouseDown);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
