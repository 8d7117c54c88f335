using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 门市价格
    /// </summary>
    public class ShopItem: ISyncEntity<string>
    {
        /// <summary>
        /// Sync key for a shop price row, returned by GetKey; the ItemNo and ShopNo pair is not
        /// part of the key.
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
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 门市价格
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// Keyed by Id, so two rows with the same ItemNo and ShopNo are still separate sync
        /// entities.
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
            // Every shop price row reports the version "1", whatever has been edited.
            return "1";
        }
    }
}
