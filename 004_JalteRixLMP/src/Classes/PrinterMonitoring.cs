using System;

namespace JalteRix.LMP.Classes
{
    /// <summary>
    /// Class for Printer Monitoring
    /// </summary>
    public class PrinterMonitoring
    {
        //*****************************************************************************************************************************
        /// <summary>
        /// Gets or sets the name of the printer.
        /// </summary>
        /// <value>The name of the printer.</value>
        public String PrinterName;
        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        /// <value>The error description.</value>
        public String ErrorDescription;
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public String Identifier;
        /// <summary>
        /// Gets or sets the printer identifier.
        /// </summary>
        /// <value>The printer identifier.</value>
        public String PrinterIdentifier;

        public String CheckedBy;

        /// <summary>
        /// Gets or sets the state of the printer.
        /// </summary>
        /// <value>The state of the printer.</value>
        public Common.PrinterStatus PrinterState;
        /// <summary>
        /// Gets or sets the state of the error.
        /// </summary>
        /// <value>The state of the error.</value>
        public Common.PrinterErrorStatus ErrorState;
        /// <summary>
        /// Gets or sets the availability.
        /// </summary>
        /// <value>The availability.</value>
        public Common.PrinterAvailabilities Availability;

        //*****************************************************************************************************************************

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterMonitoring"/> class.
        /// </summary>
        public PrinterMonitoring()
        {
            // After Clear, none of the string fields is null, so callers can use them without null
            // checks until they are assigned null themselves.
            this.Clear();
        }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.Identifier = String.Empty;
            this.ErrorDescription = String.Empty;
            this.PrinterName = String.Empty;
            this.PrinterIdentifier = String.Empty;
            // A fresh or cleared instance reports Unknown for availability, printer state and
            // error state until a real value is set.
            this.Availability = JalteRix.LMP.Common.PrinterAvailabilities.Unknown;
            this.PrinterState = JalteRix.LMP.Common.PrinterStatus.Unknown;
            this.ErrorState = JalteRix.LMP.Common.PrinterErrorStatus.Unknown;

            // CheckedBy is reset along with the other fields, so a reused instance never carries
            // the previous value into a new result.
            this.CheckedBy = String.Empty;

        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns></returns>
        public PrinterMonitoring Copy()
        {
            // Strings are immutable and the states are enum values, so the copy shares nothing
            // mutable with this instance. A field added to the class must be added to both Clear
            // and Copy, or copies and cleared instances will hold stale or default values.
            PrinterMonitoring newObject = new PrinterMonitoring();
            newObject.Availability = this.Availability;
            newObject.ErrorDescription = this.ErrorDescription;
            newObject.ErrorState = this.ErrorState;
            newObject.Identifier = this.Identifier;
            newObject.PrinterIdentifier = this.PrinterIdentifier;
            newObject.PrinterName = this.PrinterName;
            newObject.PrinterState = this.PrinterState;

            newObject.CheckedBy = this.CheckedBy;

            return newObject;
        }
    }
}
