/*
 * Settings object grouping the database connection, the Ocs host, the Wx app credentials, the
 * server identity, Kestrel hosting and license-renew options; its nested objects stay null unless
 * assigned.
 */
using System.Collections.Generic;

namespace Ixdenex.ZenbeRia
{
    public class ZenbeRiaConfig
    {
        public string DbConnectionString { get; set; }
        public string OcsHost { get; set; }

        public string WxAppid { get; set; }
        public string WxSecret { get; set; }

        public string ServerId { get; set; }
        public string ServerUrl { get; set; }
        public KestrelHost KestrelSetting { get; set; }
        /// <summary>
        /// Unset numbers here default to zero, and BlockByBranch defaults to false.
        /// </summary>
        public LseRenewSettings LseRenewConfig { get; set; }
    }

    public class LseRenewSettings
    {
        public int MaxDailySumKeepDays { get; set; }
        public int LimitAmountPerTransaction { get; set; }
        public int MinTransCountPerBranchForRenew { get; set; }
        public bool BlockByBranch { get; set; }
        /// <summary> 收款分润比率 </summary>
        public decimal TigerPayProportion { get; set; }
    }

    public class KestrelHost
    {
        public bool UseKestrel { get; set; }
        /// <summary>
        /// Endpoints are looked up by a string name.
        /// </summary>
        public Dictionary<string, EndPoint> EndPoints { get; set; }
    }
}
