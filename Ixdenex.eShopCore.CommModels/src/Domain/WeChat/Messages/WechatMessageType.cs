namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 微信消息类型
    /// </summary>
    public enum WechatMessageType:short
    {
        /// <summary>
        /// 支付成功
        /// </summary>
        PaymentSuccessful=0,

        /// <summary>
        /// 充值成功
        /// </summary>
        RechargeSuccessful=1,

        /// <summary>
        /// 积分变更
        /// </summary>
        IntegralChanged = 2,

        /// <summary>
        /// 储值变更
        /// </summary>
        StoredValueChanged = 3,

        /// <summary>
        /// 优惠券到账提醒
        /// </summary>
        CouponReceiptReminder = 4,

        /// <summary>
        /// 订单取货通知
        /// </summary>
        OrderPickupNotice=5,

        /// <summary>
        /// 餐到取餐提醒
        /// </summary>
        MealPickupRemind=6

    }
}
