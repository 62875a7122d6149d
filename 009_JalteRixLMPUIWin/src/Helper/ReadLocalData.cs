/*
 * Loads the program's data from the API layer into in-memory dictionaries keyed by identifier, and
 * tracks which loaded entries carry pending changes. ReadData runs the full load in order: this
 * machine's printers, the currently installed printers, the logged-on user and their settings, the
 * print servers with their printers, the infrastructure tree, the favorite lists, and, for admins
 * only, computers, departments and program users. Order matters because later steps read state set
 * by earlier ones: _user feeds the settings and favorite lookups, and _printerList must be filled
 * before the infrastructure tree is flattened. Failures are logged through
 * StaticFunctions.LogError rather than thrown.
 */
namespace JalteRix.LMP.UI.Win.Helper
{
  using JalteRix.LMP.API.Helper;
  using JalteRix.LMP.Classes;
  using JalteRix.LMP.Common;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Para = JalteRix.LMP.Common.CommonFunctions;
  using Static = StaticFunctions;

  internal class ReadLocalData
  {
    #region global vars

    Dictionary<string, FavoriteList> _favLists;
    Dictionary<string, FavoriteList> _favPubLists;
    Dictionary<string, Printserver> _psList;
    Dictionary<string, ProgramUser> _userList;
    Dictionary<string, Department> _depList;
    Dictionary<string, Computer> _compList;
    Dictionary<string, PrinterObject> _printerList;
    /// <summary>
    /// Printers read from the local machine through WMI, as distinct from _localPrinter, which is
    /// filled from the print server query in ReadData.
    /// </summary>
    Dictionary<string, PrinterObject> _currentPrinter;
    Dictionary<string, PrinterObject> _localPrinter;
    /// <summary>
    /// Top level of the infrastructure tree as returned by the API; _allInfObjects holds every node
    /// of that tree flattened into one dictionary.
    /// </summary>
    Dictionary<string, InfrastructureObject> _infObjects;
    Dictionary<string, InfrastructureObject> _allInfObjects;
    ProgramUser _user;

    #endregion global vars

    #region properties

    /// <summary>
    /// False when computers were never loaded, and true as soon as any loaded entry has a
    /// TypeOfChange other than UnChanged; the three properties below follow the same rule for their
    /// lists.
    /// </summary>
    internal bool ComputersChanged
    {
      get
      {
        if (_compList != null)
          return _compList.Where(x => x.Value.TypeOfChange != ChangeTypes.UnChanged).Count() > 0;
        else return false;
      }
    }

    internal bool DepartmentsChanged
    {
      get
      {
        if (_depList != null)
          return _depList.Where(x => x.Value.TypeOfChange != ChangeTypes.UnChanged).Count()> 0;
        else return false;
      }
    }

    internal bool PrinterObjectsChanged
    {
      get
      {
        if (_printerList != null)
          return _printerList.Where(x => x.Value.TypeOfChange != ChangeTypes.UnChanged).Count() > 0;
        else return false;
      }
    }

    internal bool ProgramUsersChanged
    {
      get
      {
        if (_userList != null)
          return _userList.Where(x => x.Value.TypeOfChange != ChangeTypes.UnChanged).Count() > 0;
        else return false;
      }
    }

    /// <summary>
    /// Returns null, not an empty list, when the computer list was never loaded, so callers must
    /// check for null; the three getters below behave the same way.
    /// </summary>
    internal List<Computer> GetChangedComputers
    {
      get
      {
        if (_compList != null)
          return _compList.Values.Where(x => x.TypeOfChange != ChangeTypes.UnChanged).ToList();
        else
          return null;
      }
    }

    internal List<Department> GetChangedDepartments
    {
      get
      {
        if (_depList != null)
          return _depList.Values.Where(x => x.TypeOfChange != ChangeTypes.UnChanged).ToList();
        else
          return null;
      }
    }

    internal List<PrinterObject> GetChangedPrinterObjects
    {
      get
      {
        if (_printerList != null)
          return _printerList.Values.Where(x => x.TypeOfChange != ChangeTypes.UnChanged).ToList();
        else
          return null;
      }
    }

    internal List<ProgramUser> GetChangedProgramUsers
    {
      get
      {
        if (_userList != null)
          return _userList.Values.Where(x => x.TypeOfChange != ChangeTypes.UnChanged).ToList();
        else return null;
      }
    }

    internal Dictionary<string, Computer> Computers
    { get { return _compList; } set { _compList = value; } }

