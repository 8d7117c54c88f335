/*
 * Configures the per-store binding of this middleware with Meituan branches and shows each
 * branch's item-sync task state. The Load handler repairs the database once per process, fills the
 * price-type and branch pickers, and then starts a monitor thread. That thread and the UI thread
 * share monitorInfo: the UI writes the selected branch into it, and the thread marshals status
 * refreshes back onto the UI thread through Invoke. RunMonitorTask reads a branch's sync record
 * into the status boxes and reloads unmatched items only while no match is in progress.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        #region 成员变量

        /// <summary>
        /// Static, so the repair runs once per process after it succeeds; a failed repair leaves it
        /// false and is retried on the next load.
        /// </summary>
        static bool dbupdated = false;
        private Ixdenex.MiddleWare.Business.TOBP.MeituanDbProvider db = null;
        /// <summary>
        /// Created here rather than in InitializeComponent, which only calls BeginInit on these
        /// sources and sets their item types, so they must already exist when it runs.
        /// </summary>
        private BindingSource bsBranches = new BindingSource();
        private BindingSource bsUnmatchedItems = new BindingSource();
        Dictionary<string, Ixdenex.TOBPService.Client.Abstracts.Models.TOBPBranchInfo> sourceBranches = null;// 源门店
        /// <summary>
        /// Shared between the UI thread and the monitor thread, so it is created before
        /// InitializeComponent and before Load can start that thread.
        /// </summary>
        MonitorInfo monitorInfo = null;
        /// <summary>
        /// 序列化器
        /// </summary>
        TOBPJsonSerializer serializer;
        #endregion
        public MeituanConfig()
        {
            monitorInfo = new MonitorInfo()
            {
                Stopped = false,
                IsSyncing = false
            };
            serializer = new TOBPJsonSerializer();
            InitializeComponent();
            Load += MeituanConfig_Load;
        }
        private SqlConnection GetConnection()
        {
            return new SqlConnection(GlobalHelper._Global.GetConnectionString());
        }
        private void MeituanConfig_Load(object sender, EventArgs e)
        {
            // Skips all database work when the control is hosted in the designer.
            if (this.DesignMode)
                return;

            // The factory hands out a new SqlConnection on each call, so the provider decides when
            // connections open and close.
            db = new MeituanDbProvider(() => this.GetConnection(), null, GlobalHelper._Global._MiddleWareArgs.ProductType);
            if (!dbupdated)
            {
                dbupdated = db.RunDbRepair();
                if (!dbupdated)
                {
                    MessageBox.Show("数据库版本已过期，将无法完成绑定,请联系研发团队", "提示");
                    this.ParentForm.Close();
                    return;
                }
            }

            dgvUnMatchedItems.AutoGenerateColumns = false;
            // SelectedValue yields the Value string of the chosen entry, for example
            // "member_price" when the user picks 会员价.
            cmb_price_type.DataSource = new System.Collections.Generic.List<object>() {
                new {Value="retail_price",DisplayValue="零售价"},
                new {Value="member_price",DisplayValue="会员价"},
                new {Value="vip_price",DisplayValue="批发价"},
                new {Value="history_price",DisplayValue="历史零售价"},
                new {Value="member_price1",DisplayValue="会员价1"},
                new {Value="member_price2",DisplayValue="会员价2"},
                new {Value="member_price3",DisplayValue="会员价3"} };
            cmb_price_type.DisplayMember = "DisplayValue";
            cmb_price_type.ValueMember = "Value";

            dgvBranches.AutoGenerateColumns = false;
            dgvBranches.EditMode = DataGridViewEditMode.EditOnEnter;

            string errorText;
            if (!RefreshData(out errorText))
            {
                MessageBox.Show("加载门店数据失败", errorText);
                this.ParentForm.Close();
                return;
            }

            cbxBranches.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBranches.DataSource = db.GetMeituanBranches().Select(branch => new BranchBindInfo(branch)).ToList();
            cbxBranches.DisplayMember = "user_branch";
            cbxBranches.ValueMember = "pid";
            cbxBranches.Refresh();
            // Called by hand to seed monitorInfo.OnlineBranch with the initial selection, because
            // the handler is only attached a few lines later.
            CbxBranches_SelectedIndexChanged(null, null);

            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            this.ParentForm.FormClosed += ParentForm_FormClosed;
            cbxBranches.SelectedIndexChanged += CbxBranches_SelectedIndexChanged;

            // Runs until monitorInfo.Stopped is set; nothing here marks it as a background thread.
            new Thread(ItemSyncMonitorSchedule).Start();

            colSkuCode.ReadOnly = true;
            lblWarning.Text = "";
            lblWarning.ForeColor = Color.Red;
        }
        /// <summary>
        /// 服务状态同步线程
        /// </summary>
        private void ItemSyncMonitorSchedule()
        {
            StatusRefreshContext context = new StatusRefreshContext();
            context.owner = this;
            context.prev = null;
            while (!monitorInfo.Stopped)
            {
                if (monitorInfo.NeedRefresh)
                {
                    context.prev = monitorInfo.Status;
                    // Invoke blocks until Refresh finishes on the UI thread, so context.prev
                    // cannot change again mid-refresh.
                    this.Invoke(new MethodInvoker(context.Refresh));
                }

                // Waits at most 80 × 500 ms = 40 s, leaves early once the shared Status differs
                // from the one last shown, and checks Stopped every half second.
                for (int j = 0; j < 80; ++j)
                {
                    if (monitorInfo.Status != context.prev)
                        break;
                    System.Threading.Thread.Sleep(500);
                    if (monitorInfo.Stopped)
                        return;
                }
            }
        }
        private BranchBindInfo RunMonitorTask(BranchBindInfo bindBranch)
        {
            Ixdenex.TOBPService.Client.Abstracts.Models.TOBPBranchInfo branchInfo = null;
            Ixdenex.TOBPService.Client.Abstracts.Models.TOBPItemSyncTaskInfo itemSyncTask = null;
            string taskInfoText = null;

            // A null branch hides the item panel and returns without touching the database.
            panelItemManager.Visible = bindBranch != null;
            if (bindBranch == null)
                return bindBranch;

            branchInfo = db.QueryMeituanBranchInfo("", bindBranch.GetMtShopCode());
            monitorInfo.Status.Branch = branchInfo;
            txtPrevSyncTime.Text = ((Ixdenex.TOBPService.Client.Abstracts.Models.TOBPItemSyncInfo)branchInfo.GetItemSyncObject(serializer)).PrevSyncTime == null ? "无记录" : ((Ixdenex.TOBPService.Client.Abstracts.Models.TOBPItemSyncInfo)branchInfo.GetItemSyncObject(serializer)).PrevSyncTime.Value.ToString("yyyy年MM月dd日 HH:mm:ss");
            itemSyncTask = (Ixdenex.TOBPService.Client.Abstracts.Models.TOBPItemSyncTaskInfo)((Ixdenex.TOBPService.Client.Abstracts.Models.TOBPItemSyncInfo)branchInfo.GetItemSyncObject(serializer)).Current;
            lblWarning.Text = "";

            if (itemSyncTask == null)
            {
                txtCurrentStatus.Text = "无记录";
            }
            else
            {
                taskInfoText = Enum.GetName(typeof(TOBPItemSyncStatus), (int)itemSyncTask.Status);
                // When no elapsed time is reported, the queue position is shown scaled by 200;
                // position 3 displays 600 seconds.
                taskInfoText = taskInfoText + string.Format("，已运行时间：{0} 秒", itemSyncTask.ElapsedSeconds > 0 ? itemSyncTask.ElapsedSeconds : itemSyncTask.QueuePosition * 200);
                if (itemSyncTask.CompletedTime != null)
                {
                    lblWarning.Text = "请更新该门店的门店账户绑定授权信息";
                }
                txtCurrentStatus.Text = taskInfoText;
            }

            // MatchLocker keeps this reload from running while a match is in progress, so an open
            // match's rows are not replaced; the list restarts at page 0.
            lock (monitorInfo.MatchLocker)
            {
                if (!monitorInfo.IsSyncing)
                {
                    ShowNotMatchedItems(bindBranch.GetOnlineBranch(), 0);
                }
            }
            return bindBranch;
        }
        private void CbxBranches_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as cast gives null when nothing is selected or the item is not a BranchBindInfo.
            this.monitorInfo.OnlineBranch = cbxBranches.SelectedItem as BranchBindInfo;
        }
    }
}
