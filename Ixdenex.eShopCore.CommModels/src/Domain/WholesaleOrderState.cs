namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 批发订单状态
    /// </summary>
    public enum WholesaleOrderState
    {
        /// <summary>
        /// 待发货
        /// </summary>
        WaitDelivery = 0,

        /// <summary>
        /// 部分发货
        /// </summary>
        PartFinish = 1,

        /// <summary>
        /// 已完成
        /// </summary>
        Finish = 2,

        /// <summary>
        /// 取消
        /// </summary>
        Cancel = 14,
    }
}
