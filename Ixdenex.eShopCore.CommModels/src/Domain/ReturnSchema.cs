namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 退货方案
    /// </summary>
    public class ReturnSchema
    {
        /// <summary>
        /// 订单收货后xx天内允许退货
        /// </summary>
        public int AfterReceiptDays { get; set; }

        /// <summary>
        /// 订单收货x天后自动关闭  
        /// </summary>
        public int AfterReceiptExceedDays { get; set; }
    }
}
