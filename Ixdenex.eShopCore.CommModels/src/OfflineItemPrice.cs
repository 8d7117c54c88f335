namespace Ixdenex.eShopCore.CommModels;

using System;
using Ixdenex.eShopCore.SyncModels;

/// <summary>
/// 线下商品价格
/// </summary>
public class OfflineItemPrice : ISyncEntity<string>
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
    /// 方案号
    /// </summary>
    public string SchemeNo { get; set; } = string.Empty;

    /// <summary>
    /// 商品编号
    /// </summary>
    public string OfflineItemNo { get; set; } = string.Empty;

    /// <summary>
    /// 销售价
    /// </summary>
    public decimal Price { get; set; }

    /// <summary>
    /// 原价
    /// </summary>
    public decimal OriginalPrice { get; set; }
    /// <summary>
    /// Drives GetUpdateTime, since the version is always "1".
    /// </summary>
    public DateTime ModifyTime { get; set; }

    /// <summary>
    /// Keyed by Id, so the same item can have prices per shop and per scheme.
    /// </summary>
    public string GetKey() => Id;
    public string GetTenantId() => TenantId;

    public DateTime GetUpdateTime() => ModifyTime;

    public string GetVersion() => "1";
}
