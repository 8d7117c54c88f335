namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 优惠券到账提醒管理
    /// 根据用户领取优惠券数量给出对应的训示
    /// 训示规则：
    ///  1.小于0，减去xx张xx优惠券；（例如：-1）
    ///  2.等于0，xx优惠券没有变动；（例如：0）
    ///  3.大于0，赠送xx张xx优惠券；（例如：1）
    /// </summary>
    public class CouponReceiptReminderMessage
    {
        /// <summary>
        /// 券名称
        /// </summary>
        [WechatMessage("券名称")]
        public static string CouponName = "CouponName";
        /// <summary>
        /// 券类型
        /// </summary>
        [WechatMessage("券类型")]
        public static string CouponType = "CouponType";
        /// <summary>
        /// 到账时间
        /// </summary>
        [WechatMessage("到账时间")]
        public static string ReceiptTime = "ReceiptTime";
        /// <summary>
        /// 到账数量
        /// </summary>
        [WechatMessage("到账数量")]
        public static string ReceiptQty = "ReceiptQty";
        /// <summary>
        /// 备注
        /// </summary>
        [WechatMessage("备注")]
        public static string Remark = "Remark";
    }
}
