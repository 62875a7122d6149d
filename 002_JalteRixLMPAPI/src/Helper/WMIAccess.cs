using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;

namespace JalteRix.LMP.API.Helper
{
    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;
    using JalteRix.SharedComponents.ActiveDirectory;
    using JalteRix.SharedComponents.Security;

    /// <summary>
    /// Helper class to access with the Windows Managment Instrumentation (WMI)
    /// </summary>
    public class WMIAccess
    {
        /// <summary>
        /// The access account to be used to connect with an other machin than the local one
        /// </summary>
        private AccessAccount _Account;
        /// <summary>
        /// The connection scope of WMI
        /// </summary>
        private ManagementScope _ConnectedScope;
        /// <summary>
        /// Defines the currently connected server
        /// </summary>
        private string _ConnectedServer;
        /// <summary>
        /// /// The default connection domain 
        /// </summary>
        private string _Domain;
        /// <summary>
        ///  /// The default computer domain including the domain name
        /// </summary>
        private string _sFQDN;

        /// <summary>
        /// Indicates if one new driver was located while reading the printer information
        /// </summary>
        internal bool NewDriverLocated;

        /// <summary>
        /// The available drivers of the server
        /// </summary>
        private Dictionary<string, PrinterDriver> _Drivers;
        /// <summary>
        /// Gets or sets the available drivers by the server
        /// </summary>
        public Dictionary<string, PrinterDriver> AvailabelDrivers
        {
            // Lazily creates an empty dictionary so callers and ReadPrinters never see null.
            // Setting null resets it to empty on the next read.
            get
            {
                if (this._Drivers == null)
                    this._Drivers = new Dictionary<string, PrinterDriver>();
                return this._Drivers;
            }
            set { this._Drivers = value; }
        }

        /// <summary>
        /// Gets or sets the default connection domain 
        /// </summary>
        internal string ConnectedDomain
        {
            get { return this._Domain; }
            set { this._Domain = value; }
        }

        /// <summary>
        /// Gets or sets the default computer domain including the domain name
        /// </summary>
        internal string SavedFQDN
        {
            get { return this._sFQDN; }
            set { this._sFQDN = value; }
        }

