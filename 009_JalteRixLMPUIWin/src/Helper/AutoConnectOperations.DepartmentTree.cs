/*
 * Handles the department tab of the auto-connect view: creating, renaming and deleting
 * departments, assigning AD groups and favorite lists to them, and redrawing the department tree.
 * Edits change objects in StaticFunctions.DataAccess.Departments in memory only; each edit sets a
 * TypeOfChange state (IsNew, IsChanged, IsDeleted) and usually ModifiedBy, then calls
 * BuildDepartmentTree, which redraws the tree from that state and hides deleted departments. Node
 * names carry the keys: a department node is named DEPARTMENT_ID plus the department identifier,
 * and its AD groups child is named ADGROUPS_ID. The GetDepartmentKeyFrom... helpers get a key back
 * by removing that prefix from the node or its parent. AnalyzeDepartmentSelectedNode fills the
 * workspace based on the kind of node selected, and _TargetSearch filters both the tree and the AD
 * group list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.UIControls;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Helper class for Autoconnect Department Tab
    /// </summary>
    internal partial class AutoConnectOperations
    {
        /// <summary/>
        internal void Departments_DragDrop(object sender, DragEventArgs dea)
        {
            try
            {
                // Finds the node under the drop point. The result may be null when the drop lands
                // outside any node.
                var targetNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.GetNode(dea.X, dea.Y);
                var targetDepartmentKey = string.Empty;
                // prevent drop to same target folder, but allow different folders
                if (IsADGroupsNode(targetNode) && dea.Data != null && IsADGroupDaDData(dea.Data.GetData(DataFormats.Text).ToString())
                &&  targetNode != null && !targetNode.Equals(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode))
                {
                    // The AD groups node belongs to a department, so the target key is read from
                    // its parent department node.
                    targetDepartmentKey = GetDepartmentKeyFromADGroupsNode(targetNode);
                    // DropADGroups gets the raw text payload unchanged and parses it itself.
                    DropADGroups(dea.Data.GetData(DataFormats.Text).ToString(), targetDepartmentKey);
                }

                // The second kind of drop: a favorite list payload dropped onto a department node.
                // This check runs separately from the AD group check above.
                if (IsDepartmentNode(targetNode) && dea.Data != null && IsFavoriteListDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    // If the source department matches the target key, the drop is skipped, so a
                    // list is never dropped back onto its own department.
                    targetDepartmentKey = GetDepartmentKeyFromNode(targetNode);
                    // prevent drop to same target folder, but allow different folders
                    if (targetDepartmentKey != DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString()))
                    {
                        // Passes a flag that says whether the drop was a move rather than a copy.
                        DropFavoriteListsDepartments(dea.Data.GetData(DataFormats.Text).ToString(), targetDepartmentKey, (dea.Effect == DragDropEffects.Move));
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure during the drop is logged and swallowed, so the drag operation
                // itself never throws.
                StaticFunctions.LogError(exc);
            }
        }

        /// <summary/>
        internal void AddADGroup(object sender, DepartmentCollectionEventArgs e)
        {
            try
            {
                // If the caller gave no departments, the target comes from the tree selection:
                // either the selected department node, or the parent of a selected AD groups node.
                // Any other selection returns before the dialog opens.
                if (e.DepartmentCollection.Count == 0)
                {
                    if (!IsDepartmentNode())
                    {
                        if (IsADGroupsNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode))
                        {
                            e.DepartmentCollection.Add(StaticFunctions.DataAccess.Departments[GetDepartmentKeyFromADGroupsNode()]);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        e.DepartmentCollection.Add(StaticFunctions.DataAccess.Departments[GetDepartmentKeyFromNode()]);
                    }
                }

                // Opens the AD picker in multi-group mode. The using block disposes the dialog
                // after it closes.
                using (var f = new SelectADItem(SelectADItem.SelectType.MultiGroups, StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // Adds each chosen group to each target department. AddGroup2Department
                        // skips a group already present, so a group is not added to the same
                        // department twice.
                        foreach (ADGroup group in f.GetSelectedGroups())
                        {
                            foreach (Department depart in e.DepartmentCollection)
                            {
                                AddGroup2Department(depart, group);
                            }
                        }

                        // The tree is rebuilt only after the user confirms with OK. A cancelled
                        // dialog leaves the tree and data unchanged.
                        BuildDepartmentTree();
                    }
                }
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
        }

        /// <summary/>
        private void AddGroup2Department(Department Department, ADGroup Group)
        {
            // Finds a duplicate by Domain and ItemName, ignoring case, not by identifier. For
            // example, an existing "CORP"/"Sales" matches a picked "corp"/"SALES", so nothing is
            // added. Groups in any TypeOfChange state count as matches, including IsDeleted.
            var grp = StaticFunctions.DataAccess.Departments[((BaseObjectClass)Department).Identifier].Groups.FirstOrDefault(gr => (string.Compare(gr.Domain, Group.Domain, true) == 0) && (string.Compare(gr.ItemName, Group.ItemName, true) == 0));
            if (grp == null)
            {
                // The list receives the result of Group.Copy(), not the picked group, and that new
                // entry is marked IsNew.
                var grCopy = Group.Copy();
                ((BaseObjectClass)grCopy).TypeOfChange = ChangeTypes.IsNew;
                StaticFunctions.DataAccess.Departments[((BaseObjectClass)Department).Identifier].Groups.Add(grCopy);
                // A department that is itself still new stays IsNew, so a later save inserts
                // it instead of updating it.
                if (StaticFunctions.DataAccess.Departments[((BaseObjectClass)Department).Identifier].TypeOfChange != ChangeTypes.IsNew)
                {
                    StaticFunctions.DataAccess.Departments[((BaseObjectClass)Department).Identifier].TypeOfChange = ChangeTypes.IsChanged;
                }
                // ModifiedBy is set only when a group was actually added. A duplicate leaves the
                // department untouched.
                StaticFunctions.DataAccess.Departments[((BaseObjectClass)Department).Identifier].ModifiedBy = StaticFunctions.CurrentUser.LogName;
            }
        }

        /// <summary/>
        private bool AddFavoriteList2Department(Department Department, FavoriteList List)
        {
            try
            {
                // Looks up the list by Identifier using ordinal equality, which is case-sensitive.
                var lst = Department.AssignedLists.FirstOrDefault(fi => (fi.Identifier == List.Identifier));
                if (lst != null)
                {
                    // reset to changed if the favorite list was deleted
                    if (lst.TypeOfChange == ChangeTypes.IsDeleted)
                    {
                        // A list already assigned but marked IsDeleted is brought back by setting
                        // it to IsChanged rather than adding it again. The department's own state
                        // is not changed on this path.
                        lst.TypeOfChange = ChangeTypes.IsChanged;
                        return true;
                    }
                    // Returns false when the list is already assigned and not deleted, meaning
                    // nothing changed.
                    return false;
                }
                // Adds the result of List.CopyTo(). The department becomes IsChanged unless it is
                // still IsNew. ModifiedBy is not set here.
                Department.AssignedLists.Add(List.CopyTo());
                if (((BaseObjectClass)Department).TypeOfChange != ChangeTypes.IsNew)
                {
                    ((BaseObjectClass)Department).TypeOfChange = ChangeTypes.IsChanged;
                }
                return true;
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
            // Reached only after an exception has been logged.
            return false;
        }

        /// <summary>
        /// new analyze user selected node in department tree
        /// </summary>
        internal void AnalyzeDepartmentSelectedNode()
        {
            try
            {
                // If no departments are loaded, the workspace is shown with null and nothing else
                // is checked.
                if (StaticFunctions.DataAccess.Departments == null)
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ShowDepartments(null);
                    return;
                }
                var nodeDepartment = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
                // The checks below run in order, and the first matching node kind returns.
                if (IsRootNode(nodeDepartment))
                {
                    // The root node shows every department not marked IsDeleted, passed through
                    // the department search filter.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ShowDepartments(GetDepartmentsSearchResult(StaticFunctions.DataAccess.Departments.Values.Where(fi => fi.TypeOfChange != ChangeTypes.IsDeleted).ToList()));
                    return;
                }
                if (IsDepartmentNode(nodeDepartment))
                {
                    // The department key is the node name with DEPARTMENT_ID removed. That
                    // department's AssignedLists are passed as they are to the list search filter.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ShowBaseObjectsList(nodeDepartment.Name.Replace(DEPARTMENT_ID, string.Empty), GetBaseObjectSearchResult(StaticFunctions.DataAccess.Departments[nodeDepartment.Name
                        .Replace(DEPARTMENT_ID, string.Empty)].AssignedLists), ItemTypes.FavoriteList);
                    return;
                }
                if (IsADGroupsNode(nodeDepartment))
                {
                    // The AD groups node has no key of its own, so the key comes from its parent.
                    // The same key is passed to ShowADGroups so the view knows which department
                    // owns the groups.
                    var deptKey = GetDepartmentKeyFromADGroupsNode();
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ShowADGroups(GetADGroupSearchResult(StaticFunctions.DataAccess.Departments[deptKey].Groups), deptKey);
                    return;
                }
                if (IsListNodeDepartmentTree())
                {
                    // Switches the printer control before the lookup, so the switch happens even
                    // if the list is then not found.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ChangeTargetPrinterControl(true);
                    // Looks up the list among the public favorite lists, ignoring case, using the
                    // key taken from the selected list node.
                    var fl = StaticFunctions.DataAccess.PublicFavoriteLists.Values.FirstOrDefault(fi => string.Compare(fi.Identifier, GetListKeyFromDepartmentTreeView(), true) == 0);
                    if (fl == null) return;
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable.ParentObjectIdentifier = fl.Identifier;
                    // The false argument is passed through to GetPrinterFromList unchanged.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable.ShowPrinter(GetPrinterFromList(fl.Identifier, false));
                    return;
                }
                if (IsPrinterNodeDepartmentTree())
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ChangeTargetPrinterControl(false);
                    // Looks up the printer object by identifier, ignoring case. If nothing
                    // matches, the method returns and the properties panel is left as it is.
                    var po = StaticFunctions.DataAccess.PrinterObjects.Values.FirstOrDefault(fi => string.Compare(fi.Identifier, GetPrinterKeyFromDepartmentTreeNode(), true) == 0);
                    if (po == null) return;
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterProperties.ShowPrinterProperties(po, StaticFunctions.Access2API.Resources.CommonStrings, true, StaticFunctions.GetPrinterPermissions(po.Identifier));
                    return;
                }
            }
            catch (Exception exe)
            {
                StaticFunctions.LogError(exe);
            }
        }

        /// <summary/>
        internal void RemoveADGroup(object sender, EventArgs e)
        {
            try
            {
                // Groups are taken from the selection in the common table, not from the tree.
                var gr = StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.GetSelectedGroups();
                if (gr == null || gr.Count == 0) return;
                // Nothing is changed unless the user answers Yes to the confirmation.
                if (MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageQuestionDeleteObjects"), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                // Assumes the selected tree node is an AD groups node, so its parent is the
                // department whose key is read here.
                var currentDepartment = StaticFunctions.DataAccess.Departments[StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode.Parent.Name
                    .Replace(DEPARTMENT_ID, string.Empty)];
                foreach (var group in gr)
                {
                    // Matches by Identifier. Selected groups not found in this department are
                    // skipped.
                    var sel = currentDepartment.Groups.FirstOrDefault(fi => (fi.Identifier == group.Identifier));
                    if (sel != null)
                    {
                        // Groups stay in the list but are marked IsDeleted. BuildDepartmentTree
                        // then shows the AD groups icon as changed.
                        sel.TypeOfChange = ChangeTypes.IsDeleted;
                    }
                }
                // The department is marked changed and stamped with ModifiedBy even if no selected
                // group matched.
                if (currentDepartment.TypeOfChange != ChangeTypes.IsNew)
                {
                    currentDepartment.TypeOfChange = ChangeTypes.IsChanged;
                }
                currentDepartment.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                BuildDepartmentTree();
            }
            catch (Exception exe)
            {
                StaticFunctions.LogError(exe);
            }
        }

        /// <summary>
        /// Build department tree
        /// </summary>
        private void BuildDepartmentTree()
        {
            // The tree is captured before the try so that the finally block can always end the
            // update and reset the cursor.
            var t = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree;
            try
            {
                // The helper records the existing node collection before clearing and restores it
                // after the rebuild, so whatever it tracks on the old nodes is carried over to the
                // new ones.
                var th = new TreeViewHelper();
                TreeNode dptNode;
                TreeNode nodeRoot;
                TreeNode nodeList;
                var imageKey = LMPImages.RootDefault.ToString();
                t.Cursor = Cursors.WaitCursor;
                // BeginUpdate is paired with TreeviewEndUpdate in finally, so an exception cannot
                // leave the tree stuck in update mode.
                t.TreeviewBeginUpdate();
                t.TreeviewClearBuffer();
                th.NoticeTreeNodeCollection(t.TreeViewInstance);
                t.TreeViewNodes.Clear();
                // A single root node is added under a fixed name, and every department is placed
                // beneath it.
                nodeRoot = t.TreeViewNodes.Add("RTµ0", StaticFunctions.GetRootItemName(), imageKey, imageKey);
                if (StaticFunctions.DataAccess.Departments != null)
                {
                    // Departments are added in order of ItemName.
                    foreach (var d in StaticFunctions.DataAccess.Departments.Values.OrderBy(ord => ord.ItemName))
                    {
                        // Departments marked IsDeleted are kept in memory but never shown.
                        if (d.TypeOfChange == ChangeTypes.IsDeleted) continue;
                        // load department
                        if (d.TypeOfChange == ChangeTypes.UnChanged)
                        {
                            // Only UnChanged departments get the default icon. Any other state,
                            // such as IsNew or IsChanged, gets the changed icon.
                            imageKey = LMPImages.OUDefault.ToString();
                        }
                        else
                        {
                            imageKey = LMPImages.OUChanged.ToString();
                        }
                        // The node name is DEPARTMENT_ID plus the identifier. The key helpers
                        // below remove this prefix to find the department again.
                        dptNode = nodeRoot.Nodes.Add(DEPARTMENT_ID + d.Identifier, d.ItemName, imageKey, imageKey);
                        dptNode.ToolTipText = d.Description;
                        // highlight search hit
                        if (!string.IsNullOrWhiteSpace(_TargetSearch))
                        {
                            // A search hit is a case-insensitive ordinal substring match in either
                            // the name or the description.
                            if (d.ItemName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0
                             || d.Description.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                dptNode.BackColor = UIAPIAgent.SEARCH_HIT;
                            }
                        }
                        imageKey = LMPImages.ProgramUsersDefault.ToString();
                        // The AD groups icon shows as changed if any group is not UnChanged, and
                        // this includes groups marked IsDeleted.
                        if (d.Groups.Count(group => group.TypeOfChange != ChangeTypes.UnChanged) > 0)
                        {
                            imageKey = LMPImages.ProgramUsersChanged.ToString();
                        }
                        // Each department gets exactly one AD groups child, added before its list
                        // nodes. The key helpers depend on this child being directly under its
                        // department.
                        dptNode.Nodes.Add(ADGROUPS_ID, StaticFunctions.Access2API.Resources.WinUIStrings.GetString("ADGroups"), imageKey, imageKey);
                        // load lists of department
                        foreach (var l in d.AssignedLists.OrderBy(ord => ord.ItemName))
                        {
                            // GetListNode may return null, and such lists are left out of the
                            // tree.
                            nodeList = GetListNode(l.Identifier, l.TypeOfChange, false);
                            if (nodeList != null)
                            {
                                dptNode.Nodes.Add(nodeList);
                            }
                        }
                        // check search result
                        if (!string.IsNullOrWhiteSpace(_TargetSearch) && dptNode.Nodes.Count == 1
                         && d.ItemName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) < 0
                         && d.Description.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            // During a search, a department with exactly one child has only its AD
                            // groups node. If it also has no name or description hit, it is
                            // dropped from the tree. For example, with search "north", a
                            // department "Sales" with no list nodes is removed.
                            dptNode.Remove();
                        }
                    }
                }
                // The tree is expanded fully before the helper restores the recorded node state.
                nodeRoot.ExpandAll();
                th.RestoreTreeNodeCollection(t.TreeViewInstance);
            }
            catch (Exception exe)
            {
                StaticFunctions.LogError(exe);
            }
            finally
            {
                // Always runs, including after a logged exception, so the tree is redrawn and the
                // cursor reset.
                t.TreeviewEndUpdate();
                t.Cursor = Cursors.Default;
            }
        }

        /// <summary/>
        private void DeleteDepartment()
        {
            try
            {
                // Finds the department from whatever node is selected: an AD groups node or list
                // node goes up one level, and a printer node goes up two levels.
                var nodeDept = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
                if (IsADGroupsNode(nodeDept)) nodeDept = nodeDept.Parent;
                if (IsListNode(nodeDept)) nodeDept = nodeDept.Parent;
                if (IsPrinterNode(nodeDept)) nodeDept = nodeDept.Parent.Parent;
                // If no department node is found, the method returns without asking the user
                // anything.
                if (!IsDepartmentNode(nodeDept)) return;
                var d = StaticFunctions.DataAccess.Departments[nodeDept.Name.Replace(DEPARTMENT_ID, string.Empty)];
                if (MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageQuestionDelete"), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("Department"), d.ItemName), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                // A soft delete: the department is only marked IsDeleted and its groups and lists
                // are left as they are. The rebuild then hides it.
                d.TypeOfChange = ChangeTypes.IsDeleted;
                d.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                BuildDepartmentTree();
            }
            catch (Exception exe)
            {
                StaticFunctions.LogError(exe);
            }
        }
        
        /// <summary/>
        private bool DeleteFavoriteListFromDepartment(Department Department, string ListID)
        {
            try
            {
                var fl = Department.AssignedLists.FirstOrDefault(fi => fi.Identifier == ListID);
                // A list that is not assigned counts as success. The method returns false only
                // after an exception.
                if (fl == null)
                {
                    return true;
                }
                // The assignment stays in AssignedLists and is only marked IsDeleted.
                // AddFavoriteList2Department can bring it back later.
                fl.TypeOfChange = ChangeTypes.IsDeleted;
                if (((BaseObjectClass)Department).TypeOfChange != ChangeTypes.IsNew)
                {
                    ((BaseObjectClass)Department).TypeOfChange = ChangeTypes.IsChanged;
                }
                return true;
            }
            catch (Exception exc)
            {
                StaticFunctions.LogError(exc);
            }
            return false;
        }

        /// <summary/>
        private void EditDepartment(bool NewDepartment)
        {
            try
            {
                // A fresh department with a new key is prepared even for an edit. It is replaced
                // below when the selection leads to a department node.
                var dep = new Department();
                dep.CreateKey();
                var editType = DialogType.NewObject;
                if (!NewDepartment)
                {
                    var nodeDepartment = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
                    // Uses the same walk up from a child node to its department as
                    // DeleteDepartment.
                    if (IsADGroupsNode(nodeDepartment)) nodeDepartment = nodeDepartment.Parent;
                    if (IsListNode(nodeDepartment)) nodeDepartment = nodeDepartment.Parent;
                    if (IsPrinterNode(nodeDepartment)) nodeDepartment = nodeDepartment.Parent.Parent;
                    if (IsDepartmentNode(nodeDepartment))
                    {
                        dep = StaticFunctions.DataAccess.Departments[nodeDepartment.Name.Replace(DEPARTMENT_ID, string.Empty)];
                    }
                    editType = DialogType.EditObject;
                }
                using (var dlg = new ASDialogInputText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("Departments"), editType, StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    if (!NewDepartment)
                    {
                        dlg.TextName = dep.ItemName;
                        dlg.TextDescription = dep.Description;
                        // Prefills the dialog from the department being edited.
                        dlg.SelectName();
                    }
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The name must be unique, ignoring case, among all other departments, and
                        // deleted ones are included. For example, renaming "Sales" to "sales" on
                        // the same department passes, but another department named "SALES" blocks
                        // the rename.
                        var dublette = StaticFunctions.DataAccess.Departments.Values
                            .FirstOrDefault(fi => (string.Compare(fi.Identifier, dep.Identifier, true) != 0)
                                               && (string.Compare(fi.ItemName, dlg.TextName, true) == 0));
                        if (dublette != null)
                        {
                            MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageNameIsInUse"),
                                StaticFunctions.Access2API.Resources.WinUIStrings.GetString("Department"), dlg.TextName),
                                StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        dep.ItemName = dlg.TextName;
                        dep.Description = dlg.TextDescription;
                        dep.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                        // An object that is already IsNew keeps that state. Otherwise it becomes
                        // IsChanged.
                        if (dep.TypeOfChange != ChangeTypes.IsNew)
                        {
                            dep.TypeOfChange = ChangeTypes.IsChanged;
                        }
                        // An existing key is overwritten with the edited instance. A new
                        // department is stored as dep.Copy(), not as dep itself.
                        if (StaticFunctions.DataAccess.Departments.ContainsKey(dep.Identifier))
                        {
                            StaticFunctions.DataAccess.Departments[dep.Identifier] = dep;
                        }
                        else
                        {
                            StaticFunctions.DataAccess.Departments.Add(dep.Identifier, dep.Copy());
                        }
                        BuildDepartmentTree();
                        // Runs after the rebuild so that the node for this identifier exists when
                        // it is selected.
                        SetDepartmentInTree(dep.Identifier);
                    }
                }
            }
            catch (Exception exe)
            {
                StaticFunctions.LogError(exe);
            }
        }

        /// <summary/>
        private void FavoriteList2Department(FavoriteList List)
        {
            try
            {
                // The target key comes from a selected department node, or from the parent of a
                // selected AD groups node. Any other selection leaves the key empty and the method
                // returns.
                string deptKey = string.Empty;
                if (IsDepartmentNode()) deptKey = GetDepartmentKeyFromNode();
                if (IsADGroupsNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode))
                    deptKey = GetDepartmentKeyFromADGroupsNode();
                if (string.IsNullOrWhiteSpace(deptKey)) return;
                Department dp = null;
                // The department is read only if its key exists, so a stale key does not throw.
                if (StaticFunctions.DataAccess.Departments.ContainsKey(deptKey)) dp = StaticFunctions.DataAccess.Departments[deptKey];
                if (dp == null) return;
                // The result of the add is ignored, and the tree is rebuilt either way.
                AddFavoriteList2Department(dp, List);
                BuildDepartmentTree();
            }
            catch (Exception exe)
            {
                StaticFunctions.LogError(exe);
            }
        }

        /// <summary/>
        private List<ADGroup> GetADGroupSearchResult(List<ADGroup> GroupList)
        {
            // With no search text, or a null list, the same list is returned unfiltered.
            if (GroupList == null || string.IsNullOrWhiteSpace(_TargetSearch))
            {
                return GroupList;
            }
            var result = new List<ADGroup>();
            try
            {
                foreach (var group in GroupList)
                {
                    if (!string.IsNullOrWhiteSpace(_TargetSearch))
                    {
                        // Keeps groups whose name or description contains the search text,
                        // ignoring case.
                        if (group.ItemName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0
                            || group.Description.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            result.Add(group);
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                // On an exception, the groups matched so far are still returned.
                StaticFunctions.LogError(exc);
            }
            return result;

        }

        /// <summary/>
        private string GetDepartmentKeyFromNode()
        {
            // Returns an empty string when the selection is not a department node. Callers such as
            // FavoriteList2Department test for this.
            if (!IsDepartmentNode()) return string.Empty;
            return GetDepartmentKeyFromNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode);
        }

        /// <summary/>
        private string GetDepartmentKeyFromNode(TreeNode SelectedNode)
        {
            if (!IsDepartmentNode(SelectedNode)) return string.Empty;
            // Removes every occurrence of DEPARTMENT_ID from the node name. A node named
            // DEPARTMENT_ID + "42" gives "42".
            return SelectedNode.Name.Replace(DEPARTMENT_ID, string.Empty);
        }

        /// <summary/>
        private string GetDepartmentKeyFromListNode()
        {
            // Uses the current tree selection as input.
            if (!IsListNodeDepartmentTree()) return string.Empty;
            return GetDepartmentKeyFromListNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode);
        }

        /// <summary/>
        private string GetDepartmentKeyFromListNode(TreeNode SelectedNode)
        {
            if (!IsListNode(SelectedNode)) return string.Empty;
            // A list node sits directly under its department node, so the key is read from the
            // parent's name.
            return SelectedNode.Parent.Name.Replace(DEPARTMENT_ID, string.Empty);
        }

        /// <summary/>
        private string GetDepartmentKeyFromADGroupsNode()
        {
            // Returns an empty string unless an AD groups node is selected.
            if (!IsADGroupsNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode)) return string.Empty;
            return GetDepartmentKeyFromADGroupsNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode);
        }

        /// <summary/>
        private string GetDepartmentKeyFromADGroupsNode(TreeNode SelectedNode)
        {
            if (!IsADGroupsNode(SelectedNode)) return string.Empty;
            // The AD groups node sits directly under its department node, so the parent's name
            // holds the department key.
            return SelectedNode.Parent.Name.Replace(DEPARTMENT_ID, string.Empty);
        }

    }
}
