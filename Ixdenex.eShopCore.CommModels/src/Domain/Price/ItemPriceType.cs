namespace Ixdenex.eShopCore.CommModels.Domain.Price
{
    /// <summary>
    /// 商品价格类型
    /// </summary>
    public enum ItemPriceType
    {
        Online = 0,//线上价

        Offline = 1,//线下价

        Vip = 2,//VIP价

        Special = 3,//门店特价

        /// <summary>
        /// Contract takes 4 and Seckill 5 implicitly, so reordering these lines changes their
        /// values.
        /// </summary>
        Contract,   //合同价

        Seckill,    //秒杀价
    }
}
