/*
 * Public editable view of a PrinterObject that exposes identity, location, model data, network
 * addresses, feature flags, driver, state and availability. It can also send requests to the
 * server through an APIAccess session. The public PrinterObject constructor resets every field
 * through Clear and then copies the source values, building a fresh PrinterDriver from the source
 * driver. FQDN and URL are not copied from the source, so they stay empty until set. PrintTestPage
 * looks up the owning print server by the stored server identifier and prints by the base
 * PrinterName. ShowPermissions lists the names of the AD groups returned for the printer
 * identifier. Both methods get a session from CmdLetHelper, report failures through
 * CmdLetHelper.WriteError, and dispose the session in a finally block.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.API;
    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;
    using JalteRix.LMP.PSCmdLet;
    using System;
    using System.Collections.Generic;
    using System.Net;

    public class Printer : ListItemPrinter
    {
        private PrinterDriver _driver;
        private string _fqdn;
        private string _modifier;
        private string _srvname;
        private string _url;
        private string _modelnumber;
        private string _model;
        private string _path;
        private string _id;
        private string _manu;
        private string _faxnumber;
        private DateTime _modified;
        private bool _color;
        private bool _copy;
        private bool _collate;
        private bool _scanner;
        private bool _punch;
        private bool _duplex;
        private bool _bind;
        private bool _stapling;
        private bool _fax;
        private bool _cover;
        private bool _removed;
        private PrinterStatus _state;
        private PrinterAvailabilities _avail;
        /// <summary>
        /// The parsed addresses are internal so code in the same assembly can read or set them
        /// without the string conversion done by IPv4 and IPv6.
        /// </summary>
        internal IPAddress _ip4;
        internal IPAddress _ip6;
        /// <summary>
        /// Identifier of the owning print server, which PrintTestPage uses to fetch the Printserver
        /// record.
        /// </summary>
        internal string _psid;

        public string ID
        {
            get
            {
                return this._id;
            }
        }

        public string PrinterServerName
        {
            get
            {
                return this._srvname;
            }
        }

        public string InfrastructurePath
        {
            get
            {
                return this._path;
            }
        }

        public string Manufacturer
        {
            get
            {
                return this._manu;
            }
            set
            {
                this._manu = value;
            }
        }

        public string ModelName
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
            }
        }

        public string ModelNumber
        {
            get
            {
                return this._modelnumber;
            }
            set
            {
                this._modelnumber = value;
            }
        }

        public string FaxNumber
        {
            get
            {
                return this._faxnumber;
            }
            set
            {
                this._faxnumber = value;
            }
        }

        public string FQDN
        {
            get
            {
                return this._fqdn;
            }
            set
            {
                this._fqdn = value;
            }
        }

        public string URL
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }

        public string IPv4
        {
            get
            {
                // An unset address is returned as an empty string rather than null.
                if (this._ip4 == null)
                {
                    return string.Empty;
                }
                return this._ip4.ToString();
            }
            set
            {
                // Blank or whitespace input clears the address; for example, assigning "" sets the
                // field to null and the getter then returns "".
                if (string.IsNullOrWhiteSpace(value))
                {
                    this._ip4 = null;
                }
                else
                {
                    // Only text accepted by IsIPv4AddressValid is converted and stored; any other
                    // text throws FormatException and keeps the old address.
                    if (CommonFunctions.IsIPv4AddressValid(value))
                    {
                        this._ip4 = CommonFunctions.GetComputerIPv4Address(value);
                        return;
                    }
                    FormatException ex = new FormatException(string.Format(CmdLetHelper.CommonResources.GetString("NoValidIPv4Address"), value));
                    throw ex;
                }
            }
        }

        public string IPv6
        {
            get
            {
                if (this._ip6 == null)
                {
                    return string.Empty;
                }
                return this._ip6.ToString();
            }
            set
            {
                // Mirrors IPv4, using the IPv6 validator, converter and NoValidIPv6Address
                // resource message.
                if (string.IsNullOrWhiteSpace(value))
                {
                    this._ip6 = null;
                }
                else
                {
                    if (CommonFunctions.IsIPv6AddressValid(value))
                    {
                        this._ip6 = CommonFunctions.GetComputerIPv6Address(value);
                        return;
                    }
                    FormatException ex = new FormatException(string.Format(CmdLetHelper.CommonResources.GetString("NoValidIPv6Address"), value));
                    throw ex;
                }
            }
        }

        public bool Color
        {
            get
            {
                return this._color;
            }
            set
            {
                this._color = value;
            }
        }

        public bool Duplex
        {
            get
            {
                return this._duplex;
            }
            set
            {
                this._duplex = value;
            }
        }

        public bool Collation
        {
            get
            {
                return this._collate;
            }
            set
            {
                this._collate = value;
            }
        }

        public bool Copies
        {
            get
            {
                return this._copy;
            }
            set
            {
                this._copy = value;
            }
        }

        public bool Scanner
        {
            get
            {
                return this._scanner;
            }
            set
            {
                this._scanner = value;
            }
        }

        public bool Fax
        {
            get
            {
                return this._fax;
            }
            set
            {
                this._fax = value;
            }
        }

        public bool Punch
        {
            get
            {
                return this._punch;
            }
            set
            {
                this._punch = value;
            }
        }

        public bool Stapling
        {
            get
            {
                return this._stapling;
            }
            set
            {
                this._stapling = value;
            }
        }

        public bool Bind
        {
            get
            {
                return this._bind;
            }
            set
            {
                this._bind = value;
            }
        }

        public bool Cover
        {
            get
            {
                return this._cover;
            }
            set
            {
                this._cover = value;
            }
        }

        public bool IsRemoved
        {
            get
            {
                return this._removed;
            }
        }

        public PrinterDriver Driver
        {
            get
            {
                return this._driver;
            }
        }

        public string LastModified
        {
            get
            {
                return this._modified.ToString("G");
            }
        }

        public string LastModifiedBy
        {
            get
            {
                return this._modifier;
            }
        }

        public PrinterStatus State
        {
            get
            {
                return this._state;
            }
        }

        public PrinterAvailabilities Available
        {
            get
            {
                return this._avail;
            }
        }

        public Printer()
        {
            // Gives a printer with no data, an empty driver, NotRegistered state and NotAvailable
            // availability.
            this.Clear();
        }

        public Printer(PrinterObject PrinterObj)
            : base(PrinterObj)
        {
            // Everything is reset first, so any value the source does not supply, such as FQDN and
            // URL, keeps its empty default.
            this.Clear();
            this._id = PrinterObj.Identifier;
            this._path = PrinterObj.InfrastructurePath;
            this._psid = PrinterObj.PrintserverIdentifier;
            this._srvname = PrinterObj.PrintserverName;
            this._bind = PrinterObj.FeatureBind;
            this._collate = PrinterObj.FeatureCollate;
            this._color = PrinterObj.FeatureColor;
            this._copy = PrinterObj.FeatureCopy;
            this._cover = PrinterObj.FeatureCover;
            this._duplex = PrinterObj.FeatureDuplex;
            this._fax = PrinterObj.FeatureFax;
            this._punch = PrinterObj.FeaturePunch;
            this._scanner = PrinterObj.FeatureScanner;
            this._stapling = PrinterObj.FeatureStapling;
            this._removed = PrinterObj.IsRemoved;
            this._manu = PrinterObj.Manufacturer;
            this._model = PrinterObj.ModelName;
            this._modelnumber = PrinterObj.ModelNumber;
            this._faxnumber = PrinterObj.FaxNumber;
            this._ip4 = PrinterObj.IPv4;
            this._ip6 = PrinterObj.IPv6;
            this._modified = PrinterObj.Modified;
            this._modifier = PrinterObj.ModifiedBy;
            this._state = PrinterObj.PrinterState;
            this._avail = PrinterObj.PrinterAvailability;
            // When the source has no driver, the empty driver from Clear stays in place, so Driver
            // is never null after construction.
            if (PrinterObj.Driver != null)
            {
                // A new PrinterDriver is built from the source driver's name and bitness flags, so
                // the driver object this printer exposes is separate from the source's.
                this._driver = new PrinterDriver(PrinterObj.Driver.DriverName, PrinterObj.Driver.Is32BitDriver, PrinterObj.Driver.Is64BitDriver);
            }
        }

        private void Clear()
        {
            // An empty name with both bitness flags false is the placeholder driver.
            this._driver = new PrinterDriver(string.Empty, false, false);
            this._modified = DateTime.Now;
            this._id = string.Empty;
            this._srvname = string.Empty;
            this._path = string.Empty;
            this._modifier = string.Empty;
            this._manu = string.Empty;
            this._model = string.Empty;
            this._modelnumber = string.Empty;
            this._faxnumber = string.Empty;
            this._fqdn = string.Empty;
            this._url = string.Empty;
            this._ip4 = null;
            this._ip6 = null;
            this._bind = false;
            this._collate = false;
            this._color = false;
            this._copy = false;
            this._cover = false;
            this._duplex = false;
            this._fax = false;
            this._punch = false;
            this._scanner = false;
            this._stapling = false;
            this._removed = false;
            // Defaults describe an unregistered, unavailable printer until a source object says
            // otherwise.
            this._avail = PrinterAvailabilities.NotAvailable;
            this._state = PrinterStatus.NotRegistered;
        }

        /// <summary>
        /// Returns true only when the API reports that the test page was printed. It returns false
        /// when no API session could be obtained or when the print call fails, and in the failure
        /// case the API's last error is written first.
        /// </summary>
        public bool PrintTestPage()
        {
            APIAccess aPIAccess = null;
            bool flag;
            try
            {
                // GetApiAccess may return null, in which case no work is done and the method falls
                // through to return false.
                aPIAccess = CmdLetHelper.GetApiAccess();
                if (aPIAccess != null)
                {
                    // The server record is fetched by the stored _psid, because the print call
                    // needs the Printserver object and not just its name.
                    Printserver item = aPIAccess.PrintserverOperations.GetPrintserver(this._psid);
                    if (item == null)
                    {
                        CmdLetHelper.WriteError(aPIAccess.PrintserverOperations.GetLastError());
                    }
                    // The printer is addressed by the base class's PrinterName on the fetched
                    // server.
                    bool flag1 = aPIAccess.PrinterOperations.PrintTestPage(item, base.PrinterName);
                    if (flag1)
                    {
                        flag = true;
                        return flag;
                    }
                    // Reached only when printing failed; the API's own error text is forwarded
                    // before returning false.
                    CmdLetHelper.WriteError(aPIAccess.PrinterOperations.GetLastError());
                }
            }
            finally
            {
                // The session is disposed on every path, including the early return true and any
                // exception thrown inside the try block.
                if (aPIAccess != null)
                {
                    aPIAccess.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the ItemName of each AD group the API reports for this printer, in the order the
        /// API returns them. The result is null when no session could be obtained or when the API
        /// returns no list, in which case its last error is written. An empty group list gives an
        /// empty result, not null.
        /// </summary>
        public List<string> ShowPermissions()
        {
            APIAccess aPIAccess = null;
            List<string> strs;
            try
            {
                aPIAccess = CmdLetHelper.GetApiAccess();
                if (aPIAccess != null)
                {
                    // The lookup uses the printer's own identifier, unlike PrintTestPage, which
                    // goes through the print server.
                    List<ADGroup> printerPermissions = aPIAccess.PrinterOperations.GetPrinterPermissions(this._id);
                    if (printerPermissions == null)
                    {
                        CmdLetHelper.WriteError(aPIAccess.PrinterOperations.GetLastError());
                    }
                    else
                    {
                        List<string> strs1 = new List<string>();
                        foreach (ADGroup permission in printerPermissions)
                        {
                            strs1.Add(permission.ItemName);
                        }
                        strs = strs1;
                        return strs;
                    }
                }
            }
            finally
            {
                if (aPIAccess != null)
                {
                    aPIAccess.Dispose();
                }
            }
            // Reached when there was no session or the permission lookup failed; callers must
            // handle null.
            return null;
        }
    }
}
