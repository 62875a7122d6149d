/*
 * Start-ReadPrintServerPrintersByID cmdlet. It works like Start-ReadPrintServerPrinters, but the
 * identifier goes straight to ReadPrintersAsyncOnDataLayer with no lookup first.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsLifecycle.Start, "ReadPrintServerPrintersByID")]
    public class StartReadPrintServerPrinterByID : Cmdlet
    {
        string _Identifier;
        bool _Overwrite;
        [Alias("ID")]
        [Parameter(Mandatory = true, Position = 1)]
        public string PrintserverID { set { _Identifier = value; } }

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

                var start = Access.PrintserverOperations.ReadPrintersAsyncOnDataLayer(_Identifier, _Overwrite);

                // Only true reaches the output stream; false is reported on the error stream
                // instead.
                if (start)
                {
                    base.WriteObject(start);
                }
                else
                    CmdLetHelper.WriteError(Access.PrintserverOperations.GetLastError(), this);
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
