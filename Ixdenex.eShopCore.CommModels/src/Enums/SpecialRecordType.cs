namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 优惠类型
    /// </summary>
    public enum SpecialRecordType
    {
        //秒杀批次
        Seckill = 0,
        //团购
        GroupBuying = 1        
    }
}
