/*
 * Shows a grid of layout buttons and leaves the user's pick in the public Choice field, which
 * starts as Cancel. The constructor builds the designer controls, then replaces every caption with
 * translated text, applies shared colors and hover styling, and resizes the form around the
 * visible buttons. The designer images are then swapped for images from the shared FormsApp.Icons
 * table. Each button handler stores its layout in Choice and closes the form.
 */
using System;
using System.Windows.Forms;
using static Flowgorithm.GUI;
namespace Flowgorithm {
    internal partial class LayoutChooser : Form {
        public Layout Choice;
        public LayoutChooser() {
            InitializeComponent();
            FormsApp.SetFontAndScale(this);

            // This default stands when the form is closed from its title bar, because no button
            // handler runs then.
            Choice = GUI.Layout.Cancel;

            Text = Main.Translation.Get("Layout Windows", "Title");
            btnChartOnly.Text = Main.Translation.Get("Layout Windows", "Chart Only");
            btnVariables.Text = Main.Translation.Get("Layout Windows", "Variables");
            btnCode.Text = Main.Translation.Get("Layout Windows", "Code");
            btnConsole.Text = Main.Translation.Get("Layout Windows", "Console");
            btnVariablesConsole.Text = Main.Translation.Get("Layout Windows", "Variables Console");
            btnCodeConsole.Text = Main.Translation.Get("Layout Windows", "Code Console");
            btnTurtle.Text = Main.Translation.Get("Layout Windows", "Graphics");
            btnTurtleConsole.Text = Main.Translation.Get("Layout Windows", "Graphics Console");
            btnCancel.Text = Main.Translation.Get("Name", "Cancel");

            FormsApp.SetColors(this);
            FormsApp.SetButtonHover(btnChartOnly);
            FormsApp.SetButtonHover(btnCode);
            FormsApp.SetButtonHover(btnCodeConsole);
            FormsApp.SetButtonHover(btnConsole);
            FormsApp.SetButtonHover(btnVariables);
            FormsApp.SetButtonHover(btnVariablesConsole);
            FormsApp.SetButtonHover(btnTurtle);
            FormsApp.SetButtonHover(btnTurtleConsole);

            setupSize();
            setupIcons();
        }

        private void setupIcons() {
            btnChartOnly.Image = FormsApp.Icons["layout chart"];
            btnCode.Image = FormsApp.Icons["layout code"];
            btnCodeConsole.Image = FormsApp.Icons["layout code console"];
            btnConsole.Image = FormsApp.Icons["layout console"];
            btnVariables.Image = FormsApp.Icons["layout variables"];
            btnVariablesConsole.Image = FormsApp.Icons["layout variables console"];
            btnTurtle.Image = FormsApp.Icons["layout turtle"];
            btnTurtleConsole.Image = FormsApp.Icons["layout turtle console"];
        }

        /// <summary>
        /// The first column's left offset doubles as a uniform margin around the grid and below it.
        /// With the designer's unscaled bounds, col1Left is 16 and bottom is 184 + 160 = 344.
        /// </summary>
        private void setupSize() {
            int right, bottom;
            // set up horizontal spacing
            int col1Left = btnChartOnly.Left;
            // vertical spacing
            bottom = btnConsole.Bottom;
            // With the source viewer allowed, the code column at x = 520 is the right edge, so
            // right is 680. Otherwise the code buttons are hidden and the turtle column ends the
            // grid, so right is 352 + 160 = 512.
            if (FormsApp.SourceCodeAllowViewer) {
                right = btnCodeConsole.Right;
                btnCode.Visible = true;
                btnCodeConsole.Visible = true;
            } else {
                right = btnTurtle.Right;
                btnCode.Visible = false;
                btnCodeConsole.Visible = false;
            }
            // Cancel is right-aligned to the last visible column and sits one margin below the
            // grid. With the viewer allowed that gives (680 − 120, 344 + 16) = (560, 360).
            btnCancel.Location = new System.Drawing.Point(right - btnCancel.Width, bottom + col1Left);
            // The client area ends one margin past Cancel's right and bottom edges, giving 696 ×
            // 416 with the viewer allowed.
            ClientSize = new System.Drawing.Size(btnCancel.Right + col1Left, btnCancel.Bottom + col1Left);
        }

        private void LayoutChooser_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Every layout handler follows this pattern: record the layout, then close. Because the
        /// value is set before Close, Choice is final once the form is gone.
        /// </summary>
        private void btnChartOnly_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.ChartOnly;
            Close();
        }

        private void btnConsole_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.Console;
            Close();
        }

        private void btnVariables_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.Variables;
            Close();
        }

        private void btnVariablesConsole_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.VariablesConsole;
            Close();
        }

        private void btnCode_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.Code;
            Close();
        }

        private void btnCodeConsole_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.CodeConsole;
            Close();
        }

        /// <summary>
        /// Choice is reset to Cancel explicitly, so this button and closing from the title bar
        /// report the same result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.Cancel;
            Close();
        }

        private void btnTurtle_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.Turtle;
            Close();
        }

        private void btnTurtleConsole_Click(object sender, EventArgs e) {
            Choice = GUI.Layout.TurtleConsole;
            Close();
        }
    }
}
