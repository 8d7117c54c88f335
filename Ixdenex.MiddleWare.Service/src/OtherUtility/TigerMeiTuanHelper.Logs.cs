/*
 * Every writer hands its message to Logger.WriteTOBPLog; all of them except the extension method
 * log under LogPlatform. UploadStockLog and LogTextHelper.Info build the title by joining module
 * and title with one space, so module "库存" and title "上传" give the title "库存 上传".
 */
using System;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // The log writers that TigerMeiTuanHelper calls (LogTextHelper, PFileLogHelper, ApplicationLog,
    // OrderLog, UploadStockLog, WriteExceptionToLog). Each writes to the middleware's platform log
    // under "美团".
    public partial class TigerMeiTuanHelper
    {
        /// <summary>
        /// Changing this value moves every writer in this class, and AlarmService too, to another
        /// platform log.
        /// </summary>
        private const string LogPlatform = "美团";

        private static void UploadStockLog(string module, string title, string msg)
        {
            Logger.WriteTOBPLog(LogPlatform, module + " " + title, msg);
        }

        private static class LogTextHelper
        {
            public static void Info(string module, string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, module + " " + title, msg);
            }

            public static void Error(string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, title, msg);
            }
        }

        private static class PFileLogHelper
        {
            public static void WriteErrorLog(string title, Exception ex)
            {
                // ex.ToString() logs the exception type, its message, its stack trace and its
                // inner exceptions, not only the message.
                Logger.WriteTOBPLog(LogPlatform, title, ex.ToString());
            }
        }

        private static class ApplicationLog
        {
            public static void SaveLog(string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, title, msg);
            }
        }

        private static class OrderLog
        {
            public static void WriteErrorLogMsg(string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, title, msg);
            }
        }
    }

    internal static class MeiTuanLogExtensions
    {
        /// <summary>Writes msg under the log named by the text it is called on.</summary>
        public static void WriteExceptionToLog(this string logName, object title, string msg)
        {
            // The platform is the text the method is called on, not LogPlatform. Convert.ToString
            // turns a null title into an empty string.
            Logger.WriteTOBPLog(logName, Convert.ToString(title), msg);
        }
    }
}
