/*
 * Dialog that lets the user pick a chart style and shows a live preview that combines it with the
 * current ColorScheme. The list is filled once the form is shown. Clicking a list item or opening
 * a .fcht file replaces ChartStyle and redraws the preview. A working counter disables OK and
 * Cancel and blocks closing while it is nonzero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
internal partial class SelectChartStyle : System.Windows.Forms.Form
{

	/// <summary>
	/// Counts nested busy sections: each setWorking(true) needs a matching setWorking(false) before
	/// the dialog can close again.
	/// </summary>
	private int isWorkingCounter = 0;
	public ColorScheme ColorScheme;
	public ChartStyle ChartStyle;


	public SelectChartStyle()
	{
		InitializeComponent();
		FormsApp.SetFontAndScale(this);
		FormsApp.SetColors(this);

		lblShape.BackgroundImage = FormsApp.CreateHeader(lblShape);
		lblAbout.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
		lblAbout.BackgroundImage = FormsApp.CreateHeader(lblAbout);
		lblPad.BackgroundImage = FormsApp.CreateHeader(lblPad);

		Text = Main.Translation.Get("Choose Chart Style", "Title");
		lblAbout.Text = Main.Translation.Get("Choose Chart Style", "About");
		btnOK.Text = Main.Translation.Get("Name", "OK");
		btnCancel.Text = Main.Translation.Get("Name", "Cancel");
		btnOpen.Text = Main.Translation.Get("Menu", "Open");
		ColorScheme = new ColorScheme();
		ChartStyle = new ChartStyle();

		setupIcons();
	}

	private void setupIcons()
	{
		lblShape.Image = FormsApp.Icons["header download"];
	}


	/// <summary>
	/// Overrides the designer settings at load time so that the list hides its check marks.
	/// </summary>
	private void SelectChartStyle_Load(System.Object sender, System.EventArgs e)
	{

		lstChartStyle.Mode = CustomOption.ClickMode.Radio;
		lstChartStyle.Icon = CustomOption.DisplayIcon.Circle;
		lstChartStyle.ShowCheckMark = false;

		updatePreview();

	}

	private bool isWorking
	{
		get
		{
			// Clamps a counter that has gone below zero back to 0, so extra "done" calls don't
			// leave the form stuck as busy.
			if (isWorkingCounter < 0)
			{
				isWorkingCounter = 0;
			}
			return isWorkingCounter != 0;
		}
	}

	private void setWorking(bool working)
	{
		isWorkingCounter += (working ? 1 : -1);
		refreshControls();
	}

	private void updatePreview()
	{
		lblPreviewBox.Image = FormsApp.CreatePreview(ColorScheme, ChartStyle, lblPreviewBox.Width, lblPreviewBox.Height);
	}

	private void btnOK_Click(System.Object sender, EventArgs e)
	{
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void btnCancel_Click(System.Object sender, EventArgs e)
	{
		DialogResult = System.Windows.Forms.DialogResult.Cancel;
		Close();
	}

	private void setChartStyle(ColorScheme scheme)
	{
		ColorScheme = scheme;
		updatePreview();
	}

	private void SelectChartStyles_Shown(System.Object sender, EventArgs e)
	{
		populateChartStyles();
	}

	private void refreshControls()
	{
		btnCancel.Enabled = !isWorking;
		btnOK.Enabled = !isWorking;
	}

	/// <summary>
	/// Canceling the close while busy also blocks OK, Cancel and the title-bar close button.
	/// </summary>
	private void SelectcChartStyle_FormClosing(System.Object sender, FormClosingEventArgs e)
	{
		e.Cancel = isWorking;
	}

	/// <summary>
	/// StartUpdate and EndUpdate bracket the additions. Each item carries its chart config object,
	/// so a click hands that object back as sender.
	/// </summary>
	private void populateChartStyles()
	{
		lstChartStyle.StartUpdate();
		lstChartStyle.Rows = 10;
		for (int i = 0; i < Main.ChartConfigs.Count; i++)
		{
			var item = Main.ChartConfigs[i];
			lstChartStyle.Add(Main.Translation.Get("Chart Style", item.Code), false, item);
		}
		lstChartStyle.EndUpdate();
	}

	private void lstChartStyle_ItemClicked(object sender, EventArgs e)
	{
		// Only senders that are ChartStyle objects change the selection; other senders are
		// ignored.
		if (sender is ChartStyle)
		{
			ChartStyle = sender as ChartStyle;
			updatePreview();
		}
	}

	private void btnOpen_Click(object sender, EventArgs e)
	{

		FormsApp.PromptFileResult result;
		string filter = Main.Translation.Get("Dialog", "Chart Style Files") + " (*.fcht)|*.fcht|" + Main.Translation.Get("Dialog", "All Files") + " (*.*)|*.*";
		result = FormsApp.PromptFileOpen(this, Main.Translation.Get("Dialog", "Open Chart Style"), filter, "fcht", "");
		if (result.OK)
		{
			// A style loaded from a file matches no list entry, so every check is cleared to avoid
			// showing a stale selection.
			ChartStyle = new ChartStyle();
			ChartStyle.LoadINI(result.FileName);
			lstChartStyle.SetAllChecks(false);
			updatePreview();
		}

	}
}
}
