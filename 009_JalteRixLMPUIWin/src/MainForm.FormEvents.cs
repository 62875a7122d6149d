/*
 * Handles the main form's own events and those of its four workspaces: user, admin, print server
 * and auto connect. Most handlers only raise a matching form event, with the form as sender, when
 * it has a subscriber, so the actual work happens in subscribers. The others set the Enabled
 * state, text and image of buttons and menu items from the selected tree node, the selected tab,
 * admin rights and the shared _IsOnline flag. Properties, assign and delete commands pick their
 * target by comparing the controls' LastFocusTimeStamp values. Many handlers catch exceptions and
 * pass them to StaticFunctions.LogError instead of letting them leave the handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JalteRix.LMP.UI.Win;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win
{
    partial class MainForm
    {
        #region Form Events

        #region MainForm_SizeChanged()

        /// <summary>
        /// Recomputes the splitter layout after every size change except while the window is
        /// minimized, so the layout is not fitted to the minimized state; restoring the window
        /// changes its size again and fits it then.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
                UpdateSplitterDistance();
        }

        #endregion

        #region tabRibbon_SelectedIndexChanged()

        /// <summary>
        /// Each change of the ribbon tab runs SelectWorkspace, which keeps the shown workspace
        /// matched to the selected ribbon tab.
        /// </summary>
        private void tabRibbon_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectWorkspace();
        }

        #endregion

        #region MainForm_KeyDown()

        /// <summary>
        /// Only the KeyCode is compared, and KeyCode carries no modifier bits, so Ctrl+Shift+S also
        /// saves and F9 refreshes whatever modifier is held with it.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The shortcuts of the file actions' tooltips; Alt+F4 closes the form by itself.
            if (e.Control && e.KeyCode == Keys.S)
            {
                // Marking the key as handled ends its processing in this KeyDown chain before the
                // save runs.
                e.Handled = true;
                // Passing the KeyEventArgs as plain EventArgs works because SaveData_Click ignores
                // its sender and only passes the arguments on to _SaveData, so the keys and the
                // buttons raise the same event.
                SaveData_Click(this, e);
            }
            else if (e.KeyCode == Keys.F9)
            {
                // F9 follows the same path as Ctrl+S: mark handled, then reuse the button handler,
                // so keyboard refresh and button refresh raise the identical _RefreshData event.
                e.Handled = true;
                RefreshData_Click(this, e);
            }
        }

        #endregion

        #region btnCollapseLog_Click()

        /// <summary>
        /// Collapse the log panel to its button or open it again at the remembered size
        /// </summary>
        private void btnCollapseLog_Click(object sender, EventArgs e)
        {
            // An exception here, for example from a splitter distance the container rejects, is
            // logged and does not leave the click handler.
            try
            {
                // The flag alone decides the direction: when collapsed, the click reopens the
                // panel; when open, it collapses it.
                if (_logPanelCollapsed)
                {
                    _logPanelCollapsed = false;
                    // Reuses the distance saved at the moment of collapsing. Example: the splitter
                    // stood at 400 when the panel collapsed, so it returns to 400, whatever size
                    // the collapsed state used.
                    splitMainForm.SplitterDistance = _logPanelHistorySize;
                    // The button text shows the action the next click takes: "v" while open, "^"
                    // while collapsed.
                    btnCollapseLog.Text = "v";
                }
                else
                {
                    // The current distance must be saved before UpdateSplitterDistance moves the
                    // splitter; otherwise the collapsed position would be stored and reopening
                    // would not restore the previous size.
                    _logPanelHistorySize = splitMainForm.SplitterDistance;
                    _logPanelCollapsed = true;
                    // The saved size and the flag are both set before this call, so any layout it
                    // derives from the form's state sees the panel as collapsed.
                    UpdateSplitterDistance();
                    btnCollapseLog.Text = "^";
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #endregion

        #region Common Events

        #region SaveData_Click() RefreshData_Click() ChangeOnlineStatus_Click()

        /// <summary>
        /// Save, refresh and online status share one pattern: raise the matching form event with
        /// the form as sender, or do nothing when no subscriber is attached. The keyboard shortcuts
        /// reach the first two through MainForm_KeyDown.
        /// </summary>
        private void SaveData_Click(object sender, EventArgs e)
        {
            if (this._SaveData != null)
                _SaveData(this, e);
        }

        private void RefreshData_Click(object sender, EventArgs e)
        {
            // Same pattern as the save handler; the refresh work itself belongs to the
            // _RefreshData subscribers.
            if (this._RefreshData != null)
                _RefreshData(this, e);
        }

        /// <summary>
        /// Go online or offline: the state changes to the other one
        /// </summary>
        private void ChangeOnlineStatus_Click(object sender, EventArgs e)
        {
            // _IsOnline is not changed here; handlers below that read it see a new state only
            // after a subscriber has set it.
            if (this._ChangeOnlineStatus != null)
                _ChangeOnlineStatus(this, e);
        }

        #endregion

        #region ResetView() CloseProgram()

        private void ResetView(object sender, EventArgs e)
        {
            // Only forwards the request; what a view reset restores is left to the _ViewReset
            // subscribers.
            if (this._ViewReset != null)
                _ViewReset(this, e);
        }

        private void CloseProgram(object sender, EventArgs e)
        {
            // The form does not close itself here; closing happens only if a _CloseMe subscriber
            // does it.
            if (this._CloseMe != null)
                _CloseMe(this, e);
        }

        #endregion

        #endregion

        #region User Control Events

        #region UserTargetSearchChanged()

        private void UserTargetSearchChanged(object sender, StringValueChangedEventArgs e)
        {
            // The original StringValueChangedEventArgs is passed on unchanged, so subscribers get
            // the search string as typed but see the form, not the search control, as sender; the
            // other search handlers in this file do the same.
            if (this.UserViewTargetSearchStringChanged != null)
                UserViewTargetSearchStringChanged(this, e);
        }

        #endregion

        #region UserSourceSearchChanged()

        private void UserSourceSearchChanged(object sender, StringValueChangedEventArgs e)
        {
            // The source side has its own event, so subscribers can filter the source and target
            // areas independently.
            if (this.UserViewSourceSearchStringChanged != null)
                UserViewSourceSearchStringChanged(this, e);
        }

        #endregion

        #region FavoriteListApply()

		/// <summary>
		/// Apply a favorite list for a user object
		/// </summary>
		private void FavoriteListApply(object sender, EventArgs e)
        {
            // Only forwards; whether this action may run is decided by the enabling in
            // FavListNodeChanged, which requires online and a node outside the local list.
            if (this.ExecuteFavoriteList != null)
				ExecuteFavoriteList(this, e);
        }

        #endregion

        #region FavoriteListAssignPrinter()

		/// <summary>
		/// Assign printer to favorite list
		/// </summary>
		private void FavoriteListAssignPrinter(object sender, EventArgs e)
        {
			// Starts as null so that, if reading a focus time stamp throws, no event is raised
			// after the error is logged.
			EventHandler handler = null;
            try
            {
                // The infrastructure tree is the default source; the printer control wins only
                // with a strictly later focus. Example: tree stamp 100 and printer control 250
                // select AssignPrinterToList; equal stamps keep the tree.
                handler = this.AssignPrinterFromTreeToList;
                if (UserInfrastructureControl.LastFocusTimeStamp < UserInfrastructurePrinterControl.LastFocusTimeStamp)
                    handler = this.AssignPrinterToList;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            // Raised outside the try block with the original sender, unlike most handlers here,
            // which pass the form.
            if (handler != null)
                handler(sender, e);
        }

        #endregion

        #region FavoriteListDeletePrinter()

		/// <summary>
		/// Delete printer from favorite list
		/// </summary>
		private void FavoriteListDeletePrinter(object sender, EventArgs e)
        {
            // Only forwards; which printers are removed is left to the RemovePrinterFromList
            // subscribers.
            if (this.RemovePrinterFromList != null)
                RemovePrinterFromList(this, e);
        }

        #endregion

        #region FavoriteListNew()

		/// <summary>
		/// Create a new favorite list
		/// </summary>
		private void FavoriteListNew(object sender, EventArgs e)
        {
            // _favOp runs the creation with the UI resources and whether the second list tab is
            // selected; the list data is reloaded only when it returns true, and a false result
            // leaves the lists as they are.
            if (_favOp.NewFavoriteList(UIResources, UserLists.IsTabTwoSelected))
            {
                if (this.RefreshFavoriteListData != null)
                    RefreshFavoriteListData(this, e);
            }
        }

        #endregion

        #region FavoriteListRename()

		/// <summary>
		/// Rename a favorite list
		/// </summary>
		private void FavoriteListRename(object sender, EventArgs e)
        {
            // Same contract as creation: reload only after EditFavoriteList reports true.
            if (_favOp.EditFavoriteList(UIResources))
            {
                if (this.RefreshFavoriteListData != null)
                    RefreshFavoriteListData(this, e);
            }
        }

        #endregion

        #region FavoriteListDelete()

		/// <summary>
		/// Delete a favorite list
		/// </summary>
		private void FavoriteListDelete(object sender, EventArgs e)
        {
            // Same contract again: the favorite lists are reloaded only when DeleteFavoriteList
            // reports true.
            if (_favOp.DeleteFavoriteList(UIResources))
            {
                if (this.RefreshFavoriteListData != null)
                    RefreshFavoriteListData(this, e);
            }
        }

        #endregion

        #region FavoriteListSetDefaultPrinter()

		/// <summary>
		/// Set favorite list printer as default printer
		/// </summary>
		private void FavoriteListSetDefaultPrinter(object sender, EventArgs e)
		{
			// Event handlers run synchronously, so when FavListNodeChanged runs next, the
			// subscribers have already changed the default flag and the menu text and image switch
			// between mark and unmark accordingly.
			if (this.SetListDefaultPrinter != null)
				SetListDefaultPrinter(this, e);
			// Reuses the node-selection logic instead of updating just the menu item, so every
			// enabled state is rebuilt at the same time.
			FavListNodeChanged(sender, e);
		}

        #endregion

        #region FavListNodeChanged()

		/// <summary>
		/// Favorite list or favorite list element selected
		/// </summary>
		private void FavListNodeChanged(object sender, EventArgs e)
        {
            // Derives the enabled state of all favorite-list actions from four inputs: the
            // selected tab, the node kind, the online flag and admin rights.
            try
            {
                bool isPrintQueue = false;
                bool isLocalTree = false;
                bool isEditAllowed = false;
                // isLocalTree can only become true on tab one; on tab two it stays false whatever
                // node is selected.
                if (UserLists.IsTabOneSelected && _favOp.IsLocalFavoriteListNode(UserPrivateListControl.SelectedNode))
                    isLocalTree = true;
                TreeNode node;
                // Tab one reads the private list control and needs only the online state to edit;
                // tab two reads the public list control and also needs
                // StaticFunctions.IsUserAdmin.
                if (UserLists.IsTabOneSelected)
                {
                    node = UserPrivateListControl.SelectedNode;
                    isEditAllowed = this._IsOnline;
                }
                else
                {
                    node = UserPublicListControl.SelectedNode;
                    isEditAllowed = this._IsOnline && StaticFunctions.IsUserAdmin;
                }

                // Only a printer node sets isPrintQueue, and only while online, so offline every
                // printer action below that depends on it is off.
                if (_favOp.IsPrinterObjectNode(node))
                {
                    isPrintQueue = this._IsOnline;
                    if (_favOp.IsPrinterMarkedAsDefault(node))
                    {
                        // A printer that is already the default gets the unmark text and the
                        // PrinterDefault image; any other printer gets the mark text and the
                        // PrinterActive image.
                        tsmUFLSetDefaultPrinter.Text = this.UIResources.GetString("DeMarkDefaultPrinterCMenu");
                        tsmUFLSetDefaultPrinter.Image = imgMain.Images[LMPImages.PrinterDefault.ToString()];
                    }
                    else
                    {
                        tsmUFLSetDefaultPrinter.Text = this.UIResources.GetString("MarkDefaultPrinterCMenu");
                        tsmUFLSetDefaultPrinter.Image = imgMain.Images[LMPImages.PrinterActive.ToString()];
                    }
                }
                // A local node turns off every action guarded by isLocalTree, whatever the rights.
                // Example: online, tab one, local node: edit allowed, so Button3, new and rename
                // stay on, while Button1, Button2, assign, remove list and execute are off.
                ucPrinter.Button1Enabled = isLocalTree ? false : isEditAllowed;
                ucPrinter.Button2Enabled = isLocalTree ? false : isEditAllowed;
                ucPrinter.Button3Enabled = isEditAllowed;

                tsmUIPAssignPrinter.Enabled = isLocalTree ? false : isEditAllowed;

                // New and rename follow only the edit right, so they stay usable even on a local
                // node.
                ucFavoriteList.Button2Enabled = isEditAllowed;
                tsmUFLNewList.Enabled = isEditAllowed;
                ucFavoriteList.Button3Enabled = isEditAllowed;
                tsmUFLRenameList.Enabled = isEditAllowed;

				ucFavoriteList.Button4Enabled = isLocalTree ? false : isEditAllowed;
				tsmUFLRemoveList.Enabled = isLocalTree ? false : isEditAllowed;
				// Execute needs the online state but no edit right, so a non-admin on tab two can
				// still execute a public list while online.
				tsmUFLExecuteList.Enabled = !isLocalTree && this._IsOnline;
				ucFavoriteList.Button1Enabled = !isLocalTree && this._IsOnline;
				tsmUFPExecuteList.Enabled = !isLocalTree && this._IsOnline;

                // Removing a printer needs all three: a node outside the local list, a printer
                // node while online, and the edit right. Example: offline, isPrintQueue is false,
                // so the item is off.
                tsmUFLRemovePrinter.Enabled = isLocalTree || !isPrintQueue ? false : isEditAllowed;
                tsmUFPRemovePrinter.Enabled = isLocalTree ? false : isEditAllowed;

				// Marking a default needs a printer node while online plus the edit right; unlike
				// remove, a local node does not block it.
				tsmUFLSetDefaultPrinter.Enabled = !isPrintQueue ? false : isEditAllowed;

                // Properties are off only for a printer node while online; offline, isPrintQueue
                // is false, so properties stay enabled even on a printer node.
                tsmUFLProperties.Enabled = !isPrintQueue;
                ucUserProperties.Button1Enabled = !isPrintQueue;

                // These two work the other way round from the list actions: they need a local node
                // and a printer node while online.
                tsmUFLOpenPrinterQueue.Enabled = !isLocalTree ? false : isPrintQueue;
                tsmUFLPrintTestpage.Enabled = !isLocalTree ? false : isPrintQueue;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region FavListPrinterSelectionChanged()

		/// <summary>
		/// Selection of printer in user favorite printer list changed
		/// </summary>
		private void FavListPrinterSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The menu text follows the first selected printer's default flag, while the item
                // is enabled only for exactly one selected printer while online. Example: three
                // printers selected: text from printers[0], item disabled.
                List<PrinterObject> printers = this.UserListPrinterControl.GetSelectedPrinter();
                if (printers != null && printers.Count > 0)
                {
                    if (printers[0].IsDefaultPrinter)
                    {
                        tsmUFPSetDefaultPrinter.Text = this.UIResources.GetString("DeMarkDefaultPrinterCMenu");
                        tsmUFPSetDefaultPrinter.Image = imgMain.Images[LMPImages.PrinterDefault.ToString()];
                    }
                    else
                    {
                        tsmUFPSetDefaultPrinter.Text = this.UIResources.GetString("MarkDefaultPrinterCMenu");
                        tsmUFPSetDefaultPrinter.Image = imgMain.Images[LMPImages.PrinterActive.ToString()];
                    }
                }
                tsmUFPSetDefaultPrinter.Enabled = printers.Count == 1 && this._IsOnline;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region ExpandCollapseUserSourceArea()

        /// <summary>
        /// Expand or collapse source area in user application
        /// </summary>
        private void ExpandCollapseUserSourceArea(object sender, EventArgs e)
        {
            // The current collapsed state decides the direction; the same ShowHideDefault image at
            // size 32 is set in both branches, and the button text key is switched in
            // UserSourceAreaExpandedCollapsed, not here.
            if (workspaceUser.IsSourceAreaCollapsed)
            {
                workspaceUser.ExpandSourceArea();
                ucUserSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            else
            {
                workspaceUser.CollapseSourceArea();
                ucUserSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
        }

        #endregion

        #region UserTargetAreaExpandedCollapsed()

        /// <summary>
        /// Expand/Collpase target area within user application
        /// </summary>
        private void UserTargetAreaExpandedCollapsed(object sender, EventArgs e)
        {
            // The show/hide button for the source area is usable only while the target area is
            // expanded.
            ucUserSourceShowHide.Button1Enabled = workspaceUser.IsTargetAreaExpanded;
        }

        #endregion

        #region UserSourceAreaExpandedCollapsed()

        /// <summary>
        /// Expand/Collapse source area within user application
        /// </summary>
        private void UserSourceAreaExpandedCollapsed(object sender, EventArgs e)
        {
            // The text key names the action the button offers next: ShowButton while collapsed,
            // HideButton while expanded.
            if (workspaceUser.IsSourceAreaCollapsed)
            {
                ucUserSourceShowHide.Button1ResKey = "ShowButton";
                ucUserSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            else
            {
                ucUserSourceShowHide.Button1ResKey = "HideButton";
                ucUserSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            // InitUILayout runs after the key and the resources are set, with the thread's current
            // UI culture, so the button is laid out again from the new key.
            ucUserSourceShowHide.UIResources = this.UIResources;
            ucUserSourceShowHide.InitUILayout(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        #endregion

        #region UserInfNodeChanged()

		/// <summary>
		/// Selection of infrastructure node within user app changed
		/// </summary>
		private void UserInfNodeChanged(object sender, EventArgs e)
        {
            try
            {
                bool isPrinterObject = false;
                bool isTrashNode = false;
                bool isRootNode = false;
                bool isLocalFavNode = false;
                // Unlike FavListNodeChanged, the private list node is checked whatever tab is
                // selected, so a local node there blocks assigning even while tab two is shown.
                if (_favOp.IsLocalFavoriteListNode(UserPrivateListControl.SelectedNode))
                    isLocalFavNode = true;
                // Root and trash are read from the infrastructure tree selection; a printer node
                // changes the trash flag below.
                isRootNode = _infOp.IsRootNode(UserInfrastructureControl.SelectedNode);
                if (_infOp.IsTrashNode(UserInfrastructureControl.SelectedNode))
                    isTrashNode = true;
                // For a printer node the trash flag is replaced by its parent's, so a printer
                // inside the trash counts as trash, and isPrinterObject is true only while online.
                if (_infOp.IsPrinterObjectNode(UserInfrastructureControl.SelectedNode))
                {
                    isPrinterObject = _IsOnline;
                    isTrashNode = _infOp.IsTrashNode(UserInfrastructureControl.SelectedNode.Parent);
                }

                // A local favorite node always blocks assigning; otherwise the root or a printer
                // node allows it, and any other node only when GetInfObjectPrintersCount(true) is
                // above zero. Example: a plain object with no printers gets false.
                if (isLocalFavNode)
                    tsmUIPAssignPrinter.Enabled = false;
                else
                    tsmUIPAssignPrinter.Enabled = isRootNode ? true : isPrinterObject ? true : _infOp.GetInfObjectPrintersCount(true) > 0;

                // The menu item is computed first, and the button copies it, so both stay equal.
                ucPrinter.Button1Enabled = tsmUIPAssignPrinter.Enabled;

                // Properties are off for a printer node while online and for trash, including
                // printers inside the trash.
                tsmUIPProperties.Enabled = !isPrinterObject && !isTrashNode;
                ucUserProperties.Button1Enabled = tsmUIPProperties.Enabled;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region PrinterFilterChanged()

        private void UserPrinterFilterChanged(object sender, PrinterFilterChangedEventArgs e)
        {
            try
            {
                // The filter button shows FilterActive while the filter is active and Filter
                // otherwise.
                if (e.CurrentPrinterFilter.IsActive)
                    ucUserPrinterFilter.ButtonImage = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.FilterActive, 32);
                else
                    ucUserPrinterFilter.ButtonImage = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.Filter, 32);
            }
            catch (System.Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            // Raised outside the try block, so subscribers learn of the filter change even when
            // the image update throws; the admin and print server versions raise inside it.
            if (this.UserViewPrinterFilterChanged != null)
                UserViewPrinterFilterChanged(this, e);
        }

        #endregion

        #region btnProperties_Click() ShowProperties_Click()

        /// <summary>
        /// Show properties of the selection in the control of the user workspace focused last
        /// </summary>
        private void btnProperties_Click(object sender, EventArgs e)
        {
            // As in AutoConnectProperties_Click, a later focus wins.
            EventHandler handler = this.ShowInfrastructureProperties;
            // Strict comparisons keep the control with the highest stamp, and ties keep the
            // control checked earlier. Example: tree 10, infrastructure printers 30, private list
            // 20, public list 0, list printers 25 select _ShowInfrastructurePrinterProperties.
            long ctrlLastFocus = UserInfrastructureControl.LastFocusTimeStamp;
            if (UserInfrastructurePrinterControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._ShowInfrastructurePrinterProperties;
                ctrlLastFocus = UserInfrastructurePrinterControl.LastFocusTimeStamp;
            }
            if (UserPrivateListControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this.ShowListProperties;
                ctrlLastFocus = UserPrivateListControl.LastFocusTimeStamp;
            }
            if (UserPublicListControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this.ShowListProperties;
                ctrlLastFocus = UserPublicListControl.LastFocusTimeStamp;
            }
            // The last candidate needs no stamp update, as no comparison follows it.
            if (UserListPrinterControl.LastFocusTimeStamp > ctrlLastFocus)
                handler = this.ShowListPrinterProperties;

            // The chosen event may have no subscriber; then the click does nothing.
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Show properties from the context menus of the user workspace
        /// </summary>
        private void ShowProperties_Click(object sender, EventArgs e)
        {
            // The list menus name their object; the infrastructure menu serves the tree and its
            // printer list, so the focus decides there.
            EventHandler handler;
            // Menu items are compared by reference with the sender, so only these two items bypass
            // the focus comparison.
            if (sender == tsmUFLProperties)
                handler = this.ShowListProperties;
            else if (sender == tsmUFPProperties)
                handler = this.ShowListPrinterProperties;
            else
            {
                // Returns right away so that the focus-chosen handler is the only one raised.
                btnProperties_Click(sender, e);
                return;
            }
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region OpenPrinterQueue()

		/// <summary>
		/// Open printer queue (spooler window)
		/// </summary>
		private void OpenPrinterQueue(object sender, EventArgs e)
        {
            // Handled directly by _favOp, with no form event and no error handling here.
            _favOp.OpenPrinterQueue();
        }

        #endregion

        #region PrintTestpage()

		/// <summary>
		/// Print test page on printer queue
		/// </summary>
		private void PrintTestpage(object sender, EventArgs e)
        {
            // Same as OpenPrinterQueue: a direct _favOp call without an event or try block.
            _favOp.PrintTestpage();
        }

        #endregion 

        #endregion

        #region Admin Control Events

        #region InfrastructureObjectNew()

        /// <summary>
        /// Create new child object within infrastructure structure
        /// </summary>
        private void InfrastructureObjectNew(object sender, EventArgs e)
        {
            // New, edit and delete only forward with the form as sender; the selected object is
            // not passed in the arguments.
            if (this._NewInfrastructureObject != null)
                _NewInfrastructureObject(this, e);
        }

        #endregion

        #region InfrastructureObjectEdit()

        /// <summary>
        /// Edit selected object within infrastructure structure
        /// </summary>
        private void InfrastructureObjectEdit(object sender, EventArgs e)
        {
            // Same forwarding pattern as InfrastructureObjectNew.
            if (this._EditInfrastructureObject != null)
                _EditInfrastructureObject(this, e);
        }

        #endregion

        #region InfrastructureObjectDelete()

        /// <summary>
        /// Delete selected object within infrastructure structure
        /// </summary>
        private void InfrastructureObjectDelete(object sender, EventArgs e)
        {
            // Same forwarding pattern; what is deleted is left to the subscribers.
            if (this._DeleteInfrastructureObject != null)
                _DeleteInfrastructureObject(this, e);
        }

        #endregion

        #region InfrastructureObjectAssignPrinter()

        /// <summary>
        /// Assignment of printers to selected infrastructure object
        /// </summary>
        private void InfrastructureObjectAssignPrinter(object sender, EventArgs e)
        {
            try
            {
                // The default collection holds the printers selected in the print server printer
                // list; a strictly later focus on the print server tree replaces it below.
                long ctrlLastFocus = AdminPrintserverPrinterListControl.LastFocusTimeStamp;
                // These event arguments hold the collection the subscriber receives; both branches
                // fill it in place before the event is raised.
                PrinterCollectionEventArgs ce = new PrinterCollectionEventArgs(AdminPrintserverPrinterListControl.GetSelectedPrinter());

                if (AdminPrintserverControl.LastFocusTimeStamp > ctrlLastFocus)
                {
                    ce.PrinterCollection.Clear();
                    PrinterObject p = _PSOp.GetSelectedPrinter(false);
                    // When the tree has no selected printer, the collection stays empty and the
                    // event is still raised with it.
                    if (p != null) ce.PrinterCollection.Add(p.Copy());
                }
                // Raised with the original sender and the printer collection, unlike the forwards
                // that pass the form.
                if (this._AssignPrinterToObject != null)
                    _AssignPrinterToObject(sender, ce);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region InfrastructureObjectRemovePrinter()

        /// <summary>
        /// Remove printers from selected infrastructure object
        /// </summary>
        private void InfrastructureObjectRemovePrinter(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as assigning: the printer list selection by default, replaced by
                // the tree selection from _infOp when the infrastructure tree was focused later.
                // PSViewDeletePrinter also runs this.
                long ctrlLastFocus = AdminInfrastructurePrinterListControl.LastFocusTimeStamp;
                PrinterCollectionEventArgs ce = new PrinterCollectionEventArgs(AdminInfrastructurePrinterListControl.GetSelectedPrinter());

                if (AdminInfrastructureControl.LastFocusTimeStamp > ctrlLastFocus)
                {
                    ce.PrinterCollection.Clear();
                    ce.PrinterCollection = _infOp.GetSelectedPrinterAdminView();
                }
                if (this.RemovePrintersFromObject != null)
                    RemovePrintersFromObject(sender, ce);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region AdminInfrastructureNodeChanged()

        /// <summary>
        /// Selection of infrastructure structure node
        /// </summary>
        private void AdminInfrastructureNodeChanged(object sender, EventArgs e)
        {
            try
            {
                bool isPrinterObject = false;
                bool isNormalNode = false;
                bool isTrashNode = false;
                bool isRootNode = false;
                bool hasChildren = false;
                bool isChildObjectPossible = false;

                // hasChildren counts the selected object's PrinterIDs, not its tree child nodes.
                InfrastructureObject infObject = _infOp.GetSelectedObjectAdminView();
                hasChildren = infObject != null && infObject.PrinterIDs.Count > 0;
                isRootNode = _infOp.IsRootNode();

                if (_infOp.IsTrashNode(AdminInfrastructureControl.SelectedNode))
                    isTrashNode = true;

                // A printer node sets isNormalNode, which skips the child-object check below, and
                // takes its trash state from its parent.
                if (_infOp.IsPrinterObjectNode(AdminInfrastructureControl.SelectedNode))
                {
                    isPrinterObject = _IsOnline;
                    isNormalNode = true;
                    isTrashNode = _infOp.IsTrashNode(AdminInfrastructureControl.SelectedNode.Parent);
                }

                // Only ordinary objects, that is not root, trash or printer nodes, ask _infOp
                // whether a child object may be created.
                if (!isRootNode && !isTrashNode && !isNormalNode)
                    isChildObjectPossible = _infOp.IsChildObjectPossible();

                // The root always allows a new object; any other node does so only when
                // IsChildObjectPossible said yes. Example: a printer node gives false.
                ucInfrastructure.Button1Enabled = isRootNode ? true : isChildObjectPossible;
                tsmAISNewObject.Enabled = isRootNode ? true : isChildObjectPossible;

                // Edit and delete are off only for the root; trash and printer nodes keep them.
                ucInfrastructure.Button2Enabled = !isRootNode;
                tsmAISEditObject.Enabled = !isRootNode;

                ucInfrastructure.Button3Enabled = !isRootNode;
                tsmAISRemoveObject.Enabled = !isRootNode;

                // Removing printers needs an object with at least one printer ID or a printer node
                // while online.
                ucAdminPrinter.Button2Enabled = hasChildren ? true : isPrinterObject;
                tsmAISRemovePrinter.Enabled = hasChildren ? true : isPrinterObject;

                // The menu item is also off for printer objects, while the button checks only the
                // trash state.
                tsmAISProps.Enabled = !isPrinterObject && !isTrashNode;
                ucAdminProperties.Button1Enabled = !isTrashNode;
                // The assign state depends on the infrastructure selection, so it is recomputed
                // here as well as on print server changes.
                CanAssignPrinterFromPS2Inf();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region btnAdminProperties_Click()

        /// <summary>
        /// Show properties of the selection in the control of the admin workspace focused last
        /// </summary>
        private void btnAdminProperties_Click(object sender, EventArgs e)
        {
            // The menus of the print server and auto connect views use this handler too.
            if (GetSelectedWorkspace == Workspaces.Printserver)
            {
                // Returns after delegating so that the admin focus chain below does not run as
                // well.
                btnPSViewProperties_Click(sender, e);
                return;
            }
            if (GetSelectedWorkspace == Workspaces.AutoConnect)
            {
                AutoConnectProperties_Click(sender, e);
                return;
            }

            // Same strict focus chain as btnProperties_Click over five admin controls; ties keep
            // the earlier control. Example: infrastructure 5, its printers 8, print server tree
            // 12, server list 3, server printers 0 pick the print server tree.
            EventHandler handler = this._ShowAdminInfrastructureProperties;
            long ctrlLastFocus = AdminInfrastructureControl.LastFocusTimeStamp;
            if (AdminInfrastructurePrinterListControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._ShowAdminInfrastructurePrinterProperties;
                ctrlLastFocus = AdminInfrastructurePrinterListControl.LastFocusTimeStamp;
            }
            if (AdminPrintserverControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                // a printer node shows the printer, any other node its print server
                handler = _PSOp.IsPrinterObjectNode(AdminPrintserverControl.SelectedNode) ? this._ShowAdminPrinterProperties : this._ShowPrintserverProperties;
                ctrlLastFocus = AdminPrintserverControl.LastFocusTimeStamp;
            }
            if (AdminPrintserverListControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._ShowPrintserverPropertiesList;
                ctrlLastFocus = AdminPrintserverListControl.LastFocusTimeStamp;
            }
            // The last candidate needs no stamp update, as no comparison follows it.
            if (AdminPrintserverPrinterListControl.LastFocusTimeStamp > ctrlLastFocus)
                handler = this._ShowPrinterListPrinterProperties;

            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region AdminPrinterListSelectionChanged()

        /// <summary>
        /// Selection of printers changed within printer list
        /// </summary>
        private void AdminPrinterListSelectionChanged(object sender, EventArgs e)
        {
            // A changed printer list selection can change whether assigning is possible, for
            // example when a print server node is selected.
            CanAssignPrinterFromPS2Inf();
        }

        #endregion

        #region CanAssignPrinterFromPS2Inf()

		/// <summary>
		/// Determines if current selection within App allows to assign printer to infrastructure object
		/// </summary>
        private void CanAssignPrinterFromPS2Inf()
        {
			// Both the online state and a selected infrastructure object that can hold printers
			// are preconditions; without them both controls are turned off.
			if (this._IsOnline && _infOp.CanSelectedObjectContainsPrinter())
            {
                bool enabled = false;
                // A printer node allows assigning unless it sits in the trash; a print server node
                // instead needs at least one printer selected in its list. Any other node leaves
                // the flag false.
                if (_PSOp.IsPrinterObjectNode(AdminPrintserverControl.SelectedNode))
                {
                    enabled = !_PSOp.IsTrashNode(AdminPrintserverControl.SelectedNode.Parent);
                }
                if (_PSOp.IsPrintserver(AdminPrintserverControl.SelectedNode))
                {
                    enabled = AdminPrintserverPrinterListControl.GetSelectedPrinter().Count > 0;
                }
                if (enabled)
                    enabled = this._IsOnline;
                // The button and the menu item always receive the same value.
                ucAdminPrinter.Button1Enabled = enabled;
                tsmIPTAssignPrinter.Enabled = enabled;
            }
            else
            {
                ucAdminPrinter.Button1Enabled = false;
                tsmIPTAssignPrinter.Enabled = false;
            }
        }

        #endregion

        #region ExpandCollapseAdminSourceArea()

        /// <summary>
        /// Expand or collapse source area within admin application
        /// </summary>
        private void ExpandCollapseAdminSourceArea(object sender, EventArgs e)
        {
            // Same toggle as the user workspace: the same image in both branches, with the text
            // key handled in AdminSourceAreaExpandedCollapsed.
            if (workspaceAdmin.IsSourceAreaCollapsed)
            {
                workspaceAdmin.ExpandSourceArea();
                ucAdminSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            else
            {
                workspaceAdmin.CollapseSourceArea();
                ucAdminSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
        }

        #endregion

        #region AdminTargetSearchChanged() AdminSourceSearchChanged()

        private void AdminTargetSearchChanged(object sender, StringValueChangedEventArgs e)
        {
            if (this.AdminViewTargetSearchStringChanged != null)
                AdminViewTargetSearchStringChanged(this, e);

        }

        private void AdminSourceSearchChanged(object sender, StringValueChangedEventArgs e)
        {
            if (this.AdminViewSourceSearchStringChanged != null)
                AdminViewSourceSearchStringChanged(this, e);
        }

        #endregion

        #region AdminPrinterFilterChanged()

        private void AdminPrinterFilterChanged(object sender, PrinterFilterChangedEventArgs e)
        {
            try
            {
                // Here the event is raised inside the try block, so an exception from the image
                // update also skips the event.
                if (e.CurrentPrinterFilter.IsActive)
                    ucAdminFilter.ButtonImage = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.FilterActive, 32);
                else
                    ucAdminFilter.ButtonImage = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.Filter, 32);

                if (this.AdminViewPrinterFilterChanged != null)
                    AdminViewPrinterFilterChanged(this, e);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region AdminPrintserverNodeChanged()

        /// <summary>
        /// Printserver treeview ctrl node selection changed 
        /// </summary>
        private void AdminPrintserverNodeChanged(object sender, EventArgs e)
        {
            try
            {
                bool isPrinterObject = false;
                bool isTrashNode = false;

                // The trash flag is set only while online; for a printer node it is replaced by
                // whether its parent is the trash.
                if (_PSOp.IsTrashNode(AdminPrintserverControl.SelectedNode))
                    isTrashNode = this._IsOnline;

                if (_PSOp.IsPrinterObjectNode(AdminPrintserverControl.SelectedNode))
                {
                    isPrinterObject = this._IsOnline;
                    isTrashNode = _PSOp.IsTrashNode(AdminPrintserverControl.SelectedNode.Parent);
                }

                // Offline the properties item is always off. Example: offline on a printer node:
                // item off, button on unless the printer sits in the trash.
                tsmIPTProps.Enabled = !isPrinterObject && this._IsOnline;
                ucAdminProperties.Button1Enabled = !isPrinterObject && !isTrashNode;
                // The print server selection also affects assigning into the infrastructure, so
                // that state is recomputed here.
                CanAssignPrinterFromPS2Inf();                
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

        }

        #endregion

        #region AdminSourceAreaExpandedCollapsed()

        /// <summary>
        /// Expand/Collapse source area within admin application
        /// </summary>
        private void AdminSourceAreaExpandedCollapsed(object sender, EventArgs e)
        {
            // Same text-key switch as the user workspace, applied to the admin show/hide button.
            if (workspaceAdmin.IsSourceAreaCollapsed)
            {
                ucAdminSourceShowHide.Button1ResKey = "ShowButton";
                ucAdminSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            else
            {
                ucAdminSourceShowHide.Button1ResKey = "HideButton";
                ucAdminSourceShowHide.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            ucAdminSourceShowHide.UIResources = this.UIResources;
            ucAdminSourceShowHide.InitUILayout(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        #endregion

        #region AdminTargetAreaExpandedCollapsed()

        /// <summary>
        /// Expand/Collpase target area within admin application
        /// </summary>
        private void AdminTargetAreaExpandedCollapsed(object sender, EventArgs e)
        {
            // The admin show/hide button is usable only while the target area is expanded.
            ucAdminSourceShowHide.Button1Enabled = workspaceAdmin.IsTargetAreaExpanded;
        }

        #endregion

        #endregion

        #region PS View Control Events

        #region PSViewTargetSearchChanged() PSViewSourceSearchChanged()

        private void PSViewTargetSearchChanged(object sender, StringValueChangedEventArgs e)
        {
            if (this.PSViewTargetSearchStringChanged != null)
                PSViewTargetSearchStringChanged(this, e);
        }

        private void PSViewSourceSearchChanged(object sender, StringValueChangedEventArgs e)
        {
            if (this.PSViewSourceSearchStringChanged != null)
                PSViewSourceSearchStringChanged(this, e);
        }

        #endregion

        #region PrintserverPrinterFilterChanged()

        private void PrintserverPrinterFilterChanged(object sender, PrinterFilterChangedEventArgs e)
        {
            try
            {
                // Same image switch as the other filters; the event is raised inside the try
                // block.
                if (e.CurrentPrinterFilter.IsActive)
                    ucPrintserverFilter.ButtonImage = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.FilterActive, 32);
                else
                    ucPrintserverFilter.ButtonImage = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.Filter, 32);
                if (this.PSViewPrinterFilterChanged != null)
                    PSViewPrinterFilterChanged(this, e);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region PSViewSourceAreaExpandedCollapsed()

        /// <summary>
        /// Expand/Collapse source area
        /// </summary>
        private void PSViewSourceAreaExpandedCollapsed(object sender, EventArgs e)
        {
            // Same text-key switch as the other workspaces, applied to the print server show/hide
            // button.
            if (workspacePrintservers.IsSourceAreaCollapsed)
            {
                ucPrintserverHideShow.Button1ResKey = "ShowButton";
                ucPrintserverHideShow.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            else
            {
                ucPrintserverHideShow.Button1ResKey = "HideButton";
                ucPrintserverHideShow.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            ucPrintserverHideShow.UIResources = this.UIResources;
            ucPrintserverHideShow.InitUILayout(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        #endregion

        #region PSViewTargetAreaExpandedCollapsed()

        /// <summary>
        /// Expand/Collpase target area
        /// </summary>
        private void PSViewTargetAreaExpandedCollapsed(object sender, EventArgs e)
        {
            // The print server show/hide button follows the expanded state of the target area.
            ucPrintserverHideShow.Button1Enabled = workspacePrintservers.IsTargetAreaExpanded;
        }

        #endregion

        #region ExpandCollapsePSSourceArea()

		/// <summary>
		/// Expand or collapse source area within printserver application
		/// </summary>
		private void ExpandCollapsePSSourceArea(object sender, EventArgs e)
        {
            // Same toggle as the other workspaces; the text key is switched in
            // PSViewSourceAreaExpandedCollapsed.
            if (workspacePrintservers.IsSourceAreaCollapsed)
            {
                workspacePrintservers.ExpandSourceArea();
                ucPrintserverHideShow.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
            else
            {
                workspacePrintservers.CollapseSourceArea();
                ucPrintserverHideShow.Button1Image = LMP.Common.CommonFunctions.GetImage(LMP.Common.LMPImages.ShowHideDefault, 32);
            }
        }

        #endregion

        #region PrintserverNew()

		/// <summary>
		/// Create new printserver definition
		/// </summary>
		private void PrintserverNew(object sender, EventArgs e)
        {
            // Only forwards; the new print server definition is created by the _NewPrintserver
            // subscribers.
            if (this._NewPrintserver != null)
                _NewPrintserver(this, e);
        }

        #endregion

        #region PrintserverEdit()

		/// <summary>
		/// Edit selected printserver definition
		/// </summary>
		private void PrintserverEdit(object sender, EventArgs e)
        {
            try
            {
                // The arguments are built with an empty string, and then the print server ID from
                // the static GetPrintserverIdentifier(true) is set before the event is raised.
                PrintserverEditEventArgs ce = new PrintserverEditEventArgs(string.Empty);
                ce.SelectedPrintserverID = PrintserverOperations.GetPrintserverIdentifier(true);
                if (this.EditPrintserver != null)
                    EditPrintserver(this, ce);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region PrintserverRead()

        /// <summary>
        /// Read selected printserver
        /// </summary>
        private void PrintserverRead(object sender, EventArgs e)
        {
            // Only forwards; reading the selected print server is left to the _ReadPrintserver
            // subscribers.
            if (this._ReadPrintserver != null)
                _ReadPrintserver(this, e);
        }

        #endregion

        #region PrintserverDeleteInf()

		/// <summary>
		/// Delete selected printserver object from definitions
		/// </summary>
		private void PrintserverDelete(object sender, EventArgs e)
        {
            // Deleting the definition and deleting from the list are separate events, so each can
            // have its own subscribers.
            if (this._DeletePrintserver != null)
                _DeletePrintserver(this, e);
        }

        #endregion

        #region PrintserverDeleteFromList()

		/// <summary>
		/// Delete selected printserver object from list of printserver objects 
		/// </summary>
		private void PrintserverDeleteFromList(object sender, EventArgs e)
        {
            // The list version forwards through its own event, separate from _DeletePrintserver.
            if (this._DeletePrintserverFromList != null)
                _DeletePrintserverFromList(this, e);
        }

        #endregion

        #region PrintserverPrintTestpage()

		/// <summary>
		/// Print testpage on selected printers
		/// </summary>
		private void PrintserverPrintTestpage(object sender, EventArgs e)
        {
			// The exception is caught before the cursor is reset, so the default cursor returns
			// even when printing the test page fails.
			this.Cursor = Cursors.WaitCursor;
            try
            {
                _PSOp.PrintTestpage();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
			this.Cursor = Cursors.Default;
        }

        #endregion 

        #region PrinterDelete()

		/// <summary>
		/// Delete selected printer within printserver userlist
		/// </summary>
		private void PrinterDelete(object sender, EventArgs e)
        {
            // Printer deletion is split the same way as print server deletion: this event and the
            // list event below.
            if (this._DeletePrinter != null)
                _DeletePrinter(this, e);
        }

        #endregion

        #region PrinterDeleteFromList()

		/// <summary>
		/// Delete selected printer definition in printserver userlist
		/// </summary>
		private void PrinterDeleteFromList(object sender, EventArgs e)
        {
            // PSViewDeletePrinter chooses between this event and _DeletePrinter by focus order.
            if (this._DeletePrinterFromList != null)
                _DeletePrinterFromList(this, e);
        }

        #endregion

        #region PSViewPrintserverNodeChanged()

        /// <summary>
        /// PSView treeview printserver control selection changed
        /// </summary>
        private void PSViewPrintserverNodeChanged(object sender, EventArgs e)
        {
            try
            {
                bool isPrinterObject = false;
                bool isPrintserver = false;
                bool isTrashNode = false;
                bool isRootNode = false;
                bool hasChildren = false;

                // For a trash node, hasChildren means the trash holds nodes, whatever the online
                // state; the trash flag itself is set only while online.
                if (_PSOp.IsTrashNode(PSViewPrintserverControl.SelectedNode))
                {
                    isTrashNode = this._IsOnline;
                    hasChildren = PSViewPrintserverControl.SelectedNode.Nodes.Count > 0;
                }
                // For a printer node, hasChildren equals "inside the trash", so removing is
                // offered only for printers in the trash.
                if (_PSOp.IsPrinterObjectNode(PSViewPrintserverControl.SelectedNode))
                {
                    isPrinterObject = this._IsOnline;
                    isTrashNode = _PSOp.IsTrashNode(PSViewPrintserverControl.SelectedNode.Parent);
                    hasChildren = isTrashNode;
                }
                if (_PSOp.IsPrintserver(PSViewPrintserverControl.SelectedNode))
                    isPrintserver = this._IsOnline;
                if (_PSOp.IsRootNode(PSViewPrintserverControl.SelectedNode))
                    isRootNode = this._IsOnline;

                // Example, online on a printer in the trash: test page, permissions, edit, new and
                // delete are off; remove printer is on. Offline on the root: everything needing
                // the online state is off.
                ucPrintserverActions.Button1Enabled = isPrintserver;
                ucPrintserverActions.Button2Enabled = !isTrashNode && this._IsOnline;
                ucPrintserverActions.Button3Enabled = !isTrashNode && !isRootNode;
                ucPrintserverActions.Button4Enabled = !isTrashNode && !isRootNode;

                ucPrintserverPrinter.Button1Enabled = isPrinterObject && !isTrashNode;
                ucPrintserverPrinter.Button2Enabled = hasChildren;

                tsmPSNewPS.Enabled = !isTrashNode && this._IsOnline;
                tsmPSEditPS.Enabled = !isTrashNode && !isRootNode;
                tsmPSRemovePS.Enabled = !isTrashNode && !isRootNode;

                tsmPSReadPS.Enabled = isPrintserver;
                tsmPSReadPrinterPermissions.Enabled = isPrinterObject && !isTrashNode;
                tsmPSPrintTestPage.Enabled = isPrinterObject && !isTrashNode;
                tsmPSRemovePrinter.Enabled = hasChildren;

                // The properties menu needs the online state, while the button checks only the
                // printer and trash flags.
                tsmPSProps.Enabled = !isPrinterObject && this._IsOnline;
                ucPrintserverProperties.Button1Enabled = !isPrinterObject && !isTrashNode;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region btnPSViewProperties_Click()

        /// <summary>
        /// Show properties of the selection in the control of the print server workspace focused last
        /// </summary>
        private void btnPSViewProperties_Click(object sender, EventArgs e)
        {
            // The starting handler depends on the kind of tree node: printer properties for a
            // printer node, print server properties for any other.
            EventHandler handler = _PSOp.IsPrinterObjectNode(PSViewPrintserverControl.SelectedNode) ? this._ShowPSViewPrinterProperties : this._ShowPSViewPrintserverProperties;
            // Ties keep the tree, since only strictly later focus stamps switch to the server list
            // or the printer list.
            long ctrlLastFocus = PSViewPrintserverControl.LastFocusTimeStamp;
            if (PSViewPrintserverListControl.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._ShowPSViewPrintserverPropertiesList;
                ctrlLastFocus = PSViewPrintserverListControl.LastFocusTimeStamp;
            }
            if (PSViewPrintserverPrinterListControl.LastFocusTimeStamp > ctrlLastFocus)
                handler = this._ShowPSViewPrinterListPrinterProperties;

            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region PSViewDeletePrinter()

        /// <summary>
        /// Delete selected object in PS ctrl or printer in printer list
        /// </summary>
        private void PSViewDeletePrinter(object sender, EventArgs e)
        {
            try
            {
                // Uses the admin controls' stamps. A later admin printer list picks the list
                // delete; a later infrastructure control sends the call to
                // InfrastructureObjectRemovePrinter instead.
                EventHandler handler = this._DeletePrinter;
                long ctrlLastFocus = AdminPrintserverControl.LastFocusTimeStamp;
                if (AdminPrintserverPrinterListControl.LastFocusTimeStamp > ctrlLastFocus)
                    handler = this._DeletePrinterFromList;
                // Both infrastructure stamps are compared only with the print server tree.
                // Example: tree 10, printer list 40, infrastructure tree 20 ends in
                // InfrastructureObjectRemovePrinter.
                if (AdminInfrastructureControl.LastFocusTimeStamp > ctrlLastFocus || AdminInfrastructurePrinterListControl.LastFocusTimeStamp > ctrlLastFocus)
                {
                    InfrastructureObjectRemovePrinter(sender, e);
                    return;
                }
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region ReadPrinterPermissions()

        /// <summary>
        /// Read permissions of selected printer
        /// </summary>
        private void ReadPrinterPermissions(object sender, EventArgs e)
        {
            // Only forwards; reading the permissions is left to the subscribers.
            if (this._PSViewReadPrinterPermissions != null)
                _PSViewReadPrinterPermissions(this, e);
        }

        #endregion

        #endregion

        #region AutoConnect Events

        #region AutoConnectProperties_Click()

        private void AutoConnectProperties_Click(object sender, EventArgs e)
        {
            // Same strict focus chain as the other properties handlers, here over six controls;
            // btnAdminProperties_Click also reaches it in the AutoConnect workspace.
            EventHandler handler = null;
            handler = this._AutoConnectShowTargetProperties;
            long ctrlLastFocus = workspaceAccessControl.TargetCtrl.LastFocusTimeStamp;
            
            // The common table, the target printer list and the program user list all lead to the
            // same list properties event.
            if (workspaceAccessControl.TargetCommonTable.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._AutoConnectShowTargetListProperties;
                ctrlLastFocus = workspaceAccessControl.TargetCommonTable.LastFocusTimeStamp;
            }
            if (workspaceAccessControl.TargetPrinterList.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._AutoConnectShowTargetListProperties;
                ctrlLastFocus = workspaceAccessControl.TargetPrinterList.LastFocusTimeStamp;
            }
            if (workspaceAccessControl.ProgramUserList.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._AutoConnectShowTargetListProperties;
                ctrlLastFocus = workspaceAccessControl.ProgramUserList.LastFocusTimeStamp;
            }
            // A later focus on the list tree switches to the source side, and the source printer
            // list can still override it.
            if (AutoConnectListTree.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._AutoConnectShowSourceProperties;
                ctrlLastFocus = AutoConnectListTree.LastFocusTimeStamp;
            }
            if (workspaceAccessControl.SourcePrinterList.LastFocusTimeStamp > ctrlLastFocus)
            {
                handler = this._AutoConnectShowSourceListProperties;
                ctrlLastFocus = workspaceAccessControl.SourcePrinterList.LastFocusTimeStamp;
            }

            // A chosen event without subscribers leaves the click without effect.
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region AutoConnectItemAdd()

        private void AutoConnectItemAdd(object sender, EventArgs e)
        {
            // The AutoConnect add, delete, edit, assign and remove handlers only forward with the
            // form as sender.
            if (this._AutoConnectAddItem != null)
                _AutoConnectAddItem(this, e);
        }

        #endregion

        #region AutoConnectItemDelete()

        private void AutoConnectItemDelete(object sender, EventArgs e)
        {
            if (this._AutoConnectDeleteItem != null)
                _AutoConnectDeleteItem(this, e);
        }

        #endregion

        #region AutoConnectItemEdit()

        private void AutoConnectItemEdit(object sender, EventArgs e)
        {
            if (this._AutoConnectEditItem != null)
                _AutoConnectEditItem(this, e);
        }

        #endregion

        #region AutoConnectListAdd()

        private void AutoConnectListAdd(object sender, EventArgs e)
        {
            if (this._AutoConnectAssignList != null)
                _AutoConnectAssignList(this, e);
        }

        #endregion

        #region AutoConnectListRemove()

        private void AutoConnectListRemove(object sender, EventArgs e)
        {
            if (this._AutoConnectRemoveList != null)
                _AutoConnectRemoveList(this, e);
        }

        #endregion

        #region AutoConnectNodeChangedADGroups

        private void AutoConnectNodeChangedADGroups(object sender, EventArgs e)
        {
            // The departments logic runs only on tab one; on any other tab the remove-group menu
            // item is turned off.
            if (workspaceAccessControl.TargetCtrl.IsTabOneSelected)
                AutoConnectNodeChangedDepartments(sender, e);
            else
				tsmACGLRemoveGroup.Enabled = false;
        }

        #endregion

        #region AutoConnectNodeChangedUserTable

        private void AutoConnectNodeChangedUserTable(object sender, EventArgs e)
        {
            // Only tab three runs the users logic; on other tabs nothing is changed here.
            if (workspaceAccessControl.TargetCtrl.IsTabThreeSelected)
                AutoConnectNodeChangedUsers(sender, e);
        }

        #endregion

        #endregion
    }
}
