/*
 * Supports the auto-connect screens' department and computer trees: filtering departments by a
 * search text, telling node kinds apart by their name prefixes, showing property dialogs, and
 * handling drag and drop on the computers tree. The code works on the main form's controls and the
 * shared data dictionaries in StaticFunctions.DataAccess. It edits objects in place and marks them
 * with ChangeTypes, then rebuilds the tree and reselects the affected node. Drag data is plain
 * text: the first line holds an item type and a source key separated by "|", and each later line
 * holds one item key. Every handler logs exceptions and does not rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using JalteRix.LMP.Classes;
using System.Windows.Forms;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.UI.Win.Helper
{
    internal partial class AutoConnectOperations
    {

        #region department search
        /// <summary>
        /// Returns departments whose ItemName or Description contains _TargetSearch, ignoring case;
        /// for example a search of "fin" matches an ItemName of "Finance". Only names and
        /// descriptions are compared, never identifiers.
        /// </summary>
        private List<Department> GetDepartmentsSearchResult(List<Department> DepartmentsList)
        {
            // With no list or a blank search text there is nothing to filter, so the caller gets
            // back the same list instance it passed in, or null.
            if (DepartmentsList == null || String.IsNullOrWhiteSpace(_TargetSearch))
            {
                return DepartmentsList;
            }
            // Matches go into a new list, so the input list is never changed.
            List<Department> result = new List<Department>();
            try
            {
                foreach (Department acDep in DepartmentsList)
                {
                    //filter only by names (not id)
                    if (!String.IsNullOrWhiteSpace(_TargetSearch))
                    {
                        if (acDep.ItemName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0 ||
                            acDep.Description.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                            result.Add(acDep);
                    }
                }
            }
            catch (Exception ex)
            {
                // If matching throws, the error is logged and the departments matched before the
                // failure are still returned.
                StaticFunctions.LogError(ex);
            }
            return result;
        }

        #endregion

        #region department node checks
        /// <summary>
        /// A node counts as the AD groups node when its Name starts with ADGROUPS_ID. A null node
        /// or a blank name gives false.
        /// </summary>
        internal bool IsADGroupsNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null || String.IsNullOrWhiteSpace(SelectedNode.Name))
                    return false;
                return SelectedNode.Name.StartsWith(ADGROUPS_ID);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Convenience overload that checks the node currently selected in the main form's
        /// departments tree.
        /// </summary>
        internal bool IsDepartmentNode()
        {
            return IsDepartmentNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode);
        }

        /// <summary>
        /// Department nodes are named DEPARTMENT_ID followed by the department key, so the prefix
        /// alone identifies them.
        /// </summary>
        private bool IsDepartmentNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null || String.IsNullOrWhiteSpace(SelectedNode.Name))
                    return false;
                return SelectedNode.Name.StartsWith(DEPARTMENT_ID);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        #endregion

        #region remove operations

        /// <summary>
        /// Removes the favorite list given by ListID from the department that owns the selected
        /// list node, then redraws the tree.
        /// </summary>
        private void FavoriteListRemoveFromDepartment(string ListID)
        {
            TreeNode nSelNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
            // When a printer under a list is selected, its parent list node is used, so removal
            // works from either level.
            if (IsPrinterNode(nSelNode))
                nSelNode = nSelNode.Parent;
            // Nothing is done unless the resolved node is a list node, because the department key
            // is read from that node.
            if (!IsListNode(nSelNode))
                return;

            Department nDep = null;
            // The department must exist in DataAccess.Departments. An unknown key ends the method
            // without changing anything.
            if (StaticFunctions.DataAccess.Departments.ContainsKey(GetDepartmentKeyFromListNode(nSelNode)))
                nDep = StaticFunctions.DataAccess.Departments[GetDepartmentKeyFromListNode(nSelNode)];
            if (nDep == null)
                return;

            DeleteFavoriteListFromDepartment(nDep, ListID);
            // The tree is rebuilt after the data change so the removed list no longer shows.
            BuildDepartmentTree();
        }

        #endregion

        #region department tree

        /// <summary>
        /// Handles a double-click on a department elsewhere in the UI by selecting that
        /// department's node in the tree.
        /// </summary>
        internal void Department_DoubleClicked(object sender, DepartmentDoubleClickedEventArgs dde)
        {
            SetDepartmentInTree(dde.SelectedDepartment.Identifier);
        }

        /// <summary>
        /// Finds the node named DEPARTMENT_ID plus DepID anywhere in the tree (searchAllChildren is
        /// true), selects the first match and focuses the tree. No match leaves the selection as it
        /// was.
        /// </summary>
        private void SetDepartmentInTree(string DepID)
        {
            try
            {
                TreeNode[] nFindNodes =
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreeViewNodes.Find(DEPARTMENT_ID + DepID, true);
                if (nFindNodes != null && nFindNodes.Count() > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode = nFindNodes[0];
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.Focus();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        /// <summary>
        /// Selects the AD groups node of a department: the department node is located first, then
        /// its direct children are searched for the key ADGROUPS_ID without recursion.
        /// </summary>
        private void SetDepartmentADGroupsNodeInTree(string DepID)
        {
            try
            {
                TreeNode[] nFindNodes =
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreeViewNodes.Find(DEPARTMENT_ID + DepID, true);
                if (nFindNodes != null && nFindNodes.Count() > 0)
                {
                    //find ad group node
                    nFindNodes = nFindNodes[0].Nodes.Find(ADGROUPS_ID, false);
                    if (nFindNodes != null && nFindNodes.Count() > 0)
                    {
                        StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode = nFindNodes[0];
                        StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Opens a properties dialog for the node selected in the departments tree. The checks run
        /// in a fixed order: root, AD groups, department, list, printer. The first matching kind
        /// wins and returns.
        /// </summary>
        private void ShowDepartmentSelectedNodeProperties()
        {
            try
            {
                TreeNode SelectedNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
                // Root and AD groups nodes have no backing data object, so a temporary
                // BaseObjectClass is filled from the node's text and tooltip and typed as RootItem
                // or Folder.
                if (IsRootNode(SelectedNode))
                {
                    BaseObjectClass b_RootObject = new BaseObjectClass();
                    b_RootObject.ItemName = SelectedNode.Text;
                    b_RootObject.Description = SelectedNode.ToolTipText;
                    b_RootObject.MyType = ItemTypes.RootItem;
                    DisplayBaseObjectProperties dboRootProps = new DisplayBaseObjectProperties(b_RootObject, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dboRootProps, SelectedNode.Text);
                    return;
                }
                if (IsADGroupsNode(SelectedNode))
                {
                    BaseObjectClass b_RootObject = new BaseObjectClass();
                    b_RootObject.ItemName = SelectedNode.Text;
                    b_RootObject.Description = SelectedNode.ToolTipText;
                    b_RootObject.MyType = ItemTypes.Folder;
                    DisplayBaseObjectProperties dboRootProps = new DisplayBaseObjectProperties(b_RootObject, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dboRootProps, SelectedNode.Text);
                    return;
                }
                if (IsDepartmentNode(SelectedNode))
                {
                    // The department key is the node name with DEPARTMENT_ID removed; a node named
                    // DEPARTMENT_ID followed by 42 gives the key 42. A key not found in
                    // Departments shows nothing.
                    if (!StaticFunctions.DataAccess.Departments.ContainsKey(SelectedNode.Name.Replace(DEPARTMENT_ID, String.Empty)))
                        return;
                    BaseObjectClass bde_obj = StaticFunctions.DataAccess.Departments[SelectedNode.Name.Replace(DEPARTMENT_ID, String.Empty)];


                    DisplayBaseObjectProperties dboProps = new DisplayBaseObjectProperties(
                        (BaseObjectClass)bde_obj, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dboProps, SelectedNode.Text);
                    return;
                }
				if (IsListNodeDepartmentTree()) {
					// The list is looked up by identifier with a case-insensitive compare, not by
					// dictionary key, so identifiers that differ only in case still match.
					var curFavListEnum = from f in StaticFunctions.DataAccess.PublicFavoriteLists.Values
					                     where string.Compare(f.Identifier, GetListKeyFromDepartmentTreeView(), true) ==
					                           0
					                     select f;
					FavoriteList curFavoriteList = curFavListEnum.FirstOrDefault<FavoriteList>();
					if (curFavoriteList == null)
						return;
					DisplayFavoriteListProperties dboProps = new DisplayFavoriteListProperties(curFavoriteList, StaticFunctions.Access2API.Resources.CommonStrings);
					ShowPropertiesDialog(dboProps, SelectedNode.Text);
					return;
				}
				// Printers are matched the same way, case-insensitively by Identifier within
				// PrinterObjects. No match shows no dialog.
				if (IsPrinterNodeDepartmentTree()) {
					var curPrtEnum = from f in StaticFunctions.DataAccess.PrinterObjects.Values
					                 where string.Compare(f.Identifier, GetPrinterKeyFromDepartmentTreeNode(), true) == 0
					                 select f;
					PrinterObject curPrinter = curPrtEnum.FirstOrDefault();
					if (curPrinter == null)
						return;
					DisplayPrinterProperties dboProps = new DisplayPrinterProperties(curPrinter, StaticFunctions.Access2API.Resources.CommonStrings);
					ShowPropertiesDialog(dboProps, SelectedNode.Text);
					return;
				}
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion

        #region department items

        /// <summary>
        /// Opens a properties dialog for the first item selected in the right-hand table. Which
        /// table and item type are used depends on the tree node: departments for the root, AD
        /// groups for the AD groups node, favorite lists for a department, and printers for a list.
        /// Only the first entry of a multiple selection is shown.
        /// </summary>
        private void ShowDepartmentSelectedListItemProperties()
        {
            try
            {
                TreeNode SelectedNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
                if (IsRootNode(SelectedNode))
                {

                    List<Department> SelectedDepartments = StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.
                        GetSelectedDepartments();
                    // An empty or missing selection means there is nothing to display.
                    if (SelectedDepartments == null || SelectedDepartments.Count == 0)
                        return;
                    Department selDep = SelectedDepartments[0];
                    DisplayBaseObjectProperties dboProps = new DisplayBaseObjectProperties(
                        (BaseObjectClass)selDep, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dboProps, SelectedNode.Text);
                    return;
                }
                if (IsADGroupsNode(SelectedNode))
                {

                    List<ADGroup> SelectedGroups = StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.
                        GetSelectedGroups();
                    if (SelectedGroups == null || SelectedGroups.Count == 0)
                        return;
                    ADGroup selGrp = SelectedGroups[0];
                    DisplayADGroupProperties dboProps = new DisplayADGroupProperties(
                        selGrp, StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dboProps, SelectedNode.Text);
                    return;
                }
                if (IsDepartmentNode(SelectedNode))
                {
                    List<BaseObjectClass> SelectedObjects = StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.
                        GetSelectedObjects();
                    if (SelectedObjects == null || SelectedObjects.Count == 0)
                        return;
                    BaseObjectClass selObject = SelectedObjects[0];
                    // The selected object is shown only if its Identifier is a key in
                    // PublicFavoriteLists; other objects are ignored.
                    if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(selObject.Identifier))
                        return;
                    DisplayFavoriteListProperties dboProps =
                        new DisplayFavoriteListProperties(StaticFunctions.DataAccess.PublicFavoriteLists[selObject.Identifier],
                        StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dboProps, SelectedNode.Text);
                    return;
                }
				if (IsListNodeDepartmentTree()) {
					List<PrinterObject> SelectedPrinter = StaticFunctions.UI2API.MainFormInstance.
					                                                      AutoConnectTargetPrinterTable.
					                                                      GetSelectedPrinter();
					if (SelectedPrinter == null || SelectedPrinter.Count == 0)
						return;
					PrinterObject selPrt = SelectedPrinter[0];
					DisplayPrinterProperties dboProps = new DisplayPrinterProperties(selPrt,
					                                                                 StaticFunctions.Access2API.Resources.
					                                                                                 CommonStrings);
					ShowPropertiesDialog(dboProps, SelectedNode.Text);
					return;
				}
				// A selected printer node has no item table to show here, so it returns without a
				// dialog.
				if (IsPrinterNodeDepartmentTree()) {
					return;
				}
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region computers drag drop

        /// <summary>
        /// Moves the computers named in the drag text under the infrastructure object
        /// ObjectIdentifier by setting their ParentIdentifier. The first line of the text is the
        /// type and source header, so the loop starts at index 1. Keys not found in Computers are
        /// skipped.
        /// </summary>
        private bool DropComputersInfrastructureObject(string ObjectIdentifier, string DaDData)
        {
            try
            {
                // Splitting on Environment.NewLine with RemoveEmptyEntries drops the trailing
                // empty entry left by a final newline.
                string[] DaDDataArray = DaDData.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                //sequential via computerkey(s)
                if (DaDDataArray != null && DaDDataArray.Length > 0)
                {
                    string SourceobjectItemID = DaDGetSourceItemID(DaDData);
                    Computer source = null;
                    for (int i = 1; i < DaDDataArray.Length; i++)
                    {
                        if (StaticFunctions.DataAccess.Computers.ContainsKey(DaDDataArray[i]))
                        {
                            source = StaticFunctions.DataAccess.Computers[DaDDataArray[i]];
                            // Computers marked deleted are left alone, so a pending deletion is
                            // not turned back into a change.
                            if (source.TypeOfChange != ChangeTypes.IsDeleted)
                            {
                                source.ParentIdentifier = ObjectIdentifier;
                                // A new computer keeps IsNew so it is still handled as an insert,
                                // and any other computer becomes IsChanged.
                                if (source.TypeOfChange != ChangeTypes.IsNew)
                                    source.TypeOfChange = ChangeTypes.IsChanged;
                            }
                        }
                    }
                    // The tree is rebuilt to show the new parents, then the target object is
                    // reselected so the user sees where the computers went.
                    BuildComputerTree();
                    SetInfrastructureObjectInTree(ObjectIdentifier);
                    return true;

                }
                // An empty payload still counts as success. Only an exception returns false.
                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Assigns the favorite lists named in the drag text to the computer DropComputerID. When
        /// Move is true, each list that was really added is also removed from the source computer.
        /// Returns false if the target computer is unknown, the payload is empty, or an exception
        /// occurs.
        /// </summary>
        private bool DropFavoriteListsComputers(string DaDData, string DropComputerID, bool Move)
        {
            try
            {
                Computer dropObject = null;
                if (StaticFunctions.DataAccess.Computers.ContainsKey(DropComputerID))
                    dropObject = StaticFunctions.DataAccess.Computers[DropComputerID];
                else
                    return false;
                string[] DaDDataArray = DaDData.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                //sequential via list(s)
                if (DaDDataArray != null && DaDDataArray.Length > 0)
                {
                    string SourceObjectItemID = DaDGetSourceItemID(DaDData);
                    Computer source = null;
                    // The source computer can be absent, for example when the lists did not come
                    // from a computer. A move then only adds and deletes nothing.
                    if (StaticFunctions.DataAccess.Computers.ContainsKey(SourceObjectItemID))
                        source = StaticFunctions.DataAccess.Computers[SourceObjectItemID];
                    for (int i = 1; i < DaDDataArray.Length; i++)
                    {
                        if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(DaDDataArray[i]))
                        {
                            // Each list is copied from the public list and marked IsNew before it
                            // is attached, so the shared PublicFavoriteLists entry is not edited.
                            FavoriteList SelectedList =
                                StaticFunctions.DataAccess.PublicFavoriteLists[DaDDataArray[i]].Copy();
                            SelectedList.TypeOfChange = ChangeTypes.IsNew;
                            if (SelectedList != null)
                            {
                                // The add result controls the delete: a list the target already
                                // had returns false and stays on the source, so a move never loses
                                // a list.
                                bool b = AddFavoriteList2Computer(dropObject, SelectedList);
                                if (Move)
                                {
                                    if (source != null)
                                        if (Move && b)
                                            DeleteFavoriteListFromComputer(source, SelectedList.Identifier);
                                }
                            }
                        }
                    }
                    // The tree is redrawn and the target computer is reselected after all lists
                    // are handled.
                    BuildComputerTree();
                    SetComputerInTree(DropComputerID);
                    return true;

                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;

        }
        #endregion

        #region computers tree events

        /// <summary>
        /// TreeView - begin drag and drop operation - Computers Tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void Computers_BeginDrag(object sender, ItemDragEventArgs e)
        {
            // No drag starts in read-only mode.
            try
            {
                if (StaticFunctions.IsReadOnly)
                    return;
                StringBuilder curString = new StringBuilder();
                // For a list node the payload is "listType|computerKey", a newline, then the list
                // key. For example, list L7 under computer C1 gives the FavoriteList type's
                // integer, then "|C1", a newline, "L7" and a newline.
                if (IsListNode((TreeNode)e.Item))
                {
                    string ListItemID = GetListKeyFromNode((TreeNode)e.Item);
                    string ComputerItemID = GetComputerKeyFromListNode((TreeNode)e.Item);

                    // Lists not found in PublicFavoriteLists add nothing, and the drag then starts
                    // only if the node is also a computer node.
                    if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(ListItemID))
                    {
                        curString.Append(((int)ItemTypes.FavoriteList).ToString("d") + "|" + ComputerItemID);
                        curString.Append(Environment.NewLine);
                        curString.Append(ListItemID);
                        curString.Append(Environment.NewLine);
                    }

                }
                if (IsComputerNode((TreeNode)e.Item))
                {
                    // For a computer node the header carries the key of its infrastructure object,
                    // which DragOver uses to refuse a drop back onto the same parent.
                    curString.Append(((int)ItemTypes.ACComputer).ToString("d") + "|" + GetInfrastructureObjectKeyFromComputerNode((TreeNode)e.Item));
                    curString.Append(Environment.NewLine);
                    curString.Append(GetComputerKeyFromNode((TreeNode)e.Item));
                }

                // DoDragDrop is called only when something was written, so other nodes cannot be
                // dragged.
                if (curString.Length > 0)
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.DoDragDrop(curString.ToString(), DragDropEffects.All);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// TreeView - check if object can be dragged over Computers Tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dea"></param>
        internal void Computers_DragOver(object sender, DragEventArgs dea)
        {
            try
            {
                // GetNode takes the drop position, so the target is the node under the cursor and
                // not the selected node.
                TreeNode overNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.GetNode(dea.X, dea.Y);
                //check if source data are Computers
                if (dea.Data.GetData(DataFormats.Text) != null &&
                    IsComputerDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    // Computer data may only be moved, and only onto a node that can contain
                    // computers and differs from the source object. Dropping back on the current
                    // parent shows None.
                    if (CanObjectContainsComputers(overNode) &&
                        GetInfrastructureObjectKeyFromNode(overNode) != DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString()))
                        dea.Effect = DragDropEffects.Move;
                    else
                        dea.Effect = DragDropEffects.None;
                    return;
                }
                // Favorite list data is accepted only over a computer node other than the one the
                // lists came from.
                if (IsComputerNode(overNode) && dea.Data.GetData(DataFormats.Text) != null &&
                    IsFavoriteListDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    string strSourceID = DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString());
                    if (GetComputerKeyFromNode(overNode) != strSourceID)
                    {
                        // KeyState holds mouse and modifier flags: 1 is the left button, 4 Shift
                        // and 8 Ctrl. So 1 (plain drag) and 9 (Ctrl) copy, 5 (Shift) moves, and a
                        // list with no source computer is always copied.
                        if (String.IsNullOrWhiteSpace(strSourceID))
                            dea.Effect = DragDropEffects.Copy;
                        else
                            if (dea.KeyState == 1 || dea.KeyState == 9)
                                dea.Effect = DragDropEffects.Copy;
                            else if (dea.KeyState == 5)
                                dea.Effect = DragDropEffects.Move;
                        // Other key states return here too, so Effect keeps whatever value it
                        // already had.
                        return;
                    }
                }
                // All other combinations of data and target node are refused.
                dea.Effect = DragDropEffects.None;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// TreeView - end drag and drop operation - Computers Tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dea"></param>
        internal void Computers_DragDrop(object sender, DragEventArgs dea)
        {
            try
            {
                // The drop repeats the DragOver checks, because the drop position can differ from
                // the last DragOver.
                TreeNode overNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.GetNode(dea.X, dea.Y);
                //check if source data are Computers
                if (dea.Data.GetData(DataFormats.Text) != null &&
                    IsComputerDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    // Computers are reparented only when the target can contain computers.
                    // Otherwise the drop is ignored.
                    if (CanObjectContainsComputers(overNode))
                        DropComputersInfrastructureObject(GetInfrastructureObjectKeyFromNode(overNode), dea.Data.GetData(DataFormats.Text).ToString());
                    return;
                }
                string ComputerKey = string.Empty;
                //check if source data are favoritelists
                if (IsComputerNode(overNode) && dea.Data != null &&
                    IsFavoriteListDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    ComputerKey = GetComputerKeyFromNode(overNode);
                    // A list dropped back on its own source computer is ignored. Otherwise a move
                    // is requested only when the negotiated effect is Move, which in DragOver
                    // requires Shift.
                    if (ComputerKey != DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString()))
                        DropFavoriteListsComputers(dea.Data.GetData(DataFormats.Text).ToString(),
                            ComputerKey,
                        dea.Effect == DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        /// <summary>
        /// Fills the workspace for the node selected in the computers tree. Each node kind picks a
        /// data set, runs it through the matching search filter, and shows it. The first kind that
        /// matches returns.
        /// </summary>
        internal void AnalyzeComputerSelectedNode()
        {
            try
            {
                // When no computer data is loaded, the workspace is told to show nothing.
                if (StaticFunctions.DataAccess.Computers == null)
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ShowComputers(null);
                    return;
                }
                TreeNode selNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;
                if (IsRootNode(selNode))
                {
                    // The root shows every computer, sorted by ItemName with the
                    // CaseInsensitiveComparer, then filtered by the computer search.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.
                        ShowComputers(GetComputerSearchResult(StaticFunctions.DataAccess.Computers.Values.OrderBy(ord => ord.ItemName, new CaseInsensitiveComparer()).ToList()));
                    return;
                }
                if (IsNotAssignedComputersNode())
                {
                    // The not-assigned node shows computers whose ParentIdentifier is null or
                    // blank, sorted and filtered like the root.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.
                        ShowComputers(GetComputerSearchResult((from fi in StaticFunctions.DataAccess.Computers.Values where String.IsNullOrWhiteSpace(fi.ParentIdentifier) select fi).OrderBy(ord => ord.ItemName, new CaseInsensitiveComparer()).ToList()));
                    return;
                }
				if (IsComputerNode()) {
					// A computer node shows that computer's AssignedLists as FavoriteList items.
					// The computer key is the node name with COMPUTER_ID removed and is read from
					// the dictionary directly.
					StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.
					                ShowBaseObjectsList(selNode.Name.Replace(COMPUTER_ID, String.Empty),
					                                    GetBaseObjectSearchResult(
					                                    	StaticFunctions.DataAccess.Computers[selNode.Name.Replace(
					                                    	                                     	COMPUTER_ID,
					                                    	                                     	                                                                            String.Empty)]
					                                    	                     	.AssignedLists),
					                                    ItemTypes.FavoriteList);
					return;
				}
				if (IsListNodeComputerTree()) {
					// For a list node the printer table's ParentObjectIdentifier is set before
					// ShowPrinter, so the printers displayed belong to that list.
					StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ChangeTargetPrinterControl(true);
					var curFavListEnum = from f in StaticFunctions.DataAccess.PublicFavoriteLists.Values
					                     where
						                     string.Compare(f.Identifier, GetListKeyFromComputerTreeView(), true) == 0
					                     select f;
					FavoriteList curFavoriteList = curFavListEnum.FirstOrDefault<FavoriteList>();
					if (curFavoriteList == null)
						return;
					StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable.
					                ParentObjectIdentifier = curFavoriteList.Identifier;
					StaticFunctions.UI2API.MainFormInstance.
					                AutoConnectTargetPrinterTable.ShowPrinter(
						                GetPrinterFromList(curFavoriteList.Identifier, false));
					return;
				}
                if(IsInfrastructureObjectNode())
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ChangeTargetPrinterControl(true);
                    // Computers of the selected infrastructure object are collected into a keyed
                    // dictionary, then sorted and filtered like the root view.
                    Dictionary<string, Computer> curComputers = new Dictionary<string, Computer>();
                    FillInfrastructureObjectComputersInList(curComputers, GetInfrastructureObjectKeyFromNode());
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.
                        ShowComputers(GetComputerSearchResult(curComputers.Values.OrderBy(ord => ord.ItemName, new CaseInsensitiveComparer()).ToList()));
                    return;
                }
				if (IsPrinterNodeComputerTree()) {
					// A printer node calls ChangeTargetPrinterControl with false, unlike the list
					// and infrastructure cases, and then fills the printer properties panel with
					// the permissions for that printer.
					StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ChangeTargetPrinterControl(false);
					var curPrtEnum = from f in StaticFunctions.DataAccess.PrinterObjects.Values
					                 where
						                 string.Compare(f.Identifier, GetPrinterKeyFromComputerTreeNode(), true) == 0
					                 select f;
					PrinterObject curPrinter = curPrtEnum.FirstOrDefault<PrinterObject>();
					if (curPrinter == null)
						return;
					StaticFunctions.UI2API.MainFormInstance.
					                AutoConnectTargetPrinterProperties.ShowPrinterProperties(curPrinter,
					                                                                         StaticFunctions.Access2API.
					                                                                                         Resources.
					                                                                                         CommonStrings,
					                                                                         true,
					                                                                         StaticFunctions.
					                                                                                         GetPrinterPermissions(
						                                                                                         curPrinter.
						                                                                                         	Identifier));
					return;
				}
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

        }

        #endregion

        #region computers tree

        /// <summary>
        /// Adds a favorite list to a computer's AssignedLists and reports whether the assignment
        /// changed. A list already present returns false, unless it was marked deleted, in which
        /// case it is restored as IsChanged and returns true.
        /// </summary>
        private bool AddFavoriteList2Computer(Computer Computer, FavoriteList List)
        {
            try
            {
                // Identifiers are compared with ==, so this check is case-sensitive, unlike the
                // lookups in the property handlers.
                BaseObjectClass foundList = Computer.AssignedLists.FirstOrDefault(fi => fi.Identifier == List.Identifier);
                if (foundList != null)
                {
                    if (foundList.TypeOfChange == ChangeTypes.IsDeleted)
                    {
                        foundList.TypeOfChange = ChangeTypes.IsChanged;
                        return true;
                    }
                    return false;
                }
                // A CopyTo result is stored instead of the given list, and the computer is marked
                // IsChanged unless it is still IsNew.
                Computer.AssignedLists.Add(List.CopyTo());
                if (Computer.TypeOfChange != ChangeTypes.IsNew)
                    Computer.TypeOfChange = ChangeTypes.IsChanged;
                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }



        #endregion
    }
}
