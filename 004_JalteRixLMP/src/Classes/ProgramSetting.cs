/*
 * Holds one program setting as an identifier, a scope, an owner, a raw object value and who
 * changed it and when; most fields are data-contract members. The typed getters read the stored
 * value by parsing its ToString() text and fall back to false, 0 or null. GetValueType maps each
 * identifier to the value type it expects, and SetValueType stores that result in ValueType. Edits
 * go through SetChangedSettingValue, which replaces the value and stamps ModifiedBy, Modified and
 * IsChanged. Static helpers turn stored integers or names back into SettingTypes and
 * ProgramSettings.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
    [DataContract]
    public class ProgramSetting
    {
        #region Enumeration

        /// <summary>
        /// Identifiers are grouped by numeric range: internal markers are negative (-100, -99),
        /// program-wide user settings start at 1, per-PC settings at 10001 and global settings at
        /// 20001. Within a range the members count up by one, so RefreshPrintersEveryHours is
        /// 20017. Inserting a member shifts every later number in its range, which changes what
        /// StringToSettingID returns for numeric text.
        /// </summary>
        public enum ProgramSettings
        {
            #region Internal Settings
            NextReadPrintersRun = -100,
            NextReadPrinterPermissionsRun = -99,
            #endregion

            #region User Settings (Program-wide)
            None = 0,
            /// <summary>
            /// None + 1 is 1, so the program-wide user block runs from 1 (DriverInstallAccount) to
            /// 11 (CheckCanPrintPrinters).
            /// </summary>
            DriverInstallAccount = ProgramSetting.ProgramSettings.None + 1,
            SelectUILanguage,
            InstallPrinterDriver,
            CloseSuccessfulConnectPrinterDialog,
            ExecuteConnectPrinterDirectly,
            OverwritePSProperties,
            AskBeforeOverwritePSProperties,
            TargetAreaRightToLeft,
            AutoLogOnHighestPriority,
            KeepExistingPrinterConnections,
            CheckCanPrintPrinters,

            #endregion

            #region User Settings (For each PC)

            /// <summary>
            /// Starts the per-PC block; the members that follow are 10002 to 10007, ending with
            /// UpdateInformationRefreshTime.
            /// </summary>
            MainWindowHeight = 10001,
            MainWindowWidth,
            MainWindowState,
            IsReadOnly,
            ShowToolbar,
            ClaimPrinterTimeCounter,
            UpdateInformationRefreshTime,

            #endregion

            #region Global Settings
            /// <summary>
            /// Starts the global block, which runs up to DeskHeaderText at 20026.
            /// </summary>
            RootItemName = 20001,
            DeleteLogEntriesDaysAgo,
            SupportCategorieVisible,
            SupportWebAddress,
            SupportMailAddress,
            SupportPhoneNumber,
            LogRefreshInterval,
            LogMinutesAgo,
            AdminDomain,
            AdminGroup,
            Logs4UsersVisible,
            UserCanChangeSettings,
            ASSupportPhoneNumber,
            ASSupportMailAddress,
            ASSupportWebAddress,
            RefreshPrintersAutomatically,
            RefreshPrintersEveryHours,
            OverwriteExistingPropertiesOnPrintersRefresh,
            ReadPrinterPermissionsAutomatically,
            RefreshPrinterPermissionsEveryHours,
            ASSupportTicketAddress,
            CustomPrinterProperty1,
            CustomPrinterProperty2,
            CustomPrinterProperty3,
            RegisterComputerAtLogin,
            DeskHeaderText
            #endregion
        }

        /// <summary>
        /// Filled into ValueType by SetValueType; None is the state left by Clear().
        /// </summary>
        public enum SettingValueTypes
        {
            None = 0,
            IsObject = 1,
            IsBoolean,
            IsString,
            IsInt32,
            IsInt64
        }

        /// <summary>
        /// Intern (-10) sits apart from the positive scopes; IntToSettingType accepts exactly these
        /// five numbers and maps anything else to None.
        /// </summary>
        public enum SettingTypes
        {
            Intern = -10,
            None = 0,
            GlobalSetting = 1,
            UserSetting,
            PersonalSetting
        }

        #endregion

        #region Class-Member

        [DataMember]
        public ProgramSetting.ProgramSettings SettingID;
        [DataMember]
        public ProgramSetting.SettingTypes SettingType;
        [DataMember]
        public ProgramSetting.SettingValueTypes ValueType;
        /// <summary>
        /// Kept as object so one field can carry any kind of value; the Get...Value methods read it
        /// through its ToString() text rather than by casting.
        /// </summary>
        [DataMember]
        public object SettingValue;
        [DataMember]
        public string OwnerID;
        [DataMember]
        public string OwnerName;
        /// <summary>
        /// _bChanged carries no DataMember, so IsChanged does not travel with data-contract
        /// serialization and reads false on a deserialized instance.
        /// </summary>
        bool _bChanged;
        string _modifiedby;
        DateTime _modified;

        #endregion

        #region Properties

        public bool IsChanged
        {
            get { return _bChanged; }
            set { _bChanged = value; }
        }

        [DataMember]
        public DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedby; }
            set { _modifiedby = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Clear() runs first, so every other field starts from its reset value (empty owner,
        /// Modified set to now, not changed) before the identifier is set.
        /// </summary>
        public ProgramSetting(ProgramSetting.ProgramSettings Setting)
        {
            this.Clear();
            this.SettingID = Setting;
        }
        
        /// <summary>
        /// ValueType is not derived from Value here; call SetValueType to fill it.
        /// </summary>
        public ProgramSetting
            (ProgramSetting.ProgramSettings Setting, object Value, ProgramSetting.SettingTypes TypeOfSetting)
        {
            this.Clear();
            this.SettingID = Setting;
            this.SettingType = TypeOfSetting;
            this.SettingValue = Value;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Resets to an unassigned state. Modified becomes the current local time rather than a
        /// fixed default, so two cleared instances can differ in Modified.
        /// </summary>
        public void Clear()
        {
            this.ValueType = ProgramSetting.SettingValueTypes.None;
            this.SettingID = ProgramSetting.ProgramSettings.None;
            this.SettingType = ProgramSetting.SettingTypes.None;
            this.SettingValue = null;
            this.OwnerID = string.Empty;
            this.OwnerName = string.Empty;
            this.Modified = DateTime.Now;
            this.ModifiedBy = string.Empty;
            this.IsChanged = false;
        }

        /// <summary>
        /// The constructor's Clear() stamp of Modified is overwritten with the source's time.
        /// SettingValue is copied as a reference, so a mutable value object is shared between the
        /// original and the copy.
        /// </summary>
        public ProgramSetting Copy()
        {
            ProgramSetting oReturn = new ProgramSetting(this.SettingID);
            oReturn.ValueType = this.ValueType;
            oReturn.SettingType = this.SettingType;
            oReturn.SettingValue = this.SettingValue;
            oReturn.OwnerID = this.OwnerID;
            oReturn.OwnerName = this.OwnerName;
            oReturn.ModifiedBy = this. ModifiedBy;
            oReturn.Modified = this.Modified;
            oReturn.IsChanged = this.IsChanged;
            return oReturn;
        }

        /// <summary>
        /// Uses Boolean.TryParse on the value's text: a boxed true or the text "true" in any case
        /// gives true, while "1", "yes" or a null value give false.
        /// </summary>
        public bool GetBooleanValue()
        {
            if (this.SettingValue == null) return false;

            bool RetVal = false;
            Boolean.TryParse(this.SettingValue.ToString(), out RetVal);
            return RetVal;
        }

        /// <summary>
        /// Text that is not a whole number within Int32 range gives 0: "42" gives 42, "4.5" gives
        /// 0, and a boxed long 5000000000 gives 0 because its text overflows Int32.
        /// </summary>
        public int GetInt32Value()
        {
            if (this.SettingValue == null) return 0;
            int RetVal = 0;
            Int32.TryParse(this.SettingValue.ToString(), out RetVal);
            return RetVal;
        }

        /// <summary>
        /// Parses the same way as GetInt32Value but within Int64 range, which matches the IsInt64
        /// type that GetValueType gives the NextRead...Run markers.
        /// </summary>
        public long GetInt64Value()
        {
            if (this.SettingValue == null) return 0;
            long RetVal = 0;
            Int64.TryParse(this.SettingValue.ToString(), out RetVal);
            return RetVal;
        }

        /// <summary>
        /// Unlike the other getters, a missing value gives null rather than a default, so callers
        /// must handle null.
        /// </summary>
        public string GetStringValue()
        {
            if (this.SettingValue == null) return null;
            return this.SettingValue.ToString();
        }

        /// <summary>
        /// True for exactly seven identifiers, all from the program-wide user block.
        /// DriverInstallAccount, OverwritePSProperties, AskBeforeOverwritePSProperties and
        /// CheckCanPrintPrinters fall to the default and give false, as does every per-PC and
        /// global identifier.
        /// </summary>
        public bool IsDeclaredAsUserSetting()
        {
            switch (this.SettingID)
            {
                case ProgramSetting.ProgramSettings.SelectUILanguage:
                case ProgramSetting.ProgramSettings.InstallPrinterDriver:
                case ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog:
                case ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly:
                case ProgramSetting.ProgramSettings.TargetAreaRightToLeft:
                case ProgramSetting.ProgramSettings.AutoLogOnHighestPriority:
                case ProgramSetting.ProgramSettings.KeepExistingPrinterConnections:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// OwnerID is assigned before the comparison, so it changes even when the value itself does
        /// not.
        /// </summary>
        public bool SetChangedSettingValue(object NewValue, string Modifier, string UserID)
        {
            this.OwnerID = UserID;

            return this.SetChangedSettingValue(NewValue, Modifier);
        }

        /// <summary>
        /// The != operator on object compares references. Passing the same instance leaves the
        /// setting untouched, while a new instance with equal content, such as a freshly boxed 5,
        /// still counts as a change. The result is true in every case, so it does not tell whether
        /// anything changed.
        /// </summary>
        public bool SetChangedSettingValue(object NewValue, string Modifier)
        {
            if (this.SettingValue != NewValue)
            {
                this.SettingValue = NewValue;
                this.ModifiedBy = Modifier;
                this.Modified = DateTime.Now;
                this.IsChanged = true;
            }
            return true;
        }

        /// <summary>
        /// Call this after SettingID is set, because a cleared instance with identifier None maps
        /// to IsString.
        /// </summary>
        public void SetValueType()
        {
            this.ValueType = this.GetValueType(this.SettingValue);
        }

        /// <summary>
        /// The result is chosen by SettingID through the case lists below. For example,
        /// NextReadPrintersRun gives IsInt64, MainWindowHeight gives IsInt32 and IsReadOnly gives
        /// IsBoolean. Any identifier not listed, such as ShowToolbar or SupportWebAddress, gives
        /// IsString.
        /// </summary>
        public ProgramSetting.SettingValueTypes GetValueType(object Value)
        {
            switch (this.SettingID)
            {
                case ProgramSetting.ProgramSettings.NextReadPrintersRun:
                case ProgramSetting.ProgramSettings.NextReadPrinterPermissionsRun:
                    return ProgramSetting.SettingValueTypes.IsInt64;
                case ProgramSetting.ProgramSettings.DriverInstallAccount:
                case ProgramSetting.ProgramSettings.AutoLogOnHighestPriority:
                case ProgramSetting.ProgramSettings.MainWindowHeight:
                case ProgramSetting.ProgramSettings.MainWindowWidth:
                case ProgramSetting.ProgramSettings.MainWindowState:
                case ProgramSetting.ProgramSettings.DeleteLogEntriesDaysAgo:
                case ProgramSetting.ProgramSettings.LogRefreshInterval:
                case ProgramSetting.ProgramSettings.LogMinutesAgo:
                case ProgramSetting.ProgramSettings.RefreshPrintersEveryHours:
                case ProgramSetting.ProgramSettings.RefreshPrinterPermissionsEveryHours:
                    return ProgramSetting.SettingValueTypes.IsInt32;
                case ProgramSetting.ProgramSettings.InstallPrinterDriver:
                case ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog:
                case ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly:
                case ProgramSetting.ProgramSettings.OverwritePSProperties:
                case ProgramSetting.ProgramSettings.AskBeforeOverwritePSProperties:
                case ProgramSetting.ProgramSettings.TargetAreaRightToLeft:
                case ProgramSetting.ProgramSettings.IsReadOnly:
                case ProgramSetting.ProgramSettings.SupportCategorieVisible:
                case ProgramSetting.ProgramSettings.Logs4UsersVisible:
                case ProgramSetting.ProgramSettings.UserCanChangeSettings:
                case ProgramSetting.ProgramSettings.RefreshPrintersAutomatically:
                case ProgramSetting.ProgramSettings.OverwriteExistingPropertiesOnPrintersRefresh:
                case ProgramSetting.ProgramSettings.ReadPrinterPermissionsAutomatically:
                case ProgramSetting.ProgramSettings.RegisterComputerAtLogin:
                    return ProgramSetting.SettingValueTypes.IsBoolean;
                default:
                    return ProgramSetting.SettingValueTypes.IsString;
            }
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// 2 gives UserSetting and -10 gives Intern; an undeclared number such as 7 gives None
        /// instead of an out-of-range enum value.
        /// </summary>
        public static ProgramSetting.SettingTypes IntToSettingType(int Type)
        {
            ProgramSetting.SettingTypes RetVal = ProgramSetting.SettingTypes.None;
            if (Enum.IsDefined(typeof(ProgramSetting.SettingTypes), Type))
            {
                RetVal = (ProgramSetting.SettingTypes)Type;
            }
            return RetVal;
        }

        /// <summary>
        /// Accepts either the number or the exact member name, and anything else gives None. For
        /// example, "20017" and "RefreshPrintersEveryHours" both give RefreshPrintersEveryHours,
        /// "-100" gives NextReadPrintersRun, and "12345" gives None.
        /// </summary>
        public static ProgramSetting.ProgramSettings StringToSettingID(string Identifier)
        {
            ProgramSetting.ProgramSettings RetVal = ProgramSetting.ProgramSettings.None;

            int val = 0;
            Int32.TryParse(Identifier, out val);

            // A failed parse also leaves val at 0, so any non-numeric text takes the name branch.
            // "0" takes that branch too and, since it is not a member name, stays None.
            if (val != 0)
            {
                // Convert using Integer
                if (Enum.IsDefined(typeof(ProgramSetting.ProgramSettings), val))
                {
                    RetVal = (ProgramSetting.ProgramSettings)val;
                }
            }
            else
            {
                // convert using string value
                if (Enum.IsDefined(typeof(ProgramSetting.ProgramSettings), Identifier))
                {
                    // The IsDefined check is case-sensitive and keeps out text that TryParse alone
                    // would accept, such as comma-separated lists of names, so "mainwindowwidth"
                    // stays None. A null identifier makes Enum.IsDefined throw
                    // ArgumentNullException.
                    Enum.TryParse<ProgramSetting.ProgramSettings>(Identifier, out RetVal);
                }
            }

            return RetVal;
        }

        #endregion
    }
}
