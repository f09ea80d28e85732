/*
 * Shows an image of variables drawn by GUI.VariableWatch, with a toolbar for columns, stack,
 * labels and zoom, and a custom vertical scroll bar beside it. The renderer hands each new image
 * to ContentUpdated, which also fits the scroll bar to the row count; user scrolling flows back
 * the other way by writing StartRow. A nesting counter marks updates the form makes to its own
 * controls, so the events they raise are not handled as user input. While a program runs or is
 * paused, a timer asks the renderer to refresh every 100 ms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Flowgorithm.GUI;

namespace Flowgorithm
{
    internal partial class VariableWatchForm : Form, IViewScreen
    {
        /// <summary>
        /// True only inside the constructor, so Resize raised while the designer code and
        /// ApplySettings size the form is ignored by the Resize handler.
        /// </summary>
        bool isInitializing;
        /// <summary>
        /// Nesting depth of form-made updates; each setWorking(true) must be matched by a
        /// setWorking(false), and any nonzero depth counts as working.
        /// </summary>
        int isWorkingLevel = 0;
        private void setWorking(bool working)
        {
            isWorkingLevel += working ? 1 : -1;
        }
        private bool isWorking
        {
            get
            {
                // Clamps the depth so an extra setWorking(false) cannot leave it negative, which
                // would otherwise read as working from then on.
                if (isWorkingLevel < 0) isWorkingLevel = 0;
                return isWorkingLevel != 0 || isInitializing;
            }
        }

        public VariableWatchForm()
        {
            isInitializing = true;
            InitializeComponent();
            MouseWheel += VariableWatcher_MouseWheel;
            ApplySettings();
            btnColumns.BackgroundImageLayout = ImageLayout.Center;
            btnShowStack.BackgroundImageLayout = ImageLayout.Center;
            isInitializing = false;
        }

        private void VariableWatcher_MouseWheel(object sender, MouseEventArgs e)
        {
            // Math.Sign turns any delta, such as 120 or -240, into one step, so each wheel event
            // moves one zoom level or one scroll step.
            int offset = Math.Sign(e.Delta);
            if (ContainsFocus && offset != 0)
            {
                if (controlPressed)
                {
                    GUI.VariableWatch.ZoomBy(offset);
                }
                else
                {
                    // Wheel up gives a positive offset, but scrolling up must lower the start row,
                    // hence the negation.
                    scrollBy(-offset);
                }
            }
        }

        private void scrollBy(int change)
        {
            try
            {
                // One step moves two SmallChange units; with SmallChange 1, a wheel notch down
                // adds 2 rows.
                int lines = change * vsVariables.SmallChange * 2;
                // Highest scroll value at which a full view still fits; with Maximum 19 and
                // ViewSize 5 it is 15.
                int max = vsVariables.Maximum - vsVariables.ViewSize + 1;
                // A disabled bar is left alone, but the zoom buttons are still refreshed below.
                if (vsVariables.Enabled)
                {
                    if (vsVariables.Value + lines < 0)
                    {
                        vsVariables.Value = 0;
                    }
                    else if (vsVariables.Value + lines > max)
                    {
                        vsVariables.Value = max;
                    }
                    else
                    {
                        // vsVariables_ValueChanged is the handler that passes the new value on to
                        // VariableWatch.StartRow.
                        vsVariables.Value = vsVariables.Value + lines;
                    }
                }
            }
            catch { }
            RefreshControls();
        }

        private void arrangeControls()
        {
            // Prep: determine set rectangles
            Rectangle leftRect;
            var contentRect = ClientRectangle;

            // The area below the toolbar goes to the picture, less the scroll bar's width, and the
            // bar sits at its right edge; with the designer sizes (342x336 client, 50-high
            // toolbar, 24-wide bar) the picture is 318x286 at (0,50) and the bar is at (318,50).
            leftRect = new Rectangle(
                contentRect.Left,
                tabStripMain.Bottom,
                contentRect.Width - vsVariables.Width,
                contentRect.Height - tabStripMain.Height
            );

            // Skipped when the client area is too small, for example when minimized, so no empty
            // size reaches the picture or the renderer.
            if (leftRect.Width >= 1 && leftRect.Height >= 1)
            {
                // Set variable watch
                picVariables.Location = new Point(leftRect.Left, leftRect.Top);
                picVariables.Size = new Size(leftRect.Width, leftRect.Height);

                // Set vertical scroll
                vsVariables.Location = new Point(leftRect.Right, leftRect.Top);
                vsVariables.Size = new Size(vsVariables.Width, leftRect.Height);

                // The renderer draws at this size, so each layout change also changes the image
                // size.
                VariableWatch.SetSize(picVariables.Size);
            }
        }

        private void VariableWatcher_Resize(object sender, EventArgs e)
        {
            if (!isWorking)
                arrangeControls();
        }
        public void ApplySettings()
        {
            // Font and scaling come first so that arrangeControls measures the scaled toolbar and
            // scroll bar.
            FormsApp.SetFontAndScale(this);
            arrangeControls();
            FormsApp.SetColors((Form)this);
            setupIcons();

            Text = Main.Translation.Get("Variable Watch", "Title");
            btnColumns.ToolTipText = Main.Translation.Get("Variable Watch", "Columns");
            btnShowStack.ToolTipText = Main.Translation.Get("Variable Watch", "Show Stack");
            btnShowLabels.ToolTipText = Main.Translation.Get("Variable Watch", "Show Labels");
            btnZoomIn.ToolTipText = Main.Translation.Get("Menu", "Zoom In");
            btnZoomOut.ToolTipText = Main.Translation.Get("Menu", "Zoom Out");
        }

        private void setupIcons()
        {
            btnColumns.Image = FormsApp.Icons["toolbar columns"];
            btnShowStack.Image = FormsApp.Icons["toolbar show stack"];
            btnShowLabels.Image = FormsApp.Icons["toolbar show labels"];
            btnZoomIn.Image = FormsApp.Icons["toolbar zoom in"];
            btnZoomOut.Image = FormsApp.Icons["toolbar zoom out"];
        }

        public void RefreshControls()
        {
            // Each zoom button is enabled only while one more step in its direction is allowed.
            btnZoomIn.Enabled = VariableWatch.CanZoom(1);
            btnZoomOut.Enabled = VariableWatch.CanZoom(-1);
        }

        private void VariableWatcher_Load(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked before Click fires, so after these initial states each
            // click handler reads the new state and copies it back to VariableWatch.
            btnShowLabels.Checked = VariableWatch.ShowLabels;
            btnShowStack.Checked = VariableWatch.ShowStack;
            btnColumns.Checked = VariableWatch.UseColumns;
            RefreshControls();
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            VariableWatch.ZoomBy(1);
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            VariableWatch.ZoomBy(-1);
        }

        private void btnColumns_Click(object sender, EventArgs e)
        {
            VariableWatch.UseColumns = btnColumns.Checked;
        }

        private void btnShowStack_Click(object sender, EventArgs e)
        {
            VariableWatch.ShowStack = btnShowStack.Checked;
        }

        private void btnShowLabels_Click(object sender, EventArgs e)
        {
            VariableWatch.ShowLabels = btnShowLabels.Checked;
        }

        private void VariableWatcher_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts are ignored during a form-made update; Ctrl with numpad plus or minus
            // zooms, Ctrl+0 resets, and Shift turns all of them off.
            if (!isWorking)
            {
                setWorking(true);
                if (e.Control && !e.Shift)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Add:
                            VariableWatch.ZoomBy(1);
                            break;
                        case Keys.NumPad0:
                        case Keys.D0:
                            VariableWatch.ZoomReset();
                            break;
                        case Keys.Subtract:
                            VariableWatch.ZoomBy(-1);
                            break;
                    }
                }
                setWorking(false);
            }
            // Recorded for every key event, since KeyPreview sends keys to the form first, so the
            // wheel handler knows whether Ctrl is held.
            controlPressed = e.Control;
        }

        private void VariableWatcher_KeyUp(object sender, KeyEventArgs e)
        {
            controlPressed = e.Control;
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            VariableWatch.Refresh();
        }

        private void vsVariables_ValueChanged(object sender, EventArgs e)
        {
            // Skipped when ContentUpdated set Value itself, so only user scrolling writes StartRow
            // and no update loop starts.
            if (!isWorking)
            {
                setWorking(true);
                GUI.VariableWatch.StartRow = vsVariables.Value;
                setWorking(false);
            }
        }

        private bool controlPressed = false;

        #region IViewScreen

        public void ContentUpdated(Image image)
        {
            picVariables.Image = image;
            // Marked as working so the Value assignment below does not write StartRow back.
            setWorking(true);
            vsVariables.ViewSize = VariableWatch.RowsPerScreen;
            vsVariables.SmallChange = 1;
            vsVariables.Minimum = 0;
            // Maximum is the last row index: with Count 20 and RowsPerScreen 5, Maximum is 19 and
            // scrolling stops at 15.
            vsVariables.Maximum = VariableWatch.Count - 1;
            vsVariables.Value = VariableWatch.StartRow;
            RefreshControls();
            setWorking(false);
        }

        public void NotifyRunState(ExecuteState state)
        {
            switch (state)
            {
                case ExecuteState.Running:
                case ExecuteState.Paused:
                    // Running and paused programs are polled every 100 ms; any other state stops
                    // the timer and refreshes once, so the final values stay shown.
                    timerUpdate.Interval = 100;
                    timerUpdate.Enabled = true;
                    break;
                default:
                    timerUpdate.Enabled = false;
                    VariableWatch.Refresh();
                    break;
            }
        }

        public void Display(bool bringToFront, Point location, Size size)
        {
            // Sets the exact bounds first; the overload below keeps the current bounds and only
            // restores a minimized or maximized window.
            FormsApp.ResizeWindowExact(this, location, size);
            WindowState = FormWindowState.Normal;
            Show();
            if (bringToFront)
                BringToFront();
        }
        public void Display(bool bringToFront)
        {
            if (WindowState != FormWindowState.Normal)
                WindowState = FormWindowState.Normal;
            Show();
            if (bringToFront)
                BringToFront();
        }

        public void MakeActive()
        {
            Activate();
        }

        void IViewScreen.BringToFront()
        {
            BringToFront();
        }
        Size IViewScreen.Size
        {
            get { return Size; }
        }
        Point IViewScreen.Location
        {
            get { return Location; }
        }

        #endregion

        private void VariableWatchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reports the close to GUI under WindowID.VariableWatch.
            GUI.NotifyClose(WindowID.VariableWatch);
        }
    }
}
