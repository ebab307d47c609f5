namespace DataClass.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings) SettingsBase.Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        [DefaultSettingValue("True"), DebuggerNonUserCode, UserScopedSetting]
        public bool Alert
        {
            get
            {
                return (bool)this["Alert"];
            }
            set
            {
                this["Alert"] = value;
            }
        }

        [DefaultSettingValue("0"), UserScopedSetting, DebuggerNonUserCode]
        public int DownloadFailed
        {
            get
            {
                return (int)this["DownloadFailed"];
            }
            set
            {
                this["DownloadFailed"] = value;
            }
        }
    }
}
