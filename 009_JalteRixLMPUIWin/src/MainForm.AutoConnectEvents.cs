/*
 * Wires the Auto-Connect view of the main form: button and menu actions become form events, and
 * the form decides which buttons and menu items are enabled. Switching the target tab chooses one
 * of three setups (departments, computers or users). Each setup sets the menu texts, images and
 * visibility, then calls the matching node-changed handler with null arguments, so those handlers
 * rely only on tree and list state. The node-changed handlers ask AutoConnectUIOperations what is
 * selected in the target tree and the list tree, and enable the matching buttons and menu items.
 * Search and printer-filter changes are passed on to the form's own events with the same
 * arguments.
 */
#region Using references

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;

#endregion //Using references

namespace JalteRix.LMP.UI.Win
{
  internal partial class MainForm : Form, IWinUIControl
  {
    #region Events Handling

    /// <summary>
    /// Delete Department
    /// </summary>
    private void DepartmentDeleteADGroup(object sender, EventArgs e)
    {
      // The delegate is copied to a local first, so a subscriber that unsubscribes between the
      // null check and the call cannot cause a null dereference. The incoming args are passed on
      // as they are, with the form as sender.
      EventHandler handler = _DepartmentRemoveGroup;
      if (handler != null) handler(this, e);
    }

    /// <summary>
    /// Add Department 
    /// </summary>
    private void DepartmentAddADGroup(object sender, EventArgs e)
    {
      // Subscribers get this list empty, because nothing here adds to it.
      List<Department> departments = new List<Department>();
      DepartmentCollectionEventArgs messageEventArg
        = new DepartmentCollectionEventArgs(departments);

      EventHandler<DepartmentCollectionEventArgs> handler = DepartmentAddGroups;
      if (handler != null) handler(this, messageEventArg);
    }

    /// <summary>
    /// Assign a ProgramUser Settings
    /// </summary>
    private void ProgramUserAssignTheSettings(object sender, EventArgs e)
    {
      // The list starts empty and is swapped for the user list's selection only when the domain
      // node is selected, or when the user list got focus more recently than the users tree.
      // Example: a user node is selected and the tree was focused last, so the event is raised
      // with an empty list.
      List<ProgramUser> programUserList = new List<ProgramUser>();
      if (AutoConnectUIOperations.IsDomainNode(AutoConnectUsersTree.SelectedNode)
        || (workspaceAccessControl.ProgramUserList.LastFocusTimeStamp >
          AutoConnectUsersTree.LastFocusTimeStamp)
        )
      {
        programUserList = workspaceAccessControl.ProgramUserList.GetSelectedUser();
        // On the list path, a null or empty selection stops the method without raising the event.
        // On the tree path, the event is still raised with an empty list.
        if (programUserList == null || programUserList.Count == 0) return;
      }

      ProgramUserCollectionEventArgs messageEventArg =
        new ProgramUserCollectionEventArgs(programUserList);

      EventHandler<ProgramUserCollectionEventArgs> handler = ProgramUserAssignSettings;
      if (handler != null) handler(this, messageEventArg);
    }

    /// <summary>
    /// Assign a ProgramUser Install Account
    /// </summary>
    private void ProgramUserAssignInstallAccount(object sender, EventArgs e)
    {
      // Picks users the same way as ProgramUserAssignTheSettings but raises
      // ProgramUserAssignAccount. Both use the same list-versus-tree focus rule.
      List<ProgramUser> programUserList = new List<ProgramUser>();
      if (AutoConnectUIOperations.IsDomainNode(AutoConnectUsersTree.SelectedNode)
        || (workspaceAccessControl.ProgramUserList.LastFocusTimeStamp
          > AutoConnectUsersTree.LastFocusTimeStamp)
        )
      {
        programUserList = workspaceAccessControl.ProgramUserList.GetSelectedUser();
        if (programUserList == null || programUserList.Count == 0) return;
      }

      ProgramUserCollectionEventArgs messageEventArg =
        new ProgramUserCollectionEventArgs(programUserList);

      EventHandler<ProgramUserCollectionEventArgs> handler = ProgramUserAssignAccount;
      if (handler != null) handler(this, messageEventArg);
    }

    #endregion

    #region AutoConnect View Initializing

