/*
 * Manages users' favorite printer lists on top of a data-access layer reached through a shared
 * MasterFunctions object: reading lists, saving, copying, renaming and deleting them, exporting to
 * and importing from XML, and syncing one computer's local printers into a per-user local list.
 * Apart from Initialize and GetLastError, each method wraps its work in try/catch, records
 * failures in one shared FunctionResult, writes the error log and returns false, null or an empty
 * value instead of throwing. The master object must be supplied through Initialize or the
 * MasterClass property before any other call. Copying, importing, saving changed lists and the
 * local sync end in SaveList or SaveAllList, which resolve the owner, drop deleted printers and
 * write change-log entries after a successful save. Import and local sync first mark in-memory
 * objects with TypeOfChange states and then hand only the marked ones on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Common;
using JalteRix.LMP.API.Objects;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.API.Objects
{
    /// <summary>
    /// All members are explicit interface implementations, so callers reach them only through
    /// IFavoriteListsOperations or IOperations, and calls between methods cast this to the
    /// interface for the same reason.
    /// </summary>
    internal class FavoriteListsFunctions : IFavoriteListsOperations, IOperations
    {
        /// <summary>
        /// Source of data access, strings, config, logging and the other operation sets; every
        /// method dereferences it, so it must be assigned before use.
        /// </summary>
        private MasterFunctions _MasterClass;
        MasterFunctions IOperations.MasterClass
        {
            get
            {
                return _MasterClass;
            }
            set
            {
                _MasterClass = value;
            }
        }
        /// <summary>
        /// One result object reused for all calls; most methods clear it on entry, so it describes
        /// the latest call only, and GetLastError hands out this same instance, which later calls
        /// overwrite.
        /// </summary>
        FunctionResult _LastError = new FunctionResult();

        /// <summary>
        /// Does nothing; the instance only becomes usable once Initialize or the MasterClass setter
        /// provides the master object.
        /// </summary>
        internal FavoriteListsFunctions()
        {

        }

        /// <summary>
        /// Loads the source list, gives it a free name, strips its identifiers and saves it as a
        /// second list for the same owner; on success CopyListName receives the final name and a
        /// copy entry is logged.
        /// </summary>
        bool IFavoriteListsOperations.CopyList(string Identifier, ProgramUser User, ref string CopyListName)
        {
            bool returnValue = false;
            _LastError.Clear();
            try
            {
                // GetList clears _LastError again and returns null both for an unknown identifier
                // and after a data-access error.
                FavoriteList tmpList = ((IFavoriteListsOperations)this).GetList(Identifier);

                if (tmpList == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

                    return false;
                }
                // A non-blank requested name replaces the source name; a blank one keeps the
                // source name as the starting point.
                if (!string.IsNullOrWhiteSpace(CopyListName))
                {
                    tmpList.ItemName = CopyListName;
                }
                // Base name for suffixing, taken after the optional override, so the log's first
                // argument is the requested name when one was given.
                string tmpListName = tmpList.ItemName;
                bool elementDublicate = false;
                int dubCount = 1;
                // Tries the name, then appends a counter until no list of the owner holds it: with
                // "Office" and "Office(1)" taken, the loop checks "Office", then "Office(1)", then
                // settles on "Office(2)".
                while (!elementDublicate)
                {
                    // An empty identifier makes NameExists count any stored list with that name,
                    // including the source list itself.
                    if (((IFavoriteListsOperations)this).NameExists(string.Empty, tmpList.ItemName, tmpList.ListOwnerID))
                    {
                        tmpList.ItemName = tmpListName + "(" + dubCount.ToString() + ")";
                    }
                    else
                    {
                        elementDublicate = true;
                    }
                    dubCount++;
                }
                // Without a stored identifier SaveList skips reloading a stored copy, so the
                // source list is not read back and merged into this object.
                tmpList.Identifier = string.Empty;
                tmpList.Modified = DateTime.Now;
                tmpList.ModifiedBy = User.LogName;

                // Printer entries still pointing at the source list's identifier are detached as
                // well, so they belong to the copy once it is saved.
                if (tmpList.Printers != null)
                {
                    foreach (FavoritePrinter favPrinter in tmpList.Printers)
                    {
                        favPrinter.ListIdentifier = string.Empty;
                    }
                }


                // Owner, validation and duplicate checks happen inside SaveList; a false result
                // leaves returnValue false with SaveList's error in _LastError.
                if (((IFavoriteListsOperations)this).SaveList(tmpList))
                {
                    // Written back only after a successful save, so a failed copy leaves the
                    // caller's name untouched.
                    CopyListName = tmpList.ItemName;

                    var logEntry = new LogEntry();
                    // The log records the base name and the final, possibly suffixed name.
                    logEntry.InitChangeLog(ChangeLogKeys.CopyFavoriteList, new string[] { tmpListName, tmpList.ItemName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logEntry);

                    returnValue = true;
                }


            }
            catch (Exception ex)
            {
                // Same handler in every method: message, stack trace and ErrorOccurred go into
                // _LastError, the exception is written to the error log, and the method falls
                // through to its failure return value.
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Deletes a stored list and logs the deletion under the list's ModifiedBy; the caller sets
        /// ModifiedBy before calling, as SaveChangedList does.
        /// </summary>
        bool IFavoriteListsOperations.DeleteList(FavoriteList FavoriteListObject)
        {
            bool returnValue = false;
            _LastError.Clear();
            try
            {
                // A list without an identifier was never stored, so it is reported as
                // ObjectNotFound without calling the data layer.
                if (string.IsNullOrEmpty(FavoriteListObject.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

                    return false;
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.DeleteFavoriteList(FavoriteListObject))
                {
                    var logEntry = new LogEntry();
                    // The logged user comes from the list object passed in, not from the data
                    // layer's copy.
                    logEntry.LoggedBy = FavoriteListObject.ModifiedBy;
                    logEntry.InitChangeLog(ChangeLogKeys.DeleteFavoriteList, new string[] { FavoriteListObject.ItemName });
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logEntry);

                    returnValue = true;
                }

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Removes one printer from every favorite list through a single data-layer call and
        /// returns its result; no change-log entry is written here.
        /// </summary>
        bool IFavoriteListsOperations.DeletePrinterInAllLists(string PrinterIdentifier)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.DeleteFavoritePrinterInAllLists(PrinterIdentifier);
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
        /// Serialises a user's lists to an indented XML string with a FavoriteLists root and a
        /// Version element, which is the layout ImportFromXml checks for; no lists or an error both
        /// yield an empty string.
        /// </summary>
        string IFavoriteListsOperations.GetExportXml(string UserID)
        {
            _LastError.Clear();
            try
            {
                List<FavoriteList> AllLists = ((IFavoriteListsOperations)this).GetAllList(UserID);
                // A null result from GetAllList means it failed and already recorded the error; an
                // empty list is not an error.
                if (AllLists == null || AllLists.Count == 0)
                {
                    return string.Empty;
                }

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                StringBuilder tmpStrBuilderSettings = new StringBuilder();
                // The writer fills the StringBuilder, which is read only after Flush and Close so
                // that all buffered output has reached it.
                XmlWriter Writer = XmlWriter.Create(tmpStrBuilderSettings, settings);

                Writer.WriteStartElement("FavoriteLists");
                // ImportFromXml rejects files whose Version text differs from the current config
                // version, so exports only load into the same version.
                Writer.WriteElementString("Version", _MasterClass.ConfigClass.CurrentVersion);
                foreach (FavoriteList List in AllLists)
                {
                    // Local-printer lists are machine specific and are left out of the export.
                    if (List.ListType != ListTypes.LocalList)
                    {
                        Writer.WriteStartElement("List");
                        Writer.WriteElementString("Identifier", List.Identifier);
                        Writer.WriteElementString("ListName", List.ItemName);
                        Writer.WriteElementString("Description", List.Description);
                        // Written as the numeric enum value, which Enum.TryParse in ImportFromXml
                        // accepts back.
                        Writer.WriteElementString("Type", List.ListType.ToString("d"));
                        Writer.WriteElementString("ActiveList", List.IsActive.ToString());
                        Writer.WriteElementString("OwnerID", List.ListOwnerID);
                        Writer.WriteElementString("Owner", List.ListOwnerDisplayname);
                        // Stored as a Windows file time in UTC ticks; ImportFromXml does not read
                        // it and stamps imported lists with the import time instead.
                        Writer.WriteElementString("Modified", List.Modified.ToFileTimeUtc().ToString());
                        Writer.WriteElementString("ModifiedBy", List.ModifiedBy);

                        // ListPrinter is written even for a list without printers, giving an empty
                        // container that the import's "ListPrinter/Printer" query simply finds
                        // nothing in.
                        Writer.WriteStartElement("ListPrinter");
                        if (List.Printers != null)
                        {
                            foreach (FavoritePrinter Printer in List.Printers)
                            {
                                // Entries without an identifier are skipped; the import matches
                                // printers by UNCPath against known printers.
                                if (!string.IsNullOrWhiteSpace(Printer.Identifier))
                                {
                                    Writer.WriteStartElement("Printer");
                                    Writer.WriteElementString("Identifier", Printer.Identifier);
                                    Writer.WriteElementString("BackendIdentifier", Printer.BackendIdentifier);
                                    Writer.WriteElementString("Name", Printer.ItemName);
                                    Writer.WriteElementString("UNCPath", Printer.UNCPath);
                                    Writer.WriteElementString("IsDefaultPrinter", Printer.IsDefaultPrinter.ToString());
                                    Writer.WriteElementString("PrintserverIdentifier", Printer.PrintserverIdentifier);
                                    Writer.WriteElementString("PrintserverName", Printer.PrintserverName);

                                    Writer.WriteEndElement();
                                }
                            }
                        }
                        Writer.WriteEndElement();
                        Writer.WriteEndElement();
                    }
                }
                // Closes the FavoriteLists root opened before the loop.
                Writer.WriteEndElement();
                Writer.Flush();
                Writer.Close();

                return tmpStrBuilderSettings.ToString();
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            // Reached only after an exception, making an error indistinguishable from "no lists"
            // except through GetLastError.
            return string.Empty;
        }
        /// <summary>
        /// Returns the user's first active list of type PrivateList, or null. Local-printer and
        /// other list types never count as active here.
        /// </summary>
        FavoriteList IFavoriteListsOperations.GetActiveList(string UserID)
        {
            try
            {
                // A null result means GetAllList failed; that error stays in _LastError and the
                // method returns null below.
                List<FavoriteList> AllLists = ((IFavoriteListsOperations)this).GetAllList(UserID);
                if (AllLists != null)
                {
                    return AllLists.FirstOrDefault(act => act.IsActive == true &&
                                                          act.ListType == ListTypes.PrivateList);
                }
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
        /// Loads all lists of one user; blank input is normalised to an empty string before it
        /// reaches the data layer, while "0" passes through unchanged.
        /// </summary>
        List<FavoriteList> IFavoriteListsOperations.GetAllList(string UserID)
        {
            List<FavoriteList> returnValue = null;
            try
            {
                if (string.IsNullOrWhiteSpace(UserID))
                {
                    UserID = string.Empty;
                }

                returnValue = _MasterClass.DataAccess.ExecuteDataOperation.GetAllFavoriteLists(UserID);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }

            return returnValue;
        }
        /// <summary>
        /// Resolves a login name and domain to a program user ID and delegates to the ID overload.
        /// </summary>
        List<FavoriteList> IFavoriteListsOperations.GetAllList(string UserName, string UserDomain)
        {
            List<FavoriteList> returnValue = null;
            _LastError.Clear();
            try
            {
                // Without a user name the ID stays "0" and is passed through as is; a blank ID
                // returned by GetProgramUserID becomes an empty string in the other overload.
                string UserID = "0";

                if (!string.IsNullOrWhiteSpace(UserName))
                {
                    UserID = _MasterClass.AutoConnectOperations.GetProgramUserID(UserName, UserDomain);
                }
                returnValue = ((IFavoriteListsOperations)this).GetAllList(UserID);

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Resolves the list assignments of one program user to full list objects.
        /// </summary>
        List<FavoriteList> IFavoriteListsOperations.GetAssignedLists(string UserIdentifier)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(UserIdentifier))
                {
                    // Blank identifier returns null without touching _LastError.
                    return null;
                }

                // The assignments arrive as base objects carrying only what is needed to look each
                // list up by its identifier.
                List<BaseObjectClass> AssignedLists = _MasterClass.DataAccess.ExecuteDataOperation.GetListAssignments(ItemTypes.ProgramUser, UserIdentifier);
                if (AssignedLists != null)
                {
                    List<FavoriteList> ReturnValue = new List<FavoriteList>();
                    FavoriteList tmpList;
                    foreach (BaseObjectClass tmpBaseObject in AssignedLists)
                    {
                        // Goes through the master's favorite-list operations; an assignment whose
                        // list cannot be loaded is skipped silently, so the result can be empty.
                        tmpList = _MasterClass.FavoriteListOperations.GetList(tmpBaseObject.Identifier);
                        if (tmpList != null)
                        {
                            // Each list is returned as a copy, so callers can change the results
                            // without affecting what GetList handed out.
                            ReturnValue.Add(tmpList.Copy());
                        }
                    }
                    return ReturnValue;
                }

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
        /// Returns all public lists straight from the data layer, or null after an error.
        /// </summary>
        List<FavoriteList> IFavoriteListsOperations.GetPublicLists()
        {
            List<FavoriteList> returnValue = null;
            _LastError.Clear();
            try
            {
                returnValue = _MasterClass.DataAccess.ExecuteDataOperation.GetAllPublicFavoriteLists();
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Loads the user's local-printer list; a blank user becomes "0", which differs from
        /// GetAllList, where blank becomes an empty string.
        /// </summary>
        FavoriteList IFavoriteListsOperations.GetListLocalPrinters(string UserIdentifier)
        {
            FavoriteList returnValue = null;

            try
            {
                if (string.IsNullOrWhiteSpace(UserIdentifier))
                {
                    UserIdentifier = "0";
                }
                returnValue = _MasterClass.DataAccess.ExecuteDataOperation.GetLocalPrintersFavoriteList(UserIdentifier);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Resolves a login name and domain to a program user ID and delegates to the ID overload,
        /// using "0" when no name is given.
        /// </summary>
        FavoriteList IFavoriteListsOperations.GetListLocalPrinters(string Username, string UserDomain)
        {
            FavoriteList returnValue = null;
            _LastError.Clear();
            try
            {
                string UserID = "0";

                if (!string.IsNullOrWhiteSpace(Username))
                {
                    UserID = _MasterClass.AutoConnectOperations.GetProgramUserID(Username, UserDomain);
                }
                returnValue = ((IFavoriteListsOperations)this).GetListLocalPrinters(UserID);

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the printers of a list; an unknown list gives null with ObjectNotFound, while a
        /// failed printer query returns the empty list created at the start, so GetLastError is
        /// needed to tell it from a list without printers.
        /// </summary>
        List<FavoritePrinter> IFavoriteListsOperations.GetListPrinters(string Identifier)
        {
            List<FavoritePrinter> returnValue = new List<FavoritePrinter>();
            try
            {
                FavoriteList tmpList = ((IFavoriteListsOperations)this).GetList(Identifier);

                if (tmpList == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

                    return null;
                }

                // The list is loaded first only to confirm it exists; its printers are then
                // queried separately by identifier.
                returnValue = _MasterClass.DataAccess.ExecuteDataOperation.GetPrintersFromFavoriteList(Identifier);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Plain lookup by identifier; an unknown identifier and a data-access error both yield
        /// null, and only the error sets _LastError.
        /// </summary>
        FavoriteList IFavoriteListsOperations.GetList(string Identifier)
        {
            FavoriteList returnValue = null;
            _LastError.Clear();
            try
            {
                returnValue = _MasterClass.DataAccess.ExecuteDataOperation.GetFavoriteList(Identifier);
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Looks up a list by its name within one user's lists. An unknown name sets
        /// ObjectNotFound and returns null.
        /// </summary>
        FavoriteList IFavoriteListsOperations.GetListByName(string ListName, string UserID)
        {
            _LastError.Clear();
            try
            {
                // The name lookup is scoped to one user, so the same name can belong to different
                // users.
                string ListIdentifier = _MasterClass.DataAccess.ExecuteDataOperation.GetListIdentifierByName(ListName, UserID);

                if (string.IsNullOrWhiteSpace(ListIdentifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                }
                else
                {
                    // GetList clears _LastError again and sets it anew only on its own failure.
                    return ((IFavoriteListsOperations)this).GetList(ListIdentifier);
                }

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
        /// Returns the shared result instance, not a snapshot, so it reflects whichever call ran
        /// last.
        /// </summary>
        FunctionResult IOperations.GetLastError()
        {
            return _LastError;
        }
        /// <summary>
        /// Merges lists from an export into the current user's lists: each List node becomes a new
        /// list or, with OverwriteLists, updates the existing list of the same name, and every list
        /// touched is then saved in one SaveAllList call.
        /// </summary>
        bool IFavoriteListsOperations.ImportFromXml(XmlDocument ImportData, bool OverwriteLists, ProgramUser CurrentUser)
        {
            _LastError.Clear();
            try
            {

                // The file must have a Version element anywhere in the tree matching the current
                // version and a FavoriteLists root element; anything else is NoValidImportFile.
                if (ImportData.SelectSingleNode("//Version") == null ||
                    ImportData.SelectSingleNode("//Version").InnerText != _MasterClass.ConfigClass.CurrentVersion ||
                    ImportData.DocumentElement.Name != "FavoriteLists")
                {
                    _LastError.Result = FunctionResults.NoValidImportFile;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoValidImportFile.ToString());

                    return false;
                }

                // Guard for files with nothing to import, reported as NoImportDataFound.
                if (ImportData.SelectNodes("//List") == null)
                {
                    _LastError.Result = FunctionResults.NoImportDataFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoImportDataFound.ToString());

                    return false;
                }

                // The user's existing lists serve both as the name-collision pool and as the set
                // later saved; newly imported lists are appended to it as the loop goes on.
                List<FavoriteList> tmpList = ((IFavoriteListsOperations)this).GetAllList(CurrentUser.UserID);
                // All known printers, used to resolve imported UNC paths; printers unknown here
                // are not imported.
                List<PrinterObject> tmpAllPrinter = _MasterClass.PrinterOperations.GetAllPrinter();

                // Reused for every List node; TryParse sets it on each call, so no value from a
                // previous node carries over.
                ListTypes tmpType = ListTypes.PrivateList;
                string tmpName;
                FavoriteList newList;
                bool tmpIsActive;
                FavoritePrinter tmpFavPrinter;
                PrinterObject tmpPrinter;
                bool tmpIsDefault;
                int maxDublicate;

                foreach (XmlNode ListNode in ImportData.SelectNodes("//List"))
                {
                    // If the type is missing or cannot be parsed, TryParse leaves the default
                    // value, which is not LocalList, so the list is still imported.
                    Enum.TryParse(ListNode.SelectSingleNode("Type").InnerText, out tmpType);

                    // Local lists are skipped on import, matching the export, which does not write
                    // them.
                    if (tmpType != ListTypes.LocalList)
                    {
                        // A List node without ListName, Description or ActiveList makes
                        // SelectSingleNode return null and the InnerText access throw, so the
                        // whole import ends in the catch block with nothing saved.
                        tmpName = ListNode.SelectSingleNode("ListName").InnerText;

                        newList = new FavoriteList();
                        newList.ItemName = tmpName;
                        newList.ListType = tmpType;
                        newList.TypeOfChange = ChangeTypes.IsNew;

                        // Name comparison ignores case, so "office" collides with an existing
                        // "Office".
                        if (tmpList.Exists(tmpItem => string.Compare(tmpItem.ItemName, tmpName, true) == 0))
                        {
                            if (OverwriteLists == true)
                            {
                                // In overwrite mode the existing object itself is edited, not a
                                // copy, so all later changes land directly in the list that is
                                // saved.
                                newList = tmpList.First(tmpItem => string.Compare(tmpItem.ItemName, tmpName, true) == 0);
                                newList.TypeOfChange = ChangeTypes.IsChanged;
                            }
                            else
                            {
                                // Without overwrite the name gets a counter suffix, checked
                                // against tmpList, which also holds lists imported earlier from
                                // the same file: importing "Office" twice gives "Office" then
                                // "Office(1)".
                                string newtmpName = tmpName;
                                maxDublicate = 1;
                                while (tmpList.Exists(tmpItem => string.Compare(tmpItem.ItemName, newtmpName, true) == 0))
                                {
                                    newtmpName = tmpName + "(" + maxDublicate.ToString() + ")";
                                    maxDublicate++;
                                }
                                newList.ItemName = newtmpName;
                            }

                        }

                        newList.Description = ListNode.SelectSingleNode("Description").InnerText;
                        // Imported lists always belong to the importing user, whatever OwnerID the
                        // file contains.
                        newList.ListOwnerID = CurrentUser.UserID;

                        // Unparseable or missing-text values leave tmpIsActive false.
                        bool.TryParse(ListNode.SelectSingleNode("ActiveList").InnerText, out tmpIsActive);

                        // Only one list should stay active. In overwrite mode all existing active
                        // flags are cleared even when the imported list is not active. Each
                        // cleared list is marked Update so it gets saved; lists imported earlier
                        // in this file stay New, so they are still inserted.
                        if (tmpIsActive == true || OverwriteLists == true)
                        {
                            // In overwrite mode newList is itself in tmpList, so it can be cleared
                            // here too before its own flag is set just below.
                            var tmpAllListsActive = tmpList.Where(act => act.IsActive == true).ToList();

                            if (tmpAllListsActive != null)
                            {
                                foreach (FavoriteList tmpActList in tmpAllListsActive)
                                {
                                    tmpActList.IsActive = false;
                                    if (tmpActList.TypeOfChange != ChangeTypes.IsNew)
                                    {
                                        tmpActList.TypeOfChange = ChangeTypes.IsChanged;
                                    }
                                }
                            }
                        }

                        newList.IsActive = tmpIsActive;
                        newList.Modified = DateTime.Now;
                        newList.ModifiedBy = CurrentUser.LogName;

                        // Each imported printer is matched by UNC path, first against the list's
                        // current printers, then against all known printers.
                        foreach (XmlNode printer in ListNode.SelectNodes("ListPrinter/Printer"))
                        {
                            // A new list starts without a printer collection; it is created on the
                            // first printer node.
                            if (newList.Printers == null)
                            {
                                newList.Printers = new List<FavoritePrinter>();
                            }
                            //found printer in list!!

                            tmpFavPrinter = newList.Printers.FirstOrDefault(pe => string.Compare(pe.UNCPath, printer.SelectSingleNode("UNCPath").InnerText, true) == 0);
                            // Matching ignores case; a hit with a stored identifier is a printer
                            // already present in this list, and marking it IsChanged keeps it from
                            // the removal pass at the end.
                            if (tmpFavPrinter != null && !string.IsNullOrWhiteSpace(tmpFavPrinter.Identifier))
                            {
                                tmpFavPrinter.TypeOfChange = ChangeTypes.IsChanged;

                                // Without overwrite an already present printer is left as it is
                                // and its default flag from the file is ignored.
                                if (OverwriteLists == false)
                                {
                                    continue; 
                                }
                            }
                            else
                            {
                                // A path not among the known printers is skipped, so only printers
                                // already registered can be imported into a list.
                                tmpPrinter = tmpAllPrinter.FirstOrDefault(fi => string.Compare(fi.UNCPath, printer.SelectSingleNode("UNCPath").InnerText, true) == 0);    
                                if (tmpPrinter == null || string.IsNullOrWhiteSpace(tmpPrinter.Identifier))
                                {
                                    continue;
                                }
                                else
                                {
                                    // Converts the registered printer into a favorite-list entry;
                                    // BackendIdentifier is set to "0" and the entry is marked for
                                    // insertion.
                                    tmpFavPrinter = tmpPrinter.CopyTo();
                                    tmpFavPrinter.BackendIdentifier = "0";
                                    tmpFavPrinter.TypeOfChange = ChangeTypes.IsNew;
                                }
                            }

                            //found printer - insert in newlist!
                            bool.TryParse(printer.SelectSingleNode("IsDefaultPrinter").InnerText, out tmpIsDefault);
                            // Only one default printer per list: setting a new default clears the
                            // flag on the others. Entries that are still new keep IsNew so they
                            // are inserted, not updated.
                            if ( tmpIsDefault == true)
                            {
                                foreach (FavoritePrinter del in newList.Printers.Where(sel => sel.IsDefaultPrinter == true))
                                {
                                    del.IsDefaultPrinter = false;
                                    if (del.TypeOfChange != ChangeTypes.IsNew)
                                    {
                                        del.TypeOfChange = ChangeTypes.IsChanged;
                                    }
                                }
                            }

                            // Applied to existing entries in place and to new ones before they are
                            // copied into the list.
                            tmpFavPrinter.IsDefaultPrinter = tmpIsDefault;
                            
                            // For an overwritten list this is its stored identifier; for a new
                            // list it is whatever the fresh object holds before saving.
                            tmpFavPrinter.ListIdentifier = newList.Identifier;


                            // Only new entries are added, as copies; existing ones were edited in
                            // place.
                            if (tmpFavPrinter.TypeOfChange == ChangeTypes.IsNew)
                            {
                                newList.Printers.Add(tmpFavPrinter.Copy());
                            }


                        }

                        // Overwrite removes stored printers the file did not mention: stored A, B,
                        // C with a file listing A and D leaves A changed, D new, and moves B and C
                        // to RemovedPrinters. A stored entry whose default flag was cleared above
                        // is IsChanged and therefore stays.
                        if (OverwriteLists == true)
                        {
                            if (newList.RemovedPrinters == null)
                            {
                                newList.RemovedPrinters = new List<FavoritePrinter>();
                            }
                            tmpFavPrinter = newList.Printers.FirstOrDefault(del => del.TypeOfChange == ChangeTypes.UnChanged);

                            // The pass runs only when the first untouched entry has a stored
                            // identifier.
                            if (tmpFavPrinter != null && !string.IsNullOrWhiteSpace(tmpFavPrinter.Identifier))
                            {
                                // Walks backwards so RemoveAt does not shift entries that have not
                                // been visited yet.
                                for (maxDublicate = newList.Printers.Count - 1; maxDublicate >= 0; maxDublicate--)
                                {
                                    if (newList.Printers[maxDublicate].TypeOfChange == ChangeTypes.UnChanged)
                                    {
                                        newList.RemovedPrinters.Add(newList.Printers[maxDublicate].Copy());
                                        newList.Printers.RemoveAt(maxDublicate);
                                    }
                                }
                            }
                        }

                        // Overwritten lists are already in tmpList by reference; only new ones are
                        // appended, as copies.
                        if (newList.TypeOfChange == ChangeTypes.IsNew)
                        {
                            tmpList.Add(newList.Copy());
                        }
                    }
                }

                // Lists the import did not touch keep UnChanged and are filtered out, so only new,
                // overwritten or deactivated lists are saved.
                return ((IFavoriteListsOperations)this).SaveAllList(tmpList.Where(sav => sav.TypeOfChange != ChangeTypes.UnChanged).ToList());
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
        /// Must run before any other member; every method reads the master object set here.
        /// </summary>
        void IOperations.Initialize(MasterFunctions MasterClass)
        {
            _MasterClass = MasterClass;
        }
        /// <summary>
        /// Answers whether some other list of the user already carries this name; the list named by
        /// Identifier does not count against itself. Errors return false with _LastError set.
        /// </summary>
        bool IFavoriteListsOperations.NameExists(string Identifier, string ListName, string UserID)
        {
            bool returnValue = false;
            _LastError.Clear();
            try
            {
                string tmpIdentifier = _MasterClass.DataAccess.ExecuteDataOperation.GetListIdentifierByName(ListName, UserID);

                if (string.IsNullOrWhiteSpace(tmpIdentifier))
                {
                    return false;
                }
                // Exact, case-sensitive comparison of identifiers: list "12" named "Office" gives
                // false for ("12", "Office") and true for ("", "Office").
                if (string.Compare(Identifier, tmpIdentifier) != 0)
                {
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Renames a stored list after checking the owner has no other list with that name, saves
        /// it straight through the data layer and logs old and new name.
        /// </summary>
        bool IFavoriteListsOperations.RenameList(string Identifier, string NewListName, ProgramUser User)
        {
            _LastError.Clear();
            try
            {
                FavoriteList tmpList = ((IFavoriteListsOperations)this).GetList(Identifier);

                if (tmpList == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());

                    return false;
                }
                // Passing the list's own identifier lets a rename to its current name through.
                if (((IFavoriteListsOperations)this).NameExists(tmpList.Identifier, NewListName, tmpList.ListOwnerID))
                {
                    _LastError.Result = FunctionResults.ObjectNameExists;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNameExists.ToString()), NewListName);

                    return false;
                }

                string tmpListName = tmpList.ItemName;

                tmpList.ItemName = NewListName;
                tmpList.Modified = DateTime.Now;
                tmpList.ModifiedBy = User.LogName;

                // Saves directly rather than through SaveList, so IsValid, owner defaulting and
                // deleted-printer removal are not applied here.
                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveFavoriteList(tmpList))
                {
                    var logEntry = new LogEntry();
                    // The old name was captured before ItemName was overwritten, so the log shows
                    // both names.
                    logEntry.InitChangeLog(ChangeLogKeys.RenameFavoriteList, new string[] { tmpListName, NewListName });
                    logEntry.LoggedBy = tmpList.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logEntry);

                    return true;
                }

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
        /// Saves a batch of lists in one data-layer call, then writes one change-log entry per
        /// list; unlike SaveList it runs no validation or duplicate-name check.
        /// </summary>
        bool IFavoriteListsOperations.SaveAllList(List<FavoriteList> AllList)
        {
            bool returnValue = false;
            _LastError.Clear();

            try
            {
                // Fetched once and used for every list without an owner.
                string tmpCurrentUserID = _MasterClass.AutoConnectOperations.GetCurrentProgramUserID();

                foreach (FavoriteList tmpFavorite in AllList)
                {
                    // Blank and "0" both count as no owner.
                    if (string.IsNullOrWhiteSpace(tmpFavorite.ListOwnerID) || tmpFavorite.ListOwnerID == "0")
                    {
                        tmpFavorite.ListOwnerID = tmpCurrentUserID;
                    }
                    if (tmpFavorite.Printers != null)
                    {
                        // Printers marked deleted are dropped before saving; walking backwards
                        // keeps RemoveAt from skipping the entry after a removed one.
                        for (int i = tmpFavorite.Printers.Count - 1; i >= 0; i--)
                        {
                            if (tmpFavorite.Printers[i].TypeOfChange == ChangeTypes.IsDeleted)
                            {
                                tmpFavorite.Printers.RemoveAt(i);
                            }
                        }
                    }
                }


                // Log entries are written only when the whole batch saved; a failure returns false
                // and logs nothing.
                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveAllFavoriteList(AllList))
                {
                    foreach (FavoriteList tmpFavorite in AllList)
                    {
                        // A list left UnChanged asks GetChangeType for its state; if that still
                        // reports UnChanged, no entry is written.
                        if (tmpFavorite.TypeOfChange == ChangeTypes.UnChanged)
                        {
                            tmpFavorite.TypeOfChange = tmpFavorite.GetChangeType();
                        }
                        ChangeLogKeys tmpLogType;
                        string[] tmpLogConst;

                        // New lists log a create entry, renamed ones the old SavedName and new
                        // name, and every other state, such as changed, moved or deleted, a
                        // generic change entry.
                        switch (tmpFavorite.TypeOfChange)
                        {
                            case ChangeTypes.IsNew:
                                tmpLogType = ChangeLogKeys.CreateFavoriteList;
                                tmpLogConst = new string[] { tmpFavorite.ItemName };
                                break;
                            case ChangeTypes.IsRenamed:
                                tmpLogType = ChangeLogKeys.RenameFavoriteList;
                                tmpLogConst = new string[] { tmpFavorite.SavedName, tmpFavorite.ItemName };
                                break;
                            case ChangeTypes.UnChanged:
                                continue;

                            default:
                                tmpLogType = ChangeLogKeys.ChangeFavoriteList;
                                tmpLogConst = new string[] { tmpFavorite.ItemName };
                                break;
                        }
                        LogEntry tmpEntry = new LogEntry();
                        tmpEntry.InitChangeLog(tmpLogType, tmpLogConst);
                        tmpEntry.LoggedBy = tmpFavorite.ModifiedBy;
                        _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(tmpEntry);
                    }

                    returnValue = true;
                }

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Saves the public lists in one data-layer call with no owner handling or change-log
        /// entries.
        /// </summary>
        bool IFavoriteListsOperations.SaveAllPublicLists(List<FavoriteList> Lists)
        {
            _LastError.Clear();
            try
            {
                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveAllPublicFavoriteList(Lists))
                {
                    return true;
                }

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
        /// Applies a batch of edited lists one by one: new, moved, changed and renamed lists go
        /// through SaveList, deleted ones through DeleteList, and other states are skipped.
        /// </summary>
        bool IFavoriteListsOperations.SaveChangedList(List<FavoriteList> ChangedList, ProgramUser CurrentUser)
        {
            bool returnValue = false;
            _LastError.Clear();
            try
            {
                // An empty or missing batch counts as success.
                if (ChangedList == null || ChangedList.Count == 0)
                {
                    return true;
                }
                foreach (FavoriteList tmpItem in ChangedList)
                {
                    // Every item, deleted ones included, is stamped with the current user first,
                    // so DeleteList logs the deletion under that user.
                    tmpItem.ListOwnerID = CurrentUser.UserID;
                    tmpItem.ModifiedBy = CurrentUser.LogName;

                    switch (tmpItem.TypeOfChange)
                    {
                        case ChangeTypes.IsNew:
                        case ChangeTypes.IsMoved:
                        case ChangeTypes.IsChanged:
                        case ChangeTypes.IsRenamed:
                            if (((IFavoriteListsOperations)this).SaveList(tmpItem) == false)
                            {
                                // Stops at the first failure and returns false; items handled
                                // before it stay saved or deleted, and _LastError holds the
                                // failing call's error.
                                return returnValue;
                            }
                            break;
                        case ChangeTypes.IsDeleted:
                            if (((IFavoriteListsOperations)this).DeleteList(tmpItem) == false)
                            {
                                return returnValue;
                            }
                            break;
                        default:
                            break;
                    }
                }
                returnValue = true;
            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Saves one list: reloads the stored copy for existing lists, validates, defaults the
        /// owner, rejects duplicate names for that owner, drops deleted printers, saves and writes
        /// a change-log entry.
        /// </summary>
        bool IFavoriteListsOperations.SaveList(FavoriteList FavoriteListObject)
        {
            bool returnValue = false;
            _LastError.Clear();
            try
            {


                // An identifier that is blank or "0" marks a list not yet stored, so there is
                // nothing to reload.
                if (string.IsNullOrWhiteSpace(FavoriteListObject.Identifier) == false && FavoriteListObject.Identifier != "0")
                {
                    FavoriteList tmpLoad = ((IFavoriteListsOperations)this).GetList(FavoriteListObject.Identifier);

                    if (tmpLoad == null)
                    {
                        _LastError.Result = FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                        return false;
                    }

                    // Runs before IsValid, so validation sees the object as it is after this call.
                    FavoriteListObject.FillEmptyProperties(tmpLoad);
                }

                if (FavoriteListObject.IsValid() == false)
                {
                    _LastError.Result = FunctionResults.ObjectNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.FavoriteList.ToString()));
                    return false;
                }

                // Owner defaulting happens before the name check so that duplicates are searched
                // among the correct user's lists.
                if (string.IsNullOrWhiteSpace(FavoriteListObject.ListOwnerID) || FavoriteListObject.ListOwnerID == "0")
                {
                    FavoriteListObject.ListOwnerID = _MasterClass.AutoConnectOperations.GetCurrentProgramUserID();
                }

                // The list's own identifier is passed so that re-saving a list under its current
                // name passes.
                if (((IFavoriteListsOperations)this).NameExists(FavoriteListObject.Identifier, FavoriteListObject.ItemName, FavoriteListObject.ListOwnerID))
                {
                    _LastError.Result = FunctionResults.ObjectNameExists;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNameExists.ToString()), FavoriteListObject.ItemName);

                    return false;
                }

                // Deleted printers are removed from the caller's object itself, backwards so
                // RemoveAt does not skip entries.
                if (FavoriteListObject.Printers != null)
                {
                    for (int i = FavoriteListObject.Printers.Count - 1; i >= 0; i--)
                    {
                        if (FavoriteListObject.Printers[i].TypeOfChange == ChangeTypes.IsDeleted)
                        {
                            FavoriteListObject.Printers.RemoveAt(i);
                        }
                    }
                }


                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveFavoriteList(FavoriteListObject))
                {
                    // Unlike SaveAllList, an UnChanged state is not skipped: if GetChangeType
                    // still reports UnChanged, the default branch logs a change entry.
                    if (FavoriteListObject.TypeOfChange == ChangeTypes.UnChanged)
                    {
                        FavoriteListObject.TypeOfChange = FavoriteListObject.GetChangeType();
                    }
                    ChangeLogKeys tmpLogType;
                    string[] tmpLogConst;

                    switch (FavoriteListObject.TypeOfChange)
                    {
                        case ChangeTypes.IsNew:
                            tmpLogType = ChangeLogKeys.CreateFavoriteList;
                            tmpLogConst = new string[] { FavoriteListObject.ItemName };
                            break;
                        case ChangeTypes.IsRenamed:
                            tmpLogType = ChangeLogKeys.RenameFavoriteList;
                            tmpLogConst = new string[] { FavoriteListObject.SavedName, FavoriteListObject.ItemName };
                            break;
                        default:
                            tmpLogType = ChangeLogKeys.ChangeFavoriteList;
                            tmpLogConst = new string[] { FavoriteListObject.ItemName };
                            break;

                    }
                    LogEntry tmpEntry = new LogEntry();
                    tmpEntry.InitChangeLog(tmpLogType, tmpLogConst);
                    tmpEntry.LoggedBy = FavoriteListObject.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(tmpEntry);

                    returnValue = true;
                }

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return returnValue;
        }

        bool IFavoriteListsOperations.SaveListLocalPrinter(ProgramUser CurrentUser, List<PrinterObject> LocalPrinter, string ComputerName)
        {
            bool bReturn = false;
            try
            {
                // A missing user becomes an empty user with ID "0", so the local list is looked up
                // and created under that ID.
                if (CurrentUser == null)
                {
                    CurrentUser = new ProgramUser();
                }
                if (string.IsNullOrWhiteSpace(CurrentUser.UserID))
                {
                    CurrentUser.UserID = "0";
                }

                // The loop edits the caller's printer objects, clearing PrintserverIdentifier and
                // filling a missing UNC path.
                foreach (PrinterObject curPrinter in LocalPrinter)
                {
                    // Every local printer starts as IsNew. The matching loop below resets found
                    // printers to UnChanged or IsChanged, so whatever is still IsNew afterwards must be
                    // created.
                    curPrinter.TypeOfChange = ChangeTypes.IsNew;
                    curPrinter.PrintserverIdentifier = string.Empty;

                    // A path is built from computer and printer name: "PC01" and "HP4000" give
                    // \\PC01\HP4000.
                    if (string.IsNullOrWhiteSpace(curPrinter.UNCPath))
                    {
                        curPrinter.UNCPath = @"\\" + ComputerName + @"\" + curPrinter.ItemName;
                    }
                }

                // Local list of this user; blank identifier means none exists yet.
                FavoriteList LocalPrintList = _MasterClass.DataAccess.ExecuteDataOperation.GetLocalPrintersFavoriteList(CurrentUser.UserID);

                if (LocalPrintList == null || string.IsNullOrWhiteSpace(LocalPrintList.Identifier))
                {
                    LocalPrintList = new FavoriteList();
                    LocalPrintList.ListType = ListTypes.LocalList;
                    LocalPrintList.ItemName = "@LOCAL@";
                    LocalPrintList.ListOwnerID = CurrentUser.UserID;
                    LocalPrintList.TypeOfChange = ChangeTypes.IsNew;

                    // The list is created straight through the data layer and read back, since
                    // only the stored copy carries the identifier needed for the printer entries.
                    if (_MasterClass.DataAccess.ExecuteDataOperation.SaveFavoriteList(LocalPrintList))
                    {
                        LocalPrintList = _MasterClass.DataAccess.ExecuteDataOperation.GetLocalPrintersFavoriteList(CurrentUser.UserID);
                    }
                    else
                    {
                        return false;
                    }
                }

                bool FavListChanged = false;
                List<FavoritePrinter> SavePrinter = new List<FavoritePrinter>();
                FavoritePrinter tmpNewPrinter;

                if (LocalPrintList.RemovedPrinters == null)
                {
                    LocalPrintList.RemovedPrinters = new List<FavoritePrinter>();
                }

                // Each stored entry is compared with every local printer; a stored entry that
                // matches several local printers is added once per match.
                foreach (FavoritePrinter tmpFavPrinter in LocalPrintList.Printers)
                {
                    bool PrinterFnd = false;
                    foreach (PrinterObject searchLocp in LocalPrinter)
                    {
                        // Matching needs the same printer name and driver name, both compared
                        // case-sensitively.
                        if (string.Compare(tmpFavPrinter.ItemName, searchLocp.ItemName) == 0 &&
                            string.Compare(tmpFavPrinter.Driver.DriverName, searchLocp.Driver.DriverName) == 0)
                        {
                            // Same default flag means nothing to update: the local printer is
                            // marked UnChanged and the stored entry is kept as it is.
                            if (searchLocp.IsDefaultPrinter == tmpFavPrinter.IsDefaultPrinter)
                            {
                                searchLocp.TypeOfChange = ChangeTypes.UnChanged;
                                SavePrinter.Add(tmpFavPrinter.Copy());
                            }
                            else
                            {
                                // Only the default flag differs, so the stored entry is kept with
                                // the local flag and the list is marked as changed.
                                tmpNewPrinter = tmpFavPrinter.Copy();
                                tmpNewPrinter.IsDefaultPrinter = searchLocp.IsDefaultPrinter;

                                searchLocp.TypeOfChange = ChangeTypes.IsChanged;
                                SavePrinter.Add(tmpNewPrinter.Copy());
                                FavListChanged = true;
                            }
                            PrinterFnd = true;
                        }
                    }
                    // A stored entry with no matching local printer goes to RemovedPrinters and is
                    // not carried into the new printer set.
                    if (PrinterFnd == false)
                    {
                        LocalPrintList.RemovedPrinters.Add(tmpFavPrinter.Copy());
                    }
                }

                // Local printers still marked IsNew matched no stored entry and must be registered
                // before they can join the list.
                foreach (PrinterObject LocPrinter in LocalPrinter)
                {
                    if (LocPrinter.TypeOfChange == ChangeTypes.IsNew)
                    {
                        if (string.IsNullOrWhiteSpace(LocPrinter.ModifiedBy))
                        {
                            LocPrinter.ModifiedBy = CurrentUser.LogName;
                        }
                        // A copy is saved, so the caller's object is not changed by the save.
                        PrinterObject tmpPrint = LocPrinter.Copy();
                        if (_MasterClass.PrinterOperations.SaveLocalPrinter(tmpPrint) == true)
                        {
                            // The default flag is captured first because the object reloaded next
                            // replaces tmpPrint.
                            bool SavedPrinterDefault = tmpPrint.IsDefaultPrinter;
                            // Reloaded by name and UNC path to obtain the stored identifier; if it
                            // cannot be found, the printer stays out of the list.
                            tmpPrint = _MasterClass.PrinterOperations.GetPrinterByUNCPath(tmpPrint.ItemName, tmpPrint.UNCPath);

                            if (tmpPrint != null)
                            {
                                tmpNewPrinter = tmpPrint.CopyTo();
                                tmpNewPrinter.IsDefaultPrinter = SavedPrinterDefault;
                                tmpNewPrinter.ListIdentifier = LocalPrintList.Identifier;
                                tmpNewPrinter.BackendIdentifier = "0";

                                SavePrinter.Add(tmpNewPrinter.Copy());
                                FavListChanged = true;
                            }
                        }
                    }
                }

                // Saves only when a flag changed, a printer was added or one was removed; the
                // collected set replaces the list's printers wholesale.
                if (FavListChanged == true || LocalPrintList.RemovedPrinters.Count > 0)
                {
                    LocalPrintList.Printers = SavePrinter;

                    LocalPrintList.ModifiedBy = CurrentUser.LogName;
                    // SaveList reloads the stored copy by identifier, checks the list and writes
                    // the change-log entry.
                    bReturn = ((IFavoriteListsOperations)this).SaveList(LocalPrintList);
                }
                else
                {
                    // Nothing differs from the stored list, so nothing is written and the sync
                    // reports success.
                    bReturn = true;
                }

            }
            catch (Exception ex)
            {
                _LastError.ErrorMessage = ex.Message;
                _LastError.ErrorStackTrace = ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;

                _MasterClass.WriteErrorLog(ex);
            }
            return bReturn;
        }
    }
}
