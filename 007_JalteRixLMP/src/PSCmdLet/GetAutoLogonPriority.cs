using System;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Get, "AutoLogonPriority")]
    public class GetAutoLogonPriority : Cmdlet
    {
        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                Access = CmdLetHelper.GetApiAccess(this);
                if (Access == null) return;

                Classes.ProgramSetting set = Access.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.AutoLogOnHighestPriority);
                if (set != null)
                {
                    string sVal;
                    AutoLogonCategories val;
                    // The TryParse result is ignored; text that does not parse leaves the default
                    // enum value, which is then shown as not defined when None is that
                    // default.
                    Enum.TryParse(set.GetStringValue(), out val);

                    // None is shown with the localized not defined text, not with the enum
                    // name.
                    if (val == AutoLogonCategories.None)
                    {
                        sVal = CmdLetHelper.CommonResources.GetString("NotDefined");
                    }
                    else
                        sVal = val.ToString();

                    base.WriteObject(new ProgramSetting(CmdLetHelper.CommonResources.GetString("AutoLogonPriority"), sVal));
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
