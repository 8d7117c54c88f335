using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案条件
    /// </summary>
    public class CouponBuySchemeConditionParameter: ConditionParameterBase
    {
        /// <summary>
        /// 租户
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 方案名称
        /// </summary>
        public string SchemeName { get; set; }
        /// <summary>
        /// 优惠券购买方案类型
        /// </summary>
        public ShareSchemeType? SchemeType { get; set; }
        /// <summary>
        /// 当前状态
        /// </summary>
        public StateType? StateType { get; set; }
    }

    /// <summary>
    /// 优惠券方案状态
    /// </summary>
    public class CouponBuySchemeStatus
    {
        /// <summary>
        /// 状态
        /// </summary>
        public StateType StateType { get; set; }
    }
}
