using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// Read progress and change counts for one object type's data file within a sync.
    /// </summary>
    public class TableSyncInfo
    {
        /// <summary>
        /// 对象的类型
        /// </summary>
        public SyncObjectType ObjectType { get; set; }

        /// <summary>
        /// 完成读取的文件大小
        /// </summary>
        public int CompletedSize { get; set; }

        /// <summary>
        /// 文件总大小
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 指定数据对象的MD5值
        /// </summary>
        public string Md5 { get; set; }

        /// <summary>
        /// 更新的记录数量
        /// </summary>
        public int RowsUpdated { get; set; }

        /// <summary>
        /// Kept apart from RowsUpdated; the code shown gives no rule tying the two counts together.
        /// </summary>
        public int RowsChanged { get; set; }
    }
}
