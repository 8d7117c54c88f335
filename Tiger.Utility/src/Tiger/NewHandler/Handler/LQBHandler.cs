using System;

namespace Tiger.NewHandler.Handler
{
    /// <summary>
    /// The framework's prepaid-card (LQB) and vip-points payments on the store database. Their
    /// bodies (the store's own stored procedures) are not part of this source and their callers do
    /// not show them: each fails with NotSupportedException naming itself, which the middleware's
    /// callers catch and answer as a failed payment.
    /// </summary>
    public static class LQBHandler
    {
        public static bool PayOrTopUP(string branchNo, string terminalNo, string transNo, string password, string cardId, string remark, decimal amount, ref string msg)
        {
            throw new NotSupportedException("LQBHandler.PayOrTopUP");
        }

        public static bool ModifyPayPassWord(string branchNo, string terminalNo, string cardId, string oldPwd, string newPwd, ref string msg)
        {
            throw new NotSupportedException("LQBHandler.ModifyPayPassWord");
        }

        public static bool VipInfoIntegralPay(string cardID, string voucherNo, string branchNo, string posID, decimal payInt, decimal payAmount, string operID, ref string errMsg)
        {
            throw new NotSupportedException("LQBHandler.VipInfoIntegralPay");
        }

        public static bool VipAccountInfoIntegralPay(string accountID, string cardID, DateTime payDate, string voucherNo, string branchNo, string posID, decimal payInt, decimal payAmount, string operID, ref string errMsg)
        {
            throw new NotSupportedException("LQBHandler.VipAccountInfoIntegralPay");
        }
    }
}
