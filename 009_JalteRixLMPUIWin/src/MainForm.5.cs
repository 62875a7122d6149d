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

        private void InitializeContextMenuImages()
        {
            // Loads every context-menu icon into imgMain at 16 px under the name of its LMPImages
            // member, then gives each menu item its image from that list. The "Big" members are
            // loaded at 16 px too, because here they only appear on menu items.
            imgMain.Images.Clear();
            // Keys come from LMPImages.ToString(), and the lookups below use the same call, so
            // renaming an enum member keeps both sides in step.
            imgMain.Images.Add(LMPImages.SetPermissions.ToString(), CommonFunctions.GetImage(LMPImages.SetPermissions, 16));
            imgMain.Images.Add(LMPImages.Testpage.ToString(), CommonFunctions.GetImage(LMPImages.Testpage, 16));
            imgMain.Images.Add(LMPImages.ManualAddSmall.ToString(), CommonFunctions.GetImage(LMPImages.ManualAddSmall, 16));
            imgMain.Images.Add(LMPImages.ManualRemoveSmall.ToString(), CommonFunctions.GetImage(LMPImages.ManualRemoveSmall, 16));
            imgMain.Images.Add(LMPImages.ManualEditSmall.ToString(), CommonFunctions.GetImage(LMPImages.ManualEditSmall, 16));
            imgMain.Images.Add(LMPImages.ListExecute.ToString(), CommonFunctions.GetImage(LMPImages.ListExecute, 16));

            imgMain.Images.Add(LMPImages.List.ToString(), CommonFunctions.GetImage(LMPImages.List, 16));
            imgMain.Images.Add(LMPImages.ListRemove.ToString(), CommonFunctions.GetImage(LMPImages.ListRemove, 16));
            imgMain.Images.Add(LMPImages.ListEdit.ToString(), CommonFunctions.GetImage(LMPImages.ListEdit, 16));

            imgMain.Images.Add(LMPImages.ObjectAdd.ToString(), CommonFunctions.GetImage(LMPImages.ObjectAdd, 16));
            imgMain.Images.Add(LMPImages.ObjectRemove.ToString(), CommonFunctions.GetImage(LMPImages.ObjectRemove, 16));
            imgMain.Images.Add(LMPImages.ObjectEdit.ToString(), CommonFunctions.GetImage(LMPImages.ObjectEdit, 16));

            imgMain.Images.Add(LMPImages.GoOnline.ToString(), CommonFunctions.GetImage(LMPImages.GoOnline, 16));
            imgMain.Images.Add(LMPImages.GoOffline.ToString(), CommonFunctions.GetImage(LMPImages.GoOffline, 16));
            imgMain.Images.Add(LMPImages.GroupItem.ToString(), CommonFunctions.GetImage(LMPImages.GroupItem, 16));
            imgMain.Images.Add(LMPImages.GroupItemSettings.ToString(), CommonFunctions.GetImage(LMPImages.GroupItemSettings, 16));
            imgMain.Images.Add(LMPImages.GroupItemRemove.ToString(), CommonFunctions.GetImage(LMPImages.GroupItemRemove, 16));

            imgMain.Images.Add(LMPImages.DefaultPrinter.ToString(), CommonFunctions.GetImage(LMPImages.DefaultPrinter, 16));
            imgMain.Images.Add(LMPImages.PrinterPermissions.ToString(), CommonFunctions.GetImage(LMPImages.PrinterPermissions, 16));
            imgMain.Images.Add(LMPImages.Printer.ToString(), CommonFunctions.GetImage(LMPImages.Printer, 16));
            imgMain.Images.Add(LMPImages.RemovePrinter.ToString(), CommonFunctions.GetImage(LMPImages.RemovePrinter, 16));
            imgMain.Images.Add(LMPImages.Hotfolder.ToString(), CommonFunctions.GetImage(LMPImages.Hotfolder, 16));

            imgMain.Images.Add(LMPImages.PrinterRead.ToString(), CommonFunctions.GetImage(LMPImages.PrinterRead, 16));
            imgMain.Images.Add(LMPImages.ManualAddBig.ToString(), CommonFunctions.GetImage(LMPImages.ManualAddBig, 16));
            imgMain.Images.Add(LMPImages.ManualRemoveBig.ToString(), CommonFunctions.GetImage(LMPImages.ManualRemoveBig, 16));
            imgMain.Images.Add(LMPImages.ManualEditBig.ToString(), CommonFunctions.GetImage(LMPImages.ManualEditBig, 16));
            imgMain.Images.Add(LMPImages.Bannerfile.ToString(), CommonFunctions.GetImage(LMPImages.Bannerfile, 16));
            imgMain.Images.Add(LMPImages.UserdefinedFilter.ToString(), CommonFunctions.GetImage(LMPImages.UserdefinedFilter, 16));
            imgMain.Images.Add(LMPImages.GroupList.ToString(), CommonFunctions.GetImage(LMPImages.GroupList, 16));
            imgMain.Images.Add(LMPImages.GroupAdd.ToString(), CommonFunctions.GetImage(LMPImages.GroupAdd, 16));
            imgMain.Images.Add(LMPImages.GroupRemove.ToString(), CommonFunctions.GetImage(LMPImages.GroupRemove, 16));
            imgMain.Images.Add(LMPImages.Settings.ToString(), CommonFunctions.GetImage(LMPImages.Settings, 16));

            imgMain.Images.Add(LMPImages.Properties.ToString(), CommonFunctions.GetImage(LMPImages.Properties, 16));
            imgMain.Images.Add(LMPImages.Refresh.ToString(), CommonFunctions.GetImage(LMPImages.Refresh, 16));
            imgMain.Images.Add(LMPImages.SaveChanges.ToString(), CommonFunctions.GetImage(LMPImages.SaveChanges, 16));
            imgMain.Images.Add(LMPImages.PrinterOpenQueueWindow.ToString(), CommonFunctions.GetImage(LMPImages.PrinterOpenQueueWindow, 16));

            // The lookups must come after all Add calls. A key that is not in the list returns
            // null, and the item then shows no image. Adding a menu item with a new icon means
            // adding its Add line above as well.
            tsmAISGoOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmAISRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmAISNewObject.Image = imgMain.Images[LMPImages.ManualAddSmall.ToString()];
            tsmAISEditObject.Image = imgMain.Images[LMPImages.ManualEditSmall.ToString()];
            tsmAISRemoveObject.Image = imgMain.Images[LMPImages.ManualRemoveSmall.ToString()];
            tsmAISSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmAISRemovePrinter.Image = imgMain.Images[LMPImages.RemovePrinter.ToString()];
            tsmAISProps.Image = imgMain.Images[LMPImages.Properties.ToString()];

            tsmRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];

            tsmDefXOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmDefXRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmDefXSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmDefXProps.Image = imgMain.Images[LMPImages.Properties.ToString()];

            tsmOnline.Image = imgMain.Images[LMPImages.GoOnline.ToString()];

            tsmPSGoOnline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmPSRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmPSSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmPSReadPS.Image = imgMain.Images[LMPImages.PrinterRead.ToString()];
            tsmPSNewPS.Image = imgMain.Images[LMPImages.ManualAddBig.ToString()];
            tsmPSEditPS.Image = imgMain.Images[LMPImages.ManualEditBig.ToString()];
            tsmPSRemovePS.Image = imgMain.Images[LMPImages.ManualRemoveBig.ToString()];
            tsmPSReadPrinterPermissions.Image = imgMain.Images[LMPImages.PrinterPermissions.ToString()];
            tsmPSPrintTestPage.Image = imgMain.Images[LMPImages.Testpage.ToString()];
            tsmPSRemovePrinter.Image = imgMain.Images[LMPImages.RemovePrinter.ToString()];
            tsmPSProps.Image = imgMain.Images[LMPImages.Properties.ToString()];

            tsmUFLGoOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmUFLRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmUFLSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmUFLExecuteList.Image = imgMain.Images[LMPImages.ListExecute.ToString()];
            tsmUFLNewList.Image = imgMain.Images[LMPImages.List.ToString()];
            tsmUFLRenameList.Image = imgMain.Images[LMPImages.ListEdit.ToString()];
            tsmUFLRemoveList.Image = imgMain.Images[LMPImages.ListRemove.ToString()];
            tsmUFLSetDefaultPrinter.Image = imgMain.Images[LMPImages.DefaultPrinter.ToString()];
            tsmUFLOpenPrinterQueue.Image = imgMain.Images[LMPImages.PrinterOpenQueueWindow.ToString()];
            tsmUFLPrintTestpage.Image = imgMain.Images[LMPImages.Testpage.ToString()];
            tsmUFLRemovePrinter.Image = imgMain.Images[LMPImages.RemovePrinter.ToString()];
            tsmUFLProperties.Image = imgMain.Images[LMPImages.Properties.ToString()];

            tsmUFPGoOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmUFPRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmUFPSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmUFPExecuteList.Image = imgMain.Images[LMPImages.ListExecute.ToString()];
            tsmUFPSetDefaultPrinter.Image = imgMain.Images[LMPImages.DefaultPrinter.ToString()];
            tsmUFPRemovePrinter.Image = imgMain.Images[LMPImages.RemovePrinter.ToString()];
            tsmUFPProperties.Image = imgMain.Images[LMPImages.Properties.ToString()];

            tsmUIPGoOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmUIPRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmUIPSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
            tsmUIPAssignPrinter.Image = imgMain.Images[LMPImages.Printer.ToString()];
            tsmUIPProperties.Image = imgMain.Images[LMPImages.Properties.ToString()];

            tsmIPTAssignPrinter.Image = imgMain.Images[LMPImages.Printer.ToString()];
            tsmIPTGoOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmIPTProps.Image = imgMain.Images[LMPImages.Properties.ToString()];
            tsmIPTRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmIPTSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];

            tsmACSTAssignList.Image = imgMain.Images[LMPImages.List.ToString()];
            tsmACSTOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmACSTProps.Image = imgMain.Images[LMPImages.Properties.ToString()];
            tsmACSTRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmACSTSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];

            tsmACTTNewItem.Image = imgMain.Images[LMPImages.GroupItem.ToString()];
            tsmACTTEditItem.Image = imgMain.Images[LMPImages.GroupItemSettings.ToString()];
            tsmACTTRemoveItem.Image = imgMain.Images[LMPImages.GroupItemRemove.ToString()];
            tsmACTTRemoveList.Image = imgMain.Images[LMPImages.ListRemove.ToString()];
            tsmACTTAddGroup.Image = imgMain.Images[LMPImages.GroupAdd.ToString()];
            tsmACTTAssignAccount.Image = imgMain.Images[LMPImages.SetPermissions.ToString()];
            tsmACTTSetSettings.Image = imgMain.Images[LMPImages.Settings.ToString()];
            tsmACTTOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmACTTProps.Image = imgMain.Images[LMPImages.Properties.ToString()];
            tsmACTTRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmACTTSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];

            tsmACGLRemoveGroup.Image = imgMain.Images[LMPImages.GroupRemove.ToString()];
            tsmACGLOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmACGLProps.Image = imgMain.Images[LMPImages.Properties.ToString()];
            tsmACGLRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmACGLSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];

            tsmACULAssignAccount.Image = imgMain.Images[LMPImages.SetPermissions.ToString()];
            tsmACULSetSettings.Image = imgMain.Images[LMPImages.Settings.ToString()];
            tsmACULOffline.Image = imgMain.Images[LMPImages.GoOffline.ToString()];
            tsmACULProps.Image = imgMain.Images[LMPImages.Properties.ToString()];
            tsmACULRefresh.Image = imgMain.Images[LMPImages.Refresh.ToString()];
            tsmACULSave.Image = imgMain.Images[LMPImages.SaveChanges.ToString()];
        }
        /// <summary>
        /// Sets text keys, tooltips and 32 px images for the ribbon groups. Click handlers are
        /// attached separately in InitializeRibbonEvents.
        /// </summary>
        private void InitializeRibbons()
        {
            ucFileActions.Button1ResKey = "SaveButton";
            ucFileActions.Button1Tooltip = UIResources.GetString("CtrlS");
            ucFileActions.Button1Image = CommonFunctions.GetImage(LMPImages.SaveChanges, 32);

            ucFileActions.Button2ResKey = "RefreshButton";
            // This tooltip is a literal, unlike the save and close tooltips, which come from
            // UIResources.
            ucFileActions.Button2Tooltip = "F9";
            ucFileActions.Button2Image = CommonFunctions.GetImage(LMPImages.Refresh, 32);

            ucFileActions.Button3ResKey = "ResetButton";
            // The reset button gets no tooltip, and no handler for it is attached in
            // InitializeRibbonEvents.
            ucFileActions.Button3Image = CommonFunctions.GetImage(LMPImages.DefaultValues, 32);

            ucFileActions.LabelText = string.Empty;

            ucCloseProgram.Button1ResKey = "CloseProgramButton";
            ucCloseProgram.Button1Image = CommonFunctions.GetImage(LMPImages.CloseProgram, 32);
            ucCloseProgram.Button1Tooltip = UIResources.GetString("AltF4");
            ucCloseProgram.LabelText = string.Empty;

            ucUserSourceShowHide.Button1ResKey = "HideButton";
            ucUserSourceShowHide.Button1Image = CommonFunctions.GetImage(LMPImages.HideSourceArea, 32);
            ucUserSourceShowHide.LabelResKey = "Infrastructure";

            ucAdminSourceShowHide.Button1ResKey = "HideButton";
            ucAdminSourceShowHide.Button1Image = CommonFunctions.GetImage(LMPImages.HideSourceArea, 32);
            ucAdminSourceShowHide.LabelResKey = "Printserver";

            // Initialize runs on every control of this group before any of its properties are
            // assigned. Keep new assignments after these calls.
            ucPrintserverActions.Initialize();
            ucPrintserverPrinter.Initialize();
            ucPrintserverFilter.Initialize();
            ucPrintserverHideShow.Initialize();
            ucPrintserverProperties.Initialize();

            ucPrintserverActions.Button1ResKey = "ReadButton";
            ucPrintserverActions.Button1Image = CommonFunctions.GetImage(LMPImages.PrinterRead, 32);

            ucPrintserverActions.Button2ResKey = "NewButton";
            ucPrintserverActions.Button2Image = CommonFunctions.GetImage(LMPImages.ManualAddBig, 32);

            ucPrintserverActions.Button3ResKey = "EditButton";
            ucPrintserverActions.Button3Image = CommonFunctions.GetImage(LMPImages.ManualEditBig, 32);

            ucPrintserverActions.Button4ResKey = "RemoveButton";
            ucPrintserverActions.Button4Image = CommonFunctions.GetImage(LMPImages.ManualRemoveBig, 32);
            ucPrintserverActions.LabelResKey = "Printserver";

            ucPrintserverPrinter.Button1ResKey = "ReadPermissionsButton";
            ucPrintserverPrinter.Button1Image = CommonFunctions.GetImage(LMPImages.PrinterPermissions, 32);

            ucPrintserverPrinter.Button2ResKey = "RemoveButton";
            ucPrintserverPrinter.Button2Image = CommonFunctions.GetImage(LMPImages.RemovePrinter, 32);
            ucPrintserverPrinter.LabelResKey = "Printer";

            // Only a target key is set and the source option is hidden, so this filter shows one
            // side. The auto-connect filter below sets both SourceResKey and TargetResKey.
            ucPrintserverFilter.TargetResKey = "Printserver";
            ucPrintserverFilter.HideShowSourceOption(false);
            ucPrintserverFilter.ButtonImage = CommonFunctions.GetImage(LMPImages.FilterExecute, 32);

            ucPrintserverHideShow.Button1ResKey = "HideButton";
            ucPrintserverHideShow.Button1Image = CommonFunctions.GetImage(LMPImages.HideSourceArea, 32);
            ucPrintserverHideShow.LabelResKey = string.Empty;

            ucPrintserverProperties.Button1ResKey = "Properties";
            ucPrintserverProperties.Button1Image = CommonFunctions.GetImage(LMPImages.Properties, 32);
            ucPrintserverProperties.LabelText = string.Empty;

            ucListContainers.Initialize();
            ucAutoConnectListActions.Initialize();
            ucAutoConnectActions.Initialize();
            ucAutoConnectFilter.Initialize();
            ucAutoConnectHideShow.Initialize();
            ucAutoConnectProperties.Initialize();

            ucListContainers.Button1ResKey = "AddButton";
            ucListContainers.Button1Image = CommonFunctions.GetImage(LMPImages.GroupItem, 32);

            ucListContainers.Button2ResKey = "EditButton";
            ucListContainers.Button2Image = CommonFunctions.GetImage(LMPImages.GroupItemSettings, 32);

            ucListContainers.Button3ResKey = "RemoveButton";
            ucListContainers.Button3Image = CommonFunctions.GetImage(LMPImages.GroupItemRemove, 32);
            ucListContainers.LabelResKey = "Departments";

            ucAutoConnectListActions.Button1ResKey = "AssignButton";
            ucAutoConnectListActions.Button1Image = CommonFunctions.GetImage(LMPImages.List, 32);

            ucAutoConnectListActions.Button2ResKey = "RemoveButton";
            ucAutoConnectListActions.Button2Image = CommonFunctions.GetImage(LMPImages.ListRemove, 32);
            ucAutoConnectListActions.LabelResKey = "FavoriteLists";

            ucAutoConnectActions.Button1ResKey = "AddADGroup";
            ucAutoConnectActions.Button1Image = CommonFunctions.GetImage(LMPImages.GroupAdd, 32);

            ucAutoConnectActions.Button2ResKey = "DeleteADGroup";
            ucAutoConnectActions.Button2Image = CommonFunctions.GetImage(LMPImages.GroupRemove, 32);

            ucAutoConnectActions.Button3ResKey = "AssignAccessAccount";
            ucAutoConnectActions.Button3Image = CommonFunctions.GetImage(LMPImages.SetPermissions, 32);
            // Buttons 3 and 4 start disabled, and nothing in this method enables them.
            ucAutoConnectActions.Button3Enabled = false;

            ucAutoConnectActions.Button4ResKey = "SetProgramSettings";
            ucAutoConnectActions.Button4Image = CommonFunctions.GetImage(LMPImages.Settings, 32);
            ucAutoConnectActions.Button4Enabled = false;
            ucAutoConnectActions.LabelResKey = "Actions";

            ucAutoConnectFilter.SourceResKey = "FavoriteLists";
            ucAutoConnectFilter.TargetResKey = "AutoConnectObjects";
            ucAutoConnectFilter.ButtonImage = CommonFunctions.GetImage(LMPImages.FilterExecute, 32);

            ucAutoConnectHideShow.Button1ResKey = "HideButton";
            ucAutoConnectHideShow.Button1Image = CommonFunctions.GetImage(LMPImages.HideSourceArea, 32);
            ucAutoConnectHideShow.LabelResKey = "FavoriteLists";

            ucAutoConnectProperties.Button1ResKey = "Properties";
            ucAutoConnectProperties.Button1Image = CommonFunctions.GetImage(LMPImages.Properties, 32);
            ucAutoConnectProperties.LabelText = string.Empty;
        }

        /// <summary>
        /// Uses += on each event, so calling this method twice attaches every handler twice and
        /// each click then runs its action twice. Call it once.
        /// </summary>
        private void InitializeRibbonEvents()
        {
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

            // The auto-connect filter reacts to FilterStatusChanged. No handler is attached to
            // ucPrintserverFilter here.
            ucAutoConnectFilter.FilterStatusChanged += AutoConnectPrinterFilterStatusChanged;

            ucAutoConnectHideShow.Button1Clicked += ExpandCollapseAutoConnectSourceArea;
            ucAutoConnectProperties.Button1Clicked += AutoConnectProperties_Click;
        }
        #endregion

        #region Interface to load other controls or change values in other controls
        /// <summary>
        /// Switches to the first ribbon tab and the file workspace, then shows the settings view.
        /// SelectWorkspace runs before ViewSettings.
        /// </summary>
        internal void OpenSettingsCategorie()
        {
            tabRibbon.SelectedTab = tabRibbon.TabPages[0];

            SelectWorkspace();
            workspaceDatei.ViewSettings();
        }

        internal void ShowLogs4Users()
        {
            // Admins always see the log panel. A non-admin sees it unless the
            // ShowMessageLogsForUsers setting exists and is false. When the setting is missing,
            // the default of true stands.
            bool showLogs = true;
            if (!StaticFunctions.IsUserAdmin && StaticFunctions.IsSettingAvailable(Classes.ProgramSetting.ProgramSettings.ShowMessageLogsForUsers))
            {
                showLogs = StaticFunctions.GetSettingBooleanValue(Classes.ProgramSetting.ProgramSettings.ShowMessageLogsForUsers);
            }

            // The panel, its collapse button and its control strip are switched together, so a
            // hidden log panel leaves no toggle showing.
            splitMainForm.Panel2Collapsed = !showLogs;
            btnCollapseLog.Visible = showLogs;
            panP2Control.Visible = showLogs;
        }

        internal void SettingsCategorieShow()
        {
            workspaceDatei.ShowSettingsCategorieChanged();
        }

        internal void SupportCategorieShow()
        {
            workspaceDatei.ShowSupportCategorieChanged();
        }

        internal void SetCaption()
        {
            // Null, empty or whitespace-only Computername falls back to the local FQDN. Either
            // name fills the {0} placeholder of DisplayProductName. If the resource has no
            // placeholder, the name is dropped. An index above {0} makes string.Format throw a
            // FormatException.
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
        /// Non-admins return before the tab changes, so for them the window stays where it was and
        /// no import view opens.
        /// </summary>
        internal void SetImportLicense()
        {
            if (!StaticFunctions.IsUserAdmin)
                return;

            // Selects the tab before telling the workspace to require the import, so the import
            // view opens on the visible tab.
            tabRibbon.SelectedTab = tabDatei;

            workspaceDatei.MustImportLicense();
        }

        internal void SetSupport()
        {
            tabRibbon.SelectedTab = tabDatei;
            workspaceDatei.ViewSupport();
        }

        /// <summary>
        /// While the log panel is collapsed, this keeps the splitter 20 px above the bottom of the
        /// split container. For example, a height of 600 gives a distance of 580. When the panel is
        /// not collapsed, nothing changes.
        /// </summary>
        private void UpdateSplitterDistance()
        {
            // The SplitterDistance setter throws when the value falls outside the range the
            // container allows, for example in a very small window. The error is logged and not
            // rethrown, so a resize never fails because of it.
            try
            {
                if (_logPanelCollapsed)
                {
                    splitMainForm.SplitterDistance = splitMainForm.Height - 20;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Changes the refresh image in both places it appears, the file workspace and the
        /// file-actions ribbon button. This keeps the two in step. The ribbon copy is loaded at 32
        /// px.
        /// </summary>
        internal void ChangeRefreshButtonImage(LMPImages RefreshImage)
        {
            workspaceDatei.SetRefreshButtonImage(RefreshImage);
            ucFileActions.Button2Image = CommonFunctions.GetImage(RefreshImage, 32);
        }

        /// <summary>
        /// Changes only the read button on the print-server ribbon. The matching context-menu item
        /// tsmPSReadPS keeps the 16 px image set in InitializeContextMenuImages.
        /// </summary>
        internal void ChangeReadPSButtonImage(LMPImages ReadImage)
        {
            ucPrintserverActions.Button1Image = CommonFunctions.GetImage(ReadImage, 32);
        }
    }
}
