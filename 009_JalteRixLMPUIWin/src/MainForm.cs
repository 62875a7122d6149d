/*
 * Holds the state of the application's main window: four operations objects for auto-connect,
 * favorite lists, infrastructure and print servers, the log panel state, two resource managers, a
 * culture and an online flag. It declares ten internal events that other code can subscribe to for
 * favorite-list and properties actions. The rest of the fields are controls. There are six TabPage
 * fields with TableLayoutPanels of button groups, filters, separators and pictures, plus a split
 * container with a workspace panel and one workspace control per area. There are also several
 * context menus, most of which end with save, refresh, offline and properties items, and a main
 * tool strip.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Management;
using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIControls;

namespace JalteRix.LMP.UI.Win
{
    internal partial class MainForm : Form, IWinUIControl
    {
        #region Fields and Properties

        /// <summary>
        /// Each of these holds the operations object for one area. As reference fields they stay
        /// null until assigned, so nothing may use them before that assignment.
        /// </summary>
        private AutoConnectOperations _ACOp;
        private FavoriteListOperations _favOp;
        private InfrastructureUIOperations _infOp;
        private PrintserverUIOperations _PSOp;
        /// <summary>
        /// Because a bool field defaults to false, the log panel counts as expanded until this flag
        /// is set.
        /// </summary>
        private bool _logPanelCollapsed;
        /// <summary>
        /// Defaults to 0 until assigned; it is kept next to the collapsed flag as part of the log
        /// panel's state.
        /// </summary>
        private int _logPanelHistorySize;
        /// <summary>
        /// Two separate ResourceManager instances. A GetString call that passes no CultureInfo uses
        /// the calling thread's CurrentUICulture and falls back to neutral resources when a culture
        /// has no entry.
        /// </summary>
        private ResourceManager _res;
        private ResourceManager _comres;
        /// <summary>
        /// An int field, so it reads 0 until it is assigned.
        /// </summary>
        private int _TabHeight;
        private CultureInfo _currentCulture;
        /// <summary>
        /// Defaults to false, so the form starts in the offline state until this is set. The menus
        /// below carry both offline items (for example tsmOffline) and online items (tsmOnline,
        /// tsmPSGoOnline).
        /// </summary>
        private bool _IsOnline;

        #region Events

        /// <summary>
        /// Field-like EventHandler events stay null while no handler is attached, so any code that
        /// raises one has to allow for null.
        /// </summary>
        internal event EventHandler ExecuteFavoriteList;
        internal event EventHandler RefreshFavoriteListData;
        internal event EventHandler AssignPrinterToList;
        internal event EventHandler AssignPrinterFromTreeToList;
        internal event EventHandler RemovePrinterFromList;
        internal event EventHandler SetListDefaultPrinter;
        internal event EventHandler ListObjectDelete;
        internal event EventHandler ShowListProperties;
        internal event EventHandler ShowListPrinterProperties;
        internal event EventHandler ShowInfrastructureProperties;

        #endregion

        #endregion

        #region Controls

        /// <summary>
        /// Components added to this container are disposed when the container itself is disposed.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The ribbon tab control and its tab pages; tabHelp, tabPrintserver and tabAccess are
        /// declared further down with the help, print server and access-control controls.
        /// </summary>
        private TabControl tabRibbon;
        private TabPage tabDatei;
        private TabPage tabMeineDrucker;
        private TabPage tabAdmin;
        /// <summary>
        /// The split container divides the main window; pnlWorkspace is a panel and btnCollapseLog
        /// is the button kept next to the log-panel state above.
        /// </summary>
        private SplitContainer splitMainForm;
        private Panel pnlWorkspace;
        private Button btnCollapseLog;
        /// <summary>
        /// The TableLayoutPanel for the tabMeineDrucker ribbon; ucFavoriteList is a three-button
        /// group of type ASButtonCount3.
        /// </summary>
        private TableLayoutPanel tlpDrucker;
        private ASButtonCount3 ucFavoriteList;
        private TableLayoutPanel tlpDatei;
        private ASRibbonSeperator asRibbonSeperator2;
        private ASRibbonSeperator asRibbonSeperator3;
        private ASRibbonSeperator asRibbonSeperator4;
        private Panel panP2Control;
        /// <summary>
        /// One workspace control per area, each of its own type: ASWorkspaceFileView here,
        /// ASWorkspaceTreesX for admin, and more further down.
        /// </summary>
        private ASWorkspaceFileView workspaceDatei;
        private ASWorkspaceTreesX workspaceAdmin;
        private TableLayoutPanel tlpAdmin;
        private ASButtonCount3 ucInfrastructure;
        private ASRibbonSeperator asRibbonSeperator5;
        private ASRibbonSeperator asRibbonSeperator6;
        /// <summary>
        /// The menu for a user favorite list. Separators group its items into list editing,
        /// execution, save, refresh and going offline. tsmUFLSetDefaultPrinter,
        /// tsmUFLRemovePrinter, tsmUFLProperties, tsmUFLOpenPrinterQueue and tsmUFLPrintTestpage
        /// share the same prefix but are declared further down.
        /// </summary>
        private ContextMenuStrip cmsUserFavoriteList;
        private ToolStripMenuItem tsmUFLNewList;
        private ToolStripMenuItem tsmUFLRenameList;
        private ToolStripMenuItem tsmUFLRemoveList;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem tsmUFLExecuteList;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem tsmUFLSave;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmUFLRefresh;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmUFLGoOffline;
        /// <summary>
        /// The menu for a printer inside a favorite list: set default, remove, execute, save,
        /// refresh, go offline, and tsmUFPProperties declared below.
        /// </summary>
        private ContextMenuStrip cmsUserFavoriteListPrinter;
        private ToolStripMenuItem tsmUFPSetDefaultPrinter;
        private ToolStripMenuItem tsmUFPRemovePrinter;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem tsmUFPExecuteList;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem tsmUFPSave;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmUFPRefresh;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsmUFPGoOffline;
        /// <summary>
        /// The smallest general menu: save, refresh and offline, split by two separators.
        /// </summary>
        private ContextMenuStrip cmsDefault;
        private ToolStripMenuItem tsmSave;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tsmRefresh;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem tsmOffline;
        private ToolStripMenuItem tsmUFLSetDefaultPrinter;
        private ToolStripMenuItem tsmUFLRemovePrinter;
        private ToolStripSeparator toolStripSeparator14;
        /// <summary>
        /// tsmOnline is the only item field next to this menu, so it offers the way back from the
        /// offline state.
        /// </summary>
        private ContextMenuStrip cmsOffline;
        private ToolStripMenuItem tsmOnline;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem tsmUFLProperties;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem tsmUFPProperties;
        /// <summary>
        /// The menu for the user infrastructure view: assign printer, save, refresh, go offline and
        /// tsmUIPProperties.
        /// </summary>
        private ContextMenuStrip cmsUserInf;
        private ToolStripMenuItem tsmUIPAssignPrinter;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem tsmUIPSave;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem tsmUIPRefresh;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem tsmUIPGoOffline;
        /// <summary>
        /// The ribbon controls for user properties and the user printer filter; the admin filter
        /// and properties controls follow with the same types.
        /// </summary>
        private ASButtonCount1 ucUserProperties;
        private PrinterFilter ucUserPrinterFilter;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem tsmUIPProperties;
        private PrinterFilter ucAdminFilter;
        private ASRibbonSeperator asRibbonSeperator1;
        private ASButtonCount1 ucAdminProperties;
        /// <summary>
        /// The same save, refresh and offline set as cmsDefault, plus a properties item.
        /// </summary>
        private ContextMenuStrip cmsDefaultX;
        private ToolStripMenuItem tsmDefXSave;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem tsmDefXRefresh;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem tsmDefXOffline;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem tsmDefXProps;
        /// <summary>
        /// The print server tree menu. Unlike most menus it has a go-online item.
        /// tsmPSReadPrinterPermissions and tsmPSPrintTestPage share its prefix but are declared
        /// further down.
        /// </summary>
        private ContextMenuStrip cmsPSTree;
        private ToolStripMenuItem tsmPSSave;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripMenuItem tsmPSRefresh;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem tsmPSGoOnline;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripMenuItem tsmPSProps;
        private ToolStripMenuItem tsmPSNewPS;
        private ToolStripMenuItem tsmPSEditPS;
        private ToolStripMenuItem tsmPSRemovePS;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripMenuItem tsmPSReadPS;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripMenuItem tsmPSRemovePrinter;
        private ToolStripSeparator toolStripSeparator29;
        /// <summary>
        /// The admin infrastructure tree menu: new, edit and remove object, remove printer, then
        /// save, refresh, go offline and properties.
        /// </summary>
        private ContextMenuStrip cmsAdminInfTree;
        private ToolStripMenuItem tsmAISNewObject;
        private ToolStripMenuItem tsmAISEditObject;
        private ToolStripMenuItem tsmAISRemoveObject;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripMenuItem tsmAISRemovePrinter;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripMenuItem tsmAISSave;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem tsmAISRefresh;
        private ToolStripSeparator toolStripSeparator34;
        private ToolStripMenuItem tsmAISGoOffline;
        private ToolStripSeparator toolStripSeparator35;
        private ToolStripMenuItem tsmAISProps;
        /// <summary>
        /// One-button show/hide controls for the admin and user source views, each followed by a
        /// ribbon separator.
        /// </summary>
        private ASButtonCount1 ucAdminSourceShowHide;
        private ASRibbonSeperator asRibbonSeperator8;
        private ASButtonCount1 ucUserSourceShowHide;
        private ASRibbonSeperator asRibbonSeperator9;
        private ASButtonCount3 ucPrinter;
        private TabPage tabHelp;
        private Panel panSeparator;
        /// <summary>
        /// The form's main image list, declared among the ribbon pictures and separators.
        /// </summary>
        private ImageList imgMain;
        private ASRibbonSeperator asRibbonSeperator10;
        private PictureBox picUserRibbon;
        private ASRibbonSeperator asRibbonSeperator11;
        private PictureBox picAdminRibbon;
        /// <summary>
        /// File-tab actions use a three-button group; ucCloseProgram on the help row uses a
        /// one-button group.
        /// </summary>
        private ASButtonCount3 ucFileActions;
        private ASRibbonSeperator asRibbonSeperator12;
        private PictureBox picFile;
        private TableLayoutPanel tlpHelp;
        private ASButtonCount1 ucCloseProgram;
        private ASRibbonSeperator asRibbonSeperator13;
        private TabPage tabPrintserver;
        private TabPage tabAccess;
        /// <summary>
        /// The workspace controls for the user, access-control and print server areas.
        /// </summary>
        private ASWorkspaceTarget2Tabs workspaceUser;
        private ASWorkspaceAccessControl workspaceAccessControl;
        private ASWorkspacePrintservers workspacePrintservers;
        /// <summary>
        /// The print server ribbon row: filter, properties, a three-button action group, show/hide
        /// and a two-button printer group.
        /// </summary>
        private TableLayoutPanel tlyPrintserver;
        private ASRibbonSeperator asRibbonSeperator15;
        private ASRibbonSeperator asRibbonSeperator16;
        private PrinterFilter ucPrintserverFilter;
        private ASRibbonSeperator asRibbonSeperator17;
        private ASButtonCount1 ucPrintserverProperties;
        private ASButtonCount3 ucPrintserverActions;
        private ASButtonCount1 ucPrintserverHideShow;
        private ASRibbonSeperator asRibbonSeperator18;
        private ASRibbonSeperator asRibbonSeperator19;
        private PictureBox picPrintserver;
        /// <summary>
        /// The menu for the infrastructure print server tree: assign printer, save, refresh, go
        /// offline and properties.
        /// </summary>
        private ContextMenuStrip cmsInfPSTree;
        private ToolStripMenuItem tsmIPTAssignPrinter;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmIPTSave;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmIPTRefresh;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmIPTGoOffline;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStripMenuItem tsmIPTProps;
        private ASButtonCount2 ucPrintserverPrinter;
        private ToolStripMenuItem tsmPSReadPrinterPermissions;
        /// <summary>
        /// The access-control ribbon row: list containers, auto-connect actions and list actions,
        /// properties, and the admin printer group.
        /// </summary>
        private TableLayoutPanel tlpAccessControl;
        private ASButtonCount3 ucListContainers;
        private ASRibbonSeperator asRibbonSeperator7;
        private ASRibbonSeperator asRibbonSeperator14;
        private PictureBox picAccessControl;
        private ASButtonCount3 ucAutoConnectActions;
        private ASButtonCount2 ucAutoConnectListActions;
        private ASRibbonSeperator asRibbonSeperator20;
        private ASButtonCount1 ucAutoConnectProperties;
        private ASRibbonSeperator asRibbonSeperator21;
        private ASButtonCount2 ucAdminPrinter;
        /// <summary>
        /// The auto-connect source tree menu: assign list, then the save, refresh, offline and
        /// properties set.
        /// </summary>
        private ContextMenuStrip cmsAutoConnectSourceTree;
        private ToolStripMenuItem tsmACSTAssignList;
        private ToolStripSeparator toolStripSeparator39;
        private ToolStripMenuItem tsmACSTSave;
        private ToolStripSeparator toolStripSeparator36;
        private ToolStripMenuItem tsmACSTRefresh;
        private ToolStripSeparator toolStripSeparator37;
        private ToolStripMenuItem tsmACSTOffline;
        private ToolStripSeparator toolStripSeparator38;
        private ToolStripMenuItem tsmACSTProps;
        /// <summary>
        /// The auto-connect target tree menu. tssACTTAdv separates the basic item commands from add
        /// group, assign account and set settings; save, refresh, offline and properties come after
        /// that.
        /// </summary>
        private ContextMenuStrip cmsAutoConnectTargetTree;
        private ToolStripMenuItem tsmACTTNewItem;
        private ToolStripMenuItem tsmACTTEditItem;
        private ToolStripMenuItem tsmACTTRemoveItem;
        private ToolStripSeparator toolStripSeparator44;
        private ToolStripMenuItem tsmACTTRemoveList;
        private ToolStripSeparator tssACTTAdv;
        private ToolStripMenuItem tsmACTTAddGroup;
        private ToolStripMenuItem tsmACTTAssignAccount;
        private ToolStripMenuItem tsmACTTSetSettings;
        private ToolStripSeparator toolStripSeparator40;
        private ToolStripMenuItem tsmACTTSave;
        private ToolStripSeparator toolStripSeparator41;
        private ToolStripMenuItem tsmACTTRefresh;
        private ToolStripSeparator toolStripSeparator42;
        private ToolStripMenuItem tsmACTTOffline;
        private ToolStripSeparator toolStripSeparator43;
        private ToolStripMenuItem tsmACTTProps;
        /// <summary>
        /// The group list menu offers only remove group before the common save, refresh, offline
        /// and properties set; the user list menu below offers assign account and set settings
        /// instead.
        /// </summary>
        private ContextMenuStrip cmsAutoConnectGroupList;
        private ToolStripMenuItem tsmACGLRemoveGroup;
        private ToolStripSeparator toolStripSeparator45;
        private ToolStripMenuItem tsmACGLSave;
        private ToolStripSeparator toolStripSeparator46;
        private ToolStripMenuItem tsmACGLRefresh;
        private ToolStripSeparator toolStripSeparator47;
        private ToolStripMenuItem tsmACGLOffline;
        private ToolStripSeparator toolStripSeparator48;
        private ToolStripMenuItem tsmACGLProps;
        private ContextMenuStrip cmsAutoConnectUserList;
        private ToolStripMenuItem tsmACULAssignAccount;
        private ToolStripMenuItem tsmACULSetSettings;
        private ToolStripSeparator toolStripSeparator49;
        private ToolStripMenuItem tsmACULSave;
        private ToolStripSeparator toolStripSeparator50;
        private ToolStripMenuItem tsmACULRefresh;
        private ToolStripSeparator toolStripSeparator51;
        private ToolStripMenuItem tsmACULOffline;
        private ToolStripSeparator toolStripSeparator52;
        private ToolStripMenuItem tsmACULProps;
        /// <summary>
        /// The auto-connect filter and show/hide controls reuse the PrinterFilter and
        /// ASButtonCount1 types from the other ribbons.
        /// </summary>
        private PrinterFilter ucAutoConnectFilter;
        private ASRibbonSeperator asRibbonSeperator22;
        private ASButtonCount1 ucAutoConnectHideShow;
        private ASRibbonSeperator asRibbonSeperator23;
        /// <summary>
        /// The help tab's workspace control.
        /// </summary>
        private ASWorkspaceHelp workspaceHelp;
        private ToolStripMenuItem tsmUFLOpenPrinterQueue;
        private ToolStripMenuItem tsmUFLPrintTestpage;
        private ToolStripMenuItem tsmPSPrintTestPage;
        /// <summary>
        /// The main tool strip with save, reset, refresh and exit buttons and one separator.
        /// </summary>
        private ToolStrip tspMain;
        private ToolStripButton tsbSave;
        private ToolStripButton tsbReset;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbExit;
        private ToolStripSeparator toolStripSeparator53;

        #endregion
    }
}
