namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 按条件发送优惠券。
    /// </summary>
    public class SendCouponBatchCondRequest
    {
        /// <summary>
        /// Kept apart from TenantKey; the two carry separate values and either may be null.
        /// </summary>
        public string ValidTenantKey { get; set; }

        /// <summary>
        /// 租户Key,TAG
        /// </summary>
        public string TenantKey { get; set; }

        /// <summary>
        /// 优惠券发送方案。
        /// </summary>
        public AutoGiveCoupon AutoGiveCoupon { get; set; }

        /// <summary>
        /// 限制的用户ID
        /// </summary>
        public string VipNo { get; set; }

        /// <summary>
        /// 限制的会员类型
        /// </summary>
        public string[] VipType { get; set; }

        /// <summary>
        /// 限制的门店编码集合
        /// </summary>
        public string[] ShopNo { get; set; }
    }
}
