namespace Ixdenex.MiddleWare.UI.Action.KuaishouCoupon
{
    /// <summary>
    /// Texts of the Kuaishou coupon function's close prompt (as the Douyin coupon function asks).
    /// </summary>
    internal static class KuaishouCouponMessage
    {
        public const string AskMsg = "提示";

        public static string CreateNOMsg()
        {
            return "快手团购券关闭后，已配置的快手团购券信息将被清空，现在关闭快手团购券吗?";
        }
    }
}
