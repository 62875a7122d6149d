/*
 * Represents a program user: identity, install account, change state, assigned lists and a
 * per-user settings dictionary, most of them data-contract members. The constructor runs Clear(),
 * so a new instance starts with an empty settings dictionary and an empty list. ReadFromXml and
 * WriteIntoXmlFile work as a pair over an LMPUser element. Modified is written as a UTC file-time
 * number and read back as local time through ConvertFunctions. Copy builds a new instance whose
 * collections are new containers holding the same element objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JalteRix.LMP.Common;
using System.Xml;

namespace JalteRix.LMP.Classes
{
    [DataContract]
    public class ProgramUser : Object
    {
        #region Class-Member

        private string _Name;
        private string _Old;
        private string _Domain;
        private string _ID;
        private string _createdby;
        private string _AccID;
        private DateTime _created;
        private AccessAccount _Account;
        private ChangeTypes _chType;
        /// <summary>
        /// Initialized at declaration because Clear() calls AssignedLists.Clear(), which needs an
        /// existing list.
        /// </summary>
        private List<BaseObjectClass> _lists = new List<BaseObjectClass>();
        /// <summary>
        /// Not a data member, so the settings do not travel with data-contract serialization.
        /// </summary>
        private Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> _settings;
        
        #endregion

        #region Properties

        /// <summary>
        /// Modified and ModifiedBy are backed by _created and _createdby; there are no separate
        /// modification fields.
        /// </summary>
        [DataMember]
        public DateTime Modified
        {
            get { return _created; }
            set { _created = value; }
        }

        [DataMember]
        public string ModifiedBy
        {
            get { return _createdby; }
            set { _createdby = value; }
        }
        [DataMember]
        public string Domain
        {
            get { return _Domain; }
            set { _Domain = value; }
        }
        public string LogName
        {
            get { return _Domain + "\\" + _Name; }
        }
        [DataMember]
        public string UserID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        [DataMember]
        public string UserName
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Not a data member; Clear() empties it, and neither XML method reads or writes it.
        /// </summary>
        public string OldUsername
        {
            get { return _Old; }
            set { _Old = value; }
        }
        [DataMember]
        public string InstallAccountID
        {
            get { return _AccID; }
            set { _AccID = value; }
        }
        [DataMember]
        public AccessAccount InstallAccount
        {
            get { return _Account; }
            set { _Account = value; }
        }
        [DataMember]
        public ChangeTypes TypeOfChange
        {
            get { return _chType; }
            set { _chType = value; }
        }
        [DataMember]
        public List<BaseObjectClass> AssignedLists
        {
            get { return _lists; }
            set { _lists = value; }
        }
        public Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
        #endregion

        #region Constructors

        public ProgramUser()
        {
            this.Clear();
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Modified is reset to a fixed early date rather than the current time. Settings gets a
        /// new dictionary, whereas AssignedLists is emptied in place, so any outside reference to
        /// that list sees it emptied too.
        /// </summary>
        public void Clear()
        {
            this._Name = string.Empty;
            this._Domain = string.Empty;
            this._ID = string.Empty;
            this._Old = string.Empty;
            this._AccID = string.Empty;
            this._Account = null;
            this._createdby = string.Empty;
            this._created = new DateTime(1900, 01, 01);
            this.TypeOfChange = ChangeTypes.UnChanged;
            this._settings = new Dictionary<ProgramSetting.ProgramSettings, ProgramSetting>();
            this.AssignedLists.Clear();
        }

        /// <summary>
        /// The collections are copied into new containers, so adding or removing entries on the
        /// copy leaves the original alone. The ProgramSetting and BaseObjectClass objects inside,
        /// and InstallAccount, are the same instances in both. A null source collection leaves the
        /// copy with the empty one from its constructor.
        /// </summary>
        public ProgramUser Copy()
        {
            ProgramUser oReturn = new ProgramUser();
            oReturn.UserName = this._Name;
            oReturn.UserID = this._ID;
            oReturn.Domain = this._Domain;
            oReturn.Modified = this._created;
            oReturn.ModifiedBy = this._createdby;
            oReturn.OldUsername = this._Old;
            oReturn.InstallAccountID = this.InstallAccountID;
            oReturn.InstallAccount = this.InstallAccount;
            oReturn.TypeOfChange = this.TypeOfChange;

            if (this.Settings != null)
            {
                oReturn.Settings = new Dictionary<ProgramSetting.ProgramSettings, ProgramSetting>(this.Settings);
            }

            if (this.AssignedLists != null)
            {
                oReturn.AssignedLists = new List<BaseObjectClass>(this.AssignedLists);
            }
            return oReturn;
        }

        /// <summary>
        /// Overwrites UserID with a new random GUID string, so calling it on an existing user gives
        /// that user a new identity.
        /// </summary>
        public void CreateKey()
        {
            this._ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Reads back what WriteIntoXmlFile writes, apart from Version and LogName. A missing
        /// element makes SelectSingleNode return null and the InnerText access throw. AssignedLists
        /// is appended to rather than replaced, so call Clear() first to avoid duplicate entries.
        /// </summary>
        public void ReadFromXml(XmlNode UserXML)
        {
            this.UserID = UserXML.SelectSingleNode("//LMPUser/Identifier").InnerText;
            this.UserName = UserXML.SelectSingleNode("//LMPUser/Username").InnerText;
            this.Domain = UserXML.SelectSingleNode("//LMPUser/Domain").InnerText;
            this.InstallAccountID = UserXML.SelectSingleNode("//LMPUser/AccountID").InnerText;
            // An empty text gives DateTime.MinValue, and non-numeric text throws FormatException.
            this.Modified = ConvertFunctions.ConvertUTCToDateTime(UserXML.SelectSingleNode("//LMPUser/Modified").InnerText);
            this.ModifiedBy = UserXML.SelectSingleNode("//LMPUser/ModifiedBy").InnerText;

            // One BaseObjectClass is reused for every node: it is cleared, filled, and its Copy()
            // is what gets added, not the reused instance itself.
            var oBaseObject = new BaseObjectClass();
            foreach (XmlNode oListNode in UserXML.SelectNodes("//LMPUser/AssignedLists/List"))
            {
                oBaseObject.Clear();
                oBaseObject.Identifier = oListNode.SelectSingleNode("ListID").InnerText;
                oBaseObject.ItemName = oListNode.SelectSingleNode("ListName").InnerText;
                oBaseObject.TypeOfChange = ChangeTypes.UnChanged;       // type of change is not relevant for the GetXml-function
                this.AssignedLists.Add(oBaseObject.Copy());
            }
        }

        /// <summary>
        /// Writes one LMPUser element with the user's fields and an AssignedLists child holding one
        /// List element per entry. The Version passed in is written as given.
        /// </summary>
        public void WriteIntoXmlFile(string Version, XmlWriter FileWriter)
        {
            FileWriter.WriteStartElement("LMPUser");
            FileWriter.WriteElementString("Version", Version);
            FileWriter.WriteElementString("Identifier", this.UserID);
            FileWriter.WriteElementString("Username", this.UserName);
            FileWriter.WriteElementString("Domain", this.Domain);
            FileWriter.WriteElementString("LogName", this.LogName);
            FileWriter.WriteElementString("AccountID", this.InstallAccountID);
            // Written as the decimal text of the UTC file-time count, which is the form
            // ConvertUTCToDateTime(string) reads back.
            FileWriter.WriteElementString("Modified", this.Modified.ToFileTimeUtc().ToString());
            FileWriter.WriteElementString("ModifiedBy", this.ModifiedBy);

            FileWriter.WriteStartElement("AssignedLists");
            foreach (BaseObjectClass oBaseObject in this.AssignedLists)
            {
                FileWriter.WriteStartElement("List");
                FileWriter.WriteElementString("ListID", oBaseObject.Identifier);
                FileWriter.WriteElementString("ListName", oBaseObject.ItemName);
                FileWriter.WriteEndElement();
            }
            // The first end call closes AssignedLists and the second closes the LMPUser element
            // opened at the start.
            FileWriter.WriteEndElement();
            FileWriter.WriteEndElement();
        }
        #endregion
    }
}
