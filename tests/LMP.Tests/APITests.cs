/*
 * Drives the library's public operation groups end to end against a throwaway FileSystem backend
 * and checks both results and the change-log keys each action leaves behind. Each test gets its
 * own instance, so the constructor gives it a fresh APPDATA folder and a started APIAccess, and
 * Dispose restores the variable and deletes the folder. ChangeLogKeysWritten reads back what the
 * actions logged. NewProgramUser creates a program user without going through the licence check.
 * Failed calls are checked through each group's GetLastError, which the tests read right after the
 * refused call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JalteRix.LMP.API;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using Xunit;

// The API tests and the data layer tests each point the process-wide APPDATA at their own folder,
// and ConfigurationTests puts its own JalteRix.LMP.config for a while where SqlServerTests read the
// shipped one: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMP.Tests
{
    /// <summary>
    /// 002's operation groups as the programs reach them: through APIAccess started with the
    /// FileSystem backend on a temporary APPDATA. No licence exists, so program users are made
    /// past the licence check with SetProgramUser.
    /// </summary>
    public class APITests : IDisposable
    {
        /// <summary>
        /// A new GUID folder per test instance means no test sees files left by another.
        /// </summary>
        private readonly string _AppData = Path.Combine(Path.GetTempPath(), "lmp-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put the process-wide variable back for the next test class.
        /// </summary>
        private readonly string _OldAppData = Environment.GetEnvironmentVariable("APPDATA");
        private readonly APIAccess _Api;

        public APITests()
        {
            Directory.CreateDirectory(_AppData);
            // Must come before APIAccess is created and started, because the backend places its
            // data folder below APPDATA.
            Environment.SetEnvironmentVariable("APPDATA", _AppData);
            _Api = new APIAccess();
            _Api.StartUp(BackendTypes.FileSystem);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("APPDATA", _OldAppData);
            // Recursive, so every file the backend wrote under the folder goes with it.
            Directory.Delete(_AppData, true);
        }

        /// <summary>
        /// Lists the keys of all change-log entries in the order GetLogEntries returns them, so
        /// tests can compare which changes were logged.
        /// </summary>
        private List<string> ChangeLogKeysWritten()
        {
            return _Api.GeneralOperations.GetLogEntries(LogEntry.LogTypes.ChangeLog).Select(entry => entry.EntryKey).ToList();
        }

        private ProgramUser NewProgramUser(string Name)
        {
            // The user is built as new, with a domain and a modifier, for SetProgramUser to store.
            var user = new ProgramUser { UserName = Name, Domain = "CORP", ModifiedBy = "admin", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(_Api.AutoConnectOperations.SetProgramUser(user));
            // Read back so the caller gets the stored user with its UserID, which the
            // favourite-list and setting tests need as owner.
            return _Api.AutoConnectOperations.GetProgramUser(Name, "CORP", true);
        }

        [Fact]
        public void PrintserversAreSavedCheckedAndDeleted()
        {
            IPrintserverOperations servers = _Api.PrintserverOperations;
            Assert.True(servers.SetPrintserver(new Printserver { ItemName = "PS1", FQDN = "ps1.corp.example.com", NetbiosName = "PS1", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            Printserver server = servers.GetPrintserverByName("PS1");
            // The server was given both an FQDN and a NetBIOS name, and the test expects Netbios
            // as the stored way to connect.
            Assert.Equal(ConnectType.Netbios, server.ConnectWith);
            Assert.True(servers.NameExists(null, "PS1"));

            // 300 is above 255, the largest value an IPv4 octet can hold, so the save must be
            // refused with NoValidIPv4Address.
            Assert.False(servers.SetPrintserver(new Printserver { ItemName = "PS2", IPv4String = "300.1.1.1", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            Assert.Equal(FunctionResults.NoValidIPv4Address, servers.GetLastError().Result);
            // PS1 was saved without an access account, so the lookup gives null and sets
            // AccessAccountNotFound.
            Assert.Null(servers.GetPrintserverAccessAccount(server.Identifier));
            Assert.Equal(FunctionResults.AccessAccountNotFound, servers.GetLastError().Result);

            // An entry without an identifier names no stored one: the top-level entries stay.
            Assert.False(servers.DeletePrintserverRecursive(new Printserver { Identifier = string.Empty }));
            Assert.NotNull(servers.GetPrintserverByName("PS1"));

            Assert.True(servers.DeletePrintserver(server));
            Assert.Empty(servers.GetAllPrintserver());
            // Sorted before comparing, so only the set of keys matters: one create and one delete;
            // the refused PS2 save logs nothing.
            Assert.Equal(new[] { "CreatePrintserver", "DeletePrintserver" }, ChangeLogKeysWritten().OrderBy(key => key));
        }

        [Fact]
        public void InfrastructureChangesAreLoggedByKind()
        {
            IInfrastructureOperations tree = _Api.InfrastructureOperations;
            var building = new InfrastructureObjectType { ObjectType = ItemTypes.Building, ObjectName = "Building", IsEnabled = true };
            var root = new InfrastructureObjectType { ObjectType = ItemTypes.RootItem, ObjectName = "Root", IsEnabled = true };
            root.Childs.Add(ItemTypes.Building, building);
            // Root may hold Building, but Building is given no children, so nothing may be placed
            // below a building.
            Assert.True(tree.SetInfrastructureObjectsConfiguration(new Dictionary<ItemTypes, InfrastructureObjectType> { { ItemTypes.RootItem, root }, { ItemTypes.Building, building } }));

            Assert.True(tree.SetInfrastructureObject(new InfrastructureObject { ItemName = "Hall", MyType = ItemTypes.Building, TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            InfrastructureObject hall = tree.GetCompleteInfrastructureObjects().Single();
            // Annex is a Building below the building Hall, which the configuration does not allow.
            Assert.False(tree.SetInfrastructureObject(new InfrastructureObject { ItemName = "Annex", MyType = ItemTypes.Building, ParentIdentifier = hall.Identifier, TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            Assert.Equal(FunctionResults.ObjectTypeNotAllowedBelowType, tree.GetLastError().Result);
            hall.Description = "Main hall";
            Assert.True(tree.SetInfrastructureObject(hall));
            Assert.True(tree.DeleteInfrastructureObject(hall));

            // Exactly three keys in this order: the refused Annex save adds nothing, and the
            // description edit logs as a change.
            Assert.Equal(new[] { "CreateInfrastructureObject", "ChangeInfrastructureObject", "DeleteInfrastructureObject" }, ChangeLogKeysWritten());
        }

        [Fact]
        public void FavoriteListsAreMadeRenamedAndCopied()
        {
            IFavoriteListsOperations lists = _Api.FavoriteListOperations;
            ProgramUser user = NewProgramUser("alice");
            Assert.True(lists.SaveList(new FavoriteList { ItemName = "Printers", ListType = ListTypes.PrivateList, ListOwnerID = user.UserID, ListOwnerDisplayname = user.LogName, Printers = new List<FavoritePrinter>(), IsActive = true, TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            // The list was saved active, so GetActiveList returns it together with the identifier
            // it was given.
            FavoriteList active = lists.GetActiveList(user.UserID);

            Assert.True(lists.RenameList(active.Identifier, "Office", user));
            // Filled by CopyList through ref with the name the copy was given.
            string copyName = string.Empty;
            Assert.True(lists.CopyList(active.Identifier, user, ref copyName));
            Assert.Equal(new[] { "Office", copyName }.OrderBy(name => name), lists.GetAllList(user.UserID).Select(list => list.ItemName).OrderBy(name => name));
            // The first key comes from creating the user in NewProgramUser. For example, keys
            // CreateProgramUser, CreateFavoriteList, RenameFavoriteList, CopyFavoriteList give the
            // middle two after Take(3).Skip(1), so the check relies on entries coming back in the
            // order they were written.
            Assert.Equal(new[] { "CreateFavoriteList", "RenameFavoriteList" }, ChangeLogKeysWritten().Take(3).Skip(1));
            // Only its presence is checked, not its position among the keys.
            Assert.Contains("CopyFavoriteList", ChangeLogKeysWritten());
        }

        [Fact]
        public void AccessAccountsAreSavedFoundAndDeleted()
        {
            IAccessAccountsOperations accounts = _Api.AccessAccountsOperations;
            Assert.True(accounts.SetAccessAccount(new AccessAccount { ItemName = "Installer", Username = "inst", Domain = "CORP" }));
            AccessAccount account = accounts.GetAccessAccount("CORP", "inst");
            Assert.True(accounts.NameExists(null, "Installer"));
            // Same ItemName with a different username is still refused: names must be unique.
            Assert.False(accounts.SetAccessAccount(new AccessAccount { ItemName = "Installer", Username = "other", Domain = "CORP" }));
            Assert.Equal(FunctionResults.ObjectNameExists, accounts.GetLastError().Result);

            string name = string.Empty;
            // The deleted account's name comes back through ref.
            Assert.True(accounts.DeleteAccessAccount(account.Identifier, ref name));
            Assert.Equal("Installer", name);
            Assert.Empty(accounts.GetAllAccessAccounts());
        }

        [Fact]
        public void ProgramUsersAndSettings()
        {
            ProgramUser user = NewProgramUser("alice");
            string oldName = string.Empty;
            Assert.True(_Api.AutoConnectOperations.RenameProgramUser(user.UserID, "alicia", ref oldName));
            Assert.Equal("alice", oldName);
            // The filter keeps only program-user keys, leaving out any other key the run may log.
            Assert.Equal(new[] { "CreateProgramUser", "RenameProgramUser" }, ChangeLogKeysWritten().Where(key => key.EndsWith("ProgramUser")));

            var setting = new ProgramSetting(ProgramSetting.ProgramSettings.CheckCanPrintPrinters, true, ProgramSetting.SettingTypes.UserSetting) { OwnerID = user.UserID };
            Assert.True(_Api.GeneralOperations.SetProgramSetting(setting));
            // GetSettings returns a dictionary keyed by setting, so the user setting just stored
            // can be looked up directly.
            Assert.True(_Api.GeneralOperations.GetSettings(user.UserID)[ProgramSetting.ProgramSettings.CheckCanPrintPrinters].GetBooleanValue());
            Assert.True(_Api.GeneralOperations.DeleteProgramSetting(ProgramSetting.ProgramSettings.CheckCanPrintPrinters, user.UserID));
            // After the only setting of this user is deleted, nothing is returned for them.
            Assert.Empty(_Api.GeneralOperations.GetSettings(user.UserID));
        }

        [Fact]
        public void DepartmentsAndComputersKeepTheirListAssignments()
        {
            IAutoConnectOperations autoConnect = _Api.AutoConnectOperations;
            var list = new FavoriteList { ItemName = "Sales printers", ListType = ListTypes.PublicList, ListOwnerDisplayname = "", Printers = new List<FavoritePrinter>(), TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(_Api.FavoriteListOperations.SaveList(list));

            // The department carries its list assignment in AssignedLists, which the save stores.
            Assert.True(autoConnect.SaveDepartment(new Department { ItemName = "Sales", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now, AssignedLists = new List<BaseObjectClass> { list } }));
            Department department = autoConnect.GetDepartmentByName("Sales");
            Assert.Equal(list.Identifier, autoConnect.GetListAssignments(ItemTypes.Department, department.Identifier).Single().Identifier);

            Assert.True(autoConnect.SaveComputer(new Computer { ItemName = "PC1", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now, NetbiosName = "PC1", FQDN = "pc1.corp.example.com", AssignedLists = new List<BaseObjectClass> { list } }));
            Computer computer = autoConnect.GetComputerByFQDN("pc1.corp.example.com");
            // The computer read back by FQDN holds exactly the one assigned list.
            Assert.Equal(list.Identifier, Assert.Single(computer.AssignedLists).Identifier);
            // A second computer named PC1 is refused with ObjectNameExists even though it has no
            // FQDN or NetBIOS name.
            Assert.False(autoConnect.SaveComputer(new Computer { ItemName = "PC1", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            Assert.Equal(FunctionResults.ObjectNameExists, autoConnect.GetLastError().Result);
            Assert.True(autoConnect.DeleteComputer(computer));
            Assert.Empty(autoConnect.GetAllComputers(false));
        }

        [Fact]
        public void LogEntriesAreReadByTypeAndDate()
        {
            IGeneralOperations general = _Api.GeneralOperations;
            var entry = new LogEntry();
            entry.InitChangeLog(ChangeLogKeys.CreatePrinter, new[] { "Laser" });
            Assert.True(general.SaveLogEntry(entry));
            // A null entry is refused with ParameterNotValid rather than throwing.
            Assert.False(general.SaveLogEntry(null));
            Assert.Equal(FunctionResults.ParameterNotValid, general.GetLastError().Result);

            Assert.Equal("Laser", general.GetLogEntries(LogEntry.LogTypes.ChangeLog).Single().EntryParameter);
            Assert.Empty(general.GetLogEntries(LogEntry.LogTypes.ErrorLog));
            // Entries logged up to the given time are returned: a bound one minute ahead includes
            // the entry just saved, and a bound a day back (next line) excludes it.
            Assert.Single(general.GetLogEntriesToDateTime(LogEntry.LogTypes.ChangeLog, DateTime.Now.AddMinutes(1)));
            Assert.Empty(general.GetLogEntriesToDateTime(LogEntry.LogTypes.ChangeLog, DateTime.Now.AddDays(-1)));
        }

        /// <summary>
        /// No licence is ever made: the check refuses, and so does the automatic creation of
        /// program users that it guards.
        /// </summary>
        [Fact]
        public void LicenceCheckRefusesWithoutAValidLicence()
        {
            IGeneralOperations general = _Api.GeneralOperations;
            var expired = new List<License>();
            // With no licence stored at all, the check reports NoLicensesFound rather than an
            // expired one.
            Assert.False(general.CheckLicensesValidity(ref expired));
            Assert.Equal(FunctionResults.NoLicensesFound, general.GetLastError().Result);
            Assert.False(general.CheckLicense("not a licence"));
            Assert.Equal(FunctionResults.NoValidLicense, general.GetLastError().Result);

            // The two-argument lookup tries to create the unknown user, and that creation is
            // refused by the licence check, so null comes back with
            // LicensedUserCountIsExceededNewUser.
            Assert.Null(_Api.AutoConnectOperations.GetProgramUser("bob", "CORP"));
            Assert.Equal(FunctionResults.LicensedUserCountIsExceededNewUser, _Api.AutoConnectOperations.GetLastError().Result);
            Assert.Empty(_Api.AutoConnectOperations.GetAllProgramUsers());
        }

        [Fact]
        public void ResourcesAndLanguagesComeFromTheResourceAssembly()
        {
            // ResourceManager.GetString resolves through the current UI culture, so these exact
            // English texts depend on the culture the tests run under.
            Assert.Equal("The print server was not found.", _Api.Resources.CommonStrings.GetString(FunctionResults.PrintserverNotFound.ToString()));
            Assert.Equal("Rename program user", _Api.Resources.ChangeLogStrings.GetString(ChangeLogKeys.RenameProgramUser.ToString()));
            UILanguage language = _Api.GeneralOperations.GetUILanguages();
            Assert.Equal(Thread.CurrentThread.CurrentUICulture, language.Culture);
            Assert.False(string.IsNullOrEmpty(language.Displayname));
        }

        [Fact]
        public void ReadingThreadsStartAgainAfterAStop()
        {
            IReadThreads threads = _Api.ReadingThreads;
            Assert.True(threads.StartReadPrinters());
            Assert.True(threads.StopReadPrinters());
            Assert.True(threads.StartReadPrinters());
            // Gives the restarted reader time to run before the state is checked, so a stop that
            // left it unable to start again would show as not running.
            Thread.Sleep(1500);
            Assert.True(threads.ReadPrintersIsRunning);
            Assert.True(threads.StopReadPrinters());
        }
    }
}
