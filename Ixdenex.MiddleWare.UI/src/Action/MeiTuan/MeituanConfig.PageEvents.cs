using System;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        private void tabControl1_SelectedIndexChanged(object s, EventArgs args)
        {
            // Monitoring is enabled only while the manage tab is selected; switching to any other
            // tab turns it off again.
            monitorInfo.MonitorFlag = (this.tabControl1.SelectedTab == this.tabPageManage);
        }

        private void ParentForm_FormClosed(object s, FormClosedEventArgs args)
        {
            // Closing the parent form signals the monitor to stop.
            monitorInfo.Stop = true;
        }

        private void RunMonitorTaskForCurrentBranch()
        {
            RunMonitorTask(monitorInfo.CurrentBranch);
        }

        /// <summary>
        /// The view's way back (the cancel button): it closes the host form, as a failed load does.
        /// </summary>
        private MeituanConfig Page { get { return this; } }

        private void SwitchBackMain()
        {
            this.ParentForm.Close();
        }

        /// <summary>
        /// Starts an item sync for the selected branch: a new task in the branch's item_sync_info,
        /// which the monitor then shows with its status and running time.
        /// </summary>
        private void StartSync()
        {
            BranchBindInfo bindBranch = monitorInfo.OnlineBranch;
            if (bindBranch == null)
                return;
            TOBPBranchInfo branch = db.QueryMeituanBranchInfo("", bindBranch.GetMtShopCode());
            if (BranchItemSync.Start(branch, serializer, db.UpdateItemSyncStatus))
                monitorInfo.Status = new MonitorStatus() { Branch = branch };
        }
    }
}
