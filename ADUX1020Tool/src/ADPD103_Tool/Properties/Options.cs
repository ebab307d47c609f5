namespace ADPD103_Tool.Properties
{
    using System.Configuration;
    using System.Diagnostics;

    /// <summary>
    /// User options of the tool, kept between runs (Save writes them to the user settings file).
    /// </summary>
    internal sealed class Options : ApplicationSettingsBase
    {
        private static Options defaultInstance = ((Options)SettingsBase.Synchronized(new Options()));

        public static Options Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Check for a new version at start-up (Tools > Auto Update).
        /// </summary>
        [DefaultSettingValue("True"), DebuggerNonUserCode, UserScopedSetting]
        public bool AutoUpdate
        {
            get
            {
                return (bool)this["AutoUpdate"];
            }
            set
            {
                this["AutoUpdate"] = value;
            }
        }
    }
}
