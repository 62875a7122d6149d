/*
 * Provides the printserver operations of the API layer: it checks and normalises printserver
 * records, passes reads and writes to the data layer through the shared MasterFunctions object,
 * writes change-log entries, and turns each caught exception into a stored FunctionResult plus an
 * error-log entry instead of throwing. Initialize or the MasterClass setter must supply that
 * object before any operation runs. Servers and folders form a tree through ParentIdentifier. The
 * recursive delete and the XML import walk that tree level by level, and the import sends its
 * changed records through SetPrintserverList, which hands each one to SetPrintserver or
 * DeletePrintserver. Printer reads go either through a ReadPrinters worker, run synchronously or
 * with its events relayed to this class's own events, or straight to the data layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;

using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.API.Helper;
using System.Xml;
using System.Net;
using JalteRix.SharedComponents.ActiveDirectory;
using ADGroup = JalteRix.SharedComponents.ActiveDirectory.ADGroup;
using ADUser = JalteRix.SharedComponents.ActiveDirectory.ADUser;

namespace JalteRix.LMP.API.Objects
{
    /// <summary>
    /// Implementation of the Printserver functions for the API layer
    /// </summary>
    internal class PrintserverFunctions : IPrintserverOperations
    {
        /// <summary>
        /// Exposes the shared MasterFunctions instance through IOperations. The setter works in
        /// place of Initialize, and one of the two must run first, because the methods below call
        /// into this object without a null check.
        /// </summary>
        MasterFunctions IOperations.MasterClass
        {
            get { return _MasterClass; }
            set { _MasterClass = value; }
        }

        /// <summary>
        /// Holds the object through which every data-layer call, string lookup, account lookup and
        /// error-log write is made. It stays null until Initialize or the MasterClass setter
        /// assigns it.
        /// </summary>
        MasterFunctions _MasterClass = null;

        /// <summary>
        /// Status of the latest operation, shared by all methods. Each public operation clears it
        /// first. Operations that call other operations let those inner calls clear it again, so
        /// after a composite call it holds what the last inner call left plus anything the outer
        /// method set afterwards. The two DataLayer read methods replace the instance with the data
        /// layer's own error object when they fail.
        /// </summary>
        FunctionResult _LastError = new FunctionResult();

        /// <summary>
        /// Constructor
        /// </summary>
        internal PrintserverFunctions() { }

        /// <summary>
        /// Deletes a node and everything beneath it. All servers are loaded once, descendants are
        /// removed depth first through DeletePrintserverLevel, then the node itself is deleted, and
        /// only that last result is returned; a child delete that returns false does not stop the
        /// walk. If the full list comes back null, nothing is deleted and false is returned. A node
        /// with an empty Identifier skips the descendant walk, and its own delete then reports
        /// ObjectNotFound.
        /// </summary>
        bool IPrintserverOperations.DeletePrintserverRecursive(Printserver PrintserverObject)
        {
            _LastError.Clear();

            try
            {
                // This snapshot serves the whole descent, so the tree shape is fixed before any
                // row is removed.
                List<Printserver> AllPS = ((IPrintserverOperations)this).GetAllPrintserver();
                if (AllPS != null)
                {
                    if (!string.IsNullOrEmpty(PrintserverObject.Identifier))
                    {
                        DeletePrintserverLevel(PrintserverObject.Identifier, AllPS);
                    }

                    return ((IPrintserverOperations)this).DeletePrintserver(PrintserverObject);
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                // Exception path: the message, stack trace and ErrorOccurred go into _LastError
                // and the exception goes to the error log, then the method falls through to its
                // failure return. Every catch block in this class follows the same pattern.
                _MasterClass.WriteErrorLog(exc);
            }

            return false;
        }

        /// <summary>
        /// Finds the direct children of ParentID in the snapshot by a case-insensitive match on
        /// ParentIdentifier. For each child it recurses into that child's children before deleting
        /// the child, so leaves go first. Example: for A with child B and grandchild C, the order
        /// is C, then B, and the caller then deletes A.
        /// </summary>
        private void DeletePrintserverLevel(string ParentID, List<Printserver> AllPS)
        {
            List<Printserver> CurrentPS = AllPS.FindAll(sel => string.Compare(sel.ParentIdentifier, ParentID, true) == 0);

            foreach (Printserver CheckPS in CurrentPS)
            {
                DeletePrintserverLevel(CheckPS.Identifier, AllPS);

                ((IPrintserverOperations)this).DeletePrintserver(CheckPS);
            }
        }

        /// <summary>
        /// Deletes one record by its Identifier and leaves its children alone. An empty Identifier
        /// returns false with ObjectNotFound and a localised message from CommonStrings. A
        /// DeletePrintserver change-log entry, with the item name and attributed to ModifiedBy, is
        /// written only when the data layer reports success. A false from the data layer returns
        /// false and leaves _LastError cleared.
        /// </summary>
        bool IPrintserverOperations.DeletePrintserver(Printserver PrintserverObject)
        {
            bool Result = false;
            _LastError.Clear();

            try
            {
                if (string.IsNullOrEmpty(PrintserverObject.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.DeletePrintserver(PrintserverObject.Identifier))
                {
                    LogEntry LogObject;

                    LogObject = new LogEntry();
                    LogObject.InitChangeLog(ChangeLogKeys.DeletePrintserver, new string[] { PrintserverObject.ItemName });
                    LogObject.LoggedBy = PrintserverObject.ModifiedBy;

                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(LogObject);

                    Result = true;
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;
        }

        /// <summary>
        /// Returns the current _LastError object itself, not a snapshot. Read it right after the
        /// call whose outcome is wanted, since the next operation clears or replaces the field.
        /// </summary>
        FunctionResult IOperations.GetLastError()
        {
            return _LastError;
        }

        /// <summary>
        /// Serialises every printserver and folder into an XML string. The root element is
        /// Printserver; it holds a Version element with the current configuration version, then one
        /// Server element per record. ImportFromXml accepts the output only when that Version
        /// equals its own CurrentVersion. An empty return always means failure, because even an
        /// empty list produces the root and Version elements; GetLastError gives the reason.
        /// </summary>
        string IPrintserverOperations.GetExportXml()
        {
            _LastError.Clear();

            try
            {
                string AccountDomain = string.Empty;
                string AccountUsername = string.Empty;

                List<Printserver> AllPrintserver = ((IPrintserverOperations)this).GetAllPrintserver();
                if (AllPrintserver == null)
                {
                    return string.Empty;
                }

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                StringBuilder sb = new StringBuilder();
                // The writer fills the StringBuilder, and sb is read only after Flush and Close at
                // the end, once buffered output has reached it.
                XmlWriter ExportXml = XmlWriter.Create(sb);

                ExportXml.WriteStartElement("Printserver");

                ExportXml.WriteElementString("Version", _MasterClass.ConfigClass.CurrentVersion);

                foreach (Printserver CheckServer in AllPrintserver)
                {
                    // Both account fields are reset for each server, so a server without an
                    // AssignedAccount exports empty strings instead of the previous server's
                    // values.
                    AccountDomain = string.Empty;

                    ExportXml.WriteStartElement("Server");

                    ExportXml.WriteElementString("Identifier", CheckServer.Identifier);

                    // ImportFromXml rebuilds the tree from this value by matching each Server's
                    // ParentIdentifier text against another Server's Identifier text.
                    ExportXml.WriteElementString("ParentIdentifier", CheckServer.ParentIdentifier);

                    ExportXml.WriteElementString("Name", CheckServer.ItemName);
                    ExportXml.WriteElementString("Description", CheckServer.Description);
                    ExportXml.WriteElementString("IsFolder", (CheckServer.IsFolder).ToString());

                    if (CheckServer.AssignedAccount != null)
                    {
                        AccountDomain = CheckServer.AssignedAccount.Domain;
                    }

                    ExportXml.WriteElementString("AccountDomain", AccountDomain);

                    AccountUsername = string.Empty;

                    if (CheckServer.AssignedAccount != null)
                    {
                        AccountUsername = CheckServer.AssignedAccount.Username;
                    }

                    ExportXml.WriteElementString("AccountUserName", AccountUsername);

                    ExportXml.WriteElementString("FQDN", CheckServer.FQDN);
                    ExportXml.WriteElementString("NetbiosName", CheckServer.NetbiosName);
                    ExportXml.WriteElementString("IPv4", CheckServer.IPv4String);
                    ExportXml.WriteElementString("IPv6", CheckServer.IPv6String);
                    // ConnectWith is written as its integer value ("d" format); on import,
                    // Enum.TryParse turns that numeric text back into the enum.
                    ExportXml.WriteElementString("ConnectWith", ((int)CheckServer.ConnectWith).ToString("d"));

                    // Modified is written as a UTC file-time tick count. Import ignores it and
                    // stamps the import time instead.
                    ExportXml.WriteElementString("Modified", CheckServer.Modified.ToFileTimeUtc().ToString());
                    ExportXml.WriteElementString("ModifiedBy", CheckServer.ModifiedBy);

                    ExportXml.WriteEndElement();
                }

                ExportXml.WriteEndElement();

                ExportXml.Flush();
                ExportXml.Close();

                return sb.ToString();
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return string.Empty;

        }

        /// <summary>
        /// Loads every record from the data layer and normalises each one in place:
        /// ConnectType.None becomes IPv6AndIPv4, and AssignedAccount is resolved from AccountID
        /// through the access-account operations. Returns null when the data layer does or when an
        /// exception occurs. The callers in this class treat null as failure and stop.
        /// </summary>
        List<Printserver> IPrintserverOperations.GetAllPrintserver()
        {
            List<Printserver> Result = null;

            _LastError.Clear();

            try
            {
                Result = _MasterClass.DataAccess.ExecuteDataOperation.GetAllPrintserver();

                if (Result != null)
                {
                    foreach (Printserver CheckServer in Result)
                    {
                        if (CheckServer.ConnectWith == ConnectType.None)
                        {
                            CheckServer.ConnectWith = ConnectType.IPv6AndIPv4;
                        }

                        // AssignedAccount is replaced from AccountID on every load, so the stored
                        // AccountID decides which account object is attached.
                        CheckServer.AssignedAccount = _MasterClass.AccessAccountsOperations.GetAccessAccount(CheckServer.AccountID);
                    }
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }


            return Result;

        }

        /// <summary>
        /// Resolves the identifier through GetPrintserver and passes the result to the object
        /// overload, which returns null when no server was found. GetPrintserver's ObjectNotFound
        /// stays in _LastError.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.GetPrinters(string PrintserverIdentifier)
        {
            Printserver TheServer;

            TheServer = ((IPrintserverOperations)this).GetPrintserver(PrintserverIdentifier);

            return ((IPrintserverOperations)this).GetPrinters(TheServer);
        }

        /// <summary>
        /// Resolves the server the same way as the identifier overload of GetPrinters, then defers
        /// to the object overload for the per-user filtering.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.GetPrinters4User(string PrintserverIdentifier, ProgramUser User)
        {
            Printserver TheServer;

            TheServer = ((IPrintserverOperations)this).GetPrintserver(PrintserverIdentifier);

            return ((IPrintserverOperations)this).GetPrinters4User(TheServer, User);
        }

        /// <summary>
        /// Returns null for a null server or a blank Identifier. A folder gets an empty list, since
        /// folders hold no printers. Otherwise it returns the data layer's printers, built with the
        /// shared paper format strings. _LastError is not cleared here, so ObjectNotFound set by
        /// GetPrintserver in the string overload reaches the caller.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.GetPrinters(Printserver PrintserverObject)
        {
            if (PrintserverObject == null || string.IsNullOrWhiteSpace(PrintserverObject.Identifier)) { return null; }

            List<PrinterObject> Result = new List<PrinterObject>();

            if (PrintserverObject.IsFolder) { return Result; }

            try
            {
                Result = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintersFromPrintserver(PrintserverObject, _MasterClass.PaperFormatStrings);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            // On exception, Result still holds the empty list created above, not null, so only
            // _LastError shows the failure.
            return Result;

        }

        /// <summary>
        /// Chooses between two permission sources. It returns null for a null server, a blank
        /// Identifier, or a user without Domain or UserName, and an empty list for a folder. It
        /// then asks GeneralOperations for the AD user ID of that domain and user name. When one is
        /// found, printers are filtered for that ID as an ADUser member; otherwise it falls back to
        /// GetPrintersFromTempTable, which reads the user's groups from the directory.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.GetPrinters4User(Printserver PrintserverObject, ProgramUser User)
        {
            _LastError.Clear();

            try
            {
                if (PrintserverObject == null || string.IsNullOrWhiteSpace(PrintserverObject.Identifier)) { return null; }
                if (string.IsNullOrWhiteSpace(User.Domain) || string.IsNullOrWhiteSpace(User.UserName)) { return null; }
                if (PrintserverObject.IsFolder) { return new List<PrinterObject>(); }

                string ADUserID = _MasterClass.GeneralOperations.GetADUserID(User.Domain, User.UserName);

                if (string.IsNullOrWhiteSpace(ADUserID))
                {
                    return ((IPrintserverOperations)this).GetPrintersFromTempTable(PrintserverObject, User);
                }

                return ((IPrintserverOperations)this).GetPrinters4ADMember(PrintserverObject, ADUserID, ItemTypes.ADUser);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return null;

        }

        /// <summary>
        /// Answers the printer query from a per-user temporary table of group memberships that is
        /// rebuilt at most every 15 minutes. User.UserID must parse as a Guid; a malformed value
        /// throws inside the try, which returns null with ErrorOccurred.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.GetPrintersFromTempTable(Printserver PrintserverObject, ProgramUser User)
        {

            _LastError.Clear();

            try
            {
                Guid UserID = new Guid(User.UserID);

                long LastUpdated = _MasterClass.AutoConnectOperations.GetUserTempItemsTimeStamp(UserID);

                // Both sides are file-time values. A stamp older than now minus 15 minutes
                // triggers a rebuild, and so does a stamp of zero or below. Example: items stamped
                // 20 minutes ago fall before the cutoff and are rebuilt, while items stamped 5
                // minutes ago are reused unchanged.
                if (LastUpdated < DateTime.Now.AddMinutes(-15).ToFileTimeUtc())
                {
                    // renew the user temp items list

                    if (LastUpdated > 0)
                    {
                        // Old rows are removed only when a positive stamp shows that some were
                        // written before.
                        _MasterClass.AutoConnectOperations.DeleteUserTempItems(UserID);
                    }

                    // The user's domain is opened by name and the account is searched in the whole
                    // subtree. If either lookup finds nothing, ADUserGroups stays null and no rows
                    // are written, but the temp-table query below still runs.
                    ADDomain UserDomain = ADDomain.GetDomain(User.Domain);

                    Dictionary<string, ADGroup> ADUserGroups = null;

                    if (UserDomain != null)
                    {
                        ADUser Userx = UserDomain.FindUser(User.UserName, ADSearchScope.SubTree);

                        if (Userx != null)
                        {
                            ADUserGroups = Userx.GetGroups();

                        }
                    }

                    // One timestamp is taken before writing and given to every row, so the whole
                    // set ages out together at a later 15-minute check.
                    LastUpdated = DateTime.Now.ToFileTimeUtc();

                    if (ADUserGroups != null)
                    {
                        foreach (ADGroup ADUserGroup in ADUserGroups.Values)
                        {
                            // A group returned without a domain is given the user's own domain,
                            // and a group with a blank name is skipped.
                            if (string.IsNullOrWhiteSpace(ADUserGroup.Domain))
                            {
                                ADUserGroup.Domain = User.Domain;
                            }
                            if (!string.IsNullOrWhiteSpace(ADUserGroup.Name))
                            {
                                _MasterClass.AutoConnectOperations.SetUserTempItem(UserID, ADUserGroup.Domain, ADUserGroup.Name, LastUpdated);
                            }
                        }
                    }

                }

                // This runs whether or not a rebuild happened above, so a user with no groups
                // found still gets whatever the data layer returns for this server and user.
                List<PrinterObject> Result = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintersFromPrintserverTempTable(PrintserverObject, _MasterClass.PaperFormatStrings, User);

                return Result;
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return null;

        }

        /// <summary>
        /// Returns the server's printers filtered for one AD member, with MemberType passed to the
        /// data layer to say what kind of member ADMemberID is. A folder gets an empty list.
        /// PrintserverObject must not be null; a null throws inside the try and returns null with
        /// ErrorOccurred.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.GetPrinters4ADMember(Printserver PrintserverObject, string ADMemberID, ItemTypes MemberType)
        {
            _LastError.Clear();

            try
            {
                if (PrintserverObject.IsFolder) { return new List<PrinterObject>(); }

                List<PrinterObject> Result = _MasterClass.DataAccess.ExecuteDataOperation.GetPrinters4ADMemberFromPrintserver(PrintserverObject, _MasterClass.PaperFormatStrings, ADMemberID, MemberType);

                return Result;
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return null;

        }

        /// <summary>
        /// Loads one record and applies the same normalisation as GetAllPrintserver. A blank
        /// identifier or the value "0" is not looked up at all. Every null outcome, those two
        /// inputs included, sets ObjectNotFound with a localised message.
        /// </summary>
        Printserver IPrintserverOperations.GetPrintserver(string PrintserverIdentifier)
        {
            _LastError.Clear();

            Printserver Result = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(PrintserverIdentifier) && PrintserverIdentifier != "0")
                {
                    Result = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintserver(PrintserverIdentifier);

                    if (Result != null)
                    {
                        if (Result.ConnectWith == ConnectType.None)
                        {
                            Result.ConnectWith = ConnectType.IPv6AndIPv4;
                        }

                        Result.AssignedAccount = _MasterClass.AccessAccountsOperations.GetAccessAccount(Result.AccountID);
                    }

                }

                if (Result == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                }

            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;
        }

        /// <summary>
        /// Maps the name to an identifier in the data layer, then loads it through GetPrintserver,
        /// so the returned object is normalised and has its account attached. GetPrintserver clears
        /// _LastError, so ObjectNotFound is set again here whenever the end result is null.
        /// </summary>
        Printserver IPrintserverOperations.GetPrintserverByName(string PrintserverName)
        {
            _LastError.Clear();

            Printserver Result = null;

            try
            {
                string ServerIdentifier = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintserverIdentifierByName(PrintserverName);

                if (!string.IsNullOrWhiteSpace(ServerIdentifier))
                {
                    Result = ((IPrintserverOperations)this).GetPrintserver(ServerIdentifier);
                }

                if (Result == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;
        }

        /// <summary>
        /// Returns the account assigned to a server, as produced by AccessAccount.Copy. A blank or
        /// "0" identifier returns null and leaves _LastError cleared. A missing server gives
        /// PrintserverNotFound. A server whose account is null or has a blank Identifier gives
        /// AccessAccountNotFound. Both of those cases return null.
        /// </summary>
        AccessAccount IPrintserverOperations.GetPrintserverAccessAccount(string PrintserverIdentifier)
        {
            AccessAccount Result = null;

            _LastError.Clear();

            try
            {
                if (!string.IsNullOrWhiteSpace(PrintserverIdentifier) && PrintserverIdentifier != "0")
                {
                    Printserver TheServer = ((IPrintserverOperations)this).GetPrintserver(PrintserverIdentifier);

                    if (TheServer == null)
                    {
                        _LastError.Result = FunctionResults.PrintserverNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.PrintserverNotFound.ToString());
                        return null;
                    }

                    if (TheServer.AssignedAccount == null || string.IsNullOrWhiteSpace(TheServer.AssignedAccount.Identifier))
                    {
                        _LastError.Result = FunctionResults.AccessAccountNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.AccessAccountNotFound.ToString());
                    }
                    else
                    {
                        Result = TheServer.AssignedAccount.Copy();
                    }
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        /// Merges an exported XML document into the stored tree. The file is refused with
        /// NoValidImportFile unless a Version element equals the current version and the root
        /// element is named Printserver. Existing servers and accounts are loaded once. ImportLevel
        /// then walks the XML from the top level, editing the loaded list in place and appending
        /// new entries. Finally only entries whose TypeOfChange is no longer UnChanged are saved
        /// through SetPrintserverList with SaveAll false.
        /// </summary>
        bool IPrintserverOperations.ImportFromXml(XmlDocument ImportData, bool OverwriteServer, string UserLogName)
        {
            _LastError.Clear();

            try
            {
                // The check reads the first Version element anywhere in the document; in an
                // export, that is the one directly under the root.
                if (ImportData.SelectSingleNode("//Version") == null || ImportData.SelectSingleNode("//Version").InnerText != _MasterClass.ConfigClass.CurrentVersion || (ImportData.DocumentElement.Name != "Printserver"))
                {
                    _LastError.Result = FunctionResults.NoValidImportFile;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoValidImportFile.ToString());
                    return false;
                }

                if (ImportData.SelectNodes("//Server") == null)
                {
                    _LastError.Result = FunctionResults.NoImportDataFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoImportDataFound.ToString());
                    return false;
                }

                List<Printserver> AllPrintservers = ((IPrintserverOperations)this).GetAllPrintserver();
                if (AllPrintservers == null) { return false; }

                List<AccessAccount> AllAccessAccounts = _MasterClass.AccessAccountsOperations.GetAllAccessAccounts();

                // The top level is the set of Server elements whose ParentIdentifier is empty or
                // "0". These are compared with existing entries whose ParentIdentifier is blank or
                // "0", and sibling name clashes are looked for only among those entries.
                ImportLevel(ImportData.SelectNodes("//Server[ParentIdentifier='' or ParentIdentifier='0']"), AllPrintservers.Where(w => string.IsNullOrWhiteSpace(w.ParentIdentifier) || w.ParentIdentifier == "0").ToList(), ImportData, AllPrintservers, AllAccessAccounts, string.Empty, OverwriteServer, UserLogName);

                // The return value is SetPrintserverList's, which is true once its loop completes.
                // Whether each record passed SetPrintserver's checks shows only in _LastError.
                return ((IPrintserverOperations)this).SetPrintserverList(AllPrintservers.FindAll(sel => sel.TypeOfChange != ChangeTypes.UnChanged), false);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return false;

        }

        /// <summary>
        /// Imports one level of the tree. For each XML server it decides whether to reuse an
        /// existing sibling, pick a numbered name, or create a plain new entry. It then fills the
        /// fields, sets parent and modifier, and recurses into that element's XML children.
        /// PSChilds holds references to the same objects as ServerList, so reusing an entry edits
        /// the one ImportFromXml later saves. ParentID is the stored identifier that this level's
        /// servers are attached under.
        /// </summary>
        private void ImportLevel(XmlNodeList Childs, List<Printserver> PSChilds, XmlDocument Data, List<Printserver> ServerList, List<AccessAccount> Accounts, string ParentID, bool Overwrite, string Modifier)
        {
            if (Childs == null || Childs.Count == 0) { return; }

            string ServerName;

            Printserver NewServer;

            int Counter;

            foreach (XmlNode CheckServer in Childs)
            {
                ServerName = CheckServer.SelectSingleNode("Name").InnerText;

                NewServer = new Printserver();
                NewServer.ItemName = ServerName;
                NewServer.TypeOfChange = ChangeTypes.IsNew;

                // Clashes with existing siblings are found by name, ignoring case. With Overwrite,
                // the existing entry itself is reused and marked IsChanged, so it keeps its
                // identifier. Without Overwrite, the incoming server gets a numbered name that no
                // sibling has.
                if (PSChilds.Exists(n => string.Compare(n.ItemName, ServerName, true) == 0))
                {
                    if (Overwrite)
                    {
                        NewServer = PSChilds.First(n => string.Compare(n.ItemName, ServerName, true) == 0);

                        NewServer.TypeOfChange = ChangeTypes.IsChanged;
                    }
                    else
                    {
                        string CheckName = ServerName;

                        Counter = 1;

                        // Example: if siblings already hold "PS" and "PS(1)", the loop tries
                        // "PS(1)" and then "PS(2)" and stops there. Counter starts at 1, and the
                        // suffix is always added to the original name, never to the previous
                        // attempt.
                        while (PSChilds.Exists(n => string.Compare(n.ItemName, CheckName, true) == 0))
                        {
                            CheckName = ServerName + "(" + Counter.ToString() + ")";
                            Counter++;
                        }

                        NewServer.ItemName = CheckName;
                    }
                }
                else
                {
                    bool IsFolder;

                    // Text that is missing or not a boolean leaves IsFolder false, so the element
                    // is handled as a server.
                    bool.TryParse(CheckServer.SelectSingleNode("IsFolder").InnerText, out IsFolder);

                    // if the new server is a Folder group will have other number sequence as servers
                    // so check if we import a Printserver
                    if (!IsFolder)
                    {
                        // Example: importing server "PS" under a new folder while a server named
                        // "PS" exists anywhere in the list yields "PS(1)". Folders without a
                        // sibling clash keep their name.
                        string CheckName = ServerName;

                        Counter = 1;

                        while (ServerList.Exists(n => string.Compare(n.ItemName, CheckName, true) == 0 && !n.IsFolder))
                        {
                            CheckName = ServerName + "(" + Counter.ToString() + ")";
                            Counter++;
                        }

                        NewServer.ItemName = CheckName;
                    }
                }

                // XML fields are applied to new and reused objects alike. For a reused object, a
                // blank Description, FQDN, NetbiosName or address in the XML replaces the stored
                // value; the account changes only when a matching account is found.
                FillObjectFromExportXml(CheckServer, ref NewServer, Accounts);

                // The XML ParentIdentifier is not stored; the parent is the identifier this level
                // was called with, so imported subtrees hang under the stored parents.
                NewServer.ParentIdentifier = ParentID;

                NewServer.ModifiedBy = Modifier;

                if (NewServer.TypeOfChange == ChangeTypes.IsNew)
                {
                    // New servers are appended to ServerList via Copy. Reused entries are already
                    // in the list and need no append.
                    ServerList.Add(NewServer.Copy());
                }

                // Children are Server elements anywhere in the document whose ParentIdentifier
                // text equals this element's Identifier text. The existing siblings for the next
                // level are the list entries whose ParentIdentifier equals NewServer.Identifier.
                XmlNodeList NextChilds = Data.SelectNodes("//Server[ParentIdentifier='" + CheckServer.SelectSingleNode("Identifier").InnerText + "']");
                ImportLevel(NextChilds, ServerList.Where(w => w.ParentIdentifier == NewServer.Identifier).ToList(), Data, ServerList, Accounts, NewServer.Identifier, Overwrite, Modifier);

            }
        }

        /// <summary>
        /// Copies the exported fields of one Server element onto Server. It expects the
        /// Description, FQDN, NetbiosName, IPv4, IPv6, AccountDomain, AccountUserName, IsFolder and
        /// ConnectWith children that GetExportXml writes. Address texts go through the
        /// GetIPv4Address and GetIPv6Address helpers, and each string form is rebuilt from the
        /// parsed object, or set empty when the helper returns null.
        /// </summary>
        private void FillObjectFromExportXml(XmlNode Export, ref Printserver Server, List<AccessAccount> Accounts)
        {

            bool IsFolder;
            ConnectType ConnectTypeValue;

            bool.TryParse(Export.SelectSingleNode("IsFolder").InnerText, out IsFolder);

            Server.Description = Export.SelectSingleNode("Description").InnerText;

            Server.FQDN = Export.SelectSingleNode("FQDN").InnerText;

            Server.NetbiosName = Export.SelectSingleNode("NetbiosName").InnerText;

            Server.IPv4Object = (Export.SelectSingleNode("IPv4").InnerText).GetIPv4Address();

            if (Server.IPv4Object != null)
            {
                Server.IPv4String = Server.IPv4Object.ToString();
            }
            else
            {
                Server.IPv4String = string.Empty;
            }

            Server.IPv6Object = (Export.SelectSingleNode("IPv6").InnerText).GetIPv6Address();

            if (Server.IPv6Object != null)
            {
                Server.IPv6String = Server.IPv6Object.ToString();
            }
            else
            {
                Server.IPv6String = string.Empty;
            }

            // The account is linked only when both domain and user name are given and an account
            // with that pair exists, compared ignoring case. Otherwise AssignedAccount and
            // AccountID keep their current values.
            if (!string.IsNullOrWhiteSpace(Export.SelectSingleNode("AccountDomain").InnerText) && !string.IsNullOrWhiteSpace(Export.SelectSingleNode("AccountUserName").InnerText))
            {
                if (Accounts.Exists(n => string.Compare(n.Domain, Export.SelectSingleNode("AccountDomain").InnerText, true) == 0 && string.Compare(n.Username, Export.SelectSingleNode("AccountUserName").InnerText, true) == 0))
                {
                    Server.AssignedAccount = Accounts.First(n => string.Compare(n.Domain, Export.SelectSingleNode("AccountDomain").InnerText, true) == 0 && string.Compare(n.Username, Export.SelectSingleNode("AccountUserName").InnerText, true) == 0);

                    Server.AccountID = Server.AssignedAccount.Identifier;
                }
            }

            Server.IsFolder = IsFolder;

            ConnectTypeValue = ConnectType.None;

            // The export stores ConnectWith as a number, which Enum.TryParse accepts. A result of
            // None is replaced by IPv6AndIPv4, as elsewhere in this class.
            Enum.TryParse<ConnectType>(Export.SelectSingleNode("ConnectWith").InnerText, out ConnectTypeValue);

            if (ConnectTypeValue == ConnectType.None)
            {
                ConnectTypeValue = ConnectType.IPv6AndIPv4;
            }

            Server.ConnectWith = ConnectTypeValue;

            // Modified is set to the import time, not read from the file.
            Server.Modified = DateTime.Now;
        }

        /// <summary>
        /// Only stores the MasterFunctions reference, which every other operation needs.
        /// </summary>
        void IOperations.Initialize(MasterFunctions MasterClass)
        {
            _MasterClass = MasterClass;
        }

        /// <summary>
        /// Returns true only when the name already belongs to a record whose identifier differs
        /// from Identifier, compared case-sensitively, so saving a record under its own name is no
        /// clash. Example: Identifier "5" with the name mapped to "7" gives true; the same name
        /// mapped to "5" gives false, and an unknown name gives false. An exception also gives
        /// false.
        /// </summary>
        bool IPrintserverOperations.NameExists(string Identifier, string Name)
        {
            bool Result = false;

            _LastError.Clear();

            try
            {
                string PSIdentifier = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintserverIdentifierByName(Name);

                if (string.IsNullOrWhiteSpace(PSIdentifier)) { return false; }

                if (string.Compare(Identifier, PSIdentifier) != 0) { Result = true; }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        ///  Collects installed Printers on the Printserver
        /// </summary>
        /// <param name="PrintserverIdentifier">Identifier for the Printserver</param>
        /// <param name="OverwriteSavedProperties">True to reset the local stored Properties with the Printserver Settings</param>
        /// <returns>List of Printers</returns>
        List<PrinterObject> IPrintserverOperations.ReadPrinters(string PrintserverIdentifier, bool OverwriteSavedProperties)
        {
            // Three steps run in order on one ReadPrinters worker: Prepare4ReadPrinters with the
            // Complete analysis type, then FillPrintersList, then WriteSelectResult. A false from
            // either of the first two returns null. Printers are read back through GetPrinters
            // only after a successful write, so the caller gets what the data layer then holds.
            _LastError.Clear();

            List<PrinterObject> Result = null;

            try
            {
                ReadPrinters ReadPrint = new ReadPrinters();

                if (!ReadPrint.Prepare4ReadPrinters(PrintserverIdentifier, this, _MasterClass, AnalyseTypes.Complete)) { return null; }

                if (!ReadPrint.FillPrintersList(_MasterClass, OverwriteSavedProperties)) { return null; }

                if (ReadPrint.WriteSelectResult(_MasterClass))
                {
                    Result = ((IPrintserverOperations)this).GetPrinters(PrintserverIdentifier);
                }

            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        /// Runs the same prepare, fill and write sequence as ReadPrinters with the ReadPermissions
        /// analysis type, and returns whether the permission results were written.
        /// </summary>
        bool IPrintserverOperations.ReadPrinterPermissions(string PrintserverIdentifier)
        {
            _LastError.Clear();

            try
            {
                ReadPrinters ReadPrint = new ReadPrinters();

                if (!ReadPrint.Prepare4ReadPrinters(PrintserverIdentifier, this, _MasterClass, AnalyseTypes.ReadPermissions)) { return false; }

                if (!ReadPrint.FillPrinterPermissionsList(_MasterClass)) { return false; }

                return ReadPrint.WritePermissionsResult(_MasterClass);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return false;
        }

        /// <summary>
        /// Hands the asynchronous read to the data layer instead of a local ReadPrinters worker. On
        /// false, _LastError is replaced by the data layer's own FunctionResult object, which
        /// GetLastError then returns.
        /// </summary>
        bool IPrintserverOperations.ReadPrintersAsyncOnDataLayer(string PrintserverIdentifier, bool OverwriteSavedProperties)
        {
            bool Result = false;

            _LastError.Clear();

            try
            {
                Result = _MasterClass.DataAccess.ExecuteDataOperation.ReadPrintersFromPrintserverAsync(PrintserverIdentifier, OverwriteSavedProperties);

                if (!Result)
                {
                    _LastError = _MasterClass.DataAccess.ExecuteDataOperation.GetLastError();
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;
        }

        /// <summary>
        /// Synchronous form of the data-layer read. A null list counts as failure and takes over
        /// the data layer's last error the same way.
        /// </summary>
        List<PrinterObject> IPrintserverOperations.ReadPrintersOnDataLayer(string PrintserverIdentifier, bool OverwriteSavedProperties)
        {
            _LastError.Clear();

            List<PrinterObject> Result = null;

            try
            {
                Result = _MasterClass.DataAccess.ExecuteDataOperation.ReadPrintersFromPrintserver(PrintserverIdentifier, OverwriteSavedProperties);

                if (Result == null)
                {
                    _LastError = _MasterClass.DataAccess.ExecuteDataOperation.GetLastError();
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;
        }

        /// <summary>
        /// Starts a background read on a ReadPrinters worker. Both handlers are attached before
        /// Prepare4ReadPrinters and the async fill, so events raised by either reach this class.
        /// Errors go through Async_ErrorOccurred, and completion raises FinishReadPrinters. The
        /// return value only tells whether the job started. JobIsRunning is passed by reference to
        /// the worker's async fill.
        /// </summary>
        bool IPrintserverOperations.ReadPrinters_Async(string PrintserverIdentifier, bool OverwriteSavedProperties, ref bool JobIsRunning)
        {
            _LastError.Clear();

            bool Result = false;

            try
            {
                ReadPrinters ReadPrint = new ReadPrinters();
                ReadPrint.ErrorOccurred += new EventHandler<ErrorEventArgs>(Async_ErrorOccurred);
                ReadPrint.PrintersSelected += new EventHandler(Async_ReadFinish);

                if (!ReadPrint.Prepare4ReadPrinters(PrintserverIdentifier, this, _MasterClass, AnalyseTypes.Complete)) { return false; }

                Result = ReadPrint.AsyncFillPrintersList(_MasterClass, OverwriteSavedProperties, ref JobIsRunning);

            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;
        }

        /// <summary>
        /// Runs the prepare, fill and write sequence with the AvailabilityAndErrorState analysis
        /// type, and returns whether the monitoring result was written.
        /// </summary>
        bool IPrintserverOperations.ReadPrintersAvailabilitiesAndErrorStates(string PrintserverIdentifier)
        {
            _LastError.Clear();

            bool Result = false;

            try
            {
                ReadPrinters ReadPrint = new ReadPrinters();

                if (!ReadPrint.Prepare4ReadPrinters(PrintserverIdentifier, this, _MasterClass, AnalyseTypes.AvailabilityAndErrorState)) { return false; }

                if (!ReadPrint.FillPrintersAvailabilityList(_MasterClass)) { return false; }

                Result = ReadPrint.WriteMonitoringResult(_MasterClass);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        /// Async form of the availability read. The worker's completion is relayed as
        /// FinishMonitoringPrinters rather than FinishReadPrinters, and the return value only tells
        /// whether the job started.
        /// </summary>
        bool IPrintserverOperations.ReadPrintersAvailabilitiesAndErrorStates_Async(string PrintserverIdentifier, ref bool JobIsRunning)
        {
            _LastError.Clear();

            bool Result = false;

            try
            {
                ReadPrinters ReadPrint = new ReadPrinters();
                ReadPrint.ErrorOccurred += new EventHandler<ErrorEventArgs>(Async_ErrorOccurred);
                ReadPrint.PrintersSelected += new EventHandler(Async_MonitoringFinish);

                if (!ReadPrint.Prepare4ReadPrinters(PrintserverIdentifier, this, _MasterClass, AnalyseTypes.AvailabilityAndErrorState)) { return false; }

                Result = ReadPrint.AsyncFillPrintersAvailabilityList(_MasterClass, ref JobIsRunning);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        /// Occurs when a error occurs - primary for asnyc functions
        /// </summary>
        public event EventHandler<ErrorEventArgs> ErrorOccurred;

        /// <summary>
        /// Stores the worker's exception in _LastError and the error log, then passes it to this
        /// class's ErrorOccurred subscribers wrapped in a new ErrorEventArgs. The handler is copied
        /// to a local first, so an unsubscribe between the null check and the call cannot leave a
        /// null delegate. An exception thrown by a subscriber is caught and stored in _LastError
        /// but not logged.
        /// </summary>
        private void Async_ErrorOccurred(object sender, ErrorEventArgs args)
        {
            try
            {
                _LastError.ErrorMessage = args.OccurredException.Message;
                _LastError.ErrorStackTrace = args.OccurredException.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(args.OccurredException);

                EventHandler<ErrorEventArgs> ErrorHandler = ErrorOccurred;

                if (ErrorHandler != null)
                {
                    ErrorHandler(this, new ErrorEventArgs(args.OccurredException));
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
            }
        }

        /// <summary>
        /// Occurs when asynchron monitoring have finished
        /// </summary>
        public event EventHandler FinishMonitoringPrinters;

        /// <summary>
        /// Relays the worker's PrintersSelected event from an availability run as
        /// FinishMonitoringPrinters, with this object as sender. Nothing is raised when there are
        /// no subscribers.
        /// </summary>
        private void Async_MonitoringFinish(object sender, EventArgs e)
        {
            EventHandler FinishHandler = FinishMonitoringPrinters;

            if (FinishHandler != null)
            {
                FinishHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs when asynchron reading has completed
        /// </summary>
        public event EventHandler FinishReadPrinters;

        /// <summary>
        /// Relays the end of a full async read as FinishReadPrinters, using the same local-copy
        /// pattern.
        /// </summary>
        private void Async_ReadFinish(object sender, EventArgs e)
        {
            EventHandler FinishHandler = FinishReadPrinters;

            if (FinishHandler != null)
            {
                FinishHandler(this, new EventArgs());
            }
        }


        /// <summary>
        /// Sets every printer's PrintserverIdentifier and PrintserverName from the server before
        /// passing server and list to the data layer, so each saved printer points at this server
        /// whatever it held before. A null list skips that step and is still passed on.
        /// </summary>
        bool IPrintserverOperations.SetPrinters(Printserver PrintserverObject, List<PrinterObject> PrinterList)
        {
            bool Result = false;

            _LastError.Clear();

            try
            {
                if (PrinterList!=null)
                {
                    foreach (PrinterObject CheckP in PrinterList)
                    {
                        CheckP.PrintserverIdentifier = PrintserverObject.Identifier;
                        CheckP.PrintserverName = PrintserverObject.ItemName;
                    }
                }

                Result = _MasterClass.DataAccess.ExecuteDataOperation.SavePrinterList(PrintserverObject, PrinterList);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        /// Checks and saves one record, then writes a change-log entry. The checks run in a fixed
        /// order, and the first failure returns false with its own FunctionResults code: stored
        /// record exists, IsValid, name unique, FQDN, IPv4, IPv6. Folders skip the FQDN check and
        /// the ConnectWith default. Blank address strings are allowed and leave the address objects
        /// as they are.
        /// </summary>
        bool IPrintserverOperations.SetPrintserver(Printserver PrintserverObject)
        {
            bool Result = false;

            _LastError.Clear();

            try
            {
                Printserver ExistingServer;

                // For a record that has an Identifier and is not new, the stored version is loaded
                // and passed to FillEmptyProperties before IsValid runs; new records skip this.
                if (!string.IsNullOrWhiteSpace(PrintserverObject.Identifier) && PrintserverObject.TypeOfChange != ChangeTypes.IsNew)
                {
                    // get previous object properties
                    ExistingServer = ((IPrintserverOperations)this).GetPrintserver(PrintserverObject.Identifier);
                    if (ExistingServer == null)
                    {
                        _LastError.Result = FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

                        return false;
                    }

                    PrintserverObject.FillEmptyProperties(ExistingServer);
                }

                if (!PrintserverObject.IsValid())
                {
                    _LastError.Result = FunctionResults.ObjectNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.Printserver.ToString()));
                    return false;
                }

                // The record's own Identifier is excluded, so saving under its current name
                // passes.
                if (((IPrintserverOperations)this).NameExists(PrintserverObject.Identifier, PrintserverObject.ItemName))
                {
                    _LastError.Result = FunctionResults.ObjectNameExists;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNameExists.ToString()), PrintserverObject.ItemName);
                    return false;
                }

                // FQDN is checked only for servers and only when filled in; an empty FQDN is
                // allowed.
                if (!PrintserverObject.IsFolder && !string.IsNullOrWhiteSpace(PrintserverObject.FQDN) && !PrintserverObject.FQDN.IsFQDNValid())
                {
                    _LastError.Result = FunctionResults.NoValidFQDN;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.NoValidFQDN.ToString()), PrintserverObject.FQDN);
                    return false;
                }

                // A valid address string is parsed into IPv4Object, so object and string agree
                // before saving. An invalid one stops the save with NoValidIPv4Address naming the
                // text.
                if (!string.IsNullOrWhiteSpace(PrintserverObject.IPv4String))
                {
                    if (PrintserverObject.IPv4String.IsIPv4AddressValid())
                    {
                        PrintserverObject.IPv4Object = IPAddress.Parse(PrintserverObject.IPv4String);
                    }
                    else
                    {
                        _LastError.Result = FunctionResults.NoValidIPv4Address;
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.NoValidIPv4Address.ToString()), PrintserverObject.IPv4String);
                        return false;
                    }
                }

                if (!string.IsNullOrWhiteSpace(PrintserverObject.IPv6String))
                {
                    if (PrintserverObject.IPv6String.IsIPv6AddressValid())
                    {
                        PrintserverObject.IPv6Object = IPAddress.Parse(PrintserverObject.IPv6String);
                    }
                    else
                    {
                        _LastError.Result = FunctionResults.NoValidIPv6Address;
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.NoValidIPv6Address.ToString()), PrintserverObject.IPv6String);
                        return false;
                    }
                }

                if (!PrintserverObject.IsFolder && PrintserverObject.ConnectWith == ConnectType.None)
                {
                    PrintserverObject.ConnectWith = ConnectType.IPv6AndIPv4;
                }

                // Fills in CommonFunctions.CurrentUser when ModifiedBy is blank, so both the saved
                // record and the change-log entry carry a name.
                if (string.IsNullOrWhiteSpace(PrintserverObject.ModifiedBy))
                {
                    PrintserverObject.ModifiedBy = CommonFunctions.CurrentUser;
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.SavePrintserver(PrintserverObject))
                {
                    ChangeLogKeys LogKey;
                    string[] LogValues;
                    LogEntry LogObject;

                    // The log key comes from GetChangeType. A rename logs the old SavedName and
                    // the new name; new and changed records log only the name; any other type is
                    // logged as a change.
                    switch (PrintserverObject.GetChangeType())
                    {
                        case ChangeTypes.IsNew:
                            LogKey = ChangeLogKeys.CreatePrintserver;
                            LogValues = new string[] { PrintserverObject.ItemName };
                            break;
                        case ChangeTypes.IsRenamed:
                            LogKey = ChangeLogKeys.RenamePrintserver;
                            LogValues = new string[] { PrintserverObject.SavedName, PrintserverObject.ItemName };
                            break;
                        case ChangeTypes.IsChanged:
                            LogKey = ChangeLogKeys.ChangePrintserver;
                            LogValues = new string[] { PrintserverObject.ItemName };
                            break;
                        default:
                            LogKey = ChangeLogKeys.ChangePrintserver;
                            LogValues = new string[] { PrintserverObject.ItemName };
                            break;
                    }

                    LogObject = new LogEntry();
                    if (!string.IsNullOrWhiteSpace(PrintserverObject.ModifiedBy)) { LogObject.LoggedBy = PrintserverObject.ModifiedBy; }

                    LogObject.InitChangeLog(LogKey, LogValues);

                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(LogObject);

                    Result = true;
                }
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

        /// <summary>
        /// Applies a batch, choosing per entry by TypeOfChange: IsDeleted goes to
        /// DeletePrintserver, UnChanged is skipped unless SaveAll first turns it into IsChanged,
        /// and every other type goes to SetPrintserver. The result is true whenever the loop
        /// completes, whatever each call returned. Each inner call clears _LastError, so afterwards
        /// it shows only the last entry handled.
        /// </summary>
        bool IPrintserverOperations.SetPrintserverList(List<Printserver> PrintserverObjects, bool SaveAll)
        {
            bool Result = false;

            _LastError.Clear();

            try
            {
                foreach (Printserver ServerX in PrintserverObjects)
                {
                    if (ServerX.TypeOfChange == ChangeTypes.UnChanged)
                    {
                        if (SaveAll)
                        {
                            ServerX.TypeOfChange = ChangeTypes.IsChanged;
                        }
                    }

                    switch (ServerX.TypeOfChange)
                    {
                        case ChangeTypes.UnChanged:
                            // nothing to do
                            break;
                        case ChangeTypes.IsDeleted:
                            ((IPrintserverOperations)this).DeletePrintserver(ServerX);
                            break;
                        default:
                            ((IPrintserverOperations)this).SetPrintserver(ServerX);
                            break;
                    }
                }

                Result = true;
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }


            return Result;

        }

        /// <summary>
        /// Passes the whole list to the data layer in one call, without the checks, normalisation
        /// or change-log entries that SetPrintserver adds.
        /// </summary>
        bool IPrintserverOperations.SetPrintserverListDirectly(List<Printserver> PrintserverObjects)
        {
            _LastError.Clear();

            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.SavePrintserverList(PrintserverObjects);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return false;

        }

        /// <summary>
        /// Assigns an access account to a server by identifier. A server that cannot be loaded
        /// gives PrintserverNotFound. Its name is written to PrintserverName before the account is
        /// checked, so the caller has it even when the account check fails. The identifier "0" is
        /// accepted without a lookup by building an AccessAccount with that Identifier. Any other
        /// non-blank identifier must resolve through the account operations, and a blank one gives
        /// AccessAccountNotFound.
        /// </summary>
        bool IPrintserverOperations.SetPrintserverAccessAccount(string PrintserverIdentifier, string AccountIdentifier, ref string PrintserverName)
        {
            bool Result = false;

            _LastError.Clear();

            try
            {
                Printserver ThePrintserver = null;

                if (!string.IsNullOrWhiteSpace(PrintserverIdentifier))
                {
                    ThePrintserver = ((IPrintserverOperations)this).GetPrintserver(PrintserverIdentifier);
                }

                if (ThePrintserver == null)
                {
                    _LastError.Result = FunctionResults.PrintserverNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.PrintserverNotFound.ToString());
                    return false;
                }

                PrintserverName = ThePrintserver.ItemName;

                AccessAccount TheAccount = null;

                if (!string.IsNullOrWhiteSpace(AccountIdentifier))
                {
                    if (AccountIdentifier == "0")
                    {
                        TheAccount = new AccessAccount();
                        TheAccount.Identifier = "0";
                    }
                    else
                    {
                        TheAccount = _MasterClass.AccessAccountsOperations.GetAccessAccount(AccountIdentifier);
                    }
                }

                if (TheAccount == null)
                {
                    _LastError.Result = FunctionResults.AccessAccountNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.AccessAccountNotFound.ToString());
                    return false;
                }

                // Only the two identifiers are passed on; the AccessAccount built or loaded above
                // serves only as the existence check.
                Result = _MasterClass.DataAccess.ExecuteDataOperation.SetPrintserverAccount(PrintserverIdentifier, AccountIdentifier);
            }
            catch (Exception exc)
            {
                _LastError.ErrorMessage = exc.Message;
                _LastError.ErrorStackTrace = exc.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(exc);
            }

            return Result;

        }

    }

}
