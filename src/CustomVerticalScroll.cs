/*
 * Draws and drives a vertical scroll bar: an arrow square at each end, a track between them and a
 * thumb whose length reflects the share of the range in view. updateScaleAndBoxes turns Minimum,
 * Maximum and ViewSize into the largest start value and a pixels-per-step scale. draw uses these
 * to place the thumb, and MouseDown then hit-tests that rectangle. Arrow and track clicks step by
 * SmallChange or ViewSize at once, while a thumb drag is sampled by a 10 ms timer that converts
 * the pixel offset into steps.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Flowgorithm
{
    class CustomVerticalScroll : UserControl
    {
        private Color arrowColor = SystemColors.ControlDark;
        private Color borderColor = SystemColors.ControlDark;
        private Color thumbBackColor = SystemColors.Highlight;
        private Color thumbBorderColor = SystemColors.ControlDark;

        private bool borderTop = true;
        private bool borderBottom = true;
        private bool borderLeft = true;
        private bool borderRight = true;

        /// <summary>
        /// Last value announced through ValueChanged.
        /// </summary>
        private int eventValue;
        private int currentValue;
        private int minValue;
        private int maxValue;
        private int viewRange;
        private int smallChange;
        /// <summary>
        /// Largest start value, Minimum + (range size - ViewSize), so the last view is full.
        /// </summary>
        private int maxScrollValue;
        /// <summary>
        /// Track pixels per value step while scrolling is possible.
        /// </summary>
        private double scale = 1;
        private int thumbLength;
        /// <summary>
        /// False when the whole range fits in the view; then no thumb is drawn and drags are
        /// ignored.
        /// </summary>
        private bool canScroll;

        /// <summary>
        /// Set in draw, so mouse hit-testing uses the thumb as it was last painted.
        /// </summary>
        private Rectangle thumbBox;
        private Rectangle slideBox;
        private Rectangle minArrowBox;
        private Rectangle maxArrowBox;

        /// <summary>
        /// Y where a thumb drag began; together with mouseDownValue it lets each tick recompute the
        /// value from the total drag distance instead of adding increments.
        /// </summary>
        private int mouseStart;
        private int mouseCurrent;
        private bool mouseDown;
        private int mouseDownValue;

        private IContainer components;
        private Timer timerRaise;

        public event EventHandler ValueChanged;

        public CustomVerticalScroll()
        {
            Padding = new Padding(6);
            maxValue = 10;
            minValue = 0;
            viewRange = 1;
            smallChange = 1;
            currentValue = 0;
            eventValue = 0;
            mouseStart = 0;
            mouseCurrent = 0;
            mouseDown = false;

            InitializeComponent();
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

        public bool BorderTop
        {
            get { return borderTop; }
            set
            {
                if (borderTop != value)
                {
                    borderTop = value;
                    Invalidate();
                }
            }
        }

        public bool BorderBottom
        {
            get { return borderBottom; }
            set
            {
                if (borderBottom != value)
                {
                    borderBottom = value;
                    Invalidate();
                }
            }
        }

        public bool BorderLeft
        {
            get { return borderLeft; }
            set
            {
                if (borderLeft != value)
                {
                    borderLeft = value;
                    Invalidate();
                }
            }
        }

        public bool BorderRight
        {
            get { return borderRight; }
            set
            {
                if (borderRight != value)
                {
                    borderRight = value;
                    Invalidate();
                }
            }
        }

        public Color ArrowColor
        {
            get { return arrowColor; }
            set
            {
                if (arrowColor != value)
                {
                    arrowColor = value;
                    Invalidate();
                }
            }
        }

        public Color ThumbBackColor
        {
            get { return thumbBackColor; }
            set
            {
                if (thumbBackColor != value)
                {
                    thumbBackColor = value;
                    Invalidate();
                }
            }
        }

        public Color ThumbBorderColor
        {
            get { return thumbBorderColor; }
            set
            {
                if (thumbBorderColor != value)
                {
                    thumbBorderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// ViewSize, Minimum, Maximum and Value all recompute the geometry first, which can move
        /// the value, and then report it if it changed.
        /// </summary>
        public int ViewSize
        {
            get { return viewRange; }
            set
            {
                if (viewRange != value)
                {
                    viewRange = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    Invalidate();
                }
            }
        }

        public int Minimum
        {
            get { return minValue; }
            set
            {
                if (minValue != value)
                {
                    minValue = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    Invalidate();
                }
            }
        }

        public int Maximum
        {
            get { return maxValue; }
            set
            {
                if (maxValue != value)
                {
                    maxValue = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A value above the largest start value is pulled down to it by updateScaleAndBoxes, and
        /// with nothing to scroll the value is reset to Minimum.
        /// </summary>
        public int Value
        {
            get { return currentValue; }
            set
            {
                if (currentValue != value)
                {
                    currentValue = value;
                    updateScaleAndBoxes();
                    raiseValueChanged();
                    Invalidate();
                }
            }
        }

        public int SmallChange
        {
            get { return smallChange; }
            set
            {
                // Steps below 1 are ignored.
                if (smallChange != value && value >= 1)
                {
                    smallChange = value;
                }
            }
        }

        private void CustomVerticalScroll_Paint(object sender, PaintEventArgs e)
        {
            draw(e.Graphics);
        }

        private void CustomVerticalScroll_Resize(object sender, EventArgs e)
        {
            updateScaleAndBoxes();
            Invalidate();
        }
        
        /// <summary>
        /// Only the Y coordinate is tested, and the thumb is checked first. Elsewhere, the top and
        /// bottom arrows step by SmallChange, and the track above or below the thumb pages by
        /// ViewSize.
        /// </summary>
        private void CustomVerticalScroll_MouseDown(object sender, MouseEventArgs e)
        {
            int change = 0;
            if (e.Y >= thumbBox.Top && e.Y <= thumbBox.Bottom)
            {
                mouseStart = e.Y;
                mouseCurrent = e.Y;
                mouseDown = true;
                mouseDownValue = currentValue;
                // The drag is applied by the timer, not in MouseMove, so the value changes at most
                // once per 10 ms however many move events arrive.
                timerRaise.Interval = 10;
                timerRaise.Start();
            }
            else
            {
                if (e.Y < minArrowBox.Bottom)
                {
                    change = -smallChange;
                }
                else if (e.Y > maxArrowBox.Top)
                {
                    change = smallChange;
                }
                else if (e.Y < thumbBox.Top)
                {
                    change = -viewRange;
                }
                else
                {
                    change = viewRange;
                }

                mouseDown = false;

                setValue(currentValue + change);

                raiseValueChanged();

                Invalidate();
            }
        }

        private void CustomVerticalScroll_MouseMove(object sender, MouseEventArgs e)
        {
            // Only records the position; the timer applies it during a drag.
            mouseCurrent = e.Y;
        }

        private void CustomVerticalScroll_MouseUp(object sender, MouseEventArgs e)
        {
            // Applies the release position so a last move between ticks is not lost.
            if (timerRaise.Enabled)
            {
                timerRaise.Stop();
                updateMouseMove();
            }
            mouseDown = false;
        }

        private void timerRaise_Tick(object sender, EventArgs e)
        {
            // Stopping before the update and restarting after makes the next interval count from
            // the end of this tick.
            timerRaise.Stop();
            updateMouseMove();
            timerRaise.Start();
        }

        /// <summary>
        /// Clamps to Minimum..maxScrollValue; the Minimum test runs last, so it wins when the
        /// largest start value is below Minimum.
        /// </summary>
        private void setValue(int newValue)
        {
            currentValue = newValue;
            if (currentValue > maxScrollValue)
            {
                currentValue = maxScrollValue;
            }
            if (currentValue < minValue)
            {
                currentValue = minValue;
            }
        }

        private void updateMouseMove()
        {
            if (mouseDown && canScroll)
            {
                // Drag distance divided by pixels per step, truncated toward zero: 30 pixels at
                // scale 10.29 gives 2.92, so 2 steps.
                int change = (int)((mouseCurrent - mouseStart) / scale);
                setValue(mouseDownValue + change);

                raiseValueChanged();

                Invalidate();
            }
        }

        private void raiseValueChanged()
        {
            if (eventValue != currentValue)
            {
                eventValue = currentValue;
                ValueChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// The arrow boxes are squares of side Width - 1 at each end, and the track fills the
        /// height between them, narrowed by the horizontal padding.
        /// </summary>
        private void updateScaleAndBoxes()
        {
            try
            {
                int arrowSize = Width - 1;

                minArrowBox = new Rectangle(0, 0, arrowSize, arrowSize);
                maxArrowBox = new Rectangle(0, Height - arrowSize, arrowSize, arrowSize);
                slideBox = new Rectangle(Padding.Left, arrowSize, arrowSize - Padding.Horizontal, Height - (arrowSize * 2));

                // With Minimum 0, Maximum 11 and ViewSize 5, the range is 12 and maxRange is 7, so
                // values run 0 to 7.
                int totalRange = (maxValue - minValue) + 1;
                int maxRange = totalRange - viewRange;
                maxScrollValue = minValue + maxRange;

                if (totalRange >= 1 && maxRange >= 1)
                {
                    if (currentValue > maxScrollValue)
                    {
                        currentValue = maxScrollValue;
                    }

                    double rangeRatio = (double)(viewRange) / (double)(totalRange);
                    // On a bar 28 wide and 176 high with 6-pixel padding, the track is 15 by 122,
                    // and a view of 5 of 12 gives (int)(122 * 5 / 12) = 50 pixels.
                    thumbLength = (int)(slideBox.Height * rangeRatio);
                    // The thumb is never shorter than the track is wide, so it stays at least
                    // square.
                    if (thumbLength < slideBox.Width)
                    {
                        thumbLength = slideBox.Width;
                    }

                    // The remaining track travel is spread over the steps: (122 - 50) / 7 is about
                    // 10.29 pixels per step.
                    scale = (double)(slideBox.Height - thumbLength) / (double)(maxRange);

                    canScroll = true;
                }
                else
                {
                    // The whole range fits in the view or the range is empty, so the value is
                    // pinned to Minimum.
                    scale = 1;
                    canScroll = false;
                    currentValue = minValue;
                }
            }
            catch
            {
                // Any exception while computing leaves the bar in the same non-scrolling state.
                scale = 1;
                canScroll = false;
                currentValue = minValue;
            }
        }

        private void draw(Graphics g)
        {
            if (canScroll)
            {
                // The thumb top is the track top plus the value's offset from Minimum times scale,
                // so offset 2 at 15.33 sits 30 pixels down.
                thumbBox = new Rectangle(slideBox.Left, slideBox.Top + (int)((currentValue - minValue) * scale), slideBox.Width, thumbLength);
            }
            else
            {
                // Without scrolling, the thumb box covers the whole track, so a press there starts
                // a drag that updateMouseMove ignores.
                thumbBox = new Rectangle(slideBox.Location, slideBox.Size);
            }

            Pen borderPen, thumbPen;
            Brush arrowBrush, thumbBrush;

            PointF[] points;
            // Arrow shapes are defined on an 8-unit grid scaled to the arrow box; at width 27 the
            // factor is 3.375, putting the up arrow's tip at (13, 8).
            float arrowScale = (float)(minArrowBox.Width  / 8.0);

            borderPen = new Pen(borderColor);
            arrowBrush = new SolidBrush(arrowColor);
            thumbPen = new Pen(thumbBorderColor);
            thumbBrush = new SolidBrush(thumbBackColor);
                    
            g.SmoothingMode = (SmoothingMode.HighQuality);
            g.Clear(BackColor);

            points = new PointF[3];
            // Tip above the base gives an upward arrow for the top box.
            points[0] = new PointF(4, 2.5f);
            points[1] = new PointF(2, 5.5f);
            points[2] = new PointF(6, 5.5f);

            g.FillPolygon(arrowBrush, scaleOffset(points, arrowScale, minArrowBox.Left, minArrowBox.Top));

            points = new PointF[3];
            // Tip below the base gives a downward arrow for the bottom box.
            points[0] = new PointF(4, 5.5f);
            points[1] = new PointF(2, 2.5f);
            points[2] = new PointF(6, 2.5f);

            g.FillPolygon(arrowBrush, scaleOffset(points, arrowScale, maxArrowBox.Left, maxArrowBox.Top));

            if (canScroll)
            {
                g.FillRectangle(thumbBrush, thumbBox);
                g.DrawRectangle(thumbPen, thumbBox);
            }

            // Each edge is drawn only if its flag is set, along the last pixel row or column
            // inside the control.
            if (borderTop)
            {
                g.DrawLine(borderPen, 0, 0, Width - 1, 0);
            }

            if (borderBottom)
            {
                g.DrawLine(borderPen, 0, Height - 1, Width - 1, Height - 1);
            }

            if (borderLeft)
            {
                g.DrawLine(borderPen, 0, 0, 0, Height - 1);
            }

            if (borderRight)
            {
                g.DrawLine(borderPen, Width - 1, 0, Width - 1, Height - 1);
            }
        }

        /// <summary>
        /// Multiplies each grid point by the factor and shifts it to the box corner, truncating to
        /// whole pixels.
        /// </summary>
        private Point[] scaleOffset(PointF[] original, float scale, int left, int top)
        {
            Point[] newPoints = new Point[original.Length];
            for (int i = 0; i < original.Length; i++)
            {
                newPoints[i] = new Point(left + (int)(original[i].X * scale), top + (int)(original[i].Y * scale));
            }
            return newPoints;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created in components, so Dispose releases it with the container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timerRaise = new Timer(this.components);
            this.SuspendLayout();
            // 
            // timerRaise
            // 
            this.timerRaise.Tick += new EventHandler(this.timerRaise_Tick);
            // 
            // CustomVerticalScroll
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CustomVerticalScroll";
            this.Size = new Size(215, 199);
            this.Paint += new PaintEventHandler(this.CustomVerticalScroll_Paint);
            this.MouseDown += new MouseEventHandler(this.CustomVerticalScroll_MouseDown);
            this.MouseMove += new MouseEventHandler(this.CustomVerticalScroll_MouseMove);
            this.MouseUp += new MouseEventHandler(this.CustomVerticalScroll_MouseUp);
            this.Resize += new EventHandler(this.CustomVerticalScroll_Resize);
            this.ResumeLayout(false);
        }
    }
}
