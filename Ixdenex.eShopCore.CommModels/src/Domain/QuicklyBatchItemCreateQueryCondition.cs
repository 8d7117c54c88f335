namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 快速批量创建查询条件
    /// </summary>
    public class QuicklyBatchItemCreateQueryCondition
    {
        /// <summary>
        /// 排除零库存商品
        /// </summary>
        public bool ExcludeStockZero { get; set; }
    }
}
