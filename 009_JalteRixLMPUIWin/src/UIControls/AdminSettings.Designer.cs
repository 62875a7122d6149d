namespace JalteRix.LMP.UI.Win.UIControls
{
    partial class AdminSettings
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkUserCanChangeSettings = new System.Windows.Forms.CheckBox();
            this.lblAdminGroup = new System.Windows.Forms.Label();
            this.lblAdminSettings = new System.Windows.Forms.Label();
            this.lblRootItemName = new System.Windows.Forms.Label();
            this.txtRootItemName = new System.Windows.Forms.TextBox();
            this.txtAdminGroup = new System.Windows.Forms.TextBox();
            this.lblReadLogs = new System.Windows.Forms.Label();
            this.nudReadLogs = new System.Windows.Forms.NumericUpDown();
            this.nudLogMinutesAgo = new System.Windows.Forms.NumericUpDown();
            this.lblLogMinutesAgo = new System.Windows.Forms.Label();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.txtAdminDomain = new System.Windows.Forms.TextBox();
            this.lblAdminDomain = new System.Windows.Forms.Label();
            this.chkShowSupportCategorie = new System.Windows.Forms.CheckBox();
            this.lblSupportPhone = new System.Windows.Forms.Label();
            this.txtSupportPhoneNumber = new System.Windows.Forms.TextBox();
            this.txtSupportMailAddress = new System.Windows.Forms.TextBox();
            this.txtSupportWebAddress = new System.Windows.Forms.TextBox();
            this.lblSupportWeb = new System.Windows.Forms.Label();
            this.lblSupportMail = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblDeleteLogs = new System.Windows.Forms.Label();
            this.nudDeleteLogs = new System.Windows.Forms.NumericUpDown();
            this.chkShowLogsUserView = new System.Windows.Forms.CheckBox();
            this.chkOverwriteProps = new System.Windows.Forms.CheckBox();
            this.chkAskOverwriteProps = new System.Windows.Forms.CheckBox();
            this.btnSelectUser = new System.Windows.Forms.Button();
            this.chkReadAutoPrinterProperties = new System.Windows.Forms.CheckBox();
            this.chkOverwritePrinterProperties = new System.Windows.Forms.CheckBox();
            this.lblHours = new System.Windows.Forms.Label();
            this.lblReadPrinterEvery = new System.Windows.Forms.Label();
            this.nudHoursPrinterProperties = new System.Windows.Forms.NumericUpDown();
            this.lblHours2 = new System.Windows.Forms.Label();
            this.lblReadPermissionsEvery = new System.Windows.Forms.Label();
            this.nudHoursPermissions = new System.Windows.Forms.NumericUpDown();
            this.chkReadPermissions = new System.Windows.Forms.CheckBox();
            this.chkRegisterComputer = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogMinutesAgo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeleteLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHoursPrinterProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHoursPermissions)).BeginInit();
            this.SuspendLayout();
            // 
            // chkUserCanChangeSettings
            // 
            this.chkUserCanChangeSettings.AutoSize = true;
            this.chkUserCanChangeSettings.Checked = true;
            this.chkUserCanChangeSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUserCanChangeSettings.Location = new System.Drawing.Point(3, 348);
            this.chkUserCanChangeSettings.Name = "chkUserCanChangeSettings";
            this.chkUserCanChangeSettings.Size = new System.Drawing.Size(163, 17);
            this.chkUserCanChangeSettings.TabIndex = 26;
            this.chkUserCanChangeSettings.Text = "user can change the settings";
            this.chkUserCanChangeSettings.UseVisualStyleBackColor = true;
            this.chkUserCanChangeSettings.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblAdminGroup
            // 
            this.lblAdminGroup.AutoSize = true;
            this.lblAdminGroup.Location = new System.Drawing.Point(0, 52);
            this.lblAdminGroup.Name = "lblAdminGroup";
            this.lblAdminGroup.Size = new System.Drawing.Size(35, 13);
            this.lblAdminGroup.TabIndex = 4;
            this.lblAdminGroup.Text = "label1";
            // 
            // lblAdminSettings
            // 
            this.lblAdminSettings.AutoSize = true;
            this.lblAdminSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdminSettings.Location = new System.Drawing.Point(0, 0);
            this.lblAdminSettings.Name = "lblAdminSettings";
            this.lblAdminSettings.Size = new System.Drawing.Size(48, 13);
            this.lblAdminSettings.TabIndex = 0;
            this.lblAdminSettings.Text = "Header";
            // 
            // lblRootItemName
            // 
            this.lblRootItemName.AutoSize = true;
            this.lblRootItemName.Location = new System.Drawing.Point(0, 80);
            this.lblRootItemName.Name = "lblRootItemName";
            this.lblRootItemName.Size = new System.Drawing.Size(35, 13);
            this.lblRootItemName.TabIndex = 6;
            this.lblRootItemName.Text = "label1";
            // 
            // txtRootItemName
            // 
            this.txtRootItemName.Location = new System.Drawing.Point(204, 77);
            this.txtRootItemName.Name = "txtRootItemName";
            this.txtRootItemName.Size = new System.Drawing.Size(295, 20);
            this.txtRootItemName.TabIndex = 7;
            this.txtRootItemName.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.txtRootItemName.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // txtAdminGroup
            // 
            this.txtAdminGroup.Location = new System.Drawing.Point(204, 49);
            this.txtAdminGroup.Name = "txtAdminGroup";
            this.txtAdminGroup.Size = new System.Drawing.Size(295, 20);
            this.txtAdminGroup.TabIndex = 5;
            this.txtAdminGroup.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.txtAdminGroup.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblReadLogs
            // 
            this.lblReadLogs.AutoSize = true;
            this.lblReadLogs.Location = new System.Drawing.Point(0, 266);
            this.lblReadLogs.Name = "lblReadLogs";
            this.lblReadLogs.Size = new System.Drawing.Size(35, 13);
            this.lblReadLogs.TabIndex = 17;
            this.lblReadLogs.Text = "label1";
            // 
            // nudReadLogs
            // 
            this.nudReadLogs.Location = new System.Drawing.Point(204, 264);
            this.nudReadLogs.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudReadLogs.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudReadLogs.Name = "nudReadLogs";
            this.nudReadLogs.Size = new System.Drawing.Size(50, 20);
            this.nudReadLogs.TabIndex = 18;
            this.nudReadLogs.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudReadLogs.ValueChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // nudLogMinutesAgo
            // 
            this.nudLogMinutesAgo.Location = new System.Drawing.Point(204, 292);
            this.nudLogMinutesAgo.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudLogMinutesAgo.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudLogMinutesAgo.Name = "nudLogMinutesAgo";
            this.nudLogMinutesAgo.Size = new System.Drawing.Size(50, 20);
            this.nudLogMinutesAgo.TabIndex = 21;
            this.nudLogMinutesAgo.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudLogMinutesAgo.ValueChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblLogMinutesAgo
            // 
            this.lblLogMinutesAgo.AutoSize = true;
            this.lblLogMinutesAgo.Location = new System.Drawing.Point(0, 294);
            this.lblLogMinutesAgo.Name = "lblLogMinutesAgo";
            this.lblLogMinutesAgo.Size = new System.Drawing.Size(35, 13);
            this.lblLogMinutesAgo.TabIndex = 20;
            this.lblLogMinutesAgo.Text = "label2";
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(263, 266);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(35, 13);
            this.lblSeconds.TabIndex = 19;
            this.lblSeconds.Text = "label1";
            // 
            // lblMinutes
            // 
            this.lblMinutes.AutoSize = true;
            this.lblMinutes.Location = new System.Drawing.Point(263, 294);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new System.Drawing.Size(35, 13);
            this.lblMinutes.TabIndex = 22;
            this.lblMinutes.Text = "label2";
            // 
            // txtAdminDomain
            // 
            this.txtAdminDomain.Location = new System.Drawing.Point(204, 21);
            this.txtAdminDomain.Name = "txtAdminDomain";
            this.txtAdminDomain.Size = new System.Drawing.Size(264, 20);
            this.txtAdminDomain.TabIndex = 2;
            this.txtAdminDomain.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.txtAdminDomain.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblAdminDomain
            // 
            this.lblAdminDomain.AutoSize = true;
            this.lblAdminDomain.Location = new System.Drawing.Point(0, 24);
            this.lblAdminDomain.Name = "lblAdminDomain";
            this.lblAdminDomain.Size = new System.Drawing.Size(35, 13);
            this.lblAdminDomain.TabIndex = 1;
            this.lblAdminDomain.Text = "label1";
            // 
            // chkShowSupportCategorie
            // 
            this.chkShowSupportCategorie.AutoSize = true;
            this.chkShowSupportCategorie.Checked = true;
            this.chkShowSupportCategorie.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowSupportCategorie.Location = new System.Drawing.Point(3, 154);
            this.chkShowSupportCategorie.Name = "chkShowSupportCategorie";
            this.chkShowSupportCategorie.Size = new System.Drawing.Size(110, 17);
            this.chkShowSupportCategorie.TabIndex = 10;
            this.chkShowSupportCategorie.Text = "Support categorie";
            this.chkShowSupportCategorie.UseVisualStyleBackColor = true;
            this.chkShowSupportCategorie.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblSupportPhone
            // 
            this.lblSupportPhone.AutoSize = true;
            this.lblSupportPhone.Location = new System.Drawing.Point(0, 182);
            this.lblSupportPhone.Name = "lblSupportPhone";
            this.lblSupportPhone.Size = new System.Drawing.Size(35, 13);
            this.lblSupportPhone.TabIndex = 11;
            this.lblSupportPhone.Text = "label1";
            // 
            // txtSupportPhoneNumber
            // 
            this.txtSupportPhoneNumber.Location = new System.Drawing.Point(204, 179);
            this.txtSupportPhoneNumber.Name = "txtSupportPhoneNumber";
            this.txtSupportPhoneNumber.Size = new System.Drawing.Size(295, 20);
            this.txtSupportPhoneNumber.TabIndex = 12;
            this.txtSupportPhoneNumber.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.txtSupportPhoneNumber.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // txtSupportMailAddress
            // 
            this.txtSupportMailAddress.Location = new System.Drawing.Point(204, 207);
            this.txtSupportMailAddress.Name = "txtSupportMailAddress";
            this.txtSupportMailAddress.Size = new System.Drawing.Size(295, 20);
            this.txtSupportMailAddress.TabIndex = 14;
            this.txtSupportMailAddress.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.txtSupportMailAddress.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // txtSupportWebAddress
            // 
            this.txtSupportWebAddress.Location = new System.Drawing.Point(204, 236);
            this.txtSupportWebAddress.Name = "txtSupportWebAddress";
            this.txtSupportWebAddress.Size = new System.Drawing.Size(295, 20);
            this.txtSupportWebAddress.TabIndex = 16;
            this.txtSupportWebAddress.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.txtSupportWebAddress.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblSupportWeb
            // 
            this.lblSupportWeb.AutoSize = true;
            this.lblSupportWeb.Location = new System.Drawing.Point(0, 239);
            this.lblSupportWeb.Name = "lblSupportWeb";
            this.lblSupportWeb.Size = new System.Drawing.Size(35, 13);
            this.lblSupportWeb.TabIndex = 15;
            this.lblSupportWeb.Text = "label1";
            // 
            // lblSupportMail
            // 
            this.lblSupportMail.AutoSize = true;
            this.lblSupportMail.Location = new System.Drawing.Point(0, 210);
            this.lblSupportMail.Name = "lblSupportMail";
            this.lblSupportMail.Size = new System.Drawing.Size(35, 13);
            this.lblSupportMail.TabIndex = 13;
            this.lblSupportMail.Text = "label1";
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(263, 322);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(35, 13);
            this.lblDays.TabIndex = 25;
            this.lblDays.Text = "label2";
            // 
            // lblDeleteLogs
            // 
            this.lblDeleteLogs.AutoSize = true;
            this.lblDeleteLogs.Location = new System.Drawing.Point(0, 322);
            this.lblDeleteLogs.Name = "lblDeleteLogs";
            this.lblDeleteLogs.Size = new System.Drawing.Size(35, 13);
            this.lblDeleteLogs.TabIndex = 23;
            this.lblDeleteLogs.Text = "label2";
            // 
            // nudDeleteLogs
            // 
            this.nudDeleteLogs.Location = new System.Drawing.Point(204, 320);
            this.nudDeleteLogs.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudDeleteLogs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDeleteLogs.Name = "nudDeleteLogs";
            this.nudDeleteLogs.Size = new System.Drawing.Size(50, 20);
            this.nudDeleteLogs.TabIndex = 24;
            this.nudDeleteLogs.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudDeleteLogs.ValueChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkShowLogsUserView
            // 
            this.chkShowLogsUserView.AutoSize = true;
            this.chkShowLogsUserView.Checked = true;
            this.chkShowLogsUserView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowLogsUserView.Location = new System.Drawing.Point(3, 373);
            this.chkShowLogsUserView.Name = "chkShowLogsUserView";
            this.chkShowLogsUserView.Size = new System.Drawing.Size(123, 17);
            this.chkShowLogsUserView.TabIndex = 27;
            this.chkShowLogsUserView.Text = "Show logs user view";
            this.chkShowLogsUserView.UseVisualStyleBackColor = true;
            this.chkShowLogsUserView.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkOverwriteProps
            // 
            this.chkOverwriteProps.AutoSize = true;
            this.chkOverwriteProps.Location = new System.Drawing.Point(23, 129);
            this.chkOverwriteProps.Name = "chkOverwriteProps";
            this.chkOverwriteProps.Size = new System.Drawing.Size(172, 17);
            this.chkOverwriteProps.TabIndex = 9;
            this.chkOverwriteProps.Text = "Close apply favorite list window";
            this.chkOverwriteProps.UseVisualStyleBackColor = true;
            this.chkOverwriteProps.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkAskOverwriteProps
            // 
            this.chkAskOverwriteProps.AutoSize = true;
            this.chkAskOverwriteProps.Checked = true;
            this.chkAskOverwriteProps.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAskOverwriteProps.Location = new System.Drawing.Point(3, 105);
            this.chkAskOverwriteProps.Name = "chkAskOverwriteProps";
            this.chkAskOverwriteProps.Size = new System.Drawing.Size(172, 17);
            this.chkAskOverwriteProps.TabIndex = 8;
            this.chkAskOverwriteProps.Text = "Close apply favorite list window";
            this.chkAskOverwriteProps.UseVisualStyleBackColor = true;
            this.chkAskOverwriteProps.CheckedChanged += new System.EventHandler(this.chkAskOverwriteProps_CheckedChanged);
            // 
            // btnSelectUser
            // 
            this.btnSelectUser.Location = new System.Drawing.Point(474, 18);
            this.btnSelectUser.Name = "btnSelectUser";
            this.btnSelectUser.Size = new System.Drawing.Size(25, 25);
            this.btnSelectUser.TabIndex = 3;
            this.btnSelectUser.Text = "...";
            this.btnSelectUser.UseVisualStyleBackColor = true;
            this.btnSelectUser.Click += new System.EventHandler(this.btnSelectUser_Click);
            // 
            // chkReadAutoPrinterProperties
            // 
            this.chkReadAutoPrinterProperties.AutoSize = true;
            this.chkReadAutoPrinterProperties.Checked = true;
            this.chkReadAutoPrinterProperties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReadAutoPrinterProperties.Location = new System.Drawing.Point(3, 423);
            this.chkReadAutoPrinterProperties.Name = "chkReadAutoPrinterProperties";
            this.chkReadAutoPrinterProperties.Size = new System.Drawing.Size(123, 17);
            this.chkReadAutoPrinterProperties.TabIndex = 29;
            this.chkReadAutoPrinterProperties.Text = "Show logs user view";
            this.chkReadAutoPrinterProperties.UseVisualStyleBackColor = true;
            this.chkReadAutoPrinterProperties.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkOverwritePrinterProperties
            // 
            this.chkOverwritePrinterProperties.AutoSize = true;
            this.chkOverwritePrinterProperties.Checked = true;
            this.chkOverwritePrinterProperties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOverwritePrinterProperties.Location = new System.Drawing.Point(23, 448);
            this.chkOverwritePrinterProperties.Name = "chkOverwritePrinterProperties";
            this.chkOverwritePrinterProperties.Size = new System.Drawing.Size(123, 17);
            this.chkOverwritePrinterProperties.TabIndex = 30;
            this.chkOverwritePrinterProperties.Text = "Show logs user view";
            this.chkOverwritePrinterProperties.UseVisualStyleBackColor = true;
            this.chkOverwritePrinterProperties.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblHours
            // 
            this.lblHours.AutoSize = true;
            this.lblHours.Location = new System.Drawing.Point(263, 475);
            this.lblHours.Name = "lblHours";
            this.lblHours.Size = new System.Drawing.Size(35, 13);
            this.lblHours.TabIndex = 33;
            this.lblHours.Text = "label2";
            // 
            // lblReadPrinterEvery
            // 
            this.lblReadPrinterEvery.AutoSize = true;
            this.lblReadPrinterEvery.Location = new System.Drawing.Point(20, 475);
            this.lblReadPrinterEvery.Name = "lblReadPrinterEvery";
            this.lblReadPrinterEvery.Size = new System.Drawing.Size(35, 13);
            this.lblReadPrinterEvery.TabIndex = 31;
            this.lblReadPrinterEvery.Text = "label2";
            // 
            // nudHoursPrinterProperties
            // 
            this.nudHoursPrinterProperties.Location = new System.Drawing.Point(205, 473);
            this.nudHoursPrinterProperties.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.nudHoursPrinterProperties.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudHoursPrinterProperties.Name = "nudHoursPrinterProperties";
            this.nudHoursPrinterProperties.Size = new System.Drawing.Size(50, 20);
            this.nudHoursPrinterProperties.TabIndex = 32;
            this.nudHoursPrinterProperties.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nudHoursPrinterProperties.ValueChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblHours2
            // 
            this.lblHours2.AutoSize = true;
            this.lblHours2.Location = new System.Drawing.Point(263, 529);
            this.lblHours2.Name = "lblHours2";
            this.lblHours2.Size = new System.Drawing.Size(35, 13);
            this.lblHours2.TabIndex = 37;
            this.lblHours2.Text = "label2";
            // 
            // lblReadPermissionsEvery
            // 
            this.lblReadPermissionsEvery.AutoSize = true;
            this.lblReadPermissionsEvery.Location = new System.Drawing.Point(20, 529);
            this.lblReadPermissionsEvery.Name = "lblReadPermissionsEvery";
            this.lblReadPermissionsEvery.Size = new System.Drawing.Size(35, 13);
            this.lblReadPermissionsEvery.TabIndex = 35;
            this.lblReadPermissionsEvery.Text = "label2";
            // 
            // nudHoursPermissions
            // 
            this.nudHoursPermissions.Location = new System.Drawing.Point(205, 526);
            this.nudHoursPermissions.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.nudHoursPermissions.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudHoursPermissions.Name = "nudHoursPermissions";
            this.nudHoursPermissions.Size = new System.Drawing.Size(50, 20);
            this.nudHoursPermissions.TabIndex = 36;
            this.nudHoursPermissions.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudHoursPermissions.ValueChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkReadPermissions
            // 
            this.chkReadPermissions.AutoSize = true;
            this.chkReadPermissions.Checked = true;
            this.chkReadPermissions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReadPermissions.Location = new System.Drawing.Point(3, 501);
            this.chkReadPermissions.Name = "chkReadPermissions";
            this.chkReadPermissions.Size = new System.Drawing.Size(123, 17);
            this.chkReadPermissions.TabIndex = 34;
            this.chkReadPermissions.Text = "Show logs user view";
            this.chkReadPermissions.UseVisualStyleBackColor = true;
            this.chkReadPermissions.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkRegisterComputer
            // 
            this.chkRegisterComputer.AutoSize = true;
            this.chkRegisterComputer.Location = new System.Drawing.Point(3, 398);
            this.chkRegisterComputer.Name = "chkRegisterComputer";
            this.chkRegisterComputer.Size = new System.Drawing.Size(112, 17);
            this.chkRegisterComputer.TabIndex = 28;
            this.chkRegisterComputer.Text = "Register computer";
            this.chkRegisterComputer.UseVisualStyleBackColor = true;
            this.chkRegisterComputer.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // AdminSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.chkRegisterComputer);
            this.Controls.Add(this.lblHours2);
            this.Controls.Add(this.lblReadPermissionsEvery);
            this.Controls.Add(this.nudHoursPermissions);
            this.Controls.Add(this.chkReadPermissions);
            this.Controls.Add(this.lblHours);
            this.Controls.Add(this.lblReadPrinterEvery);
            this.Controls.Add(this.nudHoursPrinterProperties);
            this.Controls.Add(this.chkOverwritePrinterProperties);
            this.Controls.Add(this.chkReadAutoPrinterProperties);
            this.Controls.Add(this.btnSelectUser);
            this.Controls.Add(this.chkOverwriteProps);
            this.Controls.Add(this.chkAskOverwriteProps);
            this.Controls.Add(this.chkShowLogsUserView);
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.lblDeleteLogs);
            this.Controls.Add(this.nudDeleteLogs);
            this.Controls.Add(this.lblSupportPhone);
            this.Controls.Add(this.txtSupportPhoneNumber);
            this.Controls.Add(this.txtSupportMailAddress);
            this.Controls.Add(this.txtSupportWebAddress);
            this.Controls.Add(this.lblSupportWeb);
            this.Controls.Add(this.lblSupportMail);
            this.Controls.Add(this.chkShowSupportCategorie);
            this.Controls.Add(this.lblAdminDomain);
            this.Controls.Add(this.txtAdminDomain);
            this.Controls.Add(this.lblMinutes);
            this.Controls.Add(this.lblSeconds);
            this.Controls.Add(this.lblLogMinutesAgo);
            this.Controls.Add(this.nudLogMinutesAgo);
            this.Controls.Add(this.nudReadLogs);
            this.Controls.Add(this.lblReadLogs);
            this.Controls.Add(this.txtAdminGroup);
            this.Controls.Add(this.txtRootItemName);
            this.Controls.Add(this.lblRootItemName);
            this.Controls.Add(this.lblAdminSettings);
            this.Controls.Add(this.lblAdminGroup);
            this.Controls.Add(this.chkUserCanChangeSettings);
            this.Name = "AdminSettings";
            this.Size = new System.Drawing.Size(502, 555);
            ((System.ComponentModel.ISupportInitialize)(this.nudReadLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogMinutesAgo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeleteLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHoursPrinterProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHoursPermissions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkUserCanChangeSettings;
        private System.Windows.Forms.Label lblAdminGroup;
        private System.Windows.Forms.Label lblAdminSettings;
        private System.Windows.Forms.Label lblRootItemName;
        private System.Windows.Forms.TextBox txtRootItemName;
        private System.Windows.Forms.TextBox txtAdminGroup;
        private System.Windows.Forms.Label lblReadLogs;
        private System.Windows.Forms.NumericUpDown nudReadLogs;
        private System.Windows.Forms.NumericUpDown nudLogMinutesAgo;
        private System.Windows.Forms.Label lblLogMinutesAgo;
        private System.Windows.Forms.Label lblSeconds;
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.TextBox txtAdminDomain;
        private System.Windows.Forms.Label lblAdminDomain;
        private System.Windows.Forms.CheckBox chkShowSupportCategorie;
        private System.Windows.Forms.Label lblSupportPhone;
        private System.Windows.Forms.TextBox txtSupportPhoneNumber;
        private System.Windows.Forms.TextBox txtSupportMailAddress;
        private System.Windows.Forms.TextBox txtSupportWebAddress;
        private System.Windows.Forms.Label lblSupportWeb;
        private System.Windows.Forms.Label lblSupportMail;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblDeleteLogs;
        private System.Windows.Forms.NumericUpDown nudDeleteLogs;
        private System.Windows.Forms.CheckBox chkShowLogsUserView;
        private System.Windows.Forms.CheckBox chkOverwriteProps;
        private System.Windows.Forms.CheckBox chkAskOverwriteProps;
        private System.Windows.Forms.Button btnSelectUser;
        private System.Windows.Forms.CheckBox chkReadAutoPrinterProperties;
        private System.Windows.Forms.CheckBox chkOverwritePrinterProperties;
        private System.Windows.Forms.Label lblHours;
        private System.Windows.Forms.Label lblReadPrinterEvery;
        private System.Windows.Forms.NumericUpDown nudHoursPrinterProperties;
        private System.Windows.Forms.Label lblHours2;
        private System.Windows.Forms.Label lblReadPermissionsEvery;
        private System.Windows.Forms.NumericUpDown nudHoursPermissions;
        private System.Windows.Forms.CheckBox chkReadPermissions;
        private System.Windows.Forms.CheckBox chkRegisterComputer;
    }
}
