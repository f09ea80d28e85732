/*
 * Pops up a borderless menu from which the user picks a flowchart statement to insert, or a block
 * to paste, at one spot in a block. The opener sets Block, Index, X, Y and Caller and then shows
 * the form. Becoming visible runs appear, which rescales, recolors, relabels, sizes and places the
 * window inside the desktop area before activating it. Each statement button builds a new
 * statement and passes it, with Block and Index, to GUI.Insert; it then hides the menu and hands
 * focus back to the editor. Losing focus also hides the menu. The shared FormsApp.ShowFullMenu
 * flag picks the compact or full layout and persists between showings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
    internal partial class MenuAdd : Form
    {
        /// <summary>
        /// Target block and position for whatever the menu adds; every insert handler and paste
        /// read them unchanged, so the opener must set both before showing the form.
        /// </summary>
        public Stm.Block Block;
        public int Index;
        public Stm.Function Function;
        /// <summary>
        /// Set to true in disappear just before Hide and back to false in appear, so a Deactivate
        /// that arrives after a button click does not run disappear a second time.
        /// </summary>
        public Boolean disappearing; //Used to prevent the disappear code from running more than once

        /// <summary>
        /// Screen point the menu is anchored to: the top-left corner, or the top-right corner when
        /// text runs right to left. fixPosition writes the clamped Y back but leaves X as given.
        /// </summary>
        public int X, Y;
        /// <summary>
        /// Form whose screen's desktop area bounds the menu in fixPosition.
        /// </summary>
        public Form Caller;

        public MenuAdd()
        {
            InitializeComponent();
            // Lays the window out once at construction; appear repeats this with current colors
            // and scale each time the form becomes visible.
            setupWindow();
        }
        /// <summary>
        /// Sizes the client area so the last visible button gets a right and bottom margin equal to
        /// the clipboard label's left and top offsets, making the menu's margins symmetric.
        /// </summary>
        private void setupSize()
        {
            //Sets options to determine location and size of window
            int take, drop;
            System.Windows.Forms.Control lastControl;

            take = lblClipboard.Left;
            drop = lblClipboard.Top;

            // With the designer layout both margins are 16. The full menu ends at btnClose (right
            // 488, bottom 568), giving 504 by 584. The compact menu ends at btnDo (bottom 392),
            // giving 504 by 408, which cuts off the graphics and file rows.
            if (FormsApp.ShowFullMenu)
            {
                lastControl = btnClose;
            } else
            {
                lastControl = btnDo;
            }


            // set the full client size of the form
            ClientSize = new Size(lastControl.Right + take, lastControl.Bottom + drop);
        }
        /// <summary>
        /// Places the window at X, Y, then pulls it back inside the desktop area of Caller's
        /// screen, vertically first and then horizontally.
        /// </summary>
        private void fixPosition()
        {
            Rectangle area = GUI.GetDesktopArea(Caller);
            // In right-to-left mode X marks the right edge, so the window starts Width to its
            // left. Because X is never written back, repeated calls subtract Width from the same
            // anchor.
            int newX = Main.IsTextRightToLeft ? X - Width : X;
            int newY = Y;
            // A window taller than the area has its top pinned to area.Top, because the bottom
            // check sits in the else branch. Example: area bottom 1080, Y 900, height 584; 900 +
            // 584 = 1484 exceeds 1080, so newY becomes 496.
            if (newY < area.Top)
            {
                newY = area.Top;
            }
            else if (newY + Height > area.Bottom)
            {
                newY = area.Bottom - Height;
            }
            if (newX < area.Left)
            {
                newX = area.Left;
            }
            else if (newX + Width > area.Right)
            {
                newX = area.Right - Width;
            }
            Location = new Point(newX, newY);
            // Storing the clamped Y means a later setupWindow, such as after the more/less toggle,
            // starts from the shifted top rather than the original one.
            Y = newY;
        }
        private void setupColors()
        {
            //Sets up colors of buttons based on the current color scheme

            //First, set the form's colors
            Flowchart.Style s, t;
            // "Page" supplies the form fill, button backgrounds and column label text. "Header"
            // supplies only the text color of the section titles, whose background images
            // CreateMenuTitleBox builds to fit each label.
            s = Main.ColorScheme["Page"];
            t = Main.ColorScheme["Header"];
            BackColor = s.FillColor;

            //Setup Labels
            lblClipboard.BackgroundImage = FormsApp.CreateMenuTitleBox((Control)lblClipboard);
            lblClipboard.ForeColor = t.TextColor;
            lblFile.BackgroundImage = FormsApp.CreateMenuTitleBox((Control)lblFile);
            lblFile.ForeColor = t.TextColor;
            lblMiscellaneous.BackgroundImage = FormsApp.CreateMenuTitleBox((Control)lblMiscellaneous);
            lblMiscellaneous.ForeColor = t.TextColor;
            lblStatement.BackgroundImage = FormsApp.CreateMenuTitleBox((Control)lblStatement);
            lblStatement.ForeColor = t.TextColor;
            lblGraphics.BackgroundImage = FormsApp.CreateMenuTitleBox((Control)lblGraphics);
            lblGraphics.ForeColor = t.TextColor;


            //Setup all other buttons
            btnPaste.Enabled = Main.Program.CanPasteBlock();
            // Giving the hover and checked states the page color keeps the flat buttons from
            // flashing another color; hover feedback comes from image swaps instead.
            setupButton(btnPaste, s.FillColor);
            setupButton(btnMoreLess, s.FillColor);
            setupButton(btnAssign, s.FillColor);
            setupButton(btnBreakpoint, s.FillColor);
            setupButton(btnCall, s.FillColor);
            setupButton(btnComment, s.FillColor);
            setupButton(btnDeclare, s.FillColor);
            setupButton(btnDo, s.FillColor);
            setupButton(btnIf, s.FillColor);
            setupButton(btnInput, s.FillColor);
            setupButton(btnOutput, s.FillColor);
            setupButton(btnFor, s.FillColor);
            setupButton(btnWhile, s.FillColor);
            setupButton(btnForward, s.FillColor);
            setupButton(btnTurn, s.FillColor);
            setupButton(btnHome, s.FillColor);
            // Resting images. Each MouseLeave handler sets the same keys back after its MouseEnter
            // handler has swapped in the matching hover image.
            btnAssign.Image = FormsApp.ShapeImages["assign button"];
            btnBreakpoint.Image = FormsApp.ShapeImages["breakpoint button"];
            btnCall.Image = FormsApp.ShapeImages["call button"];
            btnComment.Image = FormsApp.ShapeImages["comment button"];
            btnDeclare.Image = FormsApp.ShapeImages["declare button"];
            btnDo.Image = FormsApp.ShapeImages["do button"];
            btnIf.Image = FormsApp.ShapeImages["if button"];
            btnInput.Image = FormsApp.ShapeImages["Input button"];
            btnOutput.Image = FormsApp.ShapeImages["output button"];
            btnFor.Image = FormsApp.ShapeImages["for button"];
            btnWhile.Image = FormsApp.ShapeImages["while button"];
            btnForward.Image = FormsApp.ShapeImages["forward button"];
            btnTurn.Image = FormsApp.ShapeImages["turn button"];
            btnHome.Image = FormsApp.ShapeImages["home button"];
            btnOpen.Image = FormsApp.ShapeImages["open button"];
            btnClose.Image = FormsApp.ShapeImages["close button"];
            btnRead.Image = FormsApp.ShapeImages["read button"];
            btnWrite.Image = FormsApp.ShapeImages["write button"];

            //Setup Labels
            lblControl.ForeColor = s.TextColor;
            lblIO.ForeColor = s.TextColor;
            lblLoops.ForeColor = s.TextColor;
            lblVariables.ForeColor = s.TextColor;


            //Setup Language
            lblClipboard.Text = Main.Translation.Get("Add Shape Popup", "Clipboard Label");
            lblMiscellaneous.Text = Main.Translation.Get("Add Shape Popup", "Miscellaneous Label");
            lblStatement.Text = Main.Translation.Get("Add Shape Popup", "Statement Label");
            lblIO.Text = Main.Translation.Get("Add Shape Popup", "IO Column");
            lblVariables.Text = Main.Translation.Get("Add Shape Popup", "Variable Column");
            lblControl.Text = Main.Translation.Get("Add Shape Popup", "Control Column");
            lblLoops.Text = Main.Translation.Get("Add Shape Popup", "Loop Column");
            lblGraphics.Text = Main.Translation.Get("Add Shape Popup", "Graphics Label");
            lblFile.Text = Main.Translation.Get("Add Shape Popup", "Files Label");
            // Paste is labelled only when a block can be pasted; otherwise it stays disabled with
            // empty text, matching the Enabled test above.
            if (Main.Program.CanPasteBlock())
            {
                btnPaste.Text = Main.Translation.Get("Menu", "Paste");
            } else
            {
                btnPaste.Text = "";
            }
        }
        /// <summary>
        /// Overwrites the designer's transparent hover color with the given color and removes the
        /// border, so the button blends into the page background.
        /// </summary>
        private void setupButton(Button button, Color background)
        {
            //Sets up button based on pull in parameters

            button.FlatAppearance.CheckedBackColor = background;
            button.FlatAppearance.MouseOverBackColor = background;
            button.FlatAppearance.BorderColor = background;
            button.FlatAppearance.BorderSize = 0;
            button.BackColor = background;



        }
        /// <summary>
        /// Inserts a fresh input statement at Index in Block, then hides the menu. Every other
        /// statement button follows the same pattern with its own statement type.
        /// </summary>
        private void btnInput_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Input());
            disappear();
        }
        private void btnOutput_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Output());
            disappear();
        }
        private void btnDeclare_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Declare());
            disappear();
        }
        private void btnAssign_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Assign());
            disappear();
        }
        private void btnIf_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.IfBranch());
            disappear();
        }
        private void btnFor_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.ForLoop());
            disappear();
        }
        private void btnWhile_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.WhileLoop());
            disappear();
        }
        private void btnDo_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.DoLoop());
            disappear();
        }
        private void btnCall_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Call());
            disappear();
        }
        private void btnComment_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Comment());
            disappear();
        }
        /// <summary>
        /// Paste places the clipboard block at the same position an insert would use.
        /// </summary>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            GUI.Paste(Block, Index);
            disappear();
        }
        private void btnBreakpoint_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Breakpoint());
            disappear();
        }
        /// <summary>
        /// Fires when focus moves outside the menu, for example after a click elsewhere; hides the
        /// menu unless a button handler already has.
        /// </summary>
        private void MenuAdd_Deactivate(object sender, EventArgs e)
        {
            if (!disappearing)
                disappear();
        }
        /// <summary>
        /// The flag is raised before Hide because hiding the active form can raise Deactivate.
        /// Clearing Owner detaches the popup from the editor window. Bringing the editor forward
        /// and activating it returns keyboard focus to the flowchart.
        /// </summary>
        private void disappear()
        {
            disappearing = true;
            this.Owner = null;
            this.Hide();
            GUI.Editor.BringToFront();
            GUI.Editor.MakeActive();
        }
        /// <summary>
        /// Order matters here. Scaling runs first so setupWindow measures the scaled sizes. Colors
        /// and images are set before layout. Activate comes last so that a later loss of focus
        /// raises Deactivate. Clearing ActiveControl leaves no button showing a focus cue, and
        /// setting Owner keeps the popup above the editor window.
        /// </summary>
        private void appear()
        {
            disappearing = false;
            FormsApp.SetFontAndScale(this);
            this.ActiveControl = null;
            this.Owner = FormsApp.EditorWindow;
            setupColors();
            setupIcons();
            setupWindow();
            Activate();
        }
        /// <summary>
        /// Sets the toggle icon, then the size, then the position; fixPosition must run after
        /// setupSize because it clamps using the new Width and Height.
        /// </summary>
        private void setupWindow()
        {
            setMoreLessButton();
            setupSize();
            fixPosition();
            // Centers the toggle horizontally: with a client width of 504 and a button width of
            // 40, Left = 252 - 20 = 232.
            btnMoreLess.Left = ClientRectangle.Width / 2 - btnMoreLess.Width / 2;


            // The background label fills the whole client area and is sent to the back, so every
            // button and label draws over it. The form's own background image is built the same
            // way from the "Page" style.
            lblBackground.Size = this.ClientSize;
            lblBackground.Location = new Point(0,0);
            lblBackground.SendToBack();
            lblBackground.Image = MainGraphics.CreateBox(lblBackground.Width, lblBackground.Height, Main.ColorScheme["Page"]);

            BackgroundImage = MainGraphics.CreateBox(ClientSize.Width, ClientSize.Height, Main.ColorScheme["Page"]);
            refreshAll();
        }

        /// <summary>
        /// Repaints each child control so the new size, colors and images show at once instead of
        /// on the next natural paint.
        /// </summary>
        private void refreshAll()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                Controls[i].Refresh();
            }
        }

        /// <summary>
        /// The toggle shows "show less" while the full menu is on and "show more" while the menu is
        /// compact.
        /// </summary>
        private void setMoreLessButton()
        {
            if (FormsApp.ShowFullMenu)
            {
                btnMoreLess.Image = FormsApp.Icons["toolbar show less"];
            }
            else
            {
                btnMoreLess.Image = FormsApp.Icons["toolbar show more"];
            }
        }
        /// <summary>
        /// Paste uses an icon with the shared hover scheme rather than a shape image, and it starts
        /// in the non-hover state.
        /// </summary>
        private void setupIcons()
        {
            btnPaste.Image = FormsApp.Icons["menu paste"];
            FormsApp.SetHoverScheme(btnPaste, false);
        }

        /// <summary>
        /// Paste and the more/less toggle get hover feedback from FormsApp.SetHoverScheme; the
        /// shape buttons swap images instead.
        /// </summary>
        private void btnPaste_MouseEnter(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnPaste, true);
        }

        private void btnPaste_MouseLeave(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnPaste, false);
        }

        private void btnMoreLess_MouseEnter(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnMoreLess, true);
        }

        private void btnMoreLess_MouseLeave(object sender, EventArgs e)
        {
            FormsApp.SetHoverScheme(btnMoreLess, false);
        }

        private void btnComment_MouseEnter(object sender, EventArgs e)
        {
            btnComment.Image = FormsApp.ShapeImages["comment hover"];
        }

        private void btnComment_MouseLeave(object sender, EventArgs e)
        {
            btnComment.Image = FormsApp.ShapeImages["comment button"];
        }
        private void btnInput_MouseEnter(object sender, EventArgs e)
        {
            btnInput.Image = FormsApp.ShapeImages["input hover"];

        }

        private void btnInput_MouseLeave(object sender, EventArgs e)
        {
            btnInput.Image = FormsApp.ShapeImages["input button"];

        }

        private void btnOutput_MouseEnter(object sender, EventArgs e)
        {
            btnOutput.Image = FormsApp.ShapeImages["output hover"];

        }

        private void btnOutput_MouseLeave(object sender, EventArgs e)
        {
            btnOutput.Image = FormsApp.ShapeImages["output button"];

        }

        private void btnDeclare_MouseEnter(object sender, EventArgs e)
        {
            btnDeclare.Image = FormsApp.ShapeImages["declare hover"];

        }

        private void btnDeclare_MouseLeave(object sender, EventArgs e)
        {
            btnDeclare.Image = FormsApp.ShapeImages["declare button"];

        }

        private void btnAssign_MouseEnter(object sender, EventArgs e)
        {
            btnAssign.Image = FormsApp.ShapeImages["assign hover"];

        }

        private void btnAssign_MouseLeave(object sender, EventArgs e)
        {
            btnAssign.Image = FormsApp.ShapeImages["assign button"];

        }

        private void btnIf_MouseEnter(object sender, EventArgs e)
        {
            btnIf.Image = FormsApp.ShapeImages["if hover"];

        }

        private void btnIf_MouseLeave(object sender, EventArgs e)
        {
            btnIf.Image = FormsApp.ShapeImages["if button"];

        }

        private void btnCall_MouseEnter(object sender, EventArgs e)
        {
            btnCall.Image = FormsApp.ShapeImages["call hover"];

        }

        private void btnCall_MouseLeave(object sender, EventArgs e)
        {
            btnCall.Image = FormsApp.ShapeImages["call button"];

        }

        private void btnWhile_MouseEnter(object sender, EventArgs e)
        {
            btnWhile.Image = FormsApp.ShapeImages["while hover"];

        }

        private void btnWhile_MouseLeave(object sender, EventArgs e)
        {
            btnWhile.Image = FormsApp.ShapeImages["while button"];

        }

        private void btnFor_MouseEnter(object sender, EventArgs e)
        {
            btnFor.Image = FormsApp.ShapeImages["for hover"];

        }

        private void btnFor_MouseLeave(object sender, EventArgs e)
        {
            btnFor.Image = FormsApp.ShapeImages["for button"];

        }

        private void btnDo_MouseEnter(object sender, EventArgs e)
        {
            btnDo.Image = FormsApp.ShapeImages["do hover"];

        }

        private void btnDo_MouseLeave(object sender, EventArgs e)
        {
            btnDo.Image = FormsApp.ShapeImages["do button"];

        }

        private void btnBreakpoint_MouseEnter(object sender, EventArgs e)
        {
            btnBreakpoint.Image = FormsApp.ShapeImages["breakpoint hover"];
        }

        private void btnBreakpoint_MouseLeave(object sender, EventArgs e)
        {
            btnBreakpoint.Image = FormsApp.ShapeImages["breakpoint button"];
        }

        private void btnHome_MouseEnter(object sender, EventArgs e)
        {
            btnHome.Image = FormsApp.ShapeImages["home hover"];

        }

        private void btnHome_MouseLeave(object sender, EventArgs e)
        {
            btnHome.Image = FormsApp.ShapeImages["home button"];

        }

        /// <summary>
        /// VisibleChanged fires on both Show and Hide; only becoming visible rebuilds the menu.
        /// </summary>
        private void MenuAdd_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                appear();
        }

        private void MenuAdd_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btnTurn_MouseEnter(object sender, EventArgs e)
        {
            btnTurn.Image = FormsApp.ShapeImages["turn hover"];

        }

        private void btnTurn_MouseLeave(object sender, EventArgs e)
        {
            btnTurn.Image = FormsApp.ShapeImages["turn button"];

        }

        private void btnForward_MouseEnter(object sender, EventArgs e)
        {
            btnForward.Image = FormsApp.ShapeImages["forward hover"];
        }

        private void btnForward_MouseLeave(object sender, EventArgs e)
        {
            btnForward.Image = FormsApp.ShapeImages["forward button"];

        }

        /// <summary>
        /// The graphics row lies below the compact height of 408, so its buttons can be clicked
        /// only in the full layout; they insert the same way as the statement buttons.
        /// </summary>
        private void btnTurn_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Turn());
            disappear();
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Forward());
            disappear();
        }

        private void btnOpen_MouseEnter(object sender, EventArgs e)
        {
            btnOpen.Image = FormsApp.ShapeImages["open hover"];

        }

        private void btnOpen_MouseLeave(object sender, EventArgs e)
        {
            btnOpen.Image = FormsApp.ShapeImages["open button"];

        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            btnClose.Image = FormsApp.ShapeImages["close hover"];

        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.Image = FormsApp.ShapeImages["close button"];

        }

        private void btnRead_MouseEnter(object sender, EventArgs e)
        {
            btnRead.Image = FormsApp.ShapeImages["read hover"];

        }

        private void btnRead_MouseLeave(object sender, EventArgs e)
        {
            btnRead.Image = FormsApp.ShapeImages["read button"];

        }

        private void btnWrite_MouseEnter(object sender, EventArgs e)
        {
            btnWrite.Image = FormsApp.ShapeImages["write hover"];

        }

        private void btnWrite_MouseLeave(object sender, EventArgs e)
        {
            btnWrite.Image = FormsApp.ShapeImages["write button"];

        }

        /// <summary>
        /// The file row is likewise reachable only in the full layout; each file button inserts its
        /// statement at Block and Index and then hides the menu.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Open());
            disappear();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Read());
            disappear();
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Write());
            disappear();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Close());
            disappear();
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            GUI.Insert(Block, Index, new Stm.Home());
            disappear();
        }

        private void MenuAdd_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Flipping the shared flag also changes every later showing of the menu. setupWindow then
        /// resizes the window to reveal or hide the lower rows and clamps the position again.
        /// </summary>
        private void btnMoreLess_Click(object sender, EventArgs e)
        {
            FormsApp.ShowFullMenu = !FormsApp.ShowFullMenu;
            setupWindow();
        }
    }
}
