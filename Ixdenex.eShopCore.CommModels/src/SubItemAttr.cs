using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 子商品属性
    /// </summary>
    public class SubItemAttr: ISyncEntity<string>
    {
        /// <summary>
        /// Sync key for an attribute link row; one SubItemNo can have several rows, each with its
        /// own Id.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 子商品编号
        /// </summary>
        public string SubItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 属性编号
        /// </summary>
        public string AttrId { get; set; } = string.Empty;

        /// <summary>
        /// 属性明细编号
        /// </summary>
        public string AttrDetailId { get; set; } = string.Empty;


        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// Keyed by Id, not SubItemNo, so the rows of one sub-item do not share a key.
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
            // Every attribute row reports the version "1", whatever has been edited.
            return "1";
        }
    }
}
