using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Request from the shop front end for the top-up schemes a member card type can use in a shop.
    /// </summary>
    public class FrontEndStoredRechargeSchemeRequest
    {
        /// <summary>
        /// 租户名称
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 租户编号
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 门店号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 会员卡类型
        /// </summary>
        public string VipType { get; set; } = string.Empty;
    }

    /// <summary>
    /// Scheme as shown on the front end; Details, Describes and SystemSchemeNo may be null when
    /// unset.
    /// </summary>
    public class FrontEndStoredRechargeScheme
    {
        /// <summary>
        /// 方案编号
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 方案明细列表
        /// </summary>
        public List<FrontEndStoredRechargeSchemeDetail> Details { get; set; }

        /// <summary>
        /// 描述对象
        /// </summary>
        public Dictionary<string, object> Describes { get; set; }

        /// <summary>
        /// 系统储值方案编号
        /// </summary>
        public string SystemSchemeNo { get; set; }
    }

    /// <summary>
    /// One top-up tier as shown to the customer, with the paid amount, recorded amount, bonus
    /// amount and bonus points.
    /// </summary>
    public class FrontEndStoredRechargeSchemeDetail
    {
        /// <summary>
        /// 明细编号
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 用户储值金额
        /// </summary>
        public decimal RechargeAmount { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal RecordedAmount { get; set; }

        /// <summary>
        /// 会员赠送金额
        /// </summary>
        public decimal GiveAmount { get; set; }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal GiveIntegral { get; set; }
    }

    /// <summary>
    /// A coupon granted by a tier, matched to it through DetailId.
    /// </summary>
    public class FrontEndStoredRechargeSchemeCouponDetail
    {
        /// <summary>
        /// 明细编号
        /// </summary>
        public string DetailId { get; set; } = string.Empty;

        /// <summary>
        /// 赠送数量
        /// </summary>
        public Int32 Quantity { get; set; }

        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }

        /// <summary>
        /// 优惠券面值
        /// </summary>
        public decimal CouponValue { get; set; }

        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
    }
}
