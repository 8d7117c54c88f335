using System;

namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 上传、下载流水
    /// </summary>
    public class SyncRecord
    {
        /// <summary>
        /// id
        /// </summary>
        public Guid SyncId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public SyncStatus Status { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime? FinishTime { get; set; }

        /// <summary>
        /// 租户id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorMsg { get; set; }
    }
}
