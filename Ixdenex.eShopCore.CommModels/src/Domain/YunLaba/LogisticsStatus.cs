using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Domain.YunLaba
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum LogisticsStatus
    {
        /// <summary>
        /// 骑手揽件，云蜂返回
        /// </summary>
        RiderPickedUp = 1,

        /// <summary>
        /// 骑手派送中，云蜂返回
        /// </summary>
        RiderDelivering = 2,

        /// <summary>
        /// 骑手投递完成，云蜂返回
        /// </summary>
        RiderDelivered = 3,

        /// <summary>
        /// 【K2系统】商家出餐，调Erp修改单据
        /// </summary>
        MerchantPrepared = 4,

        /// <summary>
        /// 骑手到门店，云蜂返回
        /// </summary>
        RiderArrivedAtStore = 5
    }
}
