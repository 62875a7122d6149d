using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// License Class
    /// </summary>
    [DataContract] 
    public class License
    {
        /// <summary>
        /// DataMember sits on the properties, so the serialized member names are the property
        /// names, not these field names.
        /// </summary>
        string _Version;
        string _File;
        string _Company;
        string _License;
        DateTime _date;
        int _UserCount;
        long _Stamp;

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        [DataMember]
        public string Company
        {
            get { return this._Company; }
            set { this._Company = value; }
        }
        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        [DataMember]
        public string Filename
        {
            get { return this._File; }
            set { this._File = value; }
        }
        /// <summary>
        /// Gets or sets the license string.
        /// </summary>
        /// <value>The license string.</value>
        [DataMember]
        public string LicenseString
        {
            get { return this._License; }
            set { this._License = value; }
        }
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [DataMember]
        public string Version
        {
            get { return this._Version; }
            set { this._Version = value; }
        }
        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>The expiration date.</value>
        [DataMember]
        public DateTime ExpirationDate
        {
            get { return this._date; }
            set { this._date = value; }
        }
        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        [DataMember]
        public long TimeStamp
        {
            get { return this._Stamp; }
            set { this._Stamp = value; }
        }
        /// <summary>
        /// Gets or sets the user count.
        /// </summary>
        /// <value>The user count.</value>
        [DataMember]
        public int UserCount
        {
            get { return this._UserCount; }
            set { this._UserCount = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="License"/> class.
        /// </summary>
        public License()
        {
            // DataContractSerializer does not run this constructor when deserializing. A received
            // instance therefore keeps null strings for any member missing from the payload
            // instead of the empty strings set by Clear.
            this.Clear();
        }
        /// <summary>
        /// Clears the instance.
        /// </summary>
        private void Clear()
        {
            this.LicenseString = String.Empty;
            this._Company = String.Empty;
            this._File = String.Empty;
            this._Company = String.Empty;
            // The default expiration date lies in the past, so a fresh or cleared license reads as
            // already expired when compared with the current date.
            this._date = new DateTime(1960, 1, 1);
            this._UserCount = 0;
            this.TimeStamp = 0;
        }
        /// <summary>
        /// Copies the specified license.
        /// </summary>
        /// <returns></returns>
        public License Copy()
        {
            // All members are strings, a DateTime and numbers, so the copy shares no mutable state
            // with this instance.
            License newLicense = new License();
            newLicense.Company = this.Company;
            newLicense.ExpirationDate = this.ExpirationDate;
            newLicense.Filename = this.Filename;
            newLicense.LicenseString = this.LicenseString;
            newLicense.TimeStamp = this.TimeStamp;
            newLicense.UserCount = this.UserCount;
            newLicense.Version = this.Version;

            return newLicense;
        }
    }
}
