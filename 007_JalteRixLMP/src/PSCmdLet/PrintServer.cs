/*
 * Provides PowerShell cmdlets that fetch a print server by name or by ID and wrap the API's
 * Printserver in the PowerShell-side PrintServer. A third cmdlet creates an empty PrintServer
 * locally. The two lookups open an APIAccess through CmdLetHelper, report a null result with
 * GetLastError, and dispose the access in finally. New-PrintServer makes no API call; it stamps
 * the current user as modifier and emits the object.
 */
namespace JalteRix.LMP.PSCmdLet
{
	using System;
	using System.Management.Automation;
	using JalteRix.LMP.API;
	using JalteRix.LMP.Classes;

	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Get, "PrintServer")]
	public class GetPrintServer : Cmdlet
	{
		private string _name;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("Name")]
		public string ServerName { set { _name = value; } }

		/// <summary>
		/// A null Printserver means the lookup failed; the message then comes from
		/// PrintserverOperations.GetLastError on the same access.
		/// </summary>
		protected override void ProcessRecord()
		{
			APIAccess apiAcces = null;
			try
			{
				base.ProcessRecord();
				apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				Printserver printserver = apiAcces.PrintserverOperations.GetPrintserverByName(this._name);
				if (printserver != null)
					WriteObject(new PrintServer(printserver));
				else
					CmdLetHelper.WriteError(apiAcces.PrintserverOperations.GetLastError(), this);
			}
			catch (Exception ex)
			{
				WriteError(new ErrorRecord(ex,
													ex.ToString(),
													ErrorCategory.InvalidOperation,
													this));
			}
			finally
			{
				if (apiAcces != null)
				{
                    apiAcces.Dispose();
                }
			}
		}
	}

	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Get, "PrintServerByID")]
	public class GetPrintServerByID : Cmdlet
	{
		private string _Identifier;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string PrintserverID { set { _Identifier = value; } }

		/// <summary>
		/// Same flow as Get-PrintServer, with GetPrintserver resolving the identifier instead of
		/// the name.
		/// </summary>
		protected override void ProcessRecord()
		{
			APIAccess apiAcces = null;
			try
			{
				base.ProcessRecord();
				apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				Printserver printserver = apiAcces.PrintserverOperations.GetPrintserver(this._Identifier);
				if (printserver != null)
					WriteObject(new PrintServer(printserver));
				else
					CmdLetHelper.WriteError(apiAcces.PrintserverOperations.GetLastError(), this);
			}
			catch (Exception ex)
			{
				WriteError(new ErrorRecord(ex,
													ex.ToString(),
													ErrorCategory.InvalidOperation,
													this));
			}
			finally
			{
				if (apiAcces != null)
				{
                    apiAcces.Dispose();
                }
			}
		}
	}

	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.New, "PrintServer")]
	public class NewPrintServer : Cmdlet
	{
		/// <summary>
		/// Creates no APIAccess; only CmdLetHelper.CurrentUser supplies the LogName passed to
		/// SetModifier before the new object is written.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				PrintServer printServer = new PrintServer();
				printServer.SetModifier(CmdLetHelper.CurrentUser.LogName);
				WriteObject(printServer);
			}
			catch (Exception ex)
			{
				WriteError(new ErrorRecord(ex,
													ex.ToString(),
													ErrorCategory.InvalidOperation,
													this));
			}
		}
	}
}
