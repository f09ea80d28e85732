/*
 * Lets the user pick a translation as a modal dialog result: the caller reads the public
 * Translation field once DialogResult is OK. The constructor builds the controls and applies the
 * shared font and scale. Load then hides the browse button, puts an icon and hover behaviour on
 * each language button, and applies colours and translated text. A language button passes its code
 * to choose, which looks the translation up and closes the form. The hidden browse path loads an
 * INI file instead. Cancel closes with DialogResult.Cancel and leaves Translation as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// This form is for changing the language of the application.
// Each available translation has its own button on the form.
//
// Alternatively, the program also allows the user to browse for a translation
// file that may be outside the program.

namespace Flowgorithm
{
    public partial class ChangeLanguage : Form
    {
        // *** Initializers ****************************************************************************************************

        public ChangeLanguage()
        {
            // The designer controls must exist before the shared font and scale are applied to
            // them.
            InitializeComponent();
            FormsApp.SetFontAndScale(this);
        }

        /// <summary>
        /// Runs each time the form is shown, so the browse button starts hidden on every opening,
        /// whatever its state was the last time.
        /// </summary>
        private void ChooseLanguage_Load(object sender, EventArgs e)
        {
            // The panel is redrawn here, before its background image is rebuilt in applySettings.
            pnlBody.Refresh();
            btnBrowse.Visible = false;
            // Only Visible is toggled later by the key handler, so Enabled is set here once and
            // stays true.
            btnBrowse.Enabled = true;

            setupIcons();
            applySettings();
        }

        /// <summary>
        /// Colours, header images and text come from shared FormsApp settings and the current
        /// translation, not from the designer values.
        /// </summary>
        private void applySettings()
        {
            // Set the colors, fonts, text, etc
            lblTitle.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.HeadText);
            lblTitle.BackgroundImage = FormsApp.CreateHeader(lblTitle);

            lblIcon.BackgroundImage = FormsApp.CreateHeader(lblIcon);

            FormsApp.SetColors(pnlBody);
            // The box image is drawn at the panel's width and height at load time, so a later
            // change in panel size would need a new image.
            pnlBody.BackgroundImage = MainGraphics.CreateBox(pnlBody.Width, pnlBody.Height, pnlBody.BackColor, System.Drawing.SystemColors.ButtonShadow, false, false, false, true);
            lblTitle.Font = FormsApp.FontGUIHeader();
            // Periods in the menu entry become spaces, so if the entry were "Change Language..."
            // the title would be "Change Language" followed by three spaces.
            lblTitle.Text = Main.Translation.Get("Menu", "Change Language").Replace('.', ' ');

            // The window caption stays the program name, while the header label carries the
            // translated title.
            Text = "Flowgorithm";
            btnCancel.Text = Main.Translation.Get("Name", "Cancel");

        }

        /// <summary>
        /// The images assigned here replace the ones InitializeComponent loaded from the form's
        /// resources, and each icon key follows the pattern "translation " plus the button's
        /// language code.
        /// </summary>
        private void setupIcons()
        {
            lblIcon.Image = FormsApp.Icons["header translation"];

            btnENUK.Image = FormsApp.Icons["translation en-uk"];
            btnES.Image = FormsApp.Icons["translation es"];
            btnAF.Image = FormsApp.Icons["translation af"];
            btnAR.Image = FormsApp.Icons["translation ar"];
            btnCN.Image = FormsApp.Icons["translation cn"];
            btnCA.Image = FormsApp.Icons["translation ca"];
            btnCS.Image = FormsApp.Icons["translation cs"];
            btnDE.Image = FormsApp.Icons["translation de"];
            btnEN.Image = FormsApp.Icons["translation en"];
            btnESMX.Image = FormsApp.Icons["translation es-mx"];
            btnFA.Image = FormsApp.Icons["translation fa"];
            btnFR.Image = FormsApp.Icons["translation fr"];
            btnGL.Image = FormsApp.Icons["translation gl"];
            btnHR.Image = FormsApp.Icons["translation hr"];
            btnHE.Image = FormsApp.Icons["translation he"];
            btnHU.Image = FormsApp.Icons["translation hu"];
            btnID.Image = FormsApp.Icons["translation id"];
            btnIT.Image = FormsApp.Icons["translation it"];
            btnJA.Image = FormsApp.Icons["translation ja"];
            btnKO.Image = FormsApp.Icons["translation ko"];
            btnMN.Image = FormsApp.Icons["translation mn"];
            btnMS.Image = FormsApp.Icons["translation ms"];
            btnNL.Image = FormsApp.Icons["translation nl"];
            btnPL.Image = FormsApp.Icons["translation pl"];
            btnPT.Image = FormsApp.Icons["translation pt"];
            btnPTBR.Image = FormsApp.Icons["translation pt-br"];
            btnRO.Image = FormsApp.Icons["translation ro"];
            btnRU.Image = FormsApp.Icons["translation ru"];
            btnSL.Image = FormsApp.Icons["translation sl"];
            btnSV.Image = FormsApp.Icons["translation sv"];
            btnTA.Image = FormsApp.Icons["translation ta"];
            // btnTE gets an icon and hover handling like the others, but the designer leaves it
            // invisible and nothing in this form shows it.
            btnTE.Image = FormsApp.Icons["translation te"];
            btnTH.Image = FormsApp.Icons["translation th"];
            btnTR.Image = FormsApp.Icons["translation tr"];
            btnTW.Image = FormsApp.Icons["translation tw"];
            btnUK.Image = FormsApp.Icons["translation uk"];

            // Each hover hookup applies to one button, so a language button added later needs its
            // own call here as well as an image above.
            FormsApp.SetHoverButton(btnAF);
            FormsApp.SetHoverButton(btnAR);
            FormsApp.SetHoverButton(btnCA);
            FormsApp.SetHoverButton(btnCN);
            FormsApp.SetHoverButton(btnCS);
            FormsApp.SetHoverButton(btnEN);
            FormsApp.SetHoverButton(btnENUK);
            FormsApp.SetHoverButton(btnES);
            FormsApp.SetHoverButton(btnESMX);
            FormsApp.SetHoverButton(btnDE);
            FormsApp.SetHoverButton(btnFA);
            FormsApp.SetHoverButton(btnFR);
            FormsApp.SetHoverButton(btnGL);
            FormsApp.SetHoverButton(btnHE);
            FormsApp.SetHoverButton(btnHR);
            FormsApp.SetHoverButton(btnHU);
            FormsApp.SetHoverButton(btnID);
            FormsApp.SetHoverButton(btnIT);
            FormsApp.SetHoverButton(btnJA);
            FormsApp.SetHoverButton(btnKO);
            FormsApp.SetHoverButton(btnMN);
            FormsApp.SetHoverButton(btnMS);
            FormsApp.SetHoverButton(btnNL);
            FormsApp.SetHoverButton(btnPL);
            FormsApp.SetHoverButton(btnPT);
            FormsApp.SetHoverButton(btnPTBR);
            FormsApp.SetHoverButton(btnRO);
            FormsApp.SetHoverButton(btnPL);
            FormsApp.SetHoverButton(btnRU);
            FormsApp.SetHoverButton(btnSL);
            FormsApp.SetHoverButton(btnSV);
            FormsApp.SetHoverButton(btnTA);
            FormsApp.SetHoverButton(btnTE);
            FormsApp.SetHoverButton(btnTH);
            FormsApp.SetHoverButton(btnTR);
            FormsApp.SetHoverButton(btnTW);
            FormsApp.SetHoverButton(btnUK);
        }

        public string Code;
        /// <summary>
        /// Stays null until a language button or the browse dialog fills it, so a caller should
        /// read it only after DialogResult.OK.
        /// </summary>
        public Translation Translation;

        // *** Events **********************************************************************************************************

        void choose(string code)
        {
            // The code string is passed as is to Main.FindTranslation, and the result becomes the
            // form's answer to its caller.
            Translation = Main.FindTranslation(code);
            // Setting DialogResult before Close lets ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }
        // Browse for an external translation file
        void btnBrowse_Click(object sender, EventArgs e)
        {
            // Unlike choose, this path reads a file the user picks instead of looking up a code in
            // Main.
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "INI Files|*.ini|All Files|*.*";
            f.Title = "Select a Translation File";
            // If the user cancels the file dialog, this form stays open and Translation keeps its
            // value.
            if (f.ShowDialog() == DialogResult.OK)
            {
                // A new Translation object is created for the file, so an earlier choice is
                // replaced, not merged.
                Translation = new Translation();
                // The form reports OK right after LoadINI returns; this code does not check the
                // file's contents.
                Translation.LoadINI(f.FileName);
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        // Easter egg - press CTRL+ALT+B or CTRL+ALT+F1 to access translation browse feature
        void ChangeLanguage_KeyUp(object sender, KeyEventArgs e)
        {

            // KeyPreview is set in the designer, so the form gets these keys even when a button
            // has focus. Each press flips the state, so a second press hides the button again.
            if ((e.KeyCode == Keys.B) && e.Control && e.Alt)
                btnBrowse.Visible = !btnBrowse.Visible;

            // Ctrl+Alt+F1 has the same toggle effect as Ctrl+Alt+B.
            if ((e.KeyCode == Keys.F1) && e.Control && e.Alt)
                btnBrowse.Visible = !btnBrowse.Visible;
        }

        // *** Events **********************************************************************************************************

        void btnCancel_Click(object sender, EventArgs e)
        {
            // Translation is not touched, so a caller that ignores DialogResult would still see
            // its earlier value.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Each language handler below passes one fixed code to choose, and that code must match
        /// what Main.FindTranslation expects.
        /// </summary>
        void btnEN_Click(object sender, EventArgs e)
        {
            choose("en");
        }

        void btnENUK_Click(object sender, EventArgs e)
        {
            // The code here is "en-gb", while the matching icon key is "translation en-uk", so the
            // two naming schemes are not the same.
            choose("en-gb");
        }

        void btnAR_Click(object sender, EventArgs e)
        {
            choose("ar");
        }

        void btnCN_Click(object sender, EventArgs e)
        {
            // The simplified Chinese button passes "cn" and the traditional one passes "tw", the
            // same short forms used in their icon keys.
            choose("cn");
        }

        void btnTW_Click(object sender, EventArgs e)
        {
            choose("tw");
        }

        void btnCS_Click(object sender, EventArgs e)
        {
            choose("cs");
        }

        void btnDE_Click(object sender, EventArgs e)
        {
            choose("de");
        }

        void btnES_Click(object sender, EventArgs e)
        {
            choose("es");
        }

        void btnESMX_Click(object sender, EventArgs e)
        {
            choose("es-mx");
        }

        void btnFA_Click(object sender, EventArgs e)
        {
            choose("fa");
        }

        void btnFR_Click(object sender, EventArgs e)
        {
            choose("fr");
        }

        void btnGL_Click(object sender, EventArgs e)
        {
            choose("gl");
        }

        void btnHU_Click(object sender, EventArgs e)
        {
            choose("hu");
        }

        void btnID_Click(object sender, EventArgs e)
        {
            choose("id");
        }

        void btnIT_Click(object sender, EventArgs e)
        {
            choose("it");
        }

        void btnJA_Click(object sender, EventArgs e)
        {
            choose("ja");
        }

        void btnKO_Click(object sender, EventArgs e)
        {
            choose("ko");
        }

        void btnMN_Click(object sender, EventArgs e)
        {
            choose("mn");
        }

        void btnMS_Click(object sender, EventArgs e)
        {
            choose("ms");
        }

        void btnNL_Click(object sender, EventArgs e)
        {
            choose("nl");
        }

        void btnPL_Click(object sender, EventArgs e)
        {
            choose("pl");
        }

        void btnPT_Click(object sender, EventArgs e)
        {
            choose("pt");
        }

        void btnPTBR_Click(object sender, EventArgs e)
        {
            choose("pt-br");
        }

        void btnRO_Click(object sender, EventArgs e)
        {
            choose("ro");
        }

        void btnRU_Click(object sender, EventArgs e)
        {
            choose("ru");
        }

        void btnSL_Click(object sender, EventArgs e)
        {
            choose("sl");
        }

        void btnTH_Click(object sender, EventArgs e)
        {
            choose("th");
        }

        void btnTR_Click(object sender, EventArgs e)
        {
            choose("tr");
        }

        void btnUK_Click(object sender, EventArgs e)
        {
            // "uk" here belongs to the Українська button; British English uses "en-gb" above.
            choose("uk");
        }

        void btnHR_Click(object sender, EventArgs e)
        {
            choose("hr");
        }

        void btnTE_Click(object sender, EventArgs e)
        {
            // This handler is wired to btnTE, which stays hidden unless something else makes it
            // visible.
            choose("te");
        }

        void btnSV_Click(object sender, EventArgs e)
        {
            choose("sv");
        }

        void btnCA_Click(object sender, EventArgs e)
        {
            choose("ca");
        }

        void btnHE_Click(object sender, EventArgs e)
        {
            choose("he");
        }

        void btnAF_Click(object sender, EventArgs e)
        {
            choose("af");
        }

        void btnTA_Click(object sender, EventArgs e)
        {
            // The last of the language handlers; a new language needs a handler like this one, a
            // designer button with its own event, an icon line and a hover line.
            choose("ta");
        }

    }
}
