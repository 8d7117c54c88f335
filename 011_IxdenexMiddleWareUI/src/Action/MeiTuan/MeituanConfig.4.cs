using System;
using System.Windows.Forms;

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
    }
}
