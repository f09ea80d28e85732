using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace Flowgorithm
{
	public class VariableWatcher : Form
	{
		#region Fields
		/// <summary>
		/// Nesting count of batch operations; while above zero, resize, scroll and key handling
		/// skip their own redraws.
		/// </summary>
		int isWorkingLevel;
		bool isInitializing;
		
		// font settings
		readonly int[] FontSize = new int[] { 4, 5, 6, 7, 8, 9, 10, 12, 14, 16, 18, 20, 24, 26, 28, 32 }; // allowable font sizes
		/// <summary>
		/// Index 5 is 9 pt in FontSize.
		/// </summary>
		readonly int DefaultFontIndex = 5; // index of default font
		int fontIndex; // current font size
		
		// display
		bool useColumns;
		bool useName;

		// interrupts
		public bool controlPressed;

		// controls
		private System.ComponentModel.IContainer components = null;
		private PictureBox picVariables;
		private ToolStrip tabStripMain;
		private ToolStripButton btnZoomIn;
		private ToolStripButton btnZoomOut;
		private VScrollBar vsVariables;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton btnColumns;
		private PictureBox picName;
		private ToolStripButton btnShowName;
		#endregion
		
		#region Form Implementation
		public void Display(bool bringToFront, FormsApp.WindowPosition position, Form focus)
		{
			// Display swallows any exception, so a failure to restore, position or show leaves the
			// window as it was.
			try
			{
				// restore if it is minimized.  Pretty rare case
				if (this.WindowState == FormWindowState.Minimized)
					this.WindowState = FormWindowState.Normal;
				
				
				// The window is positioned before Show, so it appears at its final place.
				FormsApp.PositionWindow(this, position, focus);
				
				
				// make sure the window is showing
				Show();
				
				// bring to front if needed
				if (bringToFront)
					BringToFront();
			}
			catch
			{
			}
		}
		#endregion
		
		#region Text Format
		public Vector.TextFormat getFormat(bool center)
		{
			return new Vector.TextFormat(center, true, true, false);
		}
		#endregion

		#region Construction and De-Construction //vari watch
		public VariableWatcher()
		{
			// Set before InitializeComponent so Resize events raised while controls are built and
			// the window is positioned don't call Redraw on a half-built form.
			isInitializing = true;
			isWorkingLevel = 0;
			InitializeComponent();
			// MouseWheel is not wired in the designer code, so it is subscribed here.
			this.MouseWheel += new MouseEventHandler(OnMouseWheel);
			ApplySettings();
			
			// set the initial font size
			fontIndex = DefaultFontIndex;
			
			// set initial position
			FormsApp.PositionWindow(this, FormsApp.WindowPosition.RightOfCaller);

			// fix the problem about the transparent background color not being respected.
			btnColumns.BackgroundImageLayout = ImageLayout.Center;
			btnShowName.BackgroundImageLayout = ImageLayout.Center;
			
			// show defaults
			useColumns = true;
			useName = true;

			// Cleared only after the display defaults are set, so the first real draw sees them.
			isInitializing = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Actions
		private void OnMouseWheel(Object sender, MouseEventArgs e)
		{
			// Only the direction of the wheel is used, so one notch (delta 120) gives one zoom
			// step or one scroll step.
			int delta = Math.Sign(e.Delta);
			if ((this.ContainsFocus) && (delta != 0))
			{
				// controlPressed is kept by the key handlers, because the wheel event does not
				// report modifier keys here.
				if (controlPressed)
					zoomBy(delta);
				else
					scrollBy(-1 * delta);
			}
		}

		/// <summary>
		/// change is in wheel steps; with SmallChange at 8 each step moves 16 pixels, and a
		/// positive change moves down.
		/// </summary>
		private void scrollBy(int change)
		{
			try
			{
				// scroll by twice the small change
				int move = change * vsVariables.SmallChange * 2;

				// calculate upper bounds--the last page is not necessarily as long as the other pages
				int bound = vsVariables.Maximum - vsVariables.LargeChange;

				// move the scrollbar within bounds
				if (vsVariables.Enabled)
				{
					// Clamps to 0..Maximum-LargeChange, e.g. TotalHeight 500 and view height 200
					// give a top offset of at most 300.
					if (vsVariables.Value + move < 0)
						vsVariables.Value = 0;
					else if (vsVariables.Value + move > bound)
						vsVariables.Value = bound;
					else
						vsVariables.Value += move;
				}
			}
			catch { }

			// Runs even if setting the scroll value threw, so the view still redraws.
			RefreshControls();
		}
		#endregion

		#region Render
		private void updateDisplay()
		{
			// update the display based on the current program status and any pending changes
			// draw the main function
			
			// full client area
			Rectangle rectClient = this.ClientRectangle;
			// The area below the tool strip, minus the scroll bar width on the right.
			Rectangle rectMain = new Rectangle(rectClient.Left, tabStripMain.Bottom, rectClient.Width - vsVariables.Width, rectClient.Height - tabStripMain.Height);

			// if the client area is too small, don't bother drawing it
			if ((rectMain.Width >= 1) && (rectMain.Height >= 1))
			{
				// first, show the function caption if needed
				if (showFunctionName())
				{
					// The header's height comes from the caption bitmap, so it grows with the zoom
					// font.
					Image img = renderFunctionName(rectMain.Width);
					picName.Image = img;
					picName.Size = img.Size;
					picName.Visible = true;
					picVariables.Location = new Point(rectMain.Left, picName.Bottom );
					picVariables.Size = new Size(rectMain.Width, rectMain.Height - picName.Height );
				}
				else
				{
					picName.Visible = false;
					picVariables.Location = new Point(rectMain.Left, rectMain.Top);
					picVariables.Size = new Size(rectMain.Width, rectMain.Height);
				}
				// next, show the vertical scroll bar
				vsVariables.Location = new Point(rectMain.Right, rectMain.Top);
				vsVariables.Size = new Size(vsVariables.Width, rectMain.Height);

				// last, draw the variables
				drawVariables();
			}
		}

		// handle resize event
		private void VariableWatcher_Resize(object sender, EventArgs e)
		{
			// redraw the functions unless currently in the middle of another operation
			if (!isWorking)
				Redraw();
		}

		// draw the variables
		private void drawVariables()
		{
			// draw the visible variables on the screen image
			Main.VariableView.SetDimensions(vsVariables.Value, picVariables.Width, picVariables.Height);

			// use columns?
			Main.VariableView.UseColumns = useColumns;

			// set the current font
			Main.VariableView.Font = FormsApp.FontGUI(FontSize[fontIndex]);

			// make the variable view redraw itself
			Main.VariableView.Refresh();
			picVariables.Image = Main.VariableView.Image;
			// next, adjust the settings on the scroll bar
			if (Main.VariableView.TotalHeight > picVariables.Height )
			{
				// One page is the visible height and Maximum is the full content height, so the
				// thumb size matches the visible share.
				vsVariables.Enabled = true;
				vsVariables.LargeChange = picVariables.Height;
				vsVariables.SmallChange = 8;
				vsVariables.Minimum = 0;
				vsVariables.Maximum = Main.VariableView.TotalHeight;
				
				// is the current value greater than the max value now possible?
				if (vsVariables.Value > Main.VariableView.TotalHeight)
					vsVariables.Value = 0;
			}
			else
			{
				// Everything fits, so scroll back to the top before disabling the bar.
				bool wasScrolled = vsVariables.Value != 0;
				vsVariables.Value = 0;
				vsVariables.Enabled = false;
				// the image was drawn with the old offset, so draw it again from the top
				if (wasScrolled)
				{
					drawVariables();
					return;
				}
			}

			// add a border on the top and left & bottom if needed
			MainGraphics.DrawBorder(picVariables.Image, Color.DarkGray, true, false, true, false);
		}
		#endregion
	    
        #region Render icons

		// display the name of the function in a nice title bar
		private System.Drawing.Bitmap renderFunctionName(int width)
		{
			// determine the name of the function and the width
			Font font = FormsApp.FontGUI(FontSize[fontIndex]);

			// caption style
			Flowchart.Style headerColor = Main.ColorScheme["header"];

			// function name
			string caption = functionCaption(Main.Program.CurrentFunction);
			// drawing the caption
			Vector.Drawing drwCaption = new Vector.Drawing(font);

            // convert from exact pixels to map units
			int iWidth = drwCaption.PixelsToUnits(width);
			
			// works for height, but not for width since it automatically scales widths
			Rectangle destination = new Rectangle(0, 0, iWidth, 4);
            
            // add to drawing
			drwCaption.Add(new Vector.Caption(caption, destination, headerColor.TextColor, headerColor.FillColor, getFormat(true)));

			// now determine the best height
			
			Bitmap captionImage = drwCaption.Create();


            // create the image
			Bitmap img = new Bitmap(width, captionImage.Height);
			Graphics g = Graphics.FromImage(img);

			// fill with proper color
			g.Clear(headerColor.FillColor);

			// draw the text
			g.DrawImage(captionImage, (width - (captionImage.Width)) / 2, 0);
			
			// add a border
			MainGraphics.DrawBorder(img, headerColor.BorderColor);
			return img;
		}
		#endregion
		
		#region Controls

		// update the setting for the entire control set (no need to re-position since none of these change size)
		public void ApplySettings()
		{
			// set the caption
            FormsApp.SetFontAndScale(this);
			setupIcons();

			this.Text = Main.Translation.Get("Variable Watch", "Title");
			btnColumns.ToolTipText = Main.Translation.Get("Variable Watch", "Columns");
			btnShowName.ToolTipText = Main.Translation.Get("Variable Watch", "Function Name");
			btnZoomIn.ToolTipText = Main.Translation.Get("Menu", "Zoom In");
			btnZoomOut.ToolTipText = Main.Translation.Get("Menu", "Zoom Out");
			
		}

		// set icons based on current color scheme
		private void setupIcons()
		{
			btnColumns.Image = FormsApp.Icons["toolbar columns"];
			btnShowName.Image = FormsApp.Icons["toolbar show name"];
			btnZoomIn.Image = FormsApp.Icons["toolbar zoom in"];
			btnZoomOut.Image = FormsApp.Icons["toolbar zoom out"];
		}

		// update the display of the various controls per the current settings
		public void RefreshControls()
		{
			// zoom buttons
			btnZoomIn.Enabled = fontIndex < FontSize.GetUpperBound(0);
			btnZoomOut.Enabled = fontIndex > FontSize.GetLowerBound(0);

			// enable/disable buttons
			btnColumns.BackgroundImage = (useColumns) ? FormsApp.Icons["toolbar checked background"] : null;
			btnShowName.BackgroundImage = (useName) ? FormsApp.Icons["toolbar checked background"] : null;

			// redraw the display
			updateDisplay();
		}

		// redraw the control with a new appearance
		public void Redraw()
		{
			// redraw the display
			updateDisplay();
		}

		// handle control interaction
		private void zoomBy(int delta)
		{
			// zoom to a new size based on the delta
			zoomTo(fontIndex + delta);
		}

		/// <summary>
		/// Clamps to the FontSize range, e.g. index 16 becomes 15 (32 pt) and -1 becomes 0 (4 pt);
		/// RefreshControls then updates which zoom buttons are enabled.
		/// </summary>
		private void zoomTo(int index)
		{
			// zoom to a new size based on index
			fontIndex = index;
			if (fontIndex < 0)
				fontIndex = 0;
			if (fontIndex > (FontSize.Length - 1))
				fontIndex = (FontSize.Length - 1);
			RefreshControls();
		}
		#endregion
		
		#region Other Subs

		private void VariableWatcher_Load(System.Object sender, System.EventArgs e)
		{
			RefreshControls();
		}
		/// <summary>
		/// The header is hidden when there is no current function, even if useName is on.
		/// </summary>
		private bool showFunctionName()
		{
			return useName && functionCaption(Main.Program.CurrentFunction) != "";
		}

		private void btnZoomIn_Click(object sender, EventArgs e)
		{
			zoomBy(1);
		}

		private void btnZoomOut_Click(object sender, EventArgs e)
		{
			zoomBy(-1);
		}

		private void vsVariables_Scroll(object sender, ScrollEventArgs e)
		{
			// redraw the variables
			if (!isWorking)
				drawVariables();
		}

		private void btnColumns_Click(object sender, EventArgs e)
		{
			useColumns = !useColumns;
			RefreshControls();
		}

		private void btnShowName_Click(object sender, EventArgs e)
		{
			useName = !useName;
			RefreshControls();
		}

		private void btnDarkTheme_Click(object sender, EventArgs e)
		{
			Redraw();
		}
		#endregion

		#region Utility Methods

		// return a caption for the function in a team-friendly way
		private string functionCaption(Stm.Function func)
		{
			// No current function gives an empty caption, which hides the header.
			if (func == null)
				return "";
			else if (func.IsMain)
				return Main.Translation.Get("Name", "Main");
			else
				return func.Name;
		}
		#endregion

		#region Keys
		/// <summary>
		/// KeyPreview is on, so the form sees these keys before its child controls do.
		/// </summary>
		private void VariableWatcher_KeyDown(object sender, KeyEventArgs e)
		{
			if (!isWorking)
			{
				// Zoom calls redraw directly; the count only blocks other handlers while a key is
				// handled.
				setWorking(true);

				// current zoom
				if ((e.Control) && (!e.Shift))
				{
					switch (e.KeyCode)
					{
						case Keys.Subtract:
							zoomBy(-1);
							break;
						case Keys.Add:
							zoomBy(1);
							break;
						case Keys.D0:
						case Keys.NumPad0:
							zoomTo(DefaultFontIndex);
							break;
					}
				}

				setWorking(false);
			}

			// save last status of control key
			controlPressed = e.Control;
		}

		private void VariableWatcher_KeyUp(object sender, KeyEventArgs e)
		{
			// save last status of control key
			controlPressed = e.Control;
		}
		#endregion

		#region Working Status
		// sometimes we want multiple operations to be taken care of without re-drawing after each one
		// rather than pass a parameter, we'll just "count" the requests
		private bool isWorking
		{
			get
			{
				// Clamps a count driven negative by an unmatched setWorking(false), so the next
				// setWorking(true) still makes the form busy.
				if (isWorkingLevel < 0)
					isWorkingLevel = 0;
				return ((isWorkingLevel > 0) || (isInitializing));
			}
		}

		// set the state internally
		private void setWorking(bool working)
		{
			if (working)
				isWorkingLevel++;
			else
				isWorkingLevel--;
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariableWatcher));
			this.picVariables = new System.Windows.Forms.PictureBox();
			this.tabStripMain = new System.Windows.Forms.ToolStrip();
			this.btnColumns = new System.Windows.Forms.ToolStripButton();
			this.btnShowName = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
			this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
			this.vsVariables = new System.Windows.Forms.VScrollBar();
			this.picName = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picVariables)).BeginInit();
			this.tabStripMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picName)).BeginInit();
			this.SuspendLayout();
			// 
			// picVariables
			// 
			this.picVariables.BackColor = System.Drawing.Color.White;
			this.picVariables.Location = new System.Drawing.Point(0, 92);
			this.picVariables.Margin = new System.Windows.Forms.Padding(4);
			this.picVariables.Name = "picVariables";
			this.picVariables.Size = new System.Drawing.Size(200, 160);
			this.picVariables.TabIndex = 6;
			this.picVariables.TabStop = false;
			// 
			// tabStripMain
			// 
			this.tabStripMain.AutoSize = false;
			this.tabStripMain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tabStripMain.ImageScalingSize = new System.Drawing.Size(0, 0);
			this.tabStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnColumns,
			this.btnShowName,
			this.toolStripSeparator1,
			this.btnZoomIn,
			this.btnZoomOut});
			this.tabStripMain.Location = new System.Drawing.Point(3, 2);
			this.tabStripMain.Name = "tabStripMain";
			this.tabStripMain.Padding = new System.Windows.Forms.Padding(11, 5, 5, 5);
			this.tabStripMain.Size = new System.Drawing.Size(221, 50);
			this.tabStripMain.TabIndex = 8;
			// 
			// btnColumns
			// 
			this.btnColumns.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnColumns.Image = global::Flowgorithm.Properties.Resources.Placeholder;
			this.btnColumns.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnColumns.Margin = new System.Windows.Forms.Padding(2);
			this.btnColumns.Name = "btnColumns";
			this.btnColumns.Size = new System.Drawing.Size(36, 36);
			this.btnColumns.Text = "Columns";
			this.btnColumns.Click += new System.EventHandler(this.btnColumns_Click);
			// 
			// btnShowName
			// 
			this.btnShowName.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnShowName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnShowName.Image = global::Flowgorithm.Properties.Resources.Placeholder;
			this.btnShowName.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnShowName.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnShowName.Margin = new System.Windows.Forms.Padding(2);
			this.btnShowName.Name = "btnShowName";
			this.btnShowName.Size = new System.Drawing.Size(36, 36);
			this.btnShowName.Text = "Columns";
			this.btnShowName.Click += new System.EventHandler(this.btnShowName_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnZoomIn.Image = global::Flowgorithm.Properties.Resources.Placeholder;
			this.btnZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnZoomIn.Margin = new System.Windows.Forms.Padding(2);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(36, 36);
			this.btnZoomIn.Text = "Zoom In";
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnZoomOut.Image = global::Flowgorithm.Properties.Resources.Placeholder;
			this.btnZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnZoomOut.Margin = new System.Windows.Forms.Padding(2);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(36, 36);
			this.btnZoomOut.Text = "Zoom Out";
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// vsVariables
			// 
			this.vsVariables.Location = new System.Drawing.Point(200, 52);
			this.vsVariables.Name = "vsVariables";
			this.vsVariables.Size = new System.Drawing.Size(24, 200);
			this.vsVariables.TabIndex = 9;
			this.vsVariables.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vsVariables_Scroll);
			// 
			// picName
			// 
			this.picName.BackColor = System.Drawing.Color.White;
			this.picName.Location = new System.Drawing.Point(0, 52);
			this.picName.Margin = new System.Windows.Forms.Padding(4);
			this.picName.Name = "picName";
			this.picName.Size = new System.Drawing.Size(200, 39);
			this.picName.TabIndex = 10;
			this.picName.TabStop = false;
			// 
			// VariableWatcher
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(227, 269);
			this.Controls.Add(this.picName);
			this.Controls.Add(this.vsVariables);
			this.Controls.Add(this.tabStripMain);
			this.Controls.Add(this.picVariables);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "VariableWatcher";
			this.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Variable Watch";
			this.Load += new System.EventHandler(this.VariableWatcher_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VariableWatcher_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VariableWatcher_KeyUp);
			this.Resize += new System.EventHandler(this.VariableWatcher_Resize);
			((System.ComponentModel.ISupportInitialize)(this.picVariables)).EndInit();
			this.tabStripMain.ResumeLayout(false);
			this.tabStripMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picName)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
