/*
 * Shared handlers for the auto-connect workspace's department, computer, user and list trees.
 * ReadData loads each tree's node images once and rebuilds it; the other handlers route an action
 * to the department, computer or user variant for the selected target tab, or rebuild trees after
 * a change. Filter and search changes are stored in _filter, _SourceSearch or _TargetSearch before
 * the Build methods run. Drag and drop uses a newline-separated text payload: a type|sourceID
 * header line, then one item key per line. Departments_BeginDrag writes it for favorite lists and
 * the Drop methods read it. Most handlers log exceptions instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.UIControls;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.UI.Win.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
	internal partial class AutoConnectOperations
	{				
		#region [ ReadData, ReloadData ]
		/// <summary>
		/// Fills each tree's image collection on first use and then rebuilds that tree, in the
		/// order department, computer, user, list. The sender and event arguments are never read,
		/// which lets ReloadData pass nulls. One try block wraps all four sections, so an exception
		/// in one section skips every later section and is only logged.
		/// </summary>
		internal void ReadData(object sender, EventArgs e)
		{
			try
			{
				#region  [Department Tree ] 
				// The Count check makes image loading a one-time step per tree; later calls only
				// rebuild. Each image is keyed by the enum member's name and loaded at 16 pixels.
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Count == 0)
				{
					StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.ProgramUsersDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.ProgramUsersDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.MachineDefault.ToString(), CommonFunctions.GetImage(LMPImages.MachineDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.ProgramUserDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUserDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.PrintserverDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.LocationDefault.ToString(), CommonFunctions.GetImage(LMPImages.LocationDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.TreenodeImages.Add(LMPImages.OUDefault.ToString(), CommonFunctions.GetImage(LMPImages.OUDefault, 16));
				}
			    
				// Runs on every call and comes after the image block, so the tree's image
				// collection is already filled when it is rebuilt.
				BuildDepartmentTree();
				
				#endregion
					
				#region  [Computer Tree ]
				// Same pattern for the computer tree, whose image collection is checked and filled
				// independently of the department tree's.
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Count == 0)
				{
					StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.Computers.ToString(), CommonFunctions.GetImage(LMPImages.Computers, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.MachineDefault.ToString(), CommonFunctions.GetImage(LMPImages.MachineDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.MachineDefault.ToString(), CommonFunctions.GetImage(LMPImages.MachineDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.PrintserverDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.LocationDefault.ToString(), CommonFunctions.GetImage(LMPImages.LocationDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree.TreenodeImages.Add(LMPImages.OUDefault.ToString(), CommonFunctions.GetImage(LMPImages.OUDefault, 16));
				}
				
				BuildComputerTree();
				
				#endregion
					
				#region  [User Tree ]
				// Same pattern for the user tree, with user images but no machine image.
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Count == 0)
				{
					StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.ProgramUserDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUserDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.ProgramUsersDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.PrintserverDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.LocationDefault.ToString(), CommonFunctions.GetImage(LMPImages.LocationDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree.TreenodeImages.Add(LMPImages.OUDefault.ToString(), CommonFunctions.GetImage(LMPImages.OUDefault, 16));
				}
				
				BuildUserTree();
				
				#endregion
					
				#region  [List Tree ]
				// The list tree gets neither user nor machine images.
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Count == 0)
				{
					StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.RootDefault.ToString(), CommonFunctions.GetImage(LMPImages.RootDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.PrintserverDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.LocationDefault.ToString(), CommonFunctions.GetImage(LMPImages.LocationDefault, 16));
			    	StaticFunctions.UI2API.MainFormInstance.AutoConnectListTree.TreenodeImages.Add(LMPImages.OUDefault.ToString(), CommonFunctions.GetImage(LMPImages.OUDefault, 16));
				}
				
				BuildListTree();
				
				#endregion
			}
			catch (Exception ex)
			{
				// Logged and swallowed, so callers such as ReloadData never see the exception.
				StaticFunctions.LogError(ex);
			}
		}
		
		/// <summary>
		/// Re-runs the whole image-and-build sequence without an event; since ReadData catches its
		/// own exceptions, this catch only sees failures outside that body.
		/// </summary>
		internal void ReloadData()
		{
			try
			{
				ReadData(null, null);
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
		
		#region  [Remove List from Targets]
		/// <summary>
		/// Event save method that takes care of deleting a FavoriteList from the currently selected item.
		/// </summary>
		internal void RemoveList(object sender, EventArgs e)
		{
			try
			{
				// The three tab checks are independent ifs rather than else-if, so each tab whose
				// flag is set runs its own removal. The list key is read from that tab's tree
				// view.
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
				{
					FavoriteListRemoveFromDepartment(GetListKeyFromDepartmentTreeView());
				}
				
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
				{
					FavoriteListRemoveFromComputer(GetListKeyFromComputerTreeView());
				}
				
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
				{
					FavoriteListRemoveFromUser(GetListKeyFromUserTreeView());
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
		
		#region  [Selected Tab Changed ]
		/// <summary>
		/// Re-analyzes the selected node of the active target tab. TargetSearchStringChanged calls
		/// this with nulls after rebuilding the trees, so the arguments must stay unused.
		/// </summary>
		internal void SelectedTabChanged(object sender, EventArgs e)
		{
			try
			{
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
				{
					AnalyzeDepartmentSelectedNode();
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
				{
					AnalyzeComputerSelectedNode();
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
				{
					AnalyzeUserSelectedNode();
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
		
		#region  [Show Object Properties ]
		/// <summary>
		/// Shows CurrentObject in a modal property grid with editing turned off; the using block
		/// disposes the form as soon as ShowDialog returns.
		/// </summary>
		private void ShowPropertiesDialog(object CurrentObject, string ObjectName)
		{
			try
			{
				using (PropertyGridForm CurrentForm = new PropertyGridForm())
				{
					CurrentForm.Initialize(ObjectName, StaticFunctions.Access2API.Resources.WinUIStrings);
					CurrentForm.PropertyGrid.ReadOnlyProperties = true;
					CurrentForm.PropertyGrid.PropertiesSelectedObject = CurrentObject;
					CurrentForm.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		
		/// <summary>
		/// Routes a properties request for the selected tree node to the department, computer or
		/// user handler for the active target tab.
		/// </summary>
		internal void ShowTargetProperties(object sender, EventArgs e)
		{
			try
			{
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
				{
					ShowDepartmentSelectedNodeProperties();
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
				{
					ShowComputerSelectedNodeProperties();
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
				{
					ShowUserSelectedNodeProperties();
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		
		/// <summary>
		/// Same routing as ShowTargetProperties, but for the selected list item instead of the tree
		/// node.
		/// </summary>
		internal void ShowTargetListProperties(object sender, EventArgs e)
		{
			try
			{
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
				{
					ShowDepartmentSelectedListItemProperties();
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
				{
					ShowComputerSelectedListItemProperties();
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
				{
					ShowUserSelectedListItemProperties();
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
		
		#region  [Printer Double Clicked]
		/// <summary>
		/// Selects the tree node of a double-clicked printer in two steps: find the parent node
		/// keyed by the prefix plus e.ParentIdentifier anywhere in the active tree, then search
		/// only below the first match for "POµ" plus the printer's Identifier. A null printer ends
		/// the handler at once.
		/// </summary>
		internal void Printer_DoubleClicked(object sender,PrinterObjectDoubleClickedEventArgs e)
		{
			try
			{
				if (e.SelectedPrinter == null)
				{
					return;
				}
				
				// Marker put in front of the parent identifier to form the node key; the printer
				// lookup below uses its own marker.
				string prefix = "LOµ";
				ASViewTree SelectedTree = null;
				
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabOneSelected)
				{
					SelectedTree = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree;
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabTwoSelected)
				{
					SelectedTree = StaticFunctions.UI2API.MainFormInstance.AutoConnectComputersTree;
				}
				if (StaticFunctions.UI2API.MainFormInstance.AutoConnectWorkspace.TargetCtrl.IsTabThreeSelected)
				{
					SelectedTree = StaticFunctions.UI2API.MainFormInstance.AutoConnectUsersTree;
				}
				
				// Find with true searches all descendants and returns an empty array when nothing
				// matches, so a missing parent leaves nodes empty and both later steps are
				// skipped.
				TreeNode[] nodes = SelectedTree.TreeViewNodes.Find(prefix + e.ParentIdentifier ,true);
				if (nodes != null && nodes.Length > 0)
				{
					nodes = nodes[0].Nodes.Find("POµ" + e.SelectedPrinter.Identifier, true);
				}
				if (nodes != null && nodes.Length > 0)
				{
					// When several nodes share the key, only the first match is selected.
					SelectedTree.SelectedNode = nodes[0];
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
		
		#region  [Printer Filter Changed]
		/// <summary>
		/// Chooses which trees to rebuild from filter flags. An active incoming filter decides with
		/// its own flags; an inactive one decides with the previous filter's flags, so trees
		/// filtered before are rebuilt unfiltered. Example: old filter with FilterTargetPrinter
		/// true and FilterSourcePrinter false, new filter inactive: department, computer and user
		/// trees rebuild, the list tree does not. There is no try block, so exceptions reach the
		/// caller.
		/// </summary>
		internal void PrinterFilterChanged(object sender, PrinterFilterChangedEventArgs e)
		{
			bool TargetFilterChanged;
			bool SourceFilterChanged;
			
			if (e.CurrentPrinterFilter.IsActive)
			{
				TargetFilterChanged = e.CurrentPrinterFilter.FilterTargetPrinter;
				SourceFilterChanged = e.CurrentPrinterFilter.FilterSourcePrinter;
			}
			else
			{
				// Reads the previous filter, so _filter must already hold a value whenever an
				// inactive filter arrives.
				TargetFilterChanged = _filter.FilterTargetPrinter;
				SourceFilterChanged = _filter.FilterSourcePrinter;
			}
			
			// _filter holds the new filter before any rebuild call below runs.
			_filter = e.CurrentPrinterFilter;
			
			if (TargetFilterChanged)
			{
				BuildDepartmentTree();
				BuildComputerTree();
				BuildUserTree();
			}
			if (SourceFilterChanged)
			{
				BuildListTree();
			}
		}
		#endregion
		
		#region   [Search Strings Changed ]
		/// <summary>
		/// Search string for SourceTree was changed.
		/// </summary>
		internal void SourceSearchStringChanged(object sender,StringValueChangedEventArgs e)
		{
			// Stores the text first, then rebuilds only the list tree; the target trees are left
			// as they are.
			_SourceSearch = e.StringValue;
			BuildListTree();
		}
		
		/// <summary>
		/// Search string for TargetTree was changed.
		/// </summary>
		internal void TargetSearchStringChanged(object sender,StringValueChangedEventArgs e)
		{
			// Stores the text, rebuilds the three target trees, then calls SelectedTabChanged so
			// the active tab's selected node is analyzed again in the rebuilt tree.
			_TargetSearch = e.StringValue;
			BuildComputerTree();
			BuildDepartmentTree();
			BuildUserTree();
			SelectedTabChanged(null, null);
		}
		#endregion

		#region  [Drop Favorite Lists from Departments as lost Computers ]
		/// <summary>
		/// Adds AD groups dragged from one department to the department DropDepartmentID. The
		/// payload's first line is a header whose text after the first '|' is the source department
		/// ID; each later line is a group identifier. Returns false for an unknown target or source
		/// department, a header with no '|' after its first character, or an empty payload;
		/// otherwise true, even if no identifier matched.
		/// </summary>
		private bool DropADGroups(string DaDData,string DropDepartmentID)
		{
			try
			{
				// department the ADGroups were dropped on
				Department DropDepartment = null;
				if (StaticFunctions.DataAccess.Departments.ContainsKey(DropDepartmentID))
				{
					DropDepartment = StaticFunctions.DataAccess.Departments[DropDepartmentID];
				}
				else
				{
					return false;
				}
				
				// search the department that is owner of the dragged ADGroups
				Department DropSourceDepartment = null;
				
				// RemoveEmptyEntries drops blank lines and a trailing newline; an empty payload
				// yields an empty array and falls through to return false. Example: lines "T|D1",
				// "G1", "G2" give source D1 and groups G1 and G2.
				string[] DaDarr = DaDData.Split(new string[]{Environment.NewLine},StringSplitOptions.RemoveEmptyEntries);
				if (DaDarr != null && DaDarr.Length > 0)
				{
					// IndexOf returns -1 when there is no '|' and 0 when it comes first; both fail
					// the check, leaving the source unset so the method returns false.
					int StartSourceDepartmentID = DaDarr[0].IndexOf("|");
					if (StartSourceDepartmentID > 0)
					{
						string SourceDepartmentID = DaDarr[0].Substring(StartSourceDepartmentID+1);
						if (StaticFunctions.DataAccess.Departments.ContainsKey(SourceDepartmentID))
						{
							DropSourceDepartment = StaticFunctions.DataAccess.Departments[SourceDepartmentID];
						}
					}
					
					if (DropSourceDepartment == null)
					{
						return false;
					}
					
					// drop all in List
					for (int i = 1; i < DaDarr.Length; i++)
					{
						ADGroup CurrentADGroup = (from g in StaticFunctions.DataAccess.Departments[DropSourceDepartment.Identifier].Groups
						                          where g.Identifier == DaDarr[i]
						                          select g).FirstOrDefault();
						
						if (CurrentADGroup != null)
						{
							// add ADGroups to Department
							this.AddGroup2Department(DropDepartment, CurrentADGroup);
						}
					}
					
					// The tree is rebuilt once after all groups are added, then the drop
					// department's AD groups node is selected in the new tree.
					BuildDepartmentTree();
					
					SetDepartmentADGroupsNodeInTree(DropDepartmentID);
					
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
		/// Copies the public favorite lists named in the payload onto department DropDepartmentID;
		/// with Move it also deletes each successfully added list from the source department. When
		/// DaDGetSourceItemID names no known department, lists are still copied but nothing is
		/// deleted. Returns false only for an unknown target, an empty payload or an exception, and
		/// true even if no key was found.
		/// </summary>
		private bool DropFavoriteListsDepartments(string DaDData,string DropDepartmentID,bool Move)
		{
			try
			{
				// department the FavoriteLists were dropped on
				Department DropDepartment = null;
				if (StaticFunctions.DataAccess.Departments.ContainsKey(DropDepartmentID))
				{
					DropDepartment = StaticFunctions.DataAccess.Departments[DropDepartmentID];
				}
				else
				{
					return false;
				}
				
				string[] DaDarr = DaDData.Split(new string[]{Environment.NewLine},StringSplitOptions.RemoveEmptyEntries);
				if (DaDarr != null && DaDarr.Length > 0)
				{
					// search the department that is owner of the dragged FavoriteLists
					string SourceDepartmentID = DaDGetSourceItemID(DaDData);
					Department DropSourceDepartment = null;
					if (StaticFunctions.DataAccess.Departments.ContainsKey(SourceDepartmentID))
					{
						DropSourceDepartment = StaticFunctions.DataAccess.Departments[SourceDepartmentID];
					}
					
					// drop all in List
					for (int i = 1; i < DaDarr.Length; i++)
					{
						// search the FavoriteList in the public favorites and copy it to the department.
						bool res = false;
						// Only keys found in PublicFavoriteLists are dropped, and each one is
						// added as a copy marked IsNew. The public list itself is never
						// attached to the department.
						if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(DaDarr[i]))
						{
							FavoriteList DropFavoriteList = StaticFunctions.DataAccess.PublicFavoriteLists[DaDarr[i]].Copy();
							DropFavoriteList.TypeOfChange = ChangeTypes.IsNew;
							
							if (DropFavoriteList != null)
							{
								// add FavoriteList to Department
								res = this.AddFavoriteList2Department(DropDepartment, DropFavoriteList);
								
								// Move drag and drop items 
								if (Move && DropSourceDepartment != null)
								{
									// Deletion waits for AddFavoriteList2Department to report
									// success, so a failed add never removes the list from the
									// source department.
									if (res) // successfully added
									{
										// remove FavoriteList from the source department
										this.DeleteFavoriteListFromDepartment(DropSourceDepartment, DropFavoriteList.Identifier);
									}
								}
							}
						}
					}
					
					// Rebuilt once after the whole loop, then the drop department is selected in
					// the new tree.
					BuildDepartmentTree();
					SetDepartmentInTree(DropDepartmentID);
					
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
		/// Starts dragging a favorite list node from the department tree. Read-only mode and
		/// non-list nodes end it at once. The drag starts only when the list key is in
		/// PublicFavoriteLists, the same set the drop side copies from. The payload has two lines:
		/// the FavoriteList type number, '|' and the owning department ID; then the list key. Each
		/// line ends in a newline.
		/// </summary>
		internal void Departments_BeginDrag(object sender, ItemDragEventArgs e)
		{
			try
			{
				if (StaticFunctions.IsReadOnly) {return;}
				
				if (!IsListNode((TreeNode)e.Item)) {return;}
				
				// Craate the data that should be exchanged wit local and with remote instance of LMP (DaD)
				// for local data exchange
				System.Text.StringBuilder DaDdata = new System.Text.StringBuilder();
				string CurrentFavoriteListID = GetListKeyFromNode((TreeNode)e.Item);
				string CurrentDepartmendID = GetDepartmentKeyFromListNode((TreeNode)e.Item);
				
				if (StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(CurrentFavoriteListID))
				{
					// ToString("d") writes the enum's integer value as plain decimal digits; the
					// part after '|' is read back as the source department on drop.
					DaDdata.Append(((int)ItemTypes.FavoriteList).ToString("d")+"|"+CurrentDepartmendID);
					DaDdata.Append(Environment.NewLine);
					DaDdata.Append(CurrentFavoriteListID);
					// DoDragDrop then blocks until the drop ends or is cancelled. Offering every
					// effect lets Departments_DragOver choose Copy or Move.
					DaDdata.Append(Environment.NewLine);
					
					// do DragDrop 
					StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.DoDragDrop(DaDdata.ToString(), DragDropEffects.All);
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		
		/// <summary>
		/// Sets the drag effect for the node under the cursor. AD group data over an AD groups node
		/// other than the selected node gets Copy. Favorite list data over a department other than
		/// its source gets Copy, or Move when Shift is held. Cases that match neither branch end
		/// with None.
		/// </summary>
		internal void Departments_DragOver(object sender, DragEventArgs dea)
		{
			try
			{
				TreeNode DroppedOnNode = StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.GetNode(dea.X,dea.Y);
				
				// The AD groups branch refuses the tree's currently selected node as a drop
				// target.
				if (IsADGroupsNode(DroppedOnNode) &&
				    dea.Data.GetData(DataFormats.Text) != null &&
				    IsADGroupDaDData(dea.Data.GetData(DataFormats.Text).ToString()) &&  // is it an ADGroup DaD action ?
				    DroppedOnNode != null && !DroppedOnNode.Equals(StaticFunctions.UI2API.MainFormInstance.AutoConnectDepartmentsTree.SelectedNode)
				   )
				{
					#region Drop on GROUP (COPY)
					dea.Effect = DragDropEffects.Copy;
					#endregion
					
					return; // DONE
				}
				else if (IsDepartmentNode(DroppedOnNode) &&
				         dea.Data.GetData(DataFormats.Text) != null &&
				         IsFavoriteListDaDData(dea.Data.GetData(DataFormats.Text).ToString())) // is it a FavoriteList DaD action ?
				{
					// determine if the destination and source Department is the same 
					string SourceDepartmentID = DaDGetSourceItemID(dea.Data.GetData(DataFormats.Text).ToString());
					string TargetDepartmentID = GetDepartmentKeyFromNode(DroppedOnNode);
					
					// NOT Drop in the same Department as Source Department
					if (TargetDepartmentID != SourceDepartmentID)
					{
						// An empty source ID is checked before the key state, so a drag with no
						// source department is always a copy.
						if (string.IsNullOrWhiteSpace(SourceDepartmentID)) // the data was dragged from a search list
						{
							#region Drop on other Department from Favoriten Search Tree (COPY)
							dea.Effect = DragDropEffects.Copy;
							#endregion
						}
						else if (dea.KeyState == 1 ||  // left mouse button
						         dea.KeyState == 9)    // left mouse button + CTRL
						{
							#region Drop on other Department from Department Tree (COPY)
							dea.Effect = DragDropEffects.Copy;
							#endregion
						}
						else if (dea.KeyState == 5) // left mouse button + SHIFT
						{
							#region Move FavoriteList (MOVE)
							// KeyState is a bit set: 1 left button, 4 Shift, 8 Ctrl, so 5 is left
							// plus Shift and 9 above is left plus Ctrl. Any other combination
							// returns below without assigning Effect in this branch.
							dea.Effect = DragDropEffects.Move;
							#endregion
						}
						
						return; // DONE
					}
				}
				
				// Reached when the node is neither kind, the data is not the expected payload, or
				// the source and target department are the same.
				dea.Effect = DragDropEffects.None;
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
	}
}
