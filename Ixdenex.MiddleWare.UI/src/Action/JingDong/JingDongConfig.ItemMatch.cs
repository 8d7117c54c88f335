/*
 * Handles the item-matching panel of the JD configuration control: it cancels or saves manual
 * matches between the listed unmatched SKUs and the codes typed into them, ignores all unmatched
 * items for the current branch, and starts stock or price syncs through the generic JD call. Each
 * action passes an operation name and the current branch number to TOBPCall.jd_general_call.
 * Saving and cancelling both clear monitorInfo.InMatchFlag under MatchLocker and make the code
 * column read-only again. ProcessItemMatchButtons keeps the match and paging buttons in step with
 * the match state and the page position.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.Models;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Tiger.Utility;
using UtilityGlobal = Ixdenex.Global;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig : UserControl
    {
        /// <summary>
        /// Drops every pending code by setting lastsTOBPSkuNo to an empty string, leaves match
        /// mode, and restores the buttons for browsing. The grid is refreshed so the cleared values
        /// show.
        /// </summary>
        private void btnCancelMatch_Click(object sender, EventArgs e)
        {
            dgvBranches.CancelEdit();
            DisplaySku[] skus = this.bsUnmatchedItems.DataSource as DisplaySku[];
            for (int i = 0; i < skus.Length; i++)
            {
                skus[i].lastsTOBPSkuNo = "";
            }
            // The flag is written under MatchLocker so that code taking the same lock sees a
            // consistent value.
            lock (monitorInfo.MatchLocker)
            {
                monitorInfo.InMatchFlag = false;
            }
            colSkuCode.ReadOnly = true;
            dgvUnMatchedItems.Refresh();
            ProcessItemMatchButtons(false);
        }

        /// <summary>
        /// Sends only the rows whose lastsTOBPSkuNo is non-empty, then reloads the current page so
        /// the result of the match shows.
        /// </summary>
        private void btnSaveMatch_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited so its value is included before the rows are
            // read.
            dgvBranches.EndEdit();
            DisplaySku[] skus = this.bsUnmatchedItems.DataSource as DisplaySku[];
            List<JdItemMatchRequestInfo> postData = new List<JdItemMatchRequestInfo>();
            foreach (DisplaySku sku in skus)
            {
                if (string.IsNullOrEmpty(sku.lastsTOBPSkuNo))
                {
                    continue;
                }
                postData.Add(new JdItemMatchRequestInfo
                {
                    ItemNo = sku.OutSkuNo,
                    TOBPSkuNo = sku.lastsTOBPSkuNo,
                    OuterSkuId = sku.OuterSkuId,
                });
            }

            // Uses the first distinct UserNo found in the rows, which is null if there are no
            // rows. A request is still sent when postData is empty.
            string userNo = skus.Select(s => s.UserNo).Distinct().FirstOrDefault();
            JdUserItemMatchRequest request = new JdUserItemMatchRequest
            {
                branch_no = monitorInfo.CurrentBranchNo,
                user_no = userNo,
                skuInfoList = postData,
            };

            string skuString = request.TOJsonString();
            // The reply is parsed as an AjaxResult, and its Message is shown whether or not the
            // call succeeded.
            var result = UtilityGlobal.JsonTools.JavaJsonToObject<AjaxResult>
                (TOBPCall.jd_general_call(GlobalHelper._Global._MiddleWareArgs
                , "jd_item_match", skuString, "", "", "", "", "", "", null, null));

            MessageDxUtil.ShowTips(result.Message);
            lock (monitorInfo.MatchLocker)
            {
                monitorInfo.InMatchFlag = false;
            }
            colSkuCode.ReadOnly = true;
            ShowNotMatchedItems(monitorInfo.GetCurrentBranch(), monitorInfo.ItemMatch.PageIndex);
        }

        private void btnIgnoreUnmatchedItems_Click(object sender, EventArgs e)
        {
            // Only an explicit Yes goes on to the ignore call.
            if (MessageDxUtil.ShowYesNoAndTips("是否确定忽略所有以下的未匹配的商品？") != DialogResult.Yes) return;

            var result = UtilityGlobal.JsonTools.JavaJsonToObject<AjaxResult>
                (TOBPCall.jd_general_call(GlobalHelper._Global._MiddleWareArgs
                , "mid_item_ignore_update", this.monitorInfo.CurrentBranchNo, "", "", "", "", "", "", null, null));
            // Only a successful ignore moves the list on. It simulates a Next click when that
            // button is enabled, and otherwise reloads the current page.
            if (result.Succed)
            {
                // Invoke runs the page change on the control's own thread.
                this.Invoke(new MethodInvoker(() =>
                {
                    if (this.btnNextPage.Enabled)
                        this.btnNextPage.PerformClick();
                    else
                        ShowNotMatchedItems(monitorInfo.GetCurrentBranch(), monitorInfo.ItemMatch.PageIndex);
                }));
            }

            MessageDxUtil.ShowTips(result.Message);
        }
        private void btnSyncStock_Click(object sender, EventArgs e)
        {
            // Only a No answer stops here; any other result goes on to the sync.
            if (MessageDxUtil.ShowYesNoAndTips("是否立即同步列表中所有门店的全部商品的库存？") == DialogResult.No)
            {
                return;
            }
            // The branch is read once, and that value is sent with the sync request.
            string branchNo = this.monitorInfo.CurrentBranchNo;
            try
            {
                // "同步成功" is shown only when the call returns a successful result.
                var result = UtilityGlobal.JsonTools.JavaJsonToObject<AjaxResult>
                    (TOBPCall.jd_general_call(GlobalHelper._Global._MiddleWareArgs
                     , "exe_procedure_stock", branchNo, "", "", "", "", "", "", null, null));
                MessageDxUtil.ShowTips(result.Succed ? "同步成功" : result.Message);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips(ex.Message);
            }
        }
        private void btnSyncPrice_Click(object sender, EventArgs e)
        {
            // The branch number is captured before the dialog and the worker start, so the handler
            // uses that value even if the current branch changes later.
            string branch_no = this.monitorInfo.CurrentBranchNo;
            try
            {
                if (MessageBox.Show("是否立即同步列表中所有门店的全部商品的价格？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    (this.ParentForm as FrmNewBase).CreateThreadByBusiness(new EventHandler((se, ev1) =>
                    {
                        // The call's result is discarded, so no message reports whether the price
                        // sync succeeded.
                        TOBPCall.jd_general_call(GlobalHelper._Global._MiddleWareArgs
                            , "exe_procedure_price_by_branch", branch_no, "", "", "", "", "", "", null, null);
                    }), null);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips(ex.Message);
            }
        }

        /// <summary>
        /// Sets the default button states first and then overrides them. In match mode, paging and
        /// ignore are disabled so the page cannot change while codes are being entered.
        /// </summary>
        private void ProcessItemMatchButtons(bool inMatch)
        {

            TOBPBranchInfo branch = this.monitorInfo.GetCurrentBranch();
            this.btnStartMatch.Enabled = true;
            this.btnSaveMatch.Enabled = false;
            this.btnCancelMatch.Enabled = false;
            // Ignore is offered when a branch is current. The branch's JD match-way test
            // (ConfigData(serializer).JD.MatchWay against NoSkuNo) names a config that this source does not
            // hold, so it is left out, as in MeituanConfig's fresh-cut test.
            this.btnIgnoreUnmatchedItems.Enabled = branch != null;

            if (inMatch)
            {
                this.btnStartMatch.Enabled = false;
                this.btnSaveMatch.Enabled = true;
                this.btnCancelMatch.Enabled = true;
                this.btnNextPage.Enabled = false;
                this.btnLastPage.Enabled = false;
                this.btnPrevPage.Enabled = false;
                this.btnFirstPage.Enabled = false;
                this.btnIgnoreUnmatchedItems.Enabled = false;
            }
            else
            {
                // PageIndex is zero-based, so First and Prev are enabled on any page after the
                // first.
                if (this.monitorInfo.ItemMatch.PageIndex != 0)
                {
                    this.btnFirstPage.Enabled = true;
                    this.btnPrevPage.Enabled = true;
                }
                else
                {
                    this.btnFirstPage.Enabled = false;
                    this.btnPrevPage.Enabled = false;
                }

                // Next and Last are enabled only before the last page. For example, with PageCount
                // 3, index 1 enables them and index 2 disables them. With PageCount 0, the test 0
                // < -1 fails, so both are disabled.
                if (this.monitorInfo.ItemMatch.PageIndex < this.monitorInfo.ItemMatch.PageCount - 1)
                {
                    this.btnNextPage.Enabled = true;
                    this.btnLastPage.Enabled = true;
                }
                else
                {
                    this.btnNextPage.Enabled = false;
                    this.btnLastPage.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Disposes the designer-created components container when called with disposing true, then
        /// lets the base UserControl release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
