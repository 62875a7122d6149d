/*
 * Exposes the main window's user commands as internal events, each backed by a private delegate
 * field through explicit add and remove accessors. Subscribers attach through the event name,
 * while code inside MainForm reads the private field, since an event with custom accessors cannot
 * be invoked by its own name. Each field starts null and stays null until a handler is added, so
 * raising one needs a null check first. All events but AssignPrinterToObject use the plain
 * EventHandler signature.
 */
using System;
using System.Windows.Forms;

using System.Resources;

using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;


namespace JalteRix.LMP.UI.Win {
	internal partial class MainForm : Form, IWinUIControl {

		/// <summary>
		/// Holds the multicast chain for ShowInfrastructurePrinterProperties; it is null before the
		/// first add and turns null again once the last handler is removed, because removing the
		/// only remaining delegate yields null rather than an empty chain.
		/// </summary>
		private EventHandler _ShowInfrastructurePrinterProperties;
		internal event EventHandler ShowInfrastructurePrinterProperties {
			// Adding builds a new combined delegate instead of changing the old one, so the same
			// handler added twice runs twice: after two adds of handler H, one raise calls H two
			// times.
			add { _ShowInfrastructurePrinterProperties += value; }
			// Removing takes out only the last matching occurrence, so after two adds and one
			// remove of H, one raise still calls H once; removing a handler that was never added
			// leaves the field unchanged and throws nothing.
			remove { _ShowInfrastructurePrinterProperties -= value; }
		}

		private EventHandler _NewInfrastructureObject;
		internal event EventHandler NewInfrastructureObject {
			add { _NewInfrastructureObject += value; }
			remove { _NewInfrastructureObject -= value; }
		}

		private EventHandler _EditInfrastructureObject;
		internal event EventHandler EditInfrastructureObject {
			add { _EditInfrastructureObject += value; }
			remove { _EditInfrastructureObject -= value; }
		}

		/// <summary>
		/// Every pair below repeats this pattern, so these rules about null, duplicates and removal
		/// hold for each event in the class.
		/// </summary>
		private EventHandler _DeleteInfrastructureObject;
		internal event EventHandler DeleteInfrastructureObject {
			add { _DeleteInfrastructureObject += value; }
			remove { _DeleteInfrastructureObject -= value; }
		}

		private EventHandler _ShowAdminInfrastructureProperties;
		internal event EventHandler ShowAdminInfrastructureProperties {
			add { _ShowAdminInfrastructureProperties += value; }
			remove { _ShowAdminInfrastructureProperties -= value; }
		}

		private EventHandler _ShowAdminInfrastructurePrinterProperties;
		internal event EventHandler ShowAdminInfrastructurePrinterProperties {
			add { _ShowAdminInfrastructurePrinterProperties += value; }
			remove { _ShowAdminInfrastructurePrinterProperties -= value; }
		}

		private EventHandler _NewPrintserver;
		internal event EventHandler NewPrintserver {
			add { _NewPrintserver += value; }
			remove { _NewPrintserver -= value; }
		}

		private EventHandler _DeletePrintserver;
		internal event EventHandler DeletePrintserver {
			add { _DeletePrintserver += value; }
			remove { _DeletePrintserver -= value; }
		}

		/// <summary>
		/// When the field is invoked, its handlers run one after another in the order they were
		/// added, on the thread that raises it; an exception thrown by one handler stops the
		/// handlers after it from running.
		/// </summary>
		private EventHandler _ReadPrintserver;
		internal event EventHandler ReadPrintserver {
			add { _ReadPrintserver += value; }
			remove { _ReadPrintserver -= value; }
		}

		private EventHandler _DeletePrintserverFromList;
		internal event EventHandler DeletePrintserverFromList {
			add { _DeletePrintserverFromList += value; }
			remove { _DeletePrintserverFromList -= value; }
		}

		private EventHandler _PSViewReadPrinterPermissions;
		internal event EventHandler PSViewReadPrinterPermissions {
			add { _PSViewReadPrinterPermissions += value; }
			remove { _PSViewReadPrinterPermissions -= value; }
		}

		private EventHandler _DeletePrinter;
		internal event EventHandler DeletePrinter {
			add { _DeletePrinter += value; }
			remove { _DeletePrinter -= value; }
		}

		private EventHandler _DeletePrinterFromList;
		internal event EventHandler DeletePrinterFromList {
			add { _DeletePrinterFromList += value; }
			remove { _DeletePrinterFromList -= value; }
		}

		private EventHandler _ShowPrintserverProperties;
		internal event EventHandler ShowPrintserverProperties {
			add { _ShowPrintserverProperties += value; }
			remove { _ShowPrintserverProperties -= value; }
		}

		private EventHandler _ShowPrintserverPropertiesList;
		internal event EventHandler ShowPrintserverPropertiesList {
			add { _ShowPrintserverPropertiesList += value; }
			remove { _ShowPrintserverPropertiesList -= value; }
		}

		/// <summary>
		/// The accessors check nothing about the handler or the arguments it will get; the sender
		/// and EventArgs values are whatever the code invoking the field passes in.
		/// </summary>
		private EventHandler _ShowAdminPrinterProperties;
		internal event EventHandler ShowAdminPrinterProperties {
			add { _ShowAdminPrinterProperties += value; }
			remove { _ShowAdminPrinterProperties -= value; }
		}

		private EventHandler _ShowPrinterListPrinterProperties;
		internal event EventHandler ShowPrinterListPrinterProperties {
			add { _ShowPrinterListPrinterProperties += value; }
			remove { _ShowPrinterListPrinterProperties -= value; }
		}

