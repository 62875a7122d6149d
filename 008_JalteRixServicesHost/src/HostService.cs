/*
 * Runs as a Windows service that opens a WCF ServiceHost for LMPHost, then starts an APIAccess
 * backend against SQL Server and its two reading threads for printers and printer permissions.
 * OnStart opens the host before touching the API. If the API check fails, the error is logged, the
 * API is disposed and the service stops itself. OnStop stops the threads and disposes the API,
 * then closes the host. Failures are not rethrown: each is written to the Application event log
 * and appended to a log file beside the executable.
 */
using System;
using System.ServiceModel;
using System.ServiceProcess;
using JalteRix.LMP.Services;

namespace JalteRix.Services.Host
{
	public class HostService : ServiceBase
	{
		private ServiceHost _Host;
		private JalteRix.LMP.API.APIAccess _api;
		private System.ComponentModel.IContainer components;

		public HostService()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Builds the path of LMPService.log in the folder of the executing assembly. If that
		/// lookup throws, it returns an empty string, and every caller checks for that to skip file
		/// logging.
		/// </summary>
		private string GetLogFilePath()
		{
			try
			{
				return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\LMPService.log";
			}
			catch (Exception ex)
			{
			}
			return string.Empty;
		}
		protected override void OnStart(string[] args)
		{
			try
			{
				// The host is created once per instance, and later OnStart calls reuse it.
				if(_Host == null)
					_Host = new System.ServiceModel.ServiceHost(typeof(JalteRix.LMP.Services.LMPHost));
				// Open is called only when the host is neither Opened nor Opening, so a second
				// start does not reopen it.
				switch (_Host.State)
				{
					case CommunicationState.Opened:
						break;
					case CommunicationState.Opening:
						break;
					default:
						_Host.Open();
						break;
				}

				// API failures are caught here so the host opened above stays up. The outer catch
				// sees only host creation or Open failures.
				try
				{
					_api = new JalteRix.LMP.API.APIAccess();
					_api.StartUp(JalteRix.LMP.Common.BackendTypes.SQLServerDatabase);
                    if (!_api.GeneralOperations.IsApiExists())
                    {
                        // GeneralOperations is cast to IOperations to read the last error. A blank
                        // message is replaced with a fixed text, so the log entry is never empty.
                        string message = ((JalteRix.LMP.API.Interfaces.IOperations)(_api.GeneralOperations)).GetLastError().ErrorMessage;
                        if (String.IsNullOrWhiteSpace(message))
                            message = "Database conncetion problem";
                        // Errors while logging are swallowed so the cleanup and stop below still
                        // run.
                        try
                        {
                            // The event source is created on first use under the Application log.
                            // The installer runs the service as LocalSystem.
                            if (!System.Diagnostics.EventLog.SourceExists("JalteRix"))
                            {
                                System.Diagnostics.EventLog.CreateEventSource("JalteRix", "Application");
                            }

                            using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog())
                            {
                                log.Source = "JalteRix";
                                log.WriteEntry(message);
                            }

                            if (!String.IsNullOrWhiteSpace(GetLogFilePath()))
                            {
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(GetLogFilePath(), true))
                                {
                                    // Lines are appended, because the StreamWriter is opened with
                                    // append set to true, and each line is prefixed with the local
                                    // time in the general "G" format.
                                    sw.WriteLine(System.DateTime.Now.ToString("G") + " " + message);
                                    sw.Flush();
                                    sw.Close();
                                }
                            }
                        }
                        catch (Exception ex1)
                        {

                        }
                        // Nulling _api makes the later OnStop skip the API shutdown and go
                        // straight to the host.
                        _api.Dispose();
                        _api = null;
                        this.Stop();
                        return;
                    }
					// The reading threads start only after the API check has passed.
					_api.ReadingThreads.StartReadPrinters();
					_api.ReadingThreads.StartReadPrinterPermissions();
				}
				catch (Exception ex)
				{
					// Same logging as above, but the stack trace is added to the file.
					if (!System.Diagnostics.EventLog.SourceExists("JalteRix"))
					{
						System.Diagnostics.EventLog.CreateEventSource("JalteRix", "Application");
					}

					using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog())
					{
						log.Source = "JalteRix";
						log.WriteEntry(ex.Message);
					}

					if (!String.IsNullOrWhiteSpace(GetLogFilePath()))
					{
						using (System.IO.StreamWriter sw = new System.IO.StreamWriter(GetLogFilePath(), true))
						{
							sw.WriteLine(System.DateTime.Now.ToString("G") + " " + ex.Message);
							sw.WriteLine(System.DateTime.Now.ToString("G") + " " + ex.StackTrace);
							sw.Flush();
							sw.Close();
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (!System.Diagnostics.EventLog.SourceExists("JalteRix"))
				{
					System.Diagnostics.EventLog.CreateEventSource("JalteRix", "Application");
				}

				using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog())
				{
					log.Source = "JalteRix";
					log.WriteEntry(ex.Message);
				}

				if (!String.IsNullOrWhiteSpace(GetLogFilePath()))
				{
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(GetLogFilePath(), true))
					{
						sw.WriteLine(System.DateTime.Now.ToString("G") + " " + ex.Message);
						sw.WriteLine(System.DateTime.Now.ToString("G") + " " + ex.StackTrace);
						sw.Flush();
						sw.Close();
					}
				}
			}
		}
		/// <summary>
		/// The reading threads are stopped before the API is disposed. The host is handled
		/// afterwards, whether or not that succeeded.
		/// </summary>
		protected override void OnStop()
		{
			if (_api != null)
			{
				try
				{
					_api.ReadingThreads.StopReadPrinters();
					_api.ReadingThreads.StopReadPrinterPermissions();
					_api.Dispose();
				}
				catch (Exception ex)
				{
					if (!System.Diagnostics.EventLog.SourceExists("JalteRix"))
					{
						System.Diagnostics.EventLog.CreateEventSource("JalteRix", "Application");
					}

					using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog())
					{
						log.Source = "JalteRix";
						log.WriteEntry(ex.Message);
					}

					if (!String.IsNullOrWhiteSpace(GetLogFilePath()))
					{
						using (System.IO.StreamWriter sw = new System.IO.StreamWriter(GetLogFilePath(), true))
						{
							sw.WriteLine(System.DateTime.Now.ToString("G") + " " + ex.Message);
							sw.WriteLine(System.DateTime.Now.ToString("G") + " " + ex.StackTrace);
							sw.Flush();
							sw.Close();
						}
					}
				}
			}
			// The host is closed only when it is Opened or Opening. In any other state the method
			// returns.
			if (_Host != null)
			{
				switch (_Host.State)
				{
					case CommunicationState.Opened:
						break;
					case CommunicationState.Opening:
						break;
					default:
						return;
				}
				_Host.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This name must match the ServiceName set in ProjectInstaller for the installed service
		/// to run this class.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "JalteRix LMP Service";
		}
	}
}
