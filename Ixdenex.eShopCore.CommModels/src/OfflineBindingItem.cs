using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels;
/// <summary>
/// 线下绑定商品表
/// </summary>
public class OfflineBindingItem : ISyncEntity<string>
{
    /// <summary>
    /// Id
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
    public string SonItemNo { get; set; } = string.Empty;

    /// <summary>
    /// 子商品名称
    /// </summary>
    public string SonItemName { get; set; } = string.Empty;

    /// <summary>
    /// 子商品数量
    /// </summary>
    public decimal BindingQty { get; set; }
    /// <summary>
    /// Must be updated on every edit, because GetUpdateTime returns it and GetVersion never
    /// changes.
    /// </summary>
    public DateTime ModifyTime { get; set; }

    /// <summary>
    /// Keyed by the row Id, so one parent item can have several child rows.
    /// </summary>
    public string GetKey() => Id;
    public string GetTenantId() => TenantId;

    public DateTime GetUpdateTime() => ModifyTime;

    public string GetVersion() => "1";
}
