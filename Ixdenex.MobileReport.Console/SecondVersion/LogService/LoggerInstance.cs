/*
 * Buffers log entries of type T in a thread-safe queue and writes them in batches to one file per
 * day. Each instance registers itself with LogImpl when constructed. Callers enqueue with Add;
 * Flush drains the queue, reopens the file through GetAbsluteFileName when the date has changed,
 * and writes one serialized line per entry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Ixdenex.MobileReport.Console.LogService
{
    public abstract class LoggerInstance
    {
        /// <summary>
        /// Returns how many entries were written, or 0 when the queue was empty.
        /// </summary>
        public abstract int Flush();

        public LoggerInstance()
        {
            LogImpl.Register(this);
        }
    }

    public abstract class LoggerInstance<T> : LoggerInstance
    {
        /// <summary>
        /// Add and Flush may run on different threads, so ConcurrentQueue lets entries be enqueued
        /// while Flush drains.
        /// </summary>
        private ConcurrentQueue<T> logs = new ConcurrentQueue<T>();

        FileStream fs;
        StreamWriter sw;
        /// <summary>
        /// Date of the file that fs and sw point to; its default is DateTime.MinValue, so the first
        /// Flush always opens a file.
        /// </summary>
        DateTime prevKey;

        protected abstract string Serialize(T log);

        protected abstract string GetAbsluteFileName(DateTime date);

        private FileStream OpenOrCreateFile(string fileName)
        {
            bool exists = File.Exists(fileName);
            if (!exists)
            {
                return File.Open(fileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read);

            }
            else
            {

                var fs = File.Open(fileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                fs.Position = fs.Length;
                return fs;
            }
        }

        private void EnsureStream()
        {
            var date = DateTime.Now.Date;
            // The writer is reused only for the same date and a writable stream; if checking a
            // disposed stream throws, the empty catch lets the code fall through and reopen.
            if (date == prevKey)
            {
                try
                {
                    if (sw != null && sw.BaseStream.CanWrite)
                    {
                        return;
                    }
                }
                catch
                {

                }
            }

            // Closes the previous file before the new day's file is opened.
            sw?.Dispose();
            fs?.Dispose();

            var fileName = GetAbsluteFileName(date);

            var dir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            fs = OpenOrCreateFile(fileName);
            sw = new StreamWriter(fs, Encoding.UTF8, 2048);

            prevKey = date;
        }

        public override int Flush()
        {
            if (this.logs.Count == 0)
            {
                return 0;
            }
            List<T> logs = new List<T>();
            T log;
            // The loop stops once the queue is empty, so entries added after that point wait for
            // the next Flush.
            while (this.logs.TryDequeue(out log))
            {
                logs.Add(log);
            }

            EnsureStream();

            foreach (var item in logs)
            {
                var content = Serialize(item);
                sw.WriteLine(content);
            }
            sw.Flush();
            return logs.Count;
        }

        public void Add(T log)
        {
            logs.Enqueue(log);
        }
    }
}
