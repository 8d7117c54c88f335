/*
 * Tracks log-collection requests for each branch, POS and day, and stores uploaded log text on
 * disk in a PosLog folder under the application base directory. A caller opens a request with
 * StartPosLogTask. Each push then writes posLog.log or TigerUsbPrinter.txt into
 * PosLog/branch_pos/yyyyMMdd and ORs a received flag into the task's status. Once both flags are
 * set, the task is Completed and drops out of the JSON that GetTaskJson returns. A background
 * thread started by the constructor first prunes day folders older than ten days, then every two
 * seconds removes tasks past their removal time and rebuilds that JSON.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class PosLoggerService
    {
        /// <summary>
        /// The values are 0, 1, 2 and 3, so PosLogGot | DllLogGot equals Completed;
        /// UpdateTaskStatus relies on this by OR-ing flags instead of assigning a status.
        /// </summary>
        public enum PoslogStatus
        {
            /// <summary>
            /// 等待推送
            /// </summary>
            WaitPush,
            PosLogGot,
            DllLogGot,
            /// <summary>
            /// 推送完成
            /// </summary>
            Completed,
        }
        private class PosLogTask
        {
            public string BranchNo { get; set; }
            public string PosNo { get; set; }
            public DateTime LogDate { get; set; }
            public PoslogStatus Status { get; set; }
            public DateTime StartTime { get; set; }
            /// <summary>
            /// Deadline after which CleanupLoop removes the task: two minutes after start, reset to
            /// 30 seconds from completion once both logs arrive.
            /// </summary>
            public DateTime? RemoveTime { get; set; }
        }
        /// <summary>
        /// Field names become the JSON property names, and the dates are preformatted as text
        /// before serialization.
        /// </summary>
        private class PublishTask
        {
            public string branchNo;
            public string posNo;
            public string logDate;
            public string startTime;
        }

        private static PosLoggerService instance;
        /// <summary>
        /// Shared instance built by the static constructor; every construction starts its own
        /// cleanup thread.
        /// </summary>
        public static PosLoggerService Instance => instance;

        /// <summary>
        /// Keyed "branch:pos:yyyy-MM-dd", so all requests for one POS on one day share a single
        /// entry whatever their time of day.
        /// </summary>
        private ConcurrentDictionary<string, PosLogTask> taskDic;

        private string PosLogDirectory;

        private object jsonLocker;
        /// <summary>
        /// Cached JSON of unfinished tasks, or an empty string when there are none; it is replaced
        /// whole under jsonLocker and read without the lock.
        /// </summary>
        private string taskJson;

        static PosLoggerService()
        {
            instance = new PosLoggerService();
        }
        public PosLoggerService()
        {
            taskJson = "";
            jsonLocker = new object();
            PosLogDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PosLog");
            taskDic = new ConcurrentDictionary<string, PosLogTask>();

            // Marked background so this endless loop does not keep the process alive.
            new System.Threading.Thread(CleanupLoop) { IsBackground = true }.Start();
        }

        #region 网络流打印机PosLog相关
        /// <summary>
        /// 清理十日前的文件夹
        /// </summary>
        private void RemoveOldFiles()
        {
            string[] list;
            if (Directory.Exists(PosLogDirectory))
            {
                list = Directory.GetDirectories(PosLogDirectory);
            }
            else
            {
                return;
            }
            for(int i = 0; i < list.Length; i++)
            {
                // Expects the layout PosLog/branch_pos/yyyyMMdd; a folder name that does not parse
                // exactly as yyyyMMdd is left untouched.
                var branchList = Directory.GetDirectories(list[i]);
                for(int j = 0; j < branchList.Length; j++)
                {
                    var name = Path.GetFileName(branchList[j]);
                    if (DateTime.TryParseExact(name, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
                    {
                        // The parsed date is midnight, so the folder for day D is deleted once the
                        // clock passes midnight starting day D+10.
                        if (DateTime.Now > date.AddDays(10))
                        {
                            try
                            {
                                // A failed delete is ignored; this method runs only once per
                                // cleanup thread, so the folder stays until the next start.
                                Directory.Delete(branchList[j], true);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }
        private void EnsureDirectory(string directoryName)
        {
            string path = null;

            // The break makes the body run at most once; the recursion creates missing ancestors
            // first, so the deepest folder is created last.
            while (!Directory.Exists(directoryName))
            {
                path = Path.GetDirectoryName(directoryName);
                EnsureDirectory(path);
                break;
            }
            // path is non-null only when this directory was missing at entry.
            if (path != null)
            {
                try
                {
                    Directory.CreateDirectory(directoryName);
                }
                catch
                {
                }
            }
        }
        private string GetKey(string branchNo, string posno, DateTime date)
        {
            // Only the date part goes into the key, so 09:00 and 17:30 on the same day map to the
            // same task.
            return string.Format("{0}:{1}:{2}", branchNo, posno, date.ToString("yyyy-MM-dd"));
        }
        private string GetPosDirectoryName(string branchNo, string posno)
        {
            return string.Format("{0}_{1}", branchNo, posno);
        }
        private bool IsInPosLogDirectory(string path)
        {
            // The trailing separator stops a sibling such as PosLog2 from passing the prefix test;
            // the comparison ignores case.
            var root = Path.GetFullPath(PosLogDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments, so a branch or POS value such as "..\x" yields a
            // path outside the root and is refused.
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        private void GenerateTaskJson()
        {
            lock (jsonLocker)
            {
                List<PublishTask> publishs = null;
                // Works on a snapshot; completed tasks leave the JSON at once, though they stay in
                // the dictionary until RemoveTime.
                var readObjectList = taskDic.Values.ToArray().Where(w => w.Status != PoslogStatus.Completed);
                foreach (var obj in readObjectList)
                {
                    if (publishs == null)
                    {
                        publishs = new List<PublishTask>();
                    }
                    publishs.Add(new PublishTask
                    {
                        branchNo = obj.BranchNo,
                        posNo = obj.PosNo,
                        logDate = obj.LogDate.ToString("yyyyMMdd"),
                        startTime = obj.StartTime.ToString("yyyy-MM-dd HH:mm:ss")
                    });
                }
                // With no unfinished tasks the result is an empty string, not "[]".
                var json = publishs != null ? JsonConvert.SerializeObject(publishs) : "";
                if(json != taskJson)
                {
                    taskJson = json;
                }
            }
        }
        private void UpdateTaskStatus(string branchNo, string posno, DateTime date, PoslogStatus status)
        {
            var key = GetKey(branchNo, posno, date);
            // A push with no matching started task still writes its file but changes no status.
            if (taskDic.TryGetValue(key, out var obj))
            {
                // Example: PosLogGot (1) followed by DllLogGot (2) gives 3, which is Completed;
                // repeating the same push leaves the status at 1.
                obj.Status |= status;
                if (obj.Status == PoslogStatus.Completed)
                {
                    obj.RemoveTime = DateTime.Now.AddSeconds(30);
                }
                GenerateTaskJson();
            }
        }
        public string GetTaskJson()
        {
            return taskJson;
        }
        public void StartPosLogTask(string branchNo, string posno, DateTime date)
        {
            var key = GetKey(branchNo, posno, date);
            // A repeated start for an existing key is ignored and does not refresh its times.
            if (!taskDic.ContainsKey(key))
            {
                taskDic.TryAdd(key, new PosLogTask
                {
                    BranchNo = branchNo,
                    PosNo = posno,
                    LogDate = date,
                    RemoveTime = DateTime.Now.AddMinutes(2),
                    StartTime = DateTime.Now,
                    Status = PoslogStatus.WaitPush,
                });
                GenerateTaskJson();
            }
        }
        public void PushPosLog(int logType, string branchNo, string posno, DateTime date, string content)
        {
            // Type 0 writes posLog.log; any other value writes TigerUsbPrinter.txt.
            switch (logType)
            {
                case 0:
                    //pb
                    PushPbPosLog(branchNo, posno, date, content);
                    break;
                default:
                    //tiger
                    PushTigerUsbPrinterPayLog(branchNo, posno, date, content);
                    break;
            }
        }
        private void PushPbPosLog(string branchNo, string posno, DateTime date, string content)
        {

            var folder = GetPosDirectoryName(branchNo, posno);
            var directory = Path.Combine(PosLogDirectory, folder, date.ToString("yyyyMMdd"));
            // A path outside the root skips both the write and the status update.
            if (!IsInPosLogDirectory(directory))
            {
                return;
            }
            EnsureDirectory(directory);

            var fileName = Path.Combine(directory, "posLog.log");
            try
            {
                // Each push overwrites the whole file for that POS and day.
                File.WriteAllText(fileName, content, Encoding.UTF8);
            }
            catch
            {
            }
            finally
            {
                // Runs even when the write failed, so a failed write still counts as PosLogGot.
                UpdateTaskStatus(branchNo, posno, date, PoslogStatus.PosLogGot);
            }
        }
        private void PushTigerUsbPrinterPayLog(string branchNo, string posno, DateTime date, string content)
        {
            var folder = GetPosDirectoryName(branchNo, posno);
            var directory = Path.Combine(PosLogDirectory, folder, date.ToString("yyyyMMdd"));
            if (!IsInPosLogDirectory(directory))
            {
                return;
            }
            EnsureDirectory(directory);
            var fileName = Path.Combine(directory, "TigerUsbPrinter.txt");
            try
            {
                File.WriteAllText(fileName, content, Encoding.UTF8);
            }
            catch
            {
            }
            finally
            {
                // As with the other log, a failed write still sets DllLogGot.
                UpdateTaskStatus(branchNo, posno, date, PoslogStatus.DllLogGot);
            }
        }
        private void CleanupLoop()
        {
            // Pruning runs once when the thread starts; its errors are swallowed so the expiry
            // loop still begins.
            try
            {
                RemoveOldFiles();
            }
            catch
            {
            }
            while (true)
            {
                var list = taskDic.Values.ToArray();
                for (int i = 0; i < list.Length; i++)
                {
                    var obj = list[i];
                    bool expired;
                    if (obj.RemoveTime.HasValue)
                    {
                        expired = DateTime.Now >= obj.RemoveTime.Value;
                    }
                    else
                    {
                        // Fallback for a task with no RemoveTime: it expires eight minutes after
                        // StartTime.
                        expired = DateTime.Now >= obj.StartTime.AddMinutes(8);
                    }
                    if (expired)
                    {
                        PosLogTask removed;
                        // The key is rebuilt from the stored fields, which yields the key the task
                        // was added under because LogDate keeps the same day.
                        taskDic.TryRemove(GetKey(obj.BranchNo, obj.PosNo, obj.LogDate), out removed);
                        // Rebuilding matters for unfinished tasks that expired, since completed
                        // ones are already absent from the JSON.
                        GenerateTaskJson();
                    }
                }
                // With a two-second poll, removal can lag a deadline by about two seconds.
                Thread.Sleep(2000);
            }
        }
        #endregion
    }
}
