/*
 * Two per-function loggers that differ only in their folder: the first writes under Log, the
 * second under errorlog. Each puts the function id given at construction in front of its monthly
 * file name and formats entries the same way as the plain error log.
 */
using Ixdenex.MiddleWare.Models;
using System.IO;

namespace Ixdenex.MiddleWare.Business.LogService
{

    class FuncLogInstance : LoggerInstance<log> 
    {
        /// <summary>
        /// Shared by every instance and set once by the static constructor from the application
        /// base directory.
        /// </summary>
        private static string directory;

        public FuncLogInstance(string funcId)
        {
            FunctionId = funcId;
        }

        public string FunctionId
        {
            get;
            private set;
        }

        static FuncLogInstance()
        {
            directory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Log");
        }

        /// <summary>
        /// Instances built with the same id resolve to the same monthly file, and a null id
        /// concatenates as empty.
        /// </summary>
        protected override string GetAbsluteFileName(System.DateTime date) =>
            Path.Combine(directory, FunctionId + "_LogFile_" + date.ToString("yyyyMM") + ".log");

        protected override string Serialize(log log) =>
            string.Format("{0} 【{1}】 - {2}", log.date.ToString("yyyy-MM-dd HH:mm:ss"), log.title, log.content);
    }

    class FuncErrorLogInstance : LoggerInstance<log> 
    {
        private static string directory;

        public FuncErrorLogInstance(string funcId)
        {
            FunctionId = funcId;
        }

        public string FunctionId
        {
            get;
            private set;
        }

        static FuncErrorLogInstance()
        {
            directory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "errorlog");
        }

        /// <summary>
        /// Uses the same naming as FuncLogInstance, so one id gives matching file names in Log and
        /// errorlog.
        /// </summary>
        protected override string GetAbsluteFileName(System.DateTime date) =>
            Path.Combine(directory, FunctionId + "_LogFile_" + date.ToString("yyyyMM") + ".log");

        protected override string Serialize(log log) =>
            string.Format("{0} 【{1}】 - {2}", log.date.ToString("yyyy-MM-dd HH:mm:ss"), log.title, log.content);
    }
}
