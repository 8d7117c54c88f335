using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    /// <summary>
    /// 下载任务
    /// </summary>
    public class DownloadTask
    {
        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 任务类型
        /// </summary>
        public DownloadTaskType TaskType { get; set; }

        /// <summary>
        /// 同步表
        /// </summary>
        public Dictionary<SyncObjectType, DownloadTaskTable> Tables { get; set; }
    }
}
