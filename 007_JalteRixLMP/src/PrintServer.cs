/*
 * Public editable view of a Printserver record that adds a description, a NetBIOS name, IPv4 and
 * IPv6 addresses, the connection type, the FQDN share-name flag and modification details to the
 * base list item. The internal constructor resets every local field through ClearIt(false) and
 * then copies the record's values when the record is not null. The address properties move between
 * strings and IPAddress objects. Setting an address validates the text through CommonFunctions and
 * throws FormatException when it is rejected. SetModifier lets code in the same assembly record
 * who changed the server.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Common;
    using JalteRix.LMP.PSCmdLet;
    using System;
    using System.Net;

    public class PrintServer : ListItemPrintServer
    {
        private string _desc;
        private string _netbios;
        private string _id;
        private string _modifier;
        /// <summary>
        /// Internal rather than private, so code in the same assembly can read or replace the
        /// parsed IPv4 address directly, bypassing the validating setter.
        /// </summary>
        internal IPAddress _ip4;
        internal IPAddress _ip6;
        private bool _useFqdn;
        private ConnectType _connectType;
        private DateTime _modified;

        public string ID
        {
            get
            {
                return this._id;
            }
        }

        public string Description
        {
            get
            {
                return this._desc;
            }
            set
            {
                this._desc = value;
            }
        }

        public ConnectType ConnectWith
        {
            get
            {
                return this._connectType;
            }
            set
            {
                this._connectType = value;
            }
        }

        public string IPv4
        {
            get
            {
                // A missing address reads as an empty string, never null, so callers can print it
                // without a null check.
                if (this._ip4 == null)
                {
                    return string.Empty;
                }
                return this._ip4.ToString();
            }
            set
            {
                // Null, empty or whitespace-only input clears the address instead of failing; for
                // example, setting "  " makes the getter return "".
                if (string.IsNullOrWhiteSpace(value))
                {
                    this._ip4 = null;
                }
                else
                {
                    // The text is validated first and only then converted by
                    // GetComputerIPv4Address, so the stored object always comes from input that
                    // passed IsIPv4AddressValid.
                    if (CommonFunctions.IsIPv4AddressValid(value))
                    {
                        this._ip4 = CommonFunctions.GetComputerIPv4Address(value);
                        return;
                    }
                    // The message comes from the NoValidIPv4Address resource, with the rejected
                    // text inserted as argument 0; the stored address is left unchanged.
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
                // Same rules as IPv4: blank input clears, valid input is converted by
                // GetComputerIPv6Address, and anything else throws FormatException with the
                // NoValidIPv6Address message.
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

        public string NetBIOSName
        {
            get
            {
                return this._netbios;
            }
            set
            {
                this._netbios = value;
            }
        }

        public bool UseFQDNForShareName
        {
            get
            {
                return this._useFqdn;
            }
            set
            {
                this._useFqdn = value;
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

        public PrintServer()
        {
            this.ClearIt(false);
        }

        internal PrintServer(Printserver Server)
            : base(Server)
        {
            // False keeps the base state just built from Server and resets only this class's
            // fields.
            this.ClearIt(false);
            if (Server == null)
            {
                return;
            }
            this._id = Server.Identifier;
            this._desc = Server.Description;
            this._netbios = Server.NetbiosName;
            this._useFqdn = Server.UseFQDN4ShareName;
            // The already parsed IPAddress objects are taken over directly, so they do not pass
            // through the string setters again.
            this._ip4 = Server.IPv4Object;
            this._ip6 = Server.IPv6Object;
            this._connectType = Server.ConnectWith;
            this._modifier = Server.ModifiedBy;
            this._modified = Server.Modified;
        }

        /// <summary>
        /// Complete also calls Clear before these fields are reset; constructors pass false. The
        /// connection type defaults to IPv6AndIPv4.
        /// </summary>
        internal void ClearIt(bool Complete)
        {
            if (Complete)
            {
                this.Clear();
            }
            this._id = string.Empty;
            this._desc = string.Empty;
            this._netbios = string.Empty;
            this._useFqdn = false;
            this._ip4 = null;
            this._ip6 = null;
            this._connectType = ConnectType.IPv6AndIPv4;
            this._modifier = string.Empty;
            // Until a record supplies one, the modified time is the moment the object was reset.
            this._modified = DateTime.Now;
        }

        internal void SetModifier(string Name)
        {
            this._modifier = Name;
        }
    }
}