    internal Dictionary<string, Department> Departments
    { get { return _depList; } set { _depList = value; } }

    internal Dictionary<string, FavoriteList> FavoriteLists
    { get { return _favLists; } set { _favLists = value; } }

    /// <summary>
    /// Created on first access so that ReadFavoriteList can call Clear on it before the dictionary
    /// has ever been assigned.
    /// </summary>
    internal Dictionary<string, FavoriteList> PublicFavoriteLists
    { 
      get { 
        if (_favPubLists == null)
          _favPubLists = new Dictionary<string, FavoriteList>();
        return _favPubLists;
      } 
      set {
        _favPubLists = value; 
      }
    }

    internal Dictionary<string, InfrastructureObject> InfrastructureObjects
    { get { return _infObjects; } set { _infObjects = value; } }

    internal Dictionary<string, PrinterObject> CurrentPrinterObjects
    { get { return _currentPrinter; } set { _currentPrinter = value; } }

    internal Dictionary<string, PrinterObject> LocalPrinterObjects
    { get { return _localPrinter; } set { _localPrinter = value; } }

    internal Dictionary<string, Printserver> PrintserverObjects
    { get { return _psList; } set { _psList = value; } }

    internal Dictionary<string, PrinterObject> PrinterObjects
    { get { return _printerList; } set { _printerList = value; } }

    internal Dictionary<string, ProgramUser> ProgramUsers
    { get { return _userList; } set { _userList = value; } }

    internal ProgramUser UserInfos
    { get { return _user; } set { _user = value; } }

    #endregion properties

    #region sync jobs

