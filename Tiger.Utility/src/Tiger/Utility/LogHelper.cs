using System;
using System.IO;
using System.Text;

namespace Tiger.Utility
{
    /// <summary>
    /// Writes log lines to text files under the "log" folder beside the program: one file a day
    /// for ordinary messages (yyyy-MM-dd.log) and one for errors (error_yyyy-MM-dd.log). A write
    /// that fails is swallowed, so logging never throws to the caller.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object locker = new object();
        private static readonly string logDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");

        public static void WriteLog(string msg)
        {
            Append(DailyFile(""), msg);
        }

        /// <summary>Log lines of an object as JSON under a title (the middleware service's IxdenexActionBackByte).</summary>
        public sealed class WriteTxtLog
        {
            public static readonly WriteTxtLog Instance = new WriteTxtLog();

            public void WriteLogToTXT(object value, string title)
            {
                WriteLog(title, Newtonsoft.Json.JsonConvert.SerializeObject(value));
            }
        }

        public static void WriteLog(string title, string msg)
        {
            Append(DailyFile(""), "[" + title + "] " + msg);
        }

        /// <summary>
        /// A line under a title and a category (the window's MaShangFangXin key sync).
        /// </summary>
        public static void WriteLog(string title, string category, string msg)
        {
            Append(DailyFile(""), "[" + title + "][" + category + "] " + msg);
        }

        public static void WriteErrorLog(string title, string msg)
        {
            Append(DailyFile("error_"), "[" + title + "] " + msg);
        }

        public static void SaveLog(string title, string msg)
        {
            WriteLog(title, msg);
        }

        public static void Info(string title, string msg)
        {
            WriteLog(title, msg);
        }

        public static void WriteToLog(string title, string msg)
        {
            WriteLog(title, msg);
        }

        public static void SaveErrorLog(string title, string msg)
        {
            WriteErrorLog(title, msg);
        }

        public static void Error(string title, string msg)
        {
            WriteErrorLog(title, msg);
        }

        /// <summary>The named-log writer (the middleware service's ItemInOutHelper: GetLogHelper().ErrToLocal(name, msg)).</summary>
        public static LocalLog GetLogHelper()
        {
            return LocalLog.Instance;
        }

        public static void LogError(string title, string msg)
        {
            WriteErrorLog(title, msg);
        }

        public static void Debug(string title, string msg)
        {
            WriteLog(title, msg);
        }

        public static void Exception(string msg)
        {
            WriteErrorLog("Exception", msg);
        }

        /// <summary>
        /// The exception with its inner exceptions, outermost first, each with its stack trace.
        /// </summary>
        public static string GetExceptionInfo(Exception ex)
        {
            var sb = new StringBuilder();
            for (var e = ex; e != null; e = e.InnerException)
            {
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                sb.AppendLine(e.StackTrace);
            }
            return sb.ToString();
        }

        private static string DailyFile(string prefix)
        {
            return Path.Combine(logDirectory, prefix + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
        }

        private static void Append(string file, string msg)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + msg + Environment.NewLine;
            lock (locker)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, line, Encoding.UTF8);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
