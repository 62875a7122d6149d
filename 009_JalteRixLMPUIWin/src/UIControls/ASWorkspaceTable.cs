using JalteRix.LMP.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using System.Resources;
using System.Drawing;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;
using System.Globalization;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal class ASWorkspaceTable : UserControl, IWinUIControl
    {
        #region attributes
        /// <summary>
        /// Parent sent with double-click and drag; only ShowADGroups and ShowBaseObjects set it.
        /// </summary>
        private string _ID;
        private bool _Online = false;
        private ListViewColumnSorter _lvwColumnSorter;
        /// <summary>
        /// Set by every Show call and read by the drag handler to decide which rows may leave the
        /// control and which type goes in the header.
        /// </summary>
        private ItemTypes _BaseObjectType;
        private ResourceManager _UIResources;
        private long _stamp;
        internal EventHandler SelectionChanged;
        internal EventHandler<BaseObjectDoubleClickedEventArgs> BaseObjectDoubleClicked;
        internal EventHandler<ComputerDoubleClickedEventArgs> ComputerDoubleClicked;
        internal EventHandler<DepartmentDoubleClickedEventArgs> DepartmentDoubleClicked;
        private System.ComponentModel.IContainer components;
        private ListView lstView;
        private ImageList imgImages;
        #endregion attributes

        #region ctor

        public ASWorkspaceTable()
        {
            InitializeComponent();
        }

        #endregion ctor

        #region public

        public System.Resources.ResourceManager UIResources
        {
            get { return _UIResources; }
            set { _UIResources = value; }
        }

        /// <summary>
        /// Must run before any Show call or column click, since both use _lvwColumnSorter. Calling
        /// it twice attaches Column_Click twice, and each header click then flips the order twice.
        /// </summary>
        public void Initialize()
        {
            _lvwColumnSorter = new ListViewColumnSorter();
            this.lstView.ListViewItemSorter = _lvwColumnSorter;
            this.lstView.ColumnClick += new ColumnClickEventHandler(Column_Click);
            this.lstView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.lstView.View = System.Windows.Forms.View.Details;
            this.lstView.LargeImageList = this.imgImages;
            this.lstView.SmallImageList = this.imgImages;
        }

        public void Initialize(CultureInfo currentCulture)
        {
            this.Initialize();
            this.InitUILayout(currentCulture);
        }

        /// <summary>
        /// Empty, so Initialize(CultureInfo) behaves like Initialize().
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        { }

        /// <summary>
        /// This flag gates dragging only; while offline lstView_ItemDrag returns at once.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            _Online = IsOnline;
        }
        #endregion public

        /// <summary>
        /// Holds the UTC file time (100 ns ticks since 1601) of the last time the control gained
        /// focus, and 0 until then. Callers can compare two tables by it to find the one used last.
        /// </summary>
        internal long LastFocusTimeStamp
        { get { return _stamp; } }

        internal int GetSelectedCount()
        {
            // Returns 0 for an empty list, and otherwise the number of selected rows.
            if (lstView.Items.Count == 0) return 0;
            else return lstView.SelectedItems.Count;
        }

        internal List<Department> GetSelectedDepartments()
        {
            List<Department> retValue = new List<Department>();
            try
            {
                foreach (ListViewItem item in lstView.SelectedItems)
                {
                    // The cast fails with InvalidCastException when the shown rows are not
                    // departments; it is logged and the rows collected before the failing one are
                    // returned. Call the getter that matches the last Show call.
                    if (item.Tag != null) retValue.Add((Department)item.Tag);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return retValue;
        }

        internal List<ADGroup> GetSelectedGroups()
        {
            List<ADGroup> retValue = new List<ADGroup>();
            try
            {
                foreach (ListViewItem item in lstView.SelectedItems)
                {
                    // A non-group Tag throws here; the error is logged and the list holds only the
                    // rows read before it.
                    if (item.Tag != null) retValue.Add((ADGroup)item.Tag);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return retValue;
        }

        internal List<BaseObjectClass> GetSelectedObjects()
        {
            List<BaseObjectClass> retValue = new List<BaseObjectClass>();
            try
            {
                foreach (ListViewItem item in lstView.SelectedItems)
                {
                    if (item.Tag != null) retValue.Add((BaseObjectClass)item.Tag);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return retValue;
        }

        internal string ParentObjectIdentifier
        {
            get { return _ID; }
            set { _ID = value; }
        }

        internal void ShowADGroups(string ParentID, List<ADGroup> Groups)
        {
            try
            {
                _BaseObjectType = ItemTypes.ADGroup;
                // Building the columns reads UIResources, which must be set first; if it is null
                // the exception is logged and the view is left partly rebuilt.
                this.ADGroupsView();
                this.ParentObjectIdentifier = ParentID;
                ListViewHelper _ResizeManager=new ListViewHelper();
                // The resize helper snapshots the new columns before rows are added and needs
                // every row registered, so the order matters: columns, then rows, then
                // ResizeColumns after EndUpdate.
                _ResizeManager.InitColumns4Resize(lstView.Columns);
                lstView.BeginUpdate();
                lstView.Items.Clear();

                foreach (ADGroup objGroup in Groups)
                {
                    // Entries marked Deleted are left out of the view, and the getters and drag
                    // read only rows shown here.
                    if (objGroup.TypeOfChange != ChangeTypes.IsDeleted)
                    {
                        ListViewItem item = new ListViewItem();
                        if (objGroup.TypeOfChange == ChangeTypes.IsNew)
                        {
                            item.ImageKey = LMPImages.ProgramUsersAdd.ToString();
                        }
                        else
                        {
                            item.ImageKey = LMPImages.ProgramUsersDefault.ToString();
                        }
                        item.Text = string.Empty;
                        // Tag is what the getters, double-click and drag read; every shown row has
                        // one, so their null checks never skip a row filled here.
                        item.Tag = objGroup.Copy();
                        // Name
                        ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(item, objGroup.ItemName);
                        subItem.Name = "GroupName";
                        item.SubItems.Add(subItem);
                        // Domain
                        item.SubItems.Add(objGroup.Domain);

                        lstView.Items.Add(item);
                        _ResizeManager.RegisterViewRow(item);
                    }
                }

                // Column 0 is the blank icon column, and a fresh sorter points at it, so the first
                // load sorts by name ascending. Once the user has picked a column, that column and
                // its direction are kept across reloads.
                if (_lvwColumnSorter.SortColumn == 0)
                {
                    _lvwColumnSorter.SortColumn = 1;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }
                lstView.Sort();

                // On an empty list, sizing by content would collapse the columns, so header width
                // is used so the captions stay readable.
                if (lstView.Items.Count == 0) { lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); }
                else
                {
                    // Only the group view selects the first row and raises SelectionChanged
                    // itself, with null EventArgs, so subscribers must not read e.
                    lstView.Items[0].Selected = true;
                    lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                }
                this.lstView_SelectedIndexChanged(lstView, null);

                lstView.EndUpdate();
                _ResizeManager.ResizeColumns(lstView);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        internal void ShowBaseObjects(string ParentID, List<BaseObjectClass> ObjectList, ItemTypes ObjectType)
        {
            try
            {
                _BaseObjectType = ObjectType;
                this.ParentObjectIdentifier = ParentID;
                this.BaseObjectsView(ObjectType);
                ListViewHelper _ResizeManager = new ListViewHelper();
                _ResizeManager.InitColumns4Resize(lstView.Columns);
                lstView.BeginUpdate();
                lstView.Items.Clear();
                string strChangedImage = string.Empty;
                string sChangedWS=string.Empty;
                // For any type other than Workspace both keys stay empty and rows get no icon;
                // only the Workspace view loads images into imgImages.
                if (ObjectType == ItemTypes.ACComputer)
                { strChangedImage = LMPImages.MachineDefault.ToString(); sChangedWS = LMPImages.MachineChanged.ToString(); }
                foreach (BaseObjectClass objBase in ObjectList)
                {
                    if (objBase.TypeOfChange != ChangeTypes.IsDeleted)
                    {
                        ListViewItem item = new ListViewItem();
                       // Added rows take the Workspace key, every other kept row takes
                       // WorkspaceChanged.
                       if (objBase.TypeOfChange == ChangeTypes.IsNew)
                       {item.ImageKey = strChangedImage;}
                        else
                        {item.ImageKey = sChangedWS;}
                        item.Text = string.Empty;
                        item.Tag = objBase.Copy();

                        // ItemName
                        ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(item, objBase.ItemName);
                        subItem.Name = "ObjectName";
                        item.SubItems.Add(subItem);

                        // Description
                        item.SubItems.Add(objBase.Description);

                        lstView.Items.Add(item);
                        _ResizeManager.RegisterViewRow(item);
                    }
                }

                // Column 0 holds only the icon, so a sorter still on it is moved to the name
                // column; a column the user chose survives the reload.
                if (_lvwColumnSorter.SortColumn == 0)
                {
                    _lvwColumnSorter.SortColumn = 1;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }
                lstView.Sort();

                if (lstView.Items.Count == 0) { lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); }
                else lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                lstView.EndUpdate();
                _ResizeManager.ResizeColumns(lstView);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        internal void ShowComputers(List<Computer> Computers)
        {
            try
            {
                _BaseObjectType = ItemTypes.ACComputer;
                this.ComputersView();
                ListViewHelper _ResizeManager = new ListViewHelper();
                _ResizeManager.InitColumns4Resize(lstView.Columns);
                lstView.BeginUpdate();
                lstView.Items.Clear();

                // A null list leaves an empty view with header-sized columns and does not throw.
                if (Computers != null)
                {
                    foreach (Computer objComputer in Computers)
                    {
                        if (objComputer.TypeOfChange != ChangeTypes.IsDeleted)
                        {
                            ListViewItem item = new ListViewItem();
                            if (objComputer.TypeOfChange == ChangeTypes.IsNew)
                            { item.ImageKey = LMPImages.MachineDefault.ToString(); }
                            else
                            { item.ImageKey = LMPImages.MachineChanged.ToString(); }
                            item.Text = string.Empty;
                            item.Tag = objComputer.Copy();
                            //Computer Name
                            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(item, objComputer.ItemName);
                            subItem.Name = "Computer";
                            item.SubItems.Add(subItem);

                            // IPs
                            if (objComputer.IPv4Object != null)
                                item.SubItems.Add(objComputer.IPv4Object.ToString());
                            else item.SubItems.Add(string.Empty);

                            lstView.Items.Add(item);
                            _ResizeManager.RegisterViewRow(item);
                        }
                    }
                }

                if (_lvwColumnSorter.SortColumn == 0)
                {
                    _lvwColumnSorter.SortColumn = 1;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }
                lstView.Sort();

                if (lstView.Items.Count == 0) { lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); }
                else lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                lstView.EndUpdate();
                _ResizeManager.ResizeColumns(lstView);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        internal void ShowDepartments(List<Department> Departments)
        {
            try
            {
                _BaseObjectType = ItemTypes.Department;
                this.DepartmentsView();
                ListViewHelper _ResizeManager = new ListViewHelper();
                _ResizeManager.InitColumns4Resize(lstView.Columns);
                lstView.BeginUpdate();
                lstView.Items.Clear();

                if (Departments != null)
                {
                    foreach (Department objDepartment in Departments)
                    {
                        if (objDepartment.TypeOfChange != ChangeTypes.IsDeleted)
                        {
                            ListViewItem item = new ListViewItem();
                            if (objDepartment.TypeOfChange == ChangeTypes.IsNew)
                            { item.ImageKey = LMPImages.OUAdd.ToString(); }
                            else
                            { item.ImageKey = LMPImages.OUDefault.ToString(); }
                            item.Text = string.Empty;
                            item.Tag = objDepartment.Copy();
                            // ItemName
                            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(item, objDepartment.ItemName);
                            subItem.Name = "DepartmentName";
                            item.SubItems.Add(subItem);

                            // Description
                            item.SubItems.Add(objDepartment.Description);

                            lstView.Items.Add(item);
                            _ResizeManager.RegisterViewRow(item);
                        }
                    }
                }

                if (_lvwColumnSorter.SortColumn == 0)
                {
                    _lvwColumnSorter.SortColumn = 1;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }
                lstView.Sort();

                if (lstView.Items.Count == 0) { lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); }
                else lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                lstView.EndUpdate();
                _ResizeManager.ResizeColumns(lstView);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void ADGroupsView()
        {
            lstView.Columns.Clear();

            ColumnHeader cl = new ColumnHeader();
            cl.Name = "Icon";
            cl.Width = 20;
            cl.Text = string.Empty;
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "GroupName";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("Name");
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "Domain";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("Domain");
            lstView.Columns.Add(cl);

            // The images are keyed by the same LMPImages names the rows use as ImageKey, so the
            // keys must stay in step.
            imgImages.Images.Add(LMPImages.ProgramUsersAdd.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.ProgramUsersAdd, 16));
            imgImages.Images.Add(LMPImages.ProgramUsersDefault.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.ProgramUsersDefault, 16));
        }

        private void BaseObjectsView(ItemTypes BaseObjectType)
        {
            lstView.Columns.Clear();

            ColumnHeader cl = new ColumnHeader();
            cl.Name = "Icon";
            cl.Width = 20;
            cl.Text = string.Empty;
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "ObjectName";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString(BaseObjectType.ToString());
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "Description";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("Description");
            lstView.Columns.Add(cl);
            if (BaseObjectType == ItemTypes.ACComputer)
            {
                imgImages.Images.Add(LMPImages.MachineDefault.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.MachineDefault, 16));
                imgImages.Images.Add(LMPImages.MachineChanged.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.MachineChanged, 16));
            }
        }

        private void ComputersView()
        {
            lstView.Columns.Clear();

            ColumnHeader cl = new ColumnHeader();
            cl.Name = "Icon";
            cl.Width = 20;
            cl.Text = string.Empty;
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "ComputerName";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("Computer");
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "IPv4";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("IPv4");
            lstView.Columns.Add(cl);

            imgImages.Images.Add(LMPImages.MachineDefault.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.MachineDefault, 16));
            imgImages.Images.Add(LMPImages.MachineChanged.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.MachineChanged, 16));
        }

        private void DepartmentsView()
        {
            lstView.Columns.Clear();

            ColumnHeader cl = new ColumnHeader();
            cl.Name = "Icon";
            cl.Width = 20;
            cl.Text = string.Empty;
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "DepartmentName";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("Department");
            lstView.Columns.Add(cl);

            cl = new ColumnHeader();
            cl.Name = "Description";
            cl.TextAlign = HorizontalAlignment.Left;
            cl.Text = _UIResources.GetString("Description");
            lstView.Columns.Add(cl);

            imgImages.Images.Add(LMPImages.OUAdd.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.OUAdd, 16));
            imgImages.Images.Add(LMPImages.OUDefault.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.OUDefault, 16));
        }

        private void Column_Click(Object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Determine if the clicked column is already the column that is 
                // being sorted.
                if (e.Column == _lvwColumnSorter.SortColumn)
                {
                    // Reverse the current sort direction for this column.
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
                    // Set the column number that is to be sorted; default to ascending.
                    _lvwColumnSorter.SortColumn = e.Column;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }

                // Perform the sort with these new sort options.
                this.lstView.Sort();

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void ASWorkspaceTable_Enter(object sender, EventArgs e)
        { _stamp = DateTime.Now.ToFileTimeUtc(); }

        private void lstView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (lstView.SelectedItems.Count > 0)
                {
                    if (lstView.SelectedItems[0].Tag != null)
                    {
                        if (lstView.SelectedItems[0].Tag is ADGroup) return;
                        else if (lstView.SelectedItems[0].Tag is Department)
                        {
                            // The handler is copied to a local first, so a subscriber removed
                            // between the null check and the call cannot cause a
                            // NullReferenceException.
                            EventHandler<DepartmentDoubleClickedEventArgs> handler = DepartmentDoubleClicked;
                            DepartmentDoubleClickedEventArgs args = new DepartmentDoubleClickedEventArgs((Department)lstView.SelectedItems[0].Tag);
                            if (handler != null) handler(this, args);
                        }
                        else if (lstView.SelectedItems[0].Tag is Computer)
                        {
                            EventHandler<ComputerDoubleClickedEventArgs> handler = ComputerDoubleClicked;
                            ComputerDoubleClickedEventArgs args = new ComputerDoubleClickedEventArgs((Computer)lstView.SelectedItems[0].Tag);
                            if (handler != null) handler(this, args);
                        }
                        else if (lstView.SelectedItems[0].Tag is BaseObjectClass)
                        {
                            EventHandler<BaseObjectDoubleClickedEventArgs> handler = BaseObjectDoubleClicked;
                            BaseObjectDoubleClickedEventArgs args = new BaseObjectDoubleClickedEventArgs(this.ParentObjectIdentifier, (BaseObjectClass)lstView.SelectedItems[0].Tag);
                            if (handler != null) handler(this, args);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void lstView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (!_Online) return;
                if (lstView.SelectedItems.Count == 0) return;

                StringBuilder builder = new StringBuilder();
                foreach (ListViewItem item in lstView.SelectedItems)
                {
                    if (item.Tag != null)
                    {
                        if (item.Tag is ADGroup)
                        {
                            if (builder.Length == 0)
                            {
                                // The drag payload is one header line "<ItemTypes as
                                // int>|<ParentObjectIdentifier>", written once before the first
                                // accepted entry, then one Identifier per line, each ended by
                                // Environment.NewLine. Two groups G1 and G2 under parent P give
                                // "t|P", "G1", "G2" on three lines, with t the numeric ItemTypes
                                // value.
                                builder.Append((int)ItemTypes.ADGroup + "|" + this.ParentObjectIdentifier);
                                builder.Append(Environment.NewLine);
                            }

                            builder.Append(((ADGroup)item.Tag).Identifier);
                            builder.Append(Environment.NewLine);
                        }

                        if (item.Tag is BaseObjectClass)
                        {
                            // Plain objects are dragged only from Workspace and Computer views;
                            // Department rows add nothing, and with no header written no drag
                            // starts at all.
                            if ((_BaseObjectType == ItemTypes.ACComputer) || (_BaseObjectType == ItemTypes.ACComputer))
                            {
                                if (builder.Length == 0)
                                {
                                    // ShowComputers and ShowDepartments never set
                                    // ParentObjectIdentifier, so in a Computer view this header
                                    // carries whatever parent an earlier call or a direct set left
                                    // behind.
                                    builder.Append((int)_BaseObjectType + "|" + this.ParentObjectIdentifier);
                                    builder.Append(Environment.NewLine);
                                }

                                builder.Append(((BaseObjectClass)item.Tag).Identifier);
                                builder.Append(Environment.NewLine);
                            }
                        }
                    }
                }

                if (builder.Length > 0)
                {
                    // The payload travels as plain text, so a drop target must parse the header
                    // line itself.
                    this.lstView.DoDragDrop(builder.ToString(), DragDropEffects.All);
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void lstView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Raised with the list as sender, not this control.
            EventHandler handler = SelectionChanged;
            if (handler != null) handler(sender, e);
        }

        #region designer

        protected override void Dispose(bool disposing)
        {
            // components owns imgImages, so disposing it releases the image list too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstView = new System.Windows.Forms.ListView();
            this.imgImages = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lstView
            // 
            this.lstView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.HideSelection = false;
            this.lstView.Location = new System.Drawing.Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.Size = new System.Drawing.Size(150, 150);
            this.lstView.SmallImageList = this.imgImages;
            this.lstView.TabIndex = 0;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            this.lstView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstView_ItemDrag);
            this.lstView.SelectedIndexChanged += new System.EventHandler(this.lstView_SelectedIndexChanged);
            this.lstView.DoubleClick += new System.EventHandler(this.lstView_DoubleClick);
            // 
            // imgImages
            // 
            this.imgImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgImages.ImageSize = new System.Drawing.Size(16, 16);
            this.imgImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ASWorkspaceTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstView);
            this.Name = "ASWorkspaceTable";
            this.Enter += new System.EventHandler(this.ASWorkspaceTable_Enter);
            this.ResumeLayout(false);
        }

        #endregion designer

    }
}
