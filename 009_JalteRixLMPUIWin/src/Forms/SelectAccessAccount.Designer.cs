using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Forms
{
                #region *** user code ***    #region *** user code ***

internal class SelectAccessAccount : Form
{
  // [start] class SelectAccessAccount
  private System.ComponentModel.IContainer components;
  private Panel panButtons;
  private Button btnOK;
  private Panel panel1;
  private Button btnCancel;
  private Label lblDesc;
  private ComboBox cboAccounts;

  public SelectAccessAccount()
  {
    InitializeComponent();
  } // SelectAccessAccount

  #region *** methods - internal  ***
  internal void Initialize(System.Resources.ResourceManager UIResources)
  {
    this.Text = UIResources.GetString("SelectInstallAccountDialog");
    this.lblDesc.Text = UIResources.GetString("AccessAccountLabel");
    this.btnOK.Text = UIResources.GetString("OKButton");
    this.btnCancel.Text = UIResources.GetString("CancelButton");
  } // Initialize

  internal void LoadAccounts(List<Classes.AccessAccount> Accounts)
  {
    try
    {
      this.cboAccounts.BeginUpdate();

      this.cboAccounts.Items.Clear();
      if (Accounts == null)
      { return; }

      foreach (Classes.AccessAccount item in Accounts)
      {
        this.cboAccounts.Items.Add(item.Copy());
      }

      this.cboAccounts.DisplayMember = "ItemName";
      if (this.cboAccounts.Items.Count > 0)
      {
        this.cboAccounts.SelectedIndex = 0;
      }
    }
    catch (Exception e) { StaticFunctions.LogError(e); }
    finally { this.cboAccounts.EndUpdate(); }
  } // LoadAccounts

  internal Classes.AccessAccount GetSelectedAccount()
  {
    if (this.cboAccounts.SelectedIndex < 0)
    { return null; }

    return (Classes.AccessAccount)this.cboAccounts.SelectedItem;
  } // GetSelectedAccount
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
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAccessAccount));
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.lblDesc = new Label();
    this.cboAccounts = new ComboBox();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // panButtons
    //
    this.panButtons.AutoSize = true;
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(0, 29);
    this.panButtons.MinimumSize = new Size(100, 39);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 8, 8, 8);
    this.panButtons.Size = new Size(425, 39);
    this.panButtons.TabIndex = 2;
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
    this.btnCancel.TabIndex = 0;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // lblDesc
    //
    this.lblDesc.AutoSize = true;
    this.lblDesc.Location = new Point(8, 11);
    this.lblDesc.Name = "lblDesc";
    this.lblDesc.Size = new Size(35, 13);
    this.lblDesc.TabIndex = 0;
    this.lblDesc.Text = "label1";
    //
    // cboAccounts
    //
    this.cboAccounts.DropDownStyle = ComboBoxStyle.DropDownList;
    this.cboAccounts.FormattingEnabled = true;
    this.cboAccounts.Location = new Point(109, 8);
    this.cboAccounts.Name = "cboAccounts";
    this.cboAccounts.Size = new Size(308, 21);
    this.cboAccounts.TabIndex = 1;
    //
    // SelectAccessAccount
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(425, 68);
    this.Controls.Add(this.cboAccounts);
    this.Controls.Add(this.lblDesc);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.Icon = (Icon)resources.GetObject("$this.Icon");
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "SelectAccessAccount";
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "SelectAccessAccount";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class SelectAccessAccount
}

                #endregion    #endregion

}
