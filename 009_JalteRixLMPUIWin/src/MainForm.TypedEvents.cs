/*
 * Declares the main form's outward events and accessors, so outside code can subscribe to printer,
 * user, department and print server actions and to filter or search changes in each workspace.
 * Operation objects are handed in through setters. The tree and printer-property controls of the
 * admin and print server workspaces are exposed read-only for that code to work on.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.UI.Win.UIControls;
using Microsoft.Win32;

namespace JalteRix.LMP.UI.Win
{
	/// <summary>
	/// This is the MainForm class. This class initializes user interface and
	/// the operations.
	/// </summary>
	internal partial class MainForm : Form, IWinUIControl
	{
		#region Events

		internal event EventHandler<PrinterCollectionEventArgs> RemovePrintersFromObject;
		internal event EventHandler<ProgramUserCollectionEventArgs> ProgramUserAssignAccount;
		internal event EventHandler<ProgramUserCollectionEventArgs> ProgramUserAssignSettings;
		internal event EventHandler<DepartmentCollectionEventArgs> DepartmentAddGroups;
		internal event EventHandler<PrintserverEditEventArgs> EditPrintserver;

		internal event EventHandler<PrinterFilterChangedEventArgs> UserViewPrinterFilterChanged;
		internal event EventHandler<PrinterFilterChangedEventArgs> AdminViewPrinterFilterChanged;
		internal event EventHandler<PrinterFilterChangedEventArgs> PSViewPrinterFilterChanged;
		internal event EventHandler<PrinterFilterChangedEventArgs> AutoConnectPrinterFilterChanged;

		/// <summary>
		/// Each workspace raises separate events for its source and its target search text, so the
		/// event raised tells which pane changed.
		/// </summary>
		internal event EventHandler<StringValueChangedEventArgs> UserViewSourceSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> UserViewTargetSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> AdminViewSourceSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> AdminViewTargetSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> PSViewSourceSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> PSViewTargetSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> AutoConnectTargetSearchStringChanged;
		internal event EventHandler<StringValueChangedEventArgs> AutoConnectSourceSearchStringChanged;
		#endregion

		internal MainForm.Workspaces GetSelectedWorkspace
		{
			get
			{
				Workspaces selectedWorkSpace;
				// Parses the ribbon's selected tab Tag as a Workspaces name. The designer sets
				// tags such as "Printservers". If the text names no member, TryParse fails and the
				// default Workspaces value is returned. A null selected tab or Tag throws before
				// parsing.
				Enum.TryParse(tabRibbon.SelectedTab.Tag.ToString(), out selectedWorkSpace);
				return selectedWorkSpace;
			}
		}

		internal ResourceManager CommonResources
		{
			get; set;
		}

		internal AutoConnectOperations AutoConnectUIOperations
		{
			get { return _ACOp; }
			set { _ACOp = value; }
		}

		internal FavoriteListOperations FavListOperations
		{
			get { return _favOp; }
			set { _favOp = value; }
		}

		internal InfrastructureUIOperations UserInfOperations
		{
			get { return _infOp; }
			set { _infOp = value; }
		}

		internal PrintserverUIOperations PrintserverOperations
		{
			get { return _PSOp; }
			set { _PSOp = value; }
		}

		internal ASViewTree AdminInfrastructureControl
		{
			// The admin workspace keeps infrastructure on its target side and print servers on its
			// source side, and these getters follow that pairing.
			get { return workspaceAdmin.TargetTreeview; }
		}

		internal ASViewTree AdminPrintserverControl
		{
			get { return workspaceAdmin.SourceTreeview; }
		}

		internal ASPrinterProperties AdminPrintserverPrinterProperties
		{
			get { return workspaceAdmin.SourcePrinterProperties; }
		}

		internal ASPrinterProperties PSViewPrintserverPrinterProperties
		{
			// The print server workspace's printer properties come from its target side, unlike
			// the admin print server pane, which uses the source side.
			get { return workspacePrintservers.TargetPrinterProperties; }
		}

		internal ASPrinterProperties AdminInfrastructurePrinterProperties
		{
			get { return workspaceAdmin.TargetPrinterProperties; }
		}
	}
}
