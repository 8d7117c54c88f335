using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Paged coupon search. Each nullable filter left null is not applied.
    /// </summary>
    public class SelectCouponRequest : ConditionParameterBase
    {
        /// <summary>
        /// 优惠券Id
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType? CouponType { get; set; }
        /// <summary>
        /// 优惠券使用场景
        /// </summary>
        public CouponUseScene? CouponUseScene { get; set; }
        /// <summary>
        /// 优惠券使用限制
        /// </summary>
        public CouponUseLimit? CouponUseLimit { get; set; }
    }

    /// <summary>
    /// Coupon row in a search result. The type is always set here, while scene and limit may be
    /// null.
    /// </summary>
    public class SelectCouponResponse
    {
        /// <summary>
        /// 优惠券Id
        /// </summary>
        public string CouponId { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 使用场景
        /// </summary>
        public CouponUseScene? CouponUseScene { get; set; }
        /// <summary>
        /// 优惠券使用限制
        /// </summary>
        public CouponUseLimit? CouponUseLimit { get; set; }
        /// <summary>
        /// 优惠券面值
        /// </summary>
        public decimal CouponValue { get; set; }
    }
}
