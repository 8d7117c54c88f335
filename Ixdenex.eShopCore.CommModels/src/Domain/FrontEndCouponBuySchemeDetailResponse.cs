using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 前段优惠券购买方案详情响应
    /// </summary>
    public class FrontEndCouponBuySchemeDetailResponse
    {
        /// <summary>
        /// 优惠券方案详情ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 优惠券方案码
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 优惠券购买方案详情标题
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// 优惠券购买方案详情抵扣积分
        /// </summary>
        public decimal PayIntegral { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayMoney { get; set; }
        /// <summary>
        /// 购买人限购次数
        /// </summary>
        public int LimitTimes { get; set; }
        /// <summary>
        /// 活动日期描述
        /// </summary>
        public string CampaignDateDesc { get; set; }
        /// <summary>
        /// 购买可获得优惠券
        /// </summary>
        public List<FrontEndCouponBuySchemeCouponInfoDetail> Coupons { get; set; }
    }
}
