/*
 * Declares start and stop control for two background jobs, printer reading and printer-permission
 * reading, each with a running flag that callers can check before starting a job again.
 */
namespace JalteRix.LMP.API.Interfaces
{
  public interface IReadThreads : JalteRix.LMP.API.Interfaces.IOperations
  {
    bool ReadPrintersIsRunning { get; }
    bool StartReadPrinters();
    bool StopReadPrinters();

    bool ReadPrinterPermissionsIsRunning { get; }
    bool StartReadPrinterPermissions();
    bool StopReadPrinterPermissions();
  }
}
