/*
 * Formats log lines with a timestamp, the managed thread id, an embedded string and the message,
 * then hands them to LogUtility: Debug, Information and Verbose go to the system log, and Error
 * and Fatal go to the error log. The static constructor points both LogUtility paths at one
 * directory beside the plugin assembly before any instance call runs. GetLogFileName rebuilds a
 * path inside that same directory to find an existing daily file.
 */
using System;
using System.IO;
using ResourceCrypto;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.EShop
{
    class LogInstance:ILoggerInstance
    {
        private static string OutputTemplate;
        static LogInstance()
        {
            // The slots are timestamp, thread id, embedded string, message, separator and
            // exception; string.Format renders the null arguments passed by the single-argument
            // overloads as empty text.
            OutputTemplate = "[{0:yyyy-MM-dd HH:mm:ss.fff}] [T{1}] {2}{3}{4}{5}";
            var localpath = Path.GetDirectoryName(typeof(EShopPlugin).Assembly.Location);
            var logPath = Path.Combine(localpath, GetTemplateString(1444));
            // Error and system logs share one directory, and these static LogUtility settings
            // apply process-wide.
            LogUtility.ErrorLogPath = logPath;
            LogUtility.SysLogPath = logPath;
            LogUtility.WriteToConsole = true;            
        }
        private static string GetTemplateString(int id)
        {
            return Convert.ToString(CryptoHelper.ReadEmbeddedString(id));
        }
        public static string GetLogFileName(DateTime date, bool errorFlag)
        {
            // The file name is the day in yyyy-MM-dd form, plus an embedded suffix only for error
            // files, then ".txt".
            var date_str = date.ToString("yyyy-MM-dd");
            if (errorFlag)
            {
                date_str += GetTemplateString(1480);
            }
            var localpath = Path.GetDirectoryName(typeof(EShopPlugin).Assembly.Location);
            string target = Path.Combine(localpath, GetTemplateString(1444), date_str + ".txt");
            // Returns null instead of a path when no file exists for that day, so callers must
            // check for null.
            if (File.Exists(target))
            {
                return target;
            }
            return null;
        }
        public void Debug(string msg)
        {
            LogUtility.WriteSysLogAsync(string.Format(OutputTemplate, DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, GetTemplateString(1508), msg, null, null));
        }
        public void Error(string errMsg)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate, DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, GetTemplateString(1522), errMsg, null, null));
        }
        public void Error(string errMsg, Exception ex)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate,
                DateTime.Now,
                System.Threading.Thread.CurrentThread.ManagedThreadId,
                GetTemplateString(1522),
                errMsg,
                ex == null? string.Empty : Environment.NewLine,
                ex));
        }
        public void Fatal(string errMsg)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate, DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, GetTemplateString(1536), errMsg, null, null));
        }
        public void Fatal(string errMsg, Exception ex)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate,
                DateTime.Now,
                System.Threading.Thread.CurrentThread.ManagedThreadId,
                GetTemplateString(1536),
                errMsg,
                ex == null ? string.Empty : Environment.NewLine,
                ex));
        }
        public void Information(string log)
        {
            LogUtility.WriteSysLogAsync(string.Format(OutputTemplate, DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, GetTemplateString(1550), log, null, null));
        }
        public void Verbose(string msg)
        {
            LogUtility.WriteSysLogAsync(string.Format(OutputTemplate, DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, GetTemplateString(1576), msg, null, null));
        }        
    }
}
