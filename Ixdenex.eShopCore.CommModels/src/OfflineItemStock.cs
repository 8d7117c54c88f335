namespace Ixdenex.eShopCore.CommModels;

using System;
using Ixdenex.eShopCore.SyncModels;

/// <summary>
/// 线下库存
/// </summary>
public class OfflineItemStock : ISyncEntity<string>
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
    /// 店铺号
    /// </summary>
    public string ShopNo { get; set; } = string.Empty;

    /// <summary>
    /// 商品编号
    /// </summary>
    public string OfflineItemNo { get; set; } = string.Empty;

    /// <summary>
    /// 库存
    /// </summary>
    public decimal StockQty { get; set; }
    /// <summary>
    /// Drives GetUpdateTime, since the version is always "1".
    /// </summary>
    public DateTime ModifyTime { get; set; }
    /// <summary>
    /// Keyed by Id, so each item has one row per shop. StockQty is decimal to allow weighed
    /// quantities.
    /// </summary>
    public string GetKey() => Id;
    public string GetTenantId() => TenantId;

    public DateTime GetUpdateTime() => ModifyTime;

    public string GetVersion() => "1";
}
