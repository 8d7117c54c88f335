using System;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.Condition
{
    /// <summary>
    /// 查询商品的条件参数
    /// </summary>
    public class ItemConditionParameter: ConditionParameterBase
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string ItemNo { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 商品分类
        /// </summary>
        public string ClassNo { get; set; }

        /// <summary>
        /// 商品单位
        /// </summary>
        public string UnitNo { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public ItemType? ItemType { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public bool? Enabled { get; set; }

        /// <summary>
        /// 更新开始日期
        /// </summary>
        public DateTime? StartUpdate { get; set; }

        /// <summary>
        /// 更新结束日期
        /// </summary>
        public DateTime? EndUpdate { get; set; }
    }
}
