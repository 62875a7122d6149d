/*
 * Lists ProgramUser objects in a details ListView with an icon column followed by name, domain and
 * install-account columns, and the list can be sorted by clicking a column header. Initialize must
 * run before InitUILayout or ShowUser, because it creates the named columns, the sorter and the
 * keyed icons that those methods look up. ShowUser rebuilds the rows sorted by user name and keeps
 * item.Copy() in each row's Tag; GetSelectedUser and UserDoubleClicked hand out those Tag objects.
 * Selection changes are forwarded through SelectionChanged, and LastFocusTimeStamp records when
 * the list was last entered.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using System.Globalization;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;


namespace JalteRix.LMP.UI.Win.UIControls
{
    internal partial class ASViewUserTable : UserControl, JalteRix.LMP.Interfaces.IWinUIControl
    {
        #region Variable(n) Declaration(s)

        /// <summary>
        /// Raised with the first selected row's ProgramUser when the list is double-clicked.
        /// </summary>
        internal EventHandler<ProgramUserDoubleClickedEventArgs> UserDoubleClicked;
        internal EventHandler SelectionChanged;

        /// <summary>
        /// Created in Initialize; Column_Click reads it and will throw if Initialize has not run.
        /// </summary>
        private ListViewColumnSorter _lvwColumnSorter;

        private System.Resources.ResourceManager _res;
        private bool _Online = false;
        private string _ID = string.Empty;
        /// <summary>
        /// Stays true until the first ShowUser that receives a non-null list, so InitUILayout fits
        /// the headers to their captions only before any data is shown.
        /// </summary>
        private bool _First = true;
        private long _stamp;

        internal bool ListShowChanges = false;

        #endregion


        #region Constructor

        public ASViewUserTable()
        {
            InitializeComponent();
        }

        #endregion

        #region Main

        /// <summary>
        /// A click on the column already sorted flips its order, and a click on any other column
        /// sorts by that column in ascending order. For example, with column 1 ascending, clicking
        /// 1 gives descending, and then clicking 2 gives column 2 ascending.
        /// </summary>
        private void Column_Click(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column == _lvwColumnSorter.SortColumn)
                {
                    // Any order other than Ascending, None included, becomes Ascending.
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

        #endregion


        #region Interface IWinUIControl Declaration

        public System.Resources.ResourceManager UIResources
        {
            get
            {
                return _res;
            }
            set
            {
                _res = value;
            }
        }

        public void Initialize()
        {
            // The sorter compares rows whenever listView.Sort() runs, which Column_Click calls
            // after each header click.
            this._lvwColumnSorter = new ListViewColumnSorter();
            this.listView.ListViewItemSorter = _lvwColumnSorter;
            this.listView.ColumnClick += Column_Click;
            listView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.listView.View = View.Details;
            this.listView.LargeImageList = imgIcons;
            this.listView.SmallImageList = imgIcons;
            // Column Name keys ("Icon", "Name", "Domain", "InstallAccount") are what InitUILayout,
            // ShowUser and ShowGroups index by, so renaming one breaks those lookups.
            this.listView.Columns.Clear();
            ColumnHeader ch;
            ch = new ColumnHeader();
            ch.Name = "Icon";
            // 20 pixels leaves room for the 16x16 row icons.
            ch.Width = 20;
            ch.Text = string.Empty;
            this.listView.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = "Name";
            ch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = "Domain";
            ch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);
            ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            ch = new ColumnHeader();
            ch.Name = "InstallAccount";
            ch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);
            ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            // Images are keyed by the enum name, and rows select them through ImageKey with the
            // same string.
            imgIcons.Images.Add(LMPImages.ProgramUserDefault.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.ProgramUserDefault, 16));
            imgIcons.Images.Add(LMPImages.ProgramUserChanged.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.ProgramUserChanged, 16));
        }


        public void Initialize(CultureInfo currentCulture)
        {
            Initialize();
            InitUILayout(currentCulture);
        }

        public void InitUILayout(CultureInfo currentCulture)
        {
            // Reads through UIResources, which must be set before this call.
            listView.Columns["Name"].Text = UIResources.GetString("User");
            if(_First)
                listView.Columns["Name"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.Columns["Domain"].Text = UIResources.GetString("Domain");
            if (_First)
                listView.Columns["Domain"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.Columns["InstallAccount"].Text = UIResources.GetString("InstallAccount");
            if (_First)
                listView.Columns["InstallAccount"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
        }


        public void SetOnlineState(bool IsOnline)
        {
            _Online = IsOnline;
        }

        #endregion


        #region Interface Declaration

        /// <summary> 
        /// Fetches the LastFocusTimeStamp  
        /// </summary>
        internal long LastFocusTimeStamp
        {
            get
            {
                return _stamp;
            }
        }

        internal string ParentObjectIdentifier
        {
            get 
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }


        /// <summary>
        /// An empty list reports 0 selected.
        /// </summary>
        internal int GetSelectedCount()
        {
            if (listView.Items.Count == 0)
                return 0;
            return listView.SelectedItems.Count;
        }


        internal bool ListAllowDrop
        {
            set
            {
                this.listView.AllowDrop = value;
            }
        }


        internal bool ListFocused
        {
            get
            {
                return this.listView.Focused;
            }
        }


        /// <summary>
        /// The indexer looks the row up by Name, which ShowUser sets to UserID. An unknown key
        /// gives null and nothing changes; otherwise only the icon changes, and the Tag is left as
        /// it is.
        /// </summary>
        internal void UserIsChanged(string PrinterIdentifier)
        {
            try
            {
                ListViewItem lvi = this.listView.Items[PrinterIdentifier];
                if (lvi == null)
                    return;
                else
                    lvi.ImageKey = LMPImages.ProgramUserChanged.ToString();

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        internal void ShowUser(List<ProgramUser> UserList)
        {
            string strProp = string.Empty;
            ListViewHelper lvh = new ListViewHelper();

            // BeginUpdate is paired with the EndUpdate in finally, which also runs on the early
            // return for a null list.
            listView.BeginUpdate();
            // A width of 0 is what ShowGroups sets, so each load brings the install-account column
            // back.
            if (listView.Columns["InstallAccount"].Width == 0)
                listView.Columns["InstallAccount"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            try
            {
                lvh.InitColumns4Resize(listView.Columns);
                // A null list leaves the view empty, does not clear _First and raises no
                // SelectionChanged.
                listView.Items.Clear();
                if (UserList == null)
                    return;

                // Rows are added in UserName order; header clicks can re-sort them later.
                foreach (ProgramUser item in UserList.OrderBy(sort => sort.UserName))
                {
                    // Reset for each user so that a null InstallAccount gives an empty cell
                    // instead of the previous user's account name.
                    strProp = string.Empty;
                    ListViewItem lvi = new ListViewItem();
                    lvi.ImageKey = LMPImages.ProgramUserDefault.ToString();
                    // Any change type other than UnChanged shows the changed icon.
                    if (item.TypeOfChange != ChangeTypes.UnChanged)
                        lvi.ImageKey = LMPImages.ProgramUserChanged.ToString();

                    // The first column holds only the icon, so the sub-items below must be added
                    // in column order: name, domain, account.
                    lvi.Text = string.Empty;
                    lvi.Name = item.UserID;
                    lvi.Tag = item.Copy();

                    lvi.SubItems.Add(item.UserName);
                    lvi.SubItems.Add(item.Domain);
                    if (item.InstallAccount != null)
                        strProp = item.InstallAccount.ItemName;
                    lvi.SubItems.Add(strProp);

                    lvh.RegisterViewRow(lvi);

                    this.listView.Items.Add(lvi);
                }
                // With no rows, the columns fit their headers; otherwise the helper sizes them
                // from the rows it has registered.
                if (listView.Items.Count == 0)
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                else
                    lvh.ResizeColumns(listView);

                _First = false;
                if (listView.Items.Count > 0)
                    listView.Items[0].Selected = true;

                // Called directly, with null sender and args, so that SelectionChanged subscribers
                // are notified even when the list is empty and no selection event fires.
                listView_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                listView.EndUpdate();
            }
        }


        internal void ShowGroups()
        {
            // Hides the column by giving it zero width until the next ShowUser restores it.
            listView.Columns["InstallAccount"].Width = 0;
        }


        /// <summary>
        /// Returns the Tag objects of the selected rows, and an empty list when nothing is
        /// selected; if an error occurs, the rows gathered so far are returned.
        /// </summary>
        internal List<ProgramUser> GetSelectedUser()
        {
            List<ProgramUser> item = new List<ProgramUser>();

            try
            {
                foreach (ListViewItem lvi in listView.SelectedItems)
                {
                    if (lvi.Tag != null)
                        item.Add((ProgramUser)lvi.Tag);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex); 
            }
            
            return item;
        }

        
        /// <summary>
        /// Only the first selected row is reported. The handler is copied to a local first so that
        /// the null check and the call use the same delegate.
        /// </summary>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (listView.SelectedItems.Count > 0)
                    if (listView.SelectedItems[0].Tag != null)
                    {
                        EventHandler<ProgramUserDoubleClickedEventArgs> expir = UserDoubleClicked;
                        ProgramUserDoubleClickedEventArgs e2 = new ProgramUserDoubleClickedEventArgs((ProgramUser)listView.SelectedItems[0].Tag);
                        if (expir != null && e2 != null)
                            expir(this, e2);
                    }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        private void listView_Enter(object sender, EventArgs e)
        {
            // Local time converted to a UTC file time (100-ns ticks), so a larger stamp means a
            // later Enter.
            _stamp = System.DateTime.Now.ToFileTimeUtc();    
        }


        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            
        }


        private void listView_DragOver(object sender, DragEventArgs e)
        {
            
        }


        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            
        }


        /// <summary>
        /// Forwards to subscribers with whatever sender and args were received.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(sender, e);
        }
        #endregion
    }
}
