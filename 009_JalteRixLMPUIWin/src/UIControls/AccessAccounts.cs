/*
 * Lets the user view and edit a list of access accounts in a list view, holding the edits in
 * memory until they are saved. Accounts are loaded into _list when the control is both active and
 * online, and DisplayAccounts rebuilds the view from that dictionary. New, Edit and Remove change
 * only the in-memory entries and mark each one with a change type; Save sends every entry to
 * SaveData and then reloads the list. Edits go through a panel at the bottom, and while it is open
 * the list is disabled and OK/Cancel take the place of the other buttons. Initialize must run
 * before InitUILayout, because the column headers are created there and then looked up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.SharedComponents.Security;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal class AccessAccounts : UserControl, Interfaces.IWinUIControl
    {
        /// <summary>
        /// Working copy of the accounts. Loaded entries are keyed by Identifier and entries added
        /// in this session by their display name. The list-view item Tag holds this key, so Edit
        /// and Remove can find their entry.
        /// </summary>
        private Dictionary<string, AccessAccount> _list = new Dictionary<string, AccessAccount>();
        private ListViewColumnSorter _lvwColumnSorter;
        /// <summary>
        /// Loading happens only when both _active and _Online are true; see ShowAccounts.
        /// </summary>
        private bool _active;
        private System.Resources.ResourceManager _res;
        private bool _Online;

        private System.ComponentModel.IContainer components;
        private ListView listView;
        private ImageList imgIcons;
        private Panel panel1;
        private Panel panEdit;
        private TextBox txtPwd;
        private Label lblPwd;
        private TextBox txtName;
        private Label lblName;
        private TextBox txtDomain;
        private Label lblDomain;
        private TextBox txtDisplay;
        private Label lblDisplay;
        private Panel panButtons;
        private ASButtonWorkspace btnNew;
        private ASButtonWorkspace btnEdit;
        private ASButtonWorkspace btnRemove;
        private ASButtonWorkspace btnSave;
        private ASButtonWorkspace btnCancel;
        private ASButtonWorkspace btnOK;
        private Button btnSelectUser;

        internal bool IsActive
        {
            // There is no getter. Setting true loads the accounts, but ShowAccounts still returns
            // early when the control is offline.
            set { 
                _active = value;
                if (_active)
                {
                    ShowAccounts();
                }
            }
        }

        public AccessAccounts()
        {
            try
            {
                InitializeComponent();

                // The designer wires the other events. The custom buttons raise ButtonClicked, so
                // they are wired here.
                btnNew.ButtonClicked += btnNew_Click;
                btnEdit.ButtonClicked += btnEdit_Click;
                btnRemove.ButtonClicked += btnRemove_Click;
                btnSave.ButtonClicked += btnSave_Click;
                btnOK.ButtonClicked += btnOK_Click;
                btnCancel.ButtonClicked += btnCancel_Click;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void Column_Click(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Clicking the current sort column flips its order; clicking another column sorts
                // it ascending. For example, clicking Domain twice sorts ascending and then
                // descending.
                if (e.Column == _lvwColumnSorter.SortColumn)
                {
                    if (_lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        _lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        _lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    _lvwColumnSorter.SortColumn = e.Column;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }

                listView.Sort();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #region Interfaces.IWinUIControl Members

        public System.Resources.ResourceManager UIResources
        {
            get { return _res; }
            set { _res = value; }
        }

        public void Initialize()
        {

            // The sorter is attached and the click handler is subscribed here rather than in the
            // constructor, so each call adds another ColumnClick subscription.
            _lvwColumnSorter = new ListViewColumnSorter();
            this.listView.ListViewItemSorter = _lvwColumnSorter;
            this.listView.ColumnClick +=
               new ColumnClickEventHandler(Column_Click);
            this.listView.HeaderStyle = ColumnHeaderStyle.Clickable;

            this.listView.View = View.Details;
            this.listView.LargeImageList = imgIcons;
            this.listView.SmallImageList = imgIcons;

            // The columns are added in the same order as the sub-items built in DisplayAccounts:
            // icon, display name, domain, user, modified, modified by. Adding or removing a column
            // here means changing that list to match.
            this.listView.Columns.Clear();
            ColumnHeader colHeader;
            colHeader = new ColumnHeader();
            colHeader.Name = "Icon";
            colHeader.Width = 20;
            colHeader.Text = string.Empty;
            this.listView.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "DisplayName";
            colHeader.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "Domain";
            colHeader.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(colHeader);
            colHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            colHeader = new ColumnHeader();
            colHeader.Name = "Name";
            colHeader.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(colHeader);
            colHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            // This header is configured but never added to Columns, so the grid has six columns.
            colHeader = new ColumnHeader();
            colHeader.Name = "Pwd";
            colHeader.TextAlign = HorizontalAlignment.Left;
            colHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            colHeader = new ColumnHeader();
            colHeader.Name = "Modified";
            colHeader.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(colHeader);
            colHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            colHeader = new ColumnHeader();
            colHeader.Name = "ModifiedBy";
            colHeader.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(colHeader);
            colHeader.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            // DisplayAccounts refers to this image through the key "Account".
            imgIcons.Images.Add("Account", Common.CommonFunctions.GetImage(LMPImages.AccessAccountDefault, 16));

            btnNew.ButtonImage = Common.CommonFunctions.GetImage(LMPImages.AccessAccountAdd, 32);
            btnEdit.ButtonImage = Common.CommonFunctions.GetImage(LMPImages.AccessAccountEdit, 32);
            btnRemove.ButtonImage = Common.CommonFunctions.GetImage(LMPImages.AccessAccountDelete, 32);
            btnSave.ButtonImage = Common.CommonFunctions.GetImage(LMPImages.SaveDefault, 32);
            btnOK.ButtonImage = Common.CommonFunctions.GetImage(LMPImages.RefreshDefault, 32);
            btnCancel.ButtonImage = Common.CommonFunctions.GetImage(LMPImages.CancelGrey, 32);
        }

        /// <summary>
        /// Initialize must come first, because InitUILayout looks up columns by the names set
        /// there.
        /// </summary>
        public void Initialize(System.Globalization.CultureInfo currentCulture)
        {
            Initialize();

            InitUILayout(currentCulture);
        }

        public void InitUILayout(System.Globalization.CultureInfo currentCulture)
        {
            // UIResources must be set before this runs, and the lookups by name need the columns
            // that Initialize creates.
            listView.Columns["DisplayName"].Text = UIResources.GetString("DisplayName");
            listView.Columns["DisplayName"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.Columns["Domain"].Text = UIResources.GetString("Domain");
            listView.Columns["Domain"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.Columns["Name"].Text = UIResources.GetString("User");
            listView.Columns["Name"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.Columns["Modified"].Text = UIResources.GetString("Modified");
            listView.Columns["Modified"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.Columns["ModifiedBy"].Text = UIResources.GetString("ModifiedBy");
            listView.Columns["ModifiedBy"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            lblDisplay.Text = UIResources.GetString("DisplayNameLabel");
            lblDomain.Text = UIResources.GetString("DomainLabel");
            lblName.Text = UIResources.GetString("NameLabel");
            lblPwd.Text = UIResources.GetString("PasswordLabel");
            btnCancel.ButtonText = UIResources.GetString("CancelButton");
            btnEdit.ButtonText = UIResources.GetString("EditButton");
            btnNew.ButtonText = UIResources.GetString("NewButton");
            btnOK.ButtonText = UIResources.GetString("OKButton");
            btnRemove.ButtonText = UIResources.GetString("RemoveButton");
            btnSave.ButtonText = UIResources.GetString("SaveButton");
        }
        #endregion

        public void SetOnlineState(bool IsOnline)
        {
            // Every button is disabled while offline. Edit and Remove also need a selected row.
            _Online = IsOnline;
            btnOK.Enabled = _Online;
            btnCancel.Enabled = _Online;
            btnNew.Enabled = _Online;
            btnEdit.Enabled = _Online && listView.SelectedItems.Count > 0;
            btnRemove.Enabled = _Online && listView.SelectedItems.Count > 0;
            // With false, AccountsChanged shows no prompt and returns true whenever _list exists.
            // Save is therefore enabled here whenever the control is online; DisplayAccounts later
            // sets it from the change flags.
            btnSave.Enabled = _Online && AccountsChanged(false);
            ShowAccounts();
        }

        private void ShowAccounts()
        {
            if (!_Online || !_active)
            {
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Any open edit is closed without being applied, because the list is about to be
                // replaced.
                CloseInput();

                _list.Clear();
                List<AccessAccount> lstAccount = RetrieveData.GetAccessAccounts();
                if (lstAccount != null)
                {
                    foreach (var account in lstAccount)
                    {
                        // Dictionary.Add throws on a duplicate or null Identifier. The exception
                        // is logged in the catch, and the entries added before it are kept.
                        _list.Add(account.Identifier, account.Copy());
                    }
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // This runs in finally, so the view is rebuilt even when loading fails, and it
                // then shows whatever _list holds.
                DisplayAccounts();
            }
        }

        private void DisplayAccounts()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ListViewHelper lvwHelper = new ListViewHelper();
            this.listView.BeginUpdate();

            try
            {
                lvwHelper.InitColumns4Resize(listView.Columns);

                this.listView.Items.Clear();

                //Display the Accounts
                if (_list != null)
                {
                    foreach (KeyValuePair<string, AccessAccount> acctPair in _list)
                    {
                        // only the items that were not removed
                        if (acctPair.Value.TypeOfChange != ChangeTypes.IsDeleted)
                        {

                            ListViewItem lvi = new ListViewItem();
                            lvi.ImageKey = "Account";
                            lvi.Text = string.Empty;
                            // The dictionary key is stored here; Edit and Remove use it to look
                            // the account up.
                            lvi.Tag = acctPair.Key;
                            lvi.SubItems.Add(acctPair.Value.ItemName);
                            lvi.SubItems.Add(acctPair.Value.Domain);
                            lvi.SubItems.Add(acctPair.Value.Username);
                            // The "G" format is the general date and time in the current culture.
                            lvi.SubItems.Add(acctPair.Value.Modified.ToString("G"));
                            lvi.SubItems.Add(acctPair.Value.ModifiedBy);

                            listView.Items.Add(lvi);
                        }
                    }
                }

                // If there are no rows, columns are sized to their headers only; otherwise the
                // helper sizes them to their contents.
                if (listView.Items.Count == 0)
                {
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else
                {
                    lvwHelper.ResizeColumns(listView);
                }

                // Save is enabled only when at least one entry has a change type other than
                // UnChanged.
                btnSave.Enabled = IsAccountsChanged();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                listView.EndUpdate();
            }
        }

        internal bool SaveAccounts(bool OnlySave)
        {
            bool returnValue = false;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Every entry is passed, including UnChanged and IsDeleted ones.
                if (SaveData.SaveAccessAccounts(_list.Values.ToList()))
                {
                    if (OnlySave)
                    {
                        // The finally block still runs after this return, so the view is redrawn
                        // even though the list is not reloaded.
                        return true;
                    }

                    // After a successful save, the list is replaced with a fresh load, so the
                    // in-session keys and change marks are replaced by what RetrieveData returns.
                    _list.Clear();
                    List<AccessAccount> lstAccount = RetrieveData.GetAccessAccounts();
                    if (lstAccount != null)
                    {
                        foreach (var account in lstAccount)
                        {
                            _list.Add(account.Identifier, account.Copy());
                        }
                    }

                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                DisplayAccounts();
            }

            return returnValue;
        }

        /// <summary>
        /// Applies an open edit before the caller moves on, but only when OK is enabled, meaning
        /// all four fields are filled. Otherwise the edit panel's contents are left as they are.
        /// </summary>
        internal void FinishEditing()
        {
            if (panEdit.Visible && btnOK.Enabled)
            {
                btnOK_Click(btnOK, null);
            }
        }

        /// <summary>
        /// An entry counts as a change when it is marked IsNew, IsChanged or IsDeleted. Removed entries
        /// are hidden from the view but still count.
        /// </summary>
        internal bool IsAccountsChanged()
        {
            AccessAccount maxChanged = null;

            // Find returns the first changed entry or null. Only whether one exists matters.
            maxChanged = _list.Values.ToList().Find(a => (a.TypeOfChange != ChangeTypes.UnChanged));

            return !(maxChanged == null);
        }

        /// <summary>
        /// Returns true when nothing changed, when the user answers No, or when SaveAccounts
        /// returns true. Returns false for a missing list, a failed save or an exception.
        /// </summary>
        internal bool AccountsChanged(bool ShowMsgBox)
        {
            try
            {
                // With a null list the method returns false before it asks anything.
                if (_list == null)
                {
                    return false;
                }

                bool isChanged = IsAccountsChanged();
                if (ShowMsgBox)
                {
                    if (isChanged)
                    {
                        if (MessageBox.Show(string.Format(UIResources.GetString("MessageQuestionSaveChangesShowArea"), UIResources.GetString(ItemTypes.AccessAccount.ToString())), UIResources.GetString("SaveButton"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            return SaveAccounts(false);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return false;
        }

        /// <summary>
        /// Resets the control to browse mode. txtName.Tag is cleared as well, so the next OK
        /// without an Edit is treated as a new entry.
        /// </summary>
        private void CloseInput()
        {
            try
            {
                panEdit.Visible = false;
                btnCancel.Visible = false;
                btnOK.Visible = false;
                btnNew.Visible = true;
                btnEdit.Visible = true;
                btnRemove.Visible = true;
                btnSave.Visible = true;

                // Save reflects the current marks, which may have just been changed by OK or
                // Remove.
                btnSave.Enabled = IsAccountsChanged();


                txtDisplay.Text = string.Empty;
                txtDomain.Text = string.Empty;
                txtName.Text = string.Empty;
                txtName.Tag = string.Empty;
                txtPwd.Text = string.Empty;

                listView.Enabled = true;

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void OpenInput()
        {
            try
            {
                // This sets OK's enabled state from the fields as filled at this point, before the
                // panel appears.
                InputIsValid();

                panEdit.Visible = true;
                btnCancel.Visible = true;
                btnOK.Visible = true;
                btnNew.Visible = false;
                btnEdit.Visible = false;
                btnRemove.Visible = false;
                btnSave.Visible = false;

                // The list is disabled while editing, so the selection that btnOK_Click reads for
                // an edited entry cannot change.
                listView.Enabled = false;

                txtDisplay.Focus();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseInput();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {

                // This is a case-insensitive match against every entry, including hidden IsDeleted
                // ones. Editing "Svc" and saving it unchanged is allowed because the matching key
                // equals txtName.Tag. A new entry named "svc" is rejected because its Tag is
                // empty.
                KeyValuePair<string, AccessAccount> existingName = _list.FirstOrDefault(x => String.Compare(x.Value.ItemName, txtDisplay.Text, true) == 0);
                if (existingName.Key != null && existingName.Key != txtName.Tag.ToString())
                {
                    MessageBox.Show(string.Format(UIResources.GetString("MessageDisplayNameIsInUse"), UIResources.GetString(ItemTypes.AccessAccount.ToString()), txtDisplay.Text),
                        UIResources.GetString("CategoryAccessAccounts"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                AccessAccount acctNew = null;

                // A non-blank Tag means Edit filled the panel. The entry is then taken from the
                // selected row, which cannot change because the list is disabled.
                if (txtName.Tag != null && (!string.IsNullOrWhiteSpace(txtName.Tag.ToString())))
                {
                    acctNew = _list[listView.SelectedItems[0].Tag.ToString()];
                    // An entry added in this session stays IsNew rather than IsChanged, so the save
                    // still inserts it.
                    if (acctNew.TypeOfChange != ChangeTypes.IsNew)
                    {
                        acctNew.TypeOfChange = ChangeTypes.IsChanged;
                    }
                }
                else
                {
                    acctNew = new AccessAccount();
                    acctNew.TypeOfChange = ChangeTypes.IsNew;
                    // New entries are keyed by their display name, since they have no Identifier
                    // yet.
                    _list.Add(txtDisplay.Text, acctNew);
                }

                acctNew.ItemName = txtDisplay.Text;
                acctNew.Domain = txtDomain.Text;
                acctNew.Username = txtName.Text;
                // Edit shows the password padded with spaces; they are not part of it.
                acctNew.Pwd = ASSpellCheck.SetSpell(txtPwd.Text.TrimEnd(' '));
                acctNew.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                // The view is redrawn before the panel closes, so Save's state reflects the new
                // mark.
                DisplayAccounts();
                CloseInput();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveAccounts(false);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                AccessAccount acctRemove = null;
                // When nothing is selected, indexing SelectedItems throws, and the exception is
                // logged in the catch.
                acctRemove = _list[listView.SelectedItems[0].Tag.ToString()];

                if (acctRemove == null)
                {
                    return;
                }

                if (MessageBox.Show(string.Format(UIResources.GetString("MessageQuestionDelete"), UIResources.GetString(ItemTypes.AccessAccount.ToString()), acctRemove.ItemName), btnRemove.ButtonText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }


                // An entry never saved is dropped outright. A saved entry is only marked
                // IsDeleted, so that the next save can delete it.
                if (acctRemove.TypeOfChange == ChangeTypes.IsNew)
                {
                    _list.Remove(listView.SelectedItems[0].Tag.ToString());
                }
                else
                {
                    acctRemove.TypeOfChange = ChangeTypes.IsDeleted;
                }

                DisplayAccounts();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                AccessAccount acctEdit = null;
                acctEdit = _list[listView.SelectedItems[0].Tag.ToString()];

                if (acctEdit == null)
                {
                    return;
                }

                txtDisplay.Text = acctEdit.ItemName;
                txtDomain.Text = acctEdit.Domain;
                txtName.Text = acctEdit.Username;
                // An entry added in this session has no Identifier, so its display name is the
                // key. Either way the Tag matches the _list key, which btnOK_Click compares
                // against.
                if (string.IsNullOrWhiteSpace(acctEdit.Identifier))
                {
                    txtName.Tag = acctEdit.ItemName;
                }
                else
                {
                    txtName.Tag = acctEdit.Identifier;
                }
                // PadRight pads to at least 15 characters, so a short password does not reveal its
                // length. For example, a 3-character password gets 12 spaces.
                txtPwd.Text = ASSpellCheck.GetSpell(acctEdit.Pwd).PadRight(15, ' ');


                OpenInput();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // An empty Tag tells btnOK_Click to create a new entry.
            txtName.Tag = string.Empty;
            OpenInput();
        }

        private void InputIsValid()
        {
            try
            {
                // A field with only whitespace counts as empty.
                btnOK.Enabled = (!string.IsNullOrWhiteSpace(txtDisplay.Text) &&
                                 !string.IsNullOrWhiteSpace(txtDomain.Text) &&
                                 !string.IsNullOrWhiteSpace(txtName.Text) &&
                                 !string.IsNullOrWhiteSpace(txtPwd.Text));
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Selecting all the text means typing replaces the field, including the padded password.
        /// </summary>
        private void Textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void Textbox_TextChanged(object sender, EventArgs e)
        {
            InputIsValid();
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = _Online && listView.SelectedItems.Count > 0;
            btnRemove.Enabled = _Online && listView.SelectedItems.Count > 0;
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // With no selected item, btnEdit_Click fails on SelectedItems[0] and logs the
            // exception.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// The control and the four text boxes all use this handler. Return and Escape act only
        /// while the edit panel's buttons are visible and enabled.
        /// </summary>
        private void AccessAccounts_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        if (btnOK.Enabled && btnOK.Visible)
                        {
                            btnOK_Click(null, null);
                            e.Handled = true;
                        }
                        break;
                    case Keys.Escape:
                        if (btnCancel.Enabled && btnCancel.Visible)
                        {
                            btnCancel_Click(null, null);
                            e.Handled = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void btnSelectUser_Click(object sender, EventArgs e)
        {
            try
            {
                using (SelectADItem dialog = new SelectADItem(SelectADItem.SelectType.User, _res))
                {
                    bool wasOK = false;
                    // The dialog opens again if it returns OK without a user. Any other result
                    // ends the loop.
                    while (!wasOK)
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            ProgramUser pUser = dialog.GetSelectedUser();
                            if (pUser != null)
                            {
                                //Display the user
                                txtDomain.Text = pUser.Domain;
                                txtName.Text = pUser.UserName;
                                // A display name that is already there is kept; only an empty one
                                // is filled with the user name.
                                if (string.IsNullOrWhiteSpace(txtDisplay.Text))
                                {
                                    txtDisplay.Text = pUser.UserName;
                                }
                                wasOK = true;
                            }
                        }
                        else
                        {
                            wasOK = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// OK and Cancel sit at the same positions as New and Edit. OpenInput and CloseInput swap
        /// which pair is visible, and the edit panel starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView = new System.Windows.Forms.ListView();
            this.imgIcons = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panEdit = new System.Windows.Forms.Panel();
            this.btnSelectUser = new System.Windows.Forms.Button();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtDisplay = new System.Windows.Forms.TextBox();
            this.lblDisplay = new System.Windows.Forms.Label();
            this.panButtons = new System.Windows.Forms.Panel();
            this.btnOK = new ASButtonWorkspace();
            this.btnEdit = new ASButtonWorkspace();
            this.btnRemove = new ASButtonWorkspace();
            this.btnSave = new ASButtonWorkspace();
            this.btnNew = new ASButtonWorkspace();
            this.btnCancel = new ASButtonWorkspace();
            this.panEdit.SuspendLayout();
            this.panButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(137, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(657, 471);
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            // 
            // imgIcons
            // 
            this.imgIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(135, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(2, 583);
            this.panel1.TabIndex = 2;
            // 
            // panEdit
            // 
            this.panEdit.Controls.Add(this.btnSelectUser);
            this.panEdit.Controls.Add(this.txtPwd);
            this.panEdit.Controls.Add(this.lblPwd);
            this.panEdit.Controls.Add(this.txtName);
            this.panEdit.Controls.Add(this.lblName);
            this.panEdit.Controls.Add(this.txtDomain);
            this.panEdit.Controls.Add(this.lblDomain);
            this.panEdit.Controls.Add(this.txtDisplay);
            this.panEdit.Controls.Add(this.lblDisplay);
            this.panEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panEdit.Location = new System.Drawing.Point(137, 471);
            this.panEdit.Name = "panEdit";
            this.panEdit.Size = new System.Drawing.Size(657, 112);
            this.panEdit.TabIndex = 2;
            this.panEdit.Visible = false;
            // 
            // btnSelectUser
            // 
            this.btnSelectUser.Location = new System.Drawing.Point(561, 29);
            this.btnSelectUser.Name = "btnSelectUser";
            this.btnSelectUser.Size = new System.Drawing.Size(25, 25);
            this.btnSelectUser.TabIndex = 4;
            this.btnSelectUser.Text = "...";
            this.btnSelectUser.UseVisualStyleBackColor = true;
            this.btnSelectUser.Click += new System.EventHandler(this.btnSelectUser_Click);
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(119, 84);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(467, 20);
            this.txtPwd.TabIndex = 8;
            this.txtPwd.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtPwd.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccessAccounts_KeyDown);
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Location = new System.Drawing.Point(6, 87);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(35, 13);
            this.lblPwd.TabIndex = 7;
            this.lblPwd.Text = "label1";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(119, 58);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(467, 20);
            this.txtName.TabIndex = 6;
            this.txtName.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtName.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccessAccounts_KeyDown);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(6, 61);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "label1";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(119, 32);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(434, 20);
            this.txtDomain.TabIndex = 3;
            this.txtDomain.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtDomain.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtDomain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccessAccounts_KeyDown);
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(6, 35);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(35, 13);
            this.lblDomain.TabIndex = 2;
            this.lblDomain.Text = "label1";
            // 
            // txtDisplay
            // 
            this.txtDisplay.Location = new System.Drawing.Point(119, 6);
            this.txtDisplay.Name = "txtDisplay";
            this.txtDisplay.Size = new System.Drawing.Size(467, 20);
            this.txtDisplay.TabIndex = 1;
            this.txtDisplay.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtDisplay.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtDisplay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccessAccounts_KeyDown);
            // 
            // lblDisplay
            // 
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.Location = new System.Drawing.Point(6, 9);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(35, 13);
            this.lblDisplay.TabIndex = 0;
            this.lblDisplay.Text = "label1";
            // 
            // panButtons
            // 
            this.panButtons.Controls.Add(this.btnOK);
            this.panButtons.Controls.Add(this.btnEdit);
            this.panButtons.Controls.Add(this.btnRemove);
            this.panButtons.Controls.Add(this.btnSave);
            this.panButtons.Controls.Add(this.btnNew);
            this.panButtons.Controls.Add(this.btnCancel);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.panButtons.Location = new System.Drawing.Point(0, 0);
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new System.Drawing.Size(135, 583);
            this.panButtons.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.ButtonText = "OK";
            this.btnOK.Location = new System.Drawing.Point(30, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 80);
            this.btnOK.TabIndex = 8;
            this.btnOK.Visible = false;
            // 
            // btnEdit
            // 
            this.btnEdit.ButtonText = "Edit";
            this.btnEdit.Location = new System.Drawing.Point(30, 105);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(80, 80);
            this.btnEdit.TabIndex = 5;
            // 
            // btnRemove
            // 
            this.btnRemove.ButtonText = "Remove";
            this.btnRemove.Location = new System.Drawing.Point(30, 210);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 80);
            this.btnRemove.TabIndex = 6;
            // 
            // btnSave
            // 
            this.btnSave.ButtonText = "Save";
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(30, 315);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 80);
            this.btnSave.TabIndex = 7;
            // 
            // btnNew
            // 
            this.btnNew.ButtonText = "New";
            this.btnNew.Location = new System.Drawing.Point(30, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(80, 80);
            this.btnNew.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonText = "Cancel";
            this.btnCancel.Location = new System.Drawing.Point(30, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 80);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Visible = false;
            // 
            // AccessAccounts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.panEdit);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panButtons);
            this.Name = "AccessAccounts";
            this.Size = new System.Drawing.Size(794, 583);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccessAccounts_KeyDown);
            this.panEdit.ResumeLayout(false);
            this.panEdit.PerformLayout();
            this.panButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
