using System;
using Ixdenex.MiddleWare.Service.OtherUtility;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The collection of the tills' logs through the REST service (ObmeNiaService.StartPosLogTask,
    /// PushPosLog, OpenState): it hands on to
    /// PosLoggerService, which keeps the tasks (a till's log of one day), publishes
    /// those still waiting as JSON for the tills and stores each pushed log under PosLog\.
    /// </summary>
    public class PosLogManager
    {
        private static readonly PosLogManager instance = new PosLogManager();

        public static PosLogManager Instance
        {
            get { return instance; }
        }

        /// <summary>The log tasks still waiting for their till, as PosLoggerService publishes them ("" when none).</summary>
        public string State
        {
            get { return PosLoggerService.Instance.GetTaskJson(); }
        }

        public void StartTask(string branchNo, string posno, DateTime date)
        {
            PosLoggerService.Instance.StartPosLogTask(branchNo, posno, date);
        }

        public void PushLog(int logType, string branchNo, string posno, DateTime date, string log)
        {
            PosLoggerService.Instance.PushPosLog(logType, branchNo, posno, date, log);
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
