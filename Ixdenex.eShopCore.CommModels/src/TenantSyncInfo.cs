using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 租户最后一次同步信息
    /// </summary>
    public class TenantSyncInfo
    {
        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 上一次上传Id
        /// </summary>
        public Guid? LastSyncId { get; set; }

        /// <summary>
        /// 本次上传Id
        /// </summary>
        public Guid? CurrentSyncId { get; set; }

        /// <summary>
        /// 本次上传创建时间
        /// </summary>
        public DateTime? CurrentCreateTime { get; set; }
    }
}
