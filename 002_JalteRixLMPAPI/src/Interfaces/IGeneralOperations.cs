/*
 * Declares general services: registering computers, storing AD users and groups, program settings
 * at global and per-user scope, licenses, log entries, and lookup data for countries and UI
 * languages. Settings are addressed by the ProgramSetting.ProgramSettings enum value, optionally
 * together with a user identifier.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Classes;
using DateTime = System.DateTime;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IGeneralOperations : JalteRix.LMP.API.Interfaces.IOperations
  {
    /// <summary>
    /// Returns a bool that tells the caller whether the API exists.
    /// </summary>
    bool IsApiExists();
    bool RegisterComputer(Computer Machine);
    /// <summary>
    /// Resolves an AD group to its identifier string by domain and name; GetADUserID does the same
    /// for users.
    /// </summary>
    string GetADGroupID(string Domain, string GroupName);
    string GetADUserID(string Domain, string UserName);
    bool SetADGroup(ADGroup Group);
    bool SetADUser(ADUser User);

    // ProgramSetting function
    bool DeleteProgramSettings(string UserID);
    /// <summary>
    /// Removes one setting for one user, while DeleteProgramSettings removes a user's settings by
    /// user identifier alone.
    /// </summary>
    bool DeleteProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserID);
    int GetLicensedUserCount();
    /// <summary>
    /// Global reads and writes have their own members, apart from the per-user GetProgramSetting
    /// and SetProgramSetting overloads.
    /// </summary>
    ProgramSetting GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID);
    ProgramSetting GetProgramSetting(ProgramSetting.ProgramSettings SettingID);
    ProgramSetting GetProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserID);
    /// <summary>
    /// The dictionary is keyed by the settings enum, so a user holds at most one ProgramSetting per
    /// enum value.
    /// </summary>
    Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> GetSettings(string UserID);
    bool SetGlobalProgramSetting(ProgramSetting Setting);
    bool SetProgramSetting(ProgramSetting Setting);
    bool SetSettings(List<ProgramSetting> Settings, string UserID);

    //License functions
    bool CheckLicense(string License);
    /// <summary>
    /// The ref list receives the licenses that have expired, next to the bool result.
    /// </summary>
    bool CheckLicensesValidity(ref List<License> ExpiredLicenses);
    List<License> GetAllLicenses();
    /// <summary>
    /// One overload reads a license from a file path, and the other takes a name plus the license
    /// content itself.
    /// </summary>
    bool ImportLicense(string LicensePath);
    bool ImportLicense(string LicenseName, string License);
    bool IsLicenseInUse(long LicenseIdentifier);

    //Log Entry functions
    bool DeleteLogEntries(int DaysAgo);
    List<LogEntry> GetLogEntries(List<LogEntry.LogTypes> LogType);
    /// <summary>
    /// From and To overloads bound log entries on one side only, by start or end date, for a single
    /// log type or a list of types.
    /// </summary>
    List<LogEntry> GetLogEntriesFromDateTime(LogEntry.LogTypes LogType, DateTime StartDate);
    List<LogEntry> GetLogEntriesFromDateTime(List<LogEntry.LogTypes> LogType, DateTime StartDate);
    List<LogEntry> GetLogEntriesToDateTime(LogEntry.LogTypes LogType, DateTime EndDate);
    List<LogEntry> GetLogEntriesToDateTime(List<LogEntry.LogTypes> LogType, DateTime EndDate);
    List<LogEntry> GetLogEntries(LogEntry.LogTypes LogType);
    bool SaveLogEntry(LogEntry Entry);

    List<Country> GetCountries();
    UILanguage GetUILanguages();
  }
}
