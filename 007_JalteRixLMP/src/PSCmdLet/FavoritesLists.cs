/*
 * Exposes favorites-list operations as PowerShell cmdlets: saving a list, showing the current
 * user's lists, installing the printers of the active, named or ID-selected list, and removing or
 * renaming a list by name or ID. Each ProcessRecord obtains an APIAccess from CmdLetHelper and
 * returns at once if that is null. Where the lookup needs a user, it resolves the list for
 * CmdLetHelper.CurrentUser, then hands the work to the API or to FavListHelper. API failures go to
 * CmdLetHelper.WriteError with the operation's GetLastError text, and any thrown exception becomes
 * an InvalidOperation ErrorRecord.
 */
namespace JalteRix.LMP.PSCmdLet
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Management.Automation;
	using JalteRix.LMP.API;
	using JalteRix.LMP.Classes;

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Set, "FavoritesList")]
	public class SetFavoritesList : Cmdlet
	{
		/// <summary>
		/// Holds the PowerShell-side list passed as List; its fields are copied into a
		/// Classes.FavoriteList before saving, so the parameter object itself never reaches the
		/// API.
		/// </summary>
		private FavoritesList _list;

		[Parameter(Mandatory = true, Position = 1)]
		public FavoritesList List { set { _list = value; } }

		/// <summary>
		/// Maps the parameter onto a FavoriteList and decides new versus changed from its ID. It
		/// stamps the modification time and user, saves through FavoriteListOperations.SaveList and
		/// writes true on success.
		/// </summary>
		protected override void ProcessRecord()
		{
			// Declared outside try so that finally can dispose whatever access was obtained,
			// including when a later step throws.
			APIAccess apiAcces = null;
			try
			{
				base.ProcessRecord();
				apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				JalteRix.LMP.Classes.FavoriteList bufferFavoriteList = new JalteRix.LMP.Classes.FavoriteList();
				bufferFavoriteList.Identifier = this._list.ID;
				bufferFavoriteList.ItemName = this._list.ListName;
				bufferFavoriteList.Description = this._list.Description;
				// IsPublicList false, which is also the default for a bool, selects PrivateList.
				if (this._list.IsPublicList)
					bufferFavoriteList.ListType = JalteRix.LMP.Common.ListTypes.PublicList;
				else
					bufferFavoriteList.ListType = JalteRix.LMP.Common.ListTypes.PrivateList;

				// A blank or whitespace-only ID means the list is new and is saved as IsNew. Any
				// other ID is saved as IsChanged of that list.
				if (string.IsNullOrWhiteSpace(bufferFavoriteList.Identifier))
					bufferFavoriteList.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsNew;
				else
					bufferFavoriteList.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsChanged;

				// Local time from DateTime.Now, not UTC, is recorded as the modification time.
				bufferFavoriteList.Modified = DateTime.Now;
				bufferFavoriteList.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
				// SaveList reports success as a bool; on false the reason is read from the same
				// apiAcces with GetLastError, before finally disposes it.
				if (apiAcces.FavoriteListOperations.SaveList(bufferFavoriteList))
				{
					WriteObject(true);
				}
				else
					CmdLetHelper.WriteError(apiAcces.FavoriteListOperations.GetLastError(), this);
			}
			catch (Exception ex)
			{
				// ex.ToString() serves as the ErrorRecord's error ID, so the ID carries the
				// message and stack trace rather than a fixed code.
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
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Show, "FavoritesLists")]
	public class ShowFavoritesLists : Cmdlet
	{
		/// <summary>
		/// Fetches every list GetAllList returns for the current user's UserID, orders them by
		/// ItemName and wraps each in a ListItemFavoritesList for display.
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

				// A null result signals failure; an empty list is not an error and produces an
				// empty collection on output.
				List<FavoriteList> bufferFavoriteLists = apiAcces.FavoriteListOperations.GetAllList(CmdLetHelper.CurrentUser.UserID);
				if (bufferFavoriteLists == null)
					CmdLetHelper.WriteError(apiAcces.FavoriteListOperations.GetLastError(), this);
				else
				{
					List<ListItemFavoritesList> bufferResult = new List<ListItemFavoritesList>();
					foreach (FavoriteList favoriteList in bufferFavoriteLists.OrderBy(ord => ord.ItemName))
						bufferResult.Add(new ListItemFavoritesList(favoriteList));

					// WriteObject without enumeration sends the whole list as a single pipeline
					// object, so downstream commands receive one collection rather than one item
					// per favorites list.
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsLifecycle.Install, "ActiveFavoritesListPrinters")]
	public class InstallActiveFavoritesListPrinters : Cmdlet
	{
		/// <summary>
		/// Both flags stay false unless the bool parameters are supplied, and are passed unchanged
		/// to FavListHelper.InstallListPrinter.
		/// </summary>
		private bool _install = false;
		private bool _keep = false;

		[Parameter(Position = 1)]
		[Alias("IPD")]
		public bool InstallPrinterDriver { set { _install = value; } }

		[Parameter(Position = 2)]
		[Alias("KEP")]
		public bool KeepExistingPrinters { set { _keep = value; } }

		/// <summary>
		/// Looks up the current user's active list and lets FavListHelper.InstallListPrinter
		/// install its printers. The list goes to the helper exactly as GetActiveList returns it,
		/// with no check in this method.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				// Unlike the save, show, remove and rename cmdlets in this file, access is
				// requested with a second argument of false.
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this, false);
				if (apiAcces == null)
					return;

				// The cmdlet itself is passed as the last argument, as with
				// CmdLetHelper.WriteError, together with the open apiAcces and both flags.
				FavListHelper.InstallListPrinter(apiAcces, apiAcces.FavoriteListOperations.GetActiveList(CmdLetHelper.CurrentUser.UserID), _install, _keep, this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsLifecycle.Install, "FavoritesListPrinters")]
	public class InstallFavoritesListPrinters : Cmdlet
	{
		private string _name;
		private bool _install = false;
		private bool _keep = false;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("Name")]
		public string ListName { set { _name = value; } }

		[Parameter(Position = 2)]
		[Alias("IPD")]
		public bool InstallPrinterDriver { set { _install = value; } }

		[Parameter(Position = 3)]
		[Alias("KEP")]
		public bool KeepExistingPrinters { set { _keep = value; } }

		/// <summary>
		/// Same flow as the active-list install, except that the list is found by name for the
		/// current user's UserID through GetListByName.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this, false);
				if (apiAcces == null)
					return;

				FavListHelper.InstallListPrinter(apiAcces, apiAcces.FavoriteListOperations.GetListByName(_name, CmdLetHelper.CurrentUser.UserID), _install, _keep, this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsLifecycle.Install, "FavoritesListPrintersByID")]
	public class InstallFavoritesListPrintersByID : Cmdlet
	{
		private string _Identifier;
		private bool _install = false;
		private bool _keep = false;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string ListID { set { _Identifier = value; } }

		[Parameter(Position = 2)]
		[Alias("IPD")]
		public bool InstallPrinterDriver { set { _install = value; } }

		[Parameter(Position = 3)]
		[Alias("KEP")]
		public bool KeepExistingPrinters { set { _keep = value; } }

		/// <summary>
		/// Selects the list by identifier through GetList; unlike the by-name variant, no user ID
		/// goes into the lookup.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this, false);
				if (apiAcces == null)
					return;

				FavListHelper.InstallListPrinter(apiAcces, apiAcces.FavoriteListOperations.GetList(this._Identifier), _install, _keep, this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Remove, "FavoritesList")]
	public class RemoveFavoritesList : Cmdlet
	{
		private string _name;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("Name")]
		public string ListName { set { _name = value; } }

		/// <summary>
		/// Resolves the list by name for the current user and hands the result, unchecked, to
		/// FavListHelper.DeleteList along with this cmdlet.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				FavListHelper.DeleteList(apiAcces, apiAcces.FavoriteListOperations.GetListByName(this._name, CmdLetHelper.CurrentUser.UserID), this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Rename, "FavoritesList")]
	public class RenameFavoritesList : Cmdlet
	{
		private string _name;
		private string _newName;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("Name")]
		public string ListName { set { _name = value; } }

		[Parameter(Mandatory = true, Position = 2)]
		public string NewName { set { _newName = value; } }

		/// <summary>
		/// Resolves the list by name for the current user and passes it with NewName to
		/// FavListHelper.RenameList. Both names are mandatory, so PowerShell prompts for or rejects
		/// a call missing either one.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				FavListHelper.RenameList(apiAcces, apiAcces.FavoriteListOperations.GetListByName(this._name, CmdLetHelper.CurrentUser.UserID), this._newName, this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Remove, "FavoritesListByID")]
	public class RemoveFavoritesListByID : Cmdlet
	{
		private string _Identifier;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string ListID { set { _Identifier = value; } }

		/// <summary>
		/// ID variant of Remove-FavoritesList: GetList resolves the list from the identifier alone
		/// before FavListHelper.DeleteList runs.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				FavListHelper.DeleteList(apiAcces, apiAcces.FavoriteListOperations.GetList(this._Identifier), this);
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

	// Angabe welches Kommando dem LMP Zugefügt werden soll.
	[global::System.Management.Automation.CmdletAttribute(VerbsCommon.Rename, "FavoritesListByID")]
	public class RenameFavoritesListByID : Cmdlet
	{
		private string _Identifier;
		private string _newName;

		[Parameter(Mandatory = true, Position = 1)]
		[Alias("ID")]
		public string ListID { set { _Identifier = value; } }

		[Parameter(Mandatory = true, Position = 2)]
		public string NewName { set { _newName = value; } }

		/// <summary>
		/// ID variant of Rename-FavoritesList, resolving the list with GetList before
		/// FavListHelper.RenameList applies NewName.
		/// </summary>
		protected override void ProcessRecord()
		{
			try
			{
				base.ProcessRecord();
				APIAccess apiAcces = CmdLetHelper.GetApiAccess(this);
				if (apiAcces == null)
					return;

				FavListHelper.RenameList(apiAcces, apiAcces.FavoriteListOperations.GetList(this._Identifier), this._newName, this);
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
