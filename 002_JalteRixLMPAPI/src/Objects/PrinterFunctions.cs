/*
 * Provides the printer operations of the API by combining the data layer reached through the
 * master object, a WMI helper that acts on the local machine or a print server, and localized
 * resource strings for error texts. Most public methods clear one shared error record first and
 * fill it on failure, so callers read GetLastError after a false or null result. Identifier-based
 * overloads resolve the printer through GetPrinter, then hand a name or path to a lower overload.
 * Every save runs through one private routine. The master object must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Management;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.API.Helper;

namespace JalteRix.LMP.API.Objects
{
    /// <summary>
    /// Each method is an explicit interface implementation, so callers reach them only through
    /// IPrinterOperations or IOperations. Calls between methods cast this to the interface for the
    /// same reason.
    /// </summary>
    internal class PrinterFunctions : IPrinterOperations, IOperations
    {
        /// <summary>
        /// One error record is shared by every method and reused across calls. Nested calls such as
        /// GetPrinter clear it again, so after a failure it holds whatever the last inner or outer
        /// step wrote.
        /// </summary>
        private FunctionResult _LastError = new FunctionResult();
        /// <summary>
        /// Used for data access, resource strings, other operation groups and error logging,
        /// including inside every catch block. If it is unset, the first call fails and so does its
        /// catch block.
        /// </summary>
        private MasterFunctions _MasterClass;

        /// <summary>
        /// Offers the same assignment as Initialize through the IOperations property, so either
        /// path can supply the master object.
        /// </summary>
        MasterFunctions IOperations.MasterClass { get => _MasterClass; set => _MasterClass = value; }

        /// <summary>
        /// Uses no install account. It passes null as the account to the two-argument overload,
        /// which does the WMI work and the error mapping.
        /// </summary>
        bool IPrinterOperations.AddPrinterConnection(string PrinterConnection)
        {
            // A blank connection string returns false before Clear runs, so _LastError still holds
            // the result of the previous call.
            if (string.IsNullOrWhiteSpace(PrinterConnection)) return false;
            _LastError.Clear();

            try
            {
                // The inner overload clears _LastError again and catches its own exceptions. This
                // catch therefore only sees failures that happen outside that call.
                return ((IPrinterOperations)this).AddPrinterConnection(PrinterConnection, null);

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return false;
        }

        /// <summary>
        /// Connects WMI to the local machine with the given account and adds the printer
        /// connection. The integer return code is then turned into true or into an error record.
        /// </summary>
        bool IPrinterOperations.AddPrinterConnection(string PrinterConnection, AccessAccount InstallAccount)
        {
            if (string.IsNullOrWhiteSpace(PrinterConnection)) return false;
            bool b = false;
            _LastError.Clear();

            try
            {
                // A new WMIAccess is created on every call, and no WMI connection is kept between
                // calls in this class.
                WMIAccess WMIClass = new WMIAccess();

                WMIClass.ConnectLocalMachine(InstallAccount);

                // Zero means success. Any other value is mapped by the switch below.
                int i = WMIClass.AddPrinterConnection(PrinterConnection);

                switch (i)
                {
                    case 0:
                        return true;                        
                    // These codes each have their own resource entry, named "WMIError" plus the
                    // code. For example, code 1722 reads the string stored under "WMIError1722".
                    case 5:
                    case 126:
                    case 1722:
                    case 1797:
                    case 1801:
                    case 1930:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString("WMIError" + i.ToString());
                        break;
                    // Any other nonzero code, 9999 included, falls back to the generic
                    // ErrorOccurred text.
                    default:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ErrorOccurred.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            // b is still false here, because success returned early in case 0.
            return b;
        }
        
        /// <summary>
        /// Gives throwaway locals to the ref overload for callers that do not need the resolved
        /// printer and object names.
        /// </summary>
        bool IPrinterOperations.AssignPrinterToInfrastructureObject(string PrinterIdentifier
                                                                   , string ObjectIdentifier)
        {
            string p = string.Empty;
            string o = string.Empty;
            return ((IPrinterOperations)this).AssignPrinterToInfrastructureObject(PrinterIdentifier, ObjectIdentifier, ref p, ref o);
        }

        /// <summary>
        /// Checks run in a fixed order: printer identifier, target identifier, printer record,
        /// target record, then whether the target's type can hold printers. The first failure sets
        /// the matching Result and returns false.
        /// </summary>
        bool IPrinterOperations.AssignPrinterToInfrastructureObject(string PrinterIdentifier
                                                                   , string ObjectIdentifier
                                                                   , ref string PrinterName
                                                                   , ref string ObjectName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                // This check only catches null or empty values. An identifier made of whitespace
                // reaches GetPrinter and fails there as ObjectNotFound.
                if (string.IsNullOrEmpty(PrinterIdentifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                if (string.IsNullOrEmpty(ObjectIdentifier))
                {
                    _LastError.Result = FunctionResults.TargetObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.TargetObjectNotFound.ToString());
                    return false;
                }

                // GetPrinter clears _LastError and catches its own exceptions. A null return from
                // it is reported below as ObjectNotFound, even when an exception caused it.
                PrinterObject printer = ((IPrinterOperations)this).GetPrinter(PrinterIdentifier);
                if (printer == null || string.IsNullOrWhiteSpace(printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // PrinterName is set before the target is checked. The caller therefore gets the
                // printer name even when the target lookup fails later.
                PrinterName = printer.ItemName;

                // An infrastructure object that comes back null, or with a blank Identifier,
                // counts as not found.
                InfrastructureObject infObj = _MasterClass.InfrastructureOperations.GetInfrastructureObject(ObjectIdentifier);
                if (infObj == null || string.IsNullOrWhiteSpace(infObj.Identifier))
                {
                    _LastError.Result = FunctionResults.TargetObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.TargetObjectNotFound.ToString());
                    return false;
                }

                ObjectName = infObj.ItemName;

                // The type is looked up from the object's MyType. A missing type is treated the
                // same as a type whose CanContainPrinters is false.
                InfrastructureObjectType infObjType = _MasterClass.InfrastructureOperations.GetInfrastructureObjectType(infObj.MyType);
                if (infObjType == null || !infObjType.CanContainPrinters)
                {
                    _LastError.Result = FunctionResults.TargetObjectCanNotContainsPrinter;
                    // The TargetObjectCanNotContainsPrinter message is formatted with the target object's name.
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.TargetObjectCanNotContainsPrinter.ToString()), ObjectName);
                    return false;
                }

                // If the data layer returns false, the method returns false without setting a
                // Result here. _LastError then holds only what the earlier lookups left.
                if(_MasterClass.DataAccess.ExecuteDataOperation.AssignPrinter2InfrastructureObject(PrinterIdentifier, ObjectIdentifier))
                {
                    // The change log is written only after the assignment succeeded, with printer
                    // name and object name as its two parameters.
                    LogEntry log = new LogEntry();
                    log.InitChangeLog(ChangeLogKeys.AssignPrinter2Infrastructure, new string[] { PrinterName, ObjectName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Gives throwaway ref locals to the overload that also returns the resolved printer and
        /// list names.
        /// </summary>
        bool IPrinterOperations.AssignPrinterToFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            string p = string.Empty;
            string l = string.Empty;
            return ((IPrinterOperations)this).AssignPrinterToFavoriteList(PrinterIdentifier, ListIdentifier, ref p, ref l);
        }

        /// <summary>
        /// Uses the same shared check as SetPrinterAsDefaultInFavoriteList and
        /// UnAssignPrinterFromFavoriteList, then writes the assignment and logs it with both names.
        /// </summary>
        bool IPrinterOperations.AssignPrinterToFavoriteList(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                // The check sets _LastError and the ref names itself, so a false result is passed
                // on unchanged.
                if (!this.PrinterFavoriteListCheck(PrinterIdentifier, ListIdentifier, ref PrinterName, ref ListName))
                {
                    return false;
                }

                // A false result from the data layer leaves IsSuccess false, and no error code is
                // added here.
                if (_MasterClass.DataAccess.ExecuteDataOperation.AssignPrinter2FavoriteList(PrinterIdentifier, ListIdentifier))
                {
                    LogEntry log = new LogEntry();
                    log.InitChangeLog(ChangeLogKeys.AssignPrinter2FavoriteList, new string[] { PrinterName, ListName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Returns the shared record that the most recent call filled. A later call on this
        /// instance clears it again.
        /// </summary>
        FunctionResult IOperations.GetLastError()
        {
            return _LastError;
        }

        /// <summary>
        /// Deletes through the data layer and logs the deletion under the printer's ModifiedBy
        /// user.
        /// </summary>
        bool IPrinterOperations.DeletePrinter(PrinterObject Printer)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                // Only null or empty identifiers are rejected here. A null Printer throws at this
                // point, and the catch reports it as ErrorOccurred.
                if (string.IsNullOrEmpty(Printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    // Unlike most ObjectNotFound messages in this class, this one is formatted
                    // with the localized type name for Printer.
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.Printer.ToString()));
                    return false;
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.DeletePrinter(Printer))
                {
                    LogEntry log = new LogEntry();
                    log.InitChangeLog(ChangeLogKeys.DeletePrinter, new string[] {Printer.ItemName});
                    // LoggedBy comes from the printer's ModifiedBy, so the caller must set
                    // ModifiedBy before calling for the log to name the acting user.
                    log.LoggedBy = Printer.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Removes a printer from the local machine through WMI, connecting with no account. The
        /// return code maps to errors the same way as in AddPrinterConnection, plus ObjectNotFound
        /// for 9999.
        /// </summary>
        bool IPrinterOperations.DeletePrinterConnection(string PrinterUNCPath)
        {
            bool IsSuccess = false;
            _LastError.Clear();
            
            try
            {                
                WMIAccess WMIClass = new WMIAccess();
                WMIClass.ConnectLocalMachine();

                int i = WMIClass.DeletePrinter(PrinterUNCPath);

                switch (i)
                {
                    case 0:
                        IsSuccess = true;
                        break;                    
                    case 5:
                    case 126:
                    case 1722:
                    case 1797:
                    case 1801:
                    case 1930:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString("WMIError" + i.ToString());
                        break;
                    // 9999 is reported as ObjectNotFound rather than as a generic WMI error.
                    case 9999: // Printer not found
                        _LastError.Result = FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                        break;
                    default:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ErrorOccurred.ToString());
                        break;
                }
                // The final result depends only on whether the code was zero, whichever case ran.
                IsSuccess = i == 0;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Resolves a stored printer, then removes its network connection by UNC path through the
        /// string overload.
        /// </summary>
        bool IPrinterOperations.DeletePrinterConnection(string PrinterIdentifier, ref string Printername)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                PrinterObject printer = ((IPrinterOperations)this).GetPrinter(PrinterIdentifier);
                if (printer == null || string.IsNullOrWhiteSpace(printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // A local printer is not handled as a connection. The method returns false with
                // _LastError as GetPrinter left it, which means cleared unless the lookup failed.
                if(printer.IsLocal)
                {
                    return false;
                }

                // Printername is set before the WMI call, so the caller gets it even when the
                // removal fails.
                Printername = printer.ItemName;
                string UNC = printer.UNCPath;
                // A printer with no UNC path is removed by its ItemName. For example, a blank
                // UNCPath with ItemName "Floor2-Color" passes "Floor2-Color" on.
                if (string.IsNullOrWhiteSpace(UNC))
                {
                    UNC = printer.ItemName;
                }

                // The string overload clears _LastError again and returns its own result.
                return ((IPrinterOperations)this).DeletePrinterConnection(UNC);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }
        
        /// <summary>
        /// Passes the identifier straight to the data layer. Only an exception sets an error
        /// record.
        /// </summary>
        bool IPrinterOperations.DeletePrinterPermissions(string PrinterIdentifier)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.DeletePrinterPermissions(PrinterIdentifier);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return false;
        }


        /// <summary>
        /// Reads the printer drivers installed on the local machine through WMI. On failure it
        /// returns the empty dictionary it started with, not null.
        /// </summary>
        Dictionary<string, PrinterDriver> IPrinterOperations.DeterminePrinterDriver()
        {
            _LastError.Clear();
            Dictionary<string, PrinterDriver> dict = new Dictionary<string, PrinterDriver>();
            try
            {
                WMIAccess WMIClass = new WMIAccess();
                
                WMIClass.ConnectLocalMachine();

                // The WMI result replaces the starting dictionary, so whatever GetPrinterDrivers
                // returns, null included, is passed on.
                dict = WMIClass.GetPrinterDrivers();

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return dict;            
        }
        
        /// <summary>
        /// Builds a single list by walking each stored print server and appending its printers, in
        /// the order the servers are returned.
        /// </summary>
        List<PrinterObject> IPrinterOperations.GetAllPrinter()
        {
            _LastError.Clear();
            try
            {
                List<PrinterObject>  printers =new List<PrinterObject>();
                
                List<Printserver> ps = _MasterClass.DataAccess.ExecuteDataOperation.GetAllPrintserver();
                // A null list of print servers, or a null printer list for one server, is skipped.
                // With no servers the method returns an empty list.
                if (ps != null)
                {
                    foreach (Printserver p in ps)
                    {
                        List<PrinterObject> printer = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintersFromPrintserver(p);
                        if (printer != null)
                        {
                            printers.AddRange(printer);
                        }
                    }
                }

                return printers;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            // Null here means an exception occurred. A successful run with no printers returns an
            // empty list instead.
            return null;
        }

        /// <summary>
        /// Asks WMI on the local machine for the network name of the given printer. It returns
        /// string.Empty only when an exception occurred; otherwise it returns the WMI result as
        /// given.
        /// </summary>
        string IPrinterOperations.GetConnectedNetworkPrintername(string PrinterName)
        {
            _LastError.Clear();
            try
            {
                WMIAccess WMIClass = new WMIAccess();

                WMIClass.ConnectLocalMachine();

                return WMIClass.GetNetworkPrintername(PrinterName);

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the drivers stored in the database. It returns null on an exception, unlike
        /// DeterminePrinterDriver, which returns an empty dictionary then.
        /// </summary>
        Dictionary<string, PrinterDriver> IPrinterOperations.GetSavedPrinterDriver()
        {
            _LastError.Clear();
            Dictionary<string, PrinterDriver> dict = null;

            try
            {
                dict = _MasterClass.DataAccess.ExecuteDataOperation.GetAllPrinterDriver();
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return dict;
        }

        /// <summary>
        /// Passes the user identifier to the data layer. It returns null if an exception occurred.
        /// </summary>
        List<PrinterObject> IPrinterOperations.GetLocalPrinter(string UserIdentifier)
        {
            _LastError.Clear();
            List<PrinterObject> printers = null;

            try
            {
                printers = _MasterClass.DataAccess.ExecuteDataOperation.GetLocalPrinter(UserIdentifier);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return printers;
        }

        /// <summary>
        /// Loads a printer and prefixes a non-blank InfrastructurePath with the localized root
        /// name, giving a full display path. Many methods here call it as their lookup step, and it
        /// clears _LastError each time.
        /// </summary>
        PrinterObject IPrinterOperations.GetPrinter(string PrinterIdentifier)
        {
            _LastError.Clear();
            PrinterObject printer = null;
            try
            {
                printer = _MasterClass.DataAccess.ExecuteDataOperation.GetPrinter(PrinterIdentifier);
                if (printer != null &&
                    !string.IsNullOrWhiteSpace(printer.InfrastructurePath))
                {
                    // For example, a stored path "Site\Floor2" becomes the RootItemName text, a
                    // backslash, then "Site\Floor2". A blank path is left as it is.
                    printer.InfrastructurePath = _MasterClass.CommonStrings.GetString("RootItemName") + "\\" + printer.InfrastructurePath;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return printer;
        }

        /// <summary>
        /// Has no try block and does not touch _LastError. A blank name or path returns null, and
        /// data-layer exceptions reach the caller.
        /// </summary>
        PrinterObject IPrinterOperations.GetPrinterByUNCPath(string Printername, string UNCPath)
        {
            if(string.IsNullOrWhiteSpace(Printername) || string.IsNullOrWhiteSpace(UNCPath))
            {
                return null;
            }

            return _MasterClass.DataAccess.ExecuteDataOperation.GetPrinterByNameUNCPath(Printername, UNCPath);           
        }

        /// <summary>
        /// Uses the GetPrinter overload that takes the paper format strings. Unlike GetPrinter, it
        /// adds no root-name prefix to InfrastructurePath.
        /// </summary>
        PrinterObject IPrinterOperations.GetPrinterDetailed(string PrinterIdentifier)
        {
            _LastError.Clear();
            PrinterObject printer = null;
            try
            {
                printer = _MasterClass.DataAccess.ExecuteDataOperation.GetPrinter(PrinterIdentifier, _MasterClass.PaperFormatStrings);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return printer;
        }

        /// <summary>
        /// Like GetPrinterByUNCPath, it does not clear or set _LastError and catches nothing. A
        /// blank name returns null without a query.
        /// </summary>
        PrinterDriver IPrinterOperations.GetPrinterDriverByName(string Drivername)
        {
            if(string.IsNullOrWhiteSpace(Drivername))
            {
                return null;
            }

            return _MasterClass.DataAccess.ExecuteDataOperation.GetPrinterDriverByName(Drivername);            
        }

        /// <summary>
        /// Returns the identifier of the printer with this name on the given print server. It
        /// returns string.Empty only when an exception occurred.
        /// </summary>
        string IPrinterOperations.GetPrinterIdentifier(string PrintserverIdentifier, string Name)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetPrinterIdentifierByName(PrintserverIdentifier, Name);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the AD groups stored for the printer, or null when an exception occurred.
        /// </summary>
        List<ADGroup> IPrinterOperations.GetPrinterPermissions(string PrinterIdentifier)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetPrinterADGroups(PrinterIdentifier);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Must run, or the MasterClass property must be set, before any other member, because
        /// every method reaches through _MasterClass.
        /// </summary>
        void IOperations.Initialize(MasterFunctions MasterClass)
        {
            _MasterClass = MasterClass;
        }

        /// <summary>
        /// Returns true only when a different printer on the same print server already has this
        /// name. A match on the same identifier, or no match, gives false.
        /// </summary>
        bool IPrinterOperations.NameExists(string Identifier, string PrintserverIdentifier, string Name)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                string Printerid = _MasterClass.DataAccess.ExecuteDataOperation.GetPrinterIdentifierByName(PrintserverIdentifier, Name);
                // No printer with this name means the name is free.
                if (string.IsNullOrWhiteSpace(Printerid))
                    return false;
                // string.Compare here is case-sensitive. For example, Identifier "12" with a match
                // "12" is the same printer, giving false. A match "15", or a new printer with a
                // blank Identifier, gives true.
                if (string.Compare(Identifier, Printerid) != 0)
                {
                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Connects WMI to the print server machine itself, not to the local machine, and asks it
        /// to print a test page.
        /// </summary>
        bool IPrinterOperations.PrintTestPage(Printserver PrintServer, string PrinterName)
        {                       
            _LastError.Clear();
            try
            {
                // A null server, or a failed connection, returns false with _LastError left
                // cleared.
                if(PrintServer == null)
                {
                    return false;
                }

                WMIAccess WMIClass = new WMIAccess();
                if (!WMIClass.ConnectComputer(PrintServer))
                    return false;
                
                return WMIClass.PrintTestPage(PrinterName);

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return false;
        }

        /// <summary>
        /// Renames a printer installed on the local machine through WMI. It maps return codes the
        /// same way as DeletePrinterConnection.
        /// </summary>
        bool IPrinterOperations.RenameLocalPrinter(string PrinterIdentifier, string NewName, ref string OldName)
        {
            bool result = false;
            _LastError.Clear();
            try
            {
                PrinterObject printer = ((IPrinterOperations)this).GetPrinter(PrinterIdentifier);
                if (printer == null || string.IsNullOrWhiteSpace(printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // Only local printers are renamed. Any other printer returns false with _LastError
                // as GetPrinter left it.
                if(!printer.IsLocal)
                {
                    return false;
                }

                // OldName is set before the WMI call, so the caller has it even when the rename
                // fails.
                OldName = printer.ItemName;

                WMIAccess WMIClass = new WMIAccess();
                // The WMI rename addresses the printer by UNC path when there is one, and
                // otherwise by ItemName.
                string UNC = printer.UNCPath;
                if (string.IsNullOrWhiteSpace(UNC))
                {
                    UNC = printer.ItemName;
                }

                WMIClass.ConnectLocalMachine();

                int i = WMIClass.RenamePrinter(UNC, NewName);

                switch (i)
                {
                    case 0:
                        result = true;
                        break;
                    case 5:
                    case 126:
                    case 1722:
                    case 1797:
                    case 1801:
                    case 1930:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString("WMIError" + i.ToString());
                        break;
                    case 9999: // Printer not found
                        _LastError.Result = FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                        break;
                    default:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ErrorOccurred.ToString());
                        break;
                }
                // As in the other WMI methods, the result comes only from whether the code is
                // zero.
                result = i == 0;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return result;
        }

        /// <summary>
        /// Resolves the driver to a stored record first, then saves through SavePrinter with a
        /// complete save. The name and print-server checks are skipped for a locally installed
        /// printer.
        /// </summary>
        bool IPrinterOperations.SaveLocalPrinter(PrinterObject Printer)
        {
            bool IsSuccess = false;
            if (Printer.Driver != null && !string.IsNullOrWhiteSpace(Printer.Driver.DriverName))
            {
                int i = 0;
                // DriverID is read as an integer. A failed parse leaves i at 0, so "" or "abc" are
                // treated like "0" and trigger a lookup by name, while "17" keeps the driver as
                // given.
                int.TryParse(Printer.Driver.DriverID, out i);

                if (i == 0)
                {
                    // A driver already stored under this name is reused. Otherwise
                    // SetPrinterDriver stores it and returns the record read back, which can be
                    // null. This call is outside any try block.
                    PrinterDriver dvr = ((IPrinterOperations)this).GetPrinterDriverByName(Printer.Driver.DriverName);
                    if (dvr == null)
                    {
                        Printer.Driver = ((IPrinterOperations)this).SetPrinterDriver(Printer.Driver);
                    }
                    else
                    {
                        Printer.Driver = dvr;
                    }
                }
            }

            // SavePrinter clears _LastError and sets it on failure, so a false result here carries
            // its error.
            if (SavePrinter(Printer, PrinterSaveType.Complete, true))
            {
                IsSuccess = true;
            }

            return IsSuccess;
        }
        
        /// <summary>
        /// Makes the named printer the default on the local machine through WMI. Return codes map
        /// the same way as in DeletePrinterConnection.
        /// </summary>
        bool IPrinterOperations.SetDefaultPrinter(string PrinterName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                WMIAccess WMIClass = new WMIAccess();
                WMIClass.ConnectLocalMachine();

                int i = WMIClass.SetDefaultPrinter(PrinterName);

                switch (i)
                {
                    case 0:
                        IsSuccess = true;
                        break;
                    case 5:
                    case 126:
                    case 1722:
                    case 1797:
                    case 1801:
                    case 1930:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString("WMIError" + i.ToString());
                        break;
                    case 9999: // Printer not found
                        _LastError.Result = FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                        break;
                    default:
                        _LastError.Result = FunctionResults.ErrorOccurred;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ErrorOccurred.ToString());
                        break;
                }
                IsSuccess = i == 0;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Resolves the stored printer, hands it to the PrinterObject overload, and reports the
        /// printer name through the ref parameter.
        /// </summary>
        bool IPrinterOperations.SetDefaultPrinter(string PrinterIdentifier, ref string PrinterName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                PrinterObject printer = ((IPrinterOperations)this).GetPrinter(PrinterIdentifier);
                if (printer == null || string.IsNullOrWhiteSpace(printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // PrinterName is set before the WMI step, so it is filled even when that step
                // fails.
                PrinterName = printer.ItemName;

                return ((IPrinterOperations)this).SetDefaultPrinter(printer);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// A network connection is named by its UNC path; a local printer, or one without a UNC
        /// path, by its ItemName.
        /// </summary>
        bool IPrinterOperations.SetDefaultPrinter(PrinterObject Printer)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                string pname = Printer.UNCPath;
                if(string.IsNullOrWhiteSpace(pname) || Printer.IsLocal)
                {
                    pname = Printer.ItemName;
                }
                // The string overload does the WMI call and the error mapping, and clears
                // _LastError again before doing so.
                return ((IPrinterOperations)this).SetDefaultPrinter(pname);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Defaults to a complete save for callers that do not pick a save type.
        /// </summary>
        bool IPrinterOperations.SetPrinter(PrinterObject Printer)
        {
            return ((IPrinterOperations)this).SetPrinter(Printer, PrinterSaveType.Complete);
        }
        
        /// <summary>
        /// Passes false for IsLocalInstalledPrinter, so the name-uniqueness and print-server checks
        /// always run on this path.
        /// </summary>
        bool IPrinterOperations.SetPrinter(PrinterObject Printer, PrinterSaveType SaveType)
        {
            return SavePrinter(Printer, SaveType, false);
        }
        
        /// <summary>
        /// Applies each entry in list order. Entries marked IsDeleted are deleted, and all others
        /// are saved. The first failure stops the loop and returns false, and entries already
        /// handled stay deleted or saved.
        /// </summary>
        bool IPrinterOperations.SetPrinterList(List<PrinterObject> PrinterList)
        {
            bool IsSuccess = false;
            _LastError.Clear();
            
            try
            {
                // Null is reported as ObjectNotFound. An empty list skips the loop and returns
                // true.
                if (PrinterList == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                foreach (PrinterObject p in PrinterList)
                {
                    if (p.TypeOfChange == ChangeTypes.IsDeleted)
                    {
                        // A deleted entry is never passed to SavePrinter. DeletePrinter clears and
                        // fills _LastError for that entry.
                        if (((IPrinterOperations)this).DeletePrinter(p))
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // SavePrinter clears _LastError on each call, so after a failure the record
                    // describes the entry that failed.
                    if (!SavePrinter(p, PrinterSaveType.Complete, false))
                    {
                        return false;
                    }
                }

                IsSuccess = true;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Common save path for SetPrinter, SetPrinterList and SaveLocalPrinter. An Identifier that
        /// is blank or "0" means a new printer; any other value must resolve through GetPrinter,
        /// otherwise the save fails with ObjectNotFound.
        /// </summary>
        private bool SavePrinter(PrinterObject Printer, PrinterSaveType SaveType, bool IsLocalInstalledPrinter)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                PrinterObject printer;
                // An existing printer is loaded and passed to FillEmptyProperties before
                // validation. A null result from the lookup stops the save.
                if (!string.IsNullOrWhiteSpace(Printer.Identifier) && Printer.Identifier != "0")
                {
                    printer = ((IPrinterOperations)this).GetPrinter(Printer.Identifier);

                    if (printer == null)
                    {
                        _LastError.Result = FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                        return false;
                    }

                    Printer.FillEmptyProperties(printer);
                }
                else
                {
                    Printer.FirstImport = DateTime.Now;
                    // A new printer always gets a complete save, whatever SaveType the caller
                    // passed, and FirstImport is set to the current local time.
                    SaveType = PrinterSaveType.Complete;
                }

                // Validation runs after the stored record has been merged in, so for an existing
                // printer it checks the combined object.
                if (!Printer.IsValid())
                {
                    _LastError.Result = FunctionResults.ObjectNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.Printer.ToString()));
                    return false;
                }

                Printserver ps;
                // For a locally installed printer, the name-uniqueness and print-server checks are
                // skipped entirely.
                if (!IsLocalInstalledPrinter)
                {
                    // NameExists compares against this printer's Identifier, so keeping the
                    // current name on an existing printer does not count as a clash.
                    if (((IPrinterOperations)this).NameExists(Printer.Identifier, Printer.PrintserverIdentifier, Printer.ItemName))
                    {
                        _LastError.Result = FunctionResults.ObjectNameExists;
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNameExists.ToString()), Printer.ItemName);
                        return false;
                    }

                    // The print server is only loaded to confirm that it exists. The object itself
                    // is not used after this check.
                    ps = _MasterClass.PrintserverOperations.GetPrintserver(Printer.PrintserverIdentifier);
                    if (ps == null)
                    {
                        _LastError.Result = FunctionResults.PrintserverNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.PrintserverNotFound.ToString());
                        return false;
                    }
                }

                // IPv6 is checked before IPv4. If both strings are invalid, only the IPv6 error is
                // reported. A blank string leaves the parsed address property as it was.
                if (!string.IsNullOrWhiteSpace(Printer.IPv6String))
                {
                    if (CommonFunctions.IsIPv6AddressValid(Printer.IPv6String))
                    {
                        Printer.IPv6 = IPAddress.Parse(Printer.IPv6String);
                    }
                    else
                    {
                        _LastError.Result = FunctionResults.NoValidIPv6Address;
                        // The message text comes from the shared NoValidIPAddress key, while
                        // Result keeps the more specific NoValidIPv6Address code.
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.NoValidIPAddress.ToString()), Printer.IPv6String);
                        return false;
                    }
                }

                if (!string.IsNullOrWhiteSpace(Printer.IPv4String))
                {
                    if (CommonFunctions.IsIPv4AddressValid(Printer.IPv4String))
                    {
                        Printer.IPv4 = IPAddress.Parse(Printer.IPv4String);
                    }
                    else
                    {
                        _LastError.Result = FunctionResults.NoValidIPv4Address;
                        // As with IPv6, the message uses the shared NoValidIPAddress key and
                        // Result carries NoValidIPv4Address.
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.NoValidIPAddress.ToString()), Printer.IPv4String);
                        return false;
                    }
                }

                // An existing printer saved without an infrastructure parent is first removed from
                // every favourite list. This happens before the database save and is not undone if
                // that save then fails. A locally installed printer has no infrastructure parent
                // and stays in the local list that SaveListLocalPrinter keeps.
                if (!IsLocalInstalledPrinter && !string.IsNullOrWhiteSpace(Printer.Identifier)
                    && string.IsNullOrWhiteSpace(Printer.InfrastructureParent))
                {
                    _MasterClass.FavoriteListOperations.DeletePrinterInAllLists(Printer.Identifier);
                }

                // The change log is written only when the data layer reports a successful save. A
                // false result here returns false with no error code set.
                if (_MasterClass.DataAccess.ExecuteDataOperation.SavePrinter(Printer, SaveType))
                {
                    // The log key depends on the change type reported by the printer:
                    // CreatePrinter for a new one, ChangePrinter otherwise. Both use the item name
                    // as the only parameter.
                    ChangeTypes type = Printer.GetChangeType();
                    ChangeLogKeys key;
                    string[] par;
                    if (type == ChangeTypes.IsNew)
                    {
                        key = ChangeLogKeys.CreatePrinter;
                        par = new string[] { Printer.ItemName };
                    }
                    else
                    {
                        key = ChangeLogKeys.ChangePrinter;
                        par = new string[] { Printer.ItemName };
                    }

                    LogEntry log = new LogEntry();
                    log.InitChangeLog(key, par);
                    log.LoggedBy = Printer.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);
                    
                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Checks the printer and the list, clears the list's current default printer, then makes
        /// this printer the default and logs it with both names.
        /// </summary>
        bool IPrinterOperations.SetPrinterAsDefaultInFavoriteList(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                if (!this.PrinterFavoriteListCheck(PrinterIdentifier, ListIdentifier, ref PrinterName, ref ListName))
                {
                    return false;
                }

                // The && means the set step runs only if clearing succeeded. If clearing succeeds
                // but the set step fails, the list is left with no default printer and the method
                // returns false.
                if (_MasterClass.DataAccess.ExecuteDataOperation.ClearDefaultPrinterInFavoriteList(ListIdentifier) &&
                    _MasterClass.DataAccess.ExecuteDataOperation.SetPrinterToDefaultInFavoriteList(PrinterIdentifier, ListIdentifier))
                {
                    LogEntry log = new LogEntry();
                    log.InitChangeLog(ChangeLogKeys.SetPrinterAsDefaultInFavoriteList, new string[] { PrinterName, ListName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Stores one driver and returns the stored record read back by name, which is how a new
        /// driver gets its stored values. It returns null for null input or on any exception.
        /// </summary>
        PrinterDriver IPrinterOperations.SetPrinterDriver(PrinterDriver Driver)
        {
            _LastError.Clear();
            PrinterDriver dvr = null;

            try
            {
                if (Driver == null)
                {
                    return null;
                }

                Dictionary<string, PrinterDriver> dict = new Dictionary<string, PrinterDriver>();
                // The single driver is wrapped in a dictionary keyed by DriverName to reuse the
                // bulk data method. A null DriverName makes Add throw, which the catch reports.
                dict.Add(Driver.DriverName, Driver);
                _MasterClass.DataAccess.ExecuteDataOperation.SetPrinterDriver(dict);

                // The bulk method's return value is not checked. The result depends only on
                // whether the read by name finds the driver.
                dvr = ((IPrinterOperations)this).GetPrinterDriverByName(Driver.DriverName);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return dvr;
        }

        /// <summary>
        /// Saves every driver in the dictionary in one data-layer call and returns that call's
        /// result.
        /// </summary>
        bool IPrinterOperations.SetPrinterDrivers(Dictionary<string, PrinterDriver> Drivers)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                IsSuccess = _MasterClass.DataAccess.ExecuteDataOperation.SetPrinterDriver(Drivers); 
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Shared by the three favourite-list methods. It validates both identifiers, loads the
        /// printer and the list, and fills the ref names. On failure it sets ObjectNotFound for the
        /// printer or TargetObjectNotFound for the list.
        /// </summary>
        private bool PrinterFavoriteListCheck(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                // As with infrastructure assignment, only null or empty identifiers stop here.
                // Whitespace goes on to the lookup.
                if (string.IsNullOrEmpty(PrinterIdentifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                if (string.IsNullOrEmpty(ListIdentifier))
                {
                    _LastError.Result = FunctionResults.TargetObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.TargetObjectNotFound.ToString());
                    return false;
                }

                // GetPrinter clears _LastError itself and records its own exception details, so
                // the ObjectNotFound set below replaces whatever it left behind.
                PrinterObject printer = ((IPrinterOperations)this).GetPrinter(PrinterIdentifier);
                if (printer == null || string.IsNullOrWhiteSpace(printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // PrinterName is filled before the list lookup, so it stays set even if the list
                // is then not found.
                PrinterName = printer.ItemName;

                // A list that comes back null, or with a blank Identifier, counts as not found.
                FavoriteList list = _MasterClass.FavoriteListOperations.GetList(ListIdentifier);
                if (list == null || string.IsNullOrWhiteSpace(list.Identifier))
                {
                    _LastError.Result = FunctionResults.TargetObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.TargetObjectNotFound.ToString());
                    return false;
                }

                ListName = list.ItemName;
                return true;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Passes the permission record straight to the data layer, with Modifier naming the user
        /// who made the change. Only an exception sets an error record.
        /// </summary>
        bool IPrinterOperations.SetPrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier)
        {
            _LastError.Clear();
            try
            {

                return _MasterClass.DataAccess.ExecuteDataOperation.SavePrinterPermissions(PrinterIdentifier, ADItemIdentifier, ADItemType, Permissions, Modifier);

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return false;
        }

        /// <summary>
        /// Uses the shared check, removes the printer from the list, and logs the change with the
        /// printer name only.
        /// </summary>
        bool IPrinterOperations.UnAssignPrinterFromFavoriteList(string PrinterIdentifier, string ListIdentifier, ref string PrinterName, ref string ListName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                if (!this.PrinterFavoriteListCheck(PrinterIdentifier, ListIdentifier, ref PrinterName, ref ListName))
                {
                    return false;
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.UnAssignPrinterFromFavoriteList(PrinterIdentifier, ListIdentifier))
                {
                    LogEntry log = new LogEntry();
                    log.InitChangeLog(ChangeLogKeys.UnAssignPrinterFromFavoriteList, new string[] { PrinterName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

        /// <summary>
        /// Removes the printer from its infrastructure object.
        /// </summary>
        bool IPrinterOperations.UnAssignPrinterFromInfrastructureObject(string PrinterIdentifier, ref string PrinterName)
        {
            bool IsSuccess = false;
            _LastError.Clear();

            try
            {
                // Both not-found paths here format the message with the localized Printer type
                // name, like DeletePrinter.
                if (string.IsNullOrEmpty(PrinterIdentifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.Printer.ToString()));
                    return false;
                }

                PrinterObject printer = ((IPrinterOperations)this).GetPrinter(PrinterIdentifier);
                if (printer == null || string.IsNullOrWhiteSpace(printer.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.Printer.ToString()));
                    return false;
                }

                // PrinterName is set before the data-layer call, so it is filled even when
                // unassigning fails.
                PrinterName = printer.ItemName;

                // Only the printer identifier is passed, and a false result from the data layer
                // returns false without an error code.
                if (_MasterClass.DataAccess.ExecuteDataOperation.UnAssignPrinterFromInfrastructureObject(PrinterIdentifier))
                {
                    LogEntry log = new LogEntry();
                    log.InitChangeLog(ChangeLogKeys.UnAssignPrinterFromInfrastructure, new string[] { PrinterName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(log);

                    IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(ex);
            }

            return IsSuccess;
        }

    }
}
