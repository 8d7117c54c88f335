/*
 * Orders maintenance plans by ascending start_time. Plans with equal start times compare as 0, so
 * this comparer leaves their relative order unfixed.
 */
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business.CloudPay;

namespace Ixdenex.MiddleWare.Business.PcPos
{
    public class PlanCompare : IComparer<MaintaincePlan>
    {
        public int Compare(MaintaincePlan x, MaintaincePlan y)
        {
            if (x.start_time == y.start_time)
                return 0;
            else if (x.start_time < y.start_time)
                return -1;
            return 1;
        }
    }
}
