using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Resources;
using JalteRix.LMP.API;
using JalteRix.LMP.API.Helper;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.SharedComponents.ActiveDirectory;
using JalteRix.SharedComponents.Environment;

namespace JalteRix.LMP.PSCmdLet
{
    /// <summary>
    /// Static helper shared by all cmdlets in the PowerShell session. Its fields (authentication
    /// flag, cached user, resource managers, printers-written flag) live for the whole session, so
    /// the first successful GetApiAccess call decides state that later calls reuse.
    /// </summary>
    class CmdLetHelper
    {
        /// <summary>
        /// Local printers have already been saved
        /// </summary>
        private static bool _bPrinterWritten = false;

        /// <summary>
        /// Resource manager for the common table
        /// </summary>
        private static ResourceManager _resCommon;

        /// <summary>
        /// Resource manager for the change log table
        /// </summary>
        private static ResourceManager _resChanges;

        /// <summary>
        /// Resources for object types
        /// </summary>
        private static ResourceManager _resTypes;

        /// <summary>
        /// Current connecte user
        /// </summary>
        private static Classes.ProgramUser _user;

        /// <summary>
        /// Get or Set the ressource manager for the changelogs
        /// </summary>
        private static ResourceManager ChangeLogsResources
        {
            get { return _resChanges; }
            set { _resChanges = value; }
        }

        /// <summary>
        /// Get or Set the ressource manager for the common strings
        /// </summary>
        internal static ResourceManager CommonResources
        {
            get { return _resCommon; }
            set { _resCommon = value; }
        }

        /// <summary>
        /// Is the current user authenticated?
        /// </summary>
        internal static bool IsAuthenticated = false;

        /// <summary>
        /// Get or Set the ressource manager for the object types
        /// </summary>
        internal static ResourceManager ObjectTypesResources
        {
            get { return _resTypes; }
            set { _resTypes = value; }
        }

        /// <summary>
        /// Get the cached user
        /// </summary>
        internal static Classes.ProgramUser CurrentUser
        {
            get
            {
                // Lazily builds a user from the Windows logon name and domain only. No UserID or
                // LogName is filled here; those come only once GetUser has replaced _user with the
                // user read from the API.
                if (_user == null)
                {
                    _user = new Classes.ProgramUser();
                    _user.UserName = Environment.UserName;
                    _user.Domain = CommonFunctions.GetUserDomainFQDNName();
                }
                return _user;
            }
            set { _user = value; }
        }

        /// <summary>
        /// Get the API access class
        /// </summary>
        /// <returns>API access class or empty if current user is not authenticated</returns>
        /// <exception cref="Exception">In case of an common error</exception>
        internal static APIAccess GetApiAccess()
        {
            // Used by code that already passed authentication elsewhere. Returns null when
            // IsAuthenticated is false. Unlike the cmdlet overloads, it throws when startup fails
            // instead of writing a warning.
            try
            {
                //return empty class if user is not authenticated
                if (!IsAuthenticated)
                    return null;


                //variable for success status
                bool bSuccess = false;

                //new API instance
                APIAccess ac = new APIAccess();

                //try to startup
                if(ac.StartUpPS())
                {
                    // The one-argument WriteError throws, so when the API reports it does not
                    // exist, this call leaves by an exception whenever a result object is present.
                    // The null return below is reached only when GetLastError gives null.
                    if (!ac.GeneralOperations.IsApiExists())
                    {
                        WriteError(ac.GeneralOperations.GetLastError());
                    }
                    else 
                    {
                        //startup was successful
                        bSuccess = true;
                    }
                } 
                else 
                {
                    //startup failed -> write exception
                    Exception eN = new Exception(ac.Resources.CommonStrings.GetString("MessageMissingConfigFileOrServiceConfig"));
                    throw eN;
                }

                //return null if startup was not successful
                if (!bSuccess)
                    return null;

                return ac;
            }
            catch (Exception)
            {
                // Rethrows unchanged so the caller receives the original exception and stack
                // trace.
                throw;
            }
        }

        /// <summary>
        /// Get the API access class
        /// </summary>
        /// <param name="CallerClass">Class calling the api</param>
        /// <returns>API access class or empty if current user is not authenticated</returns>
        internal static APIAccess GetApiAccess(Cmdlet CallerClass)
        {
            // The default requires administrative group membership. Cmdlets that use this overload
            // return nothing to users who are not in the configured groups.
            return GetApiAccess(CallerClass, true);
        }

