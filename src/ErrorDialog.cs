/*
 * Shows a modal error window for a status value and returns a title, about and cause description
 * of it. SetupInput builds that text, either from translation sections found for the status code
 * or from a raw fallback, and copies it into the labels. Display then shows the form over the
 * caller. When the window appears, its text is compared with the last error the user dismissed
 * with OK, which is kept in static fields. If they match and auto-wait is on, OK and closing stay
 * blocked during a five-second countdown driven by a one-second timer. SetupInput must run before
 * Display, so that the labels hold the new text when Shown compares them.
 */
using Status = Flowgorithm.Exp.Status;
using static Flowgorithm.GUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
    internal class ErrorDialog : Form, IDialog
    {
        /// <summary>
        /// Seconds left before OK unlocks; the button caption shows it while it is 1 or more.
        /// </summary>
        private int countdown;
        /// <summary>
        /// Gates both the OK click and FormClosing, so while it is false no route can close the
        /// window.
        /// </summary>
        private bool canClose;
        private Main.StatusDescription result;
        /// <summary>
        /// Static so they survive across dialog instances; only a successful OK click sets them, so
        /// the first error shown never waits.
        /// </summary>
        private static string previousTitle;
        private static string previousAbout;
        private static string previousCause;

        private IContainer components;
        private Button btnOK;
        private Label lblTitle;
        private Label lblShape;
        private Label lblPad;
        private Timer timerCountdown;
        private Panel pnlFooter;
        private Label lblAboutHeader;
        private Label lblAbout;
        private Label lblCauseHeader;
        private Label lblCause;

        public bool Changed => false;

        public object Display(IViewScreen caller)
        {
            // Blocks until the modal form closes, then returns the description built by
            // SetupInput, or null if SetupInput never ran.
            ShowDialog((IWin32Window)(caller as Form));
            return result;
        }

        public void SetupInput(object input)
        {
            // A fresh description for each call; if input is not Status.Data it stays empty and
            // the labels keep their old text.
            result = new Main.StatusDescription();
            if (input is Status.Data data)
            {
                string statusSection = Main.GetStatusSection(data.Code);
                if (statusSection == "")
                {
                    // Raw fallback when no section is found, e.g. code -12 gives "ERROR 12 " plus
                    // the empty section, and the cause is the data's own string form.
                    result.Title = "ERROR " + Math.Abs((int)data.Code).ToString() + " " + statusSection;
                    result.About = "";
                    result.Cause = data.ToString();
                }
                else
                {
                    result.Title = Main.Translation.Get(statusSection, "Title", "COULD NOT FIND: " + statusSection);
                    result.About = Main.InsertNamedFields(data, Main.Translation.Get(statusSection, "About", "COULD NOT FIND: About"));
                    result.Cause = Main.InsertNamedFields(data, Main.Translation.Get(statusSection, "Cause", "COULD NOT FIND: Cause"));
                }
                // The Title, About and Cause properties read these labels, so this text is what
                // the repeat check and OK click compare and store.
                lblTitle.Text = result.Title;
                lblAbout.Text = result.About;
                lblCause.Text = result.Cause;
            }
        }

        /// <summary>
        /// Close still passes through FormClosing, so it is cancelled while a countdown runs.
        /// </summary>
        public void ForceClose() => Close();

        public string Title { get => lblTitle.Text; set => lblTitle.Text = value; }
        public string About { get => lblAbout.Text; set => lblAbout.Text = value; }
        public string Cause { get => lblCause.Text; set => lblCause.Text = value; }

        public ErrorDialog()
        {
            InitializeComponent();

            // applySettings runs after font scaling, so its label fonts replace whatever
            // SetFontAndScale assigned.
            FormsApp.SetFontAndScale(this);
            FormsApp.SetColors(this);
            applySettings();
            setupIcons();
        }

        private void applySettings()
        {
            lblShape.BackgroundImage = FormsApp.CreateHeader(lblShape);
            lblTitle.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
            lblTitle.BackgroundImage = FormsApp.CreateHeader(lblTitle);
            lblPad.BackgroundImage = FormsApp.CreateHeader(lblPad);
            pnlFooter.BackgroundImage = FormsApp.CreateFooter(pnlFooter);

            lblAboutHeader.Font = FormsApp.FontGUIRelative(1.25, true);
            lblCauseHeader.Font = FormsApp.FontGUIRelative(1.25, true);
            lblTitle.Font = FormsApp.FontGUIRelative(1.5, true);
            lblAbout.Font = FormsApp.FontGUIRelative(1.125, false);
            lblCause.Font = FormsApp.FontGUIRelative(1.125, false);

            lblAboutHeader.Text = Main.Translation.Get("Error Window", "About Label");
            lblCauseHeader.Text = Main.Translation.Get("Error Window", "Cause Label");
            btnOK.Text = Main.Translation.Get("Name", "OK");
            Text = Main.Translation.Get("Name", "Error");
        }

        private void setButtonWait()
        {
            bool wasRepeatedError;
            if (previousTitle == null || previousAbout == null || previousCause == null)
                wasRepeatedError = false;
            else if (previousTitle == Title && previousAbout == About && previousCause == Cause)
                wasRepeatedError = true;
            else
                wasRepeatedError = false;

            //set countdown to 5 if there will be a wait
            if (FormsApp.ErrorAutoWait && wasRepeatedError)
            {
                // With a 1000 ms interval, five ticks bring countdown from 5 to 0, so OK unlocks
                // after about five seconds.
                countdown = 5;
                this.updateCountDisplay();
                canClose = false;
                btnOK.Enabled = false;
                timerCountdown.Interval = 1000;
                timerCountdown.Start();
            }
            else
            {
                canClose = true;
                btnOK.Enabled = true;
            }

        }

        private void updateCountDisplay()
        {
            if (countdown >= 1)
            {
                // For example, countdown 3 shows "OK (3)"; at 0 the plain caption returns.
                btnOK.Text = Main.Translation.Get("Name", "OK") + " (" + countdown.ToString() + ")";
            }
            else
            {
                btnOK.Text = Main.Translation.Get("Name", "OK");
            }
        }

        private void setupIcons()
        {
            lblShape.Image = FormsApp.Icons["header error window"];
        }

        /// <summary>
        /// Fits the client area to the footer's right and bottom edges; with unscaled designer
        /// sizes that gives 516 by 384.
        /// </summary>
        private void ErrorDialog_Load(object sender, EventArgs e)
        {
            var unused = ClientRectangle.Right;
            unused = btnOK.Right;
            //Fit everything on form
            this.ClientSize = new Size(pnlFooter.Width, pnlFooter.Bottom);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clicks made before the countdown ends are ignored, and the text is remembered only
            // when the dialog really closes.
            if (canClose)
            {
                previousTitle = Title;
                previousAbout = About;
                previousCause = Cause;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void ErrorDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)        //prevent enter key
                e.Handled = true;
        }

        private void timerCountdown_Tick(object sender, EventArgs e)
        {
            // The timer is started only by setButtonWait, so ticks happen only during a wait.
            countdown = countdown - 1;
            if (countdown <= 0)
            {
                btnOK.Enabled = true;
                btnOK.Visible = true;
                timerCountdown.Stop();
                canClose = true;
            }
            this.updateCountDisplay();
        }

        private void ErrorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers every close request, including ForceClose and system close keys.
            e.Cancel = !canClose;
        }

        private void ErrorDialog_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than in the constructor, because SetupInput fills the labels
            // after construction.
            setButtonWait();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the controls at fixed pixel positions with AutoScaleMode None, and puts the
        /// footer holding OK at y 320. The timer is added to components, so Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorDialog));
            this.btnOK = new Button();
            this.lblTitle = new Label();
            this.lblShape = new Label();
            this.lblPad = new Label();
            this.timerCountdown = new Timer(this.components);
            this.pnlFooter = new Panel();
            this.lblAboutHeader = new Label();
            this.lblAbout = new Label();
            this.lblCauseHeader = new Label();
            this.lblCause = new Label();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(380, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(120, 40);
            this.btnOK.TabIndex = 37;
            this.btnOK.TabStop = false;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.BackColor = Color.FromArgb(32, 96, 160);
            this.lblTitle.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(96, 0);
            this.lblTitle.Margin = new Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new Padding(0, 4, 0, 4);
            this.lblTitle.Size = new Size(404, 80);
            this.lblTitle.TabIndex = 42;
            this.lblTitle.Text = "About Text";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblShape
            // 
            this.lblShape.BackColor = Color.FromArgb(64, 128, 192);
            this.lblShape.Location = new Point(0, 0);
            this.lblShape.Name = "lblShape";
            this.lblShape.Size = new Size(96, 80);
            this.lblShape.TabIndex = 43;
            // 
            // lblPad
            // 
            this.lblPad.AutoEllipsis = true;
            this.lblPad.BackColor = Color.FromArgb(64, 128, 192);
            this.lblPad.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPad.ForeColor = Color.White;
            this.lblPad.Location = new Point(500, 0);
            this.lblPad.Name = "lblPad";
            this.lblPad.Size = new Size(16, 80);
            this.lblPad.TabIndex = 44;
            this.lblPad.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // timerCountdown
            // 
            this.timerCountdown.Interval = 1000;
            this.timerCountdown.Tick += new EventHandler(this.timerCountdown_Tick);
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.White;
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Location = new Point(0, 320);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(516, 64);
            this.pnlFooter.TabIndex = 45;
            // 
            // lblAboutHeader
            // 
            this.lblAboutHeader.Font = new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblAboutHeader.Location = new Point(16, 96);
            this.lblAboutHeader.Name = "lblAboutHeader";
            this.lblAboutHeader.Size = new Size(480, 40);
            this.lblAboutHeader.TabIndex = 45;
            this.lblAboutHeader.Text = "About:";
            this.lblAboutHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblAbout
            // 
            this.lblAbout.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAbout.Location = new Point(16, 144);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Size = new Size(480, 48);
            this.lblAbout.TabIndex = 44;
            this.lblAbout.Text = "....";
            // 
            // lblCauseHeader
            // 
            this.lblCauseHeader.Font = new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCauseHeader.Location = new Point(16, 204);
            this.lblCauseHeader.Name = "lblCauseHeader";
            this.lblCauseHeader.Size = new Size(480, 40);
            this.lblCauseHeader.TabIndex = 43;
            this.lblCauseHeader.Text = "Cause:";
            this.lblCauseHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblCause
            // 
            this.lblCause.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCause.Location = new Point(16, 252);
            this.lblCause.Name = "lblCause";
            this.lblCause.Size = new Size(480, 56);
            this.lblCause.TabIndex = 42;
            this.lblCause.Text = "....";
            // 
            // ErrorDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(513, 383);
            this.ControlBox = false;
            this.Controls.Add(this.lblCause);
            this.Controls.Add(this.lblCauseHeader);
            this.Controls.Add(this.lblAbout);
            this.Controls.Add(this.lblAboutHeader);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.lblPad);
            this.Controls.Add(this.lblShape);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "An Error Occurred";
            this.FormClosing += new FormClosingEventHandler(this.ErrorDialog_FormClosing);
            this.Load += new EventHandler(this.ErrorDialog_Load);
            this.Shown += new EventHandler(this.ErrorDialog_Shown);
            this.KeyPress += new KeyPressEventHandler(this.ErrorDialog_KeyPress);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
