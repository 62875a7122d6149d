/*
 * Tests that drive the program's workspaces the way a user would, on the one UIProgram shared
 * across the "UIProgram" collection. Each test sets up data through the API, queues answers for
 * dialogs, and then clicks or selects on MainForm. It saves with SaveData_Click and checks the
 * result through StaticFunctions.Access2API or DataAccess. Each test then deletes what it made.
 * Object names end in _Name, so tests that share the program and its data do not clash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.Helper;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The jobs of the workspaces File, My printers, Administrator, Printserver and Auto Connect,
    /// each as a user does it: through MainForm's handlers, UIAPIAgent and the operations classes, saved
    /// with the program's save and read back through the API.
    /// </summary>
    [Collection("UIProgram")]
    public partial class UIWorkspaceTests
    {
        /// <summary>
        /// Supplied by xUnit as the collection fixture; tests in one collection run one after
        /// another, so this program's state carries from test to test.
        /// </summary>
        private readonly UIProgram _Program;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own name, e.g. "UI"
        /// plus the first eight hex digits of the GUID, giving ten characters such as "UI3f2a9c1b".
        /// </summary>
        private readonly string _Name = "UI" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public UIWorkspaceTests(UIProgram Program)
        {
            _Program = Program;
        }

        /// <summary>
        /// A print server with one printer, saved by an administrator through the API, and the
        /// program's data read again, as after a save.
        /// </summary>
        private PrinterObject SavePrinter(out Printserver Server)
        {
            // Server and printer are written straight through the API, without going through the
            // UI.
            APIAccess api = StaticFunctions.Access2API;
            Server = new Printserver { ItemName = _Name, FQDN = _Name + ".example.local", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(api.PrintserverOperations.SetPrintserver(Server));
            var printer = new PrinterObject { ItemName = "Laser", UNCPath = @"\\" + _Name + @"\Laser", Driver = new PrinterDriver { DriverName = "Generic" } };
            Assert.True(api.PrintserverOperations.SetPrinters(Server, new List<PrinterObject> { printer }));
            // Run executes on the program's side, so ReadData refreshes the program's own cached
            // objects and the new printer appears in PrinterObjects.
            _Program.Run(() => Assert.True(StaticFunctions.DataAccess.ReadData()));
            // Single throws unless exactly one cached printer has this UNC path; the unique server
            // name inside the path makes the match unambiguous.
            return StaticFunctions.DataAccess.PrinterObjects.Values.Single(p => p.UNCPath == printer.UNCPath);
        }

        /// <summary>
        /// File workspace: the print servers are exported to a folder, and a server removed since
        /// comes back from the import (the export holds the servers, not their printers).
        /// </summary>
        [Fact]
        public void PrintserversAreExportedAndImported()
        {
            Printserver server;
            SavePrinter(out server);
            string folder = Path.Combine(Path.GetTempPath(), "lmp-export-" + _Name);
            Directory.CreateDirectory(folder);
            _Program.Run(() => new RetrieveData().Export(folder, false, false, true));
            APIAccess api = StaticFunctions.Access2API;
            // With the server deleted, GetPrintserverByName below can only find it if the import
            // recreated it.
            Assert.True(api.PrintserverOperations.DeletePrintserverRecursive(server));

            // The import reads the file that the export wrote into the folder, with the flags
            // matching the export's.
            _Program.Run(() => new RetrieveData().Import(Path.Combine(folder, "Printserver.xml"), false, false, true, false));
            Printserver imported = api.PrintserverOperations.GetPrintserverByName(_Name);
            Assert.Equal(server.FQDN, imported.FQDN);
            // The imported server and the temp folder are removed so later tests start clean.
            Assert.True(api.PrintserverOperations.DeletePrintserverRecursive(imported));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// File workspace: a file of two active lists is imported; both are made, and only the
        /// later one stays active.
        /// </summary>
        [Fact]
        public void FavoriteListsAreImported()
        {
            // Every list this template produces has ActiveList True, so the file asks for two
            // active lists at once.
            string file = Path.Combine(Path.GetTempPath(), _Name + ".xml"), list = "<List><ListName>{0}</ListName><Type>PrivateList</Type><Description /><ActiveList>True</ActiveList><ListPrinter /></List>";
            // The version is taken from the running configuration so the import accepts the file's
            // version.
            File.WriteAllText(file, "<FavoriteLists><Version>" + StaticFunctions.Access2API.ProgramConfig.CurrentVersion + "</Version>" + string.Format(list, "A" + _Name) + string.Format(list, "B" + _Name) + "</FavoriteLists>");
            _Program.Run(() => new RetrieveData().Import(file, true, false, false, false));
            File.Delete(file);

            APIAccess api = StaticFunctions.Access2API;
            // Sorting by name puts list A before list B, so the expected { false, true } means A
            // lost its active flag to B.
            List<FavoriteList> imported = api.FavoriteListOperations.GetAllList(StaticFunctions.CurrentUser.UserID).Where(l => l.ItemName.EndsWith(_Name)).OrderBy(l => l.ItemName).ToList();
            Assert.Equal(new[] { false, true }, imported.Select(l => l.IsActive));
            // The import has to go through the normal create path, which writes a
            // CreateFavoriteList change-log entry naming the list.
            Assert.Contains(api.GeneralOperations.GetLogEntries(LogEntry.LogTypes.ChangeLog), e => e.EntryKey == "CreateFavoriteList" && e.EntryParameter == "A" + _Name);
            imported.ForEach(l => Assert.True(api.FavoriteListOperations.DeleteList(l)));
        }

        /// <summary>
        /// My printers: a new list, edited before its save under the same name, gets a printer
        /// and its default.
        /// </summary>
        [Fact]
        public void FavoriteListIsCreatedWithPrinterAndDefault()
        {
            Printserver server;
            PrinterObject printer = SavePrinter(out server);
            // The dialog's answer is queued before the click that opens it; FavoriteListNew then
            // creates the list under _Name.
            _Program.Run(() => UIProgram.Answer<ASFavoriteListEdit>(d => d.TextName = _Name));
            _Program.Click("FavoriteListNew");
            _Program.Select(_Program.Form.UserPrivateListControl, "LOµ" + _Name);
            // The second answer only changes the description, so the list's name stays _Name.
            _Program.Run(() => UIProgram.Answer<ASFavoriteListEdit>(d => d.TextDescription = "Edited"));
            _Program.Click("FavoriteListRename");
            FavoriteListOperations lists = _Program.Form.FavListOperations;
            // Both calls change the form's unsaved state on the program's side; the default
            // printer is named by identifier inside the list just assigned.
            _Program.Run(() =>
            {
                Assert.True(lists.AssignPrinter2List(_Name, new List<PrinterObject> { printer }));
                Assert.True(lists.SetDefaultPrinterInList(_Name, printer.Identifier, _Program.Form.UserPrivateListControl.TreeViewNodes));
            });
            // The save is what sends the list, its printer and its default to the API, where the
            // checks below read them back.
            _Program.Click("SaveData_Click");

            FavoriteList saved = StaticFunctions.Access2API.FavoriteListOperations.GetAllList(StaticFunctions.DataAccess.UserInfos.UserID).Single(l => l.ItemName == _Name);
            Assert.Equal("Edited", saved.Description);
            FavoritePrinter listed = Assert.Single(saved.Printers);
            Assert.Equal(printer.UNCPath, listed.UNCPath);
            Assert.True(listed.IsDefaultPrinter);
            Assert.True(StaticFunctions.Access2API.PrintserverOperations.DeletePrintserverRecursive(server));
        }

        /// <summary>
        /// A building is created under the infrastructure root, gets a printer, and is saved; the
        /// printer's InfrastructureParent must then point to it.
        /// </summary>
        [Fact]
        public void InfrastructureObjectIsCreatedAndGetsPrinter()
        {
            SaveBuildingKind();
            Printserver server;
            PrinterObject printer = SavePrinter(out server);
            // The root is selected before InfrastructureObjectNew so the new object is created
            // beneath it.
            _Program.Select(_Program.Form.AdminInfrastructureControl, "RTµ0");
            _Program.Run(() => UIProgram.Answer<InfrastructureObjectEdit>(d => UIProgram.Type(d, "txtName", _Name)));
            _Program.Click("InfrastructureObjectNew");
            // The identifier is only known after creation, so the object is looked up by its
            // unique name.
            InfrastructureObject building = _Program.Form.UserInfOperations.LoadedObjects.Values.Single(o => o.ItemName == _Name);
            // Selecting the new object makes it the target of AssignPrinters.
            _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + building.Identifier);
            _Program.Run(() => Assert.True(_Program.Form.UserInfOperations.AssignPrinters(new List<PrinterObject> { printer }, StaticFunctions.Access2API.Resources.WinUIStrings, StaticFunctions.Access2API.Resources.CommonStrings)));
            _Program.Click("SaveData_Click");

            Assert.Equal(_Name, StaticFunctions.DataAccess.GetInfrastructureObject(building.Identifier).ItemName);
            Assert.Equal(building.Identifier, StaticFunctions.DataAccess.PrinterObjects[printer.Identifier].InfrastructureParent);
            Assert.True(StaticFunctions.Access2API.PrintserverOperations.DeletePrintserverRecursive(server));
        }

        /// <summary>
        /// A print server entered in the edit dialog is saved, then read over WMI after the
        /// confirmation is answered Yes.
        /// </summary>
        [Fact]
        public void PrintserverIsCreatedAndReadFromWmi()
        {
            _Program.Run(() => UIProgram.Answer<PrintserverEdit>(d => { UIProgram.Type(d, "txtName", _Name); UIProgram.Type(d, "txtFQDN", "ps01.corp.example.com"); UIProgram.Type(d, "txtNetbios", "PS01"); }));
            _Program.Click("PrintserverNew");
            _Program.Click("SaveData_Click");
            Printserver server = StaticFunctions.Access2API.PrintserverOperations.GetPrintserverByName(_Name);
            Assert.Equal("ps01.corp.example.com", server.FQDN);

            // The node key is PRINTSERVER_IDENTIFIER followed by the saved server's identifier.
            _Program.Select(_Program.Form.PSViewPrintserverControl, UIAPIAgent.PRINTSERVER_IDENTIFIER + server.Identifier);
            // The Yes answer is queued before PrintserverRead opens its notice, so the read goes
            // ahead.
            _Program.Run(() => UIProgram.Answer<MessageboxNotice>(null, DialogResult.Yes));
            _Program.Click("PrintserverRead");
            // The expected names are the three shared printers that WmiTests reads from PS01.
            Assert.Equal(new[] { "Color MFP", "Plotter", "Sales Laser" }, StaticFunctions.Access2API.PrintserverOperations.GetPrinters(server).Select(p => p.ItemName).OrderBy(n => n));
            Assert.True(StaticFunctions.Access2API.PrintserverOperations.DeletePrintserverRecursive(server));
        }
    }
}
