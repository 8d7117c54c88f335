using System;

namespace Tiger.NewHandler.Handler
{
    /// <summary>
    /// The framework's coupon (DZQ, 得物券) calculations on the store database: reckon, redeem and
    /// create. Their bodies (the store's own stored procedures) are not part of this source and
    /// their callers do not show them: each fails with NotSupportedException naming itself, which
    /// the middleware's callers catch and answer as a failed result.
    /// </summary>
    public static class DZQHandler
    {
        public static bool DZQGetdzqCalc(string branchNo, string vipNo, string itemStr, ref string msg, ref string retValue)
        {
            throw new NotSupportedException("DZQHandler.DZQGetdzqCalc");
        }

        public static bool DZQUsedzqCalc(string branchNo, string flowNo, string dzqNo, ref string msg)
        {
            throw new NotSupportedException("DZQHandler.DZQUsedzqCalc");
        }

        public static bool DZQCreateCalc(string branchNo, string payString, string saleString, string vipNo, ref string msg, ref string retValue)
        {
            throw new NotSupportedException("DZQHandler.DZQCreateCalc");
        }
    }
}
