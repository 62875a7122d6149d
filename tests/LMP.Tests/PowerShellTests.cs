using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.DataLayer;
using JalteRix.LMP.Services;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The snap-in's cmdlets (007) as a user runs them: the PowerShell stand-in's host runs a command
    /// line in a process of its own, from a folder holding the programs and, as the config beside
    /// JalteRix.LMP.API.dll, the tests' LMPEndpoint; the LMP service is hosted here over the SQL
    /// Server stand-in. The running account is registered past the licence check and is an
    /// administrator through this machine's Administrators group (directory stand-in).
    /// </summary>
    public class PowerShellTests : IClassFixture<SqlServerStandIn>, IDisposable
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "lmp-ps-" + Guid.NewGuid().ToString("N"));
        private readonly ServiceHost _Host = new ServiceHost(typeof(LMPHost));
        private readonly APIAccess _Api = new APIAccess();
        private readonly string _Name = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string[] _Settings = { "LMP_WMI", "LMP_DIRECTORY" };
        private readonly string[] _OldValues;

        public PowerShellTests(SqlServerStandIn StandIn)
        {
            Directory.CreateDirectory(_Folder);
            foreach (string file in Directory.GetFiles(Bin).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".xml")))
                File.Copy(file, Path.Combine(_Folder, Path.GetFileName(file)));
            File.Copy(Path.Combine(Bin, "LMP.Tests.dll.config"), Path.Combine(_Folder, "LMP.config"));
            // The test's process looks the user's domain up in the same directory as the host's.
            _OldValues = _Settings.Select(Environment.GetEnvironmentVariable).ToArray();
            Environment.SetEnvironmentVariable("LMP_WMI", Path.Combine(_Folder, "Wmi.xml"));
            Environment.SetEnvironmentVariable("LMP_DIRECTORY", Path.Combine(_Folder, "Directory.xml"));
            _Host.Open();
            try
            {
                _Api.StartUp(BackendTypes.WCFService);
                if (_Api.AutoConnectOperations.GetProgramUser(Environment.UserName, CommonFunctions.GetUserDomainFQDNName(), true) == null)
                    Assert.True(_Api.AutoConnectOperations.SetProgramUser(new ProgramUser { UserName = Environment.UserName, Domain = CommonFunctions.GetUserDomainFQDNName(), TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
                SetAdminGroup(Environment.MachineName, "Administrators");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            _Api.Dispose();
            _Host.Close();
            for (int i = 0; i < _Settings.Length; i++)
                Environment.SetEnvironmentVariable(_Settings[i], _OldValues[i]);
            Directory.Delete(_Folder, true);
        }

        private void SetAdminGroup(string Domain, string Group)
        {
            Assert.True(_Api.GeneralOperations.SetGlobalProgramSetting(new ProgramSetting(ProgramSetting.ProgramSettings.AdminDomain, Domain, ProgramSetting.SettingTypes.GlobalSetting)));
            Assert.True(_Api.GeneralOperations.SetGlobalProgramSetting(new ProgramSetting(ProgramSetting.ProgramSettings.AdminGroup, Group, ProgramSetting.SettingTypes.GlobalSetting)));
        }

        /// <summary>
        /// Runs the host on a command line; gives its output, errors and exit code.
        /// </summary>
        private int Run(string Line, out string Output, out string Errors)
        {
            var start = new ProcessStartInfo("mono", "LMP.Stubs.PowerShell.exe JalteRix.LMP.PSCmdLet.dll \"" + Line.Replace("\"", "\\\"") + "\"")
            {
                WorkingDirectory = _Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["APPDATA"] = _Folder;
            start.EnvironmentVariables["LMP_WMI"] = Path.Combine(_Folder, "Wmi.xml");
            start.EnvironmentVariables["LMP_DIRECTORY"] = Path.Combine(_Folder, "Directory.xml");
            using (Process host = Process.Start(start))
            {
                var errors = host.StandardError.ReadToEndAsync();
                Output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                Errors = errors.Result;
                return host.ExitCode;
            }
        }

        private string Run(string Line)
        {
            string output, errors;
            Assert.True(Run(Line, out output, out errors) == 0, output + errors);
            return output;
        }

        [Fact]
        public void SettingIsSetAndRead()
        {
            Assert.Contains("SettingValue : Company " + _Name, Run("Set-CompanyName -Name 'Company " + _Name + "'; Get-CompanyName"));
        }

        /// <summary>
        /// The server is reached by the kind of name it is saved with (here its FQDN). The read
        /// runs in the background: its printers are shown once it has saved them.
        /// </summary>
        [Fact]
        public void PrintServerIsSavedAndItsPrintersRead()
        {
            Assert.Contains("FQDN" + Environment.NewLine, Run("$s = New-PrintServer; $s.ServerName = PS" + _Name + "; $s.FQDN = ps01.corp.example.com; $s.ConnectWith = FQDN; Set-PrintServer $s; "
                + "Start-ReadPrintServerPrinters -Name PS" + _Name + "; $s = Get-PrintServer PS" + _Name + "; $s.ConnectWith"));
            var shown = new List<string>();
            for (int i = 0; i < 30 && shown.Count < 3; i++, System.Threading.Thread.Sleep(1000))
                shown = Run("$s = Get-PrintServer PS" + _Name + "; Show-PrintServerPrinters $s").Split('\n').Where(l => l.StartsWith("PrinterName : ")).Select(l => l.Substring(14).Trim()).ToList();
            Assert.Equal(new[] { "Color MFP", "Plotter", "Sales Laser" }, shown);
            Assert.True(_Api.PrintserverOperations.DeletePrintserverRecursive(_Api.PrintserverOperations.GetPrintserverByName("PS" + _Name)));
        }

        /// <summary>
        /// The tree is made on the SQL backend: its configuration, which the API checks on a save,
        /// does not go over WCF.
        /// </summary>
        [Fact]
        public void InfrastructureLevelIsShown()
        {
            var site = new InfrastructureObject { ItemName = "Site" + _Name, MyType = ItemTypes.Location, Modified = DateTime.Now };
            var building = new InfrastructureObject { ItemName = "Hall" + _Name, MyType = ItemTypes.Building, ParentIdentifier = site.Identifier, Modified = DateTime.Now };
            Assert.True(new DataOperations(BackendTypes.SQLServerDatabase, new Configuration(), string.Empty).ExecuteDataOperation.SaveInfrastructureObjectList(new List<InfrastructureObject> { site, building }));

            Assert.Contains("ObjectName     : Hall" + _Name, Run("$site = Get-InfrastructureObjectByID -ID " + site.Identifier + "; Show-InfrastructureLevel $site"));
        }

        [Fact]
        public void ComputerIsSavedWithItsName()
        {
            Assert.Contains("NetBIOSName    : pc" + _Name, Run("$c = New-Computer; $c.FQDN = pc" + _Name + ".corp.example.com; Set-Computer $c; Get-Computer -Name pc" + _Name + ".corp.example.com"));
        }

        /// <summary>
        /// An account read by Get-UserAccount and saved again keeps its password.
        /// </summary>
        [Fact]
        public void InstallAccountIsSavedWithItsPassword()
        {
            Run("$a = New-UserAccount; $a.DisplayName = Account" + _Name + "; $a.Domain = CORP; $a.UserName = u" + _Name + "; $a.Password = secret; Set-UserAccount $a; "
                + "$a = Get-UserAccount CORP u" + _Name + "; Set-UserAccount $a");
            Assert.Equal(Run("Get-EncryptPassword secret").Trim(), _Api.AccessAccountsOperations.GetAccessAccount("CORP", "u" + _Name).Pwd);
        }

        /// <summary>
        /// A list of the running user with a printer of PS01 whose driver this machine has, saved
        /// through the API, is installed on this machine (WMI stand-in), its printer as the default.
        /// </summary>
        [Fact]
        public void FavoritesListPrintersAreInstalled()
        {
            var server = new Printserver { ItemName = "PS" + _Name, NetbiosName = "PS01", FQDN = "ps01.corp.example.com", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(_Api.PrintserverOperations.SetPrintserver(server));
            Assert.True(_Api.PrintserverOperations.SetPrinters(server, new List<PrinterObject> { new PrinterObject { ItemName = "Sales Laser", UNCPath = @"\\PS01\SalesLaser", Driver = new PrinterDriver { DriverName = "HP Universal Printing PCL 6" } } }));
            PrinterObject printer = _Api.PrintserverOperations.GetPrinters(server).Single();
            var list = new FavoriteList { ItemName = "List" + _Name, ListType = ListTypes.PrivateList, ListOwnerID = _Api.AutoConnectOperations.GetProgramUser(Environment.UserName, CommonFunctions.GetUserDomainFQDNName(), true).UserID, Modified = DateTime.Now, TypeOfChange = ChangeTypes.IsNew };
            list.Printers = new List<FavoritePrinter> { new FavoritePrinter { Identifier = printer.Identifier, ItemName = printer.ItemName, UNCPath = printer.UNCPath, IsAdded = true, IsDefaultPrinter = true } };
            Assert.True(_Api.FavoriteListOperations.SaveList(list));

            Assert.Contains("True", Run("Install-FavoritesListPrinters -Name List" + _Name));
            Assert.Contains(XDocument.Load(Path.Combine(_Folder, "Wmi.xml")).Root.Elements("machine").First().Elements("Win32_Printer"), p => (string)p.Attribute("ShareName") == "SalesLaser" && (string)p.Attribute("Network") == "true");
            // Installed again after another printer became the default: the list's default printer,
            // already connected, is the default again.
            Assert.True(_Api.PrinterOperations.SetDefaultPrinter("Laser"));
            Assert.Contains("True", Run("Install-FavoritesListPrinters -Name List" + _Name));
            Assert.Contains(XDocument.Load(Path.Combine(_Folder, "Wmi.xml")).Root.Elements("machine").First().Elements("Win32_Printer"), p => (string)p.Attribute("ShareName") == "SalesLaser" && (string)p.Attribute("Default") == "true");
            Assert.True(_Api.PrintserverOperations.DeletePrintserverRecursive(server));
        }

        [Fact]
        public void UserOutsideTheAdminGroupIsRefused()
        {
            SetAdminGroup("CORP", "Plotter Users");
            string output, errors;
            Assert.Equal(1, Run("Get-CompanyName", out output, out errors));
            Assert.Contains("not an administrator", errors);
        }

        [Fact]
        public void FileThatIsNoLicenceIsRefused()
        {
            File.WriteAllText(Path.Combine(_Folder, "licence.txt"), "no licence");
            string output, errors;
            Assert.Equal(1, Run("Add-License -License " + Path.Combine(_Folder, "licence.txt"), out output, out errors));
            Assert.Contains("Add-License : ", errors);
        }
    }
}
