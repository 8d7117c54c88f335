/*
 * Request, response and filter shapes for share-reward schemes. The request adds detail and item
 * lists to the base scheme, and each detail carries its own coupons. Responses add creator and
 * modifier names, or coupon details with coupon names. Two condition parameter classes add a
 * tenant and different filters to the shared conditions: one filters by scheme name and recharge
 * type, the other by name, scene, display type and state.
 */
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Details and Items start as empty lists, so callers can add to them without a null check,
    /// while Coupons in each detail starts null.
    /// </summary>
    public class ShareRewardSchemeRequest : ShareRewardScheme
    {
        /// <summary>
        /// 分享赠送方案详情
        /// </summary>
        public List<ShareRewardSchemeDetailRequest> Details { get; set; } = new List<ShareRewardSchemeDetailRequest>();
        /// <summary>
        /// 商品
        /// </summary>
        public List<ShareRewardSchemeItem> Items { get; set; } = new List<ShareRewardSchemeItem>();
    }

    public class ShareRewardSchemeDetailRequest : ShareRewardSchemeDetail
    {
        /// <summary>
        /// Uses the coupon response type, so each coupon in a request also carries a coupon name.
        /// </summary>
        public List<ShareRewardSchemeCouponDetailResponse> Coupons { get; set; }
    }
    public class ShareRewardSchemeResponse : ShareRewardScheme
    {
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierName { get; set; } = string.Empty;
    }

    public class ShareRewardSchemeDetailResponse : ShareRewardSchemeDetail
    {
        public List<ShareRewardSchemeCouponDetailResponse> CouponDetails { get; set; }
    }

    public class ShareRewardSchemeCouponDetailResponse : ShareRewardSchemeCouponDetail
    {
        public string CouponName { get; set; } = string.Empty;
    }


    public class ShareRewardSchemeeConditionParameter : ConditionParameterBase
    {
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 列表查询，分享赠送方案搜索
        /// </summary>
        public string SchemeName { get; set; }
        /// <summary>
        /// 列表查询，分享赠送方案充值方式
        /// </summary>
        public SchemeType? StoredRechargeType { get; set; }
    }

    public class ShareRewardSchemeConditionParameter : ConditionParameterBase
    {
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 分享赠送方案搜索
        /// </summary>
        public string SchemeName { get; set; }

        /// <summary>
        /// 列表查询，分享赠送场景
        /// </summary>
        public ScenesType? ScenesType { get; set; }
        /// <summary>
        /// 列表查询，分享赠送方案显示类型
        /// </summary>
        public ShareSchemeType? SchemeType { get; set; }
        /// <summary>
        /// 列表查询，分享方案启用状态
        /// </summary>
        public StateType? StateType { get; set; }
    }

    /// <summary>
    /// Holds only a non-nullable state value, so an omitted value reads as the enum's default.
    /// </summary>
    public class ShareRewardSchemeStatus
    {
        /// <summary>
        /// 交易赠送方案启用状态
        /// </summary>
        public StateType StateType { get; set; }
    }
}
