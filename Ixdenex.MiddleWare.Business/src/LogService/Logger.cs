using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdenex.MiddleWare.Business.LogService
{
    /// <summary>
    /// 日志 - 外部调用接口
    /// </summary>
    public static class Logger
    {
        #region 单例

        private static DbLogInstance dbLog;
        private static PayLogInstance payLog;
        private static CloudPayLogInstance cloudpayLog;
        private static CloudPayTraceLogInstance cloudpayTraceLog;
        private static DebugLogInstance debugLog;
        private static ErrorLogInstance errorLog;
        private static Dictionary<string, TOBPLogInstance> tobpLogs;
        private static Dictionary<string, FuncLogInstance> funcLogs;
        private static Dictionary<string, FuncErrorLogInstance> errorfuncLogs;

        /// <summary>
        /// 静态构造
        /// </summary>
        static Logger()
        {
            // All fixed logs are created once here, before any Write method can run. The keyed
            // maps start empty and are filled on first use.
            dbLog = new DbLogInstance();
            payLog = new PayLogInstance();
            cloudpayLog = new CloudPayLogInstance();
            cloudpayTraceLog = new CloudPayTraceLogInstance();
            debugLog = new DebugLogInstance();
            errorLog = new ErrorLogInstance();
            tobpLogs = new Dictionary<string, TOBPLogInstance>();
            funcLogs = new Dictionary<string, FuncLogInstance>();
            errorfuncLogs = new Dictionary<string, FuncErrorLogInstance>();
        }

        #endregion

        /// <summary>
        /// 退出
        /// </summary>
        public static void FlushAllAndExit()
        {
            // Delegates to LogImpl, which is expected to write out what is still queued. Call this
            // before the process ends so that pending entries are not lost.
            LogImpl.FlushAndExit();
        }

        #region 为每种日志提供的单独方法

        /// <summary>
        /// 写入云闪付日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteCloudPayLog(string title, string msg)
        {
            var instance = cloudpayLog;
            // The timestamp is taken at the call, in local time. The file a line goes to depends
            // on that date, not on when it is written out.
            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }

        /// <summary>
        /// 写入云闪付跟踪日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteCloudPayTraceLog(string title, string msg)
        {
            var instance = cloudpayTraceLog;
            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }

        /// <summary>
        /// 写入支付日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WritePayLog(string title, string msg)
        {
            var instance = payLog;
            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }

        /// <summary>
        /// 写入调试日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteDebugLog(string title, string msg)
        {
            var instance = debugLog;
            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }

        /// <summary>
        /// Waits the given milliseconds between two requests, noting the wait in the debug log.
        /// </summary>
        public static void SleepWithLog(int milliseconds)
        {
            if (milliseconds <= 0)
            {
                return;
            }
            WriteDebugLog("SleepWithLog", milliseconds + "ms");
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteErrorLog(string title, string msg)
        {
            var instance = errorLog;
            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }

        /// <summary>
        /// 写入数据库错误日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteDbErrorLog(string title, string msg)
        {
            // One entry object is shared by the error log and the database log, so both record the
            // same timestamp.
            var log = new log { date = DateTime.Now, title = title, content = msg };

            errorLog.Add(log);

            // Every database error goes to the error log first. The database log skips only
            // messages that contain the refused-connection text, matched case-insensitively. A
            // null msg throws here, but only after the entry is already in the error log.
            if (!msg.ToLower().Contains("No connection could be made because the target machine actively refused it".ToLower()))
            {
                dbLog.Add(log);
            }
        }

        /// <summary>
        /// 写入TOBP日志
        /// </summary>
        /// <param name="platformId">TOBP接口配置ID</param>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteTOBPLog(string platformId, string title, string msg)
        {
            TOBPLogInstance instance;

            // Creation per platform. The lookup runs inside the lock too: a plain Dictionary read
            // must not overlap another thread's Add, and two threads that both miss must not each
            // Add the same key, which would throw.
            // The dictionary itself is the lock object, so each of the three maps is guarded
            // separately. Contention on platform logs never blocks function logs.
            Monitor.Enter(tobpLogs);
            try
            {
                if (!tobpLogs.TryGetValue(platformId, out instance))
                {
                    // One instance is kept per platformId for the life of the process, so the
                    // map grows with every distinct id seen. A null platformId makes
                    // TryGetValue throw.
                    instance = new TOBPLogInstance(platformId);
                    tobpLogs.Add(platformId, instance);
                }
            }
            finally
            {
                Monitor.Exit(tobpLogs);
            }

            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }

        /// <summary>
        /// 写入功能日志
        /// </summary>
        /// <param name="funcId">功能ID</param>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteFuncLog(string funcId, string title, string msg)
        {
            FuncLogInstance instance;

            // This uses the same locked creation as the platform logs, keyed by funcId.
            Monitor.Enter(funcLogs);
            try
            {
                if (!funcLogs.TryGetValue(funcId, out instance))
                {
                    instance = new FuncLogInstance(funcId);
                    funcLogs.Add(funcId, instance);
                }
            }
            finally
            {
                Monitor.Exit(funcLogs);
            }

            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }


        /// <summary>
        /// 写入功能错误日志
        /// </summary>
        /// <param name="funcId">功能ID</param>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        public static void WriteFuncErrorLog(string funcId, string title, string msg)
        {
            FuncErrorLogInstance instance;

            // This uses the same locked creation, keyed by funcId. It has its own map, so
            // a function's error log and its normal log are separate instances even when the id is
            // the same.
            Monitor.Enter(errorfuncLogs);
            try
            {
                if (!errorfuncLogs.TryGetValue(funcId, out instance))
                {
                    instance = new FuncErrorLogInstance(funcId);
                    errorfuncLogs.Add(funcId, instance);
                }
            }
            finally
            {
                Monitor.Exit(errorfuncLogs);
            }

            var log = new log { date = DateTime.Now, title = title, content = msg };
            instance.Add(log);
        }


        #endregion
    }

    /// <summary>
    /// 支付日志实现
    /// </summary>
    class PayLogInstance : LoggerInstance<log>
    {
        /// <summary>
        /// This is shared by all instances. It is resolved once from the application base
        /// directory, so the logs go under "Log" beside the binaries.
        /// </summary>
        private static string directory;

        /// <summary>
        /// 静态构造
        /// </summary>
        static PayLogInstance()
        {
            directory = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
        }

        /// <summary>
        /// 获得日志文件绝对路径
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        protected override string GetAbsluteFileName(DateTime date)
        {
            // One file per local day. For example, 2024-03-05 maps to 支付日志20240305.log, so entries
            // after midnight start a new file.
            return System.IO.Path.Combine(directory, "支付日志" + date.ToString("yyyyMMdd") + ".log");
        }

        /// <summary>
        /// 格式化日志
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        protected override string Serialize(log log)
        {
            // One line per entry: the second-resolution local time, the title, a full-width colon,
            // then the content. For example: "2024-03-05 14:07:09 title：content".
            return string.Format("{0} {1}：{2}", log.date.ToString("yyyy-MM-dd HH:mm:ss"), log.title, log.content);
        }
    }
    /// <summary>
    /// 云闪付日志实现
    /// </summary>
    class CloudPayLogInstance : LoggerInstance<log>
    {
        private static string directory;

        /// <summary>
        /// 静态构造
        /// </summary>
        static CloudPayLogInstance()
        {
            directory = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
        }

        /// <summary>
        /// 获得日志文件绝对路径
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        protected override string GetAbsluteFileName(DateTime date)
        {
            // This log shares its folder and daily naming with the pay log and differs only in the
            // file prefix. Keep the prefixes distinct so the two logs never write to the same
            // file.
            return System.IO.Path.Combine(directory, "UnionPayLog" + date.ToString("yyyyMMdd") + ".log");
        }

        /// <summary>
        /// 格式化日志
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        protected override string Serialize(log log)
        {
            return string.Format("{0} {1}：{2}", log.date.ToString("yyyy-MM-dd HH:mm:ss"), log.title, log.content);
        }
    }
}
