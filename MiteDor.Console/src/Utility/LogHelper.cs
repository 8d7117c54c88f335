using System;
using System.IO;

namespace MiteDor.Console.Utility
{
    /// <summary>
    /// Day files under log/ beside the program: error_yyyyMMdd.log and pay_yyyyMMdd.log.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object fileLock = new object();

        public static void WriteErrorLog(string message)
        {
            Write("error", message);
        }

        public static void WritePayLog(string message)
        {
            Write("pay", message);
        }

        private static void Write(string kind, string message)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                lock (fileLock)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, kind + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
            }
            catch (IOException)
            {
                // A log that cannot be written must not fail the payment call.
            }
        }
    }
}
