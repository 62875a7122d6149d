/*
 * Set-AdminGroup cmdlet that stores the admin domain and admin group as two global program
 * settings. Before saving, it runs two Active Directory checks: the group must exist in the
 * domain, and a membership check on the domain and group must pass. If either check fails, it
 * writes an error record and stores nothing. The two settings are saved one after the other from a
 * single ProgramSetting object. If the second save fails, the new domain stays stored alongside
 * the old group.
 */
using System;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Set, "AdminGroup")]
    public class SetAdminGroup : Cmdlet
    {
        string _Group;
        string _Domain;
        [Parameter(Mandatory = true, Position = 1)]
        public string Domain { set { _Domain = value; } }
        [Parameter(Mandatory = true, Position = 2)]
        public string GroupName { set { _Group = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // Existence is checked before membership, so a missing group is reported as
                // ItemNotFoundException, not as a membership failure.
                if (!JalteRix.SharedComponents.ActiveDirectory.ADFunctions.GroupExists(_Domain, _Group))
                {
                    // The localized message is formatted with the group as argument 0 and the
                    // domain as argument 1.
                    Exception ex = new ItemNotFoundException(string.Format(CmdLetHelper.CommonResources.GetString("MessageAdminGroupNotInDomain"), _Group, _Domain));
                    base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.NotSpecified, this));
                    return;
                }

                if (!JalteRix.SharedComponents.ActiveDirectory.ADFunctions.IsUserMemberOfGroup(_Domain, _Group))
                {
                    Exception ex = new MemberAccessException(string.Format(CmdLetHelper.CommonResources.GetString("MessageNoMemberOfGroup"), _Group));
                    base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.NotSpecified, this));
                    return;
                }

                Classes.ProgramSetting set = new Classes.ProgramSetting(Classes.ProgramSetting.ProgramSettings.AdminDomain, _Domain, Classes.ProgramSetting.SettingTypes.GlobalSetting);
                // ModifiedBy is set once here and stays on the object for the second save below.
                set.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                if (!Access.GeneralOperations.SetGlobalProgramSetting(set))
                {
                    CmdLetHelper.WriteError(Access.GeneralOperations.GetLastError(), this);
                    return;
                }

                // The same object is reused; only SettingID and SettingValue change, so the
                // setting type and ModifiedBy carry over from the first save.
                set.SettingID = Classes.ProgramSetting.ProgramSettings.AdminGroup;
                set.SettingValue = _Group;

                if (!Access.GeneralOperations.SetGlobalProgramSetting(set))
                {
                    CmdLetHelper.WriteError(Access.GeneralOperations.GetLastError(), this);
                    return;
                }

                // True is written only after both saves succeed.
                base.WriteObject(true);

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
