/*
 * Shows a scrollable, fixed-height column of CustomOption controls, one per added item, with a
 * CustomVerticalScroll beside them when there are more items than Rows. Each item is a ControlItem
 * entry pairing a caption and value with its control. Clear only zeroes the logical count, and
 * later Add calls reuse the pooled controls before creating new ones. Changes end in arrange,
 * which copies this control's colours, font, mode and icon onto the visible options and lays out
 * Rows items starting at the scroll bar's Value. Between StartUpdate and EndUpdate, layout and
 * painting are skipped so a bulk load is laid out once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Flowgorithm
{
    class CustomOptionList : UserControl
    {
        private Color borderColor = SystemColors.ControlDark;
        private Color checkedBorderColor = SystemColors.ControlDark;
        private Color checkmarkColor = SystemColors.HighlightText;
        private Color checkedBackColor = SystemColors.Highlight;
        private CustomOption.ClickMode mode = CustomOption.ClickMode.Checkbox;
        private bool showCheckmark = true;
        /// <summary>
        /// Pool of ControlItem entries. After Clear it can hold more entries than officialCount,
        /// and the entries past officialCount stay hidden.
        /// </summary>
        private ArrayList list;

        private int rows;
        /// <summary>
        /// Index of the first visible item, copied from the scroll bar's Value.
        /// </summary>
        private int startRow;
        /// <summary>
        /// Gap in pixels that arrange leaves before the first row and after each row.
        /// </summary>
        private int spacing;
        /// <summary>
        /// True between StartUpdate and EndUpdate; while set, Add, Clear, resizing, scrolling and
        /// Paint skip layout or drawing.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Number of items currently in the list; the indexer, Count, Total and SetAllChecks look
        /// only at the first officialCount entries of list.
        /// </summary>
        private int officialCount;

        private IContainer components;
        private CustomVerticalScroll scrollBar;

        /// <summary>
        /// Raised on a mouse press over an option, with the clicked item's Value as the sender
        /// argument rather than this control.
        /// </summary>
        public event EventHandler ItemClicked;


        private CustomOption.DisplayIcon icon;

        public CustomOptionList()
        {
            Padding = new Padding(4);
            // Rows starts at 5 while the scroll bar's ViewSize stays 1 until Rows is set or
            // arrange shows the bar.
            rows = 5;
            startRow = 0;
            spacing = 4;

            InitializeComponent();

            list = new ArrayList();
            updating = false;
        }

        /// <summary>
        /// Like CheckedBackColor, CheckmarkColor and ShowCheckMark, this setter only invalidates;
        /// the options receive the value the next time arrange runs, for example after a resize,
        /// scroll or Add.
        /// </summary>
        public Color CheckedBorderColor
        {
            get { return checkedBorderColor; }
            set
            {
                if (checkedBorderColor != value)
                {
                    checkedBorderColor = value;
                    Invalidate();
                }
            }
        }

        public Color CheckedBackColor
        {
            get { return checkedBackColor; }
            set
            {
                if (checkedBackColor != value)
                {
                    checkedBackColor = value;
                    Invalidate();
                }
            }
        }

        public Color CheckmarkColor
        {
            get { return checkmarkColor; }
            set
            {
                if (checkmarkColor != value)
                {
                    checkmarkColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Mode and Icon call arrange so the change is pushed onto the visible options at once.
        /// </summary>
        public CustomOption.ClickMode Mode
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    arrange();
                    Invalidate();
                }
            }
        }

        public bool ShowCheckMark
        {
            get { return showCheckmark; }
            set
            {
                if (showCheckmark != value)
                {
                    showCheckmark = value;
                    Invalidate();
                }
            }
        }

        public CustomOption.DisplayIcon Icon
        {
            get { return icon; }
            set
            {
                if (icon != value)
                {
                    icon = value;
                    arrange();
                    Invalidate();
                }
            }
        }

        // scrollbar properties
        public Color ThumbBackColor
        {
            get { return scrollBar.ThumbBackColor; }
            set { scrollBar.ThumbBackColor = value; }
        }

        public Color ScrollArrowColor
        {
            get { return scrollBar.ArrowColor; }
            set { scrollBar.ArrowColor = value; }
        }

        public Color ThumbBorderColor
        {
            get { return scrollBar.ThumbBorderColor; }
            set { scrollBar.ThumbBorderColor = value; }
        }

        public Color ScrollBorderColor
        {
            get { return scrollBar.BorderColor; }
            set { scrollBar.BorderColor = value; }
        }

        public Color ScrollBackColor
        {
            get { return scrollBar.BackColor; }
            set { scrollBar.BackColor = value; }
        }

        // list modification methods
        public void Add(String caption, object value)
        {
            Add(caption, false, value);
        }

        /// <summary>
        /// Uses the text as both caption and value, so ItemClicked reports the text itself.
        /// </summary>
        public void Add(string text)
        {
            Add(text, false, text);
        }

        /// <summary>
        /// Appends an item at index officialCount. If a pooled control from before a Clear exists
        /// at that index it is reused; otherwise a new option is created, hooked to Item_MouseDown
        /// and added to Controls.
        /// </summary>
        public void Add(String caption, bool check, object value)
        {
            officialCount++;
            // After the increment this holds only when no pooled control is left at the new index.
            if (officialCount - list.Count >= 1)
            {
                CustomOption option = new CustomOption();
                option.MouseDown += new MouseEventHandler(Item_MouseDown);
                list.Add(new ControlItem(option));
                Controls.Add(option);
            }

            // update the control item
            ControlItem controlItem = list[officialCount - 1] as ControlItem;
            controlItem.Caption = caption;
            controlItem.Value = value;
            controlItem.Control.Checked = check;

            // With Minimum 0 the scroll range covers officialCount values, and with ViewSize equal
            // to rows the largest start row keeps the last page full; 12 items and 5 rows allow
            // start rows 0 to 7.
            scrollBar.Maximum = officialCount - 1;

            if (updating == false)
            {
                arrange();
            }
        }

        /// <summary>
        /// Must be paired with EndUpdate; until then the list neither lays out its options nor
        /// paints its frame.
        /// </summary>
        public void StartUpdate()
        {
            updating = true;
            SuspendLayout();
        }

        public void EndUpdate()
        {
            updating = false;
            ResumeLayout(false);
            arrange();
            Invalidate();
        }

        /// <summary>
        /// Returns a new ListItem copied from the entry, so changing it does not change the list;
        /// an index outside 0..Count-1 yields a ListItem with Checked false, an empty Caption and a
        /// null Value.
        /// </summary>
        public ListItem this[int index]
        {
            get
            {
                ListItem item = new ListItem();
                if (index >= 0 && index < officialCount)
                {
                    item.Checked = (list[index] as ControlItem).Control.Checked;
                    item.Caption = (list[index] as ControlItem).Caption;
                    item.Value = (list[index] as ControlItem).Value;
                }
                return item;
            }
        }

        /// <summary>
        /// Only the first officialCount controls change; pooled controls past the end keep their
        /// state until Add sets Checked again.
        /// </summary>
        public void SetAllChecks(bool value)
        {
            for (int i = 0; i < officialCount; i++)
            {
                (list[i] as ControlItem).Control.Checked = value;
            }

            if (updating == false)
            {
                Invalidate();
            }
        }

        public int Total
        {
            get { return officialCount; }
        }

        public int Count
        {
            get { return officialCount; }
        }

        /// <summary>
        /// Keeps every pooled control and only hides it through arrange. For a view of one row or
        /// more, Maximum 0 leaves nothing to scroll, so the bar drops its Value to 0 and startRow
        /// follows through ValueChanged.
        /// </summary>
        public void Clear()
        {
            officialCount = 0;
            scrollBar.Maximum = 0;
            if (updating == false)
            {
                arrange();
                Invalidate();
            }
        }

        /// <summary>
        /// Also sets the scroll bar's border so both frames match, whereas ScrollBorderColor
        /// changes only the bar's.
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    scrollBar.BorderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Rows is also the scroll bar's page size, so a click on the track moves by a whole page.
        /// A value below 1 makes arrange skip row layout.
        /// </summary>
        public int Rows
        {
            get { return rows; }
            set
            {
                if (rows != value)
                {
                    rows = value;
                    scrollBar.ViewSize = value;
                    arrange();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Finds the entry whose control sent the event by a linear search that stops at the first
        /// non-null value; value stays null when no entry matches.
        /// </summary>
        private void Item_MouseDown(object obj, MouseEventArgs e)
        {
            int i = 0;
            ControlItem item;
            object value = null;
            while (i < list.Count && value == null)
            {
                item = list[i] as ControlItem;
                if ((object)item.Control == obj)
                {
                    value = item.Value;
                }
                i++;
            }
            ItemClicked?.Invoke(value, e);
        }

        /// <summary>
        /// Binds one pooled CustomOption to the caption and value it currently shows; Caption
        /// reaches the control's Text only in arrange.
        /// </summary>
        private class ControlItem
        {
            public string Caption;
            public CustomOption Control;
            public object Value;

            public ControlItem(string caption, CustomOption control, object value)
            {
                Caption = caption;
                Control = control;
                Value = value;
            }

            public ControlItem(CustomOption control)
            {
                Caption = "";
                Control = control;
                Value = "";
            }
        }

        /// <summary>
        /// Detached snapshot of one entry, as returned by the indexer.
        /// </summary>
        public class ListItem
        {
            public bool Checked;
            public string Caption;
            public object Value;

            public ListItem()
            {
                Checked = false;
                Caption = "";
                Value = null;
            }
        }

        /// <summary>
        /// Only clears the background and frames the control; the options paint themselves as child
        /// controls.
        /// </summary>
        private void CustomControlStack_Paint(object sender, PaintEventArgs e)
        {
            if (updating == false)
            {
                draw(e.Graphics);
            }
        }

        private void CustomControlStack_Resize(object sender, EventArgs e)
        {
            if (updating == false)
            {
                arrange();
                Invalidate();
            }
        }

        /// <summary>
        /// The frame is drawn at Width-1 and Height-1 so its right and bottom edges fall inside the
        /// client area.
        /// </summary>
        private void draw(Graphics g)
        {
            Pen borderPen = new Pen(borderColor);
            g.Clear(BackColor);
            g.DrawRectangle(borderPen, 0, 0, Width-1, Height-1);
        }

        /// <summary>
        /// Places the scroll bar and sizes the window of rows. Any option before startRow, after
        /// startRow+rows-1, or at or past officialCount is hidden.
        /// </summary>
        private void arrange()
        {
            SuspendLayout();
            int width;
            int left;
            int heightPer;
            int top;
            int end;
            int i;
            ControlItem item;

            // scroll bar length
            if (officialCount > rows)
            {
                scrollBar.Height = Height;
                scrollBar.ViewSize = rows;
                scrollBar.Visible = true;

                // With right-to-left layout the bar sits at the left edge and the options start
                // after it; otherwise it sits at the right edge.
                switch (RightToLeft)
                {
                    case RightToLeft.Yes:
                        scrollBar.Location = new Point(0, 0);
                        left = scrollBar.Width + Padding.Left;
                        break;
                    default:
                    case RightToLeft.No:
                        scrollBar.Location = new Point(Width - scrollBar.Width, 0);
                        left = Padding.Left;
                        break;
                }
                // The options take the width left after the bar and both paddings, e.g. 269 - 28 -
                // 8 = 233 at the designer size.
                width = Width - scrollBar.Width - Padding.Horizontal;
            }
            else
            {
                scrollBar.Visible = false;
                left = Padding.Left;
                width = Width - Padding.Horizontal;
            }

            // calculate position of controls
            if (rows >= 1)
            {
                // Each row gets an equal share of the inner height after one leading gap, minus
                // its own trailing gap. At Height 226 with 4-pixel padding, 4-pixel spacing and 5
                // rows: (226 - 8 - 4) / 5 = 42, less 4 gives 38, and rows start 42 pixels apart.
                heightPer = ((this.Height - this.Padding.Vertical - spacing) / rows) - spacing;
                end = startRow + rows - 1;
                top = Padding.Top;
                for (i = 0; i < list.Count; i++)
                {
                    item = list[i] as ControlItem;
                    if (i < startRow || i > end || i > (officialCount-1))
                    {
                        item.Control.Visible = false;
                    }
                    else
                    {
                        // Visual settings are re-applied on every layout, which is how colour,
                        // font, mode and icon changes reach the options.
                        item.Control.BackColor = BackColor;
                        item.Control.ForeColor = ForeColor;
                        item.Control.UncheckedBackColor = BackColor;
                        item.Control.UncheckedBorderColor = borderColor;
                        item.Control.CheckedBackColor = checkedBackColor;
                        item.Control.CheckedBorderColor = checkedBorderColor;
                        item.Control.CheckmarkColor = checkmarkColor;
                        item.Control.Text = item.Caption;
                        item.Control.Font = this.Font;
                        item.Control.Icon = icon;
                        item.Control.ShowCheckMark = ShowCheckMark;
                        item.Control.Mode = Mode;
                        item.Control.Location = new Point(left, top);
                        item.Control.Size = new Size(width, heightPer);
                        item.Control.Visible = true;
                        top += (heightPer + this.spacing);
                    }
                }
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// Scrolling moves the first visible row to the bar's Value; during an update only startRow
        /// is recorded, and EndUpdate lays out later.
        /// </summary>
        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            startRow = scrollBar.Value;
            if (updating == false)
            {
                arrange();
                Invalidate();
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

        /// <summary>
        /// The scroll bar starts 28 pixels wide with view size 1; arrange later stretches it to
        /// full height and sets its view size to Rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.scrollBar = new CustomVerticalScroll();
            this.SuspendLayout();
            // 
            // scrollBar
            // 
            this.scrollBar.ArrowColor = SystemColors.ControlDark;
            this.scrollBar.BorderColor = SystemColors.ControlDark;
            this.scrollBar.Location = new Point(216, 24);
            this.scrollBar.Maximum = 10;
            this.scrollBar.Minimum = 0;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Padding = new Padding(6);
            this.scrollBar.Size = new Size(28, 176);
            this.scrollBar.SmallChange = 1;
            this.scrollBar.TabIndex = 0;
            this.scrollBar.ThumbBackColor = SystemColors.Highlight;
            this.scrollBar.ThumbBorderColor = SystemColors.ControlDark;
            this.scrollBar.Value = 0;
            this.scrollBar.ViewSize = 1;
            this.scrollBar.ValueChanged += new EventHandler(this.scrollBar_ValueChanged);
            // 
            // CustomOptionList
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.scrollBar);
            this.DoubleBuffered = true;
            this.Name = "CustomOptionList";
            this.Size = new Size(269, 226);
            this.Paint += new PaintEventHandler(this.CustomControlStack_Paint);
            this.Resize += new EventHandler(this.CustomControlStack_Resize);
            this.ResumeLayout(false);
        }
    }
}
