using System;
using System.Windows.Forms;

using System.Resources;

using JalteRix.LMP.UI.WinUI.Win.Entity;
using JalteRix.EnvironmentCheck.Lib;
using JalteRix.Security.SpellCheckTool.Lib;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.Infrastructure.Actionpack;
using JalteRix.LMP.UI.Win.Helper;


namespace JalteRix.LMP.UI.Win {
	internal partial class MainForm : Form, IWinUIControl {

		/// <summary>
		/// Each event here has explicit add and remove accessors, so code in this class cannot
		/// raise it by its own name. Raising goes through the delegate the accessor writes to.
		/// </summary>
		internal event EventHandler ShowInfrastructurePrinterProperties {
			// Adding the same handler twice makes it run twice per raise. A combined delegate
			// calls its handlers in the order they were added.
			add { ex += value; }
			// Removing a handler that was never added changes nothing and throws nothing. If it
			// was added more than once, only its last occurrence is removed.
			remove { ex -= value; }
		}

		internal event EventHandler NewInfrastructureObject {
			add { ey += value; }
			remove { ey -= value; }
		}

		internal event EventHandler EditInfrastructureObject {
			add { ez += value; }
			remove { ez -= value; }
		}

		internal event EventHandler DeleteInfrastructureObject {
			add { fa += value; }
			remove { fa -= value; }
		}

		internal event EventHandler ShowAdminInfrastructureProperties {
			add { fb += value; }
			remove { fb -= value; }
		}

		internal event EventHandler ShowAdminInfrastructurePrinterProperties {
			add { fc += value; }
			remove { fc -= value; }
		}

		internal event EventHandler NewPrintserver {
			add { fd += value; }
			remove { fd -= value; }
		}

		internal event EventHandler DeletePrintserver {
			add { fe += value; }
			remove { fe -= value; }
		}

		internal event EventHandler ReadPrintserver {
			add { ff += value; }
			remove { ff -= value; }
		}

		internal event EventHandler DeletePrintserverFromList {
			add { fg += value; }
			remove { fg -= value; }
		}

		internal event EventHandler PSViewReadPrinterPermissions {
			add { fh += value; }
			remove { fh -= value; }
		}

		internal event EventHandler DeletePrinter {
			add { fj += value; }
			remove { fj -= value; }
		}

		internal event EventHandler DeletePrinterFromList {
			add { fk += value; }
			remove { fk -= value; }
		}

		internal event EventHandler ShowPrintserverProperties {
			add { fl += value; }
			remove { fl -= value; }
		}

		internal event EventHandler ShowPrintserverPropertiesList {
			add { fm += value; }
			remove { fm -= value; }
		}

		internal event EventHandler ShowAdminPrinterProperties {
			add { fn += value; }
			remove { fn -= value; }
		}

		internal event EventHandler ShowPrinterListPrinterProperties {
			add { fp += value; }
			remove { fp -= value; }
		}

		internal event EventHandler ShowPSViewPrinterProperties {
			add { fq += value; }
			remove { fq -= value; }
		}

		internal event EventHandler ShowPSViewPrintserverProperties {
			add { fr += value; }
			remove { fr -= value; }
		}

		internal event EventHandler ShowPSViewPrintserverPropertiesList {
			add { fs += value; }
			remove { fs -= value; }
		}

		internal event EventHandler ShowPSViewPrinterListPrinterProperties {
			add { ft += value; }
			remove { ft -= value; }
		}

		internal event EventHandler DepartmentRemoveGroup {
			add { fu += value; }
			remove { fu -= value; }
		}

		internal event EventHandler SaveData {
			add { fv += value; }
			remove { fv -= value; }
		}

		internal event EventHandler RefreshData {
			add { fw += value; }
			remove { fw -= value; }
		}

		internal event EventHandler ChangeOnlineStatus {
			add { fx += value; }
			remove { fx -= value; }
		}

		internal event EventHandler CloseMe {
			add { fy += value; }
			remove { fy -= value; }
		}

		internal event EventHandler ViewReset {
			add { fz += value; }
			remove { fz -= value; }
		}

		internal event EventHandler ReadConnectData {
			add { ga += value; }
			remove { ga -= value; }
		}

		internal event EventHandler AutoConnectAddItem {
			add { gb += value; }
			remove { gb -= value; }
		}

		internal event EventHandler AutoConnectEditItem {
			add { gc += value; }
			remove { gc -= value; }
		}

		internal event EventHandler AutoConnectDeleteItem {
			add { gd += value; }
			remove { gd -= value; }
		}

		internal event EventHandler AutoConnectAssignList {
			add { ge += value; }
			remove { ge -= value; }
		}

		internal event EventHandler AutoConnectRemoveList {
			add { gf += value; }
			remove { gf -= value; }
		}

		internal event EventHandler AutoConnectShowTargetProperties {
			add { gg += value; }
			remove { gg -= value; }
		}

		internal event EventHandler AutoConnectShowTargetListProperties {
			add { gh += value; }
			remove { gh -= value; }
		}

		internal event EventHandler AutoConnectShowSourceProperties {
			add { gi += value; }
			remove { gi -= value; }
		}

		internal event EventHandler AutoConnectShowSourceListProperties {
			add { gj += value; }
			remove { gj -= value; }
		}

		/// <summary>
		/// This is the only event here with typed arguments. Handlers receive
		/// PrinterCollectionEventArgs rather than plain EventArgs, so they need no cast to reach
		/// the printer data.
		/// </summary>
		internal event EventHandler<PrinterCollectionEventArgs> AssignPrinterToObject {
			add { gk += value; }
			remove { gk -= value; }
		}
	}
}
