/*
 * Edits the TigerPay payment settings in a user control. The constructor loads the saved settings
 * and the channel list into the fields, and the selected tab page decides which payment method is
 * saved as first_pay. The OK button validates the fields, writes the settings back and, for the ls
 * method, asks the middleware service to reload them. On the ls tab, a grid of channel-to-merchant
 * rows is edited by the add button, a single click and a double click, and that grid is saved as
 * ls_branch_machs. The middleware URLs that get saved come from system options; the disabled URL
 * boxes only serve for comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.TOBPService.Client;

namespace Ixdenex.MiddleWare.UI.Action.TigerPay
{
    /// <summary>
    /// 龙支付设置
    /// </summary>
    public partial class UBaseSet : UserControl
    {
        /// <summary>
        /// Starts with only the ls tab offered; the saved first_pay may then add back and select
        /// one other tab. Any exception while loading is shown in a message box, leaving whatever
        /// fields were filled so far.
        /// </summary>
        public UBaseSet()
        {
            InitializeComponent();
            string error = "";
            try
            {
                tabControl1.SelectedTab = tab_ls;
                tabControl1.TabPages.Remove(tab_ccb);
                tabControl1.TabPages.Remove(tab_fy);
                tabControl1.TabPages.Remove(tab_cib);
                List<ListSource> branches = new List<ListSource>();
                // If the channel list can't be read, the combo box gets no data source, so
                // SelectedValue stays null and the add handler refuses to add rows.
                if (TigerPayHelper._TigerPayHelper.GetBranchList(ref branches, ref error))
                {
                    cmb_branch_type.DataSource = branches;
                    // The combo box shows VALUE2, but the grid and the saved dictionary use
                    // VALUE1, which the click handler feeds back through SelectedValue.
                    cmb_branch_type.DisplayMember = "VALUE2";
                    cmb_branch_type.ValueMember = "VALUE1";
                }

                Models.OpenToolInfo.TigerPaySettingInfo tpSettinginfo = null;
                // Fields are filled only when a stored setting with a non-empty central URL
                // exists; otherwise just the open-branch state below is applied.
                if(TigerPayHelper._TigerPayHelper.GetDatabaseTigerPayInfo(out tpSettinginfo, ref error))
                {
                    if (!string.IsNullOrEmpty(tpSettinginfo.MiddleWareUrl))
                    {
                        // Setting Checked raises CheckedChanged, which already syncs the
                        // branch-select button.
                        cb_OpenBranch.Checked = tpSettinginfo.IsOpenBranch;
                        tb_ccb_branchno.Text = tpSettinginfo.ccb_branchno;
                        tb_ccb_mchid.Text = tpSettinginfo.ccb_mchid;
                        tb_ccb_posid.Text = tpSettinginfo.ccb_posid;
                        rtb_ccb_key.Text = tpSettinginfo.ccb_mchkey;
                        tb_fy_mchid.Text = tpSettinginfo.fy_mchid;
                        tb_ls_mchid.Text = tpSettinginfo.ls_mchid;
                        tb_cib_mchid.Text = tpSettinginfo.cib_mchid;
                        cb_nouploadItem.Checked = tpSettinginfo.nouploaditem;
                        tb_cib_mchkey.Text = tpSettinginfo.cib_mchkey;

                        string firstPay = tpSettinginfo.first_pay;
                        // first_pay decides which payment tab is visible and selected. For ls, all
                        // other tabs are removed again, and an unrecognised value keeps the
                        // default ls-only view.
                        if (firstPay == "ccb")
                        {
                            if (!tabControl1.TabPages.Contains(tab_ccb))
                            {
                                tabControl1.TabPages.Add(tab_ccb);
                            }
                            tabControl1.SelectedTab = tab_ccb;
                        }
                        else if (firstPay == "fy")
                        {
                            if (!tabControl1.TabPages.Contains(tab_fy))
                            {
                                tabControl1.TabPages.Add(tab_fy);
                            }
                            tabControl1.SelectedTab = tab_fy;
                        }
                        else if (firstPay == "ls")
                        {
                            tabControl1.SelectedTab = tab_ls;
                            if (tabControl1.TabPages.Contains(tab_cib))
                            {
                                tabControl1.TabPages.Remove(tab_cib);
                            }
                            if (tabControl1.TabPages.Contains(tab_ccb))
                            {
                                tabControl1.TabPages.Remove(tab_ccb);
                            }
                            if (tabControl1.TabPages.Contains(tab_fy))
                            {
                                tabControl1.TabPages.Remove(tab_fy);
                            }
                        }
                        else if (firstPay == "cib")
                        {
                            if (!tabControl1.TabPages.Contains(tab_cib))
                            {
                                tabControl1.TabPages.Add(tab_cib);
                            }
                            tabControl1.SelectedTab = tab_cib;
                        }

                        if (!string.IsNullOrEmpty(tpSettinginfo.MiddleWareUrl))
                        {
                            tb_MiddleWareUrl.Text = tpSettinginfo.MiddleWareUrl;
                        }
                        if (!string.IsNullOrEmpty(tpSettinginfo.BranchMiddleWareUrl))
                        {
                            tb_BranchMidderWareUrl.Text = tpSettinginfo.BranchMiddleWareUrl;
                        }

                        if (tpSettinginfo.ls_branch_machs != null && tpSettinginfo.ls_branch_machs.Count > 0)
                        {
                            foreach(var key in tpSettinginfo.ls_branch_machs.Keys)
                            {
                                // A stored value may carry comma-separated parts. Only the first
                                // part is shown, e.g. "M01,X" gives "M01", and only that part is
                                // saved back by the OK handler.
                                string[] arr = tpSettinginfo.ls_branch_machs[key].Trim().Split(',');
                                DataGridViewRow row = new DataGridViewRow();
                                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                                cell.Value = key.Trim();
                                row.Cells.Add(cell);
                                cell = new DataGridViewTextBoxCell();
                                cell.Value = arr.Length > 0 ? arr[0] : "";
                                row.Cells.Add(cell);
                                dg_mchs.Rows.Add(row);
                            }
                        }
                    }
                    // Applied again outside the URL check, so the button state follows the stored
                    // flag even when no central URL is stored.
                    cb_OpenBranch.Checked = tpSettinginfo.IsOpenBranch;
                    btn_selectBranch.Enabled = tpSettinginfo.IsOpenBranch;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("主窗体初始化异常：" + ex.ToString());
            }
        }

        /// <summary>
        /// Validates, saves and, for ls, notifies the middleware; each failed check returns early
        /// before anything is saved.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            string error = "";
            // The saved URLs come from these system options, not from the disabled text boxes,
            // which are only compared against them; a mismatch asks the user whether to go on.
            string result = GlobalHelper._Global.GetSysOptionValue("tigerpay_url", "");
            string branchUrl = GlobalHelper._Global.GetSysOptionValue("tigerpay_branch_url", "");
            if (string.IsNullOrEmpty(result))
            {
                MessageBox.Show("请先设置保存路径");
                return;
            }
            if (!result.Contains(tb_MiddleWareUrl.Text))
            {
                if (MessageBox.Show("中心中间件地址[" + result + "]与当前地址不一致，是否继续？", "确认", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            // The branch URL option is required only when the combined channel is turned on.
            if (cb_OpenBranch.Checked)
            {
                if(string.IsNullOrEmpty(branchUrl))
                {
                    MessageBox.Show("开启门店参数，门店中间件地址不能为空，请重新输入");
                    return;
                }
                if (!branchUrl.Contains(tb_BranchMidderWareUrl.Text))
                {
                    if (MessageBox.Show("门店中间件地址[" + branchUrl + "]与当前地址不一致，是否继续？", "确认", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            // Spaces are stripped after the comparison, so only the saved branch URL loses them;
            // the central URL is saved as read.
            branchUrl = branchUrl.Replace(" ", "");

            // The selected tab sets first_pay and decides which fields must be filled; any tab
            // other than the three checked falls through to the ls rules.
            string firstPay = "ls";
            if(tabControl1.SelectedTab == tab_ccb)
            {
                if(string.IsNullOrEmpty(tb_ccb_mchid.Text)
                  || string.IsNullOrEmpty(tb_ccb_posid.Text)
                  || string.IsNullOrEmpty(rtb_ccb_key.Text))
                {
                    MessageBox.Show("请将龙支付信息填写完整");
                    return;
                }
                firstPay = "ccb";
            }
            else if (tabControl1.SelectedTab == tab_fy)
            {
                if (string.IsNullOrEmpty(tb_fy_mchid.Text))
                {
                    MessageBox.Show("请将方英信息填写完整");
                    return;
                }
                firstPay = "fy";
            }
            else if(tabControl1.SelectedTab == tab_cib)
            {
                if(string.IsNullOrEmpty(tb_cib_mchid.Text)
                    || string.IsNullOrEmpty(tb_cib_mchkey.Text))
                {
                    MessageBox.Show("工商银行商家易购支付相关信息必填");
                    return;
                }
                firstPay = "cib";
            }
            else
            {
                // Text left in the merchant box is committed through the add handler first, so a
                // value typed but not yet added is still saved.
                if (!string.IsNullOrEmpty(tb_ls_mchid.Text))
                {
                    btn_add_mch_Click(sender, e);
                }
                // The ls path needs at least one mapping row in the grid.
                if(dg_mchs.Rows.Count == 0)
                {
                    MessageBox.Show("选中条目,点击添加按钮");
                    return;
                }
            }
          
            Models.OpenToolInfo.TigerPaySettingInfo settings = new Models.OpenToolInfo.TigerPaySettingInfo();
            // A slash is appended to both URLs, e.g. "abc" is saved as "abc/".
            settings.MiddleWareUrl = result + "/";
            settings.BranchMiddleWareUrl = branchUrl + "/";
            settings.IsOpenBranch = cb_OpenBranch.Checked;
            // The fields of every tab are stored, not just those of the chosen method, so
            // switching first_pay later keeps the other values.
            settings.ccb_branchno = tb_ccb_branchno.Text;
            settings.ccb_mchid = tb_ccb_mchid.Text;
            settings.ccb_mchkey = rtb_ccb_key.Text;
            settings.ccb_posid = tb_ccb_posid.Text;
            settings.fy_mchid = tb_fy_mchid.Text;
            settings.ls_mchid = tb_ls_mchid.Text;
            settings.cib_mchid = tb_cib_mchid.Text;
            settings.cib_mchkey = tb_cib_mchkey.Text;
            settings.first_pay = firstPay;
            settings.nouploaditem = cb_nouploadItem.Checked;
            settings.ls_branch_machs = new Dictionary<string, string>();
            // Column 0 becomes the key. The add handler updates a row with the same channel
            // instead of adding another, which matters because Dictionary.Add throws on a repeated
            // key.
            for (int i = 0; i < dg_mchs.Rows.Count; i++)
            {
                string brach_type = dg_mchs.Rows[i].Cells[0].Value.ToString();
                string mch_id = dg_mchs.Rows[i].Cells[1].Value.ToString();
                settings.ls_branch_machs.Add(brach_type, mch_id);
            }

            if (!TigerPayHelper._TigerPayHelper.SaveTigerPaySetting(settings, ref error))
            {
                MessageBox.Show(error);
                return;
            }

            // Non-ls methods finish here; setting DialogResult on a modal host form closes it.
            if (firstPay != "ls")
            {
                MessageBox.Show("保存成功");
                this.FindForm().DialogResult = DialogResult.OK;
                return;
            }

            string msg = "";
            // For ls, the change is pushed to the middleware. The settings are already in the
            // database, so both failure paths only warn that the middleware may still run the old
            // setup.
            if(!WCFClient.EditPayParameter("PAY_SET_CHANGE", ref msg, 1))
            {
                MessageBox.Show("当前只保存到数据库，如果更改支付方式，请同步配置中间件" + msg);
                return;
            }

            // A call that returns true still counts as failed unless the reply text contains the
            // success word.
            if(!msg.Contains("成功"))
            {
                MessageBox.Show("当前只保存到数据库，如果更改支付方式，请同步配置中间件" + msg);
                return;
            }
            MessageBox.Show("保存成功");
            this.FindForm().Close();
        }

        /// <summary>
        /// Opens the branch download dialog modally, and only while the combined channel is
        /// checked.
        /// </summary>
        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            if (cb_OpenBranch.Checked)
            {
                FrmBranchDownData branch = new FrmBranchDownData(Models.OpenToolInfo.OpenToolType.Tigerpay);
                branch.StartPosition = FormStartPosition.CenterScreen;
                branch.ShowDialog();
            }
        }

        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            btn_selectBranch.Enabled = cb_OpenBranch.Checked;
        }

        /// <summary>
        /// Adds or updates a mapping row for the selected channel. An empty grid gets a new row
        /// directly. Otherwise, a row whose column 0 equals the selected value gets its merchant
        /// replaced, and a new row is appended only when none matches. The merchant box is cleared
        /// after adding but kept after an update.
        /// </summary>
        private void btn_add_mch_Click(object sender, EventArgs e)
        {
            if (cmb_branch_type.SelectedValue == null)
            {
                MessageBox.Show("请先选择渠道类型");
                return;
            }
            if(dg_mchs.Rows.Count == 0)
            {
                DataGridViewRow row = new DataGridViewRow();
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                cell.Value = cmb_branch_type.SelectedValue.ToString();
                row.Cells.Add(cell);
                cell = new DataGridViewTextBoxCell();
                cell.Value = tb_ls_mchid.Text.Trim();
                row.Cells.Add(cell);
                dg_mchs.Rows.Add(row);
                tb_ls_mchid.Text = "";
                return;
            }
            for (int i = 0; i < dg_mchs.Rows.Count; i++)
            {
                if(dg_mchs.Rows[i].Cells[0].Value.ToString() == cmb_branch_type.SelectedValue.ToString())
                {
                    dg_mchs.Rows[i].Cells[1].Value = tb_ls_mchid.Text.Trim();
                    return;
                }
            }
            DataGridViewRow row1 = new DataGridViewRow();
            DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
            cell1.Value = cmb_branch_type.SelectedValue.ToString();
            row1.Cells.Add(cell1);
            cell1 = new DataGridViewTextBoxCell();
            cell1.Value = tb_ls_mchid.Text.Trim();
            row1.Cells.Add(cell1);
            dg_mchs.Rows.Add(row1);
            tb_ls_mchid.Text = "";
        }

        /// <summary>
        /// Deletes the row of the first selected cell after confirmation; the prompt shows that row
        /// as a 1-based number, so row index 0 appears as 1.
        /// </summary>
        private void dg_mchs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                if (MessageBox.Show("将要删除第" + (dg_mchs.SelectedCells[0].RowIndex + 1) + "条记录,确定删除吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    dg_mchs.Rows.RemoveAt(dg_mchs.SelectedCells[0].RowIndex);
                }
            }
        }

        /// <summary>
        /// Loads the clicked row back into the channel combo box and the merchant box, so editing
        /// it and pressing add updates that row in place.
        /// </summary>
        private void dg_mchs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                DataGridViewRow row = dg_mchs.Rows[dg_mchs.SelectedCells[0].RowIndex];
                cmb_branch_type.SelectedValue = row.Cells[0].Value.ToString();
                tb_ls_mchid.Text = row.Cells[1].Value.ToString();
            }
        }

        /// <summary>
        /// Double-clicking the tab control brings tab_cib back after the constructor removed it.
        /// </summary>
        private void tabControl1_DoubleClick(object sender, EventArgs e)
        {
            if(!tabControl1.TabPages.Contains(tab_cib))
            {
                tabControl1.TabPages.Add(tab_cib);
            }
        }

        /// <summary>
        /// Fills the disabled central URL box from the stored option, so the OK handler's
        /// comparison then matches and asks no confirmation.
        /// </summary>
        private void btn_sync_url_Click(object sender, EventArgs e)
        {
            try
            {
                string url = GlobalHelper._Global.GetSysOptionValue("tigerpay_url", "");
                tb_MiddleWareUrl.Text = url;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
