namespace JalteRix.LMP.UI.Win.UIControls
{
    partial class UserSettings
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkExecuteDirectly = new System.Windows.Forms.CheckBox();
            this.chkInstallDriver = new System.Windows.Forms.CheckBox();
            this.chkCloseApplyFavListWindow = new System.Windows.Forms.CheckBox();
            this.lblUILanguage = new System.Windows.Forms.Label();
            this.cboUILanguage = new System.Windows.Forms.ComboBox();
            this.lblUserSettings = new System.Windows.Forms.Label();
            this.cboTargetAlign = new System.Windows.Forms.ComboBox();
            this.lblTargetArea = new System.Windows.Forms.Label();
            this.cboAutoLogonPriority = new System.Windows.Forms.ComboBox();
            this.lblAutoLogonPriority = new System.Windows.Forms.Label();
            this.chkKeepExistingConnections = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkExecuteDirectly
            // 
            this.chkExecuteDirectly.AutoSize = true;
            this.chkExecuteDirectly.Checked = true;
            this.chkExecuteDirectly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkExecuteDirectly.Location = new System.Drawing.Point(3, 108);
            this.chkExecuteDirectly.Name = "chkExecuteDirectly";
            this.chkExecuteDirectly.Size = new System.Drawing.Size(101, 17);
            this.chkExecuteDirectly.TabIndex = 7;
            this.chkExecuteDirectly.Text = "Execute directly";
            this.chkExecuteDirectly.UseVisualStyleBackColor = true;
            this.chkExecuteDirectly.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkInstallDriver
            // 
            this.chkInstallDriver.AutoSize = true;
            this.chkInstallDriver.Checked = true;
            this.chkInstallDriver.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInstallDriver.Location = new System.Drawing.Point(3, 133);
            this.chkInstallDriver.Name = "chkInstallDriver";
            this.chkInstallDriver.Size = new System.Drawing.Size(82, 17);
            this.chkInstallDriver.TabIndex = 8;
            this.chkInstallDriver.Text = "Install driver";
            this.chkInstallDriver.UseVisualStyleBackColor = true;
            this.chkInstallDriver.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // chkCloseApplyFavListWindow
            // 
            this.chkCloseApplyFavListWindow.AutoSize = true;
            this.chkCloseApplyFavListWindow.Checked = true;
            this.chkCloseApplyFavListWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCloseApplyFavListWindow.Location = new System.Drawing.Point(3, 158);
            this.chkCloseApplyFavListWindow.Name = "chkCloseApplyFavListWindow";
            this.chkCloseApplyFavListWindow.Size = new System.Drawing.Size(172, 17);
            this.chkCloseApplyFavListWindow.TabIndex = 9;
            this.chkCloseApplyFavListWindow.Text = "Close apply favorite list window";
            this.chkCloseApplyFavListWindow.UseVisualStyleBackColor = true;
            this.chkCloseApplyFavListWindow.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblUILanguage
            // 
            this.lblUILanguage.AutoSize = true;
            this.lblUILanguage.Location = new System.Drawing.Point(0, 24);
            this.lblUILanguage.Name = "lblUILanguage";
            this.lblUILanguage.Size = new System.Drawing.Size(35, 13);
            this.lblUILanguage.TabIndex = 1;
            this.lblUILanguage.Text = "label1";
            // 
            // cboUILanguage
            // 
            this.cboUILanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUILanguage.FormattingEnabled = true;
            this.cboUILanguage.Location = new System.Drawing.Point(190, 21);
            this.cboUILanguage.Name = "cboUILanguage";
            this.cboUILanguage.Size = new System.Drawing.Size(210, 21);
            this.cboUILanguage.TabIndex = 2;
            this.cboUILanguage.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblUserSettings
            // 
            this.lblUserSettings.AutoSize = true;
            this.lblUserSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserSettings.Location = new System.Drawing.Point(0, 0);
            this.lblUserSettings.Name = "lblUserSettings";
            this.lblUserSettings.Size = new System.Drawing.Size(48, 13);
            this.lblUserSettings.TabIndex = 0;
            this.lblUserSettings.Text = "Header";
            // 
            // cboTargetAlign
            // 
            this.cboTargetAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTargetAlign.FormattingEnabled = true;
            this.cboTargetAlign.Location = new System.Drawing.Point(190, 50);
            this.cboTargetAlign.Name = "cboTargetAlign";
            this.cboTargetAlign.Size = new System.Drawing.Size(210, 21);
            this.cboTargetAlign.TabIndex = 4;
            this.cboTargetAlign.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblTargetArea
            // 
            this.lblTargetArea.AutoSize = true;
            this.lblTargetArea.Location = new System.Drawing.Point(0, 53);
            this.lblTargetArea.Name = "lblTargetArea";
            this.lblTargetArea.Size = new System.Drawing.Size(35, 13);
            this.lblTargetArea.TabIndex = 3;
            this.lblTargetArea.Text = "label1";
            // 
            // cboAutoLogonPriority
            // 
            this.cboAutoLogonPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAutoLogonPriority.FormattingEnabled = true;
            this.cboAutoLogonPriority.Location = new System.Drawing.Point(190, 79);
            this.cboAutoLogonPriority.Name = "cboAutoLogonPriority";
            this.cboAutoLogonPriority.Size = new System.Drawing.Size(210, 21);
            this.cboAutoLogonPriority.TabIndex = 6;
            this.cboAutoLogonPriority.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // lblAutoLogonPriority
            // 
            this.lblAutoLogonPriority.AutoSize = true;
            this.lblAutoLogonPriority.Location = new System.Drawing.Point(0, 82);
            this.lblAutoLogonPriority.Name = "lblAutoLogonPriority";
            this.lblAutoLogonPriority.Size = new System.Drawing.Size(35, 13);
            this.lblAutoLogonPriority.TabIndex = 5;
            this.lblAutoLogonPriority.Text = "label1";
            // 
            // chkKeepExistingConnections
            // 
            this.chkKeepExistingConnections.AutoSize = true;
            this.chkKeepExistingConnections.Location = new System.Drawing.Point(3, 183);
            this.chkKeepExistingConnections.Name = "chkKeepExistingConnections";
            this.chkKeepExistingConnections.Size = new System.Drawing.Size(182, 17);
            this.chkKeepExistingConnections.TabIndex = 10;
            this.chkKeepExistingConnections.Text = "Keep existing printer connections";
            this.chkKeepExistingConnections.UseVisualStyleBackColor = true;
            this.chkKeepExistingConnections.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // UserSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.chkKeepExistingConnections);
            this.Controls.Add(this.cboAutoLogonPriority);
            this.Controls.Add(this.lblAutoLogonPriority);
            this.Controls.Add(this.cboTargetAlign);
            this.Controls.Add(this.lblTargetArea);
            this.Controls.Add(this.lblUserSettings);
            this.Controls.Add(this.cboUILanguage);
            this.Controls.Add(this.lblUILanguage);
            this.Controls.Add(this.chkExecuteDirectly);
            this.Controls.Add(this.chkInstallDriver);
            this.Controls.Add(this.chkCloseApplyFavListWindow);
            this.Name = "UserSettings";
            this.Size = new System.Drawing.Size(408, 203);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkExecuteDirectly;
        private System.Windows.Forms.CheckBox chkInstallDriver;
        private System.Windows.Forms.CheckBox chkCloseApplyFavListWindow;
        private System.Windows.Forms.Label lblUILanguage;
        private System.Windows.Forms.ComboBox cboUILanguage;
        private System.Windows.Forms.Label lblUserSettings;
        private System.Windows.Forms.ComboBox cboTargetAlign;
        private System.Windows.Forms.Label lblTargetArea;
        private System.Windows.Forms.ComboBox cboAutoLogonPriority;
        private System.Windows.Forms.Label lblAutoLogonPriority;
        private System.Windows.Forms.CheckBox chkKeepExistingConnections;
    }
}
