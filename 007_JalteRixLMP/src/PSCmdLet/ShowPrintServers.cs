/*
 * Show-PrintServers cmdlet that fetches all print server records and wraps each one in a
 * ListItemPrintServer. The entries are sorted by item name and written as a single list object. A
 * null result from the API writes its last error instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Show, "PrintServers")]
    public class ShowPrintServers : Cmdlet
    {
        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                var prts = Access.PrintserverOperations.GetAllPrintserver();
                // Only null counts as failure; an empty collection writes an empty list.
                if(prts == null)
                {
                    CmdLetHelper.WriteError(Access.PrintserverOperations.GetLastError(), this);
                }
                else
                {
                    List<ListItemPrintServer> list = new List<ListItemPrintServer>();

                    // OrderBy uses the default string comparer on ItemName, which compares by the
                    // current culture.
                    foreach(Printserver s in prts.OrderBy(ord => ord.ItemName))
                    {
                        list.Add(new ListItemPrintServer(s));
                    }
                    // The whole list is written as one object, not item by item.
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
