using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Entitys;
using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 商品响应数据
    /// </summary>
    public class ProductModuleResponse : ModuleResponse
    {
        /// <summary>
        /// 商品价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 商品原价
        /// </summary>
        public decimal OriginalPrice { get; set; }
        /// <summary>
        /// 已售数量
        /// </summary>
        public decimal SoldQty { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public decimal Stock { get; set; }

        /// <summary>
        /// 商品描述
        /// </summary>
        public string Desc { get; set; }
        /// <summary>
        /// 商品类型ID
        /// </summary>
        public int ItemType { get; set; }
        /// <summary>
        /// 新品标志
        /// </summary>
        public bool NewItemFlag { get; set; }
        /// <summary>
        /// 起购量
        /// </summary>
        public decimal LowerQtyLimit { get; set; }
        /// <summary>
        /// 限购量
        /// </summary>
        public decimal UpperQtyLimit { get; set; }
        /// <summary>
        /// 特征数据
        /// </summary>
        public object SpecialExtend { get; set; }
        /// <summary>
        /// 称重标志
        /// </summary>
        public bool WeighFlag { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string UnitName { get; set; }
        /// <summary>
        /// 单位数据
        /// </summary>
        public object ItemUnitExtend { get; set; }
    }
}
