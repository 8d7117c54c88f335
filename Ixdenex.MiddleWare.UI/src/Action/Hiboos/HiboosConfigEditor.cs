/*
 * Edits settings kept as system options whose keys all start with "Hiboos.". Load reads every
 * option with that prefix into a dictionary once, fills the controls from it with defaults, loads
 * branches from the Branch table and log names from a Hiboos folder, and only then attaches the
 * change handlers. Save validates, then writes each control's value back under its prefixed key,
 * together with the checked branch numbers and an is_opend flag, and closes the host form with OK.
 * The pause, resume and full-sync buttons each write one option at once, apart from Save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.Hiboos
{
    public partial class HiboosConfigEditor : UserControl
    {
        /// <summary>
        /// Filled only in Load outside design mode; GetValue and LoadBranches read it, so they must
        /// run after that point.
        /// </summary>
        Dictionary<string, string> options;
        /// <summary>
        /// Read from is_opend in Load and used only to choose the save button's caption.
        /// </summary>
        bool isOpend = false;

        public HiboosConfigEditor()
        {
            InitializeComponent();
            // Load assigns stored periods straight into these controls, and NumericUpDown rejects
            // a Value outside Minimum..Maximum with an exception, so stored values must lie in
            // 5..60 and 5..30.
            nudUploadPeriod.Maximum = 60;
            nudUploadPeriod.Minimum = 5;
            nudOrderQueryPeriodMin.Minimum = 5;
            nudOrderQueryPeriodMin.Maximum = 30;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows a message and returns
        /// false; it reads bindingSource1.DataSource as the BranchInfo array that LoadBranches set.
        /// </summary>
        private bool ValidateInput()
        {

            if (string.IsNullOrEmpty(txtAppId.Text))
            {
                txtAppId.Focus();
                MessageBox.Show("请输入AppId", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (string.IsNullOrEmpty(txtAppSecrect.Text))
            {
                txtAppSecrect.Focus();
                MessageBox.Show("请输入AppSecrect", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }

            // With EditOnEnter, a checkbox the user just clicked may still be in edit mode;
            // committing it here makes the Checked count include that cell.
            dataGridView1.EndEdit();
            var needAuditlist = (this.bindingSource1.DataSource as BranchInfo[]).Count(p => p.Checked);
            // More than one checked branch is refused, while none checked passes.
            if (needAuditlist > 1)
            {
                dataGridView1.Focus();
                MessageBox.Show("仅支持授权单个门店");
                return false;
            }

            // The code is optional: empty or spaces-only text skips the database lookup.
            var a = txtFeeReturnOnlyWriteOffItem.Text.Trim();
            if (!string.IsNullOrEmpty(a))
            {
                // The same entered code is matched against person_id or payvendor_name, so
                // either column may hold it.
                string v = "select vendor_id from payvendor where person_id=@code or payvendor_name=@code";
                using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    // The first matching vendor_id is used, and null means no row matched.
                    var vendorId = conn.Query<string>(v, new { code = a }).ToArray().FirstOrDefault();
                    if(vendorId == null)
                    {
                        MessageBox.Show("请输入正确的支付工具编码");
                        return false;
                    }
                    // Only a vendor_id of "0", after trimming, is accepted.
                    if (vendorId.Trim() != "0")
                    {
                        MessageBox.Show("仅支持选择微回吧支付工具");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Saves nothing unless validation passes; otherwise it builds 16 prefixed keys and writes
        /// each with SetSysOptionValue.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!ValidateInput())
            {
                return;
            }

            var htDay = new Dictionary<string, string>();
            htDay[AppendPrefix("app_id")] = txtAppId.Text;
            htDay[AppendPrefix("app_secret")] = txtAppSecrect.Text;
            htDay[AppendPrefix("class_code")] = txtExcludeClasses.Text;
            htDay[AppendPrefix("upload_period")] = nudUploadPeriod.Value.ToString();
            htDay[AppendPrefix("order_query_period_min")] = nudOrderQueryPeriodMin.Value.ToString();
            // Combo boxes are stored by index, not text: choosing "价格3" stores "2", and Load
            // restores the same index.
            htDay[AppendPrefix("price_type")] = cbxPriceTypes.SelectedIndex.ToString();
            htDay[AppendPrefix("class_tiers")] = cbxClassTiers.SelectedIndex.ToString();
            htDay[AppendPrefix("upload_spec_price")] = cbxUploadSpecPrices.SelectedIndex.ToString();
            htDay[AppendPrefix("special_price_classes")] = txtSpecialPriceClasses.Text;
            htDay[AppendPrefix("fee_return_only_write_off_item")] = txtFeeReturnOnlyWriteOffItem.Text.Trim();
            // Two-choice combos map index 0 to "true" and anything else to "false", matching the
            // "true" test Load applies to read them back.
            htDay[AppendPrefix("test_flag")] = cbxTestFlag.SelectedIndex == 0 ? "true" : "false";
            htDay[AppendPrefix("order_auto_write_off")] = cbxOrderAutoWriteOff.SelectedIndex == 0 ? "true" : "false";
            htDay[AppendPrefix("cost_sync")] = chxCostSync.Checked ? "true" : "false";
            // This key must be spelled exactly as in Load, or the saved value will not be found
            // again.
            htDay[AppendPrefix("use_setle_amount_as_order_total")] = cbxUseSettleAmountAsOrderTotal.SelectedIndex == 0 ? "true" : "false";

            var branches = this.bindingSource1.DataSource as BranchInfo[];
            // Checked branches "001" and "003" would give "001,003"; after validation at most one
            // number is written.
            string checkedBranchNos = string.Join(",", branches.Where(p => p.Checked).Select(p => p.BranchNo).ToArray());
            htDay[AppendPrefix("branchNos")] = checkedBranchNos;

            // Written as "true" on every successful save, so the next Load captions the button 保存
            // instead of 开通.
            htDay[AppendPrefix("is_opend")] = "true";

            foreach (var kv in htDay)
            {
                GlobalHelper._Global.SetSysOptionValue(kv.Key, kv.Value);
            }
            // Setting the host form's DialogResult closes a form shown with ShowDialog and tells
            // the caller the save happened.
            this.FindForm().DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }

        private string AppendPrefix(string key)
        {
            return "Hiboos." + key;
        }

        /// <summary>
        /// The default is used only when the key is absent; a stored empty string is returned as
        /// is.
        /// </summary>
        private string GetValue(string key, string defaultVal)
        {
            string val = "";
            if (options.TryGetValue(AppendPrefix(key), out val))
            {
                return val;
            }
            return defaultVal;
        }

        private void HiboosConfigEditor_Load(object sender, EventArgs e)
        {
            // Set before the DesignMode check so the designer also shows a selection, the third
            // item "3".
            cbxClassTiers.SelectedIndex = 2;
            // Database and file access are skipped while the control is hosted in the designer.
            if (!this.DesignMode)
            {
                options = GlobalHelper._Global.GetSysOptionValuesByKeyPrefix("Hiboos.");

                txtAppId.Text = GetValue("app_id", "");
                txtAppSecrect.Text = GetValue("app_secret", "");
                txtExcludeClasses.Text = GetValue("class_code", "");
                txtSpecialPriceClasses.Text = GetValue("special_price_classes", "");
                // Text that does not parse falls back to 10, but parsed numbers go in unchecked.
                nudUploadPeriod.Value = int.TryParse(GetValue("upload_period", "10"), out int period) ? period : 10;
                nudOrderQueryPeriodMin.Value = int.TryParse(GetValue("order_query_period_min", "10"), out int min) ? min : 10;
                cbxPriceTypes.SelectedIndex = int.TryParse(GetValue("price_type", "0"), out int plevel) ? plevel : 0;
                // Items are "1" to "5", so indexes outside 0..4 fall back to 2: stored "7" or "-1"
                // both select "3".
                cbxClassTiers.SelectedIndex = int.TryParse(GetValue("class_tiers", "2"), out int tiers) ? (tiers < 0 || tiers > 4 ? 2 : tiers) : 2;
                // The comparison is exact, so a stored "True" selects index 1.
                cbxTestFlag.SelectedIndex = GetValue("test_flag", "true") == "true" ? 0 : 1;
                chxCostSync.Checked = GetValue("cost_sync", "false") == "true";
                cbxOrderAutoWriteOff.SelectedIndex = GetValue("order_auto_write_off", "true") == "true" ? 0 : 1;
                cbxUseSettleAmountAsOrderTotal.SelectedIndex = GetValue("use_setle_amount_as_order_total", "true") == "true" ? 0 : 1;
                var lUploadSpecPrice = int.TryParse(GetValue("upload_spec_price", "0"), out int lsp) ? lsp : 0;
                cbxUploadSpecPrices.SelectedIndex = lUploadSpecPrice;
                // Called directly because the handler is only attached below.
                OnUploadSpecialPriceTypeChange();

                isOpend = GetValue("is_opend", "false") == "true";
                btnSave.Text = isOpend ? "保存" : "开通";

                // Read only for display here; the pause and resume buttons write this flag.
                var isPaused = GetValue("is_paused", "false") == "true";
                lblServiceStatus.Text = isPaused ? "已暂停" : "运行中";
                lblServiceStatus.ForeColor = isPaused ? Color.Red : Color.Green;

                // Stored text is shown as is, with "/" when the key is absent.
                lblLastItemFullSyncTime.Text = GetValue("task_item_last_time", "/");
                lblLastPriceFullSyncTime.Text = GetValue("task_price_last_time", "/");
                lblLastStockFullSyncTime.Text = GetValue("task_inventory_last_time", "/");

                LoadBranches();
                LoadLogs();

                // Attached after all initial values are set, so loading does not fire these
                // handlers.
                cbxUploadSpecPrices.SelectedIndexChanged += CbxUploadSpecPrices_SelectedIndexChanged;
                cbxOrderAutoWriteOff.SelectedIndexChanged += CbxOrderAutoWriteOff_SelectedIndexChanged;

                txtFeeReturnOnlyWriteOffItem.Text = GetValue("fee_return_only_write_off_item", "");
            }
        }

        /// <summary>
        /// Picking 否 (index 1) forces the settle-amount choice to 否 and locks it; picking 是 unlocks
        /// it but leaves its current value.
        /// </summary>
        private void CbxOrderAutoWriteOff_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(cbxOrderAutoWriteOff.SelectedIndex == 1)
            {
                cbxUseSettleAmountAsOrderTotal.SelectedIndex = 1;
                cbxUseSettleAmountAsOrderTotal.Enabled = false;
            }
            else
            {
                cbxUseSettleAmountAsOrderTotal.Enabled = true;
            }
        }

        private void CbxUploadSpecPrices_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnUploadSpecialPriceTypeChange();
        }

        /// <summary>
        /// The special-price class box is disabled only for 不上传 (index 0).
        /// </summary>
        private void OnUploadSpecialPriceTypeChange()
        {
            txtSpecialPriceClasses.Enabled = cbxUploadSpecPrices.SelectedIndex != 0;
        }


        /// <summary>
        /// For a DropDownList combo, Text is the selected item and is empty when nothing is
        /// selected.
        /// </summary>
        private void btnViewLog_Click(object sender, EventArgs e)
        {
            if(!string.IsNullOrEmpty(cbxLogs.Text))
            {
                ViewLog(cbxLogs.Text);
            }
        }

        /// <summary>
        /// The name is rebuilt into a path: "a" becomes BaseDirectory\Hiboos\Hiboos.a.txt, the
        /// reverse of the trimming in LoadLogs.
        /// </summary>
        private void ViewLog(string logName)
        {
            var logPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hiboos"), "Hiboos." + logName + ".txt");
            Process.Start("notepad.exe", logPath);
        }


        /// <summary>
        /// Marks a branch checked when its BranchNo exactly equals one of the saved comma-separated
        /// numbers, then binds the array with checked branches first.
        /// </summary>
        void LoadBranches()
        {
            string branches = GetValue("branchNos", "");
            string[] branchNos = branches.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            string sql = @"select BranchNo, BranchName  from Branch";

            using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
            {
                var branch_list = conn.Query<BranchInfo>(sql).ToArray();
                for (int i = 0; i < branch_list.Length; i++)
                {
                    BranchInfo b = branch_list[i];
                    if (Array.IndexOf(branchNos, b.BranchNo) > -1)
                    {
                        b.Checked = true;
                    }
                }

                // Descending on a bool puts true before false, and OrderByDescending is stable, so
                // the query's order is kept within each group.
                this.bindingSource1.DataSource = branch_list.OrderByDescending(p => p.Checked).ToArray();
            }
            dataGridView1.DataSource = bindingSource1;
            dataGridView1.Refresh();
            // EditOnEnter lets a single click start editing the checkbox cell.
            dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        void LoadLogs()
        {
            cbxLogs.Items.Clear();

            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hiboos");
            var logNames = new List<string>();
            // A missing Hiboos folder under the base directory yields an empty log list.
            var files = Directory.Exists(path) ? Directory.GetFiles(path) : new string[0];
            for (int i = 0; i < files.Length; i++)
            {
                var fname = Path.GetFileNameWithoutExtension(files[i]);
                if(fname.StartsWith("Hiboos"))
                {
                    // Drops "Hiboos" plus one separator character: file "Hiboos.a.txt" gives "a".
                    var display = fname.Substring("Hiboos".Length + 1);
                    logNames.Add(display);
                }
            }
            // Names are listed in descending string order.
            foreach (var fname in logNames.OrderByDescending(p => p))
            {
                cbxLogs.Items.Add(fname);
            }
        }

        /// <summary>
        /// Takes effect without Save; the label is updated locally, not re-read from the stored
        /// option.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            //暂停
            GlobalHelper._Global.SetSysOptionValue(AppendPrefix("is_paused"), "true");
            MessageBox.Show("暂停命令已发送（如果A5还在继续上传请稍等片刻）");
            lblServiceStatus.Text = "已暂停";
            lblServiceStatus.ForeColor = Color.Red;
        }

        private void btnResume_Click(object sender, EventArgs e)
        {
            GlobalHelper._Global.SetSysOptionValue(AppendPrefix("is_paused"), "false");
            MessageBox.Show("继续命令已发送，一般样码会在2分钟内完成上传任务");
            lblServiceStatus.Text = "运行中";
            lblServiceStatus.ForeColor = Color.Green;
        }

        /// <summary>
        /// Sets a single task flag to "true"; this control never clears it, and the last-sync
        /// labels change only when Load runs again.
        /// </summary>
        private void btnItemFullSync_Click(object sender, EventArgs e)
        {
            GlobalHelper._Global.SetSysOptionValue(AppendPrefix("task_item_xepected"), "true");
            MessageBox.Show("命令已发送，一般会在2分钟内完成");
        }

        private void btnPriceFullSync_Click(object sender, EventArgs e)
        {
            GlobalHelper._Global.SetSysOptionValue(AppendPrefix("task_price_xepected"), "true");
            MessageBox.Show("命令已发送，一般会在2分钟内完成");
        }

        private void btnInventoryFullSync_Click(object sender, EventArgs e)
        {
            GlobalHelper._Global.SetSysOptionValue(AppendPrefix("task_inventory_xepected"), "true");
            MessageBox.Show("命令已发送，一般会在2分钟内完成");
        }

        /// <summary>
        /// Dapper fills BranchNo and BranchName from the query's columns; Checked is not selected,
        /// so it stays false until LoadBranches sets it, and the grid binds all three by
        /// DataPropertyName.
        /// </summary>
        private class BranchInfo
        {
            public string BranchNo { get; set; }

            public string BranchName { get; set; }

            public bool Checked { get; set; }
        }
    }
}
