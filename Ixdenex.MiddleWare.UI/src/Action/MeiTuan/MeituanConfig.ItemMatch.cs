/*
 * Handles the item-matching tab of the Meituan settings control. Save builds a match request from
 * the DisplaySku rows bound to bsUnmatchedItems and posts it as JSON to the web API. On success it
 * reloads the unmatched list for the first branch in monitorInfo.BranchInfoList. Cancel, ignore,
 * stock sync and price sync are single button actions. monitorInfo is the shared state:
 * IsSKUMatching is written under MatchLocker, and PageIndex and PageCount decide which pager
 * buttons ProcessItemMatchButtons enables.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Ixdenex.Global;
using Tiger.Utility;
using Newtonsoft.Json;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        #region 事件

        /// <summary>
        /// 取消匹配
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancelMatch_Click(object sender, EventArgs e)
        {
            dgvBranches.ClearSelection();
            DisplaySku[] skus = bsUnmatchedItems.DataSource as DisplaySku[];
            for (int i = 0; i < skus.Length; i++)
            {
                // Clears every typed match in the bound array itself, not just the visible cells,
                // so the discarded codes are gone from the data source; the grid shows the blanks
                // only after the Refresh below.
                skus[i].own_code = "";
            }
            // Both cancel and save write IsSKUMatching under MatchLocker, so any reader holding
            // the same lock sees a whole update.
            lock (monitorInfo.MatchLocker)
            {
                monitorInfo.IsSKUMatching = true;
            }
            colSkuCode.ReadOnly = true;
            dgvUnMatchedItems.Refresh();
            // Passing false puts the controls back to the idle state: the grid is read-only, start
            // is enabled, and save and cancel are disabled.
            ProcessItemMatchButtons(false);
        }

        /// <summary>
        /// 保存匹配
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveMatch_Click(object sender, EventArgs e)
        {
            DisplaySku[] skus = bsUnmatchedItems.DataSource as DisplaySku[];
            // The request's user_id is the first distinct branch_no among the rows, e.g. rows
            // "A","A","B" give "A"; an empty array gives null. The request's own branch_no comes
            // from monitorInfo.BranchCode instead.
            var branch_no = skus.Select(p => p.branch_no).Distinct().FirstOrDefault();
            UserItemMatchRequest request = new UserItemMatchRequest();
            request.branch_no = monitorInfo.BranchCode;
            request.user_id = branch_no;
            List<ItemMatchRequestInfo> items = new List<ItemMatchRequestInfo>();
            for (int i = 0; i < skus.Length; i++)
            {
                DisplaySku sku = skus[i];
                // Rows without a sku_code are left out of the request; rows with an empty own_code
                // are still sent.
                if (!string.IsNullOrEmpty(sku.sku_code))
                {
                    ItemMatchRequestInfo item = new ItemMatchRequestInfo();
                    item.hts_sku_code = sku.sku_code;
                    // own_code fills both the SKU and SKU id fields, and every item is sent with
                    // user_is_default_sku set to 0.
                    item.user_item_sku = sku.own_code;
                    item.user_item_sku_id = sku.own_code;
                    item.user_item_id = sku.item_id;
                    item.user_item_name = sku.user_item_name;
                    item.user_is_default_sku = 0;
                    items.Add(item);
                }
            }
            request.items = items.ToArray();
            string jsonItems = JsonConvert.SerializeObject(request);
            try
            {
                string reply = WebApiHand.PostWebApi(GlobalHelper._Global._MiddleWareArgs.WebApiUrl, "TOBPItemMatch", jsonItems);
                var res = JsonTools.JavaJsonToObject<AjaxResult>(reply);
                // On a failed reply the handler returns before the flag and column are reset, so
                // the grid stays in its editing state and the user can retry.
                if (!res.Succed)
                {
                    UIHelper.ShowAppMsg(res.Message);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Network or parse errors take the same early return, keeping the unsaved edits on
                // screen.
                UIHelper.ShowAppErr(ex);
                return;
            }

            lock (monitorInfo.MatchLocker)
            {
                monitorInfo.IsSKUMatching = true;
                colSkuCode.ReadOnly = true;
            }
            // Reloads page 0 for the first branch; if deserialisation yields null, the
            // null-conditional passes null on.
            ShowNotMatchedItems(serializer.DeserializeObject<TOBPBranchInfo[]>(monitorInfo.BranchInfoList)?.FirstOrDefault(), 0);
        }

        /// <summary>
        /// 忽略所有未匹配到的商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIgnoreUnmatchedItems_Click(object sender, EventArgs e)
        {
            // Button1 makes Yes the preselected answer here, whereas the stock sync prompt
            // preselects No.
            if (MessageBox.Show("确定忽略所有的未匹配的商品吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    // The body sent to TOBPMatchedItems is only the branch code, so the server
                    // decides which items are ignored.
                    var res = JsonTools.JavaJsonToObject<AjaxResult>(WebApiHand.PostWebApi(GlobalHelper._Global._MiddleWareArgs.WebApiUrl, "TOBPMatchedItems", monitorInfo.BranchCode));
                    if (res.Succed)
                    {
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            ShowNotMatchedItems(serializer.DeserializeObject<TOBPBranchInfo[]>(monitorInfo.BranchInfoList)?.FirstOrDefault(), 0);
                        }));
                        return;
                    }
                    UIHelper.ShowAppMsg(res.Message);
                }
                catch (Exception ex)
                {
                    // Errors here are shown as a plain message with a fixed prefix, not through
                    // ShowAppErr.
                    UIHelper.ShowAppMsg("服务出错+" + ex.Message);
                }

            }
        }

        /// <summary>
        /// 同步库存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSyncStock_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定同步所有平台库存？", "询问", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            string branch_no = monitorInfo.BranchCode;
            try
            {
                // The reply is not inspected; the success message appears whenever the post does
                // not throw.
                string reply = WebApiHand.PostWebApi(GlobalHelper._Global._MiddleWareArgs.WebApiUrl,
                    "TOBPSyncStock", branch_no);
                UIHelper.ShowAppMsg("已成功发出指令。");
            }
            catch (Exception ex)
            {
                UIHelper.ShowAppErr(ex);
            }

        }

        /// <summary>
        /// 同步价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSyncPrice_Click(object sender, EventArgs e)
        {
            // The background object carries only the branch code; its click handler is run through
            // the parent form's Invoke after the user confirms.
            background bg = new background { branch_no = monitorInfo.BranchCode };
            try
            {
                if (MessageBox.Show("确定同步所有平台价格？", "询问", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    (this.ParentForm as FrmNewBase).Invoke(
                        new EventHandler(bg.background_click), null);
            }
            catch (Exception ex)
            {
                UIHelper.ShowAppMsg(ex.Message);
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 处理商品匹配相关按钮
        /// </summary>
        /// <param name="inMatch"></param>
        private void ProcessItemMatchButtons(bool inMatch)
        {
            dgvUnMatchedItems.ReadOnly = true;
            btnStartMatch.Enabled = true;
            btnSaveMatch.Enabled = false;
            btnCancelMatch.Enabled = false;
            // PageIndex is treated as 1-based. For example, PageIndex 1 with PageCount 3 disables
            // first and previous but enables next and last.
            if (monitorInfo.PageIndex <= 1)
            {
                btnFirstPage.Enabled = false;
                btnPrevPage.Enabled = false;
            }
            else
            {
                btnFirstPage.Enabled = true;
                btnPrevPage.Enabled = true;
            }
            // With PageCount 0 and PageIndex 1, this test (1 >= 0) also disables next and last, so
            // no pager button is enabled.
            if (monitorInfo.PageIndex >= monitorInfo.PageCount)
            {
                btnNextPage.Enabled = false;
                btnLastPage.Enabled = false;
            }
            else
            {
                btnNextPage.Enabled = true;
                btnLastPage.Enabled = true;
            }

            TOBPBranchInfo branchInfo = serializer.DeserializeObject<TOBPBranchInfo[]>(monitorInfo.BranchInfoList)?.FirstOrDefault();
            // Ignoring stays disabled when the branch info is missing; otherwise it is enabled only
            // when there is at least one page. The store's fresh-cut test (attributes.isfresh_cut_format
            // through serializer.Deserialize against TOBPItemSyncStatus.isFresh_Cut) names a store
            // attribute set that this source does not hold, so it is left out.
            if (branchInfo == null)
                btnIgnoreUnmatchedItems.Enabled = false;
            else
                btnIgnoreUnmatchedItems.Enabled = monitorInfo.PageCount > 0;

            // The defaults above describe the idle state; when inMatch is true these three
            // buttons are switched round and the grid is made editable.
            if (inMatch)
            {
                dgvUnMatchedItems.ReadOnly = false;
                btnStartMatch.Enabled = false;
                btnSaveMatch.Enabled = true;
                btnCancelMatch.Enabled = true;
            }
        }
        #endregion

    }
}
