using System;

namespace Ixdenex.Abstracts.Logging
{
    /// <summary>
    /// Forwards to the instance set by SetLogInstance. Until one is set, or after null is passed,
    /// every call is silently dropped.
    /// </summary>
    public static class Logger
    {
        private static ILoggerInstance logger = null;

        /// <summary>
        /// 设置日志容器
        /// </summary>
        /// <param name="logInstance"></param>
        public static void SetLogInstance(ILoggerInstance logInstance)
        {
            // Replaces any earlier instance without disposing it. Passing null turns logging off.
            logger = logInstance;
        }

        /// <summary>
        /// 记录详细日志
        /// </summary>
        /// <param name="msg"></param>
        public static void Information(string msg)
        {
            if(logger!= null )
                logger.Information(msg);
        }

        /// <summary>
        /// 记录错误
        /// </summary>
        /// <param name="clsName"></param>
        /// <param name="methodName"></param>
        /// <param name="errMsg"></param>
        public static void Error(string clsName, string methodName, string errMsg)
        {
            // Messages are prefixed with "[Class.Method]", with no space before the text.
            if (logger != null)
                logger.Error("[" + clsName + "." + methodName + "]" + errMsg);
        }

        /// <summary>
        /// 记录错误
        /// </summary>
        /// <param name="clsName"></param>
        /// <param name="methodName"></param>
        /// <param name="errMsg"></param>
        /// <param name="ex"></param>
        public static void Error(string clsName, string methodName, string errMsg, Exception ex)
        {
            if (logger != null)
                logger.Error("[" + clsName + "." + methodName + "]" + errMsg,ex);
        }

        /// <summary>
        /// 记录用于调试的日志
        /// </summary>
        /// <param name="msg"></param>
        public static void Debug(string msg)
        {
            if (logger != null)
                logger.Debug(msg);
        }

        /// <summary>
        /// The same null guard applies. Nothing is logged until an instance is set.
        /// </summary>
        public static void Verbose(string msg)
        {
            if (logger != null)
                logger.Verbose(msg);
        }

        /// <summary>
        /// 记录致命错误
        /// </summary>
        /// <param name="clsName"></param>
        /// <param name="methodName"></param>
        /// <param name="errMsg"></param>
        public static void Fatal(string clsName, string methodName, string errMsg)
        {
            if (logger != null)
                logger.Fatal("[" + clsName + "." + methodName + "]" + errMsg);
        }

        /// <summary>
        /// 记录致命错误
        /// </summary>
        /// <param name="clsName"></param>
        /// <param name="methodName"></param>
        /// <param name="errMsg"></param>
        /// <param name="ex"></param>
        public static void Fatal(string clsName, string methodName, string errMsg, Exception ex)
        {
            if (logger != null)
                logger.Fatal("[" + clsName + "." + methodName + "]" + errMsg, ex);
        }
    }
}
