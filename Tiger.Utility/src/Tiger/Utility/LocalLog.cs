namespace Tiger.Utility
{
    /// <summary>
    /// Writes errors to a named local log (LogHelper.GetLogHelper().ErrToLocal); it hands on to
    /// LogHelper's error files, the log's name as the title.
    /// </summary>
    public class LocalLog
    {
        public static readonly LocalLog Instance = new LocalLog();

        public void ErrToLocal(string logName, string msg)
        {
            LogHelper.WriteErrorLog(logName, msg);
        }
    }
}
