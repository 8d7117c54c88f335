/*
 * Buffers log records in memory and writes them to one file per day from a single background
 * thread. Every LoggerInstance registers itself with LogImpl in its constructor. LogImpl's static
 * constructor starts a thread that deletes old .log files once and then repeatedly calls Flush on
 * every registered instance. LoggerInstance<T> queues records in Add; Flush drains the queue,
 * reopens the file when the date changes and writes one serialized line per record. LogHelper
 * feeds a debug logger and an error logger and echoes each message to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Configuration;

namespace Ixdenex.MobileReport.Console.LogService
{
    /// <summary>
    /// 日志书写方法接口
    /// </summary>
    public abstract class LoggerInstance
    {
        /// <summary>
        /// Registration happens during base construction, so the flush thread can reach this
        /// instance as soon as it exists; the queue is a field initializer and is already set by
        /// then.
        /// </summary>
        public LoggerInstance()
        {
            LogImpl.Register(this);
        }

        /// <summary>
        /// 立即写入数据到文件
        /// </summary>
        public abstract int Flush();
    }

    public abstract class LoggerInstance<T> : LoggerInstance
    {
        /// <summary>
        /// The current day's file and its writer, replaced together by EnsureStream and written
        /// through Flush.
        /// </summary>
        private FileStream fs;
        private StreamWriter sw;

        /// <summary>
        /// 缓存的日志内容
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<T> logs = new System.Collections.Concurrent.ConcurrentQueue<T>();
        /// <summary>
        /// The date the open file belongs to, compared with today to decide when to roll over to a
        /// new file.
        /// </summary>
        private DateTime prevKey;

        /// <summary>
        /// 将返回的字符串写入到文件中
        /// </summary>
        protected abstract string Serialize(T log);

        protected abstract string GetAbsluteFileName(DateTime date);

        /// <summary>
        /// 尝试在相应的位置打开或创建一个文件
        /// 调用者有责任去关闭该文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private FileStream OpenOrCreateFile(string fileName)
        {
            FileStream res;
            // New files are created with CreateNew and existing ones opened for append;
            // FileShare.Read lets other readers open the log while it is held.
            if (!File.Exists(fileName))
            {
                res = File.Open(fileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read);
            }
            else
            {
                res = File.Open(fileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                res.Position = res.Length;
            }
            return res;
        }

        /// <summary>
        /// 确保文件打开
        /// </summary>
        private void EnsureStream()
        {
            var now = DateTime.Now.Date;

            try
            {
                // Reuse the open writer only when it belongs to today and is still writable; any
                // exception from the check falls through to reopening the file.
                if (now == this.prevKey && this.sw != null && this.sw.BaseStream.CanWrite)
                {
                    return;
                }
            }
            catch { }
            if (this.sw != null)
            {
                this.sw.Dispose();
            }
            if (this.fs != null)
            {
                this.fs.Dispose();
            }
            var next = this.GetAbsluteFileName(now);
            var nextDir = Path.GetDirectoryName(next);
            // The folder is created on demand because the path from GetAbsluteFileName may point
            // to a directory that does not exist yet.
            if (!Directory.Exists(nextDir))
            {
                Directory.CreateDirectory(nextDir);
            }

            this.fs = OpenOrCreateFile(next);
            // UTF-8 writer with a 2048-character buffer; Flush pushes it out at the end of each
            // call.
            this.sw = new StreamWriter(this.fs, Encoding.UTF8, 2048);
            this.prevKey = now;
        }

        /// <summary>
        /// 强行写入日志
        /// </summary>
        public override int Flush()
        {
            // Returns the number of records written, or 0 when the queue is empty, in which case
            // no file is opened; the background loop uses this count to decide whether to sleep.
            if (logs.Count == 0)
            {
                return 0;
            }

            var cache = new List<T>();
            T log;
            // Drains until the queue reports empty; records enqueued after that wait for the next
            // pass.
            while (logs.TryDequeue(out log))
            {
                cache.Add(log);
            }
            // The file is chosen by the date at flush time, not by each record's date, so a record
            // added just before midnight can land in the next day's file.
            this.EnsureStream();
            foreach (var t in cache)
            {
                var next = this.Serialize(t);
                this.sw.WriteLine(next);
            }
            this.sw.Flush();
            return cache.Count;
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="log"></param>
        public void Add(T log)
        {
            // Only enqueues; nothing reaches disk until the background thread's next Flush.
            this.logs.Enqueue(log);
        }
    }

    internal static class LogImpl
    {
        /// <summary>
        /// Locked both on registration and during a flush pass, so a new registration waits for a
        /// running pass to finish.
        /// </summary>
        private static List<LoggerInstance> instances = new List<LoggerInstance>();

        static LogImpl()
        {
            var thread = new Thread(Execute);

            // As a background thread it does not keep the process alive.
            thread.IsBackground = true;

            thread.Start();
        }

        public static void Register(LoggerInstance inst)
        {
            lock (instances)
            {
                instances.Add(inst);
            }
        }

        private static void Execute()
        {
            //每次启动服务删除40以前日志
            try
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Deletes .log files anywhere under the application directory created more than 40
                // days ago; this runs once per thread start, and any error skips the cleanup.
                var files = dir.GetFiles("*.log", SearchOption.AllDirectories).Where(a => a.CreationTime < DateTime.Now.AddDays(-40));
                if (files != null && files.Count() > 0)
                {
                    for (int i = 0, icount = files.Count(); i < icount; i++)
                    {
                        files.ToList()[i].Delete();
                    }
                }
            }
            catch
            {

            }
            for (; ; )
            {
                int cpx = 0;
                lock (instances)
                {
                    // An exception from one logger is swallowed so the remaining loggers still
                    // flush.
                    foreach (var next in instances)
                    {
                        try
                        {
                            cpx += next.Flush();
                        }
                        catch
                        {
                        }
                    }
                }

                // Sleeps 200 ms only when a full pass wrote nothing; while records keep arriving
                // the loop runs without pause.
                if (cpx == 0)
                {
                    Thread.Sleep(200);
                }
            }
        }
    }

    public static class LogHelper
    {
        /// <summary>
        /// Constructing these registers them with LogImpl, which starts the flush thread on first
        /// use.
        /// </summary>
        private static DebugLogInstance debugLogger = new DebugLogInstance();
        private static ErrorLogInstance errorLogger = new ErrorLogInstance();

        public static void WriteLog(string title, string msg)
        {
            var data = new log
            {
                date = DateTime.Now,
                title = title,
                content = msg
            };
            debugLogger.Add(data);
            // The console echo is immediate, while the file write lags until the next flush pass.
            System.Console.WriteLine("[" + title + "]" + data.content);
        }
        public static void WriteErrorLog(string title, string msg)
        {
            var data = new log
            {
                date = DateTime.Now,
                title = title,
                content = msg
            };
            errorLogger.Add(data);
            System.Console.WriteLine("[" + title + "]" + data.content);
        }
    }

    internal class DebugLogInstance : LoggerInstance<log>
    {
        private static string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");

        protected override string GetAbsluteFileName(DateTime date)
        {
            // Each day gets its own file from the yyyy-MM-dd date; the error logger uses a
            // different prefix in the same folder, so the two never share a file.
            return Path.Combine(directory, "手机助手供应链_" + date.ToString("yyyy-MM-dd") + ".log");
        }

        protected override string Serialize(log log)
        {
            // Line format is a millisecond timestamp, a tab, then the title, a colon and the
            // content.
            return log.date.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + log.title + ": " + log.content;
        }
    }

    internal class ErrorLogInstance : LoggerInstance<log>
    {
        private static string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");

        protected override string GetAbsluteFileName(DateTime date)
        {
            return Path.Combine(directory, "error_手机助手供应链" + date.ToString("yyyy-MM-dd") + ".log");
        }

        protected override string Serialize(log log)
        {
            return log.date.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + log.title + ": " + log.content;
        }
    }

    internal class log
    {
        public DateTime date { get; set; }
        public string title { get; set; }
        public string content { get; set; }
    }
}
