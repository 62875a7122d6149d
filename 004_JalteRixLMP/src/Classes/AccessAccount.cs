using System;
using JalteRix.LMP.Common;
using System.Xml;
using System.Runtime.Serialization;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// This class holds the data concerning the access account object
    /// </summary>
    [DataContract]
    public class AccessAccount : BaseObjectClass
    {
        /// <summary>
        /// This tri-state mark travels through DataContract and Copy but is never written to or
        /// read from XML.
        /// </summary>
        public enum CheckState
        {
            None,
            Checked,
            UnChecked
        }
        private String _name;
        private String _domain;
        private String _pwd;
        private CheckState _Check;

        [DataMember]
        public CheckState Checked
        {
            get { return _Check; }
            set { _Check = value; }
        }

        [DataMember]
        public String Username
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public String Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        [DataMember]
        public String Pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// the default constructor
        /// </summary>
        public AccessAccount()
        {
            // MyType is set after Clear because Clear resets it to None.
            Clear();
            MyType = ItemTypes.AccessAccount;
        }

        /// <summary>
        /// makes a copy of the complete class
        /// </summary>
        /// <returns>copy of the complete class</returns>
        public new AccessAccount Copy()
        {
            // This hides the base Copy. Called through a BaseObjectClass reference, only base
            // fields are copied; Clone always returns the full account.
            AccessAccount Arobj = new AccessAccount();

            Arobj.CopyProperties(this);
            Arobj.Checked = Checked;
            Arobj.Username = Username;
            Arobj.Domain = Domain;
            Arobj.Pwd = Pwd;

            return Arobj;
        }

        /// <summary>
        /// reset the class to the default values
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            Checked = CheckState.None;
            Username = String.Empty;
            Domain = String.Empty;
            Pwd = String.Empty;
        }
        /// <summary>
        /// reset the class to the default values for the update process
        /// </summary>
        public void Clear4Update()
        {
            Clear();
            // After Clear these are empty strings; here they end up null. Description and the
            // other base fields keep Clear's defaults.
            ItemName = null;
            Username = null;
            Domain = null;
            Pwd = null;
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
        /// Fills the empty properties with properties form another object
        /// </summary>
        /// <param name="FilledObject">the another filled object</param>
        public void FillEmptyProperties(AccessAccount FilledObject)
        {

            // Only blank fields (null, empty or whitespace) take FilledObject's value, and fields
            // already set are kept. FilledObject must not be null.
            if (String.IsNullOrWhiteSpace(ItemName)) ItemName = FilledObject.ItemName;
            // SavedName takes FilledObject's ItemName, not its SavedName. GetChangeType then
            // reports IsRenamed when this object's ItemName differs from that stored name.
            if (String.IsNullOrWhiteSpace(SavedName)) SavedName = FilledObject.ItemName;
            if (String.IsNullOrWhiteSpace(Description)) Description = FilledObject.Description;
            if (String.IsNullOrWhiteSpace(Domain)) Domain = FilledObject.Domain;
            if (String.IsNullOrWhiteSpace(Pwd)) Pwd = FilledObject.Pwd;
            if (String.IsNullOrWhiteSpace(Username)) Username = FilledObject.Username;
        }

        /// <summary>
        /// Check if all requests properties are not set
        /// </summary>
        /// <returns>The actual account object is valid or not</returns>
        public override bool IsValid()
        {
            // Unlike ADGroup, only null or empty fails here, so a whitespace-only name or username
            // passes.
            if (String.IsNullOrEmpty(ItemName) || String.IsNullOrEmpty(Username))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the XML Node with his initial values for the object
        /// </summary>
        /// <param name="AccountXML">the XML node with his initial values for the object</param>
        public void ReadFromXml(XmlNode AccountXML)
        {
            Identifier = AccountXML.SelectSingleNode("Identifier").InnerText;
            // The DisplayName element maps to ItemName, and element names must match
            // WriteIntoXmlFile. A missing element throws on InnerText.
            ItemName = AccountXML.SelectSingleNode("DisplayName").InnerText;
            Description = AccountXML.SelectSingleNode("Description").InnerText;
            Username = AccountXML.SelectSingleNode("Username").InnerText;
            Domain = AccountXML.SelectSingleNode("Domain").InnerText;
            Pwd = AccountXML.SelectSingleNode("Pwd").InnerText;
            Modified = ConvertFunctions.ConvertUTCToDateTime(AccountXML.SelectSingleNode("Modified").InnerText);
            ModifiedBy = AccountXML.SelectSingleNode("ModifiedBy").InnerText;
        }

       

        /// <summary>
        /// Writes the object's values into the XML File with the given XML Writer
        /// </summary>
        /// <param name="FileWriter">the reference of the XML Writer file</param>
        public void WriteIntoXmlFile(string Version, XmlWriter FileWriter)
        {
            FileWriter.WriteStartElement("Account");

            FileWriter.WriteElementString("Version", Version);
            FileWriter.WriteElementString("Identifier", Identifier);
            FileWriter.WriteElementString("DisplayName", ItemName);
            FileWriter.WriteElementString("Description", Description);
            FileWriter.WriteElementString("Username", Username);
            FileWriter.WriteElementString("Domain", Domain);
            FileWriter.WriteElementString("Pwd", Pwd);
            string FileDT = string.Empty;
            // MinValue becomes an empty element because ToFileTimeUtc throws for dates before
            // 1601. Checked and SavedName are not written.
            if (Modified != DateTime.MinValue)
                FileDT = Modified.ToFileTimeUtc().ToString();
            FileWriter.WriteElementString("Modified", FileDT);
            FileWriter.WriteElementString("ModifiedBy", ModifiedBy);

            FileWriter.WriteEndElement(); //End of Account tag
        }

    }
}