        /// <summary>
        /// Connecto to the local machine
        /// </summary>
        /// <returns>Returns <b>true</b> if the connection was successfull, otherwise <b>false</b></returns>
        public bool ConnectLocalMachine()
        {
            // An empty computer name means this machine, and a null account means the current
            // process credentials.
            return this.ConnectComputer(string.Empty, null);
        }
        /// <summary>
        /// Connecto to the local machine with the given accessaccount
        /// </summary>
        /// <param name="Account">The accessaccount to be used to connect with</param>
        /// <returns>Returns <b>true</b> if the connection was successfull, otherwise <b>false</b></returns>
        internal bool ConnectLocalMachine(AccessAccount Account)
        {
            return this.ConnectComputer(string.Empty, Account);
        }
        /// <summary>
        /// Connects to the computer with the given name and with the given accessaccount
        /// </summary>
        /// <param name="Computer">The name of the computer to be accessed. *.* for the local machine</param>
        /// <param name="Account">The accessaccount to be used to connect with</param>
        /// <returns>Returns <b>true</b> if the connection was successfull, otherwise <b>false</b></returns>
        internal bool ConnectComputer(string Computer, AccessAccount Account)
        {
            // An empty or blank name connects to this machine by its machine name, which makes the
            // scope count as local where Path.Server is compared with MachineName.
            if (string.IsNullOrWhiteSpace(Computer))
                Computer = System.Environment.MachineName;

            // The account is stored as a copy for later per-object queries in
            // ReadPrinterPermissions. Passing null keeps any account stored by an earlier
            // connection.
            if (Account != null)
                this._Account = Account.Copy();

            ConnectionOptions Options = new ConnectionOptions();

            Options.Impersonation = ImpersonationLevel.Impersonate;
            // Credentials are only set when a user name is given. Otherwise WMI connects as the
            // calling process identity with impersonation.
            if (Account != null && !string.IsNullOrWhiteSpace(Account.Username))
            {
                // NTLMDOMAIN authority selects NTLM authentication against the account's domain.
                Options.Authority = "NTLMDOMAIN:" + Account.Domain;
                Options.Username = Account.Username;
                Options.SecurePassword = ConvertFunctions.ConvertStringToSecureString(ASSpellCheck.GetSpell(Account.Pwd));
            }

            ManagementPath NetworkPath = new ManagementPath();
            NetworkPath.Server = Computer;
            NetworkPath.NamespacePath = @"root\CIMV2";

            this._ConnectedScope = new ManagementScope(NetworkPath, Options);
            // Connect throws on failure, so this method returns true or throws and never returns
            // false.
            this._ConnectedScope.Connect();
            this._ConnectedServer = Computer;
            return true;
        }
        /// <summary>
        /// Connects to the computer with the given <see cref="Printserver"/> instance
        /// </summary>
        /// <param name="Printserver">The <see cref="Printserver"/> to connect with</param>
        /// <returns>Returns <b>true</b> if the connection was successfull, otherwise <b>false</b></returns>
        internal bool ConnectComputer(Printserver Printserver)
        {
            try
            {
                string sConnect = System.Environment.MachineName;
                if (Printserver != null)
                {
                    //Gets the name of the printserver
                    switch (Printserver.ConnectWith)
                    {
                        case ConnectType.FQDN:
                            sConnect = Printserver.FQDN;
                            break;
                        case ConnectType.IPv4:
                            sConnect = Printserver.IPv4String;
                            break;
                        case ConnectType.IPv6:
                            sConnect = Printserver.IPv6String;
                            break;
                        // Any connect type other than FQDN, IPv4 or IPv6 falls back to the NetBIOS
                        // name.
                        default:
                            sConnect = Printserver.NetbiosName;
                            break;
                    }
                    // Returns false only when Printserver is null. Connection errors propagate as
                    // exceptions.
                    if (this.ConnectComputer(sConnect, Printserver.AssignedAccount))
                        return true;
                }
            }
            catch (Exception) { throw; }
            return false;
        }
        /// <summary>
        /// Creates the given networkconnection
        /// </summary>
        /// <param name="Connection">The networkpath to be created</param>
        /// <returns>Returns an integer value holding the result of the operation. <b>0</b> if the printerconnetion was added successfully, <b>-1</b> if the process was not able to be executed</returns>
        internal int AddPrinterConnection(string Connection)
        {
            // Returns -1 when not connected. Otherwise it returns the WMI returnValue of
            // AddPrinterConnection, where 0 means success.
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return -1;

            ManagementClass PrintClass = new ManagementClass(this._ConnectedScope, new ManagementPath("Win32_Printer"), null);

            ManagementBaseObject iParams = PrintClass.GetMethodParameters("AddPrinterConnection");
            iParams.SetPropertyValue("Name", Connection);

            ManagementBaseObject outParams = PrintClass.InvokeMethod("AddPrinterConnection", iParams, null);
            string result = outParams.Properties["returnValue"].Value.ToString();
            return Convert.ToInt32(result);
        }
        /// <summary>
        /// Removes the printer with the given printername
        /// </summary>
        /// <param name="PrinterName">The name of the printer to be removed</param>
        /// <returns>Returns an integer value holding the result of the operation. <b>0</b> if the printer was removed successfully, <b>9999</b> if the printer with the given name was not found, <b>-1</b> if the process was not able to be executed</returns>
        internal int DeletePrinter(string PrinterName)
        {
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return -1;

            //Searches the printer with the given name
            SelectQuery selectQuery = new SelectQuery();
            //We must replace single backslashes to doublebackslashes due to a bug in wmi
            selectQuery.QueryString = "SELECT * FROM Win32_Printer WHERE Name = '" + PrinterName.Replace(@"\", @"\\").Replace("'", @"\'") + "'";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(this._ConnectedScope, selectQuery);
            ManagementObjectCollection queryCollection = searcher.Get();
            // 9999 marks "not found" and is distinct from -1, "not connected".
            if (queryCollection.Count == 0)
                return 9999; // Printer not found

            //Deletes the printer with the given printername
            foreach (ManagementObject PrintQueue in queryCollection)
            {
                // call the delete method
                PrintQueue.Delete();
                // Only the first matching queue is deleted. Name is unique per machine, so at most
                // one matches.
                return 0;
            }
            return 9999; // Printer not found
        }
        /// <summary>
        /// Gets the network printername the given localprintername is mapped to
        /// </summary>
        /// <param name="PrinterName">The local printername to check for</param>
        /// <returns>Returns the networkpath of the printer in case there is one mapped, else <b>string.Empty</b></returns>
        internal string GetNetworkPrintername(string PrinterName)
        {
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return string.Empty;
            //Searches the printer with the given name
            SelectQuery selectQuery = new SelectQuery();
            // LIKE with surrounding % matches any network connection whose name contains
            // PrinterName, and the first match is returned. WQL wildcard characters in PrinterName
            // are not escaped and act as wildcards.
            selectQuery.QueryString = "SELECT Name FROM Win32_Printer WHERE Name LIKE '%" + PrinterName.Replace(@"\", @"\\").Replace("'", @"\'") + "%' AND Network=1";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(this._ConnectedScope, selectQuery);
            ManagementObjectCollection queryCollection = searcher.Get();
            if (queryCollection.Count == 0)
                return string.Empty; // Printer not found

            //Returns the name of the first printer found
            foreach (ManagementObject PrintQueue in queryCollection)
            {
                // Retrieves the printername
                return PrintQueue.GetPropertyValue("Name").ToString();
            }
            return string.Empty; // Printer not found
        }
        /// <summary>
        /// Gets the available printerdrivers on the connected system
        /// </summary>
        /// <returns>Returns a dictionary with the collected drivers, with the drivername as key</returns>
        public Dictionary<string, LMP.Classes.PrinterDriver> GetPrinterDrivers()
        {
            Dictionary<string, LMP.Classes.PrinterDriver> DicSearchDrivers = new Dictionary<string, LMP.Classes.PrinterDriver>();

            ManagementObjectSearcher DriverSearcher = new ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT Name,SupportedPlatform FROM Win32_PrinterDriver"));
            DriverSearcher.Options.ReturnImmediately = true;
            DriverSearcher.Options.Rewindable = false;

            // A single instance is reused for every row, so each stored value must be a copy.
            // Storing oDrivers itself would leave every entry pointing at the last driver read.
            LMP.Classes.PrinterDriver oDrivers = new PrinterDriver();
            string DriverName;

            ManagementObjectCollection driverCollection = DriverSearcher.Get();
            if (driverCollection != null)
                foreach (ManagementObject Driver in driverCollection)
                {
                    // Win32_PrinterDriver names take the form "driver,version,environment". Only
                    // the part before the first comma is kept, so one driver installed for several
                    // platforms collapses to one key.
                    DriverName = Driver["Name"].ToString().Split(',')[0].Trim();
                    oDrivers.Clear();
                    oDrivers.DriverName = DriverName;
                    oDrivers.Is32BitDriver = String.Compare(Driver["SupportedPlatform"].ToString(), "Windows NT x86", true) == 0;
                    oDrivers.Is64BitDriver = String.Compare(Driver["SupportedPlatform"].ToString(), "Windows x64", true) == 0;
                    // The same driver appears once per platform. Later entries only OR in their
                    // 32/64-bit flags, so a driver installed for both ends with both flags set.
                    if (!DicSearchDrivers.ContainsKey(DriverName))
                        DicSearchDrivers.Add(DriverName, oDrivers.Copy());
                    else //Sets only the 32/64bit infos
                    {
                        DicSearchDrivers[DriverName].Is32BitDriver |= oDrivers.Is32BitDriver;
                        DicSearchDrivers[DriverName].Is64BitDriver |= oDrivers.Is64BitDriver;
                    }
                }
            return DicSearchDrivers;
        }
        /// <summary>
        /// Gets the available printers on the currently connected machine with all informations available.
        /// </summary>
        /// <param name="IncludeConnectedPrinter">If <b>true</b> all printer will be read, otherwise only the local printers and the printers connected to the local machine will be read</param>
        /// <param name="UseFQDN4ShareName">If <b>true</b> the FQDN of the connected machine will be used as sharepath prefix. Else the given printername will be used as prefix</param>
        /// <returns>Returns a dictionary with the collected printers. The printername is the key</returns>
        public Dictionary<string, LMP.Classes.PrinterObject> ReadPrinters(bool IncludeConnectedPrinter, bool UseFQDN4ShareName)
        {
            // Returns null, not an empty dictionary, when no connected scope exists, so callers
            // must tell "not connected" from "no printers".
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return null;

            Dictionary<string, LMP.Classes.PrinterObject> DicSearchPrinters = new Dictionary<string, LMP.Classes.PrinterObject>();

            string DriverName;

            // Without a usable FQDN the share prefix stays the name or address the scope was
            // connected with.
            string ServerName = this._ConnectedServer;
            ManagementObjectSearcher configSearcher = new ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT Name,Collate,Color,Duplex,PaperSize FROM Win32_PrinterConfiguration"));
            // ReturnImmediately with Rewindable false lets results stream forward once. Each
            // collection is therefore enumerated a single time.
            configSearcher.Options.ReturnImmediately = true;
            configSearcher.Options.Rewindable = false;

            ManagementObjectSearcher PrintSearcher = new ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT * FROM Win32_Printer"));
            PrintSearcher.Options.ReturnImmediately = true;
            PrintSearcher.Options.Rewindable = false;


            // With UseFQDN4ShareName a saved FQDN wins. Otherwise the name is built from
            // Win32_ComputerSystem, for example Name "PS01" with Domain "corp.local" gives
            // "PS01.corp.local". The domain is appended only if the name does not already contain
            // it.
            if (UseFQDN4ShareName)
            {
                if (String.IsNullOrWhiteSpace(this.SavedFQDN))
                {
                    ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT Name,Domain FROM Win32_ComputerSystem"));
                    objectSearcher.Options.ReturnImmediately = true;
                    objectSearcher.Options.Rewindable = false;

                    foreach (ManagementObject managementObject in objectSearcher.Get())
                    {
                        if (managementObject["Domain"] != null && !string.IsNullOrWhiteSpace(managementObject["Domain"].ToString()))
                            if (managementObject["Name"] != null && !string.IsNullOrWhiteSpace(managementObject["Name"].ToString()))
                            {
                                ServerName = managementObject["Name"].ToString();
                                if (!ServerName.Contains(managementObject["Domain"].ToString()))
                                    ServerName = ServerName + "." + managementObject["Domain"].ToString() as string;
                            }
                    }
                }
                else
                    ServerName = this.SavedFQDN;
            }
            // A single instance is reused for every queue, so Clear runs first and a copy is
            // stored. Without the copy all entries would share the last printer's data.
            PrinterObject oPrinter = new PrinterObject();
            bool Network;
            // SupportsColor is true only when the scope points at this machine, either as "." or
            // as the local machine name compared case-insensitively. Here it decides whether
            // unshared queues and network connections are read at all.
            bool SupportsColor = this._ConnectedScope.Path.Server == "." || String.Compare(this._ConnectedScope.Path.Server, System.Environment.MachineName, true) == 0;
            Dictionary<string, string> NewDrivers = new Dictionary<string, string>();
            ManagementObjectCollection printCollection = PrintSearcher.Get();
            if (printCollection != null)
                foreach (ManagementObject Print in printCollection)
                {
                    oPrinter.Clear();
                    // On a remote machine only queues that have a share name are taken. On the
                    // local machine every queue is taken.
                    if (SupportsColor || Print["ShareName"] != null)    // Are we on a spooler?? Or is the Print Shared
                    {
                        oPrinter.ItemName = Print.GetPropertyValue("Name").ToString();
                        if (Print["Comment"] != null)
                            oPrinter.Description = Print["Comment"].ToString();
                        //Check if the Printer is shared
                        if (Print["ShareName"] != null && !String.IsNullOrWhiteSpace(Print["ShareName"].ToString()))
                        {
                            // The UNC path prefers the server name WMI reports for the queue and
                            // otherwise uses ServerName. A leading "\\" is added when missing, so
                            // "srv\Q1" becomes "\\srv\Q1".
                            if (Print["ServerName"] != null && !String.IsNullOrWhiteSpace(Print["ServerName"].ToString()))
                                oPrinter.UNCPath = Print["ServerName"].ToString() + @"\" + Print["ShareName"].ToString();
                            else
                                oPrinter.UNCPath = ServerName + @"\" + Print["ShareName"].ToString();
                            //Print the name of the print-share for remote print servers
                            if (!oPrinter.UNCPath.StartsWith(@"\\"))
                                oPrinter.UNCPath = @"\\" + oPrinter.UNCPath;
                        }
                        //Checks the printer with the given name
                        UInt16 Status;
                        // Only values that parse as UInt16 are cast to the status enums. Missing
                        // or unparsable values keep whatever Clear left.
                        if (Print["ExtendedPrinterStatus"] != null && UInt16.TryParse(Print["ExtendedPrinterStatus"].ToString(), out Status))
                            oPrinter.PrinterState = (PrinterStatus)Status;
                        if (Print["Availability"] != null && UInt16.TryParse(Print["Availability"].ToString(), out Status))
                            oPrinter.PrinterAvailability = (PrinterAvailabilities)Status;
                        if (Print["Default"] != null && Boolean.TryParse(Print["Default"].ToString(), out Network))
                            oPrinter.IsDefaultPrinter = Network;
                        //Gets the printing capabilities
                        if (Print["Capabilities"] != null)
                            foreach (UInt16 PrinterCAPs in (UInt16[])Print["Capabilities"])
                                switch (PrinterCAPs)
                                {
                                    case (ushort)PrinterCapabilities.FeatureColor:
                                        oPrinter.FeatureColor = true;
                                        break;
                                    case (ushort)PrinterCapabilities.FeatureDuplex:
                                        oPrinter.FeatureDuplex = true;
                                        break;
                                    case (ushort)PrinterCapabilities.FeatureCollate:
                                        oPrinter.FeatureCollate = true;
                                        break;
                                    case (ushort)PrinterCapabilities.FeatureStapling:
                                        oPrinter.FeatureStapling = true;
                                        break;
                                    case (ushort)PrinterCapabilities.FeaturePunch:
                                        oPrinter.FeaturePunch = true;
                                        break;
                                    case (ushort)PrinterCapabilities.FeatureCover:
                                        oPrinter.FeatureCover = true;
                                        break;
                                    case (ushort)PrinterCapabilities.FeatureBind:
                                        oPrinter.FeatureBind = true;
                                        break;
                                    default: break;
                                }
                        //Checks if the network flag is set
                        Boolean.TryParse(Print.GetPropertyValue("Network").ToString(), out Network);

                        // Network connections are skipped on the local machine unless
                        // IncludeConnectedPrinter is set. On a remote machine they are always
                        // kept.
                        if (!Network || !SupportsColor || IncludeConnectedPrinter)
                        {
                            oPrinter.IsLocal = !Network;
                            if (Print["DriverName"] != null)
                            {
                                DriverName = Print["DriverName"].ToString();
                                // Splits the driver name at its first space after leading blanks.
                                // For "HP Universal Printing PCL 6" the manufacturer is "HP" and
                                // the model is "Universal Printing PCL 6". A name without a space
                                // leaves both unset.
                                int index = DriverName.TrimStart().IndexOf(" ");
                                if (index > 0)
                                {
                                    oPrinter.Manufacturer = DriverName.TrimStart().Substring(0, index).Trim();
                                    oPrinter.ModelName = DriverName.TrimStart().Substring(index).Trim();
                                }
                                //Setting the driver instance if the driver is already located during the existing driverscan
                                if (!this.AvailabelDrivers.ContainsKey(Print["DriverName"].ToString()))
                                    if (NewDrivers.ContainsKey(Print["DriverName"].ToString()))
                                        NewDrivers[Print["DriverName"].ToString()] += "µ" + oPrinter.ItemName;
                                    else
                                        NewDrivers.Add(Print["DriverName"].ToString(), oPrinter.ItemName);
                                else
                                    oPrinter.Driver = this.AvailabelDrivers[Print["DriverName"].ToString()].Copy();
                            }
                            //Sets the firstimport to now
                            oPrinter.FirstImport = DateTime.Now;
                            // Printer names are the dictionary key, and a repeated name makes Add
                            // throw.
                            DicSearchPrinters.Add(oPrinter.ItemName, oPrinter.Copy());
                        }
                    }
                }
            ManagementObjectCollection configCollection = configSearcher.Get();
            if (configCollection != null)
                foreach (ManagementObject Config in configCollection)
                {
                    // The configuration pass runs after the printer pass, so its Color, Duplex and
                    // Collate values overwrite the flags set from Capabilities. Configurations
                    // whose name matches no collected printer are ignored.
                    if (DicSearchPrinters.ContainsKey(Config.GetPropertyValue("Name").ToString()))
                    {
                        //Printer was found
                        oPrinter = DicSearchPrinters[Config.GetPropertyValue("Name").ToString()];
                        if (Config.GetPropertyValue("PaperSize") != null)
                        {
                            if (oPrinter.SupportedPaperFormats == null) oPrinter.SupportedPaperFormats = new Dictionary<string, string>();
                            // The key is the paper size with its spaces removed, for example "A4
                            // Small" gives "A4Small", and the value keeps the original text. Add
                            // throws if the same key occurs twice for one printer.
                            oPrinter.SupportedPaperFormats.Add(Config.GetPropertyValue("PaperSize").ToString().Replace(" ", string.Empty), Config.GetPropertyValue("PaperSize").ToString());
                        }
                        int PrinterSetting;
                        if (Config.GetPropertyValue("Color") != null && int.TryParse(Config.GetPropertyValue("Color").ToString(), out PrinterSetting))
                        {
                            // In Win32_PrinterConfiguration, Color 2 means color and 1 means
                            // monochrome, so any value other than 2 clears FeatureColor.
                            if (PrinterSetting == 2)
                                oPrinter.FeatureColor = true;
                            else
                                oPrinter.FeatureColor = false;
                        }
                        if (Config.GetPropertyValue("Duplex") != null && Boolean.TryParse(Config.GetPropertyValue("Duplex").ToString(), out Network))
                            oPrinter.FeatureDuplex = Network;
                        if (Config.GetPropertyValue("Collate") != null && Boolean.TryParse(Config.GetPropertyValue("Collate").ToString(), out Network))
                            oPrinter.FeatureCollate = Network;
                    }
                }
            //Checks for new drivers
            if (NewDrivers.Count > 0)
            {
                // The full driver scan only runs when at least one printer referenced an unknown
                // driver, which avoids a second WMI query in the common case.
                Dictionary<string, PrinterDriver> DriverCollection = this.GetPrinterDrivers();
                if (DriverCollection != null)
                    foreach (PrinterDriver Driver in DriverCollection.Values)
                        if (NewDrivers.ContainsKey(Driver.DriverName))
                        {
                            this.NewDriverLocated = true;
                            // The driver is only added when NewDrivers holds it, and NewDrivers
                            // only holds names that were absent from AvailabelDrivers, so this Add
                            // does not meet an existing key.
                            this.AvailabelDrivers.Add(Driver.DriverName, Driver.Copy());
                            // Splits the 'µ'-joined list written during the printer pass back into
                            // printer names. Every name here was added to DicSearchPrinters in
                            // that pass, so the indexer finds it.
                            string[] printers = NewDrivers[Driver.DriverName].Split('µ');
                            foreach (string itm in printers)
                                DicSearchPrinters[itm].Driver = Driver.Copy();
                        }
            }
            return DicSearchPrinters;
        }
        /// <summary>
        /// Gets the security descriptor of the given printer in SDDL format
        /// </summary>
        /// <param name="Printer">The given printer</param>
        /// <returns>Returns the security descriptor as SDDL string, or <b>string.Empty</b> if it could not be read</returns>
        private string GetSDDL(ManagementObject Printer)
        {
            string Rights;
            try
            {
                Rights = string.Empty;
                ManagementBaseObject descriptor = null;
                // GetSecurityDescriptor returns an out-parameter object. The
                // Win32_SecurityDescriptor sits in its "Descriptor" property.
                ManagementBaseObject sd1 = Printer.InvokeMethod("GetSecurityDescriptor", null, null);

                foreach (PropertyData PrintRoom in sd1.Properties)
                {
                    if (PrintRoom.Value != null && PrintRoom.Name == "Descriptor")
                    {
                        descriptor = (ManagementBaseObject)PrintRoom.Value;
                        break;
                    }
                }

                if (descriptor != null)
                {
                    // This helper class is created without a scope, so it binds to the local
                    // machine. It only converts the descriptor already read and needs no access to
                    // the remote host.
                    ManagementClass securityDescriptorClass =
                        new ManagementClass("Win32_SecurityDescriptorHelper");
                    securityDescriptorClass.Get();
                    ManagementBaseObject sddlParams =
                        securityDescriptorClass.GetMethodParameters("Win32SDToSDDL");
                    sddlParams.Properties["Descriptor"].Value = descriptor;
                    ManagementBaseObject sdll =
                        securityDescriptorClass.InvokeMethod("Win32SDToSDDL", sddlParams, null);

                    foreach (PropertyData PrintRoom in sdll.Properties)
                        if (PrintRoom.Value != null && PrintRoom.Name.ToUpper() == "SDDL")
                            Rights = PrintRoom.Value.ToString();
                }
                return Rights;
            }
            catch (Exception)
            {
                // Any failure reading or converting the descriptor yields string.Empty, which
                // ReadPrinterPermissions treats as "no rights".
                return string.Empty;
            }
        }
        /// <summary>
        /// Sends a test page to the printer with the printer with the given name
        /// </summary>
        /// <param name="PrinterName">The name of the printer to print the testpage</param>
        /// <returns>returns <b>true</b> if successful, otherwise <b>false</b></returns>
        public bool PrintTestPage(string PrinterName)
        {
            // This query matches on DeviceID rather than Name, with the same escaping as the other
            // queries.
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_Printer WHERE DeviceID='" + PrinterName.Replace(@"\", @"\\").Replace("'", @"\'") + "'");
            ManagementObjectSearcher search =
               new ManagementObjectSearcher(this._ConnectedScope, query);
            //We need to make the query synchronous
            search.Options.ReturnImmediately = true;
            search.Options.Rewindable = false;

            try
            {
                // Only the first matching printer gets a test page. Zero from PrintTestPage means
                // success, and no match returns false.
                foreach (ManagementObject printer in search.Get())
                    return (System.Convert.ToUInt32(printer.InvokeMethod("PrintTestPage", null)) == 0);
            }
            catch (Exception) { throw; }
            return false;
        }
        /// <summary>
        /// Gets all available printerpermissions of all printer on the currently connected machine 
        /// </summary>
        /// <returns>Returns a dictionary with all found printerpermissions of all printer, with the printername as key</returns>
        internal Dictionary<string, List<ADObject>> ReadPrinterPermissions()
        {
            try
            {
                if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                    return null;

                Dictionary<string, List<ADObject>> DicSearch = new Dictionary<string, List<ADObject>>();

                string PrinterName;
                string Rights;
                ADDomain domain = null;
                ADPrintQueue adpq = null;
                // The domain is reset so a previous connection's domain is not reused when the
                // machine reports none.
                this.ConnectedDomain = string.Empty;
                ManagementObjectSearcher objectSearcher = new
                   ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT Name,Domain FROM Win32_ComputerSystem"));
                objectSearcher.Options.ReturnImmediately = true;
                objectSearcher.Options.Rewindable = false;

                // If several rows come back, the last non-empty domain wins. With no domain,
                // domain stays null and every printer gets an empty list.
                foreach (ManagementObject managementObject in objectSearcher.Get())
                {
                    if (managementObject["Domain"] != null && !String.IsNullOrWhiteSpace(managementObject["Domain"].ToString()))
                    {
                        this.ConnectedDomain = managementObject["Domain"].ToString();
                        domain = ADDomain.GetDomain(this.ConnectedDomain);
                    }
                }

                ManagementObjectSearcher PrintSearcher = new
                   ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT * FROM Win32_Printer"));
                PrintSearcher.Options.ReturnImmediately = true;
                PrintSearcher.Options.Rewindable = false;
                Dictionary<string, ADObject> LoadedValues = new Dictionary<string, ADObject>();
                foreach (ManagementObject Print in PrintSearcher.Get())
                {
                    // If we have used an access account for the connection we need to setting the account for executing the 'descripor query
                    if (this._Account != null && !string.IsNullOrWhiteSpace(_Account.Username))
                    {
                        Print.Scope.Options.Impersonation = ImpersonationLevel.Impersonate;
                        Print.Scope.Options.Authority = "NTLMDOMAIN:" + this._Account.Domain;
                        Print.Scope.Options.Username = this._Account.Username;
                        Print.Scope.Options.SecurePassword = ConvertFunctions.ConvertStringToSecureString(ASSpellCheck.GetSpell(this._Account.Pwd));
                    }

                    // LoadedValues is cleared for every printer, so a printer without readable
                    // rights gets an empty list and not the previous printer's entries.
                    LoadedValues.Clear();
                    try
                    {
                        PrinterName = Print.GetPropertyValue("Name").ToString();
                        Rights = this.GetSDDL(Print);
                    }
                    catch (Exception) { continue; }
                    if (!string.IsNullOrWhiteSpace(Rights) && domain != null)
                    {
                        adpq = ADPrintQueue.GetPrintQueue(Rights, domain);
                        if (adpq != null)
                            LoadedValues = adpq.GetAccessList(PrinterAccessMask.Print);
                    }
                    // A repeated printer name overwrites the earlier entry instead of throwing.
                    if (LoadedValues != null)
                        if (DicSearch.ContainsKey(PrinterName))
                            DicSearch[PrinterName] = LoadedValues.Values.ToList<ADObject>().ToList();
                        else
                            DicSearch.Add(PrinterName, LoadedValues.Values.ToList<ADObject>().ToList());
                }
                return DicSearch;
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Gets the printers availablities and possibly occured monitoring from all available priners on the currently connected machine
        /// </summary>
        /// <returns>Returns a dictionary with the found availabilities and monitorings. The printername is the key</returns>
        internal Dictionary<string, LMP.Classes.PrinterMonitoring> ReadPrintersAvailabilitiesAndErrorStates()
        {
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return null;

            Dictionary<string, LMP.Classes.PrinterMonitoring> DicSearchPrinters = new Dictionary<string, LMP.Classes.PrinterMonitoring>();

            ManagementObjectSearcher PrintSearcher = new ManagementObjectSearcher(this._ConnectedScope, new ObjectQuery("SELECT Name,Availability,DetectedErrorState,ExtendedPrinterStatus,ErrorInformation,Network,ShareName FROM Win32_Printer"));
            PrintSearcher.Options.ReturnImmediately = true;
            PrintSearcher.Options.Rewindable = false;

            LMP.Classes.PrinterMonitoring oPrinter = new PrinterMonitoring();
            bool Network;
            // Same locality test as in ReadPrinters. Locally only non-network queues are reported,
            // and remotely only shared queues are reported.
            bool SupportsColor = this._ConnectedScope.Path.Server == "." || String.Compare(this._ConnectedScope.Path.Server, System.Environment.MachineName, true) == 0;
            UInt16 Status;
            foreach (ManagementObject Print in PrintSearcher.Get())
            {
                oPrinter.Clear();
                if (SupportsColor || Print["ShareName"] != null)    // Are we on a spooler?? Or is the Print Shared
                {
                    //Checks if the network flag is set
                    Boolean.TryParse(Print.GetPropertyValue("Network").ToString(), out Network);

                    if (!Network || !SupportsColor)
                    {
                        oPrinter.PrinterName = Print.GetPropertyValue("Name").ToString();
                        if (Print["ExtendedPrinterStatus"] != null && UInt16.TryParse(Print["ExtendedPrinterStatus"].ToString(), out Status))
                            oPrinter.PrinterState = (PrinterStatus)Status;
                        if (Print["Availability"] != null && UInt16.TryParse(Print["Availability"].ToString(), out Status))
                            oPrinter.Availability = (PrinterAvailabilities)Status;
                        if (Print["DetectedErrorState"] != null && UInt16.TryParse(Print["DetectedErrorState"].ToString(), out Status))
                            oPrinter.ErrorState = (PrinterErrorStatus)Status;
                        // Multiple error lines are joined with newlines and no leading separator.
                        // This assumes Clear leaves ErrorDescription as a non-null empty string.
                        if (Print["ErrorInformation"] != null)
                            foreach (string infoline in (string[])Print["ErrorInformation"])
                            {
                                if (oPrinter.ErrorDescription.Length > 0) oPrinter.ErrorDescription += Environment.NewLine;
                                oPrinter.ErrorDescription += infoline;
                            }
                        // A copy is stored because oPrinter is reused for the next queue. A
                        // repeated printer name makes Add throw.
                        DicSearchPrinters.Add(oPrinter.PrinterName, oPrinter.Copy());
                    }
                }
            }
            return DicSearchPrinters;
        }
        /// <summary>
        /// Renames the printer with the given printername
        /// </summary>
        /// <param name="PrinterName">The printer to be renamed</param>
        /// <param name="NewName">The new printername to use</param>
        /// <returns>Returns an integer value holding the result of the operation. <b>0</b> if the printer was renamed successfully, <b>9999</b> if the printer with the given name was not found, <b>-1</b> if the process was not able to be executed</returns>
        internal int RenamePrinter(string PrinterName, string NewName)
        {
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return -1;

            //Searches the printer with the given name
            SelectQuery selectQuery = new SelectQuery();
            //We must replace single backslashes to doublebackslashes due to a bug in wmi
            selectQuery.QueryString = "SELECT * FROM Win32_Printer WHERE Name = '" + PrinterName.Replace(@"\", @"\\").Replace("'", @"\'") + "'";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(this._ConnectedScope, selectQuery);
            ManagementObjectCollection queryCollection = searcher.Get();
            if (queryCollection.Count == 0)
                return 9999; // Printer not found

            //Renames the printer with the given printername
            foreach (ManagementObject PrintQueue in queryCollection)
            {
                // call the rename method
                object MethodResult = PrintQueue.InvokeMethod("RenamePrinter", new object[] { NewName });
                int Result = System.Convert.ToInt32(MethodResult);
                return Result;
            }
            // This line is reached only if the collection is empty on enumeration after Count
            // reported items.
            return -1; // Printer not found
        }
        /// <summary>
        /// Sets the printer with the given name as windows default printer
        /// </summary>
        /// <param name="PrinterName">The name of the printer to be setted as default printer</param>
        /// <returns>Returns an integer value holding the result of the operation. <b>0</b> if the printer was set as default successfully, <b>9999</b> if the printer with the given name was not found, <b>-1</b> if the process was not able to be executed</returns>
        internal int SetDefaultPrinter(string PrinterName)
        {
            if (this._ConnectedScope == null || !this._ConnectedScope.IsConnected)
                return -1;

            //Searches the printer with the given name
            SelectQuery selectQuery = new SelectQuery("SELECT * FROM Win32_Printer WHERE Name = '" + PrinterName.Replace(@"\", @"\\").Replace("'", @"\'") + "'");
            //We must replace single backslashes to doublebackslashes due to a bug in wmi

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(this._ConnectedScope, selectQuery);
            ManagementObjectCollection queryCollection = searcher.Get();
            if (queryCollection.Count == 0)
                return 9999; // Printer not found

            //Sets the default printer with the given printername
            foreach (ManagementObject PrintQueue in queryCollection)
            {
                // call the set default method
                object MethodResult = PrintQueue.InvokeMethod("SetDefaultPrinter", new object[] { PrinterName });
                int Result = System.Convert.ToInt32(MethodResult);
                return Result;
            }
            return -1; // Printer not found
        }
    }
}
