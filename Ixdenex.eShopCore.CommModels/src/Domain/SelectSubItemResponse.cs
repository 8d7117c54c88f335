/*
 * Adds a parent id and child options to the shared option item so options can form a tree, and
 * defines sub-item search filters.
 */
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class SelectOptionItemExt : SelectOptionItem
    {
        public string ParentId { get; set; }
        /// <summary>
        /// An array of the same type, so nesting can go to any depth; it may be null.
        /// </summary>
        public SelectOptionItemExt[] Children { get; set; }
    }

    public class SelectSubItemRequest : ConditionParameterBase
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemNo { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 单品编码
        /// </summary>
        public string SubItemNo { get; set; }
    }
}
