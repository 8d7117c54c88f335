using System;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // The log writers that TigerHiboosHelper calls (slog, Log with LogEnum, Log4NetHelper,
    // FileLogHelper). Each writes to the middleware's platform log under "Hiboos".
    public static partial class TigerHiboosHelper
    {
        private const string LogPlatform = "Hiboos";

        private static class slog
        {
            public static void WriteLog_Trace(string module, string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, module + " " + title, msg);
            }

            public static void WriteLog_Error(string module, Exception ex)
            {
                Logger.WriteTOBPLog(LogPlatform, module, ex.ToString());
            }
        }

        private enum LogEnum
        {
            FunctionBN,
            HiboosTimer,
        }

        private static class Log
        {
            /// <summary>detail: the exception or a further text, written after the message.</summary>
            public static void SpyLog(LogEnum kind, string msg, object detail = null)
            {
                Logger.WriteTOBPLog(LogPlatform, kind.ToString(), detail == null ? msg : msg + Environment.NewLine + detail);
            }

            /// <summary>The text shown to the caller for a failure: the exception's message.</summary>
            public static string ConvertExceptionToPrompt(Exception ex)
            {
                return ex.Message;
            }
        }

        private static class Log4NetHelper
        {
            public static void Info(string module, string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, module + " " + title, msg);
            }

            public static void Error(string title, Exception ex)
            {
                Logger.WriteTOBPLog(LogPlatform, title, ex.ToString());
            }
        }

        private static class FileLogHelper
        {
            public static void OtherLog(string source, string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, source + " " + title, msg);
            }

            public static void ErrorLog(string title, Exception ex)
            {
                Logger.WriteTOBPLog(LogPlatform, title, ex.ToString());
            }
        }
    }
}
