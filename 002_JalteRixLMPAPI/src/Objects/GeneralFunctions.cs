/*
 * Implements the general API operations: reading and writing program settings, querying and
 * pruning log entries, storing directory groups and users, checking and importing licenses,
 * registering computers, and listing countries and the UI language. Each public method is an
 * explicit interface member that forwards to the data layer or the auto-connect operations reached
 * through the injected master object. Every method catches its own exceptions, writes them to the
 * error log and records them in the shared last-error object instead of throwing. Several methods
 * call other interface members through a cast to the interface, and each of those calls clears or
 * overwrites the same last-error state. Initialize must run first, because every other member
 * dereferences the master object it stores.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.API.Objects
{
    /// <summary>
    /// Callers reach every operation only through the two interfaces, because all members are
    /// implemented explicitly; inside the class the code therefore casts this to the interface to
    /// call a sibling operation.
    /// </summary>
    internal class GeneralFunctions : Interfaces.IGeneralOperations, Interfaces.IOperations
    {
        /// <summary>
        /// Shared error state for the whole instance: each operation clears it on entry and fills
        /// it on failure, so GetLastError only reflects the most recent call, including calls that
        /// one operation makes into another.
        /// </summary>
        FunctionResult _LastError = new FunctionResult();
        /// <summary>
        /// Holds the master object set by Initialize; it supplies data access, string resources,
        /// the error log and the user and computer lookups, and it is null until Initialize runs.
        /// </summary>
        MasterFunctions _MasterClass;

        internal GeneralFunctions()
        {
        }
        /// <summary>
        /// Exposed through the interface so Initialize, and any other caller holding the interface,
        /// can inject the master object after construction.
        /// </summary>
        MasterFunctions Interfaces.IOperations.MasterClass {
            get { return _MasterClass; }
            set { _MasterClass = value; }
        }
        /// <summary>
        /// Asks the data layer whether the backend exists for the current configuration; any
        /// exception is recorded and reported as false, so false alone does not tell a missing
        /// backend from a failure.
        /// </summary>
        bool Interfaces.IGeneralOperations.IsApiExists()
        {
            _LastError.Clear();
            try
            {
		return _MasterClass.DataAccess.ExecuteDataOperation.BackendExists(_MasterClass.ConfigClass);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }
        /// <summary>
        /// Returns the shared error field itself, so its content changes with the next operation
        /// called on this instance.
        /// </summary>
        Common.FunctionResult Interfaces.IOperations.GetLastError()
        {
            return _LastError;
        }
        /// <summary>
        /// Deletes one setting for one user and, only when the data layer reports success, writes a
        /// change-log entry naming the setting and the user's log name.
        /// </summary>
        bool Interfaces.IGeneralOperations.DeleteProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserID)
        {
            bool isValid = false;
            LogEntry aLogEntry;
            _LastError.Clear();

            try
            {
                if(string.IsNullOrEmpty(UserID))
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramUser.ToString()));
                    return false;
                }

                // The user is fetched before the setting ID is validated, because the change-log
                // entry written after the delete needs the user's log name.
                ProgramUser aProgramUser = _MasterClass.AutoConnectOperations.GetProgramUser(UserID);
                // Rejects None and any value ordered below it, so only setting IDs above None
                // reach the data layer.
                if(SettingID <= ProgramSetting.ProgramSettings.None)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramSetting.ToString()));
                    return false;
                }

                // A false return from the data layer leaves isValid false without setting an error
                // result, so the caller sees false with a cleared last error.
                if(_MasterClass.DataAccess.ExecuteDataOperation.DeleteProgramSetting(SettingID, UserID))
                {
                    aLogEntry = new LogEntry();
                    aLogEntry.InitChangeLog(ChangeLogKeys.DeleteProgramSetting, new string[] { SettingID.ToString(), aProgramUser.LogName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(aLogEntry);
                    isValid = true;
                }
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return isValid;
        }
        /// <summary>
        /// Removes all settings of a user in one data-layer call; UserID is passed through without
        /// validation.
        /// </summary>
        bool Interfaces.IGeneralOperations.DeleteProgramSettings(string UserID)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.DeleteProgramSettings(UserID);
}
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Reads a setting stored for no particular user; None is rejected with ParameterNotValid
        /// before the data layer is queried.
        /// </summary>
        ProgramSetting Interfaces.IGeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID)
        {
            _LastError.Clear();
            try
            {
                if(SettingID == ProgramSetting.ProgramSettings.None)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramSetting.ToString()));
                    return null;
                }
                return _MasterClass.DataAccess.ExecuteDataOperation.GetGlobalProgramSetting(SettingID);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Resolves the user from the Windows account of the current process (user name plus the
        /// domain FQDN) and then delegates to the two-argument overload.
        /// </summary>
        ProgramSetting Interfaces.IGeneralOperations.GetProgramSetting(ProgramSetting.ProgramSettings SettingID)
        {
            string Username = System.Environment.UserName;
            string Domain = CommonFunctions.GetUserDomainFQDNName();
            string UserID = _MasterClass.AutoConnectOperations.GetProgramUserID(Username, Domain);
	    // When no program user matches, null is returned before _LastError is cleared, so it still
	    // holds whatever the previous call left there.
	    if(string.IsNullOrWhiteSpace(UserID))
	    {
		return null;
	    }
            return ((Interfaces.IGeneralOperations)this).GetProgramSetting(SettingID, UserID);
        }

        /// <summary>
        /// Returns the setting for the given user with OwnerName filled from that user's log name,
        /// or null when the parameters are invalid, nothing is stored or an exception occurs.
        /// </summary>
        ProgramSetting Interfaces.IGeneralOperations.GetProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserID)
        {
	    ProgramSetting aSetting = null;

            _LastError.Clear();
            try
            {
                if(string.IsNullOrEmpty(UserID))
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramUser.ToString()));
                    return null;
                }
		
		// Looked up before the setting ID check so its log name can be copied onto the result; the
		// OwnerName assignment below relies on this object.
		ProgramUser aUser = _MasterClass.AutoConnectOperations.GetProgramUser(UserID);
                if (SettingID == ProgramSetting.ProgramSettings.None)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramSetting.ToString()));
                    return null;
                }
               	// Only a non-null result is decorated with the owner's name; a missing setting is
               	// returned as null without an error result.
               	aSetting = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramSetting(SettingID, UserID);
		if(aSetting != null)
		{
			aSetting.OwnerName = aUser.LogName;
		}
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return aSetting;
        }

        /// <summary>
        /// Loads every setting visible to the user, normalises each one's owner and type, and
        /// returns them keyed by setting ID; null means the data layer returned no list or an
        /// exception occurred.
        /// </summary>
        Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> Interfaces.IGeneralOperations.GetSettings(string UserID)
        {
            Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> results = null;
            _LastError.Clear();
            try
            {
                List<ProgramSetting> ProgramSettingsList = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramSettings(UserID);
                if(ProgramSettingsList != null)
                {
                    results = new Dictionary<ProgramSetting.ProgramSettings, ProgramSetting>();
                    // Entries are processed in the order the data layer returns them, which
                    // decides which entry wins for a duplicated ID.
                    foreach(var Setting in ProgramSettingsList)
		    {
			// Personal settings are stamped with the requesting user as owner; other settings that
			// carry an owner and are declared as user settings are retyped to UserSetting.
			if(Setting.SettingType == ProgramSetting.SettingTypes.PersonalSetting)
			{
				Setting.OwnerID = UserID;
			}
                        else if(!string.IsNullOrWhiteSpace(Setting.OwnerID) && Setting.IsDeclaredAsUserSetting())
			{
				Setting.SettingType = ProgramSetting.SettingTypes.UserSetting;
			}

                        // A later entry with the same setting ID replaces an earlier one, so for
                        // IDs [A(global), A(user)] the dictionary keeps A(user).
                        if(results.ContainsKey(Setting.SettingID))
			{
				results[Setting.SettingID] = Setting;
			}
			else
			{
				results.Add(Setting.SettingID, Setting);
			}
			// Reading this setting also prunes the log: a value of 30 calls DeleteLogEntries(30)
			// while the settings are loaded, and a value of 0 or less skips pruning. That call
			// clears _LastError as it starts.
			if(Setting.SettingID == ProgramSetting.ProgramSettings.DeleteLogEntriesDaysAgo && Setting.GetInt32Value() > 0)
			{
				((Interfaces.IGeneralOperations)this).DeleteLogEntries(Setting.GetInt32Value());
			}
		    }
                }
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }
        /// <summary>
        /// Saves a setting as a global value and, only after a successful save, writes a change-log
        /// entry; ModifiedBy, when given, replaces the entry's default LoggedBy.
        /// </summary>
        bool Interfaces.IGeneralOperations.SetGlobalProgramSetting(ProgramSetting Setting)
        {
            _LastError.Clear();
            try
            {
                if(Setting == null || Setting.SettingID == ProgramSetting.ProgramSettings.None)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramSetting.ToString()));
                    return false;
                }
                // Blank owner and null value are normalised to empty strings before saving, so the
                // stored record never receives null in these two fields.
                if(string.IsNullOrWhiteSpace(Setting.OwnerID))
                {
                    Setting.OwnerID = string.Empty;
                }
                if(Setting.SettingValue == null)
                {
                    Setting.SettingValue = string.Empty;
                }

                // A false return from the save writes no log entry and falls through to return
                // false.
                if(_MasterClass.DataAccess.ExecuteDataOperation.SaveGlobalProgramSetting(Setting))
                {
                    string[] Parameters = null;
                    Parameters = new string[] { Setting.SettingID.ToString(), Setting.OwnerName };
 
                    var aLogEntry = new LogEntry();
                    aLogEntry.InitChangeLog(ChangeLogKeys.ChangeProgramSetting, Parameters);
		    // Left unset, LoggedBy keeps the value that InitChangeLog gave the entry.
		    if(!string.IsNullOrWhiteSpace(Setting.ModifiedBy))
		    {
		    	aLogEntry.LoggedBy = Setting.ModifiedBy;
		    }
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(aLogEntry);
                    return true;
                }
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }
        /// <summary>
        /// Saves a single setting after normalising owner and value, inferring its type when it is
        /// None, and filling OwnerName from the owning user; a change-log entry follows only a
        /// successful save.
        /// </summary>
        bool Interfaces.IGeneralOperations.SetProgramSetting(ProgramSetting Setting)
        {
            bool isValid = false;

            _LastError.Clear();
            try
            {
                if(Setting == null || Setting.SettingID == ProgramSetting.ProgramSettings.None)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramSetting.ToString()));
                    return false;
                }
                if(string.IsNullOrWhiteSpace(Setting.OwnerID))
                {
                    Setting.OwnerID = string.Empty;
                }
                if(Setting.SettingValue == null)
                {
                    Setting.SettingValue = string.Empty;
                }
            
                    // Type inference runs after owner normalisation: no owner yields
                    // GlobalSetting, any owner yields UserSetting, and an already set type is kept
                    // unchanged.
                    if(Setting.SettingType == ProgramSetting.SettingTypes.None)
	            {
			if(string.IsNullOrWhiteSpace(Setting.OwnerID))
			{
				Setting.SettingType = ProgramSetting.SettingTypes.GlobalSetting;
			}
			else
			{
				Setting.SettingType = ProgramSetting.SettingTypes.UserSetting;
			}
	            }

                    // The lookup also runs for an empty OwnerID; when no user is returned,
                    // OwnerName keeps whatever the caller supplied, and the log entry uses that
                    // value.
                    ProgramUser aUser = _MasterClass.AutoConnectOperations.GetProgramUser(Setting.OwnerID);
		    if(aUser != null)
		    {
			    Setting.OwnerName = aUser.UserName;
		    }

                    if(_MasterClass.DataAccess.ExecuteDataOperation.SaveProgramSetting(Setting))
                    {
                        string[] Parameters = null;
                        Parameters = new string[] { Setting.SettingID.ToString(), Setting.OwnerName };
 
                        var aLogEntry = new LogEntry();
                        aLogEntry.InitChangeLog(ChangeLogKeys.ChangeProgramSetting, Parameters);
			if(!string.IsNullOrWhiteSpace(Setting.ModifiedBy))
			{
			    	aLogEntry.LoggedBy = Setting.ModifiedBy;
			}
                        _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(aLogEntry);
                        isValid = true;
                    }
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return isValid;
        }

        /// <summary>
        /// Normalises a batch of settings in place and saves them in one data-layer call; the type
        /// each setting arrives with is overwritten, since the loop always assigns Global or User.
        /// </summary>
        bool Interfaces.IGeneralOperations.SetSettings(List<ProgramSetting> Settings, string UserID)
        {
            bool isValid = false;
            _LastError.Clear();
            try
            {
                if(Settings == null)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ProgramSetting.ToString()));
                    return false;
                }

		// Declared outside the loop, so the first user lookup is reused for every later setting in
		// the batch.
		ProgramUser aUser = null;
                foreach(var Setting in Settings)
                {
                	if(string.IsNullOrWhiteSpace(Setting.OwnerID))
                	{
                    		Setting.OwnerID = string.Empty;
                	}
                	if(Setting.SettingValue == null)
                	{
                    		Setting.SettingValue = string.Empty;
                	}
			// Only the first setting that has type None and an owner triggers a lookup; from then
			// on every setting, whatever its owner, gets that user's UserName as OwnerName.
			if(Setting.SettingType == ProgramSetting.SettingTypes.None && !string.IsNullOrWhiteSpace(Setting.OwnerID) && aUser == null)
		    	{
				aUser = _MasterClass.AutoConnectOperations.GetProgramUser(Setting.OwnerID);
		    	}
            		if(aUser != null)
		    	{
				Setting.OwnerName = aUser.UserName;
		    	}
			// A setting stays user-specific only if it has an owner and is declared as a user
			// setting; otherwise its owner is cleared and it becomes global. Example: owner "u1"
			// on a setting not declared as a user setting is saved with an empty owner and
			// GlobalSetting.
			if(string.IsNullOrWhiteSpace(Setting.OwnerID) || !Setting.IsDeclaredAsUserSetting())
			{
				Setting.OwnerID = string.Empty;
				Setting.SettingType = ProgramSetting.SettingTypes.GlobalSetting;
			}
			else
			{
				Setting.SettingType = ProgramSetting.SettingTypes.UserSetting;
			}
                }

                // The data layer's result is returned directly; no change-log entry is written for
                // the batch here.
                isValid = _MasterClass.DataAccess.ExecuteDataOperation.SaveProgramSettings(Settings, UserID);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return isValid;
        }

	/// <summary>
	/// Looks up a stored directory group identifier by domain and name; failures return an empty
	/// string, which is also what callers get for an exception.
	/// </summary>
	string Interfaces.IGeneralOperations.GetADGroupID(string Domain, string GroupName)
	{
		_LastError.Clear();
		try
		{
			return _MasterClass.DataAccess.ExecuteDataOperation.GetADGroupIdentifier(Domain, GroupName);
		}
	    	catch(Exception ex)
	    	{
			_LastError.ErrorMessage = ex.Message;
			_LastError.ErrorStackTrace = ex.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(ex);
	    	}
		return string.Empty;
	}

	/// <summary>
	/// Same as the group lookup but for directory users; an empty string is returned on failure.
	/// </summary>
	string Interfaces.IGeneralOperations.GetADUserID(string Domain, string UserName)
	{
		_LastError.Clear();
		try
		{
			return _MasterClass.DataAccess.ExecuteDataOperation.GetADUserIdentifier(Domain, UserName);
		}
	    	catch(Exception ex)
	    	{
			_LastError.ErrorMessage = ex.Message;
			_LastError.ErrorStackTrace = ex.StackTrace;
			_LastError.Result = FunctionResults.ErrorOccurred;
			_MasterClass.WriteErrorLog(ex);
	    	}
		return string.Empty;
	}

        /// <summary>
        /// Saves a directory group after validating it and creating its key when the identifier is
        /// blank, so a group is never passed to the data layer without an identifier.
        /// </summary>
        bool Interfaces.IGeneralOperations.SetADGroup(ADGroup Group)
        {
            _LastError.Clear();
            try
            {
                // A null group throws here and is reported as ErrorOccurred rather than
                // ParameterNotValid.
                if(Group.IsValid())
                {
			if(string.IsNullOrWhiteSpace(Group.Identifier))
			{
				Group.CreateKey();
			}
			return _MasterClass.DataAccess.ExecuteDataOperation.SaveADGroup(Group);
                }

                _LastError.Result = FunctionResults.ParameterNotValid;
                _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ADGroup.ToString()));
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Mirrors SetADGroup for directory users: validate, create a key when the identifier is
        /// blank, then save.
        /// </summary>
        bool Interfaces.IGeneralOperations.SetADUser(ADUser User)
        {
            _LastError.Clear();
            try
            {
                if(User.IsValid())
                {
			if(string.IsNullOrWhiteSpace(User.Identifier))
			{
				User.CreateKey();
			}
			return _MasterClass.DataAccess.ExecuteDataOperation.SaveADUser(User);
                }

                _LastError.Result = FunctionResults.ParameterNotValid;
                _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.ADUser.ToString()));
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Passes the day count straight to the data layer; GetSettings calls this while loading
        /// settings, with only positive values.
        /// </summary>
        bool Interfaces.IGeneralOperations.DeleteLogEntries(int DaysAgo)
        {
            bool results = false;
            _LastError.Clear();
            try
            {
                results = _MasterClass.DataAccess.ExecuteDataOperation.DeleteLogEntries(DaysAgo);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }

        /// <summary>
        /// Wraps a single log type in a one-item list and delegates to the list overload.
        /// </summary>
        List<LogEntry> Interfaces.IGeneralOperations.GetLogEntriesFromDateTime(LogEntry.LogTypes LogType, DateTime StartDate)
        {
            List<LogEntry.LogTypes> types = new List<LogEntry.LogTypes>();
            types.Add(LogType);

            return ((Interfaces.IGeneralOperations)this).GetLogEntriesFromDateTime(types, StartDate);
        }

        /// <summary>
        /// Returns entries of the given types starting at StartDate, or null when the type list is
        /// null or empty.
        /// </summary>
        List<LogEntry> Interfaces.IGeneralOperations.GetLogEntriesFromDateTime(List<LogEntry.LogTypes> LogType, DateTime StartDate)
        {
            // This early return happens before _LastError.Clear, so the last error still describes
            // the previous call.
            if(LogType == null || LogType.Count == 0)
            {
                return null;
            }
            List<LogEntry> results = null;

            _LastError.Clear();
            try
            {
                results = _MasterClass.DataAccess.ExecuteDataOperation.GetLogsFromDateTime(StartDate, LogType);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }
        /// <summary>
        /// Wraps a single log type in a one-item list and delegates to the list overload.
        /// </summary>
        List<LogEntry> Interfaces.IGeneralOperations.GetLogEntries(LogEntry.LogTypes LogType)
        {
            List<LogEntry.LogTypes> types = new List<LogEntry.LogTypes>();
            types.Add(LogType);

            return ((Interfaces.IGeneralOperations)this).GetLogEntries(types);
        }

        /// <summary>
        /// Returns all entries of the given types without a date bound; a null or empty type list
        /// returns null before _LastError is cleared.
        /// </summary>
        List<LogEntry> Interfaces.IGeneralOperations.GetLogEntries(List<LogEntry.LogTypes> LogType)
        {
            if(LogType == null || LogType.Count == 0)
            {
                return null;
            }
            List<LogEntry> results = null;

            _LastError.Clear();
            try
            {
                results = _MasterClass.DataAccess.ExecuteDataOperation.GetAllLogs(LogType);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }

        /// <summary>
        /// Wraps a single log type in a one-item list and delegates to the list overload.
        /// </summary>
        List<LogEntry> Interfaces.IGeneralOperations.GetLogEntriesToDateTime(LogEntry.LogTypes LogType, DateTime EndDate)
        {
            List<LogEntry.LogTypes> types = new List<LogEntry.LogTypes>();
            types.Add(LogType);

            return ((Interfaces.IGeneralOperations)this).GetLogEntriesToDateTime(types, EndDate);
        }

        /// <summary>
        /// Returns entries of the given types up to EndDate; like the other list overloads it
        /// returns null for a null or empty type list before clearing _LastError.
        /// </summary>
        List<LogEntry> Interfaces.IGeneralOperations.GetLogEntriesToDateTime(List<LogEntry.LogTypes> LogType, DateTime EndDate)
        {
            if(LogType == null || LogType.Count == 0)
            {
                return null;
            }
            List<LogEntry> results = null;

            _LastError.Clear();
            try
            {
                results = _MasterClass.DataAccess.ExecuteDataOperation.GetLogsToDateTime(EndDate, LogType);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }

        /// <summary>
        /// Writes a caller-built log entry through the data access object's own writer; null is
        /// rejected with the unformatted ParameterNotValid message.
        /// </summary>
        bool Interfaces.IGeneralOperations.SaveLogEntry(LogEntry Entry)
        {
            _LastError.Clear();
            try
            {
                if(Entry == null)
                {
                    _LastError.Result = FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ParameterNotValid.ToString());
                    return false;
                }
                return _MasterClass.DataAccess.WriteLogEntry(Entry);
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Parses a license text line by line in a fixed order: version, numeric time stamp,
        /// company, expiration as a UTC file time, and user count. Each line is passed through
        /// GetSpell before it is parsed.
        /// </summary>
        private License ReadLicense(string License)
        {
            License aLicense = new License();
	    System.IO.StringReader aStringReader = new System.IO.StringReader(License);

            // The line order is the format: reading one line too many or too few shifts every
            // later field into the wrong property.
            aLicense.Version = JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(aStringReader.ReadLine());
	    // A time stamp that fails to parse leaves longValue at 0; GetAllLicenses drops licenses
	    // whose time stamp is 0.
	    long longValue = 0;
	    long.TryParse(JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(aStringReader.ReadLine()), out longValue);
	    aLicense.TimeStamp = longValue;
            aLicense.Company = JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(aStringReader.ReadLine());
            long.TryParse(JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(aStringReader.ReadLine()), out longValue);
	    // longValue is reused here; if this parse fails, TryParse sets it to 0 and the expiration
	    // becomes the file-time epoch, which CheckLicense treats as expired.
	    aLicense.ExpirationDate = DateTime.FromFileTimeUtc(longValue);
            // Unlike the two TryParse calls, Convert.ToInt32 throws on non-numeric text, which the
            // callers' catch blocks turn into ErrorOccurred.
            aLicense.UserCount = Convert.ToInt32(JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(aStringReader.ReadLine()));

            return aLicense;
        }

        /// <summary>
        /// Accepts a license text whose format check passes and whose expiration is not before
        /// today; returns false with NoValidLicense, LicenseDateExpired or ErrorOccurred otherwise.
        /// </summary>
        bool Interfaces.IGeneralOperations.CheckLicense(string License)
        {
            _LastError.Clear();
            try
            {
                License aLicense = ReadLicense(License);
		// The format check passes when the version equals "3.0" or the time stamp parsed to a
		// positive number, so either one alone is enough.
		if(string.Compare("3.0", aLicense.Version) == 0 || aLicense.TimeStamp > 0)
		{
		        // Both sides are compared as UTC file times; an expiration falling on today is not
		        // less than today's midnight, so a license expiring today still passes.
		        if(aLicense.ExpirationDate.ToFileTimeUtc() < DateTime.Today.ToFileTimeUtc())
                	{
                    		_LastError.Result = FunctionResults.LicenseDateExpired;
                    		_LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.LicenseDateExpired.ToString()), aLicense.ExpirationDate.ToShortDateString());
                    		return false;
                	}
                	else
                	{
                    		return true;
                	}
		}
		else
		{
                    _LastError.Result = FunctionResults.NoValidLicense;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoValidLicense.ToString());
		}
            }
	    catch(Exception ex)
	    {
		_LastError.ErrorMessage = ex.Message;
		_LastError.ErrorStackTrace = ex.StackTrace;
		_LastError.Result = FunctionResults.ErrorOccurred;
		_MasterClass.WriteErrorLog(ex);
	    }
            return false;
        }
        /// <summary>
        /// The interface entry point never counts a prospective new user; it always passes false
        /// for NewUser.
        /// </summary>
        bool Interfaces.IGeneralOperations.CheckLicensesValidity(ref List<License> ExpiredLicenses)
        {
            return CheckLicensesValidity(ref ExpiredLicenses, false);
        }
        /// <summary>
        /// Sums the user counts of unexpired licenses, collects licenses that expire within 28 days
        /// into ExpiredLicenses, and returns true when the program user count fits. Example:
        /// licenses A (expires in 10 days, 5 users), B (60 days, 20 users), C (expired yesterday,
        /// 50 users) give 25 licensed users and add a copy of A to the list; 25 current users pass,
        /// but with NewUser the count becomes 26 and fails with LicensedUserCountIsExceeded.
        /// </summary>
        private bool CheckLicensesValidity(ref List<License> ExpiredLicenses, bool NewUser)
        {
            List<License> Licenses;
            int CurrentUserCount;
            int LicensedUserCount = 0;
            long expiration;
            long today;
            long expireDate;

            _LastError.Clear();
            try
            {
                // GetAllLicenses clears _LastError itself and returns an empty list rather than
                // null when nothing is stored, so the Count check handles that case.
                Licenses = ((Interfaces.IGeneralOperations)this).GetAllLicenses();
                if(Licenses == null || Licenses.Count == 0)
                {
                    _LastError.Result = FunctionResults.NoLicensesFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoLicensesFound.ToString());
                    return false;
                }
                // Both bounds are taken once before the loop so every license is measured against
                // the same day.
                today = DateTime.Today.ToFileTimeUtc();
                expireDate = DateTime.Today.AddDays(28).ToFileTimeUtc();
                foreach(var license in Licenses)
                {
                    expiration = license.ExpirationDate.ToFileTimeUtc();
                    // Expired licenses contribute neither users nor entries in the list; a license
                    // expiring exactly today still counts.
                    if(expiration >= today)
                    {
                        LicensedUserCount += license.UserCount;
                        if(expiration <= expireDate)
                        {
                            // The caller's list is appended to, never cleared, so earlier contents
                            // stay; the list must be non-null or the add throws and the call
                            // reports ErrorOccurred.
                            ExpiredLicenses.Add(license.Copy());
                        }
                    }
                }
                // The user count is read after the license loop, so a failure in the license data
                // ends the check before users are counted.
                CurrentUserCount = _MasterClass.AutoConnectOperations.GetProgrammUserCount();
                if(NewUser)
                {
                    CurrentUserCount++;
                }
                if(CurrentUserCount <= LicensedUserCount)
                {
                    return true;
                }
                _LastError.Result = FunctionResults.LicensedUserCountIsExceeded;
                _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.LicensedUserCountIsExceeded.ToString());
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }
        /// <summary>
        /// Loads stored licenses and returns the readable ones: records without a license string
        /// are copied as they are, others are re-parsed from the GetSpell of the stored string, and
        /// any result with time stamp 0 is dropped.
        /// </summary>
        List<License> Interfaces.IGeneralOperations.GetAllLicenses()
        {
            List<License> results = null;

            _LastError.Clear();
            try
            {
                List<License> Licenses = _MasterClass.DataAccess.ExecuteDataOperation.GetAllLicenses();

		// The list is created before the null check, so a data layer that returns null yields an
		// empty list; an exception inside the loop returns the licenses gathered so far.
		results = new List<License>();

		if(Licenses == null)
		{
			return results;
		}

                License value = null;
                foreach(var license in Licenses)
		{
			// Records without a license string are copied directly, keeping whatever fields the
			// data layer filled.
			if(string.IsNullOrWhiteSpace(license.LicenseString))
			{
                    		value = license.Copy();
			}
			else
			{
				value = ReadLicense(JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(license.LicenseString));
				// ReadLicense does not set Filename, so it is carried over from the stored record.
				value.Filename = license.Filename;
			}
                    	// A time stamp of 0 marks a license whose time stamp line did not parse;
                    	// such entries, whether copied or parsed, are left out of the result.
                    	if(value != null && value.TimeStamp != 0)
                    	{
				results.Add(value);
                    	}
                    }
                }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }
        /// <summary>
        /// Adds up the user counts of all licenses whose expiration is today or later; for licenses
        /// with 5 users (valid), 20 users (valid) and 50 users (expired) it returns 25, and it
        /// returns 0 both when none are found and on error.
        /// </summary>
        int Interfaces.IGeneralOperations.GetLicensedUserCount()
        {
            _LastError.Clear();

            try
            {
                List<License> Licenses = ((Interfaces.IGeneralOperations)this).GetAllLicenses();
                if(Licenses == null || Licenses.Count == 0)
                {
                    _LastError.Result = FunctionResults.NoLicensesFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoLicensesFound.ToString());
                    return 0;
                }

                int results = 0;
                long expiration;
                long today;

                today = DateTime.Today.ToFileTimeUtc();
                foreach(var license in Licenses)
                {
                    expiration = license.ExpirationDate.ToFileTimeUtc();
                    if(expiration >= today)
                    {
                        results += license.UserCount;
                    }
                }
                return results;
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
		_LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return 0;
        }
        /// <summary>
        /// Reads a license file, checks it, transforms the text with SetSpell and stores it through
        /// the two-argument overload under the file's name without its directory.
        /// </summary>
        bool Interfaces.IGeneralOperations.ImportLicense(string LicencePath)
        {
            _LastError.Clear();
            try
            {
                if(System.IO.File.Exists(LicencePath))
                {
                    string Values;
                    // The file is read as UTF-16, so a file saved in another encoding yields text
                    // that fails the license check.
                    using(System.IO.StreamReader aStreamReader = new System.IO.StreamReader(LicencePath, System.Text.Encoding.Unicode))
                    {
                        Values = aStreamReader.ReadToEnd();
                    }
                    // The raw file text is checked first; a failing check returns false with the
                    // error CheckLicense recorded.
                    if(((Interfaces.IGeneralOperations)this).CheckLicense(Values))
                    {
			// The value passed on is the SetSpell form; the two-argument overload applies GetSpell
			// to it again before checking and stores the SetSpell form unchanged.
			Values = JalteRix.SharedComponents.Security.ASSpellCheck.SetSpell(Values);
                        if( ((Interfaces.IGeneralOperations)this).ImportLicense(System.IO.Path.GetFileName(LicencePath), Values) )
			{
				return true;
			}
                    }
                }
                else
                {
                    _LastError.Result = FunctionResults.FileNotFound;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.FileNotFound.ToString()), LicencePath);
                }
            }
	    catch(Exception ex)
	    {
		_LastError.ErrorMessage = ex.Message;
		_LastError.ErrorStackTrace = ex.StackTrace;
		_LastError.Result = FunctionResults.ErrorOccurred;
		_MasterClass.WriteErrorLog(ex);
	    }
            return false;
        }
        /// <summary>
        /// Stores a license given as the stored form: it applies GetSpell, re-checks the license,
        /// rejects time stamps already in use, and saves the original string keyed by its time
        /// stamp.
        /// </summary>
        bool Interfaces.IGeneralOperations.ImportLicense(string LicenceFilename, string License)
        {
            _LastError.Clear();

            try
            {
		// The stored form is turned back into license text once and that text is used both for
		// parsing and for CheckLicense.
		string SpellValue = JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(License);
                License aLicense = ReadLicense(SpellValue);

                // CheckLicense clears and may set _LastError; if it fails, its specific reason,
                // such as LicenseDateExpired, is replaced by NoValidLicense here.
                if( ((Interfaces.IGeneralOperations)this).CheckLicense(SpellValue) && (aLicense.TimeStamp > 0) )
                {
                    // When the time stamp is already stored, IsLicenseInUse leaves LicenseKeyInUse
                    // in _LastError and this method returns false with that error.
                    if( !((Interfaces.IGeneralOperations)this).IsLicenseInUse(aLicense.TimeStamp) )
                    {
                        if(_MasterClass.DataAccess.ExecuteDataOperation.SaveLicense(aLicense.TimeStamp, LicenceFilename, License))
                        {
                            return true;
                        }
                        else
                        {
                            // A failed save takes over the data layer's own last error so the
                            // caller sees its reason.
                            _LastError = _MasterClass.DataAccess.ExecuteDataOperation.GetLastError();
                        }
                    }
                }
                else
                {
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoValidLicense.ToString());
                    _LastError.Result = FunctionResults.NoValidLicense;
                }
            }
	    catch(Exception ex)
	    {
		_LastError.ErrorMessage = ex.Message;
		_LastError.ErrorStackTrace = ex.StackTrace;
		_LastError.Result = FunctionResults.ErrorOccurred;
		_MasterClass.WriteErrorLog(ex);
	    }
            return false;
        }
        /// <summary>
        /// Returns true when the data layer already holds a license with this time stamp, leaving
        /// LicenseKeyInUse in _LastError; an exception is reported as false, the same as not in
        /// use.
        /// </summary>
        bool Interfaces.IGeneralOperations.IsLicenseInUse(long LicenseIdentifier)
        {
            _LastError.Clear();
            try
            {
                if(_MasterClass.DataAccess.ExecuteDataOperation.IsLicensekeyInUse(LicenseIdentifier))
                {
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.LicenseKeyInUse.ToString());
                        _LastError.Result = FunctionResults.LicenseKeyInUse;
                        return true;
                }
            }
	    catch(Exception ex)
	    {
		_LastError.ErrorMessage = ex.Message;
		_LastError.ErrorStackTrace = ex.StackTrace;
		_LastError.Result = FunctionResults.ErrorOccurred;
		_MasterClass.WriteErrorLog(ex);
	    }
            return false;
        }
        /// <summary>
        /// Saves or updates a computer record when registering computers at login is enabled;
        /// returns true without saving when the setting is missing, false, or the record already
        /// matches.
        /// </summary>
        bool Interfaces.IGeneralOperations.RegisterComputer(Computer Machine)
        {
            _LastError.Clear();
            try
            {
		ProgramSetting RegisterPCsSetting = ((Interfaces.IGeneralOperations)this).GetGlobalProgramSetting(ProgramSetting.ProgramSettings.RegisterComputerAtLogin);
		// A missing setting counts as disabled, and a disabled setting is success rather than an
		// error.
		if(RegisterPCsSetting == null || !RegisterPCsSetting.GetBooleanValue())
		{
			return true;
		}

		bool updateMachine = true;	
		// An FQDN that fails validation is blanked before the lookup, so matching then depends on
		// the NetBIOS name.
		if(!CommonFunctions.IsFQDNValid(Machine.FQDN))
		{
			Machine.FQDN = string.Empty;
		}
		// When no saved record is found, updateMachine stays true and the computer is saved as a
		// new record.
		Computer savedMachine = _MasterClass.AutoConnectOperations.GetComputerByName(Machine.FQDN, Machine.NetbiosName);
		if(savedMachine != null)
		{
			updateMachine = false;
			// The NetBIOS name comparison ignores case, so "PC01" and "pc01" count as unchanged.
			if(string.Compare(savedMachine.NetbiosName, Machine.NetbiosName, true) != 0)
			{
				updateMachine = true;
			}
			// The presence checks come before the string comparison: if only one side has an
			// address, an earlier check has already set updateMachine, which keeps the following
			// ToString call from running on a null incoming address.
			if(!updateMachine && (savedMachine.IPv4Object != null) && (Machine.IPv4Object == null) )
			{
				updateMachine = true;
			}
			if(!updateMachine && (savedMachine.IPv4Object == null) && (Machine.IPv4Object != null) )
			{
				updateMachine = true;
			}
			if(!updateMachine && (savedMachine.IPv4Object != null) && (string.Compare(savedMachine.IPv4Object.ToString(), Machine.IPv4Object.ToString(), true) != 0) )
			{
				updateMachine = true;
			}
			if(!updateMachine && (savedMachine.IPv6Object != null) && (Machine.IPv6Object == null) )
			{
				updateMachine = true;
			}
			if(!updateMachine && (savedMachine.IPv6Object == null) && (Machine.IPv6Object != null) )
			{
				updateMachine = true;
			}
			if(!updateMachine && (savedMachine.IPv6Object != null) && (string.Compare(savedMachine.IPv6Object.ToString(), Machine.IPv6Object.ToString(), true) != 0) )
			{
				updateMachine = true;
			}
		}

		if(!updateMachine)
		{
			return true;
		}
		// A failed save takes over the auto-connect operations' last error so the caller sees why.
		if(_MasterClass.AutoConnectOperations.SaveComputer(Machine))
		{
			return true;
		}
            	_LastError = _MasterClass.AutoConnectOperations.GetLastError();
	    }
	    catch(Exception ex)
	    {
		_LastError.ErrorMessage = ex.Message;
		_LastError.ErrorStackTrace = ex.StackTrace;
		_LastError.Result = FunctionResults.ErrorOccurred;
		_MasterClass.WriteErrorLog(ex);
	    }
            return false;

        }

        /// <summary>
        /// Builds one entry per country enum value except None, with a localized display name and a
        /// 16-pixel image; an exception returns the countries added so far.
        /// </summary>
        List<Country> Interfaces.IGeneralOperations.GetCountries()
        {
            List<Country> results = new List<Country>();

            _LastError.Clear();
            try
            {
		string countryValue;
		Country aCountry;
                foreach(Common.Countries aCountryID in Enum.GetValues(typeof(Common.Countries)))
                {
		    // None is skipped so it never appears as a selectable country.
		    if(aCountryID != Common.Countries.None)
		    {
                   	aCountry = new Country();
                   	aCountry.CountryID = aCountryID;
			// A missing or blank resource string falls back to the enum name, so every country has
			// a display name.
			countryValue = _MasterClass.CountriesResources.GetString(aCountryID.ToString());
			if(string.IsNullOrWhiteSpace(countryValue))
			{
				countryValue = aCountryID.ToString();
			}
                    	aCountry.Displayname = countryValue;
                    	aCountry.CountryImage = CommonFunctions.GetCountryImage(aCountryID.ToString(), 16);
                    	results.Add(aCountry);
		    }
                }
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return results;
        }

        /// <summary>
        /// Returns a single entry for the current thread's UI culture, not a list of available
        /// languages; null is returned only if creating the object fails.
        /// </summary>
        UILanguage Interfaces.IGeneralOperations.GetUILanguages()
        {
            UILanguage result = null;

            _LastError.Clear();
            try
            {
                result = new UILanguage();
                result.Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // The resource key is the upper-cased two-letter ISO code, e.g. the culture de-DE
                // is looked up as "DE"; a failure to load the resource assembly throws and is
                // recorded as ErrorOccurred.
                result.Displayname = new System.Resources.ResourceManager("JalteRix.LMP.Resources.UILanguages", System.Reflection.Assembly.Load("RENRONIX.LMP.Resources")).GetString(result.Culture.TwoLetterISOLanguageName.ToUpper());
                // When the resource holds no name for the language, the culture's own DisplayName
                // is used.
                if(string.IsNullOrWhiteSpace(result.Displayname))
                {
                    result.Displayname = result.Culture.DisplayName;
                }
            }
            catch(Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return result;
        }

        /// <summary>
        /// Must be called before any other member, since every operation reaches the data layer,
        /// string resources and error log through the object stored here.
        /// </summary>
        void Interfaces.IOperations.Initialize(MasterFunctions MasterClass)
        {
            ((Interfaces.IOperations)this).MasterClass = MasterClass;
        }
    }
}
