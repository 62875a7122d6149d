/*
 * Start-ReadPrintServerPrinters cmdlet that resolves a print server by name and asks the data
 * layer to start reading its printers. The Overwrite flag is passed through unchanged. It writes
 * true when the start call reports success. A failed lookup or a failed start writes the API's
 * last error.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsLifecycle.Start, "ReadPrintServerPrinters")]
    public class StartReadPrintServerPrinter : Cmdlet
    {
        string _name;
        bool _Overwrite;
        [Parameter(Mandatory = true, Position = 1)]
        [Alias("Name")]
        public string ServerName { set { _name = value; } }

        [Parameter(Position = 2)]
        public bool Overwrite { get { return _Overwrite; } set { _Overwrite = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // The name is resolved first because the start call takes the record's identifier,
                // not its name.
                var Prt = Access.PrintserverOperations.GetPrintserverByName(_name);
                if(Prt == null)
                {
                    CmdLetHelper.WriteError(Access.PrintserverOperations.GetLastError(), this);
                }
                else
                {
                    // Only the call's success flag is written; this cmdlet reports nothing about
                    // the printers themselves.
                    var start = Access.PrintserverOperations.ReadPrintersAsyncOnDataLayer(Prt.Identifier, _Overwrite);

                    if (start)
                    {
                        base.WriteObject(start);
                    }
                    else
                        CmdLetHelper.WriteError(Access.PrintserverOperations.GetLastError(), this);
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
