/*
 * Provides PowerShell cmdlets for favorite printer lists, plus a static helper for deleting,
 * renaming, installing and ownership checks. Each cmdlet gets its access object from
 * CmdLetHelper.GetApiAccess(this). That overload requires admin group membership, and the cmdlet
 * stops when the result is null. The helper methods dispose the access object they are given in a
 * finally block, so a caller must not use it after the call. IsOwnList decides ownership against
 * CmdLetHelper.CurrentUser. A list owned by someone else is reported as an ObjectNotFound error
 * with the access-denied text rather than thrown. Success is signalled by writing true or the
 * wrapped list to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using JalteRix.LMP.API;
using JalteRix.LMP.API.Helper;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.PSCmdLet
{
    /// <summary>
    /// Helper class for the favorite list cmdlets
    /// </summary>
    internal static class FavListHelper
    {
        /// <summary>
        /// Delete a list
        /// </summary>
        /// <param name="AccessClass"></param>
        /// <param name="List"></param>
        /// <param name="Caller"></param>
        internal static void DeleteList(APIAccess AccessClass, FavoriteList List, Cmdlet Caller)
        {
            // There is no catch here, so exceptions reach the calling cmdlet's handler. The
            // finally still disposes the access object passed in, which means this helper takes
            // ownership of it.
            try
            {
                FunctionResult res = null;

                if (List == null)
                {
                    // A null list means the earlier lookup failed, so the API's last error is used
                    // as the reason. If that is null as well, the not-found message further down
                    // is written instead.
                    res = AccessClass.FavoriteListOperations.GetLastError();

                }
                else if (IsOwnList(List, Caller))
                {
                    // ModifiedBy is filled from the current user's log name before the list object
                    // is handed to the delete call.
                    List.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                    if (AccessClass.FavoriteListOperations.DeleteList(List))
                    {
                        // Returning here skips the error reporting below, and the finally block
                        // still disposes the access object.
                        Caller.WriteObject(true);
                        return;
                    }
                    else
                        res = AccessClass.FavoriteListOperations.GetLastError();
                }
                else
                {
                    //list is not dedicated for the current user
                    var eM = new ItemNotFoundException(CmdLetHelper.CommonResources.GetString(FunctionResults.AccessDenied.ToString()));
                    // Returning here bypasses the res check below, so only this access-denied
                    // record is written.
                    Caller.WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.ObjectNotFound, Caller));
                    return;
                }

                //write error
                if (res != null)
                    CmdLetHelper.WriteError(res, Caller);
                else
                {
                    // This runs whenever no last error is available, whether the list was missing
                    // or the delete call failed without recording an error.
                    var eM = new ItemNotFoundException(CmdLetHelper.CommonResources.GetString("FavoriteListNotFound"));
                    Caller.WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.ObjectNotFound, Caller));
                }
            }
            finally
            {
                // The access object is disposed on success, on failure and on an exception, so the
                // cmdlet that passed it in must not touch it afterwards.
                AccessClass.Dispose();
            }
        }

        /// <summary>
        /// Install all printers on the machine the user is logged in.
        /// </summary>
        /// <param name="List">List with printers</param>
        /// <param name="InstallDriver">Install missing printer drivers</param>
        /// <param name="KeepConnections">Keep existing printer connections</param>
        /// <param name="Caller">Calling object</param>
        internal static void InstallListPrinter(APIAccess AccessClass, FavoriteList List, bool InstallDriver, bool KeepConnections, Cmdlet Caller)
        {
            // First, when KeepConnections is false, the machine's current network connections are
            // reconciled with the list. Then each remaining list printer with a UNC path is
            // connected, and a driver is installed only when InstallDriver allows it. The access
            // object is disposed in the finally block.
            try
            {
                if (List == null)
                {
                    // A null list means the lookup failed, so the API's last error is reported and
                    // nothing is installed.
                    CmdLetHelper.WriteError(AccessClass.FavoriteListOperations.GetLastError(), Caller);
                    return;
                }

                if (IsOwnList(List, Caller))
                {
                    // Matching remote connections, except the default printer, are removed from
                    // List.Printers, which changes the caller's list object, so those printers are
                    // not connected a second time below. Connections that are not in the list are
                    // deleted.
                    if (!KeepConnections)
                    {
                        //read existing machine network printers
                        var wa = new WMIAccess();
                        wa.ConnectLocalMachine();
                        // The result is a dictionary whose Values are printer objects, and only
                        // its entries with IsLocal false are considered below.
                        var ps =  wa.ReadPrinters(true, true);
                        if (ps != null)
                        {
                            //get the remote printers
                            var pr = ps.Values.Where(xyz => !xyz.IsLocal).ToList();
                            if (pr != null && pr.Count > 0)
                            {
                                //delete connection if it does not exist in the favorite list anymore
                                foreach (var pR in pr)
                                {
                                    var d = pR;
                                    // UNC paths are compared ignoring case, so two paths that
                                    // differ only in letter case count as the same printer. pr was
                                    // materialised with ToList and List.Printers is only searched
                                    // here, so removing from List.Printers does not disturb this
                                    // loop.
                                    var pf = List.Printers.Where(avai => String.Compare(avai.UNCPath, d.UNCPath, true) == 0).FirstOrDefault();
                                    if (pf != null)
                                    {
                                        // A matching default printer stays in the list, so the
                                        // install loop reaches it again and can set it as the
                                        // default.
                                        if (!pf.IsDefaultPrinter)
                                            List.Printers.Remove(pf);
                                    }
                                    else
                                    {
                                        // A connection that is absent from the list is removed by
                                        // its item name. The first failure reports the API error
                                        // and aborts the whole install, and connections already
                                        // deleted stay deleted.
                                        if (!AccessClass.PrinterOperations.DeletePrinterConnection(pR.ItemName))
                                        {
                                            CmdLetHelper.WriteError(AccessClass.PrinterOperations.GetLastError(), Caller);
                                            return;
                                        }                                           
                                    }
                                }
                            }
                        }
                    }


                    //search printers which are not available in the list
                    var prins = AccessClass.PrinterOperations.DeterminePrinterDriver();

                    // A null result is replaced by an empty dictionary. With an empty dictionary
                    // every printer that has a driver record takes the driver-install branch,
                    // because ContainsKey is then always false.
                    if (prins == null)
                        prins = new Dictionary<string, Classes.PrinterDriver>();

                    //install list printers
                    bool bSuccess = false;
                    foreach (FavoritePrinter item in List.Printers)
                    {
                        // Entries without a UNC path are skipped without any message.
                        if (!string.IsNullOrEmpty(item.UNCPath))
                        {
                            // A printer with no driver record, or whose driver name is a key in
                            // prins, is connected directly. Any other printer needs a driver: it
                            // is skipped when InstallDriver is false, and otherwise connected with
                            // the current user's InstallAccount.
                            if (item.Driver == null || prins.ContainsKey(item.Driver.DriverName))
                            {
                                bSuccess = AccessClass.PrinterOperations.AddPrinterConnection(item.UNCPath);
                            }
                            else
                            {
                                if (!InstallDriver)
                                    continue;

                                bSuccess = AccessClass.PrinterOperations.AddPrinterConnection(item.UNCPath, CmdLetHelper.CurrentUser.InstallAccount);
                            }

                            // The first failed connection ends the method, so later list printers
                            // are not attempted and true is never written.
                            if(!bSuccess)
                            {
                                CmdLetHelper.WriteError(AccessClass.PrinterOperations.GetLastError(), Caller);
                                return;
                            }

                            //determine default printer
                            if (item.IsDefaultPrinter)
                            {
                                // The printer's item name is resolved to its connected network
                                // printer name before that name is passed to SetDefaultPrinter. A
                                // failure here is reported but does not stop the loop.
                                var uncp = AccessClass.PrinterOperations.GetConnectedNetworkPrintername(item.ItemName);
                                if(!AccessClass.PrinterOperations.SetDefaultPrinter(uncp))
                                    CmdLetHelper.WriteError(AccessClass.PrinterOperations.GetLastError(), Caller);
                            }
                        }
                    }
                    // True is written once all entries have been processed, even if setting the
                    // default printer failed.
                    Caller.WriteObject(true);
                }
                else
                {
                    //list is not dedicated for the current user
                    var eM = new ItemNotFoundException(CmdLetHelper.CommonResources.GetString(FunctionResults.AccessDenied.ToString()));
                    Caller.WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.ObjectNotFound, Caller));
                }
            }
            finally
            {
                AccessClass.Dispose();
            }
        }

        /// <summary>
        /// Checks if the list is from the current logged user
        /// </summary>
        /// <param name="List">Tested List</param>
        /// <param name="Caller">calling class</param>
        /// <returns>true on own list</returns>
        internal static bool IsOwnList(FavoriteList List, Cmdlet Caller)
        {
            try
            {
                // Returns false for a null list or an empty owner ID without comparing anything.
                if (List == null || string.IsNullOrEmpty(List.ListOwnerID))
                    return false;

                // The owner ID is compared with CurrentUser.UserID ignoring case. If no user has
                // been cached yet, CurrentUser creates one from the Windows user name and domain
                // alone.
                return String.Compare(List.ListOwnerID, CmdLetHelper.CurrentUser.UserID, true) == 0;
            }
            catch (Exception ex)
            {
                // Any exception is written as a warning and treated as not owned, so callers deny
                // access rather than fail.
                Caller.WriteWarning(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Rename a list
        /// </summary>
        /// <param name="AccessClass"></param>
        /// <param name="List"></param>
        /// <param name="NewName"></param>
        /// <param name="Caller"></param>
        internal static void RenameList(APIAccess AccessClass, FavoriteList List, string NewName, Cmdlet Caller)
        {
            try
            {
                FunctionResult res = null;

                if (List == null)
                {
                    res = AccessClass.FavoriteListOperations.GetLastError();
                }
                else if (IsOwnList(List, Caller))
                {
                    // TypeOfChange and ModifiedBy are set on the list object that was passed in,
                    // but RenameList receives only its Identifier, the new name and CurrentUser.
                    List.TypeOfChange = ChangeTypes.IsRenamed;
                    List.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                    if (AccessClass.FavoriteListOperations.RenameList(List.Identifier, NewName,CmdLetHelper.CurrentUser ))
                        Caller.WriteObject(true);
                    else
                        res = AccessClass.FavoriteListOperations.GetLastError();
                }
                else
                {
                    //list is not dedicated for the current user
                    var eM = new ItemNotFoundException(CmdLetHelper.CommonResources.GetString(FunctionResults.AccessDenied.ToString()));
                    Caller.WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.ObjectNotFound, Caller));
                }

                //write error
                if (res != null)
                    CmdLetHelper.WriteError(res, Caller);
            }
            finally
            {
                AccessClass.Dispose();
            }
        }
    }

    /// <summary>
    /// Copies a favorite list for the current user. The list is given as a write-only parameter
    /// that must be bound before ProcessRecord runs.
    /// </summary>
    [Cmdlet(VerbsCommon.Copy, "FavoritesList")]
    public class CopyFavoritesList : Cmdlet
    {
        /// <summary>
        /// printer profile
        /// </summary>
        private FavoritesList _list;

        /// <summary>
        /// Instance of the favorite list object
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
         public FavoritesList List
        {
            set { _list = value; }
         }

        /// <summary>
        /// Cmdlet main method
        /// </summary>
        protected override void ProcessRecord()
        {
            API.APIAccess ac = null;
            try
            {
                base.ProcessRecord();

                //Get the api access
                ac = CmdLetHelper.GetApiAccess(this);

                // GetApiAccess reports its own failures as warnings or error records, including a
                // user who is not an administrator, so this cmdlet simply stops.
                if (ac == null)
                    return;

                string name = _list.ListName;
                // The copy is made from the list's ID for CurrentUser. The name is passed by
                // reference, so CopyList can change it.
                if (ac.FavoriteListOperations.CopyList(_list.ID,CmdLetHelper.CurrentUser, ref name))
                    WriteObject(true);
                else
                {
                    CmdLetHelper.WriteError(ac.FavoriteListOperations.GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a non-terminating error record, and the finally block
                // still disposes ac.
                WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                // ac is null when GetApiAccess failed, hence the check. Unlike the helper methods,
                // these cmdlets dispose the access object themselves.
                if (ac != null)
                    ac.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "FavoritesList")]
    public class GetFavoritesList : Cmdlet
    {
        /// <summary>
        /// printer profile name
        /// </summary>
        private string _name;

        /// <summary>
        /// Name of the favorite list to get
        /// </summary>
        [Alias("Name")]
        [Parameter(Mandatory = true, Position = 1)]
        public string ListName
        {
            set { _name = value; }
        }

        /// <summary>
        /// Cmdlet main method
        /// </summary>
        protected override void ProcessRecord()
        {
            API.APIAccess ac = null;
            try
            {
                base.ProcessRecord();

                //Get the api access
                ac = CmdLetHelper.GetApiAccess(this);

                if (ac == null)
                    return;

                // The lookup is already scoped to the current user's ID, and ownership is still
                // checked again on the result before it is written.
                var fl = ac.FavoriteListOperations.GetListByName(_name, CmdLetHelper.CurrentUser.UserID);
                if (fl != null)
                {
                    if(FavListHelper.IsOwnList(fl, this))
                        WriteObject(new FavoritesList(fl));
                    else
                    {
                        //list is not dedicated for the current user
                        var eM = new ItemNotFoundException(CmdLetHelper.CommonResources.GetString(FunctionResults.AccessDenied.ToString()));
                        WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.ObjectNotFound, this));
                    }

                }
                else
                {
                    // A null result is reported with the API's last error. If that error is null,
                    // CmdLetHelper.WriteError writes nothing.
                    CmdLetHelper.WriteError(ac.FavoriteListOperations.GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (ac != null)
                    ac.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.Get, "FavoritesListByID")]
    public class GetFavoritesListByID : Cmdlet
    {
        /// <summary>
        /// printer profile id
        /// </summary>
        private string _id;

        /// <summary>
        /// ID of the favorite list object
        /// </summary>
        [Parameter(Mandatory = true, Position = 1)]
        [Alias("ID")]
        public string ListID
        {
            set { _id = value; }
        }

        /// <summary>
        /// Cmdlet main method
        /// </summary>
        protected override void ProcessRecord()
        {
            API.APIAccess ac = null;
            try
            {
                base.ProcessRecord();

                //Get the api access
                ac = CmdLetHelper.GetApiAccess(this);

                if (ac == null)
                    return;

                // A lookup by ID alone is not tied to a user, so IsOwnList is what keeps other
                // users' lists out of the output.
                var fl = ac.FavoriteListOperations.GetList(_id);
                if (fl != null)
                {
                    if (FavListHelper.IsOwnList(fl, this))
                        WriteObject(new FavoritesList(fl));
                    else
                    {
                        //list is not dedicated for the current user
                        var eM = new ItemNotFoundException(CmdLetHelper.CommonResources.GetString(FunctionResults.AccessDenied.ToString()));
                        WriteError(new ErrorRecord(eM, eM.ToString(), ErrorCategory.ObjectNotFound, this));
                    }
                }
                else
                {
                    CmdLetHelper.WriteError(ac.FavoriteListOperations.GetLastError(), this);
                }
            }
            catch (Exception ex)
            {
                WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
            finally
            {
                if (ac != null)
                    ac.Dispose();
            }
        }
    }

    [Cmdlet(VerbsCommon.New, "FavoritesList")]
    public class NewFavoritesList : Cmdlet
    {
        /// <summary>
        /// Cmdlet main method
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                base.ProcessRecord();

                //create a new instance and fill modifier
                var fl = new FavoritesList();
                // No API access is opened here. The only value filled in is the modifier, taken
                // from CurrentUser, which is built from the environment user name when no user is
                // cached.
                fl.SetModifier(CmdLetHelper.CurrentUser.LogName);
                WriteObject(fl);
            }
            catch (Exception ex)
            {
                WriteError(new ErrorRecord(ex, ex.ToString(), ErrorCategory.WriteError, this));
            }
        }
    }
}
