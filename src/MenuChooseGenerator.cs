/*
 * Shows a borderless popup menu of output languages for a source code viewer and hands the chosen
 * generator key, or a template file picked through an open dialog, to GUI.SourceCode. The
 * constructor builds the controls, then sizes, paints, labels and wires up the buttons. Showing
 * the form raises VisibleChanged, which runs appear(): it takes the viewer as owner, re-applies
 * font and scale, size, position, colours and hover handlers, then activates. Every button handler
 * and the Deactivate event end in disappear(), which hides the menu and gives focus back to
 * Viewer. The disappearing flag stops disappear() from running a second time while the form is
 * still hiding.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Flowgorithm
{
    internal partial class MenuChooseGenerator : Form
    {
        /// <summary>
        /// Viewer becomes the menu's Owner each time it appears and receives focus again when it
        /// hides, so it must be assigned before the menu is first shown or disappear() will throw
        /// on the null reference.
        /// </summary>
        public SourceCodeForm Viewer = null;
        /// <summary>
        /// True from the start of disappear() until the next appear(); Deactivate reads it so that
        /// the deactivation caused by Hide() does not start a second disappear().
        /// </summary>
        public bool disappearing = false;
        /// <summary>
        /// Anchor point in screen coordinates that the caller sets before showing the menu;
        /// fixPosition() treats it as the left edge, or as the right edge when text runs right to
        /// left, and as the top edge.
        /// </summary>
        public int X, Y;

        /// <summary>
        /// The call order matters: setupSize() must run before setupColors(), because the
        /// background label is stretched to ClientSize.
        /// </summary>
        public MenuChooseGenerator()
        {
            InitializeComponent();            
            X = 0;
            Y = 0;
            setupSize();
            setupColors();
            setupIcons();
            setupButtons();
        }

        /// <summary>
        /// Registers hover behaviour with FormsApp for each button except the background label;
        /// appear() runs this again every time the menu is shown.
        /// </summary>
        private void setupButtons()
        {
            FormsApp.SetButtonHover(btnAda);
            FormsApp.SetButtonHover(btnApplescript);
            FormsApp.SetButtonHover(btnAutoHotKey);
            FormsApp.SetButtonHover(btnBash);
            FormsApp.SetButtonHover(btnCPP);
            FormsApp.SetButtonHover(btnCSharp);
            FormsApp.SetButtonHover(btnExcel);
            FormsApp.SetButtonHover(btnFortran);
            FormsApp.SetButtonHover(btnGroovy);
            FormsApp.SetButtonHover(btnJava);
            FormsApp.SetButtonHover(btnJavaScript);
            FormsApp.SetButtonHover(btnKotlin);
            FormsApp.SetButtonHover(btnLua);
            FormsApp.SetButtonHover(btnMATLAB);
            FormsApp.SetButtonHover(btnNim);
            FormsApp.SetButtonHover(btnPascal);
            FormsApp.SetButtonHover(btnPerl);
            FormsApp.SetButtonHover(btnPHP);
            FormsApp.SetButtonHover(btnPowershell);
            FormsApp.SetButtonHover(btnPython);
            FormsApp.SetButtonHover(btnQBasic);
            FormsApp.SetButtonHover(btnRuby);
            FormsApp.SetButtonHover(btnScala);
            FormsApp.SetButtonHover(btnSmalltalk);
            FormsApp.SetButtonHover(btnSwift3);
            FormsApp.SetButtonHover(btnTransactSQL);
            FormsApp.SetButtonHover(btnTypeScript);
            FormsApp.SetButtonHover(btnVBA);
            FormsApp.SetButtonHover(btnVBNet);
            FormsApp.SetButtonHover(btnAuto);
            FormsApp.SetButtonHover(btnGaddis);
            FormsApp.SetButtonHover(btnIBO);
            FormsApp.SetButtonHover(btnOpen);
        }

        /// <summary>
        /// Replaces the images set in the designer with entries from FormsApp.Icons, looked up by
        /// "logo " plus a name. A key that is missing from Icons will fail here, inside the
        /// constructor.
        /// </summary>
        private void setupIcons()
        {
            btnAuto.Image = FormsApp.Icons["logo auto"];
            btnAda.Image = FormsApp.Icons["logo ada"];
            btnApplescript.Image = FormsApp.Icons["logo applescript"];
            btnAutoHotKey.Image = FormsApp.Icons["logo autohotkey"];
            btnBash.Image = FormsApp.Icons["logo bash"];
            btnCPP.Image = FormsApp.Icons["logo c++"];
            btnCSharp.Image = FormsApp.Icons["logo c#"];
            btnExcel.Image = FormsApp.Icons["logo excel"];
            btnFortran.Image = FormsApp.Icons["logo fortran"];
            btnGaddis.Image = FormsApp.Icons["logo gaddis"];
            btnGroovy.Image = FormsApp.Icons["logo groovy"];
            btnIBO.Image = FormsApp.Icons["logo ibo"];
            btnJava.Image = FormsApp.Icons["logo java"];
            btnJavaScript.Image = FormsApp.Icons["logo javascript"];
            btnKotlin.Image = FormsApp.Icons["logo kotlin"];
            btnLua.Image = FormsApp.Icons["logo lua"];
            btnMATLAB.Image = FormsApp.Icons["logo matlab"];
            btnNim.Image = FormsApp.Icons["logo nim"];
            btnOpen.Image = FormsApp.Icons["logo open"];
            btnPascal.Image = FormsApp.Icons["logo pascal"];
            btnPerl.Image = FormsApp.Icons["logo perl"];
            btnPHP.Image = FormsApp.Icons["logo php"];
            btnPowershell.Image = FormsApp.Icons["logo powershell"];
            btnPython.Image = FormsApp.Icons["logo python"];
            btnQBasic.Image = FormsApp.Icons["logo qbasic"];
            btnRuby.Image = FormsApp.Icons["logo ruby"];
            btnScala.Image = FormsApp.Icons["logo scala"];
            btnSmalltalk.Image = FormsApp.Icons["logo smalltalk"];
            btnSwift3.Image = FormsApp.Icons["logo swift"];
            btnTransactSQL.Image = FormsApp.Icons["logo transact-sql"];
            btnTypeScript.Image = FormsApp.Icons["logo typescript"];
            btnVBA.Image = FormsApp.Icons["logo vba"];
            btnVBNet.Image = FormsApp.Icons["logo vb"];
        }

        /// <summary>
        /// Fires when the user clicks outside the menu, so the menu closes the way a popup normally
        /// does; the flag check skips the call when the deactivation comes from disappear() itself.
        /// </summary>
        private void MenuChooseLanguage_Deactivate(object sender, EventArgs e)
        {
            if (!disappearing)
            {
                disappear();
            }
        }

        /// <summary>
        /// Runs on every show, so font, scale, colours and translated texts are current each time.
        /// The steps are ordered: size first, since fixPosition() reads Width and Height and
        /// setupColors() reads ClientSize.
        /// </summary>
        private void appear(){
            disappearing = false;
            FormsApp.SetFontAndScale(this);
            // Clearing the active control leaves no button with focus when the menu opens.
            this.ActiveControl = null;
            // Owning the menu by the viewer keeps it above the viewer window while it is open.
            Owner = Viewer;
            setupSize();
            fixPosition();
            setupColors();
            setupButtons();
            Activate();
        }

        /// <summary>
        /// Setting disappearing before Hide() matters because hiding the active form raises
        /// Deactivate, and the flag makes that handler return without action. Hide() also raises
        /// VisibleChanged, but with Visible false, so appear() is not called.
        /// </summary>
        private void disappear()
        {
            disappearing = true;
            // The owner is released before hiding, and focus is then handed back to the viewer
            // explicitly.
            Owner = null;
            this.Hide();
            Viewer.BringToFront();
            Viewer.Activate();
        }

        /// <summary>
        /// Fits the client area to the button grid, leaving the same margin on the right and bottom
        /// as btnCSharp has on the left. btnOpen is the bottom-right button, so with the designer
        /// values Left 12, btnOpen at (516, 396) and size 160x48, the size comes to 516+160+12 =
        /// 688 by 396+48+12 = 456.
        /// </summary>
        private void setupSize()
        {
            var btn = btnOpen;
            int space = btnCSharp.Left;
            int cx = btn.Right + space;
            int cy = btn.Bottom + space;
            ClientSize = new Size(cx, cy);
        }

        /// <summary>
        /// Places the menu at the anchor (X, Y) and then clamps it into the desktop area that
        /// GUI.GetDesktopArea reports for this form.
        /// </summary>
        private void fixPosition()
        {
            Rectangle area = GUI.GetDesktopArea(this);
            // With right-to-left text the anchor marks the menu's right edge, so the width is
            // subtracted: X = 900 and Width 688 give x = 212.
            int x = Main.IsTextRightToLeft ? X - Width : X;
            int y = Y;
            // Vertical clamp: for an area running from 0 to 1040 with Y = 900 and Height 456, the
            // bottom edge would reach 1356, so y becomes 1040 - 456 = 584. A y above the top of
            // the area is moved down to the top instead.
            if (y < area.Top)
            {
                y = area.Top;
            }
            else if (y + Height > area.Bottom)
            {
                y = area.Bottom - this.Height;
            }
            // Horizontal clamp, handled the same way: a left edge past area.Left moves right to
            // it, and a right edge past area.Right moves the menu left until the two edges meet.
            if (x < area.Left)
            {
                x = area.Left;
            }
            else if (x + Width > area.Right)
            {
                x = area.Right - this.Width;
            }
            Location = new Point(x, y);
        }

        /// <summary>
        /// The only path into appear(): it runs whenever the form becomes visible, whatever code
        /// showed it.
        /// </summary>
        private void MenuChooseLanguage_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                appear();
            }
        }

        /// <summary>
        /// Each language button follows this pattern: pass a lowercase key to
        /// GUI.SourceCode.SetGeneratorWithKey, then close the menu. The key has to match what
        /// SetGeneratorWithKey accepts, and it is independent of the button's translated text.
        /// </summary>
        private void btnCSharp_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("c#");
            disappear();
        }

        private void btnCPP_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("c++");
            disappear();
        }

        private void btnJava_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("java");
            disappear();
        }

        private void btnJavaScript_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("javascript");
            disappear();
        }

        private void btnLua_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("lua");
            disappear();
        }

        private void btnPascal_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("pascal");
            disappear();
        }

        private void btnPerl_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("perl");
            disappear();
        }

        private void btnPHP_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("php");
            disappear();
        }

        private void btnPowershell_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("powershell");
            disappear();
        }

        private void btnPython_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("python");
            disappear();
        }

        private void btnQBasic_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("qbasic");
            disappear();
        }

        private void btnRuby_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("ruby");
            disappear();
        }

        private void btnScala_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("scala");
            disappear();
        }

        private void btnSmalltalk_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("smalltalk");
            disappear();
        }

        /// <summary>
        /// The key is "swift" even though the button is named btnSwift3.
        /// </summary>
        private void btnSwift3_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("swift");
            disappear();
        }

        private void btnTypeScript_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("typescript");
            disappear();
        }

        private void btnVBA_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("vba");
            disappear();
        }

        /// <summary>
        /// The key is "vb", which matches the "logo vb" icon name and the "VB" translation key
        /// rather than the button name.
        /// </summary>
        private void btnVBNet_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("vb");
            disappear();
        }

        private void btnGaddis_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("gaddis");
            disappear();
        }

        private void btnIBO_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("ibo");
            disappear();
        }

        private void btnAuto_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("auto");
            disappear();
        }

        /// <summary>
        /// Paints the background as well as setting texts. The background label is resized to fill
        /// the client area, given a box image drawn with the window-body fill and border colours,
        /// and sent to the back so the buttons draw over it. It must run after setupSize().
        /// </summary>
        private void setupColors()
        {
            Flowchart.Style box = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowBody);
            lblBackground.Size = ClientSize;
            lblBackground.Location = new Point(0, 0);
            lblBackground.Image = MainGraphics.CreateBox(lblBackground.Width, lblBackground.Height, box.FillColor, box.BorderColor, true, true, true, true);
            lblBackground.SendToBack();

            // Button captions come from the "Source Code Viewer" translation section; the Open
            // button uses the "Menu" section. Some calls also pass a third string.
            btnAda.Text = Main.Translation.Get("Source Code Viewer", "Ada");
            btnApplescript.Text = Main.Translation.Get("Source Code Viewer", "Applescript", "Applescript");
            btnAutoHotKey.Text = Main.Translation.Get("Source Code Viewer", "AutoHotKey", "AutoHotKey");
            btnBash.Text = Main.Translation.Get("Source Code Viewer", "Bash");
            btnCPP.Text = Main.Translation.Get("Source Code Viewer", "C++");
            btnCSharp.Text = Main.Translation.Get("Source Code Viewer", "C#");
            btnExcel.Text = Main.Translation.Get("Source Code Viewer", "Excel", "Excel (VBA)");
            btnFortran.Text = Main.Translation.Get("Source Code Viewer", "Fortran");
            btnGroovy.Text = Main.Translation.Get("Source Code Viewer", "Groovy");
            btnJava.Text = Main.Translation.Get("Source Code Viewer", "Java");
            btnJavaScript.Text = Main.Translation.Get("Source Code Viewer", "JavaScript");
            btnKotlin.Text = Main.Translation.Get("Source Code Viewer", "Kotlin", "Kotlin");
            btnLua.Text = Main.Translation.Get("Source Code Viewer", "Lua");
            btnMATLAB.Text = Main.Translation.Get("Source Code Viewer", "MATLAB");
            btnNim.Text = Main.Translation.Get("Source Code Viewer", "Nim");
            btnPascal.Text = Main.Translation.Get("Source Code Viewer", "Pascal");
            btnPerl.Text = Main.Translation.Get("Source Code Viewer", "Perl");
            btnPowershell.Text = Main.Translation.Get("Source Code Viewer", "Powershell");
            btnPHP.Text = Main.Translation.Get("Source Code Viewer", "PHP");
            btnPython.Text = Main.Translation.Get("Source Code Viewer", "Python");
            btnQBasic.Text = Main.Translation.Get("Source Code Viewer", "QBasic");
            btnRuby.Text = Main.Translation.Get("Source Code Viewer", "Ruby");
            btnScala.Text = Main.Translation.Get("Source Code Viewer", "Scala");
            btnSmalltalk.Text = Main.Translation.Get("Source Code Viewer", "Smalltalk");
            btnSwift3.Text = Main.Translation.Get("Source Code Viewer", "Swift");
            btnTransactSQL.Text = Main.Translation.Get("Source Code Viewer", "Transact-SQL");
            btnTypeScript.Text = Main.Translation.Get("Source Code Viewer", "TypeScript");
            btnVBA.Text = Main.Translation.Get("Source Code Viewer", "VBA");
            btnVBNet.Text = Main.Translation.Get("Source Code Viewer", "VB");
            btnGaddis.Text = Main.Translation.Get("Source Code Viewer", "Gaddis");
            btnIBO.Text = Main.Translation.Get("Source Code Viewer", "IBO");
            btnAuto.Text = Main.Translation.Get("Source Code Viewer", "Auto");
            btnOpen.Text = Main.Translation.Get("Menu", "Open");
        }

        /// <summary>
        /// Asks for a program template file and, only if the dialog returns OK, loads the generator
        /// from that file. The menu closes in both cases, so cancelling the dialog also dismisses
        /// it.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The filter uses the file dialog's description|pattern pair format: first *.fpgt
            // template files, then all files, with both descriptions translated.
            string filter = Main.Translation.Get("Dialog", "Program Template Files") + " (*.fpgt)|*.fpgt" + "|" + Main.Translation.Get("Dialog", "All Files") + " (*.*)|*.*";
            FormsApp.PromptFileResult result = FormsApp.PromptFileOpen(
                    this,
                    Main.Translation.Get("Dialog", "Open Program Template"),
                    filter,
                    "fpgt",
                    "");
            // When the dialog is cancelled, the current generator stays unchanged.
            if (result.OK)
            {
                GUI.SourceCode.SetGeneratorFromFile(result.FileName);
            }
            disappear();
        }

        private void btnMATLAB_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("matlab");
            disappear();
        }

        private void btnFortran_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("fortran");
            disappear();
        }

        private void btnNim_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("nim");
            disappear();
        }

        private void btnBash_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("bash");
            disappear();
        }

        private void btnApplescript_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("applescript");
            disappear();
        }

        /// <summary>
        /// The key is hyphenated ("transact-sql"), the same spelling used for the icon lookup in
        /// setupIcons().
        /// </summary>
        private void btnTransactSQL_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("transact-sql");
            disappear();
        }

        private void btnAda_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("ada");
            disappear();
        }

        private void btnKotlin_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("kotlin");
            disappear();
        }

        private void MenuChooseGenerator_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The Excel button has its own key, "excel", separate from the plain "vba" key used by
        /// btnVBA.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("excel");
            disappear();
        }

        private void btnAutoHotKey_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("autohotkey");
            disappear();
        }

        private void btnGroovy_Click(object sender, EventArgs e)
        {
            GUI.SourceCode.SetGeneratorWithKey("groovy");
            disappear();
        }
    }
}
