/*
 * Exposes the LMP service contract by passing each call on to a backend API object. Every data
 * method creates its own API.APIAccess in a using block, starts it on the SQL Server database
 * backend, calls one member of an operations group (access accounts, auto-connect, favorite lists,
 * infrastructure, print servers, printers or general operations) and returns that member's result.
 * No connection or API state survives between calls. The only state shared across calls is the
 * static _Error: four methods fill it from an operations group's GetLastError when their call
 * fails, and GetLastError hands it back to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;


namespace JalteRix.LMP.Services
{
    using LMP = JalteRix.LMP.Classes;

    /// <summary>
    /// Holds no per-instance state, so any instance can serve any call; each method builds and
    /// disposes its own API access object.
    /// </summary>
    public class LMPHost : ILMPService
    {
        /// <summary>
        /// Holds the last failure recorded by GetListIDByName, ReadPrintserverPrinters,
        /// ReadPrintserverPrintersAsync or SaveLicense. Because it is static, every LMPHost
        /// instance and every caller share it. It is written only on failure paths and never reset,
        /// so a later successful call leaves an older error in place.
        /// </summary>
        private static FunctionResult _Error;

        /// <summary>
        /// Returns the configuration path.
        /// </summary>
        /// <returns></returns>
        private string GetConfigPath()
        {
            // The empty string is replaced by the next assignment, so the result is the directory
            // part of the executing assembly's file location. For example, an assembly at
            // X\bin\Host.dll yields X\bin.
            string configDir = string.Empty;

            configDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            return configDir;
        }

        #region IADObjectService Members

        /// <summary>
        /// Deletes an access account by its identifier string. The error message filled in by
        /// reference lives only in this method and is dropped, so a caller learns about a failure
        /// only through the false result.
        /// </summary>
        public bool DeleteAccessAccount(string AccountIdentifier)
        {
            // Returning from inside the using block evaluates the result first and then disposes
            // the API object, so the operation runs while the backend is still started.
            using (API.APIAccess api = new API.APIAccess())
            {
                // Every API-backed method in this type calls StartUp with the SQL Server backend
                // before it touches an operations property. New methods should keep that order.
                api.StartUp(BackendTypes.SQLServerDatabase);

                string ErrorMessage = string.Empty;

                return api.AccessAccountsOperations.DeleteAccessAccount(AccountIdentifier, ref ErrorMessage);
            }
        }

        /// <summary>
        /// Overload that deletes by account object rather than by identifier; unlike the string
        /// version, it passes no error-message argument.
        /// </summary>
        public bool DeleteAccessAccountObject(LMP.AccessAccount AccountObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AccessAccountsOperations.DeleteAccessAccount(AccountObject);
            }
        }

        /// <summary>
        /// Resolves a group identifier from a domain and group name through the general operations
        /// rather than the access-account operations.
        /// </summary>
        public string GetADGroupID(string Domain, string Group)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.GetADGroupID(Domain, Group);
            }
        }

        /// <summary>
        /// Returns whatever GetAccessAccount yields for the identifier, including its not-found
        /// result, unchanged.
        /// </summary>
        public LMP.AccessAccount GetAccessAccount(string AccountIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AccessAccountsOperations.GetAccessAccount(AccountIdentifier);
            }
        }

        /// <summary>
        /// Returns the full list of access accounts in a single backend call.
        /// </summary>
        public List<LMP.AccessAccount> GetAccessAccounts()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AccessAccountsOperations.GetAllAccessAccounts();
            }
        }

        /// <summary>
        /// Persists an AD group; the bool comes straight from SetADGroup.
        /// </summary>
        public bool SaveADGroup(LMP.ADGroup Group)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.SetADGroup(Group);
            }
        }

        /// <summary>
        /// Saves the account object through SetAccessAccount and returns its success flag.
        /// </summary>
        public bool SaveAccessAccount(LMP.AccessAccount AccountObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AccessAccountsOperations.SetAccessAccount(AccountObject);
            }
        }

        /// <summary>
        /// Looks up a user identifier from domain and user name through GetADUserID.
        /// </summary>
        public string GetADUserIdentifier(string Domain, string UserName)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.GetADUserID(Domain, UserName);
            }
        }

        /// <summary>
        /// Persists an AD user through SetADUser and returns its result.
        /// </summary>
        public bool SaveADUser(LMP.ADUser User)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.SetADUser(User);
            }
        }

        #endregion

        #region IAutoConnectService Members

        /// <summary>
        /// Deletes a computer by passing the whole object to the auto-connect operations.
        /// </summary>
        public bool DeleteComputer(LMP.Computer Computer)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.DeleteComputer(Computer);
            }
        }

        /// <summary>
        /// Deletes a department by object through the auto-connect operations.
        /// </summary>
        public bool DeleteDepartment(LMP.Department Department)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.DeleteDepartment(Department);
            }
        }

        /// <summary>
        /// Removes the link between one department and one group; the two identifiers together name
        /// the link.
        /// </summary>
        public bool DeleteDepartmentGroup(string DepartmentID, string GroupID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.DeleteDepartmentGroup(DepartmentID, GroupID);
            }
        }

        /// <summary>
        /// Removes one list assignment, identified by the list ID together with the object's type
        /// and ID.
        /// </summary>
        public bool DeleteListAssignment(string ListID, ItemTypes ObjectType, string ObjectID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.DeleteListAssignment(ListID, ObjectType, ObjectID);
            }
        }

        /// <summary>
        /// As in DeleteAccessAccount, the error message passed by reference is local and discarded,
        /// so only the bool reaches the caller.
        /// </summary>
        public bool DeleteProgramUser(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                string ErrorMessage = string.Empty;

                return api.AutoConnectOperations.DeleteProgramUser(UserID, ref ErrorMessage);
            }
        }

        /// <summary>
        /// Looks up a computer by its fully qualified domain name.
        /// </summary>
        public LMP.Computer GetComputerByFQDN(string FQDN)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetComputerByFQDN(FQDN);
            }
        }

        /// <summary>
        /// Looks up a computer by its NetBIOS name; otherwise the same path as the FQDN lookup.
        /// </summary>
        public LMP.Computer GetComputerByNetbiosName(string NetbiosName)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetComputerByNetbiosName(NetbiosName);
            }
        }

        /// <summary>
        /// Passes the constant true to GetAllComputers; callers cannot choose that argument through
        /// this method.
        /// </summary>
        public List<LMP.Computer> GetComputers()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetAllComputers(true);
            }
        }

        /// <summary>
        /// Passes the constant true to GetAllDepartments, as GetComputers does for computers.
        /// </summary>
        public List<LMP.Department> GetDepartments()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetAllDepartments(true);
            }
        }

        /// <summary>
        /// Fetches a single department by its identifier.
        /// </summary>
        public LMP.Department GetDepartment(string DepartmentID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetDepartment(DepartmentID);
            }
        }

        /// <summary>
        /// Fetches a department by its name instead of its identifier.
        /// </summary>
        public LMP.Department GetDepartmentByName(string DepartmentName)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetDepartmentByName(DepartmentName);
            }
        }

        /// <summary>
        /// Returns the groups linked to the given department.
        /// </summary>
        public List<LMP.ADGroup> GetDepartmentGroups(string DepartmentID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetDepartmentGroups(DepartmentID);
            }
        }

        /// <summary>
        /// Despite the singular name, this returns the whole list produced by GetAllProgramUsers.
        /// </summary>
        public List<LMP.ProgramUser> GetAllProgramUser()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetAllProgramUsers();
            }
        }

        /// <summary>
        /// Returns the assignments of one object, keyed by type and ID, as base-class objects, so
        /// callers must inspect the concrete type of each entry.
        /// </summary>
        public List<LMP.BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetListAssignments(ObjectType, ObjectID);
            }
        }

        /// <summary>
        /// The public name and the operation name differ in word order
        /// (GetPrinterIDs4GroupsCanPrint calls GetPrinterIDsCanPrint4Groups). The groups and the
        /// user are passed unchanged, and printer identifiers come back as strings.
        /// </summary>
        public List<string> GetPrinterIDs4GroupsCanPrint(List<LMP.ADGroup> Groups, LMP.ProgramUser User)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetPrinterIDsCanPrint4Groups(Groups, User);
            }
        }

        /// <summary>
        /// Same kind of query as the group version, but keyed only by domain and user name.
        /// </summary>
        public List<string> GetPrinterIDs4UsersCanPrint(string Domain, string Username)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetPrinterIDsCanPrint4User(Domain, Username);
            }
        }

        /// <summary>
        /// Returns favorite-printer objects for a user ID combined with a group list, through
        /// GetPrinters4DepartmentUser.
        /// </summary>
        public List<LMP.FavoritePrinter> GetPrinters4DepartmentMember(List<LMP.ADGroup> Groups, string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetPrinters4DepartmentUser(Groups, UserID);
            }
        }

        /// <summary>
        /// Single-argument overload of GetProgramUser that looks the user up by identifier.
        /// </summary>
        public LMP.ProgramUser GetProgramUserViaID(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetProgramUser(UserID);
            }
        }

        /// <summary>
        /// Three-argument overload of the same operation. DontCreate is passed through unchanged,
        /// so its effect is decided entirely by GetProgramUser.
        /// </summary>
        public LMP.ProgramUser GetProgramUser(string Username, string Domain, bool DontCreate)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetProgramUser(Username, Domain, DontCreate);
            }
        }

        /// <summary>
        /// Returns only the identifier string, not the full program-user object.
        /// </summary>
        public string GetProgramUserIdentifier(string Username, string Domain)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetProgramUserID(Username, Domain);
            }
        }

        /// <summary>
        /// Returns the count from GetProgrammUserCount as an int.
        /// </summary>
        public int GetNumberOfUser()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetProgrammUserCount();
            }
        }

        /// <summary>
        /// Saves a computer object and returns the auto-connect result.
        /// </summary>
        public bool SaveComputer(LMP.Computer Computer)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.SaveComputer(Computer);
            }
        }

        /// <summary>
        /// Saves a department object through SaveDepartment.
        /// </summary>
        public bool SaveDepartment(LMP.Department Department)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.SaveDepartment(Department);
            }
        }

        /// <summary>
        /// Creates the department-to-group link that DeleteDepartmentGroup removes, using the same
        /// pair of identifiers.
        /// </summary>
        public bool SaveDepartmentGroup(string DepartmentID, string GroupID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.SaveDepartmentGroup(DepartmentID, GroupID);
            }
        }

        /// <summary>
        /// Counterpart of DeleteListAssignment. It uses the same list, type and object keys, plus a
        /// Modifier string that is passed on as given.
        /// </summary>
        public bool SaveListAssignment(string ListID, ItemTypes ObjectType, string ObjectID, string Modifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.SaveListAssignment(ListID, ObjectType, ObjectID, Modifier);
            }
        }

        /// <summary>
        /// Saves a program user through SetProgramUser.
        /// </summary>
        public bool SaveProgramUser(LMP.ProgramUser User)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.SetProgramUser(User);
            }
        }

        /// <summary>
        /// Deletes the temporary items stored under the given Guid key.
        /// </summary>
        public bool DeleteTempItems(Guid Key)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.DeleteUserTempItems(Key);
            }
        }

        /// <summary>
        /// Returns the timestamp stored for the temporary items under the key, as a long.
        /// </summary>
        public long GetTimeStampTempItems(Guid Key)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.GetUserTempItemsTimeStamp(Key);
            }
        }

        /// <summary>
        /// Stores one temporary item under the key, together with its domain, item name and
        /// timestamp. It pairs with GetTimeStampTempItems and DeleteTempItems, which use the same
        /// Guid.
        /// </summary>
        public bool SetTempItem(Guid Key, string Domain, string ItemName, long TimeStamp)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.AutoConnectOperations.SetUserTempItem(Key, Domain, ItemName, TimeStamp);
            }
        }

        #endregion

        #region IFavoriteListService Members

        /// <summary>
        /// Deletes a favorite list by passing the list object to DeleteList.
        /// </summary>
        public bool DeleteFavoriteList(LMP.FavoriteList FavoriteListObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.DeleteList(FavoriteListObject);
            }
        }

        /// <summary>
        /// Removes one printer, by identifier, from every favorite list in a single backend call.
        /// </summary>
        public bool DeleteFavoritePrinterInAllLists(string PrinterIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.DeletePrinterInAllLists(PrinterIdentifier);
            }
        }

        /// <summary>
        /// Returns every favorite list for the given user ID.
        /// </summary>
        public List<LMP.FavoriteList> GetAllFavoriteLists(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.GetAllList(UserID);
            }
        }

        /// <summary>
        /// Returns the public favorite lists; no user is passed.
        /// </summary>
        public List<LMP.FavoriteList> GetPublicFavoriteLists()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.GetPublicLists();
            }
        }

        /// <summary>
        /// Fetches one favorite list by its identifier.
        /// </summary>
        public LMP.FavoriteList GetFavoriteList(string ListIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.GetList(ListIdentifier);
            }
        }

        /// <summary>
        /// Finds a list by name for a user and returns only its identifier. The result is the
        /// list's Identifier when found, and an empty string otherwise.
        /// </summary>
        public string GetListIDByName(string ListName, string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                LMP.FavoriteList List = api.FavoriteListOperations.GetListByName(ListName, UserID);

                if (List != null)
                    return List.Identifier;
                else
                {
                    // Only this not-found branch records an error, so after an empty result
                    // GetLastError describes why. A found list leaves _Error as it was.
                    _Error = api.FavoriteListOperations.GetLastError();

                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the user's favorite list of local printers through GetListLocalPrinters.
        /// </summary>
        public LMP.FavoriteList GetLocalPrintersFavoriteList(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.GetListLocalPrinters(UserID);
            }
        }

        /// <summary>
        /// Returns the printers held in one favorite list.
        /// </summary>
        public List<LMP.FavoritePrinter> GetFavoriteListPrinters(string ListIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.GetListPrinters(ListIdentifier);
            }
        }

        /// <summary>
        /// Hands the whole collection to SaveAllList in one call, so the single bool covers all
        /// lists.
        /// </summary>
        public bool SaveAllLists(List<LMP.FavoriteList> ListObjects)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.SaveAllList(ListObjects);
            }
        }

        /// <summary>
        /// Saves one favorite list through SaveList.
        /// </summary>
        public bool SaveFavoriteList(LMP.FavoriteList FavoriteListObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.FavoriteListOperations.SaveList(FavoriteListObject);
            }
        }

        #endregion

        #region IInfrastructureService Members

        /// <summary>
        /// Deletes one infrastructure object by passing the object to the infrastructure
        /// operations.
        /// </summary>
        public bool DeleteInfrastructureObject(LMP.InfrastructureObject InfrastructureObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.DeleteInfrastructureObject(InfrastructureObject);
            }
        }

        /// <summary>
        /// Returns the result of GetCompleteInfrastructureObjects as the full list.
        /// </summary>
        public List<LMP.InfrastructureObject> GetAllInfrastructureObjects()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.GetCompleteInfrastructureObjects();
            }
        }

        /// <summary>
        /// Fetches one infrastructure object by identifier.
        /// </summary>
        public LMP.InfrastructureObject GetInfrastructureObject(string ObjectIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.GetInfrastructureObject(ObjectIdentifier);
            }
        }

        /// <summary>
        /// Resolves an identifier from a name, an item type and a parent identifier, so the same
        /// name can be looked up under different parents.
        /// </summary>
        public string GetInfrastructureObjectIDByName(string Name, ItemTypes Type, string ParentObjectIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.GetInfrastructureObjectIdentifierByName(Name, Type, ParentObjectIdentifier);
            }
        }

        /// <summary>
        /// Returns, for each item type, a list of type/string pairs exactly as the infrastructure
        /// operations build it.
        /// </summary>
        public Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.GetInfrastructureObjectsConfiguration();
            }
        }

        /// <summary>
        /// Returns the type description for one item type.
        /// </summary>
        public LMP.InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.GetInfrastructureObjectType(ObjectType);
            }
        }

        /// <summary>
        /// Returns all type descriptions, keyed by item type.
        /// </summary>
        public Dictionary<ItemTypes, LMP.InfrastructureObjectType> GetInfrastructureObjectTypes()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.GetInfrastructureObjectTypes();
            }
        }

        /// <summary>
        /// Saves a list of objects through SetInfrastructureObjectList; the single bool covers the
        /// whole list.
        /// </summary>
        public bool SaveInfrastructureObjects(List<LMP.InfrastructureObject> Objects)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.SetInfrastructureObjectList(Objects);
            }
        }

        /// <summary>
        /// Saves a single object; the list variant above is the batch form.
        /// </summary>
        public bool SetInfrastructureObject(LMP.InfrastructureObject InfrastructurObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.InfrastructureOperations.SetInfrastructureObject(InfrastructurObject);
            }
        }

        #endregion

        #region IPrintserverService Members

        /// <summary>
        /// Resolves the identifier to an object by calling GetPrintserver, which opens, starts and
        /// disposes a second APIAccess while this one is still open. Whatever that lookup returns
        /// is passed straight to DeletePrintserver.
        /// </summary>
        public bool DeletePrintserver(string PrintserverIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.DeletePrintserver(GetPrintserver(PrintserverIdentifier));
            }
        }

        /// <summary>
        /// Returns every print server known to the backend.
        /// </summary>
        public List<LMP.Printserver> GetAllPrintserver()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.GetAllPrintserver();
            }
        }

        /// <summary>
        /// Returns the printers stored for the given print-server object.
        /// </summary>
        public List<LMP.PrinterObject> GetPrinterFromPrintserver(LMP.Printserver PrintserverObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.GetPrinters(PrintserverObject);
            }
        }

        /// <summary>
        /// Narrows the printers of one print server to an AD member, given by its ID and item type.
        /// </summary>
        public List<LMP.PrinterObject> GetPrinter4ADMemberFromPrintserver(LMP.Printserver PrintserverObject, string MemberID, ItemTypes MemberType)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.GetPrinters4ADMember(PrintserverObject, MemberID, MemberType);
            }
        }

        /// <summary>
        /// Reads printers for a print server and a user through GetPrintersFromTempTable.
        /// </summary>
        public List<LMP.PrinterObject> GetPrinterFromPrintserverTemp(LMP.Printserver PrintserverObject, LMP.ProgramUser User)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.GetPrintersFromTempTable(PrintserverObject, User);
            }
        }

        /// <summary>
        /// Returns the print server's Identifier, or an empty string when GetPrintserverByName
        /// yields null. Unlike GetListIDByName, the not-found case does not touch _Error.
        /// </summary>
        public string GetPrintserverIDByName(string PrintserverName)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                LMP.Printserver ps = api.PrintserverOperations.GetPrintserverByName(PrintserverName);

                if (ps != null)
                    return ps.Identifier;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fetches a print-server object by identifier; DeletePrintserver relies on this method.
        /// </summary>
        public LMP.Printserver GetPrintserver(string PrintserverIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.GetPrintserver(PrintserverIdentifier);
            }
        }

        /// <summary>
        /// Reads the printers of the identified print server. OverwriteProperties is passed on
        /// unchanged.
        /// </summary>
        public List<LMP.PrinterObject> ReadPrintserverPrinters(string PrintserverIdentifier, bool OverwriteProperties)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                List<LMP.PrinterObject> result = api.PrintserverOperations.ReadPrinters(PrintserverIdentifier, OverwriteProperties);

                // Either branch returns what ReadPrinters produced; the null branch only adds
                // recording of the error for GetLastError.
                if (result != null)
                    return result;
                else
                {
                    _Error = api.PrintserverOperations.GetLastError();

                    return null;
                }
            }
        }

        /// <summary>
        /// Returns true when ReadPrinters_Async reports success. On false, it stores the operations
        /// group's last error before returning false.
        /// </summary>
        public bool ReadPrintserverPrintersAsync(string PrintserverIdentifier, bool OverwriteProperties)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                // Local cancellation flag that starts as false and is passed by reference. Its
                // value after the call is not read here.
                bool CancellationPending = false;

                api.StartUp(BackendTypes.SQLServerDatabase);

                bool result = api.PrintserverOperations.ReadPrinters_Async(PrintserverIdentifier, OverwriteProperties,
                    ref CancellationPending);

                if (result)
                    return true;
                else
                {
                    _Error = api.PrintserverOperations.GetLastError();

                    return false;
                }
            }
        }

        /// <summary>
        /// Saves one print-server object through SetPrintserver.
        /// </summary>
        public bool SavePrintserverObject(LMP.Printserver PrintserverObject)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.SetPrintserver(PrintserverObject);
            }
        }

        /// <summary>
        /// Saves a list of print servers; SaveAll is passed to SetPrintserverList unchanged.
        /// </summary>
        public bool SavePrintserverList(List<LMP.Printserver> PrintserverObjects, bool SaveAll)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrintserverOperations.SetPrintserverList(PrintserverObjects, SaveAll);
            }
        }

        /// <summary>
        /// Deletes a printer by object through the printer operations.
        /// </summary>
        public bool DeletePrinter(LMP.PrinterObject Printer)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.DeletePrinter(Printer);
            }
        }

        /// <summary>
        /// Removes the permissions stored for one printer identifier.
        /// </summary>
        public bool DeletePrinterPermissions(string PrinterIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.DeletePrinterPermissions(PrinterIdentifier);
            }
        }

        /// <summary>
        /// Returns the saved drivers as a dictionary keyed by string.
        /// </summary>
        public Dictionary<string, LMP.PrinterDriver> GetAllPrinterDriver()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.GetSavedPrinterDriver();
            }
        }

        /// <summary>
        /// Returns the local printers for the given user ID.
        /// </summary>
        public List<LMP.PrinterObject> GetLocalPrinter(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.GetLocalPrinter(UserID);
            }
        }

        /// <summary>
        /// Fetches one printer by identifier.
        /// </summary>
        public LMP.PrinterObject GetPrinter(string PrinterIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.GetPrinter(PrinterIdentifier);
            }
        }

        /// <summary>
        /// Despite the name, this calls GetPrinterPermissions and returns that result as a list of
        /// AD groups.
        /// </summary>
        public List<LMP.ADGroup> GetPrinterADGroupsList(string PrinterIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.GetPrinterPermissions(PrinterIdentifier);
            }
        }

        /// <summary>
        /// Looks up a printer by name and UNC path together; the API object is named Service here,
        /// with the same lifetime as in the other methods.
        /// </summary>
        public LMP.PrinterObject GetPrinterByNameUncPath(string PrinterName, string UNCPath)
        {
            using (API.APIAccess Service = new API.APIAccess())
            {
                Service.StartUp(BackendTypes.SQLServerDatabase);

                return Service.PrinterOperations.GetPrinterByUNCPath(PrinterName, UNCPath);
            }
        }

        /// <summary>
        /// Looks up one driver by name.
        /// </summary>
        public LMP.PrinterDriver GetPrinterDriverByName(string Drivername)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.GetPrinterDriverByName(Drivername);
            }
        }

        /// <summary>
        /// Resolves a printer identifier from a print-server identifier and a printer name.
        /// </summary>
        public string GetPrinterIdentifier(string PrinterServerIdentifier, string PrinterName)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.GetPrinterIdentifier(PrinterServerIdentifier, PrinterName);
            }
        }

        /// <summary>
        /// Calls SaveLocalPrinter with the printer object and returns its result.
        /// </summary>
        public bool SavePrinter(LMP.PrinterObject Printer, PrinterSaveType SaveType)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.SaveLocalPrinter(Printer);
            }
        }

        /// <summary>
        /// Stores permissions for one AD item (identifier and type) on one printer; the Modifier
        /// string is passed on as given.
        /// </summary>
        public bool SavePrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, LMP.PrinterPermissions Permissions, string Modifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.PrinterOperations.SetPrinterPermissions(PrinterIdentifier, ADItemIdentifier, ADItemType, Permissions, Modifier);
            }
        }

        /// <summary>
        /// Sends each driver in the dictionary's values to SetPrinterDriver in turn, using one API
        /// object for the whole loop. The dictionary keys are not used. A null dictionary throws
        /// when the foreach reads Values.
        /// </summary>
        public bool SetPrinterDriver(Dictionary<string, LMP.PrinterDriver> Drivers)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                foreach (LMP.PrinterDriver currentDriver in Drivers.Values)
                {
                    api.PrinterOperations.SetPrinterDriver(currentDriver);
                }
            }

            // The return value is fixed at true once the loop ends, and the per-driver results are
            // not collected. With three drivers, for example, three SetPrinterDriver calls run and
            // then true is returned.
            return true;
        }

        #endregion

        #region IGeneralService Members

        /// <summary>
        /// Returns all stored licenses through the general operations.
        /// </summary>
        public List<LMP.License> GetAllLicenses()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.GetAllLicenses();
            }
        }

        /// <summary>
        /// Checks, by the long file identifier, whether a license key is in use.
        /// </summary>
        public bool IsLicensekeyInUse(long FileIdentifier)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.IsLicenseInUse(FileIdentifier);
            }
        }

        /// <summary>
        /// Imports a license from its name and content. On success it returns true without touching
        /// _Error.
        /// </summary>
        public bool SaveLicense(string Licensename, string License)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                if (api.GeneralOperations.ImportLicense(Licensename, License))
                    return true;
                else
                {
                    // On a failed import, the general operations' last error is saved so a client
                    // can fetch it with GetLastError after seeing false.
                    _Error = api.GeneralOperations.GetLastError();

                    return false;
                }
            }
        }

        /// <summary>
        /// Passes DaysAgo to DeleteLogEntries as given; this method does no range check.
        /// </summary>
        public bool DeleteLogEntries(int DaysAgo)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.DeleteLogEntries(DaysAgo);
            }
        }

        /// <summary>
        /// The public signature takes the date first, but GetLogEntriesFromDateTime expects the
        /// type list first, so the arguments are swapped here on purpose to match.
        /// </summary>
        public List<LMP.LogEntry> GetLogsFromDateTime(DateTime FromDate, List<LMP.LogEntry.LogTypes> LogTypes)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.GetLogEntriesFromDateTime(LogTypes, FromDate);
            }
        }

        /// <summary>
        /// Writes one log entry through SaveLogEntry.
        /// </summary>
        public bool WriteLogEntry(LMP.LogEntry Entry)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.SaveLogEntry(Entry);
            }
        }

        /// <summary>
        /// Deletes the program settings stored for one user ID.
        /// </summary>
        public bool DeleteProgramSettings(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.DeleteProgramSettings(UserID);
            }
        }

        /// <summary>
        /// Fetches one global setting, selected by its ProgramSettings enum value.
        /// </summary>
        public LMP.ProgramSetting GetGlobalProgramSetting(LMP.ProgramSetting.ProgramSettings SettingID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.GetGlobalProgramSetting(SettingID);
            }
        }

        /// <summary>
        /// Converts the dictionary of settings from GetSettings into a plain list.
        /// </summary>
        public List<LMP.ProgramSetting> GetProgramSettings(string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {

                api.StartUp(BackendTypes.SQLServerDatabase);

                Dictionary<LMP.ProgramSetting.ProgramSettings, LMP.ProgramSetting> Settings = api.GeneralOperations.GetSettings(UserID);

                // A null dictionary stays null for the caller. Otherwise the list holds the
                // dictionary's values in its enumeration order and drops the keys, so an empty
                // dictionary gives an empty list.
                if (Settings == null)
                    return null;
                else
                    return Settings.Values.ToList<LMP.ProgramSetting>();
            }
        }

        /// <summary>
        /// Saves one per-user setting through SetProgramSetting.
        /// </summary>
        public bool SaveProgramSetting(LMP.ProgramSetting Setting)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.SetProgramSetting(Setting);
            }
        }

        /// <summary>
        /// Saves a global setting; the separate method keeps it apart from the per-user
        /// SetProgramSetting path.
        /// </summary>
        public bool SaveGlobalProgramSetting(LMP.ProgramSetting Setting)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.SetGlobalProgramSetting(Setting);
            }
        }

        /// <summary>
        /// Saves a whole list of settings for one user in a single SetSettings call.
        /// </summary>
        public bool SaveProgramSettings(List<LMP.ProgramSetting> Settings, string UserID)
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.SetSettings(Settings, UserID);
            }
        }

        /// <summary>
        /// Builds and starts an API object like every data call and then returns IsApiExists, so
        /// the check goes through the same startup path.
        /// </summary>
        public bool IsEndpointAvailable()
        {
            using (API.APIAccess api = new API.APIAccess())
            {
                api.StartUp(BackendTypes.SQLServerDatabase);

                return api.GeneralOperations.IsApiExists();
            }
        }

        /// <summary>
        /// Returns the static slot described at the field: the most recent recorded failure from
        /// any caller, or the field's default value if none of the four recording methods has
        /// failed yet.
        /// </summary>
        public FunctionResult GetLastError()
        {
            return _Error;
        }

        #endregion
    }
}
