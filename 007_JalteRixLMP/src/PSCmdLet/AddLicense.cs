/*
 * PowerShell Add-License cmdlet that passes a license file path to the license import API and
 * reports the outcome. It writes true when ImportLicense succeeds and the API's last error when it
 * fails.
 */
using System;
using System.Management.Automation;

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Add, "License")]
    public class AddLicense : Cmdlet
    {
        string _path;
        /// <summary>
        /// Mandatory, write-only parameter; the value is kept in _path and passed unchanged to
        /// ImportLicense.
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        public string License { set { _path = value; } }

        protected override void ProcessRecord()
        {
            API.APIAccess Access = null;

            try
            {
                base.ProcessRecord();
                // This uses the license-import variant of the access helper. A null result ends
                // the record with no output.
                Access = CmdLetHelper.GetApiAccess4LicenseImport(this);
                if (Access == null) return;

                var import = Access.GeneralOperations.ImportLicense(_path);

                if (!import)
                {
                    CmdLetHelper.WriteError(Access.GeneralOperations.GetLastError(), this);
                    return;
                }

                base.WriteObject(true);
            }
            catch (Exception ex)
            {
                base.WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.NotSpecified, this));
            }
            finally
            {
                // Runs on the early returns and after exceptions as well, so the access opened
                // above is released.
                if (Access != null)
                    Access.Dispose();
            }
        }
    }
}
