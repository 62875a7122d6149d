/*
 * Shows the program-wide admin settings, loads them from the StaticFunctions settings store and
 * writes each edit back the moment a control raises its change event. Loading is started by the
 * IsActive setter or by SetOnlineState while active; ReadSettings raises the _read flag so that
 * control events fired by its own assignments are ignored by SettingsChanged instead of being
 * saved again. UIResources must be set before InitUILayout runs. CommonResources must be set
 * before a load that finds no root item name. btnSelectUser_Click fills the admin domain and group
 * boxes, and their TextChanged events save them through the same path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.SharedComponents.ActiveDirectory;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal partial class AdminSettings : UserControl, IWinUIControl
    {
        #region Variablen
        /// <summary>
        /// Strings for this control's captions; read by InitUILayout and passed to the group
        /// selection dialog.
        /// </summary>
        private ResourceManager _res;
        /// <summary>
        /// Shared strings; only used to get the fallback root item name when none is stored.
        /// </summary>
        private ResourceManager _resCommon;
        /// <summary>
        /// True only while ReadSettings is filling controls, so that SettingsChanged leaves the
        /// store untouched during a load.
        /// </summary>
        private Boolean _read;
        /// <summary>
        /// Set through IsActive; decides whether SetOnlineState reloads the values.
        /// </summary>
        private Boolean _active;
        #endregion

        #region Properties
        public ResourceManager UIResources
        {
            get { return _res; }
            set { _res = value; }
        }

        internal ResourceManager CommonResources
        {
            get { return _resCommon; }
            set { _resCommon = value; }
        }
        #endregion

        #region Methoden

        #region IUIControl

        public void Initialize()
        {
            
        }

        /// <summary>
        /// Runs the parameterless Initialize first and then InitUILayout, both through the
        /// interface, so captions are set after any general setup.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            ((IWinUIControl)this).Initialize();
            ((IWinUIControl)this).InitUILayout(currentCulture);
        }

        /// <summary>
        /// Overwrites the placeholder captions set in InitializeComponent with localized text;
        /// UIResources must not be null here.
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {
            lblAdminSettings.Text = UIResources.GetString("AdminSettings");
            lblAdminDomain.Text = UIResources.GetString("ProgramAdminDomain");
            lblAdminGroup.Text = UIResources.GetString("ProgramAdminGroup");
            lblRootItemName.Text = UIResources.GetString("RootItemName");

            chkShowSupportCategorie.Text = UIResources.GetString("ShowSupportEntry");
            lblSupportPhone.Text = UIResources.GetString("SupportPhoneNumber");
            lblSupportMail.Text = UIResources.GetString("SupportMailAddress");
            lblSupportWeb.Text = UIResources.GetString("SupportWebAddress");

            lblReadLogs.Text = UIResources.GetString("ReadLogs");
            lblLogMinutesAgo.Text = UIResources.GetString("LogsTimeAgo");
            lblDeleteLogs.Text = UIResources.GetString("DeleteLogs");

            lblMinutes.Text = UIResources.GetString("Minutes");
            lblSeconds.Text = UIResources.GetString("Seconds");
            lblDays.Text = UIResources.GetString("Days");
            // Two separate labels show the same unit, one beside each of the two hour intervals.
            lblHours.Text = UIResources.GetString("Hours");
            lblHours2.Text = UIResources.GetString("Hours");

            chkAskOverwriteProps.Text = UIResources.GetString("SettingAskBeforeOverwritePrinterProperties");
            chkOverwriteProps.Text = UIResources.GetString("SettingOverwritePrinterProperties");
            chkShowLogsUserView.Text = UIResources.GetString("ShowUserLogs");
            chkRegisterComputer.Text = UIResources.GetString("RegisterComputerAtLogin");
            chkUserCanChangeSettings.Text = UIResources.GetString("ShowUserCanChangeSettings");

            #region Automatic printer properties
            chkReadAutoPrinterProperties.Text = UIResources.GetString("ReadAutoPrinterProperties");
            chkOverwritePrinterProperties.Text = UIResources.GetString("SettingOverwritePrinterProperties");
            lblReadPrinterEvery.Text = UIResources.GetString("ReadPropertiesEvery");

            chkReadPermissions.Text = UIResources.GetString("ReadAutoPrinterPermissions");
            lblReadPermissionsEvery.Text = UIResources.GetString("ReadPermissionsEvery");
            #endregion
        }

        /// <summary>
        /// Enables or disables the whole control and its children together; values are reloaded
        /// only while the control is active, so a hidden control does no store reads.
        /// </summary>
        public void SetOnlineState(Boolean IsOnline)
        {
            this.Enabled = IsOnline;

            if (_active)
                ReadSettings();
        }
        #endregion

        /// <summary>
        ///  Initialisiert eine neue Instanz der <see cref="AdminSettings" />-Klasse.
        /// </summary>
        public AdminSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; every assignment of true reloads all values, even if the control was already
        /// active, so reopening it discards nothing but shows the current store.
        /// </summary>
        internal Boolean IsActive
        {
            set
            {
                _active = value;
                if (_active)
                    ReadSettings();
            }
        }

        /// <summary>
        /// Copies stored settings into the controls. For most settings a missing entry leaves the
        /// control as it was, which is the InitializeComponent default on the first load or the
        /// last shown value on later loads. Any exception is logged and stops the load at that
        /// point, so controls after the failing line keep their old values.
        /// </summary>
        internal void ReadSettings()
        {
            try
            {
                // Must be set before any assignment below, because each assignment fires
                // TextChanged, CheckedChanged or ValueChanged.
                _read = true;
                // When no name is stored, the shared resource default is shown instead; with _read
                // set it is only displayed and not written to the store.
                if (StaticFunctions.IsSettingAvailable(ProgramSettings.RootItemName))
                    txtRootItemName.Text = StaticFunctions.GetSettingStringValue(ProgramSettings.RootItemName);
                else
                    txtRootItemName.Text = CommonResources.GetString("RootItemName");

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.AdminDomain))
                    txtAdminDomain.Text = StaticFunctions.GetSettingStringValue(ProgramSettings.AdminDomain);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.AdminGroup))
                    txtAdminGroup.Text = StaticFunctions.GetSettingStringValue(ProgramSettings.AdminGroup);

                // Both boxes are taken from the store only when the ask setting exists; otherwise
                // the pair is reset to ask = true and overwrite = false.
                if (StaticFunctions.IsSettingAvailable(ProgramSettings.AskBeforeOverwritePSProperties))
                {
                    chkAskOverwriteProps.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.AskBeforeOverwritePSProperties);
                    chkOverwriteProps.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.OverwritePSProperties);
                }
                else
                {
                    chkAskOverwriteProps.Checked = true;
                    chkOverwriteProps.Checked = false;
                }
                // Set here directly because CheckedChanged fires only when the value actually
                // changes; if the box already had the loaded state, the handler would not run and
                // Enabled could be stale.
                chkOverwriteProps.Enabled = !chkAskOverwriteProps.Checked;

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.SupportCategorieVisible))
                    chkShowSupportCategorie.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.SupportCategorieVisible);
                
                // These three are assigned without the availability check used for the other
                // settings.
                txtSupportPhoneNumber.Text = StaticFunctions.GetSettingStringValue(ProgramSettings.SupportPhoneNumber);
                txtSupportMailAddress.Text = StaticFunctions.GetSettingStringValue(ProgramSettings.SupportMailAddress);
                txtSupportWebAddress.Text = StaticFunctions.GetSettingStringValue(ProgramSettings.SupportWebAddress);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.Logs4UsersVisible))
                    chkShowLogsUserView.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.Logs4UsersVisible);

                // NumericUpDown throws ArgumentOutOfRangeException when a value lies outside its
                // range (10–9999 here, 5–999 and 1–999 for the next two, 1–168 for the hour
                // fields). A stored 5 for this field would therefore end the load here and leave
                // all later settings unloaded.
                if (StaticFunctions.IsSettingAvailable(ProgramSettings.LogRefreshInterval))
                    nudReadLogs.Value = StaticFunctions.GetSettingIntValue(ProgramSettings.LogRefreshInterval);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.LogMinutesAgo))
                    nudLogMinutesAgo.Value = StaticFunctions.GetSettingIntValue(ProgramSettings.LogMinutesAgo);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.DeleteLogEntriesDaysAgo))
                    nudDeleteLogs.Value = StaticFunctions.GetSettingIntValue(ProgramSettings.DeleteLogEntriesDaysAgo);

                #region Automatic printer properties
                if (StaticFunctions.IsSettingAvailable(ProgramSettings.RefreshPrintersAutomatically))
                    chkReadAutoPrinterProperties.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.RefreshPrintersAutomatically);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.OverwriteExistingPropertiesOnPrintersRefresh))
                    chkOverwritePrinterProperties.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.OverwriteExistingPropertiesOnPrintersRefresh);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.RefreshPrintersEveryHours))
                    nudHoursPrinterProperties.Value = StaticFunctions.GetSettingIntValue(ProgramSettings.RefreshPrintersEveryHours);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.ReadPrinterPermissionsAutomatically))
                    chkReadPermissions.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.ReadPrinterPermissionsAutomatically);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.RefreshPrinterPermissionsEveryHours))
                    nudHoursPermissions.Value = StaticFunctions.GetSettingIntValue(ProgramSettings.RefreshPrinterPermissionsEveryHours);
                #endregion

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.UserCanChangeSettings))
                    chkUserCanChangeSettings.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.UserCanChangeSettings);

                if (StaticFunctions.IsSettingAvailable(ProgramSettings.RegisterComputerAtLogin))
                    chkRegisterComputer.Checked = StaticFunctions.GetSettingBooleanValue(ProgramSettings.RegisterComputerAtLogin);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller gets no signal that the load was partial.
                StaticFunctions.LogError(ex);
            }
            finally
            {
                // Reset in finally so that a failed load does not leave SettingsChanged ignoring
                // every later user edit.
                _read = false;
            }
        }
        #endregion

        /// <summary>
        /// Lets the admin pick a group and fills the domain and group boxes with it. The dialog
        /// reopens until the user cancels or a group is accepted.
        /// </summary>
        private void btnSelectUser_Click(object sender, EventArgs e)
        {
            try
            {
                // One dialog instance is reused for every loop pass and disposed once at the end.
                using (var frm = new SelectADItem(SelectADItem.SelectType.Group, this._res))
                {
                    Boolean canBreak = false;

                    // Loop exits on cancel, or on OK with a selection that passes the membership
                    // check or whose warning is confirmed. OK with nothing selected shows the
                    // dialog again.
                    while (!canBreak)
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            List<Classes.ADGroup> groups = frm.GetSelectedGroups();
                            // Only the first selected group is used, even if the dialog returned
                            // several.
                            if (groups != null && groups.Count > 0)
                            {
                                canBreak = true;

                                // Warns when the current user is not in the chosen group. The
                                // dialog defaults to No, so Enter reopens the selection rather
                                // than accepting the group.
                                if (!ADFunctions.IsUserMemberOfGroup(groups[0].Domain, groups[0].ItemName))
                                {
                                    // The message text is formatted with the group name and two
                                    // line breaks as its arguments.
                                    if (MessageBox.Show(String.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageNoMemberOfAdminGroup"), groups[0].ItemName, Environment.NewLine, Environment.NewLine),
                                        StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                                    == DialogResult.No)
                                        canBreak = false;
                                }

                                // Still true only if the user is a member or answered Yes to the
                                // warning.
                                if (canBreak)
                                {
                                    // Each assignment fires TextChanged, so SettingsChanged saves
                                    // domain and group one after the other; the store briefly
                                    // holds the new domain with the old group.
                                    txtAdminDomain.Text = groups[0].Domain;
                                    txtAdminGroup.Text = groups[0].ItemName;
                                }
                            }
                        }
                        else
                            canBreak = true;
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Keeps the direct overwrite choice enabled only while the ask option is off, then saves
        /// the ask value. This handler replaces SettingsChanged on this one box, so both steps must
        /// stay here.
        /// </summary>
        private void chkAskOverwriteProps_CheckedChanged(object sender, EventArgs e)
        {
            chkOverwriteProps.Enabled = !chkAskOverwriteProps.Checked;
            SettingsChanged(sender, e);
        }

        /// <summary>
        /// Shared handler for every editable control; it saves only the setting whose control is
        /// the sender. Text boxes save on every keystroke, so typing "abc" writes three times.
        /// Store errors are logged and the edit stays on screen.
        /// </summary>
        private void SettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignores events caused by ReadSettings assignments, which would otherwise write
                // back the values just read.
                if (_read)
                    return;

                if (sender == this.txtRootItemName)
                    StaticFunctions.SetSettingValue(ProgramSettings.RootItemName, this.txtRootItemName.Text);

                if (sender == this.txtAdminDomain)
                    StaticFunctions.SetSettingValue(ProgramSettings.AdminDomain, this.txtAdminDomain.Text);

                if (sender == this.txtAdminGroup)
                    StaticFunctions.SetSettingValue(ProgramSettings.AdminGroup, this.txtAdminGroup.Text);

                if (sender == this.chkAskOverwriteProps)
                    StaticFunctions.SetSettingValue(ProgramSettings.AskBeforeOverwritePSProperties, this.chkAskOverwriteProps.Checked);

                if (sender == this.chkOverwriteProps)
                    StaticFunctions.SetSettingValue(ProgramSettings.OverwritePSProperties, this.chkOverwriteProps.Checked);

                if (sender == this.chkShowSupportCategorie)
                    StaticFunctions.SetSettingValue(ProgramSettings.SupportCategorieVisible, this.chkShowSupportCategorie.Checked);

                if (sender == this.txtSupportPhoneNumber)
                    StaticFunctions.SetSettingValue(ProgramSettings.SupportPhoneNumber, this.txtSupportPhoneNumber.Text);

                if (sender == this.txtSupportMailAddress)
                    StaticFunctions.SetSettingValue(ProgramSettings.SupportMailAddress, this.txtSupportMailAddress.Text);

                if (sender == this.txtSupportWebAddress)
                    StaticFunctions.SetSettingValue(ProgramSettings.SupportWebAddress, this.txtSupportWebAddress.Text);

                if (sender == this.chkShowLogsUserView)
                    StaticFunctions.SetSettingValue(ProgramSettings.Logs4UsersVisible, this.chkShowLogsUserView.Checked);

                // NumericUpDown.Value is a decimal, so these settings are stored from a decimal
                // value while ReadSettings reads them back through GetSettingIntValue.
                if (sender == this.nudReadLogs)
                    StaticFunctions.SetSettingValue(ProgramSettings.LogRefreshInterval, this.nudReadLogs.Value);

                if (sender == this.nudLogMinutesAgo)
                    StaticFunctions.SetSettingValue(ProgramSettings.LogMinutesAgo, this.nudLogMinutesAgo.Value);

                if (sender == this.nudDeleteLogs)
                    StaticFunctions.SetSettingValue(ProgramSettings.DeleteLogEntriesDaysAgo, this.nudDeleteLogs.Value);

                #region Automatic printer properties
                if (sender == this.chkReadAutoPrinterProperties)
                    StaticFunctions.SetSettingValue(ProgramSettings.RefreshPrintersAutomatically, this.chkReadAutoPrinterProperties.Checked);

                if (sender == this.chkOverwritePrinterProperties)
                    StaticFunctions.SetSettingValue(ProgramSettings.OverwriteExistingPropertiesOnPrintersRefresh, this.chkOverwritePrinterProperties.Checked);

                if (sender == this.nudHoursPrinterProperties)
                    StaticFunctions.SetSettingValue(ProgramSettings.RefreshPrintersEveryHours, this.nudHoursPrinterProperties.Value);

                if (sender == this.chkReadPermissions)
                    StaticFunctions.SetSettingValue(ProgramSettings.ReadPrinterPermissionsAutomatically, this.chkReadPermissions.Checked);

                if (sender == this.nudHoursPermissions)
                    StaticFunctions.SetSettingValue(ProgramSettings.RefreshPrinterPermissionsEveryHours, this.nudHoursPermissions.Value);

                if (sender == this.chkUserCanChangeSettings)
                    StaticFunctions.SetSettingValue(ProgramSettings.UserCanChangeSettings, this.chkUserCanChangeSettings.Checked);
                #endregion

                if (sender == this.chkRegisterComputer)
                    StaticFunctions.SetSettingValue(ProgramSettings.RegisterComputerAtLogin, this.chkRegisterComputer.Checked);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Selects all text on focus so typing replaces the old value; it is hooked only to the six
        /// text boxes, which the cast relies on.
        /// </summary>
        private void Textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void chkReadAutoPrinterProperties_CheckedChanged(object sender, EventArgs e)
        {
            this.chkOverwritePrinterProperties.Enabled = chkReadAutoPrinterProperties.Checked;
            this.nudHoursPrinterProperties.Enabled = chkReadAutoPrinterProperties.Checked;
        }

        private void chkReadPermissions_CheckedChanged(object sender, EventArgs e)
        {
            this.nudHoursPermissions.Enabled = chkReadPermissions.Checked;
        }
    }
}
