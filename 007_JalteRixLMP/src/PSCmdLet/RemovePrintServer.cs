/*
 * Remove-PrintServer cmdlet that looks up a print server by its name and deletes it through
 * DeletePrintserverRecursive. It writes whatever that delete call returns.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Remove, "PrintServer")]
    public class RemovePrintServer : Cmdlet
    {
        string _name;
        [Alias("Name")]
        [Parameter(Mandatory = true, Position = 1)]
        public string ServerName { set { _name = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // A null lookup result writes the API's last error and deletes nothing.
                var Prt = Access.PrintserverOperations.GetPrintserverByName(_name);

                if (Prt != null)
                {
                    // The delete result is written as is; unlike the lookup, no GetLastError check
                    // follows this call.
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
