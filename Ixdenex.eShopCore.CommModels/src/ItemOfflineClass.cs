/*
 * Describes one offline item class of a tenant in the form the sync layer uses: ClassNo is its key
 * and ModifyTime is its update time.
 */
namespace Ixdenex.eShopCore.CommModels;

using System;
using Ixdenex.eShopCore.SyncModels;

/// <summary>
/// 线下商品分类表
/// </summary>
public class ItemOfflineClass : ISyncEntity<string>
{
    /// <summary>
    /// 租户Id
    /// </summary>
    public string TenantId { get; set; } = string.Empty;

    /// <summary>
    /// 分类编号
    /// </summary>
    public string ClassNo { get; set; } = string.Empty;

    /// <summary>
    /// 分类名称
    /// </summary>
    public string ClassName { get; set; } = string.Empty;

    public string GetKey() => ClassNo;
    public string GetTenantId() => TenantId;

    public DateTime GetUpdateTime() => ModifyTime;

    /// <summary>
    /// A constant, so every record reports the same version.
    /// </summary>
    public string GetVersion() => "1";
    public DateTime ModifyTime { get; set; }
}
