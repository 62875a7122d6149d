/*
 * Runs two background polling loops on their own threads: one rereads the printers of every print
 * server, and one rereads printer permissions. Each loop wakes about once a minute and checks
 * whether its feature is switched on in the global settings and whether the stored next-run time
 * has passed. If so, it walks the non-folder print servers, saves a start and a result log entry
 * for each, and stores the next run time. Start and stop methods coordinate with each loop through
 * a running flag, a stop-request flag and a stopped flag. Every step goes through the
 * MasterFunctions reference, so it must be set before either loop starts.
 */
using System;
using System.Threading;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.API.Objects;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;


namespace JalteRix.LMP.API.Helper
{
    public class ReadThreads : IReadThreads, IOperations
    {
        #region Members
        /// <summary>
        /// Set by the start method after the thread is launched and cleared by the loop's finally
        /// block, so a second start call while it is true returns without creating another thread.
        /// </summary>
        private bool _ReadPrintersRuns;
        /// <summary>
        /// Reset to false when the loop begins and set true only when it exits; the stop method
        /// polls it to learn that the thread has ended.
        /// </summary>
        private bool _ReadPrintersStopped;
        /// <summary>
        /// Stop request for the printers loop, checked before each server and after each one-second
        /// sleep.
        /// </summary>
        private bool _stop;
        /// <summary>
        /// This flag and the two below play the same roles for the permissions loop as the three
        /// above do for the printers loop.
        /// </summary>
        private bool _ReadPrinterPermsRuns;
        private bool _ReadPrinterPermsStopped;
        private bool _stopPerms;


        /// <summary>
        /// Supplies settings, print server operations, data access and error logging; it is set
        /// through Initialize or the MasterClass property.
        /// </summary>
        private MasterFunctions _MasterClass;
        #endregion
        #region Properties
        bool IReadThreads.ReadPrintersIsRunning => _ReadPrintersRuns;
        #endregion
        #region Methods
        //METHODEN START
        bool IReadThreads.StartReadPrinters()
        {
            // Already running: report success without launching a second loop.
            if (_ReadPrintersRuns)
                return true;
            try
            {
                // Clears any earlier stop request first; otherwise a thread started after a stop
                // would leave its loop at once.
                _stop = false;
                Thread threadRead = new Thread(UpdatePrintservers);
                threadRead.Start();
                // Marked running only after Start returns; if creating or starting the thread
                // throws, the error is logged and false is returned with the flag unchanged.
                _ReadPrintersRuns = true;
                return true;

            }
            catch (Exception exc)
            { _MasterClass.WriteErrorLog(exc); }
            return false;
        }

        bool IReadThreads.StopReadPrinters()
        {
            try
            {
                _stop = true;
                // Deadline one minute ahead; both sides of the comparison below use ToFileTimeUtc,
                // so they are in the same 100-nanosecond unit.
                long waitTime = DateTime.Now.AddMinutes(1).ToFileTimeUtc();
                // Polls once a second until the loop reports it has stopped. If the loop was never
                // started, the stopped flag stays false and the call waits the full minute.
                while (!_ReadPrintersStopped)
                {
                    Thread.Sleep(1000);
                    if (DateTime.Now.ToFileTimeUtc() > waitTime)
                        break;
                }
                // Returns true whether the loop stopped or the minute ran out.
                return true;
            }
            catch (Exception exc)
            { _MasterClass.WriteErrorLog(exc); }
            return false;
        }

