using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 子商品
    /// </summary>
    public class SubItem : ISyncEntity<string>
    {
        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 子商品编号
        /// </summary>
        public string SubItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品编号
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to empty rather than null.
        /// </summary>
        public string Spec { get; set; } = string.Empty;

        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 库存数量，子商品可能是多种规格的综合
        /// </summary>
        public decimal StockQty { get; set; }

        /// <summary>
        /// 低量限制
        /// </summary>
        public decimal LowerQtyLimit { get; set; }

        /// <summary>
        /// 高量限制
        /// </summary>
        public decimal UpperQtyLimit { get; set; }

        /// <summary>
        /// 已销售数量
        /// </summary>
        public decimal SoldQty { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 重量
        /// </summary>
        public decimal? Weight { get; set; }

        /// <summary>
        /// Keyed by SubItemNo with no Id property, so SubItemNo has to be unique within the set
        /// being synced; two rows with the same number share one key.
        /// </summary>
        public string GetKey() => this.SubItemNo;

        /// <summary>
        ///  租户Id
        /// </summary>
        /// <returns></returns>
        public string GetTenantId() => this.TenantId;

        /// <summary>
        /// 更新时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetUpdateTime() => this.ModifyTime;

        /// <summary>
        /// 添加或更新版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // Every sub-item reports the version "1", so stock or price edits show up only through
            // ModifyTime.
            return "1";
        }
    }
}
