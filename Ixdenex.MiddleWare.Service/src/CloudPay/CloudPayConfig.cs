using System;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    /// <summary>
    /// The cloud-pay state that CloudPayService keeps as JSON: the chosen server, the distributed
    /// server and the time of the last local data sync.
    /// </summary>
    public class CloudPayConfig
    {
        public int CurrentServerId { get; set; }
        public int DistributedServerId { get; set; }
        public DateTime LocalDataSyncTime { get; set; }
    }
}
