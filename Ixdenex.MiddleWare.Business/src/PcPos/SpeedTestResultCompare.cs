/*
 * Ranks speed test results by fewer errTimes first, then by lower avgSpeed.
 */
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business.CloudPay;

namespace Ixdenex.MiddleWare.Business.PcPos
{ 
    public class SpeedTestResultCompare : IComparer<SpeedTestResult>
    {
        #region IComparer<SpeedTestResult> 成员

        public int Compare(SpeedTestResult x, SpeedTestResult y)
        {
            int result;
            // The difference gives the sign for ascending order: errTimes 2 against 5 yields -3,
            // so x sorts first.
            result = x.errTimes - y.errTimes;
            if (result == 0)
            {
                result = x.avgSpeed - y.avgSpeed;
            }
            return result;
        }

        #endregion
    }

}
