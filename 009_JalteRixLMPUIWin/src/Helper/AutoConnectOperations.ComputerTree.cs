/*
 * Rebuilds and edits the auto-connect computer tree in the main form and maps its selected nodes
 * back to computers and infrastructure objects. BuildComputerTree clears the tree, adds a root and
 * a folder for unassigned machines, hangs the infrastructure objects under the root, places each
 * computer under its parent object or that folder, and then prunes and highlights nodes for the
 * current search text. Node roles are told apart only by name prefixes, and the key-extraction
 * helpers strip those prefixes back off. The edit, delete and list-assignment actions change the
 * computer collection in StaticFunctions.DataAccess and then call BuildComputerTree, so the tree
 * always reflects the in-memory data.
 */
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.UIControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
    internal partial class AutoConnectOperations
    {
        private void BuildComputerTree()
        {
            ASViewTree ComputerTreeview;

            ComputerTreeview = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree;

            try
            {
                // Clearing _infObjects here drops entries from the previous build before
                // LoadInfrastructureChilds walks the current infrastructure objects;
                // CanObjectContainsComputers and FillInfrastructureObjectComputersInList read this
                // map later.
                _infObjects.Clear();

                TreeViewHelper th = new TreeViewHelper();
                TreeNode tn, tnAssigned, parentNode, tn_list;

                //Computers
                string OpenFolder = LMPImages.RootDefault.ToString();
                // The wait cursor and the begin-update call are undone in the finally block, so
                // they are reset even when building throws and the error is only logged.
                ComputerTreeview.Cursor = Cursors.WaitCursor;
                ComputerTreeview.TreeviewBeginUpdate();
                ComputerTreeview.TreeviewClearBuffer();
                // This call runs while the old nodes still exist, before they are cleared;
                // RestoreTreeNodeCollection is called with the same tree only after the new nodes
                // are complete.
                th.NoticeTreeNodeCollection(ComputerTreeview.TreeViewInstance);
                ComputerTreeview.TreeViewNodes.Clear();
                //--- Main root Node ---
                tn = ComputerTreeview.TreeViewNodes.Add("RTµ0", StaticFunctions.GetRootItemName(), OpenFolder, OpenFolder);
                // Computers with no parent, or with a parent object that has no node, end up under
                // this folder. Its name prefix is what IsNotAssignedComputersNode tests.
                tnAssigned = tn.Nodes.Add(ORGANIZATION_FOLDER_ID, StaticFunctions.Access2API.Resources.WinUIStrings.GetString("NotAssignedMachines"), LMPImages.FolderDefault.ToString(), LMPImages.FolderDefault.ToString());

                //Images
                SortedDictionary<string, Image> UsedImageList = new SortedDictionary<string, Image>();
                if (StaticFunctions.DataAccess.InfrastructureObjects != null)
                {
                    LoadInfrastructureChilds(tn, StaticFunctions.DataAccess.InfrastructureObjects.Values.ToList(), UsedImageList);
                    foreach (KeyValuePair<string, Image> kvp in UsedImageList)
                    {
                        // Keys that the tree already holds are skipped, so repeated rebuilds do
                        // not add an image twice. New images are stored as clones rather than as
                        // the shared instance.
                        if (!ComputerTreeview.TreenodeImages.ContainsKey(kvp.Key))
                        {
                            ComputerTreeview.TreenodeImages.Add(kvp.Key, (Image)kvp.Value.Clone());
                        }
                    }
                }


                //--- Rechner-Knoten ------------------------
                string myimage;
                if (StaticFunctions.DataAccess.Computers != null)
                {
                    // Computers are added in ItemName order, so siblings under each parent appear
                    // sorted by name.
                    foreach (Computer co in StaticFunctions.DataAccess.Computers.Values.OrderBy(dc => dc.ItemName))
                    {
                        if (co.TypeOfChange != ChangeTypes.IsDeleted)
                        {
                            myimage = LMPImages.MachineDefault.ToString();
                            // Any state other than UnChanged, such as IsNew or IsChanged, gets the
                            // changed-machine image. Deleted computers have already been skipped
                            // and get no node at all.
                            if (co.TypeOfChange != ChangeTypes.UnChanged)
                            {
                                myimage = LMPImages.MachineChanged.ToString();
                            }

                            if (String.IsNullOrWhiteSpace(co.ParentIdentifier))
                            {
                                parentNode = tnAssigned;
                            }
                            else
                            {
                                // Find with searchAllChildren set searches the whole subtree by
                                // node name, so a computer can attach to an object at any depth.
                                // When several nodes match, the first one is used.
                                TreeNode[] foundNodes = tn.Nodes.Find("IOµ" + co.ParentIdentifier, true);
                                if (foundNodes != null && foundNodes.Length > 0)
                                {
                                    parentNode = foundNodes[0];
                                }
                                else
                                {
                                    parentNode = tnAssigned;
                                }
                            }
                            tn_list = parentNode.Nodes.Add(COMPUTER_ID + co.Identifier, co.ItemName, myimage, myimage);
                            tn_list.ToolTipText = co.Description;
                            // When a search is active, a direct hit on the name or description is
                            // highlighted here. CheckNodes later applies the same test to the rest
                            // of the tree.
                            if (!String.IsNullOrWhiteSpace(this._TargetSearch))
                            {
                                if (co.ItemName.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                        co.Description.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    tn_list.BackColor = UIAPIAgent.SEARCH_HIT;
                                }
                            }

                            //############ Printers und List Hier im Baum anzeigen ##############

                            TreeNode tn_files;
                            foreach (BaseObjectClass FavList in co.AssignedLists.OrderBy(ord => ord.ItemName))
                            {
                                // GetListNode may return null. In that case the list gets no node,
                                // and it also does not count as a child in the pruning test below.
                                tn_files = GetListNode(FavList.Identifier, FavList.TypeOfChange, false);
                                if (tn_files != null)
                                {
                                    tn_list.Nodes.Add(tn_files);
                                }
                            }

                            // A computer is dropped during a search only when its name and
                            // description both miss and no list node was attached. A computer with
                            // assigned lists therefore stays, and CheckNodes then judges its list
                            // children.
                            if (!String.IsNullOrWhiteSpace(this._TargetSearch) &&
                                co.ItemName.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) < 0 &&
                                tn_list.Nodes.Count == 0 &&
                                co.Description.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) < 0)
                            {
                                tn_list.Remove();
                            }
                        }
                    }
                }
                // Pruning runs over the root's children, so the root node itself is never removed.
                if (!String.IsNullOrWhiteSpace(this._TargetSearch))
                {
                    CheckNodes(tn.Nodes);
                }
                tn.ExpandAll();
                th.RestoreTreeNodeCollection(ComputerTreeview.TreeViewInstance);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                ComputerTreeview.TreeviewEndUpdate();
                ComputerTreeview.Cursor = Cursors.Default;
            }
        }

        internal bool CanObjectContainsComputers()
        {
            // Tests the node that is currently selected in the computer tree.
            return CanObjectContainsComputers(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
        }

        private bool CanObjectContainsComputers(TreeNode SelectedNode)
        {
            try
            {
                // The node passes only when three conditions all hold: it is an
                // infrastructure-object node, its identifier is present in _infObjects from the
                // last build, and its object type is known and flagged CanContainsComputer. Any
                // other case, including an exception, yields false.
                Dictionary<ItemTypes, InfrastructureObjectType> InfObjectTypes = StaticFunctions.Access2API.InfrastructureOperations.GetInfrastructureObjectTypes();
                if (IsInfrastructureObjectNode(SelectedNode) &&
                    _infObjects.ContainsKey(SelectedNode.Name.Replace("IOµ", string.Empty)))
                {
                    InfrastructureObject infObject = _infObjects[SelectedNode.Name.Replace("IOµ", string.Empty)];
                    if (InfObjectTypes.ContainsKey(infObject.MyType) && InfObjectTypes[infObject.MyType].CanContainsComputer)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        private void CheckNodes(TreeNodeCollection Nodes)
        {
            // Indexes are collected during the loop and removed afterwards, because removing nodes
            // while a foreach enumerates the same collection would disturb the enumeration.
            List<int> RemoveNodeIndexes = new List<int>();

            foreach (TreeNode tn1 in Nodes)
            {
                if (tn1.Nodes.Count > 0)
                {
                    // Children are pruned first, so a folder whose matching descendants are all
                    // gone becomes a leaf and can be removed in the same pass. Example: a folder
                    // holding one non-matching computer with no lists loses that computer, then
                    // has zero children, and is removed itself unless its own text or tooltip
                    // matches.
                    CheckNodes(tn1.Nodes);
                }
                if (IsNotAssignedComputersNode(tn1))
                {
                    // The not-assigned folder itself is never removed; later siblings in this
                    // collection are still processed.
                    continue;
                }

                // A node is removed only if it has no children left and neither its text nor its
                // tooltip contains the search text. Because the test is case-insensitive,
                // searching "pc" keeps "PC-01".
                if (tn1.Nodes.Count == 0 &&
                        tn1.Text.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) < 0 &&
                        tn1.ToolTipText.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    RemoveNodeIndexes.Add(tn1.Index);
                }
                // Any node that matches is highlighted, whether or not it has children.
                if (tn1.Text.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0 ||
                        tn1.ToolTipText.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    tn1.BackColor = UIAPIAgent.SEARCH_HIT;
                }
            }
            //Ungrad handeln um von hinten nach vorne alles zu löschen
            RemoveNodeIndexes.Sort();
            // Removing from the highest index down keeps the lower indexes valid. Example: with
            // indexes 1 and 3, removing 1 first would shift the old node 3 to index 2.
            RemoveNodeIndexes.Reverse();

            foreach (int i in RemoveNodeIndexes)
            {
                Nodes.RemoveAt(i);
            }
        }

        private void DeleteComputer()
        {
            try
            {
                //--- Get Selected Computer ---
                TreeNode SelectedNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;
                // A list node sits directly under a computer node and a printer node sits under a
                // list node, so these steps walk up to the owning computer. Once the list step has
                // moved up, the printer test no longer matches.
                if (IsListNode(SelectedNode))
                {
                    SelectedNode = SelectedNode.Parent;
                }
                if (IsPrinterNode(SelectedNode))
                {
                    SelectedNode = SelectedNode.Parent.Parent;
                }
                if (!IsComputerNode(SelectedNode))
                {
                    return;
                }

                // The indexer throws if no computer has this key; the exception is caught below
                // and logged, and nothing is deleted.
                Computer SelectedComputer = StaticFunctions.DataAccess.Computers[SelectedNode.Name.Replace(COMPUTER_ID, string.Empty)];

                if (MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageQuestionDelete"),
                StaticFunctions.Access2API.Resources.WinUIStrings.GetString("Computer"), SelectedComputer.ItemName),
                StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                // The computer is only marked as deleted and is kept in the collection. The
                // rebuild below skips deleted computers, which hides it from the tree.
                SelectedComputer.TypeOfChange = ChangeTypes.IsDeleted;
                SelectedComputer.ModifiedBy = StaticFunctions.CurrentUser.LogName;

                BuildComputerTree();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private bool DeleteFavoriteListFromComputer(Computer Computer, string ListID)
        {
            BaseObjectClass FavList;
            try
            {

                // Identifiers are compared with ==, which is case-sensitive. When no list matches,
                // the method returns false and changes nothing.
                FavList = Computer.AssignedLists.FirstOrDefault(fi => fi.Identifier == ListID);
                if (FavList == null)
                {
                    return false;
                }
                FavList.TypeOfChange = ChangeTypes.IsDeleted;
                // A computer that is still IsNew keeps that state; any other computer becomes
                // IsChanged, so the removal of the list counts as a change to it.
                if (Computer.TypeOfChange != ChangeTypes.IsNew)
                {
                    Computer.TypeOfChange = ChangeTypes.IsChanged;
                }

                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        private void EditComputer(bool NewComputer)
        {
            try
            {
                // This fresh computer with a new key is used as-is when creating. When editing an
                // existing computer, it is replaced by the stored one.
                Computer SelectedComputer = new Computer();
                SelectedComputer.CreateKey();
                TreeNode SelectedNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;

                //--- Get Selected Computer or Parent Node ---
                if (!NewComputer)
                {
                    if (IsListNode(SelectedNode))
                    {
                        SelectedNode = SelectedNode.Parent;
                    }
                    if (IsPrinterNode(SelectedNode))
                    {
                        SelectedNode = SelectedNode.Parent.Parent;
                    }
                    if (!IsComputerNode(SelectedNode))
                    {
                        return;
                    }

                    SelectedComputer = StaticFunctions.DataAccess.Computers[SelectedNode.Name.Replace(COMPUTER_ID, string.Empty)];
                }
                else if (!IsRootNode(SelectedNode) &&
                    !IsNotAssignedComputersNode())
                {
                    if (!CanObjectContainsComputers(SelectedNode))
                    {
                        return;
                    }
                    SelectedComputer.ParentIdentifier = SelectedNode.Name.Replace("IOµ", string.Empty);
                }

                string NameIsInUseFromComputerType = string.Empty;
                using (ComputerEdit ce = new ComputerEdit())
                {
                    // The dialog works on a copy, so cancelling leaves the stored computer
                    // untouched.
                    ce.Initialize(SelectedComputer.Copy(), StaticFunctions.Access2API.Resources.WinUIStrings);
                    bool ready = false;
                    // The dialog is shown again after each name conflict. The loop ends only on a
                    // successful save or when the dialog does not return OK.
                    while (!ready)
                    {
                        if (ce.ShowDialog() == DialogResult.OK)
                        {
                            Computer tmpComp = ce.GetComputer;

                            // The NetBIOS name is compared case-insensitively against every other
                            // computer and excludes the one with the same identifier, so saving an
                            // unchanged name does not conflict with itself. Deleted computers are
                            // still included in this check.
                            Computer alreadyExisting1 = StaticFunctions.DataAccess.Computers.Values.
                                FirstOrDefault(fi => string.Compare(fi.NetbiosName, tmpComp.NetbiosName, true) == 0 &&
                                string.Compare(fi.Identifier, tmpComp.Identifier, true) != 0);
                            if (alreadyExisting1 == null)
                            {
                                // The FQDN is checked only when no NetBIOS conflict was found and
                                // the FQDN is not blank.
                                if (!string.IsNullOrWhiteSpace(tmpComp.FQDN))
                                {
                                    alreadyExisting1 = StaticFunctions.DataAccess.Computers.Values.
                                        FirstOrDefault(fi => string.Compare(fi.FQDN, tmpComp.FQDN, true) == 0 &&
                                        string.Compare(fi.Identifier, tmpComp.Identifier, true) != 0);
                                }
                            }
                            else
                            {
                                NameIsInUseFromComputerType = alreadyExisting1.NetbiosName;
                                ce.SelectNetbios();
                            }

                            if (alreadyExisting1 != null)
                            {
                                //Name ist vorhanden
                                if (string.IsNullOrWhiteSpace(NameIsInUseFromComputerType))
                                {
                                    NameIsInUseFromComputerType = alreadyExisting1.FQDN;
                                    ce.SelectFQDN();
                                }

                                MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageNameIsInUse"),
                            StaticFunctions.Access2API.Resources.WinUIStrings.GetString("Computer"), NameIsInUseFromComputerType),
                                                StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                tmpComp.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                                // An existing entry is replaced by the dialog's computer object
                                // itself, while a new entry is stored as a copy of it.
                                if (StaticFunctions.DataAccess.Computers.ContainsKey(tmpComp.Identifier))
                                {
                                    StaticFunctions.DataAccess.Computers[tmpComp.Identifier] = tmpComp;
                                }
                                else
                                {
                                    StaticFunctions.DataAccess.Computers.Add(tmpComp.Identifier, tmpComp.Copy());
                                }
                                BuildComputerTree();
                                // The node to select is looked up by the identifier of the
                                // computer that the edit started from, after the rebuild has
                                // created the new nodes.
                                SetComputerInTree(SelectedComputer.Identifier);
                                ready = true;
                            }
                        }
                        else
                        {
                            ready = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        private void FavoriteList2Computer(FavoriteList List)
        {
            try
            {
                // A favorite list can only be assigned when a computer node is selected; for any
                // other node, or when no stored computer has that key, nothing happens.
                if (!IsComputerNode())
                {
                    return;
                }

                Computer cmp = null;
                if (StaticFunctions.DataAccess.Computers.ContainsKey(GetComputerKeyFromNode()))
                {
                    cmp = StaticFunctions.DataAccess.Computers[GetComputerKeyFromNode()];
                }
                if (cmp == null)
                {
                    return;
                }
                AddFavoriteList2Computer(cmp, List);
                BuildComputerTree();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void FavoriteListRemoveFromComputer(string ListID)
        {
            TreeNode Node = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;

            // When a printer node is selected, the method moves up to the list node that holds it.
            // A list ID is then removed only when the node is a list node, whose parent names the
            // computer.
            if (IsPrinterNode(Node))
            {
                Node = Node.Parent;
            }
            if (!IsListNode(Node))
            {
                return;
            }
            Computer cmp = null;
            if (StaticFunctions.DataAccess.Computers.ContainsKey(GetComputerKeyFromListNode(Node)))
            {
                cmp = StaticFunctions.DataAccess.Computers[GetComputerKeyFromListNode(Node)];
            }

            if (cmp == null)
            {
                return;
            }
            // The rebuild runs even when the list was not found on the computer.
            DeleteFavoriteListFromComputer(cmp, ListID);
            BuildComputerTree();
        }

        /// <summary>
        /// Recursively gathers every non-deleted computer under an object and all its descendants
        /// into List2Fill. The parent identifiers are matched case-insensitively, and keys already
        /// present are skipped. Example: for object A with child B, A's computers are added first
        /// and then B's.
        /// </summary>
        private void FillInfrastructureObjectComputersInList(Dictionary<string, Computer> List2Fill, string ObjectID)
        {
            foreach (Computer computer in
                StaticFunctions.DataAccess.Computers.Values.Where(wh =>
                                                                    string.Compare(wh.ParentIdentifier, ObjectID, true) == 0 &&
                                                                    wh.TypeOfChange != ChangeTypes.IsDeleted))
            {
                if (!List2Fill.ContainsKey(computer.Identifier))
                {
                    List2Fill.Add(computer.Identifier, computer);
                }
            }

            // Child objects come only from _infObjects, which BuildComputerTree fills. An
            // identifier that is missing there contributes only its direct computers.
            if (!_infObjects.ContainsKey(ObjectID))
            {
                return;
            }
            foreach (InfrastructureObject childObjects in _infObjects[ObjectID].Childs)
            {
                FillInfrastructureObjectComputersInList(List2Fill, childObjects.Identifier);
            }
        }

        /// <summary>
        /// Returns an empty string unless the selected node is a computer node; otherwise returns
        /// the node name with the COMPUTER_ID prefix removed.
        /// </summary>
        private string GetComputerKeyFromNode()
        {
            if (!IsComputerNode())
            {
                return string.Empty;
            }
            return GetComputerKeyFromNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
        }

        private string GetComputerKeyFromNode(TreeNode SelectedNode)
        {
            if (!IsComputerNode(SelectedNode))
            {
                return string.Empty;
            }
            return SelectedNode.Name.Replace(COMPUTER_ID, string.Empty);
        }

        /// <summary>
        /// The key comes from the list node's parent, which is the computer node it hangs under.
        /// </summary>
        private string GetComputerKeyFromListNode(TreeNode SelectedNode)
        {
            if (!IsListNode(SelectedNode))
            {
                return string.Empty;
            }
            return SelectedNode.Parent.Name.Replace(COMPUTER_ID, string.Empty);
        }

        private List<Computer> GetComputerSearchResult(List<Computer> ComputerList)
        {
            // With no search text, or with a null list, the same list instance is returned
            // unfiltered. Otherwise a new list is built with only the computers whose name or
            // description contains the text.
            if (ComputerList == null || String.IsNullOrWhiteSpace(_TargetSearch))
            {
                return ComputerList;
            }
            List<Computer> resultList = new List<Computer>();
            try
            {
                foreach (Computer comp in ComputerList)
                {
                    if (!String.IsNullOrWhiteSpace(this._TargetSearch))
                    {
                        if (comp.ItemName.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                comp.Description.IndexOf(this._TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            resultList.Add(comp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            // If an exception is logged during the loop, the matches gathered up to that point are
            // returned.
            return resultList;
        }

        private string GetInfrastructureObjectKeyFromNode()
        {
            if (!IsInfrastructureObjectNode())
            {
                return string.Empty;
            }
            return GetInfrastructureObjectKeyFromNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
        }

        /// <summary>
        /// Returns an empty string for nodes that are not infrastructure-object nodes; otherwise
        /// returns the name with the "IOµ" prefix removed, which is the key used in _infObjects.
        /// </summary>
        private string GetInfrastructureObjectKeyFromNode(TreeNode SelectedNode)
        {
            if (!IsInfrastructureObjectNode(SelectedNode))
            {
                return string.Empty;
            }
            return SelectedNode.Name.Replace("IOµ", string.Empty);
        }

        /// <summary>
        /// Returns the key of the object that holds the computer. A computer under the unassigned
        /// folder yields an empty string, because that folder is not an infrastructure-object node.
        /// </summary>
        private string GetInfrastructureObjectKeyFromComputerNode(TreeNode SelectedNode)
        {
            if (!IsComputerNode(SelectedNode))
            {
                return string.Empty;
            }
            return GetInfrastructureObjectKeyFromNode(SelectedNode.Parent);
        }

        /// <summary>
        /// Returns false when nothing is selected or the selected node has a blank name; otherwise
        /// the check is passed on to the overload below.
        /// </summary>
        internal bool IsNotAssignedComputersNode()
        {
            try
            {
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode == null
                    || string.IsNullOrWhiteSpace(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode.Name))
                {
                    return false;
                }
                return IsNotAssignedComputersNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// A node belongs to the unassigned folder when its name starts with
        /// ORGANIZATION_FOLDER_ID. A null node or a blank name gives false.
        /// </summary>
        internal bool IsNotAssignedComputersNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null
                    || string.IsNullOrWhiteSpace(SelectedNode.Name))
                {
                    return false;
                }
                return SelectedNode.Name.StartsWith(ORGANIZATION_FOLDER_ID);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        internal bool IsComputerNode()
        {
            try
            {
                return IsComputerNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Computer nodes are recognised only by the COMPUTER_ID prefix on their name, the same
        /// prefix that BuildComputerTree puts in front of the computer identifier.
        /// </summary>
        private bool IsComputerNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null
                    || string.IsNullOrWhiteSpace(SelectedNode.Name))
                {
                    return false;
                }
                return SelectedNode.Name.StartsWith(COMPUTER_ID);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        internal bool IsInfrastructureObjectNode()
        {
            return IsInfrastructureObjectNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
        }

        /// <summary>
        /// Infrastructure-object nodes are recognised by the "IOµ" name prefix, which
        /// BuildComputerTree also uses when it looks up parent nodes by name.
        /// </summary>
        private bool IsInfrastructureObjectNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null
                    || string.IsNullOrWhiteSpace(SelectedNode.Name))
                {
                    return false;
                }
                return SelectedNode.Name.StartsWith("IOµ");
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }
    }
}
