using System.Configuration;

namespace Tiger.Utility
{
    /// <summary>
    /// Saves one setting into the program's own config file (appSettings), where
    /// ConfigurationManager.AppSettings reads it back after the save.
    /// </summary>
    public static class StringConfigFileHandler
    {
        public static bool SetConfigItem(string key, string value)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (config.AppSettings.Settings[key] == null)
                    config.AppSettings.Settings.Add(key, value);
                else
                    config.AppSettings.Settings[key].Value = value;
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteErrorLog("SetConfigItem", key + ": " + ex.Message);
                return false;
            }
        }
    }
}
