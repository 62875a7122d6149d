/*
 * Keeps the dictionary of Printserver objects the UI works on and mirrors it into two tree views
 * on the main form, AdminPrintserverControl and PSViewPrintserverControl. LoadPrintserver turns
 * the dictionary and a printer map into two lists of node trees. BuildTree clones those lists into
 * both controls, and the selection, delete, edit, double-click and drag handlers read each node's
 * Tag to find the matching dictionary entry. Nodes built here carry a Tag equal to their Name: a
 * three-character prefix such as "PSµ", "PFµ" or "POµ" followed by an identifier, which
 * Substring(3) or Replace strips off again. Edits, deletions and moves change only the dictionary,
 * setting TypeOfChange and ModifiedBy, and GetChangedServerObjects collects every entry that is no
 * longer UnChanged. _LastEdit hands the tag of the last edited item from EditPrintserver to the
 * next BuildTree that fills the PS tree, which selects it once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.UIControls;
using JalteRix.LMP.UI.Win.UIClasses;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Holds no tree nodes of its own between calls; every view operation goes through
    /// StaticFunctions.UI2API.MainFormInstance, so the main form and both tree controls must exist
    /// before any member here is used.
    /// </summary>
    internal class PrintserverUIOperations
    {
        /// <summary>
        /// Keyed by Identifier for every lookup, except that entries without an Identifier are
        /// removed by ItemName; LoadPrintserver replaces this reference with the caller's
        /// dictionary, so changes made here show up in that dictionary too.
        /// </summary>
        private Dictionary<string, Printserver> _loadedObjects = new Dictionary<string, Printserver>();
        /// <summary>
        /// Holds a full node name (prefix plus Identifier) set by EditPrintserver and cleared by
        /// SelectEditedPrintserver after one selection attempt.
        /// </summary>
        private string _LastEdit;

        /// <summary>
        /// Filter text for the tree under the admin root; LoadPrintserver prunes that tree with it
        /// and SetPrintserverTreenode uses it to pick printers; whitespace counts as no filter.
        /// </summary>
        internal string SearchString = string.Empty;
        /// <summary>
        /// Same role as SearchString but for the PS tree, so the two views can be searched
        /// independently.
        /// </summary>
        internal string SearchStringPS = string.Empty;

        /// <summary>
        /// Decides through IsValidPrinter which printers SetPrintserverTreenode places under
        /// servers in the admin tree.
        /// </summary>
        private UIClasses.PrinterFilter _PrinterFilter = new UIClasses.PrinterFilter();
        /// <summary>
        /// Counterpart of _PrinterFilter for the PS tree; the two filters are checked separately
        /// for each printer, so one printer can appear in one view and not the other.
        /// </summary>
        private UIClasses.PrinterFilter _PSPrinterFilter = new UIClasses.PrinterFilter();

        internal Dictionary<string, Printserver> LoadedServer
        {
            get { return _loadedObjects; }
        }

        internal UIClasses.PrinterFilter PrinterFilterObject
        {
            get { return _PrinterFilter; }
            set { _PrinterFilter = value; }
        }

        internal UIClasses.PrinterFilter PSPrinterFilterObject
        {
            get { return _PSPrinterFilter; }
            set { _PSPrinterFilter = value; }
        }

        /// <summary>
        /// Renames the root node in both trees without a rebuild; Find searches all levels by node
        /// Name, and only the first match in each tree is changed.
        /// </summary>
        internal void NewRootname(string NewName)
        {
            // "RTµ0" is the Name LoadPrintserver gives the root node, so this finds the root if
            // the tree has been built.
            TreeNode[] tmplist = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Find("RTµ0", true);
            if (tmplist != null && tmplist.Length > 0)
            {
                tmplist[0].Text = NewName;
            }
            tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find("RTµ0", true);
            if (tmplist != null && tmplist.Length > 0)
            {
                tmplist[0].Text = NewName;
            }
        }

        /// <summary>
        /// Relabels the trash node in both trees from the given resources after a language switch;
        /// the trash node is found by the Name "RPµ" it gets in LoadPrintserver.
        /// </summary>
        internal void UILanguageChanged(ResourceManager CommonResources)
        {
            TreeNode[] tmplist = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Find("RPµ", true);
            if (tmplist != null && tmplist.Length > 0)
            {
                tmplist[0].Text = CommonResources.GetString("DeletedPrinter");
            }
            tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find("RPµ", true);
            if (tmplist != null && tmplist.Length > 0)
            {
                tmplist[0].Text = CommonResources.GetString("DeletedPrinter");
            }
        }

        /// <summary>
        /// Replaces the contents of both tree controls with clones of the given node lists. Drawing
        /// is suspended first and resumed in the finally block, so an exception part way through
        /// still ends the update; the error is only logged.
        /// </summary>
        internal void BuildTree(List<TreeNode> InfNodes, List<TreeNode> PSNodes)
        {
            try
            {
                TreeViewHelper thInf = new TreeViewHelper();
                TreeViewHelper thPS = new TreeViewHelper();
                StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeviewBeginUpdate();
                StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeviewBeginUpdate();
                // The buffer is cleared and the helpers note the current collections while the old
                // nodes are still present; after Clear that information could not be read from the
                // tree any more.
                StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeviewClearBuffer();
                StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeviewClearBuffer();

                thInf.NoticeTreeNodeCollection(StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewInstance);
                thPS.NoticeTreeNodeCollection(StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewInstance);
                StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Clear();
                StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Clear();

                #region Add Images
                // The image lists are filled only while the admin list is empty, so repeated
                // builds do not add duplicate keys; both lists are filled in the same step and are
                // assumed to start empty together.
                if (StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Count == 0)
                {
                    // Each image is keyed by its enum name, the same string SetPrintserverTreenode
                    // and LoadPrintserver store in ImageKey and SelectedImageKey, so nodes find
                    // their icons by name.
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrintserverAdd.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverAdd, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrinterRed.ToString(), CommonFunctions.GetImage(LMPImages.PrinterRed, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrinterChanged.ToString(), CommonFunctions.GetImage(LMPImages.PrinterChanged, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrintserverDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.PrintserverChanged.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverChanged, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.TrashDefault.ToString(), CommonFunctions.GetImage(LMPImages.TrashDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreenodeImages.Add(LMPImages.MachineDefault.ToString(), CommonFunctions.GetImage(LMPImages.MachineDefault, 16));

                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrintserverAdd.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverAdd, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrinterRed.ToString(), CommonFunctions.GetImage(LMPImages.PrinterRed, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrinterChanged.ToString(), CommonFunctions.GetImage(LMPImages.PrinterChanged, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrintserverDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.PrintserverChanged.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverChanged, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.TrashDefault.ToString(), CommonFunctions.GetImage(LMPImages.TrashDefault, 16));
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreenodeImages.Add(LMPImages.MachineDefault.ToString(), CommonFunctions.GetImage(LMPImages.MachineDefault, 16));
                }
                #endregion

                // Nodes are cloned so the caller's lists stay untouched and can be passed to
                // BuildTree again; a null list leaves that tree empty after the Clear above.
                if (InfNodes != null)
                {
                    foreach (TreeNode tn in InfNodes)
                    {
                        StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Add((TreeNode)tn.Clone());
                    }
                    // Restore runs only after all clones are in place, because it works on the
                    // finished collection of the control.
                    thInf.RestoreTreeNodeCollection(StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewInstance);
                }

                if (PSNodes != null)
                {
                    foreach (TreeNode tn in PSNodes)
                    {
                        StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Add((TreeNode)tn.Clone());
                    }
                    thPS.RestoreTreeNodeCollection(StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewInstance);
                    // Selection of the last edited item happens only when the PS tree was filled,
                    // since _LastEdit refers to a node in that tree.
                    SelectEditedPrintserver();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeviewEndUpdate();
                StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeviewEndUpdate();
            }
        }

        /// <summary>
        /// Deletes the server or folder selected in the PS tree after a Yes/No question whose
        /// default is No. When a printer node is selected, the question and the deletion apply to
        /// its parent node. Returns true only when the user answered Yes; nothing selected, a node
        /// with no matching entry, or an exception gives false.
        /// </summary>
        internal bool DeletePrintserver(ResourceManager UIResources)
        {
            try
            {
                bool HasChilds = false;
                TreeNode SelectedNode = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode;
                Printserver SelectedServerObject = 
                    GetSelectedServer(true);
                if (SelectedServerObject == null)
                {
                    // A printer node has no entry of its own in the dictionary, so the lookup
                    // above returns null; the parent is used and HasChilds is true because that
                    // parent holds at least the selected printer.
                    if (IsPrinterObjectNode())
                    {
                        SelectedNode = SelectedNode.Parent;
                        SelectedServerObject =
                            GetSelectedServer(SelectedNode);
                        HasChilds = true;
                    }
                }
                else
                {
                    // Any child, printer or nested server or folder, switches the question to the
                    // variant that mentions children.
                    HasChilds = SelectedNode.Nodes.Count > 0;
                }
                if (SelectedServerObject == null)
                {
                    return false;
                }
                string MessageID = "MessageQuestionDelete";
                // The item kind shown in the question comes from the resource named "Printserver",
                // or "Folder" for folders.
                string LocalString = ItemTypes.Printserver.ToString();
                if (HasChilds)
                {
                    MessageID = "MessageQuestionDeleteWithChilds";
                }
                if (SelectedServerObject.IsFolder)
                {
                    LocalString = "Folder";
                }
                if (MessageBox.Show(string.Format(UIResources.GetString(MessageID),
                    UIResources.GetString(LocalString),
                    SelectedServerObject.ItemName),
                    string.Format(UIResources.GetString("DeletePrintserverDialog"), SelectedServerObject.ItemName),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // DeleteTreenode only changes dictionary entries; the tree is redrawn by
                    // whoever rebuilds it next.
                    DeleteTreenode(SelectedNode);
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Deletes the first server selected in the PS list control instead of the tree, using the
        /// plain question text with no child variant. Returns true only on Yes.
        /// </summary>
        internal bool DeletePrintserverFromList(ResourceManager UIResources)
        {
            try
            {
                Printserver SelectedServerObject =
                    GetSelectedServerFromList();
                if (SelectedServerObject == null)
                {
                    return false;
                }
                string MessageID = "MessageQuestionDelete";
                string LocalString = ItemTypes.Printserver.ToString();
                if (MessageBox.Show(string.Format(UIResources.GetString(MessageID),
                    UIResources.GetString(LocalString),
                    SelectedServerObject.ItemName),
                    string.Format(UIResources.GetString("DeletePrintserverDialog"), SelectedServerObject.ItemName),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // An entry without an Identifier is removed outright by its ItemName key; one
                    // with an Identifier is kept and marked IsDeleted with the current user's
                    // LogName, so GetChangedServerObjects still reports it.
                    if (string.IsNullOrWhiteSpace(SelectedServerObject.Identifier))
                    {
                        _loadedObjects.Remove(SelectedServerObject.ItemName);
                    }
                    else
                    {
                        _loadedObjects[SelectedServerObject.Identifier].TypeOfChange = ChangeTypes.IsDeleted;
                        _loadedObjects[SelectedServerObject.Identifier].ModifiedBy = StaticFunctions.CurrentUser.LogName;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Marks a node and everything below it deleted, children first. Only folder and server
        /// nodes touch the dictionary; printer nodes are passed over, so the printers themselves
        /// are not changed here.
        /// </summary>
        private void DeleteTreenode(TreeNode SelectedNode)
        {
            if (SelectedNode == null)
            {
                return;
            }
            foreach (TreeNode Child in SelectedNode.Nodes)
            {
                DeleteTreenode(Child);
            }
            if (IsPrintserverFolder(SelectedNode) || IsPrintserver(SelectedNode))
            {
                Printserver po = GetSelectedServer(SelectedNode);
                if (po != null)
                {
                    // Same rule as in DeletePrintserverFromList: no Identifier means the entry is
                    // dropped by ItemName, otherwise it is flagged IsDeleted and stamped with the
                    // user.
                    if (string.IsNullOrWhiteSpace(po.Identifier))
                    {
                        _loadedObjects.Remove(po.ItemName);
                    }
                    else
                    {
                        _loadedObjects[po.Identifier].TypeOfChange = ChangeTypes.IsDeleted;
                        _loadedObjects[po.Identifier].ModifiedBy = StaticFunctions.CurrentUser.LogName;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog for a new entry (NewPrintserver true) or for the entry keyed by
        /// ServerID, repeats it until the name passes the uniqueness check or the user cancels,
        /// then writes the result into the dictionary. Returns true only after a successful write;
        /// cancel returns false and an exception is logged and returns false.
        /// </summary>
        internal bool EditPrintserver(bool NewPrintserver, string ServerID, ResourceManager UIResources)
        {
            bool returnValue = false;
            _LastEdit = string.Empty;
            try
            {
                string ParentIdentifier = string.Empty;
                // Default parent is the first top-level node of the PS tree, which LoadPrintserver
                // adds as the root; a selected server gives its parent node and a selected folder
                // gives the folder itself.
                TreeNode SelectedNode = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes[0];
                if (IsPrintserver(StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode))
                {
                    ParentIdentifier = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode.Parent.Name;
                    SelectedNode = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode.Parent;
                }
                if (IsPrintserverFolder(StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode))
                {
                    ParentIdentifier = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode.Name;
                    SelectedNode = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode;
                }
                if (!string.IsNullOrWhiteSpace(ParentIdentifier))
                {
                    // Strips the three-character prefix from the node Name; for example "PFµ12"
                    // becomes "12", and a server directly under the root gives "RTµ0" → "0", which
                    // SetPrintserverTreenode resolves to the root node.
                    ParentIdentifier = ParentIdentifier.Substring(3);
                }
                using (Forms.PrintserverEdit Dialog = new Forms.PrintserverEdit())
                {
                    string Identifier = string.Empty;
                    string OriginalIdentifier = string.Empty;
                    Printserver SelectedPrintserverObject = null;
                    if (NewPrintserver)
                    {
                        Dialog.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings);
                    }
                    else
                    {
                        // A ServerID that is empty or not in the dictionary leaves
                        // SelectedPrintserverObject null, and that null is what the dialog is
                        // initialized with.
                        OriginalIdentifier = ServerID;
                        if (!string.IsNullOrWhiteSpace(OriginalIdentifier) && _loadedObjects.ContainsKey(OriginalIdentifier))
                        {
                            SelectedPrintserverObject = _loadedObjects[OriginalIdentifier];
                        }
                        Dialog.Initialize(SelectedPrintserverObject,
                            StaticFunctions.Access2API.Resources.WinUIStrings);
                    }
                    bool IsValid = false;
                    // The dialog is shown again after each failed name check; the check methods
                    // show their own warning, so the user sees why before the dialog returns.
                    while (!IsValid)
                    {
                        Dialog.SelectName();
                        if (Dialog.ShowDialog() == DialogResult.Cancel)
                        {
                            return false;
                        }
                        SelectedPrintserverObject = Dialog.GetServer;
                        // With no Identifier, "µ" is the identifier handed to IsAvailable, so any
                        // live entry with the same name counts as a clash unless its Identifier is
                        // exactly "µ".
                        if (string.IsNullOrWhiteSpace(SelectedPrintserverObject.Identifier))
                        {
                            Identifier = "µ";
                        }
                        else
                        {
                            Identifier = SelectedPrintserverObject.Identifier;
                        }
                        if (SelectedPrintserverObject.IsFolder)
                        {
                            // Folder names must be unique only among the direct children of the
                            // target parent node, while server names are checked against the whole
                            // dictionary.
                            if (!IsFoldernameExists(SelectedPrintserverObject.ItemName, SelectedNode, true, UIResources))
                            {
                                IsValid = true;
                            }
                        }
                        else
                        {
                            if (IsAvailable(SelectedPrintserverObject.ItemName, Identifier, UIResources))
                            {

                                IsValid = true;
                            }
                        }
                    }
                    SelectedPrintserverObject = Dialog.GetServer;
                    SelectedPrintserverObject.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                    if (SelectedPrintserverObject.IsFolder)
                    {
                        // The prefix matches the node Name SetPrintserverTreenode builds, so
                        // SelectEditedPrintserver can find the node after the next rebuild; an
                        // empty Identifier gives just the prefix and usually no match.
                        _LastEdit = "PFµ" + SelectedPrintserverObject.Identifier;
                    }
                    else
                    {
                        _LastEdit = "PSµ" + SelectedPrintserverObject.Identifier;
                    }
                    // A Modified object replaces the entry under its original key. Any other state
                    // removes the old key and stores a copy under the object's own Identifier. An
                    // existing entry keeps its parent; a new one takes the parent from the selection.
                    if (Dialog.GetServer.TypeOfChange == ChangeTypes.IsChanged)
                    {
                        _loadedObjects[OriginalIdentifier] = Dialog.GetServer;
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(OriginalIdentifier) && _loadedObjects.ContainsKey(OriginalIdentifier))
                        {
                            ParentIdentifier = _loadedObjects[OriginalIdentifier].ParentIdentifier;
                            _loadedObjects.Remove(OriginalIdentifier);
                        }
                        SelectedPrintserverObject.ParentIdentifier = ParentIdentifier;
                        // A copy is stored so the dialog's object is not shared with the
                        // dictionary; if another entry already uses this Identifier, Add throws,
                        // the catch logs it and the method returns false.
                        _loadedObjects.Add(SelectedPrintserverObject.Identifier, SelectedPrintserverObject.Copy());
                    }
                    returnValue = true;
                    Dialog.Close();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns every entry whose TypeOfChange is not UnChanged, which includes new, changed and
        /// IsDeleted entries, in dictionary enumeration order; an exception yields null, so callers
        /// must handle null as well as an empty list.
        /// </summary>
        internal List<Printserver> GetChangedServerObjects()
        {
            List<Printserver> list = null;
            try
            {
                list =
                    (from t in _loadedObjects
                     where t.Value.TypeOfChange != JalteRix.LMP.Common.ChangeTypes.UnChanged
                     select t.Value).ToList();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return list;
        }

        /// <summary>
        /// Chooses which tree's current selection to resolve; true reads the PS tree, false the
        /// admin tree.
        /// </summary>
        internal Printserver GetSelectedServer(bool PSView)
        {
            if (PSView)
            {
                return GetSelectedServer(StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode);
            }
            return GetSelectedServer(StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.SelectedNode);
        }

        /// <summary>
        /// Resolves the first server selected in the PS list control; an empty identifier or one
        /// not in the dictionary gives null.
        /// </summary>
        private Printserver GetSelectedServerFromList()
        {
            string obj = GetPrintserverListIdentifier(true);
            if (!string.IsNullOrWhiteSpace(obj) && _loadedObjects.ContainsKey(obj))
            {
                return _loadedObjects[obj];
            }
            return null;
        }

        /// <summary>
        /// The dictionary key is the Tag after its first three characters; "PSµ42" looks up "42".
        /// Nodes whose tags yield no existing key, such as the trash node ("RPµ" → ""), give null.
        /// </summary>
        private Printserver GetSelectedServer(TreeNode Node)
        {
            Printserver returnValue = null;
            if (Node != null && Node.Tag != null &&
                _loadedObjects.ContainsKey(Node.Tag.ToString().Substring(3)))
            {
                returnValue = _loadedObjects[Node.Tag.ToString().Substring(3)];
            }
            return returnValue;
        }

        /// <summary>
        /// A null Identifier makes ContainsKey throw; the catch logs it and null is returned, the
        /// same result as an unknown key.
        /// </summary>
        internal Printserver GetServer(string Identifier)
        {
            Printserver returnValue = null;
            try
            {
                if (_loadedObjects.ContainsKey(Identifier))
                {
                    returnValue = _loadedObjects[Identifier];
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Resolves the selected printer node of the chosen tree against
        /// StaticFunctions.DataAccess.PrinterObjects, not against this class's dictionary; any
        /// other node, an unknown identifier or an exception gives null.
        /// </summary>
        internal PrinterObject GetSelectedPrinter(bool PSView)
        {
            PrinterObject returnValue = null;
            try
            {
                TreeNode Node;
                if (PSView)
                {
                    Node = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode;
                }
                else
                {
                    Node = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.SelectedNode;
                }
                if (IsPrinterObjectNode(Node))
                {
                    // Replace removes every "POµ" in the tag, not only the prefix, to get the
                    // printer identifier.
                    string Identifier = Node.Tag.ToString().Replace("POµ", string.Empty);
                    if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(Identifier))
                    {
                        returnValue = StaticFunctions.DataAccess.PrinterObjects[Identifier];
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the Identifier of the server or folder selected in the chosen tree, or an empty
        /// string when nothing resolves.
        /// </summary>
        internal string GetPrintserverIdentifier(bool PSView)
        {
            try
            {
                Printserver server = GetSelectedServer(PSView);
                if (server != null)
                {
                    return server.Identifier;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the first item of a multiple selection counts; no selection or an exception returns
        /// an empty string.
        /// </summary>
        internal string GetPrintserverListIdentifier(bool PSView)
        {
            try
            {
                List<Printserver> selectedPrintserver;
                if (PSView)
                {
                    selectedPrintserver = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverListControl.GetSelectedPrintserver();
                }
                else
                {
                    selectedPrintserver = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverListControl.GetSelectedPrintserver();
                }
                if (selectedPrintserver != null && selectedPrintserver.Count > 0)
                {
                    return selectedPrintserver[0].Identifier;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Fails, after a warning, when a different live entry already has this name. Both
        /// comparisons ignore case and IsDeleted entries are skipped, so a deleted name can be
        /// reused. Example: renaming entry "7" to "srv01" while "9" is "SRV01" fails; keeping "7"
        /// named "srv01" passes because its own Identifier matches.
        /// </summary>
        private bool IsAvailable(string ServerName, string Identifier, ResourceManager UIResources)
        {
            foreach (var kv in _loadedObjects)
            {
                if (string.Compare(kv.Value.ItemName, ServerName, true) == 0 &&
                    string.Compare(kv.Value.Identifier, Identifier, true) != 0 &&
                    kv.Value.TypeOfChange != ChangeTypes.IsDeleted)
                {
                    MessageBox.Show(string.Format(UIResources.GetString("MessageNameIsInUse"), UIResources.GetString(ItemTypes.Printserver.ToString()), ServerName),
                        UIResources.GetString("NewPrintserverDialog"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks only at the direct children of ParentNode and compares their display Text ignoring
        /// case, so printer and server nodes with that text also count as a clash. ShowMsg false
        /// lets drag feedback check silently; a null parent, no children or an exception returns
        /// false.
        /// </summary>
        private bool IsFoldernameExists(string Foldername, TreeNode ParentNode, bool ShowMsg, ResourceManager UIResources)
        {
            try
            {
                if (ParentNode == null || ParentNode.Nodes.Count == 0)
                {
                    return false;
                }
                foreach (TreeNode Child in ParentNode.Nodes)
                {
                    if (string.Compare(Child.Text, Foldername, true) == 0)
                    {
                        if (ShowMsg)
                        {
                            MessageBox.Show(string.Format(UIResources.GetString("MessageNameIsInUse"), UIResources.GetString(ItemTypes.Folder.ToString()), Foldername),
                                UIResources.GetString("MessageboxWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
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

        /// <summary>
        /// Returns true if selected Treenode is printer
        /// </summary>
        /// <returns></returns>
        private bool IsPrinterObjectNode()
        {
            return IsPrinterObjectNode(StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode);
        }

        /// <summary>
        /// Returns true if Node is printer
        /// </summary>
        /// <returns></returns>
        internal bool IsPrinterObjectNode(TreeNode SelectedNode)
        {
            // A tag must have at least one character after the "POµ" prefix; the bare prefix of
            // length three returns false.
            try
            {
                if (SelectedNode == null || SelectedNode.Tag == null)
                {
                    return false;
                }
                string s = SelectedNode.Tag.ToString();
                if (s.Length < 4)
                {
                    return false;
                }
                if (s.Substring(0, 3) == "POµ")
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// A tag shorter than three characters makes Substring throw; the catch logs it and false
        /// is returned.
        /// </summary>
        internal bool IsPrintserver(TreeNode Node)
        {
            try
            {
                if (Node == null || Node.Tag == null)
                {
                    return false;
                }
                if (Node.Tag.ToString().Substring(0, 3) == "PSµ")
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        private bool IsPrintserverFolder(TreeNode Node)
        {
            if (Node == null || Node.Tag == null)
            {
                return false;
            }
            if (Node.Tag.ToString().Substring(0, 3) == "PFµ")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the exact tag "RTµ0" given to the root in LoadPrintserver matches.
        /// </summary>
        internal bool IsRootNode(TreeNode Node)
        {
            try
            {
                if (Node == null || Node.Tag == null)
                {
                    return false;
                }
                string s = Node.Tag.ToString();
                if (s == "RTµ0")
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Only the exact tag "RPµ" given to the trash node in LoadPrintserver matches; printers
        /// inside it have their own tags.
        /// </summary>
        internal bool IsTrashNode(TreeNode Node)
        {
            try
            {
                if (Node == null || Node.Tag == null)
                {
                    return false;
                }
                string s = Node.Tag.ToString();
                if (s == "RPµ")
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// True as soon as one entry is not UnChanged, including entries only marked IsDeleted; a
        /// null result from GetChangedServerObjects counts as no change.
        /// </summary>
        internal bool IsServerObjectsChanged()
        {
            try
            {
                List<Printserver> list = null;
                list = GetChangedServerObjects();
                if (list != null && list.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Builds fresh node trees for both views from ServerObjects and AllPrinter and adopts
        /// ServerObjects as the class's dictionary. Each output list gets a root node followed by a
        /// trash node; a null list is created and an existing one is cleared first. Returns false
        /// if an exception occurs, and the lists may then be partly filled.
        /// </summary>
        internal bool LoadPrintserver(
            ref List<TreeNode> InfView, ref List<TreeNode> PSView,
            Dictionary<string, Printserver> ServerObjects,
            Dictionary<string, PrinterObject> AllPrinter)
        {
            try
            {
                if (InfView == null)
                {
                    InfView = new List<TreeNode>();
                }
                if (PSView == null)
                {
                    PSView = new List<TreeNode>();
                }
                InfView.Clear();
                PSView.Clear();

                TreeNode deleted = new TreeNode();
                deleted.Name = "RPµ";
                deleted.Tag = deleted.Name;
                deleted.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("DeletedPrinter");
                deleted.ImageKey = LMPImages.TrashDefault.ToString();
                deleted.SelectedImageKey = LMPImages.TrashDefault.ToString();

                TreeNode root = new TreeNode();
                root.Name = "RTµ0";
                root.Tag = "RTµ0";
                // The root text comes from the program setting when it is available and not blank;
                // otherwise the common resource string is used.
                if (StaticFunctions.IsSettingAvailable(ProgramSetting.ProgramSettings.RootItemName))
                {
                    root.Text = StaticFunctions.GetSettingStringValue(ProgramSetting.ProgramSettings.RootItemName);
                }
                if (string.IsNullOrWhiteSpace(root.Text))
                {
                    root.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("RootItemName");
                }
                root.ImageKey = LMPImages.RootDefault.ToString();
                root.SelectedImageKey = LMPImages.RootDefault.ToString();

                // Cloned before any server is attached, so the PS root starts with no children and
                // receives its own separately filtered nodes.
                TreeNode PSroot = (TreeNode)root.Clone();
                if (ServerObjects != null)
                {
                    _loadedObjects = ServerObjects;
                    Dictionary<string, TreeNode> InfNodes = new Dictionary<string, TreeNode>();
                    Dictionary<string, TreeNode> PSNodes = new Dictionary<string, TreeNode>();
                    // The registries map Identifier to node; "0" is the root and "-1" the trash
                    // node, so a ParentIdentifier of "0" places an entry under the root. Only the
                    // admin registry has "-1", because removed printers are collected in the admin
                    // trash node alone.
                    InfNodes.Add("0", root);
                    PSNodes.Add("0", PSroot);
                    InfNodes.Add("-1", deleted);
                    // Enumeration order does not matter, because SetPrintserverTreenode builds a
                    // missing parent before its child and skips entries already built.
                    foreach (Printserver Printserver in ServerObjects.Values)
                    {
                        SetPrintserverTreenode(Printserver, ServerObjects, AllPrinter, ref InfNodes, ref PSNodes);
                    }
                }
                
                // Search pruning runs only after every server is attached and only on the root
                // subtrees; the trash node is never pruned.
                if (!string.IsNullOrWhiteSpace(SearchString))
                {
                    CheckNodes(root.Nodes, SearchString);
                }
                if(!string.IsNullOrWhiteSpace(SearchStringPS))
                {
                    CheckNodes(PSroot.Nodes, SearchStringPS);
                }
                // The trash node takes the MachineDefault icon while it holds at least one removed
                // printer.
                if (deleted.Nodes.Count > 0)
                {
                    deleted.ImageKey = LMPImages.MachineDefault.ToString();
                    deleted.SelectedImageKey = LMPImages.MachineDefault.ToString();
                }

                InfView.Add(root);
                InfView.Add(deleted);

                PSView.Add(PSroot);
                // The PS view gets a clone of the trash node, including the removed printers
                // already attached to it.
                PSView.Add((TreeNode)deleted.Clone());
                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Prunes a node collection to search hits, deepest level first. After its children are
        /// pruned, a node that has no children left and whose Text and ToolTipText both lack Find
        /// (ignoring case) is removed; every node kept is highlighted with SEARCH_HIT. Example:
        /// folder "Floor" with printers "A" and "B", search "b": "A" goes, "B" stays, and "Floor"
        /// is kept and highlighted because it still has a child.
        /// </summary>
        private void CheckNodes(TreeNodeCollection Nodes, string Find)
        {
            List<int> remove = new List<int>();
            foreach (TreeNode n in Nodes)
            {
                if (n.Nodes.Count > 0)
                {
                    CheckNodes(n.Nodes, Find);
                }
                if (n.Nodes.Count == 0 &&
                    n.Text.IndexOf(Find, StringComparison.OrdinalIgnoreCase) < 0 &&
                    n.ToolTipText.IndexOf(Find, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    // Indices are gathered instead of removing inside the foreach, which would
                    // change the collection being enumerated.
                    remove.Add(n.Index);
                }
                else
                {
                    n.BackColor = UIAPIAgent.SEARCH_HIT;
                }
            }
            // Removing from the highest index down keeps the lower indices valid; for [1, 3],
            // index 3 goes first and 1 still names the same node.
            remove.Sort();
            remove.Reverse();
            foreach (int i in remove)
            {
                Nodes.RemoveAt(i);
            }
        }

        /// <summary>
        /// Switches every view of one printer to the PrinterChanged icon without a rebuild,
        /// matching the node Name "POµ" plus the identifier; only the first match in each tree
        /// changes, and the PS tree is touched only after a match in the admin tree.
        /// </summary>
        internal void PrinterIsChanged(string PrinterIdentifier)
        {
            try
            {
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Find("POµ" + PrinterIdentifier, true);
                if (tmplist == null || tmplist.Length == 0)
                {
                    return;
                }
                tmplist[0].ImageKey = LMPImages.PrinterChanged.ToString();
                tmplist[0].SelectedImageKey = LMPImages.PrinterChanged.ToString();

                tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find("POµ" + PrinterIdentifier, true);
                if (tmplist == null || tmplist.Length == 0)
                {
                    return;
                }
                tmplist[0].ImageKey = LMPImages.PrinterChanged.ToString();
                tmplist[0].SelectedImageKey = LMPImages.PrinterChanged.ToString();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Prints a test page only when a printer node is selected in the PS tree; the server comes
        /// from that node's parent, and any exception, for example when one of the two lookups
        /// finds nothing, is logged.
        /// </summary>
        internal void PrintTestpage()
        {
            try
            {
                if (!IsPrinterObjectNode())
                {
                    return;
                }
                Printserver ps =
                    GetSelectedServer(
                        StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode.Parent);
                PrinterObject po = GetSelectedPrinter(true);
                StaticFunctions.Access2API.PrinterOperations.PrintTestPage(ps, po.ItemName);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Makes sure the permissions of the printer selected in the PS tree are in
        /// StaticFunctions.PrinterPermissions, fetching them once per Identifier. A null fetch
        /// result is not cached, so it is tried again next time, yet the method still returns true;
        /// no printer or a removed printer returns false.
        /// </summary>
        internal bool ReadPrinterPermissions()
        {
            try
            {
                if (!IsPrinterObjectNode())
                {
                    return false;
                }
                PrinterObject po = GetSelectedPrinter(true);
                if (po == null || po.IsRemoved)
                {
                    return false;
                }
                if (!StaticFunctions.PrinterPermissions.ContainsKey(po.Identifier))
                {
                    List<UIClasses.TempItem> perm = RetrieveData.GetPrinterPermissions(po.Identifier);
                    if (perm != null)
                    {
                        StaticFunctions.PrinterPermissions.Add(po.Identifier, perm);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// One-shot selection after a rebuild: _LastEdit is cleared after the first attempt whether
        /// or not its node was found, so later rebuilds keep the user's own selection.
        /// </summary>
        private void SelectEditedPrintserver()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_LastEdit))
                {
                    return;
                }
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find(_LastEdit, true);
                if (tmplist != null && tmplist.Length > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode = tmplist[0];
                }
                _LastEdit = string.Empty;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Builds the node for one entry in both registries and attaches it to its parent, building
        /// the parent first when needed. The admin and PS nodes share name, text and icon but get
        /// their own printer children, chosen by separate filters and search strings. An exception
        /// is logged and leaves this entry without nodes.
        /// </summary>
        private void SetPrintserverTreenode(Printserver Printserver,
            Dictionary<string, Printserver> ServerObjects,
            Dictionary<string, PrinterObject> AllPrinter,
            ref Dictionary<string, TreeNode> Nodes, ref Dictionary<string, TreeNode> NodesPS)
        {
            try
            {
                string Identifier = Printserver.Identifier;
                // Already built, typically as the parent of an entry handled earlier, so a second
                // node is not created.
                if (Nodes.ContainsKey(Identifier))
                {
                    return;
                }
                if (!string.IsNullOrWhiteSpace(Printserver.ParentIdentifier) && !Nodes.ContainsKey(Printserver.ParentIdentifier))
                {
                    if (ServerObjects.ContainsKey(Printserver.ParentIdentifier))
                    {
                        SetPrintserverTreenode(ServerObjects[Printserver.ParentIdentifier], ServerObjects, AllPrinter, ref Nodes, ref NodesPS);
                    }
                    else
                    {
                        // A parent that is not in ServerObjects is cleared on the object itself,
                        // so the entry is placed under the root in this and later builds.
                        Printserver.ParentIdentifier = string.Empty;
                    }
                }
                // Entries marked IsDeleted get no node, but their own parent was still resolved
                // above.
                if (Printserver.TypeOfChange == ChangeTypes.IsDeleted)
                {
                    return;
                }
                TreeNode Node = new TreeNode();
                if (Printserver.IsFolder)
                {
                    Node.Name = "PFµ" + Identifier;
                    // UnChanged entries get the default icon; any other change state gets the icon
                    // that marks it as modified.
                    if (Printserver.TypeOfChange == ChangeTypes.UnChanged)
                    {
                        Node.SelectedImageKey = LMPImages.FolderDefault.ToString();
                        Node.ImageKey = LMPImages.FolderDefault.ToString();
                    }
                    else
                    {
                        Node.SelectedImageKey = LMPImages.PrintserverAdd.ToString();
                        Node.ImageKey = LMPImages.PrintserverAdd.ToString();
                    }
                }
                else
                {
                    Node.Name = "PSµ" + Identifier;
                    if (Printserver.TypeOfChange == ChangeTypes.UnChanged)
                    {
                        Node.SelectedImageKey = LMPImages.PrintserverDefault.ToString();
                        Node.ImageKey = LMPImages.PrintserverDefault.ToString();
                    }
                    else
                    {
                        Node.SelectedImageKey = LMPImages.PrintserverChanged.ToString();
                        Node.ImageKey = LMPImages.PrintserverChanged.ToString();
                    }
                }
                Node.Tag = Node.Name;
                Node.Text = Printserver.ItemName;
                Node.ToolTipText = Printserver.Description;
                // The PS node is cloned before printers are added, so it starts without children
                // and receives its own filtered set below.
                TreeNode PS = (TreeNode)Node.Clone();
                if (Printserver.PrinterIDs != null)
                {
                    // SortedDictionary keyed by ItemName makes the printer children appear sorted
                    // by name, and printers sharing a name collapse to the last one seen.
                    SortedDictionary<string, TreeNode> Parents = new SortedDictionary<string, TreeNode>();
                    SortedDictionary<string, TreeNode> PSParents = new SortedDictionary<string, TreeNode>();
                    TreeNode N;

                    PrinterObject po = null;
                    foreach (string id in Printserver.PrinterIDs)
                    {
                        // An id missing from AllPrinter throws; the catch logs it and this entry
                        // gets no node in either tree.
                        po = AllPrinter[id];
                        if (po.TypeOfChange == ChangeTypes.IsDeleted)
                        {
                            continue;
                        }
                        N = new TreeNode();
                        if (po.TypeOfChange == ChangeTypes.UnChanged)
                        {
                            N.SelectedImageKey = LMPImages.PrinterDefault.ToString();
                            N.ImageKey = LMPImages.PrinterDefault.ToString();
                        }
                        else
                        {
                            N.SelectedImageKey = LMPImages.PrinterChanged.ToString();
                            N.ImageKey = LMPImages.PrinterChanged.ToString();
                        }
                        N.Text = po.ItemName;
                        N.ToolTipText = po.Description;
                        N.Name = "POµ" + po.Identifier;
                        N.Tag = N.Name;
                        // Removed printers are not listed under their server; a red-icon clone
                        // goes into the admin trash node instead, and the PS tree sees it through
                        // the cloned trash node.
                        if (po.IsRemoved)
                        {
                            N.SelectedImageKey = LMPImages.PrinterRed.ToString();
                            N.ImageKey = LMPImages.PrinterRed.ToString();
                            Nodes["-1"].Nodes.Add((TreeNode)N.Clone());
                            continue;
                        }

                        if (_PrinterFilter.IsValidPrinter(po))
                        {
                            // With a search string set, a printer is kept only when its name or
                            // description contains it, ignoring case; without one, every printer
                            // passing the filter is kept.
                            if (!string.IsNullOrWhiteSpace(SearchString))
                            {
                                if (po.ItemName.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                    po.Description.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    Parents[po.ItemName] = (TreeNode)N.Clone();
                                }
                            }
                            else
                            {
                                if (Parents.ContainsKey(po.ItemName))
                                {
                                    Parents[po.ItemName] = (TreeNode)N.Clone();
                                }
                                else
                                {
                                    Parents.Add(po.ItemName, (TreeNode)N.Clone());
                                }
                            }
                        }
                        if (_PSPrinterFilter.IsValidPrinter(po))
                        {
                            if (!string.IsNullOrWhiteSpace(SearchStringPS))
                            {
                                if (po.ItemName.IndexOf(SearchStringPS, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                    po.Description.IndexOf(SearchStringPS, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    PSParents[po.ItemName] = (TreeNode)N.Clone();
                                }
                            }
                            else
                            {
                                if (PSParents.ContainsKey(po.ItemName))
                                {
                                    PSParents[po.ItemName] = (TreeNode)N.Clone();
                                }
                                else
                                {
                                    PSParents.Add(po.ItemName, (TreeNode)N.Clone());
                                }
                            }
                        }
                    }
                    foreach (TreeNode n in Parents.Values)
                    {
                        Node.Nodes.Add(n);
                    }
                    foreach (TreeNode n in PSParents.Values)
                    {
                        PS.Nodes.Add(n);
                    }
                }
                // An empty ParentIdentifier attaches to the root ("0"); any other value was built
                // or cleared above, so the parent node is expected to be registered by now.
                if (string.IsNullOrWhiteSpace(Printserver.ParentIdentifier))
                {
                    Nodes["0"].Nodes.Add(Node);
                    NodesPS["0"].Nodes.Add(PS);
                }
                else
                {
                    Nodes[Printserver.ParentIdentifier].Nodes.Add(Node);
                    NodesPS[Printserver.ParentIdentifier].Nodes.Add(PS);
                }
                // Registered last, so a child processed later finds this node as its parent.
                Nodes.Add(Identifier, Node);
                NodesPS.Add(Identifier, PS);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Selects a PS tree node by its full Name, prefix included, such as "PSµ42"; no match
        /// leaves the selection unchanged.
        /// </summary>
        internal void SetSelectedObject(string ObjectKey)
        {
            try
            {
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find(ObjectKey, true);
                if (tmplist != null && tmplist.Length > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode = tmplist[0];
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the printers of Server through RetrieveData, then reloads its printers in
        /// DataAccess and stores Server in the dictionary under its Identifier, adding or replacing
        /// the entry. Returns false when the read reports failure or an exception occurs; the
        /// dictionary is then unchanged.
        /// </summary>
        internal bool ReadPrintserver(bool OverwriteProperties, Printserver Server)
        {
            try
            {
                using (RetrieveData rd = new RetrieveData())
                {
                    if (rd.ReadPrintersFromPrintserver(Server, OverwriteProperties))
                    {
                        StaticFunctions.DataAccess.ReadPrintserverPrinters(Server);
                        LoadedServer[Server.Identifier] = Server;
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

        /// <summary>
        /// Selects, in the admin tree, the node of the printer double-clicked in a list; Find
        /// returns the first node with that Name, so a printer shown under several servers selects
        /// its first occurrence.
        /// </summary>
        internal void Printer_DoubleClicked(object sender, PrinterObjectDoubleClickedEventArgs e)
        {
            try
            {
                if (e.SelectedPrinter == null)
                {
                    return;
                }
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Find("POµ" + e.SelectedPrinter.Identifier, true);
                if (tmplist != null && tmplist.Length > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.SelectedNode = tmplist[0];
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Selects and expands the admin tree node of a double-clicked server, trying "PSµ" plus
        /// its Identifier first and falling back to "PSµ" plus its ItemName when no node matches.
        /// </summary>
        internal void Printserver_DoubleClicked(object sender, PrintserverObjectDoubleClickedEventArgs e)
        {
            try
            {
                if (e.SelectedPrintserver == null)
                {
                    return;
                }
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Find("PSµ" + e.SelectedPrintserver.Identifier, true);
                if (tmplist == null || tmplist.Length == 0)
                {
                    // The fallback covers a server whose node name carries its ItemName rather
                    // than its Identifier.
                    tmplist = StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.TreeViewNodes.Find("PSµ" + e.SelectedPrintserver.ItemName, true);
                }
                if (tmplist != null && tmplist.Length > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.SelectedNode = tmplist[0];
                    StaticFunctions.UI2API.MainFormInstance.AdminPrintserverControl.SelectedNode.Expand();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Same as Printer_DoubleClicked, but selects the printer in the PS tree.
        /// </summary>
        internal void PSViewPrinter_DoubleClicked(object sender, PrinterObjectDoubleClickedEventArgs e)
        {
            try
            {
                if (e.SelectedPrinter == null)
                {
                    return;
                }
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find("POµ" + e.SelectedPrinter.Identifier, true);
                if (tmplist != null && tmplist.Length > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode = tmplist[0];
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Same lookup order as Printserver_DoubleClicked, applied to the PS tree.
        /// </summary>
        internal void PSViewPrintserver_DoubleClicked(object sender, PrintserverObjectDoubleClickedEventArgs e)
        {
            try
            {
                if (e.SelectedPrintserver == null)
                {
                    return;
                }
                TreeNode[] tmplist;
                tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find("PSµ" + e.SelectedPrintserver.Identifier, true);
                if (tmplist == null || tmplist.Length == 0)
                {
                    tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find("PSµ" + e.SelectedPrintserver.ItemName, true);
                }
                if (tmplist != null && tmplist.Length > 0)
                {
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode = tmplist[0];
                    StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.SelectedNode.Expand();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Starts a drag from the admin tree for printer nodes only, and not in read-only mode or
        /// from the trash node. The text payload is the parent server's tag, a pipe and the printer
        /// identifier, e.g. "PSµ5|12"; under a folder or the root the left part is empty, giving
        /// "|12".
        /// </summary>
        internal void Printserver_BeginDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (StaticFunctions.IsReadOnly)
                {
                    return;
                }
                if (e.Item == null || ((TreeNode)e.Item).Tag == null)
                {
                    return;
                }
                TreeNode n = (TreeNode)e.Item;
                if (IsPrinterObjectNode(n))
                {
                    if (IsTrashNode(n.Parent))
                    {
                        return;
                    }
                    string s = string.Empty;
                    if (IsPrintserver(n.Parent))
                    {
                        s = n.Parent.Tag.ToString();
                    }
                    s = s + "|" + n.Tag.ToString().Replace("POµ", string.Empty);
                    ((TreeView)sender).DoDragDrop(s, DragDropEffects.All);
                    return;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Starts a drag from the PS tree for server and folder nodes only, not in read-only mode;
        /// the payload is the node's Tag, which equals its Name, so the drop handlers can find the
        /// source node with Find.
        /// </summary>
        internal void PrintserverPSView_BeginDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (StaticFunctions.IsReadOnly)
                {
                    return;
                }
                if (e.Item == null || ((TreeNode)e.Item).Tag == null)
                {
                    return;
                }
                TreeNode n = (TreeNode)e.Item;
                if (!IsPrintserver(n) && !IsPrintserverFolder(n))
                {
                    return;
                }
                ((TreeView)sender).DoDragDrop(((TreeNode)e.Item).Tag.ToString(), DragDropEffects.All);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Allows a Move only when the text payload names a non-top-level node of the PS tree and
        /// the node under the cursor is an acceptable new parent; otherwise the effect is None. A
        /// payload from the admin drag, such as "PSµ5|12", names no node and is refused.
        /// </summary>
        internal void PrintserverPSView_DragOver(object obj, DragEventArgs dea)
        {
            try
            {
                TreeNode[] tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find(dea.Data.GetData(DataFormats.Text).ToString(), true);
                if (tmplist == null || tmplist.Length == 0)
                {
                    dea.Effect = DragDropEffects.None;
                    return;
                }
                if (tmplist[0].Parent == null)
                {
                    dea.Effect = DragDropEffects.None;
                    return;
                }
                TreeNode target = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.GetNode(dea.X, dea.Y);
                TreeNode parentNode = tmplist[0].Parent;
                bool retVal = false;
                // Target must be the root or a folder, and must be neither the current parent nor
                // the source itself; with no node under the cursor the drop is refused.
                if (target != null)
                {
                    retVal = IsRootNode(target);
                    if (!retVal)
                    {
                        retVal = IsPrintserverFolder(target);
                    }
                    // A folder may go only to a target at its own level or higher; a folder at
                    // level 2 can move onto level 0, 1 or 2, but not onto a folder at level 3.
                    if (retVal && IsPrintserverFolder(tmplist[0]))
                    {
                        retVal = (target.Level <= tmplist[0].Level);
                    }
                    if (retVal)
                    {
                        retVal = target.Name != parentNode.Name;
                    }
                    if (retVal)
                    {
                        retVal = target.Name != tmplist[0].Name;
                    }
                    if (retVal && IsPrintserverFolder(tmplist[0]))
                    {
                        // Folder names are checked silently here so hovering shows no dialog;
                        // DragDrop checks again with a message.
                        retVal = !IsFoldernameExists(tmplist[0].Text, target, false, StaticFunctions.Access2API.Resources.WinUIStrings);
                    }
                }
                if (retVal)
                {
                    dea.Effect = DragDropEffects.Move;
                }
                else
                {
                    dea.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Applies a move from the PS tree: sets the source entry's ParentIdentifier from the
        /// target node and redraws through ShowPrintserver. Apart from the folder name, the
        /// DragOver rules are not checked again here.
        /// </summary>
        internal void PrintserverPSView_DragDrop(object obj, DragEventArgs dea)
        {
            try
            {
                TreeNode[] tmplist = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.TreeViewNodes.Find(dea.Data.GetData(DataFormats.Text).ToString(), true);
                if (tmplist == null || tmplist.Length == 0)
                {
                    return;
                }
                if (tmplist[0].Parent == null)
                {
                    return;
                }
                TreeNode target = StaticFunctions.UI2API.MainFormInstance.PSViewPrintserverControl.GetNode(dea.X, dea.Y);
                TreeNode SourceNode = tmplist[0];
                if (target != null)
                {
                    string Identifier = string.Empty;
                    string ParentIdentifier = string.Empty;
                    if (IsPrintserver(SourceNode))
                    {
                        Identifier = SourceNode.Tag.ToString().Replace("PSµ", string.Empty);
                    }
                    if (IsPrintserverFolder(SourceNode))
                    {
                        // A clashing folder name shows the warning and stops the drop without any
                        // change.
                        if (IsFoldernameExists(SourceNode.Text, target, true, StaticFunctions.Access2API.Resources.WinUIStrings))
                        {
                            return;
                        }
                        Identifier = SourceNode.Tag.ToString().Replace("PFµ", string.Empty);
                    }
                    // Dropping on the root leaves ParentIdentifier empty, which
                    // SetPrintserverTreenode places under the root; a server or folder target
                    // supplies its identifier without the prefix.
                    if (!IsRootNode(target))
                    {
                        if (IsPrintserver(target))
                        {
                            ParentIdentifier = target.Tag.ToString().Replace("PSµ", string.Empty);
                        }
                        if (IsPrintserverFolder(target))
                        {
                            ParentIdentifier = target.Tag.ToString().Replace("PFµ", string.Empty);
                        }
                    }
                    
                    if (_loadedObjects.ContainsKey(Identifier))
                    {
                        _loadedObjects[Identifier].ParentIdentifier = ParentIdentifier;
                        // An entry still IsNew keeps that state, so it is still reported as new;
                        // any other state becomes IsChanged and shows up in
                        // GetChangedServerObjects.
                        if (_loadedObjects[Identifier].TypeOfChange != ChangeTypes.IsNew)
                        {
                            _loadedObjects[Identifier].TypeOfChange = ChangeTypes.IsChanged;
                        }
                    }

                    ((IDisplayPrintserver)StaticFunctions.UI2API).ShowPrintserver(LoadedServer);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
    }
}
