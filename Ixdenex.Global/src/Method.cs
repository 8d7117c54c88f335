using System;
using System.IO;
using System.Text;

namespace Ixdenex.Global
{
    /// <summary>
    /// The shared log call of the middleware service's OMC requests (ObmeNiaService: Method.Log(title,
    /// text)): one text file a day under
    /// the program's Log folder.
    /// </summary>
    public static class Method
    {
        private static readonly object sync = new object();

        public static void Log(string title, string msg)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (sync)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("HH:mm:ss.fff") + " [" + title + "] " + msg + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }
    }
}
