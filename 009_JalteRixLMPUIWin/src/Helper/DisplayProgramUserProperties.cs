/*
 * Shows a ProgramUser in a property grid in three localized categories: basic properties, the
 * driver-install account and program settings. Settings values are read from the user's Settings
 * dictionary by ProgramSetting key. Each one shows the caption "Unknown" when the dictionary or
 * key is absent. A third resource manager supplies language display names. Category captions reach
 * the nested attribute through a static holder filled by the constructor.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Helper
{
    [TypeConverter(typeof(PropertySorter))]
    [DefaultProperty("UserName")]
    class DisplayProgramUserProperties : GlobalizedObject
    {
        /// <summary>
        /// Each category attribute here uses count 3, so "Properties" (order 1) gets two leading
        /// tabs, "InstallDriverAccount" (order 2) gets one, and "Settings" (order 3) gets none.
        /// </summary>
        const int CATEGORIES_COUNT = 3;
        ResourceManager _Captions;
        ResourceManager _Languages;
        ProgramUser _user;

        /// <summary>
        /// Within a category, PropertyOrder restarts at 1, so the orders are only compared among
        /// properties of the same category.
        /// </summary>
        [PropertyOrder(1)]
        [UserCategories("Properties", 3, 1)]
        public string Domain { get { return _user.Domain; } }
        
        [UserCategories("Properties", 3, 1)]
        [PropertyOrder(2)]
        public string UserName { get { return _user.UserName; } }

        [PropertyOrder(3)]
        [UserCategories("Properties", 3, 1)]
        public DateTime Modified { get { return _user.Modified; } }

        [UserCategories("Properties", 3, 1)]
        [PropertyOrder(4)]
        public string ModifiedBy { get { return _user.ModifiedBy; } }

        // driver install account
        [UserCategories("InstallDriverAccount", 3, 2)]
        [PropertyOrder(1)]
        public string DisplayName { get { if (_user.InstallAccount != null) { return _user.InstallAccount.ItemName; } return string.Empty; } }
        /// <summary>
        /// Each install-account property returns an empty string when the user has no
        /// InstallAccount, rather than throwing.
        /// </summary>
        [UserCategories("InstallDriverAccount", 3, 2)]
        [PropertyOrder(2)]
        public string AccountDomain { get { if (_user.InstallAccount != null) { return _user.InstallAccount.Domain; } return string.Empty; } }
        [UserCategories("InstallDriverAccount", 3, 2)]
        [PropertyOrder(3)]
        public string User { get { if (_user.InstallAccount != null) { return _user.InstallAccount.Username; } return string.Empty; } }

        [PropertyOrder(1)]
        [UserCategories("Settings", 3, 3)]
        public string UILanguage 
        { 
            get { 
                // A blank stored language means automatic selection and shows the "AutoLanguage"
                // caption. Otherwise, the first two characters are upper-cased and looked up in
                // the languages resources; for example "de-DE" becomes the key "DE".
                if (_user.Settings != null && _user.Settings.ContainsKey(ProgramSetting.ProgramSettings.SelectUILanguage))
                {
                    if (string.IsNullOrWhiteSpace(_user.Settings[ProgramSetting.ProgramSettings.SelectUILanguage].GetStringValue()))
                        return _Captions.GetString("AutoLanguage");
                    else
                        return _Languages.GetString(_user.Settings[ProgramSetting.ProgramSettings.SelectUILanguage].GetStringValue().Substring(0, 2).ToUpper());
                }
                // This is reached when Settings is null or has no language entry.
                return _Captions.GetString("Unknown"); 
            }
        }

        [UserCategories("Settings", 3, 3)]
        [PropertyOrder(2)]
        public string TargetArea
        {
            get
            {
                if (_user.Settings != null && _user.Settings.ContainsKey(ProgramSetting.ProgramSettings.TargetAreaRightToLeft))
                {
                    // A true value of the setting is shown with the "Left" caption and false with
                    // "Right".
                    if (_user.Settings[ProgramSetting.ProgramSettings.TargetAreaRightToLeft].GetBooleanValue()) { return _Captions.GetString("Left"); }
                    else { return _Captions.GetString("Right");     }
                }
                return _Captions.GetString("Unknown");
            }
        }

        [PropertyOrder(3)]
        [UserCategories("Settings", 3, 3)]
        public string DirectExecution
        {
            get
            {
                if (_user.Settings != null && _user.Settings.ContainsKey(ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly))
                {
                    // The stored string is shown as it is, without localization, unlike the other
                    // settings values.
                    return _user.Settings[ProgramSetting.ProgramSettings.ExecuteConnectPrinterDirectly].GetStringValue().ToString();
                }
                return _Captions.GetString("Unknown");
            }
        }

        [UserCategories("Settings", 3, 3)]
        [PropertyOrder(4)]
        public string InstallDriver
        {
            get
            {
                if (_user.Settings != null && _user.Settings.ContainsKey(ProgramSetting.ProgramSettings.InstallPrinterDriver))
                {
                    // Unlocalized raw setting text, with "Unknown" when the key is missing.
                    return _user.Settings[ProgramSetting.ProgramSettings.InstallPrinterDriver].GetStringValue().ToString();
                }
                return _Captions.GetString("Unknown");
            }
        }

        [PropertyOrder(5)]
        [UserCategories("Settings", 3, 3)]
        public string CloseApplyFavListDialog
        {
            get
            {
                if (_user.Settings != null && _user.Settings.ContainsKey(ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog))
                {
                    // Same pattern: raw stored text when present, otherwise the "Unknown" caption.
                    return _user.Settings[ProgramSetting.ProgramSettings.CloseSuccessfulConnectPrinterDialog].GetStringValue().ToString();
                }
                return _Captions.GetString("Unknown");
            }
        }

        /// <summary>
        /// Captions localize names, categories and fallback texts, while Languages only resolves
        /// the two-letter language keys used by UILanguage.
        /// </summary>
        public DisplayProgramUserProperties(ProgramUser User, ResourceManager Captions, ResourceManager Languages)
            : base(Captions)
        {
            _user = User;
            _Captions = Captions;
            _Languages = Languages;
            DisplayResources.PropertiesResources = Captions;
        }

        class UserCategories : ASCategoryAttribute
        {
            internal UserCategories(string CategoryName, int CategoriesCount, int Order)
                : base(CategoryName, CategoriesCount, Order) 
            {
                Strings = DisplayResources.PropertiesResources;
            }
        }

        static class DisplayResources { internal static ResourceManager PropertiesResources; }
    }
}
