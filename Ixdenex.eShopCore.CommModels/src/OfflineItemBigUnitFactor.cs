namespace Ixdenex.eShopCore.CommModels;

using System;
using Ixdenex.eShopCore.SyncModels;

/// <summary>
/// 线下大单位转化系数
/// </summary>
public class OfflineItemBigUnitFactor : ISyncEntity<string>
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
    public string OfflineItemNo { get; set; } = string.Empty;

    /// <summary>
    /// 单位编号
    /// </summary>
    public string BigUnitNo { get; set; } = string.Empty;

    /// <summary>
    /// 转化系数
    /// </summary>
    public decimal Factor { get; set; }
    /// <summary>
    /// Drives GetUpdateTime; the version is always "1".
    /// </summary>
    public DateTime ModifyTime { get; set; }

    /// <summary>
    /// Keyed by Id, so one item can carry several big units. Example: Factor 12 means one big unit
    /// equals 12 base units.
    /// </summary>
    public string GetKey() => Id;
    public string GetTenantId() => TenantId;

    public DateTime GetUpdateTime() => ModifyTime;

    public string GetVersion() => "1";
}
