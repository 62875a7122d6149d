/*
 * Runs the console logon routine against an LMP service hosted in this test process and checks
 * which printer connections it leaves in the WMI file copy. The constructor copies the samples
 * into a fresh temporary folder, points LMP_WMI and LMP_DIRECTORY at the copies, opens the host
 * and starts an admin API client over WCF. The test then saves a user setting, a print server with
 * three printers, a department and a computer, each assigned a list. It then runs the logon steps.
 * Dispose removes the saved lists and server, then closes the client, the host, the environment
 * variables and the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.Services;
using JalteRix.LMP.UI.Console;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The logon program (003) as Program.Main runs it, over the LMP service hosted here (as in
    /// ServiceTests) and the stand-ins on temporary copies of their samples. An administrator saves
    /// the program user through the API first: the logon program creates no user without a licence.
    /// On Linux the running account's domain is this machine's name, so the directory copy names
    /// the sample domain after it.
    /// </summary>
    public class LogonTests : IClassFixture<SqlServerStandIn>, IDisposable
    {
        /// <summary>
        /// A new GUID per test instance, so parallel or repeated runs never share a folder.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "lmp-logon-" + Guid.NewGuid().ToString("N"));
        private readonly ServiceHost _Host = new ServiceHost(typeof(LMPHost));
        private readonly APIAccess _Admin = new APIAccess();
        /// <summary>
        /// Eight hex characters appended to saved names so records from different runs do not
        /// collide in the shared database.
        /// </summary>
        private readonly string _Name = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Every list saved by NewList is kept here so Dispose can delete it.
        /// </summary>
        private readonly List<FavoriteList> _Lists = new List<FavoriteList>();
        /// <summary>
        /// Stays null until the test saves the server, so Dispose skips the recursive delete if the
        /// test fails earlier.
        /// </summary>
        private Printserver _Server;

        public LogonTests(SqlServerStandIn StandIn)
        {
            Directory.CreateDirectory(_Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wmi.xml"), Path.Combine(_Folder, "Wmi.xml"));
            // Both the DNS suffix and the DC= component of the sample domain are rewritten, so the
            // copy's domain matches the account's domain on this machine.
            File.WriteAllText(Path.Combine(_Folder, "Directory.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Directory.xml"))
                .Replace("corp.example.com", "$(MachineName).example.com").Replace("DC=corp,", "DC=$(MachineName),"));
            Environment.SetEnvironmentVariable("LMP_WMI", Path.Combine(_Folder, "Wmi.xml"));
            Environment.SetEnvironmentVariable("LMP_DIRECTORY", Path.Combine(_Folder, "Directory.xml"));
            _Host.Open();
            // The admin client talks to the service through WCF, so it can only start after the
            // host is open.
            _Admin.StartUp(BackendTypes.WCFService);
        }

        public void Dispose()
        {
            // Lists are deleted while the admin client and host are still open, because every
            // delete goes through them.
            foreach (FavoriteList list in _Lists)
                _Admin.FavoriteListOperations.DeleteList(list);
            if (_Server != null)
                _Admin.PrintserverOperations.DeletePrintserverRecursive(_Server);
            // The client is disposed before the host closes, since it is connected to that host.
            _Admin.Dispose();
            _Host.Close();
            Environment.SetEnvironmentVariable("LMP_WMI", null);
            Environment.SetEnvironmentVariable("LMP_DIRECTORY", null);
            Directory.Delete(_Folder, true);
        }

        /// <summary>A public list of PS01's printers, the first one its default.</summary>
        private BaseObjectClass NewList(params string[] Printers)
        {
            // The list name joins the count of lists already saved with the run suffix, for
            // example "Logon1ab12cd34" for the second list. The owner is a random GUID.
            var list = new FavoriteList { ItemName = "Logon" + _Lists.Count + _Name, ListType = ListTypes.PublicList, ListOwnerID = Guid.NewGuid().ToString(), Modified = DateTime.Now, TypeOfChange = ChangeTypes.IsNew };
            // Only the server's printers named in the arguments are kept, and only the printer
            // named by the first argument is marked as the default.
            list.Printers = _Admin.PrintserverOperations.GetPrinters(_Server).Where(p => Printers.Contains(p.ItemName))
                .Select(p => new FavoritePrinter { Identifier = p.Identifier, ItemName = p.ItemName, UNCPath = p.UNCPath, IsAdded = true, IsDefaultPrinter = p.ItemName == Printers[0] }).ToList();
            Assert.True(_Admin.FavoriteListOperations.SaveList(list));
            // Read back by name and owner, so the tracked list and the returned reference carry
            // the stored identifier.
            list = _Admin.FavoriteListOperations.GetListByName(list.ItemName, list.ListOwnerID);
            _Lists.Add(list);
            // Returns a bare reference marked new, which is the shape that department and computer
            // assignments take.
            return new BaseObjectClass { Identifier = list.Identifier, ItemName = list.ItemName, TypeOfChange = ChangeTypes.IsNew };
        }

        private XElement[] Connections()
        {
            // Only the first machine's Win32_Printer entries with Network="true" count as
            // connections.
            return XDocument.Load(Path.Combine(_Folder, "Wmi.xml")).Root.Elements("machine").First().Elements("Win32_Printer").Where(p => (string)p.Attribute("Network") == "true").ToArray();
        }

        /// <summary>
        /// PS01's printers as the API reads them (WmiTests). The department of PrintUsers (the
        /// user's group through Printer Admins) has Plotter as its default, this computer Color MFP
        /// as its default; the user's AutoLogOnHighestPriority is Departments, so Plotter becomes
        /// the default. The connection to Sales Laser is assigned to nobody: removed, or kept with
        /// /KEP.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AssignedPrintersAreConnectedWithTheirDefault(bool KeepPrinters)
        {
            string domain = CommonFunctions.GetUserDomainFQDNName();
            ProgramUser user = _Admin.AutoConnectOperations.GetProgramUser(Environment.UserName, domain, true);
            // The program user is created only when absent, and Dispose does not remove it.
            if (user == null)
            {
                user = new ProgramUser { UserName = Environment.UserName, Domain = domain, Modified = DateTime.Now, TypeOfChange = ChangeTypes.IsNew };
                Assert.True(_Admin.AutoConnectOperations.SetProgramUser(user));
            }
            // This user setting ranks departments first, which decides the default between the
            // department's list and the computer's list.
            Assert.True(_Admin.GeneralOperations.SetProgramSetting(new ProgramSetting(ProgramSetting.ProgramSettings.AutoLogOnHighestPriority, ((int)AutoLogonCategories.Departments).ToString(), ProgramSetting.SettingTypes.UserSetting) { OwnerID = user.UserID }));

            _Server = new Printserver { ItemName = "PS" + _Name, NetbiosName = "PS01", FQDN = "ps01.corp.example.com", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(_Admin.PrintserverOperations.SetPrintserver(_Server));
            // Spaces are dropped from the share name, so "Sales Laser" becomes \\PS01\SalesLaser,
            // the share name checked at the end.
            Assert.True(_Admin.PrintserverOperations.SetPrinters(_Server, new[] { "Sales Laser", "Color MFP", "Plotter" }.Select(s => new PrinterObject { ItemName = s, UNCPath = @"\\PS01\" + s.Replace(" ", ""), Driver = new PrinterDriver { DriverName = "Generic" } }).ToList()));
            var department = new Department { ItemName = "Logon" + _Name, Modified = DateTime.Now, TypeOfChange = ChangeTypes.IsNew };
            department.Groups.Add(new ADGroup { ItemName = "PrintUsers", Domain = domain, TypeOfChange = ChangeTypes.IsNew });
            department.AssignedLists.Add(NewList("Plotter"));
            Assert.True(_Admin.AutoConnectOperations.SaveDepartment(department));
            string fqdn = CommonFunctions.GetLocalFQDNName();
            // An existing computer record for this machine is reused, but its assigned lists are
            // replaced.
            Computer computer = _Admin.AutoConnectOperations.GetComputerByFQDN(fqdn) ?? new Computer { ItemName = fqdn, FQDN = fqdn, NetbiosName = Environment.MachineName, Modified = DateTime.Now, TypeOfChange = ChangeTypes.IsNew };
            computer.AssignedLists = new List<BaseObjectClass> { NewList("Color MFP") };
            Assert.True(_Admin.AutoConnectOperations.SaveComputer(computer));
            // This connection exists before logon runs and belongs to no list.
            Assert.True(_Admin.PrinterOperations.AddPrinterConnection(@"\\PS01\SalesLaser"));

            var logon = new LogonFunctions();
            Assert.True(logon.CreateAPIAccess());
            logon.ErrorLogging = false;
            logon.PreservePrinters = KeepPrinters;
            // The steps run in order: the API object is created first, then logging and
            // preservation are set, then the backend is connected, and only then are printers
            // connected.
            Assert.True(logon.ConnectAPIBackend());
            Assert.True(logon.ConnectPrinters());

            var expected = new List<string> { "ColorMFP", "Plotter" };
            if (KeepPrinters)
                expected.Add("SalesLaser");
            XElement[] connections = Connections();
            // Both sides are sorted, so order does not matter. The set must match exactly, so
            // without KeepPrinters a leftover SalesLaser fails the test.
            Assert.Equal(expected.OrderBy(n => n), connections.Select(p => (string)p.Attribute("ShareName")).OrderBy(n => n));
            // Single also requires that exactly one connection is marked as the default.
            Assert.Equal("Plotter", (string)connections.Single(p => (string)p.Attribute("Default") == "true").Attribute("ShareName"));
        }
    }
}
