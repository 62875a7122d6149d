/*
 * Reads one printserver's printers, availability states and permissions over WMI and brings the
 * stored printer records in line with what was found. A caller first runs Prepare4ReadPrinters,
 * which resolves the connect name, loads the stored printers, connects WMIAccess and opens an
 * analyse log entry; every later step closes that entry through EndPrintserverAnalyse with
 * AnalyseLogID. Each Fill method reads from WMI into a private dictionary, and its matching Write
 * method saves that dictionary: FillPrintersList goes with WriteSelectResult,
 * FillPrinterPermissionsList with WritePermissionsResult, and FillPrintersAvailabilityList with
 * WriteMonitoringResult. The async variants do the read on a BackgroundWorker and the write in its
 * completion handler, then report through PrintersSelected or ErrorOccurred.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using JalteRix.LMP.API;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.API.Objects;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.SharedComponents.ActiveDirectory;

namespace JalteRix.LMP.API.Helper
{
	#region "Helper class"

	/// <summary>
	/// Helper class to read printers and printers-availabilities
	/// </summary>
	internal class ReadPrinters
	{
		#region "Fields"

		/// <summary>
		/// Printserver-object
		/// </summary>
		internal Printserver PSObject;
		/// <summary>
		/// List of printers located on printserver
		/// </summary>
		internal List<PrinterObject> Printers;

		/// <summary>
		/// Availability results keyed by printer name. They are filled by the sync or async
		/// availability read and consumed by WriteMonitoringResult, and the field stays null until
		/// a read succeeds.
		/// </summary>
		private Dictionary<string, PrinterMonitoring> _MonPrinters = null;
		/// <summary>
		/// Printers read over WMI, keyed by printer name; WriteSelectResult returns false while
		/// this is null.
		/// </summary>
		private Dictionary<string, PrinterObject> _SelectedPrinters = null;
		/// <summary>
		/// Permission entries per printer name; a null list for a key leaves that printer's stored
		/// permissions as they are.
		/// </summary>
		private Dictionary<string, List<ADObject>> _PrinterPermissions = null;

		/// <summary>
		/// WMI-Access class
		/// </summary>
		internal WMIAccess WMIClass;

		/// <summary>
		/// Analyse-ID
		/// </summary>
		internal int AnalyseLogID;
		/// <summary>
		/// True if object is prepared
		/// </summary>
		internal bool Prepared;
		/// <summary>
		/// true if printers read
		/// </summary>
		internal bool Selected;
		/// <summary>
		/// true if availability read
		/// </summary>
		internal bool Complete;
		/// <summary>
		/// Set by the sync or async printer read; when true, WriteSelectResult lets
		/// ImportLatestProperties replace the stored properties.
		/// </summary>
		private bool _Overwrite;
		/// <summary>
		/// Copied from the printserver in Prepare4ReadPrinters and handed to every
		/// WMIClass.ReadPrinters call.
		/// </summary>
		private bool _UseFQDN;

		/// <summary>
		/// Created on the first async call and reused afterwards; IsBusy keeps a second
		/// availability read from starting while one runs.
		/// </summary>
		private BackgroundWorker _bgwAnalyse;
		private BackgroundWorker _bgwSelect;
		/// <summary>
		/// Kept for the completion handlers, which run after the Async method has already returned.
		/// </summary>
		private MasterFunctions _MasterClass;
		/// <summary>
		/// Exception caught in DoWork; a completion handler reads its Message when the result is
		/// ErrorOccurred.
		/// </summary>
		private Exception _Err;

		#endregion

		#region "Preparation"

		/// <summary>
		/// Prepare object for later work
		/// </summary>
		/// <param name="PrintserverIdentifier">Printserver-identifier</param>
		/// <param name="PSFunctions">Printserver-function interface</param>
		/// <returns>true on success otherwise false</returns>
		internal bool Prepare4ReadPrinters(string PrintserverIdentifier, IPrintserverOperations PSFunctions, MasterFunctions MasterClass, AnalyseTypes Type)
		{
			// Defaults to this machine, but an empty identifier makes the method return false
			// before the name is used.
			string ConnectName = System.Environment.MachineName;
			bool UseLocalSCMgr = false;

			if (!String.IsNullOrWhiteSpace(PrintserverIdentifier))
			{
				this.PSObject = PSFunctions.GetPrintserver(PrintserverIdentifier);
				if (this.PSObject == null)
					return false;

				this._UseFQDN = this.PSObject.UseFQDN4ShareName;
				// Picks the address form the printserver is set to connect with and checks whether
				// it names this machine, ignoring case. For example, ConnectType.IPv4 with an
				// IPv4String equal to the local IPv4 address sets UseLocalSCMgr to true.
				switch (PSObject.ConnectWith)
				{
					case ConnectType.FQDN:
						ConnectName = PSObject.FQDN;
						UseLocalSCMgr = (String.Compare(ConnectName, CommonFunctions.GetLocalFQDNName(), true) == 0);
						break;
					case ConnectType.IPv4:
						ConnectName = PSObject.IPv4String;
						// Convert.ToString turns the address from the helper into text so it can
						// be compared with IPv4String.
						UseLocalSCMgr = String.Compare(ConnectName, Convert.ToString(CommonFunctions.GetComputerIPv4Address(System.Environment.MachineName)), true) == 0;
						break;
					case ConnectType.IPv6:
						ConnectName = PSObject.IPv6String;
						UseLocalSCMgr = String.Compare(ConnectName, Convert.ToString(CommonFunctions.GetComputerIPv6Address(System.Environment.MachineName)), true) == 0;
						break;
					// Any other ConnectType falls back to the NetBIOS name, which is compared with
					// Environment.MachineName.
					default:
						ConnectName = PSObject.NetbiosName;
						UseLocalSCMgr = String.Compare(ConnectName, Environment.MachineName, true) == 0;
						break;
				}
			}
			else
				return false;

			// The file backend gives null for a server whose printers were never stored.
			this.Printers = PSFunctions.GetPrinters(this.PSObject) ?? new List<PrinterObject>();

			this.WMIClass = new WMIAccess();

			// Only a complete analysis preloads the stored driver list into WMIClass.
			if (Type == AnalyseTypes.Complete)
				this.WMIClass.AvailabelDrivers = MasterClass.DataAccess.ExecuteDataOperation.GetAllPrinterDriver();

			if (this._UseFQDN)
				this.WMIClass.SavedFQDN = PSObject.FQDN;

			bool result;

			// For the local machine no account is passed to ConnectComputer; a remote server is
			// reached with its assigned account.
			if (UseLocalSCMgr)
				result = this.WMIClass.ConnectComputer(ConnectName, (AccessAccount)null);
			else
				result = this.WMIClass.ConnectComputer(ConnectName, this.PSObject.AssignedAccount);

			if (result)
			{
				// The log ID is opened only when the connection succeeds, and it is the ID that
				// every Fill, Write and completion handler closes.
				this.AnalyseLogID = MasterClass.DataAccess.ExecuteDataOperation.StartPrintserverAnalyse(PrintserverIdentifier, Type);
				this.Prepared = true;
			}

			return this.Prepared;
		}

		/// <summary>
		/// Syncron fill printers list
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <param name="OverwriteProperties">Defines place for store data</param>
		/// <returns>True on success otherwise false</returns>
		internal bool FillPrintersList(MasterFunctions MasterClass, bool OverwriteProperties)
		{
			try
			{
				// The overwrite flag is kept for WriteSelectResult, which is the step that acts on
				// it.
				this._Overwrite = OverwriteProperties;
				this._SelectedPrinters = this.WMIClass.ReadPrinters(false, this._UseFQDN);
				// Closes the analyse log entry as Complete; on an exception the catch closes it as
				// ErrorOccurred with the message and rethrows, so the caller still gets the
				// exception.
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.Complete, String.Empty);

				this.Selected = true;
			}
			catch (Exception ex)
			{
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				throw;
			}
			return this.Selected;
		}

		/// <summary>
		/// Syncron fill printerpermissions list
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <returns>True on success otherwise false</returns>
		internal bool FillPrinterPermissionsList(MasterFunctions MasterClass)
		{
			try
			{
				// Follows the same close-and-rethrow pattern as FillPrintersList but does not
				// change Selected.
				this._PrinterPermissions = this.WMIClass.ReadPrinterPermissions();
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.Complete, String.Empty);

				return true;
			}
			catch (Exception ex)
			{
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				throw;
			}
		}

		/// <summary>
		/// Syncron fill printers-availability list
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <returns>True on success otherwise false</returns>
		internal bool FillPrintersAvailabilityList(MasterFunctions MasterClass)
		{
			try
			{
				this._MonPrinters = this.WMIClass.ReadPrintersAvailabilitiesAndErrorStates();
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.Complete, String.Empty);

				// The availability read sets Selected, just as the printer read does.
				this.Selected = true;
			}
			catch (Exception ex)
			{
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				throw;
			}

			return this.Selected;
		}

		/// <summary>
		/// Write printers-availability information to printer-object
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <returns>True on success otherwise false</returns>
		internal bool WriteMonitoringResult(MasterFunctions MasterClass)
		{
			// Without a prior availability read there is nothing to write, so Complete is left
			// unchanged.
			if (this._MonPrinters == null)
				return false;

			PrinterMonitoring _PrintMon = new PrinterMonitoring();

			// Only printers already in Printers are updated; monitoring entries whose name matches
			// no stored printer are skipped.
			foreach (PrinterObject printObj in this.Printers)
			{
				if (this._MonPrinters.ContainsKey(printObj.ItemName))
				{
					_PrintMon = this._MonPrinters[printObj.ItemName];
					// The monitoring record takes the stored printer's identifier before it is
					// saved, which links the two.
					_PrintMon.PrinterIdentifier = printObj.Identifier;
					printObj.PrinterAvailability = _PrintMon.Availability;
					printObj.PrinterState = _PrintMon.PrinterState;

					// The printer is saved with only its latest infos, and then its monitoring
					// record is saved.
					MasterClass.DataAccess.ExecuteDataOperation.SavePrinter(printObj, PrinterSaveType.LatestInfos);
					MasterClass.DataAccess.ExecuteDataOperation.SavePrinterMonitoring(_PrintMon);
				}
			}
			this.Complete = true;

			return this.Complete;
		}

		/// <summary>
		/// Syncron write printer-permissions
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <returns>True on success otherwise false</returns>
		internal bool WritePermissionsResult(MasterFunctions MasterClass)
		{
			try
			{
				if (this._PrinterPermissions == null)
					return false;

				// One user instance and one group instance are reused for every entry and cleared
				// before each one, so no values carry over from the previous entry.
				JalteRix.LMP.Classes.ADGroup _ADGroup = new JalteRix.LMP.Classes.ADGroup();
				JalteRix.LMP.Classes.ADUser _ADUser = new JalteRix.LMP.Classes.ADUser();
				string _PrinterIdentifier = String.Empty;
				PrinterPermissions perms = new PrinterPermissions();
				// Every imported permission is written with CanPrint set.
				perms.CanPrint = true;

				PrinterObject psPrinter;
				foreach (KeyValuePair<string, List<ADObject>> printer in this._PrinterPermissions)
				{
					_PrinterIdentifier = MasterClass.PrinterOperations.GetPrinterIdentifier(this.PSObject.Identifier, printer.Key);

					// A printer name with no stored record gets a minimal record first, so the
					// permissions have an identifier to attach to; the identifier is looked up
					// again after saving.
					if (String.IsNullOrWhiteSpace(_PrinterIdentifier))
					{
						psPrinter = new PrinterObject();
						psPrinter.ItemName = printer.Key;
						psPrinter.PrintserverIdentifier = this.PSObject.Identifier;

						MasterClass.PrinterOperations.SetPrinter(psPrinter);

						_PrinterIdentifier = MasterClass.PrinterOperations.GetPrinterIdentifier(this.PSObject.Identifier, printer.Key);
					}

					if (printer.Value != null)
					{
						// Stored permissions are deleted before the WMI list is written, so the
						// printer ends up with exactly that list.
						MasterClass.PrinterOperations.DeletePrinterPermissions(_PrinterIdentifier);

						foreach (ADObject _ADObj in printer.Value)
						{
							if (_ADObj != null)
							{
								_ADUser.Clear();
								_ADGroup.Clear();

								// Persons and groups are handled separately, and entries of any
								// other category are skipped. The SID comes from the SDDL of the
								// shared-component object after a cast.
								if (_ADObj.Category == ADCategory.Person)
								{
									_ADUser.ItemName = _ADObj.Name;
									_ADUser.Domain = _ADObj.Domain;
									_ADUser.SID = ((JalteRix.SharedComponents.ActiveDirectory.ADUser)_ADObj).SDDL;
									_ADUser.Identifier = MasterClass.GeneralOperations.GetADUserID(_ADObj.Domain, _ADObj.Name);

									// A user not found by domain and name gets a key from
									// CreateKey and is stored before the permission refers to its
									// identifier.
									if (String.IsNullOrWhiteSpace(_ADUser.Identifier))
									{
										_ADUser.CreateKey();
										MasterClass.GeneralOperations.SetADUser(_ADUser);
									}

                                    MasterClass.PrinterOperations.SetPrinterPermissions(_PrinterIdentifier, _ADUser.Identifier, ItemTypes.ADUser, perms, CommonFunctions.CurrentUser);
								}
								else if (_ADObj.Category == ADCategory.Group)
								{
									_ADGroup.ItemName = _ADObj.Name;
									_ADGroup.Domain = _ADObj.Domain;
									_ADGroup.SID = ((JalteRix.SharedComponents.ActiveDirectory.ADGroup)_ADObj).SDDL;
									_ADGroup.Identifier = MasterClass.GeneralOperations.GetADGroupID(_ADObj.Domain, _ADObj.Name);

									// A missing group is created the same way as a missing user
									// before its permission is saved.
									if (String.IsNullOrWhiteSpace(_ADGroup.Identifier))
									{
										_ADGroup.CreateKey();
										MasterClass.GeneralOperations.SetADGroup(_ADGroup);
									}

									MasterClass.PrinterOperations.SetPrinterPermissions(_PrinterIdentifier, _ADGroup.Identifier, ItemTypes.ADGroup, perms, CommonFunctions.CurrentUser);
								}
							}
						}
					}

				}

				this.Complete = true;
				return this.Complete;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Syncron write printers
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <returns>True on success otherwise false</returns>
		internal bool WriteSelectResult(MasterFunctions MasterClass)
		{
			try
			{
				if (this._SelectedPrinters == null)
					return false;

				// Newly found drivers are stored and the list is reloaded, so the driver lookup
				// below matches against the stored set.
				if (this.WMIClass.NewDriverLocated)
				{
					MasterClass.DataAccess.ExecuteDataOperation.SetPrinterDriver(this.WMIClass.AvailabelDrivers);
					this.WMIClass.AvailabelDrivers = MasterClass.DataAccess.ExecuteDataOperation.GetAllPrinterDriver();
				}

				List<string> ToRemove = new List<string>();
				Dictionary<string, PrinterObject> DBPrinters = new Dictionary<string, PrinterObject>();

				// Stored printers are walked oldest FirstImport first, and only the first record
				// per name is kept; for example, with two records named P1, the older one goes
				// into DBPrinters and the newer one is deleted. Each kept record starts out
				// flagged removed, with its name in ToRemove, until the WMI result matches it.
				foreach (PrinterObject pObj in from a in this.Printers orderby a.FirstImport.ToFileTimeUtc() select a)
				{
					if (ToRemove.Contains(pObj.ItemName))
					{
						MasterClass.PrinterOperations.DeletePrinter(pObj);
					}
					else
					{
						pObj.IsRemoved = true;
						ToRemove.Add(pObj.ItemName);
						DBPrinters.Add(pObj.ItemName, pObj);
					}
				}
				{
					PrinterSaveType saveOption = PrinterSaveType.None;
					foreach (PrinterObject item in this._SelectedPrinters.Values)
					{
						item.PrintserverIdentifier = this.PSObject.Identifier;
						saveOption = PrinterSaveType.None;

						// A known driver name is replaced by a copy of the stored driver, so the
						// DriverID comparison below uses stored IDs.
						if (WMIClass.AvailabelDrivers.ContainsKey(item.Driver.DriverName))
							item.Driver = WMIClass.AvailabelDrivers[item.Driver.DriverName].Copy();

						// For a matched name, the printer leaves ToRemove and is unflagged, and
						// each detected change raises saveOption. Clearing IsRemoved alone does
						// not trigger a save.
						if (DBPrinters.ContainsKey(item.ItemName))
						{
							ToRemove.Remove(item.ItemName);
							DBPrinters[item.ItemName].IsRemoved = false;

							if (DBPrinters[item.ItemName].Driver.DriverID != item.Driver.DriverID)
							{
								DBPrinters[item.ItemName].Driver = item.Driver.Copy();
								saveOption = PrinterSaveType.LatestInfos;
							}

							// Unknown availability or state values from WMI never overwrite the
							// stored ones.
							if ((item.PrinterAvailability != PrinterAvailabilities.Unknown) &&
									(DBPrinters[item.ItemName].PrinterAvailability != item.PrinterAvailability))
							{
								DBPrinters[item.ItemName].PrinterAvailability = item.PrinterAvailability;
								saveOption = PrinterSaveType.LatestInfos;
							}

							if ((item.PrinterState != PrinterStatus.Unknown) &&
									(DBPrinters[item.ItemName].PrinterState != item.PrinterState))
							{
								DBPrinters[item.ItemName].PrinterState = item.PrinterState;
								saveOption = PrinterSaveType.LatestInfos;
							}

							// With overwrite on, a true result from ImportLatestProperties
							// upgrades the save to Complete, whatever the earlier checks chose.
							if (this._Overwrite)
							{
								if (DBPrinters[item.ItemName].ImportLatestProperties(item))
									saveOption = PrinterSaveType.Complete;
							}

							if (saveOption != PrinterSaveType.None)
								MasterClass.PrinterOperations.SetPrinter(DBPrinters[item.ItemName], saveOption);
						}
						else
						{
							// A new printer is stamped with the current time and saved, and a copy
							// is added to Printers only if SetPrinter reports success.
							item.IsRemoved = false;
							item.FirstImport = DateTime.Now;
							item.PrintserverIdentifier = PSObject.Identifier;

							if (MasterClass.PrinterOperations.SetPrinter(item))
								this.Printers.Add(item.Copy());
						}
					}

					// Names that WMI no longer returned are saved as removed rather than deleted.
					// For example, with P1 and P2 stored and only P2 read, P1 is saved with
					// IsRemoved set.
					foreach (string key in ToRemove)
					{
						DBPrinters[key].IsRemoved = true;
						MasterClass.PrinterOperations.SetPrinter(DBPrinters[key], PrinterSaveType.LatestInfos);
					}

					this.Complete = true;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
			return this.Complete;
		}

		#endregion
		#region "Async functions"

		/// <summary>
		/// Raised by the completion handlers when a read, a write or closing the log fails.
		/// </summary>
		internal event EventHandler<JalteRix.LMP.Classes.ErrorEventArgs> ErrorOccurred;

		/// <summary>
		/// Raised after an async read has been written and its log entry closed; both the
		/// availability and the printer workflow use it.
		/// </summary>
		internal event EventHandler PrintersSelected;

		/// <summary>
		/// Async fill printers-availability list
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <param name="JobIsRunning">True if thread is already running</param>
		/// <returns>True on success otherwise false</returns>
		internal bool AsyncFillPrintersAvailabilityList(MasterFunctions MasterClass, ref bool JobIsRunning)
		{
			try
			{
				// Clears any earlier failure so the completion handler reports only this run's
				// error.
				this._Err = null;

				// Handlers are attached only when the worker is created, so repeated calls do not
				// subscribe twice.
				if (_bgwAnalyse == null)
				{
					this._bgwAnalyse = new BackgroundWorker();
					this._bgwAnalyse.DoWork += new DoWorkEventHandler(_bgwAnalyse_DoWork);
					this._bgwAnalyse.RunWorkerCompleted += _bgwAnalyse_RunWorkerCompleted;
				}

				this._bgwAnalyse.WorkerReportsProgress = true;
				this._bgwAnalyse.WorkerSupportsCancellation = true;
				
				// A busy worker sets JobIsRunning and returns false without starting a new run or
				// replacing _MasterClass.
				if (this._bgwAnalyse.IsBusy)
				{
					JobIsRunning = true;
					return false;
				}

				// The master class is stored before the start so that the completion handler can
				// reach it.
				this._MasterClass = MasterClass;
				this._bgwAnalyse.RunWorkerAsync();
			}
			catch (Exception ex)
			{
				// If starting fails, the analyse entry is closed as ErrorOccurred and the
				// exception is rethrown.
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				throw;
			}

			return true;
		}

		/// <summary>
		/// Async fill printers list
		/// </summary>
		/// <param name="MasterClass">Master-class of API</param>
		/// <param name="OverwriteProperties">Defines place for store data</param>
		/// <param name="JobIsRunning">True if thread is already running</param>
		/// <returns>True on success otherwise false</returns>
		internal bool AsyncFillPrintersList(MasterFunctions MasterClass, bool OverwriteProperties, ref bool JobIsRunning)
		{
			try
			{
				// The overwrite flag is recorded even when the worker turns out to be busy.
				this._Overwrite = OverwriteProperties;
				this._Err = null;

				// Uses the same create-once and busy-check pattern as the availability worker, but
				// with its own worker, so a printer read and an availability read can run at the
				// same time.
				if (_bgwSelect == null)
				{
					this._bgwSelect = new BackgroundWorker();
					this._bgwSelect.DoWork += new DoWorkEventHandler(_bgwSelect_DoWork);
					this._bgwSelect.RunWorkerCompleted += _bgwSelect_RunWorkerCompleted;
				}

				this._bgwSelect.WorkerReportsProgress = true;
				this._bgwSelect.WorkerSupportsCancellation = true;

				if (_bgwSelect.IsBusy)
				{
					JobIsRunning = true;
					return false;
				}

				this._MasterClass = MasterClass;
				this._bgwSelect.RunWorkerAsync();
				return true;
			}
			catch (Exception ex)
			{
				MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				throw;
			}

		}
		#endregion

		#region "Events"

		private void _bgwAnalyse_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The result is preset to ErrorOccurred, so any exit before the read finishes
				// counts as a failure.
				e.Result = FunctionResults.ErrorOccurred;
				this._MonPrinters = this.WMIClass.ReadPrintersAvailabilitiesAndErrorStates();
				e.Result = FunctionResults.Complete;
			}
			catch (Exception ex)
			{
				this._Err = ex;
				e.Result = FunctionResults.ErrorOccurred;
			}
		}

		private void _bgwAnalyse_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				// The handler branches on the result that DoWork set; on success it writes the
				// results and only then closes the log entry as Complete.
				if ((FunctionResults)e.Result == FunctionResults.ErrorOccurred)
				{
					this._MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, this._Err.Message);
					if (ErrorOccurred != null)
						this.ErrorOccurred(this, new ErrorEventArgs(this._Err));
				}
				else
				{
					this.WriteMonitoringResult(_MasterClass);
					this._MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.Complete, String.Empty);
					if (PrintersSelected != null)
						this.PrintersSelected(this, new System.EventArgs());
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the write or from closing the log are reported through
				// ErrorOccurred instead of being thrown to the worker.
				this._MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				if (ErrorOccurred != null)
					this.ErrorOccurred(this, new ErrorEventArgs(ex));
			}
		}

		private void _bgwSelect_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				e.Result = FunctionResults.ErrorOccurred;
				// This read is the same one FillPrintersList does, but with no log closing here;
				// the completion handler closes the entry.
				this._SelectedPrinters = this.WMIClass.ReadPrinters(false, this._UseFQDN);
				e.Result = FunctionResults.Complete;
			}
			catch (Exception ex)
			{
				this._Err = ex;
				e.Result = FunctionResults.ErrorOccurred;
			}
		}

		private void _bgwSelect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if ((FunctionResults)e.Result == FunctionResults.ErrorOccurred)
				{
					this._MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, this._Err.Message);
					if (ErrorOccurred != null)
						this.ErrorOccurred(this, new ErrorEventArgs(this._Err));
				}
				else
				{
					// WriteSelectResult runs in the completion handler, after the background read
					// has finished.
					this.WriteSelectResult(_MasterClass);
					this._MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.Complete, String.Empty);
					if (PrintersSelected != null)
						this.PrintersSelected(this, new System.EventArgs());
				}
			}
			catch (Exception ex)
			{
				// Failures while writing printers are logged against the same analyse entry and
				// passed on through ErrorOccurred.
				this._MasterClass.DataAccess.ExecuteDataOperation.EndPrintserverAnalyse(this.AnalyseLogID.ToString(), FunctionResults.ErrorOccurred, ex.Message);
				if (ErrorOccurred != null)
					this.ErrorOccurred(this, new ErrorEventArgs(ex));
			}
		}

		#endregion
	}

	#endregion
}
