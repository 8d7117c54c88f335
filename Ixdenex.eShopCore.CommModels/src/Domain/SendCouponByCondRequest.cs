using System;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Bulk coupon issue to members who match the given conditions. Qty is per member, and the
    /// consume thresholds are plain values, so 0 means the default rather than "unset".
    /// </summary>
    public class SendCouponByCondRequest
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string SheetNo { get; set; }
        /// <summary>
        /// 发放标题  T
        /// </summary>
        public string SendTitle { get; set; }
        /// <summary>
        /// 优惠券id
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 发放数量
        /// </summary>
        public int SendQty { get; set; }
        /// <summary>
        /// 优惠券备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// T 有效开始时间 Y
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 有效截止时间 Y
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// T 消费金额 Y
        /// </summary>
        public decimal ConsumeAmountPass { get; set; }
        /// <summary>
        /// T 消费次数 Y
        /// </summary>
        public int ConsumeTimesPass { get; set; }
        /// <summary>
        /// T 消费小类 Y
        /// </summary>
        public string ConsumeItemClassNo { get; set; }
        /// <summary>
        /// T 会员卡号 Y
        /// </summary>
        public string VipNo { get; set; }
        /// <summary>
        /// T 会员手机号
        /// </summary>
        public string VipMobileNo { get; set; }
        /// <summary>
        /// T 会员类型 = Y
        /// </summary>
        public string[] VipType { get; set; }
        /// <summary>
        /// 门店编码 =  Y
        /// </summary>
        public string[] ShopNo { get; set; }
        /// <summary>
        /// 会员积分 = N
        /// </summary>
        public decimal VipIntegral { get; set; }
        /// <summary>
        /// 会员余额 = N
        /// </summary>
        public decimal VipBalance { get; set; }
    }
}
