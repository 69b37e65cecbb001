/*
 * The program's settings. softwareVersion, lastComPort and lastFileOpen are user-scoped and kept
 * across starts by Save(). pingHost and versionUrl are application-scoped: their defaults are the
 * addresses the update check has always used, and EOL_Win.exe.config may point them elsewhere.
 */
namespace EOL_Win.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string softwareVersion
        {
            get { return ((string)(this["softwareVersion"])); }
            set { this["softwareVersion"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string lastComPort
        {
            get { return ((string)(this["lastComPort"])); }
            set { this["lastComPort"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string lastFileOpen
        {
            get { return ((string)(this["lastFileOpen"])); }
            set { this["lastFileOpen"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8.8.8.8")]
        public string pingHost
        {
            get { return ((string)(this["pingHost"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://download.vendor-updates.example/EOLversion.json")]
        public string versionUrl
        {
            get { return ((string)(this["versionUrl"])); }
        }
    }
}
