namespace JalteRix.LMP
{
    public class ProgramSetting
    {
        #region Fields and properties
        private string _name;
        private string _value;

        /// <summary>
        /// The name of of the setting.
        /// </summary>
        public string SettingName
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// The Value of the setting
        /// </summary>
        public string SettingValue
        {
            get
            {
                return _value;
            }
        }
        #endregion

        #region Constructors
        public ProgramSetting()
        {
            // A default setting reads as two empty strings, never null.
            Clear();
        }

        public ProgramSetting(string Name, string Value)
        {
            Clear();
            // Stored as given, so a null argument leaves the property null despite Clear.
            _name = Name;
            _value = Value;
        }
        #endregion

        #region Intel
        /// <summary>
        /// Clears all saved variables.
        /// </summary>
        internal void Clear()
        {
            // Only code inside this assembly can reset a setting.
            _value = string.Empty;
            _name = string.Empty;
        }
        #endregion !Intel
    }
}
