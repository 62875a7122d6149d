using System;
using System.Windows.Forms;

using System.Resources;

using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;


namespace JalteRix.LMP.UI.Win {
	internal partial class MainForm : Form, IWinUIControl {

		private EventHandler ex;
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

		private EventHandler ey;
		internal event EventHandler NewInfrastructureObject {
			add { ey += value; }
			remove { ey -= value; }
		}

		private EventHandler ez;
		internal event EventHandler EditInfrastructureObject {
			add { ez += value; }
			remove { ez -= value; }
		}

		private EventHandler fa;
		internal event EventHandler DeleteInfrastructureObject {
			add { fa += value; }
			remove { fa -= value; }
		}

		private EventHandler fb;
		internal event EventHandler ShowAdminInfrastructureProperties {
			add { fb += value; }
			remove { fb -= value; }
		}

		private EventHandler fc;
		internal event EventHandler ShowAdminInfrastructurePrinterProperties {
			add { fc += value; }
			remove { fc -= value; }
		}

		private EventHandler fd;
		internal event EventHandler NewPrintserver {
			add { fd += value; }
			remove { fd -= value; }
		}

		private EventHandler fe;
		internal event EventHandler DeletePrintserver {
			add { fe += value; }
			remove { fe -= value; }
		}

		private EventHandler ff;
		internal event EventHandler ReadPrintserver {
			add { ff += value; }
			remove { ff -= value; }
		}

		private EventHandler fg;
		internal event EventHandler DeletePrintserverFromList {
			add { fg += value; }
			remove { fg -= value; }
		}

		private EventHandler fh;
		internal event EventHandler PSViewReadPrinterPermissions {
			add { fh += value; }
			remove { fh -= value; }
		}

		private EventHandler fj;
		internal event EventHandler DeletePrinter {
			add { fj += value; }
			remove { fj -= value; }
		}

		private EventHandler fk;
		internal event EventHandler DeletePrinterFromList {
			add { fk += value; }
			remove { fk -= value; }
		}

		private EventHandler fl;
		internal event EventHandler ShowPrintserverProperties {
			add { fl += value; }
			remove { fl -= value; }
		}

		private EventHandler fm;
		internal event EventHandler ShowPrintserverPropertiesList {
			add { fm += value; }
			remove { fm -= value; }
		}

		private EventHandler fn;
		internal event EventHandler ShowAdminPrinterProperties {
			add { fn += value; }
			remove { fn -= value; }
		}

		private EventHandler fp;
		internal event EventHandler ShowPrinterListPrinterProperties {
			add { fp += value; }
			remove { fp -= value; }
		}

		private EventHandler fq;
		internal event EventHandler ShowPSViewPrinterProperties {
			add { fq += value; }
			remove { fq -= value; }
		}

		private EventHandler fr;
		internal event EventHandler ShowPSViewPrintserverProperties {
			add { fr += value; }
			remove { fr -= value; }
		}

		private EventHandler fs;
		internal event EventHandler ShowPSViewPrintserverPropertiesList {
			add { fs += value; }
			remove { fs -= value; }
		}

		private EventHandler ft;
		internal event EventHandler ShowPSViewPrinterListPrinterProperties {
			add { ft += value; }
			remove { ft -= value; }
		}

		private EventHandler fu;
		internal event EventHandler DepartmentRemoveGroup {
			add { fu += value; }
			remove { fu -= value; }
		}

		private EventHandler fv;
		internal event EventHandler SaveData {
			add { fv += value; }
			remove { fv -= value; }
		}

		private EventHandler fw;
		internal event EventHandler RefreshData {
			add { fw += value; }
			remove { fw -= value; }
		}

		private EventHandler fx;
		internal event EventHandler ChangeOnlineStatus {
			add { fx += value; }
			remove { fx -= value; }
		}

		private EventHandler fy;
		internal event EventHandler CloseMe {
			add { fy += value; }
			remove { fy -= value; }
		}

		private EventHandler fz;
		internal event EventHandler ViewReset {
			add { fz += value; }
			remove { fz -= value; }
		}

		private EventHandler ga;
		internal event EventHandler ReadConnectData {
			add { ga += value; }
			remove { ga -= value; }
		}

		private EventHandler gb;
		internal event EventHandler AutoConnectAddItem {
			add { gb += value; }
			remove { gb -= value; }
		}

		private EventHandler gc;
		internal event EventHandler AutoConnectEditItem {
			add { gc += value; }
			remove { gc -= value; }
		}

		private EventHandler gd;
		internal event EventHandler AutoConnectDeleteItem {
			add { gd += value; }
			remove { gd -= value; }
		}

		private EventHandler ge;
		internal event EventHandler AutoConnectAssignList {
			add { ge += value; }
			remove { ge -= value; }
		}

		private EventHandler gf;
		internal event EventHandler AutoConnectRemoveList {
			add { gf += value; }
			remove { gf -= value; }
		}

		private EventHandler gg;
		internal event EventHandler AutoConnectShowTargetProperties {
			add { gg += value; }
			remove { gg -= value; }
		}

		private EventHandler gh;
		internal event EventHandler AutoConnectShowTargetListProperties {
			add { gh += value; }
			remove { gh -= value; }
		}

		private EventHandler gi;
		internal event EventHandler AutoConnectShowSourceProperties {
			add { gi += value; }
			remove { gi -= value; }
		}

		private EventHandler gj;
		internal event EventHandler AutoConnectShowSourceListProperties {
			add { gj += value; }
			remove { gj -= value; }
		}

		private EventHandler<PrinterCollectionEventArgs> gk;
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
