/*
 * Sets up and switches the main window's views. Initialize loads the saved toolbar, size and
 * window-state settings, gives the ribbon buttons their resource keys and images, and subscribes
 * every ribbon button, context-menu item, tree, table and workspace event to the form's handlers.
 * It then picks a start tab by role and calls SelectWorkspace and SetUI4CurrentUser.
 * SelectWorkspace shows the workspace that belongs to the selected ribbon tab and hides the
 * others, using _TabHeight to restore the ribbon height. SetUI4CurrentUser adds or removes the
 * admin tabs. InitUILayout passes resources and the culture on to the child controls, and
 * SetOnlineState passes the online flag to the workspaces and swaps every context menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalteRix.LMP.Common;
using System.Resources;
using System.Threading;
using System.Globalization;
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Interfaces;
using IO = System.IO;

namespace JalteRix.LMP.UI.Win
{
    internal partial class MainForm : Form, IWinUIControl
    {
        #region init and some methods

        /// <summary>
        /// Puts the form back to its start view. The toolbar is shown whatever the saved
        /// ShowToolbar setting says, and the workspaces and all printer filters are reset.
        /// Then the log panel is reopened for administrators, or the user log is shown for others.
        /// </summary>
        internal void SetViewToInitialState()
        {
            // make toolbar visible
            MiniToolbarVisible = true;

            // reset all workspaces
            this.workspaceDatei.ResetUIView();
            // The workspaces are reset one after another; workspaceHelp gets no reset call here
            // and keeps its state.
            this.workspaceAdmin.ResetUIView();
            this.workspaceUser.ResetUIView();
            this.workspacePrintservers.ResetUIView();
            this.workspaceAccessControl.ResetUIView();

            //reset all printerfilter
            this.ucAdminFilter.ResetUIView();
            // Of the four printer filters only these are reset, and ucAutoConnectFilter is among
            // them even though its events are wired elsewhere.
            this.ucUserPrinterFilter.ResetUIView();
            this.ucPrintserverFilter.ResetUIView();
            this.ucAutoConnectFilter.ResetUIView();

            // Administrators get the log panel opened again if it is collapsed. Every other user
            // goes to ShowLogs4Users instead, and the panel state is left as it is.
            if (StaticFunctions.IsUserAdmin)
            {
                if (this._logPanelCollapsed)
                {
                    // The separator is only visible while the Help workspace is shown. Its height
                    // is then added to _logPanelHistorySize before the collapse handler runs, so
                    // that stored size also counts the separator's space.
                    if (panSeparator.Visible)
                    {
                        _logPanelHistorySize += panSeparator.Height;
                    }
                    // This reuses the collapse button's click handler with a null sender and null
                    // arguments. It is reached only while _logPanelCollapsed is set, so the call
                    // opens the panel.
                    this.btnCollapseLog_Click(null, null);
                }
            }
            else
                this.ShowLogs4Users();
        }

        /// <summary>
        /// Aufgabe von SelectWorkspace ist es, die Benutzeroberfläche so einzustellen, dass der gewünschte
        /// Arbeitsbereich anzeigt wird. Dazu müssen die aktuell selektierte WS-Seite, bestimmt werden.
        /// Anschliessend ist der Arbeitbereich anhand des WS-Control auszuwählen/ einzustellen.
        /// </summary>
        private void SelectWorkspace()
        {
            // Any exception is logged and swallowed. A failure partway through a case leaves the
            // visibility flags half set, with more than one workspace or none shown.
            try
            {

                // The ribbon height is captured once, on the first call and before any case
                // changes it. Every case except Help and default sets the ribbon back to this
                // height. With a 120-pixel ribbon, _TabHeight is 120 from then on.
                if (this._TabHeight == 0) this._TabHeight = this.tabRibbon.Height;

                //bestimme die aktuelle seite. Alle weiteren Einstellung sind abh. vom akt. Workspace
                switch (this.GetSelectedWorkspace)
                {
                    // Besides switching the view, the File case puts the default refresh image
                    // back on the ribbon refresh button (32 px) and on the workspace's own refresh
                    // button.
                    case Workspaces.File:
                        this.ucFileActions.Button2Image = CommonFunctions.GetImage(LMPImages.RefreshDefault, 32);
                        this.workspaceDatei.SetRefreshButtonImage(LMPImages.RefreshDefault);

                        // Each case sets Visible on all six workspaces explicitly. A new workspace
                        // has to be added to every case, including default, or it stays visible
                        // after a tab change.
                        this.tabRibbon.Height = this._TabHeight;
                        this.panSeparator.Visible = false;
                        this.workspaceDatei.Dock = DockStyle.Fill;
                        this.workspaceDatei.Visible = true;
                        this.workspaceAdmin.Visible = false;
                        this.workspaceUser.Visible = false;
                        this.workspaceAccessControl.Visible = false;
                        this.workspacePrintservers.Visible = false;
                        this.workspaceHelp.Visible = false;
                        break;

                    // The UserView case shows the user workspace filling the client area and hides
                    // the rest.
                    case Workspaces.UserView:
                        this.tabRibbon.Height = this._TabHeight;
                        this.panSeparator.Visible = false;
                        this.workspaceAdmin.Visible = false;
                        this.workspaceDatei.Visible = false;
                        this.workspaceAccessControl.Visible = false;
                        this.workspacePrintservers.Visible = false;
                        this.workspaceHelp.Visible = false;
                        this.workspaceUser.Dock = DockStyle.Fill;
                        this.workspaceUser.Visible = true;
                        break;

                    // The Infrastructure tab shows workspaceAdmin, not a workspace of its own
                    // name.
                    case Workspaces.Infrastructure:
                        this.tabRibbon.Height = this._TabHeight;
                        this.panSeparator.Visible = false;
                        this.workspaceAdmin.Dock = DockStyle.Fill;
                        this.workspaceAdmin.Visible = true;
                        this.workspaceDatei.Visible = false;
                        this.workspaceUser.Visible = false;
                        this.workspaceAccessControl.Visible = false;
                        this.workspacePrintservers.Visible = false;
                        this.workspaceHelp.Visible = false;
                        break;

                    // The Printserver tab shows workspacePrintservers, again with the ribbon at
                    // its stored height.
                    case Workspaces.Printserver:
                        this.tabRibbon.Height = this._TabHeight;
                        this.panSeparator.Visible = false;
                        this.workspacePrintservers.Dock = DockStyle.Fill;
                        this.workspacePrintservers.Visible = true;
                        this.workspaceAdmin.Visible = false;
                        this.workspaceDatei.Visible = false;
                        this.workspaceUser.Visible = false;
                        this.workspaceAccessControl.Visible = false;
                        this.workspaceHelp.Visible = false;
                        break;

                    // _ReadConnectData is raised with null sender and arguments each time this tab
                    // is selected, before the access-control workspace is made visible. If nothing
                    // is subscribed, the view is switched without reading.
                    case Workspaces.AutoConnect:
                        this.tabRibbon.Height = this._TabHeight;

                        if (_ReadConnectData != null)
                            _ReadConnectData(null, null);

                        this.panSeparator.Visible = false;
                        this.workspaceAdmin.Visible = false;
                        this.workspaceDatei.Visible = false;
                        this.workspaceUser.Visible = false;
                        this.workspaceHelp.Visible = false;
                        this.workspacePrintservers.Visible = false;
                        this.workspaceAccessControl.Dock = DockStyle.Fill;
                        this.workspaceAccessControl.Visible = true;
                        break;

                    // Help shrinks the ribbon to 20 pixels and fills the freed height with the
                    // separator, so the area below keeps its position. With _TabHeight 120, the
                    // separator becomes 100 pixels high.
                    case Workspaces.Help:
                        this.tabRibbon.Height = 20;
                        this.panSeparator.Height = this._TabHeight - this.tabRibbon.Height;
                        this.panSeparator.Visible = true;
                        this.workspaceAdmin.Visible = false;
                        this.workspaceDatei.Visible = false;
                        this.workspaceUser.Visible = false;
                        this.workspaceAccessControl.Visible = false;
                        this.workspacePrintservers.Visible = false;
                        this.workspaceHelp.Dock = DockStyle.Fill;
                        this.workspaceHelp.Visible = true;
                        break;
                  
                    // An unknown workspace hides everything and leaves the ribbon height
                    // untouched. If the ribbon was shrunk by Help, it stays at 20 pixels.
                    default:
                        this.panSeparator.Visible = false;
                        this.workspaceAccessControl.Visible = false;
                        this.workspaceAdmin.Visible = false;
                        this.workspaceDatei.Visible = false;
                        this.workspaceUser.Visible = false;
                        this.workspaceHelp.Visible = false;
                        this.workspacePrintservers.Visible = false;
                        break;
                }

            }
            catch (Exception ex)
            {
                // The error is only logged, so callers such as Initialize and SetUI4CurrentUser go
                // on with their next steps.
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Matches the ribbon tabs to the user's role. Administrators get the Admin, Printserver
        /// and Access pages at positions 2, 3 and 4, inserted only when missing, so repeated calls
        /// add no duplicates. Insert needs at least two pages already in the ribbon, or index 2 is
        /// out of range. Other users are moved to the Meine Drucker tab and its workspace before
        /// the three admin pages are removed, so the selected page is not one of those removed.
        /// </summary>
        internal void SetUI4CurrentUser()
        {

            // administrator sind zusätzlich für Admin und Druckserver zuständig:
            if (StaticFunctions.IsUserAdmin)
            {
                // zeige Menüleisten für Admin und Druckserver
                if (! tabRibbon.TabPages.Contains(this.tabAdmin))
                    this.tabRibbon.TabPages.Insert(2, this.tabAdmin);

                // The inserts run in index order, so the Printserver page lands right after the
                // Admin page at index 3 and Access follows at 4.
                if (!this.tabRibbon.TabPages.Contains(this.tabPrintserver))
                    this.tabRibbon.TabPages.Insert(3, this.tabPrintserver);

                if (!this.tabRibbon.TabPages.Contains(this.tabAccess))
                    this.tabRibbon.TabPages.Insert(4, this.tabAccess);

            }
            else
            {
                // zeige Menüleisten: Meine Drucker
                this.tabRibbon.SelectedTab = this.tabMeineDrucker;
                // The workspace is switched while the admin pages are still present. The removals
                // below change only the tab strip, not the visible workspace.
                SelectWorkspace();
                // löschte die Menüleisten für Admin und Druckserver
                this.tabRibbon.TabPages.Remove(this.tabAdmin);
                // Removing each page detaches it from the ribbon but keeps the page object in its
                // field, so a later administrator call can insert it again.
                this.tabRibbon.TabPages.Remove(this.tabPrintserver);
                this.tabRibbon.TabPages.Remove(this.tabAccess);
            }

            // Runs for both roles. For a non-admin during Initialize this is the second call,
            // after the one made when the start tab is picked.
            ShowLogs4Users();
        }
        #endregion

        #region IWinUIControl Members

        /// <summary>
        /// Reading returns the stored manager. Setting it hands the same manager straight to five
        /// workspaces: workspaceHelp and the ribbon controls only receive it later through
        /// InitUILayout.
        /// </summary>
        public ResourceManager UIResources
        {
            // Returns whatever was last assigned; before the first assignment this is the field's
            // initial value.
            get { return _res; }
            set
            {
                workspaceAdmin.UIResources = value;
                workspaceUser.UIResources = value;
                workspaceDatei.UIResources = value;
                workspaceAccessControl.UIResources = value;
                workspacePrintservers.UIResources = value;
                // The backing field is stored last, after the five workspaces have been updated.
                _res = value;
            }
        }

        /// <summary>
        /// One-time setup of the form. Settings and images are applied first, then the workspaces
        /// and ribbons are initialized, handlers are attached, and the start tab and workspace are
        /// chosen. Every subscription uses +=, so a second call would attach each handler again and
        /// every event would then run it twice.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Load Settings
                MiniToolbarVisible = StaticFunctions.GetSettingBooleanValue(ProgramSettings.ShowToolbar);
                // Width and height come from the saved settings and are applied before the window
                // state, so a restored Normal window uses them.
                this.Width = StaticFunctions.GetSettingIntValue(ProgramSettings.MainWindowWidth);
                this.Height = StaticFunctions.GetSettingIntValue(ProgramSettings.MainWindowHeight);
                // The stored integer is compared with the FormWindowState values. A value that
                // matches none of the three cases leaves WindowState as the designer set it.
                int s = StaticFunctions.GetSettingIntValue(ProgramSettings.MainWindowState);
                switch (s)
                {
                    case (int)FormWindowState.Normal:
                        this.WindowState = FormWindowState.Normal;
                        break;
                    case (int)FormWindowState.Minimized:
                        this.WindowState = FormWindowState.Minimized;
                        break;
                    case (int)FormWindowState.Maximized:
                        this.WindowState = FormWindowState.Maximized;
                        break;
                }

                // setzen die Buttons des allgemeinen Toolbars
                tsbSave.Image = CommonFunctions.GetImage(LMPImages.SaveDefault, 16);
                // The general toolbar buttons take 16-pixel images, while the ribbon buttons below
                // use 32 pixels.
                tsbRefresh.Image = CommonFunctions.GetImage(LMPImages.RefreshDefault, 16);
                tsbReset.Image = CommonFunctions.GetImage(LMPImages.ResetView, 16);
                tsbExit.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);

                // setze allg. Eigenschaften der TreeViews und Tabellen (z.B. Bilder, Bez.)
                this.workspaceAdmin.Initialize();
                // Only four workspaces are initialized here. workspaceDatei and
                // workspacePrintservers follow after the resource keys have been set.
                this.workspaceUser.Initialize();
                this.workspaceAccessControl.Initialize();
                this.workspaceHelp.Initialize();

                // Resource-Eigenschaften setzen
                // set this override only here:
                this.workspaceUser.TargetCtrl.Tab1ResKey = "PrivateLists";
                this.workspaceUser.TargetCtrl.Tab2ResKey = "PublicLists";
                
                // Each workspace gets source and target description keys, and the same pairs
                // return on the filters: user gets Infrastructure/FavoriteLists, admin
                // Printserver/Infrastructure, access control FavoriteLists as source and
                // AutoConnectObjects as target.
                this.workspaceUser.SourceDescriptionResKey = "Infrastructure";
                this.workspaceUser.TargetDescriptionResKey = "FavoriteLists";

                this.workspaceAdmin.SourceDescriptionResKey = "Printserver";
                this.workspaceAdmin.TargetDescriptionResKey = "Infrastructure";

                // The print server workspace receives only a target key.
                this.workspacePrintservers.TargetDescriptionResKey = "Printserver";

                this.workspaceAccessControl.TargetDescriptionResKey = "AutoConnectObjects";
                this.workspaceAccessControl.SourceDescriptionResKey = "FavoriteLists";

                // setze allg. Eigenschaften der Druckvorgangstabelle
                this.workspaceDatei.Initialize();
                this.workspacePrintservers.Initialize();

                // Turns on ListShowChanges for four of the printer list controls.
                // UserInfrastructurePrinterControl and the auto-connect tables are not among them.
                this.UserListPrinterControl.ListShowChanges = true;
                this.AdminPrintserverPrinterListControl.ListShowChanges = true;
                this.AdminInfrastructurePrinterListControl.ListShowChanges = true;
                this.PSViewPrintserverPrinterListControl.ListShowChanges = true;

                // setzen allg. Eigenschaften des Menübandes/ Ribbons:

                this.InitializeRibbons();

                // setzen Event-Handler
                this.InitializeRibbonEvents();


                // setze Eigenschaften der Ribbon-Controls (Schaltflächen, Summary Texte usw.)
                this.ucFavoriteList.Initialize();
                this.ucPrinter.Initialize();
                this.ucUserProperties.Initialize();
                this.ucUserSourceShowHide.Initialize();
                this.ucUserPrinterFilter.Initialize();

                this.ucAdminFilter.Initialize();
                this.ucAdminPrinter.Initialize();
                this.ucAdminProperties.Initialize();
                this.ucAdminSourceShowHide.Initialize();

                this.ucCloseProgram.Initialize();

                // Each ribbon button receives a resource key and a 32-pixel image. The ordinal in
                // the property name (Button1 to Button4) is the same ordinal used by the
                // ButtonNClicked subscriptions further down.
                this.ucFavoriteList.Button1ResKey = "ApplyButton";
                this.ucFavoriteList.Button1Image = CommonFunctions.GetImage(LMPImages.ListAction, 32);
                this.ucFavoriteList.Button2ResKey = "NewButton";
                this.ucFavoriteList.Button2Image = CommonFunctions.GetImage(LMPImages.ListAdd, 32);
                this.ucFavoriteList.Button3ResKey = "EditButton";
                this.ucFavoriteList.Button3Image = CommonFunctions.GetImage(LMPImages.ListEdit, 32);
                this.ucFavoriteList.Button4ResKey = "RemoveButton";
                this.ucFavoriteList.Button4Image = CommonFunctions.GetImage(LMPImages.ListDelete, 32);
                this.ucFavoriteList.LabelResKey = "FavoriteList";

                this.ucPrinter.Button1ResKey = "AssignButton";
                this.ucPrinter.Button1Image = CommonFunctions.GetImage(LMPImages.PrinterAdd, 32);
                this.ucPrinter.Button2ResKey = "RemoveButton";
                this.ucPrinter.Button2Image = CommonFunctions.GetImage(LMPImages.PrinterDelete, 32);
                this.ucPrinter.Button3ResKey = "SetDefaultPrinterButton";
                this.ucPrinter.Button3Image = CommonFunctions.GetImage(LMPImages.PrinterActive, 32);
                // ucPrinter has three buttons; its third sets the default printer and is wired to
                // FavoriteListSetDefaultPrinter.
                this.ucPrinter.LabelResKey = "Printer";

                this.ucUserPrinterFilter.SourceResKey = "Infrastructure";
                this.ucUserPrinterFilter.TargetResKey = "FavoriteLists";
                this.ucUserPrinterFilter.ButtonImage = CommonFunctions.GetImage(LMPImages.Filter, 32);

                this.ucUserProperties.Button1ResKey = "Properties";
                this.ucUserProperties.Button1Image = CommonFunctions.GetImage(LMPImages.PropertiesDefault, 32);
                // The properties groups are given an empty label text, not a resource key.
                this.ucUserProperties.LabelText = string.Empty;

                this.ucInfrastructure.Button1ResKey = "NewButton";
                this.ucInfrastructure.Button1Image = CommonFunctions.GetImage(LMPImages.InfrastructureAdd, 32);
                this.ucInfrastructure.Button2ResKey = "EditButton";
                this.ucInfrastructure.Button2Image = CommonFunctions.GetImage(LMPImages.InfrastructureEdit, 32);
                this.ucInfrastructure.Button3ResKey = "RemoveButton";
                this.ucInfrastructure.Button3Image = CommonFunctions.GetImage(LMPImages.InfrastructureDelete, 32);
                this.ucInfrastructure.LabelResKey = "Infrastructure";

                this.ucAdminPrinter.Button1ResKey = "AssignButton";
                this.ucAdminPrinter.Button1Image = CommonFunctions.GetImage(LMPImages.PrinterAdd, 32);
                this.ucAdminPrinter.Button2ResKey = "RemoveButton";
                this.ucAdminPrinter.Button2Image = CommonFunctions.GetImage(LMPImages.PrinterDelete, 32);
                this.ucAdminPrinter.LabelResKey = "Printer";

                this.ucAdminFilter.SourceResKey = "Printserver";
                this.ucAdminFilter.TargetResKey = "Infrastructure";
                this.ucAdminFilter.ButtonImage = CommonFunctions.GetImage(LMPImages.Filter, 32);

                this.ucAdminProperties.Button1ResKey = "Properties";
                this.ucAdminProperties.Button1Image = CommonFunctions.GetImage(LMPImages.PropertiesDefault, 32);
                // The admin properties group mirrors the user one: one button keyed Properties
                // with an empty label.
                this.ucAdminProperties.LabelText = string.Empty;

                // setze allg. Eigenschaften des rechten Maustastenmenüs
                this.InitializeContextMenuImages();
                // setzen Event-Handler
                this.InitializeContextMenuEvents();



                // registriere Ereignis-Methoden zu den allg. Button (oben im Form)
                this.tsbSave.Click += this.SaveData_Click;
                // The top toolbar and the File ribbon group call the same four handlers, so save,
                // refresh, reset and exit behave alike from both.
                this.tsbRefresh.Click += this.RefreshData_Click;
                this.tsbReset.Click += this.ResetView;
                this.tsbExit.Click += this.CloseProgram;


                // registriere Ereignis-Methoden der Registerseite: Meine Drucker
                this.UserListPrinterControl.SelectionChanged += FavListPrinterSelectionChanged;
                // A tab change in the list control, a node selection and entering either favourite
                // tree all lead to FavListNodeChanged. That one handler therefore runs for both
                // private and public lists.
                this.UserLists.SelectedTabChanged += this.FavListNodeChanged;
                this.UserPrivateListControl.NodeSelected += FavListNodeChanged;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
                this.UserPrivateListControl.EnterTreeview += FavListNodeChanged;
                this.UserPublicListControl.NodeSelected += FavListNodeChanged;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
                this.UserPublicListControl.EnterTreeview += FavListNodeChanged;
                // The infrastructure tree on the user page uses UserInfNodeChanged for both
                // selection and tree entry.
                this.UserInfrastructureControl.NodeSelected += UserInfNodeChanged;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
                this.UserInfrastructureControl.EnterTreeview += UserInfNodeChanged;

                // registriere Ereignis-Methoden der Registerseite: Datei
                this.ucFileActions.Button1Clicked += SaveData_Click;
                this.ucFileActions.Button2Clicked += RefreshData_Click;
                this.ucFileActions.Button3Clicked += ResetView;
                this.ucCloseProgram.Button1Clicked += CloseProgram;

                // The four favourite-list buttons map in order to apply, new, rename and delete.
                this.ucFavoriteList.Button1Clicked += FavoriteListApply;
                this.ucFavoriteList.Button2Clicked += FavoriteListNew;
                this.ucFavoriteList.Button3Clicked += FavoriteListRename;
                this.ucFavoriteList.Button4Clicked += FavoriteListDelete;
                this.ucPrinter.Button1Clicked += FavoriteListAssignPrinter;
                this.ucPrinter.Button2Clicked += FavoriteListDeletePrinter;
                this.ucPrinter.Button3Clicked += FavoriteListSetDefaultPrinter;

                this.ucUserProperties.Button1Clicked += this.btnProperties_Click;
                this.ucUserSourceShowHide.Button1Clicked += this.ExpandCollapseUserSourceArea;
                this.ucUserPrinterFilter.FilterStatusChanged += this.UserPrinterFilterChanged;

                // Collapse and expand of the same area share one handler, which then has to tell
                // the two events apart by itself.
                this.workspaceUser.SourceAreaCollapsed += this.UserSourceAreaExpandedCollapsed;
                this.workspaceUser.SourceAreaExpanded += this.UserSourceAreaExpandedCollapsed;
                this.workspaceUser.TargetAreaCollapsed += this.UserTargetAreaExpandedCollapsed;
                this.workspaceUser.TargetAreaExpanded += this.UserTargetAreaExpandedCollapsed;
                this.workspaceUser.SourceSearchStringChanged += this.UserSourceSearchChanged;
                this.workspaceUser.TargetSearchStringChanged += this.UserTargetSearchChanged;

                // registriere Ereignis-Methoden der Registerseite: Admin

                this.ucInfrastructure.Button1Clicked += InfrastructureObjectNew;
                this.ucInfrastructure.Button2Clicked += InfrastructureObjectEdit;
                this.ucInfrastructure.Button3Clicked += InfrastructureObjectDelete;
                tsmAISNewObject.Click += InfrastructureObjectNew;
                tsmAISEditObject.Click += InfrastructureObjectEdit;
                tsmAISRemoveObject.Click += InfrastructureObjectDelete;

                this.ucAdminProperties.Button1Clicked += this.btnAdminProperties_Click;
                this.ucAdminSourceShowHide.Button1Clicked += this.ExpandCollapseAdminSourceArea;
                this.ucAdminPrinter.Button1Clicked += InfrastructureObjectAssignPrinter;
                this.ucAdminPrinter.Button2Clicked += InfrastructureObjectRemovePrinter;
                // The context-menu remove item of the infrastructure view is wired to
                // PSViewDeletePrinter, not to InfrastructureObjectRemovePrinter.
                tsmAISRemovePrinter.Click += PSViewDeletePrinter;

                // Each admin tree uses its node-change handler for both selection and tree entry.
                this.AdminPrintserverControl.NodeSelected += this.AdminPrintserverNodeChanged;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
                this.AdminPrintserverControl.EnterTreeview += AdminPrintserverNodeChanged;

                this.PSViewPrintserverControl.NodeSelected += this.PSViewPrintserverNodeChanged;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
                this.PSViewPrintserverControl.EnterTreeview += PSViewPrintserverNodeChanged;

                this.AdminInfrastructureControl.NodeSelected += this.AdminInfrastructureNodeChanged;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
                this.AdminInfrastructureControl.EnterTreeview += AdminInfrastructureNodeChanged;

               // Each search box of the admin and print server workspaces has its own handler per
               // side.
               this.workspaceAdmin.SourceSearchStringChanged += this.AdminSourceSearchChanged;
               this.workspaceAdmin.TargetSearchStringChanged += this.AdminTargetSearchChanged;
               this.workspacePrintservers.SourceSearchStringChanged += this.PSViewSourceSearchChanged;
               this.workspacePrintservers.TargetSearchStringChanged += this.PSViewTargetSearchChanged;

               // ucAutoConnectFilter gets no FilterStatusChanged handler in this list.
               this.ucAdminFilter.FilterStatusChanged += this.AdminPrinterFilterChanged;
               this.ucPrintserverFilter.FilterStatusChanged += this.PrintserverPrinterFilterChanged;

               this.workspaceAdmin.SourceAreaCollapsed += this.AdminSourceAreaExpandedCollapsed;
               this.workspaceAdmin.SourceAreaExpanded += this.AdminSourceAreaExpandedCollapsed;
               this.workspaceAdmin.TargetAreaCollapsed += this.AdminTargetAreaExpandedCollapsed;
               this.workspaceAdmin.TargetAreaExpanded += this.AdminTargetAreaExpandedCollapsed;

               this.workspacePrintservers.SourceAreaCollapsed += this.PSViewSourceAreaExpandedCollapsed;
               this.workspacePrintservers.SourceAreaExpanded += this.PSViewSourceAreaExpandedCollapsed;
               this.workspacePrintservers.TargetAreaCollapsed += this.PSViewTargetAreaExpandedCollapsed;
               this.workspacePrintservers.TargetAreaExpanded += this.PSViewTargetAreaExpandedCollapsed;

               // registere Ereignis-Methode(n) der Registerseite Zugriffsschutz
               this.AdminPrintserverPrinterListControl.SelectionChanged += this.AdminPrinterListSelectionChanged;
               this.AutoConnectListTabs.SelectedTabChanged += this.AutoConnectTabChanged;
               // Each target tree of the auto-connect view has its own handler for both selection
               // and tree entry.
               this.AutoConnectComputersTree.NodeSelected += this.AutoConnectNodeChangedComputers;
               this.AutoConnectDepartmentsTree.NodeSelected += this.AutoConnectNodeChangedDepartments;
               this.AutoConnectUsersTree.NodeSelected += this.AutoConnectNodeChangedUsers;
                // Ereignis EnterTreeview hat die Aufgabe die Kontextmenüeinträge anzupassen:
               this.AutoConnectComputersTree.EnterTreeview += this.AutoConnectNodeChangedComputers;
               this.AutoConnectDepartmentsTree.EnterTreeview += this.AutoConnectNodeChangedDepartments;
               this.AutoConnectUsersTree.EnterTreeview += this.AutoConnectNodeChangedUsers;
               // The common table's selection change is routed to AutoConnectNodeChangedADGroups.
               this.AutoConnectCommonTable.SelectionChanged+=AutoConnectNodeChangedADGroups;

               // A selection change in the target user table goes to its own handler.
               this.AutoConnectTargetUserTable.SelectionChanged+=this.AutoConnectNodeChangedUserTable;

               // The access-control workspace follows the same area and search wiring as the user,
               // admin and print server workspaces.
               this.workspaceAccessControl.SourceAreaCollapsed += this.AutoConnectViewSourceAreaExpandedCollapsed;
               this.workspaceAccessControl.SourceAreaExpanded += this.AutoConnectViewSourceAreaExpandedCollapsed;
               this.workspaceAccessControl.TargetAreaCollapsed += this.AutoConnectViewTargetAreaExpandedCollapsed;
               this.workspaceAccessControl.TargetAreaExpanded += this.AutoConnectViewTargetAreaExpandedCollapsed;
               this.workspaceAccessControl.SourceSearchStringChanged += this.AutoConnectSearchChangedSource;
               this.workspaceAccessControl.TargetSearchStringChanged += this.AutoConnectSearchChangedTarget;

               // setze Eigenschaften des Log-Views
                this._LogView.Dock = DockStyle.Fill;
               // The log view takes its change-log texts and UI texts from the API's resources and
               // is initialized with the current thread's UI culture. The InitUILayout loop later
               // replaces its UIResources with the form's own.
               this._LogView.ChangeLogResources = StaticFunctions.Access2API.Resources.ChangeLogStrings;
                this._LogView.UIResources = StaticFunctions.Access2API.Resources.WinUIStrings;
                this._LogView.Initialize(Thread.CurrentThread.CurrentUICulture);
                // The log view is docked to fill before it is added to panP2Control, so it takes
                // the panel's whole area.
                this.panP2Control.Controls.Add(this._LogView);

                // setze die ursprlgl. Schaltflächen des Menübandes
                if (StaticFunctions.IsUserAdmin)
                {
                    // Administrators start on the Printserver tab. Other users start on Meine
                    // Drucker and have their log shown at once.
                    this.tabRibbon.SelectedTab = this.tabPrintserver;
                }
                else
                {
                    this.tabRibbon.SelectedTab = this.tabMeineDrucker;
                    ShowLogs4Users();
                }

                // The workspace is switched before SetUI4CurrentUser changes the tab pages; for
                // non-admins SetUI4CurrentUser selects Meine Drucker again and switches once more.
                SelectWorkspace();

                this.SetUI4CurrentUser();

                // The print server source area's expand/collapse handler is called with null
                // arguments as the last step of setup.
                this.ExpandCollapsePSSourceArea(null, null);
            }
            catch (Exception ex)
            {
                // An exception here stops the remaining steps, so any handlers after the failing
                // line stay unsubscribed. The error is only logged.
                StaticFunctions.LogError(ex);
            }

        }

        /// <summary>
        /// Runs the full setup first and then the culture-dependent layout, so the resource keys
        /// set in Initialize exist before texts are applied.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            Initialize();
            this.InitUILayout(currentCulture);
        }

        /// <summary>
        /// Stores the culture, shares one CommonResources instance and then gives each ribbon
        /// control, workspace and the log view the form's UI resources before calling its
        /// InitUILayout with the same culture.
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {
            // _currentCulture keeps the culture of the last layout call.
            _currentCulture = currentCulture;
            // The chained assignment runs right to left, so the four filters and workspaceDatei
            // all end up with the form's one CommonResources value.
            ucUserPrinterFilter.CommonResources = ucAdminFilter.CommonResources = ucPrintserverFilter.CommonResources = ucAutoConnectFilter.CommonResources = workspaceDatei.CommonResources = CommonResources;

            // the ribbon controls, workspaces and the log view take their texts from the form's
            // resources in the given culture, the filters and the file view also from the common ones
            foreach (IWinUIControl control in new IWinUIControl[] {
                ucFileActions, ucCloseProgram,
                ucFavoriteList, ucPrinter, ucUserPrinterFilter, ucUserProperties, ucUserSourceShowHide,
                ucInfrastructure, ucAdminPrinter, ucAdminFilter, ucAdminProperties, ucAdminSourceShowHide,
                ucPrintserverActions, ucPrintserverPrinter, ucPrintserverFilter, ucPrintserverHideShow, ucPrintserverProperties,
                ucListContainers, ucAutoConnectListActions, ucAutoConnectActions, ucAutoConnectFilter, ucAutoConnectHideShow, ucAutoConnectProperties,
                workspaceDatei, workspaceUser, workspaceAdmin, workspacePrintservers, workspaceAccessControl, workspaceHelp, _LogView })
            {
                // UIResources is assigned before InitUILayout on each control, so the layout call
                // sees the form's current resources and not the ones set earlier in Initialize.
                control.UIResources = UIResources;
                control.InitUILayout(currentCulture);
            }
        }

        /// <summary>
        /// Stores the flag in _IsOnline, passes it to five workspaces (workspaceHelp is not told)
        /// and swaps each list's context menu. Calling it again with the other value swaps every
        /// menu back.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            _IsOnline = IsOnline;

            // The workspaces are told the new state before the context menus are changed.
            this.workspaceDatei.SetOnlineState(IsOnline);
            this.workspaceUser.SetOnlineState(IsOnline);
            this.workspaceAdmin.SetOnlineState(IsOnline);
            this.workspacePrintservers.SetOnlineState(IsOnline);
            this.workspaceAccessControl.SetOnlineState(IsOnline);

            // online each view offers its own context menu, offline only the way back online
            UserPrivateListControl.ContextMenuStrip = IsOnline ? cmsUserFavoriteList : cmsOffline;
            // Private and public favourite lists share cmsUserFavoriteList, and both
            // infrastructure views on the user page share cmsUserInf.
            UserPublicListControl.ContextMenuStrip = IsOnline ? cmsUserFavoriteList : cmsOffline;
            UserListPrinterControl.ContextMenuStrip = IsOnline ? cmsUserFavoriteListPrinter : cmsOffline;
            UserInfrastructureControl.ContextMenuStrip = IsOnline ? cmsUserInf : cmsOffline;
            UserInfrastructurePrinterControl.ContextMenuStrip = IsOnline ? cmsUserInf : cmsOffline;

            // A tree and its printer list share one menu; the print server list controls get
            // cmsDefaultX.
            AdminInfrastructureControl.ContextMenuStrip = IsOnline ? cmsAdminInfTree : cmsOffline;
            AdminInfrastructurePrinterListControl.ContextMenuStrip = IsOnline ? cmsAdminInfTree : cmsOffline;
            AdminPrintserverControl.ContextMenuStrip = IsOnline ? cmsInfPSTree : cmsOffline;
            AdminPrintserverPrinterListControl.ContextMenuStrip = IsOnline ? cmsInfPSTree : cmsOffline;
            AdminPrintserverListControl.ContextMenuStrip = IsOnline ? cmsDefaultX : cmsOffline;

            // The print server tree and its printer list share cmsPSTree, while its print server
            // list again gets cmsDefaultX.
            PSViewPrintserverControl.ContextMenuStrip = IsOnline ? cmsPSTree : cmsOffline;
            PSViewPrintserverPrinterListControl.ContextMenuStrip = IsOnline ? cmsPSTree : cmsOffline;
            PSViewPrintserverListControl.ContextMenuStrip = IsOnline ? cmsDefaultX : cmsOffline;

            // The auto-connect source tree and source table share one menu, and the three target
            // trees and the target printer table share another.
            AutoConnectListTree.ContextMenuStrip = IsOnline ? cmsAutoConnectSourceTree : cmsOffline;
            AutoConnectSourcePrinterTable.ContextMenuStrip = IsOnline ? cmsAutoConnectSourceTree : cmsOffline;
            AutoConnectDepartmentsTree.ContextMenuStrip = IsOnline ? cmsAutoConnectTargetTree : cmsOffline;
            AutoConnectComputersTree.ContextMenuStrip = IsOnline ? cmsAutoConnectTargetTree : cmsOffline;
            AutoConnectUsersTree.ContextMenuStrip = IsOnline ? cmsAutoConnectTargetTree : cmsOffline;
            AutoConnectTargetPrinterTable.ContextMenuStrip = IsOnline ? cmsAutoConnectTargetTree : cmsOffline;
            // The common table gets cmsDefaultX and the target user table has its own menu.
            AutoConnectCommonTable.ContextMenuStrip = IsOnline ? cmsDefaultX : cmsOffline;
            AutoConnectTargetUserTable.ContextMenuStrip = IsOnline ? cmsAutoConnectUserList : cmsOffline;

            // The log view switches between cmsDefault and cmsOffline like the other controls.
            _LogView.ContextMenuStrip = IsOnline ? cmsDefault : cmsOffline;
        }

        #endregion

    }

}
