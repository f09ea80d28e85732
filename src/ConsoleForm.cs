/*
 * Shows a running program's console: GUI.Console draws its lines into an image that arrives
 * through ContentUpdated and fills a picture box beside a scroll bar, while a text box and Enter
 * button collect input. RefreshControls keeps the form in step with the run, switching between
 * input and output mode from GUI.WaitForInput and GUI.IsRunning. btnEnter_Click hands the typed
 * text to GUI.Console.Submit and then resumes the run with GUI.Continue. arrangeControls places
 * every control and tells GUI.Console the drawing size. A nesting counter stops scroll-bar values
 * set by code from being passed back as user scrolls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Flowgorithm
{

	internal class ConsoleForm : Form, GUI.IViewScreen
	{
		private TextBox txtInput;
		private Button btnEnter;
		private PictureBox picMessages;
		private VScrollBar vsMessages;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel lblPrompt;
		private ToolStripButton btnZoomIn;
		private ToolStripButton btnZoomOut;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton btnChatStyle;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton btnRun;
		private ToolStripButton btnStep;
		private ToolStripButton btnPause;
		private ToolStripButton btnHalt;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton btnSave;
		private ToolStripButton btnCopy;
		private ToolStripButton btnClear;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton btnVariables;
		private ToolStrip tabStripMain;
		private ToolStripButton btnLayoutWindows;
		private ToolStripButton btnShowBreakpoints;

		/// <summary>
		/// True while the text box and Enter button accept input; only setModeInput and
		/// setModeOutput change it, and closing the form while it is set halts the run.
		/// </summary>
		private bool inputMode;

		/// <summary>
		/// Makes isWorking report true until the constructor ends, so Resize events raised while
		/// controls are created and scaled skip arrangeControls.
		/// </summary>
		private bool isInitializing;
		/// <summary>
		/// Raised and lowered in pairs by setWorking; any nonzero value makes isWorking true, which
		/// blocks Resize layout and scroll-bar feedback.
		/// </summary>
		private int isWorkingLevel;

		#region Constructors and Dispose
		public ConsoleForm()
		{
			isInitializing = true;
			isWorkingLevel = 0;

			// ApplySettings must follow InitializeComponent because it scales, places and labels
			// the controls created here.
			InitializeComponent();

			ApplySettings();

			//Register Events
			this.MouseWheel +=new MouseEventHandler(ScreenForm_MouseWheel);
			this.FormClosed += (sender, e) => GUI.NotifyClose(GUI.WindowID.Console);

			// With AutoSize off, the text box keeps the height arrangeControls gives it, which is
			// the Enter button's height.
			txtInput.AutoSize = false;
			txtInput.Enabled = false;

			inputMode = false;
			btnEnter.Enabled = false;
			lblPrompt.Text = "";
			lblPrompt.Image = null;

			txtInput.BorderStyle = BorderStyle.Fixed3D;

			btnChatStyle.BackgroundImageLayout = ImageLayout.Center;
			btnShowBreakpoints.BackgroundImageLayout = ImageLayout.Center;

			vsMessages.Minimum = 0;
			// With LargeChange 1, Value can reach Maximum, so each step is one line: Count 5 gives
			// Maximum 4, and the last line is reachable.
			vsMessages.LargeChange = 1;

			isInitializing = false;
		}
		#endregion

		#region Method: Display
		/// <summary>
		/// Places and sizes the window first, then restores it and shows it through the other
		/// overload.
		/// </summary>
		public void Display(bool bringToFront, Point location, Size size)
		{
			FormsApp.ResizeWindowExact(this, location, size);
			WindowState = FormWindowState.Normal;
			Display(bringToFront);
		}
		public void Display(bool bringToFront)
		{
			// A minimized window is restored before Show; any exception from showing or raising
			// the window is swallowed.
			try
			{
				if (this.WindowState == FormWindowState.Minimized)
					this.WindowState = FormWindowState.Normal;

				this.Show();

				if (bringToFront)
					this.BringToFront();

			} catch {}
		}

		public void MakeActive()
		{
			Activate();
		}
		#endregion

		#region Events
		/// <summary>
		/// Each wheel event moves one line, whatever the size of Delta; a negative Delta moves
		/// toward Maximum. Setting Value raises ValueChanged, which passes the index to
		/// GUI.Console.
		/// </summary>
		private void ScreenForm_MouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta < 0 && vsMessages.Value < vsMessages.Maximum)
				vsMessages.Value++;
			if (e.Delta > 0 && vsMessages.Value> 0)
				vsMessages.Value--;
		}
		#endregion

		/// <summary>
		/// Can run again after settings change; layout runs after the font and scale are set
		/// because it uses the scaled control heights.
		/// </summary>
		public void ApplySettings()
		{
			FormsApp.SetFontAndScale(this);
			FormsApp.SetColors((Form)this);

			arrangeControls();

			setupIcons();

			txtInput.RightToLeft = FormsApp.TextRightToLeft;

			Text = Main.Translation.Get("Console", "Title");

			btnEnter.Text = Main.Translation.Get("Console", "Enter Button");
			btnChatStyle.ToolTipText = Main.Translation.Get("Console", "Chat Bubbles");
			btnClear.ToolTipText = Main.Translation.Get("Console", "Clear");
			btnShowBreakpoints.ToolTipText = Main.Translation.Get("Console", "Show Breakpoints");

			btnSave.ToolTipText = Main.Translation.Get("Menu", "Save");
			btnCopy.ToolTipText = Main.Translation.Get("Menu", "Copy");
			btnZoomIn.ToolTipText = Main.Translation.Get("Menu", "Zoom In");
			btnZoomOut.ToolTipText = Main.Translation.Get("Menu", "Zoom Out");
			btnRun.ToolTipText = Main.Translation.Get("Menu", "Run");
			btnStep.ToolTipText = Main.Translation.Get("Menu", "Step");
			btnPause.ToolTipText = Main.Translation.Get("Menu", "Pause");
			btnHalt.ToolTipText = Main.Translation.Get("Menu", "Stop");
			btnVariables.ToolTipText = Main.Translation.Get("Menu", "Show Variable Watch");
		}

		private void setupIcons()
		{
			btnZoomIn.Image = FormsApp.Icons["toolbar zoom in"];
			btnZoomOut.Image = FormsApp.Icons["toolbar zoom out"];
			btnChatStyle.Image = FormsApp.Icons["toolbar chat bubbles"];
			btnShowBreakpoints.Image = FormsApp.Icons["toolbar show breakpoints"];
			btnRun.Image = FormsApp.Icons["toolbar play"];
			btnStep.Image = FormsApp.Icons["toolbar step"];
			btnPause.Image = FormsApp.Icons["toolbar pause"];
			btnHalt.Image = FormsApp.Icons["toolbar halt"];
			btnSave.Image = FormsApp.Icons["toolbar save"];
			btnCopy.Image = FormsApp.Icons["toolbar copy"];
			btnClear.Image = FormsApp.Icons["toolbar clear"];
			btnLayoutWindows.Image = FormsApp.Icons["toolbar layout"];
			btnVariables.Image = FormsApp.Icons["toolbar variable viewer"];

			// The Enter icon's arrow follows the text direction.
			if (Main.IsTextRightToLeft)
				btnEnter.Image = FormsApp.Icons["toolbar newline right"];
			else
				btnEnter.Image = FormsApp.Icons["toolbar newline left"];
		}

		#region Events
		/// <summary>
		/// Starts with an empty scroll range, then syncs with the current run, so a console opened
		/// while a program already waits for input goes straight into input mode.
		/// </summary>
		private void ScreenForm_Load(object sender, EventArgs e)
		{
			vsMessages.Minimum = 0;
			vsMessages.Maximum = 0;
			vsMessages.Value = 0;

			arrangeControls();

			ShowLast();

			RefreshControls();
		}
		private void btnEnter_Click(object sender, EventArgs e)
		{
			// Rejected input keeps input mode and the typed text, so the user can correct it; only
			// the prompt line changes. Submit checks the type, adds the user line and queues it.
			if (!GUI.Console.Submit(txtInput.Text))
			{
				lblPrompt.Text = prompt("Prompt Error");
				lblPrompt.Image = FormsApp.Icons["bullet invalid"];
				return;
			}

			// Input mode ends before Continue runs, so the box is already disabled when the
			// program resumes and finds the value waiting.
			setModeOutput(); 

			txtInput.Text = "";

			GUI.Continue();
		}
		#endregion

		public void ShowLast()
		{
			GUI.Console.ShowLast();
		}

		/// <summary>
		/// Shows the start prompt with the required name and type, and brings the window forward
		/// with focus in the text box so typing lands there.
		/// </summary>
		private void setModeInput()
		{
			inputMode = true;
			btnEnter.Enabled = true;
			txtInput.Enabled = true;
			lblPrompt.Text = prompt("Prompt Start");
			lblPrompt.Image = null;

			if (!this.Visible)
				Show();
			BringToFront();
			txtInput.Focus();
		}

		/// <summary>
		/// Unlike setModeInput, this shows the window without bringing it forward or moving focus.
		/// </summary>
		private void setModeOutput()
		{
			inputMode = false;
			btnEnter.Enabled = false;
			txtInput.Enabled = false;
			lblPrompt.Text = "";
			lblPrompt.Image = null;

			if (!Visible)
				Show();
		}

		private void arrangeControls()
		{
			// A quarter of the Enter button's height serves as the gap unit. With the designer
			// sizes (button 48, toolbar 48, status 32, client 832x543), dth is 12 and the message
			// area is 543-48-48-32-24 = 391 high.
			var dth = btnEnter.Height / 4;

			Rectangle r, b;
			b = ClientRectangle;
			r = new Rectangle(b.Left, tabStripMain.Bottom, b.Width, b.Height - tabStripMain.Height - btnEnter.Height - statusStrip.Height - dth * 2);
			picMessages.Location = new Point(r.Left, r.Top);
			picMessages.Size = new Size(r.Width - vsMessages.Width, r.Height);
			btnEnter.Location = new Point(r.Right - btnEnter.Width - dth, picMessages.Bottom + dth);
			txtInput.Font = FormsApp.FontMonospace(GUI.Console.Font);
			txtInput.Location = new Point(r.Left + dth, picMessages.Bottom + dth);
			// Fills the row up to the Enter button; in the example above, 832-160-24-6 = 642 wide.
			txtInput.Size = new Size(r.Width - btnEnter.Width - dth*2 - dth/2, btnEnter.Height);
			vsMessages.Location = new Point(r.Right - vsMessages.Width, r.Top);
			vsMessages.Size = new Size(vsMessages.Width, r.Height);
			// The view renders its next image at the picture box's size.
			GUI.Console.SetSize(picMessages.Size);
		}

		private bool isWorking
		{
			get
			{
				// A negative level, left by an unmatched setWorking(false), is reset to zero
				// instead of keeping isWorking stuck.
				if (isWorkingLevel < 0)
					isWorkingLevel = 0;
				return isWorkingLevel != 0 || isInitializing;
			}
		}
		private void setWorking(bool working)
		{
			isWorkingLevel += working ? 1 : -1;
		}

		private void ScreenForm_Resize(object sender, EventArgs e)
		{
			if (!isWorking)
				arrangeControls();
		}

		private void picMessages_Paint(object sender, PaintEventArgs e)
		{
		}

		private void vsMessages_ValueChanged(object sender, EventArgs e)
		{
			// Only a user scroll is passed on, kept within the messages (the view does not clamp).
			if (!isWorking)
			{
				setWorking(true);
				// The counter stops a ContentUpdated raised by SetIndex from feeding back in.
				// Example: with Count 3 and Value 5, the index is 2; with Count 0, it is 0.
				GUI.Console.SetIndex(Math.Max(0, Math.Min(vsMessages.Value, GUI.Console.Count - 1)));
				setWorking(false);
			}
		}

		private void ScreenForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing while the program waits for input halts the run instead of leaving it
			// waiting.
			if (inputMode)
				GUI.Halt();
		}

		private void btnChatStyle_Click(object sender, EventArgs e)
		{
			GUI.Console.UseChatBubbles = !GUI.Console.UseChatBubbles;
			RefreshControls();
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			// Clears only after the user confirms with OK.
			if (FormsApp.ShowMessage("Clear Console", MessageWindow.ButtonMode.OKCancel, MessageWindow.IconMode.Question) != DialogResult.OK)
				return;

			Clear();
		}

		public void Clear()
		{
			GUI.Console.Clear();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// OverwritePrompt asks before replacing a file, and the writer opens with append
			// false, so an existing file is overwritten.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.AddExtension = true;
			dlg.Title = Main.Translation.Get("Dialog", "Save Console");
			dlg.Filter = Main.Translation.Get("Dialog", "Text Files") + " (*.txt)|*.txt";
			dlg.DefaultExt = "txt";
			dlg.OverwritePrompt = true;

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			try
			{
				StreamWriter w = new StreamWriter(dlg.FileName, false);

				for (int i = 0; i < GUI.Console.Count; i++)
				{
					// Only user and program lines are written, one per line; lines from any other
					// source, such as breakpoints, are left out.
					switch (GUI.Console[i].Source)
					{
						case ConsoleView.Source.User:
						case ConsoleView.Source.Program:
							w.WriteLine(GUI.Console[i].Text);
							break;
						default:
							break;
					}
				}
				w.Close();
			}
			catch (Exception ex)
			{
				// Any failure to open or write the file is reported in a message box rather than
				// raised.
				FormsApp.ShowMessage("Save Error", "Text", ex.Message, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Error);
			}
		}

		private void btnZoomIn_Click(object sender, EventArgs e)
		{
			zoomBy(1);
		}
		private void btnZoomOut_Click(object sender, EventArgs e)
		{
			zoomBy(-1);
		}

		private void zoomBy(int Delta)
		{
			// GUI.Console keeps the size within its table; RefreshControls then disables the zoom
			// button at either end.
			GUI.Console.ZoomBy(Delta);

			// Layout runs again after zooming because arrangeControls takes the text box font from
			// GUI.Console.Font.
			arrangeControls();

			RefreshControls();
		}

		/// <summary>
		/// Each new image also refreshes the scroll bar (guarded, so setting it does not scroll
		/// back) and the buttons.
		/// </summary>
		public void ContentUpdated(Image image)
		{
			picMessages.Image = image;
			setWorking(true);
			vsMessages.Minimum = 0;
			vsMessages.Maximum = Math.Max(0, GUI.Console.Count - 1);
			// Example: with Count 10 and LastLine 12, Maximum is 9 and Value is 9; with Count 0,
			// both are 0.
			vsMessages.Value = Math.Max(0, Math.Min(GUI.Console.LastLine, vsMessages.Maximum));
			setWorking(false);
			RefreshControls();
		}

		public void NotifyRunState(ExecuteState state)
		{
			RefreshControls();
		}

		/// <summary>
		/// The run buttons mirror GUI's Can flags; the two toggles show their state as a checked
		/// background image, not through the Checked property.
		/// </summary>
		public void RefreshControls()
		{
			btnZoomIn.Enabled = GUI.Console.CanZoom(1);
			btnZoomOut.Enabled = GUI.Console.CanZoom(-1);
			btnRun.Enabled = GUI.CanRun;
			btnStep.Enabled = GUI.CanStep;
			btnPause.Enabled = GUI.CanPause;
			btnHalt.Enabled = GUI.CanHalt;

			btnChatStyle.BackgroundImage = GUI.Console.UseChatBubbles ? FormsApp.Icons["toolbar checked background"] : null;
			btnShowBreakpoints.BackgroundImage = GUI.Console.UseBreakpoints ? FormsApp.Icons["toolbar checked background"] : null;

			// Input mode follows the run: it starts when the program waits for input and ends when
			// it stops waiting (a silent halt leaves WaitForInput set, so IsRunning is checked too).
			bool wait = GUI.WaitForInput && GUI.IsRunning;
			if (wait && !inputMode)
				setModeInput();
			else if (!wait && inputMode)
				setModeOutput();
		}

		/// <summary>
		/// Fills a translated template with the required variable's name and translated type, laid
		/// out in the current text direction; used for both the start and error prompts.
		/// </summary>
		private string prompt(string name)
		{
			Stm.SmartString s = new Stm.SmartString();
			s.Text = Main.Translation.Get("Console", name);
			s.Add("Name", GUI.Console.RequiredName);
			s.Add("Type", Main.TranslateTypeToName(GUI.Console.RequiredType));
			return s.ToString(Main.TextDirection);
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			string text = "";
			int i;
			// Unlike Save, which keeps only user and program lines, this excludes only breakpoint
			// lines, each ending in "\n". The clipboard is left untouched when no line qualifies.
			for (i = 0; i < GUI.Console.Count; i++)
			{
				if (GUI.Console[i].Source != ConsoleView.Source.Breakpoint)
					text += GUI.Console[i].Text + "\n";
			}
			if (text != "")
				Clipboard.SetText(text);
		}

		private void btnRun_Click(object sender, EventArgs e)
		{
			GUI.Run();
		}

		private void btnStep_Click(object sender, EventArgs e)
		{
			GUI.Step();
		}

		private void btnPause_Click(object sender, EventArgs e)
		{
			GUI.Pause();
		}

		private void btnHalt_Click(object sender, EventArgs e)
		{
			GUI.Halt();
		}

		/// <summary>
		/// KeyPreview lets these keys reach the form before the focused control. Each command is
		/// checked against its Can flag, because a key press is not disabled the way a toolbar
		/// button is. Keys.Add and Keys.Subtract are the keypad keys, used here with Ctrl.
		/// </summary>
		private void ScreenForm_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F5:
					if (GUI.CanRun)
						GUI.Run();
					break;
				case Keys.F6:
					if (GUI.CanStep)
						GUI.Step();
					break;
				case Keys.F7:
					if (GUI.CanPause)
						GUI.Pause();
					break;
				case Keys.F8:
					if (GUI.CanHalt)
						GUI.Halt();
					break;
				case Keys.Subtract:
					if (e.Control)
						zoomBy(-1);
					break;
				case Keys.Add:
					if (e.Control)
						zoomBy(1);
					break;
			}
		}

		private void btnVariables_Click(object sender, EventArgs e)
		{
			GUI.Display(GUI.WindowID.VariableWatch, this);
		}

		private void btnLayoutWindows_Click(object sender, EventArgs e)
		{
			FormsApp.EditorWindow.LayoutWindowsPrompt();
		}

		private void tabStripMain_Click(object sender, EventArgs e)
		{

		}

		private void txtInput_KeyDown(object sender, KeyEventArgs e)
		{
			// Return is swallowed so the multiline box never gets a line break from it; Return
			// still presses btnEnter, the form's AcceptButton.
			if (e.KeyCode == Keys.Return)
				e.SuppressKeyPress = true;
		}

		private void txtInput_TextChanged(object sender, EventArgs e)
		{
			// Newlines that arrive another way, such as by pasting, become spaces, so one
			// submission is one line.
			if (txtInput.Text.Contains("\n"))
				txtInput.Text = txtInput.Text.Replace('\n',' ');
		}

		private void btnShowBreakpoints_Click(object sender, EventArgs e)
		{
			GUI.Console.UseBreakpoints = !GUI.Console.UseBreakpoints;
			RefreshControls();
		}

		private void picInputBackground_Click(object sender, EventArgs e)
		{
			// Moves focus to the input box only while input mode has it enabled.
			if (txtInput.Enabled)
				txtInput.Focus();
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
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
		/// Builds the controls and wires the click, key, resize, load and closing handlers; the
		/// positions and fonts set here are replaced at run time by ApplySettings and
		/// arrangeControls.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsoleForm));
            this.txtInput = new System.Windows.Forms.TextBox();
            this.btnEnter = new System.Windows.Forms.Button();
            this.picMessages = new System.Windows.Forms.PictureBox();
            this.vsMessages = new System.Windows.Forms.VScrollBar();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblPrompt = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnChatStyle = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRun = new System.Windows.Forms.ToolStripButton();
            this.btnStep = new System.Windows.Forms.ToolStripButton();
            this.btnPause = new System.Windows.Forms.ToolStripButton();
            this.btnHalt = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVariables = new System.Windows.Forms.ToolStripButton();
            this.tabStripMain = new System.Windows.Forms.ToolStrip();
            this.btnShowBreakpoints = new System.Windows.Forms.ToolStripButton();
            this.btnLayoutWindows = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.picMessages)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.tabStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtInput
            // 
            this.txtInput.BackColor = System.Drawing.Color.White;
            this.txtInput.Enabled = false;
            this.txtInput.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.txtInput.ForeColor = System.Drawing.Color.Black;
            this.txtInput.Location = new System.Drawing.Point(144, 344);
            this.txtInput.Margin = new System.Windows.Forms.Padding(0);
            this.txtInput.Multiline = true;
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(324, 68);
            this.txtInput.TabIndex = 1;
            this.txtInput.TextChanged += new System.EventHandler(this.txtInput_TextChanged);
            this.txtInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyDown);
            // 
            // btnEnter
            // 
            this.btnEnter.Enabled = false;
            this.btnEnter.Font = new System.Drawing.Font("Arial", 9.75F);
            this.btnEnter.Image = global::Flowgorithm.Properties.Resources.Enter;
            this.btnEnter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEnter.Location = new System.Drawing.Point(651, 428);
            this.btnEnter.Margin = new System.Windows.Forms.Padding(4);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(160, 48);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "Enter";
            this.btnEnter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEnter.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // picMessages
            // 
            this.picMessages.BackColor = System.Drawing.Color.White;
            this.picMessages.Location = new System.Drawing.Point(64, 94);
            this.picMessages.Margin = new System.Windows.Forms.Padding(4);
            this.picMessages.Name = "picMessages";
            this.picMessages.Size = new System.Drawing.Size(448, 219);
            this.picMessages.TabIndex = 5;
            this.picMessages.TabStop = false;
            this.picMessages.Paint += new System.Windows.Forms.PaintEventHandler(this.picMessages_Paint);
            // 
            // vsMessages
            // 
            this.vsMessages.Location = new System.Drawing.Point(832, 94);
            this.vsMessages.Name = "vsMessages";
            this.vsMessages.Size = new System.Drawing.Size(24, 295);
            this.vsMessages.TabIndex = 6;
            this.vsMessages.ValueChanged += new System.EventHandler(this.vsMessages_ValueChanged);
            // 
            // statusStrip
            // 
            this.statusStrip.Font = new System.Drawing.Font("Arial", 9.75F);
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(0, 0);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblPrompt});
            this.statusStrip.Location = new System.Drawing.Point(0, 511);
            this.statusStrip.MinimumSize = new System.Drawing.Size(0, 32);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip.Size = new System.Drawing.Size(832, 32);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 18;
            // 
            // lblPrompt
            // 
            this.lblPrompt.Font = new System.Drawing.Font("Arial", 8F);
            this.lblPrompt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblPrompt.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(48, 32);
            this.lblPrompt.Text = "Status";
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(28, 36);
            this.btnZoomIn.Text = "Zoom In";
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(2);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(28, 36);
            this.btnZoomOut.Text = "Zoom Out";
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 36);
            // 
            // btnChatStyle
            // 
            this.btnChatStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnChatStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnChatStyle.Image = ((System.Drawing.Image)(resources.GetObject("btnChatStyle.Image")));
            this.btnChatStyle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnChatStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChatStyle.Margin = new System.Windows.Forms.Padding(2);
            this.btnChatStyle.Name = "btnChatStyle";
            this.btnChatStyle.Size = new System.Drawing.Size(28, 36);
            this.btnChatStyle.Text = "Chat Style Messages";
            this.btnChatStyle.Click += new System.EventHandler(this.btnChatStyle_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 36);
            // 
            // btnRun
            // 
            this.btnRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRun.Image = ((System.Drawing.Image)(resources.GetObject("btnRun.Image")));
            this.btnRun.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRun.Margin = new System.Windows.Forms.Padding(2);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(28, 36);
            this.btnRun.Text = "Run";
            this.btnRun.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnStep
            // 
            this.btnStep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnStep.Image = ((System.Drawing.Image)(resources.GetObject("btnStep.Image")));
            this.btnStep.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnStep.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStep.Margin = new System.Windows.Forms.Padding(2);
            this.btnStep.Name = "btnStep";
            this.btnStep.Size = new System.Drawing.Size(28, 36);
            this.btnStep.Text = "Step";
            this.btnStep.Click += new System.EventHandler(this.btnStep_Click);
            // 
            // btnPause
            // 
            this.btnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPause.Image = ((System.Drawing.Image)(resources.GetObject("btnPause.Image")));
            this.btnPause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPause.Margin = new System.Windows.Forms.Padding(2);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(28, 36);
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnHalt
            // 
            this.btnHalt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHalt.Image = ((System.Drawing.Image)(resources.GetObject("btnHalt.Image")));
            this.btnHalt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHalt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHalt.Margin = new System.Windows.Forms.Padding(2);
            this.btnHalt.Name = "btnHalt";
            this.btnHalt.Size = new System.Drawing.Size(28, 36);
            this.btnHalt.Text = "Stop";
            this.btnHalt.Click += new System.EventHandler(this.btnHalt_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 36);
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(28, 36);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Margin = new System.Windows.Forms.Padding(2);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(28, 36);
            this.btnCopy.Text = "Copy to Clipboard";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnClear
            // 
            this.btnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClear.Margin = new System.Windows.Forms.Padding(2);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(28, 36);
            this.btnClear.Text = "Clear Window";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 36);
            // 
            // btnVariables
            // 
            this.btnVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnVariables.Image = ((System.Drawing.Image)(resources.GetObject("btnVariables.Image")));
            this.btnVariables.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVariables.Margin = new System.Windows.Forms.Padding(2);
            this.btnVariables.Name = "btnVariables";
            this.btnVariables.Size = new System.Drawing.Size(28, 36);
            this.btnVariables.Text = "Variable Watch Window";
            this.btnVariables.Click += new System.EventHandler(this.btnVariables_Click);
            // 
            // tabStripMain
            // 
            this.tabStripMain.AutoSize = false;
            this.tabStripMain.Font = new System.Drawing.Font("Arial", 9F);
            this.tabStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabStripMain.ImageScalingSize = new System.Drawing.Size(0, 0);
            this.tabStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnChatStyle,
            this.btnShowBreakpoints,
            this.toolStripSeparator1,
            this.btnZoomIn,
            this.btnZoomOut,
            this.toolStripSeparator2,
            this.btnRun,
            this.btnStep,
            this.btnPause,
            this.btnHalt,
            this.toolStripSeparator4,
            this.btnLayoutWindows,
            this.btnVariables,
            this.toolStripSeparator3,
            this.btnSave,
            this.btnCopy,
            this.btnClear});
            this.tabStripMain.Location = new System.Drawing.Point(0, 0);
            this.tabStripMain.Name = "tabStripMain";
            this.tabStripMain.Padding = new System.Windows.Forms.Padding(8, 4, 4, 4);
            this.tabStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tabStripMain.Size = new System.Drawing.Size(832, 48);
            this.tabStripMain.TabIndex = 7;
            this.tabStripMain.Click += new System.EventHandler(this.tabStripMain_Click);
            // 
            // btnShowBreakpoints
            // 
            this.btnShowBreakpoints.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowBreakpoints.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnShowBreakpoints.Image = ((System.Drawing.Image)(resources.GetObject("btnShowBreakpoints.Image")));
            this.btnShowBreakpoints.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShowBreakpoints.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowBreakpoints.Margin = new System.Windows.Forms.Padding(2);
            this.btnShowBreakpoints.Name = "btnShowBreakpoints";
            this.btnShowBreakpoints.Size = new System.Drawing.Size(28, 36);
            this.btnShowBreakpoints.Text = "Chat Style Messages";
            this.btnShowBreakpoints.Click += new System.EventHandler(this.btnShowBreakpoints_Click);
            // 
            // btnLayoutWindows
            // 
            this.btnLayoutWindows.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLayoutWindows.Image = ((System.Drawing.Image)(resources.GetObject("btnLayoutWindows.Image")));
            this.btnLayoutWindows.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnLayoutWindows.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLayoutWindows.Margin = new System.Windows.Forms.Padding(2);
            this.btnLayoutWindows.Name = "btnLayoutWindows";
            this.btnLayoutWindows.Size = new System.Drawing.Size(28, 36);
            this.btnLayoutWindows.Text = "Layout Windows";
            this.btnLayoutWindows.Click += new System.EventHandler(this.btnLayoutWindows_Click);
            // 
            // ScreenForm
            // 
            this.AcceptButton = this.btnEnter;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(832, 543);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tabStripMain);
            this.Controls.Add(this.vsMessages);
            this.Controls.Add(this.picMessages);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.txtInput);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ConsoleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Console Screen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScreenForm_FormClosing);
            this.Load += new System.EventHandler(this.ScreenForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenForm_KeyDown);
            this.Resize += new System.EventHandler(this.ScreenForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.picMessages)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tabStripMain.ResumeLayout(false);
            this.tabStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
