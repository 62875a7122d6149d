using System;
using System.Text;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.PSCmdLet;
using System.Net;

namespace JalteRix.LMP
{
    public class ListItemUserAccount
    {
        #region Constructor
        /// <summary>
        /// Starts with empty strings so PowerShell output never shows null values for an item that
        /// was not filled in.
        /// </summary>
        public ListItemUserAccount()
        {
            Clear();
        }

        internal ListItemUserAccount(AccessAccount Account)
        {
            // Clearing before the null check means a null account gives an item with empty
            // strings, not nulls.
            Clear();
            if (Account == null)
            {
                return;
            }
            _name = Account.ItemName;
            _domain = Account.Domain;
            _user = Account.Username;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        /// <value>The domain.</value>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Clears this instance.
        /// </summary>
        internal void Clear()
        {
            _user = String.Empty;
            _name = String.Empty;
            _domain = string.Empty;
        }
        #endregion

        #region Private Members
        private string _name;
        private string _domain;
        private string _user;
        #endregion
    }

    public class ListItemComputer
    {
        #region Constructor
        public ListItemComputer()
        {
            Clear();
        }

        /// <summary>
        /// A null computer leaves every string empty and both addresses null.
        /// </summary>
        internal ListItemComputer(Classes.Computer ComputerClass)
        {
            // Clear runs first so that the early return on null still leaves initialized fields.
            Clear();
            if (ComputerClass == null)
            {
                return;
            }
            _name = ComputerClass.ItemName;
            _ip4 = ComputerClass.IPv4Object;
            _ip6 = ComputerClass.IPv6Object;
            _netbios = ComputerClass.NetbiosName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the Fully Qualified Domain Name.
        /// </summary>
        /// <value>The FQDN.</value>
        public string FQDN
        {
            get { return _name; }
            set { _name = value; }
        }
        
        /// <summary>
        /// Gets or sets the IPv4 address.
        /// </summary>
        /// <value>The IPv4 address.</value>
        public string IPv4
        {
            get 
            {
                // A null address is shown as an empty string, so callers never get null from this
                // property.
                if (_ip4 == null)
                    return String.Empty;
                else
                    return _ip4.ToString();
            }
            set 
            {
                // Null, empty or whitespace-only input clears the address rather than failing, so
                // the getter then returns an empty string.
                if (String.IsNullOrWhiteSpace(value))
                {
                    _ip4 = null;
                    return;
                }
                if (CommonFunctions.IsIPv4AddressValid(value))
                {
                    _ip4 = CommonFunctions.GetComputerIPv4Address(value);
                    return;
                }
                // Anything that is neither blank nor a valid IPv4 address throws, and the stored
                // address stays as it was.
                FormatException f = new FormatException(
                    String.Format(CmdLetHelper.CommonResources.GetString("NoValidIPv4Address"), value));
                throw f;
            }
        }

        /// <summary>
        /// Gets or sets the IPv6 address.
        /// </summary>
        /// <value>The IPv6 address.</value>
        public string IPv6
        {
            get
            {
                if (_ip6 == null)
                    return String.Empty;
                else
                    return _ip6.ToString();
            }
            set
            {
                // Blank input clears the address the same way the IPv4 setter does, so both
                // properties treat an empty string as "no address".
                if (String.IsNullOrWhiteSpace(value))
                {
                    _ip6 = null;
                    return;
                }
                if (CommonFunctions.IsIPv6AddressValid(value))
                {
                    _ip6 = CommonFunctions.GetComputerIPv6Address(value);
                    return;
                }
                // Invalid IPv6 text throws here and leaves the previous address in place.
                FormatException f = new FormatException(
                    String.Format(CmdLetHelper.CommonResources.GetString("NoValidIPv6Address"), value));
                throw f;
            }
        }

        /// <summary>
        /// Gets or sets the NetBIOS name.
        /// </summary>
        /// <value>The name of the net BIOS.</value>
        public string NetBIOSName
        {
            get { return _netbios; }
            set { _netbios = value; }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Clears this instance.
        /// </summary>
        internal void Clear()
        {
            _netbios = String.Empty;
            _name = String.Empty;
            _netbios = String.Empty;
            _ip4 = null;
            _ip6 = null;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// These are kept as IPAddress rather than text so code in the same assembly can use the
        /// parsed values directly.
        /// </summary>
        internal IPAddress _ip4;
        internal IPAddress _ip6;
        private string _netbios;
        private string _name;
        #endregion
    }

    public class ListItemPrinter
    {
        #region Constructor
        public ListItemPrinter()
        {
            Clear();
        }

        /// <summary>
        /// The printer name can only be set here, since PrinterName has no setter.
        /// </summary>
        public ListItemPrinter(PrinterObject Printer)
        {
            Clear();
            _desc = Printer.Description;
            _name = Printer.ItemName;
            _path = Printer.UNCPath;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the name of the printer.
        /// </summary>
        /// <value>The name of the printer.</value>
        public string PrinterName
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Gets or sets the UNC path.
        /// </summary>
        /// <value>The UNC path.</value>
        public string UNCPath
        {
            get { return _path; }
            set { _path = value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Clears this instance.
        /// </summary>
        private void Clear()
        {
            _name = String.Empty;
            _desc = String.Empty;
            _path = String.Empty;
        }
        #endregion

        #region Private Members
        private string _name;
        private string _desc;
        private string _path;
        #endregion
    }
}
