using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace JalteRix.LMP.UI.Win
{
    internal partial class MainForm : Form, Interfaces.IWinUIControl
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so the log view exists even before
        /// InitializeComponent, and LogViewControl never returns null.
        /// </summary>
        private UIControls.ASLogView _LogView = new UIControls.ASLogView();

        //Properties for MainForm

        /// <summary>
        /// provides the Printserver list in the Admin workspace
        /// </summary>
        internal UIControls.ASViewPrintserverTable AdminPrintserverListControl
        { get { return workspaceAdmin.PrintserverList; } }

        /// <summary>
        /// provides Printserver list in the Printservers workspace
        /// </summary>
        internal UIControls.ASViewPrintserverTable PSViewPrintserverListControl
        { get { return workspacePrintservers.PrintserverList; } }

        /// <summary>
        /// provides Printer list pertaining to the selected Printserver list object in the Admin workspace
        /// </summary>
        internal UIControls.ASViewPrinterTable AdminPrintserverPrinterListControl
        { get { return workspaceAdmin.SourcePrinterList; } }

        /// <summary>
        /// provides Printer list pertaining to the selected Printserver list object in the Printservers workspace
        /// </summary>
        internal UIControls.ASViewPrinterTable PSViewPrintserverPrinterListControl
        { get { return workspacePrintservers.TargetPrinterList; } }

        /// <summary>
        /// provides Printer list in the Admin workspace
        /// </summary>
        internal UIControls.ASViewPrinterTable AdminInfrastructurePrinterListControl
        { get { return workspaceAdmin.TargetPrinterList; } }




        /// <summary>
        /// Get the Admin workspace control
        /// </summary>
        internal UIControls.ASWorkspaceTreesX AdminWorkspace
        { get { return this.workspaceAdmin; } }


        /// <summary>
        /// provides the Printservers objects in a treeview in the Printservers workspace
        /// </summary>
        internal UIControls.ASViewTree PSViewPrintserverControl
        { get { return workspacePrintservers.TargetTreeview; } }

        /// <summary>
        /// provides the Site and Departments objects in a treeview in the User workspace
        /// </summary>
        internal UIControls.ASViewTree UserInfrastructureControl
        { get { return workspaceUser.SourceTreeview; } }

        /// <summary>
        /// provides the tabstrip pages of the lists in the User workspace
        /// </summary>
        internal UIControls.TreeViewsOn2Tabs UserLists
        { get { return workspaceUser.TargetCtrl; } }

        /// <summary>
        /// provides the tabstrip pages of the lists in the Access Control workspace
        /// </summary>
        internal UIControls.TreeViewsOn3Tabs AutoConnectListTabs
        { get { return workspaceAccessControl.TargetCtrl; } }



        /// <summary>
        /// provides the own list tree in the User workspace
        /// </summary>
        internal UIControls.ASViewTree UserPrivateListControl
        { get { return workspaceUser.TargetCtrl.TargetTreeviewOne; } }

        /// <summary>
        /// provides the public list tree in tthe User workspace
        /// </summary>
        internal UIControls.ASViewTree UserPublicListControl
        { get { return workspaceUser.TargetCtrl.TargetTreeviewTwo; } }

        /// <summary>
        /// provides the printer list pertaining to the selected list object in the User workspace
        /// </summary>
        internal UIControls.ASViewPrinterTable UserListPrinterControl
        { get { return workspaceUser.TargetPrinterList; } }

        /// <summary>
        /// provides the Properties View for the selected printer obect in the User workspace
        /// </summary>
        internal UIControls.ASPrinterProperties UserListPrinterProperties
        { get { return workspaceUser.TargetPrinterProperties; } }



        /// <summary>
        /// provides the printer list pertaining to the selected Site/Department object in the User workspace
        /// </summary>
        internal UIControls.ASViewPrinterTable UserInfrastructurePrinterControl
        { get { return workspaceUser.SourcePrinterList; } }

        /// <summary>
        /// provides the Properties View for the selected printer obect in the User workspace
        /// </summary>
        internal UIControls.ASPrinterProperties UserInfrastructurePrinterProperties
        { get { return workspaceUser.SourcePrinterProperties; } }


        /// <summary>
        /// provides the complete User workspace control
        /// </summary>
        internal UIControls.ASWorkspaceTarget2Tabs UserWorkspace
        { get { return this.workspaceUser; } }


        /// <summary>
        /// provides the complete file workspace control
        /// </summary>
        internal UIControls.ASWorkspaceFileView FileWorkspace
        { get { return this.workspaceDatei; } }


        /// <summary>
        /// provides the complete printserver workspace control
        /// </summary>
        internal UIControls.ASWorkspacePrintservers PrintserverWorkspace
        { get { return this.workspacePrintservers; } }

        /// <summary>
        /// provides the complete AutoConnect workspace control
        /// </summary>
        internal UIControls.ASWorkspaceAccessControl AutoConnectWorkspace
        { get { return this.workspaceAccessControl; } }



        /// <summary>
        /// provides the LogMessageList control
        /// </summary>
        internal UIControls.IDisplayChangeLog LogViewControl
        { get { return _LogView; } }



        /// <summary>
        /// provides the Department objects in a treeview in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASViewTree AutoConnectDepartmentsTree
        { get { return workspaceAccessControl.TargetCtrl.TargetTreeviewOne; } }

        /// <summary>
        /// provides the Computer objects in a treeview in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASViewTree AutoConnectComputersTree
        { get { return workspaceAccessControl.TargetCtrl.TargetTreeviewTwo; } }

        /// <summary>
        /// provides the User objects in a treeview in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASViewTree AutoConnectUsersTree
        { get { return workspaceAccessControl.TargetCtrl.TargetTreeviewThree; } }

        /// <summary>
        /// provides the Department and Configuration objects in a treeview in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASViewTree AutoConnectListTree
        { get { return workspaceAccessControl.SourceTreeview; } }

        /// <summary>
        /// provides the file target list, e.g. printer settings, in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASWorkspaceTable AutoConnectCommonTable
        { get { return workspaceAccessControl.TargetCommonTable; } }



        /// <summary>
        /// provides the printer list in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASViewPrinterTable AutoConnectTargetPrinterTable
        { get { return workspaceAccessControl.TargetPrinterList; } }

        /// <summary>
        /// provides the printer list in the AutoConnect profiles workspace
        /// </summary>
        private UIControls.ASViewPrinterTable AutoConnectSourcePrinterTable
        { get { return workspaceAccessControl.SourcePrinterList; } }

        /// <summary>
        /// provides the Printproperties for the selected printer in the AutoConnect profiles workspace
        /// </summary>
        internal UIControls.ASPrinterProperties AutoConnectTargetPrinterProperties
        { get { return workspaceAccessControl.TargetPrinterProperties; } }

        /// <summary>
        /// provides the Printproperties for the selected printer in the AutoConnect profiles workspace
        /// </summary>
        private UIControls.ASPrinterProperties AutoConnectSourcePrinterProperties
        { get { return workspaceAccessControl.SourcePrinterProperties; } }

        /// <summary>
        /// provides the user list in the AutoConnect profiles workspace
        /// </summary>
        private UIControls.ASViewUserTable AutoConnectTargetUserTable
        { get { return workspaceAccessControl.ProgramUserList; } }


        /// <summary>
        /// sets/gets the visibility of the tspMain ToolStrip control
        /// </summary>
        internal bool MiniToolbarVisible
        {
            // Control.Visible reads false while the form itself is hidden, even after it was set
            // to true. The getter reflects what is on screen, not the last value set.
            get { return tspMain.Visible; }
            set { tspMain.Visible = value; }
        }


        public MainForm()
        {
            // Every workspace property above reads a designer field created here. None of them is
            // usable before this call returns.
            InitializeComponent();

            // This must follow InitializeComponent, which creates splitMainForm; reading it
            // earlier would throw a NullReferenceException. It keeps the splitter distance the
            // designer set as the starting value of _logPanelHistorySize.
            _logPanelHistorySize = splitMainForm.SplitterDistance;
        }

        /// <summary>
        /// The parameter hides the Form.RightToLeft property, so RightToLeft in this body is the
        /// bool argument, not the form's layout setting. Only the User and Admin workspaces switch
        /// their assign mode; the Printservers, AutoConnect and file workspaces are left unchanged.
        /// </summary>
        internal void ArrangeTargetArea(bool RightToLeft)
        {
            workspaceUser.SetAssignMode(RightToLeft);
            workspaceAdmin.SetAssignMode(RightToLeft);
        }

        /// <summary>
        /// Each call subscribes every handler again, so this must run only once per form instance.
        /// A second call would make every menu click run its handler twice. Many menu items share
        /// one handler here, so a handler that needs to know its menu has to work it out from
        /// sender.
        /// </summary>
        private void InitializeContextMenuEvents()
        {
            //  'Online/Offline' 
            this.tsmOnline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            // Go online and go offline share one handler: the state changes to the other one.
            this.tsmOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);

            this.tsmACGLOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmACULOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmACSTOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmACTTOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);

            this.tsmDefXOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmUIPGoOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmUFLGoOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmUFPGoOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            // tsmPSGoOnline sits among the offline entries and uses the same handler.
            this.tsmPSGoOnline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);

            this.tsmAISGoOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);
            this.tsmIPTGoOffline.Click += new System.EventHandler(this.ChangeOnlineStatus_Click);



            //  'Save'
            this.tsmSave.Click += new System.EventHandler(this.SaveData_Click);

            // All Save items share SaveData_Click, so anything specific to one menu has to come
            // from sender.
            this.tsmACGLSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmACULSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmACSTSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmACTTSave.Click += new System.EventHandler(this.SaveData_Click);

            this.tsmDefXSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmUIPSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmUFLSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmUFPSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmPSSave.Click += new System.EventHandler(this.SaveData_Click);

            this.tsmAISSave.Click += new System.EventHandler(this.SaveData_Click);
            this.tsmIPTSave.Click += new System.EventHandler(this.SaveData_Click);


            //  'Refresh'
            this.tsmRefresh.Click += new System.EventHandler(this.RefreshData_Click);

            // All Refresh items share RefreshData_Click in the same way as Save.
            this.tsmACGLRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmACULRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmACSTRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmACTTRefresh.Click += new System.EventHandler(this.RefreshData_Click);

            this.tsmDefXRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmUIPRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmUFLRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmUFPRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmPSRefresh.Click += new System.EventHandler(this.RefreshData_Click);

            this.tsmAISRefresh.Click += new System.EventHandler(this.RefreshData_Click);
            this.tsmIPTRefresh.Click += new System.EventHandler(this.RefreshData_Click);


            //------------------------------------------
            //------------------------------------------
            //  Properties

            this.tsmDefXProps.Click += new System.EventHandler(this.btnAdminProperties_Click);
            // The properties items use three handlers. tsmDefXProps, tsmPSProps, tsmAISProps and
            // tsmIPTProps go to btnAdminProperties_Click. The UFL, UFP and UIP items go to
            // ShowProperties_Click, and the ACxx items go to AutoConnectProperties_Click. A new
            // menu's properties item needs the handler of its own group.
            this.tsmUFLProperties.Click += new System.EventHandler(this.ShowProperties_Click);
            this.tsmUFPProperties.Click += new System.EventHandler(this.ShowProperties_Click);
            this.tsmUIPProperties.Click += new System.EventHandler(this.ShowProperties_Click);

            this.tsmPSProps.Click += new System.EventHandler(this.btnAdminProperties_Click);
            this.tsmACGLProps.Click += new System.EventHandler(this.AutoConnectProperties_Click);
            this.tsmACULProps.Click += new System.EventHandler(this.AutoConnectProperties_Click);
            this.tsmACSTProps.Click += new System.EventHandler(this.AutoConnectProperties_Click);
            this.tsmACTTProps.Click += new System.EventHandler(this.AutoConnectProperties_Click);

            this.tsmAISProps.Click += new System.EventHandler(this.btnAdminProperties_Click);

            this.tsmIPTProps.Click += new System.EventHandler(this.btnAdminProperties_Click);



            //------------------------------------------
            //------------------------------------------

            this.tsmUFLNewList.Click += new System.EventHandler(this.FavoriteListNew);
            this.tsmUFLRenameList.Click += new System.EventHandler(this.FavoriteListRename);
            this.tsmUFLRemoveList.Click += new System.EventHandler(this.FavoriteListDelete);


            //------------------------------------------
            //------------------------------------------

            this.tsmUFLExecuteList.Click += new System.EventHandler(this.FavoriteListApply);
            // Applying a list is offered from both the list menu and the printer menu, and both go
            // to the same handler.
            this.tsmUFPExecuteList.Click += new System.EventHandler(this.FavoriteListApply);

            this.tsmUFLPrintTestpage.Click += new System.EventHandler(this.PrintTestpage);
            this.tsmUFLOpenPrinterQueue.Click += new System.EventHandler(this.OpenPrinterQueue);

            this.tsmUFLRemovePrinter.Click += new System.EventHandler(this.FavoriteListDeletePrinter);
            // Removing a printer from a favourite list is reachable from both UFL and UFP menus,
            // and both use one handler.
            this.tsmUFPRemovePrinter.Click += new System.EventHandler(this.FavoriteListDeletePrinter);

            this.tsmUFLSetDefaultPrinter.Click += new System.EventHandler(this.FavoriteListSetDefaultPrinter);
            // Setting the default printer is likewise shared by the UFL and UFP menus.
            this.tsmUFPSetDefaultPrinter.Click += new System.EventHandler(this.FavoriteListSetDefaultPrinter);

            this.tsmUIPAssignPrinter.Click += new System.EventHandler(this.FavoriteListAssignPrinter);
            // The two assign items take different paths. The UIP item assigns to a favourite list,
            // while the IPT item assigns to an infrastructure object.
            this.tsmIPTAssignPrinter.Click += new System.EventHandler(this.InfrastructureObjectAssignPrinter);


            //------------------------------------------
            //------------------------------------------
            this.tsmPSReadPS.Click += new System.EventHandler(this.PrintserverRead);
            // Read, new, edit and remove for print servers each have their own handler.
            this.tsmPSNewPS.Click += new System.EventHandler(this.PrintserverNew);
            this.tsmPSEditPS.Click += new System.EventHandler(this.PrintserverEdit);
            this.tsmPSRemovePS.Click += new System.EventHandler(this.PrintserverDelete);

            this.tsmPSReadPrinterPermissions.Click += new System.EventHandler(this.ReadPrinterPermissions);
            this.tsmPSPrintTestPage.Click += new System.EventHandler(this.PrintserverPrintTestpage);
            // Removing a printer from the print server menu uses PrinterDelete, not the
            // favourite-list delete handler.
            this.tsmPSRemovePrinter.Click += new System.EventHandler(this.PrinterDelete);

            // Assigning a list is on the ACST menu while removing one is on the ACTT menu, so the
            // two actions come from different trees.
            this.tsmACSTAssignList.Click += new System.EventHandler(this.AutoConnectListAdd);
            this.tsmACTTRemoveList.Click += new System.EventHandler(this.AutoConnectListRemove);

            //------------------------------------------
            //------------------------------------------
            this.tsmACTTNewItem.Click += new System.EventHandler(this.AutoConnectItemAdd);
            this.tsmACTTEditItem.Click += new System.EventHandler(this.AutoConnectItemEdit);
            this.tsmACTTRemoveItem.Click += new System.EventHandler(this.AutoConnectItemDelete);
            //------------------------------------------
            this.tsmACTTAddGroup.Click += new System.EventHandler(this.DepartmentAddADGroup);
            //------------------------------------------
            this.tsmACTTAssignAccount.Click += new System.EventHandler(this.ProgramUserAssignInstallAccount);
            this.tsmACTTSetSettings.Click += new System.EventHandler(this.ProgramUserAssignTheSettings);
            //------------------------------------------

            this.tsmACGLRemoveGroup.Click += new System.EventHandler(this.DepartmentDeleteADGroup);

            // The ACUL menu reuses the same install-account and settings handlers as the ACTT menu
            // above. A change to either handler affects both menus.
            this.tsmACULAssignAccount.Click += new System.EventHandler(this.ProgramUserAssignInstallAccount);
            this.tsmACULSetSettings.Click += new System.EventHandler(this.ProgramUserAssignTheSettings);
            //------------------------------------------
        }
    }
}
