/*
 * Lets the user pick Active Directory users, groups or computers in a two-pane dialog. The left
 * pane is a tree of domains and organizational units, and the right pane lists the matching
 * objects in the selected container. The constructor fixes the object type, builds the list
 * columns and starts a background load of the domains. Each deeper tree level is loaded later by a
 * background worker, when a node whose first child is a blank placeholder is expanded. Selecting a
 * tree node fills the list on the UI thread. The caller reads the picked rows back through the
 * GetSelected methods, which return the objects stored in each row's Tag, and one shared column
 * sorter keeps the user's sort choice across refills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.SharedComponents.ActiveDirectory;

namespace JalteRix.LMP.UI.Win.Forms
{
    // Summary - Dialog for selecting a user, a group or a computer from Active Directory
    internal partial class SelectADItem : Form
    {
      #region privates
      /// <summary>
      /// Shared by every list fill and by Column_Click. A SortColumn of 0, the empty icon column,
      /// is read by the fill methods as no column chosen yet.
      /// </summary>
      ListViewColumnSorter    _lvwColumnSorter;
      /// <summary>
      /// Set once in the constructor. It decides the title, the columns, which AD category is
      /// listed and whether multi-select is on.
      /// </summary>
      SelectType              _Type;
      /// <summary>
      /// Supplies every caption and column header text, so it must be assigned before Initialize
      /// runs.
      /// </summary>
      System.Resources.ResourceManager   _UIResources;
      /// <summary>
      /// Each worker is created on first use, reused afterwards, and disposed and set to null in
      /// SelectADItem_FormClosing.
      /// </summary>
      BackgroundWorker        _bgwReadADs;
      BackgroundWorker        _bgwReadDomainOUs;
      BackgroundWorker        _bgwReadOUs;

      /// <summary>
      /// Lists the objects of the chosen type that sit directly under the selected tree node, then
      /// preselects the first row so OK is usable at once.
      /// </summary>
      private void FindItems()
      {
        try
        {
          if (trvAD.SelectedNode == null) return;
          // This is an exact runtime type comparison, so only tags that are exactly ADObject or
          // ADOu pass. A domain node's ADDomain tag matches neither, so selecting a domain leaves
          // the list as it was.
          if (trvAD.SelectedNode.Tag.GetType() != typeof(ADObject) &&
              trvAD.SelectedNode.Tag.GetType() != typeof(ADOu))
              return;
          var CurrentOU = (ADObject)trvAD.SelectedNode.Tag;
          // User and MultiUsers share one fill, as do Group and MultiGroups.
          switch (_Type)
          {
             case SelectType.Computer: FindComputers(CurrentOU);break;
             case SelectType.User:
             case SelectType.MultiUsers: 
                              FindUsers(CurrentOU);break;
             case SelectType.Group:
             case SelectType.MultiGroups:
                              FindGroups(CurrentOU);break;
          }
          if (listView.Items.Count > 0)
          {
            // Selecting a row raises SelectedIndexChanged, which also enables OK.
            listView.Items[0].Selected=true;
            listView.Focus();
          }
          // OK stays disabled when the container holds no matching objects.
          btnOK.Enabled = (listView.SelectedItems.Count>0);
        } catch (Exception ex) {StaticFunctions.LogError(ex);}
      }

      /// <summary>
      /// Needs the designer controls, _Type and _UIResources in place. It builds the tree icons,
      /// attaches the sorter and lets the type choose the title and the column set.
      /// </summary>
      void Initialize()
      {
        imgTree.Images.Clear();
        // Images are stored under their enum names, the same strings the tree nodes pass as image
        // keys, so each node finds its icon by key.
        imgTree.Images.Add(Common.LMPImages.OUDefault.ToString(),     Common.CommonFunctions.GetImage(Common.LMPImages.OUDefault,16));
        imgTree.Images.Add(Common.LMPImages.RootDefault.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.RootDefault, 16));
        _lvwColumnSorter = new ListViewColumnSorter();
        // From here on, every listView.Sort() call compares rows through this sorter.
        listView.ListViewItemSorter = _lvwColumnSorter;
        switch (_Type)
        {
            case SelectType.Computer:
              Text=_UIResources.GetString("SelectComputer");
              Listview4Computers();
              break;
            case SelectType.User:
            case SelectType.MultiUsers: 
              Text=_UIResources.GetString("SelectADUser");
              Listview4Users();
              break;
            case SelectType.Group:
            case SelectType.MultiGroups:
              Text=_UIResources.GetString("SelectADGroup");
              Listview4Groups();
              break;
        }
        btnOK.Text     = _UIResources.GetString("OKButton");
        btnCancel.Text = _UIResources.GetString("CancelButton");
      }
      #endregion privates

      #region constructores

      /// <summary>
      /// Runs only the designer set-up. _Type, _UIResources and the sorter stay unset, no columns
      /// are built and no domains are loaded.
      /// </summary>
      private SelectADItem()
      {
        InitializeComponent();
      }

      public SelectADItem(SelectType ItemType, System.Resources.ResourceManager UIResources)
      {
        // Controls must exist before Initialize touches imgTree and listView.
        InitializeComponent();        
        _Type=ItemType;
        _UIResources = UIResources;
        // _Type and _UIResources must already be assigned here, because Initialize reads both.
        Initialize();
        // Only starts the asynchronous domain load, so the constructor returns before any domain
        // appears in the tree.
        FindADs();
      }

      #endregion constructores

      #region find domain

      /// <summary>
      /// Worker threads marshal their cursor changes to the UI thread by passing this delegate to
      /// Invoke.
      /// </summary>
      private delegate void SetCursor(Cursor Cursor2Set);
      private void SetCurrentCursor(System.Windows.Forms.Cursor NewCursor)
      {
        Cursor = NewCursor;
      }
      
      /// <summary>
      /// Find the AD Domains in the AD network
      /// Create new worker thread that will execute the real search by calling _bgwReadADs_DoWork()
      /// </summary>
      private void FindADs()
      {
        try 
        {
          // The event handlers are attached only when the worker is created, so repeated calls
          // never subscribe them twice.
          if (_bgwReadADs == null)
          {
            this._bgwReadADs = new System.ComponentModel.BackgroundWorker();
            this._bgwReadADs.DoWork += new DoWorkEventHandler(_bgwReadADs_DoWork);
            this._bgwReadADs.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgwReadADs_RunWorkerCompleted);                   
          }
          _bgwReadADs.WorkerReportsProgress = true;
          _bgwReadADs.WorkerSupportsCancellation = true;
          
          // A call made while a load is running returns without queuing another load.
          if (_bgwReadADs.IsBusy) return;
          while (this.Handle == (IntPtr) 0 ) System.Threading.Thread.Sleep(200);
      
          // DoWork runs on a pool thread, and RunWorkerCompleted then fills the tree with the
          // result.
          this._bgwReadADs.RunWorkerAsync();

        } catch (Exception ex) {StaticFunctions.LogError(ex);}
      }

      /// <summary>
      /// called from the _bgw_ReadAD_ thread.
      /// Get a collection of Domain information for the current machine.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _bgwReadADs_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {            
        SetCursor mySetCursor = new SetCursor(SetCurrentCursor);
        try
        {
          // Sets the wait cursor through Invoke from the worker thread, and the finally block
          // restores it.
          this.Invoke(mySetCursor, new object[] { Cursors.WaitCursor });
                          
          var tADs = new ADDomain();
          Dictionary<string,ADDomain> adResult = tADs.GetDomains();

          // A null dictionary leaves e.Result null, as does an exception that the catch logs. The
          // completed handler then leaves the tree untouched.
          if (adResult!=null) e.Result = adResult.Values.ToList();
          
        } catch (Exception ex) {StaticFunctions.LogError(ex, _bgwReadADs != null);}
        finally
        {
          // Invoke on a disposed form would throw, so the cursor is restored only while the form
          // still exists.
          if (!this.IsDisposed) this.Invoke(mySetCursor, new object[] { Cursors.Default });
        }      
      }

      /// <summary>
      /// All Domains is found, add them to the lookup tree
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _bgwReadADs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
        SetCursor mySetCursor = new SetCursor(SetCurrentCursor);
        try 
        {    
          if (e.Result != null)
          {
            this.Invoke(mySetCursor, new object[] { Cursors.WaitCursor });
            // Each domain gets a clone of this blank-text node as its only child. This gives the
            // domain an expand glyph and marks it as unloaded for trvAD_BeforeExpand.
            TreeNode tnDummyDomainNode = new TreeNode(string.Empty);
            // Clearing first means a repeated domain load replaces the tree instead of adding to
            // it.
            trvAD.Nodes.Clear();             
            // Domains are added in order of their names.
            foreach (var item in ((List<ADDomain>)e.Result).OrderBy(ord => ord.Name))
            {            
              // Key and text are both the domain name. The OU load later finds this node again by
              // matching the key against the Domain of its first child.
              var tn = trvAD.Nodes.Add(item.Name, item.Name, Common.LMPImages.RootDefault.ToString(), Common.LMPImages.RootDefault.ToString()); 
              tn.Tag = item;
              tn.Nodes.Add((TreeNode)tnDummyDomainNode.Clone());
            }
            //  Set the start node to domain matching the users domain.
            var tnDomains = trvAD.Nodes.Find(Common.CommonFunctions.GetUserDomainFQDNName(), true);
            if (tnDomains!=null && tnDomains.Length>0)
            {
              // Selecting runs FindItems through AfterSelect. Expand raises BeforeExpand, which
              // swaps the placeholder for a background OU load.
              trvAD.SelectedNode = tnDomains[0];
              trvAD.SelectedNode.Expand();
            }
          }
        }        
        catch (Exception ex) { StaticFunctions.LogError(ex, _bgwReadADs != null); }
        finally
        {
          if (!this.IsDisposed) Invoke(mySetCursor, new object[] { Cursors.Default });
        }      
      }
      #endregion find domain
      #region find OUs

      /// <summary>
      /// Called from trvAD_BeforeExpand after the node's placeholder was removed. The node itself
      /// is the worker argument, so DoWork can read the domain from its Tag.
      /// </summary>
      private void FindDomainOUs(TreeNode DomainNode)
      {
        try 
        {
          if (_bgwReadDomainOUs == null)
          {
            this._bgwReadDomainOUs = new System.ComponentModel.BackgroundWorker();
            this._bgwReadDomainOUs.DoWork += new DoWorkEventHandler(_bgwReadDomainOUs_DoWork);
            this._bgwReadDomainOUs.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgwReadDomainOUs_RunWorkerCompleted);
          }

          _bgwReadDomainOUs.WorkerReportsProgress = true;
          _bgwReadDomainOUs.WorkerSupportsCancellation = true;

          // A request made while this worker is busy starts no second load. The node gets its
          // placeholder back so that a later expand can load it.
          if (_bgwReadDomainOUs.IsBusy) { DomainNode.Nodes.Add(new TreeNode(string.Empty)); return; }

          // The worker receives the TreeNode itself as its argument.
          this._bgwReadDomainOUs.RunWorkerAsync(DomainNode);
        } catch (Exception ex) {StaticFunctions.LogError(ex);}
      }

      /// <summary>
      /// called from the _bgw_ReadDomainOUs thread.
      /// Get a collection of the child objects of the domain in the argument.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _bgwReadDomainOUs_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {            
        SetCursor mySetCursor = new SetCursor(SetCurrentCursor);
        try
        {
          this.Invoke(mySetCursor, new object[] { Cursors.WaitCursor });
                          
          // The node is only read here for its Tag. The tree is changed only in the completed
          // handler, which runs back on the UI thread.
          var currentNode = (TreeNode)e.Argument;
          var curDomain = (ADDomain)currentNode.Tag;          
          var adResult  = curDomain.GetChildren();
          if (adResult!=null) e.Result =  adResult.Values.ToList();

        } catch (Exception ex) {StaticFunctions.LogError(ex, _bgwReadDomainOUs != null);}
        finally
        {
          if (!this.IsDisposed) this.Invoke(mySetCursor, new object[] { Cursors.Default });
        }      
      }

      /// <summary>
      /// All OUs of the current domain is found, add them to the tree object
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _bgwReadDomainOUs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
        SetCursor mySetCursor = new SetCursor(SetCurrentCursor);
        try 
        {   
          if (e.Result != null)
          {
            this.Invoke(mySetCursor, new object[] { Cursors.WaitCursor });
            TreeNode tnDummyOUNode = new TreeNode(string.Empty);
            TreeNode tnOU;
            TreeNode tnParrent = null;
            // The OUs are kept in the order returned, with no sorting, unlike the domains.
            List<ADObject> result = (List<ADObject>)e.Result;
            // The parent is found again by key rather than taken from the argument. The key comes
            // from result[0].Domain, compared against the name keys of the domain nodes. An empty
            // result makes result[0] throw, which the catch logs, and the node stays without
            // children.
            var tnDomains  = trvAD.Nodes.Find(result[0].Domain, true);
            if (tnDomains != null && tnDomains.Length >0)
            {
              tnParrent = tnDomains[0];
            }
            if (tnParrent == null) return;
            
            // Clearing first keeps a repeated load from duplicating the children.
            tnParrent.Nodes.Clear();
            foreach (var item in result)
            {
              // OU nodes are keyed by AdsPath, so the sub-OU load can find them from a child's
              // Parent.AdsPath.
              tnOU = tnParrent.Nodes.Add(item.AdsPath, item.Name, Common.LMPImages.OUDefault.ToString(), Common.LMPImages.OUDefault.ToString()); 
              tnOU.Tag = item;
              // Only containers that have child OUs get a placeholder, so leaf OUs show no expand
              // glyph.
              if (item.HasChild(ADCategory.OrganizationalUnit))
                    tnOU.Nodes.Add((TreeNode)tnDummyOUNode.Clone());
            }
            tnParrent.Expand();
          }
        }        
        catch (Exception ex) { StaticFunctions.LogError(ex, _bgwReadDomainOUs != null); }
        finally
        {
          if (!this.IsDisposed) Invoke(mySetCursor, new object[] { Cursors.Default });
        }      
      }
      #endregion find OUs

      #region find sub OUs
      /// <summary>
      /// Follows the same flow as FindDomainOUs, one level lower, for nodes tagged ADOu.
      /// </summary>
      private void FindOUs(TreeNode OUNode)
      {
        try 
        {
          if (_bgwReadOUs == null)
          {
            this._bgwReadOUs = new System.ComponentModel.BackgroundWorker();
            this._bgwReadOUs.DoWork += new DoWorkEventHandler(_bgwReadOUs_DoWork);
            this._bgwReadOUs.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgwReadOUs_RunWorkerCompleted);
          }                    
          
          _bgwReadOUs.WorkerReportsProgress = true;
          _bgwReadOUs.WorkerSupportsCancellation = true;

          // A request made while this worker is busy is not queued. The node gets its placeholder
          // back so that a later expand can load it.
          if (_bgwReadOUs.IsBusy) { OUNode.Nodes.Add(new TreeNode(string.Empty)); return; }

          // The busy guard above keeps a second expand from starting a parallel load on this
          // worker.
          this._bgwReadOUs.RunWorkerAsync(OUNode);
        } catch (Exception ex) {StaticFunctions.LogError(ex);}
      }

      /// <summary>
      /// called from the _bgw_ReadOUs thread.
      /// Get a collection of OU information for the current argument.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _bgwReadOUs_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {            
        SetCursor mySetCursor = new SetCursor(SetCurrentCursor);
        try
        {
          this.Invoke(mySetCursor, new object[] { Cursors.WaitCursor });
                          
          var currentNode   = (TreeNode)e.Argument;
          // This is a direct cast, because BeforeExpand calls FindOUs only for nodes whose tag is
          // exactly ADOu.
          var curOu         = (ADOu)currentNode.Tag;
          // Find next level of OUs
          var adResult      = curOu.FindOUs("", ADSearchScope.OneLevel);

          // The OneLevel search returns direct children only, so each expand loads exactly one
          // tree level.
          if (adResult!=null) e.Result = adResult.Values.ToList();

        } catch (Exception ex) {StaticFunctions.LogError(ex, _bgwReadOUs != null);}
        finally
        {
          if (!this.IsDisposed) this.Invoke(mySetCursor, new object[] { Cursors.Default });
        }      
      }

      /// <summary>
      /// All sub OUs of the current OU is found, add them to the tree object
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void _bgwReadOUs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
        SetCursor mySetCursor = new SetCursor(SetCurrentCursor);
        try 
        {   
          if (e.Result != null)
          {
            this.Invoke(mySetCursor, new object[] { Cursors.WaitCursor });
            TreeNode tnDummyOUNode = new TreeNode(string.Empty);
            TreeNode tnOU;
            TreeNode tnParrent = null;
            var result     = (List<ADOu>)e.Result;
            // The first child's Parent.AdsPath equals the key of the expanded OU node, because OU
            // nodes are keyed by AdsPath. For an OU keyed by path P, its children report P as
            // their parent's path. An empty result throws here, and the catch logs it.
            var tnOUs      = trvAD.Nodes.Find(result[0].Parent.AdsPath, true);
            if (tnOUs!=null && tnOUs.Length >0)
            {
              tnParrent = tnOUs[0];
            }
            if (tnParrent == null) return;
            
            tnParrent.Nodes.Clear();
            foreach (var item in result)
            {
              tnOU = tnParrent.Nodes.Add(item.AdsPath, item.Name, Common.LMPImages.OUDefault.ToString(), Common.LMPImages.OUDefault.ToString()); 
              tnOU.Tag = item;
              if (item.HasChild(ADCategory.OrganizationalUnit))
                tnOU.Nodes.Add((TreeNode)tnDummyOUNode.Clone());
            }
            tnParrent.Expand();
          }
        }        
        catch (Exception ex) { StaticFunctions.LogError(ex, _bgwReadOUs != null); }
        finally
        {
          if (!this.IsDisposed) Invoke(mySetCursor, new object[] { Cursors.Default });
        }      
      }
      #endregion find sub OUs

      #region find computers

      /// <summary>
      /// Reads the computer children of the OU on the UI thread and replaces all rows. Each row's
      /// Tag holds the Computer that GetSelectedComputer returns.
      /// </summary>
      private void FindComputers(ADObject CurrentOu)
      {
        try
        {          
          var currentColl = CurrentOu.GetChildren(ADCategory.Computer);
          var lvHelper    = new ListViewHelper();
          // The helper learns the columns now, collects each row as it is added and resizes the
          // columns at the end.
          lvHelper.InitColumns4Resize(listView.Columns);

          ListViewItem   lvGroup;
          ListViewItem.ListViewSubItem   lvSubItem;
          // A single Computer is reused, reset by Clear on each pass. Each row's Tag gets the
          // result of Copy(), not this instance.
          var cGroup      = new Classes.Computer();
          listView.BeginUpdate();
          listView.Items.Clear();
          if (currentColl!=null)
          {
            foreach (var item in currentColl.Values)
            {
              cGroup.Clear();
              // A failed cast to ADComputer is logged and ends the fill, keeping the rows already
              // added.
              cGroup.ItemName    = ((ADComputer)item).DNSHostName;
              cGroup.NetbiosName = item.Name;
              lvGroup           = new ListViewItem();
              lvGroup.ImageKey  = Common.LMPImages.MachineDefault.ToString();
              // Column 0 is the icon column, so the item text stays empty. The name goes into
              // subitem 1, named like the "Name" column header.
              lvGroup.Text      = string.Empty; 
              lvGroup.Tag       = cGroup.Copy();
              lvSubItem         = new ListViewItem.ListViewSubItem(lvGroup, item.Name); 
              lvSubItem.Name    = "Name";
              lvGroup.SubItems.Add(lvSubItem); 
              listView.Items.Add(lvGroup);
              lvHelper.RegisterViewRow(lvGroup);
            }
            // Sorting by the empty icon column would order nothing, so the first fill sorts by
            // name ascending. A column the user has clicked is kept across later refills.
            if (_lvwColumnSorter.SortColumn == 0)
            {
               _lvwColumnSorter.SortColumn = 1;
               _lvwColumnSorter.Order      = SortOrder.Ascending; 
            }
            listView.Sort();
            // An empty list is sized to its headers, and a filled one to its content.
            if (listView.Items.Count == 0)
                  { listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);}
              else{ listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);}
          }
          lvHelper.ResizeColumns(listView);
        } catch (Exception ex) 
        {
          StaticFunctions.LogError(ex);
        }
        finally { listView.EndUpdate(); }
      }

      /// <summary>
      /// Returns null when nothing is selected. Otherwise it returns the Computer stored in the
      /// first selected row's Tag.
      /// </summary>
      internal  Classes.Computer GetSelectedComputer()
      {
        if (listView.SelectedItems.Count == 0 ) return null;
        // This fresh, keyed Computer is returned only if the Tag cast throws.
        var cGroup = new Classes.Computer();
        cGroup.CreateKey();
        try
        {
          cGroup = (Classes.Computer)listView.SelectedItems[0].Tag;
        }
        catch (Exception ex)
        {
          StaticFunctions.LogError(ex);
        }
        return cGroup;
      }

      private void Listview4Computers()
      {
        listView.ColumnClick     += new ColumnClickEventHandler(Column_Click);
        listView.HeaderStyle      = ColumnHeaderStyle.Clickable;
        listView.View             = View.Details;
        // Multi-select is on only for MultiGroups, so computers are picked one at a time.
        listView.MultiSelect      = (_Type == SelectType.MultiGroups);
        listView.LargeImageList   = imgIcons;
        listView.SmallImageList   = imgIcons;
        listView.Columns.Clear();
        ColumnHeader   Header = new ColumnHeader();
        Header.Name       = "Icon";
        Header.Width      = 20;
        Header.Text       = string.Empty;
        listView.Columns.Add(Header);
        Header = new ColumnHeader();
        Header.Name       = "Name";
        Header.TextAlign  = HorizontalAlignment.Left;
        Header.Text       = _UIResources.GetString("Name");
        listView.Columns.Add(Header);
        // The icon is added under the same key the rows use as their ImageKey.
        imgIcons.Images.Add(Common.LMPImages.MachineDefault.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.MachineDefault, 16));
        listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
      }
      #endregion find computers
      #region find groups

      /// <summary>
      /// Fills the list with the groups under the OU, using the same pattern as FindComputers.
      /// </summary>
      private void FindGroups(ADObject CurrentOu)
      {
        try
        {
          //Get all groups
          var currentColl = CurrentOu.GetChildren(ADCategory.Group);
          var lvHelper    = new ListViewHelper();
          lvHelper.InitColumns4Resize(listView.Columns);

          ListViewItem                    lvGroup;
          ListViewItem.ListViewSubItem    lvSubItem;
          var                             lmpGroup = new Classes.ADGroup();

          listView.BeginUpdate();
          listView.Items.Clear();
          if (currentColl!=null)
          {
            foreach (var item in currentColl.Values)
            {
               lmpGroup.Clear();
               lmpGroup.CreateKey();        // Need a new key always..
               lmpGroup.ItemName = item.Name;
               lmpGroup.Domain = item.Domain;
               // The SID field is filled from the group's SDDL property.
               lmpGroup.SID    = ((ADGroup)item).SDDL;
               lvGroup          = new ListViewItem();
               lvGroup.ImageKey = Common.LMPImages.ProgramUsersDefault.ToString();
               lvGroup.Text     = string.Empty;
               lvGroup.Tag      = lmpGroup.Copy();
               lvSubItem = new ListViewItem.ListViewSubItem(lvGroup, item.Name); 
               // The subitem name matches the "AccountName" column header that Listview4Groups
               // creates.
               lvSubItem.Name = "AccountName";
               lvGroup.SubItems.Add(lvSubItem); 
               listView.Items.Add(lvGroup);
               lvHelper.RegisterViewRow(lvGroup);
            }
            if (_lvwColumnSorter.SortColumn == 0)
            {
               _lvwColumnSorter.SortColumn = 1;
               _lvwColumnSorter.Order      = SortOrder.Ascending; 
            }
            listView.Sort();
            if (listView.Items.Count == 0)
                  { listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);}
              else{ listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);}
          }
          lvHelper.ResizeColumns(listView);
        } catch (Exception ex) 
        {
          StaticFunctions.LogError(ex);
        }
        finally 
        {
          listView.EndUpdate(); 
        }
      }

      /// <summary>
      /// Returns null when nothing is selected. Otherwise it returns one ADGroup per selected row,
      /// in SelectedItems order. If a Tag cast throws, the error is logged and the groups collected
      /// so far are returned.
      /// </summary>
      internal System.Collections.Generic.List<Classes.ADGroup> GetSelectedGroups()
      {
        if (listView.SelectedItems.Count == 0 ) return null;
        var result = new System.Collections.Generic.List<Classes.ADGroup>();
        try
        {
          foreach (ListViewItem item in listView.SelectedItems)
          {
            result.Add((Classes.ADGroup)item.Tag);
          }
        }
        catch (Exception ex)
        {
          StaticFunctions.LogError(ex);
        }
        return result;
      }

      /// <summary>
      /// Builds two columns, an icon column and a display-name column. Initialize calls this once,
      /// so Column_Click is subscribed only once.
      /// </summary>
      private void Listview4Groups()
      {
        listView.ColumnClick     += new ColumnClickEventHandler(Column_Click);
        listView.HeaderStyle      = ColumnHeaderStyle.Clickable;
        listView.View             = View.Details;
        listView.MultiSelect      = (_Type == SelectType.MultiGroups);
        listView.LargeImageList   = imgIcons;
        listView.SmallImageList   = imgIcons;
        listView.Columns.Clear();
        ColumnHeader   Header = new ColumnHeader();
        Header.Name       = "Icon";
        Header.Width      = 20;
        Header.Text       = string.Empty;
        listView.Columns.Add(Header);
        Header = new ColumnHeader();
        Header.Name       = "AccountName";
        Header.TextAlign  = HorizontalAlignment.Left;
        Header.Text       = _UIResources.GetString("DisplayName");
        listView.Columns.Add(Header);
        imgIcons.Images.Add(Common.LMPImages.ProgramUsersDefault.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.ProgramUsersDefault, 16));
        listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
      }
      #endregion find groups
      #region find users

      /// <summary>
      /// Fills the list with the person objects under the OU. Subitems 1 to 3 hold the account
      /// name, first name and last name, in the order Listview4Users creates the columns.
      /// </summary>
      private void FindUsers(ADObject CurrentOu)
      {
        try
        {
          //Get all users
          var currentColl = CurrentOu.GetChildren(ADCategory.Person);
          var lvHelper    = new ListViewHelper();
          lvHelper.InitColumns4Resize(listView.Columns);

          ListViewItem            lvItem;
          ListViewItem.ListViewSubItem  lvSubItem;
          var pUser = new Classes.ProgramUser();
          listView.BeginUpdate();
          listView.Items.Clear();
          if (currentColl!=null)
          {
            ADUser user;
            foreach (var item in currentColl.Values)
            {
               user = (ADUser)item;
               pUser.Clear();
               pUser.CreateKey();        // Need a new key always..
               pUser.Domain = user.Domain;
               // UserName takes the SAM account name, which is also the text shown in column 1.
               pUser.UserName = user.SAMAccountName;
               lvItem          = new ListViewItem();
               lvItem.ImageKey = Common.LMPImages.ProgramUserDefault.ToString();
               lvItem.Text     = string.Empty;
               lvItem.Tag      = pUser.Copy();
               lvSubItem = new ListViewItem.ListViewSubItem(lvItem, user.SAMAccountName); 
               lvSubItem.Name = "AccountName";
               lvItem.SubItems.Add(lvSubItem); 
               lvItem.SubItems.Add(user.FirstName);
               lvItem.SubItems.Add(user.LastName);
               listView.Items.Add(lvItem);
               lvHelper.RegisterViewRow(lvItem);
            }
            if (_lvwColumnSorter.SortColumn == 0)
            {
               _lvwColumnSorter.SortColumn = 1;
               _lvwColumnSorter.Order      = SortOrder.Ascending; 
            }
            listView.Sort();
            if (listView.Items.Count == 0)
                  { listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);}
              else{ listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);}
          }
          lvHelper.ResizeColumns(listView);
        } catch (Exception ex) 
        {
          StaticFunctions.LogError(ex);
        }
        finally 
        { 
          listView.EndUpdate(); 
        }
      }

      /// <summary>
      /// Returns null when nothing is selected. Otherwise it reads only the first selected row. If
      /// the Tag cast throws, the error is logged and a new ProgramUser is returned.
      /// </summary>
      internal Classes.ProgramUser GetSelectedUser()
      {
        if (listView.SelectedItems.Count == 0 ) return null;
        var result = new Classes.ProgramUser();
        try
        {
          result = (Classes.ProgramUser)listView.SelectedItems[0].Tag;
        }
        catch (Exception ex)
        {
          StaticFunctions.LogError(ex);
        }
        return result;
      }

      private void Listview4Users()
      {
        listView.ColumnClick     += new ColumnClickEventHandler(Column_Click);
        listView.HeaderStyle      = ColumnHeaderStyle.Clickable;
        listView.View             = View.Details;
        // Multi-select is on only for MultiUsers.
        listView.MultiSelect      = (_Type == SelectType.MultiUsers);
        listView.LargeImageList   = imgIcons;
        listView.SmallImageList   = imgIcons;
        listView.Columns.Clear();
        ColumnHeader   Header = new ColumnHeader();
        Header.Name       = "Icon";
        Header.Width      = 20;
        Header.Text       = string.Empty;
        listView.Columns.Add(Header);
        Header = new ColumnHeader();
        Header.Name       = "AccountName";
        Header.TextAlign  = HorizontalAlignment.Left;
        Header.Text       = _UIResources.GetString("AccountName");
        listView.Columns.Add(Header);
        Header = new ColumnHeader();
        Header.Name       = "FirstName";
        Header.TextAlign  = HorizontalAlignment.Left;
        Header.Text       = _UIResources.GetString("Firstname");
        listView.Columns.Add(Header);
        Header = new ColumnHeader();
        Header.Name       = "LastName";
        Header.TextAlign  = HorizontalAlignment.Left;
        Header.Text       = _UIResources.GetString("Lastname");
        listView.Columns.Add(Header);
        imgIcons.Images.Add(Common.LMPImages.ProgramUserDefault.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.ProgramUserDefault, 16));
        listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
      }
      #endregion find users
      #region listview controll
      /// <summary>
      /// Clicking the current sort column flips its order, and any other column becomes the sort
      /// column in ascending order. For example, with column 1 ascending, clicking 1 gives
      /// descending, clicking 2 gives column 2 ascending, and clicking 2 again gives column 2
      /// descending.
      /// </summary>
      private void Column_Click(object sender, ColumnClickEventArgs e) 
      {
        try
        {
          if (e.Column == _lvwColumnSorter.SortColumn) 
          {
            if (_lvwColumnSorter.Order == SortOrder.Ascending) 
              _lvwColumnSorter.Order=SortOrder.Descending;
            else 
              _lvwColumnSorter.Order=SortOrder.Ascending;
          } 
          else 
          {
            _lvwColumnSorter.SortColumn = e.Column;
            _lvwColumnSorter.Order      = SortOrder.Ascending;
          }          
          listView.Sort();
        } catch (Exception ex) {StaticFunctions.LogError(ex);}
      }
      
      #endregion listview controll
      #region Form controll
      private void listView_DoubleClick(object sender, EventArgs e)
      {
        // btnOK has DialogResult OK, so a double click on a row closes the dialog with OK, just as
        // the button would.
        if (listView.SelectedItems.Count > 0) btnOK.PerformClick();      
      }

      private void listView_SelectedIndexChanged(object sender, EventArgs e)
      {
        // Keeps OK enabled exactly while at least one row is selected.
        btnOK.Enabled = (listView.SelectedItems.Count > 0);
      }

      /// <summary>
      /// Disposes all three workers and sets their fields to null. Null fields also make the worker
      /// handlers' catch blocks pass false to LogError for any later error.
      /// </summary>
      private void SelectADItem_FormClosing(object sender, FormClosingEventArgs e)
      {
        try
        {
          if (this._bgwReadADs != null)        {_bgwReadADs.Dispose();_bgwReadADs = null;}
          if (this._bgwReadDomainOUs!=null)    {_bgwReadDomainOUs.Dispose();_bgwReadDomainOUs=null;}
          if (this._bgwReadOUs!=null)          {_bgwReadOUs.Dispose();_bgwReadOUs=null;}
        }
        catch (Exception ex){StaticFunctions.LogError(ex, false);}
      }

      private void trvAD_AfterSelect(object sender, TreeViewEventArgs e)
      {
        FindItems();
      }

      private void trvAD_BeforeExpand(object sender, TreeViewCancelEventArgs e)
      {
        // A blank first child is the placeholder, added when the node was created or re-added when
        // a worker was busy. Nodes that are already loaded have named children and expand without
        // reloading.
        if (string.IsNullOrWhiteSpace(e.Node.Nodes[0].Text))
        {
           e.Node.Nodes.Clear();
           // The tag's exact type picks the loader: a domain lists its child objects, and an OU
           // lists its child OUs.
           if (e.Node.Tag.GetType() == typeof(ADDomain)) FindDomainOUs(e.Node);
           if (e.Node.Tag.GetType() == typeof(ADOu))     FindOUs(e.Node);
        }
      }
      #endregion Form controll

      /// <summary>
      /// User and Group are single-selection types, while MultiUsers and MultiGroups turn on
      /// MultiSelect. Computer lists computers with single selection.
      /// </summary>
      internal enum SelectType
      {
        User,
        Group,
        MultiUsers,
        MultiGroups,
        Computer
      }
    }
}
