using System;
using System.Runtime.Serialization;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// Printer Driver Class
    /// </summary>
    [DataContract]
    public class PrinterDriver : ICloneable
    {
        /// <summary>
        /// Gets or sets the driver ID.
        /// </summary>
        /// <value>The driver ID.</value>
        [DataMember]
        public string DriverID;
        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>The name of the driver.</value>
        [DataMember]
        public string DriverName;
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [DataMember]
        public string Version;
        /// <summary>
        /// The 32-bit and 64-bit flags are independent. Nothing here keeps them exclusive, so both,
        /// one or neither may be set.
        /// </summary>
        [DataMember]
        public bool Is32BitDriver;
        [DataMember]
        public bool Is64BitDriver;


        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterDriver"/> class.
        /// </summary>
        public PrinterDriver()
        {
            this.Clear();
        }
        /// <summary>
        /// Clears the instance.
        /// </summary>
        public void Clear()
        {
            this.DriverID = String.Empty;
            this.DriverName = String.Empty;
            this.Version = String.Empty;
            Is32BitDriver = false;
            Is64BitDriver = false;
        }

        /// <summary>
        /// Copies the specified driver version.
        /// </summary>
        /// <returns></returns>
        public PrinterDriver Copy()
        {
            // Every member is a string or a bool, so copying field by field gives a fully
            // independent object.
            PrinterDriver NewObject = new PrinterDriver();
            NewObject.DriverID = this.DriverID;
            NewObject.DriverName = this.DriverName;
            NewObject.Version = this.Version;
            NewObject.Is32BitDriver = this.Is32BitDriver;
            NewObject.Is64BitDriver = this.Is64BitDriver;
            return NewObject;
        }

        #region ICloneable Members

        /// <summary>
        /// Because this is an explicit interface implementation, Clone can be called only through
        /// an ICloneable reference. Code holding a PrinterDriver calls Copy instead.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Copy();
        }

        #endregion
    }
}
