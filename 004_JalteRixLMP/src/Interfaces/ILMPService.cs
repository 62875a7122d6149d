using System;
using System.Collections.Generic;

using System.ServiceModel;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.Interfaces
{
    /// <summary>
    /// WCF contract shared by the service and its clients. Each member marked OperationContract is
    /// exposed remotely under its method name. Operation names must stay unique, so overloads need
    /// an explicit Name on the attribute. Renaming a member, or changing its parameter list or
    /// types, breaks clients built against the old contract. Parameter and return types, including
    /// enums such as ItemTypes and the generic lists and dictionaries, must stay serializable by
    /// WCF. Most write and delete operations report only true or false, and GetLastError is the one
    /// member whose name points to fetching more detail. Several lookups document null as their
    /// result when nothing is found, so callers must check for it.
    /// </summary>
    [ServiceContract]
    public interface ILMPService
    {
        #region General Service Method

        /// <summary>
        /// Ruft die letzte Meldung ab.
        /// </summary>
        /// <returns>Rückgabe Message-Objekt.</returns>
        [OperationContract]
        FunctionResult GetLastError();

        #endregion

        #region Service Method regarding the Temporary Table

        /// <summary>
        /// Ruft den Zeitstempel ab.
        /// </summary>
        /// <param name="Key">Eine zufällig erzeugte 16 Bytes lange GUID-Zeichenkette.</param>
        [OperationContract]
        long GetTimeStampTempItems(Guid Key);

        /// <summary>
        /// Setz einen Eintrag in der Tabelle.
        /// </summary>
        /// <param name="Key">Eine zufällig erzeugte 16 Bytes lange GUID-Zeichenkette</param>
        /// <param name="Domain">Eine maximal 255 Zeichen lange Domänenbezeichnung, die aufgerufen werden soll.</param>
        /// <param name="ItemName">Ein Objekt innerhalb der Domäne, das gelesen werden soll.</param>
        /// <param name="TimeStamp">Ein aktueller Zeitstempel (Tick-Zahl des DateTime-Objekts).</param>
        [OperationContract]
        bool SetTempItem(Guid Key, string Domain, string ItemName, long TimeStamp);

        /// <summary>
        /// Löscht alle Einträge aus der Tabelle, die bereits mehr als 30 Minuten alt sind.
        /// </summary>
        /// <param name="Key">Eine zufällig erzeugte 16 Bytes lange GUID-Zeichenkette.</param>
        [OperationContract]
        bool DeleteTempItems(Guid Key);

        #endregion

        #region Service Method regarding to the Availability of the WCF-Endpoint

        /// <summary>
        /// Prüft, ob der Endpunkt des WCF-Services verfügbar ist.
        /// </summary>
        /// <returns>Returns FALSE when one of the neccessary tables is unavailable otherwise TRUE.</returns>
        [OperationContract]
        bool IsEndpointAvailable();
        #endregion

        #region Service Methods regarding to the Access Accounts

        /// <summary>
        /// Löscht einen Zugriffsaccount.
        /// </summary>
        /// <param name="AccountIdentifier">Eindeutige ID des Zugriffsaccount.</param>
        /// <returns>Liefert True bei Erfolg, ansonsten False.</returns>
        [OperationContract]
        bool DeleteAccessAccount(string AccountIdentifier);

        /// <summary>
        /// Löscht einen Zugriffsaccount.
        /// </summary>
        /// <param name="AccountObject">Ein Access Account Objekt</param>
        /// <returns>Liefert True bei Erfolg, ansonsten False.</returns>
        [OperationContract]
        bool DeleteAccessAccountObject(AccessAccount AccountObject);

        /// <summary>
        /// Ruft einen Zugriffsaccount ab.
        /// </summary>
        /// <param name="AccountIdentifier">Eindeutige ID des Access Accounts.</param>
        /// <returns>Rückgabe Access Account Objekt.</returns>
        [OperationContract]
        AccessAccount GetAccessAccount(string AccountIdentifier);

        /// <summary>
        /// Ruft alle Zugriffsaccounts ab.
        /// </summary>
        /// <returns>Rückgabe Liste mit Access Account Objekten.</returns>
        [OperationContract]
        List<AccessAccount> GetAccessAccounts();

        /// <summary>
        /// Ruft die Eindeutige ID der Drucker aus den für die Gruppen freigegebenem Listen ab.
        /// </summary>
        /// <param name="Groups">A list of groups objects.</param>
        /// <param name="User">Programmbenutzer.</param>
        /// <returns>Liste der Drucker-IDs.</returns>
        [OperationContract]
        List<string> GetPrinterIDs4GroupsCanPrint(List<ADGroup> Groups, ProgramUser User);

        /// <summary>
        /// Ruft die Eindeutige ID der Drucker aus den für den Benutzer freigegebenem Listen ab.
        /// </summary>
        /// <param name="Domain">Benutzerdomäne.</param>
        /// <param name="Username">Benutzername.</param>
        [OperationContract]
        List<string> GetPrinterIDs4UsersCanPrint(string Domain, string Username);

        /// <summary>
        /// Speichert einen Zugriffsaccount. 
        /// </summary>
        /// <param name="AccountObject">Access Account Objekt.</param>
        /// <returns>Rückgabe True bei Erfolg, ansonsten False.</returns>
        [OperationContract]
        bool SaveAccessAccount(AccessAccount AccountObject);

        #endregion

        #region Service Methods regarding to the ADUser and ADGroup

        /// <summary>
        /// Ruft die eindeutige ID eines Benutzers ab.
        /// </summary>
        /// <param name="Domain">Benutzerdomäne.</param>
        /// <param name="UserName">Benutzername.</param>
        /// <returns>ID.</returns>
        [OperationContract]
        string GetADUserIdentifier(string Domain, string UserName);

        /// <summary>
        /// Speichert ein AD User Object.
        /// </summary>
        /// <param name="User">AD User Object.</param>
        [OperationContract]
        bool SaveADUser(ADUser User);

        #endregion

        #region Service Method regarding to the Favorite List

        /// <summary>
        /// Löscht eine Favoritenliste.
        /// </summary>
        /// <param name="FavoriteListObject">Objekt der Favoritenliste.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteFavoriteList(FavoriteList FavoriteListObject);

        /// <summary>
        /// Löscht einen Drucker aus den bentuzerspezierifschen Listen und der lokalen Druckerliste.
        /// </summary>
        /// <param name="PrinterIdentifier">Eindeutige ID des Druckers.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteFavoritePrinterInAllLists(string PrinterIdentifier);

        /// <summary>
        /// Ruft alle Favoritenlisten ab.
        /// </summary>
        /// <returns>Gibt alle Favoritenlisten zurück.</returns>
        [OperationContract]
        List<FavoriteList> GetAllFavoriteLists(string UserID);

        /// <summary>
        /// Get all public Favorite Lists.
        /// </summary>
        /// <returns>Returns all public Favorite Lists.</returns>
        [OperationContract]
        List<FavoriteList> GetPublicFavoriteLists();

        /// <summary>
        /// Ruft eine Favoritenliste ab.
        /// </summary>
        /// <param name="ListIdentifier">Eindeutige ID der Favoritenliste.</param>
        /// <returns>Gibt eine Favoritenliste zurück.</returns>
        [OperationContract]
        FavoriteList GetFavoriteList(string ListIdentifier);

        /// <summary>
        /// Ermittelt die ID der Druckerliste anhand des Namens und des Besitzers.
        /// </summary>
        /// <param name="ListName">Name der Druckerliste.</param>
        /// <param name="UserID">ID des Besitzers (User).</param>
        /// <returns>Gibt im Erfolgsfall die ID, ansonsten null|Nothing|nil zurück.</returns>
        [OperationContract]
        string GetListIDByName(string ListName, string UserID);

        /// <summary>
        /// Ruft die lokale Druckerliste ab.
        /// </summary>
        /// <param name="UserID">Eindeutige ID des Benutzers.</param>
        /// <returns>Gibt die Favoritenliste zurück.</returns>
        [OperationContract]
        FavoriteList GetLocalPrintersFavoriteList(string UserID);

        /// <summary>
        /// Ruft ein FavoritenlistePrinter-Liste ab.
        /// </summary>
        /// <param name="ListIdentifier">Eindeutige ID der Favoritenliste.</param>
        /// <returns>Gibt einen FavoritenlistePrinter-Liste zurück.</returns>
        [OperationContract]
        List<FavoritePrinter> GetFavoriteListPrinters(string ListIdentifier);

        /// <summary>
        /// Speichert alle Favoritenlisten.
        /// </summary>
        /// <param name="ListObjects">Eine Liste mit Favoritenlisten.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveAllLists(List<FavoriteList> ListObjects);

        /// <summary>
        /// Speichert eine Favoritenliste.
        /// </summary>
        /// <param name="FavoriteListObject">Objekt der Favoritenliste.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveFavoriteList(FavoriteList FavoriteListObject);

        #endregion

        #region Service Methods regarding to the Infrastructure Objects

        /// <summary>
        /// Deletes an infrastructure object from the volatile memory.
        /// </summary>
        /// <param name="InfrastructureObject">Infrastructure object.</param>
        /// <returns>Returns True on success otherwise False.</returns>
        [OperationContract]
        bool DeleteInfrastructureObject(InfrastructureObject InfrastructureObject);

        /// <summary>
        /// Retrieves a list of infrastructure objects from the volatile memory.
        /// </summary>
        /// <returns>Returns a list of infrastructure objects from the volatile memory ordered by their ParentObjectIdentifier.</returns>
        [OperationContract]
        List<InfrastructureObject> GetAllInfrastructureObjects();

        /// <summary>
        /// Retrieves an infrastructure object from the volatile memory by its ObjectIdentifier.
        /// </summary>
        /// <param name="ObjectIdentifier">Unique ObjektIdentifier.</param>
        /// <returns>Returns a list of infrastructure objects from the volatile memory by their ObjectIdentifier.</returns>
        [OperationContract]
        InfrastructureObject GetInfrastructureObject(string ObjectIdentifier);

        /// <summary>
        /// Retrieves the Infrastructure-ObjectIdentifier by the Object's name, its ObjectType and the ParentObjectIdentifier.
        /// </summary>
        /// <param name="Name">Infrastruktur-Objektname.</param>
        /// <param name="Type">Infrastruktur-ObjektType.</param>
        /// <param name="ParentObjectIdentifier">Parent-ObjektIdentifier.</param>
        /// <returns>Returns the Infrastructure-ObjectIdentifier or Null|Nothing|nil.</returns>
        [OperationContract]
        string GetInfrastructureObjectIDByName(string Name, ItemTypes Type, string ParentObjectIdentifier);

        /// <summary>
        /// Retrieves the configuration of the infrastructure objects or empty collection.
        /// </summary>
        /// <returns>Returns the configuration of the infrastructure objects or empty collection.</returns>
        [OperationContract]
        Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration();

        /// <summary>
        /// Retrieves the object type information from the volatile memory.
        /// </summary>
        /// <param name="ObjectType">Infrastructure-ObjektType.</param>
        /// <returns>Returns the object type information from the volatile memory as an KeyValuePair.</returns>
        [OperationContract]
        InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType);

        /// <summary>
        /// Retrieves the object type information from the volatile memory.
        /// </summary>
        /// <returns>Returns the object type information from the volatile memory as a list of KeyValuePair.</returns>
        [OperationContract]
        Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes();

        /// <summary>
        /// Saves the list of infrastructure objects in the volatile memory or updates existing entries.
        /// </summary>
        /// <param name="Objects">Infrastructure Objects.</param>
        /// <returns>Returns True on success otherwise False.</returns>
        [OperationContract]
        bool SaveInfrastructureObjects(List<InfrastructureObject> Objects);

        /// <summary>
        /// Sets/updates an infrastructure object in the volatile memory.
        /// </summary>
        /// <param name="InfrastructurObject">Infrastructure object.</param>
        /// <returns>Returns True on succeed otherwise False.</returns>
        [OperationContract]
        bool SetInfrastructureObject(InfrastructureObject InfrastructurObject);

        #endregion

        #region Service Method regarding to the Printserver

        /// <summary>
        /// Deletes a printserver from db.
        /// </summary>
        /// <param name="PrintserverIdentifier">Eindeutige Druckserver ID.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeletePrintserver(string PrintserverIdentifier);

        /// <summary>
        /// Retrieves all printserver those are available.
        /// </summary>
        /// <returns>Returns a list of printserver.</returns>
        [OperationContract]
        List<Printserver> GetAllPrintserver();

        /// <summary>
        /// Ruft alle Drucker, des Druckservers ab.
        /// </summary>
        /// <param name="PrintserverObject">Ein PrintserverObject.</param>
        [OperationContract]
        List<PrinterObject> GetPrinterFromPrintserver(Printserver PrintserverObject);

        /// <summary>
        /// Ruft alle Drucker, des Druckservers etc. ab.
        /// </summary>
        /// <param name="PrintserverObject">Ein PrintserverObject.</param>
        [OperationContract]
        List<PrinterObject> GetPrinter4ADMemberFromPrintserver(Printserver PrintserverObject, string MemberID, ItemTypes MemberType);

        /// <summary>
        /// Retrieves the printers of the given printserver.
        /// </summary>
        /// <param name="PrintserverObject">Ein PrintserverObject.</param>
        /// <param name="User">Programmbenutzer.</param>
        /// <returns>Returns a list of printers.</returns>
        [OperationContract]
        List<PrinterObject> GetPrinterFromPrintserverTemp(Printserver PrintserverObject, ProgramUser User);

        /// <summary>
        /// Ruft den Druckserver ab.
        /// </summary>
        /// <param name="PrintserverIdentifier">Eindeutige Druckserver ID.</param>
        /// <returns>Gibt einen Druckserver zurück.</returns>
        [OperationContract]
        Printserver GetPrintserver(string PrintserverIdentifier);

        /// <summary>
        /// Retrieves the printserver unique ID from the by the given printserver name.
        /// </summary>
        /// <param name="PrintserverName">Printserver name.</param>
        /// <returns>Returns unique ID on success otherwise null|Nothing|nil.</returns>
        [OperationContract]
        string GetPrintserverIDByName(string PrintserverName);

        /// <summary>
        /// Synchronous read of the printers on the given print server, returning the list directly.
        /// OverwriteProperties is passed through unchanged, and its effect on stored printer
        /// properties is decided by the implementation.
        /// </summary>
        [OperationContract]
        List<PrinterObject> ReadPrintserverPrinters(string PrintserverIdentifier, bool OverwriteProperties);

        /// <summary>
        /// Despite the suffix, WCF treats this as an ordinary request and reply operation, not the
        /// Begin/End asynchronous pattern, because it has no IAsyncResult signature. It returns
        /// only a bool, so the printer list itself is never delivered by this call.
        /// </summary>
        [OperationContract]
        bool ReadPrintserverPrintersAsync(string PrintserverIdentifier, bool OverwriteProperties);

        /// <summary>
        /// Speichert einen Druckserver.
        /// </summary>
        /// <param name="PrintserverObject">Eine Druckserver-Objekt.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SavePrintserverObject(Printserver PrintserverObject);

        /// <summary>
        /// Speichert alle Druckserver.
        /// </summary>
        /// <param name="PrintserverObjects">Eine Liste mit Druckservern.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SavePrintserverList(List<Printserver> PrintserverObjects, bool SaveAll);

        #endregion

        #region Service Methods regarding to the Printer and PrinterDriver

        /// <summary>
        /// Löscht einen Drucker und dessen DruckerPermissions.
        /// </summary>
        /// <param name="Printer">Eine PrinterObject.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeletePrinter(PrinterObject Printer);

        /// <summary>
        /// Löscht die Drucker Rollen-/Gruppenzuordnungen.
        /// </summary>
        /// <param name="PrinterIdentifier">Eindeutige ID des Druckers.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeletePrinterPermissions(string PrinterIdentifier);

        /// <summary>
        /// Ruft alle Druckertreiber ab.
        /// </summary>
        /// <returns>Gibt ein Hash-Table mit Druckertreiber zurück.</returns>
        [OperationContract]
        Dictionary<string, PrinterDriver> GetAllPrinterDriver();

        /// <summary>
        /// Ruft die Drucker ab, die als lokal definiert sind.
        /// </summary>
        /// <param name="UserID">Unique AD User ID as a string.</param>
        /// <returns>Returns the list with printer objects or empty collection.</returns>
        [OperationContract]
        List<PrinterObject> GetLocalPrinter(string UserID);

        /// <summary>
        /// Retrieves the printer from the database.
        /// </summary>
        /// <param name="PrinterIdentifier">Printer unique ID.</param>
        /// <returns>Returns a printer object.</returns>
        [OperationContract]
        PrinterObject GetPrinter(string PrinterIdentifier);
         
        /// <summary>
        /// Retrieves a list of ADGroups which are window-sharing-drivers and a member of the boh printer permissions.
        /// </summary>
        /// <param name="PrinterIdentifier">Unique printer ID.</param>
        /// <returns>Returns a list of ADGroups as a generic list.</returns>
        [OperationContract]
        List<ADGroup> GetPrinterADGroupsList(string PrinterIdentifier);

        /// <summary>
        /// Retrieves the Drucker id and its unique ID.
        /// </summary>
        /// <param name="PrinterName">Druckername.</param>
        /// <param name="UNCPath">Der URC-Drucker-Bezeichnung.</param>
        /// <returns>Gibt im Erfolgsfall die ID zurück, sonst  null|Nothing| nil.</returns>
        [OperationContract]
        PrinterObject GetPrinterByNameUncPath(string PrinterName, string UNCPath);

        /// <summary>
        /// Retrieves the printer driver by the driver name.
        /// </summary>
        /// <param name="Drivername">The name of the driver.</param>
        /// <returns>Returns a printer driver object.</returns>
        [OperationContract]
        PrinterDriver GetPrinterDriverByName(string Drivername);

        /// <summary>
        /// Retrieves the Drucker id.
        /// </summary>
        /// <param name="PrinterServerIdentifier">Eindeutige Drucker ID.</param>
        /// <param name="PrinterName">Druckername.</param>
        /// <returns>Gibt im Erfolgsfall die ID zurück, sonst  null¦Nothing|nil..</returns>
        [OperationContract]
        string GetPrinterIdentifier(string PrinterServerIdentifier, string PrinterName);

        /// <summary>
        /// Speichert einen Drucker und dessen Tray-Einträge.
        /// </summary>
        /// <param name="Printer">Eine PrinterObject.</param>
        /// <param name="SaveType">Legt fest, was gespeichert werden soll.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SavePrinter(PrinterObject Printer, PrinterSaveType SaveType);

        /// <summary>
        /// Saves the printer permission.
        /// </summary>
        /// <param name="PrinterIdentifier">Eindeutige ID des Druckers.</param>
        /// <param name="ADItemIdentifier">Eindeutige ID der AD-Gruppe.</param>
        /// <param name="ADItemType">Typ der Gruppe.</param>
        /// <param name="Permissions">Druckberechtigung.</param>
        /// <param name="Modifier">Der Bearbeiter der Änderung.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SavePrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier);

        /// <summary>
        /// Speichert Druckertreiber in der Datenbank.
        /// </summary>
        /// <param name="Driver">Hash-Table mit Druckern.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SetPrinterDriver(Dictionary<string, PrinterDriver> Driver);

        #endregion

        #region Service Methods regarding to the Program Settings

        /// <summary>
        /// Löscht die ProgrammEinstellungen eines Domänenbenutzers.
        /// </summary>
        /// <param name="UserID">Eindeutige ID des Benutzers.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteProgramSettings(string UserID);

        /// <summary>
        /// Ruft die globalen Programmeinstellungen ab.
        /// </summary>
        /// <param name="SettingID">SettingID der Einstellung.</param>
        /// <returns>Gibt die Einstellung zurück.</returns>
        [OperationContract]
        ProgramSetting GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID);

        /// <summary>
        /// Ruft die Programmeinstellungen des Programmbenutzers für das Programm ab.
        /// </summary>
        /// <param name="UserID">Eindeutige ID des Benutzers.</param>
        /// <returns>Ruft die Programmeinstellungen ab.</returns>
        [OperationContract]
        List<ProgramSetting> GetProgramSettings(string UserID);

        /// <summary>
        /// Speichert eine Programmeinstellung.
        /// </summary>
        /// <param name="Setting">Programmeinstellung.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveProgramSetting(ProgramSetting Setting);

        /// <summary>
        /// Saves a program setting.
        /// </summary>
        /// <param name="Setting">Program Setting.</param>
        /// <returns>Returns TRUE on success otherwise FALSE.</returns>
        [OperationContract]
        bool SaveGlobalProgramSetting(ProgramSetting Setting);

        /// <summary>
        /// Speichert die Programmeinstellungen des Programmbenutzers.
        /// </summary>
        /// <param name="Settings">Liste von ProgrammEinstellungen des Benutzers</param>
        /// <param name="UserID">Eindeutige ID des Benutzers.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveProgramSettings(List<ProgramSetting> Settings, string UserID);

        #endregion

        #region Service Methods regarding to the Program User

        /// <summary>
        /// Löscht eine Assoziation aus ADGruppe-Abteilung.
        /// </summary>
        /// <param name="DepartmentID">Eindeutige ID der Abteilung.</param>
        /// <param name="GroupID">Eindeutige ID der Gruppe.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteDepartmentGroup(string DepartmentID, string GroupID);

        /// <summary>
        /// Retrieves the ADGroup ID of all known groups previously registered in database.
        /// </summary>
        /// <param name="Domain">Domain string.</param>
        /// <param name="Group">Groupname string.</param>
        /// <returns>Returns the ADGroup ID on success otherwise null.</returns>
        [OperationContract]
        string GetADGroupID(string Domain, string Group);

        /// <summary>
        /// Löscht ein Computerobjekt.
        /// </summary>
        /// <param name="Computer">Das zu löschende Computerobjekt.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteComputer(Computer Computer);

        /// <summary>
        /// Löscht ein DepartmentObject.
        /// </summary>
        /// <param name="Department">Das zu löschende DepartmentObject.</param>
        /// <returns>>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteDepartment(Department Department);

        /// <summary>
        /// Löscht eine Listenzuordnung.
        /// </summary>
        /// <param name="ListID">Eindeutige ID der Liste.</param>
        /// <param name="ObjectType">Typ des Objekts.</param>
        /// <param name="ObjectID">Eindeutige ID des Objekts.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteListAssignment(string ListID, ItemTypes ObjectType, string ObjectID);

        /// <summary>
        /// Löscht einen Programmbenutzer.
        /// </summary>
        /// <param name="UserID">Eindeutige ID des Benutzers.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteProgramUser(string UserID);

        /// <summary>
        /// Ruft alle Computer ab.
        /// </summary>
        /// <returns>Gibt eine List mit Computerobjekten zurück.</returns>
        [OperationContract]
        List<Computer> GetComputers();

        /// <summary>
        /// Ruft ein Computerobjekt ab.
        /// </summary>
        /// <param name="FQDN">FQDN des Computers.</param>
        /// <returns>Gibt im Erfolgsfall ein Computerobjekt zurück, ansonsten null.</returns>
        [OperationContract]
        Computer GetComputerByFQDN(string FQDN);

        /// <summary>
        /// Ruft den Computer aus der Datenbank anhand des Computernamens ab.
        /// </summary>
        /// <param name="NetbiosName">Computername.</param>
        /// <returns>Computer|null</returns>
        [OperationContract]
        Computer GetComputerByNetbiosName(string NetbiosName);

        /// <summary>
        /// Ruft eine Liste von Abteilungen ab.
        /// </summary>
        /// <returns>Gibt im Erfolgsfall eine Liste von Abteilungen zurück, ansonsten null.</returns>
        [OperationContract]
        List<Department> GetDepartments();

        /// <summary>
        /// Ruft eine Abteilung ab.
        /// </summary>
        /// <param name="DepartmentID">Die eindeutige ID der Abteilung.</param>
        /// <returns>Gibt im erfolgsfall ein Abteilungsobjekt zurück, ansonsten null.</returns>
        [OperationContract]
        Department GetDepartment(string DepartmentID);

        /// <summary>
        /// Ruft den Namen der Abteilung ab.
        /// </summary>
        /// <param name="DepartmentName">Der zu suchende Name.</param>
        /// <returns>Gibt im Erfolgsfall ein Abteilungsobjekt zurück, ansonsten null.</returns>
        [OperationContract]
        Department GetDepartmentByName(string DepartmentName);


        /// <summary>
        /// Ruft die Gruppen ab, die einer Domänenabteilung zugeordnet wurden.
        /// </summary>
        /// <param name="DepartmentID">Eindeutige ID der Abteilung.</param>
        /// <returns>Gibt im Erfolgsfall eine Liste von ADGroupObjekten zurück, ansonsten null.</returns>
        [OperationContract]
        List<ADGroup> GetDepartmentGroups(string DepartmentID);

        /// <summary>
        /// Ruft alle Programmbenutzer (LMP-System) ab.
        /// </summary>
        /// <returns>Gibt im Erfolgsfall eine Liste von Programmbenutzern zurück.</returns>
        [OperationContract]
        List<ProgramUser> GetAllProgramUser();

        /// <summary>
        /// Gets List-Assignment by object and object type.
        /// </summary>
        /// <returns>List of List-Assignments.</returns>
        [OperationContract]
        List<BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID);

        /// <summary>
        /// Ruft alle Drucker ab, für die der angemeldete Domänenbenutzer oder eine Domänengruppe berechtigt ist.
        /// Zudem ist er in die gleiche globale Domänengruppe mit den Programmbenutzern eingetragen worden.
        /// </summary>
        /// <param name="Groups">Domänengruppen.</param>
        /// <param name="UserID">Eindeutige ID des Benutzers.</param>
        [OperationContract]
        List<FavoritePrinter> GetPrinters4DepartmentMember(List<ADGroup> Groups, string UserID);

        /// <summary>
        /// Ruft einen Programmbenutzer ab.
        /// </summary>
        /// <param name="UserID">Eine Eindeutige ID des Programmbenutzers.</param>
        /// <returns>Gibt im Erfolgsfall einer Programmbenutzerobjekt zurück.</returns>
        [OperationContract]
        ProgramUser GetProgramUserViaID(string UserID);

        /// <summary>
        /// Ruft ein ProgramUser-Objekt ab.
        /// </summary>
        /// <param name="Username">Benutzername.</param>
        /// <param name="Domain">Benutzerdomäne.</param>
        /// <param name="DontCreate">Erstellt beim nicht finden des Benutzers ein Objekt.</param>
        /// <returns>Gibt ein ProgramUser-Objekt|null|nil zurück.</returns>
        [OperationContract]
        ProgramUser GetProgramUser(string Username, string Domain, bool DontCreate);

        /// <summary>
        /// Retrieves the identifier of the ProgramUser object, specified by username and his domain.
        /// </summary>
        /// <param name="Username">Benutzername des ProgramUsers.</param>
        /// <param name="Domain">Domänenbezeichnung.</param>
        /// <returns>Gibt ein ProgramUser-Objekt|null|nil zurück.</returns>
        [OperationContract]
        string GetProgramUserIdentifier(string Username, string Domain);

        /// <summary>
        /// Retrieves the number of users already registered in table .
        /// </summary>
        /// <returns>Returns the number of users as an integer value.</returns>
        [OperationContract]
        int GetNumberOfUser();

        /// <summary>
        /// Schreibt ein AD-Gruppe in die Datenbank, wenn diese nicht
        /// </summary>
        /// <param name="Group">Ein ADGroup-Objekt mit den Informationen für die Gruppe.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveADGroup(ADGroup Group);

        /// <summary>
        /// Speichert ein Computer.
        /// </summary>
        /// <param name="Computer">Das zu speichernde Computerobjekt.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveComputer(Computer Computer);

        /// <summary>
        /// Speichert eine Programmabteilung.
        /// </summary>
        /// <param name="Department">Das zu speichernde DepartmentObjekt.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveDepartment(Department Department);

        /// <summary>
        /// Speichert eine Assoziation in ADGruppe-Abteilung.
        /// </summary>
        /// <param name="DepartmentID">Eindeutige ID der Abteilung.</param>
        /// <param name="GroupID">Eindeutige ID der Gruppe.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveDepartmentGroup(string DepartmentID, string GroupID);

        /// <summary>
        /// Saves and object assignment-
        /// </summary>
        /// <param name="ListID">List identifier.</param>
        /// <param name="ObjectType">Type of the object.</param>
        /// <param name="ObjectID">Object identifier.</param>
        /// <param name="Modifier">Who has create this entry.</param>
        /// <returns>Returns TRUE on success otherwise FALSE.</returns>
        [OperationContract]
        bool SaveListAssignment(string ListID, ItemTypes ObjectType, string ObjectID, string Modifier);

        /// <summary>
        /// Speichert einen Programmbenutzer.
        /// </summary>
        /// <param name="User">Das zu speichernde Programmbenutzerobjekt.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveProgramUser(ProgramUser User);

        #endregion

        #region Service Methods regarding to the License

        /// <summary>
        /// Ruft alle gültigen Lizenzen ab.
        /// </summary>
        /// <returns>Gibt alle gültigen Lizenzen.</returns>
        [OperationContract]
        List<License> GetAllLicenses();

        /// <summary>
        /// Prüft, ob der Lizenzschlüssel existiert.
        /// </summary>
        /// <param name="FileIdentifier">Identifikationsnummer des Lizenzschlüssels.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool IsLicensekeyInUse(long FileIdentifier);

        /// <summary>
        /// Speichert einen Lizenz.
        /// </summary>
        /// <param name="Licensename">Name der Lizenz.</param>
        /// <param name="License">Verschlüsselt Lizenzdaten.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool SaveLicense(string Licensename, string License);

        #endregion

        #region Service Methods regarding to the Logging

        /// <summary>
        /// Löscht die Daten aus der Tabelle Log.
        /// </summary>
        /// <param name="DaysAgo">Anzahl der Tage rückblickend.</param>
        /// <returns>Gibt true bei Erfolg, ansonsten false zurück.</returns>
        [OperationContract]
        bool DeleteLogEntries(int DaysAgo);

        /// <summary>
        /// Retrieves a list logs sent from a given date.
        /// </summary>
        /// <param name="FromDate">Minimum date from when to load logs.</param>
        /// <param name="LogTypes">Kind of log to filter.</param>
        /// <returns>A list of LogEntry objects.</returns>
        [OperationContract]
        List<LogEntry> GetLogsFromDateTime(DateTime FromDate, List<LogEntry.LogTypes> LogTypes);

        /// <summary>
        /// Saves the LogEntry instance to the db.
        /// </summary>
        /// <param name="Entry">Log Instance.</param>
        /// <returns>Returns TRUE on success otherwise FALSE.</returns>
        [OperationContract]
        bool WriteLogEntry(LogEntry Entry);

        #endregion
    }
}
