/*
 * PowerShell cmdlets for creating, reading, saving, deleting and listing program users through an
 * APIAccess connection. New-ProgramUser only returns an empty JalteRix.LMP.ProgramUser wrapper,
 * which a script can fill and hand to Set-ProgramUser, and the Get cmdlets return the same wrapper
 * built from a stored Classes.ProgramUser. Every other ProcessRecord gets the connection and
 * returns early if it is null. It then makes one AutoConnectOperations call, writes a result or
 * GetLastError, turns exceptions into non-terminating ErrorRecords and disposes the connection in
 * finally. Users are addressed either by domain plus user name or by identifier.
 */
#region Imports
using System;
using System.Management.Automation;
using System.Linq;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
#endregion Imports

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.New, "ProgramUser")]
    public class NewProgramUser : Cmdlet
    {
        protected override void ProcessRecord()
        {
            try
            {
                base.ProcessRecord();
                // No APIAccess is opened here, and the object holds only the defaults set by its
                // parameterless constructor.
                WriteObject(new ProgramUser());
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, e.ToString(), ErrorCategory.WriteError, this));
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "ProgramUser")]
    public class GetProgramUser : Cmdlet
    {
        private string _name;
        private string _domain;

        /// <summary>
        /// Domain is position 1 and UserName position 2 on the command line, but GetProgramUser
        /// receives the name first and the domain second.
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        public string Domain
        {
            set { _domain = value; }
        }

        [Alias("Name")]
        [Parameter(Mandatory = true, Position = 2)]
        public string UserName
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

                // The third argument is true here and in RemoveProgramUser. A null result is
                // treated as a failed lookup and reported through GetLastError.
                Classes.ProgramUser User = Api.AutoConnectOperations.GetProgramUser(_name, _domain, true);

                // The stored record is wrapped in JalteRix.LMP.ProgramUser before output, so
                // callers receive the type that Set-ProgramUser accepts.
                if (null != User) WriteObject(new JalteRix.LMP.ProgramUser(User));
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

    [Cmdlet(VerbsCommon.Get, "ProgramUserByID")]
    public class GetProgramUserByID : Cmdlet
    {
        private string _Identifier;

        [Alias("ID")]
        [Parameter(Mandatory = true, Position = 1)]
        public string UserID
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

                // The one-argument overload looks the user up by identifier rather than by name
                // and domain.
                Classes.ProgramUser User = Api.AutoConnectOperations.GetProgramUser(_Identifier);

                if (null != User) WriteObject(new JalteRix.LMP.ProgramUser(User));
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

    [Cmdlet(VerbsCommon.Set, "ProgramUser")]
    public class SetProgramUser : Cmdlet
    {
        /// <summary>
        /// Resolves to JalteRix.LMP.ProgramUser, the wrapper produced by New-ProgramUser and
        /// Get-ProgramUser, not to Classes.ProgramUser.
        /// </summary>
        private ProgramUser _user;

        [Parameter(Mandatory = true, Position = 1)]
        public ProgramUser User
        {
            set { _user = value; }
        }

        protected override void ProcessRecord()
        {
            APIAccess Api = null;
            try
            {
                base.ProcessRecord();
                Api = CmdLetHelper.GetApiAccess(this);
                if (null == Api) return;

                Classes.ProgramUser NewUser = new Classes.ProgramUser();

                // A blank ID means the wrapper was never loaded from storage, so CreateKey makes a
                // new identifier and the change is flagged IsNew. Otherwise UserID keeps the
                // existing key and the change is IsChanged.
                if (String.IsNullOrWhiteSpace(_user.ID))
                {
                    NewUser.CreateKey();
                    NewUser.TypeOfChange = Common.ChangeTypes.IsNew;
                }
                else
                {
                    NewUser.UserID = _user.ID;
                    NewUser.TypeOfChange = Common.ChangeTypes.IsChanged;
                }

                // Only UserName and Domain are copied from the wrapper into the fresh record.
                NewUser.UserName = _user.UserName;
                NewUser.Domain = _user.Domain;

                // Modification time and author come from the current clock and
                // CmdLetHelper.CurrentUser, not from the wrapper's LastModified values.
                NewUser.Modified = DateTime.Now;
                NewUser.ModifiedBy = CmdLetHelper.CurrentUser.LogName;

                if (Api.AutoConnectOperations.SetProgramUser(NewUser))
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

    [Cmdlet(VerbsCommon.Remove, "ProgramUser")]
    public class RemoveProgramUser : Cmdlet
    {
        private string _name;
        private string _domain;

        /// <summary>
        /// Positions and argument order match Get-ProgramUser: domain first on the command line,
        /// name first in the lookup.
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        public string Domain
        {
            set { _domain = value; }
        }

        [Parameter(Mandatory = true, Position = 2)]
        [Alias("Name")]
        public string UserName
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

                // The user is fetched first because DeleteProgramUser takes the full record. A
                // null result stops here with GetLastError, and nothing is deleted.
                Classes.ProgramUser User = Api.AutoConnectOperations.GetProgramUser(_name, _domain, true);

                if (null == User)
                {
                    CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
                    return;
                }
                if (Api.AutoConnectOperations.DeleteProgramUser(User))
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

    [Cmdlet(VerbsCommon.Remove, "ProgramUserByID")]
    public class RemoveProgramUserByID : Cmdlet
    {
        private string _Identifier;

        [Alias("ID")]
        [Parameter(Mandatory = true, Position = 1)]
        public string UserID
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

                // Same flow as RemoveProgramUser, with the lookup done by identifier.
                Classes.ProgramUser User = Api.AutoConnectOperations.GetProgramUser(_Identifier);

                if (null == User)
                {
                    CmdLetHelper.WriteError(Api.AutoConnectOperations.GetLastError(), this);
                    return;
                }
                if (Api.AutoConnectOperations.DeleteProgramUser(User))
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

    [Cmdlet(VerbsCommon.Show, "ProgramUsers")]
    public class ShowProgramUsers : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess Api = null;
            try
            {
                base.ProcessRecord();
                Api = CmdLetHelper.GetApiAccess(this);
                if (null == Api) return;

                // A null list signals failure. An empty list is written as an empty result.
                System.Collections.Generic.List<Classes.ProgramUser> Users = Api.AutoConnectOperations.GetAllProgramUsers();

                if (null != Users)
                {
                    System.Collections.Generic.List<ListItemProgramUser> temp = new System.Collections.Generic.List<ListItemProgramUser>();
                    // Users are sorted by LogName and wrapped in ListItemProgramUser. The list
                    // goes out as one pipeline object because WriteObject is called without
                    // enumeration.
                    foreach (JalteRix.LMP.Classes.ProgramUser ord in Users.OrderBy(ord => ord.LogName)) temp.Add(new ListItemProgramUser(ord));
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
