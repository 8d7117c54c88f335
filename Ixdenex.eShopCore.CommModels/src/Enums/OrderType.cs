using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 订单业务类型
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 普通订单
        /// </summary>
        [Description("普通订单")]
        Order,
        /// <summary>
        /// 积分兑换订单
        /// </summary>
        [Description("积分兑换订单")]
        IntegralExchange,
        /// <summary>
        /// 团购订单
        /// </summary>
        [Description("团购订单")]
        GroupBuying,
        /// <summary>
        /// 秒杀订单
        /// </summary>
        [Description("秒杀订单")]
        Seckill,
        /// <summary>
        /// 社群预售订单
        /// </summary>
        [Description("社群预售订单")]
        CommunityPresale,
        /// <summary>
        /// 砍价订单
        /// </summary>
        [Description("砍价订单")]
        Bargain
    }
}
