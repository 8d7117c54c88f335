using Microsoft.Win32;

namespace Tiger.Utility.Windows
{
    /// <summary>
    /// Windows shell helpers for the program itself.
    /// </summary>
    public static class WinApp
    {
        private const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// Starts the program at the current user's logon: writes its path under the Run key, by
        /// name. Returns false when the key cannot be written.
        /// </summary>
        public static bool SetAutoRun(string name, string exePath)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    key.SetValue(name, "\"" + exePath + "\"");
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
