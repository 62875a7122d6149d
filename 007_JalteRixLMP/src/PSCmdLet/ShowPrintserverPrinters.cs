/*
 * Show-PrintServerPrinters cmdlet that lists the printers of one print server given as a
 * PrintServer object. It passes the object's ID to GetPrinters and writes the printers as a single
 * list of ListItemPrinter entries sorted by item name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Show, "PrintServerPrinters")]
    public class ShowPrintServerPrinters : Cmdlet
    {
        PrintServer _server;
        [Alias("Server")]
        [Parameter(Mandatory = true, Position = 1)]
        public PrintServer PrintServer { set { _server = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // Only the ID of the bound object is used; its other fields play no part in the
                // lookup.
                var prts = Access.PrintserverOperations.GetPrinters(_server.ID);

                // Null means the lookup failed and writes the API's last error; an empty result
                // writes an empty list.
                if (prts == null)
                {
                    CmdLetHelper.WriteError(Access.PrintserverOperations.GetLastError(), this);
                }
                else
                {
                    List<ListItemPrinter> list = new List<ListItemPrinter>();

                    // Sorting uses the default, culture-aware string comparer on ItemName.
                    foreach (PrinterObject s in prts.OrderBy(ord => ord.ItemName))
                    {
                        list.Add(new ListItemPrinter(s));
                    }
                    base.WriteObject(list);
                }
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.NotSpecified, this));
            }
            finally
            {
                if (Access != null)
                    Access.Dispose();
            }
        }
    }
}
