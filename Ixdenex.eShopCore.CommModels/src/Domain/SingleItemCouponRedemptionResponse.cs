using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Coupon as listed to a member. The expiry date is preformatted text, not a DateTime.
    /// </summary>
    public class DiscountCouponResponse
    {
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string CouponNo { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
        /// <summary>
        /// 有效时间
        /// </summary>
        public string CouponExpiryDate { get; set; } = string.Empty;
        /// <summary>
        /// 使用场景
        /// </summary>
        public int? UseScene { get; set; }
        /// <summary>
        /// 优惠券类型 1.现金券 2.折扣券
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 优惠券面值
        /// </summary>
        public decimal CouponValue { get; set; }
        /// <summary>
        /// 优惠券描述
        /// </summary>
        public string CouponDescribe { get; set; }
        /// <summary>
        /// 购券优惠券的号码
        /// </summary>
        public string BuyVoucherNo { get; set; }
        /// <summary>
        /// 是否展示退款标记
        /// </summary>
        public bool DisplayRefundFlag { get; set; }
    }

    /// <summary>
    /// Detailed coupon view. It adds source, usable scope and times, and a nullable refund flag to
    /// the list view.
    /// </summary>
    public class DiscountCouponDetailResponse : DiscountCouponResponse
    {
        /// <summary>
        /// 优惠券来源 同CouponName
        /// </summary>
        public string Source { get; set; } = string.Empty;
        /// <summary>
        /// 可使用范围，如：指定门店可用、选中门店可用、指定品牌可用、指定分类可用、指定商品可用
        /// </summary>
        public List<string> CouponUsableCondition { get; set; }
        /// <summary>
        /// 优惠券可使用时间，number[]班单双日期，如[1,3,5]、[2,4,6]
        /// </summary>
        public List<string> CouponUsableTime { get; set; }
        /// <summary>
        /// 优惠券是否支持退款
        /// </summary>
        public bool? RefundFlag { get; set; }
    }

    /// <summary>
    /// Full coupon record with holder, validity, issuing and redemption data. Status stays a string
    /// code, not an enum.
    /// </summary>
    public class CouponInfoAssembly
    {
      
        /// <summary>
        /// 券号
        /// </summary>
        public string CouponNo { get; set; } = string.Empty;
        /// <summary>
        /// 券类型
        /// </summary>
        public string CouponTypeNo { get; set; } = string.Empty;
        /// <summary>
        /// 券名称
        /// </summary>
        public string CouponTypeName { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券面额
        /// </summary>
        public decimal? CashAmt { get; set; }
        /// <summary>
        /// 优惠券折扣
        /// </summary>
        public decimal? DsctRate { get; set; }
        /// <summary>
        /// 现金/折扣
        /// </summary>
        public string CashDsct { get; set; } = string.Empty;
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string VipNo { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        public string MobileNo { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string VipName { get; set; }
        /// <summary>
        /// 优惠券时效开始日期
        /// </summary>
        public DateTime BeginDate { get; set; }
        /// <summary>
        /// 优惠券时效结束日期
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// 优惠券状态：0活动中1已使用2已过期3已作废
        /// </summary>
        public string Status { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券单据编号
        /// </summary>
        public string SendVoucherNo { get; set; }
        /// <summary>
        /// 优惠券发放方
        /// </summary>
        public string SendShopName { get; set; }
        /// <summary>
        /// 发放时间
        /// </summary>
        public DateTime SendDate { get; set; }
        /// <summary>
        /// 核销时间
        /// </summary>
        public DateTime? UseDate { get; set; }
        /// <summary>
        /// 核销单号
        /// </summary>
        public string UseFlowNo { get; set; }
        /// <summary>
        /// 核销门店
        /// </summary>
        public string UseShopName { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int ValidDay { get; set; }
        /// <summary>
        /// 微服务标记加载       
        /// </summary>
        public string EntityVirtual { get; set; } = string.Empty;
        /// <summary>
        /// 锁券通知方式
        /// </summary>
        public string NotifyWay { get; set; } = string.Empty;
        /// <summary>
        /// 券创建日
        /// </summary>
        public DateTime CreateDate { get; set; }
    }

    /// <summary>
    /// Single-item coupon row. The property names are snake_case and are serialized as they stand,
    /// so renaming them changes the JSON field names.
    /// </summary>
    public class CouponItemSingle
    {
        /// <summary>
        /// 优惠券号
        /// </summary>
        public string coupon_no { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime end_date { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime begin_date { get; set; }
        /// <summary>
        /// 发放门店编码
        /// </summary>
        public string send_branch_no { get; set; }
        /// <summary>
        /// 商品线下编码
        /// </summary>
        public string item_no { get; set; }
    }
}
