/*
 * Models a print server as a serializable item with network names and addresses, an access
 * account, a connection type, a parent identifier and printer IDs. Clear sets working defaults,
 * while Clear4Update nulls most values so FillEmptyProperties can treat null or blank members as
 * not supplied and take them from a filled object. ReadFromXml loads one server from an XML
 * element that must carry every child element it reads. A private flag records whether IsFolder
 * was assigned, so a false set on purpose survives filling.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Net;
using System.Xml;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
    [DataContract]
    public class Printserver : BaseObjectClass
    {
        /// <summary>
        /// This field has no DataMember attribute, so printer IDs are not part of the data
        /// contract; the getter rebuilds the list whenever this field is null.
        /// </summary>
        private List<string> _printerIDs = new List<string>();

        private string _Netbios;
        private string _ParentIdentifier;
        private string _AccID;
        private string _FQDN;

        /// <summary>
        /// The strings keep the text form of the addresses and the IPAddress members hold parsed
        /// values; ReadFromXml sets an object only when its string passes the validity check.
        /// </summary>
        [DataMember]
        public string IPv4String;
        [DataMember]
        public string IPv6String;

        private System.Net.IPAddress _IPv4Obj;
        private System.Net.IPAddress _IPv6Obj;
        private bool _Online;
        private bool _IsFolder;
        /// <summary>
        /// Set to true by every run of the IsFolder setter and reset only in Clear and
        /// Clear4Update; FillEmptyProperties copies IsFolder only while this is false.
        /// </summary>
        private bool _FolderInit;
        private bool _UseFQDN;
        private AccessAccount _Account;
        private JalteRix.LMP.Common.ConnectType _conType;

        public List<string> PrinterIDs
        {
            get 
            {
                if (_printerIDs == null)
                {
                    _printerIDs = new List<string>();
                }
                return _printerIDs; 
            }
            set { _printerIDs = value; }
        }

        [DataMember]
        public string AccountID
        {
            get { return _AccID; }
            set { _AccID = value; }
        }

        /// <summary>
        /// Gets or sets the account with which the connection is to be built
        /// </summary>
        /// <value>Returns Nothing if no account is set</value>
        [DataMember]
        public AccessAccount AssignedAccount
        {
            get { return _Account; }
            set { _Account = value; }
        }

        [DataMember]
        public JalteRix.LMP.Common.ConnectType ConnectWith
        {
            get { return _conType; }
            set { _conType = value; }
        }

        [DataMember]
        public bool IsOnline
        {
            get { return this._Online; }
            set { this._Online = value; }
        }

        [DataMember]
        public bool IsFolder
        {
            get { return _IsFolder; }
            set { _IsFolder = value; _FolderInit = true; }
        }

        [DataMember]
        public System.Net.IPAddress IPv4Object
        {
            get { return _IPv4Obj; }
            set { _IPv4Obj = value; }
        }

        [DataMember]
        public System.Net.IPAddress IPv6Object
        {
            get { return _IPv6Obj; }
            set { _IPv6Obj = value; }
        }

        [DataMember]
        public string FQDN
        {
            get { return this._FQDN; }
            set { this._FQDN = value; }
        }

        [DataMember]
        public bool UseFQDN4ShareName
        {
            get { return this._UseFQDN; }
            set { this._UseFQDN = value; }
        }

        [DataMember]
        public string NetbiosName
        {
            get { return this._Netbios; }
            set { this._Netbios = value; }
        }

        [DataMember]
        public string ParentIdentifier
        {
            get { return this._ParentIdentifier; }
            set { this._ParentIdentifier = value; }
        }

        /// <summary>
        /// Clear runs before MyType is set, so the type chosen here is not undone.
        /// </summary>
        public Printserver()
        {
            this.Clear();
            this.MyType = ItemTypes.Printserver;
            this.CreateKey();
        }

        public override void Clear()
        {
            base.Clear();
            this.AccountID = string.Empty;
            this.AssignedAccount = null;
            this.Description = string.Empty;
            this.IPv4String = string.Empty;
            this.IPv6String = string.Empty;
            this.FQDN = string.Empty;
            this.IPv4Object = null;
            this.IPv6Object = null;
            this.IsOnline = false;
            this.IsFolder = false;
            this.NetbiosName = string.Empty;
            this.ParentIdentifier = string.Empty;
            this.PrinterIDs.Clear();
            // This line must follow the IsFolder assignment above, because that setter sets the
            // flag to true; swapping the two lines would make a cleared server look as if its
            // folder state was already chosen.
            _FolderInit = false;
            this.ConnectWith = JalteRix.LMP.Common.ConnectType.Netbios;
            this.UseFQDN4ShareName = false;
        }

        /// <summary>
        /// Most values become null, or None for the connection type, so FillEmptyProperties treats
        /// them as missing. AccountID and UseFQDN4ShareName keep the values from Clear and are
        /// never filled.
        /// </summary>
        public void Clear4Update()
        {
            this.Clear();
            this.AssignedAccount = null;
            this.Description = null;
            this.IPv4String = null;
            this.IPv6String = null;
            this.FQDN = null;
            this.IPv4Object = null;
            this.IPv6Object = null;
            this.IsOnline = false;
            this.IsFolder = false;
            _FolderInit = false;
            this.NetbiosName = null;
            this.ParentIdentifier = null;
            this.ConnectWith = JalteRix.LMP.Common.ConnectType.None;
            this.PrinterIDs.Clear();
        }

        public override object Clone()
        {
            return this.Copy();
        }

        /// <summary>
        /// The IPAddress objects are shared with the source, while the printer ID list is rebuilt
        /// entry by entry so the two lists stay independent.
        /// </summary>
        public JalteRix.LMP.Classes.Printserver Copy()
        {
            Printserver newObject = new Printserver();
            newObject.CopyProperties(this);

            newObject.AccountID = this.AccountID;
            newObject.AssignedAccount = this.AssignedAccount;
            newObject.Description = this.Description;
            newObject.IPv4String = this.IPv4String;
            newObject.IPv6String = this.IPv6String;
            newObject.FQDN = this.FQDN;
            newObject.IPv4Object = this.IPv4Object;
            newObject.IPv6Object = this.IPv6Object;
            newObject.IsOnline = this.IsOnline;
            // Assigning through the property sets the copy's folder flag to true even when the
            // source's was false, so a copy never takes IsFolder from a filled object.
            newObject.IsFolder = this.IsFolder;
            newObject.NetbiosName = this.NetbiosName;
            newObject.ParentIdentifier = this.ParentIdentifier;
            newObject.ConnectWith = this.ConnectWith;
            newObject.UseFQDN4ShareName = this.UseFQDN4ShareName;
            foreach (string prinID in this.PrinterIDs)
            {
                newObject.PrinterIDs.Add(prinID);
            }
            return newObject;
        }

        /// <summary>
        /// Only a non-empty name is required; a name of spaces passes.
        /// </summary>
        public override bool IsValid()
        {
            return !String.IsNullOrEmpty(this.ItemName);
        }

        /// <summary>
        /// Is used to Fill Empty properties with other filled Object
        /// </summary>
        /// <param name="FilledObject"></param>
        public void FillEmptyProperties(JalteRix.LMP.Classes.Printserver FilledObject)
        {
            if (string.IsNullOrWhiteSpace(ItemName))
            {
                ItemName = FilledObject.ItemName;
            }

            // SavedName is filled from the filled object's ItemName, not its SavedName.
            if (string.IsNullOrWhiteSpace(SavedName))
            {
                SavedName = FilledObject.ItemName;
            }

            if (string.IsNullOrWhiteSpace(this.Description))
            {
                this.Description = FilledObject.Description;
            }

            if (this.IPv4Object == null)
            {
                this.IPv4Object = FilledObject.IPv4Object;
            }

            if (this.IPv6Object == null)
            {
                this.IPv6Object = FilledObject.IPv6Object;
            }

            // FQDN is checked for null only, so the empty string left by Clear is kept; after
            // Clear4Update it is null and gets filled.
            if (this.FQDN == null)
            {
                this.FQDN = FilledObject.FQDN;
            }

            if (string.IsNullOrWhiteSpace(this.IPv4String))
            {
                this.IPv4String = FilledObject.IPv4String;
            }

            if (string.IsNullOrWhiteSpace(this.IPv6String))
            {
                this.IPv6String = FilledObject.IPv6String;
            }

            if (string.IsNullOrWhiteSpace(this.NetbiosName))
            {
                this.NetbiosName = FilledObject.NetbiosName;
            }

            if (string.IsNullOrWhiteSpace(this.ParentIdentifier))
            {
                this.ParentIdentifier = FilledObject.ParentIdentifier;
            }

            if (this.AssignedAccount == null)
            {
                this.AssignedAccount = FilledObject.AssignedAccount;
            }

            // The init flag is tested instead of the value because false is both the default and a
            // valid choice.
            if (!this._FolderInit)
            {
                this.IsFolder = FilledObject.IsFolder;
            }

            // A connection type whose numeric value is zero counts as unset.
            if ((int)this.ConnectWith == 0)
            {
                this.ConnectWith = FilledObject.ConnectWith;
            }
        }

        /// <summary>
        /// Each element must exist, otherwise a NullReferenceException is thrown partway, leaving
        /// the object half filled.
        /// </summary>
        public void ReadFromXml(XmlNode PrintserverXML)
        {
            this.Identifier = PrintserverXML.SelectSingleNode("Identifier").InnerText;
            this.ParentIdentifier = PrintserverXML.SelectSingleNode("ParentIdentifier").InnerText;
            this.ItemName = PrintserverXML.SelectSingleNode("Name").InnerText;
            this.Description = PrintserverXML.SelectSingleNode("Description").InnerText;
            this.NetbiosName = PrintserverXML.SelectSingleNode("NetbiosName").InnerText;
            this.FQDN = PrintserverXML.SelectSingleNode("FQDN").InnerText;
            this.IPv4String = PrintserverXML.SelectSingleNode("IPv4").InnerText;
            // An address that fails the check leaves the matching object as it was rather than
            // null.
            if (JalteRix.LMP.Common.CommonFunctions.IsIPv4AddressValid(this.IPv4String))
            {
                this.IPv4Object = System.Net.IPAddress.Parse(this.IPv4String);
            }
            this.IPv6String = PrintserverXML.SelectSingleNode("IPv6").InnerText;
            if (JalteRix.LMP.Common.CommonFunctions.IsIPv6AddressValid(this.IPv6String))
            {
                this.IPv6Object = System.Net.IPAddress.Parse(this.IPv6String);
            }
            this.AccountID = PrintserverXML.SelectSingleNode("Account").InnerText;
            // bool.Parse accepts only True or False in any letter case and throws a
            // FormatException on other text.
            this.IsFolder = bool.Parse(PrintserverXML.SelectSingleNode("IsFolder").InnerText);
            this.UseFQDN4ShareName = bool.Parse(PrintserverXML.SelectSingleNode("UseFQDN4ShareName").InnerText);
            ConnectType cType;
            // When parsing fails, cType is zero; a value equal to None is replaced by Netbios,
            // matching the default that Clear sets.
            Enum.TryParse(PrintserverXML.SelectSingleNode("ConnectWith").InnerText, out cType);
            if (cType == JalteRix.LMP.Common.ConnectType.None)
            {
                cType = JalteRix.LMP.Common.ConnectType.Netbios;
            }
            ConnectWith = cType;
            Modified = ConvertFunctions.ConvertUTCToDateTime(PrintserverXML.SelectSingleNode("Modified").InnerText);
            ModifiedBy = PrintserverXML.SelectSingleNode("ModifiedBy").InnerText;
        }
    }
}
