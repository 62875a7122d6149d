/*
 * Runs the auto-connect operations over the data-access layer of a shared master object:
 * computers, departments, program users, their favorite-list assignments, temporary user items,
 * and the set of printers a user gets at log-on. Most members clear the shared _LastError on entry
 * and check their arguments where they need to. They then pass the work to
 * _MasterClass.DataAccess.ExecuteDataOperation. On an exception they record it, log it and return
 * false, null or zero. Members call one another through the interface, and each nested call clears
 * and rewrites _LastError, so after a composite call it holds only what the last step left.
 * Initialize must set the master object before anything else runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalteRix.LMP.API.Interfaces;

namespace JalteRix.LMP.API.Objects
{
    /// <summary>
    /// Implementation of the AutoConnect Interface. (Implements <see cref="JalteRix.LMP.API.Interfaces.IAutoConnectOperations"/>)
    /// </summary>
    internal class AutoConnectFunctions : JalteRix.LMP.API.Interfaces.IAutoConnectOperations, JalteRix.LMP.API.Interfaces.IOperations
    {
        #region - - - public functions - - -
        /// <summary>
        /// Gives the error state of the most recent call on this instance. Each operation clears it
        /// on entry and nested operations clear it again, so read it straight after the call you
        /// care about.
        /// </summary>
        JalteRix.LMP.Common.FunctionResult JalteRix.LMP.API.Interfaces.IOperations.GetLastError()
        {
            return _LastError;
        }

        /// <summary>
        /// Stores the master object through the explicit interface property. Every other member
        /// reads _MasterClass, including the catch blocks that call WriteErrorLog, so this has to
        /// run before any operation is used.
        /// </summary>
        void JalteRix.LMP.API.Interfaces.IOperations.Initialize(MasterFunctions MasterClass)
        {
            ((JalteRix.LMP.API.Interfaces.IOperations)this).MasterClass = MasterClass;
        }

        /// <summary>
        /// Removes the link between one favorite list and one object of the given type. ObjectType
        /// is only passed through and used to name the object in the error text. The boolean result
        /// comes straight from the data layer.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteListAssignment(string ListID, JalteRix.LMP.Common.ItemTypes ObjectType, string ObjectID)
        {
            _LastError.Clear();
            try
            {
                // String.IsNullOrEmpty rejects null and "" but lets whitespace-only IDs through to
                // the data layer. On rejection no data call is made and the message is the
                // localized ParameterNotValid text, formatted with the localized type name.
                if (string.IsNullOrEmpty(ObjectID) || string.IsNullOrEmpty(ListID))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ObjectType.ToString()));
                    return false;
                }

                return _MasterClass.DataAccess.ExecuteDataOperation.DeleteListAssignment(ListID, ObjectType, ObjectID);
            }
            catch (Exception errExp)
            {
                // This is the error handling every member in this class repeats. The exception's
                // message and stack trace go into _LastError with ErrorOccurred, the exception
                // goes to the master's error log, and control falls through to the method's
                // default return value.
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Builds the ordered printer set for one user on one computer. Sources are read in a fixed
        /// order: the user's active favorites list, then the user's assigned lists by name, then
        /// the computer's assigned lists by name, then the department printers. One counter i runs
        /// across all four sources, so every key is unique. The source matching the
        /// AutoLogOnHighestPriority setting gets 1000000 added to its keys, and since SortedList sorts
        /// ascending, those printers come after all the others. For example, with Local chosen and
        /// two favorites plus one user-list printer, the keys are 1000001, 1000002 and 3, and the
        /// user-list printer comes first. The offset only keeps that split while fewer than 1000000
        /// printers are added.
        /// </summary>
        SortedList<int, JalteRix.LMP.Classes.PrinterObject> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetAssignedPrinters(string UserName, string UserDomain, List<JalteRix.LMP.Classes.ADGroup> ADGroups, string Computername)
        {
            // Every helper called below clears _LastError again. On a normal return it holds only
            // what the final GetPrinters4DepartmentUser call left, and errors from earlier lookups
            // are no longer visible to the caller.
            _LastError.Clear();
            try
            {
                var canPrintCheck = false;
                // The counter starts at 1, so plain keys run 1, 2, 3… and keys of the priority
                // source run 1000001, 1000002… in the order the printers were added.
                var i = 1;
                List<string> canPrintPrinters = null;
                SortedList<int, JalteRix.LMP.Classes.PrinterObject> results = new SortedList<int, JalteRix.LMP.Classes.PrinterObject>();
                // The two-argument overload creates the user when it is unknown, so resolving
                // printers can register a new program user with a private favorite list. If
                // creation is blocked by the license check or fails, the lookup returns null. That
                // null is reported here as ParameterNotValid, which replaces the more specific
                // error.
                var user = ((Interfaces.IAutoConnectOperations)this).GetProgramUser(UserName, UserDomain);
                if (user == null)
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ProgramUser.ToString()));
                    return null;
                }

                var Settings = _MasterClass.GeneralOperations.GetSettings(user.UserID);
                // PrivateList is used when the user has no AutoLogOnHighestPriority setting.
                Common.AutoLogonCategories desiredCategories = Common.AutoLogonCategories.PrivateList;

                if (Settings.ContainsKey(JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AutoLogOnHighestPriority))
                {
                    // The stored integer is cast to AutoLogonCategories without a range check. A
                    // value that matches none of the four categories tested below leaves indexAdd
                    // at 0 for every source, so all printers simply keep the counter order.
                    desiredCategories = (Common.AutoLogonCategories)Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.AutoLogOnHighestPriority].GetInt32Value();
                }

                if (Settings.ContainsKey(JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.CheckCanPrintPrinters))
                {
                    // The can-print filter is off unless the user has this setting stored as true.
                    // With it off, canPrintPrinters stays null and is never read, because every
                    // filter test short-circuits on canPrintCheck == false.
                    canPrintCheck = Settings[JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.CheckCanPrintPrinters].GetBooleanValue();
                }

                if (canPrintCheck)
                {
                    // The per-user permission list is used first. Only a null or empty result
                    // falls back to the group-based list, so a user with even one printer
                    // permitted directly never gets the group permissions added.
                    canPrintPrinters = ((Interfaces.IAutoConnectOperations)this).GetPrinterIDsCanPrint4User(UserDomain, UserName);
                    if (canPrintPrinters == null || canPrintPrinters.Count == 0)
                        canPrintPrinters = ((Interfaces.IAutoConnectOperations)this).GetPrinterIDsCanPrint4Groups(ADGroups, user);
                    // Each called method clears _LastError first, so this only sees an error
                    // raised by the last lookup. A null result with no message permits no printer.
                    if (canPrintPrinters == null && !string.IsNullOrWhiteSpace(_LastError.ErrorMessage))
                        return null;
                    // An empty list makes every Contains test below fail, so with the check on and
                    // no permissions at all, the method returns an empty SortedList rather than
                    // null.
                    if (canPrintPrinters == null)
                        canPrintPrinters = new List<string>();
                }

                // indexAdd is reset before each source and raised only for the source that matches
                // the chosen category, so at most one source is shifted past 1000000.
                int indexAdd = 0;
                if (desiredCategories == Common.AutoLogonCategories.PrivateList)
                    indexAdd = 1000000;
                {
                    // Favorites are added without the duplicate check the later sources use, so a
                    // printer that appears twice in the active list gets two keys. Favorites also
                    // keep their stored IsDefaultPrinter flag whichever category is chosen.
                    var activelist = _MasterClass.FavoriteListOperations.GetActiveList(user.UserID);
                    if (activelist != null && activelist.Printers != null)
                    {
                        foreach (var activeprinter in activelist.Printers)
                        {
                            if (canPrintCheck == false || canPrintPrinters.Contains(activeprinter.Identifier))
                            {
                                // IsLocal is set on the object taken from the list before Copy()
                                // is called, so the stored result carries false. The object held
                                // by the list is changed as well.
                                activeprinter.IsLocal = false;
                                results.Add(indexAdd + i, activeprinter.Copy());
                                i++;
                            }
                        }
                    }
                }
                indexAdd = 0;
                if (desiredCategories == Common.AutoLogonCategories.ProgramUser)
                    indexAdd = 1000000;
                if (user.AssignedLists != null)
                {
                    // Lists are taken in ItemName order, so for the same assignments the keys, and
                    // therefore the final order within this source, come out the same on every
                    // call.
                    foreach (var vList in user.AssignedLists.OrderBy(ord => ord.ItemName))
                    {
                        var printers = _MasterClass.FavoriteListOperations.GetListPrinters(vList.Identifier);
                        if (printers != null)
                        {
                            foreach (var printer in printers)
                            {
                                if (canPrintCheck == false || canPrintPrinters.Contains(printer.Identifier))
                                {
                                    printer.IsLocal = false;

                                    // This is a linear scan over everything collected so far, so
                                    // the cost grows with the square of the printer count. A
                                    // printer already added by an earlier source is skipped, which
                                    // means the first source naming a printer fixes its key and
                                    // position.
                                    var checkres = results.Values.FirstOrDefault(pri => pri.Identifier == printer.Identifier);
                                    if (checkres == null)
                                    {
                                        // Only the priority source keeps the stored
                                        // IsDefaultPrinter flag and every other non-favorite
                                        // source clears it. Favorites keep theirs too. So a
                                        // default printer can come only from the favorites or from
                                        // the chosen category. The flag is set before Copy() so
                                        // the copy carries it.
                                        if (indexAdd == 0)
                                            printer.IsDefaultPrinter = false;
                                        results.Add(indexAdd + i, printer.Copy());
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                }

                indexAdd = 0;
                if (desiredCategories == Common.AutoLogonCategories.Computer)
                    indexAdd = 1000000;
                // Computername is tried as an FQDN first, and a result with a blank Identifier
                // counts as not found, so the NetBIOS lookup gets a turn. Both lookups return null
                // for a blank name, so an empty Computername just skips the computer source.
                var computer = ((IAutoConnectOperations)this).GetComputerByFQDN(Computername);
                if (computer == null || string.IsNullOrWhiteSpace(computer.Identifier))
                    computer = ((IAutoConnectOperations)this).GetComputerByNetbiosName(Computername);
                if (computer != null)
                {
                    // Assignments are read under ACComputer, the same type that SaveComputer and
                    // DeleteComputer write and delete.
                    var lCompAssignLists = ((IAutoConnectOperations)this).GetListAssignments(Common.ItemTypes.ACComputer, computer.Identifier);
                    if (lCompAssignLists != null)
                    {
                        foreach (var vList in lCompAssignLists.OrderBy(ord => ord.ItemName))
                        {
                            var printers = _MasterClass.FavoriteListOperations.GetListPrinters(vList.Identifier);
                            if (printers != null)
                            {
                                foreach (var printer in printers)
                                {
                                    if (canPrintCheck == false || canPrintPrinters.Contains(printer.Identifier))
                                    {
                                        printer.IsLocal = false;
                                        var checkres = results.Values.FirstOrDefault(pri => pri.Identifier == printer.Identifier);
                                        if (checkres == null)
                                        {
                                            if (indexAdd == 0)
                                                printer.IsDefaultPrinter = false;
                                            results.Add(indexAdd + i, printer.Copy());
                                            i++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                indexAdd = 0;
                if (desiredCategories == Common.AutoLogonCategories.Departments)
                    indexAdd = 1000000;
                // Department printers come from the data layer by the caller's AD groups and the
                // user ID. They follow the same filter, duplicate and default rules as the list
                // sources above.
                var printersComp = ((IAutoConnectOperations)this).GetPrinters4DepartmentUser(ADGroups, user.UserID);
                if (printersComp != null)
                {
                    foreach (var printer in printersComp)
                    {
                        if (canPrintCheck == false || canPrintPrinters.Contains(printer.Identifier))
                        {
                            printer.IsLocal = false;

                            var checkres = results.Values.FirstOrDefault(pri => pri.Identifier == printer.Identifier);
                            if (checkres == null)
                            {
                                if (indexAdd == 0)
                                    printer.IsDefaultPrinter = false;
                                results.Add(indexAdd + i, printer.Copy());
                                i++;
                            }
                        }
                    }
                }

                // The result is returned even when some lookups failed on the way. A source whose
                // lookup returned null adds nothing, and no error from it is kept.
                return results;

            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return null;
        }

        /// <summary>
        /// Returns a list in every path: empty for an empty ObjectID, when the data layer returns
        /// null, when it throws NotImplementedException, or when it throws anything else. Callers
        /// can iterate without a null check, but need GetLastError to tell a failure from no
        /// assignments.
        /// </summary>
        List<JalteRix.LMP.Classes.BaseObjectClass> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetListAssignments(JalteRix.LMP.Common.ItemTypes ObjectType, string ObjectID)
        {
            List<JalteRix.LMP.Classes.BaseObjectClass> ret = new List<Classes.BaseObjectClass>();
            _LastError.Clear();
            try
            {
                if (string.IsNullOrEmpty(ObjectID))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ObjectType.ToString()));
                    return ret;
                }

                // A NotImplementedException is swallowed without setting _LastError, so a data
                // layer without assignment support looks the same as one where the object has no
                // assignments.
                try
                {
                    ret = _MasterClass.DataAccess.ExecuteDataOperation.GetListAssignments(ObjectType, ObjectID);
                    if (ret == null)
                        ret = new List<Classes.BaseObjectClass>();
                }
                catch (NotImplementedException)
                {
                }
                return ret;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return ret;
        }

        /// <summary>
        /// Creates or updates the link between a list and an object. Both IDs are required in the
        /// same way as in DeleteListAssignment. Modifier is passed to the data layer unchecked.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveListAssignment(string ListID, JalteRix.LMP.Common.ItemTypes ObjectType, string ObjectID, string Modifier)
        {
            _LastError.Clear();
            try
            {
                if (string.IsNullOrEmpty(ObjectID) || string.IsNullOrEmpty(ListID))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ObjectType.ToString()));
                    return false;
                }

                return _MasterClass.DataAccess.ExecuteDataOperation.SaveListAssignment(ListID, ObjectType, ObjectID, Modifier);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Removes every assignment link one by one, ignoring each result, then deletes the
        /// computer record. The change log gets the computer's ItemName and ModifiedBy only when
        /// the record delete succeeds. On a false return, _LastError holds whatever the last
        /// DeleteListAssignment left.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteComputer(JalteRix.LMP.Classes.Computer Machine)
        {
            _LastError.Clear();
            try
            {
                if (Machine == null || string.IsNullOrEmpty(Machine.Identifier))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ACComputer.ToString()));
                    return false;
                }
                // AssignedLists has to be non-null. A null list throws here, before anything is
                // deleted, and the call ends as ErrorOccurred.
                foreach (var assignlist in Machine.AssignedLists)
                {
                    ((IAutoConnectOperations)this).DeleteListAssignment(assignlist.Identifier, Common.ItemTypes.ACComputer, Machine.Identifier);
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.DeleteComputer(Machine))
                {
                    JalteRix.LMP.Classes.LogEntry logger = new Classes.LogEntry();
                    logger.InitChangeLog(Common.ChangeLogKeys.DeleteComputer, new string[] { Machine.ItemName });
                    logger.LoggedBy = Machine.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logger);
                    return true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// True only when a computer is found by FQDN, or else by NetBIOS name, and its Identifier
        /// differs from the given one under the case-sensitive String.Compare. For example, a name
        /// stored under "A" checked with Identifier "B" gives true, and checked with "A" gives
        /// false. No match, or an exception, gives false.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.ComputerNameExists(string Identifier, string FQDN, string NetbiosName)
        {
            bool exists = false;
            _LastError.Clear();
            try
            {
                var checkit = ((IAutoConnectOperations)this).GetComputerByName(FQDN, NetbiosName);
                if (checkit == null)
                    return false;
                if (String.Compare(Identifier, checkit.Identifier) != 0)
                    exists = true;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return exists;
        }

        /// <summary>
        /// With AllData the method runs one GetListAssignments query per computer and puts the
        /// result into AssignedLists. Without it, AssignedLists is left as the data layer returned
        /// it. Returns null on an exception.
        /// </summary>
        List<JalteRix.LMP.Classes.Computer> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetAllComputers(bool AllData)
        {
            _LastError.Clear();
            try
            {
                var ret = _MasterClass.DataAccess.ExecuteDataOperation.GetAllComputers();
                if (ret != null)
                {
                    if (AllData)
                    {
                        foreach (Classes.Computer comp in ret)
                        {
                            comp.AssignedLists = ((IAutoConnectOperations)this).GetListAssignments(Common.ItemTypes.ACComputer, comp.Identifier);
                        }
                    }
                }

                return ret;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// Loads every computer together with its assignments and then matches the Identifier
        /// case-insensitively, so its cost grows with the number of computers. ObjectNotFound is set
        /// only when the list loaded but had no match.
        /// </summary>
        JalteRix.LMP.Classes.Computer JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetComputer(string ComputerID)
        {
            _LastError.Clear();
            try
            {
                // GetAllComputers(true) also clears _LastError and runs an assignment query for
                // each computer, and a null list from it leaves this method's error state as
                // GetAllComputers set it.
                var comps = ((IAutoConnectOperations)this).GetAllComputers(true);
                if (comps != null)
                {

                    // The match uses case-insensitive String.Compare, unlike the case-sensitive
                    // checks in ComputerNameExists.
                    var ret = comps.FirstOrDefault(sel => String.Compare(sel.Identifier, ComputerID, true) == 0);
                    if (ret == null)
                    {
                        _LastError.Result = Common.FunctionResults.ObjectNotFound;
                        _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNotFound.ToString());
                    }
                    return ret;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// The FQDN is preferred. A result with a blank Identifier counts as missing, and the
        /// NetBIOS name is tried next. The NetBIOS call clears _LastError, so an error from the
        /// FQDN lookup is lost.
        /// </summary>
        JalteRix.LMP.Classes.Computer JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetComputerByName(string FQDN, string NetbiosName)
        {
            _LastError.Clear();
            try
            {
                var ret = ((IAutoConnectOperations)this).GetComputerByFQDN(FQDN);
                if (ret == null || string.IsNullOrWhiteSpace(ret.Identifier))
                    ret = ((IAutoConnectOperations)this).GetComputerByNetbiosName(NetbiosName);
                return ret;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// A blank FQDN returns null without setting an error, so no input and no match look alike
        /// to the caller. How names are matched is left to the data layer.
        /// </summary>
        JalteRix.LMP.Classes.Computer JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetComputerByFQDN(string FQDN)
        {
            _LastError.Clear();
            try
            {
                if (string.IsNullOrWhiteSpace(FQDN))
                    return null;

                return _MasterClass.DataAccess.ExecuteDataOperation.GetComputerByFQDN(FQDN);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// Same pattern as GetComputerByFQDN: a blank name gives null with no error, otherwise the
        /// data layer's result is returned as is.
        /// </summary>
        JalteRix.LMP.Classes.Computer JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetComputerByNetbiosName(string NetbiosName)
        {
            _LastError.Clear();
            try
            {
                if (string.IsNullOrWhiteSpace(NetbiosName))
                    return null;

                return _MasterClass.DataAccess.ExecuteDataOperation.GetComputerByNetbiosName(NetbiosName);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// Steps run in this order: fill in the key and modifier, derive the names from ItemName,
        /// reject a name held by another computer, resolve IP addresses, write assignment changes,
        /// save the record, then log. Machine, its ItemName and its AssignedLists have to be
        /// non-null, otherwise an exception is raised and the call ends as ErrorOccurred.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveComputer(JalteRix.LMP.Classes.Computer Machine)
        {
            _LastError.Clear();
            try
            {
                // The key is created before the duplicate check, so a new computer already has an
                // Identifier to compare against stored ones. The Machine object keeps that key
                // even if the save is rejected later.
                if (string.IsNullOrWhiteSpace(Machine.Identifier))
                    Machine.CreateKey();

                if (string.IsNullOrWhiteSpace(Machine.ModifiedBy))
                    Machine.ModifiedBy = LMP.Common.CommonFunctions.CurrentUser;

                // A dot after position 0 marks ItemName as an FQDN, for example a name whose first
                // dot is at index 4. In that case NetbiosName is derived from it and ItemName
                // stays unchanged. A name without a dot gives IndexOf -1, and a leading dot gives
                // 0; both take the else branch.
                if (Machine.ItemName.IndexOf(".") > 0)
                    Machine.NetbiosName = Common.CommonFunctions.GetComputerNetbiosName(Machine.ItemName);
                else
                {
                    // Here the plain name becomes NetbiosName and ItemName is replaced by the FQDN
                    // resolved for it. If resolution yields nothing, ItemName goes back to the
                    // plain name.
                    Machine.NetbiosName = Machine.ItemName;
                    Machine.ItemName = Common.CommonFunctions.GetComputerFQDNName(Machine.ItemName);
                    if (string.IsNullOrWhiteSpace(Machine.ItemName))
                    {
                        Machine.ItemName = Machine.NetbiosName;
                    }
                }

                // Only rejects a name held by a computer with a different Identifier, so re-saving
                // an existing computer passes. It runs after the names are derived from ItemName.
                if (((IAutoConnectOperations)this).ComputerNameExists(Machine.Identifier, Machine.FQDN, Machine.NetbiosName))
                {
                    _LastError.Result = Common.FunctionResults.ObjectNameExists;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNameExists.ToString()), Machine.ItemName);
                    return false;
                }

                // Addresses are resolved from the FQDN only while they are unset, so values
                // already on the object are not looked up again on every save.
                if (Machine.IPv4Object == null && !string.IsNullOrWhiteSpace(Machine.FQDN))
                    Machine.IPv4Object = LMP.Common.CommonFunctions.GetComputerIPv4Address(Machine.FQDN);

                if (Machine.IPv6Object == null && !string.IsNullOrWhiteSpace(Machine.FQDN))
                    Machine.IPv6Object = LMP.Common.CommonFunctions.GetComputerIPv6Address(Machine.FQDN);

                // Assignment changes are written before the computer record itself, so they
                // persist even if SaveComputer below fails. Entries marked UnChanged are skipped.
                foreach (var assignlist in Machine.AssignedLists)
                {
                    if (assignlist.TypeOfChange == Common.ChangeTypes.IsDeleted)
                        ((IAutoConnectOperations)this).DeleteListAssignment(assignlist.Identifier, Common.ItemTypes.ACComputer, Machine.Identifier);
                    else if (assignlist.TypeOfChange != Common.ChangeTypes.UnChanged)
                        ((IAutoConnectOperations)this).SaveListAssignment(assignlist.Identifier, Common.ItemTypes.ACComputer, Machine.Identifier, assignlist.ModifiedBy);
                }

                // A false result from the data layer returns false without setting an error.
                // _LastError then holds whatever the last assignment call left.
                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveComputer(Machine))
                {
                    Common.ChangeLogKeys logtype;
                    string[] logparams = null;
                    // IsNew logs CreateComputer. Every other change type, IsRenamed included, logs
                    // ChangeComputer. Both entries take ItemName as their single parameter.
                    switch (Machine.TypeOfChange)
                    {
                        case Common.ChangeTypes.IsNew:
                            logtype = Common.ChangeLogKeys.CreateComputer;
                            logparams = new string[] { Machine.ItemName };
                            break;
                        default:
                            logtype = Common.ChangeLogKeys.ChangeComputer;
                            logparams = new string[] { Machine.ItemName };
                            break;
                    }
                    JalteRix.LMP.Classes.LogEntry logger = new Classes.LogEntry();
                    logger.InitChangeLog(logtype, logparams);
                    logger.LoggedBy = Machine.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logger);
                    return true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// The data layer's batch save is tried first and its result is returned directly. Only a
        /// NotImplementedException falls back to the loop. A null list returns true with no error
        /// set.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveComputers(List<JalteRix.LMP.Classes.Computer> Machines)
        {
            _LastError.Clear();
            try
            {
                if (Machines != null)
                {
                    try
                    {
                        return _MasterClass.DataAccess.ExecuteDataOperation.SaveComputersList(Machines);
                    }
                    catch (NotImplementedException)
                    {
                    }
                    // The fallback ignores each item's result and returns true even when items
                    // fail. _LastError ends with the last item's state. IsDeleted items are
                    // deleted and everything else is saved.
                    foreach (Classes.Computer Machine in Machines)
                    {
                        if (Machine.TypeOfChange == Common.ChangeTypes.IsDeleted)
                            ((IAutoConnectOperations)this).DeleteComputer(Machine);
                        else
                            ((IAutoConnectOperations)this).SaveComputer(Machine);
                    }

                }
                return true;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Mirrors DeleteComputer. Assignments are removed under ItemTypes.Department, the type
        /// that SaveDepartment and GetAllDepartments use; ACDepartment is used only for the error
        /// text. No DeleteDepartmentGroup calls are made here.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteDepartment(JalteRix.LMP.Classes.Department Department)
        {
            _LastError.Clear();
            try
            {
                if (Department == null || string.IsNullOrEmpty(Department.Identifier))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ACDepartment.ToString()));
                    return false;
                }
                foreach (var assignlist in Department.AssignedLists)
                {
                    ((IAutoConnectOperations)this).DeleteListAssignment(assignlist.Identifier, Common.ItemTypes.Department, Department.Identifier);
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.DeleteDepartment(Department))
                {
                    JalteRix.LMP.Classes.LogEntry logger = new Classes.LogEntry();
                    logger.InitChangeLog(Common.ChangeLogKeys.DeleteDepartment, new string[] { Department.ItemName });
                    logger.LoggedBy = Department.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logger);
                    return true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// A thin wrapper with no argument checks. Blank IDs are passed to the data layer as they
        /// are.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteDepartmentGroup(string DepartmentID, string GroupID)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.DeleteDepartmentGroup(DepartmentID, GroupID);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return false;
        }

        /// <summary>
        /// No not-found error is set here, unlike GetProgramUser. A null result with an empty
        /// _LastError means the data layer found nothing.
        /// </summary>
        JalteRix.LMP.Classes.Department JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetDepartment(string DepartmentID)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetDepartment(DepartmentID);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// SaveDepartment uses this for its name-uniqueness check. Whether the name match ignores
        /// case is decided by the data layer.
        /// </summary>
        JalteRix.LMP.Classes.Department JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetDepartmentByName(string DepartmentName)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetDepartmentByName(DepartmentName);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// With AllData, each department costs two more queries: one for its AD groups and one for
        /// its list assignments. Both results are written onto the department objects.
        /// </summary>
        List<JalteRix.LMP.Classes.Department> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetAllDepartments(bool AllData)
        {
            _LastError.Clear();
            try
            {
                var ret = _MasterClass.DataAccess.ExecuteDataOperation.GetAllDepartments();
                if (ret != null)
                {
                    if (AllData)
                    {
                        foreach (Classes.Department dept in ret)
                        {
                            dept.Groups = ((IAutoConnectOperations)this).GetDepartmentGroups(dept.Identifier);
                            dept.AssignedLists = ((IAutoConnectOperations)this).GetListAssignments(Common.ItemTypes.Department, dept.Identifier);
                        }
                    }
                }
                return ret;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// GetAllDepartments calls this with a department's Identifier. The result is passed on
        /// from the data layer unchanged, and is null on an exception.
        /// </summary>
        List<JalteRix.LMP.Classes.ADGroup> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetDepartmentGroups(string GroupIdentifier)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetDepartmentGroups(GroupIdentifier);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// Returns printer identifiers, which GetAssignedPrinters compares with each printer's
        /// Identifier. Used there only when the per-user list is null or empty.
        /// </summary>
        List<string> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetPrinterIDsCanPrint4Groups(List<JalteRix.LMP.Classes.ADGroup> ADGroups, JalteRix.LMP.Classes.ProgramUser User)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetCanPrintPrinterIDs4Groups(ADGroups, User);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// Note that the parameter order is Domain, then UserName; GetAssignedPrinters passes them
        /// in that order.
        /// </summary>
        List<string> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetPrinterIDsCanPrint4User(string Domain, string UserName)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetCanPrintPrinterIDs4Users(Domain, UserName);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// GetAssignedPrinters reads this as its last source. A null result there only means no
        /// department printers are added.
        /// </summary>
        List<JalteRix.LMP.Classes.FavoritePrinter> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetPrinters4DepartmentUser(List<Classes.ADGroup> ADGroups, string UserIdentifier)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetPrinters4DepartmentMembership(ADGroups, UserIdentifier);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// A null Department returns false with _LastError cleared and no error code set. Otherwise
        /// the order is: fill key and modifier, validate, check the name, register the AD groups,
        /// save the record, then write assignments, group links and the log.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveDepartment(JalteRix.LMP.Classes.Department Department)
        {
            _LastError.Clear();
            try
            {
                if (Department != null)
                {
                    // Key and modifier are filled in before IsValid runs, so validation sees them.
                    if (string.IsNullOrWhiteSpace(Department.Identifier))
                        Department.CreateKey();

                    if (string.IsNullOrWhiteSpace(Department.ModifiedBy))
                        Department.ModifiedBy = LMP.Common.CommonFunctions.CurrentUser;

                    if (!Department.IsValid())
                    {
                        _LastError.Result = Common.FunctionResults.ParameterNotValid;
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ACDepartment.ToString()));
                        return false;
                    }

                    // Uses the same rule as ComputerNameExists: the save is rejected only if the
                    // name belongs to a department with a different Identifier (case-sensitive
                    // String.Compare), so re-saving a department under its own name passes.
                    var vDepartment = ((IAutoConnectOperations)this).GetDepartmentByName(Department.ItemName);
                    if (vDepartment != null)
                    {
                        if (String.Compare(Department.Identifier, vDepartment.Identifier) != 0)
                        {
                            _LastError.Result = Common.FunctionResults.ObjectNameExists;
                            _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNameExists.ToString()), Department.ItemName);
                            return false;
                        }
                    }

                    // Groups that are not being deleted are stored through SetADGroup, and their
                    // Identifier is reloaded by domain and name, so the SaveDepartmentGroup calls
                    // below link stored IDs. Deleted groups keep their current Identifier for
                    // DeleteDepartmentGroup. Groups must be non-null.
                    foreach (var vGroup in Department.Groups)
                    {
                        if (vGroup.TypeOfChange != Common.ChangeTypes.IsDeleted)
                        {
                            _MasterClass.GeneralOperations.SetADGroup(vGroup);
                            vGroup.Identifier = _MasterClass.GeneralOperations.GetADGroupID(vGroup.Domain, vGroup.ItemName);
                        }
                    }
                    // Unlike SaveComputer, assignments and group links are written only after the
                    // department record has been saved. If that save fails, none of them are
                    // written, although the groups registered above remain.
                    if (_MasterClass.DataAccess.ExecuteDataOperation.SaveDepartment(Department))
                    {

                        foreach (var assignlist in Department.AssignedLists)
                        {
                            if (assignlist.TypeOfChange == Common.ChangeTypes.IsDeleted)
                                ((IAutoConnectOperations)this).DeleteListAssignment(assignlist.Identifier, Common.ItemTypes.Department, Department.Identifier);
                            else if (assignlist.TypeOfChange != Common.ChangeTypes.UnChanged)
                                ((IAutoConnectOperations)this).SaveListAssignment(assignlist.Identifier, Common.ItemTypes.Department, Department.Identifier, assignlist.ModifiedBy);
                        }
                        // Groups marked UnChanged are skipped. The results of the link calls are
                        // ignored, so the method can return true even when one of them failed.
                        foreach (var vGroup in Department.Groups)
                        {
                            if (vGroup.TypeOfChange == Common.ChangeTypes.IsDeleted)
                                ((IAutoConnectOperations)this).DeleteDepartmentGroup(Department.Identifier, vGroup.Identifier);
                            else if (vGroup.TypeOfChange != Common.ChangeTypes.UnChanged)
                                ((IAutoConnectOperations)this).SaveDepartmentGroup(Department.Identifier, vGroup.Identifier);
                        }

                        Common.ChangeLogKeys logtype;
                        string[] logparams = null;
                        // IsNew logs CreateDepartment and every other change type logs
                        // ChangeDepartment, each with ItemName as its parameter.
                        switch (Department.TypeOfChange)
                        {
                            case Common.ChangeTypes.IsNew:
                                logtype = Common.ChangeLogKeys.CreateDepartment;
                                logparams = new string[] { Department.ItemName };
                                break;
                            default:
                                logtype = Common.ChangeLogKeys.ChangeDepartment;
                                logparams = new string[] { Department.ItemName };
                                break;
                        }
                        JalteRix.LMP.Classes.LogEntry logger = new Classes.LogEntry();
                        logger.InitChangeLog(logtype, logparams);
                        logger.LoggedBy = Department.ModifiedBy;
                        _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logger);
                        return true;
                    }
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Links one stored group ID to a department. Called by SaveDepartment after the group's
        /// Identifier has been reloaded.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveDepartmentGroup(string DepartmentID, string GroupID)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.SaveDepartmentGroup(DepartmentID, GroupID);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return false;
        }

        /// <summary>
        /// Same batch-first pattern as SaveComputers. Only a NotImplementedException leads to
        /// per-item DeleteDepartment or SaveDepartment calls, whose results are ignored.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveDepartments(List<JalteRix.LMP.Classes.Department> Departments)
        {
            _LastError.Clear();
            try
            {
                if (Departments != null)
                {
                    try
                    {
                        return _MasterClass.DataAccess.ExecuteDataOperation.SaveDepartmentsList(Departments);
                    }
                    catch (NotImplementedException)
                    {
                    }
                    foreach (Classes.Department Department in Departments)
                    {
                        if (Department.TypeOfChange == Common.ChangeTypes.IsDeleted)
                            ((IAutoConnectOperations)this).DeleteDepartment(Department);
                        else
                            ((IAutoConnectOperations)this).SaveDepartment(Department);
                    }

                }
                return true;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Passes a fresh empty list by reference to the license check and discards whatever it
        /// fills in; only the boolean is used. A false result stops GetProgramUser from creating a
        /// new user.
        /// </summary>
        private bool CheckCanUserRegistered()
        {
            List<Classes.License> lLicenses = new List<Classes.License>();

            return _MasterClass.GeneralOperations.CheckLicensesValidity(ref lLicenses);
        }

        /// <summary>
        /// An unknown UserID gives a null user, which the object overload rejects with
        /// ParameterNotValid. Username is written only on success.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteProgramUser(string UserID, ref string Username)
        {
            bool ret = false;
            _LastError.Clear();
            try
            {
                // Only null and "" are rejected here; a whitespace-only ID goes on to the lookup.
                if (string.IsNullOrEmpty(UserID))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ProgramUser.ToString()));
                    return false;
                }

                // This lookup also loads AssignedLists, so the object overload below can remove
                // the user's assignment links.
                var User = ((IAutoConnectOperations)this).GetProgramUser(UserID);

                // The nested delete clears _LastError again, so on a false return the caller sees
                // the error from the delete or from the lookup that gave it a null user.
                if (((IAutoConnectOperations)this).DeleteProgramUser(User))
                {
                    Username = User.UserName;
                    return true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return ret;
        }

        /// <summary>
        /// Removes the user's assignment links first, ignoring each result, then deletes the record
        /// by UserID. LoggedBy is set only when ModifiedBy is not blank; otherwise the LogEntry
        /// keeps its own default.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteProgramUser(JalteRix.LMP.Classes.ProgramUser User)
        {
            _LastError.Clear();
            try
            {
                if (User == null)
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ProgramUser.ToString()));
                    return false;
                }
                foreach (var assignlist in User.AssignedLists)
                {
                    ((IAutoConnectOperations)this).DeleteListAssignment(assignlist.Identifier, Common.ItemTypes.ProgramUser, User.UserID);
                }

                if (_MasterClass.DataAccess.ExecuteDataOperation.DeleteProgramUser(User.UserID))
                {
                    JalteRix.LMP.Classes.LogEntry logger = new Classes.LogEntry();
                    logger.InitChangeLog(Common.ChangeLogKeys.DeleteProgramUser, new string[] { User.UserName });
                    if (!string.IsNullOrWhiteSpace(User.ModifiedBy))
                        logger.LoggedBy = User.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logger);
                    return true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Deletes the temporary items stored under this Guid, the same key used by SetUserTempItem
        /// and GetUserTempItemsTimeStamp.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.DeleteUserTempItems(System.Guid Key)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.DeleteTempItems(Key);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }

        /// <summary>
        /// Unlike GetAllComputers, assignments are always loaded here, with one query per user.
        /// </summary>
        List<JalteRix.LMP.Classes.ProgramUser> JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetAllProgramUsers()
        {
            _LastError.Clear();
            try
            {
                var ret = _MasterClass.DataAccess.ExecuteDataOperation.GetAllProgramUsers();
                if (ret != null)
                {
                    foreach (Classes.ProgramUser user in ret)
                    {
                        user.AssignedLists = ((IAutoConnectOperations)this).GetListAssignments(Common.ItemTypes.ProgramUser, user.UserID);
                    }

                }
                return ret;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return null;
        }

        /// <summary>
        /// Returns 0 on an exception, which looks the same as an empty store unless GetLastError is
        /// checked.
        /// </summary>
        int JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetProgrammUserCount()
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetProgramUsersCount();
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return 0;
        }

        /// <summary>
        /// AssignedLists is filled only when the user is found. Otherwise null is returned with
        /// ObjectNotFound.
        /// </summary>
        JalteRix.LMP.Classes.ProgramUser JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetProgramUser(string UserID)
        {
            JalteRix.LMP.Classes.ProgramUser ret = null;
            _LastError.Clear();
            try
            {
                ret = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramUser(UserID);
                if (ret == null)
                {
                    _LastError.Result = Common.FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNotFound.ToString());
                }
                else
                {
                    ret.AssignedLists = ((IAutoConnectOperations)this).GetListAssignments(Common.ItemTypes.ProgramUser, ret.UserID);
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return ret;
        }

        /// <summary>
        /// Delegates with DontCreate set to false, so an unknown user is created, license
        /// permitting. GetAssignedPrinters resolves its user through this overload.
        /// </summary>
        JalteRix.LMP.Classes.ProgramUser JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetProgramUser(string Username, string Domain)
        {
            return ((IAutoConnectOperations)this).GetProgramUser(Username, Domain, false);
        }

        /// <summary>
        /// Looks the user up by name and domain. When no user is found and DontCreate is false, it
        /// checks the licenses, creates and saves a new user, reads it back, and gives it a private
        /// favorite list. A user that is found, or created, gets its AssignedLists loaded.
        /// </summary>
        JalteRix.LMP.Classes.ProgramUser JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetProgramUser(string Username, string Domain, bool DontCreate)
        {
            JalteRix.LMP.Classes.ProgramUser ret = null;
            _LastError.Clear();
            try
            {
                // Null and whitespace domains both become "", so the lookup, the new user and the
                // re-read all use the same value.
                if (string.IsNullOrWhiteSpace(Domain))
                    Domain = string.Empty;
                ret = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramUser(Username, Domain);
                if (ret == null)
                {
                    if (DontCreate == false)
                    {
                        // The license check runs only before creating a user; existing users are
                        // still returned when the licensed count is exceeded.
                        if (CheckCanUserRegistered() == false)
                        {
                            _LastError.Result = Common.FunctionResults.LicensedUserCountIsExceededNewUser;
                            _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(Common.FunctionResults.LicensedUserCountIsExceededNewUser.ToString());
                            return null;
                        }
                        var nuser = new Classes.ProgramUser();
                        nuser.CreateKey();
                        nuser.Domain = Domain;
                        nuser.UserName = Username;
                        if (((IAutoConnectOperations)this).SetProgramUser(nuser))
                        {
                            // The user is read back from the store instead of reusing nuser, so
                            // ret holds the stored values. The favorite list is created only when
                            // that read succeeds, and the result of SaveFavoriteList is not
                            // checked.
                            ret = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramUser(Username, Domain);
                            if (ret != null)
                            {
                                // Each user created here gets one private favorite list, owned by
                                // the new UserID, marked IsNew and named from the
                                // "LocalFavoriteListName" string resource.
                                var list = new Classes.FavoriteList();
                                list.ListType = Common.ListTypes.PrivateList;
                                list.ItemName = _MasterClass.CommonStrings.GetString("LocalFavoriteListName");
                                list.ListOwnerID = ret.UserID;
                                list.TypeOfChange = Common.ChangeTypes.IsNew;
                                _MasterClass.DataAccess.ExecuteDataOperation.SaveFavoriteList(list);
                            }
                        }
                    }
                }
                // Any path that ends without a user reports ObjectNotFound. This replaces an error
                // left by SetProgramUser.
                if (ret != null)
                {
                    ret.AssignedLists = ((IAutoConnectOperations)this).GetListAssignments(Common.ItemTypes.ProgramUser, ret.UserID);
                }
                else
                {
                    _LastError.Result = Common.FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNotFound.ToString());
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }
            return ret;
        }

        /// <summary>
        /// Uses the process account name and the domain FQDN from CommonFunctions. It only looks up
        /// an ID and never creates a user.
        /// </summary>
        string JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetCurrentProgramUserID()
        {
            return ((IAutoConnectOperations)this).GetProgramUserID(Environment.UserName, LMP.Common.CommonFunctions.GetUserDomainFQDNName());
        }

        /// <summary>
        /// An empty Username is replaced by the process account name. A null or whitespace result
        /// becomes "", so callers test for an empty string rather than null. No user is created.
        /// </summary>
        string JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetProgramUserID(string Username, string Domain)
        {
            var ret = string.Empty;
            _LastError.Clear();
            try
            {
                if (string.IsNullOrEmpty(Username))
                    Username = Environment.UserName;
                ret = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramUserIdentifier(Username, Domain);
                if (string.IsNullOrWhiteSpace(ret))
                    ret = string.Empty;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return ret;
        }

        /// <summary>
        /// Returns 0 on an exception, the same value a caller may see for a missing item, so
        /// GetLastError is the only way to tell them apart.
        /// </summary>
        long JalteRix.LMP.API.Interfaces.IAutoConnectOperations.GetUserTempItemsTimeStamp(System.Guid Key)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.GetTimeStampTempItems(Key);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return 0;
        }

        /// <summary>
        /// An empty Username is replaced by the process account name, as in GetProgramUserID.
        /// Returns true only when the name resolves to a different UserID under the case-sensitive
        /// String.Compare; for example, a name held by "A" checked with "B" gives true. Not found
        /// or an exception gives false.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.ProgramUserNameExists(string UserID, string Username, string Domain)
        {
            bool exists = false;
            _LastError.Clear();
            try
            {
                if (string.IsNullOrEmpty(Username))
                    Username = Environment.UserName;
                var userid = _MasterClass.DataAccess.ExecuteDataOperation.GetProgramUserIdentifier(Username, Domain);
                if (string.IsNullOrWhiteSpace(userid))
                    return false;
                if (String.Compare(UserID, userid) != 0)
                    exists = true;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return exists;
        }

        /// <summary>
        /// There is no try block here; the GetProgramUser and SetProgramUser calls catch their own
        /// exceptions. A blank NewUsername is rejected before any lookup.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.RenameProgramUser(string UserID, string NewUsername, ref string OldUsername)
        {
            bool ret = false;
            _LastError.Clear();
            if (string.IsNullOrWhiteSpace(NewUsername))
            {
                _LastError.Result = Common.FunctionResults.ParameterNotValid;
                _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ProgramUser.ToString()));
                return false;
            }

            JalteRix.LMP.Classes.ProgramUser user = null;
            // A blank UserID or "0" skips the lookup and is reported as ObjectNotFound.
            if (!string.IsNullOrWhiteSpace(UserID) && UserID != "0")
                user = ((IAutoConnectOperations)this).GetProgramUser(UserID);
            if (user == null)
            {
                _LastError.Result = Common.FunctionResults.ObjectNotFound;
                _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNotFound.ToString());
                return false;
            }

            // IsRenamed makes SetProgramUser write a RenameProgramUser entry, which takes the old
            // name from the user object's OldUsername property.
            user.TypeOfChange = Common.ChangeTypes.IsRenamed;

            // The ref parameter gets the old name before the save, so it is filled in even when
            // SetProgramUser then fails.
            OldUsername = user.UserName;

            user.UserName = NewUsername;

            // SetProgramUser checks that the new name is free. If it is taken, the call returns
            // false with ObjectNameExists, while the loaded user object already carries the new
            // name in memory.
            ret = SetProgramUser(user);

            return ret;
        }

        /// <summary>
        /// A thin wrapper: ret is true only when the data layer reports success, and false on an
        /// exception.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SetCurrentProgramUser(JalteRix.LMP.Classes.ProgramUser UserClass)
        {
            bool ret = false;
            _LastError.Clear();
            try
            {
                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveCurrentProgramUser(UserClass))
                {
                    ret = true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return ret;
        }

        /// <summary>
        /// The interface member and RenameProgramUser both go through the private method below.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SetProgramUser(JalteRix.LMP.Classes.ProgramUser UserClass)
        {
            return SetProgramUser(UserClass);
        }

        /// <summary>
        /// The order is: key, modifier, name required, name uniqueness, changed settings, the user
        /// record, assignment links, then the change log. The key and modifier are written onto the
        /// caller's object even when a later check rejects the save.
        /// </summary>
        private bool SetProgramUser(JalteRix.LMP.Classes.ProgramUser UserClass)
        {
            bool ret = false;
            _LastError.Clear();
            try
            {
                // The key is created first, so ProgramUserNameExists compares against a real ID
                // and a brand-new user counts as different from any stored one.
                if (string.IsNullOrWhiteSpace(UserClass.UserID))
                    UserClass.CreateKey();

                if (string.IsNullOrWhiteSpace(UserClass.ModifiedBy))
                    UserClass.ModifiedBy = LMP.Common.CommonFunctions.CurrentUser;

                if (string.IsNullOrWhiteSpace(UserClass.UserName))
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ProgramUser.ToString()));
                    return false;
                }

                if (((IAutoConnectOperations)this).ProgramUserNameExists(UserClass.UserID, UserClass.UserName, UserClass.Domain))
                {
                    _LastError.Result = Common.FunctionResults.ObjectNameExists;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ObjectNameExists.ToString()), UserClass.UserName);
                    return false;
                }
                // Only settings flagged IsChanged are written, and they are written before the
                // user record, so they stay stored even if SaveProgramUser fails. The user's ID
                // must already exist, which the key step above ensures.
                if (UserClass.Settings != null && UserClass.Settings.Count > 0)
                {
                    _MasterClass.GeneralOperations.SetSettings(UserClass.Settings.Values.Where(ch => ch.IsChanged).ToList(), UserClass.UserID);
                }
                if (_MasterClass.DataAccess.ExecuteDataOperation.SaveProgramUser(UserClass))
                {
                    // Assignment changes are written only after the record saves. AssignedLists
                    // must be non-null. Items marked UnChanged are skipped, and the results of the
                    // link calls are ignored.
                    foreach (var assignlist in UserClass.AssignedLists)
                    {
                        if (assignlist.TypeOfChange == Common.ChangeTypes.IsDeleted)
                            ((IAutoConnectOperations)this).DeleteListAssignment(assignlist.Identifier, Common.ItemTypes.ProgramUser, UserClass.UserID);
                        else if (assignlist.TypeOfChange != Common.ChangeTypes.UnChanged)
                            ((IAutoConnectOperations)this).SaveListAssignment(assignlist.Identifier, Common.ItemTypes.ProgramUser, UserClass.UserID, assignlist.ModifiedBy);
                    }

                    Common.ChangeLogKeys logtype;
                    string[] logparams = null;
                    // IsNew logs CreateProgramUser, IsRenamed logs RenameProgramUser with the old
                    // and the new name, and everything else logs ChangeProgramUser.
                    switch (UserClass.TypeOfChange)
                    {
                        case Common.ChangeTypes.IsNew:
                            logtype = Common.ChangeLogKeys.CreateProgramUser;
                            logparams = new string[] { UserClass.UserName };
                            break;
                        case Common.ChangeTypes.IsRenamed:
                            logtype = Common.ChangeLogKeys.RenameProgramUser;
                            logparams = new string[] { UserClass.OldUsername, UserClass.UserName };
                            break;
                        default:
                            logtype = Common.ChangeLogKeys.ChangeProgramUser;
                            logparams = new string[] { UserClass.UserName };
                            break;
                    }
                    JalteRix.LMP.Classes.LogEntry logger = new Classes.LogEntry();
                    logger.InitChangeLog(logtype, logparams);
                    logger.LoggedBy = UserClass.ModifiedBy;
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(logger);

                    ret = true;
                }
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return ret;
        }

        /// <summary>
        /// Unlike SaveComputers, a null list is rejected with ParameterNotValid. The batch save is
        /// tried first; only a NotImplementedException falls through to the loop, which returns
        /// true whatever each item's result was.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SaveProgramUserList(List<JalteRix.LMP.Classes.ProgramUser> UserList)
        {
            bool ret = false;
            _LastError.Clear();
            try
            {
                if (UserList == null)
                {
                    _LastError.Result = Common.FunctionResults.ParameterNotValid;
                    _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(Common.FunctionResults.ParameterNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(Common.ItemTypes.ProgramUser.ToString()));
                    return false;
                }
                try
                {
                    return _MasterClass.DataAccess.ExecuteDataOperation.SaveProgramUsersList(UserList);
                }
                catch (NotImplementedException)
                {
                }
                foreach (Classes.ProgramUser user in UserList)
                {
                    switch (user.TypeOfChange)
                    {
                        case Common.ChangeTypes.IsDeleted:
                            ((IAutoConnectOperations)this).DeleteProgramUser(user);
                            break;
                        default:
                            ((IAutoConnectOperations)this).SetProgramUser(user);
                            break;
                    }
                }
                return true;
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return ret;
        }

        /// <summary>
        /// Stores a domain, item name and timestamp under the Guid. GetUserTempItemsTimeStamp reads
        /// that timestamp back and DeleteUserTempItems removes the entry.
        /// </summary>
        bool JalteRix.LMP.API.Interfaces.IAutoConnectOperations.SetUserTempItem(System.Guid Key, string Domain, string ItemName, long TimeStamp)
        {
            _LastError.Clear();
            try
            {
                return _MasterClass.DataAccess.ExecuteDataOperation.SetTempItem(Key, Domain, ItemName, TimeStamp);
            }
            catch (Exception errExp)
            {
                _LastError.ErrorMessage = errExp.Message;
                _LastError.ErrorStackTrace = errExp.StackTrace;
                _LastError.Result = Common.FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(errExp);
            }

            return false;
        }


        #endregion

        #region - - - public properties - - -

        /// <summary>
        /// This is the only accessor for the master object, exposed through IOperations; Initialize
        /// sets it.
        /// </summary>
        JalteRix.LMP.API.Objects.MasterFunctions JalteRix.LMP.API.Interfaces.IOperations.MasterClass
        {
            get { return _MasterClass; }
            set { _MasterClass = value; }
        }

        #endregion

        #region - - - private variables and functions - - -
        /// <summary>
        /// Supplies data access, localized strings, type names, settings, group and favorite-list
        /// operations, and error logging to every member.
        /// </summary>
        private JalteRix.LMP.API.Objects.MasterFunctions _MasterClass;
        /// <summary>
        /// Shared by all members of this instance. It is created once and cleared in place at the
        /// start of most calls, never replaced.
        /// </summary>
        private JalteRix.LMP.Common.FunctionResult _LastError = new LMP.Common.FunctionResult();
        #endregion


    }
}
