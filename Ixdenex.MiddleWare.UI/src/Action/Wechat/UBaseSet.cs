/*
 * Shows and edits the WeChat payment settings: the constructor loads the branch list and the saved
 * settings into the controls, the grid handlers and the add/modify button edit one merchant row
 * per branch, and the confirm button builds a new WechatSettingInfo, saves it, then pushes the pay
 * parameters through WCFClient and closes the host form on success. Every grid row keeps the same
 * four-cell order (branch key, appid, mch1_id, mch2_id), which the constructor, the row-click
 * editor and the save loop all index by position.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.UI.Action.Wechat;
namespace Ixdenex.MiddleWare.UI.Action.Wechat
{
    public partial class UBaseSet : UserControl
    {
        public UBaseSet()
        {
            // Shared by both helper calls so that any message they leave is shown ahead of the
            // exception text in the catch block.
            string errStr = "";
            InitializeComponent();

            try
            {
                List<ListSource> list_l = new List<ListSource>();

                if (WechatHelper._WechatHelper.GetBranchList(ref list_l, ref errStr))
                {
                    // The combo's Value member is the branch key stored in the grid's first
                    // column, and row clicks and the add/modify button read or set SelectedValue
                    // against it.
                    cmb_branch_type.DataSource = list_l;
                    cmb_branch_type.DisplayMember = "Text";
                    cmb_branch_type.ValueMember = "Value";
                }

                WechatSettingInfo tSetting;

                if (WechatHelper._WechatHelper.GetDatabaseWechatInfo(out tSetting, ref errStr))
                {
                    // The checkboxes, URL boxes and grid rows are filled only when a middleware
                    // URL has been saved; otherwise only the branch checkbox and button state
                    // below are applied.
                    if (!string.IsNullOrEmpty(tSetting.MiddleWareUrl))
                    {
                        cb_OpenBranch.Checked = tSetting.IsOpenBranch;

                        // The no-upload flag is restored only when a fee type was saved; the
                        // confirm button always writes "RMB", so settings saved from this panel
                        // carry it.
                        if (!string.IsNullOrEmpty(tSetting.FeeType)) cb_nouploadItem.Checked = tSetting.NoUploadItem;

                        if (!string.IsNullOrEmpty(tSetting.MiddleWareUrl)) tb_MiddleWareUrl.Text = tSetting.MiddleWareUrl;

                        if (!string.IsNullOrEmpty(tSetting.BranchMiddleWareUrl)) tb_BranchMidderWareUrl.Text = tSetting.BranchMiddleWareUrl;

                        if (tSetting.BranchWechats != null && tSetting.BranchWechats.Count > 0)
                        {
                            foreach (string branchNo in tSetting.BranchWechats.Keys)
                            {
                                DataGridViewRow row = new DataGridViewRow();

                                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();

                                cell.Value = branchNo.Trim();
                                row.Cells.Add(cell);

                                cell = new DataGridViewTextBoxCell();
                                // The stored value is "appid,mch1_id,mch2_id"; e.g. "wx1,100,200"
                                // fills three cells, while "wx1" gives appid "wx1" and two empty
                                // cells, so the row always has four cells.
                                string[] cs = tSetting.BranchWechats[branchNo].Trim().Split(',');
                                cell.Value = (cs.Length > 0 ? cs[0] : "");
                                row.Cells.Add(cell);

                                cell = new DataGridViewTextBoxCell();
                                cell.Value = (cs.Length > 1 ? cs[1] : "");
                                row.Cells.Add(cell);

                                cell = new DataGridViewTextBoxCell();
                                cell.Value = (cs.Length > 2 ? cs[2] : "");
                                row.Cells.Add(cell);

                                dg_mchs.Rows.Add(row);
                            }
                        }
                    }
                    // Runs whether or not a URL was saved, so the branch button's enabled state
                    // always matches the checkbox.
                    cb_OpenBranch.Checked = tSetting.IsOpenBranch;
                    btn_selectBranch.Enabled = tSetting.IsOpenBranch;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(errStr + ex.ToString());
            }



        }

        #region 控件事件

        /// <summary>
        /// Order matters: commit any pending entry, require at least one row, check both URL
        /// options against the text boxes, save locally, then push the pay parameters.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            string errStr = "";

            // A merchant typed into the editors but never added is committed here, so it is not
            // lost on save; this only happens when mch1_id is filled in.
            if (!string.IsNullOrEmpty(tb_mch1_id.Text))
            {
                btn_add_mch_Click(sender, e);
            }

            if (dg_mchs.Rows.Count == 0)
            {
                MessageBox.Show("没有配置商户！");
                return;
            }

            string middleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
            string Url = GlobalHelper._Global.GetSysOptionValue("WechatPath", "");

            if (string.IsNullOrEmpty(middleWareUrl))
            {
                MessageBox.Show("未配置中间件地址！");
                return;
            }

            // The system option must contain the displayed text; an empty text box always passes
            // because every string contains "".
            if (!middleWareUrl.Contains(tb_MiddleWareUrl.Text))
            {
                if (MessageBox.Show("中间件的根路径与收银点的中间件根路径不一致，" + middleWareUrl + "\r\n是否配置下载数据？", "提示",
                    MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            if (cb_OpenBranch.Checked)
            {
                if (string.IsNullOrEmpty(Url))
                {
                    MessageBox.Show("未配置分支中间件地址！");
                    return;
                }

                if (!Url.Contains(tb_BranchMidderWareUrl.Text))
                {
                    if (MessageBox.Show("分支中间件的根路径与收银点的分支中间件根路径不一致，" + Url + "\r\n是否配置下载数据？", "提示",
                        MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            Url = Url.Replace("middleware/server/api", "");

            WechatSettingInfo tSetting = new WechatSettingInfo();

            tSetting.MiddleWareUrl = middleWareUrl + "middleware/server/api";
            tSetting.BranchMiddleWareUrl = Url + "middleware/server/api";
            tSetting.IsOpenBranch = cb_OpenBranch.Checked;
            tSetting.FeeType = "RMB";
            tSetting.NoUploadItem = cb_nouploadItem.Checked;

            tSetting.BranchWechats = new Dictionary<string, string>();
            // Each row is joined with commas in the order the constructor splits it;
            // Dictionary.Add throws on a repeated branch key, and the add/modify button keeps one
            // row per branch by updating matching rows.
            for (int i = 0; i < dg_mchs.Rows.Count; ++i)
            {
                string key = dg_mchs.Rows[i].Cells[0].Value.ToString();

                string valStr = dg_mchs.Rows[i].Cells[1].Value.ToString() + "," + dg_mchs.Rows[i].Cells[2].Value.ToString() + "," + dg_mchs.Rows[i].Cells[3].Value.ToString();

                tSetting.BranchWechats.Add(key, valStr);
            }

            if (!WechatHelper._WechatHelper.SaveWechatSetting(tSetting, ref errStr))
            {
                MessageBox.Show(errStr);
                return;
            }

            string result = "";
            // Success needs both a true return and a result containing "supplierCode"; any other
            // result text is shown in the failure message.
            if (WCFClient.EditPayParameter("1", ref result, 1) && result.Contains("supplierCode"))
            {
                MessageBox.Show("保存成功！");
                this.FindForm().Close();
                return;
            }

            MessageBox.Show("保存支付中间件配置失败！错误信息：" + result);

        }

        /// <summary>
        /// Opens the branch download picker modally for the Payment tool type, only while branches
        /// are enabled.
        /// </summary>
        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            if (cb_OpenBranch.Checked)
            {
                FrmBranchDownData tfrm = new FrmBranchDownData(OpenToolType.Payment);
                tfrm.StartPosition = FormStartPosition.CenterScreen;

                tfrm.ShowDialog();
            }
        }
        /// <summary>
        /// Upserts by the selected branch: an existing row for that branch is overwritten and the
        /// editors are kept, otherwise a new row is appended and the editors are cleared.
        /// </summary>
        private void btn_add_mch_Click(object sender, EventArgs e)
        {
            int i;

            // appid alone is not enough; at least one of the two merchant ids must be non-blank
            // after trimming.
            if (tb_mch1_id.Text.Trim() == "" && tb_mch2_id.Text.Trim() == "")
            {
                MessageBox.Show("mch1_id与mch2_id不可以同时为空。");
                return;
            }

            for (i = 0; i < dg_mchs.Rows.Count; ++i)
            {
                if (dg_mchs.Rows[i].Cells[0].Value.ToString() == cmb_branch_type.SelectedValue.ToString())
                {
                    dg_mchs.Rows[i].Cells[1].Value = tb_appid.Text.Trim();
                    dg_mchs.Rows[i].Cells[2].Value = tb_mch1_id.Text.Trim();
                    dg_mchs.Rows[i].Cells[3].Value = tb_mch2_id.Text.Trim();
                    return;
                }
            }

            DataGridViewRow dgr = new DataGridViewRow();
            DataGridViewTextBoxCell dgct = new DataGridViewTextBoxCell();

            dgct.Value = cmb_branch_type.SelectedValue.ToString();
            dgr.Cells.Add(dgct);

            dgct = new DataGridViewTextBoxCell();
            dgct.Value = tb_appid.Text.Trim();
            dgr.Cells.Add(dgct);

            dgct = new DataGridViewTextBoxCell();
            dgct.Value = tb_mch1_id.Text.Trim();
            dgr.Cells.Add(dgct);

            dgct = new DataGridViewTextBoxCell();
            dgct.Value = tb_mch2_id.Text.Trim();
            dgr.Cells.Add(dgct);

            dg_mchs.Rows.Add(dgr);

            tb_appid.Text = "";
            tb_mch1_id.Text = "";
            tb_mch2_id.Text = "";

        }

        /// <summary>
        /// Removes the row of the first selected cell after confirmation; the prompt shows a
        /// 1-based row number, so index 0 is reported as row 1.
        /// </summary>
        private void dg_mchs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if(dg_mchs.SelectedCells.Count > 0)
            {
                if(MessageBox.Show("删除第"+ (dg_mchs.SelectedCells[0].RowIndex + 1) +"行, 是否继续? ", "提示", MessageBoxButtons.YesNo)
                    == DialogResult.Yes)
                {
                    dg_mchs.Rows.RemoveAt(dg_mchs.SelectedCells[0].RowIndex);
                }
            }
        }

        /// <summary>
        /// Copies the clicked row into the editors so the add/modify button updates that same
        /// branch row; setting SelectedValue to the branch key selects the matching combo item.
        /// </summary>
        private void dg_mchs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewRow dr;

            if (dg_mchs.SelectedCells.Count > 0)
            {
                dr = (DataGridViewRow)dg_mchs.Rows[dg_mchs.SelectedCells[0].RowIndex];

                cmb_branch_type.SelectedValue = dr.Cells[0].Value.ToString();

                tb_appid.Text = dr.Cells[1].Value.ToString();
                tb_mch1_id.Text = dr.Cells[2].Value.ToString();
                tb_mch2_id.Text = dr.Cells[3].Value.ToString();
            }
        }

        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            this.btn_selectBranch.Enabled = cb_OpenBranch.Checked;
        }

        /// <summary>
        /// Only refreshes the displayed URL; the confirm button reads the system option again
        /// itself before saving.
        /// </summary>
        private void btn_sync_url_Click(object sender, EventArgs e)
        {
            try
            {
                this.tb_MiddleWareUrl.Text = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
    }
}
