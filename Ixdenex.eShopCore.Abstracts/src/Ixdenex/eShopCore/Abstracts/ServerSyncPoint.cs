using System;

namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// 服务端同步点记录
    /// </summary>
    public class ServerSyncPoint
    {
        /// <summary>
        /// 最后一次成功的同步序列号
        /// </summary>
        public Guid? LastSyncId { get; set; }

        /// <summary>
        /// 当前生成中的记录
        /// </summary>  
        public SyncInfo Current { get; set; }
    }
}
