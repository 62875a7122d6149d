/*
 * Holds a printer driver's name and whether it is available as a 32-bit and a 64-bit build; all
 * three values are fixed at construction and only readable afterwards.
 */
namespace JalteRix.LMP
{
    using JalteRix.LMP.Common;

    public class PrinterDriver
    {
        private bool _32;
        private bool _64;
        private string _name;

        public string DriverName
        {
            get
            {
                return this._name;
            }
        }

        public bool Is32BitDriver
        {
            get
            {
                return this._32;
            }
        }

        public bool Is64BitDriver
        {
            get
            {
                return this._64;
            }
        }

        /// <summary>
        /// Both flags can be false, as in the placeholder driver that Printer.Clear creates with an
        /// empty name.
        /// </summary>
        public PrinterDriver(string Name, bool Is32, bool Is64)
        {
            this._32 = Is32;
            this._64 = Is64;
            this._name = Name;
        }
    }
}
