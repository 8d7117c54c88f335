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
        public static void WriteSysLog(string text)
        {
            AbstractsLog.WriteSysLog(text);
        }

        public static void WriteErrorLog(string text)
        {
            AbstractsLog.WriteErrorLog(text);
        }
    }
}
