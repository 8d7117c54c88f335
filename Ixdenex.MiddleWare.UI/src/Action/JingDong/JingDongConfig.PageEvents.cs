/*
 * Ties tab switching and parent-form closing to flags on the shared monitorInfo, and starts a
 * monitor task for its current branch.
 */
using System;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using GlobalHelper = Ixdenex.MiddleWare.Business.GlobalHelper;
using JingDongDbProvider = Ixdenex.MiddleWare.Business.TOBP.JingDongDbProvider;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig : UserControl
    {
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag is true only while the manage tab is selected; switching to any other tab
            // sets it back to false.
            monitorInfo.MonitorFlag = tabControl1.SelectedTab == tabPageManage;
        }

        private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Nothing in this file sets Stop back to false.
            monitorInfo.Stop = true;
        }

        private void RunCurrentBranchMonitor()
        {
            RunMonitorTask(monitorInfo.CurrentBranch);
        }
    }
}
