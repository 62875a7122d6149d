/*
 * Get-AdminGroup cmdlet that reads the admin domain and admin group settings. It writes them as
 * one list of label/value pairs with localized labels.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Get, "AdminGroup")]
    public class GetAdminGroup : Cmdlet
    {
        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                List<ProgramSetting> settings = new List<ProgramSetting>();
                // Each lookup is independent: a null result leaves that entry out. The written
                // list may therefore hold two, one or no items, and no error is written for a
                // missing setting.
                Classes.ProgramSetting set = Access.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.AdminDomain);
                if (set != null)
                    settings.Add(new ProgramSetting(CmdLetHelper.CommonResources.GetString("AccountDomain"), set.GetStringValue()));
                
                set = Access.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.AdminGroup);
                if (set != null)
                    settings.Add(new ProgramSetting(CmdLetHelper.CommonResources.GetString("GroupName"), set.GetStringValue()));

                // The list is written as a single object, not enumerated item by item.
                base.WriteObject(settings);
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
