using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// Edits the program's name, authors and about text; FormsApp.ShowProgramAtttributesDialog
    /// reads them back after OK. The saved date is shown only.
    /// </summary>
    internal class EditProgramAttributes : EditDialog
    {
        private TextBox txtName;
        private TextBox txtAuthors;
        private TextBox txtAbout;
        private Label lblSaved;

        public EditProgramAttributes() : base("Edit Program Attributes", FormsApp.Icons["header properties"])
        {
            txtName = AddText("Name");
            txtAuthors = AddText("Authors");
            txtAbout = AddText("About Program", 4);
            AddLabel("Saved");
            lblSaved = Place(new Label(), 0, 484, 24, true);
        }

        public string ProgramName { get => txtName.Text; set => txtName.Text = value; }
        public string Authors { get => txtAuthors.Text; set => txtAuthors.Text = value; }
        public string About { get => txtAbout.Text; set => txtAbout.Text = value; }
        public string Saved { get => lblSaved.Text; set => lblSaved.Text = value; }

        /// <summary>
        /// The caller reads the fields itself after OK.
        /// </summary>
        protected override void Save()
        {
        }
    }
}
