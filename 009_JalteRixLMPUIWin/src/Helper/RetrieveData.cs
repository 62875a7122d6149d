/*
 * Loads the client's working data from the backend service into the shared client-side store,
 * StaticFunctions.Access2API, and drives the progress window shown meanwhile. DataRead is the core
 * sequence: it connects, checks licences once per day, identifies the user and registers the
 * computer, and loads settings. It then pushes local printers and pulls access accounts, print
 * servers, infrastructure, favorite lists and the admin-only lists. Every step raises
 * CurrentReadStatus, which Async_ReadStatus turns into text on the progress form. ReadData runs
 * the sequence on the calling thread, while ReadDataAsync and ReadDataWithUI run it on a
 * BackgroundWorker whose completion handler decides what the UI shows next; separate workers poll
 * change-log entries on a timer and read the printers of one print server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using JalteRix.LMP.API;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.UIClasses;

using JalteRix.SharedComponents.ActiveDirectory;
using JalteRix.SharedComponents.Environment;

namespace JalteRix.LMP.UI.Win.Helper
{
	/// <summary>
	/// Holds one service connection (_access) and the current user for the length of a read. Before
	/// the parameterless Get* helpers are used, InitAccess must have run (through DataRead or a
	/// worker), or ReadData(API, Type, User) must have supplied a connection. The helpers read
	/// through _access and write into StaticFunctions.Access2API, the store the rest of the UI
	/// shows.
	/// </summary>
	internal class RetrieveData : IDisposable
	{
		#region Datenspeicher
		/// <summary>
		/// Progress steps raised through CurrentReadStatus. DataRead raises them as Start/End pairs
		/// in the order of its own steps, which is not the declaration order. ErrorOccurred is
		/// raised only by the print-server worker. Async_ReadStatus has no text for
		/// ProgramSettingsStart and ProgramSettingsEnd, so those two show nothing on the form.
		/// </summary>
		internal enum ReadProgressStatus
		{
			Start, 
			UserStart, UserEnd, 
			ProgramSettingsStart, ProgramSettingsEnd, 
			FavoritenListsStart, FavoritenListsEnd, 
			InfrastructureStart, InfrastructureEnd, 
			PrintserverStart, PrintserverEnd, 
			WriteLocalPrintersStart, WriteLocalPrintersEnd, 
			AccessAccountsStart, AccessAccountsEnd, 
			CheckLicensesStart, CheckLicensesEnd, 
			ErrorOccurred, 
			AutoConnectStart, AutoConnectEnd, 
			End
		}

		/// <summary>
		/// Signatures handed to Control.Invoke, so that the caption and the status text are set on
		/// the thread that owns the progress form even when the caller is a BackgroundWorker
		/// thread.
		/// </summary>
		private delegate void SetMainCaption();
		private delegate void WriteStatus(string Message);

		/// <summary>
		/// Three independent workers: _bgwReadPS reads one print server, _bgwReader runs DataRead,
		/// and _bgwLogs polls change-log entries in a loop. Each is created on first use and reused
		/// for later runs.
		/// </summary>
		private BackgroundWorker _bgwReadPS;
		private BackgroundWorker _bgwReader;
		private BackgroundWorker _bgwLogs;
		/// <summary>
		/// Set by the progress form's cancel button and checked by DataRead between steps. A step
		/// that is already running is not interrupted; the read stops at the next check. ReadData,
		/// ReadDataAsync and ReadDataWithUI clear it before starting.
		/// </summary>
		private bool _cancel;
		/// <summary>
		/// Value of the CheckCanPrintPrinters setting as last read by GetProgramSettings. When
		/// true, GetPrintserver asks only for the current user's printers unless the user is an
		/// admin.
		/// </summary>
		private bool _PrinterPermissions;
		private ProgressForm _progressForm;
		/// <summary>
		/// Filled on the log worker thread and read by its completion handler on the UI thread. The
		/// handler uses it only when the worker set a result.
		/// </summary>
		private List<JalteRix.LMP.Classes.LogEntry> _Logs;
		/// <summary>
		/// False until InitAccess has found the endpoint and the service check passed. The failure
		/// handlers use it to tell a connection problem apart from a later failure (licences, user)
		/// and to choose which UI to show.
		/// </summary>
		private bool _AccessInitialized;
		private APIAccess _access;
		/// <summary>
		/// A second connection used only by the log worker, so the periodic log read never shares
		/// or disposes the reader's _access. It is disposed after each successful fetch and rebuilt
		/// on the next cycle.
		/// </summary>
		private APIAccess _accessLogs;
		private ProgramUser _user;
		/// <summary>
		/// The print server whose printers _bgwReadPS is reading. It is kept from DoWork until the
		/// completion handler, which stores the result under it.
		/// </summary>
		private Printserver _ReadPS;
		/// <summary>
		/// Set by GetUser when the service refused the user because the licensed user count is
		/// exceeded for a new user. The reader's completion handler then sends the UI to licence
		/// import (admins) or to support, instead of reopening the progress dialog.
		/// </summary>
		private bool _bUserCanNotRegistered;
		#endregion

		#region Events
		/// <summary>
		/// Raised synchronously on whichever thread runs the read step, often a worker thread.
		/// Handlers must marshal to the UI themselves, as Async_ReadStatus does with Invoke.
		/// </summary>
		internal event EventHandler<ReadStatusEventArgs> CurrentReadStatus;
		#endregion

		#region "Dispose"
		/// <summary>
		/// Stops the log worker and the print-server worker. CancelAsync only sets
		/// CancellationPending, which the log worker checks before it contacts the service. Setting
		/// the fields to null makes later calls create new workers.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (this._bgwLogs != null)
				{
					this._bgwLogs.CancelAsync();
					this._bgwLogs.Dispose();
					this._bgwLogs = null;
				}
				if (this._bgwReadPS != null)
				{
					this._bgwReadPS.CancelAsync();
					this._bgwReadPS.Dispose();
					this._bgwReadPS = null;
				}
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion

		#region internal Functions
		/// <summary>
		/// Wired to the progress form's CancelButtonPressed. It only raises the flag that DataRead
		/// polls between steps.
		/// </summary>
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this._cancel = true;
		}

		/// <summary>
		/// Returns true only if &lt;exe&gt;.config contains the named client endpoint under
		/// system.serviceModel; any load or parse failure is logged and treated as missing. When
		/// the result is false, a warning names the config file and the current directory, and
		/// callers stop before creating a service connection.
		/// </summary>
		private bool CheckServiceEndpoint()
		{
			try
			{
				#region Überprüfen
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// With no resolver, the load does not fetch external DTDs or entities.
				doc.XmlResolver = null;
				// The path is relative, so it resolves against the process's current directory;
				// the warning below shows that directory.
				doc.Load(StaticFunctions.ExeName + ".config");

				if (doc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint']") != null)
				{
					return true;
				}
				#endregion
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}

			// The warning sits in its own try, so a failure to fetch the resource strings is
			// logged and the method still returns false.
			try
			{
				System.Windows.Forms.MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageMissingServiceConfig"), StaticFunctions.ExeName + ".config", Environment.CurrentDirectory), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}

			return false;
		}

		#region LogViewer
		/// <summary>
		/// Starts one cycle of the log poll. The completion handler calls this again, so one call
		/// begins a loop that sleeps, reads recent change-log entries and shows them until
		/// cancellation is requested. A call while a cycle is running is ignored.
		/// </summary>
		internal void ReadLogs()
		{
			try
			{
				#region Reader
				if (this._bgwLogs == null)
				{
					this._bgwLogs = new System.ComponentModel.BackgroundWorker();
					this._bgwLogs.DoWork += new DoWorkEventHandler(this._bgwLogs_DoWork);
					this._bgwLogs.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._bgwLogs_RunWorkerCompleted);
				}
				#endregion

				#region Run
				this._bgwLogs.WorkerReportsProgress = true;
				this._bgwLogs.WorkerSupportsCancellation = true;

				// Checked after the settings are applied, so a running cycle keeps going and this
				// call simply returns.
				if (this._bgwLogs.IsBusy)
				{
					return;
				}
				this._bgwLogs.RunWorkerAsync();
				#endregion
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion
		#endregion

		#region Functions
		/// <summary>
		/// Refreshes a single category from the given connection and user into the shared store,
		/// without the progress UI. The passed API and User replace this instance's _access and
		/// _user, which the parameterless Get* helpers then read. Types not listed in the switch,
		/// such as None, do nothing.
		/// </summary>
		internal void ReadData(APIAccess API, ItemTypes Type, ProgramUser User)
		{
			try
			{
				this._access = API;
				this._user = User;

				switch (Type)
				{
					case ItemTypes.FavoriteList:
						{
							GetFavoriteLists();
							// Public lists are fetched only for admins, matching the admin-only
							// block at the end of DataRead.
							if (StaticFunctions.IsUserAdmin == true)
							{
								GetPublicFavoriteLists(this._access);
							}
							break;
						}
					case ItemTypes.Printserver:
						{
							GetPrintserver();
							break;
						}
					// A printer refresh reloads every print server, because there is no
					// per-printer read here.
					case ItemTypes.Printer:
						{
							GetPrintserver();
							break;
						}
					case ItemTypes.ProgramSetting:
						{
							// Reading settings can change IsUserAdmin, so the log visibility and
							// the main form's per-user UI are refreshed afterwards.
							GetProgramSettings();
							StaticFunctions.UI2API.SetLogsVisibility();
							StaticFunctions.UI2API.MainFormInstance.SetUI4CurrentUser();
							break;
						}
					case ItemTypes.ACDepartment:
						{
							GetDepartments(this._access);
							break;
						}
					case ItemTypes.ACComputer:
						{
							GetComputers(this._access);
							break;
						}
					case ItemTypes.ProgramUser:
						{
							GetProgramUsers();
							break;
						}
					case ItemTypes.CommonInfrastructureObject:
						{
							GetInfrastructure();
							break;
						}
				}
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Runs DataRead on the calling thread with a progress form shown (cancel button hidden)
		/// and returns its result. Status text reaches the form through Async_ReadStatus; the
		/// caller owns the form, so Invoke runs the update directly. On failure, _AccessInitialized
		/// and the licence state decide the follow-up UI. The finally block restores the main
		/// form's per-user UI and online state whatever happened.
		/// </summary>
		internal bool ReadData()
		{
			bool blnReturn = false;
			try
			{
				#region Aktion
				try
				{
					#region Executing
					this._cancel = false;

					#region Progress-bar
					// Each call subscribes the status handler before the read starts, so every
					// status of this run reaches the form.
					this.CurrentReadStatus += new EventHandler<ReadStatusEventArgs>(this.Async_ReadStatus);

					this._progressForm = new ProgressForm();
					this._progressForm.ShowCancelButton = false;
					StaticFunctions.PrepareUIControl(this._progressForm);
					this._progressForm.CancelButtonPressed += new System.EventHandler(this.CancelButton_Click);

					this._progressForm.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("ReadData");

					// The main form is shown offline while reading; the finally block sets it back
					// according to IsReadOnly.
					StaticFunctions.UI2API.MainFormInstance.SetOnlineState(false);

					// The form must exist before DataRead runs, because WriteMainCaption, called
					// from GetUser, invokes through it.
					this._progressForm.Show();
					#endregion

					blnReturn = DataRead();

					if (!blnReturn)
					{
						// No connection was made (endpoint missing or service check failed).
						// Unless the client is already read-only, the online status is switched
						// through ChangeOnlineStatus; in read-only mode only the online indicator
						// is set.
						if (this._AccessInitialized == false)
						{
							// kann auch an der userconfig sein, wie z. b. ConnectionString in Config fehlt
							StaticFunctions.IsLicensesValid = true;
							if (StaticFunctions.IsReadOnly == false)
							{
								StaticFunctions.UI2API.ChangeOnlineStatus();
							}
							else
							{
								StaticFunctions.UI2API.MainFormInstance.SetOnlineState(true);
							}
						}
						else
						{
							#region Lizenzen
							// Connected and licences valid, yet the read failed (for example no
							// user came back, or it was cancelled). The same form is reopened
							// modally with its cancel button, so its last status line stays
							// visible until it is dismissed.
							if (StaticFunctions.IsLicensesValid == true)
							{
								this._progressForm.Visible = false;
								this._progressForm.ShowCancelButton = true;
								this._progressForm.ShowDialog();
							}
							else
							{
								// Invalid licences: admins are sent to licence import, everyone
								// else to the support view.
								if (StaticFunctions.IsUserAdmin == true)
								{
									StaticFunctions.UI2API.MainFormInstance.SetImportLicense();
								}
								else
								{
									StaticFunctions.UI2API.MainFormInstance.SetSupport();
								}
							}
							#endregion
						}
					}
					else
					{
						// Only on success, because log visibility depends on the settings and
						// admin flag that were just loaded.
						StaticFunctions.UI2API.SetLogsVisibility();
					}

					#region Beenden
					// Reached after either outcome; if the modal dialog was shown, this runs once
					// it has been closed.
					this._progressForm.Close();
					this._progressForm.Dispose();
					this._progressForm = null;
					#endregion
					#endregion
				}
				
				catch (Exception ex)
				{
					StaticFunctions.LogError(ex);
				}
				#endregion
			}
			
			finally
			{
				#region Final
				StaticFunctions.UI2API.MainFormInstance.SetUI4CurrentUser();
				StaticFunctions.UI2API.MainFormInstance.SetOnlineState(StaticFunctions.IsReadOnly == false);
				#endregion
			}
			return blnReturn;
		}

		/// <summary>
		/// The read sequence shared by ReadData and the reader worker. It returns true only when
		/// every step ran and End was raised. It returns false early when the connection fails,
		/// licences are invalid, no user ID comes back, or _cancel is set at a checkpoint.
		/// Individual Get* steps log their own errors and do not stop the sequence.
		/// </summary>
		private bool DataRead()
		{
			bool blnReturn = false;
			try
			{
				#region Daten abfragen
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.Start));
				}

				if (!InitAccess())
				{
					return false;
				}

				if (this._cancel == true) { return false; }

				// The timestamp holds the file time of the day the licences were last checked, so
				// a new check happens once the date changes. Example: after a check yesterday, the
				// stored value is below today's midnight file time, so IsLicensesChecked is
				// cleared and CheckLicenses runs again; a second read on the same day skips the
				// check.
				if (StaticFunctions.IsLicensesCheckTimeStamp < DateTime.Today.ToFileTimeUtc())
				{
					StaticFunctions.IsLicensesChecked = false;
				}

				if (StaticFunctions.IsLicensesChecked == false)
				{
					if (CurrentReadStatus != null)
					{
						CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.CheckLicensesStart));
					}

					if (CheckLicenses() == false)
					{
						return false;
					}

					if (CurrentReadStatus != null)
					{
						CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.CheckLicensesEnd));
					}
				}

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.UserStart));
				}

				// GetUser comes before settings and printers. It sets _user, whose UserID the
				// settings, favorite lists and local printers are read for, and
				// StaticFunctions.CurrentUser, which GetPrintserver uses to filter printers.
				GetUser();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.UserEnd));
				}

				// A null user or a blank UserID ends the read here, since every later step needs
				// the ID.
				if (this._user == null || string.IsNullOrWhiteSpace(this._user.UserID))
				{
					return false;
				}

				if (this._cancel == true) { return false; }

				#region ProgramSettings
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.ProgramSettingsStart));
				}

				// Settings come before the printer steps because they set _PrinterPermissions and
				// possibly IsUserAdmin, both of which decide which printers GetPrintserver asks
				// for.
				GetProgramSettings();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.ProgramSettingsEnd));
				}

				if (this._cancel == true) { return false; }
				#endregion

				#region Lokaler Drucker
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.WriteLocalPrintersStart));
				}

				// Drivers and local printers are written to the service from what the store and
				// DataAccess hold at this point, that is, from the previous load. The print
				// servers and local printers are read back further down.
				this.WritePrinterDriver();
				this.WriteLocalPrinters();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.WriteLocalPrintersEnd));
				}

				if (this._cancel == true) { return false; }
				#endregion

				#region AccessAccounts
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.AccessAccountsStart));
				}

				// Access accounts reach the store before the print servers are read.
				// GetPrintserver still resolves each server's assigned account through the service
				// itself.
				this.ReadAccessAccounts();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.AccessAccountsEnd));
				}

				if (this._cancel == true) { return false; }
				#endregion

				#region Printserverliste
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.PrintserverStart));
				}

				// The local pseudo server is added after the real servers, so it is stored
				// alongside them.
				GetPrintserver();
				GetLocalPrinter();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.PrintserverEnd));
				}

				if (this._cancel == true) { return false; }
				#endregion

				#region Infrastruktur
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.InfrastructureStart));
				}

				GetInfrastructure();
				// The tree is read first, then the type configuration that describes its object
				// kinds.
				GetInfrastructureConfiguration();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.InfrastructureEnd));
				}

				if (this._cancel == true) { return false; }
				#endregion

				#region Favoritenlisten
				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.FavoritenListsStart));
				}

				GetFavoriteLists();

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.FavoritenListsEnd));
				}
				#endregion

				// Admin-only data: public favorite lists, departments, computers, the licensed
				// user count, and all program users with their settings. A cancel between
				// computers and users ends the read without the End status.
				if (StaticFunctions.IsUserAdmin == true)
				{
					if (this._cancel == true) { return false; }
					#region AutoConnect
					if (CurrentReadStatus != null)
					{
						CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.AutoConnectStart));
					}

					GetPublicFavoriteLists(this._access);
					GetDepartments(this._access);
					GetComputers(this._access);
					if (this._cancel == true) { return false; }

					// The licensed user count is stored globally before the program users are
					// read.
					StaticFunctions.LicensedUsers = this._access.GeneralOperations.GetLicensedUserCount();
					GetProgramUsers();

					if (CurrentReadStatus != null)
					{
						CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.AutoConnectEnd));
					}
					#endregion
				}

				if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.End));
				}

				blnReturn = true;
				#endregion
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
			return blnReturn;
		}

		/// <summary>
		/// Runs DataRead on the reader worker with no progress form; a call while the worker is
		/// busy is ignored. The result is handled in _bgwReader_RunWorkerCompleted, which finds
		/// _progressForm null unless ReadDataWithUI created one.
		/// </summary>
		internal void ReadDataAsync()
		{
			try
			{
				#region Reader
				// The worker and its handlers are created once and shared with ReadDataWithUI, so
				// both entry points end in the same completion handler.
				if (this._bgwReader == null)
				{
					this._bgwReader = new BackgroundWorker();
					this._bgwReader.DoWork += new DoWorkEventHandler(this._bgwReader_DoWork);
					this._bgwReader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._bgwReader_RunWorkerCompleted);
				}
				#endregion

				#region Run
				this._bgwReader.WorkerReportsProgress = true;
				this._bgwReader.WorkerSupportsCancellation = true;

				if (this._bgwReader.IsBusy)
				{
					return;
				}
				// Cleared before each start, so a cancel from an earlier run does not stop the new
				// one.
				this._cancel = false;
				this._bgwReader.RunWorkerAsync();
				#endregion
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Works like ReadDataAsync, but first shows a non-modal progress form with a cancel button
		/// and marks the main form offline. The completion handler closes the form and restores the
		/// online state on success.
		/// </summary>
		internal void ReadDataWithUI()
		{
			try
			{
				#region Reader
				if (this._bgwReader == null)
				{
					this._bgwReader = new BackgroundWorker();
					this._bgwReader.DoWork += new DoWorkEventHandler(this._bgwReader_DoWork);
					this._bgwReader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._bgwReader_RunWorkerCompleted);
				}
				#endregion

				#region Run
				this._bgwReader.WorkerReportsProgress = true;
				this._bgwReader.WorkerSupportsCancellation = true;

				if (this._bgwReader.IsBusy)
				{
					return;
				}
				this._cancel = false;

				// The form is created only after the busy check, so a second call during a read
				// does not replace the form the running worker reports to.
				this._progressForm = new ProgressForm();
				this._progressForm.ShowCancelButton = true;
				StaticFunctions.PrepareUIControl(this._progressForm);
				this._progressForm.CancelButtonPressed += new System.EventHandler(this.CancelButton_Click);
				this.CurrentReadStatus += new EventHandler<ReadStatusEventArgs>(Async_ReadStatus);

				this._progressForm.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("ReadData");
				this._progressForm.Show();

				StaticFunctions.UI2API.MainFormInstance.SetOnlineState(false);
				this._bgwReader.RunWorkerAsync();
				#endregion
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		#region Access initialisieren
		/// <summary>
		/// Builds a new service connection into _access and sets _AccessInitialized only when
		/// StaticFunctions.CheckService accepts it. The flag is cleared first, so a failed attempt
		/// never keeps a true from an earlier read. A missing endpoint returns false before any
		/// connection object is created, leaving _access as it was.
		/// </summary>
		private bool InitAccess()
		{
			try
			{
				this._AccessInitialized = false;

				if (!CheckServiceEndpoint())
				{
					return false;
				}
				
				this._access = new APIAccess();
				this._access.ProgramConfig.ProduktName = StaticFunctions.ProductName;
				this._access.StartUp(Common.BackendTypes.WCFService);

				if (StaticFunctions.CheckService(this._access) == true)
				{
					this._AccessInitialized = true;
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
		/// Same setup as InitAccess, but for _accessLogs and without touching _AccessInitialized.
		/// Success is decided by IsApiExists instead of CheckService, so a failing log connection
		/// does not change what the reader reports.
		/// </summary>
		private bool InitAccessLogs()
		{
			try
			{
				if (!CheckServiceEndpoint())
				{
					return false;
				}

				this._accessLogs = new APIAccess();
				this._accessLogs.ProgramConfig.ProduktName = StaticFunctions.ProductName;
				this._accessLogs.StartUp(Common.BackendTypes.WCFService);

				return this._accessLogs.GeneralOperations.IsApiExists();
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex, false);
			}
			return false;
		}

		/// <summary>
		/// Connects to the FileSystem backend instead of the service and reports success without
		/// any check.
		/// </summary>
		private bool InitAccess4Test()
		{
			this._access = new APIAccess();
			this._access.ProgramConfig.ProduktName = StaticFunctions.ProductName;
			this._access.StartUp(Common.BackendTypes.FileSystem);

			return true;
		}
		#endregion

		#region Asynchrone Aktionen

		#region LogViewer
		/// <summary>
		/// Logs lesen
		/// </summary>
		private void _bgwLogs_DoWork(object sender, DoWorkEventArgs e)
		{
			// One poll cycle: wait for the refresh interval, then read the change-log entries of
			// the last few minutes into _Logs. The interval defaults to 60 seconds and is raised
			// to at least 10. Example: a LogRefreshInterval of 3 becomes 10, so the thread sleeps
			// 10000 ms; 120 sleeps 120000 ms. Each early return leaves e.Result null, so nothing
			// is shown, but the completion handler still schedules the next cycle.
			try
			{
				#region LogViewer-Refresh
				int RefreshInSecunds = 60;
				// Copying the main thread's UI culture to the worker keeps its resource lookups in
				// the same language as the UI.
				System.Threading.Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();
				
				if (StaticFunctions.IsSettingAvailable(Classes.ProgramSetting.ProgramSettings.LogRefreshInterval))
				{
					RefreshInSecunds = StaticFunctions.GetSettingIntValue(Classes.ProgramSetting.ProgramSettings.LogRefreshInterval);
				}
				if (RefreshInSecunds < 10)
				{
					RefreshInSecunds = 10;
				}

				System.Threading.Thread.Sleep(RefreshInSecunds * 1000);
				#endregion

				#region Ausführen
				// Non-admins get log entries only when Logs4UsersVisible is absent or true.
				if (StaticFunctions.IsUserAdmin == false)
				{
					if (StaticFunctions.IsSettingAvailable(Classes.ProgramSetting.ProgramSettings.Logs4UsersVisible))
					{
						if (StaticFunctions.GetSettingBooleanValue(Classes.ProgramSetting.ProgramSettings.Logs4UsersVisible) == false)
						{
							return;
						}
					}
				}

				// Checked after the sleep, so a cancel during the wait still stops the cycle
				// before the service is contacted.
				if (this._bgwLogs.CancellationPending == true) { return; }

				if (StaticFunctions.IsReadOnly == true)
				{
					return;
				}

				// The log connection is created lazily and disposed after each successful fetch,
				// so a successful cycle opens a fresh one.
				if (this._accessLogs == null)
				{
					if (InitAccessLogs() == false)
					{
						return;
					}
				}

				// The look-back window is at least 5 minutes and defaults to 5. Example: a
				// LogMinutesAgo of 30 fetches ChangeLog entries since 30 minutes before now; a
				// value of 2 is raised to 5.
				int TimeInMinutes = 0;
				if (StaticFunctions.IsSettingAvailable(Classes.ProgramSetting.ProgramSettings.LogMinutesAgo))
				{
					TimeInMinutes = StaticFunctions.GetSettingIntValue(Classes.ProgramSetting.ProgramSettings.LogMinutesAgo);
				}
				if (TimeInMinutes < 5)
				{
					TimeInMinutes = 5;
				}
				this._Logs = this._accessLogs.GeneralOperations.GetLogEntriesFromDateTime(LogEntry.LogTypes.ChangeLog, DateTime.Now.AddMinutes(-TimeInMinutes));
				// Any non-null result tells the completion handler that _Logs holds fresh entries.
				e.Result = "OK";
				this._accessLogs.Dispose();
				this._accessLogs = null;
				#endregion
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Runs on the UI thread, so it can hand _Logs to the log view directly. It then starts the
		/// next cycle through ReadLogs unless cancellation was requested.
		/// </summary>
		private void _bgwLogs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				#region Log-Daten einlesen
				if (e.Result != null)
				{
					StaticFunctions.UI2API.MainFormInstance.LogViewControl.ShowLogs(this._Logs);
				}

				// Warten und neu starten, bis Anwendung geschlossen
				if (this._bgwLogs.CancellationPending == false)
				{
					this.ReadLogs();
				}
				#endregion
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion

		#region Daten lesen
		/// <summary>
		/// End in e.Result is the only success signal. A false from DataRead or an exception leaves
		/// the result null.
		/// </summary>
		private void _bgwReader_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();

				if (this.DataRead() == true)
				{
					e.Result = ReadProgressStatus.End;
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Disposes the read's connection in every case, so each read begins with a new one from
		/// InitAccess. On success, the data store is reread and the main view redrawn. Without a
		/// connection, the online status is switched. With valid licences, a refused new user goes
		/// to licence import or support; otherwise the progress form reopens unless the user
		/// cancelled. Invalid licences send admins to licence import and others to support. Any
		/// progress form is closed at the end.
		/// </summary>
		private void _bgwReader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if (this._access != null)
				{
					this._access.Dispose();
					this._access = null;
				}

				if ((e.Result != null) && ((ReadProgressStatus)e.Result == ReadProgressStatus.End))
				{
					// Success path: DataAccess rereads the store before the view is redrawn with
					// ItemTypes.None.
					StaticFunctions.DataAccess.ReadData();
					StaticFunctions.UI2API.ShowData(ItemTypes.None);
					StaticFunctions.UI2API.SetLogsVisibility();
					StaticFunctions.UI2API.MainFormInstance.SetUI4CurrentUser();

					StaticFunctions.UI2API.MainFormInstance.SetOnlineState(StaticFunctions.IsReadOnly == false);
				}
				else
				{
					if (this._AccessInitialized == false)
					{
						// kann auch an der userconfig sein, wie z. b. ConnectionString in Config fehlt
						StaticFunctions.IsLicensesValid = false;
						if (StaticFunctions.IsReadOnly == false)
						{
							StaticFunctions.UI2API.ChangeOnlineStatus();
						}
					}
					else
					{
						if (StaticFunctions.IsLicensesValid == true)
						{
							#region Abbruch
							if (this._bUserCanNotRegistered == true)
							{
								if (StaticFunctions.IsUserAdmin == true)
								{
									StaticFunctions.UI2API.MainFormInstance.SetImportLicense();
								}
								else
								{
									StaticFunctions.UI2API.MainFormInstance.SetSupport();
								}
							}
							else
							{
								// Meldung anzeigen
								if ((this._cancel == false) && (this._progressForm != null))
								{
									this._progressForm.Visible = false;
									this._progressForm.ShowCancelButton = true;
									this._progressForm.ShowDialog();
								}
							}
							#endregion
						}
						else
						{
							if (StaticFunctions.IsUserAdmin == true)
							{
								StaticFunctions.UI2API.MainFormInstance.SetImportLicense();
							}
							else
							{
								// For non-admins, the online status is switched as well unless the
								// client is already read-only, and then the support view is shown.
								if (StaticFunctions.IsReadOnly == false)
								{
									StaticFunctions.UI2API.ChangeOnlineStatus();
								}
								StaticFunctions.UI2API.MainFormInstance.SetSupport();
							}
						}
					}
				}

				if (this._progressForm != null)
				{
					this._progressForm.Close();
					this._progressForm.Dispose();
					this._progressForm = null;
				}
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion

		#region Drucker von Drucker-Server lesen
		/// <summary>
		/// Reads the printers of one print server. e.Argument is the two-element array built by
		/// ReadPrintersFromPrintserver: [0] is the Printserver and [1] the OverwriteProperties
		/// flag. The result is the printer list, or null on error.
		/// </summary>
		private void _bgwReadPS_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// ReadPrintersFromPrintserver starts this worker and only then opens the progress
				// form with ShowDialog, while status updates and error text are sent to that form
				// through Invoke; this one-second pause comes before any of them.
				System.Threading.Thread.Sleep(1000);
				e.Result = null;
				System.Threading.Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();

                if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.Start));
				}

				// An existing _access is reused; otherwise a new connection is made. A failed
				// connection returns with a null result, which the completion handler treats as an
				// error.
				if (this._access == null)
				{
					if (this.InitAccess() == false)
					{
						return;
					}
				}

                if (CurrentReadStatus != null)
				{
					CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.PrintserverStart));
				}

				object[] param = (object[])e.Argument;
				this._ReadPS = (Printserver)param[0];
				List<PrinterObject> Printers = this._access.PrintserverOperations.ReadPrintersOnDataLayer(this._ReadPS.Identifier, (bool)param[1]);
				// An error is a null list together with error text from the service. A null list
				// without error text takes the else branch and is returned as null, which the
				// completion handler also treats as a failure.
				if ((Printers == null) && (string.IsNullOrWhiteSpace(this._access.PrintserverOperations.GetLastError().ErrorMessage) == false))
				{
					// The service's error text is shown on the form through Invoke, because this
					// runs on the worker thread.
					WriteStatus ws = new WriteStatus(this._progressForm.ShowString);
					if (CurrentReadStatus != null)
					{
						CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.ErrorOccurred));
					}
					this._progressForm.Invoke(ws, this._access.PrintserverOperations.GetLastError().ErrorMessage);
					e.Result = null;
				}
				else
				{
					e.Result = Printers;

					if (CurrentReadStatus != null)
					{
						CurrentReadStatus(this,
							new ReadStatusEventArgs(ReadProgressStatus.PrintserverEnd));
					}
				}

                if (CurrentReadStatus != null)
                {
                    CurrentReadStatus(this, new ReadStatusEventArgs(ReadProgressStatus.End));
                }
			}

			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Three outcomes. If printers are flagged as removed and the user answers Yes, they are
		/// deleted and a full read with progress UI starts. Otherwise a list replaces the server's
		/// printers in the store and the form closes, which ends the modal ShowDialog in
		/// ReadPrintersFromPrintserver. With no list, the form stays open with its progress stopped
		/// and its cancel button shown, so the error can be read. The finally block disposes
		/// _access.
		/// </summary>
		private void _bgwReadPS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if (e.Result != null)
				{
					List<PrinterObject> Printers = (List<PrinterObject>)e.Result;
					// Count is evaluated first, so the question is asked only when at least one
					// printer is flagged IsRemoved. Answering No stores the whole list, removed
					// printers included.
					if ((Printers.Count(sel => sel.IsRemoved == true) > 0) &&
						(MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("QuestionTerminatePrinters"), System.Environment.NewLine), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
					{
						foreach (PrinterObject objDel in Printers.Where(del => del.IsRemoved == true))
						{
							this._access.PrinterOperations.DeletePrinter(objDel);
						}

						if (this._progressForm != null)
						{
							this._progressForm.Close();
							this._progressForm.Dispose();
							this._progressForm = null;
						}

						// The full reload opens its own progress form, so the current one is
						// closed first and the method returns without storing the list.
						this.ReadDataWithUI();
						return;
					}

					StaticFunctions.Access2API.PrintserverOperations.SetPrinters(this._ReadPS, Printers);

					if (this._progressForm != null)
					{
						this._progressForm.Close();
						this._progressForm.Dispose();
						this._progressForm = null;
					}
				}
				else
				{
					if (this._progressForm != null)
					{
						this._progressForm.ShowCancelButton = true;
						this._progressForm.StopProgress();
					}
				}

				// Cleared on every outcome that reaches this line; the delete-and-reload path
				// returns earlier.
				this._ReadPS = null;
			}
			
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
			finally
			{
				if (this._access != null)
				{
					this._access.Dispose();
					this._access = null;
				}
			}
		}
		#endregion
		#endregion

        #endregion

        #region API-Aufrufe

        #region Allgemein
        /// <summary>
        /// Uses its own short-lived connection, so it can be called without a read in progress.
        /// Returns null when the service check fails or when the list is null (the latter is
        /// logged). Otherwise each account is stored in the shared store one by one and the same
        /// list is returned.
        /// </summary>
        internal static List<AccessAccount> GetAccessAccounts()
        {
            try
            {
                List<AccessAccount> Accounts = null;

                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(Common.BackendTypes.WCFService);

                    if (StaticFunctions.CheckService(access) == false)
                    {
                        return null;   // Fehler
                    }

                    Accounts = access.AccessAccountsOperations.GetAllAccessAccounts();
                    if (Accounts != null)
                    {
                        foreach (AccessAccount Account in Accounts)
                        {
                            StaticFunctions.Access2API.AccessAccountsOperations.SetAccessAccount(Account);
                        }

                        return Accounts;
                    }
                    else
                    {
                        StaticFunctions.LogError(access.AccessAccountsOperations.GetLastError());
                    }
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return null;
        }

        /// <summary>
        /// Success is judged by the connection's last-error text, not by the list. Empty error text
        /// returns the list as received, possibly null; any error text is logged and null is
        /// returned.
        /// </summary>
        internal static List<JalteRix.LMP.Classes.License> GetLicenses()
        {
            try
            {
                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(Common.BackendTypes.WCFService);

                    if (StaticFunctions.CheckService(access) == false)
                    {
                        return null;   // Fehler
                    }

                    List<JalteRix.LMP.Classes.License> Licenses = access.GeneralOperations.GetAllLicenses();

                    if (string.IsNullOrWhiteSpace(access.GeneralOperations.GetLastError().ErrorMessage) == false)
                    {
                        StaticFunctions.LogError(access.GeneralOperations.GetLastError());
                    }
                    else
                    {
                        return Licenses;
                    }
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return null;
        }
        #endregion

        #region Drucker
        /// <summary>
        /// In read-only mode this returns null without contacting the service. Otherwise the
        /// printer's permitted groups become TempItems that carry only the group name. An empty
        /// group list gives an empty list; a null one is logged and gives null.
        /// </summary>
        internal static List<TempItem> GetPrinterPermissions(string PrinterIdentifier)
        {
            if (StaticFunctions.IsReadOnly == true)
            {
                return null;
            }

            try
            {
                List<TempItem> Usergroups = new List<TempItem>();

                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(Common.BackendTypes.WCFService);

                    if (StaticFunctions.CheckService(access) == false)
                    {
                        return null;   // Fehler
                    }

                    // Groups are read through this method's own connection, not through a
                    // RetrieveData instance.
                    List<JalteRix.LMP.Classes.ADGroup> Groups = access.PrinterOperations.GetPrinterPermissions(PrinterIdentifier);
                    if (Groups != null)
                    {
                        foreach (JalteRix.LMP.Classes.ADGroup Group in Groups)
                        {
                            Usergroups.Add(new TempItem(Group.ItemName));
                        }

                        return Usergroups;
                    }
                    else
                    {
                        StaticFunctions.LogError(access.PrinterOperations.GetLastError());
                    }
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return null;
        }
        #endregion

        #region Einstellungen
        /// <summary>
        /// Deletes the user's stored settings, then reads the settings for an empty user ID and
        /// stores them in the shared store under UserID, after which DataAccess rereads its
        /// settings. If the deletion or the read fails, the connection's last error is logged.
        /// </summary>
        internal static bool ResetProgramSettings(string UserID)
        {
            try
            {
                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(Common.BackendTypes.WCFService);

                    if (access.GeneralOperations.DeleteProgramSettings(UserID))
                    {
                        // The empty user ID asks the service for settings not tied to a user;
                        // these are then stored as this user's settings.
                        Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> Settings = access.GeneralOperations.GetSettings(string.Empty);
                        if (Settings != null)
                        {
                            StaticFunctions.Access2API.GeneralOperations.SetSettings(Settings.Values.ToList(), UserID);
                            StaticFunctions.DataAccess.ReadProgramSettings();
                            return true;
                        }
                    }
                    StaticFunctions.LogError(access.GeneralOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return true;
        }
        #endregion
        #endregion

        #region Programmfunktionen
        #region Lizenzen überprüfen
        /// <summary>
        /// Asks the service whether the licences are valid; InvalidLicenses is filled through ref.
        /// If valid, admins get one warning listing each returned licence, and the day's timestamp
        /// plus the checked and valid flags are set, so DataRead skips the check until the date
        /// changes. If invalid, both flags are cleared and false is returned, which stops DataRead.
        /// </summary>
        private bool CheckLicenses()
        {
            try
            {
                List<JalteRix.LMP.Classes.License> InvalidLicenses = new List<JalteRix.LMP.Classes.License>();

                if (_access.GeneralOperations.CheckLicensesValidity(ref InvalidLicenses) == true)
                {
                    #region Gültig
                    StringBuilder sbExpiring = new StringBuilder();
                    if (StaticFunctions.IsUserAdmin == true)
                    {
                        string strEntry = _access.Resources.WinUIStrings.GetString("ExpiringLicenseEntry");

                        foreach (JalteRix.LMP.Classes.License lic in InvalidLicenses)
                        {
                            // The resource entry takes four placeholders: file name, short expiry
                            // date, user count and a newline. Example: two returned licences give
                            // two formatted entries appended after the main message.
                            sbExpiring.Append(string.Format(strEntry, lic.Filename, lic.ExpirationDate.ToShortDateString(), lic.UserCount.ToString(), System.Environment.NewLine));
                        }

                        // No message is shown when the list comes back empty.
                        if (sbExpiring.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(_access.Resources.WinUIStrings.GetString("MessageLicensesExpired") + sbExpiring.ToString(), _access.Resources.WinUIStrings.GetString("MessageboxWarning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    }

                    // Today's date as a file time, which is the value DataRead compares against.
                    StaticFunctions.IsLicensesCheckTimeStamp = DateTime.Today.ToFileTimeUtc();
                    StaticFunctions.IsLicensesChecked = true;
                    StaticFunctions.IsLicensesValid = true;

                    return true;
                    #endregion
                }
                else
                {
                    #region Ungültig
                    StaticFunctions.IsLicensesChecked = false;
                    StaticFunctions.IsLicensesValid = false;

                    // Notadministrator einstellen, wenn keine Einstellung für AD-Gruppe vorhanden ist
                    if (StaticFunctions.IsUserAdmin == false)
                    {
                        // In DataRead this runs before GetProgramSettings, so the admin settings
                        // and IsUserAdmin here are whatever an earlier read left in
                        // StaticFunctions. When both settings are blank, the user is made admin,
                        // and ReadData then offers licence import instead of the support view.
                        string ADDomain = StaticFunctions.GetSettingStringValue(Classes.ProgramSetting.ProgramSettings.AdminDomain);
                        string ADGroupName = StaticFunctions.GetSettingStringValue(Classes.ProgramSetting.ProgramSettings.AdminGroup);

                        if (string.IsNullOrWhiteSpace(ADDomain) && string.IsNullOrWhiteSpace(ADGroupName))
                        {
                            StaticFunctions.IsUserAdmin = true;
                        }
                    }

                    // Non-admins see a warning. Admins get no message box here, only the service
                    // error logged, because the UI that follows goes to licence import.
                    if (StaticFunctions.IsUserAdmin == false)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format(_access.Resources.WinUIStrings.GetString("MessageLicenseCheckFailed"),
                            System.Environment.NewLine), _access.Resources.WinUIStrings.GetString("MessageboxWarning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(_access.GeneralOperations.GetLastError().ErrorMessage) == false)
                        {
                            StaticFunctions.LogError(_access.GeneralOperations.GetLastError());
                        }
                    }
                    #endregion
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }
        #endregion

        #region Allgemein
        private void ReadAccessAccounts()
        {
            try
            {
                List<AccessAccount> AccessAccounts = this._access.AccessAccountsOperations.GetAllAccessAccounts();
                if (AccessAccounts != null)
                {
                    foreach (AccessAccount Account in AccessAccounts)
                    {
                        // Every account is marked IsNew before the list is handed to the store; a
                        // null list is logged and nothing is stored.
                        Account.TypeOfChange = ChangeTypes.IsNew;
                    }

                    StaticFunctions.Access2API.AccessAccountsOperations.SetAccessAccounts(AccessAccounts);
                }
                else
                {
                    StaticFunctions.LogError(this._access.AccessAccountsOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// The connection is a parameter, so ReadData(API, Type, User) and DataRead can both pass
        /// theirs. A null result is logged and nothing is stored.
        /// </summary>
        private void GetComputers(APIAccess Access2API)
        {
            try
            {
                List<Computer> Computers = Access2API.AutoConnectOperations.GetAllComputers(true);
                if (Computers != null)
                {
                    StaticFunctions.Access2API.AutoConnectOperations.SaveComputers(Computers);
                }
                else
                {
                    StaticFunctions.LogError(Access2API.AutoConnectOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Same pattern as GetComputers: a null list is logged and nothing is stored.
        /// </summary>
        private void GetDepartments(APIAccess Access2API)
        {
            try
            {
                List<Department> Departments = Access2API.AutoConnectOperations.GetAllDepartments(true);
                if (Departments != null)
                {
                    StaticFunctions.Access2API.AutoConnectOperations.SaveDepartments(Departments);
                }
                else
                {
                    StaticFunctions.LogError(Access2API.AutoConnectOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Favoritenlisten des Benutzers einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetFavoriteLists()
        {
            // Reads for this instance's _access and _user, so GetUser or ReadData(API, Type, User)
            // must have set _user first.
            this.GetFavoriteLists(this._access, this._user);
        }

        /// <summary>
        /// Favoritenlisten des Benutzers einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetFavoriteLists(APIAccess Access2API, ProgramUser User)
        {
            // The user's own lists come first. Non-admins also get the lists assigned to them
            // appended; admins get only their own lists here, since public lists are read
            // separately for them. A failed assigned-list read is skipped without a log entry; a
            // failed main read is logged and stores nothing.
            try
            {
                List<FavoriteList> Lists = Access2API.FavoriteListOperations.GetAllList(User.UserID);
                if (Lists != null)
                {
                    if (StaticFunctions.IsUserAdmin == false)
                    {
                        // Zugewiesene Listen holen
                        List<FavoriteList> AssignedLists = Access2API.FavoriteListOperations.GetAssignedLists(User.UserID);
                        if (AssignedLists != null)
                        {
                            Lists.AddRange(AssignedLists);
                        }
                    }

                    StaticFunctions.Access2API.FavoriteListOperations.SaveAllList(Lists);
                }
                else
                {
                    StaticFunctions.LogError(Access2API.FavoriteListOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Öffentliche Favoritenlisten einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetPublicFavoriteLists(APIAccess Access2API)
        {
            // Public lists are stored through SaveAllPublicLists, separately from the user's
            // lists.
            try
            {
                List<FavoriteList> Lists = Access2API.FavoriteListOperations.GetPublicLists();
                if (Lists != null)
                {
                    StaticFunctions.Access2API.FavoriteListOperations.SaveAllPublicLists(Lists);
                }
                else
                {
                    StaticFunctions.LogError(Access2API.FavoriteListOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Infrastruktur einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetInfrastructure()
        {
            // Uses this instance's _access; Import calls the overload with its own connection.
            this.GetInfrastructure(this._access);
        }

        /// <summary>
        /// Infrastruktur einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetInfrastructure(APIAccess Access2API)
        {
            // The service returns the tree as a dictionary; only its values are handed to the
            // store, as one list.
            try
            {
                Dictionary<string, InfrastructureObject> InfrastructureTree = Access2API.InfrastructureOperations.GetInfrastructureTree();
                if (InfrastructureTree != null)
                {
                    StaticFunctions.Access2API.InfrastructureOperations.SaveCompleteInfrastructureTree(InfrastructureTree.Values.ToList());
                }
                else
                {
                    StaticFunctions.LogError(Access2API.InfrastructureOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Infrastrukturconfiguration einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetInfrastructureConfiguration()
        {
            // Requested in the current thread's UI culture, which the worker threads copy from the
            // main thread, so the descriptions come back in the UI language.
            try
            {
                Dictionary<JalteRix.LMP.Common.ItemTypes, InfrastructureObjectType> ConfigList = this._access.InfrastructureOperations.GetInfrastructureObjectsConfigurationDetailed(System.Threading.Thread.CurrentThread.CurrentUICulture);
                if (ConfigList != null)
                {
                    StaticFunctions.Access2API.InfrastructureOperations.SetInfrastructureObjectsConfiguration(ConfigList);
                }
                else
                {
                    StaticFunctions.LogError(this._access.InfrastructureOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Printserver einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetPrintserver()
        {
            // Uses this instance's _access; Import and ReadData pass another connection through
            // the overload.
            this.GetPrintserver(this._access);
        }

        /// <summary>
        /// Printserver einlesen und an Datenzugriff übergeben
        /// </summary>
        private void GetPrintserver(APIAccess AccessAPI)
        {
            // Folders in the list get no printers. For each real server, printers are read in full
            // for admins or when CheckCanPrintPrinters is off; otherwise only those for
            // StaticFunctions.CurrentUser are read. The assigned access account is attached and
            // the printers are stored under the server. The whole list, folders included, goes to
            // the store last.
            try
            {
                List<Printserver> PrintserverList = AccessAPI.PrintserverOperations.GetAllPrintserver();
                if (PrintserverList != null)
                {
                    List<PrinterObject> Printers;

                    foreach (Printserver PS in PrintserverList)
                    {
                        if (PS.IsFolder == false)
                        {
                            if ((StaticFunctions.IsUserAdmin == true) ||
                                (this._PrinterPermissions == false))
                            {
                                Printers = AccessAPI.PrintserverOperations.GetPrinters(PS);
                            }
                            else
                            {
                                Printers = AccessAPI.PrintserverOperations.GetPrinters4User(PS, StaticFunctions.CurrentUser);
                            }

                            // PS.AccountID is resolved through the same connection, so each server
                            // carries its access account object.
                            PS.AssignedAccount = AccessAPI.AccessAccountsOperations.GetAccessAccount(PS.AccountID);
                            StaticFunctions.Access2API.PrintserverOperations.SetPrinters(PS, Printers);
                        }
                    }

                    StaticFunctions.Access2API.PrintserverOperations.SetPrintserverListDirectly(PrintserverList);
                }
                else
                {
                    StaticFunctions.LogError(AccessAPI.PrintserverOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Reads for _user, so GetUser must have run first.
        /// </summary>
        private void GetLocalPrinter()
        {
            this.GetLocalPrinter(this._user);
        }

        /// <summary>
        /// Lokale Drucker einlesen
        /// </summary>
        internal void GetLocalPrinter(ProgramUser CurrentUser)
        {
            // Local printers are stored under a pseudo print server with identifier "0" and a
            // localized name, so the store keeps them alongside the real servers' printers. A
            // missing connection is created first; a null result is logged and nothing is stored.
            try
            {
                if (this._access == null)
                {
                    if (this.InitAccess() == false)
                    {
                        return;
                    }
                }

                List<PrinterObject> Printers = this._access.PrinterOperations.GetLocalPrinter(CurrentUser.UserID);
                if (Printers != null)
                {
                    Printserver PS = new Printserver();
                    PS.Identifier = "0";
                    PS.ItemName = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LocalPrintserver");
                    StaticFunctions.Access2API.PrintserverOperations.SetPrinters(PS, Printers);
                }
                else
                {
                    StaticFunctions.LogError(this._access.PrinterOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Programmeinstellungen abfragen
        /// </summary>
        private void GetProgramSettings()
        {
            // Reads the user's settings, derives _PrinterPermissions and the admin flag, and
            // stores all settings in the shared store. If both admin domain and group are set,
            // admin status is the user's group membership, and any directory error counts as not
            // admin. If either is missing, a dialog loops until a usable group is entered, then
            // saves it and rereads the settings.
            try
            {
                Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> Settings = this._access.GeneralOperations.GetSettings(this._user.UserID);
                if (Settings != null)
                {
                    string ADGroupName = string.Empty;
                    string ADDomain = string.Empty;

                    if (Settings.ContainsKey(JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AdminDomain) == true)
                    {
                        ADDomain = Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AdminDomain].GetStringValue();
                    }
                    if (Settings.ContainsKey(JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AdminGroup) == true)
                    {
                        ADGroupName = Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AdminGroup].GetStringValue();
                    }

                    // Reset before each read so a missing CheckCanPrintPrinters setting
                    // means all printers are shown, not the value left over from an earlier read.
                    this._PrinterPermissions = false;

                    if (Settings.ContainsKey(JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.CheckCanPrintPrinters) == true)
                    {
                        this._PrinterPermissions = Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.CheckCanPrintPrinters].GetBooleanValue();
                    }

                    if ((string.IsNullOrWhiteSpace(ADDomain) == false) && (string.IsNullOrWhiteSpace(ADGroupName) == false))
                    {
                        #region Administrator prüfen
                        try
                        {
                            // A lookup failure is caught here, so a directory problem only removes
                            // admin rights and does not abort the settings read.
                            StaticFunctions.IsUserAdmin = ADFunctions.IsUserMemberOfGroup(ADDomain, ADGroupName);
                        }
                        catch (Exception exAD)
                        {
                            StaticFunctions.IsUserAdmin = false;
                            StaticFunctions.LogError(exAD, false);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Administratorgruppe festlegen
                        // The dialog repeats until blnValid is true. Blank fields leave it false,
                        // so the dialog reopens. An unknown group shows the not-valid hint and
                        // reopens the dialog. For a valid group the user is not a member of, a
                        // question defaulting to No appears, and No reopens the dialog. Example:
                        // the user enters an existing group, is not in it and answers Yes, so the
                        // loop ends and that group is saved.
                        using (AdminDomainGroup AdminForm = new AdminDomainGroup())
                        {
                            AdminForm.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings);
                            AdminForm.SetValues(ADDomain, ADGroupName);

                            bool blnValid = false;
                            while (blnValid == false)
                            {
                                AdminForm.ShowDialog();
                                if ((string.IsNullOrWhiteSpace(AdminForm.Domain) == false) && (string.IsNullOrWhiteSpace(AdminForm.Group) == false))
                                {
                                    blnValid = ADFunctions.GroupExists(AdminForm.Domain, AdminForm.Group);
                                    if (blnValid == false)
                                    {
                                        AdminForm.ShowNotValid();
                                    }
                                    else if (ADFunctions.IsUserMemberOfGroup(AdminForm.Domain, AdminForm.Group) == false)
                                    {
                                        // The default button is No, so pressing Enter reopens the
                                        // dialog instead of accepting a group that would leave the
                                        // current user without admin rights.
                                        if (MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageNoMemberOfAdminGroup"), AdminForm.Group, System.Environment.NewLine, System.Environment.NewLine), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        {
                                            blnValid = false;
                                        }
                                    }
                                }
                            }

                            // Indexing the dictionary directly assumes the backend always returns
                            // the AdminDomain and AdminGroup entries, even though the checks above treat
                            // them as optional.
                            Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AdminDomain].SetChangedSettingValue(AdminForm.Domain, this._user.LogName);
                            Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AdminGroup].SetChangedSettingValue(AdminForm.Group, this._user.LogName);
                            // Only entries marked as changed by SetChangedSettingValue are sent.
                            // The full set is then reread, so Settings reflects what the service
                            // stored.
                            this._access.GeneralOperations.SetSettings(Settings.Values.Where(ch => ch.IsChanged).ToList(), this._user.UserID);
                            Settings = this._access.GeneralOperations.GetSettings(this._user.UserID);
                        }
                        #endregion
                    }

                    // Also reached after the dialog branch, so the store receives the reread
                    // settings.
                    StaticFunctions.Access2API.GeneralOperations.SetSettings(Settings.Values.ToList(), this._user.UserID);
                }
                else
                {
                    StaticFunctions.LogError(_access.GeneralOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Benutzerdaten abfragen
        /// </summary>
        private void GetProgramUsers()
        {
            // Admin-only step from DataRead. It makes one settings request per user before the
            // list is stored, so its cost grows with the number of users.
            try
            {
                List<ProgramUser> ProgramUsers = this._access.AutoConnectOperations.GetAllProgramUsers();
                if (ProgramUsers != null)
                {
                    foreach (ProgramUser User in ProgramUsers)
                    {
                        User.Settings = this._access.GeneralOperations.GetSettings(User.UserID);
                    }

                    StaticFunctions.Access2API.AutoConnectOperations.SaveProgramUserList(ProgramUsers);
                }
                else
                {
                    StaticFunctions.LogError(this._access.AutoConnectOperations.GetLastError());
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Benutzerdaten abfragen
        /// </summary>
        private void GetUser()
        {
            // Looks the user up by the Windows user name and the domain FQDN. If no user comes
            // back, the last error decides _bUserCanNotRegistered and its text is logged, with a
            // hint to contact the administrator added for non-admins; _user stays null, which
            // stops DataRead. Otherwise the client computer is described and registered, the
            // caption is updated, and the user is published to StaticFunctions.CurrentUser and the
            // store.
            try
            {
                this._bUserCanNotRegistered = false;
                this._user = this._access.AutoConnectOperations.GetProgramUser(System.Environment.UserName, CommonFunctions.GetUserDomainFQDNName());
                if (this._user == null)
                {
                    JalteRix.LMP.Common.FunctionResult result = this._access.AutoConnectOperations.GetLastError();
                    // Only the LicensedUserCountIsExceededNewUser result sets the flag; any other
                    // error leaves it false.
                    this._bUserCanNotRegistered = result.Result == JalteRix.LMP.Common.FunctionResults.LicensedUserCountIsExceededNewUser;
                    if (string.IsNullOrWhiteSpace(result.ErrorMessage) == false)
                    {
                        if (StaticFunctions.IsUserAdmin == false)
                        {
                            result.ErrorMessage = result.ErrorMessage + System.Environment.NewLine + this._access.Resources.CommonStrings.GetString("ContactYourAdministrator");
                        }
                        StaticFunctions.LogError(this._access.AutoConnectOperations.GetLastError());
                    }
                }
                else
                {
                    Computer Comp = new Computer();
                    // In a remote session WTSFunctions returns the client's name. An empty name
                    // means the local machine, so the local FQDN is used; otherwise the FQDN is
                    // resolved from the client name. The IPv4 and IPv6 addresses are looked up
                    // from that FQDN.
                    Comp.ItemName = WTSFunctions.GetWTSClientName();
                    if (string.IsNullOrWhiteSpace(Comp.ItemName) == true)
                    {
                        Comp.FQDN = CommonFunctions.GetLocalFQDNName();
                    }
                    else
                    {
                        Comp.FQDN = CommonFunctions.GetComputerFQDNName(Comp.ItemName);
                    }
                    Comp.NetbiosName = CommonFunctions.GetComputerNetbiosName(Comp.ItemName);
                    Comp.IPv4Object = CommonFunctions.GetComputerIPv4Address(Comp.FQDN);
                    Comp.IPv6Object = CommonFunctions.GetComputerIPv6Address(Comp.FQDN);
                    Comp.ModifiedBy = this._user.LogName;

                    // The computer is registered with the user's LogName as ModifiedBy.
                    this._access.GeneralOperations.RegisterComputer(Comp);

                    StaticFunctions.Computername = Comp.ItemName;
                    // Updates the main window caption with the new computer name on the progress
                    // form's thread.
                    this.WriteMainCaption();

                    // CurrentUser, which GetPrintserver filters by, gets the result of Copy(),
                    // while the store receives _user itself.
                    StaticFunctions.CurrentUser = this._user.Copy();
                    StaticFunctions.Access2API.AutoConnectOperations.SetCurrentProgramUser(this._user);
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        #region Drucker
        /// <summary>
        /// Asynchroner Aufruf zum Lesen der Drucker von einem bestimmten Drucker-Server
        /// </summary>
        /// <param name="Server">Drucker-Server</param>
        internal bool ReadPrintersFromPrintserver(Printserver Server, bool OverwriteProperties)
        {
            // Starts the print-server worker and blocks in a modal progress form until the
            // worker's completion handler closes it; on error the form stays open. Returns false
            // only when the worker is already busy or an exception occurs, so true means the
            // dialog has returned, not that printers were read.
            bool blnReturn = false;
            try
            {
                #region Reader
                if (this._bgwReadPS == null)
                {
                    this._bgwReadPS = new BackgroundWorker();
                    this._bgwReadPS.DoWork += new DoWorkEventHandler(this._bgwReadPS_DoWork);
                    this._bgwReadPS.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._bgwReadPS_RunWorkerCompleted);
                }
                #endregion

                #region Run
                this._bgwReadPS.WorkerReportsProgress = true;
                this._bgwReadPS.WorkerSupportsCancellation = true;

                if (this._bgwReadPS.IsBusy)
                {
                    return false;
                }

                #region Progress-bar
                this.CurrentReadStatus += new EventHandler<ReadStatusEventArgs>(this.Async_ReadStatus);

                this._progressForm = new ProgressForm();
                this._progressForm.ControlBox = false;
                this._progressForm.ShowProgressBar = true;
                this._progressForm.ShowCancelButton = false;
                StaticFunctions.PrepareUIControl(this._progressForm);

                this._progressForm.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("ReadData");
                #endregion

                // Packed as an object array because RunWorkerAsync takes a single argument;
                // _bgwReadPS_DoWork unpacks it by position.
                object[] param = new object[2];
                param[0] = Server;
                param[1] = OverwriteProperties;
                this._bgwReadPS.RunWorkerAsync(param);
                // ShowDialog blocks this caller while the worker runs, but its message loop still
                // processes the worker's Invoke calls and the completion event.
                this._progressForm.ShowDialog();

                // The completion handler may already have closed the form and set the field to
                // null, hence the check.
                if (this._progressForm != null)
                {
                    this._progressForm.Close();
                    this._progressForm.Dispose();
                    this._progressForm = null;
                }

                blnReturn = true;
                #endregion
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return blnReturn;
        }
        #endregion

        /// <summary>
        /// Lokale Drucker auf Server schreiben
        /// </summary>
        private bool WriteLocalPrinters()
        {
            // Writes for _user; DataRead calls this after GetUser.
            return this.WriteLocalPrinters(this._user);
        }

        /// <summary>
        /// Lokale Drucker auf Server schreiben
        /// </summary>
        internal bool WriteLocalPrinters(JalteRix.LMP.Classes.ProgramUser CurrentUser)
        {
            // Sends the printers DataAccess currently holds to the service together with the local
            // FQDN; if DataAccess is unset or empty, an empty list is sent. Returns true only when
            // the service reports success; a failure is logged.
            try
            {
                if (this._access == null)
                {
                    if (this.InitAccess() == false)
                    {
                        return false;
                    }
                }

                List<PrinterObject> lstPrinters = new List<PrinterObject>();
                if (StaticFunctions.DataAccess != null)
                {
                    if (StaticFunctions.DataAccess.CurrentPrinterObjects != null)
                    {
                        if (StaticFunctions.DataAccess.CurrentPrinterObjects.Count > 0)
                        {
                            lstPrinters = StaticFunctions.DataAccess.CurrentPrinterObjects.Values.ToList();
                        }
                    }
                }
                if (this._access.FavoriteListOperations.SaveListLocalPrinter(CurrentUser, lstPrinters, CommonFunctions.GetLocalFQDNName()) == false)
                {
                    StaticFunctions.LogError(this._access.FavoriteListOperations.GetLastError());
                }
                else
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
        /// Copies the saved driver list from the service into the store; a null list is skipped
        /// without a log entry.
        /// </summary>
        private void WritePrinterDriver()
        {
            try
            {
                Dictionary<string, PrinterDriver> Drivers = this._access.PrinterOperations.GetSavedPrinterDriver();
                if (Drivers == null)
                {
                    return;
                }

                StaticFunctions.Access2API.PrinterOperations.SetPrinterDrivers(Drivers);
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// XML-Datei exportieren
        /// </summary>
        /// <param name="Path">Pfad für Exportdatei</param>
        internal void Export(string Path, bool FavoriteLists, bool Infrastructure, bool Printserver)
        {
            // Exports each selected category to a fixed file name in Path: FavoriteLists.xml,
            // Infrastructure.xml or Printserver.xml. Before overwriting an existing file it asks
            // the user. Each category's XML string is parsed into the same XmlDocument and saved;
            // an empty string is logged and no file is written. Exceptions are not caught here and
            // reach the caller.
            string Xml;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            using (APIAccess access = new APIAccess())
            {
                access.ProgramConfig.ProduktName = StaticFunctions.ProductName;
                access.StartUp(Common.BackendTypes.WCFService);

                if (FavoriteLists)
                {
                    // Path is joined with a backslash, so it is given without a trailing
                    // separator. Example: "C:\Export" becomes "C:\Export\FavoriteLists.xml".
                    string name = Path + "\\FavoriteLists.xml";
                    bool write;
                    if (System.IO.File.Exists(name))
                    {
                        write = MessageBox.Show(string.Format(access.Resources.WinUIStrings.GetString("QuestionOverwriteFile"), name, Environment.NewLine), access.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    }
                    else
                    {
                        write = true;
                    }
                    if (write)
                    {
                        // Favoritenlisten speichern
                        Xml = access.FavoriteListOperations.GetExportXml(StaticFunctions.CurrentUser.UserID);
                        // Only the current user's favorite lists are exported; an empty string
                        // counts as failure.
                        if (string.IsNullOrWhiteSpace(Xml))
                        {
                            StaticFunctions.LogError(access.FavoriteListOperations.GetLastError());
                        }
                        else
                        {
                            xmlDoc.LoadXml(Xml);
                            xmlDoc.Save(name);
                        }

                    }
                }

                if (Infrastructure)
                {
                    string name = Path + "\\Infrastructure.xml";
                    bool write;
                    if (System.IO.File.Exists(name))
                    {
                        write = MessageBox.Show(string.Format(access.Resources.WinUIStrings.GetString("QuestionOverwriteFile"), name, Environment.NewLine), access.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    }
                    else
                    {
                        write = true;
                    }
                    if (write)
                    {
                        // Infrastruktur speichern
                        Xml = access.InfrastructureOperations.GetExportXml();
                        if (string.IsNullOrWhiteSpace(Xml))
                        {
                            StaticFunctions.LogError(access.InfrastructureOperations.GetLastError());
                        }
                        else
                        {
                            xmlDoc.LoadXml(Xml);
                            xmlDoc.Save(name);
                        }
                    }
                }

                if (Printserver)
                {
                    string name = Path + "\\Printserver.xml";
                    bool write;
                    if (System.IO.File.Exists(name))
                    {
                        write = MessageBox.Show(string.Format(access.Resources.WinUIStrings.GetString("QuestionOverwriteFile"), name, Environment.NewLine), access.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    }
                    else
                    {
                        write = true;
                    }
                    if (write)
                    {
                        // Drucker-Server speichern
                        Xml = access.PrintserverOperations.GetExportXml();
                        if (string.IsNullOrWhiteSpace(Xml))
                        {
                            StaticFunctions.LogError(access.PrintserverOperations.GetLastError());
                        }
                        else
                        {
                            xmlDoc.LoadXml(Xml);
                            xmlDoc.Save(name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the file once and passes the same document to each selected importer. After a
        /// successful import, that category is read back through this method's connection into the
        /// shared store. Failures are logged; exceptions are not caught here.
        /// </summary>
        internal void Import(string File, bool FavoriteLists, bool Infrastructure, bool Printserver, bool OverwriteData)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;

            // A load failure throws before any connection is opened.
            xmlDoc.Load(File);

            using (APIAccess access = new APIAccess())
            {
                access.ProgramConfig.ProduktName = StaticFunctions.ProductName;
                access.StartUp(Common.BackendTypes.WCFService);

                if (FavoriteLists)
                {
                    // Favoritenlisten importieren
                    if (access.FavoriteListOperations.ImportFromXml(xmlDoc, OverwriteData, StaticFunctions.CurrentUser))
                    {
                        // Reread with the import's connection and CurrentUser, not with _access
                        // and _user.
                        GetFavoriteLists(access, StaticFunctions.CurrentUser);
                    }
                    else
                    {
                        StaticFunctions.LogError(access.FavoriteListOperations.GetLastError());
                    }
                }

                if (Infrastructure)
                {
                    // Infrastruktur importieren
                    List<InfrastructureObject> AlreadyExistObjects = new List<InfrastructureObject>();
                    List<PrinterObject> AlreadyExistObjectsPrinter = new List<Classes.PrinterObject>();
                    // Objects that already existed come back through the two ref lists. After the
                    // print servers and the tree are reloaded, they are listed in one information
                    // message.
                    if (access.InfrastructureOperations.ImportFromXml(xmlDoc, OverwriteData, StaticFunctions.CurrentUser, ref AlreadyExistObjects, ref AlreadyExistObjectsPrinter))
                    {
                        GetPrintserver(access);
                        GetInfrastructure(access);

                        string strMessage = string.Empty;

                        #region Infrastructure
                        StringBuilder sbData = new StringBuilder();
                        // Each line is the localized type name, then " -> ", then the item name;
                        // Country objects show the localized country name instead of ItemName.
                        foreach (InfrastructureObject obj in AlreadyExistObjects)
                        {
                            sbData.Append(Environment.NewLine);
                            sbData.Append(StaticFunctions.Access2API.Resources.CommonStrings.GetString(obj.MyType.ToString()));
                            if (obj.MyType == ItemTypes.Country)
                            {
                                sbData.Append(" -> " + StaticFunctions.Access2API.Resources.Countries.GetString(obj.ItemName));
                            }
                            else
                            {
                                sbData.Append(" -> " + obj.ItemName);
                            }
                        }

                        if (sbData.Length > 0)
                        {
                            strMessage = StaticFunctions.Access2API.Resources.WinUIStrings.GetString("NotImportedInfrastructureObjects") + sbData.ToString();
                        }
                        #endregion

                        #region Printers
                        // The builder is cleared and reused for printers; when both sections have
                        // entries, a blank line separates them.
                        sbData.Clear();
                        foreach (PrinterObject pObj in AlreadyExistObjectsPrinter)
                        {
                            sbData.Append(Environment.NewLine);
                            sbData.Append(StaticFunctions.Access2API.Resources.CommonStrings.GetString(pObj.MyType.ToString()));
                            sbData.Append(" -> " + pObj.ItemName);
                        }

                        if (sbData.Length > 0)
                        {
                            if (string.IsNullOrWhiteSpace(strMessage) == false)
                            {
                                strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine;
                            }
                            strMessage = strMessage + StaticFunctions.Access2API.Resources.WinUIStrings.GetString("NotImportedInfrastructurePrinter") + sbData.ToString();
                        }
                        #endregion

                        if (string.IsNullOrWhiteSpace(strMessage) == false)
                        {
                            MessageBox.Show(strMessage, StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxInfo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        StaticFunctions.LogError(access.InfrastructureOperations.GetLastError());
                    }
                }

                if (Printserver)
                {
                    #region Drucker-Server
                    // Drucker-Server importieren
                    if (access.PrintserverOperations.ImportFromXml(xmlDoc, OverwriteData, StaticFunctions.CurrentUser.LogName))
                    {
                        // The print-server import takes the user's LogName rather than the user
                        // object.
                        GetPrintserver(access);
                    }
                    else
                    {
                        StaticFunctions.LogError(access.PrintserverOperations.GetLastError());
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region Anzeigefunktion
        /// <summary>
        /// Marshals SetCaption onto the thread that owns the progress form, because GetUser may run
        /// on a worker thread.
        /// </summary>
        private void WriteMainCaption()
        {
            try
            {
                SetMainCaption sc = new SetMainCaption(StaticFunctions.UI2API.MainFormInstance.SetCaption);
                this._progressForm.Invoke(sc);
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Turns a status into a localized message and writes it to the progress form through
        /// Invoke, so the status can be raised from any thread. Start and CheckLicensesStart read
        /// their strings through StaticFunctions.Access2API, the other cases through _access.
        /// Statuses without a case, and a missing or disposed form, show nothing.
        /// </summary>
        private void Async_ReadStatus(object sender, ReadStatusEventArgs args)
        {
            try
            {
                #region Konvertierung der Status
                string strMessage = string.Empty;
                switch (args.CurrentStatus)
                {
                    case ReadProgressStatus.ErrorOccurred:
                        {
                            // ErrorOccurred uses the enum name itself as the resource key.
                            strMessage = this._access.Resources.CommonStrings.GetString(args.CurrentStatus.ToString());
                            break;
                        }
                    case ReadProgressStatus.Start:
                        {
                            // DataRead raises Start before InitAccess creates this read's _access,
                            // so the shared resources are used here.
                            strMessage = StaticFunctions.Access2API.Resources.CommonStrings.GetString("InitializeStart");
                            break;
                        }
                    case ReadProgressStatus.End:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("InitializeEnd");
                            break;
                        }
                    case ReadProgressStatus.CheckLicensesStart:
                        {
                            strMessage = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LicenseCheckStart");
                            break;
                        }
                    case ReadProgressStatus.CheckLicensesEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("LicenseCheckEnd");
                            break;
                        }
                    case ReadProgressStatus.UserStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("ProgramUserRead");
                            break;
                        }
                    case ReadProgressStatus.UserEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("ProgramUserReadComplete");
                            break;
                        }
                    case ReadProgressStatus.FavoritenListsStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("FavoriteListsRead");
                            break;
                        }
                    case ReadProgressStatus.FavoritenListsEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("FavoriteListsReadComplete");
                            break;
                        }
                    case ReadProgressStatus.PrintserverStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("PrintserverRead");
                            break;
                        }
                    case ReadProgressStatus.PrintserverEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("PrintserverReadComplete");
                            break;
                        }
                    case ReadProgressStatus.InfrastructureStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("InfrastructureRead");
                            break;
                        }
                    case ReadProgressStatus.InfrastructureEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("InfrastructureReadComplete");
                            break;
                        }
                    case ReadProgressStatus.WriteLocalPrintersStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("LocalPrintersWrite");
                            break;
                        }
                    case ReadProgressStatus.WriteLocalPrintersEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("LocalPrintersWriteComplete");
                            break;
                        }
                    case ReadProgressStatus.AccessAccountsStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("AccessAccountsRead");
                            break;
                        }
                    case ReadProgressStatus.AccessAccountsEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("AccessAccountsReadComplete");
                            break;
                        }
                    case ReadProgressStatus.AutoConnectStart:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("AutoConnectRead");
                            break;
                        }
                    case ReadProgressStatus.AutoConnectEnd:
                        {
                            strMessage = this._access.Resources.CommonStrings.GetString("AutoConnectReadComplete");
                            break;
                        }
                }
                #endregion

                // IsDisposed guards against a status that arrives after a completion handler has
                // closed and disposed the form.
                if ((string.IsNullOrWhiteSpace(strMessage) == false) && (this._progressForm != null) && (this._progressForm.IsDisposed == false))
                {
                    // Invoke blocks the raising thread until the form has shown the text.
                    WriteStatus ws = new WriteStatus(this._progressForm.ShowString);
                    this._progressForm.Invoke(ws, strMessage);
                }
            }

            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion
    }
}
