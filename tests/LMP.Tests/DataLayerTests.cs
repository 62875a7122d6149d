/*
 * Exercises the FileSystem data layer directly, one area per test: print servers and printers,
 * infrastructure, favourite lists, access accounts, program users and settings, departments and
 * computers, permissions, drivers and logs. Each test instance points APPDATA at a new temporary
 * folder before building Configuration and the DataOperations backend, and Dispose restores the
 * variable and deletes the folder. SavePrintserverWithPrinter seeds one server holding the printer
 * PrinterId that many tests assign to lists, objects or permissions. Lookups by name are checked
 * to ignore case, and missing items are checked to come back as null, empty or with
 * ObjectNotFound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.DataLayer;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The FileSystem backend as 002 creates it, on a temporary user data folder: Configuration
    /// reads the APPDATA variable itself (Mono sets none), so the tests point it at a new folder.
    /// </summary>
    public class DataLayerTests : IDisposable
    {
        private readonly string _AppData = Path.Combine(Path.GetTempPath(), "lmp-" + Guid.NewGuid().ToString("N"));
        private readonly string _OldAppData = Environment.GetEnvironmentVariable("APPDATA");
        /// <summary>
        /// Shared by the backend and the tests, which read folder paths and the current version
        /// from it.
        /// </summary>
        private readonly Configuration _Config;
        private readonly IDataOperations _Data;

        public DataLayerTests()
        {
            Directory.CreateDirectory(_AppData);
            Environment.SetEnvironmentVariable("APPDATA", _AppData);
            // Created only after APPDATA is changed, so its folders land in the test's own folder.
            _Config = new Configuration();
            _Data = new DataOperations(BackendTypes.FileSystem, _Config, string.Empty).ExecuteDataOperation;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("APPDATA", _OldAppData);
            Directory.Delete(_AppData, true);
        }

        // A GUID, as the SQL backend and the infrastructure give them, not a number.
        private const string PrinterId = "6f1c2a3b-4d5e-4f60-8a7b-9c0d1e2f3a4b";

        /// <summary>
        /// Builds a printer on the given server, with a UNC path of the form \\PS1\Name and a
        /// driver named Generic.
        /// </summary>
        private static PrinterObject NewPrinter(string Id, string Name, string PrintserverId)
        {
            var printer = new PrinterObject { Identifier = Id, ItemName = Name, PrintserverIdentifier = PrintserverId, UNCPath = @"\\PS1\" + Name };
            printer.Driver = new PrinterDriver { DriverName = "Generic" };
            return printer;
        }

        private Printserver SavePrintserverWithPrinter()
        {
            // The server gets no identifier here; callers use server.Identifier after the save.
            var server = new Printserver { ItemName = "PS1", FQDN = "ps1.example.local", Modified = DateTime.Now };
            Assert.True(_Data.SavePrintserver(server));
            // Saved with PrinterSaveType.Complete under the fixed PrinterId, so tests can refer to
            // the printer by that constant.
            Assert.True(_Data.SavePrinter(NewPrinter(PrinterId, "Laser", server.Identifier), PrinterSaveType.Complete));
            return server;
        }

        [Fact]
        public void DataFolderIsMadeBelowAppData()
        {
            Assert.True(_Data.BackendExists(_Config));
            // The backend's data lives under APPDATA\JalteRix\LocateMyPrinters 2013, with a Logs
            // folder created there.
            Assert.True(Directory.Exists(Path.Combine(_AppData, "JalteRix", "LocateMyPrinters 2013", "Logs")));
        }

        [Fact]
        public void PrintserversAndPrintersRoundTrip()
        {
            Printserver server = SavePrintserverWithPrinter();
            var account = new AccessAccount { ItemName = "Installer", Username = "inst", Domain = "EXAMPLE" };
            // CreateKey gives the account its identifier before the save, which
            // SetPrintserverAccount then links to the server.
            account.CreateKey();
            Assert.True(_Data.SaveAccessAccount(account));
            Assert.True(_Data.SetPrintserverAccount(server.Identifier, account.Identifier));

            Printserver read = _Data.GetPrintserver(server.Identifier);
            Assert.Equal("PS1", read.ItemName);
            Assert.Equal("ps1.example.local", read.FQDN);
            Assert.Equal("inst", read.AssignedAccount.Username);
            // Lower-case ps1 finds the server saved as PS1, so server names match without regard
            // to case.
            Assert.Equal(server.Identifier, _Data.GetPrintserverIdentifierByName("ps1"));

            Assert.Equal("Laser", _Data.GetPrinter(PrinterId).ItemName);
            Assert.Equal(PrinterId, _Data.GetPrinterIdentifierByName(server.Identifier, "Laser"));
            Assert.Equal(PrinterId, _Data.GetPrinterByNameUNCPath("Laser", @"\\PS1\Laser").Identifier);
            // Printers of a server can be listed from the server object or, as after the delete,
            // from its identifier alone.
            Assert.Single(_Data.GetPrintersFromPrintserver(server));

            Assert.True(_Data.DeletePrinter(PrinterId));
            Assert.Empty(_Data.GetPrintersFromPrintserver(server.Identifier));
            Assert.True(_Data.DeletePrintserver(server.Identifier));
            Assert.Null(_Data.GetPrintserver(server.Identifier));
        }

        [Fact]
        public void MissingItemsAreNotFound()
        {
            // An identifier that names no printer gives null and leaves ObjectNotFound as the last
            // error.
            Assert.Null(_Data.GetPrinter("404"));
            Assert.Equal(FunctionResults.ObjectNotFound, _Data.GetLastError().Result);
            Assert.False(_Data.AssignPrinter2FavoriteList("404", "no-list"));
            Assert.Null(_Data.GetFavoriteList("no-list"));
            // A missing account name gives an empty string, not null.
            Assert.Equal(string.Empty, _Data.GetAccessAccountIdentifierByName("nobody"));
        }

        [Fact]
        public void FileOfAnotherVersionIsSkipped()
        {
            var account = new AccessAccount { ItemName = "Old" };
            account.CreateKey();
            Assert.True(_Data.SaveAccessAccount(account));
            string file = Path.Combine(_Config.AccessAccountsFolder, account.Identifier + ".xml");
            // Only the Version element of the stored file is rewritten to 1.0, leaving every other
            // value as saved.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<Version>" + _Config.CurrentVersion + "</Version>", "<Version>1.0</Version>"));

            // A file whose version differs from CurrentVersion is not listed.
            Assert.Empty(_Data.GetAccessAccounts());
            // Read directly, the same file gives an account object whose name is empty, not null.
            Assert.Equal(string.Empty, _Data.GetAccessAccount(account.Identifier).ItemName);
        }

        [Fact]
        public void InfrastructureTreeAndConfigurationRoundTrip()
        {
            SavePrintserverWithPrinter();
            var site = new InfrastructureObject { ItemName = "Site", MyType = ItemTypes.Location, Modified = DateTime.Now };
            // site.Identifier is read before anything is saved, so it must already hold a value
            // for the parent link to work.
            var building = new InfrastructureObject { ItemName = "Building", MyType = ItemTypes.Building, ParentIdentifier = site.Identifier, Modified = DateTime.Now };
            Assert.True(_Data.SaveInfrastructureObjectList(new List<InfrastructureObject> { site, building }));
            Assert.True(_Data.AssignPrinter2InfrastructureObject(PrinterId, building.Identifier));

            // The path joins the names from the top object down, separated by a backslash.
            Assert.Equal(@"Site\Building", _Data.GetInfrastructurePath(building.Identifier));
            Assert.Equal(building.Identifier, _Data.GetInfrastructureObjectIdentifierByName("Building", ItemTypes.Building, site.Identifier));
            Assert.Equal(new[] { PrinterId }, _Data.GetInfrastructureObject(building.Identifier).PrinterIDs);
            // Deleting the site also removes the building below it, which is why no objects
            // remain.
            Assert.True(_Data.DeleteInfrastructureObject(site.Identifier));
            Assert.Empty(_Data.GetAllInfrastructureObjects());

            var floor = new InfrastructureObjectType { ObjectName = "Floor", ObjectType = ItemTypes.Floor, IsEnabled = true, CanContainPrinters = true };
            Assert.True(_Data.SaveInfrastructureObjectConfiguration(new Dictionary<ItemTypes, InfrastructureObjectType> { { ItemTypes.Floor, floor } }));
            Assert.True(_Data.GetInfrastructureObjectType(ItemTypes.Floor).CanContainPrinters);
        }

        [Fact]
        public void PrivateAndPublicFavoriteListsRoundTrip()
        {
            SavePrintserverWithPrinter();
            var publicList = new FavoriteList { ItemName = "All", ListType = ListTypes.PublicList, Printers = new List<FavoritePrinter>(), Modified = DateTime.Now };
            var privateList = new FavoriteList { ItemName = "Mine", ListType = ListTypes.PrivateList, ListOwnerID = "u1", Printers = new List<FavoritePrinter>(), Modified = DateTime.Now };
            Assert.True(_Data.SaveFavoriteList(publicList));
            Assert.True(_Data.SaveFavoriteList(privateList));
            Assert.True(_Data.AssignPrinter2FavoriteList(PrinterId, publicList.Identifier));
            Assert.True(_Data.AssignPrinter2FavoriteList(PrinterId, privateList.Identifier));
            Assert.True(_Data.SetPrinterToDefaultInFavoriteList(PrinterId, privateList.Identifier));

            // Only the public list is returned by GetAllPublicFavoriteLists, holding the one
            // printer saved as Laser.
            Assert.Equal("Laser", Assert.Single(Assert.Single(_Data.GetAllPublicFavoriteLists()).Printers).ItemName);
            Assert.True(Assert.Single(_Data.GetFavoriteList(privateList.Identifier).Printers).IsDefaultPrinter);
            // Lower-case mine finds the list named Mine, and the lookup is scoped to owner u1.
            Assert.Equal(privateList.Identifier, _Data.GetListIdentifierByName("mine", "u1"));
            // A save that fails on its second list (one without printers) gives back the saved one.
            var unsaved = new FavoriteList { ItemName = "New", ListType = ListTypes.PrivateList, ListOwnerID = "u1", Modified = DateTime.Now };
            Assert.Throws<NullReferenceException>(() => _Data.SaveAllFavoriteList(new List<FavoriteList> { privateList, unsaved }));
            // After the exception the stored private list still holds its printer marked as
            // default.
            Assert.True(Assert.Single(_Data.GetFavoriteList(privateList.Identifier).Printers).IsDefaultPrinter);

            // One call takes the printer out of every list, public and private.
            Assert.True(_Data.DeleteFavoritePrinterInAllLists(PrinterId));
            Assert.Empty(_Data.GetFavoriteList(publicList.Identifier).Printers);
            Assert.True(_Data.DeleteFavoriteList(privateList));
            Assert.Single(_Data.GetAllPublicFavoriteLists());
        }

        [Fact]
        public void AccessAccountsRoundTrip()
        {
            var account = new AccessAccount { ItemName = "Installer", Username = "inst", Domain = "EXAMPLE", Pwd = "x" };
            account.CreateKey();
            Assert.True(_Data.SaveAccessAccount(account));
            Assert.Equal("EXAMPLE", _Data.GetAccessAccount(account.Identifier).Domain);
            Assert.Equal(account.Identifier, _Data.GetAccessAccountIdentifierByName("installer"));
            Assert.True(_Data.DeleteAccessAccount(account));
            Assert.Empty(_Data.GetAccessAccounts());
        }

        [Fact]
        public void ProgramUsersAndSettingsRoundTrip()
        {
            // A null configuration makes the backend create its own, as its default constructor does.
            IDataOperations data = new DataOperations(BackendTypes.FileSystem, null, string.Empty).ExecuteDataOperation;
            var user = new ProgramUser { UserID = Guid.NewGuid().ToString(), UserName = "anna", Domain = "EXAMPLE", Modified = DateTime.Now };
            Assert.True(data.SaveProgramUser(user));
            Assert.True(data.SaveCurrentProgramUser(new ProgramUser { UserID = "current", UserName = "bob", Domain = "EXAMPLE", Modified = DateTime.Now }));

            Assert.Equal("anna", data.GetProgramUser(user.UserID).UserName);
            // User and domain are matched without regard to case: ANNA and example find anna in
            // EXAMPLE.
            Assert.Equal(user.UserID, data.GetProgramUser("ANNA", "example").UserID);
            // A user stored through SaveCurrentProgramUser is found by name like any other.
            Assert.Equal("current", data.GetProgramUser("bob", "EXAMPLE").UserID);
            Assert.Null(data.GetProgramUser("carl", "EXAMPLE"));
            // Two users were saved, but only the one from SaveProgramUser is counted.
            Assert.Equal(1, data.GetProgramUsersCount());

            // Setting values are stored as strings, 800 for the width and True for the global
            // install flag.
            var width = new ProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, "800", ProgramSetting.SettingTypes.UserSetting) { OwnerID = user.UserID };
            var install = new ProgramSetting(ProgramSetting.ProgramSettings.InstallPrinterDriver, "True", ProgramSetting.SettingTypes.GlobalSetting);
            Assert.True(data.SaveProgramSetting(width));
            Assert.True(data.SaveGlobalProgramSetting(install));
            Assert.Equal("800", data.GetProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, user.UserID).SettingValue);
            Assert.Equal("True", data.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.InstallPrinterDriver).SettingValue);
            Assert.True(data.DeleteProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, user.UserID));
            // After deletion the setting reads back as null, not as an empty value.
            Assert.Null(data.GetProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, user.UserID));
        }

        [Fact]
        public void DepartmentsAndComputersRoundTrip()
        {
            SavePrintserverWithPrinter();
            var list = new FavoriteList { ItemName = "Floor 1", ListType = ListTypes.PublicList, Printers = new List<FavoritePrinter>(), Modified = DateTime.Now };
            Assert.True(_Data.SaveFavoriteList(list));
            Assert.True(_Data.AssignPrinter2FavoriteList(PrinterId, list.Identifier));
            var group = new ADGroup { ItemName = "Sales", Domain = "EXAMPLE" };
            group.CreateKey();
            Assert.True(_Data.SaveADGroup(group));
            var department = new Department { ItemName = "Sales dept", Modified = DateTime.Now };
            department.CreateKey();
            Assert.True(_Data.SaveDepartment(department));
            // Links the department to the AD group, which GetDepartmentByName then returns in
            // Groups.
            Assert.True(_Data.SaveDepartmentGroup(department.Identifier, group.Identifier));
            Assert.True(_Data.SaveListAssignment(list.Identifier, ItemTypes.Department, department.Identifier, "admin"));

            Assert.Equal("Sales", Assert.Single(_Data.GetDepartmentByName("sales dept").Groups).ItemName);
            Assert.Equal("Floor 1", Assert.Single(_Data.GetListAssignments(ItemTypes.Department, department.Identifier)).ItemName);
            // Lower-case group and domain names still match the stored Sales group in EXAMPLE.
            var member = new List<ADGroup> { new ADGroup { ItemName = "sales", Domain = "example" } };
            // The printer reaches the member through the chain group, department, list assignment,
            // list.
            Assert.Equal(PrinterId, Assert.Single(_Data.GetPrinters4DepartmentMembership(member, "u1")).Identifier);

            var computer = new Computer { ItemName = "PC01", NetbiosName = "PC01", FQDN = "pc01.example.local", Modified = DateTime.Now };
            computer.CreateKey();
            Assert.True(_Data.SaveComputer(computer));
            Assert.True(_Data.SaveListAssignment(list.Identifier, ItemTypes.ACComputer, computer.Identifier, "admin"));
            // The computer is found by lower-case NetBIOS name, with its list assignment loaded.
            Assert.Single(_Data.GetComputerByNetbiosName("pc01").AssignedLists);
            Assert.True(_Data.DeleteListAssignment(list.Identifier, ItemTypes.ACComputer, computer.Identifier));
            // After DeleteListAssignment, the same computer found by FQDN holds no lists.
            Assert.Empty(_Data.GetComputerByFQDN("pc01.example.local").AssignedLists);
        }

        [Fact]
        public void PrinterPermissionsOfGroupsRoundTrip()
        {
            Printserver server = SavePrintserverWithPrinter();
            var group = new ADGroup { ItemName = "Sales", Domain = "EXAMPLE" };
            group.CreateKey();
            Assert.True(_Data.SaveADGroup(group));
            // Gives the group print permission on the printer, recorded as made by admin.
            Assert.True(_Data.SavePrinterPermissions(PrinterId, group.Identifier, ItemTypes.ADGroup, new PrinterPermissions { CanPrint = true }, "admin"));
            var user = new ProgramUser { UserID = Guid.NewGuid().ToString() };
            // Stores a temporary item for the user with the domain and group names in lower case,
            // which the temp-table printer query then uses.
            Assert.True(_Data.SetTempItem(new Guid(user.UserID), "example", "sales", 5));

            Assert.Equal("Sales", Assert.Single(_Data.GetPrinterADGroups(PrinterId)).ItemName);
            Assert.Equal(PrinterId, Assert.Single(_Data.GetCanPrintPrinterIDs4Groups(new List<ADGroup> { group }, user)));
            Assert.Equal(PrinterId, Assert.Single(_Data.GetPrintersFromPrintserverTempTable(server, null, user)).Identifier);
            Assert.True(_Data.DeletePrinterPermissions(PrinterId));
            // With the permissions deleted, the group no longer yields any printer.
            Assert.Empty(_Data.GetCanPrintPrinterIDs4Groups(new List<ADGroup> { group }, user));
        }

        [Fact]
        public void PrinterDriversRoundTrip()
        {
            var driver = new PrinterDriver { DriverID = "7", DriverName = "HP Universal", Version = "6.1", Is64BitDriver = true };
            // Drivers are saved as a dictionary keyed by driver name.
            Assert.True(_Data.SetPrinterDriver(new Dictionary<string, PrinterDriver> { { driver.DriverName, driver } }));
            // Lower-case hp universal finds the driver saved as HP Universal.
            Assert.True(_Data.GetPrinterDriverByName("hp universal").Is64BitDriver);
            Assert.Equal("HP Universal", _Data.GetPrinterDriver("7").DriverName);
        }

        [Fact]
        public void LogsRoundTrip()
        {
            // Dated ten days back so the date filter and the cleanup below treat it differently
            // from the error entry logged now.
            var change = new LogEntry { LoggedBy = "admin", Logged = DateTime.Now.AddDays(-10) };
            change.InitChangeLog(ChangeLogKeys.CreatePrintserver, new[] { "PS1" });
            var error = new LogEntry { Logged = DateTime.Now };
            error.InitErrorLog("failed", "trace");
            Assert.True(_Data.SaveLogEntry(change));
            Assert.True(_Data.SaveLogEntry(error));

            Assert.Equal("PS1", _Data.GetLogEntry(change.EntryIdentifier).EntryParameter);
            // InitErrorLog places the message in EntryKey, so the error entry reads back with the
            // key failed.
            Assert.Equal("failed", Assert.Single(_Data.GetAllLogs(LogEntry.LogTypes.ErrorLog)).EntryKey);
            // Only the error entry is newer than one day ago, so exactly one entry comes back
            // across both types.
            Assert.Single(_Data.GetLogsFromDateTime(DateTime.Now.AddDays(-1), new List<LogEntry.LogTypes> { LogEntry.LogTypes.ChangeLog, LogEntry.LogTypes.ErrorLog }));
            // With 5, the change entry ten days old is removed and the error entry from now stays.
            Assert.True(_Data.DeleteLogEntries(5));
            Assert.Null(_Data.GetLogEntry(change.EntryIdentifier));
            Assert.Single(_Data.GetAllLogs(LogEntry.LogTypes.ErrorLog));
        }
    }
}
