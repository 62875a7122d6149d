/*
 * Connects the logged-on user's network printers through the LMP API. Callers must first call
 * CreateAPIAccess, which sets `_Access`, then ConnectAPIBackend, then ConnectPrinters.
 * ConnectPrinters reads the program user, registers the workstation, collects the user's Active
 * Directory groups, asks the backend for the assigned printers and passes them to ExecuteConnect.
 * ExecuteConnect compares them with the printers WMI reports, adds the new connections and sets
 * the default printer. Unless PreservePrinters is set, it also removes the local network
 * connections that are not assigned. All messages go through LogIt, which writes only while
 * ErrorLogging is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

using JalteRix.LMP.API;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.API.Helper;
using JalteRix.SharedComponents.ActiveDirectory;

namespace JalteRix.LMP.UI.Console
{
    class LogonFunctions
    {
        /// <summary>
        /// Stays null until CreateAPIAccess succeeds; every other method reaches the API through
        /// it, so calling them earlier throws inside their try blocks and only logs the exception.
        /// </summary>
        private APIAccess _Access = null;
        /// <summary>
        /// Access to the LMP API
        /// </summary>
        internal APIAccess Access2API
        {
            get
            {
                return _Access;
            }
        }

        /// <summary>
        /// LogIt returns immediately when this is false, so it silences all output, console and
        /// file, not only errors.
        /// </summary>
        private bool _logErrors = true;
        /// <summary>
        /// Log errors to output 
        /// </summary>
        internal bool ErrorLogging
        {
            get
            {
                return _logErrors;
            }
            set
            {
                _logErrors = value;
            }
        }

        /// <summary>
        /// When true, ExecuteConnect skips removing existing network printer connections and does
        /// not drop already connected entries from the assigned list.
        /// </summary>
        private bool _keepPrinters = false;
        /// <summary>
        /// Preserve printers that already exists
        /// </summary>
        internal bool PreservePrinters 
        {
            get
            {
                return _keepPrinters;
            }
            set
            {
                _keepPrinters = value;
            }
        }

        /// <summary>
        /// Create API access
        /// </summary>
        internal bool CreateAPIAccess()
        {
            try
            {
                _Access = new APIAccess();

                // Copies the executing assembly's product name into the program configuration;
                // without an AssemblyProductAttribute the configured name is left as it was.
                foreach (System.Attribute att in System.Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly()))
                {
                    if (att.GetType() == typeof(AssemblyProductAttribute))
                        _Access.ProgramConfig.ProduktName = ((AssemblyProductAttribute)att).Product;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception, including one from the APIAccess constructor, is logged and
                // turned into a false result.
                LogError(e);
            }

            return false;
        }

        /// <summary>
        /// Open connection to backend
        /// </summary>
        /// <returns>Connection established?</returns>
        internal bool ConnectAPIBackend()
        {
            bool _temp = false;

            try
                {
                    // Uses the WCF service backend; failures are reported only through the return
                    // value.
                    _Access.StartUp(Common.BackendTypes.WCFService);

                    _temp = true;
                }
            catch (Exception e)
                {
                LogError(e);
            }

            return _temp;
        }

        /// <summary>
        /// Configure printers for update proccess
        /// </summary>
        /// <returns>No error?</returns>
        internal bool ConnectPrinters()
        {
            try
            {
                // Read user data
                string localComputerName = Environment.UserName;
                // localComputerName holds Environment.UserName, the logon user name, and serves as
                // the user key for the program-user, directory and printer lookups below.
                LogIt(Access2API.Resources.WinUIStrings.GetString("UsernameLabel") + localComputerName);
                string DomainName = JalteRix.LMP.Common.CommonFunctions.GetUserDomainFQDNName();
                LogIt(Access2API.Resources.WinUIStrings.GetString("DomainLabel") + DomainName);

                // Read program user
                LogIt(Access2API.Resources.CommonStrings.GetString("ProgramUserRead"));
                JalteRix.LMP.Classes.ProgramUser programUser = _Access.AutoConnectOperations.GetProgramUser(localComputerName, DomainName);
                // A null user counts as a failure only when the backend recorded a non-blank error
                // message; otherwise the success message is logged.
                if (programUser == null && !string.IsNullOrWhiteSpace(_Access.AutoConnectOperations.GetLastError().ErrorMessage))
                {
                    LogIt(_Access.AutoConnectOperations.GetLastError().ErrorMessage);
                    return false;
                }
                else
                    LogIt(Access2API.Resources.CommonStrings.GetString("ProgramUserReadComplete"));

                // The terminal-services client name identifies the device the session is shown on.
                string LocalDeviceName = JalteRix.SharedComponents.Environment.WTSFunctions.GetWTSClientName();

                JalteRix.LMP.Classes.Computer comp2register = new JalteRix.LMP.Classes.Computer();

                // If the client name is empty, the local FQDN becomes the device name and the dot
                // check below copies it into FQDN. A name such as "PC01" instead has its FQDN
                // resolved separately. IndexOf > 0 ignores a dot in the first position.
                if (string.IsNullOrWhiteSpace(LocalDeviceName))
                    LocalDeviceName = JalteRix.LMP.Common.CommonFunctions.GetLocalFQDNName();
                else
                    comp2register.FQDN = JalteRix.LMP.Common.CommonFunctions.GetComputerFQDNName(LocalDeviceName);

                comp2register.ItemName = LocalDeviceName;

                if (LocalDeviceName.IndexOf(".") > 0)
                    comp2register.FQDN = LocalDeviceName;

                // The NetBIOS name comes from ItemName, while both IP lookups use FQDN.
                comp2register.NetbiosName = JalteRix.LMP.Common.CommonFunctions.GetComputerNetbiosName(comp2register.ItemName);
                comp2register.IPv4Object = JalteRix.LMP.Common.CommonFunctions.GetComputerIPv4Address(comp2register.FQDN);
                comp2register.IPv6Object = JalteRix.LMP.Common.CommonFunctions.GetComputerIPv6Address(comp2register.FQDN);
                comp2register.ModifiedBy = programUser.LogName;

                // The registration result is not checked; only an exception would stop the run
                // here.
                _Access.GeneralOperations.RegisterComputer(comp2register);
                LogIt(Access2API.Resources.WinUIStrings.GetString("ComputerLabel") + LocalDeviceName);

                // Read group memberships
                JalteRix.SharedComponents.ActiveDirectory.ADDomain daDomain = JalteRix.SharedComponents.ActiveDirectory.ADDomain.GetDomain(DomainName);
                Dictionary<string, ADGroup> groupList = null;

                // If the domain or the user entry cannot be found, groupList stays null and the
                // method returns false before any printer is touched.
                if (daDomain != null)
                {
                    ADUser _aduser = daDomain.FindUser(localComputerName, ADSearchScope.SubTree);
                    if (_aduser != null)
                        groupList = _aduser.GetGroups();
                }

                if (groupList == null)
                    return false;

                List<JalteRix.LMP.Classes.ADGroup> daList = new List<JalteRix.LMP.Classes.ADGroup>();
                // One instance is reused for every group: Clear resets it each pass and Copy
                // stores a snapshot, so the list entries stay independent.
                JalteRix.LMP.Classes.ADGroup eineGruppe = new JalteRix.LMP.Classes.ADGroup();

                foreach (JalteRix.SharedComponents.ActiveDirectory.ADObject _object in groupList.Values)
                {
                    eineGruppe.Clear();

                    if (_object.Category == JalteRix.SharedComponents.ActiveDirectory.ADCategory.Group)
                    {
                        string SDDL = ((JalteRix.SharedComponents.ActiveDirectory.ADGroup)_object).SDDL;

                        // The value named SDDL holds a SID string. These three well-known SIDs are
                        // skipped with continue, so they are never sent to the backend as group
                        // criteria.
                        switch (SDDL)
                        {
                            case "S-1-5-11":    // Authenticated users
                            case "S-1-5-15":    // This organization
                            case "S-1-16-8192": // Medium mandatory level
                                continue;
                            default:
                                break;
                        }
                        eineGruppe.MyType = JalteRix.LMP.Common.ItemTypes.ADGroup;
                        eineGruppe.ItemName = _object.Name;
                        eineGruppe.Domain = _object.Domain;
                        eineGruppe.Identifier = SDDL;
                        daList.Add(eineGruppe.Copy());
                        LogIt(_object.Name);
                    }
                }
                LogIt(Access2API.Resources.CommonStrings.GetString("AutoConnectRead"));

                // A SortedList keeps its int keys ascending, and ExecuteConnect relies on that
                // ordering when it picks the default printer.
                SortedList<int, JalteRix.LMP.Classes.PrinterObject> listPrinters;
                {
                    listPrinters = _Access.AutoConnectOperations.GetAssignedPrinters(
                        localComputerName, DomainName, daList, LocalDeviceName);

                    // Same rule as for the program user: a null list with no error message is not
                    // treated as a failure here.
                    if (listPrinters == null && !string.IsNullOrWhiteSpace(_Access.AutoConnectOperations.GetLastError().ErrorMessage))
                    {
                        LogIt(_Access.AutoConnectOperations.GetLastError().ErrorMessage);
                        LogIt(_Access.AutoConnectOperations.GetLastError().ErrorStackTrace);
                        return false;
                    }
                }
                LogIt(Access2API.Resources.CommonStrings.GetString("AutoConnectReadComplete"));

                // Individual connect or disconnect failures inside ExecuteConnect are only logged,
                // so the method still returns true.
                ExecuteConnect(programUser, listPrinters);

                return true;
            }
            catch (Exception e)
            {
                LogError(e);
            }

            return false;
        }

        /// <summary>
        /// Modifies the Printers list passed in. Entries whose UNC path is already connected are
        /// removed from it, so they are not added a second time.
        /// </summary>
        private void ExecuteConnect(JalteRix.LMP.Classes.ProgramUser User, SortedList<int, JalteRix.LMP.Classes.PrinterObject> Printers)
        {
            JalteRix.LMP.API.Helper.WMIAccess wmi = new WMIAccess();
            wmi.ConnectLocalMachine();

            JalteRix.LMP.Classes.PrinterObject neuerstandardDrucker = null;
            Dictionary<string, JalteRix.LMP.Classes.PrinterObject> list_network_printers = wmi.ReadPrinters(true, true);
            // If several printers are flagged as default, the one with the highest key wins. A
            // missing match yields a default pair with a null Value. The copy is taken before
            // Printers is changed, so the default survives even if its entry is later removed as
            // already connected.
            var KeyValue = Printers.LastOrDefault(std => std.Value.IsDefaultPrinter);

            if (KeyValue.Value != null)
                neuerstandardDrucker = KeyValue.Value.Copy();

            if (PreservePrinters == false)
            {
                // Clean up printers on workstation
                if (list_network_printers != null)
                {
                    // Only non-local connections are candidates for removal.
                    List<JalteRix.LMP.Classes.PrinterObject> toDelete = list_network_printers.Values
                                                                                .Where(xyz => xyz.IsLocal == false).ToList();

                    if (toDelete != null && toDelete.Count > 0)
                    {
                        foreach (JalteRix.LMP.Classes.PrinterObject obj in toDelete)
                        {
                            // Compares UNC paths ignoring case, so an existing \\SRV\P1 matches an
                            // assigned \\srv\p1. It stays connected, and the assigned entry is
                            // dropped rather than disconnected.
                            KeyValue = Printers.FirstOrDefault(avai => string.Compare(avai.Value.UNCPath, obj.UNCPath, true) == 0);
                            if (KeyValue.Value != null)
                                Printers.Remove(KeyValue.Key);
                            else
                            {
                                if (Access2API.PrinterOperations.DeletePrinterConnection(obj.ItemName))
                                    LogIt(string.Format(Access2API.Resources.ChangeLogStrings.GetString("DisconnectedPrinterByName"), obj.ItemName));
                                else
                                    LogError(Access2API.PrinterOperations.GetLastError());
                            }
                        }
                    }
                }
            }

            // Printers without a UNC path are skipped. Each connection is made with the user's
            // InstallAccount.
            foreach (JalteRix.LMP.Classes.PrinterObject drucker in Printers.Values)
            {
                if (!string.IsNullOrEmpty(drucker.UNCPath))
                {
                    if (Access2API.PrinterOperations.AddPrinterConnection(drucker.UNCPath, User.InstallAccount))
                        LogIt(string.Format(Access2API.Resources.ChangeLogStrings.GetString("ConnectedPrinterByName"), drucker.ItemName));
                    else
                        LogError(Access2API.PrinterOperations.GetLastError());
                }
            }

            // Set Default printer
            if (neuerstandardDrucker != null)
            {
                // The default is set by the name under which the connection appears locally,
                // looked up from ItemName, not by the UNC path.
                string _temp = Access2API.PrinterOperations.GetConnectedNetworkPrintername(neuerstandardDrucker.ItemName);

                if (Access2API.PrinterOperations.SetDefaultPrinter(_temp))
                    LogIt(string.Format(Access2API.Resources.ChangeLogStrings.GetString("SetPrinterAsDefaultByName"), neuerstandardDrucker.ItemName));
                else
                    LogError(Access2API.PrinterOperations.GetLastError());
            }
        }

        /// <summary>
        /// Writes the line to the console, then appends it to Protocol.txt in the current
        /// directory. Each file line is prefixed with a tab-separated timestamp in the "G" pattern
        /// of the "de" culture. The file is opened per call, and every exception is swallowed so
        /// that logging cannot break the caller.
        /// </summary>
        internal void LogIt(string LogString)
        {
            try
            {
                if (ErrorLogging == false)
                    return;

                System.Console.WriteLine(LogString);

                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(Environment.CurrentDirectory + "\\Protocol.txt", true, Encoding.UTF8))
                {
                    sw.WriteLine(DateTime.Now.ToString(
                        "G", new System.Globalization.CultureInfo("de")) + "\t" + LogString);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Logs only non-blank messages; a null result throws inside the try and is swallowed.
        /// </summary>
        internal void LogError(JalteRix.LMP.Common.FunctionResult Ex)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(Ex.ErrorMessage))
                    LogIt(Ex.ErrorMessage);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Logs only the exception message, without its stack trace.
        /// </summary>
        internal void LogError(Exception Ex)
        {
            try
            {
                LogIt(Ex.Message);
            }
            catch (Exception)
            {
            }
        }
    }
}
