/*
 * Shows a borderless popup menu at a point the caller supplies, offering undo, redo, program
 * attributes and colour scheme choices. Each time the form becomes visible, appear stacks only the
 * buttons that apply, keeps the form inside the caller's desktop area, paints it in the page
 * colours, and loads translated captions and icons. Every button click and every loss of focus
 * goes through disappear, which hides the form and returns focus to the editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Flowgorithm.Properties;

namespace Flowgorithm
{
    internal partial class MenuUndo : Form
    {
        /// <summary>
        /// Set before Hide so that the Deactivate event raised while hiding does not call disappear
        /// a second time; appear clears it again.
        /// </summary>
        public bool disappearing = false;
        /// <summary>
        /// Screen point the menu opens at, set by the caller before showing; with right-to-left
        /// text it marks the menu's right edge instead of its left.
        /// </summary>
        public int X, Y;
        /// <summary>
        /// Form whose desktop area bounds the menu in fixPosition.
        /// </summary>
        public Form Caller;

        public MenuUndo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Packs the visible buttons flush from the top with an 8-pixel margin, so a hidden undo or
        /// redo leaves no gap, then fits the form to them. With unscaled 216x48 buttons and only
        /// undo available, undo spans 8 to 56, attributes 56 to 104 and style 104 to 152, giving a
        /// 232 by 160 client area.
        /// </summary>
        void setupSize()
        {
            int margin = 8;
            int width, height;
            int top = margin;

            this.btnUndo.Visible = Main.Program.CanUndo;
            this.btnRedo.Visible = Main.Program.CanRedo;
            this.btnAttributes.Visible = true;

            if (Main.Program.CanUndo)
            {
                this.btnUndo.Location = new Point(margin, top);
                top = this.btnUndo.Bottom;
            }

            if (Main.Program.CanRedo)
            {
                this.btnRedo.Location = new Point(margin, top);
                top = this.btnRedo.Bottom;
            }

            this.btnAttributes.Location = new Point(margin, top);
            this.btnChooseStyle.Location = new Point(margin, this.btnAttributes.Bottom);

            width = this.btnChooseStyle.Right + margin;
            height = this.btnChooseStyle.Bottom + margin;
            this.ClientSize = new Size(width, height);
        }

        /// <summary>
        /// The composited extended style makes Windows double-buffer the form together with its
        /// child controls.
        /// </summary>
        protected override CreateParams CreateParams
        {
            // See: DoubleBuffered drop-down Panel for flicker-free graphics?,
            //      http://stackoverflow.com/q/557823/2068807
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// Must run after setupSize, because the background box is drawn at the form's final size.
        /// A missing translation shows as its key in question marks, such as ?Undo?.
        /// </summary>
        void setupColors()
        {
            Flowchart.Style style = Main.ColorScheme["Page"];

            this.lblBackground.Size = this.Size;
            this.lblBackground.Location = new Point(0, 0);
            this.lblBackground.Image = MainGraphics.CreateBox(this.lblBackground.Width, this.lblBackground.Height, style);
            this.lblBackground.SendToBack();
            this.BackColor = style.FillColor;

            setupButton(btnUndo, style.TextColor, style.FillColor);
            setupButton(btnRedo, style.TextColor, style.FillColor);
            setupButton(btnChooseStyle, style.TextColor, style.FillColor);
            setupButton(btnAttributes, style.TextColor, style.FillColor);

            this.btnUndo.Text = Main.Translation.Get("Menu", "Undo");
            this.btnRedo.Text = Main.Translation.Get("Menu", "Redo");
            this.btnChooseStyle.Text = Main.Translation.Get("Menu", "Choose Scheme");
            this.btnAttributes.Text = Main.Translation.Get("Menu", "Program Attributes");
        }

        void setupButton(Button button, Color text, Color background)
        {
            // Matching the hover colour to the background hides the flat style's own hover tint;
            // the MouseEnter and MouseLeave handlers give the hover feedback instead.
            button.FlatAppearance.MouseOverBackColor = background;
            button.BackColor = background;
            button.ForeColor = text;
        }

        void btnUndo_Click(object sender, EventArgs e)
        {
            GUI.Undo();
            this.disappear();
        }

        void btnRedo_Click(object sender, EventArgs e)
        {
            GUI.Redo();
            this.disappear();
        }

        void btnUndo_MouseEnter(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnUndo, true);
        }

        void btnUndo_MouseLeave(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnUndo, false);
        }

        void btnRedo_MouseEnter(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnRedo, true);
        }

        void btnRedo_MouseLeave(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnRedo, false);
        }

        void MenuUndo_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.appear();
            }
        }

        /// <summary>
        /// Order matters: scaling comes first so setupSize measures scaled buttons, fixPosition
        /// needs the final size, and Activate comes last so that a later click elsewhere raises
        /// Deactivate and closes the menu.
        /// </summary>
        void appear()
        {
            this.disappearing = false;
            // Clears focus so that no button shows a focus cue when the menu opens.
            this.ActiveControl = null;

            FormsApp.SetFontAndScale(this);
            this.Owner = FormsApp.EditorWindow;

            this.setupSize();
            this.fixPosition();
            this.setupColors();
            this.setupIcons();
            this.refreshControls();

            this.Activate();

        }

        void setupIcons()
        {
            this.btnUndo.Image = FormsApp.Icons["menu undo"];
            this.btnRedo.Image = FormsApp.Icons["menu redo"];
            this.btnChooseStyle.Image = FormsApp.Icons["menu choose scheme"];
            this.btnAttributes.Image = FormsApp.Icons["menu attributes"];
        }

        void refreshControls()
        {
            // While the program runs, only attributes and colour scheme are disabled; undo and
            // redo keep the visibility setupSize gave them.
            bool modeEdit = !Main.Program.IsRunning;

            this.btnAttributes.Enabled = modeEdit;
            this.btnChooseStyle.Enabled = modeEdit;
        }

        /// <summary>
        /// Clamps the menu into the desktop area, testing the top edge before the bottom. With an
        /// area 1080 pixels tall, Y = 1000 and a height of 160, the bottom would reach 1160, so y
        /// becomes 920.
        /// </summary>
        void fixPosition()
        {
            Rectangle r = GUI.GetDesktopArea(this.Caller);

            int x = Main.IsTextRightToLeft ? this.X - this.Width : this.X;
            int y = this.Y;

            if (y < r.Top) y = r.Top;
            else if (y + this.Height > r.Bottom) y = r.Bottom - this.Height;

            if (x < r.Left) x = r.Left;
            else if (x + this.Width > r.Right) x = r.Right - this.Width;

            this.Location = new Point(x, y);
        }

        void disappear()
        {
            this.disappearing = true;
            // Detaches the menu from the editor window before hiding; the editor is then raised
            // and reactivated.
            this.Owner = null;

            this.Hide();

            GUI.Editor.BringToFront();
            GUI.Editor.MakeActive();
        }
        /// <summary>
        /// Closes the menu when the user clicks or switches elsewhere, unless disappear is already
        /// under way.
        /// </summary>
        void MenuUndo_Deactivate(object sender, EventArgs e)
        {
            if (!this.disappearing)
            {
                this.disappear();
            }
        }

        private void MenuUndo_Load(object sender, EventArgs e)
        {

        }

        private void btnAttributes_Click(object sender, EventArgs e)
        {
            FormsApp.EditorWindow.EditProgramAttributes();
            this.disappear();
        }

        private void btnChooseStyle_Click(object sender, EventArgs e)
        {
            FormsApp.EditorWindow.ChooseColorScheme();
            this.disappear();
        }

        private void btnAttributes_MouseEnter(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnAttributes, true);
        }

        private void btnAttributes_MouseLeave(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnAttributes, false);
        }

        private void btnChooseStyle_MouseEnter(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnChooseStyle, true);
        }

        private void btnChooseStyle_MouseLeave(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnChooseStyle, false);
        }
    }
}
