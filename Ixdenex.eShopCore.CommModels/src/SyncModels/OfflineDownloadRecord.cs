/*
 * Historical record of an offline server data package download: its sync id, completion time and
 * version type.
 */
using System;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    /// <summary>
    /// 获取离线服务器数据包历史下载记录
    /// </summary>
    public class OfflineDownloadRecord
    {
        public Guid SyncId { get; set; }
        public DateTime CompletedTime { get; set; }
        public VersionFlag VersionType { get; set; }
    }
}