    /// <summary>
    /// Looks the identifier up in the flattened dictionary built by WriteInfObjectsInList. It
    /// returns null when the identifier is unknown. It also returns null when the lookup throws,
    /// for example on a null identifier or when ReadInfrastructure has never run; that exception is
    /// logged.
    /// </summary>
    internal InfrastructureObject GetInfrastructureObject(string Identifier)
    {
      try
      {
        if (_allInfObjects.ContainsKey(Identifier))
          return _allInfObjects[Identifier];
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
      return null;
    }

    /// <summary>
    /// Returns true only if no exception escapes to this method's own handler. The Read methods it
    /// calls catch and log their own errors, so true does not mean every list was loaded. It
    /// returns false early when no user is found, and in that case everything after the current
    /// printer read keeps its previous contents.
    /// </summary>
    internal bool ReadData()
    {
      bool isComplete = false;
      try
      {
        if (LocalPrinterObjects == null)
          LocalPrinterObjects = new Dictionary<string, PrinterObject>();
        // Cleared because the same dictionary is reused on every refresh; Add below throws on a
        // duplicate printer identifier, which ends the whole ReadData run.
        LocalPrinterObjects.Clear();
        Printserver viPrintserver = new Printserver() { Identifier = "0", ItemName = Static.Access2API.Resources.CommonStrings.GetString("LocalPrintserver") };
        List<PrinterObject> printers = Static.Access2API.PrintserverOperations.GetPrinters(viPrintserver);
        if (printers != null)
          foreach (PrinterObject po in printers)
            this.LocalPrinterObjects.Add(po.Identifier, po);
        // The bool result is ignored; on failure _currentPrinter keeps whatever it held before.
        ReadCurrentPrinter();
        #region logged on user need to get the settings

        // Must run before ReadProgramSettings and ReadFavoriteList, which both query by
        // _user.UserID.
        _user = Static.Access2API.AutoConnectOperations.GetProgramUser(Environment.UserName, Para.GetUserDomainFQDNName());
        if (_user == null || string.IsNullOrWhiteSpace(_user.UserID))
          return false;
        ReadProgramSettings();
        #endregion logged on user need to get the settings

        #region get printer objects

        if (_psList == null)
          _psList = new Dictionary<string, Printserver>();
        _psList.Clear();
        if (_printerList == null)
          _printerList = new Dictionary<string, PrinterObject>();
        // _printerList must be emptied here because ReadPrintserverPrinters only inserts or
        // overwrites entries and never removes stale printers.
        _printerList.Clear();
        List<Printserver> ready4Show = Static.Access2API.PrintserverOperations.GetAllPrintserver();
        if (ready4Show != null)
          foreach (Printserver ps in ready4Show)
          {
            ps.AssignedAccount = Static.Access2API.AccessAccountsOperations.GetAccessAccount(ps.AccountID);
            ReadPrintserverPrinters(ps);
            // A duplicate server identifier makes Add throw, which skips every later step of
            // ReadData and returns false.
            _psList.Add(ps.Identifier, ps);
          }
        #endregion get printer objects

        #region get infrastructure objects

        // Has to follow the print server loop, since flattening the tree assigns printers to nodes
        // by scanning _printerList.
        ReadInfrastructure();

        #endregion get infrastructure objects

        #region get favorite list

        ReadFavoriteList();

        #endregion get favorite list

        // For non-admins the computer, department and user lists keep their previous contents,
        // which are null until an admin load has run.
        if (Static.IsUserAdmin)
        {
          #region get computer list

          ReadComputers();
          #endregion get computer list

          #region get department list

          ReadDepartments();
          #endregion get department list

          #region get program user objects

          ReadProgramUsers();

          #endregion get program user objects
        }
        isComplete = true;
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
      return isComplete;
    }

    /// <summary>
    /// Connects WMI to the local machine, giving it the saved driver list, and reads the installed
    /// printers. A null result becomes an empty dictionary so callers can iterate safely. It
    /// returns false on an exception and leaves the previous _currentPrinter in place.
    /// </summary>
    internal bool ReadCurrentPrinter()
    {
      try 
      {
        WMIAccess WMIAccess = new WMIAccess()
        {
          AvailabelDrivers = Static.Access2API.PrinterOperations.GetSavedPrinterDriver()
        };
        WMIAccess.ConnectLocalMachine();
        _currentPrinter = WMIAccess.ReadPrinters(true, true);
        if (_currentPrinter == null)
          _currentPrinter = new Dictionary<string, PrinterObject>();
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// The personal lists for _user are always reloaded, while public lists are reloaded only for
    /// admins. If _user is null, the resulting exception is logged and the personal lists stay
    /// empty. A duplicate identifier stops filling at that list.
    /// </summary>
    internal void ReadFavoriteList()
    {
      try
      {
        if (_favLists == null)
          _favLists = new Dictionary<string, FavoriteList>();
        _favLists.Clear();
        List<FavoriteList> favLists = Static.Access2API.FavoriteListOperations.GetAllList(_user.UserID);
        if (favLists != null)
          foreach (FavoriteList fl in favLists)
            _favLists.Add(fl.Identifier, fl);
        if (Static.IsUserAdmin)
        {
          // Clearing through the property guarantees _favPubLists is non-null before the direct
          // Add calls below.
          PublicFavoriteLists.Clear();
          favLists = Static.Access2API.FavoriteListOperations.GetPublicLists();
          if (favLists != null)
            foreach (FavoriteList fl in favLists)
              _favPubLists.Add(fl.Identifier, fl);
        }
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    /// <summary>
    /// Replaces the tree and rebuilds the flat dictionary; when the API returns no tree,
    /// GetInfrastructureObject finds nothing.
    /// </summary>
    internal void ReadInfrastructure()
    {
      try
      {
        _infObjects = Static.Access2API.InfrastructureOperations.GetInfrastructureTree();
        if (_allInfObjects == null)
          _allInfObjects = new Dictionary<string, InfrastructureObject>();
        _allInfObjects.Clear();
        if (_infObjects != null)
          WriteInfObjectsInList(_infObjects.Values.ToList());
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    /// <summary>
    /// Same server loop as in ReadData but without ReadPrintserverPrinters, so PrinterIDs and
    /// _printerList are left untouched.
    /// </summary>
    internal void ReadPrintserver()
    {
      try
      {
        if (_psList == null)
          _psList = new Dictionary<string, Printserver>();
        _psList.Clear();
        List<Printserver> ready4Show = Static.Access2API.PrintserverOperations.GetAllPrintserver();
        if (ready4Show != null)
          foreach (Printserver ps in ready4Show)
          {
            ps.AssignedAccount = Static.Access2API.AccessAccountsOperations.GetAccessAccount(ps.AccountID);
            _psList.Add(ps.Identifier, ps);
          }
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    /// <summary>
    /// Rebuilds the server's PrinterIDs and inserts or overwrites each printer in _printerList.
    /// Example: server A returns p1 and p2, then server B returns p2; _printerList then holds p1
    /// from A and p2 from B, A.PrinterIDs is [p1, p2] and B.PrinterIDs is [p2]. _printerList must
    /// already exist.
    /// </summary>
    internal void ReadPrintserverPrinters(Printserver Server)
    {
      try
      {
        Server.PrinterIDs.Clear();
        List<PrinterObject> printers = Static.Access2API.PrintserverOperations.GetPrinters(Server);
        if (printers != null)
          foreach (PrinterObject po in printers)
          {
            if (_printerList.ContainsKey(po.Identifier))
              _printerList[po.Identifier] = po;
            else
              _printerList.Add(po.Identifier, po);
            Server.PrinterIDs.Add(po.Identifier);
          }
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    /// <summary>
    /// Merges the user's stored settings into the global settings. An existing entry is overwritten
    /// by a copy, except for the three IDs handled in the switch, whose current values are kept; an
    /// ID not present yet is added even if it is one of those three.
    /// </summary>
    internal void ReadProgramSettings()
    {
      try
      {
        Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> sys = Static.Access2API.GeneralOperations.GetSettings(_user.UserID);
        if (sys != null)
          foreach (ProgramSetting setting in sys.Values)
            if (Static.CurrentProgramSettings.ContainsKey(setting.SettingID))
            {
              switch (setting.SettingID)
              {
                case ProgramSetting.ProgramSettings.SelectUILanguage:
                case ProgramSetting.ProgramSettings.ClaimPrinterTimeCounter:
                case ProgramSetting.ProgramSettings.UpdateInformationRefreshTime:
                  // Inside the foreach, continue skips to the next setting without writing this
                  // one.
                  continue;
                default:
                  Static.CurrentProgramSettings[setting.SettingID] = setting.Copy();
                  break;
              }
            }
            else
              Static.CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
        #region refresh data for static vars

        // Runs after the merge so static values derived from the settings are recomputed from the
        // new entries.
        Static.SettingsRefreshed();

        #endregion refresh data for static vars
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    internal void ReadComputers()
    {
      try
      {
        if (_compList == null)
          _compList = new Dictionary<string, Computer>();
        _compList.Clear();
        // A duplicate computer identifier makes Add throw, leaving the list partly filled.
        List<Computer> all = Static.Access2API.AutoConnectOperations.GetAllComputers(true);
        if (all != null)
          foreach (Computer c in all)
            _compList.Add(c.Identifier, c);
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    internal void ReadDepartments()
    {
      try
      {
        if (_depList == null)
          _depList = new Dictionary<string, Department>();
        _depList.Clear();
        List<Department> all = Static.Access2API.AutoConnectOperations.GetAllDepartments(true);
        if (all != null)
          foreach (Department d in all)
            _depList.Add(d.Identifier, d);
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    /// <summary>
    /// Keyed by UserID rather than Identifier. Each user costs one extra GetSettings call, so the
    /// run time grows with the number of users.
    /// </summary>
    internal void ReadProgramUsers()
    {
      try
      {
        if (_userList == null)
          _userList = new Dictionary<string, ProgramUser>();
        _userList.Clear();
        List<ProgramUser> all = Static.Access2API.AutoConnectOperations.GetAllProgramUsers();
        if (all != null)
          foreach (ProgramUser pu in all)
          {
            pu.Settings = Static.Access2API.GeneralOperations.GetSettings(pu.UserID);
            _userList.Add(pu.UserID, pu);
          }
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    /// <summary>
    /// Walks the tree depth first. For each node it adds the identifiers of printers whose
    /// InfrastructureParent matches the node, skipping ones already present so repeated runs add no
    /// duplicates. It then stores the node's Copy() under its identifier. Each recursion level has
    /// its own try, so a duplicate identifier deeper down stops only that level's remaining
    /// siblings.
    /// </summary>
    private void WriteInfObjectsInList(List<InfrastructureObject> Objects)
    {
      try
      {
        foreach (InfrastructureObject soi in Objects)
        {
          // The SQL backend keeps an object's printers only as each printer's InfrastructureParent.
          foreach (PrinterObject po in _printerList.Values)
            if (po.InfrastructureParent == soi.Identifier && !soi.PrinterIDs.Contains(po.Identifier))
              soi.PrinterIDs.Add(po.Identifier);
          // The printer ids are gathered before Copy() is called, so the stored entry is made from
          // the node with its printer ids already filled in.
          _allInfObjects.Add(soi.Identifier, soi.Copy());
          if (soi.Childs != null && soi.Childs.Count > 0)
            WriteInfObjectsInList(soi.Childs);
        }
      }
      catch (Exception ex)
      {
        Static.LogError(ex);
      }
    }

    #endregion sync jobs
  }
}
