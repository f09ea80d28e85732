using System;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// Hand-drawn horizontal scroll bar. There is a square arrow box at each end and a slide area
    /// between them. Value runs from Minimum to Minimum + (Maximum - Minimum + 1) - ViewSize, so
    /// the view window always ends at or before Maximum.
    /// </summary>
    public class CustomHorizontalScroll : UserControl
    {
        #region Attributes
        /// <summary>
        /// Current value for event to be raised
        /// </summary>
        int eventValue;

        /// <summary>
        /// Logical box containing the current value
        /// </summary>
        int currentValue;

        /// <summary>
        /// Sets the minimum value of the displayed box
        /// </summary>
        int minValue;

        /// <summary>
        /// Sets the maximum value of the displayed box
        /// </summary>
        int maxValue;

        /// <summary>
        /// The amount of the viewing range
        /// </summary>
        int viewRange;

        /// <summary>
        /// The amount to change when the little arrows are clicked
        /// </summary>
        int smallChange;

        /// <summary>
        /// Where the scrollbox can go up to
        /// </summary>
        int maxScrollValue;

        /// <summary>
        /// Length of the box that can be moved
        /// </summary>
        int thumbLength;

        /// <summary>
        /// Is the control active or not?
        /// </summary>
        bool canScroll;

        /// <summary>
        /// Container for dragging
        /// </summary>
        Rectangle thumbBox;

        /// <summary>
        /// Area container
        /// </summary>
        Rectangle slideBox;

        /// <summary>
        /// Arrow Container
        /// </summary>
        Rectangle minArrowBox;

        /// <summary>
        /// Arrow Container
        /// </summary>
        Rectangle maxArrowBox;

        /// <summary>
        /// Backing variable for Left
        /// </summary>
        bool borderLeft;

        /// <summary>
        /// Backing variable for Right
        /// </summary>
        bool borderRight;

        /// <summary>
        /// Backing variable for Top
        /// </summary>
        bool borderTop;

        /// <summary>
        /// Backing variable for Bottom
        /// </summary>
        bool borderBottom;

        Color arrowColor = SystemColors.ControlDark;

        /// <summary>
        /// Backign variable for BorderColor
        /// </summary>
        Color borderColor = SystemColors.ControlDark;

        /// <summary>
        /// Backign variable for ThumbBackColor
        /// </summary>
        Color thumbBackColor = SystemColors.Highlight;

        /// <summary>
        /// Backign variable for ThumbBorderColor
        /// </summary>
        Color thumbBorderColor = SystemColors.ControlDark;


        /// <summary>
        /// Tracks mouse movement control
        /// Position mouse was pressed
        /// </summary>
        int mouseStart;

        /// <summary>
        /// Tracks mouse movement control
        /// Currnet position mouse is at
        /// </summary>
        int mouseCurrent;

        /// <summary>
        /// Tracks mouse movement control
        /// Current value when mouse was pressed
        /// </summary>
        int mouseDownValue;

        /// <summary>
        /// Scaling factor
        /// </summary>
        double scale;

        /// <summary>
        /// Tracks mouse movement control
        /// Mouse is down inside control
        /// </summary>
        bool mouseDown;

        /// <summary>
        /// Container for all user controls
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// User controlled timer to monitor value changes
        /// </summary>
        private Timer timerRaise;

        #endregion

        #region Events

        /// <summary>
        /// Event that is raised when the Value changes.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets default constructor values
        /// </summary>
        public CustomHorizontalScroll()
        {
            // Top and bottom padding trim the slide area and thumb height. Example: Height 25
            // gives 24 px arrow boxes and a 24 - 12 = 12 px slide height.
            this.Padding = new Padding(6);
            maxValue = 10;
            minValue = 0;
            viewRange = 1;
            smallChange = 1;
            currentValue = 0;
            eventValue = 0;
            mouseStart = 0;
            mouseCurrent = 0;
            mouseDown = false;
            scale = 1.00;
            borderTop = true;
            borderBottom = true;
            borderLeft = true;
            borderRight = true;
            InitializeComponent();
        }

        #endregion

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

        /// <summary>
        /// Shows border on Top?
        /// </summary>
        public bool BorderTop
        {
            get { return borderTop; }
            set
            {
                if (borderTop != value)
                {
                    borderTop = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shows border on Bottom?
        /// </summary>
        public bool BorderBottom
        {
            get { return borderBottom; }
            set
            {
                if (borderBottom != value)
                {
                    borderBottom = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shows border on Left?
        /// </summary>
        public bool BorderLeft
        {
            get { return borderLeft; }
            set
            {
                if (borderLeft != value)
                {
                    borderLeft = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shows border on Right?
        /// </summary>
        public bool BorderRight
        {
            get { return borderRight; }
            set
            {
                if (borderRight != value)
                {
                    borderRight = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The arrow color.
        /// </summary>
        public Color ArrowColor
        {
            get { return arrowColor; }
            set
            {
                if (arrowColor != value)
                {
                    arrowColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The back color of the thumb.
        /// </summary>
        public Color ThumbBackColor
        {
            get { return thumbBackColor; }
            set
            {
                if (thumbBackColor != value)
                {
                    thumbBackColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The color of the thumb border.
        /// </summary>
        public Color ThumbBorderColor
        {
            get { return thumbBorderColor; }
            set
            {
                if (thumbBorderColor != value)
                {
                    thumbBorderColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The size of the view range.
        /// </summary>
        public int ViewSize
        {
            get { return viewRange; }
            set
            {
                // Values below 1 are ignored, so the thumb ratio stays positive and the scroll
                // range is at most the value count minus one.
                if ((viewRange != value) && (value >= 1))
                {
                    viewRange = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    this.Invalidate();
                }
            }
        }
        
        /// <summary>
        /// The minimum possible value.
        /// </summary>
        public int Minimum
        {
            get { return minValue; }
            set
            {
                if (minValue != value)
                {
                    // Boxes are recomputed before the event so that Value is first pulled down to
                    // the new last scroll position and the clamped value is reported.
                    minValue = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The maximum possible value.
        /// </summary>
        public int Maximum
        {
            get { return maxValue; }
            set
            {
                if (maxValue != value)
                {
                    // Boxes are recomputed before the event so that Value is first pulled down to
                    // the new last scroll position and the clamped value is reported.
                    maxValue = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The current value.
        /// </summary>
        public int Value
        {
            get { return currentValue; }
            set
            {
                // The guard compares the raw request, so an out-of-range value is clamped on every
                // set. The event fires only if the clamped result differs from the last reported
                // value.
                if (currentValue != value)
                {
                    setValue(value);
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The small change.
        /// </summary>
        public int SmallChange
        {
            get { return smallChange; }
            set
            {
                // Values below 1 are ignored, so an arrow click always moves the value. Nothing
                // drawn depends on this, so there is no repaint.
                if ((smallChange != value) && (value >= 1))
                    smallChange = value;
            }
        }
        #endregion

        #region Event Handlers
        private void CustomHorizontalScroll_Paint(object sender, PaintEventArgs e)
        {
            draw(e.Graphics);
        }

        private void CustomHorizontalScroll_Resize(object sender, EventArgs e)
        {
            updateScaleAndBoxes();
            this.Invalidate();
        }

        private void CustomHorizontalScroll_MouseDown(object sender, MouseEventArgs e)
        {
            int changeVal = 0;

            // Check if on thumb
            if ((e.X >= thumbBox.Left) && (e.X <= thumbBox.Right))
            {
                mouseStart = e.X;
                mouseCurrent = e.X;
                mouseDown = true;
                mouseDownValue = currentValue;
                // A thumb drag is polled every 10 ms rather than applied in MouseMove, which only
                // records X. Value updates and repaints are therefore capped at the timer rate.
                timerRaise.Interval = 10;
                timerRaise.Start();
                return;
            }



            // Arrow boxes are tested before the thumb sides. A click between an arrow and the
            // thumb pages by ViewSize; an arrow click moves by SmallChange.
            if (e.X < minArrowBox.Right)
            {
                changeVal = -smallChange;
            }
            else if (e.X > maxArrowBox.Left)
            {
                changeVal = smallChange;
            }
            else if (e.X < thumbBox.Left)
            {
                changeVal = -viewRange;
            }
            else
            {
                changeVal = viewRange;
            }

            // Not clicked on thumb
            mouseDown = false;
            // The result is clamped. Clicking the min arrow while at Minimum changes nothing and
            // raises no event.
            setValue(currentValue + changeVal);
            raiseValueChanged();
            this.Invalidate();         
        }

        private void CustomHorizontalScroll_MouseMove(object sender, MouseEventArgs e)
        {
            mouseCurrent = e.X;
        }

        private void CustomHorizontalScroll_MouseUp(object sender, MouseEventArgs e)
        {
            // The timer runs only during a thumb drag. The final update applies the release
            // position so movement after the last tick is not lost. It must come before mouseDown
            // is cleared, because updateMouseMove requires it.
            if (timerRaise.Enabled)
            {
                timerRaise.Stop();
                updateMouseMove();
            }
            mouseDown = false;
        }

        private void timerRaise_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the next tick wait a full interval after the update, including
            // any ValueChanged handler.
            timerRaise.Stop();
            updateMouseMove();
            timerRaise.Start();
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Makes sure newValue is within bounds and assigns it to currentValue
        /// </summary>
        /// <param name="newValue">Value to assign (but will be within bounds)</param>
        void setValue(int newValue)
        {
            // The upper bound is maxScrollValue, not Maximum. Example: Minimum 0, Maximum 10,
            // ViewSize 3 caps Value at 8, showing 8..10.
            currentValue = newValue;
            // Between min and max - ViewRange
            if (currentValue > maxScrollValue)
            {
                currentValue = maxScrollValue;
            }
            if (currentValue < minValue)
            {
                currentValue = minValue;
            }
        }

        /// <summary>
        /// Updates the value and refreshes the control
        /// </summary>
        void updateMouseMove()
        {
            int Change = 0;
            // When the whole range fits in the view, drags do nothing.
            if (mouseDown && canScroll)
            {
                // The offset is measured from the press point and the value at press, so it is not
                // cumulative. Dividing by pixels per step and truncating toward zero means a 45 px
                // drag at 18.25 px per step moves 2 steps.
                Change = (int)((mouseCurrent - mouseStart) / scale);
                setValue(mouseDownValue + Change);
                raiseValueChanged();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Raises the value changed event
        /// </summary>
        void raiseValueChanged()
        {
            // The value is compared with the last reported value, not the previous one, so
            // repeated calls and idle timer ticks raise nothing. Both start at 0.
            if (eventValue != currentValue)
            {
                eventValue = currentValue;
                if (ValueChanged != null) ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Rebuilds the geometry from the current size and range. Arrow boxes are squares of side
        /// Height - 1 at each end, and the slide area lies between them.
        /// </summary>
        void updateScaleAndBoxes()
        {               
            try
            {
                int arrowSize = this.Height - 1;
                minArrowBox = new Rectangle(0, 0, arrowSize, arrowSize);
                maxArrowBox = new Rectangle(this.Width - arrowSize, 0, arrowSize, arrowSize);
                slideBox = new Rectangle(arrowSize + 0,
                    this.Padding.Top, this.Width - arrowSize * 2 - 0, arrowSize - this.Padding.Vertical);

                // Sets up values
                int valueRange = (maxValue - minValue) + 1;
                int scrollRange = valueRange - viewRange;
                maxScrollValue = minValue + scrollRange;

                // This clamps silently. Callers raise ValueChanged afterwards.
                setValue(currentValue);

                // If scrollRange is 0 or less, the whole range fits in the view. Scrolling is then
                // off, which also keeps scale from dividing by zero or a negative.
                if ((valueRange >= 1) && (scrollRange >= 1))
                {
                    // Thumb length matches the visible share of the range. Example: slide width
                    // 200 with 3 of 11 values gives 54 px, and scale = (200 - 54) / 8 = 18.25 px
                    // per step.
                    double ratio = viewRange / (double)valueRange;
                    thumbLength = (int)(slideBox.Width * ratio);
                    // The thumb is never shorter than the slide height, so it stays grabbable on
                    // large ranges. Its extra length comes out of the travel distance.
                    if (thumbLength < slideBox.Height)
                    {
                        thumbLength = slideBox.Height;
                    }
                    scale = (slideBox.Width - (double)thumbLength) / scrollRange;
                    canScroll = true;
                }
                else
                {
                    scale = 1.00;
                    canScroll = false;
                }
            }
            catch
            {
                scale = 1.00;
                canScroll = false;
            }
        }

        /// <summary>
        /// Draws the control - primarily thumb box
        /// </summary>
        void draw(Graphics g)
        {
            Pen p;
            if (canScroll)
            {
                // At maxScrollValue, x = Left + scrollRange * scale = slideBox.Right -
                // thumbLength, so the thumb ends flush with the slide area. MouseDown hit-tests
                // against this rectangle.
                thumbBox = new Rectangle(slideBox.Left + (int)((currentValue - minValue) * scale), slideBox.Top,
                    thumbLength, slideBox.Height);
            }
            else
            {
                // Force thumb to cover slide box
                thumbBox = new Rectangle(slideBox.Location, slideBox.Size);
            }

            // Arrow shapes are defined on an 8-unit grid scaled to the arrow box. Example: a 24 px
            // box gives factor 3, so (2.5, 4) maps to (7, 12).
            float scaleFactor = minArrowBox.Width / 8.0f;
            p = new Pen(borderColor);
            Brush brArrow = new SolidBrush(arrowColor);
            Pen pnThumb = new Pen(thumbBorderColor);
            Brush brThumb = new SolidBrush(thumbBackColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.Clear(BackColor);

            // Min/Max Arrows
            PointF[] pf;
            pf = new PointF[3];
            pf[0] = new PointF(2.5f, 4);
            pf[1] = new PointF(5.5f, 6);
            pf[2] = new PointF(5.5f, 2);
            g.FillPolygon(brArrow, scaleOffset(pf, scaleFactor, minArrowBox.Left, minArrowBox.Top));
            pf = new PointF[3];
            pf[0] = new PointF(5.5f, 4f);
            pf[1] = new PointF(2.5f, 2);
            pf[2] = new PointF(2.5f, 6);
            g.FillPolygon(brArrow, scaleOffset(pf, scaleFactor, maxArrowBox.Left, maxArrowBox.Top));

            // Thumb - sometimes this covers the whole thing
            if (canScroll)
            {
                g.FillRectangle(brThumb, thumbBox);
                g.DrawRectangle(pnThumb, thumbBox);
            }

            // Borders
            if (borderTop)
            {
                // Borders are drawn last so they sit over the thumb. Width - 1 and Height - 1 are
                // the last visible pixel column and row.
                g.DrawLine(p, 0, 0, Width - 1, 0);
            }
            if (borderBottom)
            {
                g.DrawLine(p, 0, Height - 1, Width - 1, Height - 1);
            }
            if (borderLeft)
            {
                g.DrawLine(p, 0, 0, 0, Height - 1);
            }
            if (borderRight)
            {
                g.DrawLine(p, Width - 1, 0, Width - 1, Height - 1);
            }
            p.Dispose();
            brArrow.Dispose();
            pnThumb.Dispose();
            brThumb.Dispose();
        }

        /// <summary>
        /// Scales grid points, truncates toward zero to whole pixels, then offsets by the box
        /// origin.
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
            this.components = new System.ComponentModel.Container();
            this.timerRaise = new Timer(this.components);
            this.SuspendLayout();
            // 
            // timerRaise
            // 
            this.timerRaise.Tick += new System.EventHandler(this.timerRaise_Tick);
            //
            // CustomHorizontalScroll
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CustomHorizontalScroll";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomHorizontalScroll_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomHorizontalScroll_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomHorizontalScroll_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomHorizontalScroll_MouseUp);
            this.Resize += new System.EventHandler(this.CustomHorizontalScroll_Resize);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
