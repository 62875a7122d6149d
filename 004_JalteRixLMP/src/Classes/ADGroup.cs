using System;
using System.Linq;
using JalteRix.LMP.Common;
using System.Xml;
using System.Runtime.Serialization;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// This class holds the data concerning the ADGroup object
    /// </summary>
    [DataContract]
    public class ADGroup : BaseObjectClass
    {
        /// <summary>
        /// Domain and SID are plain strings; the only rule on them is that IsValid needs a
        /// non-blank Domain.
        /// </summary>
        private String _Domain;
        private String _Sid;

        /// <summary>
        /// Gets or sets the group's Domain
        /// </summary>
        [DataMember]
        public String Domain
        {
            get { return _Domain; }
            set { _Domain = value; }
        }
        /// <summary>
        /// Gets or sets the group's SID
        /// </summary>
        [DataMember]
        public String SID
        {
            get { return _Sid; }
            set { _Sid = value; }
        }

        
        /// <summary>
        /// Default constructor of the class
        /// </summary>
        public ADGroup()
        {
            // The base constructor has already run Clear. MyType is set after this second Clear
            // because Clear resets it to None.
            Clear();
            MyType = ItemTypes.ADGroup;
        }
        /// <summary>
        /// makes a copy of the complete class
        /// </summary>
        /// <returns>copy of the complete class</returns>
        public new ADGroup Copy()
        {
            // This hides BaseObjectClass.Copy rather than overriding it. A call through a
            // BaseObjectClass reference copies only the base fields, while Clone returns the full
            // ADGroup.
            ADGroup ADGobj = new ADGroup();
            ADGobj.CopyProperties(this);
            ADGobj.Domain = Domain;
            ADGobj.SID = SID;
            
            return ADGobj;
        }
        /// <summary>
        /// sets all properties to default values
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Domain = string.Empty;
            SID = string.Empty;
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
        /// <returns>The group object is valid or not</returns>
        public override bool IsValid()
        {
            // Both name and Domain must hold more than whitespace; an empty SID still passes.
            if (String.IsNullOrWhiteSpace(ItemName) || String.IsNullOrWhiteSpace(Domain))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Get the values from the XML node
        /// </summary>
        /// <param name="GroupXML">the XML Node with the group values</param>
        public void ReadFromXml(XmlNode GroupXML)
        {
            // Every child element must exist, since SelectSingleNode returns null for a missing
            // one and InnerText then throws. The Version element written below is not read back.
            this.Identifier = GroupXML.SelectSingleNode("Identifier").InnerText;
            this.ItemName = GroupXML.SelectSingleNode("GroupName").InnerText;
            this.Description = GroupXML.SelectSingleNode("Description").InnerText;
            this.Domain = GroupXML.SelectSingleNode("Domain").InnerText;
            this.SID = GroupXML.SelectSingleNode("SID").InnerText;
            // The Modified element holds the ToFileTimeUtc value written below, or an empty string
            // for an unset date.
            this.Modified = ConvertFunctions.ConvertUTCToDateTime(GroupXML.SelectSingleNode("Modified").InnerText);
            this.ModifiedBy = GroupXML.SelectSingleNode("ModifiedBy").InnerText;
        }
        /// <summary>
        /// Write the values of the group object in the XML stream
        /// </summary>
        /// <param name="FileWriter">the given XML writer object</param>
        public void WriteIntoXmlFile(string Version, XmlWriter FileWriter)
        {
            FileWriter.WriteStartElement("ADGroup");
            FileWriter.WriteElementString("Version", Version);
            FileWriter.WriteElementString("Identifier", this.Identifier);
            FileWriter.WriteElementString("GroupName", this.ItemName);
            FileWriter.WriteElementString("Description", this.Description);
            FileWriter.WriteElementString("Domain", this.Domain);
            FileWriter.WriteElementString("SID", this.SID);
            string FileDT = string.Empty;
            // DateTime.MinValue is written as an empty element because ToFileTimeUtc throws for
            // dates before 1601.
            if (this.Modified != DateTime.MinValue) FileDT = this.Modified.ToFileTimeUtc().ToString();
            FileWriter.WriteElementString("Modified", FileDT);
            FileWriter.WriteElementString("ModifiedBy", this.ModifiedBy);

            FileWriter.WriteEndElement(); //End of ADGroup tag
        }
    }
}
