/*
 * Runs each test against a live WCF service. The constructor opens a ServiceHost for LMPHost, then
 * starts an APIAccess client on the WCFService backend, and Dispose undoes both in reverse order.
 * xUnit builds a new instance for each test, so host and client last one test, while the
 * SqlServerStandIn fixture is shared by the whole class. Item names carry a random suffix and the
 * saving tests delete their print server at the end, so repeated runs on one database do not
 * collide.
 */
using System;
using System.ServiceModel;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.Services;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The LMP service as 008 hosts it: a ServiceHost for LMPHost from the tests' own config, over
    /// the SQL Server stand-in, reached by an APIAccess started with WCFService through the
    /// LMPEndpoint client endpoint of that config.
    /// </summary>
    public class ServiceTests : IClassFixture<SqlServerStandIn>, IDisposable
    {
        private readonly ServiceHost _Host = new ServiceHost(typeof(LMPHost));
        private readonly APIAccess _Api = new APIAccess();
        /// <summary>
        /// First eight hex digits of a new Guid in "N" format (32 digits, no hyphens), so a print
        /// server might be named "PSa1b2c3d4".
        /// </summary>
        private readonly string _Name = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The parameter is unused, but requesting it makes xUnit create the fixture before any
        /// instance of this class.
        /// </summary>
        public ServiceTests(SqlServerStandIn StandIn)
        {
            // The host is opened before the client starts, so the service is listening before the
            // test makes its first call.
            _Host.Open();
            _Api.StartUp(BackendTypes.WCFService);
        }

        /// <summary>
        /// The service's pooled connections lead to this class's stand-in, which stops after it.
        /// </summary>
        public void Dispose()
        {
            // The client is disposed before the host closes, the reverse of the startup order.
            _Api.Dispose();
            _Host.Close();
        }

        [Fact]
        public void PrintserverWithPrintersIsSavedAndReadThroughTheService()
        {
            Assert.True(_Api.GeneralOperations.IsApiExists());
            var server = new Printserver { ItemName = "PS" + _Name, FQDN = "ps1.example.local", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(_Api.PrintserverOperations.SetPrintserver(server));
            var printer = new PrinterObject { ItemName = "Laser", UNCPath = @"\\PS" + _Name + @"\Laser", Driver = new PrinterDriver { DriverName = "Generic" } };
            Assert.True(_Api.PrintserverOperations.SetPrinters(server, new System.Collections.Generic.List<PrinterObject> { printer }));

            // The server is read back through the service by the Identifier the save left on the
            // local object.
            Printserver read = _Api.PrintserverOperations.GetPrintserver(server.Identifier);
            Assert.Equal("ps1.example.local", read.FQDN);
            PrinterObject readPrinter = Assert.Single(_Api.PrintserverOperations.GetPrinters(read));
            Assert.Equal(printer.UNCPath, readPrinter.UNCPath);
            Assert.True(_Api.PrintserverOperations.DeletePrintserverRecursive(read));
        }

        [Fact]
        public void ChangeSavedThroughTheServiceIsLoggedOnce()
        {
            var server = new Printserver { ItemName = "PS" + _Name, FQDN = "ps1.example.local", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(_Api.PrintserverOperations.SetPrintserver(server));
            // Assert.Single with a predicate fails if the save wrote no matching change log entry
            // or more than one.
            Assert.Single(_Api.GeneralOperations.GetLogEntries(LogEntry.LogTypes.ChangeLog), entry => entry.EntryKey == "CreatePrintserver" && entry.EntryParameter == server.ItemName);
            Assert.True(_Api.PrintserverOperations.DeletePrintserverRecursive(server));
        }

        [Fact]
        public void FailingCallReturnsItsResultAndMessageToTheClient()
        {
            // A fresh Guid names no print server, so the call returns null. GetLastError must then
            // carry the service's result code and a non-empty message back to the client.
            Assert.Null(_Api.PrintserverOperations.ReadPrintersOnDataLayer(Guid.NewGuid().ToString(), false));
            FunctionResult error = _Api.PrintserverOperations.GetLastError();
            Assert.Equal(FunctionResults.ObjectNotFound, error.Result);
            Assert.NotEqual(string.Empty, error.ErrorMessage);
        }
    }
}
