using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案条件
    /// </summary>
    public class CouponBuySchemeeConditionParameter : ConditionParameterBase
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
        public Enums.ShareSchemeType? SchemeType { get; set; }
    }
}
