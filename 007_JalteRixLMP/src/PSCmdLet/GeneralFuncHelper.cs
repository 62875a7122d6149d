/*
 * Shared helpers that let setting cmdlets read or write one global program setting through an API
 * access object supplied by the caller. Results go to the calling cmdlet's output and error
 * streams. Neither helper opens or disposes the access object, so its lifetime belongs to the
 * caller. Exceptions become error records on the caller instead of propagating.
 */
using System;
using System.Management.Automation;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.PSCmdLet;

namespace JalteRix.LMP.PSCmdLet
{
    internal static class GeneralFuncHelper
    {
        /// <summary>
        /// Writes one ProgramSetting whose label is the localized text for ResKey and whose value
        /// is the stored value as text. A null setting writes the API's last error instead.
        /// </summary>
        internal static void GetSetting(JalteRix.LMP.API.APIAccess AccessClass, Classes.ProgramSetting.ProgramSettings SettingID, string ResKey, System.Management.Automation.Cmdlet Caller)
        {
            try
            {
                var S = AccessClass.GeneralOperations.GetGlobalProgramSetting(SettingID);
                if (S != null)
                {
                    Caller.WriteObject(new ProgramSetting(CmdLetHelper.CommonResources.GetString(ResKey), S.SettingValue.ToString()));
                }
                else
                    CmdLetHelper.WriteError(AccessClass.GeneralOperations.GetLastError(), Caller);
            }
            catch(Exception ex)
            {
                Caller.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.NotSpecified, Caller));
            }
        }

        /// <summary>
        /// Shorthand for the overload below that fixes the setting type to GlobalSetting.
        /// </summary>
        internal static void SetSetting(JalteRix.LMP.API.APIAccess AccessClass, Classes.ProgramSetting.ProgramSettings SettingID, object SettingValue, Cmdlet Caller)
        {
            SetSetting(AccessClass, SettingID, Classes.ProgramSetting.SettingTypes.GlobalSetting, SettingValue, Caller);
        }

        /// <summary>
        /// Builds a new setting stamped with the current user's log name and writes true when the
        /// save succeeds. The SettingType given is carried on the object, but both overloads save
        /// through SetGlobalProgramSetting.
        /// </summary>
        internal static void SetSetting(JalteRix.LMP.API.APIAccess AccessClass, Classes.ProgramSetting.ProgramSettings SettingID, Classes.ProgramSetting.SettingTypes SettingType, object SettingValue, Cmdlet Caller)
        {
            try
            {
                var set = new Classes.ProgramSetting(SettingID, SettingValue, SettingType);
                set.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                if (AccessClass.GeneralOperations.SetGlobalProgramSetting(set))
                {
                    Caller.WriteObject(true);
                }
                else
                    CmdLetHelper.WriteError(AccessClass.GeneralOperations.GetLastError(), Caller);
            }
            catch (Exception ex)
            {
                Caller.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.NotSpecified, Caller));
            }
        }
    }
}
