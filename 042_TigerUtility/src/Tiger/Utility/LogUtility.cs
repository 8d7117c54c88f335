using System.Threading.Tasks;
using AbstractsLog = Ixdenex.Abstracts.LogUtility;

namespace Tiger.Utility
{
    /// <summary>
    /// The daily system and error logs. The writer is Ixdenex.Abstracts.LogUtility (the same
    /// class under the library's other name); this name hands on to it, so both names write the
    /// same files.
    /// </summary>
    public static class LogUtility
    {
        public static bool WriteToConsole
        {
            get { return AbstractsLog.WriteToConsole; }
            set { AbstractsLog.WriteToConsole = value; }
        }

        public static string SysLogPath
        {
            get { return AbstractsLog.SysLogPath; }
            set { AbstractsLog.SysLogPath = value; }
        }

        public static string ErrorLogPath
        {
            get { return AbstractsLog.ErrorLogPath; }
            set { AbstractsLog.ErrorLogPath = value; }
        }

        public static void WriteSysLog(string text)
        {
            AbstractsLog.WriteSysLog(text);
        }

        public static Task WriteSysLogAsync(string text)
        {
            return AbstractsLog.WriteSysLogAsync(text);
        }

        public static void WriteErrorLog(string text)
        {
            AbstractsLog.WriteErrorLog(text);
        }

        public static void WriteErrorLog(string format, params string[] args)
        {
            AbstractsLog.WriteErrorLog(format, args);
        }

        public static Task WriteErrorLogAsync(string text)
        {
            return AbstractsLog.WriteErrorLogAsync(text);
        }
    }
}
