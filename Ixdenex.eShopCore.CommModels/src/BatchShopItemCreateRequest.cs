using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 批量创建门店商品请求实体
    /// </summary>
    public class BatchShopItemCreateRequest
    {
        /// <summary>
        /// 选中的时候为true
        /// </summary>
        public bool Check { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品子码
        /// </summary>
        public string SubItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; } = string.Empty;

        /// <summary>
        /// 商品类型
        /// </summary>
        public ItemType ItemType { get; set; }
        
        /// <summary>
        /// 商品单位
        /// </summary>
        public string UnitName { get; set; } = string.Empty;

        /// <summary>
        /// 商品分类名称
        /// </summary>
        public string ClassName { get; set; } = string.Empty;

        /// <summary>
        ///  价格策略
        /// </summary>
        public PricePolicy PricePolicy { get; set; }

        /// <summary>
        /// 门店商品价格
        /// </summary>
        public decimal? Price { get; set; }
    }
}
