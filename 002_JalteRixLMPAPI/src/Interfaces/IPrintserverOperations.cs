/*
 * Declares print server operations. They cover managing servers and their access accounts, reading
 * printers from a server into the data layer in synchronous and asynchronous forms, monitoring
 * printer availability and error states, and XML import and export. Three events report that
 * reading has finished, that monitoring has finished, or that an error occurred, which matters for
 * the async readers whose bool return comes before the work ends.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Classes;
using System.Xml;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IPrintserverOperations : JalteRix.LMP.API.Interfaces.IOperations
  {
    bool DeletePrintserver(Printserver PrintserverObject);
    /// <summary>
    /// Removes the print server and everything under it, unlike DeletePrintserver.
    /// </summary>
    bool DeletePrintserverRecursive(Printserver PrintserverObject);

    /// <summary>
    /// Gets the all source data of the given objects exported in an XmlDocument.
    /// </summary>
    /// <returns></returns>
    string GetExportXml();
    List<PrinterObject> GetPrinters(string PrintserverIdentifier);
    List<PrinterObject> GetPrinters(Printserver PrintserverObject);
    /// <summary>
    /// The 4User overloads filter printers for one ProgramUser, and GetPrintersFromTempTable also
    /// takes a server and a user.
    /// </summary>
    List<PrinterObject> GetPrinters4User(string PrintserverIdentifier, ProgramUser User);
    List<PrinterObject> GetPrinters4User(Printserver PrintserverObject, ProgramUser User);
    List<PrinterObject> GetPrintersFromTempTable(Printserver PrintserverObject, ProgramUser User);
    /// <summary>
    /// MemberType tells which kind of AD member ADMemberID names.
    /// </summary>
    List<PrinterObject> GetPrinters4ADMember(Printserver PrintserverObject, string ADMemberID, JalteRix.LMP.Common.ItemTypes MemberType);
    Printserver GetPrintserver(string PrintserverIdentifier);
    Printserver GetPrintserverByName(string PrintserverName);
    JalteRix.LMP.Classes.AccessAccount GetPrintserverAccessAccount(string PrintserverIdentifier);
    List<Printserver> GetAllPrintserver();
    bool ImportFromXml(XmlDocument ImportData, bool OverwriteServer, string UserLogName);
    bool NameExists(string Identifier, string Name);
    /// <summary>
    /// OverwriteSavedProperties decides whether values read from the server replace properties
    /// already saved.
    /// </summary>
    List<PrinterObject> ReadPrinters(string PrintserverIdentifier, bool OverwriteSavedProperties);
    bool ReadPrinterPermissions(string PrintserverIdentifier);
    List<PrinterObject> ReadPrintersOnDataLayer(string PrintserverIdentifier, bool OverwriteSavedProperties);
    bool ReadPrintersAsyncOnDataLayer(string PrintserverIdentifier, bool OverwriteSavedProperties);
    /// <summary>
    /// The ref JobIsRunning lets the caller see whether a read job was already running; completion
    /// arrives through FinishReadPrinters.
    /// </summary>
    bool ReadPrinters_Async(string PrintserverIdentifier, bool OverwriteSavedProperties, ref bool JobIsRunning);
    bool ReadPrintersAvailabilitiesAndErrorStates(string PrintserverIdentifier);
    /// <summary>
    /// Completion of this async run is signalled through FinishMonitoringPrinters.
    /// </summary>
    bool ReadPrintersAvailabilitiesAndErrorStates_Async(string PrintserverIdentifier, ref bool JobIsRunning);
    bool SetPrinters(Printserver PrintserverObject, List<PrinterObject> PrinterList);
    bool SetPrintserver(Printserver PrintserverObject);
    /// <summary>
    /// SaveAll is passed with the list; SetPrintserverListDirectly takes the list without that
    /// flag.
    /// </summary>
    bool SetPrintserverList(List<Printserver> PrintserverObjects, bool SaveAll);
    bool SetPrintserverListDirectly(List<Printserver> PrintserverObjects);
    /// <summary>
    /// The ref PrintserverName receives the server's name after the account is linked.
    /// </summary>
    bool SetPrintserverAccessAccount(string PrintserverIdentifier, string AccountIdentifier, ref string PrintserverName);

    #region Events
      #region FinishReadPrinters
      /// <summary>
      /// Handler for the FinishReadPrinters event. Provides the FinishReadPrinters-Event if the printers readings is done.
      /// </summary>
      event EventHandler FinishReadPrinters;
      #endregion

      #region FinishMonitoringPrinters
      /// <summary>
      /// Handler for the FinishMonitoringPrinters event. Provides the FinishMonitoringPrinters-Event if the printers monitoring is done.
      /// </summary>
      event EventHandler FinishMonitoringPrinters;
      #endregion

      #region ErrorOccured
      event EventHandler<ErrorEventArgs> ErrorOccurred;
      #endregion

      #endregion
  }
}
