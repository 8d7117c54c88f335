using Ixdenex.eShopCore.CommModels.Domain.Price;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券下单项
    /// </summary>
    public class FrontEndCouponUseItem
    {
        /// <summary>
        /// 门店码
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品货号
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 库存单位码
        /// </summary>
        public string SubItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 类别码
        /// </summary>
        public string ClassNo { get; set; } = string.Empty;
        /// <summary>
        /// 离线类别码
        /// </summary>
        public string OfflineClassNo { get; set; } = string.Empty;
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 价格类型
        /// </summary>
        public ItemPriceType PriceType { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// 价格政策
        /// </summary>
        public PricePolicy PricePolicy { get; set; }
        /// <summary>
        /// ItemCartId
        /// </summary>
        public string ItemCartId { get; set; } = string.Empty;
    }
}
