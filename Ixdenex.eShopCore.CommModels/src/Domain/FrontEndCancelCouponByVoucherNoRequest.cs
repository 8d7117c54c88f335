namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 前端回退优惠券抵扣请求
    /// </summary>
    public class FrontEndCancelCouponByVoucherNoRequest
    {
        /// <summary>
        /// 租户标识符
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 有效卷租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 抵扣凭证号
        /// </summary>
        public string VoucherNo { get; set; } = string.Empty;
    }
}
