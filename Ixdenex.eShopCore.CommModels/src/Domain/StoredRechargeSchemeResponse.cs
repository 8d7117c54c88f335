/*
 * Response shapes for recharge schemes. They add creator and modifier names to the scheme, coupon
 * lists to each detail, and a display name to each coupon row.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class StoredRechargeSchemeResponse: StoredRechargeScheme
    {
        /// <summary>
        /// Both names default to empty strings, never null, when nothing assigns them.
        /// </summary>
        public string CreatorName { get; set; } = string.Empty;
        public string ModifierName { get; set; } = string.Empty;
    }

    public class StoredRechargeSchemeDetailResponse: StoredRechargeSchemeDetail
    {
        /// <summary>
        /// 优惠券对象
        /// </summary>
        public List<StoredRechargeSchemeCouponDetailResponse> CouponDetails { get; set; }
    }

    public class StoredRechargeSchemeCouponDetailResponse : StoredRechargeSchemeCouponDetail
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
    }
}
