namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 退货类型
    /// </summary>
    public enum ReturnType : byte
    {
        /// <summary>
        /// 按订单退货
        /// </summary>
        Order = 0,

        /// <summary>
        /// 按商品退货
        /// </summary>
        Custom = 1,

        /// <summary>
        /// 仅退款
        /// </summary>
        RefundOnly = 2
    }
}
