using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 离线商品-条件类
    /// </summary>
    public class OfflineItemConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 离线商品编码
        /// </summary>
        public string OfflineItemNo { get; set; }
        /// <summary>
        /// 类别编码
        /// </summary>
        public string ClassNo { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
    }
}
