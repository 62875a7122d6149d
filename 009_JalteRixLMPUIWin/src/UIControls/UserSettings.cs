/*
 * Shows the user's program settings (UI language, side of the target area, auto logon priority and
 * four check boxes) and moves values between these controls and the settings held by
 * StaticFunctions. Initialize fills the combo boxes with key/text pairs, and InitUILayout then
 * swaps in the localized texts at fixed positions. ReadSettings maps stored values to those
 * positions, so the order of the items is a rule the two methods share. Each change a user makes
 * is written straight back through SettingsChanged. That write is skipped while ReadSettings runs,
 * or when Use4Set is on; in that case the values are collected through GetSettings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win;


namespace JalteRix.LMP.UI.Win.UIControls
{
    /// <summary>
    /// As it name says: this is the user control for User Settings
    /// </summary>
    internal partial class UserSettings : UserControl, IWinUIControl
    {
        #region user control specific members
        private System.Resources.ResourceManager _res;
        /// <summary>
        /// Set only while ReadSettings runs, so the control changes it makes do not trigger
        /// SettingsChanged and are not written back.
        /// </summary>
        private bool _read;
        /// <summary>
        /// When set, the controls are loaded again from the current settings whenever the online
        /// state changes.
        /// </summary>
        private bool _active;
        /// <summary>
        /// When set, changes are kept only in the controls and are left out of the stored settings;
        /// a caller then reads them through GetSettings.
        /// </summary>
        private bool _use4set;

        public System.Resources.ResourceManager UIResources
        {
            get { return _res; }
            set { _res = value; }
        }

        /// <summary>
        /// Adds the items with empty display texts, which InitUILayout then replaces. The positions
        /// matter: language 0 = automatic (empty key), 1 = en-US, 2 = de-DE; alignment 0 = Left, 1
        /// = Right; auto logon 0 = PrivateList, 1 = Computer, 2 = ProgramUser, 3 = Departments.
        /// Call it only once, since a second call would add a second copy of every item.
        /// </summary>
        public void Initialize()
        {
            cboUILanguage.Items.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));
            cboUILanguage.Items.Add(new KeyValuePair<string, string>("en-US", string.Empty));
            cboUILanguage.Items.Add(new KeyValuePair<string, string>("de-DE", string.Empty));
            cboUILanguage.DisplayMember = "Value";
            cboUILanguage.ValueMember = "Key";
            cboTargetAlign.Items.Add(new KeyValuePair<string, string>("Left", string.Empty));
            cboTargetAlign.Items.Add(new KeyValuePair<string, string>("Right", string.Empty));
            cboTargetAlign.DisplayMember = "Value";
            cboTargetAlign.ValueMember = "Key";
            cboAutoLogonPriority.Items.Add(new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.PrivateList, string.Empty));
            cboAutoLogonPriority.Items.Add(new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.Computer, string.Empty));
            cboAutoLogonPriority.Items.Add(new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.ProgramUser, string.Empty));
            cboAutoLogonPriority.Items.Add(new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.Departments, string.Empty));
            cboAutoLogonPriority.DisplayMember = "Value";
            cboAutoLogonPriority.ValueMember = "Key";
        }

        public void Initialize(System.Globalization.CultureInfo currentCulture)
        {
            this.Initialize();
            this.InitUILayout(currentCulture);
        }

        public void InitUILayout(System.Globalization.CultureInfo currentCulture)
        {
            lblUserSettings.Text = UIResources.GetString("UserSettings");
            lblTargetArea.Text = UIResources.GetString("TargetArea");
            lblAutoLogonPriority.Text = UIResources.GetString("AutoLogOnHighestPriority");
            lblUILanguage.Text = UIResources.GetString("UILanguage");
            chkCloseApplyFavListWindow.Text = UIResources.GetString("CloseApplyFavListDialog");
            chkExecuteDirectly.Text = UIResources.GetString("DirectExecution");
            chkInstallDriver.Text = UIResources.GetString("InstallDriver");
            chkKeepExistingConnections.Text = _res.GetString("KeepExistingConnections");
            // Items are replaced by index with the same keys, so Initialize has to run first, or
            // these indexes are out of range.
            cboUILanguage.Items[0] = new KeyValuePair<string, string>(string.Empty, UIResources.GetString("AutoLanguage"));
            cboUILanguage.Items[1] = new KeyValuePair<string, string>("en-US", UIResources.GetString("English"));
            cboUILanguage.Items[2] = new KeyValuePair<string, string>("de-DE", UIResources.GetString("German"));
            cboTargetAlign.Items[0] = new KeyValuePair<string, string>("Left", UIResources.GetString("Left"));
            cboTargetAlign.Items[1] = new KeyValuePair<string, string>("Right", UIResources.GetString("Right"));
            cboAutoLogonPriority.Items[0] = new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.PrivateList, UIResources.GetString("ActiveList"));
            cboAutoLogonPriority.Items[1] = new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.Computer, UIResources.GetString("Computers"));
            cboAutoLogonPriority.Items[2] = new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.ProgramUser, UIResources.GetString("ProgramUsers"));
            cboAutoLogonPriority.Items[3] = new KeyValuePair<AutoLogonCategories, string>(AutoLogonCategories.Departments, UIResources.GetString("Departments"));
        }

        /// <summary>
        /// Enables the whole control only when online, and loads the settings again if the control
        /// is active.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            this.Enabled=IsOnline;
            if(_active)
            {
                ReadSettings();
            }
        }
        #endregion
        #region constructors and destructors
        public UserSettings()
        {
            InitializeComponent();
        }
        #endregion
        #region internal methods
        /// <summary>
        /// Setting this to true loads the current settings into the controls at once.
        /// </summary>
        internal bool IsActive { set { _active = value; if (_active) { ReadSettings(); } } }
        internal bool Use4Set { set { _use4set = value; } }
        /// <summary>
        /// Packs the state of the controls into a settings dictionary. Every combo box needs a
        /// selected item first, for example from ReadSettings or SetDefaultSettings, or the casts
        /// fail. TargetAreaRightToLeft is stored as true when "Left" is selected.
        /// </summary>
        internal Dictionary<ProgramSettings, object> GetSettings()
        {
            Dictionary<ProgramSettings, object> result = new Dictionary<ProgramSettings, object>();
            result.Add(ProgramSettings.SelectUILanguage, ((KeyValuePair<string, string>)cboUILanguage.SelectedItem).Key);
            result.Add(ProgramSettings.TargetAreaRightToLeft, ((KeyValuePair<string, string>)cboTargetAlign.SelectedItem).Key == "Left");
            result.Add(ProgramSettings.InstallPrinterDriver, chkInstallDriver.Checked);
            result.Add(ProgramSettings.CloseSuccessfulConnectPrinterDialog, chkCloseApplyFavListWindow.Checked);
            result.Add(ProgramSettings.ExecuteConnectPrinterDirectly, chkExecuteDirectly.Checked);
            result.Add(ProgramSettings.KeepExistingPrinterConnections, chkKeepExistingConnections.Checked);
            result.Add(ProgramSettings.AutoLogOnHighestPriority, (int)((KeyValuePair<AutoLogonCategories, string>)cboAutoLogonPriority.SelectedItem).Key);
            return result;
        }

        internal void ReadSettings()
        {
            ReadSettings(StaticFunctions.CurrentProgramSettings);
        }

        /// <summary>
        /// Loads the given settings into the controls with _read set, so the control events do not
        /// write them back. A null dictionary changes nothing. A check box whose key is absent
        /// keeps its current state, while each combo box falls back to index 0 first. Exceptions
        /// are logged, and the finally block always clears _read.
        /// </summary>
        internal void ReadSettings(Dictionary<ProgramSettings,ProgramSetting> Settings)
        {
            try
            {
                if (Settings == null)
                    { return; }
                _read = true;
                cboUILanguage.SelectedIndex = 0;
                cboTargetAlign.SelectedIndex = 0;
                cboAutoLogonPriority.SelectedIndex = 0;
                if (Settings.ContainsKey(ProgramSettings.InstallPrinterDriver))
                {
                    chkInstallDriver.Checked = Settings[ProgramSettings.InstallPrinterDriver].GetBooleanValue();
                }
                if (Settings.ContainsKey(ProgramSettings.CloseSuccessfulConnectPrinterDialog))
                {
                    chkCloseApplyFavListWindow.Checked = Settings[ProgramSettings.CloseSuccessfulConnectPrinterDialog].GetBooleanValue();
                }

                if (Settings.ContainsKey(ProgramSettings.ExecuteConnectPrinterDirectly))
                {
                    chkExecuteDirectly.Checked = Settings[ProgramSettings.ExecuteConnectPrinterDirectly].GetBooleanValue();
                }
                if (Settings.ContainsKey(ProgramSettings.KeepExistingPrinterConnections))
                {
                    chkKeepExistingConnections.Checked = Settings[ProgramSettings.KeepExistingPrinterConnections].GetBooleanValue();
					
                }
                // An absent language setting stays empty, so neither prefix test matches and index
                // 0 (automatic) remains. The test ignores case: "de-DE" selects index 2, while
                // "fr-FR" stays at 0.
                string cboUILanguageValue = string.Empty;
                if (Settings.ContainsKey(ProgramSettings.SelectUILanguage))
                {
                    cboUILanguageValue = Settings[ProgramSettings.SelectUILanguage].GetStringValue();
                }
                if (cboUILanguageValue.StartsWith("en", true, Thread.CurrentThread.CurrentUICulture))
                {
                    cboUILanguage.SelectedIndex = 1;
                }
                if (cboUILanguageValue.StartsWith("de", true, Thread.CurrentThread.CurrentUICulture))
                {
                    cboUILanguage.SelectedIndex = 2;
                }

                // Only a stored false selects Right (index 1); an absent or true value leaves
                // Left, which matches GetSettings storing true for Left.
                if (Settings.ContainsKey(ProgramSettings.TargetAreaRightToLeft) && ! Settings[ProgramSettings.TargetAreaRightToLeft].GetBooleanValue())
                {
                    cboTargetAlign.SelectedIndex = 1;
                }
                if (Settings.ContainsKey(ProgramSettings.AutoLogOnHighestPriority))
                {
                    // Maps the stored number to a combo position. PrivateList and any unknown
                    // value end at index 0.
                    switch (Settings[ProgramSettings.AutoLogOnHighestPriority].GetInt32Value())
                    {
                        case (int)AutoLogonCategories.Computer:
                            cboAutoLogonPriority.SelectedIndex = 1;
                        break;
                        case (int)AutoLogonCategories.Departments:
                            cboAutoLogonPriority.SelectedIndex = 3;
                        break;
                        case (int)AutoLogonCategories.ProgramUser:
                            cboAutoLogonPriority.SelectedIndex = 2;
                        break;
                        default:
                            cboAutoLogonPriority.SelectedIndex = 0;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                _read = false;
            }
        }

        /// <summary>
        /// Does not set _read, so each change here raises SettingsChanged and is written to the
        /// stored settings unless Use4Set is on; a control whose value does not change raises no
        /// event.
        /// </summary>
        internal void SetDefaultSettings()
        {
            cboUILanguage.SelectedIndex = 0;
            cboTargetAlign.SelectedIndex = 0;
            cboAutoLogonPriority.SelectedIndex = 0;
            chkExecuteDirectly.Checked = false;
            chkInstallDriver.Checked = false;
            chkCloseApplyFavListWindow.Checked = true;
            chkKeepExistingConnections.Checked = false;
		}
        #endregion
        #region private methods
        /// <summary>
        /// Shared handler for every check box and combo box; the sender decides which single
        /// setting is written. Check box values are written every time, but combo values only when
        /// they differ from what is stored, so reselecting the same value writes nothing. Errors
        /// are logged rather than thrown.
        /// </summary>
        private void SettingsChanged(object sender, EventArgs e)
        {
            try
            {
                if (_read || _use4set)
                    { return; }
                if (sender == chkInstallDriver)
                {
                    StaticFunctions.SetSettingValue(ProgramSettings.InstallPrinterDriver, chkInstallDriver.Checked);
                }
                if (sender == chkCloseApplyFavListWindow)
                {
                    StaticFunctions.SetSettingValue(ProgramSettings.CloseSuccessfulConnectPrinterDialog, chkCloseApplyFavListWindow.Checked);
                }
                if (sender == chkExecuteDirectly)
                {
                    StaticFunctions.SetSettingValue(ProgramSettings.ExecuteConnectPrinterDirectly, chkExecuteDirectly.Checked);
                }
                if(sender == chkKeepExistingConnections)
                {
                    StaticFunctions.SetSettingValue(ProgramSettings.KeepExistingPrinterConnections, chkKeepExistingConnections.Checked);
                }
                if (sender == cboUILanguage)
                {
                    string SAppLang = StaticFunctions.GetSettingStringValue(ProgramSettings.SelectUILanguage);
                    string SCboLang = ((KeyValuePair<string, string>)cboUILanguage.SelectedItem).Key;
                    if (string.Compare(SAppLang, SCboLang) != 0)
                    {
                        StaticFunctions.SetSettingValue(ProgramSettings.SelectUILanguage, SCboLang);
                    }
                }
                if (sender == cboTargetAlign)
                {
                    // Left is stored as true, as in GetSettings, so the stored value is compared
                    // with the selection in the same terms.
                    bool cboTargetAlignSelectedItem = ((KeyValuePair<string, string>) cboTargetAlign.SelectedItem).Key == "Left";
                    bool settingsUseLeft = StaticFunctions.GetSettingBooleanValue(ProgramSettings.TargetAreaRightToLeft);
                    if (settingsUseLeft != cboTargetAlignSelectedItem)
                    {
                        StaticFunctions.SetSettingValue(ProgramSettings.TargetAreaRightToLeft, cboTargetAlignSelectedItem);
                    }
                }
                if (sender == cboAutoLogonPriority)
                {
                    var cboAutoLogonPrio = (int)((KeyValuePair<AutoLogonCategories,string>)cboAutoLogonPriority.SelectedItem).Key;
                    var settingsAutoLogonPrio = StaticFunctions.GetSettingIntValue(ProgramSettings.AutoLogOnHighestPriority);
                    if (settingsAutoLogonPrio != cboAutoLogonPrio)
                    {
                        StaticFunctions.SetSettingValue(ProgramSettings.AutoLogOnHighestPriority, cboAutoLogonPrio);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion
    }
}
