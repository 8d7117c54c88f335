namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// 微信退款查询退款状态
    /// </summary>
    public enum RefundState
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 退款成功
        /// </summary>
        Success = 1,

        /// <summary>
        /// 转入代发,未知订单退款成功
        /// </summary>
        WaitRefund = 2
    }
}
