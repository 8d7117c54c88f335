using Microsoft.Win32;

namespace Tiger.Utility
{
    /// <summary>
    /// Reads and writes string values under HKEY_LOCAL_MACHINE. The one-name forms use the
    /// program's own key, SOFTWARE\Tiger. A missing key or value reads as an empty string.
    /// </summary>
    public static class RegistryKeyUtility
    {
        public const string DefaultKey = "SOFTWARE\\Tiger";

        public static string GetRegisterValue(string name)
        {
            return GetRegisterValue(DefaultKey, name);
        }

        public static string GetRegisterValue(string keyPath, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? "" : value.ToString();
            }
        }

        /// <summary>
        /// Creates the key when needed. Returns false when the value could not be written, for
        /// example for want of rights.
        /// </summary>
        public static bool SetRegisterValue(string name, string value)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DefaultKey))
                {
                    key.SetValue(name, value ?? "");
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
