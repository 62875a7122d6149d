/*
 * Manages access accounts: looking them up, checking name clashes, saving and deleting them, with
 * storage delegated to the data layer reached through the master object. After each successful
 * save or delete, a change-log entry is written. Every method clears one shared last-error record
 * on entry. Caught exceptions are recorded there and written to the error log, and callers read
 * the record through GetLastError. The master object must be supplied through Initialize or the
 * MasterClass setter before any data operation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JalteRix.LMP.Classes;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.API.Objects
{
/// <summary>
/// Members are explicit interface implementations, so callers need an IAccessAccountsOperations or
/// IOperations reference, and calls between methods cast this to the interface for the same reason.
/// </summary>
internal class AccessAccountsFunctions : IAccessAccountsOperations, IOperations
{
	//========================================= Public Section
	#region *           Public            *
	#region *        Interface Methods
	//====================
	#region Property
	MasterFunctions IOperations.MasterClass
	{
		get
		{
			return _MasterClass;
		}
		set
		{
			_MasterClass = value;
		}
	}
	#endregion
	//====================
	#region Control Methods

	bool IAccessAccountsOperations.DeleteAccessAccount(string AccountIdentifier, ref string DisplayName)
	{
		bool bRetValue = false;
		// Clearing first makes the record describe only this call, though nested calls below clear
		// and overwrite it again.
		_LastError.Clear();
		try
		{
			if (string.IsNullOrEmpty(AccountIdentifier))
			{
				_LastError.Result = FunctionResults.ParameterNotValid;
				_LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.AccessAccount.ToString()));

				return false;
			}

			// The stored record is fetched first so the log entry and DisplayName use the stored
			// name rather than only the identifier.
			var BaseRecord = ((IAccessAccountsOperations)this).GetAccessAccount(AccountIdentifier);

			if (BaseRecord == null)
			{
				_LastError.Result = FunctionResults.ObjectNotFound;
				_LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

				return false;
			}

			// Stamping the current user here means the object overload's change-log entry credits
			// the caller. DisplayName is handed back even if the delete itself then fails.
			BaseRecord.ModifiedBy = CommonFunctions.CurrentUser;
			DisplayName = BaseRecord.ItemName;

			// The object overload clears the last-error record again, so the outcome seen by the
			// caller is the one from the actual delete.
			bRetValue = ((IAccessAccountsOperations)this).DeleteAccessAccount(BaseRecord);
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}

		return bRetValue;
	}

	bool IAccessAccountsOperations.DeleteAccessAccount(AccessAccount AccountObject)
	{
		bool bRetValue = false;
		_LastError.Clear();
		try
		{
			if (AccountObject == null)
			{
				_LastError.Result = FunctionResults.ObjectNotFound;
				_LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

				return false;
			}

			// The log entry is only written when the data layer reports success. A false result
			// here returns false without any error being recorded by this method.
			if (_MasterClass.DataAccess.ExecuteDataOperation.DeleteAccessAccount(AccountObject))
			{
				LogEntry NewEntry = new LogEntry();

				// ModifiedBy falls back to the current user so every log entry has an author.
				if (string.IsNullOrWhiteSpace(AccountObject.ModifiedBy))
					AccountObject.ModifiedBy = CommonFunctions.CurrentUser;
				NewEntry.LoggedBy = AccountObject.ModifiedBy;
				NewEntry.InitChangeLog(ChangeLogKeys.DeleteAccessAccount, new string[] { AccountObject.ItemName });

				_MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(NewEntry);

				bRetValue = true;
			}
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}

		return bRetValue;
	}

	AccessAccount IAccessAccountsOperations.GetAccessAccount(string AccountIdentifier)
	{
		_LastError.Clear();
		try
		{
			var RetValue = _MasterClass.DataAccess.ExecuteDataOperation.GetAccessAccount(AccountIdentifier);

			if (RetValue == null)
			{
				_LastError.Result = FunctionResults.ObjectNotFound;
				_LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
			}
			return RetValue;
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}
		return null;
	}

	AccessAccount IAccessAccountsOperations.GetAccessAccount(string Domain, string UserName)
	{
		_LastError.Clear();
		try
		{
			var AccessAccounts = ((IAccessAccountsOperations)this).GetAllAccessAccounts();

			// A null list means GetAllAccessAccounts failed and already recorded the error.
			// Control falls through to return null with that error kept.
			if (AccessAccounts != null)
			{
				// The domain and user name are both compared case-insensitively against every
				// stored account, and the first match wins. For example, "CORP" and "Alice" match
				// a stored "corp" and "alice".
				var RetValue = AccessAccounts.FirstOrDefault(sel => string.Compare(sel.Domain, Domain, true) == 0 && string.Compare(sel.Username, UserName, true) == 0);

				if (RetValue == null)
				{
					_LastError.Result = FunctionResults.ObjectNotFound;
					_LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
				}
				return RetValue;
			}
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}
		return null;
	}

	List<AccessAccount> IAccessAccountsOperations.GetAllAccessAccounts()
	{
		_LastError.Clear();
		try
		{
			// Whatever the data layer returns, including null, is passed through without an error
			// being recorded.
			return _MasterClass.DataAccess.ExecuteDataOperation.GetAccessAccounts();
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}
		return null;
	}

	/// <summary>
	/// The same object is returned every time, and later calls clear and refill it. A caller
	/// needing an earlier error must copy it before making another call.
	/// </summary>
	FunctionResult IOperations.GetLastError()
	{
		return _LastError;
	}

	void IOperations.Initialize(MasterFunctions MasterClass)
	{
		_MasterClass = MasterClass;
	}

	bool IAccessAccountsOperations.NameExists(string Identifier, string Name)
	{
		bool bRetValue = false;
		_LastError.Clear();
		try
		{
			// retrieving the identifier corresponding to the account name, if it exists
			string sAccountIdentifier = _MasterClass.DataAccess.ExecuteDataOperation.GetAccessAccountIdentifierByName(Name);

			// if the result is null or empty, it means that the specified name is unidentified. there's no need to look for it
			if (string.IsNullOrWhiteSpace(sAccountIdentifier))
				return false; 

			// A clash exists only when the name belongs to a different account, compared
			// case-sensitively. With Identifier "5", a name owned by "7" gives true, while a name
			// owned by "5" gives false, so an account may keep its own name. A new account with
			// identifier "0" against an owner "7" gives true.
			if (string.Compare(Identifier, sAccountIdentifier) != 0)
				bRetValue = true;
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}

		return bRetValue;
	}

	bool IAccessAccountsOperations.SetAccessAccount(AccessAccount AccountObject)
	{
		bool bRetValue = false;
		_LastError.Clear();
		try
		{
			// An empty identifier or "0" marks the account as new; any other identifier must match
			// a stored account.
			if (!string.IsNullOrWhiteSpace(AccountObject.Identifier) && AccountObject.Identifier != "0")
			{
				var AccessAccount = ((IAccessAccountsOperations)this).GetAccessAccount(AccountObject.Identifier);

				if (AccessAccount == null)
				{
					_LastError.Result = FunctionResults.ObjectNotFound;
					_LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

					return false;
				}

				// The stored copy is passed in before validation, so IsValid sees the merged
				// object.
				AccountObject.FillEmptyProperties(AccessAccount);
			}
			else
			{
				// Marking the account as new drives the CreateAccessAccount log key after saving.
				AccountObject.TypeOfChange = ChangeTypes.IsNew;
			}

			if (!AccountObject.IsValid())
			{
				_LastError.Result = FunctionResults.ParameterNotValid;
				_LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.AccessAccount.ToString()));

				return false;
			}

			// The name check runs after validation. NameExists clears the last-error record, so a
			// clash error written below replaces any earlier state.
			if (((IAccessAccountsOperations)this).NameExists(AccountObject.Identifier, AccountObject.ItemName))
			{
				_LastError.Result = FunctionResults.ObjectNameExists;
				_LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNameExists.ToString()), AccountObject.ItemName);

				return false;
			}

			// The change type is only read and logged after a successful save. A failed save
			// returns false with no error set by this method.
			if (_MasterClass.DataAccess.ExecuteDataOperation.SaveAccessAccount(AccountObject))
			{
				// The change type is read after the save, and the log key follows it; any type
				// other than IsNew or IsRenamed is logged as an update.
				ChangeTypes ChangeType = AccountObject.GetChangeType();
				ChangeLogKeys LogKey;
				string[] LogParameters;

				switch (ChangeType)
				{
					case ChangeTypes.IsNew:
					LogKey = ChangeLogKeys.CreateAccessAccount;
					LogParameters = new string[] { AccountObject.ItemName };
					break;
				case ChangeTypes.IsRenamed:
					LogKey = ChangeLogKeys.RenameAccessAccount;
					// A rename logs both the previously saved name and the new name, in that
					// order.
					LogParameters = new string[] { AccountObject.SavedName, AccountObject.ItemName };
					break;
				case ChangeTypes.IsChanged:
					LogKey = ChangeLogKeys.ChangeAccessAccount;
					LogParameters = new string[] { AccountObject.ItemName };
					break;
					default:
					LogKey = ChangeLogKeys.ChangeAccessAccount;
					LogParameters = new string[] { AccountObject.ItemName };
						break;
				}

				LogEntry NewEntry = new LogEntry();
				// This uses the same ModifiedBy fallback as delete, so the log entry is never
				// authorless.
				if (string.IsNullOrWhiteSpace(AccountObject.ModifiedBy))
					AccountObject.ModifiedBy = CommonFunctions.CurrentUser;

				NewEntry.LoggedBy = AccountObject.ModifiedBy;
				NewEntry.InitChangeLog(LogKey, LogParameters);
				_MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(NewEntry);
				
				bRetValue = true;
			}
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}

		return bRetValue;
	}

	bool IAccessAccountsOperations.SetAccessAccounts(List<AccessAccount> Accounts)
	{
		bool bRetValue = false;
		_LastError.Clear();
		try
		{
			// A null list is treated as nothing to do and counts as success.
			if (Accounts == null)
				return true;

			// Accounts are processed in list order and processing stops at the first failure.
			// Earlier accounts stay saved or deleted, and the last-error record holds the failing
			// call's error.
			foreach(var Account in Accounts)
			{
				// Only deleted, new, changed and renamed accounts are acted on; accounts with any
				// other change type are skipped.
				switch (((BaseObjectClass)Account).TypeOfChange)
				{
					case ChangeTypes.IsDeleted:
					if (!((IAccessAccountsOperations)this).DeleteAccessAccount(Account))
						return false;
					break;
					case ChangeTypes.IsNew:
					case ChangeTypes.IsChanged:
					case ChangeTypes.IsRenamed:
					if (!((IAccessAccountsOperations)this).SetAccessAccount(Account))
						return false;
					break;
				}
			}

			bRetValue = true;
		}
		catch (System.Exception GenEx)
		{
			_LastError.ErrorMessage = GenEx.Message;
			_LastError.ErrorStackTrace = GenEx.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(GenEx);
		}

		return bRetValue;
	}
	#endregion
	#endregion
	#region *         Properties
	/// <summary>
	/// A single instance is shared by all methods and is never reassigned, only cleared and
	/// refilled.
	/// </summary>
	private JalteRix.LMP.Common.FunctionResult _LastError = new JalteRix.LMP.Common.FunctionResult();
	#endregion
	//====================
	#endregion

	//========================================= Internal Section
	#region *        Internal          *
	//====================
	#region *        Methods           *
	#endregion
	//====================
	#region *       Properties         *
	private MasterFunctions _MasterClass;
	#endregion
	#endregion
}
}
