using System;
using System.Data;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // The log writers that TigerEleHelper calls (EleHelper.WriteErrorLog, WriteLogToFile, and
    // LogHelper.WriteLog on an open connection): file logs go to the middleware's platform log under
    // "饿了么", the connection's log to the database error log.
    public partial class TigerEleHelper
    {
        private static void WriteLogToFile(string title, string msg)
        {
            Logger.WriteTOBPLog("饿了么", title, msg);
        }

        private static class EleHelper
        {
            public static void WriteErrorLog(string prefix, object title, object msg)
            {
                Logger.WriteTOBPLog("饿了么", prefix + title, Convert.ToString(msg));
            }
        }

        private static class LogHelper
        {
            public static void WriteLog(IDbConnection cn, string title, string msg)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(title, msg);
            }
        }
    }
}
