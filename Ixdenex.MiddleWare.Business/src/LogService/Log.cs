/*
 * Buffered, per-day file logging: each LoggerInstance registers itself with a shared static list
 * when it is constructed, and callers queue entries with Add. On first use, a background thread
 * starts. It deletes .txt files older than 40 days under the application base directory, then
 * keeps flushing every registered instance, sleeping 200 ms whenever no entries were written.
 * FlushAndExit stops that loop and runs one last flush on the caller's thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Ixdenex.MiddleWare.Business.LogService
{
    internal static class LogImpl
    {
        /// <summary>
        /// Read by the flush thread and written by Register, so every access locks on this list.
        /// </summary>
        static List<LoggerInstance> instances;
        static bool exitFlag;

        /// <summary>
        /// Runs once, on first use of LogImpl (normally the first LoggerInstance constructor), so
        /// only one flush thread is started; as a background thread it does not keep the process
        /// alive.
        /// </summary>
        static LogImpl()
        {
            instances = new List<LoggerInstance>();
            exitFlag = false;

            {
                Thread thread = new Thread(Execute);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        public static void Register(object inst)
        {
            lock (instances)
            {
                instances.Add((LoggerInstance)inst);
            }
        }
        public static void FlushAndExit()
        {
            exitFlag = true;
            FlushAll();
        }

        static void Execute()
        {
            try
            {
                // Any exception during this one-time cleanup is swallowed, so the flush loop below
                // still starts.
                IEnumerable<FileInfo> list = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).GetFiles("*.txt", SearchOption.AllDirectories).Where(a => a.CreationTime < DateTime.Now.AddDays(-40));
                if (list != null)
                {
                    if (list.Count() > 0)
                    {
                        int length = list.Count();
                        for (int i = 0; i < length; i++)
                        {
                            list.ToList()[i].Delete();
                        }
                    }
                }
            }
            catch
            { }

            // Sleeps only when a pass wrote nothing, so a busy logger is drained again
            // immediately.
            while (!exitFlag)
            {
                if (FlushAll() == 0)
                {
                    Thread.Sleep(200);
                }
            }
        }
        /// <summary>
        /// Returns the total entries written; an exception from one instance is swallowed so the
        /// others still flush, and holding the lock makes Register wait until the pass ends.
        /// </summary>
        static int FlushAll()
        {
            int sum = 0;
            lock (instances)
            {
                foreach (var inst in instances)
                {
                    try
                    {
                        sum += inst.Flush();
                    }
                    catch
                    {
                    }
                }
            }
            return sum;
        }
    }

    public abstract class LoggerInstance
    {
        /// <summary>
        /// Registration happens in the base constructor, before the derived constructor body runs.
        /// </summary>
        public LoggerInstance()
        {
            LogImpl.Register(this);
        }
        public abstract int Flush();
    }

    public abstract class LoggerInstance<T> : LoggerInstance
    {
        ConcurrentQueue<T> logs = new ConcurrentQueue<T>();
        System.IO.FileStream fs;
        System.IO.StreamWriter sw;
        protected abstract string Serialize(T log);
        protected abstract string GetAbsluteFileName(DateTime date);

        /// <summary>
        /// Date of the open file; it starts as default(DateTime), so the first EnsureStream always
        /// opens a file.
        /// </summary>
        DateTime prevKey;

        /// <summary>
        /// FileShare.Read lets other processes read the log while it stays open for writing.
        /// </summary>
        FileStream OpenOrCreateFile(string fileName)
        {
            FileStream fs;
            if (!System.IO.File.Exists(fileName))
            {
                fs = System.IO.File.Open(fileName, System.IO.FileMode.CreateNew, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
            }
            else
            {
                fs = System.IO.File.Open(fileName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                fs.Position = fs.Length;
            }
            return fs;
        }

        /// <summary>
        /// Reuses the writer while the date is unchanged and the stream is writable; otherwise, for
        /// example on the first flush after midnight, it disposes the old writer and stream,
        /// creates the directory if needed and opens the new date's file.
        /// </summary>
        void EnsureStream()
        {
            var now = DateTime.Now;
            var key = now.Date;
            try
            {
                if (key == prevKey && sw != null && sw.BaseStream.CanWrite) return;
            }
            catch
            {
            }
            {
                var sw = this.sw;
                if (sw != null)
                    sw.Dispose();
            }
            {
                var fs = this.fs;
                if (fs != null)
                    fs.Dispose();
            }
            var fileName = GetAbsluteFileName(key);
            string dirName = System.IO.Path.GetDirectoryName(fileName);
            if (!System.IO.Directory.Exists(dirName))
                System.IO.Directory.CreateDirectory(dirName);
            this.fs = OpenOrCreateFile(fileName);
            sw = new StreamWriter(this.fs, Encoding.UTF8, 2048);

            prevKey = key;
        }

        /// <summary>
        /// Returns 0 without touching any file when the queue is empty; entries added after
        /// draining wait for the next call.
        /// </summary>
        public override int Flush()
        {
            T log;
            if (logs.Count == 0) return 0;
            List<T> tempLog = new List<T>();
            while (logs.TryDequeue(out log))
            {
                tempLog.Add(log);
            }

            EnsureStream();

            foreach (T l in tempLog)
            {
                string rec = Serialize(l);
                sw.WriteLine(rec);
            }

            // Pushes the 2048-character writer buffer to the file so each pass is visible on disk.
            sw.Flush();
            return tempLog.Count;
        }

        public void Add(T log)
        {
            logs.Enqueue(log);
        }
    }
}
