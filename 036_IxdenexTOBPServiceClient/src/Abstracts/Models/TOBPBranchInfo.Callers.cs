using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    // The names the window's JingDong settings screen (011 JingDongConfig) gives the store, its
    // item sync progress and the batch change of stores. Each hands on to the member of the same
    // job; none is serialized or shown as a grid column of its own.

    public partial class TOBPBranchInfo
    {
        /// <summary>门店编号 (branch_no)</summary>
        [IgnoreDataMember, Browsable(false)]
        public string BranchID { get { return branch_no; } set { branch_no = value; } }

        /// <summary>The JD store the branch is bound to (shop_id, the column JingDongDbProvider
        /// saves); the screen clears, adds or changes a binding by it.</summary>
        [IgnoreDataMember, Browsable(false)]
        public string OriginBranchID { get { return shop_id; } set { shop_id = value; } }
        /// <summary>The bound JD store's name as the screen may type it; no store table keeps it,
        /// so a loaded branch has none.</summary>
        [IgnoreDataMember, Browsable(false)]
        public string OriginBranchName { get; set; }

        public TOBPItemSyncInfo GetItemSyncInfo(IJsonSerializer serializer)
        {
            return GetItemSyncObject(serializer);
        }
    }

    public partial class TOBPItemSyncInfo
    {
        [IgnoreDataMember]
        public TOBPItemSyncTaskInfo CurrentTask { get { return Current; } set { Current = value; } }
    }

    public partial class TOBPItemSyncTaskInfo
    {
        [IgnoreDataMember]
        public TOBPItemSyncStatus SyncStatus { get { return Status; } set { Status = value; } }
        /// <summary>已完成的页数 (CompletedPages)</summary>
        [IgnoreDataMember]
        public int ExecPages { get { return CompletedPages; } set { CompletedPages = value; } }
        /// <summary>已完成的商品数 (CompletedItems)</summary>
        [IgnoreDataMember]
        public int ExecIndex { get { return CompletedItems; } set { CompletedItems = value; } }
    }

    public partial class TOBPBranchInfoUpdateRequest
    {
        /// <summary>新建对应关系的门店 (Insert)</summary>
        [IgnoreDataMember]
        public TOBPBranchInfo[] NewBranches { get { return Insert; } set { Insert = value; } }
        /// <summary>对应关系有变化的门店 (Update)</summary>
        [IgnoreDataMember]
        public TOBPBranchInfo[] ChangedBranches { get { return Update; } set { Update = value; } }
        /// <summary>清除对应关系的门店编号 (DeleteBranches)</summary>
        [IgnoreDataMember]
        public string[] ClearedBranchIDs { get { return DeleteBranches; } set { DeleteBranches = value; } }
    }
}
