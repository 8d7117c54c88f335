/*
 * Formats leveled messages and hands them to the static LogUtility: Debug, Information and Verbose
 * go to the system log, Error and Fatal to the error log. The constructor sets LogUtility's shared
 * paths and console flag.
 */
using System;
using System.IO;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.Components
{
    public class LoggerService : ILoggerInstance
    {
        /// <summary>
        /// Placeholders are level, message, separator and exception; null arguments format as empty
        /// text, so Error("x", null) yields "[Error]: x".
        /// </summary>
        static string OutputTemplate = "[{0}]: {1}{2}{3}";
        public LoggerService()
        {
            var baseDirectory = Path.GetDirectoryName(typeof(LoggerService).Assembly.Location);
            string logDir = Path.Combine(baseDirectory, "Logs");

            // Both logs share one "Logs" directory beside the assembly; these static settings
            // affect every LogUtility caller.
            LogUtility.ErrorLogPath = logDir;
            LogUtility.SysLogPath = logDir;
            LogUtility.WriteToConsole = true;
        }

        public void Debug(string msg)
        {
            LogUtility.WriteSysLogAsync(string.Format(OutputTemplate, "Debug", msg, null,null));
        }

        public void Error(string errMsg)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate, "Error", errMsg, null, null));
        }

        public void Error(string errMsg, Exception ex)
        {
            // A newline separates the message from the exception text only when an exception is
            // given.
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate, "Error", errMsg, ex == null ? string.Empty : Environment.NewLine, ex));
        }

        public void Fatal(string errMsg)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate, "Fatal", errMsg, null, null));
        }

        public void Fatal(string errMsg, Exception ex)
        {
            LogUtility.WriteErrorLogAsync(string.Format(OutputTemplate, "Fatal", errMsg, ex == null ? string.Empty : Environment.NewLine, ex));
        }

        public void Information(string log)
        {
            LogUtility.WriteSysLogAsync(string.Format(OutputTemplate, "Information", log, null, null));
        }

        public void Verbose(string msg)
        {
            LogUtility.WriteSysLogAsync(string.Format(OutputTemplate, "Verbose", msg, null, null));
        }
    }
}
