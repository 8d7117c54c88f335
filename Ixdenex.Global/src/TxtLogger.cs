using System;
using System.IO;
using System.Text;

namespace Ixdenex.Global
{
    /// <summary>
    /// Appends dated lines to a text log, one file a name and day under Log\{folder} beside the
    /// program; a write that fails is dropped.
    /// </summary>
    public class TxtLogger
    {
        private static readonly object Sync = new object();

        public static TxtLogger Instance { get; } = new TxtLogger();

        public void WriteLog(string folder, string name, string msg)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", folder);
                lock (Sync)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, name + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msg + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
