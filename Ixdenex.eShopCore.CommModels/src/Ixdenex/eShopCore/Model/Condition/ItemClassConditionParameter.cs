/*
 * Filter for item classes by name, enabled state and parent class number.
 */
using System;

namespace Ixdenex.eShopCore.Model.Condition
{
    /// <summary>
    /// Enabled is nullable, so besides true and false it can stay unset.
    /// </summary>
    [Serializable]
    public class ItemClassConditionParameter : Ixdenex.eShopCore.CommModels.Domain.Conditions.ConditionParameterBase
    {
        /// <summary>
        /// 分类名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool? Enabled { get; set; }

        /// <summary>
        /// 父分类号
        /// </summary>
        public string ParentClassNo { get; set; }
    }
}
