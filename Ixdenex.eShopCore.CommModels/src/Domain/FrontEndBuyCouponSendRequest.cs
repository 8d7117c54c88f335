namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 前端购买优惠券赠送请求
    /// </summary>
    public class FrontEndBuyCouponSendRequest
    {
        /// <summary>
        /// 优惠券购买方案详情ID
        /// </summary>
        public string DetailId { get; set; }

        /// <summary>
        /// 优惠券方案码
        /// </summary>
        public string SchemeNo { get; set; }

        /// <summary>
        /// 租户标识符
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 有效卷租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 门店码
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>
        /// 会员卡id
        /// </summary>
        public string VipCardId { get; set; } = string.Empty;

        /// <summary>
        /// 优惠券方案详情信息
        /// </summary>
        public FrontEndCheckCouponBuySchemeDetailResponse CouponBuySchemeDetail { get; set; }
    }
}
