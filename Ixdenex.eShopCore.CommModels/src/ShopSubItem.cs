using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 门市子商品价格
    /// </summary>
    public class ShopSubItem: ISyncEntity<string>
    {
        /// <summary>
        /// Sync key for a shop sub-item price row, returned by GetKey instead of a combination of
        /// ShopNo, ItemNo and SubItemNo.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 商品编号
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 子商品编号
        /// </summary>
        public string SubItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 门市价格
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 商品门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// Keyed by Id alone, so the same sub-item priced in different shops gives distinct keys
        /// only through Id.
        /// </summary>
        public string GetKey() => this.Id;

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
            // Every shop sub-item price row reports the version "1", whatever has been edited.
            return "1";
        }
    }
}
