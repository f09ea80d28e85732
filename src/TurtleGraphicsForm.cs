/*
 * Shows the turtle drawing in a window with a toolbar for display toggles, pen width, run control,
 * saving, copying and clearing. Most buttons hand their action to the shared GUI.Turtle object or
 * to the GUI run commands. The rest of the program reaches the form through GUI.IViewScreen. It
 * sends new images through ContentUpdated and run-state changes through NotifyRunState, and each
 * of these recomputes the toolbar's enabled and checked look. While a program runs or steps, a
 * timer asks the turtle to refresh every 100 ms, and any other state stops the timer and refreshes
 * once. The picture box is kept filling the client area below the toolbar, and its size is passed
 * to the turtle on every layout.
 */
using static Flowgorithm.Exp.Status;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.ComponentModel;
namespace Flowgorithm
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class TurtleGraphicsForm : Form, GUI.IViewScreen
    {
        private IContainer components;
        private PictureBox picGraphics;
        private ToolStrip tabStripMain;
        private ToolStripButton btnShowTurtle;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnBlackAndWhite;
        private ToolStripButton btnSave;
        private ToolStripButton btnCopy;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnPenThicker;
        private ToolStripButton btnPenThinner;
        /// <summary>
        /// Enabled only through NotifyRunState while running or stepping; each tick calls
        /// GUI.Turtle.Refresh, and the form is its handler's only caller.
        /// </summary>
        private Timer timerUpdate;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnRun;
        private ToolStripButton btnStep;
        private ToolStripButton btnPause;
        private ToolStripButton btnHalt;
        private ToolStripButton btnClear;

        /// <summary>
        /// ApplySettings must follow InitializeComponent because it sets images, tooltips and
        /// layout on the controls created there.
        /// </summary>
        public TurtleGraphicsForm()
        {
            InitializeComponent();
            ApplySettings();
        }

        private void TurtleGraphics_Load(object sender, EventArgs e)
        {
            // Toggle states are copied from the turtle before RefreshControls draws the checked
            // background from those same settings.
            btnBlackAndWhite.Checked = GUI.Turtle.BlackAndWhite;
            btnShowTurtle.Checked = GUI.Turtle.ShowTurtleIcon;
            RefreshControls();
            arrangeControls();
        }

        /// <summary>
        /// Toggles show their state with a background image taken from the turtle settings. The pen
        /// buttons ask CanChangePen for a step of -1 or +1, so each one greys out when the turtle
        /// refuses that step. Clear and Save are disabled whenever GUI.IsRunning is true.
        /// </summary>
        public void RefreshControls()
        {
            btnShowTurtle.BackgroundImage = GUI.Turtle.ShowTurtleIcon ? FormsApp.Icons["toolbar checked background"] : null;
            btnBlackAndWhite.BackgroundImage = GUI.Turtle.BlackAndWhite ? FormsApp.Icons["toolbar checked background"] : null;

            btnPenThinner.Enabled = GUI.Turtle.CanChangePen(-1);
            btnPenThicker.Enabled = GUI.Turtle.CanChangePen(1);

            btnRun.Enabled = GUI.CanRun;
            btnStep.Enabled = GUI.CanStep;
            btnPause.Enabled = GUI.CanPause;
            btnHalt.Enabled = GUI.CanHalt;
            btnClear.Enabled = !GUI.IsRunning;
            btnSave.Enabled = !GUI.IsRunning;
        }

        /// <summary>
        /// Replaces the designer images with the application's icon set; btnClear gets its icon in
        /// ApplySettings instead.
        /// </summary>
        private void setupIcons()
        {
            btnShowTurtle.Image = FormsApp.Icons["toolbar show turtle"];
            btnBlackAndWhite.Image = FormsApp.Icons["toolbar turtle b&w"];
            btnPenThicker.Image = FormsApp.Icons["toolbar pen thicker"];
            btnPenThinner.Image = FormsApp.Icons["toolbar pen thinner"];
            btnRun.Image = FormsApp.Icons["toolbar play"];
            btnStep.Image = FormsApp.Icons["toolbar step"];
            btnPause.Image = FormsApp.Icons["toolbar pause"];
            btnHalt.Image = FormsApp.Icons["toolbar halt"];
            btnSave.Image = FormsApp.Icons["toolbar save"];
            btnCopy.Image = FormsApp.Icons["toolbar copy"];
        }

        /// <summary>
        /// Applies scale, colors, layout, icons and translated titles and tooltips. arrangeControls
        /// runs after scaling so the picture box is placed from the scaled toolbar height.
        /// </summary>
        public void ApplySettings()
        {
            FormsApp.SetFontAndScale(this);
            FormsApp.SetColors((Form)this);
            arrangeControls();
            setupIcons();
            Text = Main.Translation.Get("Turtle Graphics", "Title");
            btnShowTurtle.ToolTipText = Main.Translation.Get("Turtle Graphics", "Show Turtle");
            btnBlackAndWhite.ToolTipText = Main.Translation.Get("Turtle Graphics", "Black and White");
            btnPenThicker.ToolTipText = Main.Translation.Get("Turtle Graphics", "Thicker Pen");
            btnPenThinner.ToolTipText = Main.Translation.Get("Turtle Graphics", "Thinner Pen");
            btnSave.ToolTipText = Main.Translation.Get("Menu", "Save");
            btnCopy.ToolTipText = Main.Translation.Get("Menu", "Copy");

            btnClear.Image = FormsApp.Icons["toolbar clear"];
            btnRun.ToolTipText = Main.Translation.Get("Menu", "Run");
            btnStep.ToolTipText = Main.Translation.Get("Menu", "Step");
            btnPause.ToolTipText = Main.Translation.Get("Menu", "Pause");
            btnHalt.ToolTipText = Main.Translation.Get("Menu", "Stop");
        }

        /// <summary>
        /// Example: a 767x469 client area with the toolbar bottom at 48 puts the picture at (0,48)
        /// with size 767x421. The turtle is resized to match.
        /// </summary>
        private void arrangeControls()
        {
            picGraphics.Location = new Point(ClientRectangle.Left, tabStripMain.Bottom);
            picGraphics.Size = new Size(ClientRectangle.Width, ClientRectangle.Height - tabStripMain.Bottom);
            GUI.Turtle.SetSize(picGraphics.Size);
        }

        private void btnShowTurtle_Click(object sender, EventArgs e)
        {
            // With CheckOnClick the button has already flipped Checked before Click fires, so this
            // reads the new state.
            GUI.Turtle.ShowTurtleIcon = btnShowTurtle.Checked;
        }

        private void btnBlackAndWhite_Click(object sender, EventArgs e)
        {
            GUI.Turtle.BlackAndWhite = btnBlackAndWhite.Checked;
        }

        private void TurtleGraphics_Resize(object sender, EventArgs e)
        {
            arrangeControls();
        }

        private void btnPenThicker_Click(object sender, EventArgs e)
        {
            GUI.Turtle.ChangePenBy(1);
        }

        private void btnPenThinner_Click(object sender, EventArgs e)
        {
            GUI.Turtle.ChangePenBy(-1);
        }

        private void picGraphics_Click(object sender, EventArgs e)
        {
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            GUI.Turtle.Refresh();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception, such as a picture box that holds no image yet, lands in the catch
                // and is shown as a runtime error.
                Clipboard.SetImage(picGraphics.Image);
                // The same short time string appears in the confirmation message and in the
                // footer.
                var footer = DateTime.Now.ToShortTimeString();
                FormsApp.ShowMessage("Clipboard Image", "Time", footer, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Success);
                GUI.SetFooterTranslation("Clipboard Image", "Time", footer);
            }
            catch (Exception exp)
            {
                FormsApp.ShowError(new Data(Code.Runtime, new Field[] { new Field("Text", exp.Message) }), this);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The scheme colors are used only by the SVG branch.
            Color lineColor = Main.ColorScheme["line"].BorderColor;
            Color pageColor = Main.ColorScheme["page"].FillColor;
            // The filter lists SVG first and Logo text second, with txt as the default extension.
            var result = FormsApp.PromptFileSave(this, Main.Translation.Get("Dialog", "Save Image"), "Scalable Vector Graphics (*.svg)|*.svg|Logo Files (*.txt)|*.txt", "txt", "");
            if (result.OK)
            {
                try
                {
                    // The extension is lower-cased, so ".SVG" still writes SVG. Any other
                    // extension, including none, writes Logo text.
                    var Extension = System.IO.Path.GetExtension(result.FileName).ToLower();
                    // Passing false overwrites an existing file instead of appending to it.
                    var writer = new System.IO.StreamWriter(result.FileName, false);
                    switch (Extension)
                    {
                        case ".svg":
                            writer.WriteLine(GUI.Turtle.ToSVG(lineColor, pageColor));
                            break;
                        default:
                            writer.WriteLine(GUI.Turtle.ToLogo());
                            break;
                    }
                    writer.Close();
                }
                catch (Exception exp)
                {
                    // Failures while opening or writing the file are reported here rather than
                    // propagated.
                    FormsApp.ShowMessage("Save Error", "Text", exp.Message, MessageWindow.ButtonMode.OK, MessageWindow.IconMode.Error);
                }
            }

        }
        
        /// <summary>
        /// Called with each new rendered image. Refreshing the controls here keeps button states in
        /// step with drawing progress.
        /// </summary>
        public void ContentUpdated(Image image)
        {
            picGraphics.Image = image;
            RefreshControls();
        }
        public void NotifyRunState(Flowgorithm.ExecuteState state)
        {
            switch (state)
            {
                case ExecuteState.Running:
                case ExecuteState.Step:
                    // While running or stepping, the picture is pulled from the turtle every 100
                    // ms instead of on each drawing call.
                    timerUpdate.Interval = 100;
                    timerUpdate.Enabled = true;
                    break;
                default:
                    timerUpdate.Enabled = false;
                    // One final refresh after the timer stops, so the last drawing is shown.
                    GUI.Turtle.Refresh();
                    break;
            }
            RefreshControls();
        }

        /// <summary>
        /// Places the window at the exact bounds given, leaves any minimized or maximized state,
        /// then shows it.
        /// </summary>
        public void Display(bool bringToFront, Point location, Size size)
        {
            FormsApp.ResizeWindowExact(this, location, size);
            WindowState = FormWindowState.Normal;
            Show();
            if (bringToFront)
            {
                this.BringToFront();
            }

        }
        /// <summary>
        /// Keeps the current bounds and only restores the window from minimized or maximized.
        /// </summary>
        public void Display(bool bringToFront)
        {
            
            if (WindowState != FormWindowState.Normal) { WindowState = FormWindowState.Normal; }
            Show();
            if (bringToFront)
            {
                this.BringToFront();
            }
        }

        /// <summary>
        /// The explicit interface member forwards to Form.BringToFront.
        /// </summary>
        void GUI.IViewScreen.BringToFront()
        {
            BringToFront();
        }

        Size GUI.IViewScreen.Size
        {
            get
            {
                return this.Size;
            }
        }

        Point GUI.IViewScreen.Location
        {
            get
            {
                return this.Location;
            }
        }

        public void MakeActive()
        {
            Activate();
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
        /// Tells GUI that the turtle window is gone, using WindowID.Turtle.
        /// </summary>
        private void TurtleGraphicsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            GUI.NotifyClose(GUI.WindowID.Turtle);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            GUI.Turtle.Clear();
        }

        /// <summary>
        /// components owns the update timer, which was created with it, so the timer is disposed
        /// here together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ImageScalingSize 0,0 and ImageScaling None draw icons at their own
        /// size, and setupIcons later swaps in the application icons. Button Text values are not
        /// drawn because every DisplayStyle is Image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TurtleGraphicsForm));
            this.picGraphics = new PictureBox();
            this.tabStripMain = new ToolStrip();
            this.btnShowTurtle = new ToolStripButton();
            this.btnBlackAndWhite = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnPenThicker = new ToolStripButton();
            this.btnPenThinner = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btnRun = new ToolStripButton();
            this.btnStep = new ToolStripButton();
            this.btnPause = new ToolStripButton();
            this.btnHalt = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnSave = new ToolStripButton();
            this.btnCopy = new ToolStripButton();
            this.btnClear = new ToolStripButton();
            this.timerUpdate = new Timer(this.components);
            ((ISupportInitialize)(this.picGraphics)).BeginInit();
            this.tabStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // picGraphics
            // 
            this.picGraphics.BackColor = Color.Black;
            this.picGraphics.Location = new Point(0, 48);
            this.picGraphics.Name = "picGraphics";
            this.picGraphics.Size = new Size(600, 400);
            this.picGraphics.TabIndex = 0;
            this.picGraphics.TabStop = false;
            this.picGraphics.Click += new EventHandler(this.picGraphics_Click);
            // 
            // tabStripMain
            // 
            this.tabStripMain.AutoSize = false;
            this.tabStripMain.Font = new Font("Arial", 9F);
            this.tabStripMain.GripStyle = ToolStripGripStyle.Hidden;
            this.tabStripMain.ImageScalingSize = new Size(0, 0);
            this.tabStripMain.Items.AddRange(new ToolStripItem[] {
            this.btnShowTurtle,
            this.btnBlackAndWhite,
            this.toolStripSeparator2,
            this.btnPenThicker,
            this.btnPenThinner,
            this.toolStripSeparator3,
            this.btnRun,
            this.btnStep,
            this.btnPause,
            this.btnHalt,
            this.toolStripSeparator1,
            this.btnSave,
            this.btnCopy,
            this.btnClear});
            this.tabStripMain.Location = new Point(0, 0);
            this.tabStripMain.Name = "tabStripMain";
            this.tabStripMain.Padding = new Padding(8, 4, 4, 4);
            this.tabStripMain.RenderMode = ToolStripRenderMode.Professional;
            this.tabStripMain.Size = new Size(767, 48);
            this.tabStripMain.TabIndex = 8;
            // 
            // btnShowTurtle
            // 
            this.btnShowTurtle.BackgroundImageLayout = ImageLayout.Center;
            this.btnShowTurtle.CheckOnClick = true;
            this.btnShowTurtle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnShowTurtle.Image = ((Image)(resources.GetObject("btnShowTurtle.Image")));
            this.btnShowTurtle.ImageScaling = ToolStripItemImageScaling.None;
            this.btnShowTurtle.ImageTransparentColor = Color.Magenta;
            this.btnShowTurtle.Margin = new Padding(2);
            this.btnShowTurtle.Name = "btnShowTurtle";
            this.btnShowTurtle.Size = new Size(29, 36);
            this.btnShowTurtle.Text = "Chat Style Messages";
            this.btnShowTurtle.Click += new EventHandler(this.btnShowTurtle_Click);
            // 
            // btnBlackAndWhite
            // 
            this.btnBlackAndWhite.BackgroundImageLayout = ImageLayout.Center;
            this.btnBlackAndWhite.CheckOnClick = true;
            this.btnBlackAndWhite.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnBlackAndWhite.Image = ((Image)(resources.GetObject("btnBlackAndWhite.Image")));
            this.btnBlackAndWhite.ImageScaling = ToolStripItemImageScaling.None;
            this.btnBlackAndWhite.ImageTransparentColor = Color.Magenta;
            this.btnBlackAndWhite.Margin = new Padding(2);
            this.btnBlackAndWhite.Name = "btnBlackAndWhite";
            this.btnBlackAndWhite.Size = new Size(29, 36);
            this.btnBlackAndWhite.Text = "Run";
            this.btnBlackAndWhite.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnBlackAndWhite.Click += new EventHandler(this.btnBlackAndWhite_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new Padding(2);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 36);
            // 
            // btnPenThicker
            // 
            this.btnPenThicker.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPenThicker.Image = ((Image)(resources.GetObject("btnPenThicker.Image")));
            this.btnPenThicker.ImageScaling = ToolStripItemImageScaling.None;
            this.btnPenThicker.ImageTransparentColor = Color.Magenta;
            this.btnPenThicker.Margin = new Padding(2);
            this.btnPenThicker.Name = "btnPenThicker";
            this.btnPenThicker.Size = new Size(29, 36);
            this.btnPenThicker.Text = "Save";
            this.btnPenThicker.Click += new EventHandler(this.btnPenThicker_Click);
            // 
            // btnPenThinner
            // 
            this.btnPenThinner.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPenThinner.Image = ((Image)(resources.GetObject("btnPenThinner.Image")));
            this.btnPenThinner.ImageScaling = ToolStripItemImageScaling.None;
            this.btnPenThinner.ImageTransparentColor = Color.Magenta;
            this.btnPenThinner.Margin = new Padding(2);
            this.btnPenThinner.Name = "btnPenThinner";
            this.btnPenThinner.Size = new Size(29, 36);
            this.btnPenThinner.Text = "Save";
            this.btnPenThinner.Click += new EventHandler(this.btnPenThinner_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new Padding(2);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 36);
            // 
            // btnRun
            // 
            this.btnRun.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRun.Image = ((Image)(resources.GetObject("btnRun.Image")));
            this.btnRun.ImageScaling = ToolStripItemImageScaling.None;
            this.btnRun.ImageTransparentColor = Color.Magenta;
            this.btnRun.Margin = new Padding(2);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(29, 36);
            this.btnRun.Text = "Run";
            this.btnRun.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // btnStep
            // 
            this.btnStep.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnStep.Image = ((Image)(resources.GetObject("btnStep.Image")));
            this.btnStep.ImageScaling = ToolStripItemImageScaling.None;
            this.btnStep.ImageTransparentColor = Color.Magenta;
            this.btnStep.Margin = new Padding(2);
            this.btnStep.Name = "btnStep";
            this.btnStep.Size = new Size(29, 36);
            this.btnStep.Text = "Step";
            this.btnStep.Click += new EventHandler(this.btnStep_Click);
            // 
            // btnPause
            // 
            this.btnPause.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPause.Image = ((Image)(resources.GetObject("btnPause.Image")));
            this.btnPause.ImageScaling = ToolStripItemImageScaling.None;
            this.btnPause.ImageTransparentColor = Color.Magenta;
            this.btnPause.Margin = new Padding(2);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new Size(29, 36);
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new EventHandler(this.btnPause_Click);
            // 
            // btnHalt
            // 
            this.btnHalt.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnHalt.Image = ((Image)(resources.GetObject("btnHalt.Image")));
            this.btnHalt.ImageScaling = ToolStripItemImageScaling.None;
            this.btnHalt.ImageTransparentColor = Color.Magenta;
            this.btnHalt.Margin = new Padding(2);
            this.btnHalt.Name = "btnHalt";
            this.btnHalt.Size = new Size(29, 36);
            this.btnHalt.Text = "Stop";
            this.btnHalt.Click += new EventHandler(this.btnHalt_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new Padding(2);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 36);
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageScaling = ToolStripItemImageScaling.None;
            this.btnSave.ImageTransparentColor = Color.Magenta;
            this.btnSave.Margin = new Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(29, 36);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnCopy.Image = ((Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.ImageScaling = ToolStripItemImageScaling.None;
            this.btnCopy.ImageTransparentColor = Color.Magenta;
            this.btnCopy.Margin = new Padding(2);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(29, 36);
            this.btnCopy.Text = "Copy to Clipboard";
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // btnClear
            // 
            this.btnClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnClear.Image = ((Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageScaling = ToolStripItemImageScaling.None;
            this.btnClear.ImageTransparentColor = Color.Magenta;
            this.btnClear.Margin = new Padding(2);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(29, 36);
            this.btnClear.Text = "Clear Window";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Tick += new EventHandler(this.timerUpdate_Tick);
            // 
            // TurtleGraphicsForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(767, 469);
            this.Controls.Add(this.tabStripMain);
            this.Controls.Add(this.picGraphics);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TurtleGraphicsForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "TurtleGraphics";
            this.FormClosed += new FormClosedEventHandler(this.TurtleGraphicsForm_FormClosed);
            this.Load += new EventHandler(this.TurtleGraphics_Load);
            this.Resize += new EventHandler(this.TurtleGraphics_Resize);
            ((ISupportInitialize)(this.picGraphics)).EndInit();
            this.tabStripMain.ResumeLayout(false);
            this.tabStripMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
