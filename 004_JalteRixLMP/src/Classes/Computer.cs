using System;
using System.Collections.Generic;
using JalteRix.LMP.Common;
using System.Xml;
using System.Runtime.Serialization;

using SAI = System.Net.IPAddress;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// This class holds the data concerning the computer object
    /// </summary>
    [DataContract]
	public class Computer : BaseObjectClass
	{
        private String _ParentID;
        private String _Netbios;
        private String _fqdn;
        private SAI _IPv4Obj;
        private SAI _IPv6Obj;
        /// <summary>
        /// This list is initialized at declaration because the base constructor calls Clear, which
        /// empties it before the Computer constructor body runs.
        /// </summary>
        private List<BaseObjectClass> _lists= new List<BaseObjectClass>();

        /// <summary>
        /// Gets or sets the computer's Parent Identifier
        /// </summary>
        [DataMember]
        public String ParentIdentifier
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }
        /// <summary>
        /// Gets or sets the computer's IP v4 object
        /// </summary>
        [DataMember]
        public SAI IPv4Object
        {
            get { return _IPv4Obj; }
            set { _IPv4Obj = value;}
        }
        /// <summary>
        /// Gets or sets the computer's IP v6 object
        /// </summary>
        [DataMember]
        public SAI IPv6Object
        {
            get { return _IPv6Obj; }
            set { _IPv6Obj = value; }
        }
        /// <summary>
        /// Gets or sets the computer's netbios name
        /// </summary>
        [DataMember]
        public String NetbiosName
        {
            get { return _Netbios; }
            set { _Netbios = value; }
        }
        /// <summary>
        /// Gets or sets the computer's fully qualified domain name
        /// </summary>
        [DataMember]
        public String FQDN
        {
            get { return _fqdn; }
            set { _fqdn = value; }
        }
        /// <summary>
        /// Gets or sets the PrintList collections, which the computer has been assigned to
        /// </summary>
        [DataMember]
        public List<BaseObjectClass> AssignedLists
        {
            get { return _lists; }
            set { _lists = value; }
        }

		/// <summary>
		/// Default constructor of the class
		/// </summary>
		public Computer()
		{
            Clear();
			// MyType is set after Clear because Clear resets it to None.
			MyType = ItemTypes.ACComputer;
		}
        /// <summary>
        /// makes a copy of the complete class
        /// </summary>
        /// <returns>copy of the complete class</returns>
        public new Computer Copy()
        {
            // This hides the base Copy. Called through a BaseObjectClass reference, only base
            // fields are copied; Clone returns the full computer.
            Computer printobj = new Computer();
            printobj.CopyProperties(this);
            printobj.ParentIdentifier = ParentIdentifier;
            printobj.IPv4Object = IPv4Object;
            printobj.IPv6Object = IPv6Object;
            printobj.NetbiosName = NetbiosName;
            printobj.FQDN = FQDN;
            if (AssignedLists != null)
            {
                // The new list holds the same BaseObjectClass references, so the entries
                // themselves are not copied. If AssignedLists is null, the copy keeps its own
                // empty list.
                printobj.AssignedLists = new List<BaseObjectClass>(AssignedLists);
            }
            return printobj;
        }
        /// <summary>
        /// sets all properties to default values
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ParentIdentifier = string.Empty;
            NetbiosName = string.Empty;
            IPv4Object = null;
            IPv6Object = null;
            FQDN = string.Empty;
            // This empties the current list instance, so a copy made earlier with its own list is
            // unaffected. It throws if AssignedLists was set to null.
            AssignedLists.Clear();
        }
        /// <summary>
        /// makes a clone of the complete class
        /// </summary>
        /// <returns>a clone of the complete class</returns>
        public override Object Clone()
        {
            return Copy();
        }
        /// <summary>
        /// Check if all requests properties are not set
        /// </summary>
        /// <returns>The computer object is valid or not</returns>
        public override bool IsValid()
        {
            // Validation has a side effect: a blank ItemName is filled from NetbiosName. The
            // object is valid only if that yields a non-blank name.
            if (String.IsNullOrWhiteSpace(ItemName))
            {
                ItemName = NetbiosName;
            }
            if (String.IsNullOrWhiteSpace(ItemName))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads the content of the XML node into the computer object
        /// </summary>
        /// <param name="ComputerXML">the XML node with detailed information about the computer</param>
        public void ReadFromXml(XmlNode ComputerXML)
        {
            // Every element listed here must be present, because InnerText is read without a null
            // check.
            Identifier = ComputerXML.SelectSingleNode("//Computer/Identifier").InnerText;
            ItemName = ComputerXML.SelectSingleNode("//Computer/ComputerName").InnerText;
            Description = ComputerXML.SelectSingleNode("//Computer/Description").InnerText;
            NetbiosName = ComputerXML.SelectSingleNode("//Computer/NetbiosName").InnerText;
            FQDN = ComputerXML.SelectSingleNode("//Computer/FQDN").InnerText;
            ParentIdentifier = ComputerXML.SelectSingleNode("//Computer/ParentIdentifier").InnerText;
            IPv4Object = CommonFunctions.GetIPv4Address(ComputerXML.SelectSingleNode("//Computer/IPv4").InnerText);
            IPv6Object = CommonFunctions.GetIPv6Address(ComputerXML.SelectSingleNode("//Computer/IPv6").InnerText);
            Modified = ConvertFunctions.ConvertUTCToDateTime(ComputerXML.SelectSingleNode("//Computer/Modified").InnerText);
            ModifiedBy = ComputerXML.SelectSingleNode("//Computer/ModifiedBy").InnerText;

            BaseObjectClass tmpBase = new BaseObjectClass();

            // Lists are appended to AssignedLists without clearing it first, so reading into a
            // non-empty object keeps its earlier entries.
            foreach (XmlNode mList in ComputerXML.SelectNodes("//Computer/AssignedLists/List"))
            {
                // One scratch object is reused for every entry. Clear resets the fields the loop
                // does not set, and Copy gives each entry its own instance.
                tmpBase.Clear();
                tmpBase.Identifier = mList.SelectSingleNode("ListID").InnerText;
                tmpBase.ItemName = mList.SelectSingleNode("ListName").InnerText;
                tmpBase.TypeOfChange = ChangeTypes.UnChanged;
                AssignedLists.Add(tmpBase.Copy());
            }
        }
        /// <summary>
        /// Write the values of the computer object in the XML stream
        /// </summary>
        /// <param name="FileWriter">the given XML writer object</param>
        public void WriteIntoXmlFile(string Version, XmlWriter FileWriter)
        {
            FileWriter.WriteStartElement("Computer");

            FileWriter.WriteElementString("Version", Version);
            FileWriter.WriteElementString("Identifier", this.Identifier);
            FileWriter.WriteElementString("ComputerName", this.ItemName);
            FileWriter.WriteElementString("Description", this.Description);
            FileWriter.WriteElementString("NetbiosName", this.NetbiosName);
            FileWriter.WriteElementString("FQDN", this.FQDN);
            FileWriter.WriteElementString("ParentIdentifier", this.ParentIdentifier);
            string IP4 = string.Empty;
            // Null addresses are written as empty elements.
            if (this.IPv4Object != null) IP4 = this.IPv4Object.ToString();
            FileWriter.WriteElementString("IPv4", IP4);
            string IP6 = string.Empty;
            if (this.IPv6Object != null) IP6 = this.IPv6Object.ToString();
            FileWriter.WriteElementString("IPv6", IP6);
            string FileDT = string.Empty;
            if (this.Modified != DateTime.MinValue) FileDT = this.Modified.ToFileTimeUtc().ToString();
            FileWriter.WriteElementString("Modified", FileDT);
            FileWriter.WriteElementString("ModifiedBy", this.ModifiedBy);

            // AssignedLists is always written, even when empty. Only each list's Identifier and
            // ItemName are stored, matching the ListID and ListName elements read above.
            FileWriter.WriteStartElement("AssignedLists");
            foreach (BaseObjectClass baseObj in this.AssignedLists)
            {
                FileWriter.WriteStartElement("List");
                FileWriter.WriteElementString("ListID", baseObj.Identifier);
                FileWriter.WriteElementString("ListName", baseObj.ItemName);
                FileWriter.WriteEndElement();
            }
            FileWriter.WriteEndElement();

            FileWriter.WriteEndElement(); //End of Computer tag
        }
	}
}
