/*
 * Edits one program user in a dialog. The caller calls Initialize with the resource strings and
 * the install accounts, then optionally LoadUser with a stored user, shows the form and, on OK,
 * reads the result through GetUser. Initialize fills the account list and starts a fresh user.
 * LoadUser replaces that user with a copy and matches the account against the list, so it has to
 * come after Initialize. GetUser writes the trimmed field values back into the held object and
 * sets its change type by comparing the name with the one loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Name, domain and install account of a program user. The user can be picked from the
/// directory; OK is enabled only while name and domain are filled.
/// </summary>
internal class ProgramUserEdit : Form
{
  // [start] class ProgramUserEdit
  private System.ComponentModel.IContainer components;
  private ResourceManager _res;
  /// <summary>
  /// The object GetUser fills and returns; Initialize and LoadUser each replace it with a new one.
  /// </summary>
  private ProgramUser _user = new ProgramUser();
  /// <summary>
  /// Name at load time, and it stays empty for a new user; GetUser compares against it to detect a
  /// rename.
  /// </summary>
  private string _orgName = string.Empty;
  private Label lblUsername;
  private TextBox txtUsername;
  private Button btnSelectUser;
  private Label lblDomain;
  private TextBox txtDomain;
  private Label lblAccount;
  private ComboBox cboAccounts;
  private Panel panButtons;
  private Button btnOK;
  private Panel panel1;
  private Button btnCancel;

  public ProgramUserEdit()
  {
    InitializeComponent();
  } // ProgramUserEdit

  #region *** methods - internal  ***
  /// <summary>
  /// Prepares a new user; the first entry of the account list stands for "no install account".
  /// </summary>
  internal void Initialize(ResourceManager UIResources, List<AccessAccount> Accounts)
  {
    try
    {
      _res = UIResources;
      this.Text = UIResources.GetString("ProgramUser");
      this.lblUsername.Text = UIResources.GetString("UsernameLabel");
      this.lblDomain.Text = UIResources.GetString("DomainLabel");
      this.lblAccount.Text = UIResources.GetString("AccessAccountLabel");
      this.btnOK.Text = UIResources.GetString("OKButton");
      this.btnCancel.Text = UIResources.GetString("CancelButton");
      this.ttpSelectUser.SetToolTip(this.btnSelectUser, UIResources.GetString("SelectADUser"));

      this.cboAccounts.Items.Clear();
      // Index 0 is a plain string, so SelectedItem is not an AccessAccount there and GetUser
      // stores no account; LoadUser skips it for the same reason.
      this.cboAccounts.Items.Add(string.Empty);
      if (Accounts != null)
      {
        foreach (AccessAccount item in Accounts)
        {
          this.cboAccounts.Items.Add(item.Copy());
        }
      }
      this.cboAccounts.DisplayMember = "ItemName";
      this.cboAccounts.SelectedIndex = 0;

      _user = new ProgramUser();
      _user.CreateKey();
      _user.TypeOfChange = ChangeTypes.IsNew;
      // On a fresh form both boxes are empty, so OK starts disabled until both are typed in or
      // picked.
      IsValid();
    }
    catch (Exception e) { StaticFunctions.LogError(e); }
  } // Initialize

  /// <summary>
  /// Shows a stored user; GetUser then returns a changed copy of it under the same UserID.
  /// </summary>
  internal void LoadUser(ProgramUser User)
  {
    _user = User.Copy();
    _orgName = User.UserName;
    this.txtUsername.Text = User.UserName;
    this.txtDomain.Text = User.Domain;
    // Starts at 1, past the empty entry whose string cannot be cast to AccessAccount; with no
    // matching Identifier the selection from Initialize (index 0, no account) stays.
    for (int i = 1; i < this.cboAccounts.Items.Count; i++)
    {
      if (((AccessAccount)this.cboAccounts.Items[i]).Identifier == User.InstallAccountID)
      {
        this.cboAccounts.SelectedIndex = i;
      }
    }
  } // LoadUser

  /// <summary>
  /// A stored user whose name was changed is marked renamed (with its old name), any other one
  /// changed; a new user stays new.
  /// </summary>
  internal ProgramUser GetUser()
  {
    _user.UserName = this.txtUsername.Text.Trim();
    _user.Domain = this.txtDomain.Text.Trim();
    AccessAccount account = this.cboAccounts.SelectedItem as AccessAccount;
    _user.InstallAccount = account;
    _user.InstallAccountID = (account == null) ? string.Empty : account.Identifier;
    _user.ModifiedBy = StaticFunctions.CurrentUser.LogName;
    if (_user.TypeOfChange != ChangeTypes.IsNew)
    {
      // string.Compare is case-sensitive, so changing only the case, e.g. "user1" to "User1",
      // counts as a rename.
      if (string.Compare(_user.UserName, _orgName) != 0)
      {
        // Only the first rename fills OldUsername, so after several edits it still holds the
        // earlier name rather than the latest one.
        if (string.IsNullOrWhiteSpace(_user.OldUsername)) _user.OldUsername = _orgName;
        _user.TypeOfChange = ChangeTypes.IsRenamed;
      }
      else if (_user.TypeOfChange != ChangeTypes.IsRenamed)
      {
        // Reached only when the name is unchanged; a user already marked IsRenamed keeps that
        // mark, so setting the name back to the old one does not undo the rename.
        _user.TypeOfChange = ChangeTypes.IsChanged;
      }
    }
    return _user;
  } // GetUser
  #endregion

  private void IsValid()
  {
    // Whitespace-only text counts as empty, matching the Trim applied in GetUser.
    this.btnOK.Enabled = !string.IsNullOrWhiteSpace(this.txtUsername.Text) && !string.IsNullOrWhiteSpace(this.txtDomain.Text);
  } // IsValid

  // Event Handlers
  private void Textbox_TextChanged(object sender, EventArgs e)
  {
    IsValid();
  } // Textbox_TextChanged

  private void btnSelectUser_Click(object sender, EventArgs e)
  {
    using (SelectADItem SelectForm = new SelectADItem(SelectADItem.SelectType.User, _res))
    {
      if (SelectForm.ShowDialog() == DialogResult.OK)
      {
        ProgramUser selected = SelectForm.GetSelectedUser();
        // A null pick leaves both boxes as they were.
        if (selected == null) return;
        // Setting Text raises TextChanged, so IsValid runs and enables OK once both values are
        // filled.
        this.txtUsername.Text = selected.UserName;
        this.txtDomain.Text = selected.Domain;
      }
    }
  } // btnSelectUser_Click

  #region *** designer ***
  private ToolTip ttpSelectUser;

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
    this.components = new System.ComponentModel.Container();
    this.lblUsername = new Label();
    this.txtUsername = new TextBox();
    this.btnSelectUser = new Button();
    this.lblDomain = new Label();
    this.txtDomain = new TextBox();
    this.lblAccount = new Label();
    this.cboAccounts = new ComboBox();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.ttpSelectUser = new ToolTip(this.components);
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // lblUsername
    //
    this.lblUsername.AutoSize = true;
    this.lblUsername.Location = new Point(8, 11);
    this.lblUsername.Name = "lblUsername";
    this.lblUsername.Size = new Size(58, 13);
    this.lblUsername.TabIndex = 0;
    this.lblUsername.Text = "Username:";
    //
    // txtUsername
    //
    this.txtUsername.Location = new Point(109, 8);
    this.txtUsername.Name = "txtUsername";
    this.txtUsername.Size = new Size(276, 20);
    this.txtUsername.TabIndex = 1;
    this.txtUsername.TextChanged += new EventHandler(this.Textbox_TextChanged);
    //
    // btnSelectUser
    //
    this.btnSelectUser.Location = new Point(391, 6);
    this.btnSelectUser.Name = "btnSelectUser";
    this.btnSelectUser.Size = new Size(26, 23);
    this.btnSelectUser.TabIndex = 2;
    this.btnSelectUser.Text = "...";
    this.btnSelectUser.UseVisualStyleBackColor = true;
    this.btnSelectUser.Click += new EventHandler(this.btnSelectUser_Click);
    //
    // lblDomain
    //
    this.lblDomain.AutoSize = true;
    this.lblDomain.Location = new Point(8, 37);
    this.lblDomain.Name = "lblDomain";
    this.lblDomain.Size = new Size(46, 13);
    this.lblDomain.TabIndex = 3;
    this.lblDomain.Text = "Domain:";
    //
    // txtDomain
    //
    this.txtDomain.Location = new Point(109, 34);
    this.txtDomain.Name = "txtDomain";
    this.txtDomain.Size = new Size(308, 20);
    this.txtDomain.TabIndex = 4;
    this.txtDomain.TextChanged += new EventHandler(this.Textbox_TextChanged);
    //
    // lblAccount
    //
    this.lblAccount.AutoSize = true;
    this.lblAccount.Location = new Point(8, 63);
    this.lblAccount.Name = "lblAccount";
    this.lblAccount.Size = new Size(90, 13);
    this.lblAccount.TabIndex = 5;
    this.lblAccount.Text = "Access account:";
    //
    // cboAccounts
    //
    this.cboAccounts.DropDownStyle = ComboBoxStyle.DropDownList;
    this.cboAccounts.FormattingEnabled = true;
    this.cboAccounts.Location = new Point(109, 60);
    this.cboAccounts.Name = "cboAccounts";
    this.cboAccounts.Size = new Size(308, 21);
    this.cboAccounts.TabIndex = 6;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(0, 88);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 8, 8, 8);
    this.panButtons.Size = new Size(425, 39);
    this.panButtons.TabIndex = 7;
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
    // ProgramUserEdit
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(425, 127);
    this.Controls.Add(this.lblUsername);
    this.Controls.Add(this.txtUsername);
    this.Controls.Add(this.btnSelectUser);
    this.Controls.Add(this.lblDomain);
    this.Controls.Add(this.txtDomain);
    this.Controls.Add(this.lblAccount);
    this.Controls.Add(this.cboAccounts);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "ProgramUserEdit";
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "ProgramUserEdit";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class ProgramUserEdit
}

}
