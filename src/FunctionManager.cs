/*
 * A modal dialog for managing the functions of a flowchart program other than main. It lists those
 * functions, tracks the one the user picked, and adds, edits, deletes, cuts, copies, pastes or
 * imports functions. The caller must assign program before the form loads, because the Load
 * handler fills the list from it. Each action that alters functions goes through the program
 * objects and then calls loadFunctionList, which rebuilds the list and clears the selection.
 * Changed is set for the caller to read; the import sets it only when something was pasted.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flowgorithm
{
  internal class FunctionManager : Form
  {
    /// <summary>
    /// The program whose functions are managed. It is read on Load, so it must be assigned before
    /// the form is shown.
    /// </summary>
    public Stm.Program program;
    /// <summary>
    /// Set by add, edit, delete, paste, cut and a non-empty import. Nothing after the constructor
    /// resets it, so it stays true once set.
    /// </summary>
    public bool Changed;
    private IContainer components = null;
    private Button btnDelete;
    private Button btnDone;
    private Button btnAdd;
    private Button btnEdit;
    private Label lblAbout;
    private Label lblShape;
    private Button btnCopy;
    private Button btnPaste;
    private Label lblPad;
    private ToolTip toolTipCopy;
    private ToolTip toolTipPaste;
    private ToolTip toolTipCut;
    private Button btnCut;
    private Button btnImport;    
    private CustomOptionList lstFunctions;
    /// <summary>
    /// The function last clicked in the list, or null. loadFunctionList resets it to null, so after
    /// any rebuild, edit, copy, cut and delete do nothing until the user clicks an item again.
    /// </summary>
    private Stm.Function currentFunction;

    /// <summary>
    /// Applies font, scale, icons and colors, and paints the three header labels. It then replaces
    /// the designer's default captions and tooltips with translated text.
    /// </summary>
    public FunctionManager()
    {
      InitializeComponent();

      FormsApp.SetFontAndScale(this);
      setupIcons();
      FormsApp.SetColors(this);

      Changed = false;    
      lblShape.Image = FormsApp.ShapeImages["Function Header"];
      lblShape.BackgroundImage = FormsApp.CreateHeader(lblShape);
      lblAbout.ForeColor = FormsApp.GetWindowColor(FormsApp.WindowColor.WindowHeader).TextColor;
      lblAbout.BackgroundImage = FormsApp.CreateHeader(lblAbout);
      lblPad.BackgroundImage = FormsApp.CreateHeader(lblPad);

      Text = Main.Translation.Get("Function Manager", "Title");
      lblAbout.Text = Main.Translation.Get("Function Manager", "About");
      btnAdd.Text = Main.Translation.Get("Function Manager", "Add Button");
      btnEdit.Text = Main.Translation.Get("Function Manager", "Edit Button");
      btnDelete.Text = Main.Translation.Get("Function Manager", "Delete Button");      
      btnImport.Text = Main.Translation.Get("Function Manager", "Import Button");
      toolTipCut.SetToolTip(btnCut, Main.Translation.Get("Menu", "Cut"));
      toolTipCopy.SetToolTip(btnCopy, Main.Translation.Get("Menu", "Copy"));
      toolTipPaste.SetToolTip(btnPaste, Main.Translation.Get("Menu", "Paste"));
      btnDone.Text = Main.Translation.Get("Name", "Done");
    }
    private void setupIcons()
    {
      btnCopy.Image = FormsApp.Icons["toolbar copy"];
      btnCut.Image = FormsApp.Icons["toolbar cut"];
      btnPaste.Image = FormsApp.Icons["toolbar paste"];
      btnDelete.Image = FormsApp.Icons["toolbar delete"];
    }

    private void FunctionManager_Load(object sender, EventArgs e)
    {
      loadFunctionList();
    }
    /// <summary>
    /// Rebuilds the list in the program's function order, skipping the main function so it is never
    /// offered for editing, copying or removal here. It then refreshes the buttons.
    /// </summary>
    private void loadFunctionList()
    {
      Stm.Function function;
      int i;

      currentFunction = null;
      lstFunctions.Clear();
      for (i = 0; i < program.FunctionCount; i++)
      {        
        function = program.Function(i);
        if (function.IsMain == false)
        {
          lstFunctions.Add(function.Name, function);
        }
      }
      refreshControls();
    }
    /// <summary>
    /// Copy and cut need at least one listed function, and paste follows the main program's own
    /// paste check. The delete button is hidden on every refresh, so cut is the visible way to
    /// remove a function.
    /// </summary>
    private void refreshControls()
    {
      btnPaste.Enabled = (Main.Program.CanPasteFunctions());
      btnCopy.Enabled = (lstFunctions.Total >= 1);
      btnCut.Enabled = btnCopy.Enabled;
      btnDelete.Visible = false;
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
      deleteChecked();
      loadFunctionList();
      Changed = true;
    }
    private void btnAdd_Click(object sender, EventArgs e)
    {
      addFunction();
    }
    private void addFunction()
    {
      FormsApp.AddFunctionDialog();
      loadFunctionList();
      Changed = true;
    }
    /// <summary>
    /// Opens the editor for the picked function, and any exception is shown as a runtime error on
    /// this form. The list is reloaded afterwards because the edit may rename the function, and
    /// Changed is set even when nothing was picked.
    /// </summary>
    private void editSelected()
    {
      try
      {
        if (currentFunction != null)
        {
          GUI.Edit(currentFunction);
        }
      }
      catch (Exception ex)
      {
        FormsApp.ShowError(new Exp.Status.Data(Exp.Status.Code.Runtime, new Exp.Status.Field("Text", ex.Message)), this);
      }

      loadFunctionList();
      Changed = true;
    }
    private void btnEdit_Click(object sender, EventArgs e)
    {
      editSelected();
    }

    private void lstFunctions_DoubleClick(object sender, EventArgs e)
    {
      editSelected();
    }
    private void btnCopy_Click(object sender, EventArgs e)
    {
      copyChecked();
      refreshControls();
    }
    /// <summary>
    /// Copies only the picked function, passed by name in a one-item list. Exceptions are
    /// discarded.
    /// </summary>
    private void copyChecked()
    {
      ArrayList list = new ArrayList();

      try
      {
        if (currentFunction != null)
        {
          list.Add(currentFunction.Name);
          program.CopyFunctions(list);
        }
      }
      catch { }
    }
    /// <summary>
    /// Undo state is saved before the delete so the removal can be undone. Both calls identify the
    /// function by its name.
    /// </summary>
    private void deleteChecked()
    {            
      try
      {
        if (currentFunction != null)
        {
          program.SaveForUndo(currentFunction.Name);
          program.DeleteFunction(currentFunction.Name);
        }
      }
      catch { }
      Changed = true;
    }
    private void btnPaste_Click(object sender, EventArgs e)
    {
      paste();
    }
    private void paste()
    {      
      Main.Program.PasteFunctions();
      loadFunctionList();
      Changed = true;
    }
    
    private void lstFunctions_Click(object sender, EventArgs e)
    {
      refreshControls();
    }

    private void lstFunctions_MouseUp(object sender, MouseEventArgs e)
    {
      refreshControls();
    }

    /// <summary>
    /// Copy must run before delete, since deleteChecked removes the very function that copyChecked
    /// looks up by name.
    /// </summary>
    private void btnCut_Click(object sender, EventArgs e)
    {
      copyChecked();
      deleteChecked();
      loadFunctionList();
      Changed = true;
    }

    private void FunctionManager_Activated(object sender, EventArgs e)
    {
      refreshControls();
    }

    private void btnImport_Click(object sender, EventArgs e)
    {
      FormsApp.PromptFileResult result;
      string filters;
      string d = "Flowgorithm (*.fprg)|*.fprg|" + Main.Translation.Get("Dialog", "All Files") + " (*.*)|*.*";

      filters = d;
      result = FormsApp.PromptFileOpen(this, Main.Translation.Get("Dialog", "Open Program"), filters, "fprg", "");
      if (result.OK)
      {
        importFrom(result.FileName);
        loadFunctionList();
      }
    }
    /// <summary>
    /// Opens the file into a separate Program and gathers the names of its non-main functions. It
    /// copies those from that program and pastes them into this one; with no such functions nothing
    /// is pasted and Changed is left as it was. Clipboard.Clear then empties the system clipboard,
    /// which also drops anything copied before the import. Any failure, such as an unreadable file,
    /// ends the import without a message.
    /// </summary>
    private void importFrom(string filePath)
    {
      Stm.Program tempProgram = new Stm.Program();
      int i;
      ArrayList names = new ArrayList();

      try
      {
        tempProgram.Open(filePath);
        for (i = 0; i < tempProgram.FunctionCount; i++)
        {
          if (tempProgram.Function(i).IsMain == false)
          {
            names.Add(tempProgram.Function(i).Name);
          }
        }

        if (names.Count >= 1)
        {
          tempProgram.CopyFunctions(names);          
          program.PasteFunctions();
          Changed = true;
        }                
        Clipboard.Clear();
      }
      catch { }      
    }
    /// <summary>
    /// A Stm.Function sender becomes the current selection. A mouse event with two clicks then
    /// opens that function for editing, the same as a double-click.
    /// </summary>
    private void lstFunctions_ItemClicked(object sender, EventArgs e)
    {
      if (sender is Stm.Function)
      {
        currentFunction = sender as Stm.Function;
      }
      if (e is MouseEventArgs && (e as MouseEventArgs).Clicks == 2)
      {
        lstFunctions_DoubleClick(sender, e);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls. The designer captions set here are overwritten by translated text in
    /// the constructor, and btnDone carries DialogResult.OK so it closes the dialog when the form
    /// is shown modally.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionManager));
      this.btnDelete = new System.Windows.Forms.Button();
      this.btnDone = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnEdit = new System.Windows.Forms.Button();
      this.lblAbout = new System.Windows.Forms.Label();
      this.lblShape = new System.Windows.Forms.Label();
      this.btnCopy = new System.Windows.Forms.Button();
      this.btnPaste = new System.Windows.Forms.Button();
      this.lblPad = new System.Windows.Forms.Label();
      this.toolTipCopy = new System.Windows.Forms.ToolTip(this.components);
      this.toolTipPaste = new System.Windows.Forms.ToolTip(this.components);
      this.toolTipCut = new System.Windows.Forms.ToolTip(this.components);
      this.btnCut = new System.Windows.Forms.Button();
      this.btnImport = new System.Windows.Forms.Button();
      this.lstFunctions = new CustomOptionList();
      this.SuspendLayout();
      // 
      // btnDelete
      // 
      this.btnDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDelete.Location = new System.Drawing.Point(8, 360);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(36, 36);
      this.btnDelete.TabIndex = 22;
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // btnDone
      // 
      this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnDone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDone.Location = new System.Drawing.Point(412, 356);
      this.btnDone.Name = "btnDone";
      this.btnDone.Size = new System.Drawing.Size(116, 32);
      this.btnDone.TabIndex = 100;
      this.btnDone.Text = "Done";
      this.btnDone.UseVisualStyleBackColor = true;
      // 
      // btnAdd
      // 
      this.btnAdd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnAdd.Location = new System.Drawing.Point(412, 96);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(116, 32);
      this.btnAdd.TabIndex = 10;
      this.btnAdd.Text = "Add";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // btnEdit
      // 
      this.btnEdit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnEdit.Location = new System.Drawing.Point(412, 136);
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Size = new System.Drawing.Size(116, 32);
      this.btnEdit.TabIndex = 11;
      this.btnEdit.Text = "Edit";
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // lblAbout
      // 
      this.lblAbout.AutoEllipsis = true;
      this.lblAbout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
      this.lblAbout.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblAbout.ForeColor = System.Drawing.Color.White;
      this.lblAbout.Location = new System.Drawing.Point(128, 0);
      this.lblAbout.Name = "lblAbout";
      this.lblAbout.Size = new System.Drawing.Size(400, 80);
      this.lblAbout.TabIndex = 108;
      this.lblAbout.Text = "About Text";
      this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblShape
      // 
      this.lblShape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
      this.lblShape.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblShape.ForeColor = System.Drawing.Color.White;
      this.lblShape.Location = new System.Drawing.Point(0, 0);
      this.lblShape.Name = "lblShape";
      this.lblShape.Size = new System.Drawing.Size(128, 80);
      this.lblShape.TabIndex = 107;
      this.lblShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnCopy
      // 
      this.btnCopy.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
      this.btnCopy.Location = new System.Drawing.Point(412, 176);
      this.btnCopy.Name = "btnCopy";
      this.btnCopy.Size = new System.Drawing.Size(36, 36);
      this.btnCopy.TabIndex = 20;
      this.btnCopy.UseVisualStyleBackColor = true;
      this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
      // 
      // btnPaste
      // 
      this.btnPaste.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
      this.btnPaste.Location = new System.Drawing.Point(452, 176);
      this.btnPaste.Name = "btnPaste";
      this.btnPaste.Size = new System.Drawing.Size(36, 36);
      this.btnPaste.TabIndex = 21;
      this.btnPaste.UseVisualStyleBackColor = true;
      this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
      // 
      // lblPad
      // 
      this.lblPad.AutoEllipsis = true;
      this.lblPad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
      this.lblPad.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPad.ForeColor = System.Drawing.Color.White;
      this.lblPad.Location = new System.Drawing.Point(528, 0);
      this.lblPad.Name = "lblPad";
      this.lblPad.Size = new System.Drawing.Size(16, 80);
      this.lblPad.TabIndex = 112;
      this.lblPad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnCut
      // 
      this.btnCut.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCut.Image = ((System.Drawing.Image)(resources.GetObject("btnCut.Image")));
      this.btnCut.Location = new System.Drawing.Point(492, 176);
      this.btnCut.Name = "btnCut";
      this.btnCut.Size = new System.Drawing.Size(36, 36);
      this.btnCut.TabIndex = 22;
      this.btnCut.UseVisualStyleBackColor = true;
      this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
      // 
      // btnImport
      // 
      this.btnImport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnImport.Location = new System.Drawing.Point(412, 220);
      this.btnImport.Name = "btnImport";
      this.btnImport.Size = new System.Drawing.Size(116, 36);
      this.btnImport.TabIndex = 12;
      this.btnImport.Text = "Import";
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
      // 
      // lstFunctions
      // 
      this.lstFunctions.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstFunctions.CheckedBackColor = System.Drawing.SystemColors.Highlight;
      this.lstFunctions.CheckedBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstFunctions.CheckmarkColor = System.Drawing.SystemColors.HighlightText;
      this.lstFunctions.Icon = CustomOption.DisplayIcon.SelectRight;
      this.lstFunctions.Location = new System.Drawing.Point(16, 96);
      this.lstFunctions.Mode = CustomOption.ClickMode.Radio;
      this.lstFunctions.Name = "lstFunctions";
      this.lstFunctions.Padding = new System.Windows.Forms.Padding(4);
      this.lstFunctions.Rows = 8;
      this.lstFunctions.ScrollArrowColor = System.Drawing.SystemColors.ControlDark;
      this.lstFunctions.ScrollBackColor = System.Drawing.SystemColors.Highlight;
      this.lstFunctions.ScrollBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstFunctions.ShowCheckMark = false;
      this.lstFunctions.Size = new System.Drawing.Size(380, 256);
      this.lstFunctions.TabIndex = 113;
      this.lstFunctions.ThumbBackColor = System.Drawing.SystemColors.Highlight;
      this.lstFunctions.ThumbBorderColor = System.Drawing.SystemColors.ControlDark;
      this.lstFunctions.ItemClicked += new System.EventHandler(this.lstFunctions_ItemClicked);
      // 
      // FunctionManager
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(544, 404);
      this.Controls.Add(this.lstFunctions);
      this.Controls.Add(this.btnImport);
      this.Controls.Add(this.btnCut);
      this.Controls.Add(this.lblPad);
      this.Controls.Add(this.btnPaste);
      this.Controls.Add(this.btnCopy);
      this.Controls.Add(this.lblAbout);
      this.Controls.Add(this.lblShape);
      this.Controls.Add(this.btnEdit);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.btnDone);
      this.Controls.Add(this.btnDelete);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FunctionManager";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Function Manager";
      this.Activated += new System.EventHandler(this.FunctionManager_Activated);
      this.Load += new System.EventHandler(this.FunctionManager_Load);
      this.ResumeLayout(false);

    }
  }
}
