/*
 * Builds a modal dialog that asks for a name and a description and gives them back through
 * TextName and TextDescription. The public constructor makes the caption from the title and the
 * localized New or Edit word, then hands it to the protected constructor. That constructor builds
 * the controls, localizes them and disables OK. Only txtName_TextChanged turns OK back on, so
 * setting TextName to a non-blank value before showing the dialog enables it.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Whether a dialog creates an object or edits one; the caption says which.
/// </summary>
internal enum DialogType
{
  NewObject,
  EditObject
}

/// <summary>
/// Asks for the name and description of an object. OK is enabled only while the name is not
/// blank.
/// </summary>
internal class ASDialogInputText : Form
{
  // [start] class ASDialogInputText
  private System.ComponentModel.IContainer components;
  private Label lblName;
  private TextBox txtName;
  private Label lblDescription;
  private TextBox txtDescription;
  /// <summary>
  /// Protected so that subclasses can move the button row behind their own controls in tab order,
  /// as ASFavoriteListEdit does.
  /// </summary>
  protected Panel panButtons;
  private Button btnOK;
  /// <summary>
  /// A 6-pixel spacer that keeps the right-docked OK and Cancel buttons apart.
  /// </summary>
  private Panel panel1;
  private Button btnCancel;

  /// <summary>
  /// With Title "Lists" and DialogType.NewObject, the caption is "Lists - " followed by the
  /// resource string under "NewButton".
  /// </summary>
  public ASDialogInputText(string Title, DialogType Type, ResourceManager UIResources)
    : this(string.Format("{0} - {1}", Title, UIResources.GetString(Type == DialogType.NewObject ? "NewButton" : "EditButton")), UIResources)
  {
  } // ASDialogInputText

  /// <summary>
  /// The title is the whole caption.
  /// </summary>
  protected ASDialogInputText(string Title, ResourceManager UIResources)
  {
    InitializeComponent();
    this.Text = Title;
    this.lblName.Text = UIResources.GetString("NameLabel");
    this.lblDescription.Text = UIResources.GetString("DescriptionLabel");
    this.btnOK.Text = UIResources.GetString("OKButton");
    this.btnCancel.Text = UIResources.GetString("CancelButton");
    this.btnOK.Enabled = false;
  } // ASDialogInputText

  #region *** methods - internal  ***
  internal string TextName
  {
    // Trimmed on read, unlike TextDescription, so a caller never gets leading or trailing blanks
    // in the name.
    get { return this.txtName.Text.Trim(); }
    set { this.txtName.Text = value; }
  }

  internal string TextDescription
  {
    get { return this.txtDescription.Text; }
    set { this.txtDescription.Text = value; }
  }

  /// <summary>
  /// The name field has the focus, all selected, when the dialog is shown next.
  /// </summary>
  internal void SelectName()
  {
    this.ActiveControl = this.txtName;
    this.txtName.SelectAll();
  } // SelectName
  #endregion

  // Event Handlers
  private void txtName_TextChanged(object sender, EventArgs e)
  {
    // A name made only of spaces keeps OK disabled.
    this.btnOK.Enabled = !string.IsNullOrWhiteSpace(this.txtName.Text);
  } // txtName_TextChanged

  #region *** designer ***
  protected override void Dispose(bool disposing)
  {
    if (disposing && (this.components != null))
    {
      this.components.Dispose();
    }
    base.Dispose(disposing);
  } // Dispose

  private void InitializeComponent()
  {
    this.lblName = new Label();
    this.txtName = new TextBox();
    this.lblDescription = new Label();
    this.txtDescription = new TextBox();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // lblName
    //
    this.lblName.AutoSize = true;
    this.lblName.Location = new Point(8, 11);
    this.lblName.Name = "lblName";
    this.lblName.Size = new Size(35, 13);
    this.lblName.TabIndex = 0;
    this.lblName.Text = "Name:";
    //
    // txtName
    //
    this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.txtName.Location = new Point(109, 8);
    this.txtName.Name = "txtName";
    this.txtName.Size = new Size(308, 20);
    this.txtName.TabIndex = 1;
    this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
    //
    // lblDescription
    //
    this.lblDescription.AutoSize = true;
    this.lblDescription.Location = new Point(8, 37);
    this.lblDescription.Name = "lblDescription";
    this.lblDescription.Size = new Size(63, 13);
    this.lblDescription.TabIndex = 2;
    this.lblDescription.Text = "Description:";
    //
    // txtDescription
    //
    this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.txtDescription.Location = new Point(109, 34);
    this.txtDescription.Name = "txtDescription";
    this.txtDescription.Size = new Size(308, 20);
    this.txtDescription.TabIndex = 3;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(0, 60);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 8, 8, 8);
    this.panButtons.Size = new Size(425, 39);
    this.panButtons.TabIndex = 4;
    //
    // btnOK
    //
    this.btnOK.DialogResult = DialogResult.OK;
    this.btnOK.Dock = DockStyle.Right;
    this.btnOK.Location = new Point(261, 8);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    //
    // panel1
    //
    this.panel1.Dock = DockStyle.Right;
    this.panel1.Location = new Point(336, 8);
    this.panel1.Name = "panel1";
    this.panel1.Size = new Size(6, 23);
    this.panel1.TabIndex = 2;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Location = new Point(342, 8);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 1;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // ASDialogInputText
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(425, 99);
    this.Controls.Add(this.lblName);
    this.Controls.Add(this.txtName);
    this.Controls.Add(this.lblDescription);
    this.Controls.Add(this.txtDescription);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "ASDialogInputText";
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "ASDialogInputText";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class ASDialogInputText
}

}
