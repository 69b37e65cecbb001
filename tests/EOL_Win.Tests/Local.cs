using EOL_Win.Properties;

namespace EOL_Win.Tests
{
    /// <summary>
    /// Points the update check's ping and version URL at this machine before a window is built.
    /// </summary>
    static class Local
    {
        public const string VersionUrl = "http://127.0.0.1:18765/EOLversion.json";

        public static void PointSettingsHere()
        {
            Settings.Default["pingHost"] = "127.0.0.1";
            Settings.Default["versionUrl"] = VersionUrl;
        }
    }
}