    /// <summary>
    /// Tab one means departments and tab two means computers. Any other state falls to the users
    /// setup.
    /// </summary>
    private void AutoConnectTabChanged(object sender, EventArgs e)
    {
      try
      {
        if (workspaceAccessControl.TargetCtrl.IsTabOneSelected)
        {
          tsmACTTNewItem.Text =
            UIResources.GetString("AddDepartmentCMenu");
          tsmACTTEditItem.Text =
              UIResources.GetString("EditDepartmentCMenu");
          tsmACTTRemoveItem.Text =
            UIResources.GetString("RemoveDepartmentCMenu");

          ucListContainers.Button1Image =
            CommonFunctions.GetImage(LMPImages.OUAdd, 32);
          ucListContainers.Button2Image =
            CommonFunctions.GetImage(LMPImages.OUEdit, 32);
          ucListContainers.Button3Image =
            CommonFunctions.GetImage(LMPImages.OUDelete, 32);
          ucListContainers.LabelResKey = "Departments";

          tsmACTTNewItem.Image = imgMain.Images[LMPImages.OUAdd.ToString()];
          tsmACTTEditItem.Image = imgMain.Images[LMPImages.OUEdit.ToString()];
          tsmACTTRemoveItem.Image = imgMain.Images[LMPImages.OUDelete.ToString()];

          // Only the departments tab shows the add-group item, and it hides the account and
          // settings items; the separator stays visible.
          tssACTTAdv.Visible = true;
          tsmACTTAddGroup.Visible = true;
          tsmACTTAssignAccount.Visible = false;
          tsmACTTSetSettings.Visible = false;

          // The null sender and args work here because the handler reads only tree state and never
          // uses them.
          AutoConnectNodeChangedDepartments(null, null);
        }
        else if (workspaceAccessControl.TargetCtrl.IsTabTwoSelected)
        {
          tsmACTTNewItem.Text =
            UIResources.GetString("AddComputerCMenu");
          tsmACTTEditItem.Text =
            UIResources.GetString("EditComputerCMenu");
          tsmACTTRemoveItem.Text =
            UIResources.GetString("RemoveComputerCMenu");

          ucListContainers.Button1Image =
            CommonFunctions.GetImage(LMPImages.MachineAdd, 32);
          ucListContainers.Button2Image =
            CommonFunctions.GetImage(LMPImages.MachineEdit, 32);
          ucListContainers.Button3Image =
            CommonFunctions.GetImage(LMPImages.MachineDelete, 32);
          ucListContainers.LabelResKey = "Computers";

          tsmACTTNewItem.Image = imgMain.Images[LMPImages.MachineAdd.ToString()];
          tsmACTTEditItem.Image = imgMain.Images[LMPImages.MachineEdit.ToString()];
          tsmACTTRemoveItem.Image = imgMain.Images[LMPImages.MachineDelete.ToString()];

          tsmACTTAddGroup.Visible = false;
          tsmACTTAssignAccount.Visible = false;
          tsmACTTSetSettings.Visible = false;
          tssACTTAdv.Visible = false;

          AutoConnectNodeChangedComputers(null, null);
        }
        else
        {
          tsmACTTNewItem.Text =
            UIResources.GetString("AddProgramUserCMenu");
          tsmACTTEditItem.Text =
            UIResources.GetString("EditProgramUserCMenu");
          tsmACTTRemoveItem.Text =
            UIResources.GetString("RemoveProgramUserCMenu");

          ucListContainers.Button1Image =
            CommonFunctions.GetImage(LMPImages.ProgramUserAdd, 32);
          ucListContainers.Button2Image =
            CommonFunctions.GetImage(LMPImages.ProgramUserEdit, 32);
          ucListContainers.Button3Image =
            CommonFunctions.GetImage(LMPImages.ProgramUserDelete, 32);
          ucListContainers.LabelResKey = "ProgramUsers";

          tsmACTTNewItem.Image = imgMain.Images[LMPImages.ProgramUserAdd.ToString()];
          tsmACTTEditItem.Image = imgMain.Images[LMPImages.ProgramUserEdit.ToString()];
          tsmACTTRemoveItem.Image = imgMain.Images[LMPImages.ProgramUserDelete.ToString()];

          tsmACTTAddGroup.Visible = false;
          // The users tab shows the assign-account and set-settings items, which the other two
          // tabs hide.
          tsmACTTAssignAccount.Visible = true;
          tsmACTTSetSettings.Visible = true;
          tssACTTAdv.Visible = true;

          AutoConnectNodeChangedUsers(null, null);
        }


        // Runs after whichever branch ran, so the container lays itself out again with the new
        // label key and button images in the form's current culture.
        ucListContainers.InitUILayout(this._currentCulture);
      }
      catch (Exception ex)
      {

        // The exception is logged and swallowed, so any texts or images set before the failure
        // stay in place.
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Destination view area expanded-collapsed changed.
    /// </summary>
    private void AutoConnectViewTargetAreaExpandedCollapsed(object sender, EventArgs e)
    {
      // The hide/show button is usable only while the target area is expanded.
      ucAutoConnectHideShow.Button1Enabled =
        workspaceAccessControl.IsTargetAreaExpanded;
    }

    private void AutoConnectViewSourceAreaExpandedCollapsed(object sender, EventArgs e)
    {
      // Both branches load the same image, so only the resource key (ShowButton or HideButton)
      // differs between them.
      if (workspaceAccessControl.IsSourceAreaCollapsed)
      {
        ucAutoConnectHideShow.Button1ResKey = "ShowButton";
        ucAutoConnectHideShow.Button1Image =
          CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
      }
      else
      {
        ucAutoConnectHideShow.Button1ResKey = "HideButton";
        ucAutoConnectHideShow.Button1Image =
          CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
      }

      // Resources are reassigned before InitUILayout so the new key resolves to text. This uses
      // the thread's UI culture, not _currentCulture as in AutoConnectTabChanged.
      ucAutoConnectHideShow.UIResources = UIResources;
      ucAutoConnectHideShow.InitUILayout(Thread.CurrentThread.CurrentUICulture);
    }

    private void ExpandCollapseAutoConnectSourceArea(object sender, EventArgs e)
    {
      // Toggles the source area from its current state. The image is identical in both branches,
      // and the button text is left unchanged here.
      if (workspaceAccessControl.IsSourceAreaCollapsed)
      {
        workspaceAccessControl.ExpandSourceArea();
        ucAutoConnectHideShow.Button1Image =
          CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
      }
      else
      {
        workspaceAccessControl.CollapseSourceArea();
        ucAutoConnectHideShow.Button1Image =
          CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
      }
    }

    /// <summary>
    /// Auto-Connect area searched changed.
    /// </summary>
    private void AutoConnectSearchChangedTarget(
      object sender,
      StringValueChangedEventArgs e
      )
    {
      // Passes the search args on unchanged, with the form as sender.
      EventHandler<StringValueChangedEventArgs> handler = AutoConnectTargetSearchStringChanged;
      if (handler != null) handler(this, e);
    }

    /// <summary>
    /// Source area searched changed.
    /// </summary>
    private void AutoConnectSearchChangedSource(
      object sender,
      StringValueChangedEventArgs e
      )
    {
      EventHandler<StringValueChangedEventArgs> handler = AutoConnectSourceSearchStringChanged;
      if (handler != null) handler(this, e);
    }

    /// <summary>
    /// A Department node is selected from Department tree
    /// </summary>
    private void AutoConnectNodeChangedDepartments(object sender, EventArgs e)
    {
      // Returns before touching any control, so buttons and menus keep whatever state they had
      // before.
      if (AutoConnectUIOperations == null) return;

      bool isDomainNode = false;
      bool isDepartmentNode = false;
      bool isGroupNode = false;
      bool isListNodeTree = false;
      bool isPrinterNodeTree = false;
      bool isListsNode = false;

      // The departments tree checks its top node with IsRootNode, whereas the users tab uses
      // IsDomainNode.
      isDomainNode = AutoConnectUIOperations.IsRootNode(AutoConnectDepartmentsTree.SelectedNode);
      isDepartmentNode = AutoConnectUIOperations.IsDepartmentNode();

      isGroupNode =
        AutoConnectUIOperations.IsADGroupsNode(
          AutoConnectDepartmentsTree.SelectedNode);
      isListNodeTree = AutoConnectUIOperations.IsListNodeDepartmentTree();
      isPrinterNodeTree = AutoConnectUIOperations.IsPrinterNodeDepartmentTree();
      isListsNode = AutoConnectUIOperations.IsListNodeListTree()
        || AutoConnectUIOperations.IsPrinterNodeListTree();

      // The context menu is changed only while online; offline, the table keeps the menu it
      // already had.
      if (isGroupNode && _IsOnline)
      {
        //A AD Group is selected
        AutoConnectCommonTable.ContextMenuStrip =
          cmsAutoConnectGroupList;
      }
      else if (_IsOnline)
      {
        AutoConnectCommonTable.ContextMenuStrip =
          cmsDefaultX;
      }

      // New depends only on read-only mode, as on the users tab. The root node cannot be edited
      // or removed.
      ucListContainers.Button1Enabled = !StaticFunctions.IsReadOnly;
      tsmACTTNewItem.Enabled = ucListContainers.Button1Enabled;
      // The root node can be neither edited nor removed, so buttons 2 and 3 and both menu items
      // follow !isDomainNode.
      ucListContainers.Button2Enabled = !isDomainNode;
      ucListContainers.Button3Enabled = !isDomainNode;
      tsmACTTEditItem.Enabled = !isDomainNode;
      tsmACTTRemoveItem.Enabled = !isDomainNode;

      // Adding an AD group needs the AD groups node to be selected.
      ucAutoConnectActions.Button1Enabled = isGroupNode;
      tsmACTTAddGroup.Enabled = isGroupNode;


      // Assigning a list needs a department in the target tree and a list or printer node in the
      // list tree. Example: department selected and list tree on a printer node gives true.
      ucAutoConnectListActions.Button1Enabled =
        (isDepartmentNode && isListsNode);
      tsmACSTAssignList.Enabled =
        (isDepartmentNode && isListsNode);
      // `isListNodeTree ? true : isPrinterNodeTree` works as an OR: removing a list is enabled
      // when a list or printer node is selected in the departments tree.
      ucAutoConnectListActions.Button2Enabled =
        (isListNodeTree ? true : isPrinterNodeTree);
      tsmACTTRemoveList.Enabled =
        (isListNodeTree ? true : isPrinterNodeTree);

      // Action buttons 3 and 4 are for account and settings, which the departments tab does not
      // offer, so they are forced off.
      ucAutoConnectActions.Button3Enabled = false;
      ucAutoConnectActions.Button4Enabled = false;

      // Removing groups needs the AD groups node and at least one selected row in the common
      // table; the context menu item follows the button.
      ucAutoConnectActions.Button2Enabled = isGroupNode
        && AutoConnectCommonTable.GetSelectedCount() > 0;
      tsmACGLRemoveGroup.Enabled = ucAutoConnectActions.Button2Enabled;
    }

    /// <summary>
    /// A Computer node is selected from Computer tree
    /// </summary>
    private void AutoConnectNodeChangedComputers(object sender, EventArgs e)
    {
      try
      {
      if (_IsOnline)
      {
        AutoConnectCommonTable.ContextMenuStrip =
          cmsDefaultX;
      }

      // These are cleared before the null check, so all four action buttons end up disabled on the
      // computers tab even when there is no operations object.
      ucAutoConnectActions.Button1Enabled = false;
      ucAutoConnectActions.Button2Enabled = false;
      ucAutoConnectActions.Button3Enabled = false;
      ucAutoConnectActions.Button4Enabled = false;

      if (AutoConnectUIOperations == null) return;

      bool isDomainNode = false;
      bool isComputerNode = false;
      bool isListNodeTree = false;
      bool isPrinterNodeTree = false;
      bool isNAC = false;
      bool isListsNode = false;
      bool canAssignList = false;

      isDomainNode = AutoConnectUIOperations.IsRootNode(AutoConnectComputersTree.SelectedNode);
      isNAC = AutoConnectUIOperations.IsNotAssignedComputersNode();
      isComputerNode = AutoConnectUIOperations.IsComputerNode();
      canAssignList = AutoConnectUIOperations.CanObjectContainsComputers();

      isListNodeTree = AutoConnectUIOperations.IsListNodeComputerTree();
      isPrinterNodeTree = AutoConnectUIOperations.IsPrinterNodeComputerTree();
      isListsNode = AutoConnectUIOperations.IsListNodeListTree()
          || AutoConnectUIOperations.IsPrinterNodeListTree();

      // Works as an OR again: removing a list is allowed on a list or printer node in the
      // computers tree.
      ucAutoConnectListActions.Button2Enabled =
        (isListNodeTree ? true : isPrinterNodeTree);
      tsmACTTRemoveList.Enabled =
        (isListNodeTree ? true : isPrinterNodeTree);

      ucAutoConnectListActions.Button1Enabled =
        (isComputerNode && isListsNode);
      tsmACSTAssignList.Enabled = (isComputerNode && isListsNode);


      // Edit and remove are enabled for a computer, printer or list node. Example: only
      // isListNodeTree is true, so the result is true.
      ucListContainers.Button2Enabled =
          (isComputerNode || isPrinterNodeTree) ?
            true : isListNodeTree;
      ucListContainers.Button3Enabled =
        (isComputerNode || isPrinterNodeTree) ?
          true : isListNodeTree;

      tsmACTTEditItem.Enabled =
        (isComputerNode || isPrinterNodeTree) ?
          true : isListNodeTree;
      tsmACTTRemoveItem.Enabled =
        (isComputerNode || isPrinterNodeTree) ?
          true : isListNodeTree;

      // New is enabled on the not-assigned node, on the root, or on any object that can hold
      // computers. Unlike the other tabs, read-only mode is not checked here.
      ucListContainers.Button1Enabled = isNAC || isDomainNode
          ? true : canAssignList;
      tsmACTTNewItem.Enabled = ucListContainers.Button1Enabled;
      }

      catch (Exception ex)
      {

        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// A ProgramUser node is selected from ProgramUser tree
    /// </summary>
    private void AutoConnectNodeChangedUsers(object sender, EventArgs e)
    {
      if (_IsOnline)
      {
        AutoConnectCommonTable.ContextMenuStrip =
          cmsDefaultX;
      }

      // Only action buttons 1 and 2 are cleared before the null check. Buttons 3 and 4 keep their
      // earlier state if AutoConnectUIOperations is null.
      ucAutoConnectActions.Button1Enabled = false;
      ucAutoConnectActions.Button2Enabled = false;

      if (AutoConnectUIOperations == null) return;

      bool isDomainNode = false;
      bool isUserNode = false;
      bool isListNodeTree = false;
      bool isPrinterNodeTree = false;
      bool isListsNode = false;

      isDomainNode = AutoConnectUIOperations.IsDomainNode(AutoConnectUsersTree.SelectedNode);
      isUserNode = AutoConnectUIOperations.IsUserNode();
      isListNodeTree = AutoConnectUIOperations.IsListNodeUserTree();

      isPrinterNodeTree = AutoConnectUIOperations.IsPrinterNodeUserTree();
      isListsNode = AutoConnectUIOperations.IsListNodeListTree()
        || AutoConnectUIOperations.IsPrinterNodeListTree();

      // New depends only on read-only mode. Edit and remove are turned off on the domain node.
      ucListContainers.Button1Enabled = !StaticFunctions.IsReadOnly;
      ucListContainers.Button2Enabled = !isDomainNode;
      ucListContainers.Button3Enabled = !isDomainNode;
      tsmACTTNewItem.Enabled = ucListContainers.Button1Enabled;
      tsmACTTEditItem.Enabled = !isDomainNode;
      tsmACTTRemoveItem.Enabled = !isDomainNode;

      // Assigning an account is allowed off the domain node, and also on it when rows are selected
      // in the user table. This matches how ProgramUserAssignInstallAccount takes list rows when
      // the domain node is selected. Example: domain node with 2 selected rows gives true.
      ucAutoConnectActions.Button3Enabled = !isDomainNode
        || (AutoConnectTargetUserTable.GetSelectedCount() > 0);
      tsmACTTAssignAccount.Enabled = ucAutoConnectActions.Button3Enabled;
      tsmACULAssignAccount.Enabled = ucAutoConnectActions.Button3Enabled;

      // Set-settings mirrors assign-account on the action button, the tree menu and the list menu.
      ucAutoConnectActions.Button4Enabled = ucAutoConnectActions.Button3Enabled;
      tsmACTTSetSettings.Enabled = ucAutoConnectActions.Button3Enabled;
      tsmACULSetSettings.Enabled = ucAutoConnectActions.Button3Enabled;

      // Assigning a list needs a user node and a list or printer node in the list tree.
      ucAutoConnectListActions.Button1Enabled =
        (isUserNode && isListsNode);
      tsmACSTAssignList.Enabled =
        (isUserNode && isListsNode);
      ucAutoConnectListActions.Button2Enabled =
        (isListNodeTree ? true : isPrinterNodeTree);
      tsmACTTRemoveList.Enabled =
        (isListNodeTree ? true : isPrinterNodeTree);
    }

    /// <summary>
    /// Printer filter changed.
    /// </summary>
    private void AutoConnectPrinterFilterStatusChanged(object sender, PrinterFilterChangedEventArgs e)
    {
      try
      {
        // The filter button shows the active image while the filter is active. The same args are
        // then passed on to AutoConnectPrinterFilterChanged.
        if (e.CurrentPrinterFilter.IsActive)
        {
          ucAutoConnectFilter.ButtonImage =
           CommonFunctions.GetImage(LMPImages.FilterActive, 32);
        }
        else
        {
          ucAutoConnectFilter.ButtonImage =
            CommonFunctions.GetImage(LMPImages.Filter, 32);
        }

        EventHandler<PrinterFilterChangedEventArgs> handler = AutoConnectPrinterFilterChanged;
        if (handler != null) handler(this, e);
      }
      catch (Exception ex)
      {

        StaticFunctions.LogError(ex);
      }
    }

    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The designer's components container is disposed only on an explicit dispose (disposing
      // true), before the base class cleans up.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
