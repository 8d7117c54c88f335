using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
	/// <summary>
	/// 同步本地数据变化明细
	/// </summary>
    public class SyncLocalDataChangedDetail
    {
        /// <summary>
        /// TenantId
        /// </summary>
        public string TenantId { get; set; }
        /// <summary>
        /// ObjectType
        /// </summary>
        public SyncObjectType ObjectType { get; set; }
        /// <summary>
        /// UploadPointDate
        /// </summary>
        public DateTime UploadPointDate { get; set; }
        /// <summary>
        /// Updated
        /// </summary>
        public Dictionary<int, object[]> Updated { get; set; }
        /// <summary>
        /// UpdateFlag
        /// </summary>
        public Boolean UpdateFlag { get { return Updated?.Count > 0; } }
        /// <summary>
        /// Deleted
        /// </summary>
        public KeyValuePair<string, DateTime>[] Deleted { get; set; }
        /// <summary>
        /// DeleteFlag
        /// </summary>
        public Boolean DeleteFlag { get { return Deleted?.Length>0; } }
	    /// <summary>
	    /// CurrSyncTime 当前同步次数
	    /// </summary>
	    public int CurrSyncTime { get; set; }
	    /// <summary>
	    /// 最大同步次数
	    /// </summary>
	    public int MaxSyncTimes { get; set; }
	}
}
