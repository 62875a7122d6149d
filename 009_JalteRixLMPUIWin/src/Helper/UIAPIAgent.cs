/*
 * Connects the main form's UI events to the favorite-list, infrastructure, printserver and
 * AutoConnect operation objects, and implements the display interfaces that rebuild their tree
 * views and printer panes. Tree nodes carry a three-character type prefix followed by an object
 * key in Name or Tag, and handlers split that string and look the key up in
 * StaticFunctions.DataAccess. Favorite lists, infrastructure and printservers are each rebuilt by
 * a BackgroundWorker: DoWork builds nodes off the UI thread and the completion handler puts them
 * into the controls, while a request that arrives during a busy run is stored and replayed when
 * that run finishes. Refresh, import, export, list execution and online toggling first call
 * Check4Save, which asks the user and lets SaveChangedData collect the changed objects, save them
 * and reread DataAccess; the save command calls SaveChangedData directly. MainFormInstance must be
 * set before RegisterEvents and ShowData are called.
 */
using System;
using JalteRix.LMP.Classes;
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.UI.Win.UIControls;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Globalization;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Clas to handle the UI controls and objects to API events
    /// </summary>
    internal class UIAPIAgent : IDisplayFavoriteLists, IDisplayInfrastructure,
                                IDisplayPrinter, IDisplayInfrastructureAdmin, IDisplayPrintserver
    {
        #region Local variables -------------------------------------
        /// <summary>
        /// The six prefix constants from here on are three characters long. Handlers compare
        /// Substring(0, 3) of a node's Name or Tag against them and use Substring(3) as the
        /// dictionary key, so a node named LIST_IDENTIFIER + "42" has the key "42". A prefix of any
        /// other length would break every such split.
        /// </summary>
        internal const string LIST_IDENTIFIER = "LOµ";
        internal const string INFRA_IDENTIFIER = "IOµ";
        internal const string PRINTER_IDENTIFIER = "POµ";
        internal const string PRINTSERVER_IDENTIFIER = "PSµ";
        internal const string PRINTSERVER_FOLDER_IDENTIFIER = "PFµ";
        internal const string REMOVED_PRINTER_IDENTIFIER = "RPµ";
        /// <summary>
        /// Unlike the prefixes, ROOT_IDENTIFIER is compared against the whole Name or Tag with ==.
        /// The node handlers test it before their prefix switch, so a root node does not reach that
        /// switch.
        /// </summary>
        internal const string ROOT_IDENTIFIER = "RTµ0";

        /// <summary>
        /// Current user-view filter. UserViewPrinterFilter replaces it, and both the favorite-list
        /// background build and ShowFavoriteListPrinter read it when they fill the tree and the
        /// printer table.
        /// </summary>
        private UIClasses.PrinterFilter _UserViewFilter = new UIClasses.PrinterFilter();
        /// <summary>
        /// Holds the last filter passed to AdminViewPrinterFilter or PSViewPrinterFilter. The
        /// filters that drive the admin and printserver rebuilds are stored on _infOP and _PSOP.
        /// </summary>
        private UIClasses.PrinterFilter _AdminViewFilter = new UIClasses.PrinterFilter();

        /// <summary>
        /// Set from outside through MainFormInstance. Nearly every member dereferences it, so it
        /// has to be assigned before RegisterEvents, ShowData or any handler runs.
        /// </summary>
        private MainForm _MainFormInstance = null;

        /// <summary>
        /// List identifier and first printer identifier remembered after a successful
        /// AssignPrinter2List, so the asynchronous favorite-list rebuild can select that printer
        /// again. The finally block of _bgwFav_RunWorkerCompleted clears both.
        /// </summary>
        internal string _FavKey = string.Empty;
        internal string _FavPOKey = string.Empty;
        /// <summary>
        /// One operation object per area, created together with the agent. ShowData hands them to
        /// the main form when the form has none yet, so the form and the agent share the same
        /// instances with their loaded data, filters and search strings.
        /// </summary>
        private FavoriteListOperations _favOP = new FavoriteListOperations();
        private InfrastructureUIOperations _infOP = new InfrastructureUIOperations();
        private PrintserverUIOperations _PSOP = new PrintserverUIOperations();
        private AutoConnectOperations _acOP = new AutoConnectOperations();

        #region FavList
        /// <summary>
        /// Pending favorite-list rebuild. ShowLists sets it while _bgwFav is busy, and the
        /// completion handler consumes it. Only the latest request is kept, because every later
        /// call overwrites _ReloadFavList.
        /// </summary>
        private bool _bReloadList = false;
        private BackgroundWorker _bgwFav = null;
        private Dictionary<string, FavoriteList> _ReloadFavList = null;
        /// <summary>
        /// Detached root nodes that _bgwFav_DoWork fills off the UI thread. When the worker
        /// completes, their children are cloned into the private and public list controls.
        /// </summary>
        private TreeNode _NodePrivate = null;
        private TreeNode _NodePublic = null;
        #endregion FavList

        #region Infrastructure
        /// <summary>
        /// Pending infrastructure rebuild. Only the object dictionary of the waiting request is
        /// stored; the replay reuses the view flags of the run that just finished.
        /// </summary>
        private bool _bReloadInf = false;
        private BackgroundWorker _bgwInf = null;
        private Dictionary<string, InfrastructureObject> _ReloadObjects = null;
        /// <summary>
        /// _infOP.Prepare4Load fills the roots, the trash node and the image dictionary inside the
        /// worker, and CompleteLoad receives them on the UI thread. _InfImages is cleared after
        /// each completed load.
        /// </summary>
        private TreeNode _RootNodeUser = null;
        private TreeNode _RootNodeAdmin = null;
        private TreeNode _TrashNode = null;
        private SortedDictionary<string, Image> _InfImages = null;
        #endregion Infrastructure

        #region Printserver
        /// <summary>
        /// Pending printserver rebuild, handled like the favorite-list one: the latest server
        /// dictionary wins.
        /// </summary>
        private bool _bReloadPS = false;
        private BackgroundWorker _bgwPS = null;
        private Dictionary<string, Printserver> _ReloadServers = null;
        /// <summary>
        /// Node lists produced by _PSOP.LoadPrintserver and consumed by _PSOP.BuildTree. This
        /// happens either across the worker boundary or synchronously inside PrintserverRead.
        /// </summary>
        private List<TreeNode> _infView = null;
        private List<TreeNode> _psView = null;
        #endregion Printserver

        /// <summary>
        /// Printer dictionary set through IDisplayPrinter.AllAvailablePrinter in ShowData and null
        /// until then. ShowFavoriteListPrinter and ReadPrintserverPrinters add no printers while it
        /// is null.
        /// </summary>
        private Dictionary<string, PrinterObject> _PrinterList = null;

        #endregion Local variables ----------------------------------


        ////////////////////////////////////////////////////////////////////

        #region Properties -------------------------------------------
        internal MainForm MainFormInstance
        {
            get { return _MainFormInstance; }
            set { _MainFormInstance = value; }
        }
        #endregion Properties ----------------------------------------


        /////////////////////////////////////////////////////////////////////
        #region Public Things ----------------------------------------
        internal static Color BUTTON_HIHGLIGHT_COLOR = Color.FromArgb(253, 227, 138);
        /// <summary>
        /// Color is a struct, so SEARCH_HIT receives a copy of BUTTON_HIHGLIGHT_COLOR when the type
        /// is initialized. Static fields initialize in text order: with the two declarations
        /// swapped, SEARCH_HIT would get the default empty Color. Reassigning one of them later
        /// does not change the other.
        /// </summary>
        internal static Color SEARCH_HIT = BUTTON_HIHGLIGHT_COLOR;


        internal UIAPIAgent()
        {
        }

        /// <summary>
        /// Offers to save pending changes with a Yes/No dialog. The result is ignored, so the
        /// program end cannot be cancelled from here.
        /// </summary>
        internal void ProgramEnd()
        {
            Check4Save();
        }

        /// <summary>
        /// Toggles between online and read-only mode. When the program is online, pending changes
        /// are offered for saving first, because after the flip Check4Save returns at once in
        /// read-only mode. The flag must change before RefreshData, which branches on it.
        /// RefreshData can set IsReadOnly back to true when the server read fails, so
        /// SetOnlineState gets the flag as it stands after the refresh.
        /// </summary>
        internal void ChangeOnlineStatus()
        {
            try
            {
                // Orange marks work in progress; RefreshData later turns it green or red.
                MainFormInstance.ChangeRefreshButtonImage(LMPImages.RefreshOrange);

                if (!StaticFunctions.IsReadOnly)
                {
                    Check4Save();
                }
                StaticFunctions.IsReadOnly = !StaticFunctions.IsReadOnly;
                RefreshData();
                MainFormInstance.SetOnlineState(!StaticFunctions.IsReadOnly);
            }
            catch(Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }

        /// <summary>
        /// Applies the UI language setting to the current thread. A case-insensitive match with the
        /// current culture name returns at once, so "de-DE" against "de-de" changes nothing. An
        /// empty or whitespace setting selects the installed UI culture; any other value is passed
        /// to the CultureInfo constructor.
        /// </summary>
        internal void ChangeUILanguage()
        {
            if (string.Compare(Thread.CurrentThread.CurrentUICulture.Name,
                                StaticFunctions.GetSettingStringValue(ProgramSettings.SelectUILanguage),
                                true) == 0)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(StaticFunctions.GetSettingStringValue(ProgramSettings.SelectUILanguage)))
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = 
                        new CultureInfo(StaticFunctions.GetSettingStringValue(ProgramSettings.SelectUILanguage));
            }

            // Update UI
            MainFormInstance.InitUILayout(Thread.CurrentThread.CurrentUICulture);
            // After the form layout is rebuilt, each operation object receives the CommonStrings
            // resource, so text it generates later follows the new culture.
            _favOP.UILanguageChanged(StaticFunctions.Access2API.Resources.CommonStrings);
            _infOP.UILanguageChanged(StaticFunctions.Access2API.Resources.CommonStrings);
            _PSOP.UILanguageChanged(StaticFunctions.Access2API.Resources.CommonStrings);
        }

        /// <summary>
        /// Rearranges the target area, then reruns the four selection handlers with a null sender
        /// and null arguments. Those handlers ignore both and read only the current selections, so
        /// info texts and printer panes are rebuilt for the new layout.
        /// </summary>
        internal void ChangeTargetArea(bool RightToLeft)
        {
            MainFormInstance.ArrangeTargetArea(RightToLeft);
            SelectedListChanged(null, null);
            UserInfNodeChanged(null, null);

            AdminInfNodeChanged(null, null);
            PrintserverNodeChanged(null, null);
        }

        /// <summary>
        /// Default variant with Yes and No buttons. Program end, the switch to read-only and
        /// printserver reading use it.
        /// </summary>
        private bool Check4Save()
        {
            return Check4Save(false, false);
        }

        /// <summary>
        /// Returns true when the caller may go on. Nothing is asked in read-only mode or when
        /// CheckChanges finds nothing, and true is returned. OkCancel shows OK/Cancel and
        /// YesNoCancel shows Yes/No/Cancel; YesNoCancel wins when both flags are set. An exception
        /// is logged and also yields true.
        /// </summary>
        private bool Check4Save(bool OkCancel, bool YesNoCancel)
        {
            DialogResult dres;
            try
            {
                if (!StaticFunctions.IsReadOnly && CheckChanges())
                {
                    MessageBoxButtons mb = MessageBoxButtons.YesNo;
                    if (OkCancel)
                    {
                        mb = MessageBoxButtons.OKCancel;
                    }
                    if (YesNoCancel)
                    {
                        mb = MessageBoxButtons.YesNoCancel;
                    }

                    dres = MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageQuestionSaveChanges"),
                                           StaticFunctions.Access2API.Resources.WinUIStrings.GetString("SaveButton"), mb,
                                           MessageBoxIcon.Question);
                    // Outcomes per button set. Yes/No: Yes saves, No returns false. OK/Cancel: OK
                    // saves, Cancel returns false. Yes/No/Cancel: Yes saves, No returns true
                    // without saving, Cancel returns false.
                    if (YesNoCancel && dres == DialogResult.Cancel)
                    {
                        return false;
                    }
                    if (YesNoCancel && dres == DialogResult.No)
                    {
                        return true;
                    }
                    if (!OkCancel && !YesNoCancel && dres == DialogResult.No)
                    {
                        return false;
                    }
                    if (OkCancel && dres == DialogResult.Cancel)
                    {
                        return false;
                    }
                    // Only Yes or OK reaches this line. A failed save returns false, so callers
                    // that check the result do not go on.
                    return SaveChangedData();
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }

        /// <summary>
        /// Returns true at the first area that reports changes, in this order: file workspace,
        /// favorite lists, infrastructure, printservers, then the DataAccess flags for printers,
        /// departments, computers and program users, and finally the program settings. An exception
        /// is logged and the value reached so far is returned.
        /// </summary>
        private bool CheckChanges()
        {
            bool ret = false;

            try
            {
                if (MainFormInstance.FileWorkspace.IsChanged())
                {
                    return true;
                }

                ret = ((IDisplayFavoriteLists)this).IsListDataChanged();
                if (ret)
                {
                    return ret;
                }

                ret = ((IDisplayInfrastructureAdmin)this).InfrastructureIsChanged();
                if (ret)
                {
                    return ret;

                }

                ret = ((IDisplayPrintserver)this).PrintserverObjectsChanged();
                if (ret)
                {
                    return ret;
                }

                if (StaticFunctions.DataAccess.PrinterObjectsChanged)
                {
                    return true;
                }

                if (StaticFunctions.DataAccess.DepartmentsChanged)
                {
                    return true;
                }

                if (StaticFunctions.DataAccess.ComputersChanged)
                {
                    return true;
                }

                if (StaticFunctions.DataAccess.ProgramUsersChanged)
                {
                    return true;
                }

                // If one settings changed, we save all changes
                if (StaticFunctions.CurrentProgramSettings.Where(x => x.Value.IsChanged).FirstOrDefault().Value != null)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }

            return ret;
        }

        /// <summary>
        /// Exports after an OK/Cancel save prompt. Cancel skips the export but still returns true.
        /// A blank or missing directory returns false; otherwise the result is true. The finally
        /// block restores the default cursor on every path, the early returns included.
        /// </summary>
        internal bool ExportData(bool FavoriteLists, bool Infrastructure, bool Printserver)
        {
            try
            {
                if (Check4Save(true, false))
                {
                    string strDir = StaticFunctions.GetUserSelectedPath();
                    if (string.IsNullOrWhiteSpace(strDir) || !System.IO.Directory.Exists(strDir))
                    {
                        return false;
                    }

                    // The wait cursor is set only after the directory check has passed.
                    MainFormInstance.Cursor = Cursors.WaitCursor;
                    RetrieveData rd = new RetrieveData();
                    rd.Export(strDir, FavoriteLists, Infrastructure, Printserver);
                }
                return true;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            finally
            {
                MainFormInstance.Cursor = Cursors.Default;
            }
            return false;
        }

        /// <summary>
        /// Imports an XML file chosen by the user after the same OK/Cancel prompt. OverwriteData
        /// goes straight to RetrieveData.Import. A blank or missing file returns false, and Cancel
        /// skips the import but returns true.
        /// </summary>
        internal bool ImportData(bool FavoriteLists, bool Infrastructure,
                                 bool Printserver, bool OverwriteData)
        {
            try
            {
                if (Check4Save(true, false))
                {
                    string strFile = StaticFunctions.GetUserSelectedFile("xml",
                        StaticFunctions.Access2API.Resources.WinUIStrings.GetString("XmlFilter"));

                    if (string.IsNullOrWhiteSpace(strFile) || !System.IO.File.Exists(strFile))
                    {
                        return false;
                    }

                    MainFormInstance.Cursor = Cursors.WaitCursor;
                    RetrieveData rd = new RetrieveData();
                    rd.Import(strFile, FavoriteLists, Infrastructure, Printserver, OverwriteData);
                    // The import writes through RetrieveData, so DataAccess is reread before
                    // ShowData(ItemTypes.None) rebuilds all three trees.
                    StaticFunctions.DataAccess.ReadData();
                    ShowData(ItemTypes.None);
                }

                return true;
                
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            finally
            {
                MainFormInstance.Cursor = Cursors.Default;
            }
            return false;
        }

        /// <summary>
        /// Subscribes the UI events. Each += adds another handler, so a second call would run every
        /// handler twice per event. The method returns true even when a subscription throws, after
        /// logging the error.
        /// </summary>
        internal bool RegisterEvents()
        {
            try
            {
                // Attach UIEvents
                MainFormInstance.AssignPrinterToList += AssignPrinter2List;

                MainFormInstance.AssignPrinterFromTreeToList += AssignPrinterFromInfrastructure2List;
                MainFormInstance.RemovePrinterFromList += RemovePrinterFromList;
                MainFormInstance.ExecuteFavoriteList += ExecuteFavoriteList;
                MainFormInstance.SetListDefaultPrinter += SetDefaultPrinterInList;

                MainFormInstance.RefreshFavoriteListData += RefreshFavoriteListUI;
                MainFormInstance.ListObjectDelete += DeleteListObject;

                MainFormInstance.ShowListPrinterProperties += ListPrinterPropertiesShow;
                MainFormInstance.ShowListProperties += ListPropertiesShow;

                // Save, refresh, online toggle and close are each wired from both the file
                // workspace and the main form, so either trigger runs the same handler.
                MainFormInstance.FileWorkspace.SaveData += SaveData;
                MainFormInstance.SaveData += SaveData;
                MainFormInstance.FileWorkspace.RefreshData += RefreshData;
                MainFormInstance.RefreshData += RefreshData;
                MainFormInstance.FileWorkspace.OnlineStatusChanged += OnlineStatusChanged;
                MainFormInstance.ChangeOnlineStatus += OnlineStatusChanged;
                MainFormInstance.FileWorkspace.CloseProgram += CloseProgram;
                MainFormInstance.CloseMe += CloseProgram;
                MainFormInstance.ViewReset += ResetTheView;

                MainFormInstance.UserPrivateListControl.NodeSelected += SelectedListChanged;
                MainFormInstance.UserPublicListControl.NodeSelected += SelectedListChanged;
                MainFormInstance.UserInfrastructureControl.NodeSelected += UserInfNodeChanged;
                MainFormInstance.AdminInfrastructureControl.NodeSelected += AdminInfNodeChanged;
                // The admin printserver tree goes to InfrastructurePrintserverNodeChanged and the
                // printserver view tree to PrintserverNodeChanged. Both end in PSNodeChanged with
                // a different workspace flag.
                MainFormInstance.AdminPrintserverControl.NodeSelected += InfrastructurePrintserverNodeChanged;
                MainFormInstance.PSViewPrintserverControl.NodeSelected += PrintserverNodeChanged;

                // D&D of Favoritelists
                MainFormInstance.UserPrivateListControl.StartDragDrop += _favOP.FavoriteLists_BeginDrag;
                MainFormInstance.UserPrivateListControl.ItemDragOver += _favOP.FavoriteLists_DragOver;
                MainFormInstance.UserPrivateListControl.ItemDragDrop += _favOP.FavoriteLists_DragDrop;
                // Drag-and-drop events go straight to _favOP. Double-clicks on list nodes come
                // through this class, so the read-only check and the list rebuild happen here.
                MainFormInstance.UserPrivateListControl.NodeDoubleClicked += FavoriteList_DoubleClick;

                MainFormInstance.UserPublicListControl.StartDragDrop += _favOP.FavoriteLists_BeginDrag;
                MainFormInstance.UserPublicListControl.ItemDragOver += _favOP.FavoriteLists_DragOver;
                MainFormInstance.UserPublicListControl.ItemDragDrop += _favOP.FavoriteLists_DragDrop;
                MainFormInstance.UserPublicListControl.NodeDoubleClicked += FavoriteList_DoubleClick;

                MainFormInstance.UserListPrinterControl.ItemDragOver += _favOP.FavoriteListPrinters_DragOver;
                MainFormInstance.UserListPrinterControl.ItemDragDrop += _favOP.FavoriteListPrinters_DragDrop;
                MainFormInstance.UserListPrinterControl.PrinterDoubleClicked += _favOP.Printer_DoubleClicked;

                // D&D of infrastructure
                MainFormInstance.UserInfrastructureControl.StartDragDrop += _infOP.UserInfrastructure_BeginDrag;
                MainFormInstance.UserInfrastructurePrinterControl.PrinterDoubleClicked += _infOP.Printer_DoubleClicked;

                MainFormInstance.NewInfrastructureObject += InfObjectNew;
                MainFormInstance.EditInfrastructureObject += InfObjectEdit;
                MainFormInstance.DeleteInfrastructureObject += InfObjectDelete;

                MainFormInstance.AssignPrinterToObject += ApplyPrinters;
                MainFormInstance.RemovePrintersFromObject += RemovePrinters;

                MainFormInstance.NewPrintserver += PrintserverNew;
                MainFormInstance.EditPrintserver += PrintserverEdit;
                MainFormInstance.DeletePrintserver += PrintserverDelete;
                MainFormInstance.DeletePrintserverFromList += PrintserverDeleteFromList;

                MainFormInstance.DeletePrinter += PrinterDelete;
                MainFormInstance.DeletePrinterFromList += PrinterDeleteFromList;
                MainFormInstance.ReadPrintserver += PrintserverRead;

                MainFormInstance.ShowPrintserverProperties += PrintserverPropertiesShow;
                MainFormInstance.ShowPSViewPrintserverProperties += PSViewPrintserverPropertiesShow;
                MainFormInstance.ShowPSViewPrintserverPropertiesList += PSViewPrintserverListPropertiesShow;
                MainFormInstance.ShowPrintserverPropertiesList += PrintserverListPropertiesShow;
                MainFormInstance.PSViewReadPrinterPermissions += PrintserverReadPrinterPermissions;

                MainFormInstance.AdminPrintserverPrinterListControl.PrinterDoubleClicked += _PSOP.Printer_DoubleClicked;
                MainFormInstance.AdminPrintserverListControl.PrintserverDoubleClicked += _PSOP.Printserver_DoubleClicked;
                MainFormInstance.PSViewPrintserverPrinterListControl.PrinterDoubleClicked += _PSOP.PSViewPrinter_DoubleClicked;
                MainFormInstance.PSViewPrintserverListControl.PrintserverDoubleClicked += _PSOP.PSViewPrintserver_DoubleClicked;

                MainFormInstance.ShowInfrastructureProperties += InfrastructurePropertiesShow;
                MainFormInstance.ShowInfrastructurePrinterProperties += InfrastructurePrinterPropertiesShow;

                MainFormInstance.ShowPrinterListPrinterProperties += AdminPrinterListShowProperties;
                MainFormInstance.ShowPSViewPrinterListPrinterProperties += PSViewPrinterListShowProperties;

                MainFormInstance.ShowAdminPrinterProperties += AdminPrinterPropertiesShow;
                MainFormInstance.ShowPSViewPrinterProperties += PSViewPrinterPropertiesShow;

                MainFormInstance.ShowAdminInfrastructureProperties += AdminInfrastructurePropertiesShow;
                MainFormInstance.ShowAdminInfrastructurePrinterProperties += AdminInfrastructurePrinterPropertiesShow;

                MainFormInstance.UserViewPrinterFilterChanged += UserViewPrinterFilter;
                MainFormInstance.UserViewTargetSearchStringChanged += UserViewTargetSearch;
                MainFormInstance.UserViewSourceSearchStringChanged += UserViewSourceSearch;
                MainFormInstance.AdminViewTargetSearchStringChanged += AdminViewTargetSearch;
                MainFormInstance.AdminViewSourceSearchStringChanged += AdminViewSourceSearch;
                MainFormInstance.PSViewTargetSearchStringChanged += PSViewSearchString;

                MainFormInstance.AdminViewPrinterFilterChanged += AdminViewPrinterFilter;
                MainFormInstance.PSViewPrinterFilterChanged += PSViewPrinterFilter;

                // Printserver
                MainFormInstance.PSViewPrintserverControl.StartDragDrop += _PSOP.PrintserverPSView_BeginDrag;
                MainFormInstance.AdminPrintserverControl.StartDragDrop += _PSOP.Printserver_BeginDrag;
                MainFormInstance.PSViewPrintserverControl.ItemDragOver += _PSOP.PrintserverPSView_DragOver;
                MainFormInstance.PSViewPrintserverControl.ItemDragDrop += _PSOP.PrintserverPSView_DragDrop;
                MainFormInstance.PSViewPrintserverControl.NodeDoubleClicked += PrintserverPSView_DoubleClick;

                // Infstructure
                MainFormInstance.AdminInfrastructureControl.StartDragDrop += _infOP.AdminInfrastructure_BeginDrag;
                MainFormInstance.AdminInfrastructureControl.ItemDragOver += _infOP.AdminInfrastructure_DragOver;
                MainFormInstance.AdminInfrastructureControl.ItemDragDrop += _infOP.AdminInfrastructure_DragDrop;
                MainFormInstance.AdminInfrastructureControl.NodeDoubleClicked += InfObject_DoubleClick;
                MainFormInstance.AdminInfrastructurePrinterListControl.ItemDragOver += _infOP.AdminInfrastructurePrinterList_DragOver;
                MainFormInstance.AdminInfrastructurePrinterListControl.ItemDragDrop += _infOP.AdminInfrastructurePrinterList_DragDrop;

                // The three property panes share one handler, so a printer edited in any of them
                // is marked changed in all three printer tables.
                MainFormInstance.AdminPrintserverPrinterProperties.PrinterPropertiesChanged += DisplayPrinterPropertiesChanged;
                MainFormInstance.AdminInfrastructurePrinterProperties.PrinterPropertiesChanged += DisplayPrinterPropertiesChanged;
                MainFormInstance.PSViewPrintserverPrinterProperties.PrinterPropertiesChanged += DisplayPrinterPropertiesChanged;

                // Switching between the private and public tab reuses SelectedListChanged, which
                // reads the tab state to pick the tree.
                MainFormInstance.UserLists.SelectedTabChanged += ListTypeViewChanged;

                // AutoConnect events
                MainFormInstance.ProgramUserAssignAccount += _acOP.AssignInstallAccount;
                // Most AutoConnect events go straight to _acOP. The selection, double-click and
                // source-properties handlers further down run through this class.
                MainFormInstance.ProgramUserAssignSettings += _acOP.AssignSettings2User;

                MainFormInstance.ReadConnectData += _acOP.ReadData;
                MainFormInstance.AutoConnectListTabs.SelectedTabChanged += _acOP.SelectedTabChanged;
                MainFormInstance.AutoConnectCommonTable.ComputerDoubleClicked += _acOP.Computer_DoubleClicked;

                MainFormInstance.AutoConnectCommonTable.DepartmentDoubleClicked += _acOP.Department_DoubleClicked;
                MainFormInstance.AutoConnectWorkspace.ProgramUserList.UserDoubleClicked += _acOP.ProgramUser_DoubleClicked;
                MainFormInstance.AutoConnectTargetPrinterTable.PrinterDoubleClicked += _acOP.Printer_DoubleClicked;
                MainFormInstance.AutoConnectCommonTable.BaseObjectDoubleClicked += _acOP.List_DoubleClicked;

                MainFormInstance.AutoConnectAddItem += _acOP.AddItem;
                MainFormInstance.AutoConnectDeleteItem += _acOP.DeleteItem;
                MainFormInstance.AutoConnectEditItem += _acOP.EditItem;

                MainFormInstance.AutoConnectAssignList += _acOP.AssignList;
                MainFormInstance.AutoConnectRemoveList += _acOP.RemoveList;

                MainFormInstance.DepartmentAddGroups += _acOP.AddADGroup;
                MainFormInstance.DepartmentRemoveGroup += _acOP.RemoveADGroup;
                MainFormInstance.AutoConnectPrinterFilterChanged += _acOP.PrinterFilterChanged;

                // AutoConnect
                MainFormInstance.AutoConnectShowSourceProperties += ACSourcePropertiesShow;
                MainFormInstance.AutoConnectShowSourceListProperties += ACSourceListPropertiesShow;
                MainFormInstance.AutoConnectShowTargetProperties += _acOP.ShowTargetProperties;
                MainFormInstance.AutoConnectShowTargetListProperties += _acOP.ShowTargetListProperties;

                MainFormInstance.AutoConnectSourceSearchStringChanged += _acOP.SourceSearchStringChanged;
                MainFormInstance.AutoConnectTargetSearchStringChanged += _acOP.TargetSearchStringChanged;

                MainFormInstance.AutoConnectListTree.StartDragDrop += _acOP.FavoriteList_BeginDrag;
                MainFormInstance.AutoConnectListTree.NodeSelected += ACListNodeChanged;

                MainFormInstance.AutoConnectComputersTree.StartDragDrop += _acOP.Computers_BeginDrag;
                MainFormInstance.AutoConnectComputersTree.ItemDragOver += _acOP.Computers_DragOver;
                MainFormInstance.AutoConnectComputersTree.ItemDragDrop += _acOP.Computers_DragDrop;
                MainFormInstance.AutoConnectComputersTree.NodeSelected += ACComputerNodeChanged;
                MainFormInstance.AutoConnectComputersTree.NodeDoubleClicked += ACNodeDoubleClicked;

                MainFormInstance.AutoConnectDepartmentsTree.StartDragDrop += _acOP.Departments_BeginDrag;
                MainFormInstance.AutoConnectDepartmentsTree.ItemDragOver += _acOP.Departments_DragOver;
                MainFormInstance.AutoConnectDepartmentsTree.ItemDragDrop += _acOP.Departments_DragDrop;
                MainFormInstance.AutoConnectDepartmentsTree.NodeSelected += ACDepartmentsNodeChanged;
                MainFormInstance.AutoConnectDepartmentsTree.NodeDoubleClicked += ACNodeDoubleClicked;

                MainFormInstance.AutoConnectUsersTree.StartDragDrop += _acOP.Users_BeginDrag;
                MainFormInstance.AutoConnectUsersTree.ItemDragOver += _acOP.Users_DragOver;
                MainFormInstance.AutoConnectUsersTree.ItemDragDrop += _acOP.Users_DragDrop;
                MainFormInstance.AutoConnectUsersTree.NodeSelected += ACProgramUserNodeChanged;
                MainFormInstance.AutoConnectUsersTree.NodeDoubleClicked += ACNodeDoubleClicked;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }


        /// <summary>
        /// Asks before resetting; No returns with nothing changed. The workspace view is reset in
        /// either mode, but stored user settings are reset on the server only while online.
        /// </summary>
        internal void ResetView()
        {
            if (MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("QuestionResetView"), Environment.NewLine),
                        StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // Reset workspace view
            MainFormInstance.SetViewToInitialState();

            // Reset User settings
            if (!StaticFunctions.IsReadOnly)
            {
                RetrieveData.ResetProgramSettings(StaticFunctions.CurrentUser.UserID);
            }
        }

        /// <summary>
        /// A blank name falls back to the localized RootItemName string. The infrastructure and
        /// printserver trees receive the same name.
        /// </summary>
        internal void RootItemnameChanged(string Name)
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                Name = StaticFunctions.Access2API.Resources.CommonStrings.GetString("RootItemName");
            }
            _infOP.NewRootname(Name);
            _PSOP.NewRootname(Name);
        }

        /// <summary>
        /// Rebuilds trees from StaticFunctions.DataAccess. ItemTypes.None rebuilds favorite lists,
        /// infrastructure and printservers; FavoriteList, CommonInfrastructureObject or Printserver
        /// rebuilds only that one. The rebuilds run on background workers, so the trees are not
        /// finished when this method returns. It returns true even after an error.
        /// </summary>
        internal bool ShowData(ItemTypes Type)
        {
            try
            {
                // The operation objects are handed to the form only when the form has none, so
                // repeated calls keep the same instances.
                if (MainFormInstance.AutoConnectUIOperations == null)
                {
                    MainFormInstance.AutoConnectUIOperations = _acOP;
                }
                if (MainFormInstance.FavListOperations == null)
                {
                    MainFormInstance.FavListOperations = _favOP;
                }
                if (MainFormInstance.PrintserverOperations == null)
                {
                    MainFormInstance.PrintserverOperations = _PSOP;
                }
                if (MainFormInstance.UserInfOperations == null)
                {
                    MainFormInstance.UserInfOperations = _infOP;
                }

                // Now we can start to generate the UI
                ((IDisplayPrinter)this).AllAvailablePrinter = StaticFunctions.DataAccess.PrinterObjects;

                // AllAvailablePrinter is set before any tree is rebuilt, so the printer tables and
                // _infOP see the current printer dictionary.
                if (Type == ItemTypes.None || Type == ItemTypes.FavoriteList)
                {
                    ((IDisplayFavoriteLists)this).ShowLists(StaticFunctions.DataAccess.FavoriteLists);
                }
                if (Type == ItemTypes.None || Type == ItemTypes.CommonInfrastructureObject)
                {
                    // One build with both view flags set fills the user and the admin
                    // infrastructure trees in a single worker run.
                    InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                    op.AdminView = true;
                    op.UserView = true;
                    op.Objects = StaticFunctions.DataAccess.InfrastructureObjects;
                    ((IDisplayInfrastructure)this).ShowObjects(op);
                }
                if (Type == ItemTypes.None || Type == ItemTypes.Printserver)
                {
                    ((IDisplayPrintserver)this).ShowPrintserver(StaticFunctions.DataAccess.PrintserverObjects);
                }
                // AutoConnect data is reloaded only for administrators who have that workspace
                // selected. The file workspace is reloaded only when it is the selected workspace.
                if (StaticFunctions.IsUserAdmin && 
                    MainFormInstance.GetSelectedWorkspace == MainForm.Workspaces.AutoConnect)
                {
                    _acOP.ReloadData();
                }

                if (MainFormInstance.GetSelectedWorkspace == MainForm.Workspaces.File)
                {
                    MainFormInstance.FileWorkspace.ShowData();
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }

        /// <summary>
        /// Saves the file workspace directly, then collects the changed favorite lists,
        /// printservers, printers and infrastructure objects and passes all four to SaveDataWithUI.
        /// Each collection stays null when its area is unchanged. After a successful save
        /// DataAccess is reread and its result returned; otherwise, or on an exception, the result
        /// is false. Trees are not rebuilt here; SaveData does that after this returns.
        /// </summary>
        private bool SaveChangedData()
        {
            try
            {
                if (MainFormInstance.FileWorkspace.IsChanged())
                {
                    MainFormInstance.FileWorkspace.SaveChanges();
                }

                List<FavoriteList> l = null;
                if (((IDisplayFavoriteLists)this).IsListDataChanged())
                {
                    // The changed lists are copied into a new List before they are handed to the
                    // save.
                    l = new List<FavoriteList>(((IDisplayFavoriteLists)this).GetChangedLists());
                }

                List<Printserver> ps = null;
                if (((IDisplayPrintserver)this).PrintserverObjectsChanged())
                {
                    ps = ((IDisplayPrintserver)this).GetChangedPrintserver();
                }

                List<PrinterObject> p = null;
                if (StaticFunctions.DataAccess.PrinterObjectsChanged)
                {
                    p = StaticFunctions.DataAccess.GetChangedPrinterObjects;
                }

                List<InfrastructureObject> io = null;
                if (((IDisplayInfrastructureAdmin)this).InfrastructureIsChanged())
                {
                    io = ((IDisplayInfrastructureAdmin)this).GetChangedObjects();
                }

                using (SaveData sd = new SaveData())
                {
                    if (sd.SaveDataWithUI(l, ps, p, io))
                    {
                        return StaticFunctions.DataAccess.ReadData();
                    }
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }


        internal void SetLogsVisibility()
        {
            MainFormInstance.ShowLogs4Users();
        }

        /// <summary>
        /// Administrators return at once, so the settings category is shown to non-administrators
        /// only.
        /// </summary>
        internal void SettingsCategoryVisibilityChanged()
        {
            if (StaticFunctions.IsUserAdmin)
            {
                return;
            }
            MainFormInstance.SettingsCategorieShow();
        }

        internal void SupportCategoryVisibilityChanged()
        {
            MainFormInstance.SupportCategorieShow();
        }

        ////////////////////////////////////////////////////////////////
        private void CloseProgram(object sender, EventArgs e)
        {
            MainFormInstance.Close();
        }

        private void OnlineStatusChanged(object sender, EventArgs e)
        {
            ChangeOnlineStatus();
        }

        /// <summary>
        /// A refresh from the UI asks with Yes/No/Cancel. Cancel stops; No refreshes and drops
        /// unsaved changes; Yes refreshes only when the save succeeds.
        /// </summary>
        private void RefreshData(object sender, EventArgs e)
        {
            if (Check4Save(false, true))
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Online, the server data is read first through RetrieveData. If that read fails, the
        /// indicator turns red, the program switches to read-only and the trees keep their content.
        /// Otherwise DataAccess is reread, all trees are rebuilt and the indicator turns green.
        /// Green is set once the rebuilds have started, not when the workers finish.
        /// </summary>
        private bool RefreshData()
        {
            try
            {
                MainFormInstance.ChangeRefreshButtonImage(LMPImages.RefreshOrange);
                if (!StaticFunctions.IsReadOnly)
                {
                    using (RetrieveData rd = new RetrieveData())
                    {
                        if (!rd.ReadData())
                        {
                            MainFormInstance.ChangeRefreshButtonImage(LMPImages.RefreshRed);
                            // Because the program can fall back to read-only here,
                            // ChangeOnlineStatus reads the flag again after refreshing.
                            StaticFunctions.IsReadOnly = true;
                            return false;
                        }
                    }
                }
                StaticFunctions.DataAccess.ReadData();
                ShowData(ItemTypes.None);

                MainFormInstance.ChangeRefreshButtonImage(LMPImages.RefreshGreen);
                return true;
            }
            catch (Exception e)
            {
                MainFormInstance.ChangeRefreshButtonImage(LMPImages.RefreshRed);
                StaticFunctions.LogError(e);
            }
            return false;
        }

        private void SaveData(object sender, EventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Saves through SaveChangedData and rebuilds every tree only when the save succeeded.
        /// </summary>
        private void SaveData()
        {
            try
            {
                MainFormInstance.ChangeRefreshButtonImage(LMPImages.RefreshOrange);

                if (SaveChangedData())
                {
                    ShowData(ItemTypes.None);
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }

        private void ResetTheView(object sender, EventArgs e)
        {
            ResetView();
        }
        #endregion ----------------------------------------


        /////////////////////////////////////////////////////////////////////
        #region Filter and search
        private void UserViewSourceSearch(object sender, StringValueChangedEventArgs e)
        {
            // Rebuilds only the user infrastructure tree, from the objects _infOP has already
            // loaded. The new search string is stored on _infOP before the rebuild starts.
            try
            {
                InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                op.AdminView = false;
                op.UserView = true;
                op.Objects = _infOP.LoadedObjects;

                _infOP.UserSearchString = e.StringValue;
                ((IDisplayInfrastructure)this).ShowObjects(op);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void UserViewTargetSearch(object sender, StringValueChangedEventArgs e)
        {
            try
            {
                // The search string also limits the printer table filled by
                // ShowFavoriteListPrinter, which tests it against printer name and description.
                _favOP.SearchString = e.StringValue;
                ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void UserViewPrinterFilter(object sender, PrinterFilterChangedEventArgs e)
        {
            try
            {
                // The filter object is kept for the favorite-list build and the list printer
                // table. Lists are rebuilt only when FilterTargetPrinter is set. The
                // infrastructure gets this filter when FilterSourcePrinter is set and a new empty
                // PrinterFilter otherwise. The user tree is then rebuilt from DataAccess rather
                // than from _infOP.LoadedObjects.
                _UserViewFilter = e.CurrentPrinterFilter;

                if (_UserViewFilter.FilterTargetPrinter)
                {
                    ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);
                }
                InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                op.AdminView = false;
                op.UserView = true;
                op.Objects = StaticFunctions.DataAccess.InfrastructureObjects;

                if (_UserViewFilter.FilterSourcePrinter)
                {
                    _infOP.UserPrinterFilterObject = _UserViewFilter;
                }
                else
                {
                    _infOP.UserPrinterFilterObject = new UIClasses.PrinterFilter();
                }
                ((IDisplayInfrastructure)this).ShowObjects(op);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminViewSourceSearch(object sender, StringValueChangedEventArgs e)
        {
            try
            {
                // Stores the admin source search on _PSOP, where ReadPrintserverPrinters picks it
                // when PSView is false, and rebuilds the printserver tree.
                _PSOP.SearchString = e.StringValue;
                ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminViewTargetSearch(object sender, StringValueChangedEventArgs e)
        {
            try
            {
                InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                op.AdminView = true;
                op.UserView = false;
                op.Objects = _infOP.LoadedObjects;

                // The admin search string lives on _infOP apart from the user one, and only the
                // admin tree is rebuilt.
                _infOP.AdminSearchString = e.StringValue;
                ((IDisplayInfrastructure)this).ShowObjects(op);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminViewPrinterFilter(object sender, PrinterFilterChangedEventArgs e)
        {
            try
            {
                // The two flags are split: FilterTargetPrinter governs the admin infrastructure
                // tree and FilterSourcePrinter the printserver tree. A cleared flag installs a new
                // empty PrinterFilter, and both trees are rebuilt one after the other.
                _AdminViewFilter = e.CurrentPrinterFilter;
                if (e.CurrentPrinterFilter.FilterTargetPrinter)
                {
                    _infOP.AdminPrinterFilterObject = e.CurrentPrinterFilter;
                }
                else
                {
                    _infOP.AdminPrinterFilterObject = new UIClasses.PrinterFilter();
                }

                InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                op.AdminView = true;
                op.UserView = false;
                op.Objects = _infOP.LoadedObjects;
                ((IDisplayInfrastructure)this).ShowObjects(op);

                if (e.CurrentPrinterFilter.FilterSourcePrinter)
                {
                    _PSOP.PrinterFilterObject = e.CurrentPrinterFilter;
                }
                else
                {
                    _PSOP.PrinterFilterObject = new UIClasses.PrinterFilter();
                }
                ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        private void PSViewSearchString(object sender, StringValueChangedEventArgs e)
        {
            try
            {
                // The printserver view keeps its own search string and filter;
                // ReadPrintserverPrinters picks them when PSView is true.
                _PSOP.SearchStringPS = e.StringValue;
                ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void PSViewPrinterFilter(object sender, PrinterFilterChangedEventArgs e)
        {
            try
            {
                // Only FilterTargetPrinter counts here. When set, the filter becomes
                // _PSOP.PSPrinterFilterObject; otherwise an empty filter is installed before the
                // printserver tree is rebuilt.
                _AdminViewFilter = e.CurrentPrinterFilter;
                if (e.CurrentPrinterFilter.FilterTargetPrinter)
                {
                    _PSOP.PSPrinterFilterObject = e.CurrentPrinterFilter;
                }
                else
                {
                    _PSOP.PSPrinterFilterObject = new UIClasses.PrinterFilter();
                }
                ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion Filter and search




        /////////////////////////////////////////////////////////////////////
        #region FavoriteLists
        private void AssignPrinter2List(object sender, EventArgs e)
        {
            // Assigns the printers selected in the user infrastructure printer table to the list
            // selected on the active tab.
            AssignPrinter2List(MainFormInstance.UserInfrastructurePrinterControl.GetSelectedPrinter());
        }

        /// <summary>
        /// Assigns the printer selected in the user infrastructure tree. The node qualifies only
        /// when its Name starts with PRINTER_IDENTIFIER and the rest is a known printer key.
        /// Otherwise an empty list is passed, and the overload below returns without a change.
        /// </summary>
        private void AssignPrinterFromInfrastructure2List(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = MainFormInstance.UserInfrastructureControl.SelectedNode;

                List<PrinterObject> l = new List<PrinterObject>();
                if (tn != null && tn.Name.StartsWith(PRINTER_IDENTIFIER) &&
                    StaticFunctions.DataAccess.PrinterObjects.ContainsKey(tn.Name.Replace(PRINTER_IDENTIFIER, string.Empty)))
                {
                    l.Add(StaticFunctions.DataAccess.PrinterObjects[tn.Name.Replace(PRINTER_IDENTIFIER, string.Empty)]);
                }

                AssignPrinter2List(l);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Takes the target list from the selected node of the active tab. A list node gives its
        /// key directly. A printer node gives its parent list through GetPrinterFavoriteListID.
        /// Other prefixes, names shorter than four characters, unknown lists and empty printer
        /// selections return without a change.
        /// </summary>
        private void AssignPrinter2List(List<PrinterObject> SelectedPrinters)
        {
            try
            {
                TreeNode tn;
                if (MainFormInstance.UserLists.IsTabOneSelected)
                {
                    tn = MainFormInstance.UserPrivateListControl.SelectedNode;
                }
                else
                {
                    tn = MainFormInstance.UserPublicListControl.SelectedNode;
                }

                if (tn == null)
                {
                    return;
                }

                string strParent = tn.Name.ToString();

                if (strParent.Length < 4)
                {
                    return;
                }
                // g holds the key for list nodes and is replaced for printer nodes. The
                // four-character minimum leaves Substring(3) at least one character.
                string g = strParent.Substring(3);
                if (strParent.Substring(0, 3) == PRINTER_IDENTIFIER)
                {
                    g = _favOP.GetPrinterFavoriteListID(tn);
                }
                else
                {
                    if (strParent.Substring(0, 3) != LIST_IDENTIFIER)
                    {
                        return;
                    }
                }
                if (!_favOP.LoadedLists.ContainsKey(g))
                {
                    return;
                }

                if (SelectedPrinters == null || SelectedPrinters.Count == 0)
                {
                    return;
                }

                // The list and the first assigned printer are remembered so the rebuild started
                // below can select them again; the completion handler clears both.
                if (_favOP.AssignPrinter2List(g, SelectedPrinters))
                {
                    _FavKey = g;
                    _FavPOKey = SelectedPrinters[0].Identifier;
                    ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);
                }

                // Focus returns to the list tabs whether or not the assignment succeeded.
                MainFormInstance.UserLists.Focus();

            }
            catch (Exception w)
            {
                StaticFunctions.LogError(w);
            }
        }

        /// <summary>
        /// Runs the selected favorite list. Pending changes are offered with OK/Cancel first, and
        /// Cancel or a failed save stops here.
        /// </summary>
        private void ExecuteFavoriteList(object sender, EventArgs e)
        {
            try
            {
                FavoriteList fav = _favOP.GetSelectedList();

                // Save local changes
                if (!Check4Save(true, false))
                {
                    return;
                }

                // A list without an identifier is looked up again by case-insensitive name in
                // DataAccess, which a successful save has reread. A list saved just now is found
                // there with its new identifier.
                if (string.IsNullOrWhiteSpace(fav.Identifier))
                {
                    fav = StaticFunctions.DataAccess.FavoriteLists.Values.FirstOrDefault(fin => string.Compare(fin.ItemName, fav.ItemName, true) == 0);
                }

                if (fav == null)
                {
                    return;
                }

                // Local lists are not executed.
                if (fav.ListType == ListTypes.LocalList)
                {
                    return;
                }

                // After ConnectPrinter succeeds, the resulting changes are saved and the trees
                // rebuilt.
                if (_favOP.ConnectPrinter(fav.Identifier))
                {
                    SaveData();
                }
            }
            catch (Exception re)
            {
                StaticFunctions.LogError(re);
            }
        }

        bool IDisplayFavoriteLists.IsListDataChanged()
        {
            return _favOP.IsListObjectsChanged();
        }

        /// <summary>
        /// Starts the asynchronous favorite-list rebuild. A null dictionary returns false; anything
        /// else returns true, also when the request only waits. The worker and its two handlers are
        /// created once; the two worker flags are set on every call.
        /// </summary>
        bool IDisplayFavoriteLists.ShowLists(Dictionary<string, FavoriteList> Lists)
        {
            try
            {
                if (Lists == null)
                {
                    return false;
                }

                if (_bgwFav == null)
                {
                    _bgwFav = new BackgroundWorker();
                    _bgwFav.DoWork += new DoWorkEventHandler(_bgwFav_DoWork);
                    _bgwFav.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgwFav_RunWorkerCompleted);
                }
                _bgwFav.WorkerReportsProgress = true;
                _bgwFav.WorkerSupportsCancellation = true;

                // Background task is still active: remember the new lists and reload when the task is done
                if (_bgwFav.IsBusy)
                {
                    _ReloadFavList = Lists;
                    _bReloadList = true;
                    return true;
                }
                // LoadedLists is updated before the worker starts, and the worker argument is a
                // List of the values rather than the dictionary itself.
                _favOP.LoadedLists = Lists;
                _bgwFav.RunWorkerAsync(Lists.Values.ToList());
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }

        List<FavoriteList> IDisplayFavoriteLists.GetChangedLists()
        {
            return _favOP.GetChangedListObjects();
        }

        /// <summary>
        /// Delete a list or printer on user view
        /// </summary>
        private void DeleteListObject(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = null;

                if (StaticFunctions.UI2API.MainFormInstance.UserLists.IsTabOneSelected)
                {
                    tn = StaticFunctions.UI2API.MainFormInstance.UserPrivateListControl.SelectedNode;
                }
                else
                {
                    tn = StaticFunctions.UI2API.MainFormInstance.UserPublicListControl.SelectedNode;
                }

                if (tn == null)
                {
                    return;
                }

                // The node's Tag must hold a prefix and a key. A list node deletes the selected
                // list through _favOP and rebuilds the tree. A printer node is handed to
                // RemovePrinterFromList with the same arguments.
                string strParent = tn.Tag.ToString();

                if (strParent.Length < 4)
                {
                    return;
                }


                switch (strParent.Substring(0, 3))
                {
                    case LIST_IDENTIFIER:
                        if (_favOP.DeleteFavoriteList(MainFormInstance.UIResources))
                        {
                            ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);
                        }
                        break;

                    case PRINTER_IDENTIFIER:
                        RemovePrinterFromList(sender, e);
                        break;
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        /// <summary>
        /// Ignored in read-only mode. The list tree is rebuilt only when EditFavoriteList returns
        /// true.
        /// </summary>
        private void FavoriteList_DoubleClick(object sender, EventArgs e)
        {
            if (StaticFunctions.IsReadOnly)
            {
                return;
            }
            if (_favOP.EditFavoriteList(StaticFunctions.Access2API.Resources.WinUIStrings))
            {
                RefreshFavoriteListUI(sender, e);
            }
        }

        /// <summary>
        /// Shows the read-only properties, permissions included, of the first printer selected in
        /// the list printer table. Other selected printers are ignored.
        /// </summary>
        private void ListPrinterPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                List<PrinterObject> l = MainFormInstance.UserListPrinterControl.GetSelectedPrinter();
                if (l == null || l.Count == 0)
                {
                    return;
                }
                PrinterObject fpo = l[0];
                DisplayPrinterProperties nnn = new DisplayPrinterProperties(fpo, StaticFunctions.Access2API.Resources.CommonStrings);
                nnn.PrinterPermissions(StaticFunctions.GetPrinterPermissions(fpo.Identifier));
                using (PropertyGridForm f = new PropertyGridForm())
                {
                    f.Initialize(fpo.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                    f.PropertyGrid.ReadOnlyProperties = true;
                    f.PropertyGrid.PropertiesSelectedObject = nnn;
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void ListPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                FavoriteList l = _favOP.GetSelectedList();
                if (l == null)
                {
                    return;
                }

                DisplayFavoriteListProperties blpp = new DisplayFavoriteListProperties(l, StaticFunctions.Access2API.Resources.CommonStrings);
                using (PropertyGridForm f = new PropertyGridForm())
                {
                    string name = l.ItemName;
                    // A local list named "@LOCAL@" (compared case-insensitively) is shown with the
                    // localized LocalFavoriteListName instead.
                    if (l.ListType == ListTypes.LocalList &&
                        string.Compare(l.ItemName, "@LOCAL@", true) == 0)
                    {
                        name = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LocalFavoriteListName");
                    }
                    f.Initialize(name, StaticFunctions.Access2API.Resources.WinUIStrings);
                    f.PropertyGrid.ReadOnlyProperties = true;
                    f.PropertyGrid.PropertiesSelectedObject = blpp;
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void RefreshFavoriteListUI(object sender, EventArgs e)
        {
            ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);
        }

        /// <summary>
        /// Removes printers from a list on the active tab. A local list node gets an information
        /// message and stays unchanged. A list node removes the printers selected in the list
        /// printer table. A printer node removes itself from its parent list when its key is in
        /// DataAccess.PrinterObjects. Unknown prefixes, unknown lists and empty selections return.
        /// </summary>
        private void RemovePrinterFromList(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn;
                if (MainFormInstance.UserLists.IsTabOneSelected)
                {
                    tn = MainFormInstance.UserPrivateListControl.SelectedNode;
                }
                else
                {
                    tn = MainFormInstance.UserPublicListControl.SelectedNode;
                }

                if (_favOP.IsLocalFavoriteListNode(tn))
                {
                    MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageLocalListCanNotChanged"),
                                    StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxInfo"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (tn == null)
                {
                    return;
                }

                string strParent = tn.Name.ToString();

                if (strParent.Length < 4)
                {
                    return;
                }

                string g; List<PrinterObject> l;
                switch (strParent.Substring(0, 3))
                {
                    case LIST_IDENTIFIER:
                        if (!_favOP.LoadedLists.ContainsKey(strParent.Substring(3)))
                        {
                            return;
                        }
                        g = strParent.Substring(3);
                        l = MainFormInstance.UserListPrinterControl.GetSelectedPrinter();

                        break;
                    case PRINTER_IDENTIFIER:
                        l = new List<PrinterObject>();
                        if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(strParent.Substring(3)))
                        {
                            l.Add(StaticFunctions.DataAccess.PrinterObjects[strParent.Substring(3)]);
                        }

                        g = _favOP.GetPrinterFavoriteListID(tn);

                        break;
                    default:
                        return;
                }


                if (l == null || l.Count == 0)
                {
                    return;
                }

                // On success the list tree is rebuilt asynchronously; focus returns to the list
                // tabs either way.
                if (_favOP.RemovePrinterFromList(g, l))
                {
                    ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);
                }

                MainFormInstance.UserLists.Focus();

            }
            catch (Exception es)
            {
                StaticFunctions.LogError(es);
            }
        }

        private void ListTypeViewChanged(object sender, EventArgs e)
        {
            SelectedListChanged(sender, e);
        }

        /// <summary>
        /// Updates the target side for the selected list node. With nothing selected, the label is
        /// reset and an empty printer table is shown. A list node shows its printers, becomes the
        /// selected list and puts its name in the label. A printer node selects its parent list,
        /// switches to the property pane and shows the printer read-only with its infrastructure
        /// path.
        /// </summary>
        private void SelectedListChanged(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn;
                string strParent = string.Empty;
                if (MainFormInstance.UserLists.IsTabOneSelected)
                {
                    tn = MainFormInstance.UserPrivateListControl.SelectedNode;
                }
                else
                {
                    tn = MainFormInstance.UserPublicListControl.SelectedNode;
                }

                if (tn == null)
                {
                    MainFormInstance.UserWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("FavoriteListLabel"));
                    MainFormInstance.UserWorkspace.ChangeTargetPrinterControl(true);
                    ((IDisplayPrinter)this).ShowFavoriteListPrinter(null, MainFormInstance.UserListPrinterControl);
                    return;
                }

                strParent = tn.Tag.ToString();

                if (strParent.Length < 4)
                {
                    return;
                }

                PrinterObject po;
                FavoriteList l;
                string ListName;
                switch (strParent.Substring(0, 3))
                {
                    case LIST_IDENTIFIER:
                        MainFormInstance.UserWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("FavoriteListLabel"));
                        MainFormInstance.UserWorkspace.ChangeTargetPrinterControl(true);
                        if (!_favOP.LoadedLists.ContainsKey(strParent.Substring(3)))
                        {
                            return;
                        }

                        l = _favOP.LoadedLists[strParent.Substring(3)];
                        if (l == null)
                        {
                            return;
                        }
                        ListName = l.ItemName;
                        if (l.ListType == ListTypes.LocalList &&
                            string.Compare(l.ItemName, "@LOCAL@", true) == 0)
                        {
                            ListName = StaticFunctions.Access2API.Resources.CommonStrings.GetString("LocalFavoriteListName");
                        }

                        ((IDisplayPrinter)this).ShowFavoriteListPrinter(l, MainFormInstance.UserListPrinterControl);
                        _favOP.SetSelectedList(strParent.Substring(3));
                        MainFormInstance.UserWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("FavoriteListLabel") + ListName);
                        break;

                    case PRINTER_IDENTIFIER:
                        _favOP.SetSelectedList(_favOP.GetPrinterFavoriteListID(tn));
                        MainFormInstance.UserWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel"));
                        MainFormInstance.UserWorkspace.ChangeTargetPrinterControl(false);
                        po = null;
                        // A printer missing from the shared dictionary is looked up in
                        // LocalPrinterObjects. When it is found in neither, the property pane
                        // keeps its previous content.
                        if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(strParent.Substring(3)))
                        {
                            po = StaticFunctions.DataAccess.PrinterObjects[strParent.Substring(3)];
                        }
                        else
                        {
                            if (StaticFunctions.DataAccess.LocalPrinterObjects.ContainsKey(strParent.Substring(3)))
                            {
                                po = StaticFunctions.DataAccess.LocalPrinterObjects[strParent.Substring(3)];
                            }
                        }
                        if (po != null)
                        {
                            ((IDisplayPrinter)this).ShowPrinterProperties(po, MainFormInstance.UserListPrinterProperties, true);
                            MainFormInstance.UserWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel") +
                                                                                        po.InfrastructurePath);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Sets the default printer of a list. On a list node exactly one printer must be selected
        /// in the table; none, or two and more, return without a change. On a printer node that
        /// printer is used with its parent list. The tree nodes of the active tab are passed to
        /// _favOP, and only the printer table is refreshed afterwards, not the whole list tree.
        /// </summary>
        private void SetDefaultPrinterInList(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn;
                if (MainFormInstance.UserLists.IsTabOneSelected)
                {
                    tn = MainFormInstance.UserPrivateListControl.SelectedNode;
                }
                else
                {
                    tn = MainFormInstance.UserPublicListControl.SelectedNode;
                }

                if (tn == null)
                {
                    return;
                }

                string strParent = tn.Name.ToString();

                if (strParent.Length < 4)
                {
                    return;
                }

                string g = strParent.Substring(3);
                string pid;
                switch (strParent.Substring(0, 3))
                {
                    case LIST_IDENTIFIER:
                        if (!_favOP.LoadedLists.ContainsKey(strParent.Substring(3)))
                        {
                            return;
                        }
                        g = strParent.Substring(3);
                        List<PrinterObject> l = MainFormInstance.UserListPrinterControl.GetSelectedPrinter();
                        if (l == null || l.Count == 0 || l.Count > 1)
                        {
                            return;
                        }
                        pid = l[0].Identifier;

                        break;
                    case PRINTER_IDENTIFIER:
                        pid = strParent.Substring(3);
                        g = _favOP.GetPrinterFavoriteListID(tn);

                        break;
                    default:
                        return;
                }


                if (MainFormInstance.UserLists.IsTabOneSelected)
                {
                    if (!_favOP.SetDefaultPrinterInList(g, pid, MainFormInstance.UserPrivateListControl.TreeViewNodes))
                    {
                        return;
                    }
                }
                else
                {
                    if (!_favOP.SetDefaultPrinterInList(g, pid, MainFormInstance.UserPublicListControl.TreeViewNodes))
                    {
                        return;
                    }
                }

                ((IDisplayPrinter)this).ShowFavoriteListPrinter(_favOP.LoadedLists[g], MainFormInstance.UserListPrinterControl);

                MainFormInstance.UserLists.Focus();
            }
            catch (Exception es)
            {
                StaticFunctions.LogError(es);
            }
        }



        /// <summary>
        /// Runs on a worker thread, which does not take over the UI thread's culture, so the main
        /// thread's culture is copied first for localized node text. The user filter is applied,
        /// and new detached roots are filled. Result becomes "OK" only when GenerateTreeList
        /// succeeds. After a failure or exception it stays null, and the completion handler adds no
        /// nodes.
        /// </summary>
        private void _bgwFav_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();
                _favOP.PrinterFilterObject = _UserViewFilter;
                _NodePrivate = new TreeNode();
                _NodePublic = new TreeNode();
                if (_favOP.GenerateTreeList(_NodePrivate, _NodePublic))
                {
                    e.Result = "OK";
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread. A waiting request wins: the lists are rebuilt from a copy of the
        /// pending dictionary, and the nodes of this run are dropped. That early return skips the
        /// finally block below, so _FavKey and _FavPOKey survive into the replay.
        /// </summary>
        private void _bgwFav_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            try
            {
                if (_bReloadList && _ReloadFavList != null)
                {
                    _bReloadList = false;
                    ((IDisplayFavoriteLists)this).ShowLists(new Dictionary<string, FavoriteList>(_ReloadFavList));
                    return;
                }
            }
            catch (Exception ex)
            {
                // If the replay check throws, the remembered selection is dropped and the normal
                // update below still runs.
                _FavKey = string.Empty;
                _FavPOKey = string.Empty;
                StaticFunctions.LogError(ex);
            }

            try
            {
                // Both trees stay frozen for the whole update. Selection and tree state are
                // recorded before the nodes are cleared, so they can be restored after the new
                // nodes are added.
                MainFormInstance.UserPrivateListControl.TreeviewBeginUpdate();
                MainFormInstance.UserPublicListControl.TreeviewBeginUpdate();
                MainFormInstance.UserPrivateListControl.TreeviewClearBuffer();
                MainFormInstance.UserPublicListControl.TreeviewClearBuffer();

                TreeViewHelper Printer4Users = new TreeViewHelper();
                TreeViewHelper Printer4Users2 = new TreeViewHelper();
                Printer4Users.NoticeTreeNodeCollection(MainFormInstance.UserPrivateListControl.TreeViewInstance);
                Printer4Users2.NoticeTreeNodeCollection(MainFormInstance.UserPublicListControl.TreeViewInstance);

                _favOP.GetSelectedIndex(MainFormInstance.UserPrivateListControl.TreeViewNodes);
                _favOP.GetSelectedIndex(MainFormInstance.UserPublicListControl.TreeViewNodes);
                // Old nodes are removed only after the selection and tree state have been
                // recorded.
                MainFormInstance.UserPrivateListControl.TreeViewNodes.Clear();
                MainFormInstance.UserPublicListControl.TreeViewNodes.Clear();

                // Images are added once, when the private tree has none. The public tree is filled
                // in the same block, so both get the same twelve 16-pixel images keyed by their
                // image enum name.
                if (MainFormInstance.UserPrivateListControl.TreenodeImages.Count == 0)
                {
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.None.ToString(), CommonFunctions.GetImage(LMPImages.None, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.ListAction.ToString(), CommonFunctions.GetImage(LMPImages.ListAction, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.ProgramUsersDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDefault, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.AccessAccountUser.ToString(), CommonFunctions.GetImage(LMPImages.AccessAccountUser, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.ListActive.ToString(), CommonFunctions.GetImage(LMPImages.ListActive, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.ListGreen.ToString(), CommonFunctions.GetImage(LMPImages.ListGreen, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
                    MainFormInstance.UserPrivateListControl.TreenodeImages.Add(LMPImages.PrinterRed.ToString(), CommonFunctions.GetImage(LMPImages.PrinterRed, 16));

                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.None.ToString(), CommonFunctions.GetImage(LMPImages.None, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.ListAction.ToString(), CommonFunctions.GetImage(LMPImages.ListAction, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.ProgramUsersDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDefault, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.PrinterNetworkDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterNetworkDefault, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.AccessAccountUser.ToString(), CommonFunctions.GetImage(LMPImages.AccessAccountUser, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.ListActive.ToString(), CommonFunctions.GetImage(LMPImages.ListActive, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.ListGreen.ToString(), CommonFunctions.GetImage(LMPImages.ListGreen, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
                    MainFormInstance.UserPublicListControl.TreenodeImages.Add(LMPImages.PrinterRed.ToString(), CommonFunctions.GetImage(LMPImages.PrinterRed, 16));
                }

                // Nodes are added only after a successful build. The children of the detached
                // roots are cloned, so the roots built in the background stay untouched. After a
                // failed build both trees stay empty, because they were cleared above.
                if (e.Result != null)
                {
                    foreach (TreeNode tn in _NodePrivate.Nodes)
                    {
                        MainFormInstance.UserPrivateListControl.TreeViewNodes.Add((TreeNode)tn.Clone());
                    }
                    foreach (TreeNode tn in _NodePublic.Nodes)
                    {
                        MainFormInstance.UserPublicListControl.TreeViewNodes.Add((TreeNode)tn.Clone());
                    }

                    Printer4Users.RestoreTreeNodeCollection(MainFormInstance.UserPrivateListControl.TreeViewInstance);
                    Printer4Users2.RestoreTreeNodeCollection(MainFormInstance.UserPublicListControl.TreeViewInstance);

                    // The edited list is selected again, and after AssignPrinter2List the newly
                    // assigned printer as well.
                    _favOP.SelectEditedFavoriteList();

                    if (!string.IsNullOrWhiteSpace(_FavKey) && !string.IsNullOrWhiteSpace(_FavPOKey))
                    {
                        _favOP.SetSelectedPrinter(_FavKey, _FavPOKey);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                // Runs on every path past the replay check, exceptions included. The remembered
                // selection is dropped, and both trees are expanded and unfrozen.
                _FavKey = string.Empty;
                _FavPOKey = string.Empty;

                MainFormInstance.UserPrivateListControl.TreeviewExpandAll();
                MainFormInstance.UserPrivateListControl.TreeviewEndUpdate();
                MainFormInstance.UserPublicListControl.TreeviewExpandAll();
                MainFormInstance.UserPublicListControl.TreeviewEndUpdate();
            }
        }

        #endregion FavoriteLists - END --------------------------------------




        /////////////////////////////////////////////////////////////////////////
        #region Infrastructure
        // Control the events from Infrastructure (D&D or Buttons)
        private void ApplyPrinters(object sender, PrinterCollectionEventArgs e)
        {
            try
            {
                // Assigns the event's printers to the infrastructure object through _infOP. On
                // success both infrastructure trees are rebuilt from _infOP.LoadedObjects.
                if (_infOP.AssignPrinters(e.PrinterCollection, StaticFunctions.Access2API.Resources.WinUIStrings, StaticFunctions.Access2API.Resources.CommonStrings))
                {
                    InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                    op.AdminView = true;
                    op.UserView = true;
                    op.Objects = _infOP.LoadedObjects;
                    ((IDisplayInfrastructure)this).ShowObjects(op);
                }
            }
            catch (Exception awfa)
            {
                StaticFunctions.LogError(awfa);
            }
        }

        private void RemovePrinters(object sender, PrinterCollectionEventArgs e)
        {
            try
            {
               // On success the printers are also taken out of the favorite lists, so the list
               // tree is rebuilt as well as both infrastructure trees.
               if (_infOP.RemovePrinters(e.PrinterCollection, StaticFunctions.Access2API.Resources.WinUIStrings))
               {
                   // Also remove printers from all FavoriteLists
                   _favOP.RemovePrinterFromAllLists(e.PrinterCollection);
                   ((IDisplayFavoriteLists)this).ShowLists(_favOP.LoadedLists);

                   InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                   op.AdminView = true;
                   op.UserView = true;
                   op.Objects = _infOP.LoadedObjects;
                   ((IDisplayInfrastructure)this).ShowObjects(op);
               }
            }
            catch (Exception awfa)
            {
                StaticFunctions.LogError(awfa);
            }
        }


        // Edit an Infrastructure object - Buttons in UI
        private void EditingInfrastructure(bool NewObject)
        {
            try
            {
                // NewObject true creates an object and false edits the selected one. Both
                // infrastructure trees are rebuilt only when EditInfObject returns true.
                if (_infOP.EditInfObject(NewObject, StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                    op.AdminView = true;
                    op.UserView = true;
                    op.Objects = _infOP.LoadedObjects;
                    ((IDisplayInfrastructure)this).ShowObjects(op);
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void InfObjectNew(object sender, EventArgs e)
        {
            EditingInfrastructure(true);
        }

        private void InfObjectEdit(object sender, EventArgs e)
        {
            EditingInfrastructure(false);
        }

        private void InfObjectDelete(object sender, EventArgs e)
        {
            try
            {
                // Deletion goes through _infOP with both resource sets; on success both trees are
                // rebuilt.
                if (_infOP.DeleteInfObject(StaticFunctions.Access2API.Resources.WinUIStrings,
                                           StaticFunctions.Access2API.Resources.CommonStrings))
                {
                    InfrastructureUIOperations.BuildOptions op = new InfrastructureUIOperations.BuildOptions();
                    op.AdminView = true;
                    op.UserView = true;
                    op.Objects = _infOP.LoadedObjects;
                    ((IDisplayInfrastructure)this).ShowObjects(op);
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void InfObject_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click edits the selected admin object, like the edit button.
                EditingInfrastructure(false);
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        // When UI is changed - update list view
        private void UserInfNodeChanged(object sender, EventArgs e)
        {
            // Updates the user source side for the selected infrastructure node. The label is
            // reset first, so it is right even when the handler returns early. The root shows the
            // printer list of a new InfrastructureObject in user mode. An INFRA_IDENTIFIER node
            // shows its printers and a printer node its read-only properties, both with the node's
            // full path in the label. A REMOVED_PRINTER_IDENTIFIER node lists the known printers
            // among its children.
            try
            {
                MainFormInstance.UserWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel"));
                if (MainFormInstance.UserInfrastructureControl.SelectedNode == null)
                {
                    return;
                }
                string strParent = (string)MainFormInstance.UserInfrastructureControl.SelectedNode.Name;
                if (strParent.Length < 4)
                {
                    return;
                }

                if (strParent == ROOT_IDENTIFIER)
                {
                    MainFormInstance.UserWorkspace.ChangeSourcePrinterControl(true);
                    ((IDisplayPrinter)this).ShowInfrastructureObjectPrinterList(new InfrastructureObject(), MainFormInstance.UserInfrastructurePrinterControl, true);
                    return;
                }

                InfrastructureObject io;
                PrinterObject po;
                Dictionary<string, PrinterObject> dpo;
                switch (strParent.Substring(0, 3))
                {
                    case INFRA_IDENTIFIER:
                        MainFormInstance.UserWorkspace.ChangeSourcePrinterControl(true);
                        io = StaticFunctions.DataAccess.GetInfrastructureObject(MainFormInstance.UserInfrastructureControl.SelectedNode.Name.Substring(3));
                        if (io != null)
                        {
                            ((IDisplayPrinter)this).ShowInfrastructureObjectPrinterList(io, MainFormInstance.UserInfrastructurePrinterControl, true);
                        }

                        // New
                        MainFormInstance.UserWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel") +
                                                                    MainFormInstance.UserInfrastructureControl.SelectedNode.FullPath);
                        break;
                    case PRINTER_IDENTIFIER:
                        MainFormInstance.UserWorkspace.ChangeSourcePrinterControl(false);
                        po = StaticFunctions.DataAccess.PrinterObjects[strParent.Substring(3)];
                        if (po == null)
                        {
                            return;
                        }

                        ((IDisplayPrinter)this).ShowPrinterProperties(po, MainFormInstance.UserInfrastructurePrinterProperties, true);
                        // New
                        MainFormInstance.UserWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel") +
                                                                    MainFormInstance.UserInfrastructureControl.SelectedNode.FullPath);
                        break;
                    case REMOVED_PRINTER_IDENTIFIER:
                        MainFormInstance.UserWorkspace.ChangeSourcePrinterControl(true);
                        dpo = new Dictionary<string, PrinterObject>();
                        // Child Tags hold a three-character prefix before the printer key.
                        // Children whose key is not in DataAccess are skipped.
                        foreach (TreeNode tn in MainFormInstance.UserInfrastructureControl.SelectedNode.Nodes)
                        {
                            if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(tn.Tag.ToString().Substring(3)))
                            {
                                dpo.Add(tn.Tag.ToString().Substring(3), StaticFunctions.DataAccess.PrinterObjects[tn.Tag.ToString().Substring(3)]);
                            }
                        }
                        ((IDisplayPrinter)this).ShowRemovedPrinter(dpo, MainFormInstance.UserInfrastructurePrinterControl);
                        break;

                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Works like UserInfNodeChanged for the admin tree, with two differences. The selected
        /// object comes from _infOP.GetSelectedObjectAdminView instead of a DataAccess lookup, and
        /// the printer lists are filled with UserView false.
        /// </summary>
        private void AdminInfNodeChanged(object sender, EventArgs e)
        {
            try
            {
                MainFormInstance.AdminWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel"));
                if (MainFormInstance.AdminInfrastructureControl.SelectedNode == null)
                {
                    return;
                }
                string strParent = (string)MainFormInstance.AdminInfrastructureControl.SelectedNode.Name;
                if (strParent.Length < 4)
                {
                    return;
                }

                if (strParent == ROOT_IDENTIFIER)
                {
                    MainFormInstance.AdminWorkspace.ChangeTargetPrinterControl(true);
                    ((IDisplayPrinter)this).ShowInfrastructureObjectPrinterList(new InfrastructureObject(), 
                                                        MainFormInstance.AdminInfrastructurePrinterListControl, false);
                    return;
                }

                InfrastructureObject io;
                PrinterObject po;
                Dictionary<string, PrinterObject> dpo;
                switch (strParent.Substring(0, 3))
                {
                    case INFRA_IDENTIFIER:
                        MainFormInstance.AdminWorkspace.ChangeTargetPrinterControl(true);
                        io = _infOP.GetSelectedObjectAdminView();
                        if (io != null)
                        {
                            ((IDisplayPrinter)this).ShowInfrastructureObjectPrinterList(io, MainFormInstance.AdminInfrastructurePrinterListControl, false);
                        }

                        // New
                        MainFormInstance.AdminWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel") +
                                                                    MainFormInstance.AdminInfrastructureControl.SelectedNode.FullPath);
                        break;
                    case PRINTER_IDENTIFIER:
                        MainFormInstance.AdminWorkspace.ChangeTargetPrinterControl(false);
                        po = StaticFunctions.DataAccess.PrinterObjects[strParent.Substring(3)];
                        if (po == null)
                        {
                            return;
                        }
                        // New
                        MainFormInstance.AdminWorkspace.SetTargetInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel") +
                                                                    MainFormInstance.AdminInfrastructureControl.SelectedNode.FullPath);
                        ((IDisplayPrinter)this).ShowPrinterProperties(po, MainFormInstance.AdminInfrastructurePrinterProperties, true);
                        break;
                    case REMOVED_PRINTER_IDENTIFIER:
                        MainFormInstance.AdminWorkspace.ChangeTargetPrinterControl(true);
                        dpo = new Dictionary<string, PrinterObject>();
                        foreach (TreeNode tn in MainFormInstance.AdminInfrastructureControl.SelectedNode.Nodes)
                        {
                            if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(tn.Tag.ToString().Substring(3)))
                            {
                                dpo.Add(tn.Tag.ToString().Substring(3), StaticFunctions.DataAccess.PrinterObjects[tn.Tag.ToString().Substring(3)]);
                            }
                        }
                        ((IDisplayPrinter)this).ShowRemovedPrinter(dpo, MainFormInstance.AdminInfrastructurePrinterListControl);
                        break;

                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Shows a read-only properties dialog for the node selected in the user infrastructure
        /// tree. Trash nodes show nothing, and printer nodes show the printer. The root becomes a
        /// new CommonInfrastructureObject named after the node text. Other nodes use the stored
        /// object with the parent node's text as parent name. The node's FullPath is written to the
        /// object's Path before display.
        /// </summary>
        private void InfrastructurePropertiesShow(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = MainFormInstance.UserInfrastructureControl.SelectedNode;
                if (_infOP.IsTrashNode(tn))
                {
                    return;
                }

                if (_infOP.IsPrinterObjectNode(tn))
                {
                    PrinterObject po = null;
                    if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(tn.Tag.ToString().Replace(PRINTER_IDENTIFIER, string.Empty)))
                    {
                        po = StaticFunctions.DataAccess.PrinterObjects[tn.Tag.ToString().Replace(PRINTER_IDENTIFIER, string.Empty)];
                    }
                    if (po != null)
                    {
                        ShowPrinterProperties(po, true);
                    }
                    return;
                }

                InfrastructureObject io = null;
                if (tn.Tag.ToString() == ROOT_IDENTIFIER)
                {
                    io = new InfrastructureObject();
                    io.ItemName = tn.Text;
                    io.MyType = ItemTypes.CommonInfrastructureObject;
                }
                else
                {
                    io = StaticFunctions.DataAccess.GetInfrastructureObject(tn.Tag.ToString().Replace(INFRA_IDENTIFIER, string.Empty));
                    io.ParentName = tn.Parent.Text;
                }
                if (io == null)
                {
                    return;
                }

                io.Path = tn.FullPath;
                ShowInfrastructureObjectProperties(io);
                
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void InfrastructurePrinterPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // Only the first printer selected in the table is shown, read-only.
                List<PrinterObject> l = MainFormInstance.UserInfrastructurePrinterControl.GetSelectedPrinter();
                if (l == null || l.Count == 0)
                {
                    return;
                }
                PrinterObject po = l[0];
                ShowPrinterProperties(po, true);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminInfrastructurePropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // Same as InfrastructurePropertiesShow for the admin tree, except that the
                // selected object comes from _infOP rather than DataAccess.
                TreeNode tn = MainFormInstance.AdminInfrastructureControl.SelectedNode;
                if (_infOP.IsTrashNode(tn))
                {
                    return;
                }

                if (_infOP.IsPrinterObjectNode(tn))
                {
                    PrinterObject po = null;
                    if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(tn.Tag.ToString().Replace(PRINTER_IDENTIFIER, string.Empty)))
                    {
                        po = StaticFunctions.DataAccess.PrinterObjects[tn.Tag.ToString().Replace(PRINTER_IDENTIFIER, string.Empty)];
                    }
                    if (po != null)
                    {
                        ShowPrinterProperties(po, true);
                    }
                    return;
                }

                InfrastructureObject io = null;
                if (tn.Tag.ToString() == ROOT_IDENTIFIER)
                {
                    io = new InfrastructureObject();
                    io.ItemName = tn.Text;
                    io.MyType = ItemTypes.CommonInfrastructureObject;
                }
                else
                {
                    io = _infOP.GetSelectedObjectAdminView();
                    io.ParentName = tn.Parent.Text;
                }
                if (io == null)
                {
                    return;
                }

                io.Path = tn.FullPath;
                ShowInfrastructureObjectProperties(io);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminInfrastructurePrinterPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // Only the first printer selected in the admin table is shown, read-only.
                List<PrinterObject> l = MainFormInstance.AdminInfrastructurePrinterListControl.GetSelectedPrinter();
                if (l == null || l.Count == 0)
                {
                    return;
                }
                PrinterObject po = l[0];
                ShowPrinterProperties(po, true);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        // Calling API for object changes
        bool IDisplayInfrastructure.ShowObjects(InfrastructureUIOperations.BuildOptions Options)
        {
            // Queues like ShowLists, but a waiting request keeps only Options.Objects. On replay
            // the completed run's options object is reused, so its AdminView and UserView flags
            // apply to the new objects. A user-only search that arrives during a full rebuild is
            // therefore replayed as a full rebuild with the search's objects.
            try
            {
                if (_bgwInf == null)
                {
                    _bgwInf = new BackgroundWorker();
                    _bgwInf.DoWork += new DoWorkEventHandler(_bgwInf_DoWork);
                    _bgwInf.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgwInf_RunWorkerCompleted);
                }
                _bgwInf.WorkerReportsProgress = true;
                _bgwInf.WorkerSupportsCancellation = true;

                // Background task is still active: remember the new objects and reload when the task is done
                if (_bgwInf.IsBusy)
                {
                    _ReloadObjects = Options.Objects;
                    _bReloadInf = true;
                    return true;
                }
                _bgwInf.RunWorkerAsync(Options);
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }

        private void ShowInfrastructureObjectProperties(InfrastructureObject InfObject)
        {
            try
            {
                // Shows an infrastructure object read-only; the Countries resource is passed as
                // well.
                DisplayInfrastructureProperties bl = new DisplayInfrastructureProperties(InfObject, 
                                                                                         StaticFunctions.Access2API.Resources.CommonStrings,
                                                                                         StaticFunctions.Access2API.Resources.Countries);
                using (PropertyGridForm f = new PropertyGridForm())
                {
                    f.Initialize(InfObject.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                    f.PropertyGrid.ReadOnlyProperties = true;
                    f.PropertyGrid.PropertiesSelectedObject = bl;
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread with the UI culture copied from the main thread. Prepare4Load
        /// sets both roots, the trash node and the image dictionary through ref. Images and trash
        /// node are attached to the options before both roots are built. The options object is
        /// passed back as Result, so the completion handler knows which views to load.
        /// </summary>
        private void _bgwInf_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();

                InfrastructureUIOperations.BuildOptions NewOptions = (InfrastructureUIOperations.BuildOptions)e.Argument;

                _infOP.Prepare4Load(ref _RootNodeUser, ref _RootNodeAdmin, ref _TrashNode, ref _InfImages);

                NewOptions.Images = _InfImages;
                NewOptions.TrashNode = _TrashNode;

                _infOP.BuildInfrastructure(_RootNodeUser, _RootNodeAdmin, NewOptions, NewOptions.Objects);
                e.Result = e.Argument;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// A waiting request is replayed first, and the nodes of this run are dropped. Otherwise
        /// each requested view is filled from its root on the UI thread; the admin view passes an
        /// extra true. The shared images are cleared only after both loads, because both loads use
        /// the same dictionary.
        /// </summary>
        private void _bgwInf_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (_bReloadInf && _ReloadObjects != null)
                {
                    InfrastructureUIOperations.BuildOptions NewOptions = (InfrastructureUIOperations.BuildOptions)e.Result;
                    // A copy of the pending objects replaces those in the finished run's options
                    // before the replay starts.
                    NewOptions.Objects = new Dictionary<string, InfrastructureObject>(_ReloadObjects);
                    _bReloadInf = false;
                    ((IDisplayInfrastructure)this).ShowObjects(NewOptions);
                    return;
                }

                InfrastructureUIOperations.BuildOptions Options = (InfrastructureUIOperations.BuildOptions)e.Result;
                if (Options.UserView)
                {
                    _infOP.CompleteLoad(MainFormInstance.UserInfrastructureControl, _RootNodeUser, _TrashNode, _InfImages);
                }
                if (Options.AdminView)
                {
                    _infOP.CompleteLoad(MainFormInstance.AdminInfrastructureControl, _RootNodeAdmin, _TrashNode, _InfImages, true);
                }
                _InfImages.Clear();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion Infrastructure - END --------------------------------------


        /////////////////////////////////////////////////////////////////////
        #region Printserver
        // Control the events from Printserver (D&D or Buttons)
        private void PrintserverNew(object sender, EventArgs e)
        {
            try
            {
                // A new printserver starts with an empty identifier. The printserver tree is
                // rebuilt on success.
                if (_PSOP.EditPrintserver(true, string.Empty, StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void PrintserverEdit(object sender, PrintserverEditEventArgs e)
        {
            try
            {
                // Edits the server whose identifier the event carries, and rebuilds the tree on
                // success.
                if (_PSOP.EditPrintserver(false, e.SelectedPrintserverID, StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void PrintserverDelete(object sender, EventArgs e)
        {
            try
            {
                if (_PSOP.DeletePrintserver(StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void PrintserverDeleteFromList(object sender, EventArgs e)
        {
            try
            {
                // Removes the server through the list-side operation of _PSOP; the tree is rebuilt
                // on success.
                if (_PSOP.DeletePrintserverFromList(StaticFunctions.Access2API.Resources.WinUIStrings))
                {
                    ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
                }
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void PrintserverPSView_DoubleClick(object sender, EventArgs e)
        {
            // Ignored in read-only mode. The server selected in the printserver view is edited
            // through PrintserverEdit with its identifier.
            if (StaticFunctions.IsReadOnly)
            {
                return;
            }
            try
            {
                Printserver ps = _PSOP.GetSelectedServer(true);
                if (ps == null)
                {
                    return;
                }

                PrintserverEdit(sender, new PrintserverEditEventArgs(ps.Identifier));
            }
            catch (Exception ey)
            {
                StaticFunctions.LogError(ey);
            }
        }

        /// <summary>
        /// Reads a printserver's printers from the server. The selected server's name is taken
        /// before Check4Save, which may save and reread DataAccess, and the server is then found
        /// again by that name.
        /// </summary>
        private void PrintserverRead(object sender, EventArgs e)
        {
            try
            {
                Printserver ps = _PSOP.GetSelectedServer(true);
                if (ps == null)
                {
                    return;
                }

                // We search for the object by name, because the identifier can be different between local DB and Server DB
                string strN = ps.ItemName;
                // Plain Yes/No prompt: No returns false and stops the read, and so does a failed
                // save.
                if (!Check4Save())
                {
                    return;
                }
                ps = null;
                // The name comparison uses ==, so it is exact and case-sensitive. With several
                // servers of that name, the first in dictionary order is used.
                if (StaticFunctions.DataAccess.PrintserverObjects.Where(n => n.Value.ItemName == strN).Count() > 0)
                {
                    ps = StaticFunctions.DataAccess.PrintserverObjects.Values.First(n => n.ItemName == strN);
                }
                if (ps == null)
                {
                    return;
                }

                // bEdit decides whether server properties are overwritten. The stored answer is
                // used without asking only when AskBeforeOverwritePSProperties exists and is false
                // and OverwritePSProperties exists. In every other case the question is shown.
                bool bEdit = false;
                // Test for UserSettings - Overwrite printserver without question
                if (StaticFunctions.IsSettingAvailable(ProgramSettings.AskBeforeOverwritePSProperties) &&
                   !StaticFunctions.GetSettingBooleanValue(ProgramSettings.AskBeforeOverwritePSProperties) &&
                   StaticFunctions.IsSettingAvailable(ProgramSettings.OverwritePSProperties))
                {
                    bEdit = StaticFunctions.GetSettingBooleanValue(ProgramSettings.OverwritePSProperties);
                }
                else
                {
                    MessageboxNotice mbn = new MessageboxNotice();
                    try
                    {
                        mbn.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings);
                        DialogResult dRes = mbn.AskTheQuestion("QuestionOverriteProperties");

                        // Cancel stops the read, Yes overwrites, and No reads without overwriting.
                        if (dRes == DialogResult.Cancel)
                        {
                            return;
                        }

                        if (dRes == DialogResult.Yes)
                        {
                            bEdit = true;
                        }

                        //// Save 'Don't ask again' and value
                        if (mbn.DoNotAskAgain)
                        {
                            // Don't ask again
                            if (StaticFunctions.IsSettingAvailable(ProgramSettings.AskBeforeOverwritePSProperties))
                            {
                                // Existing settings are updated in place. Missing ones are added
                                // as changed user settings owned by the current user, so
                                // CheckChanges reports them and the next save stores them.
                                StaticFunctions.SetSettingValue(ProgramSettings.AskBeforeOverwritePSProperties, false);
                            }
                            else
                            {
                                ProgramSetting ps1 = new ProgramSetting(ProgramSettings.AskBeforeOverwritePSProperties, true, SettingTypes.UserSetting);
                                ps1.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                                ps1.IsChanged = true;
                                ps1.SettingValue = false;
                                ps1.OwnerID = StaticFunctions.CurrentUser.UserID;
                                StaticFunctions.CurrentProgramSettings.Add(ProgramSettings.AskBeforeOverwritePSProperties, ps1);
                            }
                            // Remember save value
                            if (StaticFunctions.IsSettingAvailable(ProgramSettings.OverwritePSProperties))
                            {
                                StaticFunctions.SetSettingValue(ProgramSettings.OverwritePSProperties, bEdit);
                            }
                            else
                            {
                                ProgramSetting ps1 = new ProgramSetting(ProgramSettings.OverwritePSProperties, bEdit, SettingTypes.UserSetting);
                                ps1.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                                ps1.IsChanged = true;
                                ps1.SettingValue = bEdit;
                                ps1.OwnerID = StaticFunctions.CurrentUser.UserID;
                                StaticFunctions.CurrentProgramSettings.Add(ProgramSettings.OverwritePSProperties, ps1);
                            }
                        }
                    }
                    finally
                    {
                        // The dialog is disposed on every way out of the question, the Cancel
                        // return included.
                        if (mbn != null)
                        {
                            mbn.Dispose();
                        }
                    }
                }
                // After a successful read the node lists are rebuilt synchronously on the UI
                // thread instead of through _bgwPS. The tree therefore exists when the server is
                // selected again by PRINTSERVER_IDENTIFIER plus its identifier.
                if (_PSOP.ReadPrintserver(bEdit, ps))
                {
                    _PSOP.LoadPrintserver(ref _infView, ref _psView, StaticFunctions.DataAccess.PrintserverObjects,
                                                            StaticFunctions.DataAccess.PrinterObjects);
                    _PSOP.BuildTree(_infView, _psView);
                    _PSOP.SetSelectedObject(PRINTSERVER_IDENTIFIER + ps.Identifier);
                }
            }
            catch (Exception es)
            {
                StaticFunctions.LogError(es);
            }
        }

        private void PrintserverReadPrinterPermissions(object sender, EventArgs e)
        {
            // After permissions are read, the printserver view panes are refreshed only when a
            // printer is selected there.
            if (_PSOP.ReadPrinterPermissions())
            {
                PrinterObject po = _PSOP.GetSelectedPrinter(true);
                if (po != null)
                {
                    PrintserverNodeChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Deletes removed printers. With the trash node selected, every removed printer not yet
        /// marked IsDeleted is taken. Otherwise only the printer selected in the printserver view
        /// is taken, and only when it is removed. After confirmation each is marked deleted and the
        /// printserver tree is rebuilt.
        /// </summary>
        private void PrinterDelete(object sender, EventArgs e)
        {
            try
            {
                List<PrinterObject> ll = new List<PrinterObject>();
                if (_PSOP.IsTrashNode(MainFormInstance.PSViewPrintserverControl.SelectedNode))
                {
                    foreach (PrinterObject po in StaticFunctions.DataAccess.PrinterObjects.Values.Where(del => del.IsRemoved).
                                                            Where(del => del.TypeOfChange != ChangeTypes.IsDeleted))
                    {
                        ll.Add(po);
                    }
                }
                else
                {
                    PrinterObject po = _PSOP.GetSelectedPrinter(true);
                    if (po != null && po.IsRemoved)
                    {
                        ll.Add(po);
                    }
                }
                if (ll.Count == 0)
                {
                    return;
                }

                if (MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("QuestionTerminatePrinter"),
                                                            StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"),
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                foreach (PrinterObject po in ll)
                {
                    ((IDisplayPrinter)this).DeletePrinter(po.Identifier);
                }
                ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        private void PrinterDeleteFromList(object sender, EventArgs e)
        {
            try
            {
                // Works only while the trash node is selected, and takes the printers selected in
                // the table beside it.
                if (!_PSOP.IsTrashNode(MainFormInstance.PSViewPrintserverControl.SelectedNode))
                {
                    return;
                }

                List<PrinterObject> ll = MainFormInstance.PSViewPrintserverPrinterListControl.GetSelectedPrinter();
                if (ll == null || ll.Count == 0)
                {
                    return;
                }

                if (MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("QuestionTerminatePrinter"),
                                                            StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxQuestion"),
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                foreach (PrinterObject po in ll)
                {
                    ((IDisplayPrinter)this).DeletePrinter(po.Identifier);
                }
                ((IDisplayPrintserver)this).ShowPrintserver(_PSOP.LoadedServer);
            }
            catch (Exception de)
            {
                StaticFunctions.LogError(de);
            }
        }

        /// <summary>
        /// Collects servers below a node, depth-first. Folder nodes are descended, server nodes
        /// whose key is in DataAccess are appended in tree order, and other nodes are skipped. A
        /// folder holding server S1 and a subfolder with S2 yields [S1, S2].
        /// </summary>
        private void GetPrintserverFromFolder(TreeNode FolderNode, ref List<Printserver> PrintserverList)
        {
            try
            {
                foreach (TreeNode tnLoop in FolderNode.Nodes)
                {
                    if (tnLoop.Tag.ToString().Substring(0, 3) == PRINTSERVER_FOLDER_IDENTIFIER)
                    {
                        GetPrintserverFromFolder(tnLoop, ref PrintserverList);
                        continue;
                    }
                    if (tnLoop.Tag.ToString().Substring(0, 3) == PRINTSERVER_IDENTIFIER && 
                        StaticFunctions.DataAccess.PrintserverObjects.ContainsKey(tnLoop.Tag.ToString().Substring(3)))
                    {
                        PrintserverList.Add(StaticFunctions.DataAccess.PrintserverObjects[tnLoop.Tag.ToString().Substring(3)]);
                    }
                }
            }
            catch (Exception ey)
            {
                StaticFunctions.LogError(ey);
            }
        }

        private void InfrastructurePrintserverNodeChanged(object sender, EventArgs e)
        {
            // Admin printserver tree: the workspace flag is false, so info texts and pane switches
            // go to the admin workspace's source side.
            PSNodeChanged(false, MainFormInstance.AdminPrintserverControl,
                               MainFormInstance.AdminPrintserverPrinterListControl,
                               MainFormInstance.AdminPrintserverPrinterProperties);
        }

        private void PrintserverNodeChanged(object sender, EventArgs e)
        {
            // Printserver view: the flag is true, so the target side of the printserver workspace
            // is used.
            PSNodeChanged(true, MainFormInstance.PSViewPrintserverControl,
                                MainFormInstance.PSViewPrintserverPrinterListControl,
                                MainFormInstance.PSViewPrintserverPrinterProperties);
        }

        /// <summary>
        /// Selection handler shared by both printserver trees and keyed on the node Tag. Root and
        /// folder nodes list every server below them. A server node fills the printer table through
        /// ReadPrintserverPrinters, and a printer node shows its properties. A
        /// REMOVED_PRINTER_IDENTIFIER node lists all removed printers not yet marked deleted.
        /// </summary>
        private void PSNodeChanged(bool PSWorkspace, ASViewTree PSTree, 
                                   ASViewPrinterTable PrinterList, ASPrinterProperties PrinterProps)
        {
            try
            {
                if (PSTree.SelectedNode == null)
                {
                    return;
                }

                // New
                WorkspaceSetInfoText(PSWorkspace, StaticFunctions.Access2API.Resources.WinUIStrings.GetString("PathLabel") +
                                                            PSTree.SelectedNode.FullPath);

                string strParent = PSTree.SelectedNode.Tag.ToString();
                // The minimum here is three characters, so a Tag that is only a prefix still
                // reaches the switch.
                if (strParent.Length < 3)
                {
                    return;
                }

                bool PrintserverView = false;
                List<Printserver> lPSList;
                if (strParent == ROOT_IDENTIFIER)
                {
                    PrintserverView = true;
                }
                else
                {
                    Printserver ps;
                    PrinterObject po;
                    switch (strParent.Substring(0, 3))
                    {
                        case PRINTSERVER_FOLDER_IDENTIFIER:
                            PrintserverView = true;
                            break;

                        case PRINTSERVER_IDENTIFIER:
                            WorkspaceChangePrinterControl(PSWorkspace, true);
                            ps = null;
                            if (StaticFunctions.DataAccess.PrintserverObjects.ContainsKey(strParent.Substring(3)))
                            {
                                ps = StaticFunctions.DataAccess.PrintserverObjects[strParent.Substring(3)];
                            }

                            if (ps == null)
                            {
                                return;
                            }

                            ((IDisplayPrinter)this).ShowPrintserverPrinterList(ps, PrinterList, PSWorkspace);

                            break;
                        case PRINTER_IDENTIFIER:
                            WorkspaceChangePrinterControl(PSWorkspace, false);
                            po = StaticFunctions.DataAccess.PrinterObjects[strParent.Substring(3)];
                            if (po == null)
                            {
                                return;
                            }
                            ((IDisplayPrinter)this).ShowPrinterProperties(po, PrinterProps, PSWorkspace ? StaticFunctions.IsReadOnly : true);

                            break;
                        case REMOVED_PRINTER_IDENTIFIER:
                            {
                                WorkspaceChangePrinterControl(PSWorkspace, true);
                                ((IDisplayPrinter)this).ShowRemovedPrinter(
                                    StaticFunctions.DataAccess.PrinterObjects.Values.Where(del => del.IsRemoved).
                                                            Where(del => del.TypeOfChange != ChangeTypes.IsDeleted).ToDictionary(ks => ks.Identifier),
                                    PrinterList);
                                break;
                            }
                    }
                }
                // Root and folder nodes end here: the pane switches to the list view and shows the
                // servers found below the node as folder content.
                if (PrintserverView)
                {
                    WorkspaceChangePrinterControl(PSWorkspace, true);
                    lPSList = new List<Printserver>();
                    GetPrintserverFromFolder(PSTree.SelectedNode, ref lPSList);
                    ((IDisplayPrintserver)this).ShowFolderContent(PSWorkspace, lPSList);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Change the printer control in the workspace (List - Properties)
        /// </summary>
        private void WorkspaceChangePrinterControl(bool PrintserverWS, bool ShowList)
        {
            // true goes to the printserver workspace's target side and false to the admin
            // workspace's source side. WorkspaceSetInfoText uses the same split.
            if (PrintserverWS)
            {
                MainFormInstance.PrintserverWorkspace.ChangeTargetPrinterControl(ShowList);
            }
            else
            {
                MainFormInstance.AdminWorkspace.ChangeSourcePrinterControl(ShowList);
            }
        }

        /// <summary>
        /// Set the Source or Target infotext the in workspace
        /// </summary>
        private void WorkspaceSetInfoText(bool PrintserverWS, string InfoText)
        {
            if (PrintserverWS)
            {
                MainFormInstance.PrintserverWorkspace.SetTargetInfoText(InfoText);
            }
            else
            {
                MainFormInstance.AdminWorkspace.SetSourceInfoText(InfoText);
            }
        }

        // Calling API for object changes
        bool IDisplayPrintserver.PrintserverObjectsChanged()
        {
            return _PSOP.IsServerObjectsChanged();
        }

        /// <summary>
        /// Queues like ShowLists: while the worker is busy, the latest server dictionary waits;
        /// otherwise the worker loads it at once. Returns true in every case.
        /// </summary>
        bool IDisplayPrintserver.ShowPrintserver(Dictionary<string, Printserver> ServerObjects)
        {
            try
            {
                if (_bgwPS == null)
                {
                    _bgwPS = new BackgroundWorker();
                    _bgwPS.DoWork += new DoWorkEventHandler(_bgwPS_DoWork);
                    _bgwPS.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgwPS_RunWorkerCompleted);
                }
                _bgwPS.WorkerReportsProgress = true;
                _bgwPS.WorkerSupportsCancellation = true;

                // Background task is still active: remember the new servers and reload when the task is done
                if (_bgwPS.IsBusy)
                {
                    _ReloadServers = ServerObjects;
                    _bReloadPS = true;
                    return true;
                }
                _bgwPS.RunWorkerAsync(ServerObjects);
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }

        bool IDisplayPrintserver.ShowFolderContent(bool PrintserverWS, List<Printserver> ServerObjects)
        {
            try
            {
                // The server list control is added to the chosen workspace before the servers are
                // shown.
                if (PrintserverWS)
                {
                    MainFormInstance.PrintserverWorkspace.AddPrintserverListControl();
                    MainFormInstance.PrintserverWorkspace.ShowPrintserverList(ServerObjects);
                }
                else
                {
                    MainFormInstance.AdminWorkspace.AddPrintserverListControl();
                    MainFormInstance.AdminWorkspace.ShowPrintserverList(ServerObjects);
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return true;
        }


        List<Printserver> IDisplayPrintserver.GetChangedPrintserver()
        {
            return _PSOP.GetChangedServerObjects();
        }

        /// <summary>
        /// Runs on the worker with the UI culture copied. A null argument leaves Result null, and
        /// the completion handler then builds nothing. Otherwise LoadPrintserver fills both node
        /// lists through ref, and its return value becomes Result.
        /// </summary>
        private void _bgwPS_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                if (e.Argument != null)
                {
                    Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();
                    e.Result = _PSOP.LoadPrintserver(ref _infView, ref _psView, (Dictionary<string, Printserver>)e.Argument, StaticFunctions.DataAccess.PrinterObjects);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// A waiting request is replayed first with a copy of its dictionary. Otherwise BuildTree
        /// turns the node lists into tree nodes on the UI thread when loading returned a value.
        /// </summary>
        private void _bgwPS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (_bReloadPS && _ReloadServers != null)
                {
                    _bReloadPS = false;
                    ((IDisplayPrintserver)this).ShowPrintserver(new Dictionary<string, Printserver>(_ReloadServers));
                    return;
                }

                if (e.Result != null)
                {
                    _PSOP.BuildTree(_infView, _psView);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Marks the printer changed in all three printer tables and in both operation objects, so
        /// every view shows the edit. The property panes raise this, and ShowPrinterProperties
        /// calls it after an accepted edit.
        /// </summary>
        internal void DisplayPrinterPropertiesChanged(object sender, PrinterObjectChangedEventArgs e)
        {
            try
            {
                MainFormInstance.AdminInfrastructurePrinterListControl.PrinterIsChanged(e.PrinterID);
                MainFormInstance.AdminPrintserverPrinterListControl.PrinterIsChanged(e.PrinterID);
                MainFormInstance.PSViewPrintserverPrinterListControl.PrinterIsChanged(e.PrinterID);

                _PSOP.PrinterIsChanged(e.PrinterID);
                _infOP.PrinterIsChanged(e.PrinterID); 
                PrinterObject po = StaticFunctions.DataAccess.PrinterObjects[e.PrinterID];
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminPrinterPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // The printer selected on the admin side is shown read-only in either mode.
                PrinterObject po = _PSOP.GetSelectedPrinter(false);
                if (po == null)
                {
                    return;
                }

                ShowPrinterProperties(po, true);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void AdminPrinterListShowProperties(object sender, EventArgs e)
        {
            try
            {
                List<PrinterObject> l = MainFormInstance.AdminPrintserverPrinterListControl.GetSelectedPrinter();
                if (l == null || l.Count == 0)
                {
                    return;
                }
                // The table's entry is swapped for the DataAccess instance with the same
                // identifier, so dialog edits reach the shared object. Editing is allowed while
                // online.
                PrinterObject po = StaticFunctions.DataAccess.PrinterObjects[l[0].Identifier];
                ShowPrinterProperties(po, StaticFunctions.IsReadOnly);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void PSViewPrinterPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // Editable while online and read-only otherwise.
                PrinterObject po = _PSOP.GetSelectedPrinter(true);
                if (po == null)
                {
                    return;
                }
                ShowPrinterProperties(po, StaticFunctions.IsReadOnly);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void PSViewPrinterListShowProperties(object sender, EventArgs e)
        {
            try
            {
                List<PrinterObject> l = MainFormInstance.PSViewPrintserverPrinterListControl.GetSelectedPrinter();
                if (l == null || l.Count == 0)
                {
                    return;
                }
                PrinterObject po = StaticFunctions.DataAccess.PrinterObjects[l[0].Identifier];
                ShowPrinterProperties(po, StaticFunctions.IsReadOnly);

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// An unknown identifier shows nothing; the dialog itself is read-only.
        /// </summary>
        private void PrintserverPropertiesShow(string Identifier)
        {
            try
            {
                Printserver ps = _PSOP.GetServer(Identifier);
                if (ps == null)
                {
                    return;
                }
                DisplayPrintserverProperties blpp = new DisplayPrintserverProperties(ps, StaticFunctions.Access2API.Resources.CommonStrings,
                                                                                            StaticFunctions.Access2API.Resources.WinUIStrings);
                using (PropertyGridForm f = new PropertyGridForm())
                {
                    f.Initialize(ps.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                    f.PropertyGrid.ReadOnlyProperties = true;
                    f.PropertyGrid.PropertiesSelectedObject = blpp;
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void PrintserverPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // The root node of the admin printserver tree has no server, so it is shown as a
                // CommonInfrastructureObject named after the node. Any other node shows the
                // selected admin server.
                TreeNode tn = MainFormInstance.AdminPrintserverControl.SelectedNode;
                if (_PSOP.IsRootNode(tn))
                {
                    InfrastructureObject io = new InfrastructureObject();
                    io.ItemName = tn.Text;
                    io.MyType = ItemTypes.CommonInfrastructureObject;
                    io.Path = tn.FullPath;
                    ShowInfrastructureObjectProperties(io);
                    return;
                }
                // Printserver
                PrintserverPropertiesShow(_PSOP.GetPrintserverIdentifier(false));
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void PSViewPrintserverPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = MainFormInstance.PSViewPrintserverControl.SelectedNode;
                if (_PSOP.IsRootNode(tn))
                {
                    InfrastructureObject io = new InfrastructureObject();
                    io.ItemName = tn.Text;
                    io.MyType = ItemTypes.CommonInfrastructureObject;
                    io.Path = tn.FullPath;
                    ShowInfrastructureObjectProperties(io);
                    return;
                }
                // Printserver
                PrintserverPropertiesShow(_PSOP.GetPrintserverIdentifier(true));
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        private void PrintserverListPropertiesShow(object sender, EventArgs e)
        {
            // Table-side variants: false passes the server selected in the admin list, and true
            // (below) the one in the printserver-view list.
            PrintserverPropertiesShow(_PSOP.GetPrintserverListIdentifier(false));
        }

        private void PSViewPrintserverListPropertiesShow(object sender, EventArgs e)
        {
            PrintserverPropertiesShow(_PSOP.GetPrintserverListIdentifier(true));
        }



        List<InfrastructureObject> IDisplayInfrastructureAdmin.GetChangedObjects()
        {
            return _infOP.GetChangedObjects();
        }

        bool IDisplayInfrastructureAdmin.InfrastructureIsChanged()
        {
            return _infOP.IsObjectsChanged();
        }
        #endregion Printserver - END --------------------------------------



        /////////////////////////////////////////////////////////////////////
        #region AutoConnect

        private void ACComputerNodeChanged(object sender, EventArgs e)
        {
            // Selection analysis for the computers, departments and users trees is done by _acOP.
            _acOP.AnalyzeComputerSelectedNode();
        }

        private void ACDepartmentsNodeChanged(object sender, EventArgs e)
        {
            _acOP.AnalyzeDepartmentSelectedNode();
        }

        private void ACProgramUserNodeChanged(object sender, EventArgs e)
        {
            _acOP.AnalyzeUserSelectedNode();
        }

        /// <summary>
        /// Handles selection in the AutoConnect list tree. A list node is looked up only among the
        /// public favorite lists; its printers come from _acOP.GetPrinterFromList, and the table is
        /// tagged with the prefixed list identifier. A printer node shows read-only properties with
        /// its infrastructure path. Other nodes leave the panes unchanged.
        /// </summary>
        private void ACListNodeChanged(object sender, EventArgs e)
        {
            try
            {
                string strIdentifier;

                if (_acOP.IsListNode(MainFormInstance.AutoConnectListTree.SelectedNode))
                {
                     strIdentifier = MainFormInstance.AutoConnectListTree.SelectedNode.Name.Replace(LIST_IDENTIFIER, string.Empty);
                     MainFormInstance.AutoConnectWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("FavoriteListLabel"));
                     MainFormInstance.AutoConnectWorkspace.ChangeSourcePrinterControl(true);

                     if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(strIdentifier))
                     {
                         return;
                     }

                     FavoriteList l = StaticFunctions.DataAccess.PublicFavoriteLists[strIdentifier];
                     if (l != null)
                     {
                         MainFormInstance.AutoConnectWorkspace.SourcePrinterList.ParentObjectIdentifier = LIST_IDENTIFIER + l.Identifier;
                         MainFormInstance.AutoConnectWorkspace.SourcePrinterList.ShowPrinter(_acOP.GetPrinterFromList(l.Identifier, true));
                         MainFormInstance.AutoConnectWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("FavoriteListLabel") +
                                                                                 l.ItemName);
                     }
                     return;
                }
    
                if (_acOP.IsPrinterNode(MainFormInstance.AutoConnectListTree.SelectedNode))
                {
                    strIdentifier = MainFormInstance.AutoConnectListTree.SelectedNode.Name.Replace(PRINTER_IDENTIFIER, string.Empty);
                    MainFormInstance.AutoConnectWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel"));
                    MainFormInstance.AutoConnectWorkspace.ChangeSourcePrinterControl(false);

                    PrinterObject po = null;
                    if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(strIdentifier))
                    {
                        po = StaticFunctions.DataAccess.PrinterObjects[strIdentifier];
                    }
                    if (po != null)
                    {
                        ((IDisplayPrinter)this).ShowPrinterProperties(po, MainFormInstance.AutoConnectWorkspace.SourcePrinterProperties, true);
                        MainFormInstance.AutoConnectWorkspace.SetSourceInfoText(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("InfrastructurePathLabel") +
                                                                                    po.InfrastructurePath);
                    }

                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }

        }

        private void ACNodeDoubleClicked (object sender, EventArgs e)
        {
            // Ignored in read-only mode. Otherwise sender and arguments go unchanged to
            // _acOP.EditItem, the handler also wired to AutoConnectEditItem.
            if (StaticFunctions.IsReadOnly)
            {
                return;
            }
            _acOP.EditItem(sender, e);
        }

        /// <summary>
        /// Read-only dialogs for the AutoConnect list tree. Public lists are found by key, and
        /// printers by key with their permissions. Other nodes show nothing.
        /// </summary>
        private void ACSourcePropertiesShow(object sender, EventArgs e)
        {
            try
            {
                string strIdentifier;

                if (_acOP.IsListNode(MainFormInstance.AutoConnectListTree.SelectedNode))
                {
                    strIdentifier = MainFormInstance.AutoConnectListTree.SelectedNode.Name.Replace(LIST_IDENTIFIER, string.Empty);
                    if (!StaticFunctions.DataAccess.PublicFavoriteLists.ContainsKey(strIdentifier))
                    {
                        return;
                    }
                    FavoriteList l = StaticFunctions.DataAccess.PublicFavoriteLists[strIdentifier];
                    if (l != null)
                    {
                        DisplayFavoriteListProperties blpp = new DisplayFavoriteListProperties(l, StaticFunctions.Access2API.Resources.CommonStrings);
                        using (PropertyGridForm f = new PropertyGridForm())
                        {
                            f.Initialize(l.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                            f.PropertyGrid.ReadOnlyProperties = true;
                            f.PropertyGrid.PropertiesSelectedObject = blpp;
                            f.ShowDialog();
                        }
                    }
                    return;
                }

                if (_acOP.IsPrinterNode(MainFormInstance.AutoConnectListTree.SelectedNode))
                {
                    strIdentifier = MainFormInstance.AutoConnectListTree.SelectedNode.Name.Replace(PRINTER_IDENTIFIER, string.Empty);
                    PrinterObject po = null;
                    if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(strIdentifier))
                    {
                        po = StaticFunctions.DataAccess.PrinterObjects[strIdentifier];
                    }
                    if (po != null)
                    {
                        DisplayPrinterProperties nnn = new DisplayPrinterProperties(po, StaticFunctions.Access2API.Resources.CommonStrings);
                        nnn.PrinterPermissions(StaticFunctions.GetPrinterPermissions(po.Identifier));
                        using (PropertyGridForm f = new PropertyGridForm())
                        {
                            f.Initialize(po.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                            f.PropertyGrid.ReadOnlyProperties = true;
                            f.PropertyGrid.PropertiesSelectedObject = nnn;
                            f.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void ACSourceListPropertiesShow(object sender, EventArgs e)
        {
            try
            {
                // Shows the first printer selected in the AutoConnect source table, read-only and
                // with permissions.
                List<PrinterObject> l = MainFormInstance.AutoConnectWorkspace.SourcePrinterList.GetSelectedPrinter();
                if (l == null || l.Count == 0)
                {
                    return;
                }
                PrinterObject fpo = l[0];
                DisplayPrinterProperties nnn = new DisplayPrinterProperties(fpo, StaticFunctions.Access2API.Resources.CommonStrings);
                nnn.PrinterPermissions(StaticFunctions.GetPrinterPermissions(fpo.Identifier));
                using (PropertyGridForm f = new PropertyGridForm())
                {
                    f.Initialize(fpo.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                    f.PropertyGrid.ReadOnlyProperties = true;
                    f.PropertyGrid.PropertiesSelectedObject = nnn;
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion AutoConnect - END --------------------------------------



        // ///////////////////////////////////////////////////////////////////
        #region API - Displaying something

        // List of all printer
        Dictionary<string, PrinterObject> IDisplayPrinter.AllAvailablePrinter 
        {
            get
            {
                return _PrinterList;
            }
            set
            {
                // The same dictionary reference goes to _infOP, so both see one printer set.
                _PrinterList = value;
                _infOP.AvailablePrinter = value;
            }
        }

        /// <summary>
        /// Set the change status of a printer to delete only
        /// </summary>
        bool IDisplayPrinter.DeletePrinter(string Identifier)
        {
            // Only flags the printer as deleted and records the current user; the entry stays in
            // the dictionary. An unknown identifier is ignored and still returns true.
            try
            {
                if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(Identifier))
                {
                    StaticFunctions.DataAccess.PrinterObjects[Identifier].TypeOfChange = ChangeTypes.IsDeleted;
                    StaticFunctions.DataAccess.PrinterObjects[Identifier].ModifiedBy = StaticFunctions.CurrentUser.LogName;
                }

                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Display all printer from favoritelist in Controlname + List
        /// </summary>

        bool IDisplayPrinter.ShowFavoriteListPrinter(FavoriteList List, ASViewPrinterTable PrinterControl)
        {
            // Builds copies of the list's printers for the table. Each printer must pass the user
            // filter and, when a search string is set, contain it case-insensitively in name or
            // description. Without a search, added or changed entries are marked IsChanged on the
            // copy, so the list itself is left unchanged. A null list, no printers or no printer
            // dictionary give an empty table and keep the previous ParentObjectIdentifier.
            try
            {
                Dictionary<string, PrinterObject> dpo = new Dictionary<string, PrinterObject>();
                if (List != null && List.Printers != null && _PrinterList != null)
                {
                    foreach (FavoritePrinter fp in List.Printers)
                    {
                        if (_UserViewFilter.IsValidPrinter(fp))
                        {
                            if (!string.IsNullOrWhiteSpace(_favOP.SearchString))
                            {
                                if (fp.ItemName.IndexOf(_favOP.SearchString, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                    fp.Description.IndexOf(_favOP.SearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    dpo.Add(fp.Identifier, (PrinterObject)fp.Copy());
                                }
                            }
                            else
                            {
                                dpo.Add(fp.Identifier, (PrinterObject)fp.Copy());
                                if (fp.IsAdded || fp.IsChanged)
                                {
                                    dpo[fp.Identifier].TypeOfChange = ChangeTypes.IsChanged;
                                }
                            }
                        }
                    }
                    // A list with identifier "42" tags the table as LIST_IDENTIFIER + "42", the
                    // same form SelectedListChanged parses from list nodes.
                    PrinterControl.ParentObjectIdentifier = LIST_IDENTIFIER + List.Identifier;
                }
                PrinterControl.ShowPrinter(dpo);

                return true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Display all printer from an InfrastructureObject, UserView = true from Infrastructure, false for FavoriteLists
        /// </summary>
        bool IDisplayPrinter.ShowInfrastructureObjectPrinterList(InfrastructureObject InfObject,
                                                                        ASViewPrinterTable PrinterControl, bool UserView)
        {
            // A RootItem or CommonInfrastructureObject shows all printers of the requested view,
            // tagged with ROOT_IDENTIFIER. Any other object gets only its own printers, collected
            // by _infOP from the shared dictionary and tagged with INFRA_IDENTIFIER plus its
            // identifier.
            try
            {
                Dictionary<string, PrinterObject> dpo;
                if (InfObject.MyType == ItemTypes.RootItem || InfObject.MyType == ItemTypes.CommonInfrastructureObject)
                {
                    dpo = _infOP.GetAllPrinters(UserView);
                    PrinterControl.ParentObjectIdentifier = ROOT_IDENTIFIER;
                }
                else
                {
                    dpo = new Dictionary<string, PrinterObject>();
                    _infOP.GetInfObjectPrinters(ref dpo, InfObject, _PrinterList, UserView);
                    PrinterControl.ParentObjectIdentifier = INFRA_IDENTIFIER + InfObject.Identifier;
                }
                PrinterControl.ShowPrinter(dpo);
                return true;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }

        /// <summary>
        /// Display all printer from a printserver, PSView = true from printserver view, false for Infrastructure view
        /// </summary>

        bool IDisplayPrinter.ShowPrintserverPrinterList(Printserver Server, ASViewPrinterTable PrinterControl, bool PSView)
        {
            try
            {
                // ReadPrintserverPrinters filters the server's printers with the chosen view's
                // filter set. The table is tagged with PRINTSERVER_IDENTIFIER plus the server
                // identifier.
                Dictionary<string, PrinterObject> dpo = new Dictionary<string,PrinterObject>();
                ReadPrintserverPrinters(ref dpo, Server, PSView);
                PrinterControl.ParentObjectIdentifier = PRINTSERVER_IDENTIFIER + Server.Identifier;
                PrinterControl.ShowPrinter(dpo);
                return true;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }

        /// <summary>
        /// Display the properties of a single printer
        /// ReadOnly = true, false is only for a (changeable) sourceprinter
        /// </summary>
        bool IDisplayPrinter.ShowPrinterProperties(PrinterObject Printer, ASPrinterProperties PropertiesControl, bool ReadOnly)
        {
            try
            {
                // Removed printers are shown read-only whatever the caller asked.
                if (Printer.IsRemoved)
                {
                    ReadOnly = true;
                }
                PropertiesControl.ShowPrinterProperties(Printer, StaticFunctions.Access2API.Resources.CommonStrings,
                                                        ReadOnly, StaticFunctions.GetPrinterPermissions(Printer.Identifier));
                return true;                                
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }

        bool IDisplayPrinter.ShowRemovedPrinter(Dictionary<string, PrinterObject> Printer,
                                                    ASViewPrinterTable PrinterControl)
        {
            try
            {
                // The removed-printer table is tagged with the bare prefix, without an identifier.
                PrinterControl.ParentObjectIdentifier = REMOVED_PRINTER_IDENTIFIER;
                PrinterControl.ShowPrinter(Printer);
                return true;
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
            return false;
        }

        /// <summary>
        /// Read printer with full filter
        /// </summary>
        private void ReadPrintserverPrinters(ref Dictionary<string, PrinterObject> PrinterList, Printserver Server, bool PSView)
        {
            // PSView true selects the printserver view's search string and filter; false selects
            // the admin ones. Printers unknown to DataAccess or marked removed are skipped. The
            // rest must pass the filter and, when a search string is set, contain it
            // case-insensitively in name or description.
            try
            {
                if (Server != null && Server.PrinterIDs != null && _PrinterList != null)
                {
                    PrinterObject p;
                    UIClasses.PrinterFilter PrinterFilter = _PSOP.PrinterFilterObject;
                    string SearchString = _PSOP.SearchString;
                    if (PSView)
                    {
                        SearchString = _PSOP.SearchStringPS;
                        PrinterFilter = _PSOP.PSPrinterFilterObject;
                    }

                    foreach (string str in Server.PrinterIDs)
                    {
                        if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(str) && 
                            !StaticFunctions.DataAccess.PrinterObjects[str].IsRemoved)
                        {
                            p = StaticFunctions.DataAccess.PrinterObjects[str].Copy();
                            if (PrinterFilter.IsValidPrinter(p))
                            {
                                if (!string.IsNullOrWhiteSpace(SearchString))
                                {
                                    if (p.ItemName.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                        p.Description.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        PrinterList.Add(str, _PrinterList[str].Copy());
                                    }
                                }
                                else
                                {
                                    PrinterList.Add(str, p);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                StaticFunctions.LogError(e);
            }
        }



        /// <summary>
        /// Shows a modal properties dialog. A copy is taken first, and Cancel puts that copy back
        /// into DataAccess under the same key, dropping edits made through the dialog. OK with
        /// changed properties spreads the change to all views and marks the printer IsChanged with
        /// the current user; a printer marked IsNew keeps that state. Read-only hides the OK button
        /// and locks the grid.
        /// </summary>
        private void ShowPrinterProperties(PrinterObject Printer, bool ReadOnly)
        {
            try
            {
                if (Printer.IsRemoved)
                {
                    ReadOnly = true;
                }
                // The copy is taken before the dialog can change Printer, so Cancel restores the
                // state from before the dialog opened.
                PrinterObject [] pList = new PrinterObject[1] { Printer.Copy() };

                DisplayPrinterProperties nnn = new DisplayPrinterProperties(Printer, StaticFunctions.Access2API.Resources.CommonStrings);
                nnn.PrinterPermissions(StaticFunctions.GetPrinterPermissions(Printer.Identifier));
                using (PropertyGridForm f = new PropertyGridForm())
                {
                    f.Initialize(Printer.ItemName, StaticFunctions.Access2API.Resources.WinUIStrings);
                    f.ShowOKButton = !ReadOnly;
                    f.PropertyGrid.ReadOnlyProperties = ReadOnly;
                    f.PropertyGrid.PropertiesSelectedObject = nnn;
                    if (f.ShowDialog() == DialogResult.Cancel)
                    {
                        StaticFunctions.DataAccess.PrinterObjects[Printer.Identifier] = pList[0];
                    }
                    else
                    {
                        if (f.PropertyGrid.PropertiesChanged)
                        {
                            DisplayPrinterPropertiesChanged(null, new PrinterObjectChangedEventArgs(Printer.Identifier));
                            // A printer marked IsNew keeps that state; the others become
                            // IsChanged.
                            if (Printer.TypeOfChange != ChangeTypes.IsNew)
                            {
                                Printer.TypeOfChange = ChangeTypes.IsChanged;
                                Printer.ModifiedBy = StaticFunctions.CurrentUser.LogName;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion API - Displaying something - END --------------------------------------

    }
}
