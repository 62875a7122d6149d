/*
 * These are PowerShell cmdlets that get and set global program settings through an API session.
 * Each ProcessRecord opens an APIAccess with CmdLetHelper.GetApiAccess and stops quietly if that
 * returns null. It then does a single read or write and disposes the session in finally, whether
 * the work succeeded or threw. Flag and name settings go through GeneralFuncHelper, which takes a
 * setting key and an output label. The two Get-Next cmdlets read a stored file-time value and
 * format it themselves. The Start cmdlets write 0 to that same value, and any exception becomes a
 * non-terminating error record.
 */
using System;
using System.Management.Automation;
using JalteRix.LMP.API;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.PSCmdLet
{
    /// <summary>
    /// Reads the setting under the RootItemName key and labels the output "CompanyName".
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "CompanyName")]
    public class GetCompanyName : Cmdlet
    {
        protected override void ProcessRecord()
        {
            // Declared outside the try and set to null so that finally can test it. If
            // GetApiAccess throws, there is nothing to dispose.
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                // When no session is available, the cmdlet writes nothing itself. The finally
                // block still runs, and the null check there skips Dispose.
                if (api == null)return;
                GeneralFuncHelper.GetSetting(api, Classes.ProgramSetting.ProgramSettings.RootItemName, "CompanyName", this);
            }
            catch (Exception ex)
            {
                // The exception text, stack trace included, becomes the ErrorId. Read cmdlets also
                // report the WriteError category. The error is non-terminating, so the pipeline
                // continues.
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                // This releases the session on every path: success, early return after a failed
                // open is not reached here since api is null, and exceptions.
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Set, "CompanyName")]
    public class SetCompanyName : Cmdlet
    {
        /// <summary>
        /// Holds the value PowerShell binds to CompanyName or its Name alias before ProcessRecord
        /// runs.
        /// </summary>
        private string _Name;
        /// <summary>
        /// The property is set-only because the cmdlet only consumes it. Mandatory makes PowerShell
        /// prompt when it is missing, and Position 1 lets it be given without a name.
        /// </summary>
        [Alias(new string[] { "Name" })]
        [Parameter(Mandatory = true, Position = 1)]
        public string CompanyName
        {
            set
            {
                _Name = value;
            }
        }

        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // This is the string overload of SetSetting. It writes the bound name under the
                // same RootItemName key that Get-CompanyName reads.
                GeneralFuncHelper.SetSetting(api, Classes.ProgramSetting.ProgramSettings.RootItemName, _Name, this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "RegisterComputerName")]
    public class GetRegisterComputerName : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // The setting key is RegisterComputerAtLogin while the output label is
                // RegisterComputerName; the label string is also the resource name used for
                // display.
                GeneralFuncHelper.GetSetting(api, Classes.ProgramSetting.ProgramSettings.RegisterComputerAtLogin, "RegisterComputerName", this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Set, "RegisterComputerName")]
    public class SetRegisterComputerName : Cmdlet
    {
        /// <summary>
        /// Starts out false, but the mandatory parameter guarantees binding assigns it before
        /// ProcessRecord.
        /// </summary>
        private bool _reg;
        [Parameter(Mandatory = true, Position = 1)]
        [Alias(new string[] { "RCN" })]
        public bool RegisterComputerName
        {
            set
            {
                _reg = value;
            }
        }

        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // This is the bool overload of SetSetting. It writes the RegisterComputerAtLogin
                // key that Get-RegisterComputerName reads back.
                GeneralFuncHelper.SetSetting(api, Classes.ProgramSetting.ProgramSettings.RegisterComputerAtLogin, _reg, this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "ReadPrinterProperties")]
    public class GetReadPrinterProperties : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // This reads the on/off flag RefreshPrintersAutomatically, which is separate
                // from the schedule time that Get-NextReadPrinterProperties shows.
                GeneralFuncHelper.GetSetting(api, Classes.ProgramSetting.ProgramSettings.RefreshPrintersAutomatically, "ReadPrinterProperties", this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "NextReadPrinterProperties")]
    public class GetNextReadPrinterProperties : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // The setting is read directly, not through GeneralFuncHelper.GetSetting, because
                // the raw number must be turned into a date string first.
                var setting = api.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.NextReadPrintersRun);
                // A null result means the read failed. The else branch reports the last error
                // recorded by GeneralOperations and writes no object.
                if (setting != null)
                {
                    // The value is treated as a Windows file time: 100-nanosecond ticks since
                    // 1601-01-01 UTC.
                    var value = setting.GetInt64Value();
                    string dtstring;
                    // Zero is the value the Start cmdlet writes. It is shown as the NotDefined
                    // resource text rather than converted to the date 1601-01-01.
                    if (value == 0)
                    {
                        dtstring = CmdLetHelper.CommonResources.GetString("NotDefined");
                    }
                    else
                    {
                        // FromFileTimeUtc keeps the result in UTC, and "G" formats it with the
                        // current culture. For example, 864000000000 (one day of ticks) gives
                        // 1601-01-02 00:00:00 UTC. A negative or out-of-range value throws and
                        // ends up in the catch below.
                        dtstring = DateTime.FromFileTimeUtc(value).ToString("G");
                    }
                    // The output uses the same resource label as Get-ReadPrinterProperties, so the
                    // two objects differ only in their values.
                    base.WriteObject(new ProgramSetting(CmdLetHelper.CommonResources.GetString("ReadPrinterProperties"), dtstring));
                }
                else
                {
                    // The cast to IOperations is what gives access to GetLastError on
                    // GeneralOperations.
                    CmdLetHelper.WriteError(((IOperations)api.GeneralOperations).GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Set, "ReadPrinterProperties")]
    public class SetReadPrinterProperties : Cmdlet
    {
        private bool _read;
        /// <summary>
        /// Set-ReadPrinterPermissions uses the same RPP alias. The aliases do not clash because
        /// each one is scoped to its own cmdlet.
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        [Alias(new string[] { "RPP" })]
        public bool ReadPrinterProperties
        {
            set
            {
                _read = value;
            }
        }

        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // Writes the on/off flag that Get-ReadPrinterProperties reads. The schedule value
                // is left untouched.
                GeneralFuncHelper.SetSetting(api, Classes.ProgramSetting.ProgramSettings.RefreshPrintersAutomatically, _read, this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsLifecycle.Start, "ReadPrinterProperties")]
    public class StartReadPrinterProperties : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // This overload takes an explicit setting type and stores 0 as a global setting in
                // NextReadPrintersRun. Afterwards, Get-NextReadPrinterProperties prints
                // NotDefined.
                GeneralFuncHelper.SetSetting(api, Classes.ProgramSetting.ProgramSettings.NextReadPrintersRun, Classes.ProgramSetting.SettingTypes.GlobalSetting, 0, this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "ReadPrinterPermissions")]
    public class GetReadPrinterPermissions : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // Same pattern as Get-ReadPrinterProperties, but for the permissions flag, with
                // label "ReadPrinterPermissions".
                GeneralFuncHelper.GetSetting(api, Classes.ProgramSetting.ProgramSettings.ReadPrinterPermissionsAutomatically, "ReadPrinterPermissions", this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "NextReadPrinterPermissions")]
    public class GetNextReadPrinterPermissions : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // Reads the internal schedule value, not the ReadPrinterPermissionsAutomatically
                // on/off flag that Get-ReadPrinterPermissions returns.
                var setting = api.GeneralOperations.GetGlobalProgramSetting(Classes.ProgramSetting.ProgramSettings.NextReadPrinterPermissionsRun);
                // A null result means the read failed, and the last API error is reported in place
                // of output.
                if (setting != null)
                {
                    var value = setting.GetInt64Value();
                    string dtstring;
                    // A stored 0, as written by Start-ReadPrinterPermissions, shows as NotDefined
                    // and is not converted to a date.
                    if (value == 0)
                    {
                        dtstring = CmdLetHelper.CommonResources.GetString("NotDefined");
                    }
                    else
                    {
                        // Converts file-time ticks to a UTC date formatted with "G". Values
                        // outside DateTime's range throw and are caught below.
                        dtstring = DateTime.FromFileTimeUtc(value).ToString("G");
                    }
                    // The label matches the one Get-ReadPrinterPermissions uses for the on/off
                    // flag.
                    base.WriteObject(new ProgramSetting(CmdLetHelper.CommonResources.GetString("ReadPrinterPermissions"), dtstring));
                }
                else
                {
                    CmdLetHelper.WriteError(((IOperations)api.GeneralOperations).GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Set, "ReadPrinterPermissions")]
    public class SetReadPrinterPermissions : Cmdlet
    {
        private bool _read;
        [Parameter(Mandatory = true, Position = 1)]
        [Alias(new string[] { "RPP" })]
        public bool ReadPrinterPermissions
        {
            set
            {
                _read = value;
            }
        }

        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // Writes only the ReadPrinterPermissionsAutomatically flag.
                // NextReadPrinterPermissionsRun is changed only by Start-ReadPrinterPermissions.
                GeneralFuncHelper.SetSetting(api, Classes.ProgramSetting.ProgramSettings.ReadPrinterPermissionsAutomatically, _read, this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }

    [Cmdlet(VerbsLifecycle.Start, "ReadPrinterPermissions")]
    public class StartReadPrinterPermissions : Cmdlet
    {
        protected override void ProcessRecord()
        {
            APIAccess api = null;
            try
            {
                base.ProcessRecord();
                api = CmdLetHelper.GetApiAccess(this);
                if (api == null) return;
                // Stores 0 as a global setting in NextReadPrinterPermissionsRun, mirroring
                // Start-ReadPrinterProperties for the permissions schedule.
                GeneralFuncHelper.SetSetting(api, Classes.ProgramSetting.ProgramSettings.NextReadPrinterPermissionsRun, Classes.ProgramSetting.SettingTypes.GlobalSetting, 0, this);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (api != null) api.Dispose();
            }
        }
    }
}
