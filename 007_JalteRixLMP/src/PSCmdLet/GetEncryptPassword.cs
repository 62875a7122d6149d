/*
 * Cmdlet that takes a mandatory, write-only Password parameter, passes it through
 * ASSpellCheck.SetSpell and writes the returned string to the pipeline. Any exception becomes a
 * non-terminating error record.
 */
#region Imports
using System;
using System.Management.Automation;
using System.Security;
using JalteRix.SharedComponents.Security;
#endregion Imports

namespace JalteRix.LMP.PSCmdLet
{
    [Cmdlet(VerbsCommon.Get, "EncryptPassword")]
    public class GetEncryptPassword : Cmdlet
    {
        private string _in;

        [Parameter(Mandatory = true, Position = 1)]
        [Alias("Pwd")]
        public string Password
        {
            set { _in = value; }
        }

        protected override void ProcessRecord()
        {
            try
            {
                base.ProcessRecord();
                // _in is filled only by parameter binding, which PowerShell completes before
                // ProcessRecord runs.
                string Pwd = ASSpellCheck.SetSpell(_in);
                WriteObject(Pwd);
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, e.ToString(), ErrorCategory.WriteError, this));
            }
        }
    }
}
