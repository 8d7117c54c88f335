using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The collection of the tills' logs through the REST service (ObmeNiaService.StartPosLogTask,
    /// PushPosLog, OpenState); missing from the first commit, written from those callers: a task
    /// asks one till for its log of one day; the till pushes the log, which is kept under
    /// Log\PosLog\{branch}_{pos}_{yyyyMMdd}_{type}.log and ends the task.
    /// </summary>
    public class PosLogManager
    {
        private static readonly PosLogManager instance = new PosLogManager();
        private readonly ConcurrentDictionary<string, DateTime> tasks = new ConcurrentDictionary<string, DateTime>();
        private readonly object sync = new object();

        public static PosLogManager Instance
        {
            get { return instance; }
        }

        /// <summary>The number of log tasks still waiting for their till.</summary>
        public int State
        {
            get { return tasks.Count; }
        }

        public string LogDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "PosLog");

        private static string Key(string branchNo, string posno)
        {
            return branchNo + "_" + posno;
        }

        public void StartTask(string branchNo, string posno, DateTime date)
        {
            tasks[Key(branchNo, posno)] = date.Date;
        }

        /// <summary>Whether a log of that day was asked of the till and not pushed yet.</summary>
        public bool HasTask(string branchNo, string posno, DateTime date)
        {
            DateTime asked;
            return tasks.TryGetValue(Key(branchNo, posno), out asked) && asked == date.Date;
        }

        public void PushLog(int logType, string branchNo, string posno, DateTime date, string log)
        {
            string file = Path.Combine(LogDirectory, string.Format("{0}_{1}_{2:yyyyMMdd}_{3}.log", branchNo, posno, date, logType));
            lock (sync)
            {
                Directory.CreateDirectory(LogDirectory);
                File.AppendAllText(file, log ?? "", Encoding.UTF8);
            }
            DateTime asked;
            if (tasks.TryGetValue(Key(branchNo, posno), out asked) && asked == date.Date)
                tasks.TryRemove(Key(branchNo, posno), out asked);
        }
    }

    /// <summary>
    /// The REST request ForceRunDomainService runs the domain-address service again with the modes
    /// asked for (see DomainAddressService).
    /// </summary>
    public class DomainServiceManager
    {
        private static readonly DomainServiceManager instance = new DomainServiceManager();

        public static DomainServiceManager Instance
        {
            get { return instance; }
        }

        public void ForceRun(string[] domainsTypes)
        {
            DomainAddressService.Instance.Run(domainsTypes);
        }
    }
}