        /// <summary>
        /// Get the API access class
        /// </summary>
        /// <param name="CallerClass">Class calling the api</param>
        /// <returns>API access class or empty if current user is not authenticated</returns>
        internal static APIAccess GetApiAccess(Cmdlet CallerClass, bool AdminRequired)
        {
            // Every failure is turned into a warning on the caller, and null is returned. Callers
            // must check for null and must not expect an exception.
            try
            {
                //variable for success status
                bool bSuccess = false;

                //new API instance
                APIAccess ac = new APIAccess();

                //try to startup
                if (ac.StartUpPS())
                {
                    if(!ac.GeneralOperations.IsApiExists())
                    {
                        WriteError(ac.GeneralOperations.GetLastError(), CallerClass);
                    } 
                    else 
                    {
                        //startup was successful
                        bSuccess = true;
                    }
                }
                else
                {
                    //startup failed -> write warning
                    CallerClass.WriteWarning(ac.Resources.CommonStrings.GetString("MessageMissingConfigFileOrServiceConfig"));
                }

                //return null if startup was not successful
                if (!bSuccess)
                    return null;

                //resource cache
                _resCommon = ac.Resources.CommonStrings;
                // The resource managers are cached only after a successful startup. Until some
                // cmdlet gets this far, CommonResources is null and the WriteError fallback that
                // reads "UnknownError" would fail.
                _resChanges = ac.Resources.ChangeLogStrings;
                _resTypes = ac.Resources.ObjectTypeNames;
                

                //authenticate user
                if (!IsAuthenticated)
                {
                   
                    //get the current user
                    GetUser(ac, AdminRequired, CallerClass);

                    //write printers on the local machine
                    if (ac != null && !_bPrinterWritten)
                    {

                        //read printers
                        var wa = new WMIAccess();
                        // The driver list has to be set before ReadPrinters so the printers read
                        // from WMI can be matched against the saved drivers.
                        wa.AvailabelDrivers = ac.PrinterOperations.GetSavedPrinterDriver();
                        wa.ConnectLocalMachine();
                        // The printers are saved only when the user is not yet authenticated. So a
                        // run with AdminRequired false, where IsAuthenticated stays false, repeats
                        // this block until a save succeeds and sets _bPrinterWritten.
                        var ps = wa.ReadPrinters(true, true);

                        // The flag is set only on a successful save, so a failed save is tried
                        // again on the next call.
                        if (ac.FavoriteListOperations.SaveListLocalPrinter(CurrentUser, new List<PrinterObject>(ps.Values), CommonFunctions.GetLocalFQDNName()))
                            _bPrinterWritten = true;
                    }
                }

                //return value
                if (IsAuthenticated || !AdminRequired)
                    return ac;

            }
            catch (Exception ex)
            {
                //write warning
                CallerClass.WriteWarning(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Variant without authentication, user lookup or local printer upload. It only starts the
        /// API and caches the resources.
        /// </summary>
        internal static APIAccess GetApiAccess4LicenseImport(Cmdlet CallerClass)
        {
            try
            {
                //variable for success status
                bool bSuccess = false;

                //new API instance
                APIAccess ac = new APIAccess();

                //try to startup
                if (ac.StartUpPS())
                {
                    if (!ac.GeneralOperations.IsApiExists())
                    {
                        WriteError(ac.GeneralOperations.GetLastError(), CallerClass);
                    }
                    else
                    {
                        //startup was successful
                        bSuccess = true;
                    }
                }
                else
                {
                    //startup failed -> write warning
                    CallerClass.WriteWarning(ac.Resources.CommonStrings.GetString("MessageMissingConfigFileOrServiceConfig"));
                }

                //return null if startup was not successful
                if (!bSuccess)
                    return null;

                //resource cache
                _resCommon = ac.Resources.CommonStrings;
                _resChanges = ac.Resources.ChangeLogStrings;
                _resTypes = ac.Resources.ObjectTypeNames;
              
                return ac;

            }
            catch (Exception ex)
            {
                //write warning
                CallerClass.WriteWarning(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Get a user by its logon name
        /// </summary>
        /// <param name="AccessClass">API Access class</param>
        /// <param name="AdminRequired">Administrative permissions required</param>
        /// <param name="CallerClass">class that is calling</param>
        private static void GetUser(APIAccess AccessClass, bool AdminRequired, Cmdlet CallerClass)
        {
            try
            {
                // Replaces any cached or lazily built user with the one stored by the API, which
                // carries UserID, LogName and InstallAccount.
                _user = AccessClass.AutoConnectOperations.GetProgramUser(Environment.UserName, CommonFunctions.GetUserDomainFQDNName());

                if (_user == null)
                {
                    WriteError(AccessClass.AutoConnectOperations.GetLastError(), CallerClass);
                    // With no user found, IsAuthenticated stays false, so an admin-required caller
                    // gets null from GetApiAccess.
                    return;
                }
                else
                {
                    //register computer
                    var comp = new Classes.Computer();
                    // In a terminal-server session the client name is used, so the client machine
                    // is registered, not the session host. When there is no client name, the local
                    // machine FQDN is used.
                    comp.ItemName = WTSFunctions.GetWTSClientName();
                    if (string.IsNullOrWhiteSpace(comp.ItemName))
                        comp.ItemName = comp.FQDN = CommonFunctions.GetLocalFQDNName();
                    else
                        comp.FQDN = CommonFunctions.GetComputerFQDNName(comp.ItemName);

                    comp.NetbiosName = CommonFunctions.GetComputerNetbiosName(comp.ItemName);
                    comp.IPv4Object = CommonFunctions.GetComputerIPv4Address(comp.FQDN);
                    comp.IPv6Object = CommonFunctions.GetComputerIPv6Address(comp.FQDN);
                    comp.ModifiedBy = _user.LogName;
                    AccessClass.GeneralOperations.RegisterComputer(comp);

                    //has admin permissions?
                    if (AdminRequired)
                    {
                        // A setting that is missing leaves its group name empty instead of null
                        // before the membership check.
                        string sSuper = string.Empty;
                        string sAdmin = string.Empty;
                        var ps = AccessClass.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.AdminDomain);
                        if (ps != null)
                            sSuper = ps.GetStringValue();
                        ps = AccessClass.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.AdminGroup);
                        if(ps != null)
                            sAdmin = ps.GetStringValue();
                        if(ADFunctions.IsUserMemberOfGroup(sSuper,sAdmin))
                        {
                            //user is authenticated
                            IsAuthenticated = true;
                        }
                        else
                        {
                            //user has no administrative permissions -> exception
                            var eM = new AccessViolationException(AccessClass.Resources.CommonStrings.GetString("MessageNoAdminUser"));
                            // A missing admin right is only reported, not thrown. The caller still
                            // receives null because IsAuthenticated stays false.
                            CallerClass.WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.WriteError, CallerClass));

                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                CallerClass.WriteWarning(ex.Message);
            }
        }

        /// <summary>
        /// Write error
        /// </summary>
        /// <param name="ResultClass">Result class</param>
        internal static void WriteError(FunctionResult ResultClass)
        {
            // A null result is ignored, so a failing operation that set no last error reports
            // nothing.
            if (ResultClass == null)
                return;

            Exception eM;
            if (!string.IsNullOrWhiteSpace(ResultClass.ErrorMessage))
                eM = new Exception(ResultClass.ErrorMessage);
            else
                eM = new Exception(CommonResources.GetString("UnknownError"));

            // Always throws. Use the overload that takes a Cmdlet to write a non-terminating
            // PowerShell error instead.
            throw eM;
        }

        /// <summary>
        /// Write error
        /// </summary>
        /// <param name="ResultClass">Result class</param>
        /// <param name="CallerClass">Class calling the api</param>
        internal static void WriteError(FunctionResult ResultClass, Cmdlet CallerClass)
        {
            try
            {
                if (ResultClass == null)
                    return;

                Exception eM;
                if (!string.IsNullOrWhiteSpace(ResultClass.ErrorMessage))
                {
                    eM = new Exception(ResultClass.ErrorMessage);
                    // The stack trace goes only to the verbose stream. The error record carries
                    // the message alone.
                    CallerClass.WriteVerbose(ResultClass.ErrorMessage + Environment.NewLine + ResultClass.ErrorStackTrace);
                }
                else
                    eM = new Exception(CommonResources.GetString("UnknownError"));

                CallerClass.WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.WriteError, CallerClass));
            }
            catch (Exception ex)
            {
                // Catches failures in building the record, for example a null CommonResources
                // before the resources are cached.
                CallerClass.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, CallerClass));
            }
        }

        /// <summary>
        /// Log an output
        /// </summary>
        /// <param name="Output"></param>
        private static void WriteOutput(string Output, Cmdlet CallerClass)
        {
            try
            {
                CallerClass.WriteVerbose(Output);
            }
            catch (Exception ex)
            {
                CallerClass.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, CallerClass));
            }
        }

        /// <summary>
        /// Log an output
        /// </summary>
        /// <param name="ResKey">result key</param>
        /// <param name="Paras">optional parameters</param>
        private static void WriteOutput(ChangeLogKeys ResKey, string[] Paras, Cmdlet CallerClass)
        {
            try
            {
                // The resource key is the change-log enum name followed by "Desc". For example, a
                // key named X reads resource "XDesc" and formats it with Paras.
                WriteOutput(string.Format(ChangeLogsResources.GetString(ResKey + "Desc"), Paras), CallerClass);
            }
            catch (Exception ex)
            {
                CallerClass.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, CallerClass));
            }
        }
    }
}
