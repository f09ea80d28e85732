/*
 * Runs a dialog where the user picks a color scheme and a chart style and sees a preview of the
 * pair. The caller sets the ChartConfig and ColorScheme fields before showing it. On load both
 * combo boxes are filled with those as the current values. Each selection change writes the chosen
 * item's value into the matching field and redraws the preview. The fields change on every
 * selection, so they hold the last choice even after Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Flowgorithm.Properties;

namespace Flowgorithm
{
    public partial class ChartStyleChooser : Form
    {
        public ChartConfig ChartConfig;
        public ColorScheme ColorScheme;

        public ChartStyleChooser()
        {
            InitializeComponent();
            // Colors, header images, fonts and every visible caption come from Library and its
            // Translation table, overriding the designer values.
            this.BackColor = Library.GetWindowColor(WindowColor.BodyBackground);
            lblShape.BackgroundImage = Library.CreateHeader(lblShape);
            lblAbout.ForeColor = Library.GetWindowColor(WindowColor.HeaderText);
            lblAbout.BackgroundImage = Library.CreateHeader(lblAbout);
            Library.SetFontGUI(this);
            this.Text = Library.Translation.Get("Choose Chart Style", "Title");
            lblAbout.Text = Library.Translation.Get("Choose Chart Style", "About");
            lblColor.Text = Library.Translation.Get("Choose Chart Style", "Color Label");
            lblStyle.Text = Library.Translation.Get("Choose Chart Style", "Style Label");
            btnOK.Text = Library.Translation.Get("Name", "OK");
            btnCancel.Text = Library.Translation.Get("Name", "Cancel");
        }

        private void ChartStyle_Load(object sender, EventArgs e)
        {
            Library.LoadComboColorSchemes(cboColorScheme, ColorScheme);
            Library.LoadComboChartConfigs(cboChartStyle, ChartConfig);
            // The browse button is sized to match the combo, then hidden, so its file-loading
            // handler is not reachable unless it is shown again.
            btnBrowse.Height = cboColorScheme.Height;
            btnBrowse.Visible = false;

        }

        // Update Preview Box
        private void updatePreview()
        {
            lblPreviewBox.Image = Library.CreatePreview(ColorScheme, ChartConfig);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void cboChartStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboChartStyle.SelectedItem != null)
                ChartConfig = (cboChartStyle.SelectedItem as ChartConfigListItem).Config;
            updatePreview();
        }

        private void cboColorScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboColorScheme.SelectedItem != null)
                ColorScheme = (cboColorScheme.SelectedItem as ColorSchemeListItem).Scheme;
            updatePreview();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Select Color Scheme Out Of a File
            OpenFileDialog o = new OpenFileDialog();
            o.Filter = "INI Files|*.ini|All Files|*.*";
            o.Title = "Select a Color Scheme File";
            if (o.ShowDialog() == DialogResult.OK)
            {
                StreamReader reader = new StreamReader(o.FileName);
                // The whole file is parsed into a new ColorScheme that replaces the current one;
                // the combo list is not updated to include it.
                ColorScheme = new ColorScheme(reader.ReadToEnd());
                updatePreview();
                reader.Close();
            }
        }
    }
}
