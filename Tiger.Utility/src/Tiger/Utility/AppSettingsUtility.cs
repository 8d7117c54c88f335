using System.Configuration;

namespace Tiger.Utility
{
    /// <summary>
    /// Reads the program's settings from the appSettings section of its App.config. A key that is
    /// absent reads as an empty string.
    /// </summary>
    public class AppSettingsUtility
    {
        private static readonly AppSettingsUtility instance = new AppSettingsUtility();

        public static AppSettingsUtility Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Name of the main program's process (key "SystemProcessName"), which the Windows service
        /// closes before it starts the companion and again when it stops.
        /// </summary>
        public string SystemProcessName
        {
            get { return GetValue("SystemProcessName"); }
        }

        public string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }
    }
}
