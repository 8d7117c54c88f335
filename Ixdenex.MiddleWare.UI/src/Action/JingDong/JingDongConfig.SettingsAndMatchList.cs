/*
 * Lets the user edit the client options and each local branch's shop id and origin branch name,
 * and page through unmatched items. RefreshData reads branches and options through db, keeps a
 * detached copy of the branches in sourceBranches and binds the originals to the grid.
 * btnSaveConfig_Click later compares the grid rows against that copy to build insert, update and
 * delete lists, sends them, and saves the options only if that succeeds. The pager reads its
 * current and last page from monitorInfo.ItemMatch, which ShowNotMatchedItems refreshes after each
 * load, and btnStartMatch_Click sets a match flag under monitorInfo.MatchLocker.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig : UserControl
    {
        #region 参数设置
        /// <summary>
        /// 加载配置信息
        /// </summary>
        /// <returns></returns>
        bool RefreshData(out string errMsg)
        {
            // Returns true only when options load and every control is filled; otherwise errMsg
            // carries the service message or the exception text and the result is false.
            errMsg = null;
            try
            {
                // Branches are fetched before the options result is checked, but they are bound to
                // the grid only on success.
                var targetBranches = this.db.GetJingDongBranchesForEdit("");
                Ixdenex.TOBPService.Client.Abstracts.AjaxResult<Ixdenex.TOBPService.Client.Abstracts.Models.JingDongClientOptions> options = this.db.LoadOptions("");
                if (options.Succed)
                {
                    // 绑定源头机构
                    var _sourceBranches = JsonConvert.DeserializeObject<Ixdenex.TOBPService.Client.Abstracts.Models.TOBPBranchInfo[]>(JsonConvert.SerializeObject(targetBranches));
                    // A duplicate branch_no makes ToDictionary throw, which the catch below turns
                    // into errMsg and a false result.
                    this.sourceBranches = _sourceBranches.ToDictionary(item => item.branch_no, item => item);

                    this.bsBranches.DataSource = targetBranches;     // 绑定目标机构
                    this.dgvBranches.DataSource = this.bsBranches;
                    this.dgvBranches.Refresh();

                    Ixdenex.TOBPService.Client.Abstracts.Models.JingDongClientOptions jingDongClientOptions = options.Data;
                    this.cbxAutoSync.Checked = jingDongClientOptions.AutoSync;
                    this.cbMatchUpc.Checked = jingDongClientOptions.AutoMapByUpc;
                    this.cb_sync_stock.Checked = jingDongClientOptions.AutoSyncStock;
                    this.cb_update_sell_status.Checked = jingDongClientOptions.AutoShelfWhenHasStock;
                    this.txtExcludeStockClasses.Text = jingDongClientOptions.ExcludeClassesOnStockSync;
                    this.cb_3_stock_sync.Checked = jingDongClientOptions.UpdateStockForJointVentureItems;
                    // A non-numeric stock count throws FormatException here, after the earlier
                    // controls are already filled, and ends in the catch.
                    this.tb_init_stock.Value = decimal.Parse(jingDongClientOptions.StockCountForJointVentureItems);
                    this.cb_sync_price.Checked = jingDongClientOptions.AutoSyncPrice;
                    // AutoSyncPriceType holds the entry's key; a value that no entry holds (the
                    // provider's "baseprice" when none is set) leaves 未设置 selected.
                    this.cmb_price_type.SetSelectedText(jingDongClientOptions.AutoSyncPriceType);
                    this.cb_sync_spec.Checked = jingDongClientOptions.AutoSyncSpecPrice;
                    this.txtExcludePriceClasses.Text = jingDongClientOptions.ExcludeClassesOnPriceSync;
                    // Index 1 means auto write-off is on and index 0 means off; the save handler
                    // maps it back the same way.
                    this.cbxOrderAutoWriteOff.SelectedIndex = jingDongClientOptions.AutoWriteOffOrder ? 1 : 0;
                    this.txtWriteOffSalesman.Text = jingDongClientOptions.AutoWriteOffSaleMan;
                    this.txtFeeReturnOnlyWriteOffItem.Text = jingDongClientOptions.AutoWriteOffItemNoWhenRefundNoItem;

                    return true;
                }
                else
                {
                    errMsg = options.Message;
                }
            }
            catch (Exception exc)
            {
                errMsg = exc.ToString();
            }
            return false;
        }


        /// <summary>
        /// 保存配置
        /// </summary>
        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited so that its value is in the bound objects before
            // they are compared.
            this.dgvBranches.EndEdit();
            // Expects the bound data source to be the array that RefreshData assigned.
            var targetBranches = this.bsBranches.List as TOBPBranchInfo[];
            List<TOBPBranchInfo> newBranches = new List<TOBPBranchInfo>(); // 新建对应关系的机构
            List<TOBPBranchInfo> changedBranches = new List<TOBPBranchInfo>(); // 对应关系有变化的机构
            List<string> clearedBranchIds = new List<string>(); // 未设置对应关系的机构
            foreach (var targetBranch in targetBranches)
            {
                // Looks up the snapshot taken by the last RefreshData; this method never refreshes
                // it, so a second save still compares against that older state.
                var sourceBranch = sourceBranches[targetBranch.branch_no];

                // Checked first, so a branch with both fields blank is always listed for deletion,
                // even one that was blank in the snapshot too.
                if (string.IsNullOrWhiteSpace(targetBranch.shop_id) && string.IsNullOrWhiteSpace(targetBranch.OriginBranchName))
                {
                    clearedBranchIds.Add(targetBranch.branch_no);
                    continue;
                }

                // Was unmapped in the snapshot but has a value now, so it is a new mapping.
                if (string.IsNullOrWhiteSpace(sourceBranch.shop_id) && string.IsNullOrWhiteSpace(sourceBranch.OriginBranchName))
                {
                    newBranches.Add(targetBranch);
                    continue;
                }

                // Plain string comparison treats null and "" as different: snapshot shop_id null
                // and grid shop_id "" with the same name "X" lands in the update list.
                if (sourceBranch.shop_id != targetBranch.shop_id || sourceBranch.OriginBranchName != targetBranch.OriginBranchName)
                {
                    changedBranches.Add(targetBranch);
                }
            }

            // The branch request is skipped only when all three lists are empty.
            if (newBranches.Count > 0 || changedBranches.Count > 0 || clearedBranchIds.Count > 0)
            {
                var req = new Ixdenex.TOBPService.Client.Abstracts.Models.TOBPBranchInfoUpdateRequest();
                req.Insert = newBranches.ToArray();
                req.Update = changedBranches.ToArray();
                req.DeleteBranches = clearedBranchIds.ToArray();
                // 开始同步机构信息
                var dr = this.db.UpdateJingDongBranches(req);
                if (!dr.Succed)
                {
                    // A failed branch update returns before the options are saved, so nothing else
                    // is written.
                    MessageBox.Show(dr.Message, Global.MessageCaption, MessageBoxButtons.OK);
                    return;
                }
            }

            {
                { // 保存系统设置
                    // Built fresh from the controls with the same field-to-control mapping that
                    // RefreshData uses for loading.
                    Ixdenex.TOBPService.Client.Abstracts.Models.JingDongClientOptions options = new Ixdenex.TOBPService.Client.Abstracts.Models.JingDongClientOptions();
                    options.AutoSync = this.cbxAutoSync.Checked;
                    options.AutoMapByUpc = this.cbMatchUpc.Checked;
                    options.AutoSyncStock = this.cb_sync_stock.Checked;
                    options.AutoShelfWhenHasStock = this.cb_update_sell_status.Checked;
                    options.ExcludeClassesOnStockSync = this.txtExcludeStockClasses.Text;
                    options.UpdateStockForJointVentureItems = this.cb_3_stock_sync.Checked;
                    // Stored as a string, which RefreshData later parses back with decimal.Parse.
                    options.StockCountForJointVentureItems = this.tb_init_stock.Value.ToString();
                    options.AutoSyncPrice = this.cb_sync_price.Checked;
                    // The entry's key; 未设置 ("") is saved by the provider as "baseprice".
                    options.AutoSyncPriceType = this.cmb_price_type.SelectedValue?.ToString();
                    options.AutoSyncSpecPrice = this.cb_sync_spec.Checked;
                    options.ExcludeClassesOnPriceSync = this.txtExcludePriceClasses.Text;
                    options.AutoWriteOffOrder = this.cbxOrderAutoWriteOff.SelectedIndex == 1;
                    options.AutoWriteOffSaleMan = this.txtWriteOffSalesman.Text;
                    options.AutoWriteOffItemNoWhenRefundNoItem = this.txtFeeReturnOnlyWriteOffItem.Text;

                    var r = db.SaveOptions("", options);
                    if (r.Succed)
                    {
                        MessageBox.Show("保存成功!");

                    }
                    else
                    {
                        MessageBox.Show(r.Message, Global.MessageCaption);
                        return;
                    }

                }



            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancelConfig_Click(object sender, EventArgs e)
        {
            // Closes the host form without saving, discarding all unsaved edits.
            this.ParentForm.Close();
        }
        #endregion

        #region 商品匹配
        /// <summary>
        /// 开始执行匹配
        /// </summary>
        private void btnStartSync_Click(object sender, EventArgs e)
        {
            // BeginInvoke queues StartSync on the UI thread's message loop, so it runs after this
            // click handler returns.
            this.BeginInvoke(new MethodInvoker(StartSync));
        }

        /// <summary>
        /// 显示未匹配的商品
        /// </summary>
        private void ShowNotMatchedItems(TOBPBranchInfo branch, int pageIndex)
        {
            // pageIndex is zero-based; the label adds 1 for display.
            int pageSize = 20;
            var r = db.GetUnmatchedItems(branch, pageIndex, pageSize);
            if (!r.Succed)
            {
                MessageBox.Show("获取未匹配商品失败 : " + r.Message);
                return;
            }

            var records = r.Data.Data;
            // The index the service returns replaces the requested one, so the label and the pager
            // follow the server's page.
            pageIndex = r.Data.PageIndex;
            int recordCount = r.Data.TotalCount;

            var items = records.Select(item => new DisplaySku(item))
                .ToArray();
            // Clearing DataSource first forces the grid to drop its old rows and columns before
            // the new page is bound.
            this.dgvUnMatchedItems.DataSource = null;
            this.bsUnmatchedItems.DataSource = items; // 绑定数据源
            this.dgvUnMatchedItems.DataSource = bsUnmatchedItems;
            this.dgvUnMatchedItems.Refresh();
            this.lblUnmatchedItemPageDesc.Text = items.Length > 0 ?
                ($"当前第{pageIndex + 1}页,共{recordCount}条") : "";

            // Records the loaded page and total count, which the paging handlers read through
            // MinPageIndex and MaxPageIndex.
            this.monitorInfo.ItemMatch.Update(items, pageIndex, recordCount);
            ProcessItemMatchButtons(false);
        }

        #region 匹配分页操作
        // 上一页
        private void btnPrevPage_Click(object sender, EventArgs e)
        {
            // Ignores clicks while ItemMatch reports busy.
            if (this.monitorInfo.ItemMatch.IsBusy)
                return;
            if (this.monitorInfo.ItemMatch.MinPageIndex <= 0)
                return;
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.GetCurrentBranch(), monitorInfo.ItemMatch.MinPageIndex - 1);
        }

        // 下一页
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            if (this.monitorInfo.ItemMatch.IsBusy)
                return;
            // Treats MaxPageIndex - 1 as the last page: with MinPageIndex 3 and MaxPageIndex 5 it
            // loads page 4, and at page 4 it stops.
            if (this.monitorInfo.ItemMatch.MinPageIndex >= this.monitorInfo.ItemMatch.MaxPageIndex - 1)
                return;
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.GetCurrentBranch(), monitorInfo.ItemMatch.MinPageIndex + 1);
        }

        // 第一页
        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            if (this.monitorInfo.ItemMatch.IsBusy)
                return;
            if (monitorInfo.ItemMatch.MinPageIndex == 0)
                return;
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.GetCurrentBranch(), 0);
        }

        // 最后一页
        private void btnLastPage_Click(object sender, EventArgs e)
        {
            if (this.monitorInfo.ItemMatch.IsBusy)
                return;
            // Same last-page test as the next-page handler, so it does nothing when the last page
            // is already shown.
            if (this.monitorInfo.ItemMatch.MinPageIndex >= this.monitorInfo.ItemMatch.MaxPageIndex - 1)
                return;
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.GetCurrentBranch(), this.monitorInfo.ItemMatch.MaxPageIndex - 1);
        }
        #endregion

        // 开启匹配
        private void btnStartMatch_Click(object sender, EventArgs e)
        {
            // The flag is written under MatchLocker, so code that takes the same lock sees it
            // consistently.
            lock (monitorInfo.MatchLocker)
            {
                monitorInfo.InMatchFlag = true;
            }

            // Makes the SKU code column editable so that codes can be typed in match mode.
            this.colSkuCode.ReadOnly = false;
            ProcessItemMatchButtons(true);
        }
        #endregion
    }
}
