namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// 微信支付结果查询 对应 TradeState
    /// </summary>
    /// <remarks>枚举间隔不再是1，是历史遗留问题，兼容就的枚举 （兼容枚举值都是根据接口文档上值直接复用的）</remarks>
    public enum PaymentState
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 1,

        /// <summary>
        /// 用户支付中
        /// </summary>
        Pending = 2,

        /// <summary>
        /// 失败
        /// </summary>
        Fail = -1,

        /// <summary>
        /// 交易异常。支付超时
        /// </summary>
        TimeOut = -5,

        /// <summary>
        /// 未知  刷卡支付交易状态未知
        /// </summary>
        Unknow = 4,

        /// <summary>
        /// 已关闭
        /// </summary>
        Orderclose = 5,

        /// <summary>
        /// 该订单已支付，不允许继续支付
        /// </summary>
        PayFinished = 6,

        /// <summary>
        /// Failure outcomes are negative: Fail -1, TimeOut -5, Exception -10. No member has 0 or 3,
        /// so a default value or a cast 3 names no state.
        /// </summary>
        Exception = -10
    }
}
