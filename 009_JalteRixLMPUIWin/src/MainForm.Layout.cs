using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalteRix.LMP.UI.Win.UIControls;
using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win
{
    internal partial class MainForm : Form, IWinUIControl
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabRibbon = new System.Windows.Forms.TabControl();
            this.tabDatei = new System.Windows.Forms.TabPage();
            this.tlpDatei = new System.Windows.Forms.TableLayoutPanel();
            this.ucFileActions = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount3();
            this.asRibbonSeperator12 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.picFile = new PictureBox();
            this.ucCloseProgram = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.asRibbonSeperator13 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.tabMeineDrucker = new System.Windows.Forms.TabPage();
            this.tlpDrucker = new System.Windows.Forms.TableLayoutPanel();
            this.ucFavoriteList = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount3();
            this.asRibbonSeperator2 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator3 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator4 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.ucUserProperties = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.ucUserPrinterFilter = new JalteRix.LMP.UI.Win.UIControls.PrinterFilter();
            this.ucUserSourceShowHide = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.asRibbonSeperator9 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.ucPrinter = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount3();
            this.asRibbonSeperator10 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.picUserRibbon = new PictureBox();
            this.tabAdmin = new System.Windows.Forms.TabPage();
            this.tlpAdmin = new System.Windows.Forms.TableLayoutPanel();
            this.ucInfrastructure = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount3();
            this.asRibbonSeperator5 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator6 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.ucAdminFilter = new JalteRix.LMP.UI.Win.UIControls.PrinterFilter();
            this.asRibbonSeperator1 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.ucAdminProperties = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.ucAdminSourceShowHide = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.asRibbonSeperator8 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator11 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.picAdminRibbon = new PictureBox();
            this.ucAdminPrinter = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount2();
            this.tabPrintserver = new System.Windows.Forms.TabPage();
            this.tlyPrintserver = new System.Windows.Forms.TableLayoutPanel();
            this.asRibbonSeperator15 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator16 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.ucPrintserverFilter = new JalteRix.LMP.UI.Win.UIControls.PrinterFilter();
            this.asRibbonSeperator17 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.ucPrintserverProperties = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.ucPrintserverActions = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount3();
            this.ucPrintserverHideShow = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount1();
            this.asRibbonSeperator18 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator19 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.picPrintserver = new PictureBox();
            this.ucPrintserverPrinter = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount2();
            this.tabAccess = new System.Windows.Forms.TabPage();
            this.tlpAccessControl = new System.Windows.Forms.TableLayoutPanel();
            this.ucListContainers = new JalteRix.LMP.UI.Win.UIControls.ASButtonCount3();
            this.asRibbonSeperator7 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.asRibbonSeperator14 = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSeperator();
            this.picAccessControl = new PictureBox();
            this.ucAutoConnectActions = new ASButtonCount3();
            this.ucAutoConnectListActions = new ASButtonCount2();
            this.asRibbonSeperator20 = new ASRibbonSeperator();
            this.ucAutoConnectProperties = new ASButtonCount1();
            this.asRibbonSeperator21 = new ASRibbonSeperator();
            this.ucAutoConnectFilter = new PrinterFilter();
            this.asRibbonSeperator22 = new ASRibbonSeperator();
            this.ucAutoConnectHideShow = new ASButtonCount1();
            this.asRibbonSeperator23 = new ASRibbonSeperator();
            this.tabHelp = new System.Windows.Forms.TabPage();
            this.tlpHelp = new System.Windows.Forms.TableLayoutPanel();
            this.splitMainForm = new System.Windows.Forms.SplitContainer();
            this.pnlWorkspace = new System.Windows.Forms.Panel();
            this.workspaceHelp = new ASWorkspaceHelp();
            this.workspacePrintservers = new ASWorkspacePrintservers();
            this.workspaceAccessControl = new ASWorkspaceAccessControl();
            this.workspaceUser = new ASWorkspaceTarget2Tabs();
            this.workspaceDatei = new ASWorkspaceFileView();
            this.workspaceAdmin = new UIControls.ASWorkspaceTreesX();
            this.panSeparator = new System.Windows.Forms.Panel();
            this.panP2Control = new System.Windows.Forms.Panel();
            this.btnCollapseLog = new System.Windows.Forms.Button();
            this.cmsUserFavoriteList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmUFLNewList = new ToolStripMenuItem();
            this.tsmUFLRenameList = new ToolStripMenuItem();
            this.tsmUFLRemoveList = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.tsmUFLExecuteList = new ToolStripMenuItem();
            this.toolStripSeparator13 = new ToolStripSeparator();
            this.tsmUFLSetDefaultPrinter = new ToolStripMenuItem();
            this.tsmUFLOpenPrinterQueue = new ToolStripMenuItem();
            this.tsmUFLPrintTestpage = new ToolStripMenuItem();
            this.tsmUFLRemovePrinter = new ToolStripMenuItem();
            this.toolStripSeparator14 = new ToolStripSeparator();
            this.tsmUFLSave = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.tsmUFLRefresh = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tsmUFLGoOffline = new ToolStripMenuItem();
            this.toolStripSeparator15 = new ToolStripSeparator();
            this.tsmUFLProperties = new ToolStripMenuItem();
            this.cmsUserFavoriteListPrinter = new ContextMenuStrip(this.components);
            this.tsmUFPSetDefaultPrinter = new ToolStripMenuItem();
            this.tsmUFPRemovePrinter = new ToolStripMenuItem();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.tsmUFPExecuteList = new ToolStripMenuItem();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.tsmUFPSave = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.tsmUFPRefresh = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.tsmUFPGoOffline = new ToolStripMenuItem();
            this.toolStripSeparator16 = new ToolStripSeparator();
            this.tsmUFPProperties = new ToolStripMenuItem();
            this.cmsDefault = new ContextMenuStrip(this.components);
            this.tsmSave = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.tsmRefresh = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.tsmOffline = new ToolStripMenuItem();
            this.cmsOffline = new ContextMenuStrip(this.components);
            this.tsmOnline = new ToolStripMenuItem();
            this.cmsUserInf = new ContextMenuStrip(this.components);
            this.tsmUIPAssignPrinter = new ToolStripMenuItem();
            this.toolStripSeparator19 = new ToolStripSeparator();
            this.tsmUIPSave = new ToolStripMenuItem();
            this.toolStripSeparator17 = new ToolStripSeparator();
            this.tsmUIPRefresh = new ToolStripMenuItem();
            this.toolStripSeparator18 = new ToolStripSeparator();
            this.tsmUIPGoOffline = new ToolStripMenuItem();
            this.toolStripSeparator20 = new ToolStripSeparator();
            this.tsmUIPProperties = new ToolStripMenuItem();
            this.cmsDefaultX = new ContextMenuStrip(this.components);
            this.tsmDefXSave = new ToolStripMenuItem();
            this.toolStripSeparator21 = new ToolStripSeparator();
            this.tsmDefXRefresh = new ToolStripMenuItem();
            this.toolStripSeparator22 = new ToolStripSeparator();
            this.tsmDefXOffline = new ToolStripMenuItem();
            this.toolStripSeparator23 = new ToolStripSeparator();
            this.tsmDefXProps = new ToolStripMenuItem();
            this.cmsPSTree = new ContextMenuStrip(this.components);
            this.tsmPSNewPS = new ToolStripMenuItem();
            this.tsmPSEditPS = new ToolStripMenuItem();
            this.tsmPSRemovePS = new ToolStripMenuItem();
            this.toolStripSeparator27 = new ToolStripSeparator();
            this.tsmPSReadPS = new ToolStripMenuItem();
            this.toolStripSeparator28 = new ToolStripSeparator();
            this.tsmPSReadPrinterPermissions = new ToolStripMenuItem();
            this.tsmPSPrintTestPage = new ToolStripMenuItem();
            this.tsmPSRemovePrinter = new ToolStripMenuItem();
            this.toolStripSeparator29 = new ToolStripSeparator();
            this.tsmPSSave = new ToolStripMenuItem();
            this.toolStripSeparator24 = new ToolStripSeparator();
            this.tsmPSRefresh = new ToolStripMenuItem();
            this.toolStripSeparator25 = new ToolStripSeparator();
            this.tsmPSGoOnline = new ToolStripMenuItem();
            this.toolStripSeparator26 = new ToolStripSeparator();
            this.tsmPSProps = new ToolStripMenuItem();
            this.cmsAdminInfTree = new ContextMenuStrip(this.components);
            this.tsmAISNewObject = new ToolStripMenuItem();
            this.tsmAISEditObject = new ToolStripMenuItem();
            this.tsmAISRemoveObject = new ToolStripMenuItem();
            this.toolStripSeparator30 = new ToolStripSeparator();
            this.tsmAISRemovePrinter = new ToolStripMenuItem();
            this.toolStripSeparator32 = new ToolStripSeparator();
            this.tsmAISSave = new ToolStripMenuItem();
            this.toolStripSeparator33 = new ToolStripSeparator();
            this.tsmAISRefresh = new ToolStripMenuItem();
            this.toolStripSeparator34 = new ToolStripSeparator();
            this.tsmAISGoOffline = new ToolStripMenuItem();
            this.toolStripSeparator35 = new ToolStripSeparator();
            this.tsmAISProps = new ToolStripMenuItem();
            this.imgMain = new System.Windows.Forms.ImageList(this.components);
            this.cmsInfPSTree = new ContextMenuStrip(this.components);
            this.tsmIPTAssignPrinter = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsmIPTSave = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsmIPTRefresh = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsmIPTGoOffline = new ToolStripMenuItem();
            this.toolStripSeparator31 = new ToolStripSeparator();
            this.tsmIPTProps = new ToolStripMenuItem();
            this.cmsAutoConnectSourceTree = new ContextMenuStrip(this.components);
            this.tsmACSTAssignList = new ToolStripMenuItem();
            this.toolStripSeparator39 = new ToolStripSeparator();
            this.tsmACSTSave = new ToolStripMenuItem();
            this.toolStripSeparator36 = new ToolStripSeparator();
            this.tsmACSTRefresh = new ToolStripMenuItem();
            this.toolStripSeparator37 = new ToolStripSeparator();
            this.tsmACSTOffline = new ToolStripMenuItem();
            this.toolStripSeparator38 = new ToolStripSeparator();
            this.tsmACSTProps = new ToolStripMenuItem();
            this.cmsAutoConnectTargetTree = new ContextMenuStrip(this.components);
            this.tsmACTTNewItem = new ToolStripMenuItem();
            this.tsmACTTEditItem = new ToolStripMenuItem();
            this.tsmACTTRemoveItem = new ToolStripMenuItem();
            this.toolStripSeparator44 = new ToolStripSeparator();
            this.tsmACTTRemoveList = new ToolStripMenuItem();
            this.tssACTTAdv = new ToolStripSeparator();
            this.tsmACTTAddGroup = new ToolStripMenuItem();
            this.tsmACTTAssignAccount = new ToolStripMenuItem();
            this.tsmACTTSetSettings = new ToolStripMenuItem();
            this.toolStripSeparator40 = new ToolStripSeparator();
            this.tsmACTTSave = new ToolStripMenuItem();
            this.toolStripSeparator41 = new ToolStripSeparator();
            this.tsmACTTRefresh = new ToolStripMenuItem();
            this.toolStripSeparator42 = new ToolStripSeparator();
            this.tsmACTTOffline = new ToolStripMenuItem();
            this.toolStripSeparator43 = new ToolStripSeparator();
            this.tsmACTTProps = new ToolStripMenuItem();
            this.cmsAutoConnectGroupList = new ContextMenuStrip(this.components);
            this.tsmACGLRemoveGroup = new ToolStripMenuItem();
            this.toolStripSeparator45 = new ToolStripSeparator();
            this.tsmACGLSave = new ToolStripMenuItem();
            this.toolStripSeparator46 = new ToolStripSeparator();
            this.tsmACGLRefresh = new ToolStripMenuItem();
            this.toolStripSeparator47 = new ToolStripSeparator();
            this.tsmACGLOffline = new ToolStripMenuItem();
            this.toolStripSeparator48 = new ToolStripSeparator();
            this.tsmACGLProps = new ToolStripMenuItem();
            this.cmsAutoConnectUserList = new ContextMenuStrip(this.components);
            this.tsmACULAssignAccount = new ToolStripMenuItem();
            this.tsmACULSetSettings = new ToolStripMenuItem();
            this.toolStripSeparator49 = new ToolStripSeparator();
            this.tsmACULSave = new ToolStripMenuItem();
            this.toolStripSeparator50 = new ToolStripSeparator();
            this.tsmACULRefresh = new ToolStripMenuItem();
            this.toolStripSeparator51 = new ToolStripSeparator();
            this.tsmACULOffline = new ToolStripMenuItem();
            this.toolStripSeparator52 = new ToolStripSeparator();
            this.tsmACULProps = new ToolStripMenuItem();
            this.tspMain = new System.Windows.Forms.ToolStrip();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator53 = new ToolStripSeparator();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.tabRibbon.SuspendLayout();
            this.tabDatei.SuspendLayout();
            this.tlpDatei.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFile)).BeginInit();
            this.tabMeineDrucker.SuspendLayout();
            this.tlpDrucker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUserRibbon)).BeginInit();
            this.tabAdmin.SuspendLayout();
            this.tlpAdmin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAdminRibbon)).BeginInit();
            this.tabPrintserver.SuspendLayout();
            this.tlyPrintserver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintserver)).BeginInit();
            this.tabAccess.SuspendLayout();
            this.tlpAccessControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAccessControl)).BeginInit();
            this.tabHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMainForm)).BeginInit();
            this.splitMainForm.Panel1.SuspendLayout();
            this.splitMainForm.Panel2.SuspendLayout();
            this.splitMainForm.SuspendLayout();
            this.pnlWorkspace.SuspendLayout();
            this.cmsUserFavoriteList.SuspendLayout();
            this.cmsUserFavoriteListPrinter.SuspendLayout();
            this.cmsDefault.SuspendLayout();
            this.cmsOffline.SuspendLayout();
            this.cmsUserInf.SuspendLayout();
            this.cmsDefaultX.SuspendLayout();
            this.cmsPSTree.SuspendLayout();
            this.cmsAdminInfTree.SuspendLayout();
            this.cmsInfPSTree.SuspendLayout();
            this.cmsAutoConnectSourceTree.SuspendLayout();
            this.cmsAutoConnectTargetTree.SuspendLayout();
            this.cmsAutoConnectGroupList.SuspendLayout();
            this.cmsAutoConnectUserList.SuspendLayout();
            this.tspMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabRibbon
            // 
            this.tabRibbon.Controls.Add(this.tabDatei);
            this.tabRibbon.Controls.Add(this.tabMeineDrucker);
            this.tabRibbon.Controls.Add(this.tabAdmin);
            this.tabRibbon.Controls.Add(this.tabPrintserver);
            this.tabRibbon.Controls.Add(this.tabAccess);
            this.tabRibbon.Controls.Add(this.tabHelp);
            this.tabRibbon.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabRibbon.Location = new System.Drawing.Point(0, 25);
            this.tabRibbon.Name = "tabRibbon";
            this.tabRibbon.SelectedIndex = 0;
            this.tabRibbon.Size = new System.Drawing.Size(1494, 116);
            this.tabRibbon.TabIndex = 0;
            this.tabRibbon.Tag = "5";
            this.tabRibbon.SelectedIndexChanged += new System.EventHandler(this.tabRibbon_SelectedIndexChanged);
            // 
            // tabDatei
            // 
            this.tabDatei.Controls.Add(this.tlpDatei);
            this.tabDatei.Location = new System.Drawing.Point(4, 22);
            this.tabDatei.Name = "tabDatei";
            this.tabDatei.Size = new System.Drawing.Size(1486, 90);
            this.tabDatei.TabIndex = 0;
            this.tabDatei.Tag = "0";
            this.tabDatei.Text = "Datei";
            this.tabDatei.UseVisualStyleBackColor = true;
            // 
            // tlpDatei
            // 
            this.tlpDatei.ColumnCount = 5;
            this.tlpDatei.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatei.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatei.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatei.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDatei.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1184F));
            this.tlpDatei.Controls.Add(this.ucFileActions, 0, 0);
            this.tlpDatei.Controls.Add(this.asRibbonSeperator12, 1, 0);
            this.tlpDatei.Controls.Add(this.picFile, 4, 0);
            this.tlpDatei.Controls.Add(this.ucCloseProgram, 2, 0);
            this.tlpDatei.Controls.Add(this.asRibbonSeperator13, 3, 0);
            this.tlpDatei.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDatei.Location = new System.Drawing.Point(0, 0);
            this.tlpDatei.Name = "tlpDatei";
            this.tlpDatei.RowCount = 1;
            this.tlpDatei.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDatei.Size = new System.Drawing.Size(1486, 90);
            this.tlpDatei.TabIndex = 0;
            // 
            // ucFileActions
            // 
            this.ucFileActions.AutoSize = true;
            this.ucFileActions.Location = new System.Drawing.Point(3, 3);
            this.ucFileActions.MinimumSize = new System.Drawing.Size(50, 65);
            this.ucFileActions.Name = "ucFileActions";
            this.ucFileActions.Size = new System.Drawing.Size(186, 84);
            this.ucFileActions.TabIndex = 0;
            this.ucFileActions.UIResources = null;
            // 
            // asRibbonSeperator12
            // 
            this.asRibbonSeperator12.AutoSize = true;
            this.asRibbonSeperator12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator12.Location = new System.Drawing.Point(195, 3);
            this.asRibbonSeperator12.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator12.Name = "asRibbonSeperator12";
            this.asRibbonSeperator12.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator12.TabIndex = 1;
            // 
            // picFile
            // 
            this.picFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picFile.Location = new System.Drawing.Point(313, 3);
            this.picFile.Name = "picFile";
            this.picFile.Size = new System.Drawing.Size(1178, 84);
            this.picFile.TabIndex = 2;
            this.picFile.TabStop = false;
            // 
            // ucCloseProgram
            // 
            this.ucCloseProgram.AutoSize = true;
            this.ucCloseProgram.Location = new System.Drawing.Point(217, 3);
            this.ucCloseProgram.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucCloseProgram.Name = "ucCloseProgram";
            this.ucCloseProgram.Size = new System.Drawing.Size(70, 84);
            this.ucCloseProgram.TabIndex = 3;
            this.ucCloseProgram.UIResources = null;
            // 
            // asRibbonSeperator13
            // 
            this.asRibbonSeperator13.AutoSize = true;
            this.asRibbonSeperator13.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator13.Location = new System.Drawing.Point(293, 3);
            this.asRibbonSeperator13.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator13.Name = "asRibbonSeperator13";
            this.asRibbonSeperator13.Size = new System.Drawing.Size(14, 84);
            this.asRibbonSeperator13.TabIndex = 4;
            // 
            // tabMeineDrucker
            // 
            this.tabMeineDrucker.Controls.Add(this.tlpDrucker);
            this.tabMeineDrucker.Location = new System.Drawing.Point(4, 22);
            this.tabMeineDrucker.Name = "tabMeineDrucker";
            this.tabMeineDrucker.Size = new System.Drawing.Size(1486, 90);
            this.tabMeineDrucker.TabIndex = 1;
            this.tabMeineDrucker.Tag = "1";
            this.tabMeineDrucker.Text = "Meine Drucker";
            this.tabMeineDrucker.UseVisualStyleBackColor = true;
            // 
            // tlpDrucker
            // 
            this.tlpDrucker.AutoSize = true;
            this.tlpDrucker.ColumnCount = 11;
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDrucker.Controls.Add(this.ucFavoriteList, 0, 0);
            this.tlpDrucker.Controls.Add(this.asRibbonSeperator2, 1, 0);
            this.tlpDrucker.Controls.Add(this.asRibbonSeperator3, 3, 0);
            this.tlpDrucker.Controls.Add(this.asRibbonSeperator4, 5, 0);
            this.tlpDrucker.Controls.Add(this.ucUserProperties, 8, 0);
            this.tlpDrucker.Controls.Add(this.ucUserPrinterFilter, 4, 0);
            this.tlpDrucker.Controls.Add(this.ucUserSourceShowHide, 6, 0);
            this.tlpDrucker.Controls.Add(this.asRibbonSeperator9, 7, 0);
            this.tlpDrucker.Controls.Add(this.ucPrinter, 2, 0);
            this.tlpDrucker.Controls.Add(this.asRibbonSeperator10, 9, 0);
            this.tlpDrucker.Controls.Add(this.picUserRibbon, 10, 0);
            this.tlpDrucker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDrucker.Location = new System.Drawing.Point(0, 0);
            this.tlpDrucker.Name = "tlpDrucker";
            this.tlpDrucker.RowCount = 1;
            this.tlpDrucker.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDrucker.Size = new System.Drawing.Size(1486, 90);
            this.tlpDrucker.TabIndex = 0;
            // 
            // ucFavoriteList
            // 
            this.ucFavoriteList.AutoSize = true;
            this.ucFavoriteList.Location = new System.Drawing.Point(3, 3);
            this.ucFavoriteList.Name = "ucFavoriteList";
            this.ucFavoriteList.Size = new System.Drawing.Size(248, 84);
            this.ucFavoriteList.TabIndex = 0;
            this.ucFavoriteList.UIResources = null;
            // 
            // asRibbonSeperator2
            // 
            this.asRibbonSeperator2.AutoSize = true;
            this.asRibbonSeperator2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator2.Location = new System.Drawing.Point(257, 3);
            this.asRibbonSeperator2.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator2.Name = "asRibbonSeperator2";
            this.asRibbonSeperator2.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator2.TabIndex = 1;
            // 
            // asRibbonSeperator3
            // 
            this.asRibbonSeperator3.AutoSize = true;
            this.asRibbonSeperator3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator3.Location = new System.Drawing.Point(471, 3);
            this.asRibbonSeperator3.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator3.Name = "asRibbonSeperator3";
            this.asRibbonSeperator3.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator3.TabIndex = 3;
            // 
            // asRibbonSeperator4
            // 
            this.asRibbonSeperator4.AutoSize = true;
            this.asRibbonSeperator4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator4.Location = new System.Drawing.Point(825, 3);
            this.asRibbonSeperator4.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator4.Name = "asRibbonSeperator4";
            this.asRibbonSeperator4.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator4.TabIndex = 5;
            // 
            // ucUserProperties
            // 
            this.ucUserProperties.AutoSize = true;
            this.ucUserProperties.Location = new System.Drawing.Point(945, 3);
            this.ucUserProperties.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucUserProperties.Name = "ucUserProperties";
            this.ucUserProperties.Size = new System.Drawing.Size(70, 84);
            this.ucUserProperties.TabIndex = 8;
            this.ucUserProperties.UIResources = null;
            // 
            // ucUserPrinterFilter
            // 
            this.ucUserPrinterFilter.AutoSize = true;
            this.ucUserPrinterFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucUserPrinterFilter.Location = new System.Drawing.Point(493, 3);
            this.ucUserPrinterFilter.Name = "ucUserPrinterFilter";
            this.ucUserPrinterFilter.Size = new System.Drawing.Size(326, 84);
            this.ucUserPrinterFilter.TabIndex = 4;
            this.ucUserPrinterFilter.UIResources = null;
            // 
            // ucUserSourceShowHide
            // 
            this.ucUserSourceShowHide.AutoSize = true;
            this.ucUserSourceShowHide.Location = new System.Drawing.Point(847, 3);
            this.ucUserSourceShowHide.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucUserSourceShowHide.Name = "ucUserSourceShowHide";
            this.ucUserSourceShowHide.Size = new System.Drawing.Size(70, 84);
            this.ucUserSourceShowHide.TabIndex = 6;
            this.ucUserSourceShowHide.UIResources = null;
            // 
            // asRibbonSeperator9
            // 
            this.asRibbonSeperator9.AutoSize = true;
            this.asRibbonSeperator9.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator9.Location = new System.Drawing.Point(923, 3);
            this.asRibbonSeperator9.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator9.Name = "asRibbonSeperator9";
            this.asRibbonSeperator9.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator9.TabIndex = 7;
            // 
            // ucPrinter
            // 
            this.ucPrinter.AutoSize = true;
            this.ucPrinter.Location = new System.Drawing.Point(279, 3);
            this.ucPrinter.MinimumSize = new System.Drawing.Size(50, 65);
            this.ucPrinter.Name = "ucPrinter";
            this.ucPrinter.Size = new System.Drawing.Size(186, 84);
            this.ucPrinter.TabIndex = 2;
            this.ucPrinter.UIResources = null;
            // 
            // asRibbonSeperator10
            // 
            this.asRibbonSeperator10.AutoSize = true;
            this.asRibbonSeperator10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator10.Location = new System.Drawing.Point(1021, 3);
            this.asRibbonSeperator10.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator10.Name = "asRibbonSeperator10";
            this.asRibbonSeperator10.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator10.TabIndex = 9;
            // 
            // picUserRibbon
            // 
            this.picUserRibbon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picUserRibbon.Location = new System.Drawing.Point(1043, 3);
            this.picUserRibbon.Name = "picUserRibbon";
            this.picUserRibbon.Size = new System.Drawing.Size(460, 84);
            this.picUserRibbon.TabIndex = 10;
            this.picUserRibbon.TabStop = false;
            // 
            // tabAdmin
            // 
            this.tabAdmin.Controls.Add(this.tlpAdmin);
            this.tabAdmin.Location = new System.Drawing.Point(4, 22);
            this.tabAdmin.Name = "tabAdmin";
            this.tabAdmin.Size = new System.Drawing.Size(1486, 90);
            this.tabAdmin.TabIndex = 2;
            this.tabAdmin.Tag = "2";
            this.tabAdmin.Text = "Administrator";
            this.tabAdmin.UseVisualStyleBackColor = true;
            // 
            // tlpAdmin
            // 
            this.tlpAdmin.ColumnCount = 11;
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdmin.Controls.Add(this.ucInfrastructure, 0, 0);
            this.tlpAdmin.Controls.Add(this.asRibbonSeperator5, 1, 0);
            this.tlpAdmin.Controls.Add(this.asRibbonSeperator6, 3, 0);
            this.tlpAdmin.Controls.Add(this.ucAdminFilter, 4, 0);
            this.tlpAdmin.Controls.Add(this.asRibbonSeperator1, 5, 0);
            this.tlpAdmin.Controls.Add(this.ucAdminProperties, 8, 0);
            this.tlpAdmin.Controls.Add(this.ucAdminSourceShowHide, 6, 0);
            this.tlpAdmin.Controls.Add(this.asRibbonSeperator8, 7, 0);
            this.tlpAdmin.Controls.Add(this.asRibbonSeperator11, 9, 0);
            this.tlpAdmin.Controls.Add(this.picAdminRibbon, 10, 0);
            this.tlpAdmin.Controls.Add(this.ucAdminPrinter, 2, 0);
            this.tlpAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAdmin.Location = new System.Drawing.Point(0, 0);
            this.tlpAdmin.Name = "tlpAdmin";
            this.tlpAdmin.RowCount = 1;
            this.tlpAdmin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAdmin.Size = new System.Drawing.Size(192, 74);
            this.tlpAdmin.TabIndex = 0;
            // 
            // ucInfrastructure
            // 
            this.ucInfrastructure.AutoSize = true;
            this.ucInfrastructure.Location = new System.Drawing.Point(3, 3);
            this.ucInfrastructure.MinimumSize = new System.Drawing.Size(50, 65);
            this.ucInfrastructure.Name = "ucInfrastructure";
            this.ucInfrastructure.Size = new System.Drawing.Size(186, 68);
            this.ucInfrastructure.TabIndex = 0;
            this.ucInfrastructure.UIResources = null;
            // 
            // asRibbonSeperator5
            // 
            this.asRibbonSeperator5.AutoSize = true;
            this.asRibbonSeperator5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator5.Location = new System.Drawing.Point(195, 3);
            this.asRibbonSeperator5.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator5.Name = "asRibbonSeperator5";
            this.asRibbonSeperator5.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator5.TabIndex = 1;
            // 
            // asRibbonSeperator6
            // 
            this.asRibbonSeperator6.AutoSize = true;
            this.asRibbonSeperator6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator6.Location = new System.Drawing.Point(347, 3);
            this.asRibbonSeperator6.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator6.Name = "asRibbonSeperator6";
            this.asRibbonSeperator6.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator6.TabIndex = 3;
            // 
            // ucAdminFilter
            // 
            this.ucAdminFilter.AutoSize = true;
            this.ucAdminFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAdminFilter.Location = new System.Drawing.Point(369, 3);
            this.ucAdminFilter.Name = "ucAdminFilter";
            this.ucAdminFilter.Size = new System.Drawing.Size(326, 68);
            this.ucAdminFilter.TabIndex = 6;
            this.ucAdminFilter.UIResources = null;
            // 
            // asRibbonSeperator1
            // 
            this.asRibbonSeperator1.AutoSize = true;
            this.asRibbonSeperator1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator1.Location = new System.Drawing.Point(701, 3);
            this.asRibbonSeperator1.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator1.Name = "asRibbonSeperator1";
            this.asRibbonSeperator1.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator1.TabIndex = 7;
            // 
            // ucAdminProperties
            // 
            this.ucAdminProperties.AutoSize = true;
            this.ucAdminProperties.Location = new System.Drawing.Point(821, 3);
            this.ucAdminProperties.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucAdminProperties.Name = "ucAdminProperties";
            this.ucAdminProperties.Size = new System.Drawing.Size(70, 68);
            this.ucAdminProperties.TabIndex = 10;
            this.ucAdminProperties.UIResources = null;
            // 
            // ucAdminSourceShowHide
            // 
            this.ucAdminSourceShowHide.AutoSize = true;
            this.ucAdminSourceShowHide.Location = new System.Drawing.Point(723, 3);
            this.ucAdminSourceShowHide.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucAdminSourceShowHide.Name = "ucAdminSourceShowHide";
            this.ucAdminSourceShowHide.Size = new System.Drawing.Size(70, 68);
            this.ucAdminSourceShowHide.TabIndex = 8;
            this.ucAdminSourceShowHide.UIResources = null;
            // 
            // asRibbonSeperator8
            // 
            this.asRibbonSeperator8.AutoSize = true;
            this.asRibbonSeperator8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator8.Location = new System.Drawing.Point(799, 3);
            this.asRibbonSeperator8.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator8.Name = "asRibbonSeperator8";
            this.asRibbonSeperator8.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator8.TabIndex = 9;
            // 
            // asRibbonSeperator11
            // 
            this.asRibbonSeperator11.AutoSize = true;
            this.asRibbonSeperator11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator11.Location = new System.Drawing.Point(897, 3);
            this.asRibbonSeperator11.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator11.Name = "asRibbonSeperator11";
            this.asRibbonSeperator11.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator11.TabIndex = 11;
            // 
            // picAdminRibbon
            // 
            this.picAdminRibbon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picAdminRibbon.Location = new System.Drawing.Point(919, 3);
            this.picAdminRibbon.Name = "picAdminRibbon";
            this.picAdminRibbon.Size = new System.Drawing.Size(643, 68);
            this.picAdminRibbon.TabIndex = 12;
            this.picAdminRibbon.TabStop = false;
            // 
            // ucAdminPrinter
            // 
            this.ucAdminPrinter.AutoSize = true;
            this.ucAdminPrinter.Location = new System.Drawing.Point(217, 3);
            this.ucAdminPrinter.Name = "ucAdminPrinter";
            this.ucAdminPrinter.Size = new System.Drawing.Size(124, 68);
            this.ucAdminPrinter.TabIndex = 13;
            this.ucAdminPrinter.UIResources = null;
            // 
            // tabPrintserver
            // 
            this.tabPrintserver.Controls.Add(this.tlyPrintserver);
            this.tabPrintserver.Location = new System.Drawing.Point(4, 22);
            this.tabPrintserver.Name = "tabPrintserver";
            this.tabPrintserver.Size = new System.Drawing.Size(1486, 90);
            this.tabPrintserver.TabIndex = 4;
            this.tabPrintserver.Tag = "3";
            this.tabPrintserver.Text = "Printserver";
            this.tabPrintserver.UseVisualStyleBackColor = true;
            // 
            // tlyPrintserver
            // 
            this.tlyPrintserver.ColumnCount = 11;
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlyPrintserver.Controls.Add(this.asRibbonSeperator15, 1, 0);
            this.tlyPrintserver.Controls.Add(this.asRibbonSeperator16, 3, 0);
            this.tlyPrintserver.Controls.Add(this.ucPrintserverFilter, 4, 0);
            this.tlyPrintserver.Controls.Add(this.asRibbonSeperator17, 5, 0);
            this.tlyPrintserver.Controls.Add(this.ucPrintserverProperties, 8, 0);
            this.tlyPrintserver.Controls.Add(this.ucPrintserverActions, 0, 0);
            this.tlyPrintserver.Controls.Add(this.ucPrintserverHideShow, 6, 0);
            this.tlyPrintserver.Controls.Add(this.asRibbonSeperator18, 7, 0);
            this.tlyPrintserver.Controls.Add(this.asRibbonSeperator19, 9, 0);
            this.tlyPrintserver.Controls.Add(this.picPrintserver, 10, 0);
            this.tlyPrintserver.Controls.Add(this.ucPrintserverPrinter, 2, 0);
            this.tlyPrintserver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlyPrintserver.Location = new System.Drawing.Point(0, 0);
            this.tlyPrintserver.Name = "tlyPrintserver";
            this.tlyPrintserver.RowCount = 1;
            this.tlyPrintserver.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlyPrintserver.Size = new System.Drawing.Size(192, 74);
            this.tlyPrintserver.TabIndex = 1;
            // 
            // asRibbonSeperator15
            // 
            this.asRibbonSeperator15.AutoSize = true;
            this.asRibbonSeperator15.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator15.Location = new System.Drawing.Point(257, 3);
            this.asRibbonSeperator15.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator15.Name = "asRibbonSeperator15";
            this.asRibbonSeperator15.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator15.TabIndex = 3;
            // 
            // asRibbonSeperator16
            // 
            this.asRibbonSeperator16.AutoSize = true;
            this.asRibbonSeperator16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator16.Location = new System.Drawing.Point(409, 3);
            this.asRibbonSeperator16.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator16.Name = "asRibbonSeperator16";
            this.asRibbonSeperator16.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator16.TabIndex = 5;
            // 
            // ucPrintserverFilter
            // 
            this.ucPrintserverFilter.AutoSize = true;
            this.ucPrintserverFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPrintserverFilter.Location = new System.Drawing.Point(431, 3);
            this.ucPrintserverFilter.Name = "ucPrintserverFilter";
            this.ucPrintserverFilter.Size = new System.Drawing.Size(326, 68);
            this.ucPrintserverFilter.TabIndex = 6;
            this.ucPrintserverFilter.UIResources = null;
            // 
            // asRibbonSeperator17
            // 
            this.asRibbonSeperator17.AutoSize = true;
            this.asRibbonSeperator17.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator17.Location = new System.Drawing.Point(763, 3);
            this.asRibbonSeperator17.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator17.Name = "asRibbonSeperator17";
            this.asRibbonSeperator17.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator17.TabIndex = 7;
            // 
            // ucPrintserverProperties
            // 
            this.ucPrintserverProperties.AutoSize = true;
            this.ucPrintserverProperties.Location = new System.Drawing.Point(883, 3);
            this.ucPrintserverProperties.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucPrintserverProperties.Name = "ucPrintserverProperties";
            this.ucPrintserverProperties.Size = new System.Drawing.Size(70, 68);
            this.ucPrintserverProperties.TabIndex = 10;
            this.ucPrintserverProperties.UIResources = null;
            // 
            // ucPrintserverActions
            // 
            this.ucPrintserverActions.AutoSize = true;
            this.ucPrintserverActions.Location = new System.Drawing.Point(3, 3);
            this.ucPrintserverActions.Name = "ucPrintserverActions";
            this.ucPrintserverActions.Size = new System.Drawing.Size(248, 68);
            this.ucPrintserverActions.TabIndex = 2;
            this.ucPrintserverActions.UIResources = null;
            // 
            // ucPrintserverHideShow
            // 
            this.ucPrintserverHideShow.AutoSize = true;
            this.ucPrintserverHideShow.Location = new System.Drawing.Point(785, 3);
            this.ucPrintserverHideShow.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucPrintserverHideShow.Name = "ucPrintserverHideShow";
            this.ucPrintserverHideShow.Size = new System.Drawing.Size(70, 68);
            this.ucPrintserverHideShow.TabIndex = 8;
            this.ucPrintserverHideShow.UIResources = null;
            // 
            // asRibbonSeperator18
            // 
            this.asRibbonSeperator18.AutoSize = true;
            this.asRibbonSeperator18.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator18.Location = new System.Drawing.Point(861, 3);
            this.asRibbonSeperator18.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator18.Name = "asRibbonSeperator18";
            this.asRibbonSeperator18.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator18.TabIndex = 9;
            // 
            // asRibbonSeperator19
            // 
            this.asRibbonSeperator19.AutoSize = true;
            this.asRibbonSeperator19.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator19.Location = new System.Drawing.Point(959, 3);
            this.asRibbonSeperator19.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator19.Name = "asRibbonSeperator19";
            this.asRibbonSeperator19.Size = new System.Drawing.Size(16, 70);
            this.asRibbonSeperator19.TabIndex = 11;
            // 
            // picPrintserver
            // 
            this.picPrintserver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPrintserver.Location = new System.Drawing.Point(981, 3);
            this.picPrintserver.Name = "picPrintserver";
            this.picPrintserver.Size = new System.Drawing.Size(581, 68);
            this.picPrintserver.TabIndex = 12;
            this.picPrintserver.TabStop = false;
            // 
            // ucPrintserverPrinter
            // 
            this.ucPrintserverPrinter.AutoSize = true;
            this.ucPrintserverPrinter.Location = new System.Drawing.Point(279, 3);
            this.ucPrintserverPrinter.Name = "ucPrintserverPrinter";
            this.ucPrintserverPrinter.Size = new System.Drawing.Size(124, 68);
            this.ucPrintserverPrinter.TabIndex = 13;
            this.ucPrintserverPrinter.UIResources = null;
            // 
            // tabAccess
            // 
            this.tabAccess.Controls.Add(this.tlpAccessControl);
            this.tabAccess.Location = new System.Drawing.Point(4, 22);
            this.tabAccess.Name = "tabAccess";
            this.tabAccess.Size = new System.Drawing.Size(1486, 90);
            this.tabAccess.TabIndex = 5;
            this.tabAccess.Tag = "4";
            this.tabAccess.Text = "Auto Connect";
            this.tabAccess.UseVisualStyleBackColor = true;
            // 
            // tlpAccessControl
            // 
            this.tlpAccessControl.ColumnCount = 13;
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccessControl.Controls.Add(this.ucListContainers, 0, 0);
            this.tlpAccessControl.Controls.Add(this.asRibbonSeperator7, 1, 0);
            this.tlpAccessControl.Controls.Add(this.asRibbonSeperator14, 5, 0);
            this.tlpAccessControl.Controls.Add(this.picAccessControl, 12, 0);
            this.tlpAccessControl.Controls.Add(this.ucAutoConnectActions, 4, 0);
            this.tlpAccessControl.Controls.Add(this.ucAutoConnectListActions, 2, 0);
            this.tlpAccessControl.Controls.Add(this.asRibbonSeperator20, 3, 0);
            this.tlpAccessControl.Controls.Add(this.ucAutoConnectProperties, 10, 0);
            this.tlpAccessControl.Controls.Add(this.asRibbonSeperator21, 11, 0);
            this.tlpAccessControl.Controls.Add(this.ucAutoConnectFilter, 6, 0);
            this.tlpAccessControl.Controls.Add(this.asRibbonSeperator22, 7, 0);
            this.tlpAccessControl.Controls.Add(this.ucAutoConnectHideShow, 8, 0);
            this.tlpAccessControl.Controls.Add(this.asRibbonSeperator23, 9, 0);
            this.tlpAccessControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAccessControl.Location = new System.Drawing.Point(0, 0);
            this.tlpAccessControl.Name = "tlpAccessControl";
            this.tlpAccessControl.RowCount = 1;
            this.tlpAccessControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAccessControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tlpAccessControl.Size = new System.Drawing.Size(1486, 90);
            this.tlpAccessControl.TabIndex = 1;
            // 
            // ucListContainers
            // 
            this.ucListContainers.AutoSize = true;
            this.ucListContainers.Location = new System.Drawing.Point(3, 3);
            this.ucListContainers.MinimumSize = new System.Drawing.Size(50, 65);
            this.ucListContainers.Name = "ucListContainers";
            this.ucListContainers.Size = new System.Drawing.Size(186, 84);
            this.ucListContainers.TabIndex = 0;
            this.ucListContainers.UIResources = null;
            // 
            // asRibbonSeperator7
            // 
            this.asRibbonSeperator7.AutoSize = true;
            this.asRibbonSeperator7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator7.Location = new System.Drawing.Point(195, 3);
            this.asRibbonSeperator7.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator7.Name = "asRibbonSeperator7";
            this.asRibbonSeperator7.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator7.TabIndex = 1;
            // 
            // asRibbonSeperator14
            // 
            this.asRibbonSeperator14.AutoSize = true;
            this.asRibbonSeperator14.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator14.Location = new System.Drawing.Point(623, 3);
            this.asRibbonSeperator14.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator14.Name = "asRibbonSeperator14";
            this.asRibbonSeperator14.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator14.TabIndex = 3;
            // 
            // picAccessControl
            // 
            this.picAccessControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picAccessControl.Location = new System.Drawing.Point(1195, 3);
            this.picAccessControl.Name = "picAccessControl";
            this.picAccessControl.Size = new System.Drawing.Size(1056, 84);
            this.picAccessControl.TabIndex = 12;
            this.picAccessControl.TabStop = false;
            // 
            // ucAutoConnectActions
            // 
            this.ucAutoConnectActions.AutoSize = true;
            this.ucAutoConnectActions.Location = new System.Drawing.Point(369, 3);
            this.ucAutoConnectActions.Name = "ucAutoConnectActions";
            this.ucAutoConnectActions.Size = new System.Drawing.Size(248, 84);
            this.ucAutoConnectActions.TabIndex = 13;
            this.ucAutoConnectActions.UIResources = null;
            // 
            // ucAutoConnectListActions
            // 
            this.ucAutoConnectListActions.AutoSize = true;
            this.ucAutoConnectListActions.Location = new System.Drawing.Point(217, 3);
            this.ucAutoConnectListActions.Name = "ucAutoConnectListActions";
            this.ucAutoConnectListActions.Size = new System.Drawing.Size(124, 84);
            this.ucAutoConnectListActions.TabIndex = 14;
            this.ucAutoConnectListActions.UIResources = null;
            // 
            // asRibbonSeperator20
            // 
            this.asRibbonSeperator20.AutoSize = true;
            this.asRibbonSeperator20.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator20.Location = new System.Drawing.Point(347, 3);
            this.asRibbonSeperator20.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator20.Name = "asRibbonSeperator20";
            this.asRibbonSeperator20.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator20.TabIndex = 15;
            // 
            // ucAutoConnectProperties
            // 
            this.ucAutoConnectProperties.AutoSize = true;
            this.ucAutoConnectProperties.Location = new System.Drawing.Point(1097, 3);
            this.ucAutoConnectProperties.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucAutoConnectProperties.Name = "ucAutoConnectProperties";
            this.ucAutoConnectProperties.Size = new System.Drawing.Size(70, 84);
            this.ucAutoConnectProperties.TabIndex = 16;
            this.ucAutoConnectProperties.UIResources = null;
            // 
            // asRibbonSeperator21
            // 
            this.asRibbonSeperator21.AutoSize = true;
            this.asRibbonSeperator21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator21.Location = new System.Drawing.Point(1173, 3);
            this.asRibbonSeperator21.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator21.Name = "asRibbonSeperator21";
            this.asRibbonSeperator21.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator21.TabIndex = 17;
            // 
            // ucAutoConnectFilter
            // 
            this.ucAutoConnectFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAutoConnectFilter.Location = new System.Drawing.Point(645, 3);
            this.ucAutoConnectFilter.Name = "ucAutoConnectFilter";
            this.ucAutoConnectFilter.Size = new System.Drawing.Size(326, 84);
            this.ucAutoConnectFilter.TabIndex = 18;
            this.ucAutoConnectFilter.UIResources = null;
            // 
            // asRibbonSeperator22
            // 
            this.asRibbonSeperator22.AutoSize = true;
            this.asRibbonSeperator22.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator22.Location = new System.Drawing.Point(977, 3);
            this.asRibbonSeperator22.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator22.Name = "asRibbonSeperator22";
            this.asRibbonSeperator22.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator22.TabIndex = 19;
            // 
            // ucAutoConnectHideShow
            // 
            this.ucAutoConnectHideShow.AutoSize = true;
            this.ucAutoConnectHideShow.Location = new System.Drawing.Point(999, 3);
            this.ucAutoConnectHideShow.MinimumSize = new System.Drawing.Size(70, 0);
            this.ucAutoConnectHideShow.Name = "ucAutoConnectHideShow";
            this.ucAutoConnectHideShow.Size = new System.Drawing.Size(70, 84);
            this.ucAutoConnectHideShow.TabIndex = 20;
            this.ucAutoConnectHideShow.UIResources = null;
            // 
            // asRibbonSeperator23
            // 
            this.asRibbonSeperator23.AutoSize = true;
            this.asRibbonSeperator23.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asRibbonSeperator23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asRibbonSeperator23.Location = new System.Drawing.Point(1075, 3);
            this.asRibbonSeperator23.MinimumSize = new System.Drawing.Size(0, 70);
            this.asRibbonSeperator23.Name = "asRibbonSeperator23";
            this.asRibbonSeperator23.Size = new System.Drawing.Size(16, 84);
            this.asRibbonSeperator23.TabIndex = 21;
            // 
            // tabHelp
            // 
            this.tabHelp.Controls.Add(this.tlpHelp);
            this.tabHelp.Location = new System.Drawing.Point(4, 22);
            this.tabHelp.Name = "tabHelp";
            this.tabHelp.Size = new System.Drawing.Size(1486, 90);
            this.tabHelp.TabIndex = 3;
            this.tabHelp.Tag = "5";
            this.tabHelp.Text = "Help";
            this.tabHelp.UseVisualStyleBackColor = true;
            // 
            // tlpHelp
            // 
            this.tlpHelp.ColumnCount = 3;
            this.tlpHelp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHelp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHelp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHelp.Location = new System.Drawing.Point(0, 0);
            this.tlpHelp.Name = "tlpHelp";
            this.tlpHelp.RowCount = 1;
            this.tlpHelp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHelp.Size = new System.Drawing.Size(192, 74);
            this.tlpHelp.TabIndex = 1;
            // 
            // splitMainForm
            // 
            this.splitMainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMainForm.Location = new System.Drawing.Point(0, 141);
            this.splitMainForm.Name = "splitMainForm";
            this.splitMainForm.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMainForm.Panel1
            // 
            this.splitMainForm.Panel1.Controls.Add(this.pnlWorkspace);
            // 
            // splitMainForm.Panel2
            // 
            this.splitMainForm.Panel2.Controls.Add(this.panP2Control);
            this.splitMainForm.Panel2.Controls.Add(this.btnCollapseLog);
            this.splitMainForm.Panel2MinSize = 20;
            this.splitMainForm.Size = new System.Drawing.Size(1494, 589);
            this.splitMainForm.SplitterDistance = 486;
            this.splitMainForm.TabIndex = 1;
            // 
            // pnlWorkspace
            // 
            this.pnlWorkspace.Controls.Add(this.workspaceHelp);
            this.pnlWorkspace.Controls.Add(this.workspacePrintservers);
            this.pnlWorkspace.Controls.Add(this.workspaceAccessControl);
            this.pnlWorkspace.Controls.Add(this.workspaceUser);
            this.pnlWorkspace.Controls.Add(this.workspaceDatei);
            this.pnlWorkspace.Controls.Add(this.workspaceAdmin);
            this.pnlWorkspace.Controls.Add(this.panSeparator);
            this.pnlWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWorkspace.Location = new System.Drawing.Point(0, 0);
            this.pnlWorkspace.Name = "pnlWorkspace";
            this.pnlWorkspace.Size = new System.Drawing.Size(1494, 486);
            this.pnlWorkspace.TabIndex = 0;
            // 
            // workspaceHelp
            // 
            this.workspaceHelp.Location = new System.Drawing.Point(783, 138);
            this.workspaceHelp.Name = "workspaceHelp";
            this.workspaceHelp.Size = new System.Drawing.Size(300, 300);
            this.workspaceHelp.TabIndex = 11;
            this.workspaceHelp.UIResources = null;
            // 
            // workspacePrintservers
            // 
            this.workspacePrintservers.Location = new System.Drawing.Point(1171, 367);
            this.workspacePrintservers.Name = "workspacePrintservers";
            this.workspacePrintservers.Size = new System.Drawing.Size(291, 164);
            this.workspacePrintservers.TabIndex = 10;
            this.workspacePrintservers.UIResources = null;
            // 
            // workspaceAccessControl
            // 
            this.workspaceAccessControl.Location = new System.Drawing.Point(1160, 232);
            this.workspaceAccessControl.Name = "workspaceAccessControl";
            this.workspaceAccessControl.Size = new System.Drawing.Size(278, 129);
            this.workspaceAccessControl.TabIndex = 9;
            this.workspaceAccessControl.UIResources = null;
            // 
            // workspaceUser
            // 
            this.workspaceUser.Location = new System.Drawing.Point(1182, 81);
            this.workspaceUser.Name = "workspaceUser";
            this.workspaceUser.Size = new System.Drawing.Size(280, 130);
            this.workspaceUser.TabIndex = 8;
            this.workspaceUser.UIResources = null;
            // 
            // workspaceDatei
            // 
            this.workspaceDatei.Location = new System.Drawing.Point(0, 75);
            this.workspaceDatei.Name = "workspaceDatei";
            this.workspaceDatei.Size = new System.Drawing.Size(400, 425);
            this.workspaceDatei.TabIndex = 2;
            this.workspaceDatei.UIResources = null;
            // 
            // workspaceAdmin
            // 
            this.workspaceAdmin.Location = new System.Drawing.Point(1200, 188);
            this.workspaceAdmin.Name = "workspaceAdmin";
            this.workspaceAdmin.Size = new System.Drawing.Size(328, 216);
            this.workspaceAdmin.TabIndex = 5;
            this.workspaceAdmin.UIResources = null;
            // 
            // panSeparator
            // 
            this.panSeparator.BackColor = System.Drawing.SystemColors.Window;
            this.panSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSeparator.Location = new System.Drawing.Point(0, 0);
            this.panSeparator.Name = "panSeparator";
            this.panSeparator.Size = new System.Drawing.Size(1494, 75);
            this.panSeparator.TabIndex = 7;
            // 
            // panP2Control
            // 
            this.panP2Control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panP2Control.Location = new System.Drawing.Point(0, 20);
            this.panP2Control.Name = "panP2Control";
            this.panP2Control.Size = new System.Drawing.Size(1494, 79);
            this.panP2Control.TabIndex = 1;
            // 
            // btnCollapseLog
            // 
            this.btnCollapseLog.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCollapseLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollapseLog.Location = new System.Drawing.Point(0, 0);
            this.btnCollapseLog.MinimumSize = new System.Drawing.Size(0, 15);
            this.btnCollapseLog.Name = "btnCollapseLog";
            this.btnCollapseLog.Size = new System.Drawing.Size(1494, 20);
            this.btnCollapseLog.TabIndex = 0;
            this.btnCollapseLog.Text = "v";
            this.btnCollapseLog.UseVisualStyleBackColor = true;
            this.btnCollapseLog.Click += new System.EventHandler(this.btnCollapseLog_Click);
            // 
            // cmsUserFavoriteList
            // 
            this.cmsUserFavoriteList.Items.AddRange(new ToolStripItem[] {
            this.tsmUFLNewList,
            this.tsmUFLRenameList,
            this.tsmUFLRemoveList,
            this.toolStripSeparator12,
            this.tsmUFLExecuteList,
            this.toolStripSeparator13,
            this.tsmUFLSetDefaultPrinter,
            this.tsmUFLOpenPrinterQueue,
            this.tsmUFLPrintTestpage,
            this.tsmUFLRemovePrinter,
            this.toolStripSeparator14,
            this.tsmUFLSave,
            this.toolStripSeparator4,
            this.tsmUFLRefresh,
            this.toolStripSeparator5,
            this.tsmUFLGoOffline,
            this.toolStripSeparator15,
            this.tsmUFLProperties});
            this.cmsUserFavoriteList.Name = "cmsUserFavoriteList";
            this.cmsUserFavoriteList.Size = new System.Drawing.Size(178, 304);
            // 
            // tsmUFLNewList
            // 
            this.tsmUFLNewList.Name = "tsmUFLNewList";
            this.tsmUFLNewList.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLNewList.Text = "New favorite list";
            // 
            // tsmUFLRenameList
            // 
            this.tsmUFLRenameList.Name = "tsmUFLRenameList";
            this.tsmUFLRenameList.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLRenameList.Text = "Rename list";
            // 
            // tsmUFLRemoveList
            // 
            this.tsmUFLRemoveList.Name = "tsmUFLRemoveList";
            this.tsmUFLRemoveList.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLRemoveList.Text = "Remove list";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(174, 6);
            // 
            // tsmUFLExecuteList
            // 
            this.tsmUFLExecuteList.Name = "tsmUFLExecuteList";
            this.tsmUFLExecuteList.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLExecuteList.Text = "Execute list";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(174, 6);
            // 
            // tsmUFLSetDefaultPrinter
            // 
            this.tsmUFLSetDefaultPrinter.Name = "tsmUFLSetDefaultPrinter";
            this.tsmUFLSetDefaultPrinter.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLSetDefaultPrinter.Text = "Set default printer";
            // 
            // tsmUFLOpenPrinterQueue
            // 
            this.tsmUFLOpenPrinterQueue.Name = "tsmUFLOpenPrinterQueue";
            this.tsmUFLOpenPrinterQueue.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLOpenPrinterQueue.Text = "Open Printer queue";
            // 
            // tsmUFLPrintTestpage
            // 
            this.tsmUFLPrintTestpage.Name = "tsmUFLPrintTestpage";
            this.tsmUFLPrintTestpage.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLPrintTestpage.Text = "Print Test page";
            // 
            // tsmUFLRemovePrinter
            // 
            this.tsmUFLRemovePrinter.Name = "tsmUFLRemovePrinter";
            this.tsmUFLRemovePrinter.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLRemovePrinter.Text = "Remove printer";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(174, 6);
            // 
            // tsmUFLSave
            // 
            this.tsmUFLSave.Name = "tsmUFLSave";
            this.tsmUFLSave.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLSave.Text = "Save";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(174, 6);
            // 
            // tsmUFLRefresh
            // 
            this.tsmUFLRefresh.Name = "tsmUFLRefresh";
            this.tsmUFLRefresh.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLRefresh.Text = "Refresh";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(174, 6);
            // 
            // tsmUFLGoOffline
            // 
            this.tsmUFLGoOffline.Name = "tsmUFLGoOffline";
            this.tsmUFLGoOffline.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLGoOffline.Text = "Offline";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(174, 6);
            // 
            // tsmUFLProperties
            // 
            this.tsmUFLProperties.Name = "tsmUFLProperties";
            this.tsmUFLProperties.Size = new System.Drawing.Size(177, 22);
            this.tsmUFLProperties.Text = "Properties";
            // 
            // cmsUserFavoriteListPrinter
            // 
            this.cmsUserFavoriteListPrinter.Items.AddRange(new ToolStripItem[] {
            this.tsmUFPSetDefaultPrinter,
            this.tsmUFPRemovePrinter,
            this.toolStripSeparator11,
            this.tsmUFPExecuteList,
            this.toolStripSeparator10,
            this.tsmUFPSave,
            this.toolStripSeparator6,
            this.tsmUFPRefresh,
            this.toolStripSeparator7,
            this.tsmUFPGoOffline,
            this.toolStripSeparator16,
            this.tsmUFPProperties});
            this.cmsUserFavoriteListPrinter.Name = "cmsUserFavoriteList";
            this.cmsUserFavoriteListPrinter.Size = new System.Drawing.Size(169, 188);
            // 
            // tsmUFPSetDefaultPrinter
            // 
            this.tsmUFPSetDefaultPrinter.Name = "tsmUFPSetDefaultPrinter";
            this.tsmUFPSetDefaultPrinter.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPSetDefaultPrinter.Text = "Set default printer";
            // 
            // tsmUFPRemovePrinter
            // 
            this.tsmUFPRemovePrinter.Name = "tsmUFPRemovePrinter";
            this.tsmUFPRemovePrinter.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPRemovePrinter.Text = "Remove printer";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmUFPExecuteList
            // 
            this.tsmUFPExecuteList.Name = "tsmUFPExecuteList";
            this.tsmUFPExecuteList.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPExecuteList.Text = "Execute list";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmUFPSave
            // 
            this.tsmUFPSave.Name = "tsmUFPSave";
            this.tsmUFPSave.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPSave.Text = "Save";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmUFPRefresh
            // 
            this.tsmUFPRefresh.Name = "tsmUFPRefresh";
            this.tsmUFPRefresh.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPRefresh.Text = "Refresh";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmUFPGoOffline
            // 
            this.tsmUFPGoOffline.Name = "tsmUFPGoOffline";
            this.tsmUFPGoOffline.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPGoOffline.Text = "Offline";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmUFPProperties
            // 
            this.tsmUFPProperties.Name = "tsmUFPProperties";
            this.tsmUFPProperties.Size = new System.Drawing.Size(168, 22);
            this.tsmUFPProperties.Text = "Properties";
            // 
            // cmsDefault
            // 
            this.cmsDefault.Items.AddRange(new ToolStripItem[] {
            this.tsmSave,
            this.toolStripSeparator8,
            this.tsmRefresh,
            this.toolStripSeparator9,
            this.tsmOffline});
            this.cmsDefault.Name = "cmsUserFavoriteList";
            this.cmsDefault.Size = new System.Drawing.Size(114, 82);
            // 
            // tsmSave
            // 
            this.tsmSave.Name = "tsmSave";
            this.tsmSave.Size = new System.Drawing.Size(113, 22);
            this.tsmSave.Text = "Save";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(110, 6);
            // 
            // tsmRefresh
            // 
            this.tsmRefresh.Name = "tsmRefresh";
            this.tsmRefresh.Size = new System.Drawing.Size(113, 22);
            this.tsmRefresh.Text = "Refresh";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(110, 6);
            // 
            // tsmOffline
            // 
            this.tsmOffline.Name = "tsmOffline";
            this.tsmOffline.Size = new System.Drawing.Size(113, 22);
            this.tsmOffline.Text = "Offline";
            // 
            // cmsOffline
            // 
            this.cmsOffline.Items.AddRange(new ToolStripItem[] {
            this.tsmOnline});
            this.cmsOffline.Name = "cmsUserFavoriteList";
            this.cmsOffline.Size = new System.Drawing.Size(110, 26);
            // 
            // tsmOnline
            // 
            this.tsmOnline.Name = "tsmOnline";
            this.tsmOnline.Size = new System.Drawing.Size(109, 22);
            this.tsmOnline.Text = "Online";
            // 
            // cmsUserInf
            // 
            this.cmsUserInf.Items.AddRange(new ToolStripItem[] {
            this.tsmUIPAssignPrinter,
            this.toolStripSeparator19,
            this.tsmUIPSave,
            this.toolStripSeparator17,
            this.tsmUIPRefresh,
            this.toolStripSeparator18,
            this.tsmUIPGoOffline,
            this.toolStripSeparator20,
            this.tsmUIPProperties});
            this.cmsUserInf.Name = "cmsUserFavoriteList";
            this.cmsUserInf.Size = new System.Drawing.Size(148, 138);
            // 
            // tsmUIPAssignPrinter
            // 
            this.tsmUIPAssignPrinter.Name = "tsmUIPAssignPrinter";
            this.tsmUIPAssignPrinter.Size = new System.Drawing.Size(147, 22);
            this.tsmUIPAssignPrinter.Text = "Assign printer";
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmUIPSave
            // 
            this.tsmUIPSave.Name = "tsmUIPSave";
            this.tsmUIPSave.Size = new System.Drawing.Size(147, 22);
            this.tsmUIPSave.Text = "Save";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmUIPRefresh
            // 
            this.tsmUIPRefresh.Name = "tsmUIPRefresh";
            this.tsmUIPRefresh.Size = new System.Drawing.Size(147, 22);
            this.tsmUIPRefresh.Text = "Refresh";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmUIPGoOffline
            // 
            this.tsmUIPGoOffline.Name = "tsmUIPGoOffline";
            this.tsmUIPGoOffline.Size = new System.Drawing.Size(147, 22);
            this.tsmUIPGoOffline.Text = "Offline";
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmUIPProperties
            // 
            this.tsmUIPProperties.Name = "tsmUIPProperties";
            this.tsmUIPProperties.Size = new System.Drawing.Size(147, 22);
            this.tsmUIPProperties.Text = "Properties";
            // 
            // cmsDefaultX
            // 
            this.cmsDefaultX.Items.AddRange(new ToolStripItem[] {
            this.tsmDefXSave,
            this.toolStripSeparator21,
            this.tsmDefXRefresh,
            this.toolStripSeparator22,
            this.tsmDefXOffline,
            this.toolStripSeparator23,
            this.tsmDefXProps});
            this.cmsDefaultX.Name = "cmsUserFavoriteList";
            this.cmsDefaultX.Size = new System.Drawing.Size(128, 110);
            // 
            // tsmDefXSave
            // 
            this.tsmDefXSave.Name = "tsmDefXSave";
            this.tsmDefXSave.Size = new System.Drawing.Size(127, 22);
            this.tsmDefXSave.Text = "Save";
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmDefXRefresh
            // 
            this.tsmDefXRefresh.Name = "tsmDefXRefresh";
            this.tsmDefXRefresh.Size = new System.Drawing.Size(127, 22);
            this.tsmDefXRefresh.Text = "Refresh";
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmDefXOffline
            // 
            this.tsmDefXOffline.Name = "tsmDefXOffline";
            this.tsmDefXOffline.Size = new System.Drawing.Size(127, 22);
            this.tsmDefXOffline.Text = "Offline";
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmDefXProps
            // 
            this.tsmDefXProps.Name = "tsmDefXProps";
            this.tsmDefXProps.Size = new System.Drawing.Size(127, 22);
            this.tsmDefXProps.Text = "Properties";
            // 
            // cmsPSTree
            // 
            this.cmsPSTree.Items.AddRange(new ToolStripItem[] {
            this.tsmPSNewPS,
            this.tsmPSEditPS,
            this.tsmPSRemovePS,
            this.toolStripSeparator27,
            this.tsmPSReadPS,
            this.toolStripSeparator28,
            this.tsmPSReadPrinterPermissions,
            this.tsmPSPrintTestPage,
            this.tsmPSRemovePrinter,
            this.toolStripSeparator29,
            this.tsmPSSave,
            this.toolStripSeparator24,
            this.tsmPSRefresh,
            this.toolStripSeparator25,
            this.tsmPSGoOnline,
            this.toolStripSeparator26,
            this.tsmPSProps});
            this.cmsPSTree.Name = "cmsUserFavoriteList";
            this.cmsPSTree.Size = new System.Drawing.Size(167, 304);
            // 
            // tsmPSNewPS
            // 
            this.tsmPSNewPS.Name = "tsmPSNewPS";
            this.tsmPSNewPS.Size = new System.Drawing.Size(166, 22);
            this.tsmPSNewPS.Text = "New Print server";
            // 
            // tsmPSEditPS
            // 
            this.tsmPSEditPS.Name = "tsmPSEditPS";
            this.tsmPSEditPS.Size = new System.Drawing.Size(166, 22);
            this.tsmPSEditPS.Text = "Edit";
            // 
            // tsmPSRemovePS
            // 
            this.tsmPSRemovePS.Name = "tsmPSRemovePS";
            this.tsmPSRemovePS.Size = new System.Drawing.Size(166, 22);
            this.tsmPSRemovePS.Text = "Remove";
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmPSReadPS
            // 
            this.tsmPSReadPS.Name = "tsmPSReadPS";
            this.tsmPSReadPS.Size = new System.Drawing.Size(166, 22);
            this.tsmPSReadPS.Text = "Read";
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.toolStripSeparator28.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmPSReadPrinterPermissions
            // 
            this.tsmPSReadPrinterPermissions.Name = "tsmPSReadPrinterPermissions";
            this.tsmPSReadPrinterPermissions.Size = new System.Drawing.Size(166, 22);
            this.tsmPSReadPrinterPermissions.Text = "Read Permissions";
            // 
            // tsmPSPrintTestPage
            // 
            this.tsmPSPrintTestPage.Name = "tsmPSPrintTestPage";
            this.tsmPSPrintTestPage.Size = new System.Drawing.Size(166, 22);
            this.tsmPSPrintTestPage.Text = "Print test page";
            // 
            // tsmPSRemovePrinter
            // 
            this.tsmPSRemovePrinter.Name = "tsmPSRemovePrinter";
            this.tsmPSRemovePrinter.Size = new System.Drawing.Size(166, 22);
            this.tsmPSRemovePrinter.Text = "Remove Printer";
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmPSSave
            // 
            this.tsmPSSave.Name = "tsmPSSave";
            this.tsmPSSave.Size = new System.Drawing.Size(166, 22);
            this.tsmPSSave.Text = "Save";
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmPSRefresh
            // 
            this.tsmPSRefresh.Name = "tsmPSRefresh";
            this.tsmPSRefresh.Size = new System.Drawing.Size(166, 22);
            this.tsmPSRefresh.Text = "Refresh";
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmPSGoOnline
            // 
            this.tsmPSGoOnline.Name = "tsmPSGoOnline";
            this.tsmPSGoOnline.Size = new System.Drawing.Size(166, 22);
            this.tsmPSGoOnline.Text = "Offline";
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(163, 6);
            // 
            // tsmPSProps
            // 
            this.tsmPSProps.Name = "tsmPSProps";
            this.tsmPSProps.Size = new System.Drawing.Size(166, 22);
            this.tsmPSProps.Text = "Properties";
            // 
            // cmsAdminInfTree
            // 
            this.cmsAdminInfTree.Items.AddRange(new ToolStripItem[] {
            this.tsmAISNewObject,
            this.tsmAISEditObject,
            this.tsmAISRemoveObject,
            this.toolStripSeparator30,
            this.tsmAISRemovePrinter,
            this.toolStripSeparator32,
            this.tsmAISSave,
            this.toolStripSeparator33,
            this.tsmAISRefresh,
            this.toolStripSeparator34,
            this.tsmAISGoOffline,
            this.toolStripSeparator35,
            this.tsmAISProps});
            this.cmsAdminInfTree.Name = "cmsUserFavoriteList";
            this.cmsAdminInfTree.Size = new System.Drawing.Size(156, 210);
            // 
            // tsmAISNewObject
            // 
            this.tsmAISNewObject.Name = "tsmAISNewObject";
            this.tsmAISNewObject.Size = new System.Drawing.Size(155, 22);
            this.tsmAISNewObject.Text = "New Object";
            // 
            // tsmAISEditObject
            // 
            this.tsmAISEditObject.Name = "tsmAISEditObject";
            this.tsmAISEditObject.Size = new System.Drawing.Size(155, 22);
            this.tsmAISEditObject.Text = "Edit Object";
            // 
            // tsmAISRemoveObject
            // 
            this.tsmAISRemoveObject.Name = "tsmAISRemoveObject";
            this.tsmAISRemoveObject.Size = new System.Drawing.Size(155, 22);
            this.tsmAISRemoveObject.Text = "Remove Object";
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmAISRemovePrinter
            // 
            this.tsmAISRemovePrinter.Name = "tsmAISRemovePrinter";
            this.tsmAISRemovePrinter.Size = new System.Drawing.Size(155, 22);
            this.tsmAISRemovePrinter.Text = "Remove Printer";
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.toolStripSeparator32.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmAISSave
            // 
            this.tsmAISSave.Name = "tsmAISSave";
            this.tsmAISSave.Size = new System.Drawing.Size(155, 22);
            this.tsmAISSave.Text = "Save";
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.toolStripSeparator33.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmAISRefresh
            // 
            this.tsmAISRefresh.Name = "tsmAISRefresh";
            this.tsmAISRefresh.Size = new System.Drawing.Size(155, 22);
            this.tsmAISRefresh.Text = "Refresh";
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            this.toolStripSeparator34.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmAISGoOffline
            // 
            this.tsmAISGoOffline.Name = "tsmAISGoOffline";
            this.tsmAISGoOffline.Size = new System.Drawing.Size(155, 22);
            this.tsmAISGoOffline.Text = "Offline";
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            this.toolStripSeparator35.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmAISProps
            // 
            this.tsmAISProps.Name = "tsmAISProps";
            this.tsmAISProps.Size = new System.Drawing.Size(155, 22);
            this.tsmAISProps.Text = "Properties";
            // 
            // imgMain
            // 
            this.imgMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgMain.ImageSize = new System.Drawing.Size(16, 16);
            this.imgMain.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmsInfPSTree
            // 
            this.cmsInfPSTree.Items.AddRange(new ToolStripItem[] {
            this.tsmIPTAssignPrinter,
            this.toolStripSeparator1,
            this.tsmIPTSave,
            this.toolStripSeparator2,
            this.tsmIPTRefresh,
            this.toolStripSeparator3,
            this.tsmIPTGoOffline,
            this.toolStripSeparator31,
            this.tsmIPTProps});
            this.cmsInfPSTree.Name = "cmsUserFavoriteList";
            this.cmsInfPSTree.Size = new System.Drawing.Size(148, 138);
            // 
            // tsmIPTAssignPrinter
            // 
            this.tsmIPTAssignPrinter.Name = "tsmIPTAssignPrinter";
            this.tsmIPTAssignPrinter.Size = new System.Drawing.Size(147, 22);
            this.tsmIPTAssignPrinter.Text = "Assign printer";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmIPTSave
            // 
            this.tsmIPTSave.Name = "tsmIPTSave";
            this.tsmIPTSave.Size = new System.Drawing.Size(147, 22);
            this.tsmIPTSave.Text = "Save";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmIPTRefresh
            // 
            this.tsmIPTRefresh.Name = "tsmIPTRefresh";
            this.tsmIPTRefresh.Size = new System.Drawing.Size(147, 22);
            this.tsmIPTRefresh.Text = "Refresh";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmIPTGoOffline
            // 
            this.tsmIPTGoOffline.Name = "tsmIPTGoOffline";
            this.tsmIPTGoOffline.Size = new System.Drawing.Size(147, 22);
            this.tsmIPTGoOffline.Text = "Offline";
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.toolStripSeparator31.Size = new System.Drawing.Size(144, 6);
            // 
            // tsmIPTProps
            // 
            this.tsmIPTProps.Name = "tsmIPTProps";
            this.tsmIPTProps.Size = new System.Drawing.Size(147, 22);
            this.tsmIPTProps.Text = "Properties";
            // 
            // cmsAutoConnectSourceTree
            // 
            this.cmsAutoConnectSourceTree.Items.AddRange(new ToolStripItem[] {
            this.tsmACSTAssignList,
            this.toolStripSeparator39,
            this.tsmACSTSave,
            this.toolStripSeparator36,
            this.tsmACSTRefresh,
            this.toolStripSeparator37,
            this.tsmACSTOffline,
            this.toolStripSeparator38,
            this.tsmACSTProps});
            this.cmsAutoConnectSourceTree.Name = "cmsUserFavoriteList";
            this.cmsAutoConnectSourceTree.Size = new System.Drawing.Size(128, 138);
            // 
            // tsmACSTAssignList
            // 
            this.tsmACSTAssignList.Name = "tsmACSTAssignList";
            this.tsmACSTAssignList.Size = new System.Drawing.Size(127, 22);
            this.tsmACSTAssignList.Text = "Assign list";
            // 
            // toolStripSeparator39
            // 
            this.toolStripSeparator39.Name = "toolStripSeparator39";
            this.toolStripSeparator39.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmACSTSave
            // 
            this.tsmACSTSave.Name = "tsmACSTSave";
            this.tsmACSTSave.Size = new System.Drawing.Size(127, 22);
            this.tsmACSTSave.Text = "Save";
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            this.toolStripSeparator36.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmACSTRefresh
            // 
            this.tsmACSTRefresh.Name = "tsmACSTRefresh";
            this.tsmACSTRefresh.Size = new System.Drawing.Size(127, 22);
            this.tsmACSTRefresh.Text = "Refresh";
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            this.toolStripSeparator37.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmACSTOffline
            // 
            this.tsmACSTOffline.Name = "tsmACSTOffline";
            this.tsmACSTOffline.Size = new System.Drawing.Size(127, 22);
            this.tsmACSTOffline.Text = "Offline";
            // 
            // toolStripSeparator38
            // 
            this.toolStripSeparator38.Name = "toolStripSeparator38";
            this.toolStripSeparator38.Size = new System.Drawing.Size(124, 6);
            // 
            // tsmACSTProps
            // 
            this.tsmACSTProps.Name = "tsmACSTProps";
            this.tsmACSTProps.Size = new System.Drawing.Size(127, 22);
            this.tsmACSTProps.Text = "Properties";
            // 
            // cmsAutoConnectTargetTree
            // 
            this.cmsAutoConnectTargetTree.Items.AddRange(new ToolStripItem[] {
            this.tsmACTTNewItem,
            this.tsmACTTEditItem,
            this.tsmACTTRemoveItem,
            this.toolStripSeparator44,
            this.tsmACTTRemoveList,
            this.tssACTTAdv,
            this.tsmACTTAddGroup,
            this.tsmACTTAssignAccount,
            this.tsmACTTSetSettings,
            this.toolStripSeparator40,
            this.tsmACTTSave,
            this.toolStripSeparator41,
            this.tsmACTTRefresh,
            this.toolStripSeparator42,
            this.tsmACTTOffline,
            this.toolStripSeparator43,
            this.tsmACTTProps});
            this.cmsAutoConnectTargetTree.Name = "cmsUserFavoriteList";
            this.cmsAutoConnectTargetTree.Size = new System.Drawing.Size(190, 282);
            // 
            // tsmACTTNewItem
            // 
            this.tsmACTTNewItem.Name = "tsmACTTNewItem";
            this.tsmACTTNewItem.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTNewItem.Text = "New item";
            // 
            // tsmACTTEditItem
            // 
            this.tsmACTTEditItem.Name = "tsmACTTEditItem";
            this.tsmACTTEditItem.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTEditItem.Text = "Edit item";
            // 
            // tsmACTTRemoveItem
            // 
            this.tsmACTTRemoveItem.Name = "tsmACTTRemoveItem";
            this.tsmACTTRemoveItem.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTRemoveItem.Text = "Remove item";
            // 
            // toolStripSeparator44
            // 
            this.toolStripSeparator44.Name = "toolStripSeparator44";
            this.toolStripSeparator44.Size = new System.Drawing.Size(186, 6);
            // 
            // tsmACTTRemoveList
            // 
            this.tsmACTTRemoveList.Name = "tsmACTTRemoveList";
            this.tsmACTTRemoveList.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTRemoveList.Text = "Remove list";
            // 
            // tssACTTAdv
            // 
            this.tssACTTAdv.Name = "tssACTTAdv";
            this.tssACTTAdv.Size = new System.Drawing.Size(186, 6);
            // 
            // tsmACTTAddGroup
            // 
            this.tsmACTTAddGroup.Name = "tsmACTTAddGroup";
            this.tsmACTTAddGroup.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTAddGroup.Text = "Add group";
            // 
            // tsmACTTAssignAccount
            // 
            this.tsmACTTAssignAccount.Name = "tsmACTTAssignAccount";
            this.tsmACTTAssignAccount.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTAssignAccount.Text = "Assign install account";
            this.tsmACTTAssignAccount.Visible = false;
            // 
            // tsmACTTSetSettings
            // 
            this.tsmACTTSetSettings.Name = "tsmACTTSetSettings";
            this.tsmACTTSetSettings.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTSetSettings.Text = "Set settings";
            this.tsmACTTSetSettings.Visible = false;
            // 
            // toolStripSeparator40
            // 
            this.toolStripSeparator40.Name = "toolStripSeparator40";
            this.toolStripSeparator40.Size = new System.Drawing.Size(186, 6);
            // 
            // tsmACTTSave
            // 
            this.tsmACTTSave.Name = "tsmACTTSave";
            this.tsmACTTSave.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTSave.Text = "Save";
            // 
            // toolStripSeparator41
            // 
            this.toolStripSeparator41.Name = "toolStripSeparator41";
            this.toolStripSeparator41.Size = new System.Drawing.Size(186, 6);
            // 
            // tsmACTTRefresh
            // 
            this.tsmACTTRefresh.Name = "tsmACTTRefresh";
            this.tsmACTTRefresh.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTRefresh.Text = "Refresh";
            // 
            // toolStripSeparator42
            // 
            this.toolStripSeparator42.Name = "toolStripSeparator42";
            this.toolStripSeparator42.Size = new System.Drawing.Size(186, 6);
            // 
            // tsmACTTOffline
            // 
            this.tsmACTTOffline.Name = "tsmACTTOffline";
            this.tsmACTTOffline.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTOffline.Text = "Offline";
            // 
            // toolStripSeparator43
            // 
            this.toolStripSeparator43.Name = "toolStripSeparator43";
            this.toolStripSeparator43.Size = new System.Drawing.Size(186, 6);
            // 
            // tsmACTTProps
            // 
            this.tsmACTTProps.Name = "tsmACTTProps";
            this.tsmACTTProps.Size = new System.Drawing.Size(189, 22);
            this.tsmACTTProps.Text = "Properties";
            // 
            // cmsAutoConnectGroupList
            // 
            this.cmsAutoConnectGroupList.Items.AddRange(new ToolStripItem[] {
            this.tsmACGLRemoveGroup,
            this.toolStripSeparator45,
            this.tsmACGLSave,
            this.toolStripSeparator46,
            this.tsmACGLRefresh,
            this.toolStripSeparator47,
            this.tsmACGLOffline,
            this.toolStripSeparator48,
            this.tsmACGLProps});
            this.cmsAutoConnectGroupList.Name = "cmsUserFavoriteList";
            this.cmsAutoConnectGroupList.Size = new System.Drawing.Size(153, 138);
            // 
            // tsmACGLRemoveGroup
            // 
            this.tsmACGLRemoveGroup.Name = "tsmACGLRemoveGroup";
            this.tsmACGLRemoveGroup.Size = new System.Drawing.Size(152, 22);
            this.tsmACGLRemoveGroup.Text = "Remove group";
            // 
            // toolStripSeparator45
            // 
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            this.toolStripSeparator45.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmACGLSave
            // 
            this.tsmACGLSave.Name = "tsmACGLSave";
            this.tsmACGLSave.Size = new System.Drawing.Size(152, 22);
            this.tsmACGLSave.Text = "Save";
            // 
            // toolStripSeparator46
            // 
            this.toolStripSeparator46.Name = "toolStripSeparator46";
            this.toolStripSeparator46.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmACGLRefresh
            // 
            this.tsmACGLRefresh.Name = "tsmACGLRefresh";
            this.tsmACGLRefresh.Size = new System.Drawing.Size(152, 22);
            this.tsmACGLRefresh.Text = "Refresh";
            // 
            // toolStripSeparator47
            // 
            this.toolStripSeparator47.Name = "toolStripSeparator47";
            this.toolStripSeparator47.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmACGLOffline
            // 
            this.tsmACGLOffline.Name = "tsmACGLOffline";
            this.tsmACGLOffline.Size = new System.Drawing.Size(152, 22);
            this.tsmACGLOffline.Text = "Offline";
            // 
            // toolStripSeparator48
            // 
            this.toolStripSeparator48.Name = "toolStripSeparator48";
            this.toolStripSeparator48.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmACGLProps
            // 
            this.tsmACGLProps.Name = "tsmACGLProps";
            this.tsmACGLProps.Size = new System.Drawing.Size(152, 22);
            this.tsmACGLProps.Text = "Properties";
            // 
            // cmsAutoConnectUserList
            // 
            this.cmsAutoConnectUserList.Items.AddRange(new ToolStripItem[] {
            this.tsmACULAssignAccount,
            this.tsmACULSetSettings,
            this.toolStripSeparator49,
            this.tsmACULSave,
            this.toolStripSeparator50,
            this.tsmACULRefresh,
            this.toolStripSeparator51,
            this.tsmACULOffline,
            this.toolStripSeparator52,
            this.tsmACULProps});
            this.cmsAutoConnectUserList.Name = "cmsUserFavoriteList";
            this.cmsAutoConnectUserList.Size = new System.Drawing.Size(156, 160);
            // 
            // tsmACULAssignAccount
            // 
            this.tsmACULAssignAccount.Name = "tsmACULAssignAccount";
            this.tsmACULAssignAccount.Size = new System.Drawing.Size(155, 22);
            this.tsmACULAssignAccount.Text = "Assign account";
            // 
            // tsmACULSetSettings
            // 
            this.tsmACULSetSettings.Name = "tsmACULSetSettings";
            this.tsmACULSetSettings.Size = new System.Drawing.Size(155, 22);
            this.tsmACULSetSettings.Text = "Set settings";
            // 
            // toolStripSeparator49
            // 
            this.toolStripSeparator49.Name = "toolStripSeparator49";
            this.toolStripSeparator49.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmACULSave
            // 
            this.tsmACULSave.Name = "tsmACULSave";
            this.tsmACULSave.Size = new System.Drawing.Size(155, 22);
            this.tsmACULSave.Text = "Save";
            // 
            // toolStripSeparator50
            // 
            this.toolStripSeparator50.Name = "toolStripSeparator50";
            this.toolStripSeparator50.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmACULRefresh
            // 
            this.tsmACULRefresh.Name = "tsmACULRefresh";
            this.tsmACULRefresh.Size = new System.Drawing.Size(155, 22);
            this.tsmACULRefresh.Text = "Refresh";
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmACULOffline
            // 
            this.tsmACULOffline.Name = "tsmACULOffline";
            this.tsmACULOffline.Size = new System.Drawing.Size(155, 22);
            this.tsmACULOffline.Text = "Offline";
            // 
            // toolStripSeparator52
            // 
            this.toolStripSeparator52.Name = "toolStripSeparator52";
            this.toolStripSeparator52.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmACULProps
            // 
            this.tsmACULProps.Name = "tsmACULProps";
            this.tsmACULProps.Size = new System.Drawing.Size(155, 22);
            this.tsmACULProps.Text = "Properties";
            // 
            // tspMain
            // 
            this.tspMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSave,
            this.tsbRefresh,
            this.tsbReset,
            this.toolStripSeparator53,
            this.tsbExit});
            this.tspMain.Location = new System.Drawing.Point(0, 0);
            this.tspMain.Name = "tspMain";
            this.tspMain.Size = new System.Drawing.Size(1494, 25);
            this.tspMain.TabIndex = 13;
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "toolStripButton1";
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "toolStripButton1";
            // 
            // tsbReset
            // 
            this.tsbReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbReset.Image = ((System.Drawing.Image)(resources.GetObject("tsbReset.Image")));
            this.tsbReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReset.Name = "tsbReset";
            this.tsbReset.Size = new System.Drawing.Size(23, 22);
            this.tsbReset.Text = "toolStripButton2";
            // 
            // toolStripSeparator53
            // 
            this.toolStripSeparator53.Name = "toolStripSeparator53";
            this.toolStripSeparator53.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbExit
            // 
            this.tsbExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExit.Image = ((System.Drawing.Image)(resources.GetObject("tsbExit.Image")));
            this.tsbExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExit.Name = "tsbExit";
            this.tsbExit.Size = new System.Drawing.Size(23, 22);
            this.tsbExit.Text = "toolStripButton2";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1494, 730);
            this.Controls.Add(this.splitMainForm);
            this.Controls.Add(this.tabRibbon);
            this.Controls.Add(this.tspMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.tabRibbon.ResumeLayout(false);
            this.tabDatei.ResumeLayout(false);
            this.tlpDatei.ResumeLayout(false);
            this.tlpDatei.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFile)).EndInit();
            this.tabMeineDrucker.ResumeLayout(false);
            this.tabMeineDrucker.PerformLayout();
            this.tlpDrucker.ResumeLayout(false);
            this.tlpDrucker.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUserRibbon)).EndInit();
            this.tabAdmin.ResumeLayout(false);
            this.tlpAdmin.ResumeLayout(false);
            this.tlpAdmin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAdminRibbon)).EndInit();
            this.tabPrintserver.ResumeLayout(false);
            this.tlyPrintserver.ResumeLayout(false);
            this.tlyPrintserver.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintserver)).EndInit();
            this.tabAccess.ResumeLayout(false);
            this.tlpAccessControl.ResumeLayout(false);
            this.tlpAccessControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAccessControl)).EndInit();
            this.tabHelp.ResumeLayout(false);
            this.splitMainForm.Panel1.ResumeLayout(false);
            this.splitMainForm.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMainForm)).EndInit();
            this.splitMainForm.ResumeLayout(false);
            this.pnlWorkspace.ResumeLayout(false);
            this.cmsUserFavoriteList.ResumeLayout(false);
            this.cmsUserFavoriteListPrinter.ResumeLayout(false);
            this.cmsDefault.ResumeLayout(false);
            this.cmsOffline.ResumeLayout(false);
            this.cmsUserInf.ResumeLayout(false);
            this.cmsDefaultX.ResumeLayout(false);
            this.cmsPSTree.ResumeLayout(false);
            this.cmsAdminInfTree.ResumeLayout(false);
            this.cmsInfPSTree.ResumeLayout(false);
            this.cmsAutoConnectSourceTree.ResumeLayout(false);
            this.cmsAutoConnectTargetTree.ResumeLayout(false);
            this.cmsAutoConnectGroupList.ResumeLayout(false);
            this.cmsAutoConnectUserList.ResumeLayout(false);
            this.tspMain.ResumeLayout(false);
            this.tspMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
