using System;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 店铺商品-条件类
    /// </summary>
    public class ShopItemConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 门店编码列表
        /// </summary>
        public string[] ShopNos { get; set; }
        /// <summary>
        /// 线上商品编码
        /// </summary>
        public string OnlineItemNo { get; set; }
        /// <summary>
        /// 类别编码
        /// </summary>
        public string ClassNo { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitNo { get; set; }
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool? Enabled { get; set; }
        /// <summary>
        /// 修改时间-开始
        /// </summary>
        public DateTime? StartUpdate { get; set; }
        /// <summary>
        /// 修改时间-结束
        /// </summary>
        public DateTime? EndUpdate { get; set; }
    }
}