        private void UpdatePrintservers()
        {
            // Number of one-second sleeps between passes, giving roughly a one-minute polling
            // interval.
            const int intSleepTime = 60;
            try
            {
                _ReadPrintersStopped = false;
                while (!_stop)
                {
                    // Each pass has its own try, so an exception is logged and the loop goes on
                    // instead of ending the thread.
                    try
                    {
                        int nextCheck;
                        ProgramSetting active = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.RefreshPrintersAutomatically);

                        // A missing setting counts as switched off; the loop then only waits and
                        // checks again next minute.
                        if (active != null && active.GetBooleanValue())
                        {
                            ProgramSetting deleteOld = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.OverwriteExistingPropertiesOnPrintersRefresh);
                            // Applied to every server in this pass; a missing setting means false.
                            bool deleteOldPrinters = deleteOld != null && deleteOld.GetBooleanValue();

                            ProgramSetting checkInc = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.NextReadPrintersRun);
                            // With no stored next-run time, a new internal setting created with
                            // value 0 is used and is written back after the pass.
                            if (checkInc == null)
                                checkInc = new ProgramSetting(ProgramSetting.ProgramSettings.NextReadPrintersRun, 0, ProgramSetting.SettingTypes.Intern);
                            // Runs only once the stored next-run time has passed. Example: if
                            // 14:00 was stored, passes before 14:00 go straight to the wait.
                            if (checkInc.GetInt64Value() < DateTime.Now.ToFileTimeUtc())
                            {
                                //get next check time
                                ProgramSetting checkTime = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.RefreshPrintersEveryHours);
                                // A missing, zero or negative interval falls back to 6 hours.
                                if (checkTime != null && checkTime.GetInt32Value() > 0)
                                    nextCheck = checkTime.GetInt32Value();
                                else
                                    nextCheck = 6;
                                //Run read printers
                                System.Collections.Generic.List<Printserver> servers =              _MasterClass.PrintserverOperations.GetAllPrintserver();
                                if (servers != null && servers.Count > 0)
                                {
                                    foreach (Printserver item in servers)
                                    {
                                        // A stop request ends the pass between servers; the
                                        // next-run time below is still written.
                                        if (_stop)
                                            break;
                                        // Entries flagged as folders are skipped.
                                        if (!item.IsFolder)
                                        {
                                            LogEntry log = new LogEntry();
                                            log.InitChangeLog(ChangeLogKeys.StartReadPrintserver, new string[] { item.ItemName });
                                            // The start entry is saved before the read, so it
                                            // stays in the log even if the read never returns.
                                            _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);
                                            log = new LogEntry();
                                            // A non-null result counts as success; on null, the
                                            // error text comes from the operations object's last
                                            // error.
                                            if (_MasterClass.PrintserverOperations.ReadPrinters(item.Identifier, deleteOldPrinters) != null)
                                                log.InitChangeLog(ChangeLogKeys.CompleteReadPrintserver, new string[] { item.ItemName });
                                            else
                                            {
                                                // With a blank error message, the fresh entry is
                                                // saved without InitChangeLog having been called on
                                                // it.
                                                if (!String.IsNullOrWhiteSpace(_MasterClass.PrintserverOperations.GetLastError().ErrorMessage))
                                                    log.InitChangeLog(ChangeLogKeys.ErrorOccurred, new string[] { _MasterClass.PrintserverOperations.GetLastError().ErrorMessage });
                                            }
                                            _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                                        }
                                    }
                                }

                                // The next run is now plus the interval. Example: a pass ending at
                                // 08:00 with the 6-hour default stores 14:00 as file time.
                                checkInc.SettingValue = DateTime.Now.AddHours(nextCheck).ToFileTimeUtc();
                                // Storing this value keeps the check in the next minute's pass
                                // from running the read again.
                                _MasterClass.GeneralOperations.SetGlobalProgramSetting(checkInc);
                            }
                        }
                        //Wait
                        for (int intInc = 0; intInc < intSleepTime; intInc++)
                        {
                            // Sleeping in one-second slices lets a stop request cut the minute's
                            // wait short within about a second.
                            System.Threading.Thread.Sleep(1000);
                            if (_stop)
                                break;
                        }
                    }
                    catch (Exception exc)
                    { _MasterClass.WriteErrorLog(exc); }
                }
            }
            catch (Exception exc)
            { _MasterClass.WriteErrorLog(exc); }
            finally
            {
                // Runs however the loop ends, so the stop method's wait finishes and a later start
                // call can launch a new thread.
                _ReadPrintersStopped = true;
                _ReadPrintersRuns = false;
            }
        }

        bool IReadThreads.ReadPrinterPermissionsIsRunning => _ReadPrinterPermsRuns;

        bool IReadThreads.StartReadPrinterPermissions()
        {
            // Same start pattern as the printers loop, using the permission flags.
            if (_ReadPrinterPermsRuns)
                return true;
            try
            {
                _stopPerms = false;
                Thread threadRead = new Thread(ReadPrinterPermissions);
                threadRead.Start();
                _ReadPrinterPermsRuns = true;
                return true;

            }
            catch (Exception exc)
            { _MasterClass.WriteErrorLog(exc); }
            return false;
        }

        bool IReadThreads.StopReadPrinterPermissions()
        {
            try
            {
                _stopPerms = true;
                // Same bounded one-minute wait as the printers stop method; true is returned even
                // if the deadline passed first.
                long waitTime = DateTime.Now.AddMinutes(1).ToFileTimeUtc();
                while (!_ReadPrinterPermsStopped)
                {
                    Thread.Sleep(1000);
                    if (DateTime.Now.ToFileTimeUtc() > waitTime)
                        break;
                }
                return true;
            }
            catch (Exception exc)
            { _MasterClass.WriteErrorLog(exc); }
            return false;
        }

        private void ReadPrinterPermissions()
        {
            const int intSleepTime = 60;
            try
            {
                // Marks the loop as live so the stop method waits until the finally block sets
                // this flag again.
                _ReadPrinterPermsStopped = false;
                while (!_stopPerms)
                {
                    try
                    {
                        int nextCheck;
                        ProgramSetting active = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.ReadPrinterPermissionsAutomatically);

                        if (active != null && active.GetBooleanValue())
                        {
                            // Uses its own next-run setting, so permission passes are scheduled
                            // independently of printer passes.
                            ProgramSetting checkInc = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.NextReadPrinterPermissionsRun);
                            if (checkInc == null)
                                checkInc = new ProgramSetting(ProgramSetting.ProgramSettings.NextReadPrinterPermissionsRun, 0, ProgramSetting.SettingTypes.Intern);
                            if (checkInc.GetInt64Value() < DateTime.Now.ToFileTimeUtc())
                            {
                                //get next check time
                                ProgramSetting checkTime = _MasterClass.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.RefreshPrinterPermissionsEveryHours);
                                // The fallback interval for permissions is 24 hours.
                                if (checkTime != null && checkTime.GetInt32Value() > 0)
                                    nextCheck = checkTime.GetInt32Value();
                                else
                                    nextCheck = 24;
                                //Run read printer permissions
                                System.Collections.Generic.List<Printserver> servers = _MasterClass.PrintserverOperations.GetAllPrintserver();
                                if (servers != null && servers.Count > 0)
                                {
                                    foreach (Printserver item in servers)
                                    {
                                        if (_stopPerms)
                                            break;
                                        if (!item.IsFolder)
                                        {
                                            // Start entry, saved before the read, as in the
                                            // printers loop.
                                            LogEntry log = new LogEntry();
                                            log.InitChangeLog(ChangeLogKeys.StartReadPrinterPermissions, new string[] { item.ItemName });
                                            _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);
                                            log = new LogEntry();
                                            // Each server's permission read has its own try, so a
                                            // throw is logged, the remaining servers are still
                                            // read and the result entry below is still saved.
                                            try
                                            {
                                                // The operation returns a bool, with true meaning
                                                // success.
                                                if (_MasterClass.PrintserverOperations.ReadPrinterPermissions(item.Identifier))
                                                    log.InitChangeLog(ChangeLogKeys.CompleteReadPrinterPermissions, new string[] { item.ItemName });
                                                else
                                                {
                                                    if (!String.IsNullOrWhiteSpace(_MasterClass.PrintserverOperations.GetLastError().ErrorMessage))
                                                        log.InitChangeLog(ChangeLogKeys.ErrorOccurred, new string[] { _MasterClass.PrintserverOperations.GetLastError().ErrorMessage });
                                                }
                                            }
                                            catch (Exception exc)
                                            { _MasterClass.WriteErrorLog(exc); }
                                            _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                                        }
                                    }
                                }

                                // Example: a pass ending at 08:00 with the 24-hour default stores
                                // 08:00 on the next day.
                                checkInc.SettingValue = DateTime.Now.AddHours(nextCheck).ToFileTimeUtc();
                                _MasterClass.GeneralOperations.SetGlobalProgramSetting(checkInc);
                            }
                        }
                        //Wait
                        for (int intInc = 0; intInc < intSleepTime; intInc++)
                        {
                            Thread.Sleep(1000);
                            if (_stopPerms)
                                break;
                        }
                    }
                    catch (Exception exc)
                    { _MasterClass.WriteErrorLog(exc); }
                }
            }
            catch (Exception exc)
            { _MasterClass.WriteErrorLog(exc); }
            finally
            {
                // Set on every exit path so the stop method and a later start call see the loop as
                // ended.
                _ReadPrinterPermsStopped = true;
                _ReadPrinterPermsRuns = false;
            }
        }
        #endregion
      
        /// <summary>
        /// Refers to the same field that Initialize sets, so either can supply the MasterFunctions
        /// before a start call.
        /// </summary>
        MasterFunctions IOperations.MasterClass { get => _MasterClass; set => _MasterClass = value; }

        FunctionResult IOperations.GetLastError()
        {
            // Errors in this class are written through WriteErrorLog instead of being kept, so
            // callers receive null.
            return null;
        }

        void IOperations.Initialize(MasterFunctions MasterClass)
        {
            _MasterClass = MasterClass;
        }
    }
}
