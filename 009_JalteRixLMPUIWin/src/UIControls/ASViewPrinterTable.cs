using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Runtime.Versioning;
using System.Globalization;
using System.Resources;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.Helper;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal partial class ASViewPrinterTable : UserControl, IWinUIControl
    {
        internal event EventHandler<PrinterObjectDoubleClickedEventArgs> PrinterDoubleClicked;
        internal event EventHandler SelectionChanged;
        private string _ID = string.Empty;
        private bool _First = true;
        private ListViewColumnSorter _lvwColumnSorter;
        private ResourceManager _res;
        private bool _Online;
        private long _stamp;
        internal bool ListShowChanges;

        public ASViewPrinterTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Column_Click: Click to Column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Column_Click(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current sort column flips the order; clicking another column sorts it
            // ascending. The sorter comes from Initialize.
            try
            {
                // Check if the comumn the user whats to sort by whats the currently sorting column 
                // Set sorting order ist activ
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
                else  // On change of sort column
                {
                    _lvwColumnSorter.SortColumn = e.Column;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }
                // make sorting 
                this.listView.Sort();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #region [· Init ······································ 23.02.2009 ·]
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Must run before InitUILayout and ShowPrinter. The column names and image keys set up
            // here are the lookup keys the other methods use.
            _lvwColumnSorter = new ListViewColumnSorter();
            this.listView.ListViewItemSorter = _lvwColumnSorter;
            this.listView.ColumnClick += new ColumnClickEventHandler(Column_Click);
            this.listView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.LargeImageList = this.imgIcons;
            this.listView.SmallImageList = this.imgIcons;
            this.listView.Columns.Clear();
            ColumnHeader chIcon = new ColumnHeader();
            chIcon.Name = "Icon";
            // 20 pixels fits the 16x16 icons from imgIcons.
            chIcon.Width = 20;
            chIcon.Text = string.Empty;
            this.listView.Columns.Add(chIcon);
            ColumnHeader chName = new ColumnHeader();
            chName.Name = "Name";
            chName.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(chName);
            ColumnHeader chDriver = new ColumnHeader();
            chDriver.Name = "Driver";
            chDriver.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(chDriver);
            chDriver.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            ColumnHeader chPrintserver = new ColumnHeader();
            chPrintserver.Name = "Printserver";
            chPrintserver.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(chPrintserver);
            chPrintserver.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            ColumnHeader chUncPath = new ColumnHeader();
            chUncPath.Name = "UncPath";
            chUncPath.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(chUncPath);
            chUncPath.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            ColumnHeader chDesc = new ColumnHeader();
            chDesc.Name = "Desc";
            chDesc.TextAlign = HorizontalAlignment.Left;
            chDesc.Width = 400;
            this.listView.Columns.Add(chDesc);
            // Images are keyed by the enum name, which is the same string the rows use as
            // ImageKey.
            this.imgIcons.Images.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
            this.imgIcons.Images.Add(LMPImages.PrinterNetworkActive.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkActive, 16));
            this.imgIcons.Images.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
            this.imgIcons.Images.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
            this.imgIcons.Images.Add(LMPImages.PrinterChanged.ToString(), CommonFunctions.GetImage(LMPImages.PrinterChanged, 16));
        }

        #region [· Init mit Culture ······························ 23.02.2009 ·]
        /// <summary>
        /// Initializes the specified current culture.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        public void Initialize(CultureInfo currentCulture)
        {
            this.Initialize();
            this.InitUILayout(currentCulture);
        }
        #endregion
        #endregion

        #region [· layout change ······································ 23.02.2009 ·]
        /// <summary>
        /// Adapts the ui to the current culture.
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {

            // Requires Initialize to have created the named columns and UIResources to be set;
            // otherwise these lookups fail. Headers are auto-sized only until the first
            // ShowPrinter.
            this.listView.Columns["Name"].Text = this.UIResources.GetString("PrinterName");
            if (_First)
            {
                this.listView.Columns["Name"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            this.listView.Columns["Driver"].Text = this.UIResources.GetString("DriverName");
            if (_First)
            {
                this.listView.Columns["Driver"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            }
            this.listView.Columns["Printserver"].Text = this.UIResources.GetString("Printserver");
            if (_First)
            {
                this.listView.Columns["Printserver"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            }
            this.listView.Columns["UncPath"].Text = this.UIResources.GetString("UNCPath");
            if (_First)
            {
                this.listView.Columns["UncPath"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            }
            this.listView.Columns["Desc"].Text = this.UIResources.GetString("Description");
            if (_First)
            {
                this.listView.Columns["Desc"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }
        #endregion

        #region [· Prop: Resources ·································· 28.10.2011 ·]
        /// <summary>
        /// Gets or sets the UI resources.
        /// </summary>
        /// <value>The UI resources.</value>
        public ResourceManager UIResources
        {
            get { return _res; }
            set
            {
                _res = value;
            }

        }
        #endregion

        #region [· SetOnlineState ·································· 26.08.2009 ·]
        /// <summary>
        /// Sets the state of the online.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            _Online = IsOnline;
        }
        #endregion

        #region [· Focus-/Verweildauer ······························ 02.10.2013 ·]
        internal long LastFocusTimeStamp { get { return _stamp; } }

        #endregion

        #region [· Prop: ParentObjectIdentifier ······················ 15.02.2011 ·]
        /// <summary>
        /// Gets or sets the parent object identifier.
        /// </summary>
        /// <value>The parent object identifier.</value>
        internal string ParentObjectIdentifier
        {
            get { return _ID; }
            set { _ID = value; }
        }
        #endregion

        #region [· Prop: ListAllowDrop ······························ 15.02.2011 ·]
        /// <summary>
        /// Sets a value indicating whether [list allow drop].
        /// </summary>
        /// <value><c>true</c> if [list allow drop]; otherwise, <c>false</c>.</value>
        internal bool ListAllowDrop
        {
            // DragOver and DragDrop, and so ItemDragOver and ItemDragDrop, are raised only while
            // this is set to true.
            set { this.listView.AllowDrop = value; }
        }
        #endregion

        #region [· Prop: ListFocused ································· 29.06.2011 ·]
        /// <summary>
        /// Gets a value indicating whether [list focused].
        /// </summary>
        /// <value><c>true</c> if [list focused]; otherwise, <c>false</c>.</value>
        internal bool ListFocused
        {
            get { return this.listView.Focused; }
        }
        #endregion

        #region [· PrinterChanged ···································· 30.06.2011 ·]
        /// <summary>
        /// Printers the is changed.
        /// </summary>
        /// <param name="PrinterIdentifier">The printer identifier.</param>
        internal void PrinterIsChanged(string PrinterIdentifier)
        {
            try
            {
                // The key lookup returns null when no row has this name, such as before
                // ShowPrinter has run. The changed icon lasts only until the next ShowPrinter
                // recomputes all icons.
                ListViewItem lviPrinter = this.listView.Items[PrinterIdentifier];
                if (lviPrinter == null)
                {
                    return;
                }
                lviPrinter.ImageKey = LMPImages.PrinterChanged.ToString();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region [· ShowPrinter ······································ 23.02.2009 ·]
        /// <summary>
        /// Shows the printer.
        /// </summary>
        /// <param name="printerList">The printer list.</param>
        internal void ShowPrinter(System.Collections.Generic.Dictionary<string, PrinterObject> PrinterList)
        {
            ShowPrinter(PrinterList.Values.ToList());
        }

        /// <summary>
        /// A null list becomes an empty list here. Unlike a null list passed directly, it goes
        /// through the full fill: headers are resized and _First is cleared.
        /// </summary>
        internal void ShowPrinter(List<FavoritePrinter> PrinterList)
        {
            List<PrinterObject> Printer = new List<PrinterObject>();
            if (PrinterList != null)
            {
                foreach (FavoritePrinter p in PrinterList)
                {
                    Printer.Add(p);
                }
            }
            ShowPrinter(Printer);
        }
        #endregion

        internal void ShowPrinter(List<PrinterObject> PrinterList)
        {
            ListViewHelper lwHelper = new ListViewHelper();
            this.listView.BeginUpdate();
            try
            {
                lwHelper.InitColumns4Resize(this.listView.Columns);
                this.listView.Items.Clear();

                // A null list leaves the view empty and returns before any resizing; _First stays
                // true. EndUpdate still runs in the finally block.
                if (PrinterList == null)
                {
                    return;
                }

                // Rows are inserted ordered by ItemName, so the order of the incoming list or
                // dictionary does not matter.
                foreach (PrinterObject p in from sort in PrinterList
                                            orderby sort.ItemName
                                            select sort)
                {
                    // Icon precedence follows the order of the assignments below, each later one
                    // overwriting the earlier. A network printer gets PrinterStdNetwork, or
                    // PrinterDefaultNetwork if it is the default. A local default printer gets
                    // PrinterDefault. Anything else gets PrinterOther. PrinterChanged overrides
                    // all of them when ListShowChanges is set.
                    string DriverName = string.Empty;
                    ListViewItem lviNew = new ListViewItem();
                    if (!p.IsLocal)
                    {
                        lviNew.ImageKey = LMPImages.PrinterNetworkDefault.ToString();
                    }
                    if (!p.IsLocal && p.IsDefaultPrinter)
                    {
                        lviNew.ImageKey = LMPImages.PrinterNetworkActive.ToString();
                    }
                    if (p.IsDefaultPrinter && p.IsLocal)
                    {
                        lviNew.ImageKey = LMPImages.PrinterDefault.ToString();
                    }
                    // ImageKey of a new ListViewItem is empty, so this catches exactly the local
                    // non-default printers.
                    if (string.IsNullOrWhiteSpace(lviNew.ImageKey))
                    {
                        lviNew.ImageKey = LMPImages.PrinterDefault.ToString();
                    }
                    // ListShowChanges is read only here and in no other method, so it must be set
                    // before ShowPrinter to affect the icons.
                    if (this.ListShowChanges && p.TypeOfChange != ChangeTypes.UnChanged)
                    {
                        lviNew.ImageKey = LMPImages.PrinterChanged.ToString();
                    }
                    // Column 0 holds only the icon. The sub-items below must stay in the column
                    // order Name, Driver, Printserver, UncPath, Desc created in Initialize.
                    lviNew.Text = string.Empty;
                    // The item key is the printer identifier; PrinterIsChanged finds rows by this
                    // key, so identifiers should be unique per list.
                    lviNew.Name = p.Identifier;
                    // GetSelectedPrinter and the double-click event hand out the object returned
                    // by Copy, stored here.
                    lviNew.Tag = p.Copy();
                    lviNew.SubItems.Add(p.ItemName);
                    if (p.Driver != null)
                    {
                        DriverName = p.Driver.DriverName;
                    }
                    lviNew.SubItems.Add(DriverName);
                    lviNew.SubItems.Add(p.PrintserverName);
                    lviNew.SubItems.Add(p.UNCPath);
                    lviNew.SubItems.Add(p.Description);
                    lwHelper.RegisterViewRow(lviNew);
                    this.listView.Items.Add(lviNew);
                }
                // With no rows, columns fit their headers; otherwise ListViewHelper sizes them
                // from the rows registered above.
                if (this.listView.Items.Count == 0)
                {
                    this.listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else {
                    lwHelper.ResizeColumns(this.listView);
                }
                // After the first fill, InitUILayout only renames the headers and no longer
                // resizes them, so widths set from the data survive a culture change.
                _First = false;
                if (this.listView.Items.Count>0)
                {
                   // Pre-selects the first row so that a non-empty list always starts with a
                   // selection.
                   this.listView.Items[0].Selected=true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                this.listView.EndUpdate();
            }
        }
        /// <summary>
        /// Returns an empty list when nothing is selected or on error, never null.
        /// </summary>
        internal List<PrinterObject> GetSelectedPrinter()
        {
            List<PrinterObject> pList = new List<PrinterObject>();
            try
            {
                foreach (ListViewItem lviPrinter in this.listView.SelectedItems)
                {
                    if (lviPrinter.Tag != null)
                    {
                        pList.Add((PrinterObject)lviPrinter.Tag);
                    }
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return pList;
        }


        #region [· Doppelklick ·················································· 30.06.2011 ·]
        /// <summary>
        /// Handles the DoubleClick event of the listView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (this.listView.SelectedItems.Count > 0)
                {
                    if (this.listView.SelectedItems[0].Tag != null)
                    {
                        EventHandler<PrinterObjectDoubleClickedEventArgs> handler = this.PrinterDoubleClicked;
                        // Only the first selected row is reported, together with
                        // ParentObjectIdentifier, even when several rows are selected.
                        PrinterObjectDoubleClickedEventArgs ee = new PrinterObjectDoubleClickedEventArgs(this.ParentObjectIdentifier, (PrinterObject)this.listView.SelectedItems[0].Tag);
                        if (handler != null && ee != null)
                        {
                            handler(this, ee);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region [· Focus-DateTime ·· 02.10.2013 ·]
        private void listView_Enter(object sender, EventArgs e)
        {
            // Stores the time the list gained focus as a UTC file time in 100-ns units. It stays 0
            // until the first Enter, so comparing stamps tells which list was focused last.
            _stamp = DateTime.Now.ToFileTimeUtc();
        }
        #endregion

        #region [· Drag&Drop ············································ 02.01.2017 ·]

        internal event DragEventHandler ItemDragOver;
        internal event DragEventHandler ItemDragDrop;

        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                // Dragging out is possible only while online, with a selection, and when the
                // parent identifier is not "RPµ". _Online is false until SetOnlineState(true) is
                // called.
                if (!this._Online)
                {
                    return;
                }

                if (this.listView.SelectedItems.Count == 0)
                {
                    return;
                }

                if (this.ParentObjectIdentifier == "RPµ")
                {
                    return;
                }

                // Drag payload is plain text with one line per printer: "parent|identifier" when
                // ParentObjectIdentifier is not blank, otherwise the identifier alone. For
                // example, parent "A" with printers "P1" and "P2" gives "A|P1" and "A|P2"
                // separated by Environment.NewLine.
                StringBuilder sb = new StringBuilder();
                foreach (ListViewItem lviP in this.listView.SelectedItems)
                {
                    if (lviP.Tag != null || lviP.Tag is PrinterObject)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(Environment.NewLine);
                        }

                        if (!string.IsNullOrWhiteSpace(this.ParentObjectIdentifier))
                        {
                            sb.Append(this.ParentObjectIdentifier + "|");
                        }

                        sb.Append(((PrinterObject)lviP.Tag).Identifier);
                    }
                }
                if (sb.Length > 0)
                {
                    // DragDropEffects.All leaves the choice of copy, move or link to the drop
                    // target.
                    this.listView.DoDragDrop(sb.ToString(), DragDropEffects.All);

                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void listView_DragOver(object sender, DragEventArgs e)
        {
            // Forwarded with the inner ListView as sender, not this control.
            DragEventHandler handler = this.ItemDragOver;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            DragEventHandler handler = this.ItemDragDrop;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion
        #region [· SelectionChange ······························ 03.01.2017 ·]
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender passed on is the inner ListView.
            EventHandler handler=this.SelectionChanged;
            if (handler!=null) {
                handler(sender, e);
            }
        }
        #endregion

    }
}
