namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>消息模板（公众号通知模板的一项）。</summary>
    public class MessageTemplateProperty
    {
    }

    /// <summary>批发订单明细。</summary>
    public class WholesaleOrderDetail
    {
        /// <summary>数量（批发单的 TotalQty 为各明细之和）</summary>
        public decimal Quantity { get; set; }
    }

    /// <summary>传给收银（POS）的订单线下商品明细。</summary>
    public class OrderToPosOfflineDetail : OrderOfflineDetail
    {
    }

    /// <summary>云打印设置。</summary>
    public class CloudPrintOptions
    {
    }
}
