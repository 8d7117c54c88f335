using System;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// 开始同步 of the JingDong and Meituan screens: a new item-sync task in the branch's
    /// item_sync_info, saved through the screen's database provider.
    /// </summary>
    internal static class BranchItemSync
    {
        /// <summary>False, with the provider's message shown, when the task could not be saved.</summary>
        public static bool Start(TOBPBranchInfo branch, IJsonSerializer serializer, Func<TOBPBranchInfo, string, AjaxResult> updateItemSyncStatus)
        {
            TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(serializer) ?? new TOBPItemSyncInfo();
            syncInfo.Current = new TOBPItemSyncTaskInfo() { BatchNo = Guid.NewGuid().ToString("N"), StartTime = DateTime.Now, Status = TOBPItemSyncStatus.ItemSync };
            branch.SetItemSyncObject(syncInfo);
            branch.UpdateItemSyncJson(serializer);
            var rst = updateItemSyncStatus(branch, branch.item_sync_info);
            if (rst.Succed == false)
            {
                MessageBox.Show(rst.Message);
                return false;
            }
            return true;
        }
    }
}
