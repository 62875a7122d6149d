/*
 * Keeps an in-memory set of favorite printer lists, edits it through dialogs and drag and drop,
 * and mirrors it into the private and public tree views of the main form. Lists live in
 * _LoadedLists under their Identifier, or under their name while they have none, and edits only
 * change the objects there and set TypeOfChange, which GetChangedListObjects later gathers. Tree
 * nodes carry a three-character prefix plus that same key in Tag and Name, so the node helpers can
 * map a node back to its list or printer. NewFavoriteList and EditFavoriteList leave a node name
 * in _LastEdit for SelectEditedFavoriteList to use after GenerateTreeList has rebuilt the trees,
 * and the drag handlers pack list and printer tags into text that feeds AssignPrinter2List and
 * RemovePrinterFromList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
	/// <summary>
	/// LoadedLists must be assigned before most members are used; those that walk _LoadedLists
	/// throw on null, and most of them catch the exception, log it and return false, null or -1.
	/// </summary>
	class FavoriteListOperations
	{
		#region [ "Fielda" ] 

		/// <summary>
		/// Filter text used while building tree nodes; null, empty or whitespace shows every list
		/// and printer without highlighting.
		/// </summary>
		internal string SearchString = string.Empty;
		/// <summary>
		/// Node name, tree prefix plus dictionary key, of the list last created or edited; empty
		/// when there is nothing to reselect.
		/// </summary>
		private string _LastEdit;
		/// <summary>
		/// Tells SelectEditedFavoriteList whether _LastEdit is looked up in the public tree or the
		/// private one.
		/// </summary>
		private bool _EditedObjectPublic;
		/// <summary>
		/// Asked by GetListNode whether each printer may be shown; it must be set before a tree is
		/// built from lists that have printers, or building stops at the first such list.
		/// </summary>
		private UIClasses.PrinterFilter _PrinterFilter;
		/// <summary>
		/// Key is the list's Identifier, or its ItemName while Identifier is empty; deleted lists
		/// that have an identifier stay here flagged IsDeleted.
		/// </summary>
		private Dictionary<string, Classes.FavoriteList> _LoadedLists;

		#endregion

		#region [ "Properties" ]

		

		/// <summary>
		/// Write-only; the filter can be replaced but not read back.
		/// </summary>
		internal UIClasses.PrinterFilter PrinterFilterObject
		{ 
			set { _PrinterFilter = value; }
		}
        /// <summary>
        /// The getter returns the dictionary object itself, so every change this class makes is
        /// seen by whoever assigned it.
        /// </summary>
        internal Dictionary<string, Classes.FavoriteList> LoadedLists
        {
            get { return _LoadedLists; }
            set { _LoadedLists = value; }
        }
		#endregion

		#region [ "Interface Methods" ]

        /// <summary>
        /// Relabels nodes whose text comes from resources after a language switch; only the first
        /// match of each Find is updated.
        /// </summary>
        internal void UILanguageChanged(System.Resources.ResourceManager CommonResources)
		{
			TreeNode[] nl = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.TreeViewNodes.Find("RPµ", true);
			if (nl != null && nl.Length > 0)
			{
				nl[0].Text = CommonResources.GetString("DeletedPrinter");
			}
			if (_LoadedLists == null) { return; }
			// Only the first local list is checked, and only when it carries the placeholder name
			// "@LOCAL@" does its node get the localized name.
			Classes.FavoriteList Temp = _LoadedLists.Values.FirstOrDefault(lo => lo.ListType == Common.ListTypes.LocalList);
			if (Temp != null && string.Compare(Temp.ItemName, "@LOCAL@", true) == 0)
			{
				nl = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.TreeViewNodes.Find("LOµ" + Temp.Identifier, true);
				if (nl != null && nl.Length > 0)
				{
					nl[0].Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LocalFavoriteListName");
				}
			}
		}

		/// <summary>
		/// Name clash test: names compare case-insensitively, only lists of the same type count,
		/// deleted lists are ignored. Example: private list "Office" under key "12" renamed
		/// "office" passes because its own key is skipped; a new private list "OFFICE" fails, a
		/// public one passes. Callers here pass only PublicList or PrivateList. Shows a warning and
		/// returns false at the first clash.
		/// </summary>
		private bool IsAvailable(string ListName, string Identifier, Common.ListTypes ListType, System.Resources.ResourceManager UIResources)
		{
			// Identifier is the key of the list being edited (its name while it is unsaved), which
			// is left out of the check.
			foreach (KeyValuePair<string, Classes.FavoriteList> PItem in _LoadedLists)
			{
				if (string.Compare(PItem.Value.ItemName, ListName, true) == 0 && string.Compare(PItem.Key, Identifier, true) != 0 && PItem.Value.ListType == ListType && PItem.Value.TypeOfChange != Common.ChangeTypes.IsDeleted)
				{
					MessageBox.Show(string.Format(UIResources.GetString("MessageNameIsInUse"), UIResources.GetString(Common.ItemTypes.FavoriteList.ToString()), ListName), UIResources.GetString("NewFavoriteListDialog"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True when at least one list has a TypeOfChange other than UnChanged, deletions included;
		/// no loaded lists or an error gives false.
		/// </summary>
		internal bool IsListObjectsChanged()
		{
			try
			{
				List<Classes.FavoriteList> ChangedLists = null;
				ChangedLists = GetChangedListObjects();
				if (ChangedLists != null && ChangedLists.Count > 0)
				{
					return true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Returns null when no lists are loaded, otherwise a possibly empty list of every list
		/// marked IsNew, IsChanged or IsDeleted.
		/// </summary>
		internal List<Classes.FavoriteList> GetChangedListObjects()
		{
			List<Classes.FavoriteList> ChangedLists = null;
			try
			{
				if (_LoadedLists != null)
				{
					ChangedLists = _LoadedLists.Where(x => x.Value.TypeOfChange != Common.ChangeTypes.UnChanged).Select(x => x.Value).ToList();
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return ChangedLists;
		}

		/// <summary>
		/// Resets only the IsSelected flags; the tree selection is left alone.
		/// </summary>
		private void ClearSelection()
		{
			foreach (Classes.FavoriteList List in _LoadedLists.Values)
			{
				List.IsSelected = false;
			}
		}

		/// <summary>
		/// Adds each given printer that the list does not already hold, matched by Identifier, so
		/// repeats are skipped. A blank key, null printer list or the local list gives false; an
		/// unknown key throws KeyNotFoundException, which is logged and also gives false.
		/// </summary>
		internal bool AssignPrinter2List(string ListIdentifier, List<Classes.PrinterObject> PrinterObjects)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(ListIdentifier) || PrinterObjects == null)
				{
					return false;
				}
				Classes.FavoriteList ListToEdit = _LoadedLists[ListIdentifier];
				if (ListToEdit == null || ListToEdit.ListType == Common.ListTypes.LocalList)
				{
					return false;
				}
				Classes.FavoritePrinter Printer2Add;
				if (ListToEdit.Printers == null)
				{
					ListToEdit.Printers = new List<Classes.FavoritePrinter>();
				}

				foreach (var item in PrinterObjects)
				{
					if (ListToEdit.Printers.Where(x => x.Identifier == item.Identifier).FirstOrDefault() == null)
					{
						// CopyTo turns the PrinterObject into a FavoritePrinter; IsAdded is what
						// later picks the changed icon for local printers in GetListNode.
						Printer2Add = item.CopyTo();
						Printer2Add.IsAdded = true;
						Printer2Add.ListIdentifier = ListToEdit.Identifier;
						if (ListToEdit.Printers == null)
						{
							ListToEdit.Printers = new List<Classes.FavoritePrinter>();
						}
						ListToEdit.Printers.Add(Printer2Add.Copy());
					}
				}
				// A list still marked IsNew keeps that mark so it is not relabelled as an update
				// of a stored list.
				if (ListToEdit.TypeOfChange != Common.ChangeTypes.IsNew)
				{
					ListToEdit.TypeOfChange = Common.ChangeTypes.IsChanged;
				}

				// Only the target list and the first printer of the batch are recorded in these
				// shared fields.
				StaticFunctions.UI2API._FavKey = ListIdentifier;
				StaticFunctions.UI2API._FavPOKey = PrinterObjects[0].Identifier;

				return true;
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Builds a job set that makes the machine's remote printer connections match the list,
		/// runs it in the ExecuteList dialog and, if it ran, makes this list the only active one.
		/// Returns false when the dialog reports nothing executed or an error occurs.
		/// </summary>
		internal bool ConnectPrinter(string ListIdentifier)
		{
			try
			{
				Forms.ExecuteList.ExecuteItem Job;

				Dictionary<string, Forms.ExecuteList.ExecuteItem> Operations = new Dictionary<string, Forms.ExecuteList.ExecuteItem>();

				Dictionary<string, Classes.PrinterObject> ExistingPrinters = new Dictionary<string, Classes.PrinterObject>();

				StaticFunctions.DataAccess.ReadCurrentPrinter();

				// Local printers are left out, so they are never offered for disconnection.
				List<Classes.PrinterObject> RemoteList = StaticFunctions.DataAccess.CurrentPrinterObjects.Values.Where(xyz => !xyz.IsLocal).ToList();
				if (RemoteList != null)
				{
					foreach (Classes.PrinterObject localitem in RemoteList)
					{
						// Keyed by UNC path, so two connected printers with the same path make Add
						// throw and the method returns false.
						ExistingPrinters.Add(localitem.UNCPath, localitem.Copy());
					}
				}

				// Job keys are a prefix plus UNC path: "2" for connect, "1" for disconnect,
				// SetDefault's numeric value for set-default. Example: list holds \\srv\A
				// (default) and \\srv\B, machine has \\srv\B and \\srv\C; A gets a connect job and
				// a set-default job, B needs nothing, C gets a disconnect job.
				int Ident = 2;

				if (_LoadedLists[ListIdentifier].Printers != null)
				{
					foreach (var item in _LoadedLists[ListIdentifier].Printers)
					{
						Job = new Forms.ExecuteList.ExecuteItem();
						Job.PrinterName = item.ItemName;
						Job.UNCPath = item.UNCPath;
						// A printer already connected only needs a set-default job, and only when
						// the list wants it as default and it is not default now.
						if (ExistingPrinters.ContainsKey(item.UNCPath))
						{
							if (item.IsDefaultPrinter && !ExistingPrinters[item.UNCPath].IsDefaultPrinter)
							{
								Job.Jobtype = Forms.ExecuteList.JobTypes.SetDefault;
								Operations.Add(Forms.ExecuteList.JobTypes.SetDefault.ToString("d")+item.UNCPath, Job);
							}
							// Removing matched paths leaves ExistingPrinters holding just the
							// connections the list does not contain.
							ExistingPrinters.Remove(item.UNCPath);
						}
						else
						{
							// The driver name is passed only when one is known.
							if (!string.IsNullOrWhiteSpace(item.Driver.DriverName))
							{ Job.DriverName = item.Driver.DriverName; }
							Job.Jobtype = Forms.ExecuteList.JobTypes.Connect;
							Operations.Add(Ident.ToString() + item.UNCPath, Job);
							if (item.IsDefaultPrinter)
							{
								Job = new Forms.ExecuteList.ExecuteItem();
								Job.PrinterName = item.ItemName;
								Job.UNCPath = item.UNCPath;
								Job.Jobtype = Forms.ExecuteList.JobTypes.SetDefault;
								Operations.Add(Forms.ExecuteList.JobTypes.SetDefault.ToString("d")+item.UNCPath, Job);
							}
						}
					}
				}
				// Everything still in ExistingPrinters is not in the list and is disconnected.
				Ident = 1;
				foreach (Classes.PrinterObject localitem in ExistingPrinters.Values)
				{
					Job = new Forms.ExecuteList.ExecuteItem();
					Job.PrinterName = localitem.ItemName;
					Job.UNCPath = localitem.UNCPath;
					Job.Jobtype = Forms.ExecuteList.JobTypes.Disconnect;
					Operations.Add(Ident.ToString() + localitem.UNCPath, Job);
				}

				using (Forms.ExecuteList FormToOpen = new Forms.ExecuteList(StaticFunctions.Access2API.Resources.WinUIStrings))
				{
					FormToOpen.Initialize();
					FormToOpen.Jobs = Operations;

					FormToOpen.ShowDialog();
					// Only after the jobs ran are local printers re-read and the active flags
					// moved; the old active list and this one are both marked IsChanged.
					if (FormToOpen.OperationsExecuted)
					{

						this.RefreshLocalPrinterList();
						foreach (var item in _LoadedLists.Values)
						{
							if (item.Identifier == ListIdentifier)
							{
								item.IsActive = true;
								item.TypeOfChange = Common.ChangeTypes.IsChanged;
							}
							else if (item.IsActive)
							{
								item.IsActive = false;
								item.TypeOfChange = Common.ChangeTypes.IsChanged;
							}
						}
						return true;
					}
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Repeats the dialog until the name is free for the chosen list type or the user cancels,
		/// then adds the list unsaved, keyed by its name.
		/// </summary>
		internal bool NewFavoriteList(System.Resources.ResourceManager UIResources, bool PublicList)
		{
			try
			{
				_LastEdit = string.Empty;
				using (Forms.ASFavoriteListEdit FormToOpen = new Forms.ASFavoriteListEdit(UIResources.GetString("NewFavoriteListDialog"), UIResources))
				{
					FormToOpen.IsPublicList = PublicList;
					Common.ListTypes lType;
					bool Unused = false;
					while (!Unused)
					{
						FormToOpen.SelectName();
						if (FormToOpen.ShowDialog() == DialogResult.Cancel)
						{
							return false;
						}

						if (FormToOpen.IsPublicList) { lType = Common.ListTypes.PublicList; }
						else { lType = Common.ListTypes.PrivateList; }
                        // "µ" is passed as the key to skip, so for any loaded key other than "µ"
                        // no list is excluded from the name check.
                        if (IsAvailable(FormToOpen.TextName, "µ", lType, UIResources))
						{
							Unused = true;
						}
					}

					Classes.FavoriteList NewFavoriteList = new Classes.FavoriteList();
					NewFavoriteList.IsChanged = true;
					if (FormToOpen.IsPublicList) { NewFavoriteList.ListType = Common.ListTypes.PublicList; }
					else { NewFavoriteList.ListType = Common.ListTypes.PrivateList; }
					NewFavoriteList.TypeOfChange = Common.ChangeTypes.IsNew;
					NewFavoriteList.ItemName = FormToOpen.TextName;
					NewFavoriteList.Description = FormToOpen.TextDescription;
					NewFavoriteList.IsSelected = true;

					// ClearSelection runs before Add, so the new list, already flagged IsSelected,
					// keeps its flag and ends up the only selected list.
					ClearSelection();
					_LoadedLists.Add(NewFavoriteList.ItemName, NewFavoriteList);

					// Matches the node Name GetListNode builds for a list without identifier, so
					// SelectEditedFavoriteList can find it.
					_LastEdit = Common.TreeNodePrefix.FAVORITE_LIST + NewFavoriteList.ItemName;
					_EditedObjectPublic = FormToOpen.IsPublicList;

					return true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Edits name, description and, except for the local list, type of the selected list
		/// through the dialog; returns false with nothing selected or on cancel.
		/// </summary>
		internal bool EditFavoriteList(System.Resources.ResourceManager UIResources)
		{
			try
			{
				_LastEdit = string.Empty;
				Classes.FavoriteList ListToEdit = GetSelectedList();
				if (ListToEdit == null)
				{
					return false;
				}

				// OldName is the dictionary key of the list: its Identifier, or its name while it
				// has no identifier.
				string OldName = ListToEdit.Identifier;
				string DialogName = ListToEdit.ItemName;
				// The local list is shown under its localized name instead of the stored
				// placeholder.
				if (ListToEdit.ListType == Common.ListTypes.LocalList && string.Compare(ListToEdit.ItemName, "@LOCAL@", true) == 0)
				{
					DialogName = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LocalFavoriteListName");
				}
				if (string.IsNullOrWhiteSpace(OldName))
				{
					OldName = ListToEdit.ItemName;
				}
				using (Forms.ASFavoriteListEdit FormToOpen = new Forms.ASFavoriteListEdit(string.Format(UIResources.GetString("EditFavoriteListDialog"), DialogName), UIResources))
				{
					FormToOpen.TextName = DialogName;
					FormToOpen.TextDescription = ListToEdit.Description;
					FormToOpen.IsPublicList = ListToEdit.ListType == Common.ListTypes.PublicList;
					// The local list's type cannot be changed in the dialog.
					FormToOpen.CanChangeListType(ListToEdit.ListType != Common.ListTypes.LocalList);
					Common.ListTypes lType;
					bool Unused = false;
					while (!Unused)
					{
						FormToOpen.SelectName();
						if (FormToOpen.ShowDialog() == DialogResult.Cancel)
						{
							return false;
						}
						if (FormToOpen.IsPublicList) { lType = Common.ListTypes.PublicList; }
						else { lType = Common.ListTypes.PrivateList; }
						// The list's own key is skipped, so keeping the current name, in any case,
						// is not a clash.
						if (IsAvailable(FormToOpen.TextName, OldName, lType, UIResources))
						{
							Unused = true;
						}
					}
					// The local list keeps its type, which the dialog does not let the user change.
					if (FormToOpen.IsPublicList) { ListToEdit.ListType = Common.ListTypes.PublicList; }
					else if (ListToEdit.ListType != Common.ListTypes.LocalList) { ListToEdit.ListType = Common.ListTypes.PrivateList; }

					// The dialog has already accepted the new name, so from here on
					// ListToEdit.ItemName no longer matches the key the list was stored under;
					// OldName keeps that key for the re-keying below. A name left as the dialog
					// showed it keeps the stored one, such as the local list's "@LOCAL@".
					if (string.Compare(FormToOpen.TextName, DialogName) != 0)
					{
						ListToEdit.ItemName = FormToOpen.TextName;
					}
					ListToEdit.Description = FormToOpen.TextDescription;
					if (ListToEdit.TypeOfChange != Common.ChangeTypes.IsNew)
					{
						ListToEdit.TypeOfChange = Common.ChangeTypes.IsChanged;
					}

					// An unsaved list is keyed by name and must be moved to its new name; a saved
					// list stays under its Identifier. Example: unsaved "Draft" renamed "Team" is
					// removed under "Draft", added under "Team", and _LastEdit becomes prefix +
					// "Team"; saved list "42" renamed stays under "42".
					if (string.IsNullOrWhiteSpace(ListToEdit.Identifier))
					{
						_LoadedLists.Remove(OldName);
						_LoadedLists.Add(ListToEdit.ItemName, ListToEdit.Copy());
						_LastEdit = ListToEdit.ItemName;
					}
					else
					{
						_LoadedLists[OldName] = ListToEdit.Copy();
						_LastEdit = OldName;
					}

					_EditedObjectPublic = FormToOpen.IsPublicList;

					// Adds the tree prefix so _LastEdit equals the node Name GetListNode will give
					// this list.
					_LastEdit = Common.TreeNodePrefix.FAVORITE_LIST + _LastEdit;

					return true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Deletes the selected list after a Yes/No question whose default is No; non-admins cannot
		/// delete on tab two, and the local list is refused with a message.
		/// </summary>
		internal bool DeleteFavoriteList(System.Resources.ResourceManager UIResources)
		{
			try
			{
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabTwoSelected && !StaticFunctions.IsUserAdmin)
				{
					return false;
				}
				Classes.FavoriteList ListToDelete = GetSelectedList();
				if (ListToDelete == null)
				{
					return false;
				}
				if (ListToDelete.ListType != Common.ListTypes.LocalList)
				{
					if (MessageBox.Show(string.Format(UIResources.GetString("MessageQuestionDelete"), UIResources.GetString(Common.ItemTypes.FavoriteList.ToString()), ListToDelete.ItemName), string.Format(UIResources.GetString("DeleteFavoriteListDialog"), ListToDelete.ItemName), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{

						// An unsaved list has nothing stored to delete and is dropped; a saved one
						// stays flagged IsDeleted so it is still collected by
						// GetChangedListObjects but hidden from the tree and name checks.
						if (string.IsNullOrWhiteSpace(ListToDelete.Identifier))
						{
							_LoadedLists.Remove(ListToDelete.ItemName);
						}
						else
						{
							_LoadedLists[ListToDelete.Identifier].TypeOfChange = Common.ChangeTypes.IsDeleted;
						}

						ClearSelection();
						// FirstOrDefault on the pairs yields a default pair whose Value is null
						// when there is no local list, hence the null test; otherwise the local
						// list becomes the selected one.
						ListToDelete = _LoadedLists.Where(x => x.Value.ListType == Common.ListTypes.LocalList).FirstOrDefault().Value;
						if (ListToDelete != null)
						{
							_LoadedLists[ListToDelete.Identifier].IsSelected = true;
						}
						return true;
					}
				}
				else
				{
					MessageBox.Show(UIResources.GetString("MessageLocalListCanNotDeleted"), UIResources.GetString("MessageboxInfo"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// True when the node's Tag starts with the list prefix and is at least four characters
		/// long, so a tag of the prefix alone is rejected.
		/// </summary>
		internal bool IsFavoriteListNode(System.Windows.Forms.TreeNode SelectedNode)
		{
			try
			{
				if (SelectedNode == null || SelectedNode.Tag == null)
				{
					return false;
				}
				string Tag = SelectedNode.Tag.ToString();
				if (Tag.Length < 4)
				{
					return false;
				}
				string Tag2 = Tag.Substring(0, 3);
				if (Tag2 == Common.TreeNodePrefix.FAVORITE_LIST)
				{
					return true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Accepts both list nodes and printer nodes; for a printer node the list key comes from
		/// its parent's Tag. A printer node without parent throws, which is logged and gives false.
		/// </summary>
		internal bool IsLocalFavoriteListNode(System.Windows.Forms.TreeNode SelectedNode)
		{
			try
			{
				if (SelectedNode == null || SelectedNode.Tag == null)
				{
					return false;
				}
				string Tag = SelectedNode.Tag.ToString();
				if (Tag.Length < 4)
				{
					return false;
				}
				string ListKey = string.Empty;
				if (Tag.Substring(0, 3) == Common.TreeNodePrefix.PRINTER_OBJECT)
				{
					// The key is the tag text after the three-character prefix.
					ListKey = SelectedNode.Parent.Tag.ToString().Substring(3);
				}
				if (Tag.Substring(0, 3) == Common.TreeNodePrefix.FAVORITE_LIST)
				{
					ListKey = Tag.Substring(3);
				}
				if (_LoadedLists.ContainsKey(ListKey) && _LoadedLists[ListKey].ListType == Common.ListTypes.LocalList)
				{
					return true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

        /// <summary>
        /// Same length and prefix test as IsFavoriteListNode, with the printer prefix.
        /// </summary>
        internal bool IsPrinterObjectNode(System.Windows.Forms.TreeNode SelectedNode)
		{
			try
			{
				if (SelectedNode == null || SelectedNode.Tag == null)
				{
					return false;
				}
				string Tag = SelectedNode.Tag.ToString();
				if (Tag.Length < 4)
				{
					return false;
				}
				if (Tag.Substring(0, 3) == Common.TreeNodePrefix.PRINTER_OBJECT)
				{
					return true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Finds the list through the node's parent and the printer by the node's Tag without
		/// prefix; returns the first matching printer's flag, or false when the list is not loaded,
		/// the printer is absent or Printers is null.
		/// </summary>
		internal bool IsPrinterMarkedAsDefault(System.Windows.Forms.TreeNode SelectedNode)
		{
			try
			{
				string ListKey = GetPrinterFavoriteListID(SelectedNode);
				if (!_LoadedLists.ContainsKey(ListKey))
				{
					return false;
				}
				string Tag = SelectedNode.Tag.ToString().Substring(3);
				Classes.FavoriteList List = _LoadedLists[ListKey];
				foreach (Classes.FavoritePrinter Printer in List.Printers)
				{
					if (Printer.Identifier == Tag)
					{
						return Printer.IsDefaultPrinter;
					}
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Adds nodes for every non-deleted list, sorted by name, under the private or public root.
		/// Always returns true, even when an error stopped the loop and was logged.
		/// </summary>
		internal bool GenerateTreeList(System.Windows.Forms.TreeNode PrivateLists, System.Windows.Forms.TreeNode PublicLists)
		{
			try
			{
				System.Windows.Forms.TreeNode ListNode;
				foreach (KeyValuePair<string, Classes.FavoriteList> Pair in _LoadedLists.Where(x => x.Value.TypeOfChange != Common.ChangeTypes.IsDeleted).OrderBy(x => x.Value.ItemName))
				{
					ListNode = GetListNode(Pair.Value);
                    // With a search, a list is shown if it kept any printer node, which
                    // GetListNode adds only for matching printers, or if its name or description
                    // matches. Example: search "lab" shows list "Labels" and list "Office" holding
                    // printer "Lab-1", but highlights only "Labels".
                    if (string.IsNullOrWhiteSpace(SearchString) || ListNode.Nodes.Count != 0 ||
                        ListNode.Text.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0 ||
                        ListNode.ToolTipText.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0)
					{
                        if (!string.IsNullOrWhiteSpace(SearchString))
						{
                            if (ListNode.Text.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                ListNode.ToolTipText.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0)
							{
						        ListNode.BackColor = Helper.UIAPIAgent.SEARCH_HIT;
							}
						}
						switch (Pair.Value.ListType)
						{
							case Common.ListTypes.LocalList:
								// Inserting at index 0 keeps the local list first, whatever the
								// name sort put before it.
								PrivateLists.Nodes.Insert(0, (System.Windows.Forms.TreeNode)ListNode.Clone());
								break;
							case Common.ListTypes.PublicList:
								PublicLists.Nodes.Add((System.Windows.Forms.TreeNode)ListNode.Clone());
								break;
							default:
								PrivateLists.Nodes.Add((System.Windows.Forms.TreeNode)ListNode.Clone());
								break;
						}
					}
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return true;
		}

		/// <summary>
		/// Builds one list node and its printer nodes; Tag and Name use the same key as
		/// _LoadedLists, which is what every Find and tag lookup in this class relies on.
		/// </summary>
		private TreeNode GetListNode(Classes.FavoriteList List)
		{
			TreeNode ListNode = new TreeNode();

			ListNode.Text = List.ItemName;
			ListNode.ToolTipText = List.Description;
			if (string.IsNullOrWhiteSpace(List.Identifier))
			{
				ListNode.Tag = Common.TreeNodePrefix.FAVORITE_LIST + List.ItemName;
				ListNode.Name = Common.TreeNodePrefix.FAVORITE_LIST + List.ItemName;
			}
			else
			{
				ListNode.Tag = Common.TreeNodePrefix.FAVORITE_LIST + List.Identifier;
				ListNode.Name = Common.TreeNodePrefix.FAVORITE_LIST + List.Identifier;
			}
            // Icon order: an active list shows active or active-changed, the local list then
            // overrides with the private icon, and only a node still without icon gets changed or
            // default.
            if (List.IsActive)
            {
                if (List.TypeOfChange != Common.ChangeTypes.UnChanged)
                {
                    ListNode.ImageKey = Common.LMPImages.ListActiveChanged.ToString();
                    ListNode.SelectedImageKey = Common.LMPImages.ListActiveChanged.ToString();
                }
                else
                {
                    ListNode.ImageKey = Common.LMPImages.ListActive.ToString();
                    ListNode.SelectedImageKey = Common.LMPImages.ListActive.ToString();
                }
            }
			if (List.ListType == Common.ListTypes.LocalList)
			{
				if (string.Compare(List.ItemName, "@LOCAL@", true) == 0)
				{
					ListNode.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LocalFavoriteListName");
				}
				ListNode.ImageKey = Common.LMPImages.ListPrivate.ToString();
				ListNode.SelectedImageKey = Common.LMPImages.ListPrivate.ToString();
			}
			if (string.IsNullOrWhiteSpace(ListNode.ImageKey))
			{
				if (List.TypeOfChange != Common.ChangeTypes.UnChanged)
				{
					ListNode.ImageKey = Common.LMPImages.ListChanged.ToString();
					ListNode.SelectedImageKey = Common.LMPImages.ListChanged.ToString();
				}
				else
				{
					ListNode.ImageKey = Common.LMPImages.ListDefault.ToString();
					ListNode.SelectedImageKey = Common.LMPImages.ListDefault.ToString();
				}
			}
			if (List.Printers != null)
			{
				System.Windows.Forms.TreeNode PrinterNode;
				// Local printers come first because true sorts after false and the order is
				// descending; then by name.
				foreach (Classes.FavoritePrinter Printer in List.Printers.OrderByDescending(sort => sort.IsLocal).ThenBy(sort2 => sort2.ItemName))
				{
					// Printers must match the search by name or description and also pass the
					// printer filter.
					if (string.IsNullOrWhiteSpace(SearchString) || Printer.ItemName.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0 || Printer.Description.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						if (_PrinterFilter.IsValidPrinter(Printer))
						{
							PrinterNode = new System.Windows.Forms.TreeNode();
							PrinterNode.Name = Common.TreeNodePrefix.PRINTER_OBJECT + Printer.Identifier;
							PrinterNode.ImageKey = Common.LMPImages.PrinterDefault.ToString();
							PrinterNode.SelectedImageKey = Common.LMPImages.PrinterDefault.ToString();
							// Remote printers show the network icon, active when default; IsAdded
							// and IsChanged alter only the icons of local printers.
							if (!Printer.IsLocal)
							{
								if (Printer.IsDefaultPrinter)
								{
									PrinterNode.ImageKey = Common.LMPImages.PrinterNetworkActive.ToString();
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterNetworkActive.ToString();
								}
								else
								{
									PrinterNode.ImageKey = Common.LMPImages.PrinterNetworkDefault.ToString();
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterNetworkDefault.ToString();
								}
							}
							if (Printer.IsDefaultPrinter && Printer.IsLocal)
							{
								if (Printer.IsAdded || Printer.IsChanged)
								{
									PrinterNode.ImageKey = Common.LMPImages.PrinterActiveChanged.ToString();
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterActiveChanged.ToString();
								}
								else
								{
									PrinterNode.ImageKey = Common.LMPImages.PrinterActive.ToString();
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterActive.ToString();
								}
							}
							else if (Printer.IsLocal)
							{
								if (Printer.IsAdded || Printer.IsChanged)
								{
									PrinterNode.ImageKey = Common.LMPImages.PrinterChanged.ToString();
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterChanged.ToString();
								}
							}
							PrinterNode.Text = Printer.ItemName;
							PrinterNode.Tag = Common.TreeNodePrefix.PRINTER_OBJECT + Printer.Identifier;
							// With an active search every printer node shown here is a hit, so
							// each one is highlighted.
							if (!string.IsNullOrWhiteSpace(SearchString))
							{
								PrinterNode.BackColor = Helper.UIAPIAgent.SEARCH_HIT;
							}
							ListNode.Nodes.Add((System.Windows.Forms.TreeNode)PrinterNode.Clone());
						}
					}
				}
			}
			return ListNode;
		}

		/// <summary>
		/// Reads the selection of the tree on the visible tab, moves from a printer node to its
		/// list node, and matches the list by Identifier first, then by ItemName equal to the node
		/// text, which is how unsaved lists are found. Returns null when nothing fitting is
		/// selected.
		/// </summary>
		internal Classes.FavoriteList GetSelectedList()
		{
			Classes.FavoriteList ListToEdit = null;
			try
			{
				System.Windows.Forms.TreeNode Hit;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
				{
				    Hit = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode;
				}
				else
				{
				    Hit = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.SelectedNode;
				}
				if (IsPrinterObjectNode(Hit))
				{
					Hit = Hit.Parent;
				}
				if (!IsFavoriteListNode(Hit))
				{
					return null;
				}
				// Replace removes every occurrence of the prefix in the tag, leaving the key.
				ListToEdit = _LoadedLists.Values.FirstOrDefault(x => x.Identifier == Hit.Tag.ToString().Replace(Common.TreeNodePrefix.FAVORITE_LIST, string.Empty));
				if (ListToEdit == null)
				{
					ListToEdit = _LoadedLists.Values.FirstOrDefault(x => x.ItemName == Hit.Text);
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return ListToEdit;
		}

		/// <summary>
		/// Looks the printer up by the node Name without prefix, first among PrinterObjects, then
		/// LocalPrinterObjects; null for non-printer nodes or unknown identifiers.
		/// </summary>
		private Classes.PrinterObject GetSelectedPrinter()
		{
			Classes.PrinterObject JustOnePrinter = null;
			try
			{
				System.Windows.Forms.TreeNode Hit;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
				{
				    Hit = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode;
				}
				else
				{
				    Hit = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.SelectedNode;
				}
				if (!IsPrinterObjectNode(Hit))
				{
					return JustOnePrinter;
				}
				string PrinterIdentifier = Hit.Name.Replace(Common.TreeNodePrefix.PRINTER_OBJECT, string.Empty);
				if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(PrinterIdentifier))
				{
					return StaticFunctions.DataAccess.PrinterObjects[PrinterIdentifier];
				}
				if (StaticFunctions.DataAccess.LocalPrinterObjects.ContainsKey(PrinterIdentifier))
				{
					return StaticFunctions.DataAccess.LocalPrinterObjects[PrinterIdentifier];
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return JustOnePrinter;
		}

		/// <summary>
		/// Key of the list that holds a printer node: the parent's Tag after its three prefix
		/// characters; empty for any other node.
		/// </summary>
		internal string GetPrinterFavoriteListID(System.Windows.Forms.TreeNode SelectedNode)
		{
			string ListKey = string.Empty;
			try
			{
				System.Windows.Forms.TreeNode Printer = GetPrinterFavoriteListNode(SelectedNode);
				if (Printer != null)
				{
					ListKey = Printer.Tag.ToString().Substring(3);
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return ListKey;
		}
		/// <summary>
		/// Returns the parent only for printer nodes; list nodes and untagged nodes give null.
		/// </summary>
		internal System.Windows.Forms.TreeNode GetPrinterFavoriteListNode(System.Windows.Forms.TreeNode SelectedNode)
		{
			try
			{
				if (SelectedNode == null || SelectedNode.Tag == null)
				{
					return null;
				}
				string Tag = SelectedNode.Tag.ToString();
				if (Tag.Length < 4)
				{
					return null;
				}
				string Identifier = Tag.Substring(0, 3);
				if (Identifier == Common.TreeNodePrefix.PRINTER_OBJECT)
				{
					return SelectedNode.Parent;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return null;
		}

		/// <summary>
		/// Unlike GetPrinterFavoriteListID this keeps the prefix, which the drag data needs.
		/// </summary>
		internal string GetPrinterFavoriteListKey(System.Windows.Forms.TreeNode SelectedNode)
		{
			string ListKey = string.Empty;
			try
			{
				System.Windows.Forms.TreeNode Printer = GetPrinterFavoriteListNode(SelectedNode);
				if (Printer != null)
				{
					ListKey = Printer.Tag.ToString();
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return ListKey;
		}

        /// <summary>
        /// Index within Nodes of the node whose list has the selected list's name or identifier; -1
        /// when nothing is selected or no node matches.
        /// </summary>
        internal int GetSelectedIndex(TreeNodeCollection Nodes)
		{
			try
			{
				// This local variable hides the SearchString field, so the tree filter text plays
				// no part here.
				string SearchString = string.Empty;
				Classes.FavoriteList SelectedList = GetSelectedList();
				if (SelectedList == null)
				{
					return -1;
				}
				if (string.IsNullOrWhiteSpace(SelectedList.Identifier))
				{
					SearchString = SelectedList.ItemName;
				}
				else
				{
					SearchString = SelectedList.Identifier;
				}
				Classes.FavoriteList TmpList;
				string TmpID;
				foreach (System.Windows.Forms.TreeNode Node in Nodes)
				{
					TmpList = null;
					if (Node.Tag != null)
					{
						TmpID = Node.Tag.ToString().Replace(Common.TreeNodePrefix.FAVORITE_LIST, string.Empty);
						if (_LoadedLists.ContainsKey(TmpID))
						{
							TmpList = _LoadedLists[TmpID];
						}
						if (TmpList != null)
						{
							if (TmpList.ItemName == SearchString)
							{
								return Node.Index;
							}
							if (TmpList.Identifier == SearchString)
							{
								return Node.Index;
							}
						}
					}
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return -1;
		}

		/// <summary>
		/// Works only when a printer node is selected; it hands the printer's UNC path to the queue
		/// viewer.
		/// </summary>
		internal void OpenPrinterQueue()
		{
			try
			{
				Classes.PrinterObject Printer = GetSelectedPrinter();
				if (Printer == null)
				{
					return;
				}
				Common.PrinterAPI.OpenPrintJobs(Printer.UNCPath);
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Same selection rule as OpenPrinterQueue; the test page goes to the selected printer's
		/// UNC path.
		/// </summary>
		internal void PrintTestpage()
		{
			try
			{
				Classes.PrinterObject Printer = GetSelectedPrinter();
				if (Printer == null)
				{
					return;
				}
				Common.PrinterAPI.PrintTestPage(Printer.UNCPath);
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Passes each loaded list's Identifier to RemovePrinterFromList; lists it refuses are
		/// skipped, and the result is true whatever those calls return.
		/// </summary>
		internal bool RemovePrinterFromAllLists(List<Classes.PrinterObject> Printer)
		{
			try
			{
				foreach (Classes.FavoriteList List in _LoadedLists.Values)
				{
					RemovePrinterFromList(List.Identifier, Printer);
				}
				return true;
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Removes the given printers from the list by Identifier; printers not in it are ignored.
		/// False for the local list or an empty printer list.
		/// </summary>
		internal bool RemovePrinterFromList(string ListIdentifier, List<Classes.PrinterObject> Printer)
		{
			try
			{
				Classes.FavoriteList ListToEdit = _LoadedLists[ListIdentifier];
				if (ListToEdit == null || ListToEdit.ListType == Common.ListTypes.LocalList)
				{
					return false;
				}
				if (Printer == null || Printer.Count == 0)
				{
					return false;
				}
				if (ListToEdit.Printers == null)
				{
					ListToEdit.Printers = new List<Classes.FavoritePrinter>();
				}
				if (ListToEdit.RemovedPrinters == null)
				{
					ListToEdit.RemovedPrinters = new List<Classes.FavoritePrinter>();
				}

				foreach (var item in Printer)
				{
					Classes.FavoritePrinter PrinterFound = ListToEdit.Printers.Where(x => x.Identifier == item.Identifier).FirstOrDefault();
					if (PrinterFound != null)
					{
						if (ListToEdit.Printers.IndexOf(PrinterFound) >= 0)
						{
							ListToEdit.Printers.RemoveAt(ListToEdit.Printers.IndexOf(PrinterFound));
							// A list that was already stored keeps a deletion record in
							// RemovedPrinters; a new list just loses the printer.
							if (ListToEdit.TypeOfChange != Common.ChangeTypes.IsNew)
							{
								Classes.FavoritePrinter Printer2Remove = item.CopyTo();
								Printer2Remove.TypeOfChange = Common.ChangeTypes.IsDeleted;
								ListToEdit.RemovedPrinters.Add(Printer2Remove.Copy());
							}
						}
					}
				}
				// The list is marked changed even when none of the printers was found in it.
				if (ListToEdit.TypeOfChange != Common.ChangeTypes.IsNew)
				{
					ListToEdit.TypeOfChange = Common.ChangeTypes.IsChanged;
				}

				return true;
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Must run after the trees were rebuilt; it switches to the tab holding the node named
		/// _LastEdit and selects it. _LastEdit is cleared whether or not the node was found, so
		/// there is one attempt per edit.
		/// </summary>
		internal void SelectEditedFavoriteList()
		{
			try
			{
				if (string.IsNullOrWhiteSpace(_LastEdit))
				{
					return;
				}
				TreeNode[] nl;
				if (_EditedObjectPublic)
				{
					nl = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.TreeViewNodes.Find(_LastEdit, true);
				}
				else
				{
					nl = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.TreeViewNodes.Find(_LastEdit, true);
				}

				if (nl != null && nl.Length > 0)
				{
					if (_EditedObjectPublic)
					{
						StaticFunctions.UI2API.MainFormInstance.UserLists.SelectTabTwo();
						StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.SelectedNode = nl[0];
					}
					else
					{
						StaticFunctions.UI2API.MainFormInstance.UserLists.SelectTabOne();
						StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode = nl[0];
					}
				}
				_LastEdit = string.Empty;
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Sets only the IsSelected flags; an unknown key leaves no list selected.
		/// </summary>
		internal void SetSelectedList(string ListKey)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(ListKey))
				{
					return;
				}

				ClearSelection();

				if (_LoadedLists.ContainsKey(ListKey))
				{
					_LoadedLists[ListKey].IsSelected = true;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Selects and focuses a printer node. The list is matched by Identifier only, so unsaved
		/// lists are not found; PrivateList is searched in the private tree and every other type in
		/// the public one.
		/// </summary>
		internal void SetSelectedPrinter(string ListKey, string PrinterKey)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(ListKey))
				{
					return;
				}
				Classes.FavoriteList ListToEdit = _LoadedLists.Values.FirstOrDefault(x => x.Identifier == ListKey);
				if (ListToEdit == null) { return; }
				TreeNode[] RealFavListNode;
				if (ListToEdit.ListType == Common.ListTypes.PrivateList)
				{
					RealFavListNode = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.TreeViewNodes.Find("LOµ" + ListKey, true);
				}
				else
				{
					RealFavListNode = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.TreeViewNodes.Find("LOµ" + ListKey, true);
				}
				if (RealFavListNode == null || RealFavListNode.Length == 0) { return; }
				if (string.IsNullOrWhiteSpace(PrinterKey)) { return; }
				TreeNode[] RealPrinterNode = RealFavListNode[0].Nodes.Find("POµ" + PrinterKey, true);
				if (RealPrinterNode == null || RealPrinterNode.Length == 0) { return; }
				if (ListToEdit.ListType == Common.ListTypes.PrivateList)
				{
					StaticFunctions.UI2API.MainFormInstance.UserLists.SelectTabOne();
					StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode = RealPrinterNode[0];
					StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.Focus();
				}
				else
				{
					StaticFunctions.UI2API.MainFormInstance.UserLists.SelectTabTwo();
					StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.SelectedNode = RealPrinterNode[0];
					StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.Focus();
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

        /// <summary>
        /// Makes one printer of the list the default and clears the flag on every other printer.
        /// For the local list the system default is set first and a failure returns false; for
        /// other lists the target's flag toggles, so a second call on the same printer leaves the
        /// list without default. Example: A default, call for B: A cleared, B set; call for B
        /// again: B cleared.
        /// </summary>
        internal bool SetDefaultPrinterInList(string ListIdentifier, string PrinterID, TreeNodeCollection ListNodes)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(ListIdentifier))
				{
					return false;
				}
				Classes.FavoriteList ListToEdit = _LoadedLists[ListIdentifier];
				if (ListToEdit == null)
				{
					return false;
				}
				if (ListToEdit.Printers == null)
				{
					ListToEdit.Printers = new List<Classes.FavoritePrinter>();
				}
				System.Windows.Forms.TreeNode PrinterNode = null;
				System.Windows.Forms.TreeNode ListNode = null;
				// ContainsKey checks the Name of the nodes directly in ListNodes.
				if (ListNodes.ContainsKey(Common.TreeNodePrefix.FAVORITE_LIST + ListIdentifier))
				{
					ListNode = ListNodes[Common.TreeNodePrefix.FAVORITE_LIST + ListIdentifier];
				}

				foreach (var item in ListToEdit.Printers)
				{
					if (item.Identifier == PrinterID)
					{
						// For the local list the system call decides; the in-memory flag is set
						// only once it has succeeded.
						if (ListToEdit.ListType == Common.ListTypes.LocalList)
						{
							if (!StaticFunctions.Access2API.PrinterOperations.SetDefaultPrinter(item))
							{
								StaticFunctions.LogError(StaticFunctions.Access2API.PrinterOperations.GetLastError());
								return false;
							}
							item.IsDefaultPrinter = true;
						}
						else
						{
							item.IsDefaultPrinter = !item.IsDefaultPrinter;
							item.IsChanged = true;
							item.TypeOfChange = Common.ChangeTypes.IsChanged;
						}
						if (ListNode != null)
						{
							if (ListNode.Nodes.ContainsKey(Common.TreeNodePrefix.PRINTER_OBJECT + PrinterID))
							{
								PrinterNode = ListNode.Nodes.Find(Common.TreeNodePrefix.PRINTER_OBJECT + PrinterID, true)[0];
							}
						}
						if (PrinterNode != null)
						{
							// Local list nodes show the real state with local or network icons;
							// other lists show the changed variants because the change is not
							// stored yet.
							if (item.IsDefaultPrinter)
							{
								if (ListToEdit.ListType == Common.ListTypes.LocalList)
								{
									if (item.IsLocal)
									{
										PrinterNode.SelectedImageKey = Common.LMPImages.PrinterActive.ToString();
										PrinterNode.ImageKey = Common.LMPImages.PrinterActive.ToString(); ;
									}
									else
									{
										PrinterNode.SelectedImageKey = Common.LMPImages.PrinterNetworkActive.ToString();
										PrinterNode.ImageKey = Common.LMPImages.PrinterNetworkActive.ToString();
									}
								}
								else
								{
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterActiveChanged.ToString();
									PrinterNode.ImageKey = Common.LMPImages.PrinterActiveChanged.ToString();
								}
							}
							else
							{
								if (ListToEdit.ListType == Common.ListTypes.LocalList)
								{
									if (item.IsLocal)
									{
										PrinterNode.SelectedImageKey = Common.LMPImages.PrinterDefault.ToString();
										PrinterNode.ImageKey = Common.LMPImages.PrinterDefault.ToString();
									}
									else
									{
										PrinterNode.SelectedImageKey = Common.LMPImages.PrinterNetworkDefault.ToString();
										PrinterNode.ImageKey = Common.LMPImages.PrinterNetworkDefault.ToString();
									}
								}
								else
								{
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterChanged.ToString();
									PrinterNode.ImageKey = Common.LMPImages.PrinterChanged.ToString();
								}
							}
						}
					}
					else if (item.IsDefaultPrinter)
					{
						item.IsDefaultPrinter = false;
						if (ListToEdit.ListType != Common.ListTypes.LocalList)
						{
							item.IsChanged = true;
							item.TypeOfChange = Common.ChangeTypes.IsChanged;
						}
						if (ListNode != null)
						{
							if (ListNode.Nodes.ContainsKey(Common.TreeNodePrefix.PRINTER_OBJECT + item.Identifier))
							{
								PrinterNode = ListNode.Nodes.Find(Common.TreeNodePrefix.PRINTER_OBJECT + item.Identifier, true)[0];
							}
						}
						if (PrinterNode != null)
						{
							if (ListToEdit.ListType == Common.ListTypes.LocalList)
							{
								if (item.IsLocal)
								{
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterDefault.ToString();
									PrinterNode.ImageKey = Common.LMPImages.PrinterDefault.ToString();
								}
								else
								{
									PrinterNode.SelectedImageKey = Common.LMPImages.PrinterNetworkDefault.ToString();
									PrinterNode.ImageKey = Common.LMPImages.PrinterNetworkDefault.ToString();
								}
							}
							else
							{
								PrinterNode.SelectedImageKey = Common.LMPImages.PrinterChanged.ToString();
								PrinterNode.ImageKey = Common.LMPImages.PrinterChanged.ToString();
							}
						}
					}
				}
				// The local list is re-read from the machine; other lists get a changed icon and
				// are marked IsChanged unless IsNew, inside the check for their node.
				if (ListToEdit.ListType == Common.ListTypes.LocalList)
				{
					RefreshLocalPrinterList();
				}
				else
				{
					if (ListNode != null)
					{
						if (ListToEdit.IsActive)
						{
							ListNode.ImageKey = Common.LMPImages.ListActiveChanged.ToString();
							ListNode.SelectedImageKey = Common.LMPImages.ListActiveChanged.ToString();
						}
						else
						{
							ListNode.ImageKey = Common.LMPImages.ListChanged.ToString();
							ListNode.SelectedImageKey = Common.LMPImages.ListChanged.ToString();
						}
						if (ListToEdit.TypeOfChange != Common.ChangeTypes.IsNew)
						{
							ListToEdit.TypeOfChange = Common.ChangeTypes.IsChanged;
						}
					}
				}
				return true;
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
			return false;
		}

		/// <summary>
		/// Re-reads the current printers, then writes the local printers for the current user and
		/// reads them back only if that write succeeded.
		/// </summary>
		internal void RefreshLocalPrinterList()
		{

			try
			{
				StaticFunctions.DataAccess.ReadCurrentPrinter();

				using (Helper.RetrieveData Data = new Helper.RetrieveData())
				{
					if (Data.WriteLocalPrinters(StaticFunctions.CurrentUser))
					{
						Data.GetLocalPrinter(StaticFunctions.CurrentUser);
					}
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}
		#endregion

		#region [ "Eventhandler" ]

		/// <summary>
		/// Searches only the private tree: first the list node by ParentIdentifier, then the
		/// printer node inside it, and selects it if both are found.
		/// </summary>
		internal void Printer_DoubleClicked(object sender, PrinterObjectDoubleClickedEventArgs e)
		{
			try
			{
				if (e.SelectedPrinter == null)
				{
					return;
				}
				System.Windows.Forms.TreeNode[] Foundlist = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.TreeViewNodes.Find(e.ParentIdentifier, true);
				if (Foundlist != null && Foundlist.Length > 0)
				{
					Foundlist = Foundlist[0].Nodes.Find("POµ" + e.SelectedPrinter.Identifier, true);
				}
				if (Foundlist != null && Foundlist.Length > 0)
				{
					StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode = Foundlist[0];
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Starts a drag only for printer nodes outside the local list and not in read-only mode;
		/// the dragged text is "&lt;list node tag&gt;|&lt;printer node tag&gt;".
		/// </summary>
		internal void FavoriteLists_BeginDrag(object sender, ItemDragEventArgs e)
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
				if (IsLocalFavoriteListNode((TreeNode)e.Item))
				{
					return;
				}
				if (IsPrinterObjectNode((System.Windows.Forms.TreeNode)e.Item))
				{
					string PrinterObject = GetPrinterFavoriteListKey((System.Windows.Forms.TreeNode)e.Item);
					((TreeView)sender).DoDragDrop(PrinterObject + "|" + ((TreeNode)e.Item).Tag.ToString(), DragDropEffects.All);
				}
				return;
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Sets the drag effect: none while tab one shows a selected local-list node, over the
		/// local list, over no node, or over the list the printer came from.
		/// </summary>
		private void DragOver(ref DragEventArgs dea, System.Windows.Forms.TreeNode TargetNode)
		{
			try
			{
				bool foundOne = false;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected && IsLocalFavoriteListNode(StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode))
				{
					dea.Effect = DragDropEffects.None;
					return;
				}
				if (TargetNode != null)
				{
					foundOne = !IsLocalFavoriteListNode(TargetNode);
					if (foundOne && IsPrinterObjectNode(TargetNode))
					{
						// A printer node stands for its parent list.
						TargetNode = GetPrinterFavoriteListNode(TargetNode);
						foundOne = !(TargetNode == null);
					}
					int SeparatorIndex = dea.Data.GetData(DataFormats.Text).ToString().IndexOf("|");
					if (foundOne && SeparatorIndex > 0)
					{
						// Compares the target list key with the text before the bar minus "LOµ".
						// Example: a printer dragged from list 12 onto list 12 gives none; onto
						// list 15 it is allowed.
						foundOne = TargetNode.Tag.ToString().Substring(3) != dea.Data.GetData(DataFormats.Text).ToString().Substring(0, SeparatorIndex).Replace("LOµ", string.Empty);
					}
				}
				if (foundOne)
				{
					// KeyState bits: 1 left button, 4 Shift, 8 Ctrl; so left or Shift+left moves,
					// Ctrl+left copies, and other states keep the previous effect.
					if (dea.KeyState == 1 || dea.KeyState == 5)
					{
						dea.Effect = DragDropEffects.Move;
					}
					else if (dea.KeyState == 9)
					{
						dea.Effect = DragDropEffects.Copy;
					}
				}
				else
				{
					dea.Effect = DragDropEffects.None;
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Picks the node under the cursor in the tree on the visible tab and passes it to
		/// DragOver.
		/// </summary>
		internal void FavoriteLists_DragOver(object obj, DragEventArgs dea)
		{
			try
			{
				System.Windows.Forms.TreeNode TargetNode;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
				{
					TargetNode = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.GetNode(dea.X, dea.Y);
				}
				else
				{
					TargetNode = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.GetNode(dea.X, dea.Y);
				}
				DragOver(ref dea, TargetNode);
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Same as FavoriteLists_DragOver.
		/// </summary>
		internal void FavoriteListPrinters_DragOver(object obj, DragEventArgs dea)
		{
			try
			{
				System.Windows.Forms.TreeNode TargetNode;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
				{
					TargetNode = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.GetNode(dea.X, dea.Y);
				}
				else
				{
					TargetNode = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.GetNode(dea.X, dea.Y);
				}
				DragOver(ref dea, TargetNode);
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Adds the dropped printers to the target list and, on a move, removes them from the
		/// source list, then redraws both trees. Drops on the local list are ignored.
		/// </summary>
		private void DragDrop(DragEventArgs dea, System.Windows.Forms.TreeNode TargetNode)
		{
			try
			{
				if (TargetNode != null)
				{
					if (IsLocalFavoriteListNode(TargetNode))
					{
						return;
					}
					if (IsPrinterObjectNode(TargetNode))
					{
						TargetNode = GetPrinterFavoriteListNode(TargetNode);
					}
					string TargetIdentifier = TargetNode.Tag.ToString().Replace("LOµ", string.Empty);
					string SourceObject = dea.Data.GetData(DataFormats.Text).ToString();
					System.Collections.Generic.List<Classes.PrinterObject> DragDropObjects = new System.Collections.Generic.List<Classes.PrinterObject>();
					int SeparatorIndex = 0;
					string SourceIdentifier;
					string SourceList = string.Empty;
					// The text may hold several lines, each "<list tag>|<printer tag>" or a bare
					// printer tag; a later line naming a list replaces the source list found
					// earlier.
					foreach (string DataPackage in SourceObject.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
					{
						SeparatorIndex = DataPackage.IndexOf("|");
						SourceIdentifier = DataPackage;
						if (SeparatorIndex > 0)
						{
							if (DataPackage.IndexOf("LOµ") >= 0)
							{
								SourceList = DataPackage.Substring(0, SeparatorIndex).Replace("LOµ", string.Empty);
							}
							SourceIdentifier = SourceIdentifier.Substring(SeparatorIndex + 1);
						}
						SourceIdentifier = SourceIdentifier.Replace("POµ", string.Empty);
						// Only identifiers known in PrinterObjects are kept; unknown ones are
						// skipped.
						if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(SourceIdentifier))
						{
							DragDropObjects.Add(StaticFunctions.DataAccess.PrinterObjects[SourceIdentifier]);
						}
					}
					AssignPrinter2List(TargetIdentifier, DragDropObjects);
					// Copy drops and data without a source list only add; RemovePrinterFromList
					// refuses the local list as source.
					if (dea.Effect == DragDropEffects.Move && !string.IsNullOrWhiteSpace(SourceList))
					{
						RemovePrinterFromList(SourceList, DragDropObjects);
					}
					((UIControls.IDisplayFavoriteLists)StaticFunctions.UI2API).ShowLists(_LoadedLists);
				}
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Picks the node under the cursor in the tree on the visible tab and passes it to
		/// DragDrop.
		/// </summary>
		internal void FavoriteLists_DragDrop(object obj, DragEventArgs dea)
		{
			try
			{
				System.Windows.Forms.TreeNode TargetNode;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
				{
					TargetNode = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.GetNode(dea.X, dea.Y);
				}
				else
				{
					TargetNode = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.GetNode(dea.X, dea.Y);
				}
				DragDrop(dea, TargetNode);
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}

		/// <summary>
		/// Same as FavoriteLists_DragDrop; the node found is the drop target.
		/// </summary>
		internal void FavoriteListPrinters_DragDrop(object obj, DragEventArgs dea)
		{
			try
			{
				System.Windows.Forms.TreeNode sourceTreenode;
				if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
				{
					sourceTreenode = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.GetNode(dea.X, dea.Y);
				}
				else
				{
					sourceTreenode = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.GetNode(dea.X, dea.Y);
				}
				DragDrop(dea, sourceTreenode);
			}
			catch (Exception OpEx)
			{
				StaticFunctions.LogError(OpEx);
			}
		}
		#endregion
	}
}
