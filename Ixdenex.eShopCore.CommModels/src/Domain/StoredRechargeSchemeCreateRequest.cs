/*
 * Request shapes for saving a recharge scheme together with its detail rows and their coupon
 * lists.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class StoredRechargeSchemeRequest : StoredRechargeScheme
    {
        /// <summary>
        /// Starts as an empty list, so callers can add rows without a null check.
        /// </summary>
        public List<StoredRechargeSchemeDetailRequest> Details { get; set; } = new List<StoredRechargeSchemeDetailRequest>();
    }

    /// <summary>
    /// Coupons has no initializer and stays null unless it is set.
    /// </summary>
    public class StoredRechargeSchemeDetailRequest : StoredRechargeSchemeDetail
    {
        /// <summary>
        /// 优惠券对象
        /// </summary>
        public List<StoredRechargeSchemeCouponDetailResponse> Coupons { get; set; }
    }
}
