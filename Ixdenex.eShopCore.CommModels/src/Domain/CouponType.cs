namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券限制商品
    /// </summary>
    public class CouponLimitItem
    {
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string CouponTypeNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;
    }

    /// <summary>
    /// 优惠券详细信息查询响应
    /// </summary>
    public class CouponTypeInfoQueryResponse
    {
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string CouponTypeNo { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponTypeName { get; set; } = string.Empty;
        /// <summary>
        /// 满减金额
        /// </summary>
        public decimal? CashAmt { get; set; }
        /// <summary>
        /// 折扣率
        /// </summary>
        public decimal? DsctRate { get; set; }
        /// <summary>
        /// 限制商品类型
        /// </summary>
        public string LimitItemType { get; set; }
        /// <summary>
        /// 限制商品编码
        /// </summary>
        public string[] LimitItemNos { get; set; }
    }

    /// <summary>
    /// 优惠券详细信息查询响应
    /// </summary>
    public class CouponTypeInfoResponse
    {
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string CouponTypeNo { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponTypeName { get; set; } = string.Empty;
    }
}
