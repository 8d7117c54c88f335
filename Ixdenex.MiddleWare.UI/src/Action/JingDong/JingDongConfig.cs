/*
 * Hosts the JingDong item-sync settings page and shows the live sync status for the JingDong
 * branch selected in the branch combo box. On load it repairs the database once per process, binds
 * the price-type and branch lists, and starts a monitor thread. The branch handler and the monitor
 * thread share monitorInfo: the handler records the selected branch, and the thread reads it. The
 * thread marshals each refresh onto the UI thread with Invoke, so RunMonitorTask can touch
 * controls directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;
using System.Threading;
using Tiger.Utility;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using RalriTix.Client.Model;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig : UserControl
    {
        /// <summary>
        /// Static, so a successful repair is shared by every instance in the process; after a
        /// failed repair it stays false and the next load tries again.
        /// </summary>
        static bool dbupdated = false;
        JingDongDbProvider db;
        BindingSource bsBranches = new BindingSource();
        BindingSource bsUnmatchedItems = new BindingSource();
        Dictionary<string, TOBPBranchInfo> sourceBranches;
        /// <summary>
        /// Shared between the UI thread, which writes the selected branch, and the monitor thread,
        /// which polls CurrentBranch, BranchBinded and Stop.
        /// </summary>
        MonitorInfo monitorInfo = new MonitorInfo();
        /// <summary>
        /// Passed to GetItemSyncObject to read a branch's stored sync state.
        /// </summary>
        TOBPJsonSerializer serializer = new TOBPJsonSerializer();

        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabGlobal;
        private TabPage tabPageManage;
        private DataGridView dgvBranches;
        private GroupBox groupBox1;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private GroupBox groupBox7;
        private GroupBox groupBox6;
        private Button btnSaveConfig;
        private Button btnCancelConfig;
        private CheckBox cb_sync_stock;
        private CheckBox cb_update_sell_status;
        private CheckBox cbMatchUpc;
        private TextBox txtWriteOffSalesman;
        private Label label6;
        private ComboBox cbxOrderAutoWriteOff;
        private Label label9;
        private TextBox txtFeeReturnOnlyWriteOffItem;
        private Label label18;
        private Label label19;
        private TextBox txtExcludeStockClasses;
        private Label label3;
        private CheckBox cb_sync_price;
        private ComboBox cmb_price_type;
        private TextBox txtExcludePriceClasses;
        private Label label2;
        private CheckBox cb_sync_spec;
        private CheckBox cb_3_stock_sync;
        private NumericUpDown tb_init_stock;
        private Label label4;
        private Panel panel4;
        private Label label5;
        private ComboBox cbxBranches;
        private Panel panelItemManager;
        private GroupBox groupBox9;
        private DataGridView dgvUnMatchedItems;
        private Panel panel5;
        private CheckBox cbxAutoSync;
        private Button btnNextPage;
        private Button btnPrevPage;
        private Button btnCancelMatch;
        private Label lblUnmatchedItemPageDesc;
        private Button btnStartMatch;
        private Button btnSaveMatch;
        private Button btnFirstPage;
        private Button btnLastPage;
        private Button btnIgnoreUnmatchedItems;
        private Panel panel6;
        private GroupBox groupBox10;
        private GroupBox groupBox8;
        private Label lblWarning;
        private Button btnStartSync;
        private TextBox txtCurrentStatus;
        private TextBox txtPrevSyncTime;
        private Label label8;
        private Label label7;
        private Button btnSyncStock;
        private TabPage tabHelper;
        private Label label12;
        private LinkLabel linkLabel1;
        private Label label11;
        private Label label10;
        private DataGridViewTextBoxColumn user_branch;
        private DataGridViewTextBoxColumn pid;
        private DataGridViewTextBoxColumn token;
        private DataGridViewTextBoxColumn 门店ID;
        private DataGridViewTextBoxColumn colSkuCode;
        private DataGridViewTextBoxColumn 泰格货号;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;

        public JingDongConfig()
        {
            InitializeComponent();
            this.Load += JingDongConfig_Load;
        }
        /// <summary>
        /// Builds a new connection on each call; the method is passed as a delegate so the provider
        /// can open connections when it needs them.
        /// </summary>
        SqlConnection GetConnection()
        {
            return new SqlConnection(GlobalHelper._Global.GetConnectionString());
        }
        void JingDongConfig_Load(object sender, EventArgs e)
        {
            string msg;
            // Skips all database and thread work when the control is hosted in the designer.
            if (DesignMode) return;
            db = new JingDongDbProvider(GetConnection, null, GlobalHelper._Global._MiddleWareArgs.ProductType);
            if (!dbupdated)
            {
                // Runs only until one repair succeeds; on failure the load shows an error, closes
                // the parent form and returns, so the grids and the monitor are never set up.
                dbupdated = db.RunDbRepair();
                if (!dbupdated)
                {
                    MessageBox.Show("数据库更新失败！", "错误信息");
                    ParentForm.Close();
                    return;
                }
            }
            dgvUnMatchedItems.AutoGenerateColumns = false;
            // Anonymous items bound through DisplayMember "value" and ValueMember "key"; the empty
            // key stands for the unset choice, and "0" to "6" pick the price variants.
            cmb_price_type.DataSource = new List<object>
            {
                new { key = "", value = "未设置" },
                new { key = "0", value = "零售价" },
                new { key = "1", value = "批发价" },
                new { key = "2", value = "零售价(会员价)" },
                new { key = "3", value = "零售价(自定义1价)" },
                new { key = "4", value = "零售价(自定义2价)" },
                new { key = "5", value = "零售价(自定义5价)" },
                new { key = "6", value = "批发价(自定义5价)" }
            };
            cmb_price_type.DisplayMember = "value";
            cmb_price_type.ValueMember = "key";
            dgvBranches.AutoGenerateColumns = false;
            dgvBranches.EditMode = DataGridViewEditMode.EditOnEnter;
            if (!RefreshData(out msg))
            {
                MessageBox.Show("数据加载失败", msg);
                ParentForm.Close();
                return;
            }
            cbxBranches.DropDownStyle = ComboBoxStyle.DropDownList;
            // ValueMember branch_id lets the selected value be read as the branch id, while each
            // item remains a BranchBindInfo for the monitor.
            cbxBranches.DataSource = db.GetJingDongBranches().Select(x => new BranchBindInfo(x)).ToList();
            cbxBranches.DisplayMember = "DisplayName";
            cbxBranches.ValueMember = "branch_id";
            cbxBranches.Refresh();
            // Called by hand because the handler is subscribed only below, after DataSource is
            // set; this seeds monitorInfo with the initial selection.
            CbxBranches_SelectedIndexChanged(null, null);

            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            ParentForm.FormClosed += ParentForm_FormClosed;
            cbxBranches.SelectedIndexChanged += CbxBranches_SelectedIndexChanged;

            // Started last, after monitorInfo holds a branch and the controls it updates are
            // configured.
            Thread monitorThread = new Thread(ItemSyncMonitorSchedule);
            monitorThread.Start();
            colSkuCode.ReadOnly = true;
            lblWarning.Text = "";
            lblWarning.ForeColor = Color.Red;
        }
        void CbxBranches_SelectedIndexChanged(object sender, EventArgs e)
        {
            monitorInfo.SetBranchBinded(cbxBranches.SelectedItem as BranchBindInfo);
        }
        /// <summary>
        /// 监控线程
        /// </summary>
        void ItemSyncMonitorSchedule()
        {
            // Holds the branch refreshed most recently; it keeps its old value while no branch is
            // bound, so the wait loop compares against that.
            BranchBindInfo prev = null;
            int waitCount;
            while (!monitorInfo.Stop)
            {
                if (monitorInfo.BranchBinded)
                {
                    prev = monitorInfo.CurrentBranch;
                    // Invoke blocks until the UI thread has run the refresh, so two refreshes
                    // never overlap.
                    this.Invoke(new MethodInvoker(() => RunMonitorTask(prev)));
                }
                waitCount = 0;
                // Waits up to 80 × 500 ms = 40 seconds between refreshes. If the selection
                // changes, for example 12 seconds in, the loop ends within 500 ms and the new
                // branch is refreshed at once. Stop is checked after each sleep.
                while (waitCount < 80 && monitorInfo.CurrentBranch == prev)
                {
                    System.Threading.Thread.Sleep(500);
                    if (monitorInfo.Stop) return;
                    waitCount++;
                }
            }
        }
        /// <summary>
        /// 执行数据同步任务
        /// </summary>
        BranchBindInfo RunMonitorTask(BranchBindInfo bindBranch)
        {
            string statusText;
            // The item panel is enabled only while a branch is bound.
            panelItemManager.Enabled = bindBranch != null;
            if (bindBranch == null)
                return bindBranch;

            var br = db.QueryJingDongBranchInfo("", bindBranch.branch_id);
            // Stores the branch on monitorInfo.CurrentBranch, which may already point to a newer
            // selection than bindBranch.
            monitorInfo.CurrentBranch.SetTOBPBranch(br);
            var sync = br.GetItemSyncObject(serializer);
            // With no stored sync state or no previous sync time, this returns before the status
            // text, warning and unmatched-item grid are updated.
            if (sync == null || !sync.PrevSyncTime.HasValue)
            {
                txtPrevSyncTime.Text = "暂无";
                return bindBranch;
            }
            // The text in the custom format is copied literally; only the MM-dd HH:mm:ss parts
            // take values from the time.
            txtPrevSyncTime.Text = sync.PrevSyncTime.Value.ToString("上次同步：MM-dd HH:mm:ss");
            var task = br.GetItemSyncObject(serializer).Current;
            // Cleared on each refresh, so the warning shows only while the latest task is
            // Terminated.
            lblWarning.Text = "";
            if (task != null)
            {
                statusText = "";
                statusText = Enum.GetName(typeof(TOBPItemSyncStatus), (int)task.Status);
                // Shows CompletedItems when it is above zero, and otherwise estimates 200 items
                // per completed page: CompletedItems 0 and CompletedPages 3 gives 600.
                statusText += string.Format("\r\n当前页：{0}", task.CompletedItems > 0 ? task.CompletedItems : task.CompletedPages * 200);
                if (task.Status == TOBPItemSyncStatus.Terminated)
                {
                    lblWarning.Text = "金蝶(京东)门店(仓库)因下列泰格门店同时对接而被终止";
                }
                txtCurrentStatus.Text = statusText;
            }
            else
            {
                txtCurrentStatus.Text = "暂无";
            }
            // The MatchLocker lock serialises this check with other code that sets InMatchFlag, so
            // the unmatched-item list is reloaded at page 0 only while no match is in progress.
            lock (monitorInfo.MatchLocker)
            {
                if (!monitorInfo.InMatchFlag)
                    ShowNotMatchedItems(bindBranch.TOBPBranch, 0);
            }
            // The return value is discarded by the Invoke call in the monitor loop.
            return bindBranch;
        }
    }
}
