using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// The plain form of ServerDataCache handed between the pay service's parts: the same server
    /// dictionary and plan list, with their versions.
    /// </summary>
    public class SimpleDataCache
    {
        public Dictionary<int, PayServer> Servers { get; set; }

        public List<MaintaincePlan> Plans { get; set; }

        public int ServerVer { get; set; }

        public int PlanVer { get; set; }
    }
}
