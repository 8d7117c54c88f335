using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    /// <summary>
    /// 下载任务（表）
    /// </summary>
    public class DownloadTaskTable
    {
        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 对象类型
        /// </summary>
        public SyncObjectType ObjectType { get; set; }

        /// <summary>
        /// 更新数据所属最大时间
        /// </summary>
        public DateTime MaxUpdateTime { get; set; }

        /// <summary>
        /// 更新数据所属时间的Keys
        /// </summary>
        public string MaxUpdateKeys { get; set; }

        /// <summary>
        /// 删除数据所属最大时间
        /// </summary>
        public DateTime MaxDeleteTime { get; set; }

        /// <summary>
        /// 删除数据所属时间的Keys
        /// </summary>
        public string MaxDeleteKeys { get; set; }
    }
}
