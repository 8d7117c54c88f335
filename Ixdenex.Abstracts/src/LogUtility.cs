/*
 * Writes timestamped lines to a daily system log file and a daily error log file, optionally
 * echoing them to the console. Each log keeps its own cached StreamWriter, the day that writer was
 * opened for, and a SemaphoreLocker so that its file writes run one at a time. A write gets its
 * writer through GetSysWriter or GetErrorWriter, which reopen the file when the day changes. The
 * async variants run the same write on a separate task.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdenex.Abstracts
{
    public static class LogUtility
    {
        /// <summary>
        /// Day the cached system writer was opened for. It is null until the first open and is
        /// compared with today to decide whether to reopen.
        /// </summary>
        static DateTime? sysDate;
        static DateTime? errorDate;
        static StreamWriter sw_sys = null;
        static StreamWriter sw_err = null;

        public static bool WriteToConsole { get; set; }

        /// <summary>
        /// Closes and clears both writers but keeps the dates, so the next write on the same day
        /// reopens through the branch for a null writer.
        /// </summary>
        public static void Dispose()
        {
            if (sw_sys != null)
            {
                sw_sys.Close();
                sw_sys = null;
            }
            if (sw_err != null)
            {
                sw_err.Close();
                sw_err = null;
            }
        }

        static bool _disableLog = false;
        public static bool DisableLog
        {
            get { return _disableLog; }
            set { _disableLog = value; }
        }
        static string syslogPath;
        public static string SysLogPath
        {
            get { return syslogPath; }
            set { syslogPath = value; }
        }
        static string errorlogPath;
        public static string ErrorLogPath
        {
            get { return errorlogPath; }
            set { errorlogPath = value; }
        }

        /// <summary>
        /// Defaults the folders to log and errlog beside the entry assembly. Any failure here, such
        /// as there being no entry assembly, is swallowed and leaves both paths null.
        /// </summary>
        static LogUtility()
        {
            try
            {
                syslogPath = (Path.GetDirectoryName(Assembly.GetEntryAssembly().GetName().CodeBase) + @"\log\").Replace("file:\\", "");
                errorlogPath = (Path.GetDirectoryName(Assembly.GetEntryAssembly().GetName().CodeBase) + @"\errlog\").Replace("file:\\", "");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the .log file if it is missing and otherwise appends to it. If appending throws,
        /// as when the file is held open elsewhere, it tries name_2.log, name_3.log and so on. A
        /// throw from creating a new file is not caught.
        /// </summary>
        static StreamWriter CreateStreamWriter(string directory, string fileNameWithoutExt, string ext)
        {
            string filePath = Path.Combine(directory, fileNameWithoutExt);

            string filePathWithExt = filePath + ".log";
            StreamWriter sw;
            int index = 1;
            do
            {
                if (!File.Exists(filePathWithExt))
                {
                    sw = File.CreateText(filePathWithExt);
                    break;
                }

                try
                {
                    sw = File.AppendText(filePathWithExt);
                    break;
                }
                catch
                {
                    index++;
                    filePathWithExt = string.Format("{0}_{1}.log", filePath, index);
                    continue;
                }
            } while (true);

            return sw;
        }

        static StreamWriter GetSysWriter()
        {
            // A null path skips creating the folder and then makes Path.Combine throw; the
            // caller's catch drops the line.
            if (!string.IsNullOrEmpty(SysLogPath))
            {
                Directory.CreateDirectory(SysLogPath);
            }

            DateTime now = DateTime.Now.Date;
            // Only the date part is compared, so the first write after midnight closes the old
            // writer and starts a file named for the new day.
            if (sysDate == null || now != sysDate.Value)
            {
                if (sw_sys != null)
                {
                    sw_sys.Close();
                    sw_sys = null;
                }

                sysDate = now;
                string fileNameWithoutExt = Path.Combine(SysLogPath, DateTime.Now.ToString("yyyy-MM-dd"));
                sw_sys = CreateStreamWriter(SysLogPath, fileNameWithoutExt, ".log");
            }
            else if (sw_sys == null)
            {
                // Reached after Dispose, or when an earlier open on the same day threw after sysDate
                // had been recorded, so the open is retried.
                sysDate = now;
                string fileNameWithoutExt = Path.Combine(SysLogPath, DateTime.Now.ToString("yyyy-MM-dd"));
                sw_sys = CreateStreamWriter(SysLogPath, fileNameWithoutExt, ".log");
            }

            return sw_sys;
        }

        /// <summary>
        /// When both folders are the same, the '-Error' suffix keeps the error file apart from that
        /// day's system file.
        /// </summary>
        static string GetErrorFileNameWithoutExt(DateTime date)
        {
            string fileNameWithoutExt = date.ToString("yyyy-MM-dd");
            if (ErrorLogPath == SysLogPath)
            {
                fileNameWithoutExt += "-Error";
            }

            return Path.Combine(ErrorLogPath, fileNameWithoutExt);
        }

        static StreamWriter GetErrorWriter()
        {
            if (!string.IsNullOrEmpty(ErrorLogPath))
            {
                Directory.CreateDirectory(ErrorLogPath);
            }

            var date = DateTime.Now.Date;

            if (errorDate == null || date != errorDate.Value)
            {
                if (sw_err != null)
                {
                    sw_err.Close();
                    sw_err = null;
                }

                errorDate = date;
                string fileNameWithoutExt = GetErrorFileNameWithoutExt(date);
                sw_err = CreateStreamWriter(SysLogPath, fileNameWithoutExt, ".log");
            }
            else if (sw_err == null)
            {
                errorDate = date;
                string fileNameWithoutExt = GetErrorFileNameWithoutExt(date);
                sw_err = CreateStreamWriter(SysLogPath, fileNameWithoutExt, ".log");
            }

            return sw_err;
        }

        public static void WriteSysLog(string text)
        {
            DoWriteSysLog(text);
        }

        static SemaphoreLocker syslocker = new SemaphoreLocker();
        /// <summary>
        /// Lines look like 'MM-dd HH:mm:ss fff', a tab, then the text. The console echo needs both
        /// the argument and WriteToConsole to be true. DisableLog skips only the file write, so the
        /// echo still happens.
        /// </summary>
        public static void DoWriteSysLog(string text, bool writeToConsole = true)
        {
            string msg = string.Format("{0}\t{1}", DateTime.Now.ToString("MM-dd HH:mm:ss fff"), text);
            if (writeToConsole && WriteToConsole)
            {
                Console.WriteLine(msg);
            }

            if (DisableLog)
            {
                return;
            }

            // Opening and writing under the semaphore stops concurrent callers from reopening the
            // writer twice or interleaving lines. Exceptions are swallowed, so a failed write is
            // lost without reaching the caller.
            syslocker.Lock(() =>
            {
                try
                {
                    StreamWriter sw = GetSysWriter();

                    sw.WriteLine(msg);
                    sw.Flush();
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Echoes now, then passes false so the task does not echo again. The file line gets its
        /// own timestamp when the task runs, which can be later than the echoed one.
        /// </summary>
        public async static Task WriteSysLogAsync(string text)
        {
            string msg = string.Format("{0}\t{1}", DateTime.Now.ToString("MM-dd HH:mm:ss fff"), text);
            if (WriteToConsole)
            {
                Console.WriteLine(msg);
            }

            if (DisableLog)
            {
                return;
            }

            await Task.Factory.StartNew(() =>
            {
                DoWriteSysLog(text, false);
            });
        }

        public static void WriteErrorLog(string format, params string[] args)
        {
            // A format string that does not fit args makes string.Format throw before anything is
            // logged.
            WriteErrorLog(string.Format(format, args));
        }

        public static void WriteErrorLog(string text)
        {
            DoWriteErrorLog(text);
        }

        static SemaphoreLocker errlocker = new SemaphoreLocker();
        /// <summary>
        /// Follows the same steps as DoWriteSysLog but writes to the error file under its own
        /// semaphore, so error writes and system writes do not wait on each other.
        /// </summary>
        static void DoWriteErrorLog(string text, bool writeToConsole = true)
        {
            string msg = string.Format("{0}\t{1}", DateTime.Now.ToString("MM-dd HH:mm:ss fff"), text);
            if (writeToConsole && WriteToConsole)
            {
                Console.WriteLine(msg);
            }

            if (DisableLog)
            {
                return;
            }

            errlocker.Lock(() =>
            {
                try
                {
                    StreamWriter sw = GetErrorWriter();
                    sw.WriteLine(msg);
                    sw.Flush();
                }
                catch (Exception)
                {
                }
            });
        }

        public async static Task WriteErrorLogAsync(string text)
        {
            string msg = string.Format("{0}\t{1}", DateTime.Now.ToString("MM-dd HH:mm:ss fff"), text);
            if (WriteToConsole)
            {
                Console.WriteLine(msg);
            }
            if (DisableLog)
            {
                return;
            }

            await Task.Factory.StartNew(() =>
            {
                DoWriteErrorLog(text, false);
            });
        }
    }

    /// <summary>
    /// Holds a one-slot SemaphoreSlim around the worker and releases it in finally even if the
    /// worker throws. It is not re-entrant: calling Lock on the same instance from inside the
    /// worker blocks forever.
    /// </summary>
    public class SemaphoreLocker
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public void Lock(Action worker)
        {
            _semaphore.Wait();
            try
            {
                worker();
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
