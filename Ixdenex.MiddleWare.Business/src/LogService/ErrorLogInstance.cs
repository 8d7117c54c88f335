/*
 * Writes log entries to a monthly file in an errorlog folder beside the application, each as one
 * line holding a timestamp, a bracketed title and the content.
 */
using Ixdenex.MiddleWare.Models;
using System.IO;

namespace Ixdenex.MiddleWare.Business.LogService
{
    class ErrorLogInstance : LoggerInstance<log>
    {
        private static string directory;

        static ErrorLogInstance()
        {
            directory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "errorlog");
        }

        /// <summary>
        /// Only year and month go into the name, so every entry from the same month lands in the
        /// same file.
        /// </summary>
        protected override string GetAbsluteFileName(System.DateTime date) =>
            Path.Combine(directory, "LogFile_" + date.ToString("yyyyMM") + ".log");

        protected override string Serialize(log log) =>
            string.Format("{0} 【{1}】 - {2}", log.date.ToString("yyyy-MM-dd HH:mm:ss"), log.title, log.content);
    }



}
