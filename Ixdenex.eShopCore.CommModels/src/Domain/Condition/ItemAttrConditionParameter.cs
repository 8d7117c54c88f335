using System;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain.Condition
{
    /// <summary>
    /// 商品属性的查询参数
    /// </summary>
    [Serializable]
    public class ItemAttrConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public string AttrName { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public bool? Enabled { get; set; }
    }
}
