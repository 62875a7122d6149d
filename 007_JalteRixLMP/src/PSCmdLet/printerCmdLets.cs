/*
 * Provides two PowerShell cmdlets. One reads a single printer from a given print server and writes
 * it wrapped in a Printer object, and the other maps a Printer back onto a PrinterObject and saves
 * it. Both open access with CmdLetHelper.GetApiAccess(this) and stop when it returns null. Both
 * turn exceptions into non-terminating error records and dispose the access object in a finally
 * block.
 */
using System;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.PSCmdLet
{

    [Cmdlet(VerbsCommon.Get, "Printer")]
    public class GetPrinter : Cmdlet
    {
        /// <summary>
        /// Printer name
        /// </summary>
        private string _name;

        /// <summary>
        /// Print server
        /// </summary>
        private PrintServer _server;

        /// <summary>
        /// Name of the printer to get
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        [Alias("Name")]
        public string PrinterName
        {
            set { _name = value; }
        }

        /// <summary>
        /// ID of the print server
        /// </summary>
        [Alias("Server")]
        [Parameter(Mandatory = true, Position = 2)]
        public PrintServer PrintServer
        {
            set { _server = value; }
        }

        /// <summary>
        /// Cmdlet main method
        /// </summary>
        protected override void ProcessRecord()
        {
            API.APIAccess ac = null;
            try
            {
                base.ProcessRecord();

                //Get the api access
                ac = CmdLetHelper.GetApiAccess(this);

                if (ac == null)
                    return;

                //Get printer identifier
                PrinterObject po = null;
                // The lookup has two steps: the server's ID plus the printer name give an
                // identifier, and that identifier then loads the printer. A blank identifier
                // leaves po null, so the API's last error is reported below.
                string sID = ac.PrinterOperations.GetPrinterIdentifier(_server.ID, _name);
                if (!string.IsNullOrWhiteSpace(sID))
                    po = ac.PrinterOperations.GetPrinter(sID);

                if (po != null)
                {
                    // The API object is wrapped in the cmdlet-facing Printer type before output.
                    WriteObject(new Printer(po));
                }
                else
                {
                    CmdLetHelper.WriteError(ac.PrinterOperations.GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (ac != null)
                    ac.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Set, "Printer")]
    public class SetPrinter : Cmdlet
    {
        /// <summary>
        /// Printer object to save
        /// </summary>
        private Printer _printer;

        /// <summary>
        /// Printer you want to save
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        public Printer Printer
        {
            set { _printer = value; }
        }

        /// <summary>
        /// Cmdlet main method
        /// </summary>
        protected override void ProcessRecord()
        {
            API.APIAccess ac = null;
            try
            {
                base.ProcessRecord();

                ac = CmdLetHelper.GetApiAccess(this);

                if (ac == null)
                    return;

               // Each field is copied from the cmdlet object. For IPv4 and IPv6, both the internal
               // address fields (_ip4, _ip6) and their string forms are copied. The print server
               // link comes from the internal _psid field.
               var po = new PrinterObject();
                po.ItemName = _printer.PrinterName;
                po.Description = _printer.Description;
                po.UNCPath = _printer.UNCPath;
                po.Manufacturer = _printer.Manufacturer;
                po.ModelName = _printer.ModelName;
                po.ModelNumber = _printer.ModelNumber;
                po.FaxNumber = _printer.FaxNumber;
                po.FQDN = _printer.FQDN;
                po.WebInterfaceUrl = _printer.URL;
                po.IPv4 = _printer._ip4;
                po.IPv4String = _printer.IPv4;
                po.IPv6 = _printer._ip6;
                po.IPv6String = _printer.IPv6;
                po.FeatureBind = _printer.Bind;
                po.FeatureCollate = _printer.Collation;
                po.FeatureColor = _printer.Color;
                po.FeatureCopy = _printer.Copies;
                po.FeatureCover = _printer.Cover;
                po.FeatureDuplex = _printer.Duplex;
                po.FeatureFax = _printer.Fax;
                po.FeaturePunch = _printer.Punch;
                po.FeatureScanner = _printer.Scanner;
                po.FeatureStapling = _printer.Stapling;
                po.PrintserverIdentifier = _printer._psid;

                // A blank ID marks a new printer, and no identifier is set. Otherwise the existing
                // identifier is kept and the record is flagged as changed, so the same object can
                // create or update depending on whether ID was filled.
                if (string.IsNullOrWhiteSpace(_printer.ID))
                {
                    po.TypeOfChange = ChangeTypes.IsNew;
                }
                else
                {
                    po.Identifier = _printer.ID;
                    po.TypeOfChange = ChangeTypes.IsChanged;
                }

                // Modified is set from DateTime.Now, which is local time, and ModifiedBy is set
                // from the current user's log name.
                po.Modified = DateTime.Now;
                po.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                // default(PrinterSaveType) passes the enum's zero value as the save type.
                if (ac.PrinterOperations.SetPrinter(po, default(PrinterSaveType)))
                {
                    WriteObject(true);
                }
                else
                {
                    CmdLetHelper.WriteError(ac.PrinterOperations.GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (ac != null)
                    ac.Dispose();
            }
        }
    }
}
