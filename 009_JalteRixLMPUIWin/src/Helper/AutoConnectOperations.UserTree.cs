/*
 * Shows and edits program users in the auto-connect user tree, where domain nodes hold user nodes
 * and user nodes hold assigned list nodes. Every action works on the shared
 * StaticFunctions.DataAccess.ProgramUsers dictionary, then calls BuildUserTree to redraw the whole
 * tree from it. Tree nodes are told apart by the name prefixes DOMAIN_ID and PROGRAMUSER_ID, and a
 * user's dictionary key is its node name with PROGRAMUSER_ID removed. A handler aimed at a user
 * first walks up from a selected list or printer node to the user node. Deletions only set
 * TypeOfChange to IsDeleted, and the tree build and the license count skip such users; most
 * methods log exceptions through StaticFunctions.LogError instead of passing them on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.UIControls;
using JalteRix.LMP.UI.Win.UIClasses;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// All functionality for table
    /// </summary>
    internal partial class AutoConnectOperations
    {
        #region variables
        JalteRix.LMP.UI.Win.UIClasses.PrinterFilter _filter = new UIClasses.PrinterFilter();
        /// <summary>
        /// Search text that filters and highlights the user tree; when it is empty or whitespace,
        /// nothing is filtered, and otherwise matches are case-insensitive substring tests.
        /// </summary>
        String _TargetSearch = string.Empty;
        String _SourceSearch = string.Empty;
        Dictionary<string, InfrastructureObject> _infObjects = new Dictionary<string, InfrastructureObject>();
        #endregion

        #region constructor

        #endregion constructor

        #region event handling
        /// <summary>
        /// Access account as parameter is mandatory. User must be selected.
        ///   Should only be applied by a dropzone OR by user menu function.
        ///   Selected User (SelectedUserObject) is used by menu function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void AssignInstallAccount(object sender, ProgramUserCollectionEventArgs e)
        {
            try
            {
                TreeNode nodeSelected;
                // An empty collection means the call came from the menu rather than a drop, so the
                // target user is taken from the tree selection.
                if (e.UserCollection.Count == 0)
                {
                    nodeSelected = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
                    // A selected list node resolves to its parent user, and a selected printer
                    // node, which sits under a list node, resolves to its grandparent user; any
                    // other node falls through unchanged.
                    if (IsListNode(nodeSelected)) nodeSelected = nodeSelected.Parent;
                    if (IsPrinterNode(nodeSelected)) nodeSelected = nodeSelected.Parent.Parent;

                    // Domain nodes and an empty selection end the action here without changes.
                    if (!IsUserNode(nodeSelected)) return;

                    // The indexer throws if the key is missing, and the catch below then logs the
                    // exception instead of it reaching the caller.
                    e.UserCollection.Add(StaticFunctions.DataAccess.ProgramUsers[nodeSelected.Name.Replace(PROGRAMUSER_ID, String.Empty)]);
                }

                List<AccessAccount> lstAccounts = StaticFunctions.Access2API.AccessAccountsOperations.GetAllAccessAccounts();
                // With no accounts to choose from, the user sees a notice and the selection dialog
                // is never opened.
                if ((lstAccounts == null) || (lstAccounts.Count == 0))
                {
                    MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageNoAccessAccounts"),
                                    StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxInfo"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The using block disposes the dialog on every path, including the early returns
                // inside it.
                using (SelectAccessAccount frmAccessAccountSelection = new SelectAccessAccount())
                {
                    frmAccessAccountSelection.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings);
                    frmAccessAccountSelection.LoadAccounts(lstAccounts);

                    if (frmAccessAccountSelection.ShowDialog() == DialogResult.OK)
                    {
                        AccessAccount selAccount = frmAccessAccountSelection.GetSelectedAccount();

                        // Writes go through the shared dictionary by UserID, so the objects in the
                        // event collection are used only for their IDs.
                        foreach (ProgramUser User in e.UserCollection)
                        {
                            StaticFunctions.DataAccess.ProgramUsers[User.UserID].InstallAccountID = selAccount.Identifier;
                            StaticFunctions.DataAccess.ProgramUsers[User.UserID].InstallAccount = selAccount.Copy();
                            StaticFunctions.DataAccess.ProgramUsers[User.UserID].TypeOfChange = ChangeTypes.IsChanged;
                        }
                        // The rebuild shows the changed-user icon, because these users are no
                        // longer UnChanged.
                        BuildUserTree();
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Assigns the selected settings to the users.
        ///   Should only be applied by a dropzone OR by user menu function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void AssignSettings2User(object sender, ProgramUserCollectionEventArgs e)
        {
            try
            {
                // The target is resolved from the selection in the same way as in
                // AssignInstallAccount when no users are passed in.
                if (e.UserCollection.Count == 0)
                {
                    TreeNode nodeSelected = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
                    if (IsListNode(nodeSelected)) nodeSelected = nodeSelected.Parent;
                    if (IsPrinterNode(nodeSelected)) nodeSelected = nodeSelected.Parent.Parent;
                    if (!IsUserNode(nodeSelected)) return;

                    e.UserCollection.Add(StaticFunctions.DataAccess.ProgramUsers[nodeSelected.Name.Replace(PROGRAMUSER_ID, String.Empty)]);
                }

                using (SetSettings frmSetting = new SetSettings())
                {
                    frmSetting.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings);

                    if (frmSetting.ShowDialog() == DialogResult.OK)
                    {
                        Dictionary<ProgramSetting.ProgramSettings, object> settings = frmSetting.GetSelectedSettings;
                        ProgramUser User;
                        // Settings form the outer loop and users the inner loop, so each selected
                        // setting is applied to every user before the next setting.
                        foreach (KeyValuePair<ProgramSetting.ProgramSettings, object> setting in settings)
                        {
                            foreach (ProgramUser userObj in e.UserCollection)
                            {
                                User = StaticFunctions.DataAccess.ProgramUsers[userObj.UserID];

                                // The settings dictionary is created when missing, so
                                // SetSettingValue always receives a dictionary to write into.
                                if (User.Settings == null) User.Settings = new Dictionary<ProgramSetting.ProgramSettings, ProgramSetting>();
                                StaticFunctions.SetSettingValue((ProgramSetting.ProgramSettings)setting.Key, setting.Value, User.Settings, User);

                                User.TypeOfChange = ChangeTypes.IsChanged;
                            }
                            // The rebuild sits inside the settings loop, so three selected
                            // settings rebuild the tree three times; with no settings selected, no
                            // user is marked and the tree is not rebuilt.
                            BuildUserTree();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Builds complete tree for ProgramUsers
        /// </summary>
        private void BuildUserTree()
        {
            // The tree is fetched before the try block, so the finally block can always end the
            // update and reset the cursor.
            ASViewTree userTree = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree;
            try
            {
                TreeViewHelper tvh = new TreeViewHelper();
                userTree.Cursor = Cursors.WaitCursor;
                // BeginUpdate is paired with TreeviewEndUpdate in the finally block, so the tree
                // leaves update mode even when building fails.
                userTree.TreeviewBeginUpdate();
                userTree.TreeviewClearBuffer();

                // The helper is given the tree before its nodes are cleared and restores it after
                // the rebuild, so whatever it records carries over the full clear and refill.
                tvh.NoticeTreeNodeCollection(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreeViewInstance);

                userTree.TreeViewNodes.Clear();

                // When there is no user dictionary, the tree stays empty.
                if (StaticFunctions.DataAccess.ProgramUsers != null)
                {
                    TreeNode[] domains;
                    TreeNode nodeDomain;
                    TreeNode nodeProgramUser;
                    TreeNode nodeGroup;
                    String _search;
                    // Users are visited sorted by UserName, so users appear alphabetically within
                    // each domain, and domains appear in the order of their first user by name;
                    // for users "Anna" in domain B and "Zed" in domain A, domain B is added first.
                    foreach (ProgramUser UserObj in from ord in StaticFunctions.DataAccess.ProgramUsers.Values orderby ord.UserName select ord)
                    {
                        // Soft-deleted users remain in the dictionary but get no node.
                        if (UserObj.TypeOfChange != ChangeTypes.IsDeleted)
                        {
                            // A domain node is found by key at any depth and reused, so one domain
                            // node is created per distinct Domain value.
                            domains = userTree.TreeViewNodes.Find(DOMAIN_ID + UserObj.Domain, true);
                            if ((domains == null) || (domains.Count() == 0))
                            {
                                nodeDomain = userTree.TreeViewNodes.Add(DOMAIN_ID + UserObj.Domain, UserObj.Domain,
                                                                        LMPImages.ProgramUsersDefault.ToString(), LMPImages.ProgramUsersDefault.ToString());
                                if (!String.IsNullOrWhiteSpace(_TargetSearch) && (UserObj.Domain.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)) nodeDomain.BackColor = UIAPIAgent.SEARCH_HIT;
                            }
                            else
                            {
                                nodeDomain = domains[0];
                            }

                            // Only UnChanged users get the default icon, and every other state,
                            // such as IsNew or IsChanged, gets the changed icon.
                            if ((UserObj.TypeOfChange == ChangeTypes.UnChanged)) _search = LMPImages.ProgramUserDefault.ToString();
                            else _search = LMPImages.ProgramUserChanged.ToString();

                            // The node key PROGRAMUSER_ID plus UserID is what the key getters and
                            // SetUserInTree later strip or search for.
                            nodeProgramUser = nodeDomain.Nodes.Add(PROGRAMUSER_ID + UserObj.UserID, UserObj.UserName, _search, _search);
                            if (!String.IsNullOrWhiteSpace(_TargetSearch) && (UserObj.UserName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)) nodeProgramUser.BackColor = UIAPIAgent.SEARCH_HIT;
                            // Assigned lists are added in ItemName order, and a list for which
                            // GetListNode returns null gets no child node.
                            foreach (BaseObjectClass lstPublicGroup in from ord in UserObj.AssignedLists orderby ord.ItemName select ord)
                            {
                                nodeGroup = GetListNode(lstPublicGroup.Identifier, lstPublicGroup.TypeOfChange, false);
                                if (nodeGroup != null) nodeProgramUser.Nodes.Add(nodeGroup);
                            }

                            // While a search is active, a user whose name does not match is
                            // dropped only if it has no list children; for the search "lab", user
                            // "Smith" with no lists is removed, but "Smith" with one list node
                            // stays.
                            if (!String.IsNullOrWhiteSpace(_TargetSearch) && (UserObj.UserName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) < 0) && (nodeProgramUser.Nodes.Count == 0))
                            {
                                nodeProgramUser.Remove();
                            }
                        }
                    }
                }

                // A second pass removes top-level domain nodes that have no users left and whose
                // own text does not match the search.
                if (!String.IsNullOrWhiteSpace(_TargetSearch))
                {
                    // The loop runs backwards so that removing a node does not shift the indexes
                    // still to be visited.
                    for (Int32 i = userTree.TreeViewNodes.Count - 1; i >= 0; i--)
                    {
                        if ((userTree.TreeViewNodes[i].Nodes.Count == 0) && (userTree.TreeViewNodes[i].Text.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) < 0))
                        {
                            userTree.TreeViewNodes[i].Remove();
                        }
                    }
                }

                userTree.TreeviewExpandAll();

                tvh.RestoreTreeNodeCollection(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreeViewInstance);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                userTree.TreeviewEndUpdate();
                userTree.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks licensed user count for actual user count
        /// </summary>
        private Boolean CanAddUser()
        {
            try
            {
                // The count includes new and changed users and leaves out only soft-deleted ones.
                Int32 userCnt = (from fi in StaticFunctions.DataAccess.ProgramUsers.Values
                                 where fi.TypeOfChange != ChangeTypes.IsDeleted
                                 select fi).Count();

                // The comparison is strict, so with 10 licensed users and 10 active users no
                // further user can be added.
                return (userCnt < StaticFunctions.LicensedUsers);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            // After an exception the method returns false, which blocks adding a user.
            return false;
        }

        /// <summary>
        /// Deletes ProgramUser
        /// </summary>
        private void DeleteProgramUser()
        {
            try
            {
                // The user is resolved from the selection, where a list node resolves to its
                // parent and a printer node to its grandparent.
                TreeNode nodeSelected = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
                if (IsListNode(nodeSelected)) nodeSelected = nodeSelected.Parent;
                if (IsPrinterNode(nodeSelected)) nodeSelected = nodeSelected.Parent.Parent;

                if (!IsUserNode(nodeSelected)) return;

                ProgramUser User = StaticFunctions.DataAccess.ProgramUsers[nodeSelected.Name.Replace(PROGRAMUSER_ID, String.Empty)];
                // Any answer other than Yes leaves the user untouched.
                if (MessageBox.Show(String.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageQuestionDelete"), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("ProgramUser"), User.UserName),
                                    StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

                // This is a soft delete: the entry stays in the dictionary, is hidden by
                // BuildUserTree and no longer counts against the license.
                User.TypeOfChange = ChangeTypes.IsDeleted;
                User.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                BuildUserTree();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Deletes assigned List from ProgramUser
        /// </summary>
        /// <param name="User">ProgramUser</param>
        /// <param name="ListID">FavoriteList</param>
        /// <returns></returns>
        private Boolean DeleteFavoriteListFromUser(ProgramUser User, String ListID)
        {
            try
            {
                // The list is matched by an exact, case-sensitive comparison of identifiers.
                BaseObjectClass lstAssigned = User.AssignedLists.FirstOrDefault(fi => fi.Identifier == ListID);
                // A list that is not assigned counts as removed, so the method returns success.
                if (lstAssigned == null) return true;
                
                // The assignment is only marked deleted and is not removed from AssignedLists.
                lstAssigned.TypeOfChange = ChangeTypes.IsDeleted;

                // A new user stays IsNew, and only users that already exist are switched to
                // IsChanged.
                if (User.TypeOfChange != ChangeTypes.IsNew)
                    User.TypeOfChange = ChangeTypes.IsChanged;

                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            // False is returned only when an exception was caught.
            return false;
        }

        /// <summary>
        /// Edits ProgramUser with data of selected object
        /// </summary>
        /// <param name="NewUser">If false, the user edit form is opened containing the data of the selected user station</param>
        private void EditProgramUser(Boolean NewUser)
        {
            try
            {
                using (ProgramUserEdit frmUserEdit = new ProgramUserEdit())
                {
                    // The edit form receives all access accounts, whether it opens for a new user
                    // or an existing one.
                    frmUserEdit.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings, StaticFunctions.Access2API.AccessAccountsOperations.GetAllAccessAccounts());

                    if (!NewUser)
                    {
                        TreeNode nodeSelected = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
                        if (IsListNode(nodeSelected)) nodeSelected = nodeSelected.Parent;
                        if (IsPrinterNode(nodeSelected)) nodeSelected = nodeSelected.Parent.Parent;

                        // Returning here leaves the using block, so the form is disposed without
                        // being shown.
                        if (!IsUserNode(nodeSelected)) return;

                        frmUserEdit.LoadUser(StaticFunctions.DataAccess.ProgramUsers[nodeSelected.Name.Replace(PROGRAMUSER_ID, String.Empty)]);
                    }
                    else
                    {
                        // For a new user, the license limit is checked before the dialog opens, so
                        // no input is collected once the limit is reached.
                        if (!CanAddUser())
                        {
                            MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageLicensedUserCountIsReached"),
                                            StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    if (frmUserEdit.ShowDialog() == DialogResult.OK)
                    {
                        ProgramUser pu = frmUserEdit.GetUser();
                        // An existing UserID has its dictionary entry replaced by the edited
                        // object as a whole.
                        if (StaticFunctions.DataAccess.ProgramUsers.ContainsKey(pu.UserID))
                        {
                            StaticFunctions.DataAccess.ProgramUsers[pu.UserID] = pu;
                        }
                        else
                        {
                            // An unknown UserID is first checked for a name and domain clash,
                            // case-insensitively and including soft-deleted users; an existing
                            // "jdoe" in "CORP" blocks a new "JDoe" in "corp".
                            ProgramUser userEntry = StaticFunctions.DataAccess.ProgramUsers.Values.FirstOrDefault(fi => String.Compare(fi.UserName, pu.UserName, true) == 0 && String.Compare(fi.Domain, pu.Domain, true) == 0); 
                            if (userEntry != null)
                            {
                                MessageBox.Show(String.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageNameIsInUse"), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("ProgramUser"), pu.UserName),
                                                StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            StaticFunctions.DataAccess.ProgramUsers.Add(pu.UserID, pu);
                        }

                        // The tree is rebuilt before the user is selected, because SetUserInTree
                        // searches the rebuilt nodes; a user hidden by the active search is not
                        // selected.
                        BuildUserTree();
                        SetUserInTree(pu.UserID);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Assigns FavoriteList to ProgramUser if the selected node is a ProgramUser node
        /// </summary>
        /// <param name="List">FavoriteList</param>
        private void FavoriteList2User(FavoriteList List)
        {
            // Only a selected user node itself qualifies here, not a list or printer node below
            // it.
            if (!IsUserNode()) return;

            ProgramUser User = null;
            // ContainsKey guards the indexer, so an unknown key leaves User null and the method
            // returns.
            if (StaticFunctions.DataAccess.ProgramUsers.ContainsKey(GetUserKeyFromNode())) User = StaticFunctions.DataAccess.ProgramUsers[GetUserKeyFromNode()];
            if (User == null) return;

            AddFavoriteList2User(User, List);

            BuildUserTree();
        }

        /// <summary>
        /// Get userID from selected node in user tree
        /// </summary>
        /// <returns>ProgramUser</returns>
        private String GetUserKeyFromNode()
        {
            // Returns an empty string when the selection is not a user node.
            if (!IsUserNode()) return String.Empty;

            return GetUserKeyFromNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode);
        }

        /// <summary>
        /// Get userID from from parameter node in user tree
        /// </summary>
        /// <param name="SelectedNode">TreeNode</param>
        /// <returns>ProgramUser</returns>
        private String GetUserKeyFromNode(TreeNode SelectedNode)
        {
            if (!IsUserNode(SelectedNode)) return String.Empty;

            // The user key is the node name with the PROGRAMUSER_ID prefix removed.
            return SelectedNode.Name.Replace(PROGRAMUSER_ID, String.Empty);
        }

        /// <summary>
        /// Get userID from selected node in user tree
        /// </summary>
        /// <returns>ProgramUser</returns>
        private String GetUserKeyFromListNode()
        {
            // Returns an empty string when the selection is not a list node in the user tree.
            if (!IsListNodeUserTree()) return string.Empty;

            return GetUserKeyFromListNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode);
        }

        /// <summary>
        /// Get userID from parameter node in user tree
        /// </summary>
        /// <param name="SelectedNode"></param>
        private String GetUserKeyFromListNode(TreeNode SelectedNode)
        {
            if (!IsListNode(SelectedNode)) return string.Empty;

            // A list node's parent is taken to be its user node, and the user key comes from that
            // parent's name.
            return SelectedNode.Parent.Name.Replace(PROGRAMUSER_ID, String.Empty);
        }

        /// <summary>
        /// Filters users by the current tree search text, matching UserName only,
        /// case-insensitively, as a substring.
        /// </summary>
        private List<ProgramUser> GetUserSearchResult(List<ProgramUser> UserList)
        {
            // A null list, or no active search, returns the same list instance unchanged.
            if (UserList == null || string.IsNullOrWhiteSpace(this._TargetSearch)) return UserList;

            List<ProgramUser> foundUsers = new List<ProgramUser>();
            try
            {
                foreach (ProgramUser user in UserList)
                {
                    if (!String.IsNullOrWhiteSpace(_TargetSearch) && (user.UserName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)) foundUsers.Add(user);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            // After an exception, the matches collected so far are returned.
            return foundUsers;
        }

        /// <summary>
        /// Returns true, if parameter node is a domain node
        /// </summary>
        /// <param name="SelectedNode">TreeNode</param>
        /// <returns>true, if node is Domain node</returns>
        internal Boolean IsDomainNode(TreeNode SelectedNode)
        {
            try
            {
                // A null node, or one with a blank name, is never a domain node.
                if ((SelectedNode == null) || (String.IsNullOrWhiteSpace(SelectedNode.Name))) return false;

                return SelectedNode.Name.StartsWith(DOMAIN_ID);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return false;
        }

        /// <summary>
        /// Returns true, if selected node is a user node
        /// </summary>
        /// <returns>true, if node is User node</returns>
        internal Boolean IsUserNode()
        {
            // Applies the user-node test to the current selection of the user tree.
            return IsUserNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode);
        }

        /// <summary>
        /// Returns true, if parameter node is a user node
        /// </summary>
        /// <param name="SelectedNode">TreeNode</param>
        /// <returns>true, if node is User node</returns>
        private Boolean IsUserNode(TreeNode SelectedNode)
        {
            try
            {
                // A null node, or one with a blank name, is never a user node.
                if ((SelectedNode == null) || (String.IsNullOrWhiteSpace(SelectedNode.Name))) return false;

                return SelectedNode.Name.StartsWith(PROGRAMUSER_ID);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return false;
        }

        /// <summary>
        /// Selects DoubleClicked User
        /// </summary>
        internal void ProgramUser_DoubleClicked(object sender, ProgramUserDoubleClickedEventArgs pue)
        {
            // Selects and focuses the tree node of the user double-clicked in the user list.
            SetUserInTree(pue.SelectedUser.UserID);
        }

        /// <summary>
        /// Deletes favorite list from selected user
        /// </summary>
        private void FavoriteListRemoveFromUser(String ListID)
        {
            TreeNode selectedNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
            // A selected printer node is replaced by its parent list node, and anything other than
            // a list node then ends the call.
            if (IsPrinterNode(selectedNode)) selectedNode = selectedNode.Parent;
            if (!IsListNode(selectedNode)) return;

            ProgramUser User = null;
            // The user is found through the list node's parent, and ContainsKey guards the
            // indexer.
            if (StaticFunctions.DataAccess.ProgramUsers.ContainsKey(GetUserKeyFromListNode(selectedNode))) User = StaticFunctions.DataAccess.ProgramUsers[GetUserKeyFromListNode(selectedNode)];

            if (User == null) return;

            // The list removed is the one named by ListID, which is not checked against the
            // selected list node.
            DeleteFavoriteListFromUser(User, ListID);

            BuildUserTree();
        }

        /// <summary>
        /// Select user with parameter user
        /// </summary>
        /// <param name="UserID">ID of the user to select</param>
        private void SetUserInTree(String UserID)
        {
            try
            {
                // The search covers every tree level, and only the first match is selected and
                // focused; no match leaves the selection unchanged.
                TreeNode[] nodeUser = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreeViewNodes.Find(PROGRAMUSER_ID + UserID, true);
                if ((nodeUser != null) && (nodeUser.Count() > 0))
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode = nodeUser[0];
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.Focus();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Shows property window for selected node
        /// </summary>
        private void ShowUserSelectedNodeProperties()
        {
            try
            {
                TreeNode NodeSelected = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
                // The node kinds are tested in order: domain, user, list, printer; the first that
                // matches shows one dialog and returns.
                if (IsDomainNode(NodeSelected))
                {
                    // A domain has no stored object, so a temporary one is built from the node's
                    // text and tooltip and typed as ADGroup.
                    BaseObjectClass obj = new BaseObjectClass();
                    obj.ItemName = NodeSelected.Text;
                    obj.Description = NodeSelected.ToolTipText;
                    obj.MyType = JalteRix.LMP.Common.ItemTypes.ADGroup;

                    DisplayBaseObjectProperties dsp = new DisplayBaseObjectProperties(obj, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }

                if (IsUserNode(NodeSelected))
                {
                    // A user node with no dictionary entry shows nothing.
                    if (!StaticFunctions.DataAccess.ProgramUsers.ContainsKey(NodeSelected.Name.Replace(PROGRAMUSER_ID, String.Empty))) return;

                    DisplayProgramUserProperties dsp = new DisplayProgramUserProperties(StaticFunctions.DataAccess.ProgramUsers[NodeSelected.Name.Replace(PROGRAMUSER_ID, String.Empty)], StaticFunctions.Access2API.Resources.CommonStrings, StaticFunctions.Access2API.Resources.UILanguages);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }

                if (IsListNodeUserTree())
                {
                    // The list is looked up case-insensitively by identifier, and
                    // GetListKeyFromUserTreeView is called once for each list compared.
                    FavoriteList lstSelected = StaticFunctions.DataAccess.PublicFavoriteLists.Values.FirstOrDefault(fi => String.Compare(fi.Identifier, GetListKeyFromUserTreeView(), true) == 0);
                    if (lstSelected == null) return;

                    DisplayFavoriteListProperties dsp = new DisplayFavoriteListProperties(lstSelected, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }

                if (IsPrinterNodeUserTree())
                {
                    // The printer is looked up case-insensitively by identifier, and
                    // GetPrinterKeyFromUserTreeNode is called once for each printer compared.
                    PrinterObject po = StaticFunctions.DataAccess.PrinterObjects.Values.FirstOrDefault(fi => String.Compare(fi.Identifier, GetPrinterKeyFromUserTreeNode(), true) == 0);
                    if (po == null) return;

                    DisplayPrinterProperties dsp = new DisplayPrinterProperties(po, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Shows property window for selected item
        /// </summary>
        private void ShowUserSelectedListItemProperties()
        {
            try
            {
                TreeNode NodeSelected = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;

                // The dialog describes the first item selected in the neighbouring list or table,
                // picked by the kind of tree node selected, while the dialog title is still the
                // tree node's text; with a domain node selected, it shows the first selected user
                // in the program user list.
                if (IsDomainNode(NodeSelected))
                {
                    List<ProgramUser> lstUser = StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ProgramUserList.GetSelectedUser();
                    if (lstUser == null || lstUser.Count == 0) return;

                    ProgramUser UserObj = lstUser[0];
                    if (!StaticFunctions.DataAccess.ProgramUsers.ContainsKey(UserObj.UserID)) return;

                    DisplayProgramUserProperties dsp = new DisplayProgramUserProperties(StaticFunctions.DataAccess.ProgramUsers[UserObj.UserID], StaticFunctions.Access2API.Resources.CommonStrings, StaticFunctions.Access2API.Resources.UILanguages);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }

                if (IsUserNode(NodeSelected))
                {
                    // With a user node selected, the first selected object in the common table is
                    // shown, but only if it is a public favorite list.
                    List<BaseObjectClass> lstPublicList = StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.GetSelectedObjects();
                    if (lstPublicList == null || lstPublicList.Count == 0) return;

                    BaseObjectClass ListObj = lstPublicList[0];
                    if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(ListObj.Identifier)) return;

                    DisplayFavoriteListProperties dsp = new DisplayFavoriteListProperties(StaticFunctions.DataAccess.PublicFavoriteLists[ListObj.Identifier], StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }

                if (IsListNodeUserTree())
                {
                    // With a list node selected, the first selected target printer is shown
                    // directly, without a dictionary lookup.
                    List<PrinterObject> lstPrinter = StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable.GetSelectedPrinter();
                    if (lstPrinter == null || lstPrinter.Count == 0) return;

                    PrinterObject PrinterObj = lstPrinter[0];

                    DisplayPrinterProperties dsp = new DisplayPrinterProperties(PrinterObj, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dsp, NodeSelected.Text);
                    return;
                }

                // A selected printer node shows no dialog.
                if (IsPrinterNodeUserTree()) return;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion event handling
    }
}
