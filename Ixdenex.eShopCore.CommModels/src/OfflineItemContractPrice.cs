namespace Ixdenex.eShopCore.CommModels;

using System;
using Ixdenex.eShopCore.SyncModels;

/// <summary>
/// 线下商品合同价
/// </summary>
public class OfflineItemContractPrice : ISyncEntity<string>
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
    /// 客户编号
    /// </summary>
    public string CustomerCode { get; set; } = string.Empty;

    /// <summary>
    /// 商品编号
    /// </summary>
    public string ItemNo { get; set; } = string.Empty;

    /// <summary>
    /// 时间范围- 开始日期
    /// </summary>
    public DateTime BeginDate { get; set; }

    /// <summary>
    /// 时间范围 - 结束日期
    /// </summary>
    public DateTime EndDate { get; set; }

    /// <summary>
    /// 合同价
    /// </summary>
    public decimal Price { get; set; }
    /// <summary>
    /// Drives GetUpdateTime, since the version is always "1".
    /// </summary>
    public DateTime ModifyTime { get; set; }

    /// <summary>
    /// Keyed by Id, so one customer and item pair can have several rows with different date ranges.
    /// </summary>
    public string GetKey() => Id;
    public string GetTenantId() => TenantId;

    public DateTime GetUpdateTime() => ModifyTime;

    public string GetVersion() => "1";
}
