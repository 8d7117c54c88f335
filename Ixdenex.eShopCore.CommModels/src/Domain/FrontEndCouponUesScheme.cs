using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 使用方案
    /// </summary>
    public class FrontEndCouponUesScheme
    {
        /// <summary>
        /// 优惠券使用数量
        /// </summary>
        public int CouponCanUesQuantity { get; set; } = 1;
        /// <summary>
        /// 是否自动使用优惠券
        /// </summary>
        public bool AutoUesCoupon { get; set; }
    }

    /// <summary>
    /// 优惠券
    /// </summary>
    public class CouponUseInfo
    {
        /// <summary>
        /// 优惠券码
        /// </summary>
        public string CouponId { get; set; } = string.Empty;
        /// <summary>
        /// 会员卡码
        /// </summary>
        public string VipNo { get; set; } = string.Empty;
        /// <summary>
        /// 卡券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
        /// <summary>
        /// 0：未领取待分享
        /// 1：未领取不可分享
        /// 2：未领取仅分享可领
        /// 3：已领取但尚未到开始时间
        /// 4：已领取待使用
        /// 5：已领取已失效
        /// 6：已领取已使用
        /// 7：未领取不能分享他人可领
        /// </summary>
        public CouponStatuType StatuType { get; set; }
        /// <summary>
        /// 使用限制类型
        /// </summary>
        public CouponUseLimitType CouponUseLimitType { get; set; }
        /// <summary>
        /// 预约券描述
        /// </summary>
        public string CouponDescribe { get; set; }
        /// <summary>
        /// 有效期-开始日期
        /// </summary>
        public System.DateTime BeginDate { get; set; }
        /// <summary>
        /// 有效期-开始日期-时间限制
        /// </summary>
        public string LimitBeginTime { get; set; }
        /// <summary>
        /// 有效期-结束日期
        /// </summary>
        public System.DateTime EndDate { get; set; }
        /// <summary>
        /// 有效期-结束日期-时间限制
        /// </summary>
        public string LimitEndTime { get; set; }
        /// <summary>
        /// 优惠券使用场景
        /// </summary>
        public CouponScaneType ScaneType { get; set; }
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
        /// 优惠券限制金额
        /// </summary>
        public decimal LimitPayAmount { get; set; }
        /// <summary>
        /// 周一到周日，使用优惠券时间限制
        /// </summary>
        public string LimitWeek { get; set; }
        /// <summary>
        /// 不在特价商品时间段不能使用该券
        /// </summary>
        public bool LimitSpecpxPriceFlag { get; set; }
        /// <summary>
        /// 会员价格，排除会员价格商品
        /// </summary>
        public bool LimitVipPriceFlag { get; set; }
        /// <summary>
        /// 优惠券限制价格
        /// </summary>
        public decimal LimitSalePrice { get; set; }
        /// <summary>
        /// 优惠券限制描述
        /// </summary>
        public string LimitType { get; set; }
        /// <summary>
        /// 优惠券是否有限制使用
        /// </summary>
        public bool LimitFlag { get { return LimitSpecpxPriceFlag || LimitVipPriceFlag || !string.IsNullOrEmpty(LimitType); } }
        /// <summary>
        /// 优惠券详细限制
        /// </summary>
        public List<FrontEndCouponLimitInfo> LimitDetails { get; set; }
    }

    /// <summary>
    /// 用户优惠券使用信息
    /// </summary>
    public class FrontEndUserCouponUseInfo : CouponUseInfo
    {
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string CouponNo { get; set; }
    }

    /// <summary>
    /// 优惠券限制信息
    /// </summary>
    public class FrontEndCouponLimitInfo
    {
        /// <summary>
        /// 优惠券码
        /// </summary>
        public string CouponId { get; set; } = string.Empty;
        /// <summary>
        /// 限制类型
        /// </summary>
        public string LimitType { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; } = string.Empty;
        /// <summary>
        /// 限制扩展
        /// </summary>
        public string LimitExtend { get; set; }
    }

    /// <summary>
    /// 优惠券使用地图
    /// </summary>
    public class FrontEndCouponUseMate
    {
        /// <summary>
        /// 优惠券使用信息
        /// </summary>
        public CouponUseInfo CouponUse { get; set; }
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public List<string> CouponNos { get; set; }
        /// <summary>
        /// 当前有效抵扣金额
        /// </summary>
        public decimal CurrentOffsetAmount { get; set; }
        /// <summary>
        /// 优惠券限制使用数量
        /// </summary>
        public int LimitUseQuantity { get; set; }
    }
}
