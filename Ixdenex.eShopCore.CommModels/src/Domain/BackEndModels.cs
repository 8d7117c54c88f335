using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 线下商品（item 表的一行，按别名读出）。
    /// </summary>
    public class OfflineItem
    {
        /// <summary>
        /// Prices are decimal and default to 0 when the column has no value to bind.
        /// </summary>
        public string OfflineItemNo { get; set; }
        public string OfflineItemName { get; set; }
        public string ClassNo { get; set; }
        public string UnitId { get; set; }
        public decimal RetailPrice { get; set; }
        public decimal WholePrice { get; set; }
        public decimal MemberPrice { get; set; }
    }

    /// <summary>
    /// 选择子商品分页的一行。
    /// </summary>
    public class SelectSubItemResponse
    {
        public string ItemNo { get; set; }
        public string SubItemNo { get; set; }
        public string ItemName { get; set; }
        public decimal Price { get; set; }
    }

    /// <summary>
    /// 门店下单（要货）：下单的线下员工与每行一个门店的一个线下商品。
    /// </summary>
    public class PurchaseOrderRequest
    {
        public string OperId { get; set; } = string.Empty;
        /// <summary>
        /// The list starts empty, so it is never null after construction unless a caller sets it to
        /// null.
        /// </summary>
        public List<PurchaseOrderDetail> PurchaseOrderDetail { get; set; } = new List<PurchaseOrderDetail>();
    }

    /// <summary>
    /// 批发客户数据。
    /// </summary>
    public class OfflineCustomerInfo
    {
    }

    /// <summary>
    /// 查询批发账单：客户编号与日期范围（空为当天）。
    /// </summary>
    public class QueryWholesaleOrderBillRequest
    {
        /// <summary>
        /// CustNo defaults to empty. The dates stay null when not given, which the summary treats
        /// as today.
        /// </summary>
        public string CustNo { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// 退货（退款）成功后的处理请求：退货单与退回的线下商品明细。
    /// </summary>
    public class AfterReturnSuccessOperateRequest
    {
        public OrderReturn OrderReturn { get; set; }
        /// <summary>
        /// OrderReturn has no default and is null until set, while the detail list starts empty.
        /// </summary>
        public List<CustReturnDetail> CustReturnDetail { get; set; } = new List<CustReturnDetail>();
    }

    /// <summary>
    /// 退回的线下商品一行；OrderNo 为写入的销售退货单号。
    /// </summary>
    public class CustReturnDetail : OrderReturnOfflineDetail
    {
        /// <summary>
        /// Empty until a sales return order number is written for this row.
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
    }
}
