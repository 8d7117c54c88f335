using Ixdenex.TOBPService.Client.Abstracts;
using System;
namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    /// <summary>
    /// Store settings as stored; Key combines tenant_id and branch_no.
    /// </summary>
    public partial class TOBPBranchInfo
    {
        /// <summary>
        /// 租户标识
        /// </summary>
        public string tenant_id { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string branch_name { get; set; }

        /// <summary>
        /// Deserialized form of item_sync_info; kept apart from the string until UpdateItemSyncJson
        /// writes it back.
        /// </summary>
        private TOBPItemSyncInfo itemsync;

        /// <summary>
        /// 获取对象值，发生修改后，需要调用UpdateItemSyncJson更新item_sync_info才会生效。
        /// </summary>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public TOBPItemSyncInfo GetItemSyncObject(IJsonSerializer serializer)
        {
            // Deserializes only on first call with a non-empty string; later calls return the
            // cached object even if item_sync_info changed. Returns null when the string is null
            // or empty.
            if (itemsync == null && !string.IsNullOrEmpty(item_sync_info))
            {
                itemsync = serializer.DeserializeObject<TOBPItemSyncInfo>(item_sync_info);
            }

            return itemsync;
        }

        /// <summary>
        /// 重新设置
        /// </summary>
        /// <param name="value"></param>
        public void SetItemSyncObject(TOBPItemSyncInfo value)
        {
            // Only replaces the cached object; item_sync_info stays unchanged until
            // UpdateItemSyncJson runs.
            itemsync = value;
        }

        /// <summary>
        /// Writes the cached object back into item_sync_info; a null object stores an empty string,
        /// which GetItemSyncObject then reads back as null.
        /// </summary>
        public void UpdateItemSyncJson(IJsonSerializer serializer)
        {
            if (itemsync == null)
            {
                item_sync_info = string.Empty;
            }
            else
            {
                item_sync_info = serializer.SerializeObject(itemsync);
            }
        }
        /// <summary>
        /// 对应美团的 applicationPoiId
        /// </summary>
        public string app_poi_code { get; set; }
        /// <summary>
        /// odis门店id
        /// </summary>
        public string shop_id { get; set; }
        /// <summary>
        /// 商户编号
        /// </summary>
        public string mch_id { get; set; }
        /// <summary>
        /// 进销存是否初始化完毕，始化完毕后，才会将订单和ount_id提交给进销存，否则不会。1表示是，0表示否。
        /// </summary>
        public bool? init_flag { get; set; }
        /// <summary>
        /// 进销存出入库单的编号
        /// </summary>
        public int? inout_sheet_no { get; set; }
        /// <summary>
        /// 进销存销售流水计数
        /// </summary>
        public int? saleflow_com_no { get; set; }
        /// <summary>
        /// 最后一次提交进销存出入库的时间
        /// </summary>
        public string last_ioflow_time { get; set; }
        /// <summary>
        /// 订单SPU同步信息
        /// </summary>
        public string item_sync_info { get; set; }
        /// <summary>
        /// 订单同步截止点，用于追溯历史订单
        /// </summary>
        public string order_sync_point { get; set; }

        /// <summary>
        /// A null init_flag counts as not initialized.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return this.init_flag.HasValue ? init_flag.Value : false;
            }
        }

        /// <summary>
        /// Format tenant_id_branch_no, e.g. "t1_001"; a null part becomes an empty segment.
        /// </summary>
        public string Key
        {
            get
            {
                return this.tenant_id + "_" + this.branch_no;
            }
        }
        /// <summary>
        /// 标识是否SaaS门店
        /// </summary>
        public bool IsSaasFlag { get; set; }
    }

    /// <summary>
    /// Sync progress stored as JSON in TOBPBranchInfo.item_sync_info.
    /// </summary>
    public class TOBPItemSyncInfo
    {
        /// <summary>
        /// 上一次同步成功的时间
        /// </summary>
        public DateTime? PrevSyncTime { get; set; }

        /// <summary>
        /// 当前正在进行的或者上一次同步的信息
        /// </summary>
        public TOBPItemSyncTaskInfo Current { get; set; }
    }

    /// <summary>
    /// State of one item sync batch; searchAfterSpuId is the cursor for resuming at the next page.
    /// </summary>
    public class TOBPItemSyncTaskInfo
    {
        public string BatchNo { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime? CompletedTime { get; set; }

        public int CompletedPages { get; set; }

        public int CompletedItems { get; set; }

        public string searchAfterSpuId { get; set; }

        public TOBPItemSyncStatus Status { get; set; }

        // Shown by the window's MeituanConfig monitor: seconds since the start (to the completion once
        // done) and the task's place in the service's queue.
        public int ElapsedSeconds { get { return (int)((CompletedTime ?? DateTime.Now) - StartTime).TotalSeconds; } }

        public int QueuePosition { get; set; }
    }

    /// <summary>
    /// Batch change of stores for one tenant: rows to insert, rows to update and branch numbers to
    /// delete.
    /// </summary>
    public class TOBPBranchInfoUpdateRequest
    {
        public TOBPBranchInfo[] Insert { get; set; }

        public TOBPBranchInfo[] Update { get; set; }

        public string[] DeleteBranches { get; set; }

        public string TenantId { get; set; }
    }
}
