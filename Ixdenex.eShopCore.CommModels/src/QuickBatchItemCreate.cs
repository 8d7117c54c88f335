using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 快速批量创建门店商品实体
    /// </summary>
    public class QuickBatchItemCreate
    {
        /// <summary>
        /// 门店商品编号
        /// </summary>
        public string OnlineItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 门店商品名称
        /// </summary>
        public string OnlineItemName { get; set; } = string.Empty;

        /// <summary>
        /// 线下商品编号
        /// </summary>
        public string OfflineItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 线下商品名称
        /// </summary>
        public string OfflineItemName { get; set; } = string.Empty;

        /// <summary>
        /// 分类编号
        /// </summary>
        public string ClassNo { get; set; } = string.Empty;

        /// <summary>
        /// 分类名称
        /// </summary>
        public string ClassName { get; set; } = string.Empty;

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; } = string.Empty;

        /// <summary>
        /// 单位Id
        /// </summary>
        public string UnitId { get; set; } = string.Empty;

        /// <summary>
        /// 价格策略
        /// </summary>
        public PricePolicy PricePolicy { get; set; }

        /// <summary>
        /// 门店商品价格
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal RetailPrice { get; set; }

        /// <summary>
        /// 批发价
        /// </summary>
        public decimal WholePrice { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal MemberPrice { get; set; }
    }
}
