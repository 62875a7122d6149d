using System;
using System.IO;
using System.Linq;
using JalteRix.LMP.API;
using JalteRix.LMP.API.Helper;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// 002's printer work through WMI, as the programs reach it: APIAccess on the FileSystem
    /// backend with a temporary APPDATA, the WMI stand-in on a temporary copy of its sample data file
    /// (print server PS01 and this machine) and the directory stand-in on its sample directory.
    /// </summary>
    public class WmiTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "lmp-wmi-" + Guid.NewGuid().ToString("N"));
        private readonly string[] _Settings = { "APPDATA", "LMP_WMI", "LMP_DIRECTORY" };
        private readonly string[] _OldValues;
        private readonly APIAccess _Api;

        public WmiTests()
        {
            _OldValues = _Settings.Select(Environment.GetEnvironmentVariable).ToArray();
            Directory.CreateDirectory(_Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wmi.xml"), Path.Combine(_Folder, "Wmi.xml"));
            Environment.SetEnvironmentVariable("APPDATA", _Folder);
            Environment.SetEnvironmentVariable("LMP_WMI", Path.Combine(_Folder, "Wmi.xml"));
            Environment.SetEnvironmentVariable("LMP_DIRECTORY", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Directory.xml"));
            _Api = new APIAccess();
            _Api.StartUp(BackendTypes.FileSystem);
        }

        public void Dispose()
        {
            for (int i = 0; i < _Settings.Length; i++)
                Environment.SetEnvironmentVariable(_Settings[i], _OldValues[i]);
            Directory.Delete(_Folder, true);
        }

        private Printserver NewPrintserver(string Name)
        {
            Assert.True(_Api.PrintserverOperations.SetPrintserver(new Printserver { ItemName = Name, NetbiosName = Name, FQDN = Name.ToLower() + ".corp.example.com", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now }));
            return _Api.PrintserverOperations.GetPrintserverByName(Name);
        }

        /// <summary>
        /// As the service's reading thread does: the shared queues of the server are stored with
        /// their share path, driver and configuration; the unshared one is left out.
        /// </summary>
        [Fact]
        public void PrintserverPrintersAreRead()
        {
            Printserver server = NewPrintserver("PS01");
            var printers = _Api.PrintserverOperations.ReadPrinters(server.Identifier, true);

            Assert.Equal(new[] { "Color MFP", "Plotter", "Sales Laser" }, printers.Select(p => p.ItemName).OrderBy(n => n));
            PrinterObject color = printers.Single(p => p.ItemName == "Color MFP");
            Assert.Equal(@"\\PS01\ColorMFP", color.UNCPath);
            Assert.Equal("Xerox", color.Manufacturer);
            Assert.Equal("Xerox Global Print Driver PS", color.Driver.DriverName);
            Assert.True(color.FeatureColor && color.FeatureStapling);
            Assert.False(printers.Single(p => p.ItemName == "Sales Laser").FeatureColor);
        }

        /// <summary>
        /// A connection made by one program is this machine's printer for the next: connected,
        /// made the default, found by its share name.
        /// </summary>
        [Fact]
        public void PrinterIsConnectedAndMadeDefault()
        {
            IPrinterOperations printers = _Api.PrinterOperations;
            Assert.True(printers.AddPrinterConnection(@"\\PS01\SalesLaser"));
            Assert.True(printers.SetDefaultPrinter(@"\\PS01\Sales Laser"));
            Assert.Equal(@"\\PS01\Sales Laser", printers.GetConnectedNetworkPrintername("Sales Laser"));

            var local = new WMIAccess();
            Assert.True(local.ConnectLocalMachine());
            var connected = local.ReadPrinters(true, false);
            Assert.True(connected[@"\\PS01\Sales Laser"].IsDefaultPrinter);
            Assert.False(connected[@"\\PS01\Sales Laser"].IsLocal);
            Assert.False(connected["Laser"].IsDefaultPrinter);
            Assert.Equal("HP Universal Printing PCL 6", connected[@"\\PS01\Sales Laser"].Driver.DriverName);

            Assert.False(printers.AddPrinterConnection(@"\\PS01\NoSuchShare"));
            Assert.Equal(FunctionResults.ErrorOccurred, printers.GetLastError().Result);
            Assert.False(printers.SetDefaultPrinter(@"\\PS01\ColorMFP"));
            Assert.Equal(FunctionResults.ObjectNotFound, printers.GetLastError().Result);
        }

        /// <summary>
        /// The groups that a printer's security descriptor lets print are stored as its
        /// permissions; denied and managing-only entries are not.
        /// </summary>
        [Fact]
        public void PrinterPermissionsAreRead()
        {
            Printserver server = NewPrintserver("PS01");
            Assert.True(_Api.PrintserverOperations.ReadPrinterPermissions(server.Identifier));

            string plotter = _Api.PrinterOperations.GetPrinterIdentifier(server.Identifier, "Plotter");
            Assert.Contains("Plotter Users", _Api.PrinterOperations.GetPrinterPermissions(plotter).Select(g => g.ItemName));
            string sales = _Api.PrinterOperations.GetPrinterIdentifier(server.Identifier, "Sales Laser");
            Assert.DoesNotContain("Plotter Users", _Api.PrinterOperations.GetPrinterPermissions(sales).Select(g => g.ItemName));
        }

        /// <summary>
        /// A server that WMI cannot reach: reading fails with the connection's error, and no
        /// printer of it is connected.
        /// </summary>
        [Fact]
        public void MissingPrintserverFails()
        {
            Printserver server = NewPrintserver("PS99");
            Assert.Null(_Api.PrintserverOperations.ReadPrinters(server.Identifier, true));
            Assert.Equal(FunctionResults.ErrorOccurred, _Api.PrintserverOperations.GetLastError().Result);
            Assert.Contains("RPC server is unavailable", _Api.PrintserverOperations.GetLastError().ErrorMessage);

            Assert.False(_Api.PrinterOperations.AddPrinterConnection(@"\\PS99\Laser"));
        }
    }
}
