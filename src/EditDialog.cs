using System;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// The frame shared by the edit dialogs: a header with the shape's image and the section's
    /// About text, one row per field, and a footer with OK and Cancel. Captions come from the
    /// dialog's own section of the language file.
    /// </summary>
    internal abstract class EditDialog : Form
    {
        private const int margin = 16;
        private const int fieldWidth = 484;

        private readonly string section;
        private readonly Image headerImage;
        private int top;
        private Control firstField;

        private Label lblShape;
        private Label lblTitle;
        private Label lblPad;
        private Panel pnlFooter;
        private Button btnOK;
        private Button btnCancel;

        protected EditDialog(string section, Image headerImage)
        {
            this.section = section;
            this.headerImage = headerImage;

            lblShape = new Label { Name = "lblShape", Location = new Point(0, 0), Size = new Size(128, 80) };
            lblTitle = new Label
            {
                Name = "lblTitle",
                AutoEllipsis = true,
                Location = new Point(128, 0),
                Size = new Size(372, 80),
                Padding = new Padding(0, 4, 0, 4),
                TextAlign = ContentAlignment.MiddleLeft
            };
            lblPad = new Label { Name = "lblPad", Location = new Point(500, 0), Size = new Size(16, 80) };
            btnOK = new Button { Name = "btnOK", Location = new Point(252, 12), Size = new Size(120, 40) };
            btnCancel = new Button { Name = "btnCancel", Location = new Point(380, 12), Size = new Size(120, 40) };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            pnlFooter = new Panel { Name = "pnlFooter", Size = new Size(516, 64) };
            pnlFooter.Controls.Add(btnOK);
            pnlFooter.Controls.Add(btnCancel);
            Controls.Add(lblShape);
            Controls.Add(lblTitle);
            Controls.Add(lblPad);
            Controls.Add(pnlFooter);

            top = 96;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.None;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(516, 400);

            Text = Caption("Title");
            lblTitle.Text = Caption("About");
            btnOK.Text = Main.Translation.Get("Name", "OK");
            btnCancel.Text = Main.Translation.Get("Name", "Cancel");
        }

        /// <summary>
        /// Writes the fields back into what the dialog edits; runs only on OK.
        /// </summary>
        protected abstract void Save();

        protected string Caption(string key)
        {
            return Main.Translation.Get(section, key);
        }

        protected TextBox AddText(string key)
        {
            return AddText(key, 1);
        }

        protected TextBox AddText(string key, int lines)
        {
            AddLabel(key);
            TextBox box = new TextBox { Name = key, Multiline = lines > 1, AcceptsReturn = lines > 1 };
            if (lines > 1) box.ScrollBars = ScrollBars.Vertical;
            return Place(box, 0, fieldWidth, lines > 1 ? 24 * lines : 28, true);
        }

        protected ComboBox AddChoice(string key, params object[] items)
        {
            AddLabel(key);
            ComboBox box = NewChoice(items);
            box.Name = key;
            return Place(box, 0, fieldWidth, 28, true);
        }

        protected ComboBox NewChoice(params object[] items)
        {
            ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.Flat };
            box.Items.AddRange(items);
            box.SelectedIndex = 0;
            return box;
        }

        /// <summary>
        /// The types a type list offers, in its order; None comes last, for return types only.
        /// </summary>
        private static readonly Exp.BaseType[] types =
        {
            Exp.BaseType.Integer, Exp.BaseType.Real, Exp.BaseType.String, Exp.BaseType.Boolean, Exp.BaseType.None
        };

        protected static object[] TypeNames(bool withNone)
        {
            object[] names = new object[withNone ? 5 : 4];
            for (int i = 0; i < names.Length; i++)
                names[i] = Main.TranslateTypeToName(types[i]);
            return names;
        }

        protected static Exp.BaseType TypeOf(ComboBox box)
        {
            return types[box.SelectedIndex];
        }

        /// <summary>
        /// A type the list does not offer selects its first entry.
        /// </summary>
        protected static void SelectType(ComboBox box, Exp.BaseType type)
        {
            int index = Array.IndexOf(types, type);
            box.SelectedIndex = index >= 0 && index < box.Items.Count ? index : 0;
        }

        protected CheckBox AddCheck(string key)
        {
            return Place(NewCheck(key), 0, fieldWidth, 28, true);
        }

        protected CheckBox NewCheck(string key)
        {
            return new CheckBox { Name = key, Text = Caption(key) };
        }

        protected Label AddLabel(string key)
        {
            return Place(new Label { Text = Caption(key), TextAlign = ContentAlignment.BottomLeft }, 0, fieldWidth, 24, true);
        }

        /// <summary>
        /// Puts a control on the current row at the given offset; the last control of a row moves
        /// the next row down.
        /// </summary>
        protected T Place<T>(T control, int left, int width, int height, bool endRow) where T : Control
        {
            if (firstField == null && !(control is Label)) firstField = control;
            control.Location = new Point(margin + left, top);
            control.Size = new Size(width, height);
            Controls.Add(control);
            if (endRow) top += height + (control is Label ? 4 : 12);
            return control;
        }

        protected override void OnLoad(EventArgs e)
        {
            pnlFooter.Location = new Point(0, top + 4);
            FormsApp.SetFontAndScale(this);
            FormsApp.SetColors(this);

            lblShape.Image = headerImage;
            lblShape.BackgroundImage = FormsApp.CreateHeader(lblShape);
            lblTitle.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
            lblTitle.BackgroundImage = FormsApp.CreateHeader(lblTitle);
            lblTitle.Font = FormsApp.FontGUIRelative(1.125, false);
            lblPad.BackgroundImage = FormsApp.CreateHeader(lblPad);
            pnlFooter.BackgroundImage = FormsApp.CreateFooter(pnlFooter);

            //Fit everything on form
            ClientSize = new Size(pnlFooter.Width, pnlFooter.Bottom);
            // Typing goes straight into the first field.
            ActiveControl = firstField;
            base.OnLoad(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Save();
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// An edit dialog for one statement, as GUI.Edit opens it: SetupInput copies the statement
    /// into the fields, OK writes them back through the statement's own setters, so its syntax
    /// status is the statement's.
    /// </summary>
    internal abstract class EditDialog<T> : EditDialog, GUI.IDialog where T : Stm.Statement
    {
        protected T target;
        private bool changed;

        protected EditDialog(string section, string shape) : base(section, FormsApp.ShapeImages[shape + " header"])
        {
        }

        public bool Changed => changed;

        public void SetupInput(object input)
        {
            target = (T)input;
            ShowValues(target);
        }

        /// <summary>
        /// Copies the statement into the fields.
        /// </summary>
        protected abstract void ShowValues(T statement);

        public object Display(GUI.IViewScreen caller)
        {
            changed = ShowDialog(caller as Form) == DialogResult.OK;
            return new FormsApp.EditResult(changed ? target : null);
        }

        public void ForceClose() => Close();
    }
}
