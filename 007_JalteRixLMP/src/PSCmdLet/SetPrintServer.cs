/*
 * Set-PrintServer cmdlet that copies a PrintServer parameter object into a new Printserver record
 * and saves it. A blank ID creates a new record with a fresh key; any other ID updates the record
 * with that identifier. Folder entries carry only name, description, folder flag and modification
 * data. Server entries also get the address, naming and connect settings. The cmdlet writes true
 * when SetPrintserver succeeds and the API's last error otherwise.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Set, "PrintServer")]
    public class SetPrintServer : Cmdlet
    {
        private PrintServer _server;
        [Parameter(Mandatory = true, Position = 1)]
        [Alias("Server")]
        public PrintServer PrintServer { get { return _server; } set { _server = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // The record is built fresh rather than loaded, so any field not copied below is
                // saved with the Printserver defaults.
                JalteRix.LMP.Classes.Printserver prt = new Classes.Printserver();

                // Null, empty and whitespace-only IDs all count as new; for example, an ID of " "
                // creates a new record.
                if(string.IsNullOrWhiteSpace(_server.ID))
                {
                    prt.CreateKey();
                    prt.TypeOfChange = Common.ChangeTypes.IsNew;
                }
                else
                {
                    prt.Identifier = _server.ID;
                    prt.TypeOfChange = Common.ChangeTypes.IsChanged;
                }

                prt.ItemName = _server.ServerName;
                prt.Description = _server.Description;
                prt.IsFolder = _server.IsFolder;
                prt.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                // Modified is taken from local time, not UTC.
                prt.Modified = DateTime.Now;
                
                if (!prt.IsFolder)
                {
                    prt.UseFQDN4ShareName = _server.UseFQDNForShareName;
                    prt.IPv4String = _server.IPv4;
                    // Both the string and the object form of each address are copied from the
                    // parameter object.
                    prt.IPv4Object = _server._ip4;
                    prt.IPv6String = _server.IPv6;
                    prt.IPv6Object = _server._ip6;
                    prt.FQDN = _server.FQDN;
                    prt.NetbiosName = _server.NetBIOSName;

                    // An unset connect type is saved as the default IPv6AndIPv4.
                    if (_server.ConnectWith == Common.ConnectType.None) _server.ConnectWith = Common.ConnectType.IPv6AndIPv4;
                    prt.ConnectWith = _server.ConnectWith;
                    // A blank NetBIOS name falls back to the server name; for example, ServerName
                    // "PRN01" with no NetBIOS name saves NetbiosName "PRN01".
                    if (string.IsNullOrWhiteSpace(_server.NetBIOSName))
                    {
                        prt.NetbiosName = prt.ItemName;
                    }
                }

                if (Access.PrintserverOperations.SetPrintserver(prt))
                {
                    base.WriteObject(true);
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
