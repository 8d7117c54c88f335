using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Coupon receive scheme with display names added. AvailableShopNo is computed and has no
    /// setter.
    /// </summary>
    public class ReceiveCouponResponse : ReceiveCoupon
    {
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierName { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 获取优惠券的门店
        /// </summary>
        public string AvailableShopNo
        {
            // Read-only and derived from ShopNo on the base type, so it cannot be set directly.
            get
            {
                // Both null and empty count as "no shop restriction".
                if (string.IsNullOrEmpty(ShopNo))
                {
                    // Display text for all shops. Callers must not treat it as a real shop number.
                    return "全部";
                }
                return ShopNo;
            }
        }
    }

    /// <summary>
    /// Asks which coupons can be received now, for a shop and card type.
    /// </summary>
    public class ReceiveCouponCurrentRequest
    {
        /// <summary>
        /// 校验遮盖字符穿
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 卡类型
        /// </summary>
        public string CardType { get; set; }
    }

    /// <summary>
    /// A member's request to receive coupons under one scheme at a shop.
    /// </summary>
    public class ReceiveCouponRequest
    {
        /// <summary>
        ///门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券领取方案Id
        /// </summary>
        public string SchemeId { get; set; } = string.Empty;
    }


    /// <summary>
    /// A scheme as offered to one member, including how much of this period's quota the member has
    /// already used.
    /// </summary>
    public class ReceiveCouponCurrentResponse
    {
        /// <summary>
        /// Tenant of the offered scheme. It starts empty.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券领取方案ID
        /// </summary>
        public string ReceiveCouponId { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券Id
        /// </summary>
        public string CouponId { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
        /// <summary>
        /// 领取方式
        /// </summary>
        public ReceiveType ReceiveType { get; set; }
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 优惠券金额
        /// </summary>
        public decimal CouponValue { get; set; }
        /// <summary>
        /// 周期可发放张数
        /// </summary>
        public int PeriodQuantity { get; set; }
        /// <summary>
        /// 周期可发放金额
        /// </summary>
        public decimal PeriodAmount { get; set; }
        /// <summary>
        /// 周期内会员已发放的张数
        /// </summary>
        public int VipHasReceiveTotalNum { get; set; }
        /// <summary>
        /// 会员是否可领取
        /// </summary>
        public bool VipIsCanReceive
        {
            // Computed on every read from the fields below, so those fields must be filled before
            // the value is read.
            get
            {
                // Cash coupons must pass both the count limit and the amount limit. Other types
                // check the count only. With PeriodQuantity 5, 2 received, PeriodAmount 100 and
                // CouponValue 30: 100-60=40 ≥ 30, so the member can receive. After 3 received:
                // 100-90=10 < 30, so they cannot.
                return CouponType == CouponType.Cash
                        ? PeriodQuantity -VipHasReceiveTotalNum > 0 && (PeriodAmount - VipHasReceiveTotalNum * CouponValue) >= CouponValue
                        : (PeriodQuantity - VipHasReceiveTotalNum > 0);
            }
        }
    }

    /// <summary>
    /// Coupon receive scheme. It sets include and exclude lists for member types and shops, the
    /// period limits, and the points cost for exchange.
    /// </summary>
    public class ReceiveCouponScheme
    {
        /// <summary>
        /// 优惠券领取方案Id
        /// </summary>
        public string CouponId { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
        /// <summary>
        /// 会员类型
        /// </summary>
        public string VipType { get; set; }
        /// <summary>
        /// 排除会类型
        /// </summary>
        public string ExcludedVipType { get; set; }
        /// <summary>
        /// 店铺
        /// </summary>
        public string ShopNo { get; set; }
        /// <summary>
        /// 排除店铺
        /// </summary>
        public string ExcludedShopNo { get; set; }
        /// <summary>
        /// 领取方式（1.自动领取2.手动领取3.指定积分兑换）
        /// </summary>
        public ReceiveType ReceiveType { get; set; }
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 优惠券面值
        /// </summary>
        public decimal CouponValue { get; set; }
        /// <summary>
        /// 方案周期标记
        /// </summary>
        public bool PeriodFlag { get; set; }
        /// <summary>
        /// 指定时间段-开始
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 指定时间段-结束
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 时间周期内发放数量上限
        /// </summary>
        public int PeriodQuantity { get; set; }
        /// <summary>
        /// 发放数量上限
        /// </summary>
        public decimal PeriodAmount { get; set; }
        /// <summary>
        /// 启用状态 0未启用 1启用
        /// </summary>
        public bool StateFlag { get; set; }
        /// <summary>
        /// 消耗积分
        /// </summary>
        public decimal Integral { get; set; }
    }
}
