using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案优惠券详细-优惠券详细
    /// </summary>
    public class FrontEndCouponBuySchemeCouponDetail
    {
        /// <summary>
        /// 优惠券方案码
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 优惠券购买方案详情ID
        /// </summary>
        public string DetailId { get; set; }
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity { get; set; }
    }

    /// <summary>
    /// 优惠券购买方案优惠券详细优惠券信息
    /// </summary>
    public class FrontEndCouponBuySchemeCouponInfoDetail: FrontEndCouponBuySchemeCouponDetail
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 优惠卷面额
        /// </summary>
        public decimal CouponValue { get; set; }
        /// <summary>
        /// 优惠符最大抵扣金额
        /// </summary>
        public decimal MaxOffsetAmount { get; set; }
        /// <summary>
        /// 线上商品货号
        /// </summary>
        public string OnlineItemNo { get; set; }
        /// <summary>
        /// 商品图片路径
        /// </summary>
        public string ItemPictureUrl { get; set; }
        /// <summary>
        /// 优惠券使用条件
        /// </summary>
        public System.Collections.Generic.List<string> CouponUsableCondition { get; set; }
        /// <summary>
        /// 优惠券使用时间
        /// </summary>
        public System.Collections.Generic.List<string> CouponUsableTime { get; set; }
    }
}
