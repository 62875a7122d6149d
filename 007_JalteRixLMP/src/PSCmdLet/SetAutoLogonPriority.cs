/*
 * Set-AutoLogonPriority cmdlet that saves the chosen auto logon category as the highest-priority
 * setting. The value is stored as the enum's integer value in text form. It writes true when the
 * save succeeds and the API's last error otherwise.
 */
using System;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Set, "AutoLogonPriority")]
    public class SetAutoLogonPriority : Cmdlet
    {
        AutoLogonCategories _cat;
        [Parameter(Mandatory = true, Position = 1)]
        public AutoLogonCategories Category { set { _cat = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                // None is stored as PrivateList, so the stored priority is never None when
                // set from here.
                if (_cat == AutoLogonCategories.None)
                {
                    _cat = AutoLogonCategories.PrivateList;
                }
                // The access is opened only after the category has been adjusted; a null access
                // ends the record before anything is saved.
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                // For example, a category whose underlying value is 2 is stored as the text "2";
                // Enum.TryParse in Get-AutoLogonPriority accepts such numeric text when reading it
                // back.
                Classes.ProgramSetting set = new Classes.ProgramSetting(Classes.ProgramSetting.ProgramSettings.AutoLogOnHighestPriority, ((int)_cat).ToString(), Classes.ProgramSetting.SettingTypes.GlobalSetting);
                set.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                // This cmdlet saves through SetProgramSetting, whereas the other setting writers
                // here use SetGlobalProgramSetting.
                if (Access.GeneralOperations.SetProgramSetting(set))
                {
                    base.WriteObject(true);
                }
                else
                    CmdLetHelper.WriteError(Access.GeneralOperations.GetLastError(), this);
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
