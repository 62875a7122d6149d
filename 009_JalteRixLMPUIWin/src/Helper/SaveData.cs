/*
 * Writes edited data back through APIAccess and reports each step in a ProgressForm. The static
 * helpers ImportLicense, SaveAccessAccounts and WriteLog each open their own APIAccess on the WCF
 * backend inside a using block, log any exception and return false. SaveDataWithUI is the instance
 * path: it sets _access through InitAccess, creates _progressForm, subscribes ShowSaveStatus to
 * the private CurrentSaveStatus event, and then raises a status before and after each category
 * save. ShowSaveStatus turns the status into a resource string and passes it to the form through
 * Invoke, so _access and the shown form must both exist before the first status is raised.
 * SaveStatusEventArgs carries one SaveProgressStatus value to the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using JalteRix.SharedComponents.ActiveDirectory;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using JalteRix.LMP.API;
using JalteRix.LMP.API.Interfaces;
using JalteRix.SharedComponents.Security;
using JalteRix.LMP.UI.Win.Forms;


namespace JalteRix.LMP.UI.Win.Helper
{
    class SaveData : IDisposable
    {
        /// <summary>
        /// Each Start/End pair brackets one save step in SaveDataWithUI. The declaration order is
        /// not the order in which the steps run.
        /// </summary>
        internal enum SaveProgressStatus
        {
            Start,
            ProgramSettingsSaveStart,
            ProgramSettingsSaveEnd,
            ProgramUsersSaveStart,
            ProgramUsersSaveEnd,
            FavoritenListSaveStart,
            FavoritenListSaveEnd,
            InfrastructureSaveStart,
            InfrastructureSaveEnd,
            PrintserverSaveStart,
            PrintserverSaveEnd,
            PrinterSaveStart,
            PrinterSaveEnd,
            DepartmentsSaveStart,
            DepartmentsSaveEnd,
            ComputersSaveStart,
            ComputersSaveEnd,
            End,
        }

        /// <summary>
        /// The only subscriber is ShowSaveStatus, which SaveDataWithUI attaches before it raises
        /// the first status.
        /// </summary>
        private event EventHandler<SaveStatusEventArgs> CurrentSaveStatus;
        
        /// <summary>
        /// Assigned by InitAccess or InitAccess4Test. SaveDataWithUI saves through it, and
        /// ShowSaveStatus reads most of its message texts from its resources.
        /// </summary>
        private APIAccess _access;
        /// <summary>
        /// Created anew on each SaveDataWithUI call, and closed and disposed at the end of a call
        /// that completes normally.
        /// </summary>
        private ProgressForm _progressForm;
        
        #region IDisposable Members

        public void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Starts the WCF backend and returns true only when StaticFunctions.CheckService accepts
        /// the connection. _access stays assigned even when the check fails or an exception is
        /// logged.
        /// </summary>
        private bool InitAccess()
        {
            try
            {
                _access = new APIAccess();
                _access.ProgramConfig.ProduktName = StaticFunctions.ProductName;
                _access.StartUp(BackendTypes.WCFService);
                if (StaticFunctions.CheckService(_access))
                    return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Uses the FileSystem backend with no service check and always returns true.
        /// </summary>
        private bool InitAccess4Test()
        {
            _access = new APIAccess();
            _access.ProgramConfig.ProduktName = StaticFunctions.ProductName;
            _access.StartUp(BackendTypes.FileSystem);
            return true;
        }

        /// <summary>
        /// Returns false when the file is missing, the license check fails, the import fails, or an
        /// exception is thrown. Only the two backend rejections are logged with the backend's last
        /// error.
        /// </summary>
        internal static bool ImportLicense(string Filename)
        {
            try
            {
                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(BackendTypes.WCFService);
                    if (File.Exists(Filename))
                    {
                        // The file is read as UTF-16 little-endian unless it starts with a byte
                        // order mark, which takes precedence.
                        StreamReader sr = new StreamReader(Filename,System.Text.Encoding.Unicode);
                        string content = sr.ReadToEnd();
                        if (access.GeneralOperations.CheckLicense(content))
                        {
                            // The raw text is checked first. The text returned by
                            // ASSpellCheck.SetSpell is what gets imported, stored under the file
                            // name without its folder.
                            content = ASSpellCheck.SetSpell(content);
                            if (access.GeneralOperations.ImportLicense(Path.GetFileName(Filename), content))
                            {
                                // The first successful import in a session that has not yet
                                // checked licenses triggers a refresh. In read-only mode it
                                // changes the online status; otherwise it re-reads all data with
                                // the progress UI. The method then returns true whatever that
                                // refresh does.
                                if (!StaticFunctions.IsLicensesChecked)
                                {
                                    RetrieveData r = new RetrieveData();
                                    if (StaticFunctions.IsReadOnly)
                                        StaticFunctions.UI2API.ChangeOnlineStatus();
                                    else
                                    {
                                        r.ReadDataWithUI();
                                    }
                                }
                                return true;
                            }
                        }
                        // Reached only when CheckLicense or ImportLicense returned false.
                        StaticFunctions.LogError(access.GeneralOperations.GetLastError());
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return false;

        }

        /// <summary>
        /// The result is whatever the backend returns for the whole list. An exception is logged
        /// and turns into false.
        /// </summary>
        internal static bool SaveAccessAccounts(List<AccessAccount> Accounts)
        {
            try
            {
                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(BackendTypes.WCFService);
                    return access.AccessAccountsOperations.SetAccessAccounts(Accounts);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

            return false;
        }

        /// <summary>
        /// The entry is stamped with StaticFunctions.CurrentUser.LogName, so CurrentUser must be
        /// set. A null user throws, and that exception is logged and returned as false.
        /// </summary>
        internal static bool WriteLog(ChangeLogKeys LogKey,string[] Parameter)
        {
            try
            {
                LogEntry ent = new LogEntry();
                ent.LoggedBy = StaticFunctions.CurrentUser.LogName;                
                ent.InitChangeLog(LogKey,Parameter);
                using (APIAccess access = new APIAccess())
                {
                    access.StartUp(BackendTypes.WCFService);
                    return access.GeneralOperations.SaveLogEntry(ent);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Saves each non-empty category in a fixed order and re-reads that category after writing
        /// it, so the cached data matches the database. Null or empty lists are skipped. The return
        /// value is true only when every recorded step succeeded.
        /// </summary>
        internal bool SaveDataWithUI(List<FavoriteList> ChangedList, List<Printserver> ChangedServer, 
            List<PrinterObject> Printers, List<InfrastructureObject> Infrastructure)            
        {
            try
            {
                // The group existence check runs only when one of the two group settings was
                // edited. This keeps unchanged settings from blocking a save when the directory is
                // unreachable. A database without them holds neither setting yet.
                ProgramSetting adminGroup, adminDomain;
                if((StaticFunctions.CurrentProgramSettings.TryGetValue(ProgramSetting.ProgramSettings.AdminGroup, out adminGroup) && adminGroup.IsChanged) || 
                    (StaticFunctions.CurrentProgramSettings.TryGetValue(ProgramSetting.ProgramSettings.AdminDomain, out adminDomain) && adminDomain.IsChanged))
                {
                    string Domain = StaticFunctions.GetSettingStringValue(ProgramSetting.ProgramSettings.AdminDomain);
                    string Group = StaticFunctions.GetSettingStringValue(ProgramSetting.ProgramSettings.AdminGroup);
                    if (!ADFunctions.GroupExists(Domain, Group))
                    {
                        // The method returns here, before the backend is started or the progress
                        // form shown, so nothing is written. The settings page is opened so the
                        // user can correct the group or domain.
                        MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageAdminGroupNotInDomain"),Domain, Group), 
                            StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxError"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        StaticFunctions.UI2API.MainFormInstance.OpenSettingsCategorie();
                        return false;
                    }
                }

                bool Failed = false;
                // Re-reads each category right after its save attempt, even when the save reported
                // failure.
                RetrieveData r = new RetrieveData();
                // If the service is unavailable, the method returns false with nothing saved and
                // no progress form shown.
                if (!InitAccess())
                    return false;
                _progressForm = new ProgressForm();
                // The cancel button stays hidden while saving. It is shown only for the failure
                // dialog below.
                _progressForm.ShowCancelButton = false;
                StaticFunctions.PrepareUIControl(_progressForm);
                CurrentSaveStatus += new EventHandler<SaveStatusEventArgs>(ShowSaveStatus);
                // A local copy of the delegate. It cannot be null here because ShowSaveStatus was
                // just attached.
                EventHandler<SaveStatusEventArgs> SaveProgressEvent = CurrentSaveStatus;
                _progressForm.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("SaveData");
                // Show must run before the first status is raised, because ShowSaveStatus calls
                // Invoke on the form and that needs a window handle.
                _progressForm.Show();
                SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.Start));
                // The Windows account is looked up by user name and FQDN domain. If it is not
                // found, no category is saved, only Start and End are shown, Failed stays false,
                // and the method returns true.
                ProgramUser usr = _access.AutoConnectOperations.GetProgramUser(Environment.UserName, CommonFunctions.GetUserDomainFQDNName()); 
                if (usr != null)
                {
                    if (!Failed && ChangedList != null && ChangedList.Count > 0)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.FavoritenListSaveStart));
                        // Plain assignment is enough in these four blocks, because each one runs
                        // only while Failed is false. For example, if the printer save fails, the
                        // infrastructure save is skipped.
                        Failed = !_access.FavoriteListOperations.SaveChangedList(ChangedList, usr);
                        r.ReadData(_access, ItemTypes.FavoriteList, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.FavoritenListSaveEnd));
                    }
                    if (!Failed && ChangedServer != null && ChangedServer.Count > 0)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.PrintserverSaveStart));
                        Failed = !_access.PrintserverOperations.SetPrintserverList(ChangedServer, false);
                        r.ReadData(_access, ItemTypes.Printserver, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.PrintserverSaveEnd));
                    }
                    if (!Failed && Printers != null && Printers.Count > 0)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.PrinterSaveStart));
                        Failed = !_access.PrinterOperations.SetPrinterList(Printers);
                        r.ReadData(_access, ItemTypes.Printer, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.PrinterSaveEnd));
                    }

                    if (!Failed && Infrastructure != null && Infrastructure.Count > 0)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.InfrastructureSaveStart));
                        Failed = !_access.InfrastructureOperations.SetInfrastructureObjectList(Infrastructure);
                        r.ReadData(_access, ItemTypes.CommonInfrastructureObject, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.InfrastructureSaveEnd));
                    }
                    // This must be set before the settings save, which passes
                    // StaticFunctions.CurrentUser.UserID.
                    StaticFunctions.CurrentUser = usr;
                    // Departments, computers, program users and settings are not gated on Failed,
                    // and each one adds its result to it, so an earlier failure is kept. Settings
                    // always run last.
                    if (StaticFunctions.DataAccess.DepartmentsChanged)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.DepartmentsSaveStart));
                        Failed |= !_access.AutoConnectOperations.SaveDepartments(StaticFunctions.DataAccess.GetChangedDepartments);
                        r.ReadData(_access, ItemTypes.ACDepartment, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.DepartmentsSaveEnd));
                    }

                    if (StaticFunctions.DataAccess.ComputersChanged)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.ComputersSaveStart));
                        Failed |= !_access.AutoConnectOperations.SaveComputers(StaticFunctions.DataAccess.GetChangedComputers);
                        r.ReadData(_access, ItemTypes.ACComputer, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.ComputersSaveEnd));
                    }

                    if (StaticFunctions.DataAccess.ProgramUsersChanged)
                    {
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.ProgramUsersSaveStart));
                        Failed |= !_access.AutoConnectOperations.SaveProgramUserList(StaticFunctions.DataAccess.GetChangedProgramUsers);
                        r.ReadData(_access, ItemTypes.ProgramUser, usr);
                        SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.ProgramUsersSaveEnd));
                    }

                    SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.ProgramSettingsSaveStart));
                    // Only settings flagged IsChanged are sent. The call is still made with an
                    // empty list when none changed; if only AdminGroup was edited, the list holds
                    // one element.
                    Failed |= !_access.GeneralOperations.SetSettings(StaticFunctions.CurrentProgramSettings.Values.Where(x => x.IsChanged ==true ).ToList(),StaticFunctions.CurrentUser.UserID);
                    r.ReadData(_access, ItemTypes.ProgramSetting, usr);

                    SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.ProgramSettingsSaveEnd));
                }

                SaveProgressEvent(this, new SaveStatusEventArgs(SaveProgressStatus.End));

                // On failure, the form is hidden and reopened modally with a cancel button, so the
                // user can read the step messages and close it. For example, a failed printer save
                // skips infrastructure, the departments, computers, users and settings steps still
                // run, and the dialog appears before false is returned.
                if (Failed)
                {
                    _progressForm.Visible = false;
                    _progressForm.ShowCancelButton = true;
                    _progressForm.ShowDialog();
                }
                _progressForm.Close();
                _progressForm.Dispose();
                r.Dispose();
                return !Failed;
            }
            catch (Exception ex)
            {
                // Any exception ends the save with false after it is logged. Steps that ran before
                // it stay written.
                StaticFunctions.LogError(ex);
                return false;
            }
            
        }

        /// <summary>
        /// Matches ProgressForm.ShowString, so that method can be passed to Control.Invoke.
        /// </summary>
        private delegate void WriteStatus(string Message);
        /// <summary>
        /// Maps each of the 18 status values to its resource key. Start reads from
        /// StaticFunctions.Access2API resources, while every other value reads from
        /// _access.Resources. A blank resource text leaves Message empty, and nothing is written to
        /// the form.
        /// </summary>
        private void ShowSaveStatus(object sender, SaveStatusEventArgs args)
        {
            try
            {
                string Message = string.Empty;
                switch (args.CurrentStatus)
                {
                    case SaveProgressStatus.Start:
                        Message = StaticFunctions.Access2API.Resources.CommonStrings.GetString("InitializeStart");
                        break;
                    case SaveProgressStatus.End:
                        Message = _access.Resources.CommonStrings.GetString("InitializeEnd");
                        break;    
                    case SaveProgressStatus.ComputersSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("ComputersSave");
                        break;
                    case SaveProgressStatus.ComputersSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("ComputersSaved");
                        break;
                    case SaveProgressStatus.FavoritenListSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("FavoriteListSave");
                        break;
                    case SaveProgressStatus.FavoritenListSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("FavoriteListSaved");
                        break;
                    case SaveProgressStatus.PrintserverSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("PrintserverSave");
                        break;
                    case SaveProgressStatus.PrintserverSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("PrintserverSaved");
                        break;
                    case SaveProgressStatus.PrinterSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("PrinterSave");
                        break;
                    case SaveProgressStatus.PrinterSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("PrinterSaved");
                        break;
                    case SaveProgressStatus.InfrastructureSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("InfrastructureSave");
                        break;
                    case SaveProgressStatus.InfrastructureSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("InfrastructureSaved");
                        break;
                    case SaveProgressStatus.DepartmentsSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("DepartmentsSave");
                        break;
                    case SaveProgressStatus.DepartmentsSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("DepartmentsSaved");
                        break;                    
                    case SaveProgressStatus.ProgramUsersSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("ProgramUsersSave");
                        break;
                    case SaveProgressStatus.ProgramUsersSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("ProgramUsersSaved");
                        break;    
                    case SaveProgressStatus.ProgramSettingsSaveStart:
                        Message = _access.Resources.CommonStrings.GetString("ProgramSettingsSave");
                        break;
                    case SaveProgressStatus.ProgramSettingsSaveEnd:
                        Message = _access.Resources.CommonStrings.GetString("ProgramSettingsSaved");
                        break;
                    
                }
                if (!string.IsNullOrWhiteSpace(Message))
                {
                    WriteStatus wst = new WriteStatus(_progressForm.ShowString);
                    // Invoke runs ShowString on the form's UI thread and waits for it to finish,
                    // so messages appear in the order they are raised.
                    _progressForm.Invoke(wst, Message);
                }
            }
            catch (Exception ex)
            {
                // Display errors are logged and swallowed, so a failed status message never
                // interrupts the save that raised it.
                StaticFunctions.LogError(ex);
            }
        }
    }

    /// <summary>
    /// Immutable event data holding one SaveProgressStatus, set in the constructor and read through
    /// CurrentStatus.
    /// </summary>
    class SaveStatusEventArgs : EventArgs
    {
        private SaveData.SaveProgressStatus _Status;

        public SaveStatusEventArgs(SaveData.SaveProgressStatus Status)
        {
            _Status = Status;
        }

        public SaveData.SaveProgressStatus CurrentStatus
        {
            get
            {
                return _Status;
            }
        }
    }
}
