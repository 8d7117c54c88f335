using System;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain.Condition
{
    /// <summary>
    /// 商品属性组的查询参数
    /// </summary>
    [Serializable]
    public class ItemAttrGroupConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 属性组名
        /// </summary>
        public string AttrGroupName { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public bool? Enabled { get; set; }
    }
}
