using System.Runtime.Serialization;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// Represents the printer permissions.
    /// </summary>
    [DataContract] 
    public class PrinterPermissions
    {
        /// <summary>
        /// DataMember is on the properties, so these backing fields never appear in serialized
        /// data; the property names form the contract.
        /// </summary>
        private bool _CanPrint;
        private bool _CanChangePermissions;
        private bool _CanManage;
        private bool _CanManageDocs;
        private bool _CanReadPermissions;
        private bool _CanTakeOwnership;

        /// <summary>
        /// Gets or sets a value indicating whether this instance can change permissions.
        /// </summary>
        /// <c>true</c> if this instance can change permissions; otherwise,
        /// <c>false</c>.
        [DataMember]
        public bool CanChangePermissions
        {
            get { return _CanChangePermissions; }
            set { _CanChangePermissions = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance can manage.
        /// </summary>
        /// <c>true</c> if this instance can manage; otherwise, <c>false</c>.
        [DataMember]
        public bool CanManage
        {
            get { return _CanManage; }
            set { _CanManage = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance can manage docs.
        /// </summary>
        /// <c>true</c> if this instance can manage docs; otherwise, <c>false</c>.
        [DataMember]
        public bool CanManageDocs
        {
            get { return _CanManageDocs; }
            set { _CanManageDocs = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance can print.
        /// </summary>
        /// <c>true</c> if this instance can print; otherwise, <c>false</c>.
        [DataMember]
        public bool CanPrint
        {
            get { return _CanPrint; }
            set { _CanPrint = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance can read permissions.
        /// </summary>
        /// <c>true</c> if this instance can read permissions; otherwise,
        /// <c>false</c>.
        [DataMember]
        public bool CanReadPermissions
        {
            get { return _CanReadPermissions; }
            set { _CanReadPermissions = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance can take ownership.
        /// </summary>
        /// <c>true</c> if this instance can take ownership; otherwise,
        /// <c>false</c>.
        [DataMember]
        public bool CanTakeOwnership
        {
            get { return _CanTakeOwnership; }
            set { _CanTakeOwnership = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterPermissions"/> class.
        /// </summary>
        public PrinterPermissions()
        {
            // DataContractSerializer skips this constructor on deserialization. Members missing
            // from the payload still end up false, which matches the defaults Clear sets.
            this.Clear();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // By default no permission is granted. The flags are independent: no setter makes one
            // imply another, so for example CanManage does not turn on CanPrint.
            this.CanChangePermissions = false;
            this.CanManage = false;
            this.CanManageDocs = false;
            this.CanPrint = false;
            this.CanReadPermissions = false;
            this.CanTakeOwnership = false;
        }
        /// <summary>
        /// Copies the specified printer permissions.
        /// </summary>
        /// <returns></returns>
        public PrinterPermissions Copy()
        {
            // Every member is a bool, so the copy is fully independent. A new permission flag must
            // be added here and in Clear, or copies will silently drop it.
            PrinterPermissions newObject = new PrinterPermissions();
            newObject.CanChangePermissions = this.CanChangePermissions;
            newObject.CanManage = this.CanManage;
            newObject.CanManageDocs = this.CanManageDocs;
            newObject.CanPrint = this.CanPrint;
            newObject.CanReadPermissions = this.CanReadPermissions;
            newObject.CanTakeOwnership = this.CanTakeOwnership;
            return newObject;
        }
    }
}
