/*
 * Rename-PrintServerByID cmdlet. It follows the same flow as Rename-PrintServer, but the record is
 * loaded by its identifier through GetPrintserver instead of by name. A successful save writes
 * true; a failed lookup or save writes the API's last error.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Rename, "PrintServerByID")]
    public class RenamePrintServerByID : Cmdlet
    {
        string _Identifier;
        string _new;
        [Alias("ID")]
        [Parameter(Mandatory = true, Position = 1)]
        public string PrintserverID { set { _Identifier = value; } }
        [Parameter(Mandatory = true, Position = 2)]
        public string NewName { set { _new = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                var prt = Access.PrintserverOperations.GetPrintserver(_Identifier);

                if (prt != null)
                {
                    // Only the name, change type and modifier change; every other field keeps the
                    // value loaded by the identifier lookup.
                    prt.ItemName = _new;
                    // TypeOfChange is overwritten with IsRenamed whatever change type the record
                    // was loaded with.
                    prt.TypeOfChange = Common.ChangeTypes.IsRenamed;
                    prt.ModifiedBy = CmdLetHelper.CurrentUser.LogName;

                    if (Access.PrintserverOperations.SetPrintserver(prt))
                    {
                        base.WriteObject(true);
                    }
                    else
                        CmdLetHelper.WriteError(Access.PrintserverOperations.GetLastError(), this);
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
