/*
 * A user control that shows a tree of categories on the left and, for the selected category, one
 * docked panel with buttons or child controls for data actions, export and import, connections,
 * settings, view, support, licenses, access accounts and program info. Initialize builds the
 * images and tree nodes. InitUILayout then localizes the captions and adds or removes the nodes
 * that depend on admin rights and program settings; it needs UIResources set and the Data, View
 * and Info nodes already present. A tree selection goes through trvFileMenu_AfterSelect into
 * CategorieChanged, which hides the other panels, deactivates the other child controls and leaves
 * the accounts editor through AccountsChanged. Save, refresh, online toggle and close are not
 * performed here but raised through delegate fields to the owner, while export, import and view
 * reset call StaticFunctions.UI2API. SetOnlineState stores the online flag that the export
 * checkboxes read and enables or disables the panels that change data.
 */
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Common;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net.Mail;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.UIControls
{
    /// <summary>
    /// All category panels are direct children of this control at their designer positions; the one
    /// chosen in CategorieChanged is the only one made visible, and it is docked to fill the area
    /// right of the tree.
    /// </summary>
    internal class ASWorkspaceFileView :
        UserControl,
         Interfaces.IWinUIControl, Interfaces.IResetWinUIControl
    {
        #region Enum
        /// <summary>
        /// The numeric values double as tree node keys through ToString("d"), so Data is stored
        /// under the key "1". None (0) has no node and no case in CategorieChanged; it is what
        /// Enum.TryParse leaves when a node name does not parse.
        /// </summary>
        private enum Categories
        {
            None = 0,
            Data = 1,
            ExportImport = 2,
            Connections = 3,
            Settings = 4,
            View = 5,
            Support = 6,
            Licenses = 7,
            AccessAccounts = 8,
            ProgramUsers = 9,
            Info = 10
        }
        #endregion Enum

        #region Fields
        /// <summary>
        /// Holds UI strings; every caption in InitUILayout and SetOnlineState is read from it, so
        /// it must be assigned before those run.
        /// </summary>
        private ResourceManager _res;
        /// <summary>
        /// Only passed on to ctlAdminSettings, in both Initialize and InitUILayout.
        /// </summary>
        private ResourceManager _resCom;
        /// <summary>
        /// Last value given to SetOnlineState; it stays false until that call, and
        /// chkExport_CheckedChanged leaves btnExport untouched while it is false.
        /// </summary>
        private bool _Online;
        /// <summary>
        /// Delegate fields the owner assigns; each is null-checked before it is raised with this
        /// control as sender, so any of them may be left unset.
        /// </summary>
        internal EventHandler RefreshData;
        internal EventHandler SaveData;
        internal EventHandler OnlineStatusChanged;
        internal EventHandler CloseProgram;

        /// <summary>
        /// Owns imgMenu, which is created with this container and released in Dispose.
        /// </summary>
        private IContainer components;
        private Panel pnlTreeView;
        private TreeView trvFileMenu;
        private Panel pnlEImport;
        private Panel pnlVerbindung;
        private Panel pnlAnsicht;
        private Panel pnlLizensen;
        private ASButtonWorkspace btnImport;
        private ASButtonWorkspace btnExport;
        private Panel pnlEinstellungen;
        private Panel pnlData;
        private ASButtonWorkspace btnSaveData;
        private ASButtonWorkspace btnRefreshData;
        private ASButtonWorkspace btnOnlineStatus;
        /// <summary>
        /// Filled in Initialize with 24-pixel images keyed by LMPImages names; the tree nodes refer
        /// to these keys for their normal and selected images.
        /// </summary>
        private ImageList imgMenu;
        private ASButtonWorkspace btnCloseProgram;
        private Label lblCloseDescription;
        private Label lblOnlineDescription;
        private Label lblRefreshDescription;
        private Label lblSaveDescription;
        private Panel pnlAccounts;
        private AccessAccounts accessAccounts1;
        private Licenses licCtrl;
        private UserSettings ctlUserSettings;
        private AdminSettings ctlAdminSettings;
        private Panel panSettingsSeperator;
        private Label lblResetDeclaration;
        private ASButtonWorkspace btnResetSettings;
        private CheckBox chkExportFavLists;
        private CheckBox chkExportInfStructure;
        private CheckBox chkExportPrintserver;
        private RadioButton rdbImportFavLists;
        private RadioButton rdbImportInfStructure;
        private RadioButton rdbImportPrintserver;
        private CheckBox chkImportOverwrite;
        private ASConnections asConnections1;
        private Label label1;
        private Panel pnlInfo;
        private ASInfo asProgramInfo;
        private Panel pnlSupport;
        private Panel panInternSupport;
        private LinkLabel llbSupportMailAddress;
        private Label lblSupportPhoneNumber;
        private Label lblSupportWeb;
        private Label lblSupportHeader;
        private LinkLabel llbSupportWeb;
        private Label lblSupportEmail;
        private Label lblSupportPhone;
        private Panel panASSupport;
        private LinkLabel llbASSupportMailAddress;
        private Label lblASSupportPhoneNumber;
        private Label lblASSupportWeb;
        private Label lblASSupportHeader;
        private LinkLabel llbASSupportWeb;
        private Label lblASSupportEmail;
        private Label lblASSupportPhone;
        private Label lblASTicket;
        private LinkLabel llbASTicket;
        private Panel panel1;
        private CheckBox chkShowToolbar;
        private Panel panel2;
        private Label label2;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// The custom workspace buttons raise ButtonClicked, so their handlers are wired here in
        /// code rather than in the designer; seven buttons are connected.
        /// </summary>
        public ASWorkspaceFileView()
        {
            InitializeComponent();

            btnOnlineStatus.ButtonClicked += new EventHandler(btnOnlineStatus_Click);
            btnCloseProgram.ButtonClicked += new EventHandler(btnClose_Click);
            btnRefreshData.ButtonClicked += new EventHandler(ButtonRefresh);
            btnSaveData.ButtonClicked += new EventHandler(btnSave_Click);
            btnResetSettings.ButtonClicked += new EventHandler(btnResetSettings_Click);
            btnExport.ButtonClicked += new EventHandler(btnExport_Click);
            btnImport.ButtonClicked += new EventHandler(btnImport_Click);
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Must be set before Initialize, because ctlAdminSettings receives it there before its own
        /// Initialize.
        /// </summary>
        internal ResourceManager CommonResources
        {
            get { return _resCom; }
            set { _resCom = value; }
        }
        /// <summary>
        /// Passed to each child control in InitUILayout before that child lays out its text.
        /// </summary>
        public ResourceManager UIResources
        {
            get { return _res; }
            set { _res = value; }
        }
        #endregion Properties

        #region Methods
        #region Public Methods

        /// <summary>
        /// Builds button images, the image list and the tree, then shows the Data panel. The tree
        /// is cleared first, so each call rebuilds the nodes from the current admin flag and
        /// settings. Node texts here are placeholders that InitUILayout replaces.
        /// </summary>
        public void Initialize()
        {
            // Workspace buttons use 32-pixel images, while the tree uses the 24-pixel versions
            // added below.
            btnRefreshData.ButtonImage = CommonFunctions.GetImage(LMPImages.RefreshDefault, 32);
            btnSaveData.ButtonImage = CommonFunctions.GetImage(LMPImages.SaveDefault, 32);
            btnResetSettings.ButtonImage = CommonFunctions.GetImage(LMPImages.ResetView, 32);
            btnExport.ButtonImage = CommonFunctions.GetImage(LMPImages.ExportDefault, 32);
            btnImport.ButtonImage = CommonFunctions.GetImage(LMPImages.ImportOrange, 32);
            btnOnlineStatus.ButtonImage = CommonFunctions.GetImage(LMPImages.OnlineDefault, 32);
            btnCloseProgram.ButtonImage = CommonFunctions.GetImage(LMPImages.CancelGrey, 32);

            // The image key is the enum name, and the node images below use the same ToString()
            // value, so a node only shows an image whose key was added here.
            imgMenu.Images.Add(LMPImages.ChapterDefault.ToString(), CommonFunctions.GetImage(LMPImages.ChapterDefault, 24));
            imgMenu.Images.Add(LMPImages.Data.ToString(), CommonFunctions.GetImage(LMPImages.Data, 24));
            imgMenu.Images.Add(LMPImages.ExportImport.ToString(), CommonFunctions.GetImage(LMPImages.ExportImport, 24));
            imgMenu.Images.Add(LMPImages.Settings.ToString(), CommonFunctions.GetImage(LMPImages.Settings, 24));
            imgMenu.Images.Add(LMPImages.Connections.ToString(), CommonFunctions.GetImage(LMPImages.Connections, 24));
            imgMenu.Images.Add(LMPImages.AccessAccountDefault.ToString(), CommonFunctions.GetImage(LMPImages.AccessAccountDefault, 24));
            imgMenu.Images.Add(LMPImages.ViewDefault.ToString(), CommonFunctions.GetImage(LMPImages.ViewDefault, 24));
            imgMenu.Images.Add(LMPImages.Support.ToString(), CommonFunctions.GetImage(LMPImages.Support, 24));
            imgMenu.Images.Add(LMPImages.LicensesDefault.ToString(), CommonFunctions.GetImage(LMPImages.LicensesDefault, 24));
            imgMenu.Images.Add(LMPImages.ImportantWhite.ToString(), CommonFunctions.GetImage(LMPImages.ImportantWhite, 24));

            // ctlAdminSettings is the only child that gets CommonResources before its Initialize.
            accessAccounts1.Initialize();
            asConnections1.Initialize();
            licCtrl.Initialize();
            ctlUserSettings.Initialize();

            ctlAdminSettings.CommonResources = CommonResources;
            ctlAdminSettings.Initialize();

            asProgramInfo.Initialize();

            // Clearing first keeps a second Initialize from adding duplicate keys beside the
            // existing nodes.
            trvFileMenu.Nodes.Clear();

            // The key is the numeric enum value ("1" here) and the text is a placeholder;
            // InitUILayout looks the node up by that key to set its localized caption.
            trvFileMenu.Nodes.Add(Categories.Data.ToString("d"), "Data", LMPImages.Data.ToString(), LMPImages.Data.ToString());
            trvFileMenu.Nodes.Add(Categories.ExportImport.ToString("d"), "ExportImport", LMPImages.ExportImport.ToString(), LMPImages.ExportImport.ToString());
            trvFileMenu.Nodes.Add(Categories.Connections.ToString("d"), "Connections", LMPImages.Connections.ToString(), LMPImages.Connections.ToString());

            // Settings is shown to admins always and to other users only when the
            // UserCanChangeSettings program setting is true.
            if (StaticFunctions.IsUserAdmin || StaticFunctions.GetSettingBooleanValue(ProgramSettings.UserCanChangeSettings))
            {
                trvFileMenu.Nodes.Add(Categories.Settings.ToString("d"), "Settings", LMPImages.Settings.ToString(), LMPImages.Settings.ToString());
            }

            trvFileMenu.Nodes.Add(Categories.View.ToString("d"), "View", LMPImages.ViewDefault.ToString(), LMPImages.ViewDefault.ToString());

            if (StaticFunctions.IsUserAdmin || StaticFunctions.GetSettingBooleanValue(ProgramSettings.SupportCategorieVisible))
            {
                trvFileMenu.Nodes.Add(Categories.Support.ToString("d"), "Support", LMPImages.Support.ToString(), LMPImages.Support.ToString());
            }

            // The infrastructure and printserver export boxes are hidden in the designer and made
            // visible only for admins; the Licenses and AccessAccounts nodes are also admin-only.
            if (StaticFunctions.IsUserAdmin)
            {
                chkExportInfStructure.Visible = true;
                chkExportPrintserver.Visible = true;

                trvFileMenu.Nodes.Add(Categories.Licenses.ToString("d"), "Licenses", LMPImages.LicensesDefault.ToString(), LMPImages.LicensesDefault.ToString());

                trvFileMenu.Nodes.Add(Categories.AccessAccounts.ToString("d"), "AccessAccounts", LMPImages.AccessAccountDefault.ToString(), LMPImages.AccessAccountDefault.ToString());
            }
            trvFileMenu.Nodes.Add(Categories.Info.ToString("d"), "Info", LMPImages.ImportantWhite.ToString(), LMPImages.ImportantWhite.ToString());

            // Shows the Data panel directly without selecting a tree node, so AfterSelect is not
            // involved in this first display.
            CategorieChanged(Categories.Data);
        }

        /// <summary>
        /// Runs Initialize before InitUILayout because InitUILayout indexes nodes that Initialize
        /// creates; the accounts control then gets the culture as well.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            Initialize();
            InitUILayout(currentCulture);

            accessAccounts1.Initialize(currentCulture);
        }
        
        /// <summary>
        /// Localizes all captions and brings the optional nodes in line with the current admin flag
        /// and settings. It can be called again after settings change. A Settings or Support node
        /// that is missing is appended with Add, so it lands at the end of the list.
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {
            // Each child receives UIResources before its own InitUILayout so it can read its
            // captions.
            accessAccounts1.UIResources = UIResources;
            accessAccounts1.InitUILayout(currentCulture);

            asConnections1.UIResources = UIResources;
            asConnections1.InitUILayout(currentCulture);

            ctlUserSettings.UIResources = UIResources;
            ctlUserSettings.InitUILayout(currentCulture);

            ctlAdminSettings.UIResources = UIResources;
            ctlAdminSettings.CommonResources = CommonResources;
            ctlAdminSettings.InitUILayout(currentCulture);

            asProgramInfo.UIResources = UIResources;
            asProgramInfo.InitUILayout(currentCulture);

            licCtrl.UIResources = UIResources;
            licCtrl.InitUILayout(currentCulture);

            // PadLeft to length plus two adds exactly two leading spaces, for example a
            // 4-character caption becomes 6 characters; this spaces the text away from the node
            // image.
            trvFileMenu.Nodes[Categories.Data.ToString("d")].Text = UIResources.GetString("CategoryData").PadLeft((UIResources.GetString("CategoryData").Length + 2));
            trvFileMenu.Nodes[Categories.ExportImport.ToString("d")].Text = UIResources.GetString("CategoryExportImport").PadLeft((UIResources.GetString("CategoryExportImport").Length + 2));
            trvFileMenu.Nodes[Categories.Connections.ToString("d")].Text = UIResources.GetString("CategoryConnections").PadLeft((UIResources.GetString("CategoryConnections").Length + 2));

            // Same rule as in Initialize, checked again so a change of UserCanChangeSettings since
            // then adds or removes the node.
            if (StaticFunctions.IsUserAdmin || StaticFunctions.GetSettingBooleanValue(ProgramSettings.UserCanChangeSettings))
            {
                if (trvFileMenu.Nodes.ContainsKey(Categories.Settings.ToString("d")))
                {
                    trvFileMenu.Nodes[Categories.Settings.ToString("d")].Text = UIResources.GetString("CategorySettings").PadLeft((UIResources.GetString("CategorySettings").Length + 2));
                }
                else
                {
                    trvFileMenu.Nodes.Add(Categories.Settings.ToString("d"), UIResources.GetString("CategorySettings").PadLeft((UIResources.GetString("CategorySettings").Length + 2)),
                                                                                                                LMPImages.Settings.ToString(), LMPImages.Settings.ToString());
                }
            }
            else
            {
                // RemoveByKey does nothing when the key is absent, so this is harmless if the node
                // was never added.
                trvFileMenu.Nodes.RemoveByKey(Categories.Settings.ToString("d"));
            }
            trvFileMenu.Nodes[Categories.View.ToString("d")].Text = UIResources.GetString("CategoryView").PadLeft((UIResources.GetString("CategoryView").Length + 2));

            // As in Initialize, admins keep the Support node whatever SupportCategorieVisible says.
            if (StaticFunctions.IsUserAdmin || StaticFunctions.GetSettingBooleanValue(ProgramSettings.SupportCategorieVisible))
            {
                if (trvFileMenu.Nodes.ContainsKey(Categories.Support.ToString("d")))
                {
                    trvFileMenu.Nodes[Categories.Support.ToString("d")].Text = UIResources.GetString("CategorySupport").PadLeft((UIResources.GetString("CategorySupport").Length + 2));
                }
                else
                {
                    trvFileMenu.Nodes.Add(Categories.Support.ToString("d"), UIResources.GetString("CategorySupport").PadLeft((UIResources.GetString("CategorySupport").Length + 2)),
                                                                                                                LMPImages.Support.ToString(), LMPImages.Support.ToString());
                }
            }
            else
            {
                trvFileMenu.Nodes.RemoveByKey(Categories.Support.ToString("d"));
            }

            // Admin nodes are added if missing and then captioned in either case; non-admins lose
            // both nodes.
            if (StaticFunctions.IsUserAdmin)
            {
                // The placeholder text is overwritten a few lines below.
                if (!trvFileMenu.Nodes.ContainsKey(Categories.Licenses.ToString("d")))
                {
                    trvFileMenu.Nodes.Add(Categories.Licenses.ToString("d"), "Licenses", LMPImages.LicensesDefault.ToString(), LMPImages.LicensesDefault.ToString());
                }
                if (!trvFileMenu.Nodes.ContainsKey(Categories.AccessAccounts.ToString("d")))
                {
                    trvFileMenu.Nodes.Add(Categories.AccessAccounts.ToString("d"), "AccessAccounts", LMPImages.AccessAccountDefault.ToString(), LMPImages.AccessAccountDefault.ToString());
                }

                trvFileMenu.Nodes[Categories.Licenses.ToString("d")].Text = UIResources.GetString("CategoryLicenses").PadLeft((UIResources.GetString("CategoryLicenses").Length + 2));
                trvFileMenu.Nodes[Categories.AccessAccounts.ToString("d")].Text = UIResources.GetString("CategoryAccessAccounts").PadLeft((UIResources.GetString("CategoryAccessAccounts").Length + 2));
            }
            else
            {
                trvFileMenu.Nodes.RemoveByKey(Categories.Licenses.ToString("d"));
                trvFileMenu.Nodes.RemoveByKey(Categories.AccessAccounts.ToString("d"));
            }

            trvFileMenu.Nodes[Categories.Info.ToString("d")].Text = UIResources.GetString("CategoryInfo").PadLeft((UIResources.GetString("CategoryInfo").Length + 2));

            // When IsReadOnly is true the online button and label show the online texts, otherwise
            // the offline texts; SetOnlineState later sets them again from the real state.
            if (StaticFunctions.IsReadOnly)
            {
                btnOnlineStatus.ButtonText = UIResources.GetString("OnlineButton");
                lblOnlineDescription.Text = UIResources.GetString("OnlineDescription");
            }
            else
            {
                btnOnlineStatus.ButtonText = UIResources.GetString("OfflineButton");
                lblOnlineDescription.Text = UIResources.GetString("OfflineDescription");
            }
            btnRefreshData.ButtonText = UIResources.GetString("RefreshButton");
            lblRefreshDescription.Text = UIResources.GetString("RefreshDescription");
            
            btnSaveData.ButtonText = UIResources.GetString("SaveButton");
            lblSaveDescription.Text = UIResources.GetString("SaveDescription");
            
            btnCloseProgram.ButtonText = UIResources.GetString("CloseProgramButton");
            lblCloseDescription.Text = UIResources.GetString("CloseDescription");

            btnExport.ButtonText = UIResources.GetString("ExportButton");
            btnImport.ButtonText = UIResources.GetString("ImportButton");

            chkExportFavLists.Text = UIResources.GetString("FavoriteLists");
            chkExportInfStructure.Text = UIResources.GetString("Infrastructure");
            chkExportPrintserver.Text = UIResources.GetString("Printserver");

            rdbImportFavLists.Text = UIResources.GetString("FavoriteLists");
            rdbImportInfStructure.Text = UIResources.GetString("Infrastructure");
            rdbImportPrintserver.Text = UIResources.GetString("Printserver");

            chkImportOverwrite.Text = UIResources.GetString("OverwriteExistingObjects");
            lblResetDeclaration.Text = UIResources.GetString("ResetViewDescription");

            btnResetSettings.ButtonText = UIResources.GetString("ResetButton");
            chkShowToolbar.Text = UIResources.GetString("ShowToolbar");

            // Stays empty when DeskHeaderText is not among the current program settings, so the
            // header format gets an empty argument.
            var headerText = string.Empty;

            if(StaticFunctions.CurrentProgramSettings.ContainsKey(ProgramSettings.DeskHeaderText))
            {
                headerText = StaticFunctions.CurrentProgramSettings[ProgramSettings.DeskHeaderText].GetStringValue();
            }

            // SupportHelpDeskInfos is used as a format string with one argument: the desk header
            // text here and Application.CompanyName for the second header.
            lblSupportHeader.Text = string.Format(UIResources.GetString("SupportHelpDeskInfos"), headerText);
            lblSupportPhone.Text = UIResources.GetString("PhoneNumber");
            lblSupportEmail.Text = UIResources.GetString("MailAddress");
            lblSupportWeb.Text = UIResources.GetString("WebAddress");

            lblASSupportHeader.Text = string.Format(UIResources.GetString("SupportHelpDeskInfos"), Application.CompanyName);
            lblASSupportPhone.Text = UIResources.GetString("PhoneNumber");
            lblASSupportEmail.Text = UIResources.GetString("MailAddress");
            lblASSupportWeb.Text = UIResources.GetString("WebAddress");

            // Only the caption is set here; the address opened on click is stored in the Tag by
            // SupportSelected.
            llbASSupportWeb.Text = UIResources.GetString("JalteRixSupportForum");

            lblASTicket.Text = UIResources.GetString("TicketLabel");
            llbASTicket.Text = UIResources.GetString("TicketCreate");

            // The second support block is visible only to admins, whatever the program settings
            // say.
            panASSupport.Visible = StaticFunctions.IsUserAdmin;
        }

        /// <summary>
        /// Stores the flag for the export checkboxes, passes it to the three children that track
        /// it, and enables save, refresh and the settings, export/import and view panels only while
        /// online. Close, online toggle, support, info and the tree stay usable offline.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            _Online = IsOnline;
            licCtrl.SetOnlineState(IsOnline);
            accessAccounts1.SetOnlineState(IsOnline);
            asConnections1.SetOnlineState(IsOnline);
            btnSaveData.ButtonEnabled = IsOnline;
            btnRefreshData.ButtonEnabled = IsOnline;
            pnlEinstellungen.Enabled = IsOnline;
            pnlEImport.Enabled = IsOnline;
            pnlAnsicht.Enabled = IsOnline;

            // The button shows the action it will perform: while online it reads as the offline
            // action with the red image, while offline as the online action.
            if (IsOnline)
            {
                btnOnlineStatus.ButtonImage = CommonFunctions.GetImage(LMPImages.OnlineRed, 32);
                btnOnlineStatus.ButtonText = UIResources.GetString("OfflineButton");
                lblOnlineDescription.Text = UIResources.GetString("OfflineDescription");
            }
            else
            {
                btnOnlineStatus.ButtonImage = CommonFunctions.GetImage(LMPImages.OnlineDefault, 32);
                btnOnlineStatus.ButtonText = UIResources.GetString("OnlineButton");
                lblOnlineDescription.Text = UIResources.GetString("OnlineDescription");
            }
        }
        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// If the accounts editor is showing, it gets AccountsChanged(true) before the owner's
        /// RefreshData handler runs.
        /// </summary>
        internal void ButtonRefresh(object sender, EventArgs e)
        {
            if (pnlAccounts.Visible)
            {
                accessAccounts1.AccountsChanged(true);
            }

            if (RefreshData != null)
            {
                RefreshData(this, e);
            }
        }

        /// <summary>
        /// Runs the online button handler with null sender and args, so OnlineStatusChanged is
        /// raised with this control as sender and null event args.
        /// </summary>
        internal void ChangeOnlineStatus()
        {
            btnOnlineStatus_Click(null, null);
        }

        /// <summary>
        /// Reports changes only for the accounts editor, and only while its panel is visible; in
        /// every other category it returns false. FinishEditing is called before the check.
        /// </summary>
        internal bool IsChanged()
        {
            if (pnlAccounts.Visible)
            {
                accessAccounts1.FinishEditing();
                return accessAccounts1.IsAccountsChanged();
            }

            return false;
        }

        /// <summary>
        /// Makes sure a Licenses node exists, even for non-admins, selects it and starts the
        /// license import. If the node is missing, it is inserted in front of Support when that
        /// exists, otherwise in front of View.
        /// </summary>
        internal void MustImportLicense()
        {
            if (!trvFileMenu.Nodes.ContainsKey(Categories.Licenses.ToString("d")))
            {
                // Example: with nodes Data, ExportImport, Connections, View, Info and no Support,
                // View is at index 3, so Licenses is inserted at 3 and View moves to 4.
                int index;
                if (trvFileMenu.Nodes.ContainsKey(Categories.Support.ToString("d")))
                {
                    index = trvFileMenu.Nodes[Categories.Support.ToString("d")].Index;
                }
                else
                {
                    index = trvFileMenu.Nodes[Categories.View.ToString("d")].Index;
                }

                trvFileMenu.Nodes.Insert(index,Categories.Licenses.ToString("d"), UIResources.GetString("CategoryLicenses").PadLeft((UIResources.GetString("CategoryLicenses").Length + 2)),
                                                                                                                LMPImages.LicensesDefault.ToString(), LMPImages.LicensesDefault.ToString());
            }
            // Setting SelectedNode raises AfterSelect, which runs CategorieChanged(Licenses) and
            // activates licCtrl before ActivateImport is called.
            trvFileMenu.SelectedNode = trvFileMenu.Nodes[Categories.Licenses.ToString("d")];

            licCtrl.ActivateImport();
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged when the value actually changes, which shows the
        /// main form's mini toolbar.
        /// </summary>
        public void ResetUIView()
        {
            chkShowToolbar.Checked = true;
        }

        /// <summary>
        /// True when the accounts panel is hidden; otherwise the result of SaveAccounts(true), so a
        /// failed account save makes this return false.
        /// </summary>
        internal bool SaveChanges()
        {
            return !pnlAccounts.Visible || accessAccounts1.SaveAccounts(true);
        }

        /// <summary>
        /// CategorieChanged resets this to RefreshDefault on every category switch.
        /// </summary>
        internal void SetRefreshButtonImage(LMPImages RefreshImage)
        {
             btnRefreshData.ButtonImage = CommonFunctions.GetImage(RefreshImage, 32);
		}

        /// <summary>
        /// Shows the panel of the selected node, falling back to Data when nothing is selected.
        /// Selecting Data raises AfterSelect, and CategorieChanged is then called again for the
        /// same category.
        /// </summary>
        internal void ShowData()
        {
            if (trvFileMenu.SelectedNode == null)
            {
                trvFileMenu.SelectedNode = trvFileMenu.Nodes[Categories.Data.ToString("d")];
            }
            Categories cate;
            // Node names are numeric keys, so "1" parses to Data; a name that does not parse
            // leaves None, for which CategorieChanged does nothing.
            Enum.TryParse(trvFileMenu.SelectedNode.Name, out cate);
            CategorieChanged(cate);
		}

        /// <summary>
        /// Adds or removes the Settings node when UserCanChangeSettings changes; this method
        /// decides on that setting alone.
        /// </summary>
        internal void ShowSettingsCategorieChanged()
        {
            if (StaticFunctions.GetSettingBooleanValue(ProgramSettings.UserCanChangeSettings))
            {
                if (!trvFileMenu.Nodes.ContainsKey(Categories.Settings.ToString("d")))
                {
                    // The new node goes directly in front of View, and its caption is used without
                    // the two-space padding.
                    int index = trvFileMenu.Nodes[Categories.View.ToString("d")].Index;

                    trvFileMenu.Nodes.Insert(index,Categories.Settings.ToString("d"), UIResources.GetString("CategorySettings"),
                                                                LMPImages.Settings.ToString(), LMPImages.Settings.ToString());
                }
            }
            else
            {
                if (trvFileMenu.Nodes.ContainsKey(Categories.Settings.ToString("d")))
                {
                    trvFileMenu.Nodes.RemoveByKey(Categories.Settings.ToString("d"));
                }
            }
        }

        /// <summary>
        /// Adds or removes the Support node when SupportCategorieVisible changes; admins always
        /// keep it.
        /// </summary>
        internal void ShowSupportCategorieChanged()
        {
            if (StaticFunctions.GetSettingBooleanValue(ProgramSettings.SupportCategorieVisible) || StaticFunctions.IsUserAdmin)
            {
                if (!trvFileMenu.Nodes.ContainsKey(Categories.Support.ToString("d")))
                {
                    TreeNode node;

                    // Support is placed in front of Licenses when that node exists, otherwise
                    // appended at the end.
                    if (trvFileMenu.Nodes.ContainsKey(Categories.Licenses.ToString("d")))
                    {
                        int index;
                        index = trvFileMenu.Nodes[Categories.Licenses.ToString("d")].Index;

                        node = trvFileMenu.Nodes.Insert(index, Categories.Support.ToString("d"), UIResources.GetString("CategorySupport").PadLeft((UIResources.GetString("CategorySupport").Length + 2)));
                    }
                    else
                    {
                        node = trvFileMenu.Nodes.Add(Categories.Support.ToString("d"),
                                            UIResources.GetString("CategorySupport").PadLeft((UIResources.GetString("CategorySupport").Length + 2)));
                    }
                    
                    // The Insert and Add overloads used here take no image keys, so the images are
                    // set on the returned node afterwards.
                    node.ImageKey = LMPImages.Support.ToString();
                    node.SelectedImageKey = LMPImages.Support.ToString();
                }
            }
            else
            {
                if (trvFileMenu.Nodes.ContainsKey(Categories.Support.ToString("d")))
                {
                    trvFileMenu.Nodes.RemoveByKey(Categories.Support.ToString("d"));
                }
            }
        }

        /// <summary>
        /// Selecting raises AfterSelect and so switches the panel; the string indexer returns null
        /// when the node is absent.
        /// </summary>
        internal void ViewSettings()
        {
            trvFileMenu.SelectedNode = trvFileMenu.Nodes[Categories.Settings.ToString("d")];
        }

        /// <summary>
        /// Same selection path as ViewSettings, for the Support node.
        /// </summary>
        internal void ViewSupport()
        {
            trvFileMenu.SelectedNode = trvFileMenu.Nodes[Categories.Support.ToString("d")];
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Shows exactly one category panel docked to fill, hides the rest and sets IsActive on the
        /// child controls so only the shown one is active. Leaving the accounts panel calls
        /// AccountsChanged(true) first. Any exception is logged and not rethrown, so a failing
        /// child leaves the panels partly switched.
        /// </summary>
        private void CategorieChanged(Categories SelectedCategorie)
        {
            try
            {
                // Every switch first restores the default refresh image, whatever
                // SetRefreshButtonImage set before.
                SetRefreshButtonImage(LMPImages.RefreshDefault);
                Categories cate = SelectedCategorie;
                switch (cate)
                {
                    case Categories.Data:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        // AccountsChanged(true) runs only when the accounts panel was visible,
                        // that is, when the user is leaving that category.
                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        // Docking to Fill at show time lets each panel keep its designer position
                        // while hidden and still take the whole area when shown.
                        pnlData.Dock = DockStyle.Fill;
                        pnlData.Visible = true;
                        break;

                    case Categories.ExportImport:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        pnlEImport.Dock = DockStyle.Fill;
                        pnlEImport.Visible = true;
                        break;

                    case Categories.Connections:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlInfo.Visible = false;

                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        pnlVerbindung.Dock = DockStyle.Fill;
                        pnlVerbindung.Visible = true;
                        break;

                    // ctlUserSettings is not deactivated here because this case activates it; the
                    // admin settings and separator are shown only to admins.
                    case Categories.Settings:
                        asProgramInfo.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        ctlUserSettings.IsActive = true;

                        // Non-admins get the admin part hidden but its IsActive value is not
                        // changed in this case.
                        if(StaticFunctions.IsUserAdmin)
                        {
                            ctlAdminSettings.IsActive = true;
                            panSettingsSeperator.Visible = true;
                            ctlAdminSettings.Visible = true;
                        }
                        else
                        {
                            panSettingsSeperator.Visible = false;
                            ctlAdminSettings.Visible = false;
                        }

                        pnlEinstellungen.Dock = DockStyle.Fill;
                        pnlEinstellungen.Visible = true;
                        break;

                    case Categories.View:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlData.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        // Loads the checkbox from the ShowToolbar setting; a change raises
                        // CheckedChanged, which pushes the value to the main form.
                        chkShowToolbar.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.ShowToolbar);

                        pnlAnsicht.Dock = DockStyle.Fill;
                        pnlAnsicht.Visible = true;
                        break;

                    case Categories.Support:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        SupportSelected();

                        pnlSupport.Dock = DockStyle.Fill;
                        pnlSupport.Visible = true;
                        break;

                    // licCtrl is activated below, after its panel has been docked, instead of
                    // being deactivated with the others.
                    case Categories.Licenses:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;

                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                            accessAccounts1.IsActive = false;
                            pnlAccounts.Visible = false;
                        }

                        pnlLizensen.Dock = DockStyle.Fill;
                        licCtrl.IsActive = true;
                        pnlLizensen.Visible = true;
                        break;

                    // The accounts panel is being entered, so there is no AccountsChanged call
                    // here, and the editor is activated together with its panel.
                    case Categories.AccessAccounts:
                        asProgramInfo.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;
                        pnlInfo.Visible = false;

                        pnlAccounts.Dock = DockStyle.Fill;
                        accessAccounts1.IsActive = true;
                        pnlAccounts.Visible = true;
                        break;

                    // AccountsChanged runs only when leaving the accounts panel, but the accounts
                    // editor and its panel are turned off in every case.
                    case Categories.Info:
                        if (pnlAccounts.Visible)
                        {
                            accessAccounts1.AccountsChanged(true);
                        }
                        accessAccounts1.IsActive = false;
                        ctlAdminSettings.IsActive = false;
                        ctlUserSettings.IsActive = false;
                        licCtrl.IsActive = false;

                        pnlAccounts.Visible = false;
                        pnlData.Visible = false;
                        pnlAnsicht.Visible = false;
                        pnlEImport.Visible = false;
                        pnlEinstellungen.Visible = false;
                        pnlSupport.Visible = false;
                        pnlLizensen.Visible = false;
                        pnlVerbindung.Visible = false;

                        pnlInfo.Dock = DockStyle.Fill;
                        asProgramInfo.IsActive = true;
                        pnlInfo.Visible = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from child controls are logged and swallowed so a category switch never
                // reaches the caller.
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Wired to all three export checkboxes; while offline it returns early and btnExport keeps
        /// its current state.
        /// </summary>
        private void chkExport_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Online)
            {
                return;
            }
            // Export is enabled when at least one of the three boxes is checked, for example
            // favorites alone is enough.
            btnExport.Enabled = chkExportFavLists.Checked || chkExportInfStructure.Checked || chkExportPrintserver.Checked;
        }

        /// <summary>
        /// The toggle is decided by the owner; this control only changes its look when the owner
        /// calls SetOnlineState.
        /// </summary>
        private void btnOnlineStatus_Click(object sender, EventArgs e)
        {
            if (OnlineStatusChanged != null)
            {
                OnlineStatusChanged(this, e);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (CloseProgram != null)
            {
                CloseProgram(this, e);
            }
        }

        /// <summary>
        /// Passes the three export choices to UI2API; the boxes are cleared only when it returns
        /// true.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (StaticFunctions.UI2API.ExportData(
                                                    chkExportFavLists.Checked,
                                                    chkExportInfStructure.Checked,
                                                    chkExportPrintserver.Checked))
            {
                // Each uncheck raises CheckedChanged, so after the third one btnExport is disabled
                // again while online.
                chkExportFavLists.Checked = false;
                chkExportInfStructure.Checked = false;
                chkExportPrintserver.Checked = false;
            }
        }

        /// <summary>
        /// The radio buttons form one group, so exactly one import kind is passed as true together
        /// with the overwrite flag.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (StaticFunctions.UI2API.ImportData(
                                                    rdbImportFavLists.Checked,
                                                    rdbImportInfStructure.Checked,
                                                    rdbImportPrintserver.Checked,
                                                    chkImportOverwrite.Checked))
            {
                // After a successful import the choice falls back to favorites, which is also the
                // designer default, and overwrite is cleared.
                rdbImportFavLists.Checked = true;
                chkImportOverwrite.Checked = false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveData != null)
            {
                SaveData(this, e);
            }
        }

        /// <summary>
        /// Opens a mailto link for the second support block's address; blank text does nothing.
        /// </summary>
        private void llbASSupportMailAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(llbASSupportMailAddress.Text))
                {
                    // Constructing MailAddress throws FormatException on a malformed address,
                    // which the catch logs, so mailto is only started for a text that parses as an
                    // address.
                    var email = new MailAddress(llbASSupportMailAddress.Text);
                    Process.Start("mailto:" + llbASSupportMailAddress.Text);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Same as the handler above, for the help desk address shown in the first support block.
        /// </summary>
        private void llbSupportMailAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(llbSupportMailAddress.Text))
                {
                    var email = new MailAddress(llbSupportMailAddress.Text);
                    Process.Start("mailto:" + llbSupportMailAddress.Text);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// The target is the Tag set by SupportSelected, not the caption; with no Tag set, the
        /// click does nothing.
        /// </summary>
        private void llbASSupportWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (llbASSupportWeb.Tag != null && !string.IsNullOrWhiteSpace(llbASSupportWeb.Tag.ToString()))
                {
                    Process.Start(llbASSupportWeb.Tag.ToString());
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Unlike the second block, this link opens its displayed text, which SupportSelected fills
        /// from SupportWebAddress.
        /// </summary>
        private void llbSupportWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(llbSupportWeb.Text))
                {
                    Process.Start(llbSupportWeb.Text);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Node name "6", for example, parses to Support and shows the support panel.
        /// </summary>
        private void trvFileMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Categories cate;
            Enum.TryParse(e.Node.Name, out cate);
            CategorieChanged(cate);
        }

        /// <summary>
        /// Resets the view through UI2API; this control does not change its own checkbox here.
        /// </summary>
        private void btnResetSettings_Click(object sender, EventArgs e)
        {
            StaticFunctions.UI2API.ResetView();
		}

        /// <summary>
        /// Copies support contact settings into the support panel whenever that category is shown.
        /// A blank setting leaves the previous text, or the designer text, unchanged. The second
        /// block's web and ticket addresses go into Tag, so their captions stay the localized texts
        /// from InitUILayout.
        /// </summary>
        private void SupportSelected()
        {
            string temp = StaticFunctions.GetSettingStringValue(ProgramSettings.SupportPhoneNumber);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                lblSupportPhoneNumber.Text = temp;
            }
            temp = StaticFunctions.GetSettingStringValue(ProgramSettings.SupportMailAddress);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                llbSupportMailAddress.Text = temp;
            }
            temp = StaticFunctions.GetSettingStringValue(ProgramSettings.SupportWebAddress);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                llbSupportWeb.Text = temp;
            }

            temp = StaticFunctions.GetSettingStringValue(ProgramSettings.ASSupportPhoneNumber);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                lblASSupportPhoneNumber.Text = temp;
            }
            temp = StaticFunctions.GetSettingStringValue(ProgramSettings.ASSupportMailAddress);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                llbASSupportMailAddress.Text = temp;
            }
            temp = StaticFunctions.GetSettingStringValue(ProgramSettings.ASSupportWebAddress);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                // Stored in Tag because llbASSupportWeb shows a localized caption instead of the
                // address.
                llbASSupportWeb.Tag = temp;
            }

            temp = StaticFunctions.GetSettingStringValue(ProgramSettings.ASSupportTicketAddress);
            if (!string.IsNullOrWhiteSpace(temp))
            {
                llbASTicket.Tag = temp;
            }
        }
        
        /// <summary>
        /// Opens the ticket address from Tag; nothing happens until SupportSelected has stored a
        /// non-blank value.
        /// </summary>
        private void llbASTicket_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (llbASTicket.Tag != null && !string.IsNullOrWhiteSpace(llbASTicket.Tag.ToString()))
                {
                    Process.Start(llbASTicket.Tag.ToString());
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Applies the checkbox directly to the main form's mini toolbar; errors such as a missing
        /// main form are logged.
        /// </summary>
        private void chkShowToolbar_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                StaticFunctions.UI2API.MainFormInstance.MiniToolbarVisible = chkShowToolbar.Checked;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion Private Methods

        #endregion Methods

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns imgMenu, so its images are released here along with the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTreeView = new System.Windows.Forms.Panel();
            this.trvFileMenu = new System.Windows.Forms.TreeView();
            this.imgMenu = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlEImport = new System.Windows.Forms.Panel();
            this.chkImportOverwrite = new System.Windows.Forms.CheckBox();
            this.rdbImportFavLists = new System.Windows.Forms.RadioButton();
            this.rdbImportInfStructure = new System.Windows.Forms.RadioButton();
            this.rdbImportPrintserver = new System.Windows.Forms.RadioButton();
            this.chkExportFavLists = new System.Windows.Forms.CheckBox();
            this.chkExportInfStructure = new System.Windows.Forms.CheckBox();
            this.chkExportPrintserver = new System.Windows.Forms.CheckBox();
            this.btnImport = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.btnExport = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.pnlVerbindung = new System.Windows.Forms.Panel();
            this.asConnections1 = new JalteRix.LMP.UI.Win.UIControls.ASConnections();
            this.pnlEinstellungen = new System.Windows.Forms.Panel();
            this.ctlAdminSettings = new JalteRix.LMP.UI.Win.UIControls.AdminSettings();
            this.panSettingsSeperator = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.ctlUserSettings = new JalteRix.LMP.UI.Win.UIControls.UserSettings();
            this.pnlLizensen = new System.Windows.Forms.Panel();
            this.licCtrl = new JalteRix.LMP.UI.Win.UIControls.Licenses();
            this.pnlAnsicht = new System.Windows.Forms.Panel();
            this.chkShowToolbar = new System.Windows.Forms.CheckBox();
            this.lblResetDeclaration = new System.Windows.Forms.Label();
            this.btnResetSettings = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.pnlData = new System.Windows.Forms.Panel();
            this.lblCloseDescription = new System.Windows.Forms.Label();
            this.lblOnlineDescription = new System.Windows.Forms.Label();
            this.lblRefreshDescription = new System.Windows.Forms.Label();
            this.lblSaveDescription = new System.Windows.Forms.Label();
            this.btnCloseProgram = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.btnSaveData = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.btnRefreshData = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.btnOnlineStatus = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
            this.pnlAccounts = new System.Windows.Forms.Panel();
            this.accessAccounts1 = new JalteRix.LMP.UI.Win.UIControls.AccessAccounts();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.asProgramInfo = new JalteRix.LMP.UI.Win.UIControls.ASInfo();
            this.pnlSupport = new System.Windows.Forms.Panel();
            this.panInternSupport = new System.Windows.Forms.Panel();
            this.llbSupportMailAddress = new System.Windows.Forms.LinkLabel();
            this.lblSupportPhoneNumber = new System.Windows.Forms.Label();
            this.lblSupportWeb = new System.Windows.Forms.Label();
            this.lblSupportHeader = new System.Windows.Forms.Label();
            this.llbSupportWeb = new System.Windows.Forms.LinkLabel();
            this.lblSupportEmail = new System.Windows.Forms.Label();
            this.lblSupportPhone = new System.Windows.Forms.Label();
            this.panASSupport = new System.Windows.Forms.Panel();
            this.lblASTicket = new System.Windows.Forms.Label();
            this.llbASTicket = new System.Windows.Forms.LinkLabel();
            this.llbASSupportMailAddress = new System.Windows.Forms.LinkLabel();
            this.lblASSupportPhoneNumber = new System.Windows.Forms.Label();
            this.lblASSupportWeb = new System.Windows.Forms.Label();
            this.lblASSupportHeader = new System.Windows.Forms.Label();
            this.llbASSupportWeb = new System.Windows.Forms.LinkLabel();
            this.lblASSupportEmail = new System.Windows.Forms.Label();
            this.lblASSupportPhone = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlTreeView.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlEImport.SuspendLayout();
            this.pnlVerbindung.SuspendLayout();
            this.pnlEinstellungen.SuspendLayout();
            this.panSettingsSeperator.SuspendLayout();
            this.pnlLizensen.SuspendLayout();
            this.pnlAnsicht.SuspendLayout();
            this.pnlData.SuspendLayout();
            this.pnlAccounts.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.pnlSupport.SuspendLayout();
            this.panInternSupport.SuspendLayout();
            this.panASSupport.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTreeView
            // 
            this.pnlTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTreeView.Controls.Add(this.trvFileMenu);
            this.pnlTreeView.Controls.Add(this.panel2);
            this.pnlTreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTreeView.Location = new System.Drawing.Point(0, 10);
            this.pnlTreeView.Name = "pnlTreeView";
            this.pnlTreeView.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlTreeView.Size = new System.Drawing.Size(192, 692);
            this.pnlTreeView.TabIndex = 0;
            // 
            // trvFileMenu
            // 
            this.trvFileMenu.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvFileMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvFileMenu.FullRowSelect = true;
            this.trvFileMenu.HideSelection = false;
            this.trvFileMenu.ImageIndex = 0;
            this.trvFileMenu.ImageList = this.imgMenu;
            this.trvFileMenu.Indent = 19;
            this.trvFileMenu.ItemHeight = 32;
            this.trvFileMenu.Location = new System.Drawing.Point(10, 0);
            this.trvFileMenu.Name = "trvFileMenu";
            this.trvFileMenu.SelectedImageIndex = 0;
            this.trvFileMenu.ShowPlusMinus = false;
            this.trvFileMenu.ShowRootLines = false;
            this.trvFileMenu.Size = new System.Drawing.Size(162, 692);
            this.trvFileMenu.TabIndex = 0;
            this.trvFileMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvFileMenu_AfterSelect);
            // 
            // imgMenu
            // 
            this.imgMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgMenu.ImageSize = new System.Drawing.Size(24, 24);
            this.imgMenu.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(172, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(9, 0, 9, 10);
            this.panel2.Size = new System.Drawing.Size(20, 692);
            this.panel2.TabIndex = 40;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(9, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(2, 682);
            this.label2.TabIndex = 0;
            // 
            // pnlEImport
            // 
            this.pnlEImport.BackColor = System.Drawing.SystemColors.Window;
            this.pnlEImport.Controls.Add(this.chkImportOverwrite);
            this.pnlEImport.Controls.Add(this.rdbImportFavLists);
            this.pnlEImport.Controls.Add(this.rdbImportInfStructure);
            this.pnlEImport.Controls.Add(this.rdbImportPrintserver);
            this.pnlEImport.Controls.Add(this.chkExportFavLists);
            this.pnlEImport.Controls.Add(this.chkExportInfStructure);
            this.pnlEImport.Controls.Add(this.chkExportPrintserver);
            this.pnlEImport.Controls.Add(this.btnImport);
            this.pnlEImport.Controls.Add(this.btnExport);
            this.pnlEImport.Location = new System.Drawing.Point(471, 288);
            this.pnlEImport.Name = "pnlEImport";
            this.pnlEImport.Size = new System.Drawing.Size(308, 215);
            this.pnlEImport.TabIndex = 2;
            // 
            // chkImportOverwrite
            // 
            this.chkImportOverwrite.AutoSize = true;
            this.chkImportOverwrite.Location = new System.Drawing.Point(135, 180);
            this.chkImportOverwrite.Name = "chkImportOverwrite";
            this.chkImportOverwrite.Size = new System.Drawing.Size(80, 17);
            this.chkImportOverwrite.TabIndex = 8;
            this.chkImportOverwrite.Text = "checkBox1";
            this.chkImportOverwrite.UseVisualStyleBackColor = true;
            // 
            // rdbImportFavLists
            // 
            this.rdbImportFavLists.AutoSize = true;
            this.rdbImportFavLists.Checked = true;
            this.rdbImportFavLists.Location = new System.Drawing.Point(135, 105);
            this.rdbImportFavLists.Name = "rdbImportFavLists";
            this.rdbImportFavLists.Size = new System.Drawing.Size(85, 17);
            this.rdbImportFavLists.TabIndex = 5;
            this.rdbImportFavLists.TabStop = true;
            this.rdbImportFavLists.Text = "radioButton3";
            this.rdbImportFavLists.UseVisualStyleBackColor = true;
            // 
            // rdbImportInfStructure
            // 
            this.rdbImportInfStructure.AutoSize = true;
            this.rdbImportInfStructure.Location = new System.Drawing.Point(135, 130);
            this.rdbImportInfStructure.Name = "rdbImportInfStructure";
            this.rdbImportInfStructure.Size = new System.Drawing.Size(85, 17);
            this.rdbImportInfStructure.TabIndex = 6;
            this.rdbImportInfStructure.Text = "radioButton2";
            this.rdbImportInfStructure.UseVisualStyleBackColor = true;
            // 
            // rdbImportPrintserver
            // 
            this.rdbImportPrintserver.AutoSize = true;
            this.rdbImportPrintserver.Location = new System.Drawing.Point(135, 155);
            this.rdbImportPrintserver.Name = "rdbImportPrintserver";
            this.rdbImportPrintserver.Size = new System.Drawing.Size(85, 17);
            this.rdbImportPrintserver.TabIndex = 7;
            this.rdbImportPrintserver.Text = "radioButton1";
            this.rdbImportPrintserver.UseVisualStyleBackColor = true;
            // 
            // chkExportFavLists
            // 
            this.chkExportFavLists.AutoSize = true;
            this.chkExportFavLists.Location = new System.Drawing.Point(135, 0);
            this.chkExportFavLists.Name = "chkExportFavLists";
            this.chkExportFavLists.Size = new System.Drawing.Size(80, 17);
            this.chkExportFavLists.TabIndex = 1;
            this.chkExportFavLists.Text = "checkBox3";
            this.chkExportFavLists.UseVisualStyleBackColor = true;
            this.chkExportFavLists.CheckedChanged += new System.EventHandler(this.chkExport_CheckedChanged);
            // 
            // chkExportInfStructure
            // 
            this.chkExportInfStructure.AutoSize = true;
            this.chkExportInfStructure.Location = new System.Drawing.Point(135, 25);
            this.chkExportInfStructure.Name = "chkExportInfStructure";
            this.chkExportInfStructure.Size = new System.Drawing.Size(80, 17);
            this.chkExportInfStructure.TabIndex = 2;
            this.chkExportInfStructure.Text = "checkBox2";
            this.chkExportInfStructure.UseVisualStyleBackColor = true;
            this.chkExportInfStructure.Visible = false;
            this.chkExportInfStructure.CheckedChanged += new System.EventHandler(this.chkExport_CheckedChanged);
            // 
            // chkExportPrintserver
            // 
            this.chkExportPrintserver.AutoSize = true;
            this.chkExportPrintserver.Location = new System.Drawing.Point(135, 50);
            this.chkExportPrintserver.Name = "chkExportPrintserver";
            this.chkExportPrintserver.Size = new System.Drawing.Size(80, 17);
            this.chkExportPrintserver.TabIndex = 3;
            this.chkExportPrintserver.Text = "checkBox1";
            this.chkExportPrintserver.UseVisualStyleBackColor = true;
            this.chkExportPrintserver.Visible = false;
            this.chkExportPrintserver.CheckedChanged += new System.EventHandler(this.chkExport_CheckedChanged);
            // 
            // btnImport
            // 
            this.btnImport.AutoSize = true;
            this.btnImport.ButtonText = "button1";
            this.btnImport.Location = new System.Drawing.Point(30, 105);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(83, 83);
            this.btnImport.TabIndex = 4;
            // 
            // btnExport
            // 
            this.btnExport.AutoSize = true;
            this.btnExport.ButtonText = "button1";
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(30, 0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(83, 83);
            this.btnExport.TabIndex = 0;
            // 
            // pnlVerbindung
            // 
            this.pnlVerbindung.BackColor = System.Drawing.SystemColors.Window;
            this.pnlVerbindung.Controls.Add(this.asConnections1);
            this.pnlVerbindung.Location = new System.Drawing.Point(785, 434);
            this.pnlVerbindung.Name = "pnlVerbindung";
            this.pnlVerbindung.Padding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.pnlVerbindung.Size = new System.Drawing.Size(332, 110);
            this.pnlVerbindung.TabIndex = 3;
            // 
            // asConnections1
            // 
            this.asConnections1.Dock = System.Windows.Forms.DockStyle.Top;
            this.asConnections1.Location = new System.Drawing.Point(30, 0);
            this.asConnections1.Name = "asConnections1";
            this.asConnections1.Size = new System.Drawing.Size(302, 90);
            this.asConnections1.TabIndex = 20;
            this.asConnections1.UIResources = null;
            // 
            // pnlEinstellungen
            // 
            this.pnlEinstellungen.BackColor = System.Drawing.SystemColors.Window;
            this.pnlEinstellungen.Controls.Add(this.ctlAdminSettings);
            this.pnlEinstellungen.Controls.Add(this.panSettingsSeperator);
            this.pnlEinstellungen.Controls.Add(this.ctlUserSettings);
            this.pnlEinstellungen.Location = new System.Drawing.Point(460, 509);
            this.pnlEinstellungen.Name = "pnlEinstellungen";
            this.pnlEinstellungen.Padding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.pnlEinstellungen.Size = new System.Drawing.Size(593, 208);
            this.pnlEinstellungen.TabIndex = 19;
            // 
            // ctlAdminSettings
            // 
            this.ctlAdminSettings.AutoSize = true;
            this.ctlAdminSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctlAdminSettings.Location = new System.Drawing.Point(453, 0);
            this.ctlAdminSettings.Name = "ctlAdminSettings";
            this.ctlAdminSettings.Size = new System.Drawing.Size(502, 208);
            this.ctlAdminSettings.TabIndex = 40;
            this.ctlAdminSettings.UIResources = null;
            // 
            // panSettingsSeperator
            // 
            this.panSettingsSeperator.Controls.Add(this.label1);
            this.panSettingsSeperator.Dock = System.Windows.Forms.DockStyle.Left;
            this.panSettingsSeperator.Location = new System.Drawing.Point(433, 0);
            this.panSettingsSeperator.Name = "panSettingsSeperator";
            this.panSettingsSeperator.Padding = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.panSettingsSeperator.Size = new System.Drawing.Size(20, 208);
            this.panSettingsSeperator.TabIndex = 39;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(9, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(2, 202);
            this.label1.TabIndex = 0;
            // 
            // ctlUserSettings
            // 
            this.ctlUserSettings.AutoSize = true;
            this.ctlUserSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctlUserSettings.Location = new System.Drawing.Point(30, 0);
            this.ctlUserSettings.Name = "ctlUserSettings";
            this.ctlUserSettings.Size = new System.Drawing.Size(403, 208);
            this.ctlUserSettings.TabIndex = 38;
            this.ctlUserSettings.UIResources = null;
            // 
            // pnlLizensen
            // 
            this.pnlLizensen.BackColor = System.Drawing.SystemColors.Window;
            this.pnlLizensen.Controls.Add(this.licCtrl);
            this.pnlLizensen.Location = new System.Drawing.Point(441, 271);
            this.pnlLizensen.Name = "pnlLizensen";
            this.pnlLizensen.Size = new System.Drawing.Size(308, 141);
            this.pnlLizensen.TabIndex = 7;
            // 
            // licCtrl
            // 
            this.licCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licCtrl.Location = new System.Drawing.Point(0, 0);
            this.licCtrl.Name = "licCtrl";
            this.licCtrl.Size = new System.Drawing.Size(308, 141);
            this.licCtrl.TabIndex = 1;
            this.licCtrl.UIResources = null;
            // 
            // pnlAnsicht
            // 
            this.pnlAnsicht.BackColor = System.Drawing.SystemColors.Window;
            this.pnlAnsicht.Controls.Add(this.chkShowToolbar);
            this.pnlAnsicht.Controls.Add(this.lblResetDeclaration);
            this.pnlAnsicht.Controls.Add(this.btnResetSettings);
            this.pnlAnsicht.Location = new System.Drawing.Point(464, 22);
            this.pnlAnsicht.Name = "pnlAnsicht";
            this.pnlAnsicht.Size = new System.Drawing.Size(285, 128);
            this.pnlAnsicht.TabIndex = 5;
            // 
            // chkShowToolbar
            // 
            this.chkShowToolbar.AutoSize = true;
            this.chkShowToolbar.Checked = true;
            this.chkShowToolbar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowToolbar.Location = new System.Drawing.Point(30, 88);
            this.chkShowToolbar.Name = "chkShowToolbar";
            this.chkShowToolbar.Size = new System.Drawing.Size(80, 17);
            this.chkShowToolbar.TabIndex = 4;
            this.chkShowToolbar.Text = "checkBox1";
            this.chkShowToolbar.UseVisualStyleBackColor = true;
            this.chkShowToolbar.CheckedChanged += new System.EventHandler(this.chkShowToolbar_CheckedChanged);
            // 
            // lblResetDeclaration
            // 
            this.lblResetDeclaration.AutoSize = true;
            this.lblResetDeclaration.Location = new System.Drawing.Point(135, 0);
            this.lblResetDeclaration.MinimumSize = new System.Drawing.Size(0, 75);
            this.lblResetDeclaration.Name = "lblResetDeclaration";
            this.lblResetDeclaration.Size = new System.Drawing.Size(35, 75);
            this.lblResetDeclaration.TabIndex = 3;
            this.lblResetDeclaration.Text = "label1";
            this.lblResetDeclaration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnResetSettings
            // 
            this.btnResetSettings.ButtonText = "Reset";
            this.btnResetSettings.Location = new System.Drawing.Point(30, 0);
            this.btnResetSettings.Name = "btnResetSettings";
            this.btnResetSettings.Size = new System.Drawing.Size(80, 80);
            this.btnResetSettings.TabIndex = 2;
            this.btnResetSettings.Click += new System.EventHandler(this.btnResetSettings_Click);
            // 
            // pnlData
            // 
            this.pnlData.BackColor = System.Drawing.SystemColors.Window;
            this.pnlData.Controls.Add(this.lblCloseDescription);
            this.pnlData.Controls.Add(this.lblOnlineDescription);
            this.pnlData.Controls.Add(this.lblRefreshDescription);
            this.pnlData.Controls.Add(this.lblSaveDescription);
            this.pnlData.Controls.Add(this.btnCloseProgram);
            this.pnlData.Controls.Add(this.btnSaveData);
            this.pnlData.Controls.Add(this.btnRefreshData);
            this.pnlData.Controls.Add(this.btnOnlineStatus);
            this.pnlData.Location = new System.Drawing.Point(179, 47);
            this.pnlData.Name = "pnlData";
            this.pnlData.Size = new System.Drawing.Size(241, 655);
            this.pnlData.TabIndex = 1;
            // 
            // lblCloseDescription
            // 
            this.lblCloseDescription.AutoSize = true;
            this.lblCloseDescription.Location = new System.Drawing.Point(135, 315);
            this.lblCloseDescription.MinimumSize = new System.Drawing.Size(0, 75);
            this.lblCloseDescription.Name = "lblCloseDescription";
            this.lblCloseDescription.Size = new System.Drawing.Size(35, 75);
            this.lblCloseDescription.TabIndex = 7;
            this.lblCloseDescription.Text = "label1";
            this.lblCloseDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOnlineDescription
            // 
            this.lblOnlineDescription.AutoSize = true;
            this.lblOnlineDescription.Location = new System.Drawing.Point(135, 210);
            this.lblOnlineDescription.MinimumSize = new System.Drawing.Size(0, 75);
            this.lblOnlineDescription.Name = "lblOnlineDescription";
            this.lblOnlineDescription.Size = new System.Drawing.Size(35, 75);
            this.lblOnlineDescription.TabIndex = 5;
            this.lblOnlineDescription.Text = "label1";
            this.lblOnlineDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRefreshDescription
            // 
            this.lblRefreshDescription.AutoSize = true;
            this.lblRefreshDescription.Location = new System.Drawing.Point(135, 105);
            this.lblRefreshDescription.MinimumSize = new System.Drawing.Size(0, 75);
            this.lblRefreshDescription.Name = "lblRefreshDescription";
            this.lblRefreshDescription.Size = new System.Drawing.Size(35, 75);
            this.lblRefreshDescription.TabIndex = 3;
            this.lblRefreshDescription.Text = "label1";
            this.lblRefreshDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSaveDescription
            // 
            this.lblSaveDescription.AutoSize = true;
            this.lblSaveDescription.Location = new System.Drawing.Point(135, 0);
            this.lblSaveDescription.MinimumSize = new System.Drawing.Size(0, 75);
            this.lblSaveDescription.Name = "lblSaveDescription";
            this.lblSaveDescription.Size = new System.Drawing.Size(35, 75);
            this.lblSaveDescription.TabIndex = 1;
            this.lblSaveDescription.Text = "label1";
            this.lblSaveDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCloseProgram
            // 
            this.btnCloseProgram.ButtonText = "Close";
            this.btnCloseProgram.Location = new System.Drawing.Point(30, 315);
            this.btnCloseProgram.Name = "btnCloseProgram";
            this.btnCloseProgram.Size = new System.Drawing.Size(80, 80);
            this.btnCloseProgram.TabIndex = 6;
            // 
            // btnSaveData
            // 
            this.btnSaveData.ButtonText = "Save";
            this.btnSaveData.Location = new System.Drawing.Point(30, 0);
            this.btnSaveData.Name = "btnSaveData";
            this.btnSaveData.Size = new System.Drawing.Size(80, 80);
            this.btnSaveData.TabIndex = 0;
            // 
            // btnRefreshData
            // 
            this.btnRefreshData.ButtonText = "Refresh";
            this.btnRefreshData.Location = new System.Drawing.Point(30, 105);
            this.btnRefreshData.Name = "btnRefreshData";
            this.btnRefreshData.Size = new System.Drawing.Size(80, 80);
            this.btnRefreshData.TabIndex = 2;
            // 
            // btnOnlineStatus
            // 
            this.btnOnlineStatus.ButtonText = "Offline";
            this.btnOnlineStatus.Location = new System.Drawing.Point(30, 210);
            this.btnOnlineStatus.Name = "btnOnlineStatus";
            this.btnOnlineStatus.Size = new System.Drawing.Size(80, 80);
            this.btnOnlineStatus.TabIndex = 4;
            // 
            // pnlAccounts
            // 
            this.pnlAccounts.BackColor = System.Drawing.SystemColors.Window;
            this.pnlAccounts.Controls.Add(this.accessAccounts1);
            this.pnlAccounts.Location = new System.Drawing.Point(785, 21);
            this.pnlAccounts.Name = "pnlAccounts";
            this.pnlAccounts.Size = new System.Drawing.Size(325, 145);
            this.pnlAccounts.TabIndex = 20;
            // 
            // accessAccounts1
            // 
            this.accessAccounts1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accessAccounts1.Location = new System.Drawing.Point(0, 0);
            this.accessAccounts1.Name = "accessAccounts1";
            this.accessAccounts1.Size = new System.Drawing.Size(325, 145);
            this.accessAccounts1.TabIndex = 0;
            this.accessAccounts1.UIResources = null;
            // 
            // pnlInfo
            // 
            this.pnlInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlInfo.Controls.Add(this.asProgramInfo);
            this.pnlInfo.Location = new System.Drawing.Point(447, 175);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Padding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.pnlInfo.Size = new System.Drawing.Size(332, 88);
            this.pnlInfo.TabIndex = 21;
            // 
            // asProgramInfo
            // 
            this.asProgramInfo.AutoSize = true;
            this.asProgramInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.asProgramInfo.Location = new System.Drawing.Point(30, 0);
            this.asProgramInfo.Name = "asProgramInfo";
            this.asProgramInfo.Size = new System.Drawing.Size(302, 115);
            this.asProgramInfo.TabIndex = 0;
            this.asProgramInfo.UIResources = null;
            // 
            // pnlSupport
            // 
            this.pnlSupport.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSupport.Controls.Add(this.panInternSupport);
            this.pnlSupport.Controls.Add(this.panASSupport);
            this.pnlSupport.Location = new System.Drawing.Point(798, 172);
            this.pnlSupport.Name = "pnlSupport";
            this.pnlSupport.Size = new System.Drawing.Size(361, 263);
            this.pnlSupport.TabIndex = 22;
            // 
            // panInternSupport
            // 
            this.panInternSupport.Controls.Add(this.llbSupportMailAddress);
            this.panInternSupport.Controls.Add(this.lblSupportPhoneNumber);
            this.panInternSupport.Controls.Add(this.lblSupportWeb);
            this.panInternSupport.Controls.Add(this.lblSupportHeader);
            this.panInternSupport.Controls.Add(this.llbSupportWeb);
            this.panInternSupport.Controls.Add(this.lblSupportEmail);
            this.panInternSupport.Controls.Add(this.lblSupportPhone);
            this.panInternSupport.Dock = System.Windows.Forms.DockStyle.Top;
            this.panInternSupport.Location = new System.Drawing.Point(0, 148);
            this.panInternSupport.Name = "panInternSupport";
            this.panInternSupport.Size = new System.Drawing.Size(361, 300);
            this.panInternSupport.TabIndex = 7;
            // 
            // llbSupportMailAddress
            // 
            this.llbSupportMailAddress.AutoSize = true;
            this.llbSupportMailAddress.Location = new System.Drawing.Point(171, 73);
            this.llbSupportMailAddress.Name = "llbSupportMailAddress";
            this.llbSupportMailAddress.Size = new System.Drawing.Size(126, 13);
            this.llbSupportMailAddress.TabIndex = 11;
            this.llbSupportMailAddress.TabStop = true;
            this.llbSupportMailAddress.Text = "support@helpdesk.example";
            this.llbSupportMailAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbSupportMailAddress_LinkClicked);
            // 
            // lblSupportPhoneNumber
            // 
            this.lblSupportPhoneNumber.AutoSize = true;
            this.lblSupportPhoneNumber.Location = new System.Drawing.Point(171, 48);
            this.lblSupportPhoneNumber.Name = "lblSupportPhoneNumber";
            this.lblSupportPhoneNumber.Size = new System.Drawing.Size(97, 13);
            this.lblSupportPhoneNumber.TabIndex = 9;
            this.lblSupportPhoneNumber.Text = "+00 0000 00000-0 ";
            // 
            // lblSupportWeb
            // 
            this.lblSupportWeb.AutoSize = true;
            this.lblSupportWeb.Location = new System.Drawing.Point(30, 98);
            this.lblSupportWeb.Name = "lblSupportWeb";
            this.lblSupportWeb.Size = new System.Drawing.Size(38, 13);
            this.lblSupportWeb.TabIndex = 12;
            this.lblSupportWeb.Text = "Email: ";
            // 
            // lblSupportHeader
            // 
            this.lblSupportHeader.AutoSize = true;
            this.lblSupportHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSupportHeader.Location = new System.Drawing.Point(30, 3);
            this.lblSupportHeader.Name = "lblSupportHeader";
            this.lblSupportHeader.Size = new System.Drawing.Size(48, 13);
            this.lblSupportHeader.TabIndex = 7;
            this.lblSupportHeader.Text = "Header";
            // 
            // llbSupportWeb
            // 
            this.llbSupportWeb.AutoSize = true;
            this.llbSupportWeb.Location = new System.Drawing.Point(171, 98);
            this.llbSupportWeb.Name = "llbSupportWeb";
            this.llbSupportWeb.Size = new System.Drawing.Size(141, 13);
            this.llbSupportWeb.TabIndex = 13;
            this.llbSupportWeb.TabStop = true;
            this.llbSupportWeb.Text = "http://www.helpdesk.example";
            this.llbSupportWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbSupportWeb_LinkClicked);
            // 
            // lblSupportEmail
            // 
            this.lblSupportEmail.AutoSize = true;
            this.lblSupportEmail.Location = new System.Drawing.Point(30, 73);
            this.lblSupportEmail.Name = "lblSupportEmail";
            this.lblSupportEmail.Size = new System.Drawing.Size(38, 13);
            this.lblSupportEmail.TabIndex = 10;
            this.lblSupportEmail.Text = "Email: ";
            // 
            // lblSupportPhone
            // 
            this.lblSupportPhone.AutoSize = true;
            this.lblSupportPhone.Location = new System.Drawing.Point(30, 48);
            this.lblSupportPhone.Name = "lblSupportPhone";
            this.lblSupportPhone.Size = new System.Drawing.Size(44, 13);
            this.lblSupportPhone.TabIndex = 8;
            this.lblSupportPhone.Text = "Phone: ";
            // 
            // panASSupport
            // 
            this.panASSupport.Controls.Add(this.lblASTicket);
            this.panASSupport.Controls.Add(this.llbASTicket);
            this.panASSupport.Controls.Add(this.llbASSupportMailAddress);
            this.panASSupport.Controls.Add(this.lblASSupportPhoneNumber);
            this.panASSupport.Controls.Add(this.lblASSupportWeb);
            this.panASSupport.Controls.Add(this.lblASSupportHeader);
            this.panASSupport.Controls.Add(this.llbASSupportWeb);
            this.panASSupport.Controls.Add(this.lblASSupportEmail);
            this.panASSupport.Controls.Add(this.lblASSupportPhone);
            this.panASSupport.Dock = System.Windows.Forms.DockStyle.Top;
            this.panASSupport.Location = new System.Drawing.Point(0, 0);
            this.panASSupport.Name = "panASSupport";
            this.panASSupport.Size = new System.Drawing.Size(361, 148);
            this.panASSupport.TabIndex = 8;
            // 
            // lblASTicket
            // 
            this.lblASTicket.AutoSize = true;
            this.lblASTicket.Location = new System.Drawing.Point(30, 123);
            this.lblASTicket.Name = "lblASTicket";
            this.lblASTicket.Size = new System.Drawing.Size(38, 13);
            this.lblASTicket.TabIndex = 14;
            this.lblASTicket.Text = "Email: ";
            // 
            // llbASTicket
            // 
            this.llbASTicket.AutoSize = true;
            this.llbASTicket.Location = new System.Drawing.Point(171, 123);
            this.llbASTicket.Name = "llbASTicket";
            this.llbASTicket.Size = new System.Drawing.Size(141, 13);
            this.llbASTicket.TabIndex = 15;
            this.llbASTicket.TabStop = true;
            this.llbASTicket.Text = "http://www.helpdesk.example";
            this.llbASTicket.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbASTicket_LinkClicked);
            // 
            // llbASSupportMailAddress
            // 
            this.llbASSupportMailAddress.AutoSize = true;
            this.llbASSupportMailAddress.Location = new System.Drawing.Point(171, 73);
            this.llbASSupportMailAddress.Name = "llbASSupportMailAddress";
            this.llbASSupportMailAddress.Size = new System.Drawing.Size(126, 13);
            this.llbASSupportMailAddress.TabIndex = 11;
            this.llbASSupportMailAddress.TabStop = true;
            this.llbASSupportMailAddress.Text = "support@helpdesk.example";
            this.llbASSupportMailAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbASSupportMailAddress_LinkClicked);
            // 
            // lblASSupportPhoneNumber
            // 
            this.lblASSupportPhoneNumber.AutoSize = true;
            this.lblASSupportPhoneNumber.Location = new System.Drawing.Point(171, 48);
            this.lblASSupportPhoneNumber.Name = "lblASSupportPhoneNumber";
            this.lblASSupportPhoneNumber.Size = new System.Drawing.Size(97, 13);
            this.lblASSupportPhoneNumber.TabIndex = 9;
            this.lblASSupportPhoneNumber.Text = "+00 0000 00000-0 ";
            // 
            // lblASSupportWeb
            // 
            this.lblASSupportWeb.AutoSize = true;
            this.lblASSupportWeb.Location = new System.Drawing.Point(30, 98);
            this.lblASSupportWeb.Name = "lblASSupportWeb";
            this.lblASSupportWeb.Size = new System.Drawing.Size(38, 13);
            this.lblASSupportWeb.TabIndex = 12;
            this.lblASSupportWeb.Text = "Email: ";
            // 
            // lblASSupportHeader
            // 
            this.lblASSupportHeader.AutoSize = true;
            this.lblASSupportHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblASSupportHeader.Location = new System.Drawing.Point(30, 3);
            this.lblASSupportHeader.Name = "lblASSupportHeader";
            this.lblASSupportHeader.Size = new System.Drawing.Size(48, 13);
            this.lblASSupportHeader.TabIndex = 7;
            this.lblASSupportHeader.Text = "Header";
            // 
            // llbASSupportWeb
            // 
            this.llbASSupportWeb.AutoSize = true;
            this.llbASSupportWeb.Location = new System.Drawing.Point(171, 98);
            this.llbASSupportWeb.Name = "llbASSupportWeb";
            this.llbASSupportWeb.Size = new System.Drawing.Size(141, 13);
            this.llbASSupportWeb.TabIndex = 13;
            this.llbASSupportWeb.TabStop = true;
            this.llbASSupportWeb.Text = "http://www.helpdesk.example";
            this.llbASSupportWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbASSupportWeb_LinkClicked);
            // 
            // lblASSupportEmail
            // 
            this.lblASSupportEmail.AutoSize = true;
            this.lblASSupportEmail.Location = new System.Drawing.Point(30, 73);
            this.lblASSupportEmail.Name = "lblASSupportEmail";
            this.lblASSupportEmail.Size = new System.Drawing.Size(38, 13);
            this.lblASSupportEmail.TabIndex = 10;
            this.lblASSupportEmail.Text = "Email: ";
            // 
            // lblASSupportPhone
            // 
            this.lblASSupportPhone.AutoSize = true;
            this.lblASSupportPhone.Location = new System.Drawing.Point(30, 48);
            this.lblASSupportPhone.Name = "lblASSupportPhone";
            this.lblASSupportPhone.Size = new System.Drawing.Size(44, 13);
            this.lblASSupportPhone.TabIndex = 8;
            this.lblASSupportPhone.Text = "Phone: ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1125, 10);
            this.panel1.TabIndex = 23;
            // 
            // ASWorkspaceFileView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlLizensen);
            this.Controls.Add(this.pnlData);
            this.Controls.Add(this.pnlAccounts);
            this.Controls.Add(this.pnlVerbindung);
            this.Controls.Add(this.pnlSupport);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlEinstellungen);
            this.Controls.Add(this.pnlEImport);
            this.Controls.Add(this.pnlAnsicht);
            this.Controls.Add(this.pnlTreeView);
            this.Controls.Add(this.panel1);
            this.Name = "ASWorkspaceFileView";
            this.Size = new System.Drawing.Size(1125, 702);
            this.pnlTreeView.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlEImport.ResumeLayout(false);
            this.pnlEImport.PerformLayout();
            this.pnlVerbindung.ResumeLayout(false);
            this.pnlEinstellungen.ResumeLayout(false);
            this.pnlEinstellungen.PerformLayout();
            this.panSettingsSeperator.ResumeLayout(false);
            this.pnlLizensen.ResumeLayout(false);
            this.pnlAnsicht.ResumeLayout(false);
            this.pnlAnsicht.PerformLayout();
            this.pnlData.ResumeLayout(false);
            this.pnlData.PerformLayout();
            this.pnlAccounts.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.pnlSupport.ResumeLayout(false);
            this.panInternSupport.ResumeLayout(false);
            this.panInternSupport.PerformLayout();
            this.panASSupport.ResumeLayout(false);
            this.panASSupport.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
