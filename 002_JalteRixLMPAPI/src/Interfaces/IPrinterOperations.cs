/*
 * Declares printer operations: creating and removing printer connections, assigning printers to
 * favorite lists and infrastructure objects, default-printer selection, permissions per AD item,
 * drivers, and saving printers with an optional save type. Several members come in pairs whose
 * second form adds ref string parameters, which receive the display names of the printer, list or
 * object involved.
 */
using System.Collections.Generic;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using ItemTypes = JalteRix.LMP.Common.ItemTypes;
using PrinterObject = JalteRix.LMP.Classes.PrinterObject;
using ProgramSetting = JalteRix.LMP.Classes.ProgramSetting;
using ProgramUser = JalteRix.LMP.Classes.ProgramUser;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IPrinterOperations : JalteRix.LMP.API.Interfaces.IOperations
  {
    bool AddPrinterConnection(string PrinterConnection);
    /// <summary>
    /// The second overload passes an AccessAccount to use for installing the connection.
    /// </summary>
    bool AddPrinterConnection(string PrinterConnection, AccessAccount InstallAccount);
    bool AssignPrinterToFavoriteList(string PrinterIdentifier, string ListIdentifier);
    /// <summary>
    /// Same assignment as the two-argument overload; the ref parameters receive the printer and
    /// list names.
    /// </summary>
    bool AssignPrinterToFavoriteList(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName);
    bool AssignPrinterToInfrastructureObject(string PrinterIdentifier, string ObjectIdentifier);
    bool AssignPrinterToInfrastructureObject(string PrinterIdentifier, string ObjectIdentifier, ref string PrinterName, ref string ObjectName);
    bool DeletePrinter(PrinterObject Printer);
    /// <summary>
    /// The single-argument form takes a UNC path, while the ref overload takes a printer identifier
    /// and returns the printer's name.
    /// </summary>
    bool DeletePrinterConnection(string PrinterUNCPath);
    bool DeletePrinterConnection(string PrinterIdentifier, ref string PrinterName);
    bool DeletePrinterPermissions(string PrinterIdentifier);
    /// <summary>
    /// Both driver dictionaries are keyed by string and hold PrinterDriver values;
    /// DeterminePrinterDriver takes no arguments.
    /// </summary>
    Dictionary<string, PrinterDriver> DeterminePrinterDriver();
    List<PrinterObject> GetAllPrinter();
    string GetConnectedNetworkPrintername(string PrinterName);
    Dictionary<string, PrinterDriver> GetSavedPrinterDriver();
    List<PrinterObject> GetLocalPrinter(string UserIdentifier);
    PrinterObject GetPrinter(string PrinterIdentifier);
    PrinterObject GetPrinterByUNCPath(string Printername, string UNCPath);
    PrinterDriver GetPrinterDriverByName(string Drivername);
    /// <summary>
    /// Builds no object and returns only the identifier string of the printer with that name on
    /// that print server.
    /// </summary>
    string GetPrinterIdentifier(string PrintserverIdentifier, string Name);
    List<ADGroup> GetPrinterPermissions(string PrinterIdentifier);
    PrinterObject GetPrinterDetailed(string PrinterIdentifier);
    bool NameExists(string Identifier, string PrintserverIdentifier, string Name);
    bool PrintTestPage(Printserver PrintServer, string PrinterName);
    bool RenameLocalPrinter(string PrinterIdentifier, string NewName, ref string OldName);
    bool SaveLocalPrinter(PrinterObject Printer);
    /// <summary>
    /// Three overloads select the default printer by name, by identifier with the name returned
    /// through ref, or by object.
    /// </summary>
    bool SetDefaultPrinter(string PrinterName);
    bool SetDefaultPrinter(string PrinterIdentifier, ref string PrinterName);
    bool SetDefaultPrinter(PrinterObject Printer);
    bool SetPrinter(PrinterObject Printer);
    bool SetPrinterList(List<PrinterObject> PrinterList);
    /// <summary>
    /// The SaveType overload passes a PrinterSaveType to control how the save is done.
    /// </summary>
    bool SetPrinter(PrinterObject Printer, JalteRix.LMP.Common.PrinterSaveType SaveType);
    bool SetPrinterAsDefaultInFavoriteList(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName);
    /// <summary>
    /// Returns a PrinterDriver, not a bool, so the caller gets an object back from the save.
    /// </summary>
    PrinterDriver SetPrinterDriver(PrinterDriver Driver);
    bool SetPrinterDrivers(Dictionary<string, PrinterDriver> Drivers);
    /// <summary>
    /// Permissions are set for one AD item, and ADItemType tells which kind of item
    /// ADItemIdentifier names.
    /// </summary>
    bool SetPrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier);
    bool UnAssignPrinterFromFavoriteList(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName);
    /// <summary>
    /// Takes no object identifier, so it removes the printer from whatever infrastructure object
    /// holds it.
    /// </summary>
    bool UnAssignPrinterFromInfrastructureObject(string PrinterIdentifier, ref string PrinterName);
  }

}
