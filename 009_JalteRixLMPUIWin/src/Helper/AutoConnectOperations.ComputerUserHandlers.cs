/*
 * Fills and drives the auto-connect views. It builds the infrastructure tree recursively, adds
 * icons and search highlighting, and caches a copy of each shown object in _infObjects, which the
 * properties code reads later. Tree nodes are named with a prefix plus the object identifier, and
 * the select-in-tree helpers find them again by that name. Property dialogs are chosen by the kind
 * of the selected tree node or table row. Favorite lists are dragged between users as
 * newline-separated text: a header line "type|sourceUser" followed by one list identifier per
 * line. The user-tree selection decides what the workspace shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.UIControls;

namespace JalteRix.LMP.UI.Win.Helper
{
    internal partial class AutoConnectOperations
    {

        /// <summary>
        /// Recursively adds one TreeNode per visible child under ParentNode, and its whole subtree
        /// under that node. Images is shared across the recursion and only filled on first use of a
        /// key, so each icon or flag is loaded once per build. Every object that gets a node is
        /// also copied into _infObjects under its Identifier. ShowComputerSelectedNodeProperties
        /// depends on that cache, so it can only show objects that passed through here. A null
        /// child list adds nothing.
        /// </summary>
        private void LoadInfrastructureChilds(TreeNode ParentNode, List<InfrastructureObject> Childs, SortedDictionary<string, Image> Images)
        {
            if (Childs == null)
                return;

            // Reused for every country child; it is overwritten by each lookup before it is
            // tested.
            string CountryName = string.Empty;

            // Sorts by ItemName and then by MyType. LINQ's OrderBy is stable, so the result is
            // grouped by MyType in enum order and sorted alphabetically by name within each type.
            // For example, Site "B", Site "A" and Building "C" give the two sites as "A" then "B",
            // next to the building in the position its enum value sets.
            foreach (InfrastructureObject fol in Childs.OrderBy(nam => nam.ItemName).OrderBy(fol => fol.MyType))
            {
                // Deleted and new objects get no node and no cache entry. The recursion happens
                // inside this branch, so their children are never shown either.
                if (fol.TypeOfChange != ChangeTypes.IsDeleted && fol.TypeOfChange != ChangeTypes.IsNew)
                {
                    _infObjects.Add(fol.Identifier, fol.Copy());

                    TreeNode NodeMyComputer = new TreeNode();
                    NodeMyComputer.Text = fol.ItemName;
                    NodeMyComputer.ToolTipText = fol.Description;

                    // The highlight is a case-insensitive substring match on either the name or
                    // the description. For example, a search for "flo" marks "Floor 2" and "2nd
                    // floor".
                    if (!string.IsNullOrWhiteSpace(_TargetSearch))
                    {
                        if (fol.ItemName.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0 ||
                            fol.Description.IndexOf(_TargetSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            NodeMyComputer.BackColor = UIAPIAgent.SEARCH_HIT;
                        }
                    }

                    // The "IOµ" prefix plus Identifier must stay identical to the key
                    // SetInfrastructureObjectInTree searches for, or selecting an object by ID
                    // finds nothing.
                    NodeMyComputer.Name = "IOµ" + fol.Identifier;
                    NodeMyComputer.Tag = "IOµ" + fol.Identifier;//For Double Clicks
                    LMPImages MyImage = LMPImages.None;
                    // Picks the icon from type and change state. UnChanged gives the Default
                    // variant, and any other remaining state (only deleted and new were filtered
                    // out) gives the Changed variant. The five location-like types share one icon
                    // pair, Room and Section share another, and countries get a flag below.
                    switch (fol.MyType)
                    {
                        case ItemTypes.Location:
                        case ItemTypes.MetroArea:
                        case ItemTypes.Region:
                        case ItemTypes.State:
                        case ItemTypes.ZipArea:
                            if (fol.TypeOfChange == ChangeTypes.UnChanged)
                                MyImage = LMPImages.LocationDefault;
                            else
                                MyImage = LMPImages.LocationChanged;
                            break;
                        case ItemTypes.Country:
                            // The country ItemName is used as a resource key for the localized
                            // country name. If the lookup yields nothing usable, the node keeps
                            // the raw ItemName as its text.
                            CountryName = StaticFunctions.Access2API.Resources.Countries.GetString(fol.ItemName);
                            if (!string.IsNullOrWhiteSpace(CountryName))
                                NodeMyComputer.Text = CountryName;

                            MyImage = LMPImages.None;
                            break;
                        case ItemTypes.Site:
                            if (fol.TypeOfChange == ChangeTypes.UnChanged)
                                MyImage = LMPImages.SiteDefault;
                            else
                                MyImage = LMPImages.SiteChanged;
                            break;
                        case ItemTypes.Building:
                            if (fol.TypeOfChange == ChangeTypes.UnChanged)
                                MyImage = LMPImages.BuildingDefault;
                            else
                                MyImage = LMPImages.BuildingChanged;
                            break;
                        case ItemTypes.Floor:
                            if (fol.TypeOfChange == ChangeTypes.UnChanged)
                                MyImage = LMPImages.FloorDefault;
                            else
                                MyImage = LMPImages.FloorChanged;
                            break;
                        case ItemTypes.Room:
                        case ItemTypes.Section:
                            if (fol.TypeOfChange == ChangeTypes.UnChanged)
                                MyImage = LMPImages.RoomDefault;
                            else
                                MyImage = LMPImages.RoomChanged;
                            break;
                        case ItemTypes.Department:
                            if (fol.TypeOfChange == ChangeTypes.UnChanged)
                                MyImage = LMPImages.OUDefault;
                            else
                                MyImage = LMPImages.OUChanged;
                            break;
                        default:
                            MyImage = LMPImages.None;
                            break;
                    }
                    // Flags are cached under the upper-cased item name but loaded with the
                    // lower-cased name at 16 pixels, so "de" and "DE" share one entry. The node's
                    // image key is set even when no flag image was found.
                    if (fol.MyType == ItemTypes.Country)
                    {
                        if (!Images.ContainsKey(fol.ItemName.ToUpper()))
                        {
                            Image CountryImage = CommonFunctions.GetCountryImage(fol.ItemName.ToLower(), 16);
                            if (CountryImage != null)
                                Images.Add(fol.ItemName.ToUpper(), CountryImage);
                        }
                        NodeMyComputer.ImageKey = fol.ItemName.ToUpper();
                        NodeMyComputer.SelectedImageKey = fol.ItemName.ToUpper();
                    }
                    else if (MyImage != LMPImages.None && 
                            !Images.ContainsKey(MyImage.ToString()))
                    {
                        // Standard icons are cached under the enum name, which is the same key
                        // that is assigned to the node just below.
                        Image MyImageFile = CommonFunctions.GetImage(MyImage, 16);
                        if (MyImageFile != null)
                            Images.Add(MyImage.ToString(), MyImageFile);
                    }

                    //All icons
                    if (MyImage != LMPImages.None && 
                        fol.MyType != ItemTypes.Country)
                    {
                        NodeMyComputer.ImageKey = MyImage.ToString();
                        NodeMyComputer.SelectedImageKey = MyImage.ToString();
                    }



                    // The subtree is built before this node is attached to its parent, so the
                    // parent gains a complete branch in one Add.
                    if (fol.Childs != null && fol.Childs.Count > 0)
                    {
                        LoadInfrastructureChilds(NodeMyComputer, fol.Childs, Images);
                    }

                    ParentNode.Nodes.Add(NodeMyComputer);
                }
            }

        }

        internal void Computer_DoubleClicked(object sender, ComputerDoubleClickedEventArgs cde)
        {
            // Delegates to the tree lookup so the double-clicked computer becomes the selected
            // node in the computers tree.
            SetComputerInTree(cde.SelectedComputer.Identifier);
        }

        /// <summary>
        /// Searches the whole tree, including all descendants, for a node named COMPUTER_ID plus
        /// the ID. It selects the first match and focuses the tree so the selection is visible. If
        /// nothing matches, nothing changes. Exceptions are logged, not rethrown.
        /// </summary>
        private void SetComputerInTree(string ComputerID)
        {
            try
            {
                TreeNode[] tnsS = StaticFunctions.UI2API
                    .MainFormInstance.AutoConnectComputersTree.TreeViewNodes
                    .Find(COMPUTER_ID + ComputerID, true);
                if (tnsS != null && tnsS.Count() > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode = tnsS[0];

                    StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.Focus();
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }
        /// <summary>
        /// Works like SetComputerInTree but uses the "IOµ" prefix written by
        /// LoadInfrastructureChilds, so only objects loaded through that method can be found.
        /// </summary>
        private void SetInfrastructureObjectInTree(string ObjectID)
        {
            try
            {
                TreeNode[] tnsS = StaticFunctions.UI2API
                    .MainFormInstance.AutoConnectComputersTree.TreeViewNodes
                    .Find("IOµ" + ObjectID, true);
                if (tnsS != null && tnsS.Count() > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode = tnsS[0];

                    StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.Focus();
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }

        #region View Node Properties
        /// <summary>
        /// Tests the selected node against each node kind in turn, and the first match shows its
        /// dialog and returns. Root and not-assigned nodes have no data object, so a
        /// BaseObjectClass is built from the node's text and tooltip. The other kinds look up their
        /// object and silently do nothing if it is missing. Errors are logged.
        /// </summary>
        private void ShowComputerSelectedNodeProperties()
        {
            try
            {
                TreeNode SelNode = StaticFunctions
                    .UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;

                if (IsRootNode(SelNode))
                {
                    BaseObjectClass MyItem = new BaseObjectClass();
                    MyItem.ItemName = SelNode.Text;
                    MyItem.Description = SelNode.ToolTipText;
                    MyItem.MyType = ItemTypes.RootItem;
                    DisplayBaseObjectProperties dp = new DisplayBaseObjectProperties(MyItem, 
                                                                                     StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                // The not-assigned node is shown with the Folder type so the dialog treats it as a
                // container, unlike the RootItem used above.
                if (IsNotAssignedComputersNode())
                {
                    BaseObjectClass MyItem = new BaseObjectClass();
                    MyItem.ItemName = SelNode.Text;
                    MyItem.Description = SelNode.ToolTipText;
                    MyItem.MyType = ItemTypes.Folder;
                    DisplayBaseObjectProperties dp = new DisplayBaseObjectProperties(MyItem,
                                                                                     StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                if (IsInfrastructureObjectNode())
                {
                    // Only objects cached during the last tree load can be shown, even if the data
                    // source has others.
                    if (!_infObjects.ContainsKey(GetInfrastructureObjectKeyFromNode()))
                        return;

                    InfrastructureObject obj = _infObjects[GetInfrastructureObjectKeyFromNode()];

                    DisplayInfrastructureProperties dp = new DisplayInfrastructureProperties(obj, 
                        StaticFunctions.Access2API.Resources.CommonStrings, 
                        StaticFunctions.Access2API.Resources.Countries);

                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                if (IsComputerNode())
                {
                    if (!StaticFunctions.DataAccess.Computers.ContainsKey(GetComputerKeyFromNode()))
                        return;

                    Computer cp = StaticFunctions.DataAccess.Computers[GetComputerKeyFromNode()];

                    DisplayComputerProperties dp = new DisplayComputerProperties(cp,
                                                                                 StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                if (IsListNodeComputerTree())
                {
                    // Lists and printers are matched case-insensitively by scanning the values.
                    // Computers and infrastructure objects use exact dictionary keys.
                    FavoriteList fl = StaticFunctions.DataAccess.PublicFavoriteLists.Values.
                        FirstOrDefault(fi => string.Compare(fi.Identifier, GetListKeyFromComputerTreeView(), true) == 0);

                    if (fl == null)
                        return;

                    DisplayFavoriteListProperties dp = new DisplayFavoriteListProperties(fl,
                                                                                 StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                if (IsPrinterNodeComputerTree())
                {
                    PrinterObject fl = StaticFunctions.DataAccess.PrinterObjects.Values.
                        FirstOrDefault(fi => string.Compare(fi.Identifier, GetPrinterKeyFromComputerTreeNode(), true) == 0);

                    if (fl == null)
                        return;

                    DisplayPrinterProperties dp = new DisplayPrinterProperties(fl,
                                                                                 StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }
        /// <summary>
        /// Shows properties for the first selected row in the table next to the tree. The tree
        /// node's kind decides what those rows are: computers under the root, not-assigned and
        /// infrastructure nodes; favorite lists under a computer node; printers under a list node.
        /// Any other selected rows are ignored.
        /// </summary>
        private void ShowComputerSelectedListItemProperties()
        {
            try
            {
                TreeNode SelNode = StaticFunctions
                    .UI2API.MainFormInstance.AutoConnectComputersTree.SelectedNode;

                if (IsRootNode(SelNode) || IsNotAssignedComputersNode() || IsInfrastructureObjectNode())
                {
                    List<BaseObjectClass> ComputerObj =
                        StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.GetSelectedObjects();
                    if (ComputerObj == null || ComputerObj.Count == 0)
                        return;

                    // The row identifier must be a key in the computers dictionary, otherwise
                    // nothing is shown.
                    if (!StaticFunctions.DataAccess.Computers.ContainsKey(ComputerObj[0].Identifier))
                        return;

                    Computer cp = StaticFunctions
                        .DataAccess.Computers[ComputerObj[0].Identifier];

                    DisplayComputerProperties dp = new DisplayComputerProperties(cp,
                                                                                 StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                if (IsComputerNode())
                {
                    List<BaseObjectClass> BaseItem =
                        StaticFunctions.UI2API.MainFormInstance.AutoConnectCommonTable.GetSelectedObjects();
                    if (BaseItem == null || BaseItem.Count == 0)
                        return;

                    BaseObjectClass fl = BaseItem[0];

                    // A row whose identifier is not a public favorite list is ignored.
                    if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(fl.Identifier))
                        return;

                    DisplayFavoriteListProperties dp = new DisplayFavoriteListProperties(StaticFunctions
                                                                            .DataAccess.PublicFavoriteLists[fl.Identifier],
                                                                                 StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                if (IsListNodeComputerTree())
                {
                    List<PrinterObject> Printers =
                        StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable.GetSelectedPrinter();
                    if (Printers == null || Printers.Count == 0)
                        return;

                    // The printer row object is passed straight to the dialog without a lookup in
                    // PrinterObjects.
                    PrinterObject fl = Printers[0];
                    DisplayPrinterProperties dp = new DisplayPrinterProperties(fl,
                                                                                 StaticFunctions.Access2API.Resources.CommonStrings);
                    ShowPropertiesDialog(dp, SelNode.Text);

                    return;
                }

                // A printer node has no child table, so there is nothing to show.
                if (IsPrinterNodeComputerTree())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }
        #endregion View Node Properties

        #region DragDrop
        /// <summary>
        /// Applies a favorite-list drop onto the user DropUserID. It returns false if that user is
        /// unknown, the payload is empty, or an exception occurs. Otherwise it rebuilds the user
        /// tree and returns true, even when no list was actually added.
        /// </summary>
        private bool DropFavoriteListsUsers(string DaDData,
                                            string DropUserID, bool Move)
        {
            try
            {
                ProgramUser OriginUser = null;
                if (StaticFunctions.DataAccess.ProgramUsers.ContainsKey(DropUserID))
                {
                    OriginUser = StaticFunctions.DataAccess.ProgramUsers[DropUserID];
                }
                else
                    return false;

                // Splitting drops empty lines, including the trailing newline. For example, the
                // payload "H|U1⏎L5⏎" yields ["H|U1", "L5"]: index 0 is the header with the source
                // user, and only "L5" is processed by the loop starting at 1.
                string[] IDs = DaDData.Split(new string[1] { Environment.NewLine },
                                                     StringSplitOptions.RemoveEmptyEntries);
                if (IDs != null && IDs.Length > 0)
                {
                    string SourceUserID = DaDGetSourceItemID(DaDData);
                    ProgramUser SourceUser = null;
                    // An unknown or empty source user means the lists are only copied, even when
                    // Move is requested.
                    if (StaticFunctions.DataAccess.ProgramUsers.ContainsKey(SourceUserID))
                    {
                        SourceUser = StaticFunctions.DataAccess.ProgramUsers[SourceUserID];
                    }

                    for (int i = 1; i < IDs.Length; i++)
                    {
                        if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(IDs[i]))
                        {
                            // A fresh copy marked IsNew is assigned, so the target user never
                            // shares the source's list instance.
                            FavoriteList fClone = StaticFunctions.DataAccess.PublicFavoriteLists[IDs[i]].Copy();
                            fClone.TypeOfChange = ChangeTypes.IsNew;

                            if (fClone != null)
                            {
                                // AddFavoriteList2User returns false when the target already has
                                // the list active. In that case the source keeps its list during a
                                // move, so a move never removes a list the target did not gain.
                                bool CopyIt = AddFavoriteList2User(OriginUser, fClone);

                                if (Move && SourceUser != null)
                                {
                                    if (CopyIt)
                                        DeleteFavoriteListFromUser(SourceUser, fClone.Identifier);
                                }
                            }
                        }
                    }

                    // Rebuilding replaces every node, so the drop target is reselected afterwards
                    // to keep the user visible.
                    BuildUserTree();
                    SetUserInTree(DropUserID);

                    return true;
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }

        /// <summary>
        /// Starts a drag only for list nodes whose key is a known public favorite list, and never
        /// in read-only mode. The payload is plain text: the numeric FavoriteList type and the
        /// owning user key, then the list key, each on its own line.
        /// </summary>
        internal void Users_BeginDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            try
            {
                if (StaticFunctions.IsReadOnly)
                    return;

                if (!IsListNode((TreeNode)e.Item))
                    return;

                StringBuilder sb = new StringBuilder();

                string FavoriteListKey = GetListKeyFromNode((TreeNode)e.Item);
                string UserKey = GetUserKeyFromListNode((TreeNode)e.Item);

                if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(FavoriteListKey))
                {
                    // ToString("d") writes the enum's decimal value. The drop side reads the part
                    // after "|" back as the source user.
                    sb.Append(ItemTypes.FavoriteList.ToString("d") + "|" + UserKey);//To know the origin
                    sb.Append(Environment.NewLine);
                    sb.Append(FavoriteListKey);
                    sb.Append(Environment.NewLine);

                    StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree
                        .DoDragDrop(sb.ToString(), DragDropEffects.All);
                }
            }
            catch (Exception x)
            {
                StaticFunctions.LogError(x);
            }
        }

        /// <summary>
        /// Sets the drag effect on each move over the users tree. Only a user node other than the
        /// source user accepts favorite-list data, and everything else falls through to None.
        /// </summary>
        internal void Users_DragOver(object sender, System.Windows.Forms.DragEventArgs dea)
        {
            try
            {
                TreeNode FinalNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree
                        .GetNode(dea.X, dea.Y);

                if (IsUserNode(FinalNode) && dea.Data.GetData(DataFormats.Text) != null &&
                    IsFavoriteListDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    string SourceUserID = DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString());
                    if (GetUserKeyFromNode(FinalNode) != SourceUserID)
                    {
                        // An empty source user means the drag did not start from a user's list, so
                        // only a copy makes sense.
                        if (string.IsNullOrWhiteSpace(SourceUserID))//Coming from outside
                            dea.Effect = DragDropEffects.Copy;
                        else
                        {
                            // KeyState uses the WinForms bits: 1 is the left button, 4 is Shift
                            // and 8 is Ctrl. So a plain drag or Ctrl-drag copies, Shift-drag
                            // moves, and any other combination leaves the previous effect
                            // unchanged.
                            if (dea.KeyState == 1 || dea.KeyState == 1 + 8)//Ctrl
                                dea.Effect = DragDropEffects.Copy;
                            else if (dea.KeyState == 1 + 4)
                                dea.Effect = DragDropEffects.Move;

                        }

                        return;
                    }
                }

                dea.Effect = DragDropEffects.None;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }

        }
        /// <summary>
        /// Repeats the target checks from DragOver because the drop position can differ. It passes
        /// the final effect on as the move flag, so the key state at release decides between copy
        /// and move.
        /// </summary>
        internal void Users_DragDrop(object sender, System.Windows.Forms.DragEventArgs dea)
        {
            try
            {
                TreeNode FinalNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree
                        .GetNode(dea.X, dea.Y);

                String UserKey = string.Empty;
                if (IsUserNode(FinalNode) && dea.Data != null &&
                    IsFavoriteListDaDData(dea.Data.GetData(DataFormats.Text).ToString()))
                {
                    UserKey = GetUserKeyFromNode(FinalNode);

                    // Dropping onto the user the lists came from is ignored.
                    if (UserKey != DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString()))
                    {
                        DropFavoriteListsUsers(dea.Data.GetData(DataFormats.Text).ToString(), 
                                               UserKey, 
                                               dea.Effect == DragDropEffects.Move);
                    }

                    return;
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }
        #endregion DragDrop


        #region User Password Functions

        /// <summary>
        /// Assigns a copy of the list to the user and reports whether the assignment changed. An
        /// existing deleted entry is revived as changed, an active entry returns false, and an
        /// unassigned list is appended as a copy. A user already marked IsNew keeps that state
        /// instead of becoming IsChanged. Exceptions are logged and return false.
        /// </summary>
        private bool AddFavoriteList2User(ProgramUser User, FavoriteList List)
        {
            try
            {
                // Identifiers are matched with ordinal, case-sensitive equality here, unlike the
                // case-insensitive list lookups elsewhere in this class.
                BaseObjectClass item = User.AssignedLists.FirstOrDefault(fi => fi.Identifier == List.Identifier);

                if (item != null)//Only update it
                {
                    if (item.TypeOfChange == ChangeTypes.IsDeleted)
                    {
                        item.TypeOfChange = ChangeTypes.IsChanged;
                        item.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                        return true;
                    }
                    else
                        return false;
                }

                User.AssignedLists.Add(List.CopyTo());
                if (User.TypeOfChange != ChangeTypes.IsNew)//It is not new
                {
                    User.TypeOfChange = ChangeTypes.IsChanged;
                    User.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                }

                return true;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }

        /// <summary>
        /// Updates the workspace to match the selected user-tree node. A domain node shows its
        /// users, a user node shows that user's assigned lists, a list node switches to the printer
        /// table with the list's printers, and a printer node shows that printer's properties and
        /// permissions. With no users loaded, an empty list is shown.
        /// </summary>
        internal void AnalyzeUserSelectedNode()
        {
            try
            {
                if (StaticFunctions.DataAccess.ProgramUsers == null)
                {
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ShowUserList(null);
                    return;
                }

                TreeNode sel = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.SelectedNode;

                if (IsDomainNode(sel))
                {
                    // The domain comes from the node Name without the DOMAIN_ID prefix and is
                    // compared case-insensitively. Users marked deleted are left out.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace
                        .ShowUserList(GetUserSearchResult(StaticFunctions.DataAccess.
                                                          ProgramUsers.Values.
                                                          Where(fi => string.Compare(fi.Domain,
                                                                          sel.Name.Replace(DOMAIN_ID, string.Empty),
                                                                          true) == 0 && fi.TypeOfChange != ChangeTypes.IsDeleted).ToList()));
                    return;
                }
                else if (IsUserNode(sel) && 
                    StaticFunctions.DataAccess.ProgramUsers.ContainsKey(sel.Name.Replace(PROGRAMUSER_ID, string.Empty)))
                {
                    // The prefix-stripped node name is used both as the dictionary key and as the
                    // owner identifier passed to the list view.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace
                        .ShowBaseObjectsList(sel.Name.Replace(PROGRAMUSER_ID, string.Empty),
                                                            GetBaseObjectSearchResult(StaticFunctions.DataAccess.ProgramUsers[sel.Name.Replace(PROGRAMUSER_ID, string.Empty)].AssignedLists),
                                                             ItemTypes.FavoriteList);
                    return;
                }

                //Favorite List
                if (IsListNodeUserTree())
                {
                    // The workspace switches to the printer table before the lookup, so the view
                    // changes even if the list is not found.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.ChangeTargetPrinterControl(true);

                    FavoriteList fl = StaticFunctions.DataAccess.PublicFavoriteLists.Values.
                        FirstOrDefault(fi => string.Compare(fi.Identifier, GetListKeyFromUserTreeView(), true) == 0);

                    if (fl == null)
                        return;

                    // The table is told which list its printer rows belong to, then filled with
                    // that list's printers.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable.ParentObjectIdentifier = fl.Identifier;
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterTable
                                                            .ShowPrinter(GetPrinterFromList(fl.Identifier, false));
                    return;
                }

                if (IsPrinterNodeUserTree())
                {
                    // False switches the workspace to the properties view used by the printer
                    // branch.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace
                        .ChangeTargetPrinterControl(false);

                    PrinterObject prt = StaticFunctions.DataAccess.PrinterObjects.Values.
                        FirstOrDefault(fi => string.Compare(fi.Identifier, GetPrinterKeyFromUserTreeNode(), true) == 0);

                    if (prt == null)
                        return;
                    // Properties are shown together with the permissions fetched for this
                    // printer's identifier.
                    StaticFunctions.UI2API.MainFormInstance.AutoConnectTargetPrinterProperties
                                                .ShowPrinterProperties(prt, StaticFunctions.Access2API.Resources.CommonStrings, true,
                                                                 StaticFunctions.GetPrinterPermissions(prt.Identifier));
                    return;
                }
            }
            catch (Exception x)
            {
                StaticFunctions.LogError(x);
            }
        }


        #endregion User Password Functions
    }
}
