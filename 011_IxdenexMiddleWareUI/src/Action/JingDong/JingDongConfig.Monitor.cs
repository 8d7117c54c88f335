using System;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig
    {
        /// <summary>
        /// Starts an item sync for the selected branch: a new task in the branch's item_sync_info,
        /// which the monitor then shows with its status (as the Meituan screen starts one).
        /// </summary>
        private void StartSync()
        {
            BranchBindInfo bindBranch = monitorInfo.BindBranch;
            if (bindBranch == null)
                return;
            TOBPBranchInfo branch = db.GetTOBPBranchInfo("", bindBranch.branch_id);
            TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(serializer) ?? new TOBPItemSyncInfo();
            syncInfo.Current = new TOBPItemSyncTaskInfo() { BatchNo = Guid.NewGuid().ToString("N"), StartTime = DateTime.Now, Status = TOBPItemSyncStatus.ItemSync };
            branch.SetItemSyncObject(syncInfo);
            branch.UpdateItemSyncJson(serializer);
            var rst = db.UpdateItemSyncStatus(branch, branch.item_sync_info);
            if (rst.Succed == false)
            {
                MessageBox.Show(rst.Message);
                return;
            }
            RunMonitorTask(bindBranch);
        }

        /// <summary>
        /// The names under which the screen's pieces read the monitoring state: the bound branch
        /// (BindBranch, MatchShops, Branches), the matching flag (IsMatching, IsRunning,
        /// AllowRefresh) and the loaded page of unmatched items (ItemPage, UnmatchShops).
        /// </summary>
        private partial class MonitorInfo
        {
            /// <summary>No branch bound, no page loaded, not matching, not stopped.</summary>
            public void SetEmpty()
            {
                this.CurrentBranch = null;
                this.MonitorFlag = false;
                this.Stop = false;
                this.InMatchFlag = false;
                this.ItemMatch.SetEmpty();
            }

            public bool IsStopped { get { return Stop; } }

            public bool BranchBinded { get { return CurrentBranch != null; } }

            public BranchBindInfo BindBranch { get { return CurrentBranch; } }

            public void SetBranchBinded(BranchBindInfo branch)
            {
                this.CurrentBranch = branch;
            }

            /// <summary>Staff are typing matches: the unmatched list is not reloaded.</summary>
            public bool IsMatching { get { return InMatchFlag; } }

            public bool IsRunning { get { return InMatchFlag; } set { InMatchFlag = value; } }

            public bool AllowRefresh { get { return !InMatchFlag; } set { InMatchFlag = !value; } }

            public ItemMatchInfo ItemPage { get { return ItemMatch; } }

            public MonitorInfo Branches { get { return this; } }

            public MonitorInfo MatchShops { get { return this; } }

            public MonitorInfo UnmatchShops { get { return this; } }

            /// <summary>The bound branch as last read back from the database.</summary>
            public object Current { get { return GetCurrentBranch(); } }

            public TOBPBranchInfo GetCurrentBranch()
            {
                return CurrentBranch == null ? null : CurrentBranch.TOBPBranch;
            }

            public string CurrentBranchNo { get { return CurrentBranch == null ? null : CurrentBranch.BranchNo; } }

            public int CurrentPage { get { return ItemMatch.PageIndex; } }

            public int TotalPage { get { return ItemMatch.PageCount; } }
        }
    }
}
