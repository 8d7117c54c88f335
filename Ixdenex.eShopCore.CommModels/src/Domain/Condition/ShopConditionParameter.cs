/*
 * Shop query filter that adds shop code, shop name and a nullable enabled flag to the shared
 * paging, sorting and date-range fields of ConditionParameterBase.
 */
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain.Condition
{
    public class ShopConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopNo { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public bool? Enabled { get; set; }
    }
}
