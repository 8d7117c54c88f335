using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 离线同步时间轴(最后一次同步点）
    /// </summary>
    public class OfflineSyncPoint
    {

        /// <summary>
        /// 离线同步点主键
        /// </summary>
        public Guid SyncId { get; set; }

        /// <summary>
        /// 离线同步点创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 离线同步点状态
        /// </summary>
        public OfflineSyncPointStatus Status { get; set; }

        /// <summary>
        /// 离线同步点客户端版本
        /// </summary>
        public Ixdenex.eShopCore.CommModels.VersionFlag VersionType { get; set; }

        /// <summary>
        /// 离线同步点详细信息
        /// </summary>
        public Dictionary<SyncObjectType, OfflineSyncPointDetail> Details { get; set; }

    }
}
