namespace Tiger.Utility
{
    /// <summary>
    /// The queued file log as the middleware's card helpers call it (FileLogHelper.Queue.WriteErrorLog);
    /// it hands on to LogHelper's files.
    /// </summary>
    public class FileLogHelper
    {
        private static readonly FileLogHelper queue = new FileLogHelper();

        public static FileLogHelper Queue
        {
            get { return queue; }
        }

        public void WriteErrorLog(string title, string msg)
        {
            LogHelper.WriteErrorLog(title, msg);
        }
    }
}
