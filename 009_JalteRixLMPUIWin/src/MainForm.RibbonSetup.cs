/*
 * Sets up the main window's context-menu icons and ribbon groups, and gives other code internal
 * entry points for switching tabs, views, the caption and button images.
 * InitializeContextMenuImages fills the shared image list imgMain with 16-pixel icons keyed by
 * LMPImages names, then gives each context menu item its picture by looking up that key.
 * InitializeRibbons sets each ribbon group's resource keys, 32-pixel images, labels and enabled
 * states. InitializeRibbonEvents then connects the groups' click and filter events to handlers on
 * the form. The remaining methods act on tabRibbon, workspaceDatei, the main split container and
 * the window text, and read admin status and settings from StaticFunctions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;

namespace JalteRix.LMP.UI.Win
{
    /// <summary>
    /// Main program window.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    /// <seealso cref="IWinUIControl" />
    internal partial class MainForm : Form, IWinUIControl
    {
        #region Init Main Form UI-Control

        /// <summary>
        /// Rebuilds imgMain and then hands its entries to the menu items, so every Add must come
        /// before the lookups further down; moving an assignment above its Add would leave that
        /// item without a picture.
        /// </summary>
        private void InitializeContextMenuImages()
        {
            // Clearing first makes a repeated call rebuild the list instead of appending a second
            // set of keyed entries to the existing ones.
            imgMain.Images.Clear();
            // Each entry's key is the enum member's ToString text, for example
            // LMPImages.SaveDefault gives the key "SaveDefault", and the lookups below use the
            // same ToString text; every icon here is fetched at 16 pixels, the size used for menu
            // items.
            imgMain.Images.Add(LMPImages.AccessAccountDefault.ToString(), CommonFunctions.GetImage(LMPImages.AccessAccountDefault, 16));
            imgMain.Images.Add(LMPImages.PrinterPage.ToString(), CommonFunctions.GetImage(LMPImages.PrinterPage, 16));
            imgMain.Images.Add(LMPImages.InfrastructureAdd.ToString(), CommonFunctions.GetImage(LMPImages.InfrastructureAdd, 16));
            imgMain.Images.Add(LMPImages.InfrastructureDelete.ToString(), CommonFunctions.GetImage(LMPImages.InfrastructureDelete, 16));
            imgMain.Images.Add(LMPImages.InfrastructureEdit.ToString(), CommonFunctions.GetImage(LMPImages.InfrastructureEdit, 16));
            imgMain.Images.Add(LMPImages.ListAction.ToString(), CommonFunctions.GetImage(LMPImages.ListAction, 16));

            imgMain.Images.Add(LMPImages.ListDefault.ToString(), CommonFunctions.GetImage(LMPImages.ListDefault, 16));
            imgMain.Images.Add(LMPImages.ListDelete.ToString(), CommonFunctions.GetImage(LMPImages.ListDelete, 16));
            imgMain.Images.Add(LMPImages.ListEdit.ToString(), CommonFunctions.GetImage(LMPImages.ListEdit, 16));

            imgMain.Images.Add(LMPImages.InfrastructureAdd.ToString(), CommonFunctions.GetImage(LMPImages.InfrastructureAdd, 16));
            imgMain.Images.Add(LMPImages.InfrastructureDelete.ToString(), CommonFunctions.GetImage(LMPImages.InfrastructureDelete, 16));
            imgMain.Images.Add(LMPImages.InfrastructureEdit.ToString(), CommonFunctions.GetImage(LMPImages.InfrastructureEdit, 16));

            imgMain.Images.Add(LMPImages.OnlineDefault.ToString(), CommonFunctions.GetImage(LMPImages.OnlineDefault, 16));
            imgMain.Images.Add(LMPImages.OnlineRed.ToString(), CommonFunctions.GetImage(LMPImages.OnlineRed, 16));
            imgMain.Images.Add(LMPImages.OUAdd.ToString(), CommonFunctions.GetImage(LMPImages.OUAdd, 16));
            imgMain.Images.Add(LMPImages.OUEdit.ToString(), CommonFunctions.GetImage(LMPImages.OUEdit, 16));
            imgMain.Images.Add(LMPImages.OUDelete.ToString(), CommonFunctions.GetImage(LMPImages.OUDelete, 16));

            imgMain.Images.Add(LMPImages.PrinterActive.ToString(), CommonFunctions.GetImage(LMPImages.PrinterActive, 16));
            imgMain.Images.Add(LMPImages.AccessAccountUsers.ToString(), CommonFunctions.GetImage(LMPImages.AccessAccountUsers, 16));
            imgMain.Images.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
            imgMain.Images.Add(LMPImages.PrinterDelete.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDelete, 16));
            imgMain.Images.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));

            imgMain.Images.Add(LMPImages.PrintserverAction.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverAction, 16));
            imgMain.Images.Add(LMPImages.PrintserverAdd.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverAdd, 16));
            imgMain.Images.Add(LMPImages.PrintserverDelete.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverDelete, 16));
            imgMain.Images.Add(LMPImages.PrintserverEdit.ToString(), CommonFunctions.GetImage(LMPImages.PrintserverEdit, 16));
            imgMain.Images.Add(LMPImages.FileDefault.ToString(), CommonFunctions.GetImage(LMPImages.FileDefault, 16));
            imgMain.Images.Add(LMPImages.Filter.ToString(), CommonFunctions.GetImage(LMPImages.Filter, 16));
            imgMain.Images.Add(LMPImages.ProgramUsersDefault.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDefault, 16));
            imgMain.Images.Add(LMPImages.ProgramUsersAdd.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersAdd, 16));
            imgMain.Images.Add(LMPImages.ProgramUsersDelete.ToString(), CommonFunctions.GetImage(LMPImages.ProgramUsersDelete, 16));
            imgMain.Images.Add(LMPImages.Settings.ToString(), CommonFunctions.GetImage(LMPImages.Settings, 16));

            imgMain.Images.Add(LMPImages.PropertiesDefault.ToString(), CommonFunctions.GetImage(LMPImages.PropertiesDefault, 16));
            imgMain.Images.Add(LMPImages.RefreshDefault.ToString(), CommonFunctions.GetImage(LMPImages.RefreshDefault, 16));
            imgMain.Images.Add(LMPImages.SaveDefault.ToString(), CommonFunctions.GetImage(LMPImages.SaveDefault, 16));
            imgMain.Images.Add(LMPImages.PrinterAction.ToString(), CommonFunctions.GetImage(LMPImages.PrinterAction, 16));

            // Items are assigned by string key through the ImageList key indexer, which returns
            // null for a key that was never added, so a missing Add above shows up as an item with
            // no image rather than an exception.
            tsmAISGoOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmAISRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmAISNewObject.Image = imgMain.Images[LMPImages.InfrastructureAdd.ToString()];
            tsmAISEditObject.Image = imgMain.Images[LMPImages.InfrastructureEdit.ToString()];
            tsmAISRemoveObject.Image = imgMain.Images[LMPImages.InfrastructureDelete.ToString()];
            tsmAISSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmAISRemovePrinter.Image = imgMain.Images[LMPImages.PrinterDelete.ToString()];
            tsmAISProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];

            // The plain refresh, save and offline items reuse the same keys as the other menus, so
            // one image object from imgMain serves many items.
            tsmRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];

            tsmDefXOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmDefXRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmDefXSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmDefXProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];

            // tsmOnline is the only item in this method that gets OnlineDefault; every other
            // online or offline item, including tsmPSGoOnline, is given OnlineRed.
            tsmOnline.Image = imgMain.Images[LMPImages.OnlineDefault.ToString()];

            // The tsmPS items take the four printserver icons for read, new, edit and remove, the
            // user-accounts icon for reading printer permissions and the printer-page icon for the
            // test page.
            tsmPSGoOnline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmPSRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmPSSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmPSReadPS.Image = imgMain.Images[LMPImages.PrintserverAction.ToString()];
            tsmPSNewPS.Image = imgMain.Images[LMPImages.PrintserverAdd.ToString()];
            tsmPSEditPS.Image = imgMain.Images[LMPImages.PrintserverEdit.ToString()];
            tsmPSRemovePS.Image = imgMain.Images[LMPImages.PrintserverDelete.ToString()];
            tsmPSReadPrinterPermissions.Image = imgMain.Images[LMPImages.AccessAccountUsers.ToString()];
            tsmPSPrintTestPage.Image = imgMain.Images[LMPImages.PrinterPage.ToString()];
            tsmPSRemovePrinter.Image = imgMain.Images[LMPImages.PrinterDelete.ToString()];
            tsmPSProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];

            // The tsmUFL and tsmUFP menus share the list-action, active-printer, printer-delete
            // and properties icons; only tsmUFL also gets the list new, rename and remove icons
            // and the queue and test-page icons.
            tsmUFLGoOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmUFLRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmUFLSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmUFLExecuteList.Image = imgMain.Images[LMPImages.ListAction.ToString()];
            tsmUFLNewList.Image = imgMain.Images[LMPImages.ListDefault.ToString()];
            tsmUFLRenameList.Image = imgMain.Images[LMPImages.ListEdit.ToString()];
            tsmUFLRemoveList.Image = imgMain.Images[LMPImages.ListDelete.ToString()];
            tsmUFLSetDefaultPrinter.Image = imgMain.Images[LMPImages.PrinterActive.ToString()];
            tsmUFLOpenPrinterQueue.Image = imgMain.Images[LMPImages.PrinterAction.ToString()];
            tsmUFLPrintTestpage.Image = imgMain.Images[LMPImages.PrinterPage.ToString()];
            tsmUFLRemovePrinter.Image = imgMain.Images[LMPImages.PrinterDelete.ToString()];
            tsmUFLProperties.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];

            tsmUFPGoOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmUFPRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmUFPSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmUFPExecuteList.Image = imgMain.Images[LMPImages.ListAction.ToString()];
            tsmUFPSetDefaultPrinter.Image = imgMain.Images[LMPImages.PrinterActive.ToString()];
            tsmUFPRemovePrinter.Image = imgMain.Images[LMPImages.PrinterDelete.ToString()];
            tsmUFPProperties.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];

            tsmUIPGoOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmUIPRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmUIPSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
            tsmUIPAssignPrinter.Image = imgMain.Images[LMPImages.PrinterDefault.ToString()];
            tsmUIPProperties.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];

            tsmIPTAssignPrinter.Image = imgMain.Images[LMPImages.PrinterDefault.ToString()];
            tsmIPTGoOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmIPTProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];
            tsmIPTRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmIPTSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];

            tsmACSTAssignList.Image = imgMain.Images[LMPImages.ListDefault.ToString()];
            tsmACSTOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmACSTProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];
            tsmACSTRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmACSTSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];

            // The tsmACTT menu mixes the OU add, edit and delete icons with the list-delete,
            // group-add, access-account and settings icons, matching the images the auto-connect
            // ribbon groups get in InitializeRibbons.
            tsmACTTNewItem.Image = imgMain.Images[LMPImages.OUAdd.ToString()];
            tsmACTTEditItem.Image = imgMain.Images[LMPImages.OUEdit.ToString()];
            tsmACTTRemoveItem.Image = imgMain.Images[LMPImages.OUDelete.ToString()];
            tsmACTTRemoveList.Image = imgMain.Images[LMPImages.ListDelete.ToString()];
            tsmACTTAddGroup.Image = imgMain.Images[LMPImages.ProgramUsersAdd.ToString()];
            tsmACTTAssignAccount.Image = imgMain.Images[LMPImages.AccessAccountDefault.ToString()];
            tsmACTTSetSettings.Image = imgMain.Images[LMPImages.Settings.ToString()];
            tsmACTTOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmACTTProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];
            tsmACTTRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmACTTSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];

            tsmACGLRemoveGroup.Image = imgMain.Images[LMPImages.ProgramUsersDelete.ToString()];
            tsmACGLOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmACGLProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];
            tsmACGLRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmACGLSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];

            tsmACULAssignAccount.Image = imgMain.Images[LMPImages.AccessAccountDefault.ToString()];
            tsmACULSetSettings.Image = imgMain.Images[LMPImages.Settings.ToString()];
            tsmACULOffline.Image = imgMain.Images[LMPImages.OnlineRed.ToString()];
            tsmACULProps.Image = imgMain.Images[LMPImages.PropertiesDefault.ToString()];
            tsmACULRefresh.Image = imgMain.Images[LMPImages.RefreshDefault.ToString()];
            tsmACULSave.Image = imgMain.Images[LMPImages.SaveDefault.ToString()];
        }
        /// <summary>
        /// Configures the ribbon groups through paired ResKey and Image properties per button;
        /// unlike the menus, every ribbon image is fetched directly from CommonFunctions at 32
        /// pixels instead of being taken from imgMain.
        /// </summary>
        private void InitializeRibbons()
        {
            ucFileActions.Button1ResKey = "SaveButton";
            // The save tooltip is read from the "CtrlS" resource, while the refresh tooltip below
            // is the literal text "F9" and the reset button gets no tooltip in this method.
            ucFileActions.Button1Tooltip = UIResources.GetString("CtrlS");
            ucFileActions.Button1Image = CommonFunctions.GetImage(LMPImages.SaveDefault, 32);

            ucFileActions.Button2ResKey = "RefreshButton";
            ucFileActions.Button2Tooltip = "F9";
            ucFileActions.Button2Image = CommonFunctions.GetImage(LMPImages.RefreshDefault, 32);

            ucFileActions.Button3ResKey = "ResetButton";
            ucFileActions.Button3Image = CommonFunctions.GetImage(LMPImages.ResetView, 32);

            // The file-action and close-program groups get an empty LabelText, while the source
            // show/hide groups get a LabelResKey instead.
            ucFileActions.LabelText = string.Empty;

            ucCloseProgram.Button1ResKey = "CloseProgramButton";
            ucCloseProgram.Button1Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 32);
            ucCloseProgram.Button1Tooltip = UIResources.GetString("AltF4");
            ucCloseProgram.LabelText = string.Empty;

            ucUserSourceShowHide.Button1ResKey = "HideButton";
            ucUserSourceShowHide.Button1Image = CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
            ucUserSourceShowHide.LabelResKey = "Infrastructure";

            ucAdminSourceShowHide.Button1ResKey = "HideButton";
            ucAdminSourceShowHide.Button1Image = CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
            ucAdminSourceShowHide.LabelResKey = "Printserver";

            // Initialize is called on all five printserver groups before any of their properties
            // are set, and the auto-connect groups follow the same order below; the file-action,
            // close-program and two source show/hide groups are configured without an Initialize
            // call here.
            ucPrintserverActions.Initialize();
            ucPrintserverPrinter.Initialize();
            ucPrintserverFilter.Initialize();
            ucPrintserverHideShow.Initialize();
            ucPrintserverProperties.Initialize();

            ucPrintserverActions.Button1ResKey = "ReadButton";
            ucPrintserverActions.Button1Image = CommonFunctions.GetImage(LMPImages.PrintserverAction, 32);

            ucPrintserverActions.Button2ResKey = "NewButton";
            ucPrintserverActions.Button2Image = CommonFunctions.GetImage(LMPImages.PrintserverAdd, 32);

            ucPrintserverActions.Button3ResKey = "EditButton";
            ucPrintserverActions.Button3Image = CommonFunctions.GetImage(LMPImages.PrintserverEdit, 32);

            ucPrintserverActions.Button4ResKey = "RemoveButton";
            ucPrintserverActions.Button4Image = CommonFunctions.GetImage(LMPImages.PrintserverDelete, 32);
            ucPrintserverActions.LabelResKey = "Printserver";

            ucPrintserverPrinter.Button1ResKey = "ReadPermissionsButton";
            ucPrintserverPrinter.Button1Image = CommonFunctions.GetImage(LMPImages.AccessAccountUsers, 32);

            ucPrintserverPrinter.Button2ResKey = "RemoveButton";
            ucPrintserverPrinter.Button2Image = CommonFunctions.GetImage(LMPImages.PrinterDelete, 32);
            ucPrintserverPrinter.LabelResKey = "Printer";

            // The printserver filter only gets a target key and has its source option hidden with
            // HideShowSourceOption(false), whereas the auto-connect filter below gets both a
            // source and a target key.
            ucPrintserverFilter.TargetResKey = "Printserver";
            ucPrintserverFilter.HideShowSourceOption(false);
            ucPrintserverFilter.ButtonImage = CommonFunctions.GetImage(LMPImages.Filter, 32);

            ucPrintserverHideShow.Button1ResKey = "HideButton";
            ucPrintserverHideShow.Button1Image = CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
            // This hide/show group gets an empty LabelResKey, unlike the auto-connect hide/show
            // group, which is labelled "FavoriteLists".
            ucPrintserverHideShow.LabelResKey = string.Empty;

            ucPrintserverProperties.Button1ResKey = "Properties";
            ucPrintserverProperties.Button1Image = CommonFunctions.GetImage(LMPImages.PropertiesDefault, 32);
            ucPrintserverProperties.LabelText = string.Empty;

            ucListContainers.Initialize();
            ucAutoConnectListActions.Initialize();
            ucAutoConnectActions.Initialize();
            ucAutoConnectFilter.Initialize();
            ucAutoConnectHideShow.Initialize();
            ucAutoConnectProperties.Initialize();

            // The department group uses the OU add, edit and delete icons, the same ones given to
            // the tsmACTT item commands in the context menu.
            ucListContainers.Button1ResKey = "AddButton";
            ucListContainers.Button1Image = CommonFunctions.GetImage(LMPImages.OUAdd, 32);

            ucListContainers.Button2ResKey = "EditButton";
            ucListContainers.Button2Image = CommonFunctions.GetImage(LMPImages.OUEdit, 32);

            ucListContainers.Button3ResKey = "RemoveButton";
            ucListContainers.Button3Image = CommonFunctions.GetImage(LMPImages.OUDelete, 32);
            ucListContainers.LabelResKey = "Departments";

            ucAutoConnectListActions.Button1ResKey = "AssignButton";
            ucAutoConnectListActions.Button1Image = CommonFunctions.GetImage(LMPImages.ListDefault, 32);

            ucAutoConnectListActions.Button2ResKey = "RemoveButton";
            ucAutoConnectListActions.Button2Image = CommonFunctions.GetImage(LMPImages.ListDelete, 32);
            ucAutoConnectListActions.LabelResKey = "FavoriteLists";

            ucAutoConnectActions.Button1ResKey = "AddADGroup";
            ucAutoConnectActions.Button1Image = CommonFunctions.GetImage(LMPImages.ProgramUsersAdd, 32);

            ucAutoConnectActions.Button2ResKey = "DeleteADGroup";
            ucAutoConnectActions.Button2Image = CommonFunctions.GetImage(LMPImages.ProgramUsersDelete, 32);

            ucAutoConnectActions.Button3ResKey = "AssignAccessAccount";
            ucAutoConnectActions.Button3Image = CommonFunctions.GetImage(LMPImages.AccessAccountDefault, 32);
            // The access-account button starts disabled, as does the settings button below;
            // nothing in this file turns either of them back on.
            ucAutoConnectActions.Button3Enabled = false;

            ucAutoConnectActions.Button4ResKey = "SetProgramSettings";
            ucAutoConnectActions.Button4Image = CommonFunctions.GetImage(LMPImages.Settings, 32);
            ucAutoConnectActions.Button4Enabled = false;
            ucAutoConnectActions.LabelResKey = "Actions";

            // The source and target keys here are the resource keys "FavoriteLists" and
            // "AutoConnectObjects", the same key style the buttons use.
            ucAutoConnectFilter.SourceResKey = "FavoriteLists";
            ucAutoConnectFilter.TargetResKey = "AutoConnectObjects";
            ucAutoConnectFilter.ButtonImage = CommonFunctions.GetImage(LMPImages.Filter, 32);

            ucAutoConnectHideShow.Button1ResKey = "HideButton";
            ucAutoConnectHideShow.Button1Image = CommonFunctions.GetImage(LMPImages.ShowHideDefault, 32);
            ucAutoConnectHideShow.LabelResKey = "FavoriteLists";

            ucAutoConnectProperties.Button1ResKey = "Properties";
            ucAutoConnectProperties.Button1Image = CommonFunctions.GetImage(LMPImages.PropertiesDefault, 32);
            ucAutoConnectProperties.LabelText = string.Empty;
        }

        /// <summary>
        /// Handlers are attached with +=, so calling this method a second time would subscribe each
        /// handler again and every click would then run it twice.
        /// </summary>
        private void InitializeRibbonEvents()
        {
            // Only the printserver and auto-connect groups are wired here; the file-action,
            // close-program, source show/hide groups and the printserver filter receive no
            // handlers in this method.
            ucPrintserverActions.Button1Clicked += PrintserverRead;
            ucPrintserverActions.Button2Clicked += PrintserverNew;
            ucPrintserverActions.Button3Clicked += PrintserverEdit;
            ucPrintserverActions.Button4Clicked += PrintserverDelete;

            ucPrintserverPrinter.Button1Clicked += ReadPrinterPermissions;
            ucPrintserverPrinter.Button2Clicked += PrinterDelete;

            ucPrintserverHideShow.Button1Clicked += ExpandCollapsePSSourceArea;
            ucPrintserverProperties.Button1Clicked += btnPSViewProperties_Click;

            ucListContainers.Button1Clicked += AutoConnectItemAdd;
            ucListContainers.Button2Clicked += AutoConnectItemEdit;
            ucListContainers.Button3Clicked += AutoConnectItemDelete;

            ucAutoConnectListActions.Button1Clicked += AutoConnectListAdd;
            ucAutoConnectListActions.Button2Clicked += AutoConnectListRemove;

            ucAutoConnectActions.Button1Clicked += DepartmentAddADGroup;
            ucAutoConnectActions.Button2Clicked += DepartmentDeleteADGroup;
            ucAutoConnectActions.Button3Clicked += ProgramUserAssignInstallAccount;
            ucAutoConnectActions.Button4Clicked += ProgramUserAssignTheSettings;

            // The auto-connect filter reports through FilterStatusChanged rather than a button
            // click, so its handler runs when the filter state changes.
            ucAutoConnectFilter.FilterStatusChanged += AutoConnectPrinterFilterStatusChanged;

            ucAutoConnectHideShow.Button1Clicked += ExpandCollapseAutoConnectSourceArea;
            ucAutoConnectProperties.Button1Clicked += AutoConnectProperties_Click;
        }
        #endregion

        #region Interface to load other controls or change values in other controls
        /// <summary>
        /// Selects the ribbon tab by index 0 rather than by a named tab, so the result depends on
        /// the order of tabRibbon's pages; SelectWorkspace runs before workspaceDatei is asked to
        /// show the settings view.
        /// </summary>
        internal void OpenSettingsCategorie()
        {
            tabRibbon.SelectedTab = tabRibbon.TabPages[0];

            SelectWorkspace();
            workspaceDatei.ViewSettings();
        }

        /// <summary>
        /// Decides whether the log area is shown: admins always see it, and non-admins see it
        /// unless the Logs4UsersVisible setting exists and reads false. For example, a non-admin
        /// with that setting absent keeps showLogs true, while a non-admin with the setting false
        /// gets the panel collapsed and the collapse button hidden.
        /// </summary>
        internal void ShowLogs4Users()
        {
            bool showLogs = true;
            // The availability check comes first so that GetSettingBooleanValue is only read for a
            // setting that is present.
            if (!StaticFunctions.IsUserAdmin && StaticFunctions.IsSettingAvailable(Classes.ProgramSetting.ProgramSettings.Logs4UsersVisible))
            {
                showLogs = StaticFunctions.GetSettingBooleanValue(Classes.ProgramSetting.ProgramSettings.Logs4UsersVisible);
            }

            // The collapsed panel, the collapse button and the panP2Control container all follow
            // the same flag, so none of them is shown while the panel is collapsed.
            splitMainForm.Panel2Collapsed = !showLogs;
            btnCollapseLog.Visible = showLogs;
            panP2Control.Visible = showLogs;
        }

        /// <summary>
        /// Passes the change straight to workspaceDatei without selecting a tab, unlike
        /// OpenSettingsCategorie, so it only has visible effect once that workspace is showing.
        /// </summary>
        internal void SettingsCategorieShow()
        {
            workspaceDatei.ShowSettingsCategorieChanged();
        }

        internal void SupportCategorieShow()
        {
            workspaceDatei.ShowSupportCategorieChanged();
        }

        /// <summary>
        /// Builds the window title from the "DisplayProductName" format resource, inserting the
        /// configured computer name, or the local FQDN when that name is null, empty or whitespace.
        /// </summary>
        internal void SetCaption()
        {
            if (string.IsNullOrWhiteSpace(StaticFunctions.Computername))
            {
                Text = string.Format(CommonResources.GetString("DisplayProductName"), CommonFunctions.GetLocalFQDNName());
            }
            else
            {
                Text = string.Format(CommonResources.GetString("DisplayProductName"), StaticFunctions.Computername);
            }
        }

        /// <summary>
        /// Non-admins return before anything happens, so for them neither the tab nor the workspace
        /// changes.
        /// </summary>
        internal void SetImportLicense()
        {
            if (!StaticFunctions.IsUserAdmin)
                return;

            // Selects tabDatei before telling workspaceDatei that a license must be imported, so
            // the request is made to the workspace on the tab now shown.
            tabRibbon.SelectedTab = tabDatei;

            workspaceDatei.MustImportLicense();
        }

        /// <summary>
        /// Unlike SetImportLicense, this has no admin check and always switches to tabDatei and the
        /// support view.
        /// </summary>
        internal void SetSupport()
        {
            tabRibbon.SelectedTab = tabDatei;
            workspaceDatei.ViewSupport();
        }

        /// <summary>
        /// Only when _logPanelCollapsed is set does this move the splitter, leaving 20 pixels below
        /// it; otherwise the current splitter position is left as it is.
        /// </summary>
        private void UpdateSplitterDistance()
        {
            try
            {
                if (_logPanelCollapsed)
                {
                    // With a split container 600 pixels high the splitter goes to 580; with a
                    // height below 20 the value would be negative.
                    splitMainForm.SplitterDistance = splitMainForm.Height - 20;
                }
            }
            catch (Exception ex)
            {
                // The SplitterDistance setter in WinForms throws when the value falls outside the
                // allowed range for the current size, so a failure is logged and the splitter
                // keeps its position instead of the exception leaving this method.
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Sets the same refresh image in both places, the workspace's button and the ribbon's
        /// file-action button at 32 pixels, so callers should use this method rather than set one
        /// of them alone.
        /// </summary>
        internal void ChangeRefreshButtonImage(LMPImages RefreshImage)
        {
            workspaceDatei.SetRefreshButtonImage(RefreshImage);
            ucFileActions.Button2Image = CommonFunctions.GetImage(RefreshImage, 32);
        }

        /// <summary>
        /// Only the ribbon's printserver read button is changed; the tsmPSReadPS menu item keeps
        /// the image it was given in InitializeContextMenuImages.
        /// </summary>
        internal void ChangeReadPSButtonImage(LMPImages ReadImage)
        {
            ucPrintserverActions.Button1Image = CommonFunctions.GetImage(ReadImage, 32);
        }
    }
}
