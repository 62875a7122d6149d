/*
 * Declares the set of operations a data layer must provide for the program's records: AD groups
 * and users, access accounts, computers, departments, print servers and their printers, favorite
 * lists, infrastructure objects, printer drivers and monitoring, program settings and users,
 * licenses, log entries, and the backend store itself. Most records are addressed by string
 * identifiers. Name lookups return such an identifier, which the get, save and delete members then
 * accept. Several operations come as overloads taking either an identifier or the full object.
 * Most write members return bool, and GetLastError returns a FunctionResult separately.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;

namespace JalteRix.LMP.DataLayer
{
    /// <summary>
    /// DataOperations interface
    /// </summary>
    public interface IDataOperations
    {
        #region ADObjects

        /// <summary>
        /// Domain and group name together form the lookup key, and the result is only the string
        /// identifier, not an ADGroup.
        /// </summary>
        string GetADGroupIdentifier(string Domain, string GroupName);

        string GetADUserIdentifier(string Domain, string UserName);

        bool SaveADGroup(ADGroup Group);

        bool SaveADUser(ADUser User);

        #endregion
        #region Infrastructure

        /// <summary>
        /// This overload and the next remove the same kind of record, one from an identifier and
        /// one from the object, so an implementer must support both.
        /// </summary>
        bool DeleteAccessAccount(string AccountIdentifier);

        bool DeleteAccessAccount(AccessAccount AccountObject);

        AccessAccount GetAccessAccount(string AccountIdentifier);

        string GetAccessAccountIdentifierByName(string Name);

        List<AccessAccount> GetAccessAccounts();

        bool SaveAccessAccount(AccessAccount AccountObject);

        bool DeleteComputer(Computer Computer);

        List<Computer> GetAllComputers();

        Computer GetComputerByFQDN(string FQDN);

        Computer GetComputerByNetbiosName(string Netbios);

        bool SaveComputer(Computer Machine);

        bool SaveComputersList(List<Computer> Computers);

        bool DeleteDepartment(Department Department);

        /// <summary>
        /// The department-to-group link is addressed purely by the two string identifiers, matching
        /// SaveDepartmentGroup below.
        /// </summary>
        bool DeleteDepartmentGroup(string DepartmentID, string GroupID);

        List<Department> GetAllDepartments();

        Department GetDepartment(string Identifier);

        Department GetDepartmentByName(string DepartmentName);

        List<ADGroup> GetDepartmentGroups(string DepartmentID);

        bool SaveDepartment(Department Department);

        bool SaveDepartmentsList(List<Department> Departments);

        bool SaveDepartmentGroup(string DepartmentID, string GroupID);

        bool DeletePrintserver(string PrintserverIdentifier);

        /// <summary>
        /// StartPrintserverAnalyse returns an int but this takes a string EntryIdentifier. A caller
        /// pairing the two must convert the value to string before passing it here.
        /// </summary>
        bool EndPrintserverAnalyse(string EntryIdentifier, FunctionResults Result, string Info);

        List<Printserver> GetAllPrintserver();

        /// <summary>
        /// The four overloads below cover each combination of print server given by identifier or
        /// as an object, with or without a ResourceManager for paper resources.
        /// </summary>
        List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier);

        List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier, ResourceManager PaperResource);

        List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject);

        List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject, ResourceManager PaperResource);

        /// <summary>
        /// Adds an item identifier and its ItemTypes to the object-plus-ResourceManager form, so
        /// the result is tied to one AD member.
        /// </summary>
        List<PrinterObject> GetPrinters4ADMemberFromPrintserver(Printserver PrintserverObject, ResourceManager PaperResource, string ItemID, ItemTypes ItemType);

        /// <summary>
        /// Takes a ProgramUser on top of the object-plus-ResourceManager form.
        /// </summary>
        List<PrinterObject> GetPrintersFromPrintserverTempTable(Printserver PrintserverObject, ResourceManager PaperResource, ProgramUser User);

        Printserver GetPrintserver(string PrintserverIdentifier);

        string GetPrintserverIdentifierByName(string Name);

        List<PrinterObject> ReadPrintersFromPrintserver(string PrintserverIdentifier, bool OverwriteProperties);

        /// <summary>
        /// Takes the same arguments as ReadPrintersFromPrintserver but returns only bool, so a
        /// caller gets no printer list back from this call.
        /// </summary>
        bool ReadPrintersFromPrintserverAsync(string PrintserverIdentifier, bool OverwriteProperties);

        bool SavePrintserver(Printserver PrintserverObject);

        bool SavePrinterList(Printserver Printserver, List<PrinterObject> PrinterList);

        bool SavePrintserverList(List<Printserver> PrintserverObjects);

        bool SetPrintserverAccount(string PrintserverIdentifier, string AccountIdentifier);

        int StartPrintserverAnalyse(string PrintserverIdentifier, AnalyseTypes AnalyseType);

        bool DeleteFavoriteList(FavoriteList FavoriteListObject);

        List<FavoriteList> GetAllFavoriteLists(string UserID);

        List<FavoriteList> GetAllPublicFavoriteLists();

        FavoriteList GetFavoriteList(string FavoriteListIdentifier);

        /// <summary>
        /// The UserID is part of the lookup, not only the list name.
        /// </summary>
        string GetListIdentifierByName(string ListName, string UserID);

        FavoriteList GetLocalPrintersFavoriteList(string UserID);

        bool SaveAllFavoriteList(List<FavoriteList> FavoriteListObjects);

        bool SaveAllPublicFavoriteList(List<FavoriteList> PublicFavoriteListObjects);

        bool SaveFavoriteList(FavoriteList FavoriteListObject);

        bool AssignPrinter2FavoriteList(string PrinterIdentifier, string ListIdentifier);

        bool ClearDefaultPrinterInFavoriteList(string ListIdentifier);

        bool SetPrinterToDefaultInFavoriteList(string PrinterIdentifier, string ListIdentifier);

        bool DeleteFavoritePrinter(string FavoriteListIdentifier, string PrinterIdentifier);

        bool DeleteFavoritePrinterInAllLists(string PrinterIdentifier);

        bool DeletePrinter(string PrinterIdentifier);

        bool DeletePrinter(PrinterObject Printer);

        bool DeletePrinterPermissions(string PrinterIdentifier);

        List<PrinterObject> GetLocalPrinter(string UserID);

        PrinterObject GetPrinter(string PrinterIdentifier);

        List<ADGroup> GetPrinterADGroups(string PrinterIdentifier);

        PrinterObject GetPrinterByNameUNCPath(string PrinterName, string UNCPath);

        PrinterObject GetPrinter(string PrinterIdentifier, ResourceManager PaperResource);

        PrinterDriver GetPrinterDriverByName(string Drivername);

        string GetPrinterIdentifierByName(string PrintserverIdentifier, string Printername);

        /// <summary>
        /// Every printer save must state a PrinterSaveType, because no overload without it exists.
        /// </summary>
        bool SavePrinter(PrinterObject Printer, PrinterSaveType SaveType);

        /// <summary>
        /// A permission entry is keyed by the printer identifier, the AD item identifier and that
        /// item's ItemTypes, and it also carries a Modifier string.
        /// </summary>
        bool SavePrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier);

        bool UnAssignPrinterFromInfrastructureObject(string PrinterIdentifier);

        bool UnAssignPrinterFromFavoriteList(string PrinterIdentifier, string ListIdentifier);

        #endregion
        #region Printer

        bool AssignPrinter2InfrastructureObject(string PrinterIdentifier, string ObjectIdentifier);

        bool DeleteInfrastructureObject(string ObjectIdentifier);

        List<InfrastructureObject> GetAllInfrastructureObjects();

        InfrastructureObject GetInfrastructureObject(string ObjectIdentifier);

        string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type);

        /// <summary>
        /// Same lookup as the previous overload, additionally narrowed by a parent object
        /// identifier.
        /// </summary>
        string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type, string ParentObjectIdentifier);

        /// <summary>
        /// Maps each ItemTypes to a list of ItemTypes/string pairs, so one type can list several
        /// entries.
        /// </summary>
        Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration();

        InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType);

        Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes();

        string GetInfrastructurePath(string ObjectIdentifier);

        List<FavoritePrinter> GetPrintersFromFavoriteList(string ListIdentifier);

        bool SaveInfrastructureObject(InfrastructureObject InfrastructureObject);

        bool SaveInfrastructureObjectList(List<InfrastructureObject> Objects);

        bool SaveInfrastructureTree(List<InfrastructureObject> InfrastructureObjectList);

        /// <summary>
        /// Takes the same dictionary shape that GetInfrastructureObjectTypes returns, so that
        /// result can be edited and passed back here.
        /// </summary>
        bool SaveInfrastructureObjectConfiguration(Dictionary<ItemTypes, InfrastructureObjectType> Objects);

        bool DeleteListAssignment(string ListID, ItemTypes ObjectType, string ObjectID);

        /// <summary>
        /// Printer IDs are resolved from a list of ADGroups together with a ProgramUser, while the
        /// next member works from a domain and user name alone.
        /// </summary>
        List<string> GetCanPrintPrinterIDs4Groups(List<ADGroup> ADGroups, ProgramUser User);

        List<string> GetCanPrintPrinterIDs4Users(string Domain, string Username);

        List<BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID);

        List<FavoritePrinter> GetPrinters4DepartmentMembership(List<ADGroup> ADGroups, string UserID);

        bool SaveListAssignment(string ListID, ItemTypes ObjectType, string ObjectID, string Modifier);

        /// <summary>
        /// The temp-item members below all share a Guid key: SetTempItem stores a long timestamp
        /// under it, GetTimeStampTempItems reads a long back, and DeleteTempItems clears by the
        /// same key.
        /// </summary>
        bool DeleteTempItems(Guid Key);

        /// <summary>
        /// Takes no parameters, so whatever result it reports must be state held by the
        /// implementing instance between calls.
        /// </summary>
        FunctionResult GetLastError();

        long GetTimeStampTempItems(Guid Key);

        bool SetTempItem(Guid Key, string Domain, string ItemName, long TimeStamp);

        #endregion
        #region PrinterMonitoring

        Dictionary<string, PrinterDriver> GetAllPrinterDriver();

        PrinterDriver GetPrinterDriver(string DriverIdentifier);

        bool SetPrinterDriver(Dictionary<string, PrinterDriver> Driver);

        bool SavePrinterMonitoring(PrinterMonitoring PrinterStatus);

        #endregion
        #region ProgramSettings

        /// <summary>
        /// Settings are scoped either to a user through UserId or globally through the Global
        /// members, each selected by a ProgramSetting.ProgramSettings value.
        /// </summary>
        bool DeleteProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId);

        bool DeleteProgramSettings(string UserId);

        ProgramSetting GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID);

        ProgramSetting GetProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId);

        List<ProgramSetting> GetProgramSettings(string UserID);

        bool SaveGlobalProgramSetting(ProgramSetting Setting);

        bool SaveProgramSetting(ProgramSetting Setting);

        bool SaveProgramSettings(List<ProgramSetting> Settings, string UserID);

        #endregion
        #region ProgramUsers

        bool DeleteProgramUser(string UserIdentifier);

        List<ProgramUser> GetAllProgramUsers();

        int GetProgramUsersCount();

        ProgramUser GetProgramUser(string UserIdentifier);

        ProgramUser GetProgramUser(string Username, string Domain);

        /// <summary>
        /// Has the same parameter list as GetProgramUserIdentifier, so the two differ only in name
        /// and implementation.
        /// </summary>
        string GetCurrentProgramUserIdentifier(string Username, string Domain);

        string GetProgramUserIdentifier(string Username, string Domain);

        bool SaveCurrentProgramUser(ProgramUser UserSettings);

        bool SaveProgramUser(ProgramUser UserSettings);

        bool SaveProgramUsersList(List<ProgramUser> Users);

        #endregion
        #region License

        List<License> GetAllLicenses();

        /// <summary>
        /// License files are identified by a long here, unlike the string identifiers used for most
        /// other records.
        /// </summary>
        bool IsLicensekeyInUse(long FileIdentifier);

        bool SaveLicense(long FileIdentifier, string LicenseName, string LicenseStream);

        #endregion
        #region Logging

        /// <summary>
        /// Age is expressed as a whole number of days as an int.
        /// </summary>
        bool DeleteLogEntries(int DaysAgo);

        /// <summary>
        /// Each log query below has two forms, one for a single LogTypes value and one for a list
        /// of them, with open-ended To and From DateTime bounds.
        /// </summary>
        List<LogEntry> GetAllLogs(LogEntry.LogTypes LogType);

        List<LogEntry> GetLogsToDateTime(DateTime ToDate, LogEntry.LogTypes LogType);

        List<LogEntry> GetLogsFromDateTime(DateTime FromDate, LogEntry.LogTypes LogType);

        List<LogEntry> GetAllLogs(List<LogEntry.LogTypes> LogType);

        List<LogEntry> GetLogsToDateTime(DateTime ToDate, List<LogEntry.LogTypes> LogType);

        List<LogEntry> GetLogsFromDateTime(DateTime FromDate, List<LogEntry.LogTypes> LogType);

        #endregion
        bool BackendExists(Configuration ConfigClass);

        /// <summary>
        /// CreateBackend and UpdateBackend take no arguments, so anything they need must already be
        /// held by the implementing instance. The checks around them take a Configuration or a
        /// version string and return bool.
        /// </summary>
        bool CreateBackend();

        bool BackendUpToDate(string CurrentVersion);

        bool UpdateBackend();

        #region Logging

        /// <summary>
        /// Single log entries are written as LogEntry objects and read back by a string identifier
        /// through GetLogEntry.
        /// </summary>
        bool SaveLogEntry(LogEntry Log);

        LogEntry GetLogEntry(string EntryIdentifier);

        #endregion
    }
}
