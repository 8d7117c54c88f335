/*
 * Loads the branch-to-store-code mapping list and the client sync options from db into a grid and
 * form controls, then writes them back on save. On save, the edited branch codes are compared with
 * the snapshot taken at load to build a single insert/update/delete request, and the option values
 * are saved only after that request succeeds. RefreshData must therefore run before
 * btnSaveConfig_Click, because save reads the sourceBranches snapshot that RefreshData fills.
 * Other handlers open or copy the auth URL, queue a sync, and page through unmatched SKUs for the
 * current branch, with the page state kept in monitorInfo.Paging.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;
using System.Collections.Generic;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;
using System.Linq;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        /// <summary>
        /// Returns false with errMsg set when option loading fails or anything throws, and true
        /// once the grid and controls are filled. Branches are fetched first but bound only after
        /// options load successfully, so on failure the grid keeps its previous rows.
        /// </summary>
        bool RefreshData(out string errMsg)
        {
            errMsg = null;
            try
            {
                var branches = db.GetMeituanBranchesForEdit("");
                var cr = db.LoadOptions("");
                if (cr.Succed == false)
                {
                    errMsg = cr.Message;
                    return false;
                }

                // The JSON round trip makes independent copies, so later grid edits to the bound
                // branches leave this snapshot unchanged for the save comparison. The snapshot is
                // keyed by branch_no, and a duplicate branch_no makes ToDictionary throw, which
                // the catch below reports through errMsg.
                sourceBranches = JsonConvert.DeserializeObject<TOBPBranchInfo[]>(JsonConvert.SerializeObject(branches))
                    .ToDictionary(x => x.branch_no, x => x);
                bsBranches.SetDataSource(branches);
                dgvBranches.DataSource = bsBranches;
                dgvBranches.Refresh();

                var model = cr.Data;

                //refresh ui
                {
                    cbxAutoSync.SetChecked(model.AutoSync);
                    cbMatchUpc.SetChecked(model.AutoMapByUpc);
                    cb_sync_stock.SetChecked(model.AutoSyncStock);
                    cb_update_sell_status.SetChecked(model.AutoShelfWhenHasStock);

                    txtExcludeStockClasses.SetText(model.ExcludeClassesOnStockSync);
                    cb_3_stock_sync.SetChecked(model.UpdateStockForJointVentureItems);
                    // The stored count is turned into a decimal for the numeric box, and a
                    // non-numeric value throws and is reported by the catch. Save writes it back
                    // with Value.ToString().
                    tb_init_stock.SetValue(Convert.ToDecimal(model.StockCountForJointVentureItems));

                    cb_sync_price.SetChecked(model.AutoSyncPrice);
                    cmb_price_type.SetSelectedText(model.AutoSyncPriceType);
                    cb_sync_spec.SetChecked(model.AutoSyncSpecPrice);
                    txtExcludePriceClasses.SetText(model.ExcludeClassesOnPriceSync);

                    // Index 1 means auto write-off is on and index 0 means off, which must match
                    // the check in btnSaveConfig_Click.
                    cbxOrderAutoWriteOff.SetSelectedIndex(model.AutoWriteOffOrder ? 1 : 0);
                    txtWriteOffSalesman.SetText(model.AutoWriteOffSaleMan);
                    txtFeeReturnOnlyWriteOffItem.SetText(model.AutoWriteOffItemNoWhenRefundNoItem);
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
            return true;
        }

        void btnSaveConfig_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited, so the last typed store code is included in the
            // comparison.
            dgvBranches.EndEdit();
            var dataSource = bsBranches.DataSource as TOBPBranchInfo[];
            var addBranches = new List<TOBPBranchInfo>();
            var changedBranches = new List<TOBPBranchInfo>();
            var removedBranchIds = new List<string>();
            for (int i = 0; i < dataSource.Length; i++)
            {
                var branch = dataSource[i];
                // Expects every row's branch_no to be present in the snapshot taken by
                // RefreshData.
                var source = sourceBranches[branch.branch_no];
                // Unchanged codes are skipped. Otherwise the old and new codes choose the action:
                // an empty old code with "A1" becomes an Insert, an old "A1" now empty becomes a
                // delete by branch_no, and "A1" changed to "B2" becomes an Update.
                if (source.app_poi_code == branch.app_poi_code)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(source.app_poi_code))
                {
                    addBranches.Add(branch);
                }
                else if (string.IsNullOrEmpty(branch.app_poi_code))
                {
                    removedBranchIds.Add(branch.branch_no);
                }
                else
                {
                    changedBranches.Add(branch);
                }
            }

            // The branch request is sent only when something changed. A failure returns here, so
            // the options below are not saved.
            if (addBranches.Count > 0 || changedBranches.Count > 0 || removedBranchIds.Count > 0)
            {
                var updateBranchRequest = new TOBPBranchInfoUpdateRequest();
                updateBranchRequest.Insert = addBranches.ToArray();
                updateBranchRequest.Update = changedBranches.ToArray();
                updateBranchRequest.DeleteBranches = removedBranchIds.ToArray();
                var updateBranhRst = db.UpdateMeituanBranches(updateBranchRequest);
                if (updateBranhRst.Succed == false)
                {
                    MessageBox.Show(updateBranhRst.Message, 199982.GetDescr(), MessageBoxButtons.OK);
                    return;
                }
            }

            var model = new MeituanClientOptions();
            model.AutoSync = cbxAutoSync.IsChecked();
            model.AutoMapByUpc = cbMatchUpc.IsChecked();
            model.AutoSyncStock = cb_sync_stock.IsChecked();
            model.AutoShelfWhenHasStock = cb_update_sell_status.IsChecked();
            model.ExcludeClassesOnStockSync = txtExcludeStockClasses.GetText();
            model.UpdateStockForJointVentureItems = cb_3_stock_sync.IsChecked();
            model.StockCountForJointVentureItems = tb_init_stock.Value.ToString();
            model.AutoSyncPrice = cb_sync_price.IsChecked();
            // Null when no price type is selected.
            model.AutoSyncPriceType = cmb_price_type.SelectedItem?.ToString();
            model.AutoSyncSpecPrice = cb_sync_spec.IsChecked();
            model.ExcludeClassesOnPriceSync = txtExcludePriceClasses.GetText();
            model.AutoWriteOffOrder = cbxOrderAutoWriteOff.GetSelectedIndex() == 1;
            model.AutoWriteOffSaleMan = txtWriteOffSalesman.GetText();
            model.AutoWriteOffItemNoWhenRefundNoItem = txtFeeReturnOnlyWriteOffItem.GetText();
            var rst = db.SaveOptions("", model);
            if (rst.Succed == false)
            {
                MessageBox.Show(rst.Message, 199998.GetDescr());
                return;
            }
            else
            {
                MessageBox.Show(rst.Message, 200010.GetDescr());
            }
        }

        void btnOpenAuth_Click(object sender, EventArgs e)
        {
            txtAuthUrl.GetText().OpenUrl();
        }

        void btnCopyAuthUrl_Click(object sender, EventArgs e)
        {
            txtAuthUrl.GetText().SetToClipboard();
        }

        void btnCancelConfig_Click(object sender, EventArgs e)
        {
            Page.SwitchBackMain();
        }

        void btnStartSync_Click(object sender, EventArgs e)
        {
            // Queues StartSync on the UI message loop so it runs after this click handler returns.
            BeginInvoke(new MethodInvoker(StartSync));
        }

        void ShowNotMatchedItems(TOBPBranchInfo branch, int pageIndex)
        {
            // The page size is fixed at 20. The page index passed in is zero-based.
            int pageSize = 20;
            var cr = db.GetUnmatchedItems(branch, pageIndex, pageSize);
            if (cr.Succed == false)
            {
                MessageBox.Show(200022.GetDescr() + cr.Message);
                return;
            }
            var models = cr.Data.Data;
            // Uses the index returned with the page data, so the label and Paging reflect the page
            // actually returned.
            pageIndex = cr.Data.PageIndex;
            var total = cr.Data.TotalPage;
            var displayModels = models.Select(x => new DisplaySku
            {
                sku_code = x.sku_code,
                item_name = x.SPU == null ? null : x.SPU.item_name,
                upc = x.upc,
                price = x.price,
                spec = x.spec,
            }).ToArray();
            // Clears the binding before attaching the refreshed source so the grid rebuilds from
            // the new rows.
            dgvUnMatchedItems.DataSource = null;
            bsUnmatchedItems.SetDataSource(displayModels);
            dgvUnMatchedItems.DataSource = bsUnmatchedItems;
            dgvUnMatchedItems.Refresh();
            // Shows a one-based page number: PageIndex 0 with TotalPage 3 displays page 1 of 3. An
            // empty page uses the other message.
            lblUnmatchedItemPageDesc.SetText(displayModels.Length > 0 ? string.Format(200060.GetDescr(), pageIndex + 1, total) : 200086.GetDescr());
            // Stores the page index and total that the paging buttons below check against.
            monitorInfo.Paging.SetPage(displayModels, pageIndex, total);
            ProcessItemMatchButtons(false);
        }

        void btnPrevPage_Click(object sender, EventArgs e)
        {
            if (monitorInfo.Paging.IsLoading)
            {
                return;
            }
            // Already on the first page, so there is no earlier page to load.
            if (monitorInfo.Paging.PageIndex <= 0)
            {
                return;
            }
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.BranchSource.Current, monitorInfo.Paging.PageIndex - 1);
        }

        void btnNextPage_Click(object sender, EventArgs e)
        {
            if (monitorInfo.Paging.IsLoading)
            {
                return;
            }
            // With TotalPage 5, index 4 is the last page and the click is ignored. With TotalPage
            // 0, index 0 is at least -1, so the click is ignored as well.
            if (monitorInfo.Paging.PageIndex >= monitorInfo.Paging.TotalPage - 1)
            {
                return;
            }
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.BranchSource.Current, monitorInfo.Paging.PageIndex + 1);
        }

        void btnFirstPage_Click(object sender, EventArgs e)
        {
            if (monitorInfo.Paging.IsLoading)
            {
                return;
            }
            // The first page is already shown.
            if (monitorInfo.Paging.PageIndex == 0)
            {
                return;
            }
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.BranchSource.Current, 0);
        }

        void btnLastPage_Click(object sender, EventArgs e)
        {
            if (monitorInfo.Paging.IsLoading)
            {
                return;
            }
            // Uses the same last-page bound as the next-page button.
            if (monitorInfo.Paging.PageIndex >= monitorInfo.Paging.TotalPage - 1)
            {
                return;
            }
            ShowNotMatchedItems((TOBPBranchInfo)monitorInfo.BranchSource.Current, monitorInfo.Paging.TotalPage - 1);
        }

        void btnStartMatch_Click(object sender, EventArgs e)
        {
            // The flag is written under MatchLocker so it goes through the same lock as other code
            // that takes that locker around IsMatching.
            lock(monitorInfo.MatchLocker)
            {
                monitorInfo.IsMatching = true;
            }
            // Unfreezes the SKU column and makes it editable before the match buttons are switched
            // into matching mode.
            colSkuCode.Frozen = false;
            colSkuCode.ReadOnly = false;
            ProcessItemMatchButtons(true);
        }
    }
}
