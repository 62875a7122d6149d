using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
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
    /// The jobs of the workspaces My printers, Administrator and Printserver that follow a new
    /// list, object or server: edit, remove, apply, permissions.
    /// </summary>
    public partial class UIWorkspaceTests
    {
        /// <summary>
        /// The kinds that may stand below the root, saved by an administrator on the SQL backend:
        /// buildings, which may hold printers, and floors below them.
        /// </summary>
        private static void SaveBuildingKind()
        {
            using (var sql = new APIAccess())
            {
                sql.StartUp(BackendTypes.SQLServerDatabase);
                var kind = new InfrastructureObjectType { ObjectType = ItemTypes.Building, ObjectName = "Building", IsEnabled = true, CanContainPrinters = true };
                var floor = new InfrastructureObjectType { ObjectType = ItemTypes.Floor, ObjectName = "Floor", IsEnabled = true };
                var root = new InfrastructureObjectType { ObjectType = ItemTypes.RootItem, ObjectName = "RootItem", IsEnabled = true };
                root.Childs.Add(ItemTypes.Building, kind);
                kind.Childs.Add(ItemTypes.Floor, floor);
                Assert.True(sql.InfrastructureOperations.SetInfrastructureObjectsConfiguration(new Dictionary<ItemTypes, InfrastructureObjectType> { { ItemTypes.RootItem, root }, { ItemTypes.Building, kind }, { ItemTypes.Floor, floor } }));
            }
        }

        /// <summary>
        /// Waits until the program has built the trees that it builds in the background after a
        /// save or an edit, so that a node selected next stays selected.
        /// </summary>
        private void WaitForTrees()
        {
            FieldInfo[] workers = new[] { "_bgwFav", "_bgwInf", "_bgwPS" }.Select(n => typeof(UIAPIAgent).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance)).ToArray();
            bool busy = true;
            for (int i = 0; i < 150 && busy; i++, Thread.Sleep(200))
                _Program.Run(() => busy = workers.Select(w => (BackgroundWorker)w.GetValue(StaticFunctions.UI2API)).Any(w => w != null && w.IsBusy));
        }

        /// <summary>
        /// My printers: a list with a printer of the WMI stand-in's PS01 is applied (saved first,
        /// connected on this machine in the ExecuteList form, then saved active); it is renamed
        /// and its printer removed, and a second list is removed, all in one save.
        /// </summary>
        [Fact]
        public void FavoriteListIsAppliedRenamedAndRemoved()
        {
            APIAccess api = StaticFunctions.Access2API;
            var server = new Printserver { ItemName = _Name, FQDN = _Name + ".example.local", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(api.PrintserverOperations.SetPrintserver(server));
            Assert.True(api.PrintserverOperations.SetPrinters(server, new List<PrinterObject> { new PrinterObject { ItemName = "Sales Laser", UNCPath = @"\\PS01\SalesLaser", Driver = new PrinterDriver { DriverName = "HP Universal Printing PCL 6" } } }));
            _Program.Run(() => Assert.True(StaticFunctions.DataAccess.ReadData()));
            PrinterObject printer = StaticFunctions.DataAccess.PrinterObjects.Values.Single(p => p.UNCPath == @"\\PS01\SalesLaser");
            FavoriteListOperations lists = _Program.Form.FavListOperations;
            foreach (string name in new[] { _Name, "B" + _Name })
            {
                _Program.Run(() => UIProgram.Answer<ASFavoriteListEdit>(d => d.TextName = name));
                _Program.Click("FavoriteListNew");
            }
            _Program.Run(() => Assert.True(lists.AssignPrinter2List(_Name, new List<PrinterObject> { printer })));
            _Program.Select(_Program.Form.UserPrivateListControl, "LOµ" + _Name);
            _Program.Run(() =>
            {
                UIProgram.Answer<Form>(null);
                UIProgram.Answer<ExecuteList>(d => typeof(ExecuteList).GetMethod("ExecuteJobs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, null));
            });
            _Program.Click("FavoriteListApply");
            Assert.Contains(@"\\PS01\Sales Laser", File.ReadAllText(Environment.GetEnvironmentVariable("LMP_WMI")));

            Func<string, FavoriteList> loaded = name => lists.LoadedLists.Values.Single(l => l.ItemName == name);
            _Program.Select(_Program.Form.UserPrivateListControl, "LOµ" + loaded(_Name).Identifier);
            _Program.Run(() => UIProgram.Answer<ASFavoriteListEdit>(d => d.TextName = "R" + _Name));
            _Program.Click("FavoriteListRename");
            _Program.Select(_Program.Form.UserPrivateListControl, "POµ" + printer.Identifier);
            _Program.Click("FavoriteListDeletePrinter");
            _Program.Select(_Program.Form.UserPrivateListControl, "LOµ" + loaded("B" + _Name).Identifier);
            _Program.Run(() => UIProgram.Answer<Form>(null, DialogResult.Yes));
            _Program.Click("FavoriteListDelete");
            _Program.Click("SaveData_Click");

            List<FavoriteList> saved = api.FavoriteListOperations.GetAllList(StaticFunctions.DataAccess.UserInfos.UserID);
            FavoriteList renamed = saved.Single(l => l.ItemName == "R" + _Name);
            Assert.True(renamed.IsActive);
            Assert.Empty(renamed.Printers ?? new List<FavoritePrinter>());
            Assert.DoesNotContain(saved, l => l.ItemName == "B" + _Name);
            Assert.True(api.PrintserverOperations.DeletePrintserverRecursive(server));
        }

        /// <summary>
        /// My printers: on this machine's printer in the local list, as the start stores and reads
        /// it, the menu offers the test page and the queue window, which the shell prints and opens
        /// and the WMI stand-in records for that printer. Once the printer is gone from the machine,
        /// a test page records nothing. The local list, given a description, stays the local list.
        /// </summary>
        [Fact]
        public void LocalPrinterPrintsTestPageAndOpensQueue()
        {
            _Program.Run(() =>
            {
                _Program.Form.FavListOperations.RefreshLocalPrinterList();
                Assert.True(StaticFunctions.DataAccess.ReadData());
                StaticFunctions.UI2API.ShowData(ItemTypes.None);
            });
            FavoriteList local = _Program.Form.FavListOperations.LoadedLists.Values.Single(l => l.ListType == ListTypes.LocalList);
            string path = Environment.GetEnvironmentVariable("LMP_WMI"), data = File.ReadAllText(path);
            Func<string, int> count = name => (int?)XDocument.Load(path).Descendants("Win32_Printer").Single(p => (string)p.Attribute("Name") == "Laser").Attribute(name) ?? 0;
            int pages = count("JobCountSinceLastReset"), queues = count("QueueOpened");

            _Program.Select(_Program.Form.UserPrivateListControl, "POµ" + local.Printers.Single(p => p.ItemName == "Laser").Identifier);
            Assert.True(Part<ToolStripMenuItem>(_Program.Form, "tsmUFLPrintTestpage").Enabled && Part<ToolStripMenuItem>(_Program.Form, "tsmUFLOpenPrinterQueue").Enabled);
            _Program.Click("PrintTestpage");
            _Program.Click("OpenPrinterQueue");
            Assert.Equal(new[] { pages + 1, queues + 1 }, new[] { count("JobCountSinceLastReset"), count("QueueOpened") });
            XDocument gone = XDocument.Parse(data);
            gone.Descendants("Win32_Printer").Single(p => (string)p.Attribute("Name") == "Laser").Remove();
            gone.Save(path);
            string without = File.ReadAllText(path);
            _Program.Click("PrintTestpage");
            string after = File.ReadAllText(path);
            File.WriteAllText(path, data);
            Assert.Equal(without, after);

            // A new description, the name left as the dialog shows it, keeps the local list.
            _Program.Select(_Program.Form.UserPrivateListControl, "LOµ" + local.Identifier);
            _Program.Run(() => UIProgram.Answer<ASFavoriteListEdit>(d => d.TextDescription = _Name));
            _Program.Click("FavoriteListRename");
            _Program.Click("SaveData_Click");
            FavoriteList edited = StaticFunctions.Access2API.FavoriteListOperations.GetList(local.Identifier);
            Assert.Equal(new object[] { ListTypes.LocalList, "@LOCAL@", _Name }, new object[] { edited.ListType, edited.ItemName, edited.Description });
        }

        /// <summary>
        /// Administrator, opened by its ribbon tab: an object loses the printer assigned to it and
        /// saved; of two saved objects, one is renamed and the other removed.
        /// </summary>
        [Fact]
        public void InfrastructureObjectIsEditedAndRemoved()
        {
            SaveBuildingKind();
            Printserver server;
            PrinterObject printer = SavePrinter(out server);
            var ribbon = Part<TabControl>(_Program.Form, "tabRibbon");
            _Program.Run(() =>
            {
                StaticFunctions.UI2API.ShowData(ItemTypes.None);
                ribbon.SelectedTab = ribbon.TabPages.Cast<TabPage>().Single(t => t.Tag.ToString() == ((int)MainForm.Workspaces.Infrastructure).ToString());
            });
            InfrastructureUIOperations objects = _Program.Form.UserInfOperations;
            foreach (string name in new[] { _Name, "B" + _Name })
            {
                WaitForTrees();
                _Program.Select(_Program.Form.AdminInfrastructureControl, "RTµ0");
                _Program.Run(() => UIProgram.Answer<InfrastructureObjectEdit>(d => UIProgram.Type(d, "txtName", name)));
                _Program.Click("InfrastructureObjectNew");
            }
            Func<string, InfrastructureObject> loaded = name => objects.LoadedObjects.Values.Single(o => o.ItemName == name);
            string building = loaded(_Name).Identifier, removed = loaded("B" + _Name).Identifier;
            WaitForTrees();
            _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + building);
            _Program.Run(() => Assert.True(objects.AssignPrinters(new List<PrinterObject> { printer }, StaticFunctions.Access2API.Resources.WinUIStrings, StaticFunctions.Access2API.Resources.CommonStrings)));
            _Program.Click("SaveData_Click");
            // The printer list of the object as read again after the save, shown when it is selected
            WaitForTrees();
            _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + removed);
            _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + building);
            var list = Part<ListView>(_Program.Form.AdminInfrastructurePrinterListControl, "listView", typeof(JalteRix.LMP.UI.Win.UIControls.ASViewPrinterTable));
            _Program.Run(() =>
            {
                list.Items.Cast<ListViewItem>().Single(i => ((PrinterObject)i.Tag).Identifier == printer.Identifier).Selected = true;
                UIProgram.Answer<Form>(null);
            });
            _Program.Click("InfrastructureObjectRemovePrinter");
            Assert.Empty(loaded(_Name).PrinterIDs);
            Assert.Equal(string.Empty, StaticFunctions.DataAccess.PrinterObjects[printer.Identifier].InfrastructureParent);
            _Program.Click("SaveData_Click");

            WaitForTrees();
            _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + building);
            _Program.Run(() => UIProgram.Answer<InfrastructureObjectEdit>(d => UIProgram.Type(d, "txtName", "R" + _Name)));
            _Program.Click("InfrastructureObjectEdit");
            // The tree is built again from the edited object
            Assert.Equal(building, loaded("R" + _Name).Identifier);
            WaitForTrees();
            _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + removed);
            _Program.Run(() => UIProgram.Answer<Form>(null, DialogResult.Yes));
            _Program.Click("InfrastructureObjectDelete");
            _Program.Click("SaveData_Click");
            _Program.Run(() => ribbon.SelectedIndex = 0);

            Assert.Equal("R" + _Name, StaticFunctions.DataAccess.GetInfrastructureObject(building).ItemName);
            Assert.Null(StaticFunctions.DataAccess.GetInfrastructureObject(removed));
            Assert.Equal(string.Empty, StaticFunctions.DataAccess.PrinterObjects[printer.Identifier].InfrastructureParent ?? string.Empty);
            Assert.True(StaticFunctions.Access2API.PrintserverOperations.DeletePrintserverRecursive(server));
        }

        /// <summary>
        /// Administrator: a floor dragged from its building to a second and on to a third, before
        /// a save, stands below the third alone and is saved there. A printer dropped on the first
        /// and then on the third, where the user declines to move it, stays at the first.
        /// </summary>
        [Fact]
        public void InfrastructureObjectIsMovedTwice()
        {
            SaveBuildingKind();
            Printserver server;
            PrinterObject printer = SavePrinter(out server);
            APIAccess api = StaticFunctions.Access2API;
            foreach (string name in new[] { "A", "B", "C" })
                Assert.True(api.InfrastructureOperations.SetInfrastructureObject(new InfrastructureObject { ItemName = name + _Name, MyType = ItemTypes.Building, TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            InfrastructureUIOperations objects = _Program.Form.UserInfOperations;
            Func<string, string> id = name => StaticFunctions.DataAccess.InfrastructureObjects.Values.Single(o => o.ItemName == name + _Name).Identifier;
            _Program.Run(() => Assert.True(StaticFunctions.DataAccess.ReadData()));
            Assert.True(api.InfrastructureOperations.SetInfrastructureObject(new InfrastructureObject { ItemName = "F" + _Name, MyType = ItemTypes.Floor, ParentIdentifier = id("A"), TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            var ribbon = Part<TabControl>(_Program.Form, "tabRibbon");
            _Program.Run(() =>
            {
                Assert.True(StaticFunctions.DataAccess.ReadData());
                StaticFunctions.UI2API.ShowData(ItemTypes.None);
                ribbon.SelectedTab = ribbon.TabPages.Cast<TabPage>().Single(t => t.Tag.ToString() == ((int)MainForm.Workspaces.Infrastructure).ToString());
            });
            string floor = StaticFunctions.DataAccess.InfrastructureObjects[id("A")].Childs.Single().Identifier;
            MethodInfo drop = typeof(InfrastructureUIOperations).GetMethod("DragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
            // The drag text and the target of each drop; the printer's second drop asks whether to
            // move it from A, and the user answers No.
            string printerDrag = server.Identifier + "|" + printer.Identifier;
            string[][] moves =
            {
                new[] { "IOµ" + id("A") + "@IOµ" + floor, "B" },
                new[] { "IOµ" + id("B") + "@IOµ" + floor, "C" },
                new[] { printerDrag, "A" },
                new[] { printerDrag, "C" }
            };
            foreach (string[] move in moves)
            {
                WaitForTrees();
                TreeNode target = _Program.Select(_Program.Form.AdminInfrastructureControl, "IOµ" + id(move[1]));
                var data = new DataObject(DataFormats.Text, move[0]);
                _Program.Run(() =>
                {
                    if (move == moves[3])
                        UIProgram.Answer<Form>(null, DialogResult.No);
                    drop.Invoke(objects, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move), target });
                });
            }
            Assert.Empty(objects.LoadedObjects[id("B")].Childs);
            Assert.Equal(id("A"), StaticFunctions.DataAccess.PrinterObjects[printer.Identifier].InfrastructureParent);
            _Program.Click("SaveData_Click");
            _Program.Run(() => ribbon.SelectedIndex = 0);

            Assert.Equal(id("C"), StaticFunctions.DataAccess.GetInfrastructureObject(floor).ParentIdentifier);
            Assert.True(api.PrintserverOperations.DeletePrintserverRecursive(server));
            foreach (string name in new[] { "A", "B", "C" })
                Assert.True(api.InfrastructureOperations.DeleteInfrastructureObject(StaticFunctions.DataAccess.GetInfrastructureObject(id(name))));
        }

        /// <summary>
        /// Printserver: a saved server of PS01 is read from WMI; the permissions of one of its
        /// printers are read, the printer that the read did not find (kept when the read asks) is
        /// removed, the server is edited and saved, then removed and saved. A new folder, edited
        /// while it is selected, keeps its parent.
        /// </summary>
        [Fact]
        public void PrintserverIsEditedReadAndRemoved()
        {
            APIAccess api = StaticFunctions.Access2API;
            var server = new Printserver { ItemName = _Name, FQDN = "ps01.corp.example.com", NetbiosName = "PS01", ConnectWith = ConnectType.FQDN, TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(api.PrintserverOperations.SetPrintserver(server));
            server = api.PrintserverOperations.GetPrintserverByName(_Name);
            Assert.True(api.PrintserverOperations.SetPrinters(server, new List<PrinterObject> { new PrinterObject { ItemName = "Gone", UNCPath = @"\\PS01\Gone", Driver = new PrinterDriver { DriverName = "Generic" } } }));
            _Program.Run(() => Assert.True(StaticFunctions.DataAccess.ReadData()));
            _Program.Run(() => StaticFunctions.UI2API.ShowData(ItemTypes.None));

            _Program.Select(_Program.Form.PSViewPrintserverControl, UIAPIAgent.PRINTSERVER_IDENTIFIER + server.Identifier);
            _Program.Run(() =>
            {
                UIProgram.Answer<MessageboxNotice>(null, DialogResult.Yes);
                UIProgram.Answer<Form>(null, DialogResult.No);
            });
            _Program.Click("PrintserverRead");
            // The permissions, read from WMI as the service's reading thread does
            using (var sql = new APIAccess())
            {
                sql.StartUp(BackendTypes.SQLServerDatabase);
                Assert.True(sql.PrintserverOperations.ReadPrinterPermissions(server.Identifier));
            }
            Func<string, PrinterObject> printer = name => StaticFunctions.DataAccess.PrinterObjects.Values.Single(p => p.PrintserverIdentifier == server.Identifier && p.ItemName == name);
            _Program.Select(_Program.Form.PSViewPrintserverControl, "POµ" + printer("Sales Laser").Identifier);
            _Program.Click("ReadPrinterPermissions");
            Assert.Equal(new[] { "Printer Admins", "PrintUsers" }, StaticFunctions.PrinterPermissions[printer("Sales Laser").Identifier].Select(g => g.Entry).OrderBy(n => n));
            string gone = printer("Gone").Identifier;
            Assert.True(printer("Gone").IsRemoved);
            _Program.Select(_Program.Form.PSViewPrintserverControl, "POµ" + gone);
            _Program.Run(() => UIProgram.Answer<Form>(null, DialogResult.Yes));
            _Program.Click("PrinterDelete");

            WaitForTrees();
            _Program.Select(_Program.Form.PSViewPrintserverControl, UIAPIAgent.PRINTSERVER_IDENTIFIER + server.Identifier);
            _Program.Run(() => UIProgram.Answer<PrintserverEdit>(d => UIProgram.Type(d, "txtDescription", "edited")));
            _Program.Click("PrintserverEdit");
            _Program.Click("SaveData_Click");
            Assert.Equal("edited", api.PrintserverOperations.GetPrintserverByName(_Name).Description);
            Assert.DoesNotContain(api.PrintserverOperations.GetPrinters(server), p => p.Identifier == gone);

            WaitForTrees();
            _Program.Select(_Program.Form.PSViewPrintserverControl, UIAPIAgent.PRINTSERVER_IDENTIFIER + server.Identifier);
            _Program.Run(() => UIProgram.Answer<Form>(null, DialogResult.Yes));
            _Program.Click("PrintserverDelete");
            _Program.Click("SaveData_Click");
            Printserver left = api.PrintserverOperations.GetPrintserverByName(_Name);
            if (left != null)
                api.PrintserverOperations.DeletePrintserverRecursive(left);
            Assert.Null(left);

            // The folder is left unsaved: ShowData shows the saved servers again.
            _Program.Run(() => UIProgram.Answer<PrintserverEdit>(d =>
            {
                UIProgram.Type(d, "txtName", "F" + _Name);
                ((ComboBox)typeof(PrintserverEdit).GetField("cboType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).SelectedIndex = 1;
            }));
            _Program.Click("PrintserverNew");
            var operations = (PrintserverUIOperations)typeof(UIAPIAgent).GetField("_PSOP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StaticFunctions.UI2API);
            Printserver folder = null;
            string parent = null;
            _Program.Run(() => parent = (folder = operations.LoadedServer.Values.Single(s => s.ItemName == "F" + _Name)).ParentIdentifier);
            WaitForTrees();
            _Program.Select(_Program.Form.PSViewPrintserverControl, "PFµ" + folder.Identifier);
            _Program.Run(() => UIProgram.Answer<PrintserverEdit>(null));
            _Program.Click("PrintserverEdit");
            _Program.Run(() => Assert.Equal(parent, operations.LoadedServer[folder.Identifier].ParentIdentifier));
            _Program.Run(() => StaticFunctions.UI2API.ShowData(ItemTypes.None));
        }
    }
}
