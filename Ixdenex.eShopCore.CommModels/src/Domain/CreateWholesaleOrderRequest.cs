using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Enums;
namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Creates a wholesale order for a shop. The details default to an empty list, but ItemVolume
    /// has no default and may be null.
    /// </summary>
    public class CreateWholesaleOrderRequest
    {
        /// <summary>
        /// Tenant that places the order. It starts empty.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 订购门店
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 配送方式
        /// </summary>
        public ShipMethod? ShipMethod { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public PaymentType PayType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustNo { get; set; } = string.Empty;
        /// <summary>
        /// 订单详单
        /// </summary>
        public List<WholesaleOrderDetail> OrderDetails { get; set; } = new List<WholesaleOrderDetail>();
        /// <summary>
        /// 线上-线下商品价格改变
        /// </summary>
        public List<ItemVolumeUpdate> ItemVolume { get; set; }
    }

    /// <summary>
    /// Sold quantity of an online item, used to sync changes between the online and offline sides.
    /// </summary>
    public class ItemVolumeUpdate
    {
        /// <summary>
        /// 租户
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 已经销售量
        /// </summary>
        public decimal SoldQty { get; set; }
    }
}
