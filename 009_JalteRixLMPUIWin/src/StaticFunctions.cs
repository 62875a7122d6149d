using JalteRix.LMP.Classes;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIClasses;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.Threading;
using JalteRix.LMP.Common;
using JalteRix.LMP.API.Interfaces;

namespace JalteRix.LMP.UI.Win
{
    /// <summary>
    /// Static functions for easier work with JalteRix LMP Api.
    /// </summary>
    static class StaticFunctions
    {
        #region Global storage variables

        /// <summary>
        /// Connection to the backend and the user it acts for. CreateAPIAccess fills _Access and
        /// SetAPIBackend starts it. Most methods below dereference _Access without a null check, so
        /// CreateAPIAccess must run first.
        /// </summary>
        private static JalteRix.LMP.UI.Win.Helper.UIAPIAgent _UI2API;
        private static JalteRix.LMP.API.APIAccess _Access;
        private static JalteRix.LMP.Classes.ProgramUser _CurrentUser;

        /// <summary>
        /// Starts read-only until ReadUserSettings loads the ReadOnlyModus value from the profile
        /// file or its default of false.
        /// </summary>
        private static bool _bReadOnly = true;
        private static bool _IsAdmin = false;
        private static bool _LicenseChecked = false;
        private static bool _LicensesValid = false;
        internal static string ProductName;
        internal static string ProductVersion;
        internal static string ExeName;
        internal static int LicensedUsers = 0;

        /// <summary>
        /// Null until ReadUserSettings runs. The Get*Value helpers tolerate null, but
        /// GetRootItemName, IsSettingAvailable and SetSettingValue do not.
        /// </summary>
        internal static Dictionary<JalteRix.LMP.Classes.ProgramSetting.ProgramSettings, JalteRix.LMP.Classes.ProgramSetting> CurrentProgramSettings;

        private static JalteRix.LMP.UI.Win.Helper.ReadLocalData _dataaccess;
        internal static bool _ErrorsInProfile = false;

        /// <summary>
        /// Maps a printer id to its cached access entries. The PrinterPermissions getter drops
        /// expired entries on every read.
        /// </summary>
        private static Dictionary<string, List<TempItem>> _pPermissions;


