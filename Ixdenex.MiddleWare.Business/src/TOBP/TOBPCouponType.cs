namespace Ixdenex.MiddleWare.Business.TOBP
{
    /// <summary>
    /// TOBP优惠券供应商
    /// </summary>
    public enum TOBPCouponType
    {
        /// <summary>
        /// 抖音
        /// </summary>
        Douyin,
        /// <summary>
        /// 快手
        /// </summary>
        Kuaishou,
        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay,

        // The name the window's Alipay coupon tab uses.
        AlipayCoupon = Alipay
    }
}
