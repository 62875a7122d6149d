namespace JalteRix.LMP.UI.Win
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState34 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState35 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState36 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState37 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState38 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState39 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState40 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState41 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState42 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState43 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState44 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			JalteRix.LMP.UI.Win.Helper.ControlItemState controlItemState45 = new JalteRix.LMP.UI.Win.Helper.ControlItemState();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabRibbon = new System.Windows.Forms.TabControl();
			this.tabSettings = new System.Windows.Forms.TabPage();
			this.flPnlSettings = new System.Windows.Forms.FlowLayoutPanel();
			this.rbtnBackup = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnRestore = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPreferences = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfoSystem = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfoData = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfoExpert = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.tabInfrastructure = new System.Windows.Forms.TabPage();
			this.flPnlAction = new System.Windows.Forms.FlowLayoutPanel();
			this.rbsInfGroup = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnInfGrpAddOU = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfGrpAddGrp = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfGrpRename = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfGrpDel = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfGrpMove = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfGrpCopy = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbsInfAccount = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnInfAccUAdd = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfAccUProp = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfAccUDel = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfAccUMove = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfAccUCopy = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfAccUClear = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnInfAccUReset = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.tabPrintservers = new System.Windows.Forms.TabPage();
			this.rbsPrintJobActs = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnDelete = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbsPrintserverActs = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnPSAdd = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPSEdit = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPSRemove = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbsPrinterActs = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnPPrint = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPFavors = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPHide = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbsPrinterStatus = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnPStAvailable = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPStBusy = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPStInPause = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPStError = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbsPrinterInformation = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnPInfCapabilities = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPInfSupplies = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnPInfDefaults = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnAssignRemove = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.tabLicensing = new System.Windows.Forms.TabPage();
			this.rbsLicServersActions = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnLicServerCreate = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnLicServerEdit = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnLicServerDelete = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.tabRibbonofHelp = new System.Windows.Forms.TabControl();
			this.tabHelpFiles = new System.Windows.Forms.TabPage();
			this.flPnlHelp = new System.Windows.Forms.FlowLayoutPanel();
			this.rbtnHelpaUGuide = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnHelpGadminGuide = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnHelpDev = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.pnlWorkspaceSelection = new System.Windows.Forms.Panel();
			this.lblRestart = new System.Windows.Forms.Label();
			this.flpnlWorkspaceSelectButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.btnUserView = new JalteRix.LMP.UI.Win.UIControls.ASWorkspaceButton();
			this.btnPrintservers = new JalteRix.LMP.UI.Win.UIControls.ASWorkspaceButton();
			this.btnAdmin = new JalteRix.LMP.UI.Win.UIControls.ASWorkspaceButton();
			this.tpLicensing = new System.Windows.Forms.TabPage();
			this.flwlib = new System.Windows.Forms.FlowLayoutPanel();
			this.rbsLicServerAssign = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnLicServerAssign = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnLicServerRemove = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbsLicServerAssignOptions = new JalteRix.LMP.UI.Win.UIControls.ASRibbonSet();
			this.rbtnLicServerAssignProperties = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.rbtnLicServerAssignMigrate = new JalteRix.LMP.UI.Win.UIControls.ASRibbonButton();
			this.tabUserView = new System.Windows.Forms.TabControl();
			this.tpUserView = new System.Windows.Forms.TabPage();
			this.workspaceUSView = new JalteRix.LMP.UI.Win.UIControls.ASWorkspaceUSView();
			this.tabAdmin = new System.Windows.Forms.TabControl();
			this.tpAdmin = new System.Windows.Forms.TabPage();
			this.workspaceAdmin = new JalteRix.LMP.UI.Win.UIControls.ASWorkspaceAdmin();
			this.tabPSView = new System.Windows.Forms.TabControl();
			this.tpPSView = new System.Windows.Forms.TabPage();
			this.workspacePrintservers = new JalteRix.LMP.UI.Win.UIControls.ASWorkspacePS();
			this.tabAutoConnect = new System.Windows.Forms.TabControl();
			this.tpAutoConnect = new System.Windows.Forms.TabPage();
			this.workspaceAutoSetup1 = new JalteRix.LMP.UI.Win.UIControls.ASWorkspaceAutoSetup();
			this.tabRibbon.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.flPnlSettings.SuspendLayout();
			this.tabInfrastructure.SuspendLayout();
			this.flPnlAction.SuspendLayout();
			this.rbsInfGroup.SuspendLayout();
			this.rbsInfAccount.SuspendLayout();
			this.tabPrintservers.SuspendLayout();
			this.rbsPrintJobActs.SuspendLayout();
			this.rbsPrintserverActs.SuspendLayout();
			this.rbsPrinterActs.SuspendLayout();
			this.rbsPrinterStatus.SuspendLayout();
			this.rbsPrinterInformation.SuspendLayout();
			this.tabLicensing.SuspendLayout();
			this.rbsLicServersActions.SuspendLayout();
			this.tabRibbonofHelp.SuspendLayout();
			this.tabHelpFiles.SuspendLayout();
			this.flPnlHelp.SuspendLayout();
			this.pnlWorkspaceSelection.SuspendLayout();
			this.flpnlWorkspaceSelectButtons.SuspendLayout();
			this.tpLicensing.SuspendLayout();
			this.flwlib.SuspendLayout();
			this.rbsLicServerAssign.SuspendLayout();
			this.rbsLicServerAssignOptions.SuspendLayout();
			this.tabUserView.SuspendLayout();
			this.tpUserView.SuspendLayout();
			this.tabAdmin.SuspendLayout();
			this.tpAdmin.SuspendLayout();
			this.tabPSView.SuspendLayout();
			this.tpPSView.SuspendLayout();
			this.tabAutoConnect.SuspendLayout();
			this.tpAutoConnect.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabRibbon
			// 
			this.tabRibbon.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabRibbon.BackColor = System.Drawing.Color.Transparent;
			this.tabRibbon.Controls.Add(this.tabSettings);
			this.tabRibbon.Controls.Add(this.tabInfrastructure);
			this.tabRibbon.Controls.Add(this.tabPrintservers);
			this.tabRibbon.Controls.Add(this.tabLicensing);
			this.tabRibbon.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabRibbon.Font = new System.Drawing.Font("Microsoft Tai Le", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			resources.ApplyResources(this.tabRibbon, "tabRibbon");
			this.tabRibbon.Name = "tabRibbon";
			this.tabRibbon.SelectedIndex = 0;
			// 
			// tabSettings
			// 
			this.tabSettings.AutoScroll = true;
			this.tabSettings.Controls.Add(this.flPnlSettings);
			resources.ApplyResources(this.tabSettings, "tabSettings");
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Tag = "Settings";
			this.tabSettings.UseVisualStyleBackColor = true;
			// 
			// flPnlSettings
			// 
			this.flPnlSettings.Controls.Add(this.rbtnBackup);
			this.flPnlSettings.Controls.Add(this.rbtnRestore);
			this.flPnlSettings.Controls.Add(this.rbtnPreferences);
			this.flPnlSettings.Controls.Add(this.rbtnInfoSystem);
			this.flPnlSettings.Controls.Add(this.rbtnInfoData);
			this.flPnlSettings.Controls.Add(this.rbtnInfoExpert);
			resources.ApplyResources(this.flPnlSettings, "flPnlSettings");
			this.flPnlSettings.Name = "flPnlSettings";
			// 
			// rbtnBackup
			// 
			resources.ApplyResources(this.rbtnBackup, "rbtnBackup");
			this.rbtnBackup.BackColor = System.Drawing.Color.Transparent;
			this.rbtnBackup.CaptionText = null;
			this.rbtnBackup.DefaultControlItemState = controlItemState34;
			this.rbtnBackup.Key = "btnBackup";
			this.rbtnBackup.Name = "rbtnBackup";
			this.rbtnBackup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnBackup_Click);
			// 
			// rbtnRestore
			// 
			resources.ApplyResources(this.rbtnRestore, "rbtnRestore");
			this.rbtnRestore.BackColor = System.Drawing.Color.Transparent;
			this.rbtnRestore.CaptionText = null;
			this.rbtnRestore.DefaultControlItemState = controlItemState35;
			this.rbtnRestore.Key = "btnRestore";
			this.rbtnRestore.Name = "rbtnRestore";
			this.rbtnRestore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnRestore_Click);
			// 
			// rbtnPreferences
			// 
			resources.ApplyResources(this.rbtnPreferences, "rbtnPreferences");
			this.rbtnPreferences.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPreferences.CaptionText = null;
			this.rbtnPreferences.DefaultControlItemState = controlItemState36;
			this.rbtnPreferences.Key = "btnPreferences";
			this.rbtnPreferences.Name = "rbtnPreferences";
			this.rbtnPreferences.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPreferences_Click);
			// 
			// rbtnInfoSystem
			// 
			resources.ApplyResources(this.rbtnInfoSystem, "rbtnInfoSystem");
			this.rbtnInfoSystem.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfoSystem.CaptionText = null;
			this.rbtnInfoSystem.DefaultControlItemState = controlItemState37;
			this.rbtnInfoSystem.Key = "btnInfoSystem";
			this.rbtnInfoSystem.Name = "rbtnInfoSystem";
			this.rbtnInfoSystem.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfoSystem_Click);
			// 
			// rbtnInfoData
			// 
			resources.ApplyResources(this.rbtnInfoData, "rbtnInfoData");
			this.rbtnInfoData.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfoData.CaptionText = null;
			this.rbtnInfoData.DefaultControlItemState = controlItemState38;
			this.rbtnInfoData.Key = "btnInfoData";
			this.rbtnInfoData.Name = "rbtnInfoData";
			this.rbtnInfoData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfoData_Click);
			// 
			// rbtnInfoExpert
			// 
			resources.ApplyResources(this.rbtnInfoExpert, "rbtnInfoExpert");
			this.rbtnInfoExpert.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfoExpert.CaptionText = null;
			this.rbtnInfoExpert.DefaultControlItemState = controlItemState39;
			this.rbtnInfoExpert.Key = "btnInfoExpert";
			this.rbtnInfoExpert.Name = "rbtnInfoExpert";
			this.rbtnInfoExpert.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfoExpert_Click);
			// 
			// tabInfrastructure
			// 
			this.tabInfrastructure.AutoScroll = true;
			this.tabInfrastructure.Controls.Add(this.flPnlAction);
			resources.ApplyResources(this.tabInfrastructure, "tabInfrastructure");
			this.tabInfrastructure.Name = "tabInfrastructure";
			this.tabInfrastructure.Tag = "Administration";
			this.tabInfrastructure.UseVisualStyleBackColor = true;
			// 
			// flPnlAction
			// 
			this.flPnlAction.Controls.Add(this.rbsInfGroup);
			this.flPnlAction.Controls.Add(this.rbsInfAccount);
			this.flPnlAction.Controls.Add(this.rbtnAssignRemove);
			resources.ApplyResources(this.flPnlAction, "flPnlAction");
			this.flPnlAction.Name = "flPnlAction";
			// 
			// rbsInfGroup
			// 
			this.rbsInfGroup.AutoSize = true;
			this.rbsInfGroup.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsInfGroup, "rbsInfGroup");
			this.rbsInfGroup.Controls.Add(this.rbtnInfGrpAddOU);
			this.rbsInfGroup.Controls.Add(this.rbtnInfGrpAddGrp);
			this.rbsInfGroup.Controls.Add(this.rbtnInfGrpRename);
			this.rbsInfGroup.Controls.Add(this.rbtnInfGrpDel);
			this.rbsInfGroup.Controls.Add(this.rbtnInfGrpMove);
			this.rbsInfGroup.Controls.Add(this.rbtnInfGrpCopy);
			this.rbsInfGroup.Name = "rbsInfGroup";
			// 
			// rbtnInfGrpAddOU
			// 
			resources.ApplyResources(this.rbtnInfGrpAddOU, "rbtnInfGrpAddOU");
			this.rbtnInfGrpAddOU.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfGrpAddOU.CaptionText = null;
			this.rbtnInfGrpAddOU.DefaultControlItemState = controlItemState40;
			this.rbtnInfGrpAddOU.Key = "btnInfGrpAddOU";
			this.rbtnInfGrpAddOU.Name = "rbtnInfGrpAddOU";
			this.rbtnInfGrpAddOU.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfGrpAddOU_Click);
			// 
			// rbtnInfGrpAddGrp
			// 
			resources.ApplyResources(this.rbtnInfGrpAddGrp, "rbtnInfGrpAddGrp");
			this.rbtnInfGrpAddGrp.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfGrpAddGrp.CaptionText = null;
			this.rbtnInfGrpAddGrp.DefaultControlItemState = controlItemState41;
			this.rbtnInfGrpAddGrp.Key = "btnInfGrpAddGrp";
			this.rbtnInfGrpAddGrp.Name = "rbtnInfGrpAddGrp";
			this.rbtnInfGrpAddGrp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfGrpAddGrp_Click);
			// 
			// rbtnInfGrpRename
			// 
			resources.ApplyResources(this.rbtnInfGrpRename, "rbtnInfGrpRename");
			this.rbtnInfGrpRename.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfGrpRename.CaptionText = null;
			this.rbtnInfGrpRename.DefaultControlItemState = controlItemState42;
			this.rbtnInfGrpRename.Key = "btnInfGrpRename";
			this.rbtnInfGrpRename.Name = "rbtnInfGrpRename";
			this.rbtnInfGrpRename.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfGrpRename_Click);
			// 
			// rbtnInfGrpDel
			// 
			resources.ApplyResources(this.rbtnInfGrpDel, "rbtnInfGrpDel");
			this.rbtnInfGrpDel.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfGrpDel.CaptionText = null;
			this.rbtnInfGrpDel.DefaultControlItemState = controlItemState43;
			this.rbtnInfGrpDel.Key = "btnInfGrpDel";
			this.rbtnInfGrpDel.Name = "rbtnInfGrpDel";
			this.rbtnInfGrpDel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfGrpDel_Click);
			// 
			// rbtnInfGrpMove
			// 
			resources.ApplyResources(this.rbtnInfGrpMove, "rbtnInfGrpMove");
			this.rbtnInfGrpMove.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfGrpMove.CaptionText = null;
			this.rbtnInfGrpMove.DefaultControlItemState = controlItemState44;
			this.rbtnInfGrpMove.Key = "btnInfGrpMove";
			this.rbtnInfGrpMove.Name = "rbtnInfGrpMove";
			this.rbtnInfGrpMove.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfGrpMove_Click);
			// 
			// rbtnInfGrpCopy
			// 
			resources.ApplyResources(this.rbtnInfGrpCopy, "rbtnInfGrpCopy");
			this.rbtnInfGrpCopy.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfGrpCopy.CaptionText = null;
			this.rbtnInfGrpCopy.DefaultControlItemState = controlItemState45;
			this.rbtnInfGrpCopy.Key = "btnInfGrpCopy";
			this.rbtnInfGrpCopy.Name = "rbtnInfGrpCopy";
			this.rbtnInfGrpCopy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfGrpCopy_Click);
			// 
			// rbsInfAccount
			// 
			this.rbsInfAccount.AutoSize = true;
			this.rbsInfAccount.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsInfAccount, "rbsInfAccount");
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUAdd);
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUProp);
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUDel);
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUMove);
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUCopy);
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUClear);
			this.rbsInfAccount.Controls.Add(this.rbtnInfAccUReset);
			this.rbsInfAccount.Name = "rbsInfAccount";
			// 
			// rbtnInfAccUAdd
			// 
			resources.ApplyResources(this.rbtnInfAccUAdd, "rbtnInfAccUAdd");
			this.rbtnInfAccUAdd.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUAdd.CaptionText = null;
			this.rbtnInfAccUAdd.DefaultControlItemState = controlItemState34;
			this.rbtnInfAccUAdd.Key = "btnInfAccUAdd";
			this.rbtnInfAccUAdd.Name = "rbtnInfAccUAdd";
			this.rbtnInfAccUAdd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUAdd_Click);
			// 
			// rbtnInfAccUProp
			// 
			resources.ApplyResources(this.rbtnInfAccUProp, "rbtnInfAccUProp");
			this.rbtnInfAccUProp.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUProp.CaptionText = null;
			this.rbtnInfAccUProp.DefaultControlItemState = controlItemState35;
			this.rbtnInfAccUProp.Key = "btnInfAccUProp";
			this.rbtnInfAccUProp.Name = "rbtnInfAccUProp";
			this.rbtnInfAccUProp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUProp_Click);
			// 
			// rbtnInfAccUDel
			// 
			resources.ApplyResources(this.rbtnInfAccUDel, "rbtnInfAccUDel");
			this.rbtnInfAccUDel.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUDel.CaptionText = null;
			this.rbtnInfAccUDel.DefaultControlItemState = controlItemState36;
			this.rbtnInfAccUDel.Key = "btnInfAccUDel";
			this.rbtnInfAccUDel.Name = "rbtnInfAccUDel";
			this.rbtnInfAccUDel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUDel_Click);
			// 
			// rbtnInfAccUMove
			// 
			resources.ApplyResources(this.rbtnInfAccUMove, "rbtnInfAccUMove");
			this.rbtnInfAccUMove.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUMove.CaptionText = null;
			this.rbtnInfAccUMove.DefaultControlItemState = controlItemState37;
			this.rbtnInfAccUMove.Key = "btnInfAccUMove";
			this.rbtnInfAccUMove.Name = "rbtnInfAccUMove";
			this.rbtnInfAccUMove.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUMove_Click);
			// 
			// rbtnInfAccUCopy
			// 
			resources.ApplyResources(this.rbtnInfAccUCopy, "rbtnInfAccUCopy");
			this.rbtnInfAccUCopy.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUCopy.CaptionText = null;
			this.rbtnInfAccUCopy.DefaultControlItemState = controlItemState38;
			this.rbtnInfAccUCopy.Key = "btnInfAccUCopy";
			this.rbtnInfAccUCopy.Name = "rbtnInfAccUCopy";
			this.rbtnInfAccUCopy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUCopy_Click);
			// 
			// rbtnInfAccUClear
			// 
			resources.ApplyResources(this.rbtnInfAccUClear, "rbtnInfAccUClear");
			this.rbtnInfAccUClear.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUClear.CaptionText = null;
			this.rbtnInfAccUClear.DefaultControlItemState = controlItemState39;
			this.rbtnInfAccUClear.Key = "btnInfAccUClear";
			this.rbtnInfAccUClear.Name = "rbtnInfAccUClear";
			this.rbtnInfAccUClear.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUClear_Click);
			// 
			// rbtnInfAccUReset
			// 
			resources.ApplyResources(this.rbtnInfAccUReset, "rbtnInfAccUReset");
			this.rbtnInfAccUReset.BackColor = System.Drawing.Color.Transparent;
			this.rbtnInfAccUReset.CaptionText = null;
			this.rbtnInfAccUReset.DefaultControlItemState = controlItemState40;
			this.rbtnInfAccUReset.Key = "btnInfAccUReset";
			this.rbtnInfAccUReset.Name = "rbtnInfAccUReset";
			this.rbtnInfAccUReset.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnInfAccUReset_Click);
			// 
			// tabPrintservers
			// 
			this.tabPrintservers.AutoScroll = true;
			this.tabPrintservers.Controls.Add(this.rbsPrintJobActs);
			this.tabPrintservers.Controls.Add(this.rbsPrintserverActs);
			this.tabPrintservers.Controls.Add(this.rbsPrinterActs);
			this.tabPrintservers.Controls.Add(this.rbsPrinterStatus);
			this.tabPrintservers.Controls.Add(this.rbsPrinterInformation);
			resources.ApplyResources(this.tabPrintservers, "tabPrintservers");
			this.tabPrintservers.Name = "tabPrintservers";
			this.tabPrintservers.Tag = "Printservers";
			this.tabPrintservers.UseVisualStyleBackColor = true;
			// 
			// rbsPrintJobActs
			// 
			this.rbsPrintJobActs.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsPrintJobActs, "rbsPrintJobActs");
			this.rbsPrintJobActs.Controls.Add(this.rbtnDelete);
			this.rbsPrintJobActs.Name = "rbsPrintJobActs";
			// 
			// rbtnDelete
			// 
			resources.ApplyResources(this.rbtnDelete, "rbtnDelete");
			this.rbtnDelete.BackColor = System.Drawing.Color.Transparent;
			this.rbtnDelete.CaptionText = null;
			this.rbtnDelete.DefaultControlItemState = controlItemState34;
			this.rbtnDelete.Key = "btnDelete";
			this.rbtnDelete.Name = "rbtnDelete";
			this.rbtnDelete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnDelete_Click);
			// 
			// rbsPrintserverActs
			// 
			this.rbsPrintserverActs.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsPrintserverActs, "rbsPrintserverActs");
			this.rbsPrintserverActs.Controls.Add(this.rbtnPSAdd);
			this.rbsPrintserverActs.Controls.Add(this.rbtnPSEdit);
			this.rbsPrintserverActs.Controls.Add(this.rbtnPSRemove);
			this.rbsPrintserverActs.Name = "rbsPrintserverActs";
			// 
			// rbtnPSAdd
			// 
			resources.ApplyResources(this.rbtnPSAdd, "rbtnPSAdd");
			this.rbtnPSAdd.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPSAdd.CaptionText = null;
			this.rbtnPSAdd.DefaultControlItemState = controlItemState35;
			this.rbtnPSAdd.Key = "btnPSAdd";
			this.rbtnPSAdd.Name = "rbtnPSAdd";
			this.rbtnPSAdd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPSAdd_Click);
			// 
			// rbtnPSEdit
			// 
			resources.ApplyResources(this.rbtnPSEdit, "rbtnPSEdit");
			this.rbtnPSEdit.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPSEdit.CaptionText = null;
			this.rbtnPSEdit.DefaultControlItemState = controlItemState36;
			this.rbtnPSEdit.Key = "btnPSEdit";
			this.rbtnPSEdit.Name = "rbtnPSEdit";
			this.rbtnPSEdit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPSEdit_Click);
			// 
			// rbtnPSRemove
			// 
			resources.ApplyResources(this.rbtnPSRemove, "rbtnPSRemove");
			this.rbtnPSRemove.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPSRemove.CaptionText = null;
			this.rbtnPSRemove.DefaultControlItemState = controlItemState37;
			this.rbtnPSRemove.Key = "btnPSRemove";
			this.rbtnPSRemove.Name = "rbtnPSRemove";
			this.rbtnPSRemove.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPSRemove_Click);
			// 
			// rbsPrinterActs
			// 
			this.rbsPrinterActs.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsPrinterActs, "rbsPrinterActs");
			this.rbsPrinterActs.Controls.Add(this.rbtnPPrint);
			this.rbsPrinterActs.Controls.Add(this.rbtnPFavors);
			this.rbsPrinterActs.Controls.Add(this.rbtnPHide);
			this.rbsPrinterActs.Name = "rbsPrinterActs";
			// 
			// rbtnPPrint
			// 
			resources.ApplyResources(this.rbtnPPrint, "rbtnPPrint");
			this.rbtnPPrint.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPPrint.CaptionText = null;
			this.rbtnPPrint.DefaultControlItemState = controlItemState38;
			this.rbtnPPrint.Key = "btnPPrint";
			this.rbtnPPrint.Name = "rbtnPPrint";
			this.rbtnPPrint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPPrint_Click);
			// 
			// rbtnPFavors
			// 
			resources.ApplyResources(this.rbtnPFavors, "rbtnPFavors");
			this.rbtnPFavors.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPFavors.CaptionText = null;
			this.rbtnPFavors.DefaultControlItemState = controlItemState39;
			this.rbtnPFavors.Key = "btnPFavors";
			this.rbtnPFavors.Name = "rbtnPFavors";
			this.rbtnPFavors.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPFavors_Click);
			// 
			// rbtnPHide
			// 
			resources.ApplyResources(this.rbtnPHide, "rbtnPHide");
			this.rbtnPHide.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPHide.CaptionText = null;
			this.rbtnPHide.DefaultControlItemState = controlItemState40;
			this.rbtnPHide.Key = "btnPHide";
			this.rbtnPHide.Name = "rbtnPHide";
			this.rbtnPHide.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPHide_Click);
			// 
			// rbsPrinterStatus
			// 
			this.rbsPrinterStatus.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsPrinterStatus, "rbsPrinterStatus");
			this.rbsPrinterStatus.Controls.Add(this.rbtnPStAvailable);
			this.rbsPrinterStatus.Controls.Add(this.rbtnPStBusy);
			this.rbsPrinterStatus.Controls.Add(this.rbtnPStInPause);
			this.rbsPrinterStatus.Controls.Add(this.rbtnPStError);
			this.rbsPrinterStatus.Name = "rbsPrinterStatus";
			// 
			// rbtnPStAvailable
			// 
			resources.ApplyResources(this.rbtnPStAvailable, "rbtnPStAvailable");
			this.rbtnPStAvailable.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPStAvailable.CaptionText = null;
			this.rbtnPStAvailable.DefaultControlItemState = controlItemState41;
			this.rbtnPStAvailable.Key = "btnPStAvailable";
			this.rbtnPStAvailable.Name = "rbtnPStAvailable";
			this.rbtnPStAvailable.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPStAvailable_Click);
			// 
			// rbtnPStBusy
			// 
			resources.ApplyResources(this.rbtnPStBusy, "rbtnPStBusy");
			this.rbtnPStBusy.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPStBusy.CaptionText = null;
			this.rbtnPStBusy.DefaultControlItemState = controlItemState42;
			this.rbtnPStBusy.Key = "btnPStBusy";
			this.rbtnPStBusy.Name = "rbtnPStBusy";
			this.rbtnPStBusy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPStBusy_Click);
			// 
			// rbtnPStInPause
			// 
			resources.ApplyResources(this.rbtnPStInPause, "rbtnPStInPause");
			this.rbtnPStInPause.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPStInPause.CaptionText = null;
			this.rbtnPStInPause.DefaultControlItemState = controlItemState43;
			this.rbtnPStInPause.Key = "btnPStInPause";
			this.rbtnPStInPause.Name = "rbtnPStInPause";
			this.rbtnPStInPause.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPStInPause_Click);
			// 
			// rbtnPStError
			// 
			resources.ApplyResources(this.rbtnPStError, "rbtnPStError");
			this.rbtnPStError.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPStError.CaptionText = null;
			this.rbtnPStError.DefaultControlItemState = controlItemState44;
			this.rbtnPStError.Key = "btnPStError";
			this.rbtnPStError.Name = "rbtnPStError";
			this.rbtnPStError.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPStError_Click);
			// 
			// rbsPrinterInformation
			// 
			this.rbsPrinterInformation.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsPrinterInformation, "rbsPrinterInformation");
			this.rbsPrinterInformation.Controls.Add(this.rbtnPInfCapabilities);
			this.rbsPrinterInformation.Controls.Add(this.rbtnPInfSupplies);
			this.rbsPrinterInformation.Controls.Add(this.rbtnPInfDefaults);
			this.rbsPrinterInformation.Name = "rbsPrinterInformation";
			// 
			// rbtnPInfCapabilities
			// 
			resources.ApplyResources(this.rbtnPInfCapabilities, "rbtnPInfCapabilities");
			this.rbtnPInfCapabilities.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPInfCapabilities.CaptionText = null;
			this.rbtnPInfCapabilities.DefaultControlItemState = controlItemState45;
			this.rbtnPInfCapabilities.Key = "btnPInfCapabilities";
			this.rbtnPInfCapabilities.Name = "rbtnPInfCapabilities";
			this.rbtnPInfCapabilities.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPInfCapabilities_Click);
			// 
			// rbtnPInfSupplies
			// 
			resources.ApplyResources(this.rbtnPInfSupplies, "rbtnPInfSupplies");
			this.rbtnPInfSupplies.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPInfSupplies.CaptionText = null;
			this.rbtnPInfSupplies.DefaultControlItemState = controlItemState34;
			this.rbtnPInfSupplies.Key = "btnPInfSupplies";
			this.rbtnPInfSupplies.Name = "rbtnPInfSupplies";
			this.rbtnPInfSupplies.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPInfSupplies_Click);
			// 
			// rbtnPInfDefaults
			// 
			resources.ApplyResources(this.rbtnPInfDefaults, "rbtnPInfDefaults");
			this.rbtnPInfDefaults.BackColor = System.Drawing.Color.Transparent;
			this.rbtnPInfDefaults.CaptionText = null;
			this.rbtnPInfDefaults.DefaultControlItemState = controlItemState35;
			this.rbtnPInfDefaults.Key = "btnPInfDefaults";
			this.rbtnPInfDefaults.Name = "rbtnPInfDefaults";
			this.rbtnPInfDefaults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnPInfDefaults_Click);
			// 
			// rbtnAssignRemove
			// 
			this.rbtnAssignRemove.BackColor = System.Drawing.Color.Transparent;
			this.rbtnAssignRemove.CaptionText = null;
			this.rbtnAssignRemove.DefaultControlItemState = controlItemState36;
			this.rbtnAssignRemove.Key = "btnAssignRemove";
			resources.ApplyResources(this.rbtnAssignRemove, "rbtnAssignRemove");
			this.rbtnAssignRemove.Name = "rbtnAssignRemove";
			this.rbtnAssignRemove.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnAssignRemove_Click);
			// 
			// tabLicensing
			// 
			this.tabLicensing.AutoScroll = true;
			this.tabLicensing.Controls.Add(this.rbsLicServersActions);
			resources.ApplyResources(this.tabLicensing, "tabLicensing");
			this.tabLicensing.Name = "tabLicensing";
			this.tabLicensing.Tag = "Licensing";
			this.tabLicensing.UseVisualStyleBackColor = true;
			// 
			// rbsLicServersActions
			// 
			this.rbsLicServersActions.AutoSize = true;
			this.rbsLicServersActions.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsLicServersActions, "rbsLicServersActions");
			this.rbsLicServersActions.Controls.Add(this.rbtnLicServerCreate);
			this.rbsLicServersActions.Controls.Add(this.rbtnLicServerEdit);
			this.rbsLicServersActions.Controls.Add(this.rbtnLicServerDelete);
			this.rbsLicServersActions.Name = "rbsLicServersActions";
			// 
			// rbtnLicServerCreate
			// 
			resources.ApplyResources(this.rbtnLicServerCreate, "rbtnLicServerCreate");
			this.rbtnLicServerCreate.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerCreate.CaptionText = null;
			this.rbtnLicServerCreate.DefaultControlItemState = controlItemState34;
			this.rbtnLicServerCreate.Key = "btnLicServerCreate";
			this.rbtnLicServerCreate.Name = "rbtnLicServerCreate";
			this.rbtnLicServerCreate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicServerCreate_MouseClick);
			// 
			// rbtnLicServerEdit
			// 
			resources.ApplyResources(this.rbtnLicServerEdit, "rbtnLicServerEdit");
			this.rbtnLicServerEdit.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerEdit.CaptionText = null;
			this.rbtnLicServerEdit.DefaultControlItemState = controlItemState35;
			this.rbtnLicServerEdit.Key = "btnLicServerEdit";
			this.rbtnLicServerEdit.Name = "rbtnLicServerEdit";
			this.rbtnLicServerEdit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicServerEdit_Click);
			// 
			// rbtnLicServerDelete
			// 
			resources.ApplyResources(this.rbtnLicServerDelete, "rbtnLicServerDelete");
			this.rbtnLicServerDelete.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerDelete.CaptionText = null;
			this.rbtnLicServerDelete.DefaultControlItemState = controlItemState36;
			this.rbtnLicServerDelete.Key = "btnLicServerDelete";
			this.rbtnLicServerDelete.Name = "rbtnLicServerDelete";
			this.rbtnLicServerDelete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicenseServerRemove_MouseClick);
			// 
			// tabRibbonofHelp
			// 
			this.tabRibbonofHelp.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabRibbonofHelp.BackColor = System.Drawing.Color.Transparent;
			this.tabRibbonofHelp.Controls.Add(this.tabHelpFiles);
			resources.ApplyResources(this.tabRibbonofHelp, "tabRibbonofHelp");
			this.tabRibbonofHelp.Name = "tabRibbonofHelp";
			this.tabRibbonofHelp.SelectedIndex = 0;
			// 
			// tabHelpFiles
			// 
			this.tabHelpFiles.AutoScroll = true;
			this.tabHelpFiles.Controls.Add(this.flPnlHelp);
			resources.ApplyResources(this.tabHelpFiles, "tabHelpFiles");
			this.tabHelpFiles.Name = "tabHelpFiles";
			this.tabHelpFiles.Tag = "Help";
			this.tabHelpFiles.UseVisualStyleBackColor = true;
			// 
			// flPnlHelp
			// 
			this.flPnlHelp.Controls.Add(this.rbtnHelpaUGuide);
			this.flPnlHelp.Controls.Add(this.rbtnHelpGadminGuide);
			this.flPnlHelp.Controls.Add(this.rbtnHelpDev);
			resources.ApplyResources(this.flPnlHelp, "flPnlHelp");
			this.flPnlHelp.Name = "flPnlHelp";
			// 
			// rbtnHelpaUGuide
			// 
			resources.ApplyResources(this.rbtnHelpaUGuide, "rbtnHelpaUGuide");
			this.rbtnHelpaUGuide.BackColor = System.Drawing.Color.Transparent;
			this.rbtnHelpaUGuide.CaptionText = null;
			this.rbtnHelpaUGuide.DefaultControlItemState = controlItemState34;
			this.rbtnHelpaUGuide.ForeColor = System.Drawing.Color.Black;
			this.rbtnHelpaUGuide.Key = "btnHelpaUGuide";
			this.rbtnHelpaUGuide.Name = "rbtnHelpaUGuide";
			this.rbtnHelpaUGuide.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnHelpaUGuide_MouseClick);
			// 
			// rbtnHelpGadminGuide
			// 
			resources.ApplyResources(this.rbtnHelpGadminGuide, "rbtnHelpGadminGuide");
			this.rbtnHelpGadminGuide.BackColor = System.Drawing.Color.Transparent;
			this.rbtnHelpGadminGuide.CaptionText = null;
			this.rbtnHelpGadminGuide.DefaultControlItemState = controlItemState35;
			this.rbtnHelpGadminGuide.ForeColor = System.Drawing.Color.Black;
			this.rbtnHelpGadminGuide.Key = "btnHelpGadminGuide";
			this.rbtnHelpGadminGuide.Name = "rbtnHelpGadminGuide";
			this.rbtnHelpGadminGuide.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnHelpGadminGuide_MouseClick);
			// 
			// rbtnHelpDev
			// 
			resources.ApplyResources(this.rbtnHelpDev, "rbtnHelpDev");
			this.rbtnHelpDev.BackColor = System.Drawing.Color.Transparent;
			this.rbtnHelpDev.CaptionText = null;
			this.rbtnHelpDev.DefaultControlItemState = controlItemState36;
			this.rbtnHelpDev.ForeColor = System.Drawing.Color.Black;
			this.rbtnHelpDev.Key = "btnHelpDev";
			this.rbtnHelpDev.Name = "rbtnHelpDev";
			this.rbtnHelpDev.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnHelpDev_MouseClick);
			// 
			// pnlWorkspaceSelection
			// 
			this.pnlWorkspaceSelection.BackColor = System.Drawing.Color.Black;
			this.pnlWorkspaceSelection.Controls.Add(this.lblRestart);
			this.pnlWorkspaceSelection.Controls.Add(this.flpnlWorkspaceSelectButtons);
			resources.ApplyResources(this.pnlWorkspaceSelection, "pnlWorkspaceSelection");
			this.pnlWorkspaceSelection.Name = "pnlWorkspaceSelection";
			// 
			// lblRestart
			// 
			resources.ApplyResources(this.lblRestart, "lblRestart");
			this.lblRestart.ForeColor = System.Drawing.Color.White;
			this.lblRestart.Name = "lblRestart";
			// 
			// flpnlWorkspaceSelectButtons
			// 
			this.flpnlWorkspaceSelectButtons.Controls.Add(this.btnUserView);
			this.flpnlWorkspaceSelectButtons.Controls.Add(this.btnPrintservers);
			this.flpnlWorkspaceSelectButtons.Controls.Add(this.btnAdmin);
			resources.ApplyResources(this.flpnlWorkspaceSelectButtons, "flpnlWorkspaceSelectButtons");
			this.flpnlWorkspaceSelectButtons.Name = "flpnlWorkspaceSelectButtons";
			// 
			// btnUserView
			// 
			resources.ApplyResources(this.btnUserView, "btnUserView");
			this.btnUserView.BackColor = System.Drawing.Color.Transparent;
			this.btnUserView.BackgroundImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_white_big;
			this.btnUserView.ButtonText = null;
			this.btnUserView.ForeColor = System.Drawing.Color.White;
			this.btnUserView.ImageBig = null;
			this.btnUserView.ImageSmall = null;
			this.btnUserView.IsButtonPressed = false;
			this.btnUserView.MouseEnterImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_orange_big;
			this.btnUserView.MouseLeaveImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_white_big;
			this.btnUserView.Name = "btnUserView";
			this.btnUserView.SubText = null;
			this.btnUserView.Workspace = JalteRix.LMP.UI.Win.MainForm.Workspaces.UserView;
			// 
			// btnPrintservers
			// 
			resources.ApplyResources(this.btnPrintservers, "btnPrintservers");
			this.btnPrintservers.BackColor = System.Drawing.Color.Transparent;
			this.btnPrintservers.BackgroundImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_white_big;
			this.btnPrintservers.ButtonText = null;
			this.btnPrintservers.ForeColor = System.Drawing.Color.White;
			this.btnPrintservers.ImageBig = null;
			this.btnPrintservers.ImageSmall = null;
			this.btnPrintservers.IsButtonPressed = false;
			this.btnPrintservers.MouseEnterImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_orange_big;
			this.btnPrintservers.MouseLeaveImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_white_big;
			this.btnPrintservers.Name = "btnPrintservers";
			this.btnPrintservers.SubText = null;
			this.btnPrintservers.Workspace = JalteRix.LMP.UI.Win.MainForm.Workspaces.Printservers;
			// 
			// btnAdmin
			// 
			resources.ApplyResources(this.btnAdmin, "btnAdmin");
			this.btnAdmin.BackColor = System.Drawing.Color.Transparent;
			this.btnAdmin.BackgroundImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_white_big;
			this.btnAdmin.ButtonText = null;
			this.btnAdmin.ForeColor = System.Drawing.Color.White;
			this.btnAdmin.ImageBig = null;
			this.btnAdmin.ImageSmall = null;
			this.btnAdmin.IsButtonPressed = false;
			this.btnAdmin.MouseEnterImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_orange_big;
			this.btnAdmin.MouseLeaveImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_white_big;
			this.btnAdmin.Name = "btnAdmin";
			this.btnAdmin.SubText = null;
			this.btnAdmin.Workspace = JalteRix.LMP.UI.Win.MainForm.Workspaces.Admin;
			// 
			// tpLicensing
			// 
			this.tpLicensing.AutoScroll = true;
			this.tpLicensing.Controls.Add(this.flwlib);
			resources.ApplyResources(this.tpLicensing, "tpLicensing");
			this.tpLicensing.Name = "tpLicensing";
			this.tpLicensing.Tag = "Licensing";
			this.tpLicensing.UseVisualStyleBackColor = true;
			// 
			// flwlib
			// 
			this.flwlib.Controls.Add(this.rbsLicServerAssign);
			this.flwlib.Controls.Add(this.rbsLicServerAssignOptions);
			resources.ApplyResources(this.flwlib, "flwlib");
			this.flwlib.Name = "flwlib";
			// 
			// rbsLicServerAssign
			// 
			this.rbsLicServerAssign.AutoSize = true;
			this.rbsLicServerAssign.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsLicServerAssign, "rbsLicServerAssign");
			this.rbsLicServerAssign.Controls.Add(this.rbtnLicServerAssign);
			this.rbsLicServerAssign.Controls.Add(this.rbtnLicServerRemove);
			this.rbsLicServerAssign.Name = "rbsLicServerAssign";
			// 
			// rbtnLicServerAssign
			// 
			resources.ApplyResources(this.rbtnLicServerAssign, "rbtnLicServerAssign");
			this.rbtnLicServerAssign.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerAssign.CaptionText = null;
			this.rbtnLicServerAssign.DefaultControlItemState = controlItemState44;
			this.rbtnLicServerAssign.Key = "btnLicServerAssign";
			this.rbtnLicServerAssign.Name = "rbtnLicServerAssign";
			this.rbtnLicServerAssign.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicenseServerAssign_MouseClick);
			// 
			// rbtnLicServerRemove
			// 
			resources.ApplyResources(this.rbtnLicServerRemove, "rbtnLicServerRemove");
			this.rbtnLicServerRemove.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerRemove.CaptionText = null;
			this.rbtnLicServerRemove.DefaultControlItemState = controlItemState45;
			this.rbtnLicServerRemove.Key = "btnLicServerRemove";
			this.rbtnLicServerRemove.Name = "rbtnLicServerRemove";
			this.rbtnLicServerRemove.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicenseServerRemove_MouseClick);
			// 
			// rbsLicServerAssignOptions
			// 
			this.rbsLicServerAssignOptions.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbsLicServerAssignOptions, "rbsLicServerAssignOptions");
			this.rbsLicServerAssignOptions.Controls.Add(this.rbtnLicServerAssignProperties);
			this.rbsLicServerAssignOptions.Controls.Add(this.rbtnLicServerAssignMigrate);
			this.rbsLicServerAssignOptions.Name = "rbsLicServerAssignOptions";
			// 
			// rbtnLicServerAssignProperties
			// 
			resources.ApplyResources(this.rbtnLicServerAssignProperties, "rbtnLicServerAssignProperties");
			this.rbtnLicServerAssignProperties.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerAssignProperties.CaptionText = null;
			this.rbtnLicServerAssignProperties.DefaultControlItemState = controlItemState34;
			this.rbtnLicServerAssignProperties.Key = "btnLicServerAssignProperties";
			this.rbtnLicServerAssignProperties.Name = "rbtnLicServerAssignProperties";
			this.rbtnLicServerAssignProperties.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicServerAssignProperties_MouseClick);
			// 
			// rbtnLicServerAssignMigrate
			// 
			resources.ApplyResources(this.rbtnLicServerAssignMigrate, "rbtnLicServerAssignMigrate");
			this.rbtnLicServerAssignMigrate.BackColor = System.Drawing.Color.Transparent;
			this.rbtnLicServerAssignMigrate.CaptionText = null;
			this.rbtnLicServerAssignMigrate.DefaultControlItemState = controlItemState35;
			this.rbtnLicServerAssignMigrate.Key = "btnLicServerAssignMigrate";
			this.rbtnLicServerAssignMigrate.Name = "rbtnLicServerAssignMigrate";
			this.rbtnLicServerAssignMigrate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rbtnLicServerAssignMigrate_MouseClick);
			// 
			// tabUserView
			// 
			this.tabUserView.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabUserView.BackColor = System.Drawing.Color.Transparent;
			this.tabUserView.Controls.Add(this.tpUserView);
			this.tabUserView.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.tabUserView, "tabUserView");
			this.tabUserView.Name = "tabUserView";
			this.tabUserView.SelectedIndex = 0;
			this.tabUserView.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tpUserView
			// 
			resources.ApplyResources(this.tpUserView, "tpUserView");
			this.tpUserView.BackColor = System.Drawing.Color.Transparent;
			this.tpUserView.Controls.Add(this.workspaceUSView);
			this.tpUserView.Name = "tpUserView";
			this.tpUserView.Tag = "Admininfrastructure";
			// 
			// workspaceUSView
			// 
			this.workspaceUSView.ActiveTheme = null;
			this.workspaceUSView.AdminResources = null;
			this.workspaceUSView.BackColor = System.Drawing.Color.Transparent;
			this.workspaceUSView.CommonResources = null;
			resources.ApplyResources(this.workspaceUSView, "workspaceUSView");
			this.workspaceUSView.Name = "workspaceUSView";
			this.workspaceUSView.Refreshing = false;
			this.workspaceUSView.UserViewResources = null;
			// 
			// tabAdmin
			// 
			this.tabAdmin.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabAdmin.Controls.Add(this.tpAdmin);
			resources.ApplyResources(this.tabAdmin, "tabAdmin");
			this.tabAdmin.Name = "tabAdmin";
			this.tabAdmin.SelectedIndex = 0;
			// 
			// tpAdmin
			// 
			resources.ApplyResources(this.tpAdmin, "tpAdmin");
			this.tpAdmin.BackColor = System.Drawing.Color.Transparent;
			this.tpAdmin.Controls.Add(this.workspaceAdmin);
			this.tpAdmin.Name = "tpAdmin";
			this.tpAdmin.Tag = "Printservers";
			// 
			// workspaceAdmin
			// 
			this.workspaceAdmin.ActiveTheme = null;
			this.workspaceAdmin.AdminResources = null;
			this.workspaceAdmin.BackColor = System.Drawing.Color.Transparent;
			this.workspaceAdmin.CommonResources = null;
			resources.ApplyResources(this.workspaceAdmin, "workspaceAdmin");
			this.workspaceAdmin.Name = "workspaceAdmin";
			this.workspaceAdmin.PSViewResources = null;
			this.workspaceAdmin.Refreshing = false;
			// 
			// tabPSView
			// 
			this.tabPSView.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabPSView.Controls.Add(this.tpPSView);
			this.tabPSView.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.tabPSView, "tabPSView");
			this.tabPSView.Name = "tabPSView";
			this.tabPSView.SelectedIndex = 0;
			// 
			// tpPSView
			// 
			resources.ApplyResources(this.tpPSView, "tpPSView");
			this.tpPSView.BackColor = System.Drawing.Color.Transparent;
			this.tpPSView.Controls.Add(this.workspacePrintservers);
			this.tpPSView.Name = "tpPSView";
			this.tpPSView.Tag = "Printservers";
			// 
			// workspacePrintservers
			// 
			this.workspacePrintservers.ActiveTheme = null;
			this.workspacePrintservers.BackColor = System.Drawing.Color.Transparent;
			this.workspacePrintservers.CommonResources = null;
			resources.ApplyResources(this.workspacePrintservers, "workspacePrintservers");
			this.workspacePrintservers.Name = "workspacePrintservers";
			this.workspacePrintservers.PSViewResources = null;
			this.workspacePrintservers.Refreshing = false;
			// 
			// tabAutoConnect
			// 
			this.tabAutoConnect.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabAutoConnect.Controls.Add(this.tpAutoConnect);
			this.tabAutoConnect.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.tabAutoConnect, "tabAutoConnect");
			this.tabAutoConnect.Name = "tabAutoConnect";
			this.tabAutoConnect.SelectedIndex = 0;
			this.tabAutoConnect.SelectedIndexChanged += new System.EventHandler(this.tabAutoConnect_SelectedIndexChanged);
			// 
			// tpAutoConnect
			// 
			resources.ApplyResources(this.tpAutoConnect, "tpAutoConnect");
			this.tpAutoConnect.BackColor = System.Drawing.Color.Transparent;
			this.tpAutoConnect.Controls.Add(this.workspaceAutoSetup1);
			this.tpAutoConnect.Name = "tpAutoConnect";
			this.tpAutoConnect.Tag = "Autoconnect";
			// 
			// workspaceAutoSetup1
			// 
			this.workspaceAutoSetup1.AutoConnectOperations = null;
			this.workspaceAutoSetup1.AutoConnectTreeview = null;
			this.workspaceAutoSetup1.BackColor = System.Drawing.Color.Transparent;
			this.workspaceAutoSetup1.CommonResources = null;
			resources.ApplyResources(this.workspaceAutoSetup1, "workspaceAutoSetup1");
			this.workspaceAutoSetup1.Name = "workspaceAutoSetup1";
			this.workspaceAutoSetup1.ScreenImage = global::JalteRix.LMP.UI.Win.Properties.Resources.mono_tsa;
			this.workspaceAutoSetup1.SourceTreeview = null;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.tabAutoConnect);
			this.Controls.Add(this.tabPSView);
			this.Controls.Add(this.tabAdmin);
			this.Controls.Add(this.tabUserView);
			this.Controls.Add(this.pnlWorkspaceSelection);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft YaHei UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "MainForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.tabRibbon.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.flPnlSettings.ResumeLayout(false);
			this.flPnlSettings.PerformLayout();
			this.tabInfrastructure.ResumeLayout(false);
			this.flPnlAction.ResumeLayout(false);
			this.flPnlAction.PerformLayout();
			this.rbsInfGroup.ResumeLayout(false);
			this.rbsInfGroup.PerformLayout();
			this.rbsInfAccount.ResumeLayout(false);
			this.rbsInfAccount.PerformLayout();
			this.tabPrintservers.ResumeLayout(false);
			this.rbsPrintJobActs.ResumeLayout(false);
			this.rbsPrintJobActs.PerformLayout();
			this.rbsPrintserverActs.ResumeLayout(false);
			this.rbsPrintserverActs.PerformLayout();
			this.rbsPrinterActs.ResumeLayout(false);
			this.rbsPrinterActs.PerformLayout();
			this.rbsPrinterStatus.ResumeLayout(false);
			this.rbsPrinterStatus.PerformLayout();
			this.rbsPrinterInformation.ResumeLayout(false);
			this.rbsPrinterInformation.PerformLayout();
			this.tabLicensing.ResumeLayout(false);
			this.rbsLicServersActions.ResumeLayout(false);
			this.rbsLicServersActions.PerformLayout();
			this.tabRibbonofHelp.ResumeLayout(false);
			this.tabHelpFiles.ResumeLayout(false);
			this.flPnlHelp.ResumeLayout(false);
			this.flPnlHelp.PerformLayout();
			this.pnlWorkspaceSelection.ResumeLayout(false);
			this.flpnlWorkspaceSelectButtons.ResumeLayout(false);
			this.tpLicensing.ResumeLayout(false);
			this.flwlib.ResumeLayout(false);
			this.flwlib.PerformLayout();
			this.rbsLicServerAssign.ResumeLayout(false);
			this.rbsLicServerAssign.PerformLayout();
			this.rbsLicServerAssignOptions.ResumeLayout(false);
			this.rbsLicServerAssignOptions.PerformLayout();
			this.tabUserView.ResumeLayout(false);
			this.tpUserView.ResumeLayout(false);
			this.tabAdmin.ResumeLayout(false);
			this.tpAdmin.ResumeLayout(false);
			this.tabPSView.ResumeLayout(false);
			this.tpPSView.ResumeLayout(false);
			this.tabAutoConnect.ResumeLayout(false);
			this.tpAutoConnect.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabUserView;
		private System.Windows.Forms.TabPage tpUserView;
		private System.Windows.Forms.TabControl tabAdmin;
		private System.Windows.Forms.TabPage tpAdmin;
		private System.Windows.Forms.TabControl tabPSView;
		private System.Windows.Forms.TabPage tpPSView;
		private System.Windows.Forms.Panel pnlWorkspaceSelection;
		private UIControls.ASWorkspaceButton btnPrintservers;
		private UIControls.ASWorkspaceButton btnAdmin;
		private UIControls.ASWorkspaceButton btnUserView;
		private System.Windows.Forms.TabControl tabAutoConnect;
		private System.Windows.Forms.TabPage tpAutoConnect;
		private UIControls.ASWorkspaceUSView workspaceUSView;
		private UIControls.ASWorkspaceAdmin workspaceAdmin;
		private UIControls.ASWorkspacePS workspacePrintservers;
		private UIControls.ASWorkspaceAutoSetup workspaceAutoSetup1;
		private System.Windows.Forms.TabControl tabRibbon;
		private System.Windows.Forms.TabPage tabSettings;
		private System.Windows.Forms.FlowLayoutPanel flPnlSettings;
		private UIControls.ASRibbonButton rbtnBackup;
		private UIControls.ASRibbonButton rbtnRestore;
		private UIControls.ASRibbonButton rbtnPreferences;
		private UIControls.ASRibbonButton rbtnInfoSystem;
		private UIControls.ASRibbonButton rbtnInfoData;
		private UIControls.ASRibbonButton rbtnInfoExpert;
		private System.Windows.Forms.TabPage tabInfrastructure;
		private System.Windows.Forms.FlowLayoutPanel flPnlAction;
		private UIControls.ASRibbonSet rbsInfGroup;
		private UIControls.ASRibbonButton rbtnInfGrpAddOU;
		private UIControls.ASRibbonButton rbtnInfGrpAddGrp;
		private UIControls.ASRibbonButton rbtnInfGrpRename;
		private UIControls.ASRibbonButton rbtnInfGrpDel;
		private UIControls.ASRibbonButton rbtnInfGrpMove;
		private UIControls.ASRibbonButton rbtnInfGrpCopy;
		private UIControls.ASRibbonSet rbsInfAccount;
		private UIControls.ASRibbonButton rbtnInfAccUAdd;
		private UIControls.ASRibbonButton rbtnInfAccUProp;
		private UIControls.ASRibbonButton rbtnInfAccUDel;
		private UIControls.ASRibbonButton rbtnInfAccUMove;
		private UIControls.ASRibbonButton rbtnInfAccUCopy;
		private UIControls.ASRibbonButton rbtnInfAccUClear;
		private UIControls.ASRibbonButton rbtnInfAccUReset;
		private System.Windows.Forms.TabPage tabPrintservers;
		private UIControls.ASRibbonSet rbsPrintJobActs;
		private UIControls.ASRibbonButton rbtnDelete;
		private UIControls.ASRibbonSet rbsPrintserverActs;
		private UIControls.ASRibbonButton rbtnPSAdd;
		private UIControls.ASRibbonButton rbtnPSEdit;
		private UIControls.ASRibbonButton rbtnPSRemove;
		private UIControls.ASRibbonSet rbsPrinterActs;
		private UIControls.ASRibbonButton rbtnPPrint;
		private UIControls.ASRibbonButton rbtnPFavors;
		private UIControls.ASRibbonButton rbtnPHide;
		private UIControls.ASRibbonSet rbsPrinterStatus;
		private UIControls.ASRibbonButton rbtnPStAvailable;
		private UIControls.ASRibbonButton rbtnPStBusy;
		private UIControls.ASRibbonButton rbtnPStInPause;
		private UIControls.ASRibbonButton rbtnPStError;
		private UIControls.ASRibbonSet rbsPrinterInformation;
		private UIControls.ASRibbonButton rbtnPInfCapabilities;
		private UIControls.ASRibbonButton rbtnPInfSupplies;
		private UIControls.ASRibbonButton rbtnPInfDefaults;
		private System.Windows.Forms.TabPage tabLicensing;
		private UIControls.ASRibbonSet rbsLicServersActions;
		private UIControls.ASRibbonButton rbtnLicServerCreate;
		private UIControls.ASRibbonButton rbtnLicServerEdit;
		private UIControls.ASRibbonButton rbtnLicServerDelete;
		private System.Windows.Forms.TabPage tpLicensing;
		private System.Windows.Forms.FlowLayoutPanel flwlib;
		private UIControls.ASRibbonSet rbsLicServerAssign;
		private UIControls.ASRibbonButton rbtnLicServerAssign;
		private UIControls.ASRibbonButton rbtnLicServerRemove;
		private UIControls.ASRibbonSet rbsLicServerAssignOptions;
		private UIControls.ASRibbonButton rbtnLicServerAssignProperties;
		private UIControls.ASRibbonButton rbtnLicServerAssignMigrate;
		private System.Windows.Forms.TabControl tabRibbonofHelp;
		private System.Windows.Forms.TabPage tabHelpFiles;
		private System.Windows.Forms.FlowLayoutPanel flPnlHelp;
		private UIControls.ASRibbonButton rbtnHelpaUGuide;
		private UIControls.ASRibbonButton rbtnHelpGadminGuide;
		private UIControls.ASRibbonButton rbtnHelpDev;
		private System.Windows.Forms.FlowLayoutPanel flpnlWorkspaceSelectButtons;
		private System.Windows.Forms.Label lblRestart;
		private UIControls.ASRibbonButton rbtnAssignRemove;
	}
}
