/*
 * Forwards the program's data operations to the LMP service over a WCF channel, returning each
 * service answer unchanged in most cases. Most operations first call CheckChannel, which opens the
 * channel factory and builds the service proxy, or replaces a proxy whose channel has faulted;
 * with no factory they return a default value (false, null, 0 or an empty string) without
 * contacting the service. Operations the service contract lacks are handled in one of three ways:
 * they record a "not offered" error in _LastError, they throw NotImplementedException, or they are
 * built from other calls, such as lookups taken from a full list. Each proxy is wrapped in
 * ContextFreeCalls, so every service call runs with no SynchronizationContext on the calling
 * thread. _channel, _host and _LastError are the shared state; Dispose closes the factory when it
 * is opening or opened.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Interfaces;
using System.ServiceModel;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using System.Resources;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;

namespace JalteRix.LMP.DataLayer.WCF
{
    /// <summary>
    /// Exceptions thrown by the service proxy are not caught here, except in BackendExists. They
    /// reach the caller as the service's own exception, because ContextFreeCalls unwraps the
    /// reflection wrapper.
    /// </summary>
    internal class WCFOperations : IDataOperations, IDisposable
    {
        /// <summary>
        /// Factory from which every proxy is made. It is null after the parameterless constructor
        /// and set by the other one, and BackendExists replaces it after an
        /// EndpointNotFoundException. While it is null, CheckChannel returns false and every
        /// forwarding call returns its default value.
        /// </summary>
        ChannelFactory<ILMPService> _channel;
        /// <summary>
        /// Proxy created from _channel. It is recreated when CheckChannel finds the factory
        /// neither opening nor opened, or finds the proxy itself faulted.
        /// </summary>
        ILMPService _host;
        /// <summary>
        /// Holds the last error fetched from the service. It is overwritten only after
        /// ReadPrintersFromPrintserver, ReadPrintersFromPrintserverAsync,
        /// GetPrinterIdentifierByName or SaveLicense report failure, or by an operation that the
        /// service does not offer, and is never cleared on success, so it can describe an older
        /// call.
        /// </summary>
        FunctionResult _LastError = new FunctionResult();

        /// <summary>
        /// _channel stays null here, so each operation that goes through CheckChannel returns its
        /// default. BackendExists also returns false, because it checks the channel before it could
        /// ever reach the code that replaces the factory.
        /// </summary>
        public WCFOperations()
        {

        }
        /// <summary>
        /// The factory is stored as given and is not opened here. The first CheckChannel opens it
        /// unless it is already opening or opened.
        /// </summary>
        public WCFOperations(ChannelFactory<ILMPService> LMPChannel)
        {
            this._channel = LMPChannel;

        }
        /// <summary>
        /// Makes _host usable before a service call and reports whether a factory exists at all. It
        /// returns false only when _channel is null, and clears _host in that case; every other
        /// path returns true. The proxy is rebuilt when the factory still has to be opened or when
        /// the existing proxy's channel has faulted.
        /// </summary>
        private bool CheckChannel()
        {
            if (this._channel == null)
            {
                this._host = null;
                return false;
            }
            switch (this._channel.State)
            {
                // In these states the existing _host is kept unless it has faulted. This assumes a
                // proxy was already created when the factory reached them, which holds if the
                // factory was first opened here; a factory passed in already opened leaves _host null.
                case CommunicationState.Opening:
                case CommunicationState.Opened:
                    // The channel's state is read from the _Service held by the ContextFreeCalls
                    // behind the transparent proxy, which is the object CreateChannel returned. A
                    // null _host leaves proxy null.
                    var proxy = this._host == null ? null : ((ContextFreeCalls)RemotingServices.GetRealProxy(this._host))._Service as ICommunicationObject;
                    // A channel that has faulted cannot carry further calls, so it gets a new one.
                    // A proxy that is null or not faulted is left as it is.
                    if (proxy != null && proxy.State == CommunicationState.Faulted)
                    {
                        // Abort is used here because Close on a faulted communication object
                        // throws.
                        proxy.Abort();
                        // The new channel comes from the same factory and is wrapped again, so
                        // that its calls also run without a synchronization context.
                        this._host = (ILMPService)new ContextFreeCalls(this._channel.CreateChannel()).GetTransparentProxy();
                    }
                    break;
                default:
                    // Open is called in every state other than Opening and Opened. Any exception
                    // it throws reaches the caller of the operation.
                    this._channel.Open();
                    // Each time the factory is opened here, a new proxy replaces any earlier
                    // _host.
                    this._host = (ILMPService)new ContextFreeCalls(this._channel.CreateChannel()).GetTransparentProxy();
                    break;
            }
            return true;
        }
        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IDisposable reference, for example by a using statement. With no factory, or with a
        /// factory in any state other than Opening or Opened, it does nothing. _host is not
        /// cleared.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this._channel != null)
            {
                switch (this._channel.State)
                {
                    case CommunicationState.Opening:
                    case CommunicationState.Opened:
                        break;
                    default:
                        return;
                }
                this._channel.Close();
            }
        }
        #region IDataOperations Members

        /// <summary>
        /// Reports whether the service answers IsEndpointAvailable. If the endpoint is not found,
        /// it switches once to the factory from ConfigClass.GetChannelFactory2 and asks again. Any
        /// other exception from the first attempt yields false.
        /// </summary>
        public bool BackendExists(Configuration ConfigClass)
        {
            if (this.CheckChannel() == false)
                return false;
            try
            {
                return this._host.IsEndpointAvailable();
            }
            catch (EndpointNotFoundException)
            {
                // The replacement factory stays in _channel for all later calls, not only for this
                // check. If it is null, the next CheckChannel returns false.
                this._channel = ConfigClass.GetChannelFactory2();
                if (this.CheckChannel() == false)
                    return false;
                // This retry runs inside a catch block, so an exception here is not caught by the
                // catch (Exception) below and reaches the caller.
                return this._host.IsEndpointAvailable();
            }
            catch (Exception)
            { }
            // This line is reached only after an exception other than EndpointNotFoundException.
            return false;
        }
        /// <summary>
        /// CurrentVersion is not used. Like CreateBackend and UpdateBackend, this returns false
        /// without contacting the service and leaves the reason in GetLastError.
        /// </summary>
        public bool BackendUpToDate(string CurrentVersion)
        {
            this.SetNotOfferedError("BackendUpToDate");
            return false;
        }
        public bool CreateBackend()
        {
            this.SetNotOfferedError("CreateBackend");
            return false;
        }
        public bool UpdateBackend()
        {
            this.SetNotOfferedError("UpdateBackend");
            return false;
        }
        /// <summary>
        /// Stores the error of an operation that the ILMPService contract does not offer, in the
        /// place where a failed call stores the service's error.
        /// </summary>
        private void SetNotOfferedError(string OperationName)
        {
            // A fresh object is made so that a FunctionResult handed out earlier by GetLastError
            // keeps its own content.
            this._LastError = new FunctionResult();
            this._LastError.Result = FunctionResults.ErrorOccurred;
            this._LastError.ErrorMessage = string.Format("The LMP service offers no operation {0}.", OperationName);
        }
        public bool DeleteTempItems(Guid Key)
        {
            // This is the pattern of the plain forwarding operations: check the channel, return
            // the default if there is no factory, otherwise return the service's answer as it is.
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteTempItems(Key);
        }
        public FunctionResult GetLastError()
        {
            // A service's GetLastError can hand back null and it is stored as received, so null is
            // turned into an empty result here. Callers never get null from this method.
            if (this._LastError == null)
                return new FunctionResult();
            return this._LastError;
        }
        public long GetTimeStampTempItems(Guid Key)
        {
            // With no factory, the time stamp returned is 0.
            if (this.CheckChannel() == false)
                return 0;
            return this._host.GetTimeStampTempItems(Key);
        }
        public bool SetTempItem(Guid Key, string Domain, string ItemName, long TimeStamp)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SetTempItem(Key, Domain, ItemName, TimeStamp);
        }

        public bool DeleteAccessAccount(string AccountIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteAccessAccount(AccountIdentifier);
        }
        /// <summary>
        /// The object overload maps to the service operation DeleteAccessAccountObject. The string
        /// overload maps to DeleteAccessAccount.
        /// </summary>
        public bool DeleteAccessAccount(AccessAccount AccountObject)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteAccessAccountObject(AccountObject);
        }
        public AccessAccount GetAccessAccount(string AccountIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAccessAccount(AccountIdentifier);
        }
        /// <summary>
        /// The service offers no lookup by name: the identifier is taken from the account of
        /// that display name in GetAccessAccounts.
        /// </summary>
        public string GetAccessAccountIdentifierByName(string Name)
        {
            var Accounts = this.GetAccessAccounts();
            // Both a missing list (no factory) and a name that matches no account give an empty
            // string, never null.
            if (Accounts == null)
                return String.Empty;
            // Names are compared ignoring case with the current culture, so "Print" matches
            // "PRINT". Find returns the first match, so when two accounts share a display name,
            // only the first one's identifier is returned.
            var Account = Accounts.Find(Item => String.Compare(Item.ItemName, Name, true) == 0);
            return Account == null ? String.Empty : Account.Identifier;
        }
        public List<AccessAccount> GetAccessAccounts()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAccessAccounts();
        }
        public bool SaveAccessAccount(AccessAccount AccountObject)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveAccessAccount(AccountObject);
        }

        public string GetADUserIdentifier(string Domain, string UserName)
        {
            // With no factory this returns String.Empty. GetProgramUserIdentifier returns null in
            // the same case.
            if (this.CheckChannel() == false)
                return String.Empty;
            return this._host.GetADUserIdentifier(Domain, UserName);
        }
        public bool SaveADUser(ADUser User)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveADUser(User);
        }

        public bool DeleteComputer(Computer Computer)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteComputer(Computer);
        }
        public bool DeleteDepartment(Department Department)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteDepartment(Department);
        }
        public bool DeleteDepartmentGroup(string DepartmentID, string GroupID)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteDepartmentGroup(DepartmentID, GroupID);
        }
        public bool DeleteListAssignment(string ListID, ItemTypes ObjectType, string ObjectID)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteListAssignment(ListID, ObjectType, ObjectID);
        }
        public bool DeleteProgramUser(string UserIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteProgramUser(UserIdentifier);
        }

        public string GetADGroupIdentifier(string Domain, string GroupName)
        {
            if (this.CheckChannel() == false)
                return string.Empty;
            // Maps to the service operation GetADGroupID.
            return this._host.GetADGroupID(Domain, GroupName);
        }
        public Computer GetComputerByFQDN(string FQDN)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetComputerByFQDN(FQDN);
        }
        public Computer GetComputerByNetbiosName(string NetbiosName)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetComputerByNetbiosName(NetbiosName);
        }
        public Department GetDepartment(string Identifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetDepartment(Identifier);
        }
        public Department GetDepartmentByName(string DepartmentName)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetDepartmentByName(DepartmentName);
        }
        public List<JalteRix.LMP.Classes.Computer> GetAllComputers()
        {
            if (this.CheckChannel() == false)
                return null;
            // The service operation is named GetComputers.
            return this._host.GetComputers();
        }
        public List<Department> GetAllDepartments()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetDepartments();
        }
        public List<JalteRix.LMP.Classes.ProgramUser> GetAllProgramUsers()
        {
            if (this.CheckChannel() == false)
                return null;
            // The service operation is named GetAllProgramUser.
            return this._host.GetAllProgramUser();
        }
        public List<string> GetCanPrintPrinterIDs4Groups(List<ADGroup> ADGroups, ProgramUser User)
        {
            if (this.CheckChannel() == false)
                return null;
            // The groups and user are passed to GetPrinterIDs4GroupsCanPrint in the same order.
            return this._host.GetPrinterIDs4GroupsCanPrint(ADGroups, User);
        }
        public List<string> GetCanPrintPrinterIDs4Users(string Domain, string Username)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrinterIDs4UsersCanPrint(Domain, Username);
        }
        public string GetCurrentProgramUserIdentifier(string Username, string Domain)
        {
            // No channel check is needed here, because GetProgramUserIdentifier makes it. The
            // current user is identified only by the Username and Domain given.
            return this.GetProgramUserIdentifier(Username, Domain);
        }
        public List<ADGroup> GetDepartmentGroups(string DepartmentID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetDepartmentGroups(DepartmentID);
        }
        public List<BaseObjectClass> GetListAssignments(ItemTypes ObjectType, string ObjectID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetListAssignments(ObjectType, ObjectID);
        }
        public List<FavoritePrinter> GetPrinters4DepartmentMembership(List<ADGroup> ADGroups, string UserID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrinters4DepartmentMember(ADGroups, UserID);
        }
        public ProgramUser GetProgramUser(string UserIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetProgramUserViaID(UserIdentifier);
        }
        public ProgramUser GetProgramUser(string Username, string Domain)
        {
            if (this.CheckChannel() == false)
                return null;
            // The service's third argument is always passed as true.
            return this._host.GetProgramUser(Username, Domain, true);
        }
        public int GetProgramUsersCount()
        {
            if (this.CheckChannel() == false)
                return 0;
            // Maps to GetNumberOfUser, and gives 0 with no factory.
            return this._host.GetNumberOfUser();
        }
        public string GetProgramUserIdentifier(string Username, string Domain)
        {
            // This returns null with no factory, while GetADUserIdentifier and
            // GetADGroupIdentifier return an empty string, so a caller checking for a missing
            // identifier should treat null and empty alike.
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetProgramUserIdentifier(Username, Domain);
        }
        public bool SaveComputer(Computer Machine)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveComputer(Machine);
        }
        /// <summary>
        /// The service has no list save: a NotImplementedException makes the API save or delete
        /// each computer with its list assignments and change log.
        /// </summary>
        public bool SaveComputersList(List<Computer> Computers)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The service has no list save: a NotImplementedException makes the API save or delete
        /// each department with its groups, list assignments and change log.
        /// </summary>
        public bool SaveDepartmentsList(List<Department> Departments)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The service has no list save: a NotImplementedException makes the API save or delete
        /// each program user.
        /// </summary>
        public bool SaveProgramUsersList(List<ProgramUser> Users)
        {
            throw new NotImplementedException();
        }
        public bool SaveCurrentProgramUser(ProgramUser UserSettings)
        {
            // This goes through SaveProgramUser exactly as for any other user, including its
            // channel check.
            return this.SaveProgramUser(UserSettings);
        }
        public bool SaveADGroup(ADGroup Group)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveADGroup(Group);
        }
        public bool SaveDepartment(Department Department)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveDepartment(Department);
        }
        public bool SaveDepartmentGroup(string DepartmentID, string GroupID)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveDepartmentGroup(DepartmentID, GroupID);
        }
        public bool SaveListAssignment(string ListID, ItemTypes ObjectType, string ObjectID, string Modifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveListAssignment(ListID, ObjectType, ObjectID, Modifier);
        }
        public bool SaveProgramUser(ProgramUser UserSettings)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveProgramUser(UserSettings);
        }

        public bool DeleteFavoriteList(FavoriteList FavoriteListObject)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteFavoriteList(FavoriteListObject);
        }
        public bool DeleteFavoritePrinterInAllLists(string PrinterIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteFavoritePrinterInAllLists(PrinterIdentifier);
        }
        public List<FavoriteList> GetAllFavoriteLists(string UserID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAllFavoriteLists(UserID);
        }
        public List<FavoriteList> GetAllPublicFavoriteLists()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPublicFavoriteLists();
        }
        public FavoriteList GetFavoriteList(string FavoriteListIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetFavoriteList(FavoriteListIdentifier);
        }
        public string GetListIdentifierByName(string ListName, string UserID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetListIDByName(ListName, UserID);
        }
        public FavoriteList GetLocalPrintersFavoriteList(string UserID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetLocalPrintersFavoriteList(UserID);
        }
        public List<FavoritePrinter> GetPrintersFromFavoriteList(string ListIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetFavoriteListPrinters(ListIdentifier);
        }
        public bool SaveAllFavoriteList(List<FavoriteList> FavoriteListObjects)
        {
            if (this.CheckChannel() == false)
                return false;
            // The whole list goes to the service operation SaveAllLists in one call.
            return this._host.SaveAllLists(FavoriteListObjects);
        }
        public bool SaveFavoriteList(FavoriteList FavoriteListObject)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveFavoriteList(FavoriteListObject);
        }
        public bool SaveAllPublicFavoriteList(List<FavoriteList> PublicFavoriteListObjects)
        {
            // Public lists are saved by the same service call as all other lists; nothing here
            // marks them as public.
            return this.SaveAllFavoriteList(PublicFavoriteListObjects);
        }
        public bool AssignPrinter2FavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            // Like the other favorite-list operations that follow, this returns false without
            // contacting the service and records why.
            this.SetNotOfferedError("AssignPrinter2FavoriteList");
            return false;
        }
        public bool UnAssignPrinterFromFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            this.SetNotOfferedError("UnAssignPrinterFromFavoriteList");
            return false;
        }
        public bool ClearDefaultPrinterInFavoriteList(string ListIdentifier)
        {
            this.SetNotOfferedError("ClearDefaultPrinterInFavoriteList");
            return false;
        }
        public bool SetPrinterToDefaultInFavoriteList(string PrinterIdentifier, string ListIdentifier)
        {
            this.SetNotOfferedError("SetPrinterToDefaultInFavoriteList");
            return false;
        }
        public bool DeleteFavoritePrinter(string FavoriteListIdentifier, string PrinterIdentifier)
        {
            this.SetNotOfferedError("DeleteFavoritePrinter");
            return false;
        }
       
        public bool SavePrinter(PrinterObject Printer, PrinterSaveType SaveType)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SavePrinter(Printer, SaveType);
        }

        public bool DeleteInfrastructureObject(string ObjectIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            // The service deletes by object, so the object is first fetched by identifier, which
            // takes two service calls. An unknown identifier sends null to the service, and the
            // service's answer is returned.
            return this._host.DeleteInfrastructureObject(this.GetInfrastructureObject(ObjectIdentifier));
        }
        public List<InfrastructureObject> GetAllInfrastructureObjects()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAllInfrastructureObjects();
        }
        public InfrastructureObject GetInfrastructureObject(string ObjectIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetInfrastructureObject(ObjectIdentifier);
        }
        public string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type)
        {
            // The empty parent identifier is sent to the service as it is.
            return this.GetInfrastructureObjectIdentifierByName(Name, Type, string.Empty);
        }
        public string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type, string ParentObjectIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            // This returns null with no factory, not an empty string.
            return this._host.GetInfrastructureObjectIDByName(Name, Type, ParentObjectIdentifier);
        }
        public Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetInfrastructureObjectsConfiguration();
        }
        public InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetInfrastructureObjectType(ObjectType);
        }
        public Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetInfrastructureObjectTypes();
        }
        public bool SaveInfrastructureObject(InfrastructureObject InfrastructureObject)
        {
            if (this.CheckChannel() == false)
                return false;
            // Maps to the service operation SetInfrastructureObject.
            return this._host.SetInfrastructureObject(InfrastructureObject);
        }

        public bool SaveInfrastructureObjectList(List<InfrastructureObject> Objects)
        {
            if (this.CheckChannel() == false)
                return false;
            // The list is sent in one call to SaveInfrastructureObjects.
            return this._host.SaveInfrastructureObjects(Objects);
        }
        /// <summary>
        /// Saves the objects of each level of the tree as one list, the level below each object
        /// after it.
        /// </summary>
        public bool SaveInfrastructureTree(List<InfrastructureObject> InfrastructureObjectList)
        {
            // A null list returns false without a call. An empty list is still sent to the
            // service, and its answer decides the result.
            if (InfrastructureObjectList == null || this.SaveInfrastructureObjectList(InfrastructureObjectList) == false)
                return false;
            foreach (InfrastructureObject Item in InfrastructureObjectList)
            {
                // The walk is depth first: for roots [A, B], where A has children [A1] and B has
                // children [B1], the saves are [A, B], then [A1], then [B1]. The first failing
                // level stops the walk and returns false, and levels already saved stay saved.
                // Null or empty child lists are skipped, so no empty list is sent below the top
                // level.
                if (Item.Childs != null && Item.Childs.Count > 0 && this.SaveInfrastructureTree(Item.Childs) == false)
                    return false;
            }
            return true;
        }
        public bool SaveInfrastructureObjectConfiguration(Dictionary<ItemTypes, InfrastructureObjectType> Objects)
        {
            // Returns false without contacting the service, whatever Objects holds.
            this.SetNotOfferedError("SaveInfrastructureObjectConfiguration");
            return false;
        }
        /// <summary>
        /// Joins the names of the object and its parents with backslashes, the root first.
        /// </summary>
        public string GetInfrastructurePath(string ObjectIdentifier)
        {
            string Path = string.Empty;
            // A blank identifier gives an empty path without any service call.
            InfrastructureObject Item = string.IsNullOrWhiteSpace(ObjectIdentifier) ? null : this.GetInfrastructureObject(ObjectIdentifier);
            while (Item != null)
            {
                // The first name has no backslash in front of it. For "Floor2", whose parent is
                // "Building1", whose parent is "Site", Path goes "Floor2", then
                // "Building1\Floor2", then "Site\Building1\Floor2".
                Path = string.IsNullOrWhiteSpace(Path) ? Item.ItemName : Item.ItemName + "\\" + Path;
                // Each level costs one service call. A parent that cannot be found ends the walk,
                // so the path then starts at the highest ancestor that was found.
                Item = string.IsNullOrWhiteSpace(Item.ParentIdentifier) ? null : this.GetInfrastructureObject(Item.ParentIdentifier);
            }
            return Path;
        }
        public bool AssignPrinter2InfrastructureObject(string PrinterIdentifier, string ObjectIdentifier)
        {
            // Both printer assignment operations for infrastructure objects return false without
            // contacting the service.
            this.SetNotOfferedError("AssignPrinter2InfrastructureObject");
            return false;
        }
        public bool UnAssignPrinterFromInfrastructureObject(string PrinterIdentifier)
        {
            this.SetNotOfferedError("UnAssignPrinterFromInfrastructureObject");
            return false;
        }

       

        public bool DeletePrintserver(string PrintserverIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeletePrintserver(PrintserverIdentifier);
        }
        public List<Printserver> GetAllPrintserver()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAllPrintserver();
        }
        public Printserver GetPrintserver(string PrintserverIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrintserver(PrintserverIdentifier);
        }
        public string GetPrintserverIdentifierByName(string Name)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrintserverIDByName(Name);
        }
        public List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier)
        {
            // PaperResource is null on this path, and PaperResource is not sent to the service on
            // any path.
            return this.GetPrintersFromPrintserver(PrintserverIdentifier, null);
        }
        public List<PrinterObject> GetPrintersFromPrintserver(string PrintserverIdentifier, ResourceManager PaperResource)
        {
            // The service takes a Printserver object, so it is fetched first. An unknown
            // identifier returns null without asking for printers.
            var Server = this.GetPrintserver(PrintserverIdentifier);
            if (Server == null)
                return null;
            return this.GetPrintersFromPrintserver(Server, PaperResource);
        }
        public List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject)
        {
            return this.GetPrintersFromPrintserver(PrintserverObject, null);
        }
        public List<PrinterObject> GetPrintersFromPrintserver(Printserver PrintserverObject, ResourceManager PaperResource)
        {
            if (this.CheckChannel() == false)
                return null;
            // PaperResource is not passed on, so the service decides which printers and paper data
            // come back.
            return this._host.GetPrinterFromPrintserver(PrintserverObject);
        }
        public List<PrinterObject> GetPrinters4ADMemberFromPrintserver(Printserver PrintserverObject, ResourceManager PaperResource, string MemberID, ItemTypes MemberType)
        {
            if (this.CheckChannel() == false)
                return null;
            // Only the server, MemberID and MemberType reach the service; PaperResource does not.
            return this._host.GetPrinter4ADMemberFromPrintserver(PrintserverObject, MemberID, MemberType);
        }
        public List<PrinterObject> GetPrintersFromPrintserverTempTable(Printserver PrintserverObject, ResourceManager PaperResource, ProgramUser User)
        {
            if (this.CheckChannel() == false)
                return null;
            // The user is passed to GetPrinterFromPrintserverTemp; PaperResource is not.
            return this._host.GetPrinterFromPrintserverTemp(PrintserverObject, User);
        }

        public List<PrinterObject> ReadPrintersFromPrintserver(string PrintserverIdentifier, bool OverwriteProperties)
        {
            if (this.CheckChannel() == false)
                return null;
            var list = this._host.ReadPrintserverPrinters(PrintserverIdentifier, OverwriteProperties);
            // Only a null list counts as failure. An empty list is returned as a result without
            // fetching an error.
            if (list == null)
            {
                // A second service call, made on the same proxy, fetches the reason for the
                // failure.
                this._LastError = this._host.GetLastError();
            }
            return list;
        }
        public bool ReadPrintersFromPrintserverAsync(string PrintserverIdentifier, bool OverwriteProperties)
        {
            if (this.CheckChannel() == false)
                return false;
            var result = this._host.ReadPrintserverPrintersAsync(PrintserverIdentifier, OverwriteProperties);
            // The service's bool is returned unchanged. False is treated as failure, and its error
            // is fetched.
            if (result == false)
            {
                this._LastError = this._host.GetLastError();
            }
            return result;
        }

        public bool SavePrintserver(Printserver PrintserverObject)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SavePrintserverObject(PrintserverObject);
        }
        public bool SavePrintserverList(List<Printserver> PrintserverObjects)
        {
            if (this.CheckChannel() == false)
                return false;
            // The service's second argument is always passed as false.
            return this._host.SavePrintserverList(PrintserverObjects, false);
        }
        public bool SavePrinterList(Printserver Printserver, List<PrinterObject> PrinterList)
        {
            // The return value only reports that the list was not null: an empty list gives true.
            // The Printserver parameter is not used.
            if (PrinterList == null)
                return false;
            foreach (PrinterObject Printer in PrinterList)
            {
                // Each printer is saved with PrinterSaveType.Complete, one service call per
                // printer in list order. The result of each save is not looked at.
                this.SavePrinter(Printer, PrinterSaveType.Complete);
            }
            return true;
        }
        public bool SetPrintserverAccount(string PrintserverIdentifier, string AccountIdentifier)
        {
            this.SetNotOfferedError("SetPrintserverAccount");
            return false;
        }
        public int StartPrintserverAnalyse(string PrintserverIdentifier, AnalyseTypes AnalyseType)
        {
            this.SetNotOfferedError("StartPrintserverAnalyse");
            // Returns 0 without contacting the service, and records the reason in _LastError.
            return 0;
        }
        public bool EndPrintserverAnalyse(string EntryIdentifier, FunctionResults Result, string Info)
        {
            this.SetNotOfferedError("EndPrintserverAnalyse");
            return false;
        }
        public bool SavePrinterMonitoring(PrinterMonitoring PrinterStatus)
        {
            this.SetNotOfferedError("SavePrinterMonitoring");
            return false;
        }

        public bool DeletePrinter(string PrinterIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            // The printer is fetched so the object overload can delete it, and that overload
            // checks the channel again. An unknown identifier sends null to the service.
            var Printer = this._host.GetPrinter(PrinterIdentifier);
            return this.DeletePrinter(Printer);
        }
        public bool DeletePrinter(PrinterObject Printer)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeletePrinter(Printer);
        }
        public bool DeletePrinterPermissions(string PrinterIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeletePrinterPermissions(PrinterIdentifier);
        }
        public Dictionary<string, PrinterDriver> GetAllPrinterDriver()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAllPrinterDriver();
        }
        public List<PrinterObject> GetLocalPrinter(string UserID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetLocalPrinter(UserID);
        }
        public PrinterObject GetPrinter(string PrinterIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrinter(PrinterIdentifier);
        }
        /// <summary>
        /// PaperResource is not sent to the service.
        /// </summary>
        public PrinterObject GetPrinter(string PrinterIdentifier, ResourceManager PaperResource)
        {
            // Same service call as the single-argument overload, including its channel check.
            return this.GetPrinter(PrinterIdentifier);
        }
        /// <summary>
        /// The service offers no lookup by identifier: the driver is taken from GetAllPrinterDriver.
        /// </summary>
        public PrinterDriver GetPrinterDriver(string DriverIdentifier)
        {
            var Drivers = this.GetAllPrinterDriver();
            if (Drivers == null)
                return null;
            // The dictionary keys are not used. Drivers are matched by DriverID with an ordinal,
            // case-sensitive comparison, and the first match found is returned. Null comes back
            // with no factory or when no driver matches.
            foreach (PrinterDriver Driver in Drivers.Values)
            {
                if (Driver.DriverID == DriverIdentifier)
                    return Driver;
            }
            return null;
        }
        public List<ADGroup> GetPrinterADGroups(string PrinterIdentifier)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrinterADGroupsList(PrinterIdentifier);
        }
        public PrinterObject GetPrinterByNameUNCPath(string PrinterName, string UNCPath)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrinterByNameUncPath(PrinterName, UNCPath);
        }
        public PrinterDriver GetPrinterDriverByName(string Drivername)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetPrinterDriverByName(Drivername);
        }
        public string GetPrinterIdentifierByName(string PrintserverIdentifier, string Printername)
        {
            if (this.CheckChannel() == false)
                return String.Empty;
            var Identifier = this._host.GetPrinterIdentifier(PrintserverIdentifier, Printername);
            // A null, empty or whitespace identifier counts as failure and fetches the service's
            // error. With no factory, String.Empty is returned without touching _LastError.
            if (string.IsNullOrWhiteSpace(Identifier))
            {
                this._LastError = this._host.GetLastError();
            }
            return Identifier;
        }

        public bool SavePrinterPermissions(string PrinterIdentifier, string ADItemIdentifier, ItemTypes ADItemType, PrinterPermissions Permissions, string Modifier)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SavePrinterPermissions(PrinterIdentifier, ADItemIdentifier, ADItemType, Permissions, Modifier);
        }

        public bool SetPrinterDriver(Dictionary<string, PrinterDriver> Driver)
        {
            if (this.CheckChannel() == false)
                return false;
            // The whole dictionary is sent in one call.
            return this._host.SetPrinterDriver(Driver);
        }

        public bool DeleteProgramSettings(string UserId)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.DeleteProgramSettings(UserId);
        }
        public ProgramSetting GetGlobalProgramSetting(ProgramSetting.ProgramSettings SettingID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetGlobalProgramSetting(SettingID);
        }
        public List<ProgramSetting> GetProgramSettings(string UserID)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetProgramSettings(UserID);
        }
        /// <summary>
        /// The service offers no single user setting: it is taken from GetProgramSettings.
        /// </summary>
        public ProgramSetting GetProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId)
        {
            var Settings = this.GetProgramSettings(UserId);
            if (Settings == null)
                return null;
            // Returns the first setting with that SettingID, or null when the user has none.
            return Settings.Find(Setting => Setting.SettingID == SettingID);
        }
        public bool DeleteProgramSetting(ProgramSetting.ProgramSettings SettingID, string UserId)
        {
            // Returns false without contacting the service; a single setting cannot be deleted
            // through this class.
            this.SetNotOfferedError("DeleteProgramSetting");
            return false;
        }
        public bool SaveProgramSetting(ProgramSetting Setting)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveProgramSetting(Setting);
        }
        public bool SaveGlobalProgramSetting(ProgramSetting Setting)
        {
            if (this.CheckChannel() == false)
                return false;
            return this._host.SaveGlobalProgramSetting(Setting);
        }
        public bool SaveProgramSettings(List<ProgramSetting> Settings, string UserID)
        {
            if (this.CheckChannel() == false)
                return false;
            // Settings and UserID are passed as they are in one call.
            return this._host.SaveProgramSettings(Settings, UserID);
        }
        public List<License> GetAllLicenses()
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetAllLicenses();
        }
        public bool IsLicensekeyInUse(long FileIdentifier)
        {
            if (this.CheckChannel() == false)
                return false;
            // With no factory this returns false without asking the service.
            return this._host.IsLicensekeyInUse(FileIdentifier);
        }
        public bool SaveLicense(long FileIdentifier, string LicenseName, string License)
        {
            if (this.CheckChannel() == false)
                return false;
            // FileIdentifier is not sent to the service; only the license name and the license
            // text are. On failure the service's error is kept and execution falls through to
            // return false.
            if (this._host.SaveLicense(LicenseName, License) == false)
            {
                this._LastError = this._host.GetLastError();
            }
            else
            {
                return true;
            }
            return false;
        }

        public bool DeleteLogEntries(int DaysAgo)
        {
            if (this.CheckChannel() == false)
                return false;
            // DaysAgo is passed to the service as it is.
            return this._host.DeleteLogEntries(DaysAgo);
        }
        public List<LogEntry> GetLogsFromDateTime(DateTime FromDate, LogEntry.LogTypes LogType)
        {
            // A single type is wrapped in a one-item list so that the list overload does the work.
            var TypeList = new List<LogEntry.LogTypes>();
            TypeList.Add(LogType);
            return this.GetLogsFromDateTime(FromDate, TypeList);
        }

        public List<LogEntry> GetLogsFromDateTime(DateTime FromDate, List<LogEntry.LogTypes> LogTypes)
        {
            if (this.CheckChannel() == false)
                return null;
            return this._host.GetLogsFromDateTime(FromDate, LogTypes);
        }

        /// <summary>
        /// The service offers logs only from a date on: all logs are those from file time 0 on.
        /// </summary>
        public List<LogEntry> GetAllLogs(LogEntry.LogTypes LogType)
        {
            var TypeList = new List<LogEntry.LogTypes>();
            TypeList.Add(LogType);
            return this.GetAllLogs(TypeList);
        }
        public List<LogEntry> GetAllLogs(List<LogEntry.LogTypes> LogTypes)
        {
            // File time 0 is the earliest moment FromFileTimeUtc can express, so no logged entry
            // is earlier than it.
            return this.GetLogsFromDateTime(DateTime.FromFileTimeUtc(0), LogTypes);
        }
        public List<LogEntry> GetLogsToDateTime(DateTime ToDate, LogEntry.LogTypes LogType)
        {
            var TypeList = new List<LogEntry.LogTypes>();
            TypeList.Add(LogType);
            return this.GetLogsToDateTime(ToDate, TypeList);
        }
        /// <summary>
        /// The entries of all logs of these types that were logged up to ToDate.
        /// </summary>
        public List<LogEntry> GetLogsToDateTime(DateTime ToDate, List<LogEntry.LogTypes> LogTypes)
        {
            // Every entry of these types is fetched and then filtered locally. An entry logged
            // exactly at ToDate is included.
            var Logs = this.GetAllLogs(LogTypes);
            if (Logs == null)
                return null;
            // DateTime comparison uses ticks and ignores Kind, so ToDate is compared as if it were
            // in the same kind of time as Logged.
            return Logs.FindAll(Log => Log.Logged <= ToDate);
        }
        /// <summary>
        /// The service offers no single entry: it is looked up in the logs of every type.
        /// </summary>
        public LogEntry GetLogEntry(string EntryIdentifier)
        {
            // Enum.GetValues returns an Array, which is cast to a typed array to fill the list
            // with every LogTypes value. All entries are fetched, and the first one whose
            // EntryIdentifier matches exactly is returned.
            var Logs = this.GetAllLogs(new List<LogEntry.LogTypes>((LogEntry.LogTypes[])Enum.GetValues(typeof(LogEntry.LogTypes))));
            if (Logs == null)
                return null;
            return Logs.Find(Log => Log.EntryIdentifier == EntryIdentifier);
        }

        /// <summary>
        /// The service logs every change that it saves, so the entry that the API writes after a
        /// change is not sent again.
        /// </summary>
        public bool SaveLogEntry(LogEntry Log)
        {
            // Returns false without a service call and without touching _LastError.
            return false;
        }
        /// <summary>
        /// Sends an entry that a program writes itself to the service, which saves it as it is.
        /// </summary>
        public bool WriteLogEntry(LogEntry Log)
        {
            if (this.CheckChannel() == false)
                return false;
            // The entry goes to the service as it is, in one call.
            return this._host.WriteLogEntry(Log);
        }

        #endregion

        /// <summary>
        /// Makes each call of the service proxy with no SynchronizationContext on the calling
        /// thread. Mono's HttpWebRequest continues a response on the context of the thread that
        /// sent the request; on a WinForms thread, which waits in the call for the reply, that
        /// continuation never runs and the call never returns.
        /// </summary>
        private class ContextFreeCalls : RealProxy
        {
            /// <summary>
            /// This is the channel CreateChannel returned, and every call goes to it. CheckChannel
            /// reads its state from here.
            /// </summary>
            internal readonly ILMPService _Service;

            /// <summary>
            /// Passing the interface type makes GetTransparentProxy return an object that can be
            /// cast to ILMPService.
            /// </summary>
            internal ContextFreeCalls(ILMPService Service) : base(typeof(ILMPService))
            {
                this._Service = Service;
            }

            /// <summary>
            /// Runs on the thread that called the proxy. It clears that thread's synchronization
            /// context, calls the service channel, and restores the context.
            /// </summary>
            public override IMessage Invoke(IMessage Message)
            {
                var call = (IMethodCallMessage)Message;
                // The context is saved so that finally can put it back; it may be null already.
                SynchronizationContext context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    // The method is called through reflection on the real channel. The
                    // ReturnMessage carries only the return value, with no out arguments.
                    return new ReturnMessage(call.MethodBase.Invoke(this._Service, call.Args), null, 0, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException e)
                {
                    // Reflection wraps the service's exception, so it is unwrapped here. The
                    // caller then sees the original exception, such as the
                    // EndpointNotFoundException that BackendExists catches.
                    return new ReturnMessage(e.InnerException, call);
                }
                finally
                {
                    // The context is restored even when the call throws, so the caller's thread
                    // always gets its own context back.
                    SynchronizationContext.SetSynchronizationContext(context);
                }
            }
        }
    }
}
