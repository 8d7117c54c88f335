using System;

namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 离线同步点详细信息
    /// </summary>
    public class OfflineSyncPointDetail
    {
        /// <summary>
        /// 同步点id
        /// </summary>
        public Guid SyncId { get; set; }

        /// <summary>
        /// 表名类型
        /// </summary>
        public SyncObjectType ObjectType { get; set; }

        /// <summary>
        /// 数据更新最新时间
        /// </summary>
        public DateTime? MaxUpdateTime { get; set; }

        /// <summary>
        /// 数据更新最新主键
        /// </summary>
        public string MaxUpdateKeys { get; set; }

        /// <summary>
        /// 数据删除最新时间
        /// </summary>
        public DateTime? MaxDeleteTime { get; set; }

        /// <summary>
        /// 数据删除最新主键
        /// </summary>
        public string MaxDeleteKeys { get; set; }
    }
}
