using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.UIControls;
namespace JalteRix.LMP.UI.Win.Helper
{
    // Drag and Drop Operation in Auto connect
    partial class AutoConnectOperations
    {
        private const string PROGRAMUSER_ID = "PUµ";
        private const string DOMAIN_ID = "ADµ";
        private const string DEPARTMENT_ID = "DEµ";
        private const string ADGROUPS_ID = "GRµ";
        private const string COMPUTER_ID = "COµ";
        private const string ORGANIZATION_FOLDER_ID = "OFµ";

        #region DAD Operations
        // Helper
        private ItemTypes DaDGetItemType(String DaDData)
        {
            ItemTypes _ReturnData = ItemTypes.NotSet;
            // Null, empty or whitespace-only payloads give Unknow without any parsing.
            if (string.IsNullOrWhiteSpace(DaDData)) 
                return _ReturnData;
            try
            {
                // Zusätzlich prüfen ob Data is ok ist
                string[] _SplitedData = DaDData.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                if (_SplitedData != null && _SplitedData.Length > 0)
                {
                    int _pos = _SplitedData[0].IndexOf("|");
                    // Requires at least one character before the "|". Text that starts with "|" or
                    // has no "|" leaves the result at Unknow.
                    if (_pos > 0)
                    {
                        // Enum.TryParse accepts the numeric form written by
                        // FavoriteList_BeginDrag, for example "5|" gives the member whose value is
                        // 5.
                        Enum.TryParse(_SplitedData[0].Substring(0, _pos), out _ReturnData);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return _ReturnData;
        }
        private string DaDGetSourceItemID(String DaDData)
        {
            string _ReturnData = String.Empty;
            // Null or blank payloads give an empty string, never null.
            if (string.IsNullOrWhiteSpace(DaDData)) return _ReturnData;
            try
            {
                // Zusätzlich prüfen ob Data is ok ist
                string[] _SplitedData = DaDData.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                if (_SplitedData != null && _SplitedData.Length > 0)
                {
                    int _pos = _SplitedData[0].IndexOf("|");
                    if (_pos > 0)
                    {
                        // Returns the rest of the first line after the first "|". If nothing
                        // follows the "|", the result is an empty string.
                        _ReturnData = _SplitedData[0].Substring(_pos + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return _ReturnData;
        }

        //Sources
        internal void FavoriteList_BeginDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                // In read-only mode nothing can be dragged, which keeps lists from being assigned
                // by drop.
                if (StaticFunctions.IsReadOnly)
                    return;
                // Only list nodes can be dragged. Printer nodes and other nodes start no drag.
                if (!IsListNode((TreeNode)e.Item)) return;
                StringBuilder _DaDValue = new StringBuilder();
                string _ListKey = GetListKeyFromNode((TreeNode)e.Item);
                // A key that is not in PublicFavoriteLists starts no drag at all, so no partial
                // payload is ever sent.
                if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(_ListKey))
                {
                    // Drag payload layout: first line is the numeric ItemTypes value followed by
                    // "|", second line is the list key. DaDGetItemType reads only the text before
                    // the "|" on the first line.
                    _DaDValue.Append(((int)ItemTypes.FavoriteList).ToString("d") + "|");
                    _DaDValue.Append(Environment.NewLine);
                    _DaDValue.Append(_ListKey);
                    _DaDValue.Append(Environment.NewLine);
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.DoDragDrop(_DaDValue.ToString(), DragDropEffects.All);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        //Checks
        private bool IsADGroupDaDData(string DaDData)
        {
            return (DaDGetItemType(DaDData) == ItemTypes.ADGroup);
        }
        private bool IsComputerDaDData(string DaDData)
        {
            return (DaDGetItemType(DaDData) == ItemTypes.ACComputer);
        }
        private bool IsFavoriteListDaDData(string DaDData)
        {
            return (DaDGetItemType(DaDData) == ItemTypes.FavoriteList);
        }
        #endregion

        #region "Saves"
        internal void AddItem(object sender, EventArgs e)
        {
            try
            {
                // The selected target tab decides what is added: tab one adds a department, tab
                // two a computer, tab three a program user. The same mapping is used for edit and
                // delete.
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
                {
                    EditDepartment(true);
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
                {
                    EditComputer(true);
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
                {
                    EditProgramUser(true);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        internal void AssignList(object sender, EventArgs e)
        {
            try
            {
                // If no list node is selected, the list that owns the selected printer node is
                // used instead.
                string _ListKey = GetListKeyFromListTreeView();
                if (string.IsNullOrWhiteSpace(_ListKey))
                    _ListKey = GetListKeyFromListTreePrinterNode();
                // Nothing happens unless the key resolves to a known list. An empty key also ends
                // here.
                if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(_ListKey)) return;
                // A copy marked Changed is assigned, so the stored list itself is not altered by
                // the assignment.
                FavoriteList _FavoriteList = StaticFunctions.DataAccess.PublicFavoriteLists[_ListKey].Copy();
                _FavoriteList.TypeOfChange = ChangeTypes.IsChanged;
                // The tab checks are independent ifs, not else-ifs, so each tab that reports
                // itself as selected is served.
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
                {
                    FavoriteList2Department(_FavoriteList);
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
                {
                    FavoriteList2Computer(_FavoriteList);
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
                {
                    FavoriteList2User(_FavoriteList);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region ListTreebuilding
        private void BuildListTree()
        {
            ASViewTree _treeView = StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree;
            try
            {
                TreeViewHelper _helper = new TreeViewHelper();
                _treeView.Cursor = Cursors.WaitCursor;
                // Updating is suspended while the whole tree is rebuilt. The finally block ends
                // the update even if the rebuild throws, so the control does not stay frozen.
                _treeView.TreeviewBeginUpdate();
                _treeView.TreeviewClearBuffer();
                // The current node state is captured before the nodes are cleared and is restored
                // after the rebuild and ExpandAll. Moving the capture after Clear would record an
                // empty tree.
                _helper.NoticeTreeNodeCollection(_treeView.TreeViewInstance);
                _treeView.TreeViewNodes.Clear();
                TreeNode _temp;
                // Deleted lists are skipped, and lists are sorted by name so the tree order does
                // not depend on dictionary order.
                foreach (KeyValuePair<string, FavoriteList> List in StaticFunctions.DataAccess.PublicFavoriteLists.Where(x => x.Value.TypeOfChange != ChangeTypes.IsDeleted).OrderBy(x => x.Value.ItemName))
                {
                    _temp = GetListNode(List.Value, List.Value.TypeOfChange, true);
                    // GetListNode returns null for lists hidden by the search. Those lists are
                    // skipped.
                    if (_temp != null) _treeView.TreeViewNodes.Add((TreeNode)_temp.Clone());
                }
                _treeView.TreeviewExpandAll();
                _helper.RestoreTreeNodeCollection(_treeView.TreeViewInstance);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                _treeView.TreeviewEndUpdate();
                _treeView.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region "Delete"
        internal void DeleteItem(object sender, EventArgs e)
        {
            try
            {
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
                {
                    DeleteDepartment();
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
                {
                    DeleteComputer();
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
                {
                    DeleteProgramUser();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region "UpdateMethods"
        internal void EditItem(object sender, EventArgs e)
        {
            try
            {
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
                {
                    EditDepartment(false);
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
                {
                    EditComputer(false);
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
                {
                    EditProgramUser(false);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region "SearchHelper"
        private List<BaseObjectClass> GetBaseObjectSearchResult(List<BaseObjectClass> ObjectList)
        {
            // With no target search, the input list itself is returned, not a filtered copy. Null
            // input is returned as null.
            if (ObjectList == null || string.IsNullOrWhiteSpace(_TargetSearch)) return ObjectList;
            List<BaseObjectClass> _retval = new List<BaseObjectClass>();
            try
            {
                foreach (var _object in ObjectList)
                {
                    if (!string.IsNullOrWhiteSpace(_TargetSearch))
                    {
                        // The match is a case-insensitive substring search in either the name or
                        // the description.
                        if(_object.ItemName.IndexOf(_TargetSearch,StringComparison.OrdinalIgnoreCase)>=0 || _object.Description.IndexOf(_TargetSearch,StringComparison.OrdinalIgnoreCase)>=0)
                            _retval.Add(_object);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return _retval;
        }
        #endregion

        #region TreeHelper
        private string GetListKeyFromNode(TreeNode SelectedNode)
        {
            if (SelectedNode == null)
                return string.Empty;
            // Replace removes every "LOµ" in the name, not just the prefix.
            return SelectedNode.Name.Replace("LOµ", String.Empty);
        }
        private string GetListKeyFromListTreeView()
        {
            if (!IsListNodeListTree())
                return string.Empty;
            return GetListKeyFromNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.SelectedNode);
        }
        private string GetListKeyFromListTreePrinterNode()
        {
            if (!IsPrinterNodeListTree())
                return string.Empty;
            // The list key of a printer node is read from its parent list node.
            return GetListKeyFromNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.SelectedNode.Parent);
        }
        private string GetListKeyFromComputerTreeView()
        {
            TreeNode _tempNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;
            // When a printer node is selected, its parent list node stands in for it, so selecting
            // a list or one of its printers gives the same key.
            if (IsPrinterNode(_tempNode)) _tempNode = _tempNode.Parent;
            if (!IsListNode(_tempNode))
                return string.Empty;
            return _tempNode.Name.Replace("LOµ", String.Empty);
        }
        private string GetListKeyFromDepartmentTreeView()
        {
            TreeNode _tempNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode;
            if (IsPrinterNode(_tempNode)) _tempNode = _tempNode.Parent;
            if (!IsListNode(_tempNode))
                return string.Empty;
            return _tempNode.Name.Replace("LOµ", String.Empty);
        }
        private string GetListKeyFromUserTreeView()
        {
            TreeNode _tempNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;
            if (IsPrinterNode(_tempNode)) _tempNode = _tempNode.Parent;
            if (!IsListNode(_tempNode))
                return string.Empty;
            return _tempNode.Name.Replace("LOµ", String.Empty);
        }
        private TreeNode GetListNode(string ListIdentifier, ChangeTypes ChangeType, bool SourceTree)
        {
            // Sieht ein wenig seltsam aus ist aber so gedacht,... wird keine favlist lst übergeben kann auch keine zurückgegeben werden...
            if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(ListIdentifier))
                return GetListNode(StaticFunctions.DataAccess.PublicFavoriteLists[ListIdentifier], ChangeType, SourceTree);
            return null;
        }
        private TreeNode GetListNode(FavoriteList List, ChangeTypes ChangeType, bool SourceTree)
        {
            // Deleted lists never get a node, whatever the search or filter state.
            if (ChangeType == ChangeTypes.IsDeleted)
                return null;

            //Search
            string _SearchPattern = _TargetSearch;
            // The source tree and the target trees each keep their own search text. SourceTree
            // picks which one is used.
            if (SourceTree) _SearchPattern = _SourceSearch;

            TreeNode _FavoriteListNode = new TreeNode();
            _FavoriteListNode.Text = List.ItemName;
            _FavoriteListNode.ToolTipText = List.Description;

            if (!string.IsNullOrWhiteSpace(_SearchPattern))
            {
                if (List.ItemName.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0 || List.Description.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0)
                    _FavoriteListNode.BackColor = UIAPIAgent.SEARCH_HIT;
            }

            _FavoriteListNode.Tag = "LOµ" + List.Identifier;
            _FavoriteListNode.Name = "LOµ" + List.Identifier;
            // A freshly created node always has an empty ImageKey, so this branch always runs
            // here. Any change state other than None shows the edit icon.
            if (string.IsNullOrWhiteSpace(_FavoriteListNode.ImageKey))
            {
                if (ChangeType != ChangeTypes.UnChanged)
                {
                    _FavoriteListNode.ImageKey = LMPImages.ListChanged.ToString();
                    _FavoriteListNode.SelectedImageKey = LMPImages.ListChanged.ToString();
                }
                else
                {
                    _FavoriteListNode.ImageKey = LMPImages.ListDefault.ToString();
                    _FavoriteListNode.SelectedImageKey = LMPImages.ListDefault.ToString();
                }
            }
            if (List.Printers != null)
            {
                bool _addPrinter = true;
                TreeNode _FavoritePrinterNode;

                // Printers are ordered with local ones first, then by name, so the child order
                // stays stable across rebuilds.
                foreach (FavoritePrinter Printer in List.Printers.OrderByDescending(sort => sort.IsLocal).ThenBy(sort2 => sort2.ItemName))
                {
                    // Gefiltert
                    _addPrinter = true;
                    // Wenn keine Suche aktiv ist oder es bei einem der beiden etwas enthält
                    if (string.IsNullOrWhiteSpace(_SearchPattern) || Printer.ItemName.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0 || Printer.Description.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // Filter überprüfen
                        if (_filter.IsActive && _filter.FilterSourcePrinter)
                        {
                            if (SourceTree) _addPrinter = _filter.IsValidPrinter(Printer);
                        }
                        if (_filter.IsActive && _filter.FilterTargetPrinter && !SourceTree)
                        {
                            _addPrinter = _filter.IsValidPrinter(Printer);
                        }
                        if (_addPrinter)
                        {
                            _FavoritePrinterNode = new TreeNode();
                            _FavoritePrinterNode.Name = "POµ" + Printer.Identifier;
                            _FavoritePrinterNode.ImageKey = LMPImages.PrinterDefault.ToString();
                            _FavoritePrinterNode.SelectedImageKey = LMPImages.PrinterDefault.ToString();
                            if (Printer.IsDefaultPrinter)
                            {
                                _FavoritePrinterNode.ImageKey = LMPImages.PrinterActive.ToString();
                                _FavoritePrinterNode.SelectedImageKey = LMPImages.PrinterActive.ToString();
                            }
                            else
                            {
                                _FavoritePrinterNode.ImageKey = LMPImages.PrinterDefault.ToString();
                                _FavoritePrinterNode.SelectedImageKey = LMPImages.PrinterDefault.ToString();
                            }

                            _FavoritePrinterNode.Text = Printer.ItemName;
                            _FavoritePrinterNode.Tag = "POµ" + Printer.Identifier;
                            //Search 
                            if (!string.IsNullOrWhiteSpace(_SearchPattern))
                                _FavoritePrinterNode.BackColor = UIAPIAgent.SEARCH_HIT;

                            // A clone is added so that the local node is not the instance attached
                            // to the tree.
                            _FavoriteListNode.Nodes.Add((TreeNode)_FavoritePrinterNode.Clone());
                        }
                    }
                }
            }
            // With a search active, a list is dropped (null) only when its name, its description
            // and every printer fail to match. A list whose name matches is still shown even when
            // it has no printers.
            if (!string.IsNullOrWhiteSpace(_SearchPattern) && List.ItemName.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) < 0 && _FavoriteListNode.Nodes.Count == 0 && List.Description.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) < 0)
                return null;
            return _FavoriteListNode;
        }
        internal List<FavoritePrinter> GetPrinterFromList(string ListIdentifier, Boolean SourceArea)
        {
            List<FavoritePrinter> _retval = new List<FavoritePrinter>();
            //Search
            string _SearchPattern = _TargetSearch;
            if (SourceArea) _SearchPattern = _SourceSearch;
            try
            {
                // An unknown list or a null Printers collection gives an empty list, never null.
                if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(ListIdentifier) || StaticFunctions.DataAccess.PublicFavoriteLists[ListIdentifier].Printers == null)
                    return _retval;
                // Keine Suche, und kein filter..... einfach so passt
                if (string.IsNullOrWhiteSpace(_SearchPattern) && !_filter.IsActive)
                    return StaticFunctions.DataAccess.PublicFavoriteLists[ListIdentifier].Printers;
                foreach (FavoritePrinter _ListItem in StaticFunctions.DataAccess.PublicFavoriteLists[ListIdentifier].Printers)
                {
                    // Filter überprüfen
                    if (_filter.IsValidPrinter(_ListItem))
                    {
                        if (!string.IsNullOrWhiteSpace(_SearchPattern))
                        {
                            if (_ListItem.ItemName.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0 || _ListItem.Description.IndexOf(_SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0)
                                _retval.Add(_ListItem.Copy());
                        }
                        else _retval.Add(_ListItem.Copy());
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return _retval;
        }
        private string GetPrinterKeyFromComputerTreeNode()
        {
            if (!IsPrinterNodeComputerTree())
                return string.Empty;
            // Printer node names carry the "POµ" prefix set in GetListNode. Removing it gives the
            // printer identifier.
            return StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode.Name.Replace("POµ", String.Empty);
        }
        private string GetPrinterKeyFromDepartmentTreeNode()
        {
            if (!IsPrinterNodeDepartmentTree())
                return string.Empty;
            return StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode.Name.Replace("POµ", String.Empty);
        }
        private string GetPrinterKeyFromListTreeNode()
        {
            if (!IsPrinterNodeListTree())
                return string.Empty;
            return StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.SelectedNode.Name.Replace("POµ", String.Empty);
        }
        private string GetPrinterKeyFromUserTreeNode()
        {
            if (!IsPrinterNodeUserTree())
                return string.Empty;
            return StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode.Name.Replace("POµ", String.Empty);
        }
        internal bool IsListNodeComputerTree()
        {
            return IsListNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
        }
        internal bool IsListNodeDepartmentTree()
        {
            return IsListNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode);
        }
        internal bool IsListNodeListTree()
        {
            return IsListNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.SelectedNode);
        }
        internal bool IsListNodeUserTree()
        {
            return IsListNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode);
        }
        internal bool IsListNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null || string.IsNullOrWhiteSpace(SelectedNode.Name)) return false;
                // List nodes are recognised only by the "LOµ" name prefix set in GetListNode. The
                // match is culture-sensitive because StartsWith is called without a
                // StringComparison.
                return SelectedNode.Name.StartsWith("LOµ");
            }
            catch(Exception ex) { StaticFunctions.LogError(ex); }
            return false;
        }
        internal bool IsPrinterNodeComputerTree()
        {
            return IsPrinterNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode);
        }
        internal bool IsPrinterNodeDepartmentTree()
        {
            return IsPrinterNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode);
        }
        internal bool IsPrinterNodeListTree()
        {
            return IsPrinterNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.SelectedNode);
        }
        internal bool IsPrinterNodeUserTree()
        {
            return IsPrinterNode(StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode);
        }
        internal bool IsPrinterNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null || string.IsNullOrWhiteSpace(SelectedNode.Name)) return false;
                return SelectedNode.Name.StartsWith("POµ");
            }
            catch (Exception ex) { StaticFunctions.LogError(ex); }
            return false;
        }
        internal bool IsRootNode(TreeNode SelectedNode)
        {
            try
            {
                if (SelectedNode == null || string.IsNullOrWhiteSpace(SelectedNode.Name)) return false;
                // Root nodes are recognised by the "RTµ0" name prefix.
                return SelectedNode.Name.StartsWith("RTµ0");
            }
            catch (Exception ex) { StaticFunctions.LogError(ex); }
            return false;
        }
        #endregion

        internal void List_DoubleClicked(object sender, BaseObjectDoubleClickedEventArgs e)
        {
            try
            {
                if (e.SelectedObject == null) return;
                string _Identifier = string.Empty;
                ASViewTree _Tree = null;
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
                {
                    _Tree = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree;
                    _Identifier = DEPARTMENT_ID;
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
                {
                    _Tree = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree;
                    _Identifier = COMPUTER_ID;
                }
                if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
                {
                    _Tree = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree;
                    _Identifier = PROGRAMUSER_ID;
                }
                // Überordnete NOde finden anhand is
                TreeNode[] _Parent = _Tree.TreeViewNodes.Find(_Identifier + e.ParentIdentifier, true);
                if (_Parent != null && _Parent.Length > 0)
                {
                    _Parent = _Parent[0].Nodes.Find("LOµ" + e.SelectedObject.Identifier, true);
                }
                if (_Parent != null && _Parent.Length > 0)
                {
                    // The first match is selected. If either search finds nothing, the selection
                    // stays as it was.
                    _Tree.SelectedNode = _Parent[0];
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
    }
}
