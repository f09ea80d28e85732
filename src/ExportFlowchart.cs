/*
 * Lets the user pick one function of a loaded program and save its flowchart as a PNG file, with a
 * chosen color scheme, chart style, font size and margin. The caller sets Program and FileName
 * before the form loads, and may preset ColorScheme and ChartConfig as the starting selections.
 * The combo boxes' change handlers write the chosen scheme and config back into those fields and
 * redraw the previews. Export then renders the function in a separate Stm.Program built from these
 * fields and the current font and margin text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Stm;

namespace Flowgorithm
{
	/// <summary>
	/// Dialog that exports a single function's flowchart as a PNG image.
	/// </summary>
	public partial class ExportFlowchart : Form {
		/// <summary>
		/// Must be set before the form loads; the load handler fills the function list from it and
		/// selects the first entry, so it expects at least one function.
		/// </summary>
		public Stm.Program Program;
		/// <summary>
		/// Must not be null when Export is clicked, because it is trimmed to build the suggested
		/// file name.
		/// </summary>
		public string FileName;
		public ColorScheme ColorScheme;
		public ChartConfig ChartConfig;

		public ExportFlowchart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Text = Library.Translation.Get("Export Image", "Title");
			lblFunction.Text = Library.Translation.Get("Export Image", "Function Label");
			tabPageStyle.Text = Library.Translation.Get("Export Image", "Style Tab");
			tabPageSize.Text = Library.Translation.Get("Export Image", "Size Tab");
			tabPageMargin.Text = Library.Translation.Get("Export Image", "Margin Tab");
			lblColor.Text = Library.Translation.Get("Export Image", "Color Label");
			lblStyle.Text = Library.Translation.Get("Export Image", "Style Label");
			lblFontHeader.Text = Library.Translation.Get("Export Image", "Font Header");
			lblFontSize.Text = Library.Translation.Get("Export Image", "Size Label");
			lblFontPreview.Text = Library.Translation.Get("Export Image", "Font Preview");
			lblMarginHeader.Text = Library.Translation.Get("Export Image", "Margin Header");
			lblMargin.Text = Library.Translation.Get("Export Image", "Margin Label");

			// buttons
			btnExport.Text = Library.Translation.Get("Name", "Create");
			btnDone.Text = Library.Translation.Get("Name", "Done");
		}

		private void ExportFlowchart_Load(object sender, System.EventArgs e)
		{
			BackColor = Library.GetWindowColor(WindowColor.BodyBackground);
			Library.LoadComboColorSchemes(cboColorScheme, this.ColorScheme);
			Library.LoadComboChartConfigs(cboChartStyle, this.ChartConfig);
			for (int i = 0; i < Program.FunctionCount; i++) {
				cboFunctionName.Items.Add(Program.Function(i).Name);
			}
			// Setting SelectedIndex here and below raises the change handlers, so the previews are
			// drawn once on load.
			cboFunctionName.SelectedIndex = 0;
			cboFontSize.Items.Add("6");
			cboFontSize.Items.Add("7");
			cboFontSize.Items.Add("8");
			cboFontSize.Items.Add("9");
			for (int i = 10; i <= 36; i += 2) {
				cboFontSize.Items.Add(i.ToString());
			}
			// Index 3 selects "9", since the list starts 6, 7, 8, 9, then runs 10, 12, and so on
			// up to 36.
			cboFontSize.SelectedIndex = 3;

			lblStatus.Text = "";

			// margin
			cboMargin.DropDownStyle = ComboBoxStyle.DropDown;
			cboMargin.Items.Add("5");
			cboMargin.Items.Add("8");
			cboMargin.Items.Add("10");
			cboMargin.Items.Add("16");
			cboMargin.Items.Add("25");
			cboMargin.Items.Add("32");
			cboMargin.Items.Add("50");
		}

		private void updatePreview(){
			// preview color
			this.lblColorPreview.Image = Library.CreatePreview(this.ColorScheme, this.ChartConfig);
			// preview font
			if (cboFontSize.Text != "") {
				// Skipped while nothing is selected, since converting an empty string would throw.
				lblFontPreview.Font = Library.FontArial(Convert.ToInt32(cboFontSize.Text));
			}
		}

		private void cboFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboChartStyle.SelectedItem != null) {
				this.ChartConfig = (cboChartStyle.SelectedItem as ChartConfigListItem).Config;
			}
			updatePreview();
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			// Disabled while the save dialog is open, and enabled again whatever the user chooses.
			btnExport.Enabled=false;

			dlg.AddExtension = true;
			dlg.CheckPathExists=true;
			dlg.DefaultExt="png";
			dlg.Filter="PNG (*.png)|*.png";
			dlg.Title = Library.Translation.Get("Dialog", "Save Image");
			if (FileName.Trim() == "") {
				dlg.FileName = cboFunctionName.Text;
			} else {
				// For example, FileName "Loop.fprg" and function "Main" give the suggested name
				// "Loop - Main".
				dlg.FileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + " - " + cboFunctionName.Text;
			}

			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				export(dlg.FileName);
			}

			btnExport.Enabled=true;
		}

		private void export(string filename) {
			// The flowchart is rendered in a fresh program with the chosen function as its Main,
			// so the loaded Program's own shapes, styles and font are left unchanged.
			Stm.Program ep = new Stm.Program();

			try {
				int size = Convert.ToInt32(cboFontSize.Text);
				int margin = toMarginValue(cboMargin.Text);

				ep.SetShapes(this.ChartConfig.Shapes);
				ep.SetStyles(this.ColorScheme);
				Library.SetTranslationCaptions(ep);

				ep.Main = Program.Function(cboFunctionName.Text);
				ep.Font = Library.FontArial(size);
				ep.MarginTop = margin;
				ep.MarginBottom = margin;
				ep.MarginLeft = margin;
				ep.MarginRight = margin;

				// Refresh(true) must run before Image is read, so the saved image reflects the
				// shapes, styles, font and margins set above.
				ep.Refresh(true);
				ep.Image.Save(filename, ImageFormat.Png);
				lblStatus.Text = Library.GetMessage("Exported", "Name", cboFunctionName.Text);
			} catch (Exception ex) {
				Library.ShowMessage("Export Error", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, "Text", ex.Message);
			}
		}

		private void btnDone_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void txtMargin_Leave(object sender, System.EventArgs e)
		{
			cboMargin.Text = toMarginValue(cboMargin.Text).ToString();
		}

		/// <summary>
		/// Parses with the current culture, clamps to the range 0 to 100 and truncates toward zero:
		/// "12.7" gives 12, "-3" gives 0, "250" gives 100, and text that does not parse, such as
		/// "abc", gives 0.
		/// </summary>
		private int toMarginValue(string text) {
			double d;
			if (Double.TryParse(text, out d)) {
				if (d < 0) {
					d = 0;
				}
				if (d > 100) {
					d = 100;
				}
			} else {
				d = 0;
			}
			return (int) d;
		}

		private void txtMargin_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void cboChartStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboChartStyle.SelectedItem != null) {
				this.ChartConfig = (cboChartStyle.SelectedItem as ChartConfigListItem).Config;
			}
			updatePreview();
		}

		private void cboColorScheme_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboColorScheme.SelectedItem != null) {
				this.ColorScheme = (cboColorScheme.SelectedItem as ColorSchemeListItem).Scheme;
			}
			updatePreview();
		}
	}
}