        /// <summary>
        /// Holds whatever timestamp callers assign. Nothing in this class reads it to decide
        /// expiry.
        /// </summary>
        private static long _licenseStamp;
        private static string _computer;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets an initialized <see cref="JalteRix.LMP.API.APIAccess"/> object.
        /// </summary>
        internal static JalteRix.LMP.API.APIAccess Access2API
        {
            get
            {
                return _Access;
            }
        }
        internal static string Computername
        {
            get
            {
                return _computer;
            }
            set
            {
                _computer = value;
            }
        }
        /// <summary>
        /// Gets the current program user.
        /// </summary>
        internal static JalteRix.LMP.Classes.ProgramUser CurrentUser
        {
            get
            {
                // Created lazily from the Windows logon name and domain. UserID is not set here,
                // so settings created before a user is assigned carry the default UserID.
                if (_CurrentUser == null)
                {
                    _CurrentUser = new JalteRix.LMP.Classes.ProgramUser();
                    _CurrentUser.UserName = Environment.UserName;
                    _CurrentUser.Domain = CommonFunctions.GetUserDomainFQDNName();
                }
                return _CurrentUser;
            }
            set
            {
                _CurrentUser = value;
            }
        }
        internal static JalteRix.LMP.UI.Win.Helper.ReadLocalData DataAccess
        {
            get
            {
                // Created on first access and reused for the life of the process.
                if (_dataaccess == null)
                {
                    _dataaccess = new JalteRix.LMP.UI.Win.Helper.ReadLocalData();
                }
                return _dataaccess;
            }
        }
        internal static long IsLicensesCheckTimeStamp
        {
            get
            {
                return _licenseStamp;
            }
            set
            {
                _licenseStamp = value;
            }
        }
        internal static bool IsLicensesChecked
        {
            get
            {
                return _LicenseChecked;
            }
            set
            {
                _LicenseChecked = value;
            }
        }
        internal static bool IsLicensesValid
        {
            get
            {
                return _LicensesValid;
            }
            set
            {
                _LicensesValid = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the program is in read-only modus.
        /// </summary>
        internal static bool IsReadOnly
        {
            get
            {
                return _bReadOnly;
            }

            set
            {
                _bReadOnly = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the current user has admin rights.
        /// </summary>
        internal static bool IsUserAdmin
        {
            get
            {
                return _IsAdmin;
            }
            set
            {
                _IsAdmin = value;
            }
        }
        /// <summary>
        /// Gets or sets the dictionary containing ACLs at a printer id
        /// </summary>
        internal static Dictionary<string, List<TempItem>> PrinterPermissions
        {
            get
            {
                // Never returns null, even after the setter assigned null.
                if (_pPermissions == null)
                {
                    _pPermissions = new Dictionary<string, List<TempItem>>();
                }
                try
                {
                    if (_pPermissions != null)
                    {
                        // Iterates backwards because entries are removed inside the loop. Removing
                        // by key keeps lower indexes valid for the next ElementAt call.
                        for (int i = _pPermissions.Count - 1; i >= 0; i--)
                        {
                            // Only the first item of each list decides whether the whole list
                            // expires. Empty lists are never removed.
                            if (_pPermissions.ElementAt(i).Value.Count > 0)
                            {
                                if (!_pPermissions.ElementAt(i).Value[0].IsValid())
                                {
                                    _pPermissions.Remove(_pPermissions.ElementAt(i).Key);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A failure while pruning is logged, and the partly pruned dictionary is still
                    // returned.
                    LogError(exc);
                }
                return _pPermissions;
            }
            set
            {
                _pPermissions = value;
            }
        }
        /// <summary>
        /// Gets or sets a reference to the main window of the UI.
        /// </summary>
        internal static JalteRix.LMP.UI.Win.Helper.UIAPIAgent UI2API
        {
            get
            {
                return _UI2API;
            }
            set
            {
                _UI2API = value;
            }
        }

        /// <summary>
        /// Gets the path and filename to the used UI config file.
        /// </summary>
        private static string UserDataFile
        {
            get
            {
                // The current location of the profile file. Its name depends on ProductName, so
                // CreateAPIAccess must have run. For example, a product "LMP" gives
                // %APPDATA%\JalteRix\LMP2013.xml.
                return Environment.GetEnvironmentVariable("APPDATA") + @"\JalteRix\" + ProductName + "2013.xml";
            }
        }
        /// <summary>
        /// Gets the path and filename to the used UI config file (Old).
        /// </summary>
        private static string UserDataFileOld
        {
            get
            {
                // The fallback location is read only when the current file is absent.
                // WriteUserSettings always writes to UserDataFile, so the next save moves the
                // settings to the new location.
                return Environment.GetEnvironmentVariable("APPDATA") + @"\" + Application.CompanyName + @"\" + ProductName + "2013.xml";
            }
        }

        /// <summary>
        /// Gets and sets the information about trace errors.
        /// </summary>
        internal static bool WriteErrorsInProfile
        {
            get
            {
                return _ErrorsInProfile;
            }
            set
            {
                _ErrorsInProfile = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the backend reports that the API exists. A null access, an
        /// unavailable service and any exception all yield false.
        /// </summary>
        internal static bool CheckService(JalteRix.LMP.API.APIAccess CurrentAccess)
        {
            try
            {
                if (CurrentAccess == null)
                {
                    return false;
                }
                if (CurrentAccess.GeneralOperations.IsApiExists() == false)
                {
                    bool result = false;

                    // Admins get a Yes/No prompt whose default is No. Their answer decides whether
                    // the backend's last error is shown in a second message box. Other users
                    // always get a plain OK box, and the last error is then logged without a box.
                    if (IsUserAdmin)
                    {
                        result = MessageBox.Show(string.Format(CurrentAccess.Resources.WinUIStrings.GetString("MessageServiceNotAvailableAdmin"), Environment.NewLine), CurrentAccess.Resources.WinUIStrings.GetString("MessageboxError"), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
                    }
                    else
                    {
                        MessageBox.Show(CurrentAccess.Resources.WinUIStrings.GetString("MessageServiceNotAvailable"), CurrentAccess.Resources.WinUIStrings.GetString("MessageboxError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // If GetLastError yields null or an empty message, this logs nothing.
                    LogError(((IOperations)CurrentAccess.GeneralOperations).GetLastError(), result);
                }
                else
                {
                    return true;
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return false;
        }
        /// <summary>
        /// Creates an <see cref="JalteRix.LMP.API.APIAccess"/> object and stores it in a global variable.
        /// </summary>
        /// <returns>True if the access was created successfully, otherwise false.</returns>
        internal static bool CreateAPIAccess()
        {
            bool bResult = false;
            try
            {
                _Access = new JalteRix.LMP.API.APIAccess();
                // ProductName comes from AssemblyProductAttribute and is also pushed into the
                // program config. If the attribute is missing, ProductName stays null and the
                // profile file name becomes just "2013.xml".
                foreach (Attribute attr in Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly()))
                {
                    if (attr.GetType() == typeof(AssemblyProductAttribute))
                    {
                        ProductName = ((AssemblyProductAttribute)attr).Product;
                        _Access.ProgramConfig.ProduktName = ProductName;
                    }
                }
                ProductVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
                bResult = true;
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return bResult;
        }
        /// <summary>
        /// An empty or missing UILanguage setting falls back to the current thread UI culture. An
        /// unknown culture name makes GetCultureInfo throw, and this method does not catch that.
        /// </summary>
        internal static CultureInfo GetMainThreadCulture()
        {
            string culturename = GetSettingStringValue(ProgramSetting.ProgramSettings.SelectUILanguage);
            if (string.IsNullOrWhiteSpace(culturename))
            {
                culturename = Thread.CurrentThread.CurrentUICulture.Name;
            }
            return CultureInfo.GetCultureInfo(culturename);
        }
        internal static List<TempItem> GetPrinterPermissions(string PrinterID)
        {
            try
            {
                // Reading PrinterPermissions prunes expired lists first, so an expired entry is
                // reported as absent. Returns null when no list is cached for the id.
                if (PrinterPermissions.ContainsKey(PrinterID))
                {
                    return PrinterPermissions[PrinterID];
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return null;
        }
        internal static string GetRootItemName()
        {
            string APIRootName = string.Empty; ;

            // Throws if ReadUserSettings has not run, because CurrentProgramSettings is
            // dereferenced directly.
            if (CurrentProgramSettings.ContainsKey(ProgramSetting.ProgramSettings.RootItemName))
            {
                APIRootName = CurrentProgramSettings[ProgramSetting.ProgramSettings.RootItemName].GetStringValue();
            }
            // An empty or whitespace setting falls back to the localized default root name from
            // the common resources.
            if (string.IsNullOrWhiteSpace(APIRootName))
            {
                APIRootName = Access2API.Resources.CommonStrings.GetString("RootItemName");
            }
            return APIRootName;
        }
        internal static bool GetSettingBooleanValue(JalteRix.LMP.Classes.ProgramSetting.ProgramSettings Setting)
        {
            // A missing setting, missing settings or a read failure all give false, so false
            // cannot tell "off" from "absent".
            bool bresult = false;
            try
            {
                if (CurrentProgramSettings != null && CurrentProgramSettings.ContainsKey(Setting))
                {
                    return CurrentProgramSettings[Setting].GetBooleanValue();
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return bresult;
        }
        internal static int GetSettingIntValue(ProgramSetting.ProgramSettings Setting)
        {
            // int.MinValue is the sentinel for missing or unreadable. Callers must test for it
            // before using the value as a size or state.
            int iresult = int.MinValue;
            try
            {
                if (CurrentProgramSettings != null && CurrentProgramSettings.ContainsKey(Setting))
                {
                    return CurrentProgramSettings[Setting].GetInt32Value();
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return iresult;
        }
        internal static string GetSettingStringValue(ProgramSetting.ProgramSettings Setting)
        {
            // Returns string.Empty, never null, when the setting is absent or the read fails.
            string sresult = string.Empty;
            try
            {
                if (CurrentProgramSettings != null && CurrentProgramSettings.ContainsKey(Setting))
                {
                    return CurrentProgramSettings[Setting].GetStringValue();
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return sresult;
        }
        internal static string GetUserSelectedFile(string DefaultExtension, string Filter)
        {
            // RestoreDirectory keeps the process current directory unchanged after browsing.
            // Cancel returns string.Empty.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.DefaultExt = DefaultExtension;
            dialog.Filter = Filter;
            dialog.Multiselect = false;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }
            return String.Empty;
        }
        internal static string GetUserSelectedPath()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }
            return String.Empty;
        }
        internal static string GetVersionString()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
        }
        /// <summary>
        /// Stores the value for CurrentUser, then tells the UI about settings it must reflect at
        /// once. UI2API must be set, otherwise the notification throws and is only logged, although
        /// the value is already stored.
        /// </summary>
        internal static void SetSettingValue(ProgramSetting.ProgramSettings Setting, object Value)
        {
            try
            {
                SetSettingValue(Setting, Value, CurrentProgramSettings, CurrentUser);
                switch (Setting)
                {
                    case ProgramSetting.ProgramSettings.SelectUILanguage:
                        UI2API.ChangeUILanguage();
                        break;
                    case ProgramSetting.ProgramSettings.TargetAreaRightToLeft:
                        // TargetArea must be passed as a boxed bool. Any other type fails the
                        // cast, and the failure is only logged.
                        UI2API.ChangeTargetArea((bool)Value);
                        break;
                    case ProgramSetting.ProgramSettings.RootItemName:
                        UI2API.RootItemnameChanged(Value.ToString());
                        break;
                    case ProgramSetting.ProgramSettings.SupportCategorieVisible:
                        UI2API.SupportCategoryVisibilityChanged();
                        break;
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }
        /// <summary>
        /// Rules: a missing setting is created for User and marked changed. An existing setting
        /// owned by another user is replaced by a user-dependent copy owned by User, unless it is
        /// app-dependent and not declared as a user setting. An unchanged value is never marked
        /// changed again.
        /// </summary>
        internal static void SetSettingValue(ProgramSetting.ProgramSettings Setting, object Value, Dictionary<ProgramSetting.ProgramSettings, JalteRix.LMP.Classes.ProgramSetting> Settings, JalteRix.LMP.Classes.ProgramUser User)
        {
            try
            {
                if (Settings.ContainsKey(Setting) == false)
                {
                    JalteRix.LMP.Classes.ProgramSetting setting = new JalteRix.LMP.Classes.ProgramSetting(Setting);
                    setting.OwnerID = User.UserID;
                    setting.IsChanged = true;
                    // The new setting becomes user-dependent only when the setting itself declares
                    // it. Otherwise it keeps the type given by the ProgramSetting constructor.
                    if (setting.IsDeclaredAsUserSetting())
                    {
                        setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.UserSetting;
                    }
                    // A copy is stored, so later changes to the local instance do not reach the
                    // dictionary.
                    Settings.Add(Setting, setting.Copy());
                }
                else
                {
                    if (Settings[Setting].OwnerID != User.UserID)
                    {
                        // App-dependent settings that are not declared per user stay shared, and
                        // the change is written onto the existing entry even though another user
                        // owns it.
                        if (Settings[Setting].SettingType != JalteRix.LMP.Classes.ProgramSetting.SettingTypes.GlobalSetting || Settings[Setting].IsDeclaredAsUserSetting())
                        {
                            Settings.Remove(Setting);
                            JalteRix.LMP.Classes.ProgramSetting setting = new JalteRix.LMP.Classes.ProgramSetting(Setting);
                            setting.OwnerID = User.UserID;
                            setting.IsChanged = true;
                            setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.UserSetting;
                            Settings.Add(Setting, setting.Copy());
                            Settings[Setting].SetChangedSettingValue(Value, CurrentUser.LogName, User.UserID);
                        }
                    }
                    // Compares string forms with ordinal, case-sensitive rules. For example, a
                    // stored "True" and a passed true match, so nothing is marked changed. A null
                    // Value throws here, and the exception is logged.
                    if (string.Compare(Settings[Setting].GetStringValue(), Value.ToString()) == 0)
                    {
                        return;
                    }
                }
                // The change is recorded under the logon name of CurrentUser, but the owner is the
                // User passed in. The two can differ when settings are edited for another user.
                Settings[Setting].SetChangedSettingValue(Value, CurrentUser.LogName, User.UserID);
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }
        internal static bool IsSettingAvailable(ProgramSetting.ProgramSettings Setting)
        {
            return CurrentProgramSettings.ContainsKey(Setting);
        }
        internal static bool SetAPIBackend()
        {
            bool bResult = false;
            try
            {
                _Access.StartUp(BackendTypes.WCFService);
                bResult = true;
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return bResult;
        }
        internal static void PrepareUIControl(IWinUIControl control)
        {
            try
            {
                if (control == null)
                {
                    return;
                }
                // Controls get the WinUI resource set and the current thread UI culture, so the
                // culture should be set before controls are prepared.
                control.UIResources = _Access.Resources.WinUIStrings;
                control.Initialize(Thread.CurrentThread.CurrentUICulture);
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }
        /// <summary>
        /// Rebuilds CurrentProgramSettings from the profile file. Every key below is always added,
        /// and a default is used when the file or a node is missing. A node whose text does not
        /// convert to bool or int throws. The method then returns false and leaves the dictionary
        /// holding only the settings added before the failing one.
        /// </summary>
        internal static bool ReadUserSettings()
        {
            try
            {
                bool bexist = false;
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode _xmlNode = null;
                // The current path wins over the fallback path. If neither exists, all values are
                // defaults.
                if (File.Exists(UserDataFile))
                {
                    xmlDoc.Load(UserDataFile);
                    bexist = true;
                }
                else if (File.Exists(UserDataFileOld))
                {
                    xmlDoc.Load(UserDataFileOld);
                    bexist = true;
                }

                CurrentProgramSettings = new Dictionary<JalteRix.LMP.Classes.ProgramSetting.ProgramSettings, JalteRix.LMP.Classes.ProgramSetting>();

                // ShowSupportPage is never read from the file. It is always true and shared by all
                // users.
                JalteRix.LMP.Classes.ProgramSetting setting = new JalteRix.LMP.Classes.ProgramSetting (JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.SupportCategorieVisible);
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.GlobalSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsBoolean;
                setting.SettingValue = true;
                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());

                _xmlNode = null;
                if (bexist)
                {
                    // The XPath uses "//", so the first element with this name anywhere in the
                    // document is used, whatever its nesting.
                    _xmlNode = xmlDoc.SelectSingleNode("//CloseSuccessfulConnectPrinterDialog");
                }
                setting = new JalteRix.LMP.Classes.ProgramSetting (JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog);
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.UserSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsBoolean;
                setting.OwnerID = CurrentUser.UserID;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    // Convert.ChangeType accepts only "True" or "False" in any letter case,
                    // surrounded by optional whitespace. Text such as "1" throws.
                    setting.SettingValue = (bool)Convert.ChangeType(_xmlNode.InnerText, typeof(bool));
                }
                else
                {
                    setting.SettingValue = true;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//InstallPrinterDriver");
                }
                setting = new JalteRix.LMP.Classes.ProgramSetting (JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.InstallPrinterDriver);
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.UserSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsBoolean;
                setting.OwnerID = CurrentUser.UserID;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = (bool)Convert.ChangeType(_xmlNode.InnerText, typeof(bool));
                }
                else
                {
                    setting.SettingValue = false;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//ExecuteConnectPrinterDirectly");
                }
                setting = new JalteRix.LMP.Classes.ProgramSetting (JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly);
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.UserSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsBoolean;
                setting.OwnerID = CurrentUser.UserID;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = (bool)Convert.ChangeType(_xmlNode.InnerText, typeof(bool));
                }
                else
                {
                    setting.SettingValue = false;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//ReadOnlyModus");
                }
                setting = new JalteRix.LMP.Classes.ProgramSetting (JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.IsReadOnly);
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.PersonalSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsBoolean;
                setting.OwnerID = CurrentUser.UserID;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = (bool)Convert.ChangeType(_xmlNode.InnerText, typeof(bool));
                }
                else
                {
                    setting.SettingValue = false;
                }
                // The global read-only flag follows the stored value. WriteUserSettings later
                // saves IsReadOnly, not this setting.
                IsReadOnly = setting.GetBooleanValue();

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
                // From here on the same instance is cleared and refilled for each key. This only
                // works because each Add stores a Copy.
                setting.Clear();

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//ShowToolbar");
                }
                setting = new JalteRix.LMP.Classes.ProgramSetting (JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.ShowToolbar);
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.PersonalSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsBoolean;
                setting.OwnerID = CurrentUser.UserID;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = (bool)Convert.ChangeType(_xmlNode.InnerText, typeof(bool));
                }
                else
                {
                    setting.SettingValue = true;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
                setting.Clear();

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//UILanguage");
                }
                // The setting ID is assigned after Clear instead of being passed to the
                // constructor. OwnerID is not assigned for this setting or the ones that follow.
                setting.SettingID = JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.SelectUILanguage;
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.UserSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsString;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = _xmlNode.InnerText;
                }
                else
                {
                    // Without a saved language, the setting is pinned to the culture the thread
                    // has at startup.
                    setting.SettingValue = Thread.CurrentThread.CurrentUICulture.Name;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
                setting.Clear();

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//MainWindow/Width");
                }
                setting.SettingID = JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.MainWindowWidth;
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.PersonalSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsInt32;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    // Convert.ToInt32 uses the current culture and throws on empty or non-numeric
                    // text. The defaults below give a 1170 by 670 window.
                    setting.SettingValue = Convert.ToInt32(_xmlNode.InnerText);
                }
                else
                {
                    setting.SettingValue = 1170;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
                setting.Clear();

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//MainWindow/Height");
                }
                setting.SettingID = JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.MainWindowHeight;
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.PersonalSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsInt32;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = Convert.ToInt32(_xmlNode.InnerText);
                }
                else
                {
                    setting.SettingValue = 670;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
                setting.Clear();

                _xmlNode = null;
                if (bexist)
                {
                    _xmlNode = xmlDoc.SelectSingleNode("//MainWindow/State");
                }
                setting.SettingID = JalteRix.LMP.Classes.ProgramSetting.ProgramSettings.MainWindowState;
                setting.SettingType = JalteRix.LMP.Classes.ProgramSetting.SettingTypes.PersonalSetting;
                setting.ValueType = JalteRix.LMP.Classes.ProgramSetting.SettingValueTypes.IsInt32;
                setting.OwnerName = CurrentUser.LogName;
                if (_xmlNode != null)
                {
                    setting.SettingValue = Convert.ToInt32(_xmlNode.InnerText);
                }
                else
                {
                    // The state is stored as the integer value of the window state enum. 0 is the
                    // default when nothing is saved.
                    setting.SettingValue = 0;
                }

                CurrentProgramSettings.Add(setting.SettingID, setting.Copy());
                setting.Clear();

                return true;
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return false;
        }
        internal static void SettingsRefreshed()
        {
            // Without the main UI agent there is nothing to notify, so this returns silently.
            if (UI2API == null)
            {
                return;
            }
            // Each present setting is pushed to the UI in this order, and absent ones are skipped.
            // TargetArea, RootItemName and SettingsPageHeader are never added by ReadUserSettings,
            // so those notifications only happen after they are set elsewhere.
            if (IsSettingAvailable(ProgramSetting.ProgramSettings.SelectUILanguage))
            {
                UI2API.ChangeUILanguage();
            }
            if (IsSettingAvailable(ProgramSetting.ProgramSettings.TargetAreaRightToLeft))
            {
                UI2API.ChangeTargetArea(GetSettingBooleanValue(ProgramSetting.ProgramSettings.TargetAreaRightToLeft));
            }
            if (IsSettingAvailable(ProgramSetting.ProgramSettings.RootItemName))
            {
                UI2API.RootItemnameChanged(GetSettingStringValue(ProgramSetting.ProgramSettings.RootItemName));
            }
            if (IsSettingAvailable(ProgramSetting.ProgramSettings.SupportCategorieVisible))
            {
                UI2API.SupportCategoryVisibilityChanged();
            }
            if (IsSettingAvailable(ProgramSetting.ProgramSettings.UserCanChangeSettings))
            {
                UI2API.SettingsCategoryVisibilityChanged();
            }
        }
        /// <summary>
        /// Overwrites the whole profile file. Only the version, language, read-only flag, toolbar
        /// flag and window geometry are written, so the three connect-printer flags read by
        /// ReadUserSettings fall back to their defaults after a save.
        /// </summary>
        internal static void WriteUserSettings(int MainWidth, int MainHeight, int MainState, bool ShowMiniToolbar)
        {
            try
            {
                string sDataFile = UserDataFile;

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                // The folder under APPDATA may not exist on first save, and XmlWriter.Create does
                // not create folders.
                if (Directory.Exists(Path.GetDirectoryName(sDataFile)) == false)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(sDataFile));
                }
                using (XmlWriter w = XmlWriter.Create(sDataFile, settings))
                {
                    w.WriteStartElement("Settings");
                    w.WriteElementString("Version", ProductVersion);
                    // Saves the thread culture at save time, not the stored UILanguage setting.
                    w.WriteElementString("UILanguage", Thread.CurrentThread.CurrentUICulture.Name);
                    w.WriteElementString("ReadOnlyModus", IsReadOnly.ToString());
                    w.WriteElementString("ShowToolbar", ShowMiniToolbar.ToString());

                    w.WriteStartElement("MainWindow");
                    w.WriteElementString("Height", MainHeight.ToString());
                    w.WriteElementString("Width", MainWidth.ToString());
                    // The "d" format writes the state as a plain decimal integer, which
                    // Convert.ToInt32 reads back on load.
                    w.WriteElementString("State", MainState.ToString("d"));
                    w.WriteEndElement();

                    w.WriteEndElement();
                    w.Flush();
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }
        internal static void LogError(string BoxTitle, string MessageText)
        {
            try
            {
                LogError(BoxTitle, MessageText, true);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A file is written only when ShowMsgBox is true and WriteErrorsInProfile is set. With
        /// ShowMsgBox false, nothing happens at all. Every failure is swallowed so that error
        /// reporting never throws.
        /// </summary>
        internal static void LogError(string BoxTitle, string MessageText, bool ShowMsgBox)
        {
            try
            {
                if (ShowMsgBox)
                {
                    MessageBox.Show(MessageText, BoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The title is cut to 60 characters for the file name, and dots are removed.
                    // For example, "Error. Timeout" becomes "...-Error Timeout.log" after the
                    // timestamp. Other characters that are invalid in paths make the write fail
                    // silently.
                    int length = BoxTitle.Length;
                    if (length > 60)
                    {
                        length = 60;
                    }
                    if (WriteErrorsInProfile)
                    {
                        // The name has a second-level timestamp and is opened with append false.
                        // Two errors with the same title within one second overwrite each other.
                        using (StreamWriter wr = new StreamWriter(_Access.ProgramConfig.LogsFolder + "\\" + System.DateTime.Now.ToString("yyyy.MM.dd HH.mm.ss") + "-" + BoxTitle.Substring(0, length).Replace(".", string.Empty) + ".log", false, System.Text.Encoding.UTF8))
                        {
                            wr.WriteLine(BoxTitle);
                            wr.WriteLine();
                            wr.WriteLine(MessageText);
                            wr.Flush();
                            wr.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        internal static void LogError(JalteRix.LMP.Common.FunctionResult OccurredError)
        {
            StaticFunctions.LogError(OccurredError, true);
        }
        /// <summary>
        /// A null error or an empty message is ignored. The box title is the localized error
        /// caption when _Access exists, otherwise the message itself.
        /// </summary>
        internal static void LogError(JalteRix.LMP.Common.FunctionResult OccurredError, bool ShowMsgBox)
        {
            try
            {
                if (OccurredError == null || string.IsNullOrWhiteSpace(OccurredError.ErrorMessage))
                {
                    return;
                }
                string sTitle;
                if (_Access != null)
                {
                    sTitle = _Access.Resources.WinUIStrings.GetString("MessageboxError");
                }
                else
                {
                    sTitle = OccurredError.ErrorMessage;
                }
                string sMessuser = OccurredError.ErrorMessage;
                if (!string.IsNullOrWhiteSpace(OccurredError.ErrorStackTrace))
                {
                    sMessuser += Environment.NewLine + Environment.NewLine + OccurredError.ErrorStackTrace;
                }
                StaticFunctions.LogError(sTitle, sMessuser, ShowMsgBox);
            }
            catch (Exception)
            {
            }
        }
        internal static void LogError(Exception OccurredException)
        {
            try
            {
                // The exception message is the box title and log file name prefix. The message is
                // repeated in the body, followed by the stack trace.
                StaticFunctions.LogError(OccurredException.Message, OccurredException.Message + Environment.NewLine + Environment.NewLine + OccurredException.StackTrace);
            }
            catch (Exception)
            {
            }
        }
        internal static void LogError (Exception OccurredException, bool ShowMsgBox)
        {
            try
            {
                StaticFunctions.LogError(OccurredException.Message, OccurredException.Message + Environment.NewLine + Environment.NewLine + OccurredException.StackTrace, ShowMsgBox);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes only when WriteErrorsInProfile is set, with no message box. The first 60
        /// characters of the text, without dots, form the file name. Empty text gives a name ending
        /// in "-.log".
        /// </summary>
        internal static void LogText(string Text)
        {
            try
            {
                int length = Text.Length;
                if (length > 60)
                {
                    length = 60;
                }
                if (WriteErrorsInProfile)
                {
                    // Throws inside the try if _Access is null. The exception is swallowed, so
                    // nothing is logged.
                    using (StreamWriter wr = new StreamWriter(_Access.ProgramConfig.LogsFolder + "\\" + System.DateTime.Now.ToString("yyyy.MM.dd HH.mm.ss") + "-" + Text.Substring(0, length).Replace(".", string.Empty) + ".log", false, System.Text.Encoding.UTF8))
                    {
                        wr.WriteLine(Text);
                        wr.Flush();
                        wr.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