		private EventHandler _ShowPSViewPrinterProperties;
		internal event EventHandler ShowPSViewPrinterProperties {
			add { _ShowPSViewPrinterProperties += value; }
			remove { _ShowPSViewPrinterProperties -= value; }
		}

		private EventHandler _ShowPSViewPrintserverProperties;
		internal event EventHandler ShowPSViewPrintserverProperties {
			add { _ShowPSViewPrintserverProperties += value; }
			remove { _ShowPSViewPrintserverProperties -= value; }
		}

		private EventHandler _ShowPSViewPrintserverPropertiesList;
		internal event EventHandler ShowPSViewPrintserverPropertiesList {
			add { _ShowPSViewPrintserverPropertiesList += value; }
			remove { _ShowPSViewPrintserverPropertiesList -= value; }
		}

		private EventHandler _ShowPSViewPrinterListPrinterProperties;
		internal event EventHandler ShowPSViewPrinterListPrinterProperties {
			add { _ShowPSViewPrinterListPrinterProperties += value; }
			remove { _ShowPSViewPrinterListPrinterProperties -= value; }
		}

		private EventHandler _DepartmentRemoveGroup;
		internal event EventHandler DepartmentRemoveGroup {
			add { _DepartmentRemoveGroup += value; }
			remove { _DepartmentRemoveGroup -= value; }
		}

		/// <summary>
		/// Any number of subscribers may share SaveData, and each receives the same sender and
		/// arguments from a single raise; none of them can see or change what the others do except
		/// through shared objects.
		/// </summary>
		private EventHandler _SaveData;
		internal event EventHandler SaveData {
			add { _SaveData += value; }
			remove { _SaveData -= value; }
		}

		private EventHandler _RefreshData;
		internal event EventHandler RefreshData {
			add { _RefreshData += value; }
			remove { _RefreshData -= value; }
		}

		private EventHandler _ChangeOnlineStatus;
		internal event EventHandler ChangeOnlineStatus {
			add { _ChangeOnlineStatus += value; }
			remove { _ChangeOnlineStatus -= value; }
		}

		/// <summary>
		/// Attaching a handler stores a reference to its target object in this field, so that
		/// object stays reachable for as long as the form is, unless the handler is removed again.
		/// </summary>
		private EventHandler _CloseMe;
		internal event EventHandler CloseMe {
			add { _CloseMe += value; }
			remove { _CloseMe -= value; }
		}

		private EventHandler _ViewReset;
		internal event EventHandler ViewReset {
			add { _ViewReset += value; }
			remove { _ViewReset -= value; }
		}

		private EventHandler _ReadConnectData;
		internal event EventHandler ReadConnectData {
			add { _ReadConnectData += value; }
			remove { _ReadConnectData -= value; }
		}

		/// <summary>
		/// The AutoConnect events that follow use the same accessor pattern, each with its own
		/// independent chain, so subscribing to one of them never causes another to fire.
		/// </summary>
		private EventHandler _AutoConnectAddItem;
		internal event EventHandler AutoConnectAddItem {
			add { _AutoConnectAddItem += value; }
			remove { _AutoConnectAddItem -= value; }
		}

		private EventHandler _AutoConnectEditItem;
		internal event EventHandler AutoConnectEditItem {
			add { _AutoConnectEditItem += value; }
			remove { _AutoConnectEditItem -= value; }
		}

		private EventHandler _AutoConnectDeleteItem;
		internal event EventHandler AutoConnectDeleteItem {
			add { _AutoConnectDeleteItem += value; }
			remove { _AutoConnectDeleteItem -= value; }
		}

		private EventHandler _AutoConnectAssignList;
		internal event EventHandler AutoConnectAssignList {
			add { _AutoConnectAssignList += value; }
			remove { _AutoConnectAssignList -= value; }
		}

		private EventHandler _AutoConnectRemoveList;
		internal event EventHandler AutoConnectRemoveList {
			add { _AutoConnectRemoveList += value; }
			remove { _AutoConnectRemoveList -= value; }
		}

		private EventHandler _AutoConnectShowTargetProperties;
		internal event EventHandler AutoConnectShowTargetProperties {
			add { _AutoConnectShowTargetProperties += value; }
			remove { _AutoConnectShowTargetProperties -= value; }
		}

		private EventHandler _AutoConnectShowTargetListProperties;
		internal event EventHandler AutoConnectShowTargetListProperties {
			add { _AutoConnectShowTargetListProperties += value; }
			remove { _AutoConnectShowTargetListProperties -= value; }
		}

		private EventHandler _AutoConnectShowSourceProperties;
		internal event EventHandler AutoConnectShowSourceProperties {
			add { _AutoConnectShowSourceProperties += value; }
			remove { _AutoConnectShowSourceProperties -= value; }
		}

		private EventHandler _AutoConnectShowSourceListProperties;
		internal event EventHandler AutoConnectShowSourceListProperties {
			add { _AutoConnectShowSourceListProperties += value; }
			remove { _AutoConnectShowSourceListProperties -= value; }
		}

		/// <summary>
		/// Typed as EventHandler&lt;PrinterCollectionEventArgs&gt;, so only handlers whose second
		/// parameter accepts that argument type can subscribe, and the compiler rejects combining a
		/// plain EventHandler into this field.
		/// </summary>
		private EventHandler<PrinterCollectionEventArgs> _AssignPrinterToObject;
		internal event EventHandler<PrinterCollectionEventArgs> AssignPrinterToObject {
			add { _AssignPrinterToObject += value; }
			remove { _AssignPrinterToObject -= value; }
		}
	}
}
