/*
 * Remove-PrintServerByID cmdlet. It follows the same flow as Remove-PrintServer, but finds the
 * server by its identifier string through GetPrintserver instead of by name.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Remove, "PrintServerByID")]
    public class RemovePrintServerByID : Cmdlet
    {
        string _Identifier;
        [Alias("ID")]
        [Parameter(Mandatory = true, Position = 1)]
        public string PrintserverID { set { _Identifier = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // A null result writes the API's last error and stops without deleting.
                var Prt = Access.PrintserverOperations.GetPrintserver(_Identifier);

                if (Prt != null)
                {
                    // The delete call's return value is written directly, with no GetLastError
                    // check after it.
                    base.WriteObject(Access.PrintserverOperations.DeletePrintserverRecursive(Prt));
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
