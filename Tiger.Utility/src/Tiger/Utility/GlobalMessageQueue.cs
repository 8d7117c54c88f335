namespace Tiger.Utility
{
    /// <summary>
    /// Information lines of the middleware, written to the log under a title.
    /// </summary>
    public static class GlobalMessageQueue
    {
        public static void WriteLoggerInfo(string title, string msg)
        {
            LogHelper.WriteLog(title, msg);
        }
    }
}
