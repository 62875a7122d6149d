/*
 * Builds a dialog that asks for a domain and a group. Call order is Initialize with the resources,
 * then SetValues to prefill, then ShowDialog, then read the trimmed Domain and Group. Call
 * ShowNotValid when the caller's check fails. The form has no control box and only an OK button,
 * so the user cannot close it any other way.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Asks for the domain and the group whose members administer the program. The caller checks
/// the group and shows the dialog again until it is valid, so there is no cancel button.
/// </summary>
internal class AdminDomainGroup : Form
{
  // [start] class AdminDomainGroup
  private System.ComponentModel.IContainer components;
  /// <summary>
  /// Set only by Initialize; ShowNotValid reads it, so Initialize must run first.
  /// </summary>
  private ResourceManager _res;
  private Label lblDomain;
  private TextBox txtDomain;
  private Label lblGroup;
  private TextBox txtGroup;
  private Panel panButtons;
  private Button btnOK;

  public AdminDomainGroup()
  {
    InitializeComponent();
  } // AdminDomainGroup

  #region *** methods - internal  ***
  internal void Initialize(ResourceManager UIResources)
  {
    _res = UIResources;
    this.Text = UIResources.GetString("AdminSettings");
    this.lblDomain.Text = UIResources.GetString("ProgramAdminDomain");
    this.lblGroup.Text = UIResources.GetString("ProgramAdminGroup");
    this.btnOK.Text = UIResources.GetString("OKButton");
  } // Initialize

  internal void SetValues(string Domain, string Group)
  {
    this.txtDomain.Text = Domain;
    this.txtGroup.Text = Group;
  } // SetValues

  internal string Domain
  {
    // Trimmed, so " CORP " is read as "CORP"; the Group property does the same.
    get { return this.txtDomain.Text.Trim(); }
  }

  internal string Group
  {
    get { return this.txtGroup.Text.Trim(); }
  }

  /// <summary>
  /// Tells the user that the group was not found in the domain.
  /// </summary>
  internal void ShowNotValid()
  {
    // The message format gets the trimmed domain as {0} and the group as {1}.
    MessageBox.Show(string.Format(_res.GetString("MessageAdminGroupNotInDomain"), this.Domain, this.Group),
                    _res.GetString("MessageboxWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
  } // ShowNotValid
  #endregion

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
    this.lblDomain = new Label();
    this.txtDomain = new TextBox();
    this.lblGroup = new Label();
    this.txtGroup = new TextBox();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // lblDomain
    //
    this.lblDomain.AutoSize = true;
    this.lblDomain.Location = new Point(8, 11);
    this.lblDomain.Name = "lblDomain";
    this.lblDomain.Size = new Size(46, 13);
    this.lblDomain.TabIndex = 0;
    this.lblDomain.Text = "Domain";
    //
    // txtDomain
    //
    this.txtDomain.Location = new Point(159, 8);
    this.txtDomain.Name = "txtDomain";
    this.txtDomain.Size = new Size(258, 20);
    this.txtDomain.TabIndex = 1;
    //
    // lblGroup
    //
    this.lblGroup.AutoSize = true;
    this.lblGroup.Location = new Point(8, 37);
    this.lblGroup.Name = "lblGroup";
    this.lblGroup.Size = new Size(36, 13);
    this.lblGroup.TabIndex = 2;
    this.lblGroup.Text = "Group";
    //
    // txtGroup
    //
    this.txtGroup.Location = new Point(159, 34);
    this.txtGroup.Name = "txtGroup";
    this.txtGroup.Size = new Size(258, 20);
    this.txtGroup.TabIndex = 3;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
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
    this.btnOK.Location = new Point(342, 8);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    //
    // AdminDomainGroup
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(425, 99);
    this.ControlBox = false;
    this.Controls.Add(this.lblDomain);
    this.Controls.Add(this.txtDomain);
    this.Controls.Add(this.lblGroup);
    this.Controls.Add(this.txtGroup);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.Name = "AdminDomainGroup";
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "AdminDomainGroup";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class AdminDomainGroup
}

}
