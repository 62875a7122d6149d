/*
 * PowerShell cmdlets that save, delete and list computer records through an APIAccess connection.
 * Each ProcessRecord follows the same sequence: get the connection from CmdLetHelper.GetApiAccess,
 * return if it is null, make one AutoConnectOperations call, then write true or the list on
 * success, or report GetLastError as an error. Thrown exceptions become non-terminating
 * ErrorRecords, and the finally block disposes the connection, including after early returns. The
 * unqualified Computer type resolves to the JalteRix.LMP wrapper, while Classes.Computer is the
 * record passed to the API.
 */
#region Imports
using System;
using System.Linq;
using System.Management.Automation;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
#endregion Imports

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Set, "Computer")]
    public class SetComputer : Cmdlet
    {
        private Computer _comp;

        /// <summary>
        /// Despite its name, this parameter carries the JalteRix.LMP.Computer wrapper whose values
        /// are copied into a new record.
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        public Computer Department
        {
            set { _comp = value; }
        }

        protected override void ProcessRecord()
        {
            APIAccess Api = null;
            try
            {
                base.ProcessRecord();
                Api = CmdLetHelper.GetApiAccess(this);
                // GetApiAccess receives the cmdlet, so any report of a failed connection is left
                // to it. The finally block still runs, with Api null.
                if (null == Api) return;

                Classes.Computer Comp = new Classes.Computer();

                // A blank ID marks a computer that was never saved, so CreateKey generates the
                // identifier and the change is flagged IsNew. Otherwise the existing ID is reused
                // and the save counts as an update.
                if (String.IsNullOrWhiteSpace(_comp.ID))
                {
                    Comp.CreateKey();
                    Comp.TypeOfChange = Common.ChangeTypes.IsNew;
                }
                else
                {
                    Comp.Identifier = _comp.ID;
                    Comp.TypeOfChange = Common.ChangeTypes.IsChanged;
                }

                // ItemName and FQDN both receive the wrapper's FQDN, so ShowComputers sorts
                // computers saved here by their FQDN.
                Comp.ItemName = Comp.FQDN = _comp.FQDN;
                Comp.NetbiosName = _comp.NetBIOSName;
                Comp.Description = _comp.Description;
                Comp.IPv4Object = _comp.GetIPv4();
                Comp.IPv6Object = _comp.GetIPv6();

                // The wrapper's own modification details are ignored. The record is stamped with
                // the current local time and the LogName of CmdLetHelper.CurrentUser.
                Comp.Modified = DateTime.Now;
                Comp.ModifiedBy = CmdLetHelper.CurrentUser.LogName;

                if (Api.AutoConnectOperations.SaveComputer(Comp))
                {
                    WriteObject(true);
                }
                else CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, e.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (null != Api) Api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Remove, "Computer")]
    public class RemoveComputer : Cmdlet
    {
        private string _name;

        [Parameter(Mandatory = true, Position = 1)]
        public string Name
        {
            set { _name = value; }
        }

        protected override void ProcessRecord()
        {
            APIAccess Api = null;
            try
            {
                base.ProcessRecord();
                Api = CmdLetHelper.GetApiAccess(this);
                if (null == Api) return;

                // The single Name parameter is passed as both arguments of GetComputerByName.
                Classes.Computer Comp = Api.AutoConnectOperations.GetComputerByName(_name, _name);
                // A failed lookup reports GetLastError and skips DeleteComputer, and the finally
                // block still disposes the connection.
                if (null == Comp)
                {
                    CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
                    return;
                }
                if (Api.AutoConnectOperations.DeleteComputer(Comp))
                {
                    WriteObject(true);
                }
                else CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, e.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (null != Api) Api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Remove, "ComputerByID")]
    public class RemoveComputerByID : Cmdlet
    {
        private string _Identifier;

        [Alias("ID")]
        [Parameter(Mandatory = true, Position = 1)]
        public string ComputerID
        {
            set { _Identifier = value; }
        }

        protected override void ProcessRecord()
        {
            APIAccess Api = null;
            try
            {
                base.ProcessRecord();
                Api = CmdLetHelper.GetApiAccess(this);
                if (null == Api) return;

                // Same flow as RemoveComputer, but the record is looked up by its identifier
                // instead of by name.
                Classes.Computer Comp = Api.AutoConnectOperations.GetComputer(_Identifier);
                if (null == Comp)
                {
                    CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
                    return;
                }
                if (Api.AutoConnectOperations.DeleteComputer(Comp))
                {
                    WriteObject(true);
                }
                else CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, e.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (null != Api) Api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Show, "Computers")]
    public class ShowComputers : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess Api = null;
            try
            {
                base.ProcessRecord();
                Api = CmdLetHelper.GetApiAccess(this);
                if (null == Api) return;

                // A null list means the query failed. An empty list is still written as an empty
                // result.
                System.Collections.Generic.List<JalteRix.LMP.Classes.Computer> Comps = Api.AutoConnectOperations.GetAllComputers(false);

                if (null != Comps)
                {
                    var temp = new System.Collections.Generic.List<ListItemComputer>();
                    // Records are ordered by ItemName and wrapped in ListItemComputer. WriteObject
                    // without enumeration sends the whole list as a single pipeline object rather
                    // than one object per computer.
                    foreach (JalteRix.LMP.Classes.Computer ord in Comps.OrderBy(ord => ord.ItemName)) temp.Add(new ListItemComputer(ord));
                    WriteObject(temp);
                }
                else CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, e.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (null != Api) Api.Dispose();
            }
        }
    }
}
