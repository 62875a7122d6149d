/*
 * Exposes infrastructure-object operations as PowerShell cmdlets: creating or updating an object,
 * reading one by ID, removing one by object or ID, renaming by ID, and listing one level of
 * children. The PowerShell-side InfrastructureObject named by the alias is converted to and from
 * JalteRix.LMP.Classes.InfrastructureObject, which the API takes and returns. Each ProcessRecord
 * opens an APIAccess through CmdLetHelper, returns at once if that is null, and disposes it in
 * finally. API calls signal failure by returning false or null, after which GetLastError supplies
 * the message for CmdLetHelper.WriteError.
 */
namespace JalteRix.LMP.PSCmdLet
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Management.Automation;
	using JalteRix.LMP.API;
	using JalteRix.LMP.Classes;
	using JalteRix.LMP.Common;
	using InfrastructureObject = JalteRix.LMP.InfrastructureObject;

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Set, "InfrastructureObject")]
	public class SetInfrastructureObject : Cmdlet
	{
		/// <summary>
		/// The object to save; _parent, when given, supplies a requested parent ID separate from
		/// the object's own ParentObjectIdentifier.
		/// </summary>
		private InfrastructureObject _obj;
		private InfrastructureObject _parent;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ISO")]
		public InfrastructureObject InfrastructureObject { set { _obj = value; } }

		[Parameter(Position = 2)]
		public InfrastructureObject ParentObject { set { _parent = value; } }

		/// <summary>
		/// Builds a fresh Classes object from the parameter's fields instead of sending the
		/// parameter itself. It stamps time and user, picks new or changed by ID and saves with
		/// SetInfrastructureObject.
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

				JalteRix.LMP.Classes.InfrastructureObject Obj = new global::JalteRix.LMP.Classes.InfrastructureObject();
				Obj.MyType = _obj.ObjectType;
				Obj.ItemName = _obj.ObjectName;
				Obj.Description = _obj.Description;
				// ParentIdentifier is copied from the object as-is; the ParentObject parameter
				// sets NewParentIdentifier instead, so both values can reach the API together.
				Obj.ParentIdentifier = _obj.ParentObjectIdentifier;

				Obj.Modified = DateTime.Now;
				Obj.ModifiedBy = CmdLetHelper.CurrentUser.LogName;

				// A blank ID makes CreateKey generate the identifier before saving as IsNew. A
				// given ID is kept and saved as IsChanged.
				if (string.IsNullOrWhiteSpace(_obj.ID))
				{
					Obj.CreateKey();
					Obj.TypeOfChange = ChangeTypes.IsNew;
				}
				else
				{
					Obj.Identifier = _obj.ID;
					Obj.TypeOfChange = ChangeTypes.IsChanged;
				}

				// Without ParentObject, NewParentIdentifier keeps whatever the new instance was
				// constructed with.
				if (_parent != null)
					Obj.NewParentIdentifier = _parent.ID;

				if (apiAcces.InfrastructureOperations.SetInfrastructureObject(Obj))
				{
					WriteObject(true);
				}
				else
					CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Get, "InfrastructureObjectByID")]
	public class GetInfrastructureObjectByID : Cmdlet
	{
		private string _Identifier;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string ObjectID { set { _Identifier = value; } }

		/// <summary>
		/// Uses GetInfrastructureObjectDetailed and wraps the result in the PowerShell-side
		/// InfrastructureObject; a null result is reported through GetLastError.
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

				JalteRix.LMP.Classes.InfrastructureObject tmpObj = apiAcces.InfrastructureOperations.GetInfrastructureObjectDetailed(this._Identifier);
				if (tmpObj == null)
					CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
				else
					WriteObject(new JalteRix.LMP.InfrastructureObject(tmpObj));
			}
			catch (Exception ex)
			{
				// In this cmdlet an exception's message is written to the output pipeline as a
				// plain string, not as an error record.
				WriteObject(ex.Message);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Remove, "InfrastructureObject")]
	public class RemoveInfrastructureObject : Cmdlet
	{
		private InfrastructureObject _object;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ISO")]
		public InfrastructureObject InfrastructureObject { set { _object = value; } }

		/// <summary>
		/// Deletes by the ID of the passed object only; the current user's LogName is sent with the
		/// delete.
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

				if (apiAcces.InfrastructureOperations.DeleteInfrastructureObject(this._object.ID, CmdLetHelper.CurrentUser.LogName))
				{
					WriteObject(true);
				}
				else
					CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Remove, "InfrastructureObjectByID")]
	public class RemoveInfrastructureObjectByID : Cmdlet
	{
		private string _Identifier;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string ObjectID { set { _Identifier = value; } }

		/// <summary>
		/// Same delete as Remove-InfrastructureObject, but the ID comes straight from the
		/// parameter, so no object has to be supplied first.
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

				if (apiAcces.InfrastructureOperations.DeleteInfrastructureObject(this._Identifier, CmdLetHelper.CurrentUser.LogName))
				{
					WriteObject(true);
				}
				else
					CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Rename, "InfrastructureObjectByID")]
	public class RenameInfrastructureObjectByID : Cmdlet
	{
		private string _Identifier;
		private string _Name;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string ObjectID { set { _Identifier = value; } }

		[Parameter(Mandatory = true, Position = 2)]
		public string NewName { set { _Name = value; } }


		/// <summary>
		/// Loads the stored object, changes only ItemName, marks it IsRenamed and saves it back.
		/// Two API calls are made, and a failure of either is reported through GetLastError.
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

				JalteRix.LMP.Classes.InfrastructureObject tmpObj = apiAcces.InfrastructureOperations.GetInfrastructureObject(this._Identifier);
				if (tmpObj == null)
					CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
				else
				{
					tmpObj.ItemName = this._Name;
					tmpObj.TypeOfChange = ChangeTypes.IsRenamed;
					// Only ModifiedBy is stamped on this path; Modified is not set here, unlike in
					// Set-InfrastructureObject.
					tmpObj.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
					if (apiAcces.InfrastructureOperations.SetInfrastructureObject(tmpObj))
					{
						WriteObject(true);
					}
					else
						CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
				}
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Show, "InfrastructureLevel")]
	public class ShowInfrastructureLevel : Cmdlet
	{
		private InfrastructureObject _parent;

		[Parameter(Position = 1)]
		public InfrastructureObject Parent { set { _parent = value; } }

		/// <summary>
		/// Lists one level of the hierarchy. With no Parent, an empty string is passed as the
		/// parent ID; otherwise the parent's ID is used. The children are ordered by ItemName and
		/// written as list items.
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

				string bufferParentID = string.Empty;
				if (_parent != null)
					bufferParentID = _parent.ID;
				List<JalteRix.LMP.Classes.InfrastructureObject> bufferLocations = apiAcces.InfrastructureOperations.GetInfrastructureLevel(bufferParentID);
				if (bufferLocations == null)
					CmdLetHelper.WriteError(apiAcces.InfrastructureOperations.GetLastError(), this);
				else
				{
					List<ListItemInfrastructureObject> bufferResult = new List<ListItemInfrastructureObject>();
					foreach (JalteRix.LMP.Classes.InfrastructureObject infrastructureObject in bufferLocations.OrderBy(ord => ord.ItemName))
						bufferResult.Add(new ListItemInfrastructureObject(infrastructureObject));

					// Written as one collection object, as in Show-FavoritesLists.
					WriteObject(bufferResult);
				}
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
}
