using System;
using System.IO;
using Tiger.Utility;

namespace ObmeNia.Service.Tool
{
    /// <summary>
    /// Service log (debug and error lines through the framework's LogHelper), the per-client
    /// logs and the keyed texts of the service.
    /// </summary>
    public static class Logs
    {
        public static void Debug(string title, string msg)
        {
            LogHelper.WriteLog(title, msg);
        }

        public static void Error(string title, string msg)
        {
            LogHelper.Error(title, msg);
        }

        /// <summary>
        /// Keyed text of the service (queries and messages; this source does not hold them):
        /// the program's appSettings entry of that key, or the key itself when none is set.
        /// </summary>
        public static string GetStringByKey(string key)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key] ?? key;
        }

        /// <summary>
        /// Removes the logs kept for one client (the Logs/&lt;serial_no&gt; folder).
        /// </summary>
        public static void Clear(string serial_no)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", serial_no ?? "");
            if (!string.IsNullOrEmpty(serial_no) && Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
