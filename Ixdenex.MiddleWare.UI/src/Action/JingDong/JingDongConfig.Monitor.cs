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
            BranchBindInfo bindBranch = monitorInfo.CurrentBranch;
            if (bindBranch == null)
                return;
            TOBPBranchInfo branch = db.QueryJingDongBranchInfo("", bindBranch.branch_id);
            if (BranchItemSync.Start(branch, serializer, db.UpdateItemSyncStatus))
                RunMonitorTask(bindBranch);
        }

        /// <summary>
        /// The monitoring state's reset and the bound branch as the screen's pieces read it
        /// (its number, and the branch as last read back from the database).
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

            public bool BranchBinded { get { return CurrentBranch != null; } }

            public void SetBranchBinded(BranchBindInfo branch)
            {
                this.CurrentBranch = branch;
            }

            /// <summary>The bound branch as last read back from the database.</summary>
            public TOBPBranchInfo GetCurrentBranch()
            {
                return CurrentBranch == null ? null : CurrentBranch.TOBPBranch;
            }

            public string CurrentBranchNo { get { return CurrentBranch == null ? null : CurrentBranch.BranchNo; } }
        }
    }
}
