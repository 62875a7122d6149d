/*
 * Exercises the SQL Server data layer directly against a separate server process. SqlServerStandIn
 * starts LMP.Stubs.SqlServer.exe under mono, blocks until it prints its first line, and on
 * disposal kills it if it is still running. SqlServerTests takes that fixture, so one process
 * serves all of its tests. Each test saves items through IDataOperations under names with a random
 * suffix, reads them back (often with changed letter case, to show that name lookups ignore case),
 * and deletes them. Identifiers that come back from saves and lookups drive the later calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.DataLayer;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (LMP.Stubs.SqlServer.exe with its own settings) over the
    /// PostgreSQL database that .ci/run sets up; the shipped JalteRix.LMP.config beside
    /// JalteRix.LMP.dll names it (the runner makes no shadow copies: xunit.runner.json).
    /// </summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        /// <summary>
        /// The server process, owned by the fixture and released in Dispose.
        /// </summary>
        private readonly Process _Process;

        public SqlServerStandIn()
        {
            // Mono's SqlClient hands out a pooled connection unchecked: one that came back to the
            // pool after an earlier fixture cleared it (a reading thread's, or one the pool
            // reclaimed from a backend never disposed) leads to that fixture's stand-in, which is
            // gone, and its first command fails.
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            // The full path is quoted so that a base directory containing spaces stays one
            // argument to mono. Redirecting standard output requires UseShellExecute to be false.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LMP.Stubs.SqlServer.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _Process = Process.Start(start);
            // ReadLine returns null if the process ends without writing anything; the constructor
            // returns either way.
            _Process.StandardOutput.ReadLine(); // listening
        }

        public void Dispose()
        {
            // Killing a process that has already exited would throw, hence the check.
            if (!_Process.HasExited)
                _Process.Kill();
            // The next fixture's stand-in listens on the same port
            _Process.WaitForExit();
            // Disposing only after WaitForExit releases the handle of a process that has really
            // ended.
            _Process.Dispose();
        }
    }

    /// <summary>
    /// The SQL backend as the service creates it: DataOperations reads JalteRix.LMP.config beside
    /// JalteRix.LMP.dll, which names the stand-in on this machine. The database outlives a run, so
    /// every name is new and the tests look for their own items only.
    /// </summary>
    public class SqlServerTests : IClassFixture<SqlServerStandIn>
    {
        /// <summary>
        /// A new backend for each test, since xUnit builds a new instance per test.
        /// ExecuteDataOperation supplies the IDataOperations that every test calls.
        /// </summary>
        private readonly IDataOperations _Data = new DataOperations(BackendTypes.SQLServerDatabase, new Configuration(), string.Empty).ExecuteDataOperation;
        /// <summary>
        /// Eight hex digits of a new Guid, appended to item names so that runs sharing the database
        /// do not clash.
        /// </summary>
        private readonly string _Name = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The empty body takes the fixture only so that the server is running before this class's
        /// first test.
        /// </summary>
        public SqlServerTests(SqlServerStandIn StandIn)
        {
        }

        /// <summary>A print server with one printer; the database numbers the printer.</summary>
        private PrinterObject SavePrintserverWithPrinter(out Printserver Server)
        {
            // The print server is saved first, because the printer refers to it through
            // Server.Identifier.
            Server = new Printserver { ItemName = "PS" + _Name, FQDN = "ps1.example.local", Modified = DateTime.Now };
            Assert.True(_Data.SavePrintserver(Server));
            var printer = new PrinterObject { ItemName = "Laser", PrintserverIdentifier = Server.Identifier, UNCPath = @"\\PS" + _Name + @"\Laser" };
            printer.Driver = new PrinterDriver { DriverName = "Generic" };
            Assert.True(_Data.SavePrinter(printer, PrinterSaveType.Complete));
            // Because the database numbers the printer, it is read back by name and UNC path so
            // the returned object carries the stored identifier; the local printer object is
            // discarded.
            return _Data.GetPrinterByNameUNCPath("Laser", printer.UNCPath);
        }

        [Fact]
        public void PrintserversAndPrintersRoundTrip()
        {
            Printserver server;
            PrinterObject printer = SavePrintserverWithPrinter(out server);
            // The account is passed as text holding a number. ProcedureErrorReachesTheCaller shows
            // that non-numeric text makes the call throw.
            Assert.True(_Data.SetPrintserverAccount(server.Identifier, "7"));

            Printserver read = _Data.GetPrintserver(server.Identifier);
            Assert.Equal("PS" + _Name, read.ItemName);
            Assert.Equal("ps1.example.local", read.FQDN);
            Assert.Equal("7", read.AccountID);
            // Looking up "ps" plus the suffix finds the server saved as "PS" plus the suffix, so
            // name lookup ignores case.
            Assert.Equal(server.Identifier, _Data.GetPrintserverIdentifierByName("ps" + _Name));

            Assert.Equal(server.Identifier, printer.PrintserverIdentifier);
            Assert.Equal(printer.Identifier, _Data.GetPrinterIdentifierByName(server.Identifier, "Laser"));
            Assert.Equal("Laser", Assert.Single(_Data.GetPrintersFromPrintserver(server)).ItemName);

            // Starting an analysis returns a positive run number, which EndPrintserverAnalyse
            // takes back as a string together with a result and a message.
            int analyse = _Data.StartPrintserverAnalyse(server.Identifier, AnalyseTypes.Complete);
            Assert.True(analyse > 0);
            Assert.True(_Data.EndPrintserverAnalyse(analyse.ToString(), FunctionResults.None, "done"));

            // The printer is deleted before its server, and each delete is confirmed by reading
            // back an empty printer list and then a null server.
            Assert.True(_Data.DeletePrinter(printer.Identifier));
            Assert.Empty(_Data.GetPrintersFromPrintserver(server.Identifier));
            Assert.True(_Data.DeletePrintserver(server.Identifier));
            Assert.Null(_Data.GetPrintserver(server.Identifier));
        }

        [Fact]
        public void AccessAccountsRoundTrip()
        {
            var account = new AccessAccount { ItemName = "Account" + _Name, Username = "inst", Domain = "EXAMPLE", Pwd = "x" };
            Assert.True(_Data.SaveAccessAccount(account));
            // The lowercased name still finds the account saved as "Account" plus the suffix.
            string id = _Data.GetAccessAccountIdentifierByName("account" + _Name);
            Assert.Equal("EXAMPLE", _Data.GetAccessAccount(id).Domain);
            Assert.Contains(_Data.GetAccessAccounts(), a => a.Identifier == id);
            Assert.True(_Data.DeleteAccessAccount(id));
            Assert.Null(_Data.GetAccessAccount(id));
        }

        [Fact]
        public void InfrastructureTreeAndConfigurationRoundTrip()
        {
            Printserver server;
            PrinterObject printer = SavePrintserverWithPrinter(out server);
            var site = new InfrastructureObject { ItemName = "Site" + _Name, MyType = ItemTypes.Location, Modified = DateTime.Now };
            // The building's ParentIdentifier is read from the site before either is saved, and
            // both go to the database in one list, parent first.
            var building = new InfrastructureObject { ItemName = "Building", MyType = ItemTypes.Building, ParentIdentifier = site.Identifier, Modified = DateTime.Now };
            Assert.True(_Data.SaveInfrastructureObjectList(new List<InfrastructureObject> { site, building }));
            Assert.True(_Data.AssignPrinter2InfrastructureObject(printer.Identifier, building.Identifier));

            // The path joins names from the top down with a backslash, e.g.
            // "Sitea1b2c3d4\Building".
            Assert.Equal("Site" + _Name + @"\Building", _Data.GetInfrastructurePath(building.Identifier));
            Assert.Equal(building.Identifier, _Data.GetInfrastructureObjectIdentifierByName("Building", ItemTypes.Building, site.Identifier));
            Assert.Equal(building.Identifier, _Data.GetPrinter(printer.Identifier).InfrastructureParent);
            // Only the site is checked after deleting it, not its child building.
            Assert.True(_Data.DeleteInfrastructureObject(site.Identifier));
            Assert.DoesNotContain(_Data.GetAllInfrastructureObjects(), o => o.Identifier == site.Identifier);

            var floor = new InfrastructureObjectType { ObjectName = "Floor", ObjectType = ItemTypes.Floor, IsEnabled = true, CanContainPrinters = true };
            // The configuration is keyed by item type and read back for that type alone.
            Assert.True(_Data.SaveInfrastructureObjectConfiguration(new Dictionary<ItemTypes, InfrastructureObjectType> { { ItemTypes.Floor, floor } }));
            Assert.True(_Data.GetInfrastructureObjectType(ItemTypes.Floor).CanContainPrinters);
        }

        [Fact]
        public void PrivateAndPublicFavoriteListsRoundTrip()
        {
            Printserver server;
            PrinterObject printer = SavePrintserverWithPrinter(out server);
            string owner = Guid.NewGuid().ToString();
            var publicList = new FavoriteList { ItemName = "All" + _Name, ListType = ListTypes.PublicList, ListOwnerID = owner, Printers = new List<FavoritePrinter>(), Modified = DateTime.Now };
            var privateList = new FavoriteList { ItemName = "Mine" + _Name, ListType = ListTypes.PrivateList, ListOwnerID = owner, Printers = new List<FavoritePrinter>(), Modified = DateTime.Now };
            Assert.True(_Data.SaveFavoriteList(publicList));
            Assert.True(_Data.SaveFavoriteList(privateList));
            // The private list's identifier is found by lowercased name and owner. The public list
            // is found by its exact name among all public lists.
            string privateId = _Data.GetListIdentifierByName("mine" + _Name, owner);
            FavoriteList savedPublic = _Data.GetAllPublicFavoriteLists().Find(l => l.ItemName == "All" + _Name);
            Assert.True(_Data.AssignPrinter2FavoriteList(printer.Identifier, savedPublic.Identifier));
            Assert.True(_Data.AssignPrinter2FavoriteList(printer.Identifier, privateId));
            // The printer is marked as default only in the private list, and only that list's
            // read-back entry is checked for IsDefaultPrinter.
            Assert.True(_Data.SetPrinterToDefaultInFavoriteList(printer.Identifier, privateId));

            Assert.Equal("Laser", Assert.Single(_Data.GetFavoriteList(savedPublic.Identifier).Printers).ItemName);
            Assert.True(Assert.Single(_Data.GetFavoriteList(privateId).Printers).IsDefaultPrinter);
            Assert.Contains(_Data.GetAllFavoriteLists(owner), l => l.Identifier == privateId);

            // Removing the printer from every list leaves the public list empty. The private list
            // is then deleted by passing the list object read back from the database.
            Assert.True(_Data.DeleteFavoritePrinterInAllLists(printer.Identifier));
            Assert.Empty(_Data.GetFavoriteList(savedPublic.Identifier).Printers);
            Assert.True(_Data.DeleteFavoriteList(_Data.GetFavoriteList(privateId)));
            Assert.DoesNotContain(_Data.GetAllFavoriteLists(owner), l => l.Identifier == privateId);
        }

        [Fact]
        public void ProgramUsersAndSettingsRoundTrip()
        {
            var user = new ProgramUser { UserID = Guid.NewGuid().ToString(), UserName = "anna" + _Name, Domain = "EXAMPLE", Modified = DateTime.Now };
            Assert.True(_Data.SaveProgramUser(user));
            Assert.Equal("anna" + _Name, _Data.GetProgramUser(user.UserID).UserName);
            // Both the name and the domain are given in the opposite case from how they were
            // saved, and the same user is still found. An unknown name gives null.
            Assert.Equal(user.UserID, _Data.GetProgramUser("ANNA" + _Name, "example").UserID);
            Assert.Null(_Data.GetProgramUser("carl" + _Name, "EXAMPLE"));
            // At least one, not exactly one, because the database keeps users from other tests and
            // runs.
            Assert.True(_Data.GetProgramUsersCount() >= 1);

            // A user setting carries its owner's UserID, while the global setting has no owner.
            // Its value is the run suffix, so the read-back value proves this run wrote it.
            var width = new ProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, "800", ProgramSetting.SettingTypes.UserSetting) { OwnerID = user.UserID };
            var install = new ProgramSetting(ProgramSetting.ProgramSettings.InstallPrinterDriver, _Name, ProgramSetting.SettingTypes.GlobalSetting);
            Assert.True(_Data.SaveProgramSetting(width));
            Assert.True(_Data.SaveGlobalProgramSetting(install));
            Assert.Equal("800", _Data.GetProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, user.UserID).SettingValue);
            Assert.Equal(_Name, _Data.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.InstallPrinterDriver).SettingValue);
            Assert.True(_Data.DeleteProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, user.UserID));
            Assert.Null(_Data.GetProgramSetting(ProgramSetting.ProgramSettings.MainWindowWidth, user.UserID));
            Assert.True(_Data.DeleteProgramUser(user.UserID));
            Assert.Null(_Data.GetProgramUser(user.UserID));
        }

        [Fact]
        public void DepartmentsAndComputersRoundTrip()
        {
            Printserver server;
            PrinterObject printer = SavePrintserverWithPrinter(out server);
            var list = new FavoriteList { ItemName = "Floor" + _Name, ListType = ListTypes.PublicList, ListOwnerID = Guid.NewGuid().ToString(), Printers = new List<FavoritePrinter>(), Modified = DateTime.Now };
            Assert.True(_Data.SaveFavoriteList(list));
            string listId = _Data.GetAllPublicFavoriteLists().Find(l => l.ItemName == "Floor" + _Name).Identifier;
            Assert.True(_Data.AssignPrinter2FavoriteList(printer.Identifier, listId));
            var group = new ADGroup { ItemName = "Sales" + _Name, Domain = "EXAMPLE" };
            // CreateKey is called before saving because the test uses the group's Identifier right
            // after the save; the same holds for the department and the computer below.
            group.CreateKey();
            Assert.True(_Data.SaveADGroup(group));
            var department = new Department { ItemName = "Dept" + _Name, Modified = DateTime.Now };
            department.CreateKey();
            Assert.True(_Data.SaveDepartment(department));
            Assert.True(_Data.SaveDepartmentGroup(department.Identifier, group.Identifier));
            // This builds the chain printer → list → department → AD group that
            // GetPrinters4DepartmentMembership follows below.
            Assert.True(_Data.SaveListAssignment(listId, ItemTypes.Department, department.Identifier, "admin"));

            Assert.Equal(department.Identifier, _Data.GetDepartmentByName("dept" + _Name).Identifier);
            Assert.Equal("Sales" + _Name, Assert.Single(_Data.GetDepartmentGroups(department.Identifier)).ItemName);
            Assert.Equal("Floor" + _Name, Assert.Single(_Data.GetListAssignments(ItemTypes.Department, department.Identifier)).ItemName);
            // The membership group is given in lower case with a lowercased domain, so matching a
            // printer through the department ignores case.
            var member = new List<ADGroup> { new ADGroup { ItemName = "sales" + _Name, Domain = "example" } };
            Assert.Equal(printer.Identifier, Assert.Single(_Data.GetPrinters4DepartmentMembership(member, Guid.NewGuid().ToString())).Identifier);

            var computer = new Computer { ItemName = "PC" + _Name, NetbiosName = "PC" + _Name, FQDN = "pc" + _Name + ".example.local", Modified = DateTime.Now };
            computer.CreateKey();
            Assert.True(_Data.SaveComputer(computer));
            // The computer is found by its lowercased NetBIOS name. After deletion, the FQDN
            // lookup gives null.
            Assert.Equal(computer.Identifier, _Data.GetComputerByNetbiosName("pc" + _Name).Identifier);
            Assert.True(_Data.DeleteComputer(computer));
            Assert.Null(_Data.GetComputerByFQDN("pc" + _Name + ".example.local"));
            Assert.True(_Data.DeleteListAssignment(listId, ItemTypes.Department, department.Identifier));
            Assert.Empty(_Data.GetListAssignments(ItemTypes.Department, department.Identifier));
        }

        [Fact]
        public void PrinterDriversRoundTrip()
        {
            var driver = new PrinterDriver { DriverName = "Universal " + _Name, Version = "6.1", Is64BitDriver = true };
            // Drivers are saved as a dictionary keyed by driver name. The read-back finds one by
            // lowercased name, and its DriverID then retrieves it again.
            Assert.True(_Data.SetPrinterDriver(new Dictionary<string, PrinterDriver> { { driver.DriverName, driver } }));
            PrinterDriver read = _Data.GetPrinterDriverByName("universal " + _Name);
            Assert.True(read.Is64BitDriver);
            Assert.Equal(driver.DriverName, _Data.GetPrinterDriver(read.DriverID).DriverName);
        }

        [Fact]
        public void LogsRoundTrip()
        {
            var change = new LogEntry { LoggedBy = "admin" };
            // The change entry's only parameter is "PS" plus the suffix, which is how the test
            // finds it among all change logs.
            change.InitChangeLog(ChangeLogKeys.CreatePrintserver, new[] { "PS" + _Name });
            var error = new LogEntry { Logged = DateTime.Now };
            error.InitErrorLog("failed " + _Name, "trace");
            Assert.True(_Data.SaveLogEntry(change));
            Assert.True(_Data.SaveLogEntry(error));

            LogEntry saved = _Data.GetAllLogs(LogEntry.LogTypes.ChangeLog).Find(l => l.EntryParameter == "PS" + _Name);
            Assert.Equal("admin", _Data.GetLogEntry(saved.EntryIdentifier).LoggedBy);
            // An error logged now falls after the point one day back, so it appears in the "from"
            // query and not in the "to" query.
            Assert.Contains(_Data.GetLogsFromDateTime(DateTime.Now.AddDays(-1), LogEntry.LogTypes.ErrorLog), l => l.EntryKey == "failed " + _Name);
            Assert.DoesNotContain(_Data.GetLogsToDateTime(DateTime.Now.AddDays(-1), LogEntry.LogTypes.ErrorLog), l => l.EntryKey == "failed " + _Name);
        }

        [Fact]
        public void TempItemsRoundTrip()
        {
            var user = Guid.NewGuid();
            Assert.True(_Data.SetTempItem(user, "example", "sales", 5));
            // The value given to SetTempItem comes back as the user's timestamp; after deletion
            // the result is 0.
            Assert.Equal(5, _Data.GetTimeStampTempItems(user));
            Assert.True(_Data.DeleteTempItems(user));
            Assert.Equal(0, _Data.GetTimeStampTempItems(user));
        }

        [Fact]
        public void NoLicenceIsStored()
        {
            // Unlike the other tests, this expects the whole database to hold no licences, not
            // just this run's items.
            Assert.Empty(_Data.GetAllLicenses());
            Assert.False(_Data.IsLicensekeyInUse(1));
        }

        [Fact]
        public void ProcedureErrorReachesTheCaller()
        {
            // The backend lets the procedure's error reach the caller (the API keeps it as its last error).
            var server = new Printserver { ItemName = "PS" + _Name };
            Assert.True(_Data.SavePrintserver(server));
            // Text that is not a number makes the database procedure raise an error. It surfaces
            // as a SqlException whose message quotes the bad value.
            var error = Assert.Throws<SqlException>(() => _Data.SetPrintserverAccount(server.Identifier, "no number"));
            Assert.Contains("no number", error.Message);
            Assert.True(_Data.DeletePrintserver(server.Identifier));
        }
    }
}
