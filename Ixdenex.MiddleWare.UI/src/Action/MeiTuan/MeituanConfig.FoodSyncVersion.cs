/*
 * Loads the Meituan store branches and saved options into this settings control, pages through SKU
 * rows kept in the shared result field, and sends product, stock and food-code sync requests
 * through the remote TigerActionBackJson call. Most handlers follow one path: they ask the
 * MeituanDbProvider mp for data, store it in result, and then RefreshProductList or
 * BindMatchedResults show it on the dgvSku grid. The page position lives in stPageInfo; ClearData
 * resets it and RefreshProductList restores it. frmItemMatch_Load must run first, because it
 * creates mp and fills the branch dictionary that product sync reads. Options are copied both ways
 * between the controls and a MeituanClientOptions object, so the load and save handlers must stay
 * in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Data.SqlClient;
using Dapper;
using Newtonsoft.Json;


using Ixdenex.Global;
using Tiger.Utility;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        /// <summary>
        /// Reports whether LoadToBPBranches has finished a successful load; it stays false after a
        /// failed load, even if the dictionary holds entries from earlier.
        /// </summary>
        private bool DbLoadedTobpBranchForMeituanRefs
        {
            get
            {
                return dblToBPBranchForMeituanRefLoaded;
            }
        }

        /// <summary>
        /// Fills dctToBPBranchForMeituanRefs, keyed by each branch's MeituanShopId. A failed load
        /// returns early and leaves both the dictionary and the loaded flag unchanged. A later
        /// branch with the same shop ID overwrites the earlier one, because the indexer assigns
        /// rather than adds.
        /// </summary>
        private void LoadToBPBranches()
        {
            var result = tprv.LoadTOBPBranchInfo();
            if (!result.IsSuccess)
                return;
            // Branches with number 0 and branches whose shop ID is "0" are never put in the
            // dictionary, so lookups for them always miss.
            const int SPECIAL_BRANCH_NO_FOR_NO_DETAIL = 0;
            const string SPECIAL_MEITUAN_SHOP_ID_FOR_PRIVATE_COMPANY = "0";
            var stores = result.Data as TOBPBranchInfo[];
            for (int i = 0; i < stores.Length; i++)
            {
                var fooodCompanyNo = stores[i].bra_no;
                if (fooodCompanyNo == SPECIAL_BRANCH_NO_FOR_NO_DETAIL)
                {
                    continue;
                }
                if (stores[i].MeituanShopId == SPECIAL_MEITUAN_SHOP_ID_FOR_PRIVATE_COMPANY)
                {
                    continue;
                }
                dctToBPBranchForMeituanRefs[stores[i].MeituanShopId] = stores[i];
            }
            // Set even when every branch was skipped, so the flag can be true while the dictionary
            // is empty.
            dblToBPBranchForMeituanRefLoaded = true;
        }

        /// <summary>
        /// Resets the grid and the paging state to page 0 with no rows. Callers that need to keep
        /// the current page must save PageIndex first, as RefreshProductList does.
        /// </summary>
        private void ClearData()
        {
            dgvSku.Rows.Clear();
            stPageInfo.PageIndex = 0;
            stPageInfo.TotalCount = 0;
            lblPage.Text = "第   /   页";
        }


        /// <summary>
        /// Packs the boolean settings on storeAppRef into bit flags. Returns false with outMessage
        /// set only when the joint-item stock count is not an integer. Write-off flags and price
        /// flags are already written to storeAppRef by then, but StockSyncFlags is not.
        /// </summary>
        private bool UpdateSyncRefStatus(StoreAppRef storeAppRef, ref string outMessage)
        {
            if (storeAppRef.IsAutoWriteOffOrders == true)
                storeAppRef.AutoWriteOffFlags = 1;
            else
                storeAppRef.AutoWriteOffFlags = 0;

            bool bIsUpdate = false;
            //同步价格的相关更新
            bool bHasPriceSyncModify = storeAppRef.HasModifyPriceSyncedParameters;
            // The accumulated update marker is kept only locally; the method's return value
            // reports only whether validation passed.
            bIsUpdate |= bHasPriceSyncModify;
            if (bHasPriceSyncModify)
            {
                // Price bits: 1 is auto price sync, 2 is spec price sync, 4 means a price type was
                // chosen. For example, auto price on, spec price off and a price type selected
                // give 1 | 4 = 5.
                int nPriceSyncFlags = 0;
                const int FLAG_IS_AUTO_SYNC_PRICE = 1;
                const int FLAG_IS_AUTO_SYNC_SPEC_PRTCE = 1 << 1;
                const int FLAG_IS_AUTO_SYNC_WITH_PRICE_TYPE = 1 << 2;

                if (storeAppRef.IsAutoSyncPriceWhenProductMatched == true)
                {
                    nPriceSyncFlags |= FLAG_IS_AUTO_SYNC_PRICE;
                }
                if (storeAppRef.IsAutoSyncSpecPrice == true)
                {
                    nPriceSyncFlags |= FLAG_IS_AUTO_SYNC_SPEC_PRTCE;
                }

                // A blank or non-string selection leaves bit 4 clear.
                string strPriceTypeSrcValue = cmbPriceType.SelectedValue as string;
                if (!string.IsNullOrWhiteSpace(strPriceTypeSrcValue))
                {
                    nPriceSyncFlags |= FLAG_IS_AUTO_SYNC_WITH_PRICE_TYPE;
                }
                storeAppRef.PriceSyncFlags = nPriceSyncFlags;
                // The mask keeps only the price-type bit, so PriceType is copied only when a
                // non-blank price type was selected; otherwise the existing PriceType on
                // storeAppRef is left as it was.
                if ((nPriceSyncFlags &= FLAG_IS_AUTO_SYNC_WITH_PRICE_TYPE) != 0)
                {
                    storeAppRef.PriceType = cmbPriceType.SelectedValue as string;
                }
            }

            bool bHasStockSyncModify = storeAppRef.HasModifyStockSyncedParameters;
            bIsUpdate |= bHasStockSyncModify;
            if (bHasStockSyncModify)
            {
                // Stock bits: 1 is auto stock sync, 2 puts items on sale when they have stock, 4
                // enables joint-item stock updates, and 8 means a fixed quantity is used for joint
                // items.
                int nStockSyncFlags = 0;
                const int FLAG_IS_AUTO_SYNC_STOCK = 1;
                const int FLAG_IS_AUTO_ON_SELL_WITH_STOCK = 1 << 1;
                const int FLAG_IS_UPDATE_STOCK_FOR_JOINT_PROD_ENABLED = 1 << 2;
                const int FLAG_IS_UPDATE_STOCK_FOR_JOINT_PROD_BY_FIXED_QUANTITY = 1 << 3;
                if (storeAppRef.IsAutoSyncStockWhenProductMatched == true)
                {
                    nStockSyncFlags |= FLAG_IS_AUTO_SYNC_STOCK;
                }

                if (storeAppRef.IsAutoMakeProductOnSellWhenHasStock == true)
                {
                    nStockSyncFlags |= FLAG_IS_AUTO_ON_SELL_WITH_STOCK;
                }

                if (storeAppRef.IsUpdateStockForJointItemsEnabled == true)
                {
                    nStockSyncFlags |= FLAG_IS_UPDATE_STOCK_FOR_JOINT_PROD_ENABLED;
                }

                // The count is parsed and checked only when bit 4 is set; with bit 4 clear, any
                // text in StockCountForJointItems is ignored.
                if ((nStockSyncFlags & FLAG_IS_UPDATE_STOCK_FOR_JOINT_PROD_ENABLED) != 0) 
                {
                    int nStockCount = 0;
                    if (!int.TryParse(storeAppRef.StockCountForJointItems, out nStockCount))
                    {
                        outMessage = $"联营商品的同步库存数量不同，应为整数({storeAppRef.StockCountForJointItems})";
                        return false;
                    }

                    // Zero or a positive count adds bit 8, and a negative count leaves it clear.
                    // For example, joint updates enabled with "10" and nothing else set give 4 | 8
                    // = 12, while "-1" gives 4.
                    if (nStockCount >= 0)
                    {
                        // 联营商品的同步库存量 参数应该为正整数
                        nStockSyncFlags |= FLAG_IS_UPDATE_STOCK_FOR_JOINT_PROD_BY_FIXED_QUANTITY;
                    }
                }

                storeAppRef.StockSyncFlags = nStockSyncFlags;
            }
            return true;
        }
        #region 事件处理
        /// <summary>
        /// Order matters here: branches and price types are loaded before the saved options, mp is
        /// created before any button handler can use it, and grCondition starts disabled.
        /// </summary>
        private void frmItemMatch_Load(object sender, EventArgs e)
        {
            LoadToBPBranches();//加载门店
            LoadPriceTypes();

            this.ClearData();
            stPageInfo.PageCount = nDefaultPageCount;
            grCondition.Enabled = false;


            mp = new MeituanDbProvider(this.Client);


            // If the load fails or returns null, dhForOfflineMessage keeps whatever value the
            // field already held, and the lines below read from it.
            var info = mp.LoadMeituanInfo();
            if (info.IsSuccess && info.Data != null)
            {
                dhForOfflineMessage = info.Data as MeituanClientOptions;
            }
            if (dhForOfflineMessage.ShopId != null)
            {
                txtClientID.Text = dhForOfflineMessage.ShopId;
            }

            if (dhForOfflineMessage.AutoSync)
            {
                rbSyncOn.Checked = true;
            }
            else
            {
                rbSyncOff.Checked = true;
            }

            cbIsAutoMapByUpc.Checked = dhForOfflineMessage.AutoMapByUpc;

            cbSyncProductStock.Checked = dhForOfflineMessage.AutoSyncStock;
            cbPutOnSellWhenHasStock.Checked = dhForOfflineMessage.AutoShelfWhenHasStock;

            txtExcludeCatsOnSyncStock.Text = dhForOfflineMessage.ExcludeClassesOnStockSync;
            chkUpdateJointMarketingItems.Checked = dhForOfflineMessage.UpdateStockForJointVentureItems;
            // The stored joint-item count must be an integer string, because int.Parse throws on
            // anything else; the save handler writes it from the numeric control.
            nudAutoSyncQtyForJointMarketingItems.Value = int.Parse(dhForOfflineMessage.StockCountForJointVentureItems);

            cbSyncProductPrice.Checked = dhForOfflineMessage.AutoSyncPrice;
            cmbPriceType.SelectedValue = dhForOfflineMessage.AutoSyncPriceType;
            cbSyncSpecPrice.Checked = dhForOfflineMessage.AutoSyncSpecPrice;
            txtExcludeCatsOnSyncPrice.Text = dhForOfflineMessage.ExcludeClassesOnPriceSync;


            cbWriteOffRefundOrder.Checked = dhForOfflineMessage.AutoWriteOffOrder;
            cbIsToBPWriteOffSaleManNo.Text = dhForOfflineMessage.AutoWriteOffSaleMan;
            // Compared case-insensitively with "True", which matches the bool.ToString() text
            // written by btnSaveOptions_Click.
            cbIsRefundItemNoExpectedAsNoRefundItem.Checked = string.Equals(dhForOfflineMessage.AutoWriteOffItemNoWhenRefundNoItem, bool.TrueString, StringComparison.OrdinalIgnoreCase);

            txtProducts.Text = string.Empty;
        }
        DataTable dt = new DataTable();
        /// <summary>
        /// Requires a non-blank store ID. ClearData has just reset PageIndex to 0, so this query
        /// always fetches the first page for that store and replaces the shared result.
        /// </summary>
        private void btnQueryErpProducts_Click(object sender, EventArgs e)
        {
            this.ClearData();
            string strTipForInputClientId = "请输入门店ID";
            MeitunShopParam stMeitunShopParam = null;
            if (!string.IsNullOrWhiteSpace(txtClientID.Text))
            {
                stMeitunShopParam = new MeitunShopParam();
                stMeitunShopParam.ClientId = txtClientID.Text;
            }
            else
            {
                MessageBox.Show(strTipForInputClientId);
                return;
            }
            result = mp.LoadToBPTempSkus(stMeitunShopParam, stPageInfo.PageIndex, stPageInfo.PageCount);
            RefreshProductList();
        }
        #region 分页控制逻辑
        /// <summary>
        /// Jumps to page 0. Unlike the query button, the paging buttons pass a null shop parameter,
        /// so no store ID filter is sent.
        /// </summary>
        private void btnHome_Click(object sender, EventArgs e)
        {
            stPageInfo.PageIndex = 0;
            result = mp.LoadToBPTempSkus(null, 0, stPageInfo.PageCount);
            RefreshProductList();
        }

        /// <summary>
        /// Stays on page 0 when already there, but still reloads that page.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (stPageInfo.PageIndex > 0)
                stPageInfo.PageIndex--;
            result = mp.LoadToBPTempSkus(null, stPageInfo.PageIndex, stPageInfo.PageCount);
            RefreshProductList();
        }

        /// <summary>
        /// Increments the index unconditionally and reloads; this handler does no upper-bound check
        /// against TotalPage.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            stPageInfo.PageIndex++;
            result = mp.LoadToBPTempSkus(null, stPageInfo.PageIndex, stPageInfo.PageCount);
            RefreshProductList();
        }

        /// <summary>
        /// Requests the page whose index equals stPageInfo.TotalPage; PageIndex itself is left
        /// unchanged, so RefreshProductList restores the previous index.
        /// </summary>
        private void btnLast_Click(object sender, EventArgs e)
        {
            result = mp.LoadToBPTempSkus(null, stPageInfo.TotalPage, stPageInfo.PageCount);
            RefreshProductList();
        }

        /// <summary>
        /// Collects the current page's SKUs whose SPU has a null or empty cat_code and gives each
        /// one a category from the fixed four-entry list. It then upgrades them remotely and, on
        /// success, syncs them locally and reloads.
        /// </summary>
        private void btnCodeing_Click(object sender, EventArgs e)
        {
            List<TOBPTempSku> CurrentPage_List = (result?.Data as IEnumerable<TOBPTempSku>)?.ToList() ?? new List<TOBPTempSku>();
            List<TOBPTempSpu> inSpus = new List<TOBPTempSpu>();
            List<TOBPTempSku> inSkus = new List<TOBPTempSku>();
            foreach (TOBPTempSku sku in CurrentPage_List)
            {
                TOBPTempSpu TempSpu = sku.SPU;
                if ((TempSpu.cat_code == null || TempSpu.cat_code == ""))
                {
                    inSpus.Add(TempSpu);
                    inSkus.Add(sku);
                }
            }
            TOBPCategory[] CategoryLst = { new TOBPCategory { cat_code = "A", cat_name = "TestA" },
                                           new TOBPCategory { cat_code = "B", cat_name = "TestB" },
                                           new TOBPCategory { cat_code = "C", cat_name = "TestC" },
                                           new TOBPCategory { cat_code = "D", cat_name = "TestD" }
                                         };
            TOBPTempSpu.TempSpuInfo[] spus = new TOBPTempSpu.TempSpuInfo[inSpus.Count];
            for (int i = 0; i < inSpus.Count; i++)
            {
                // The first four SPUs get entries 0 to 3, and every later one reuses entry 3. For
                // example, five uncategorized SPUs get A, B, C, D and D. With none found, an empty
                // array is still sent.
                spus[i] = inSpus[i].AssignSpuInfo(CategoryLst[i < 4 ? i : 3]);
            }
            var upgradeResult = mp.UpgradeTempSpus(spus);
            if (upgradeResult.IsSuccess)
            {
                TOBPTempSpu.SyncSpuInfos(inSkus.ToArray(), CategoryLst);
                // Both reloads run in order; the second one reloads page 0 without a store filter,
                // and its result replaces the first in the shared result field.
                btnQueryErpProducts_Click(sender, e);
                btnMatchToWithInfo_Click(sender, e);
            }
        }
        private void cbIsAutoMapByUpc_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void btnMatchToWithInfo_Click(object sender, EventArgs e)
        {
            stPageInfo.PageIndex = 0;
            result = mp.LoadToBPTempSkus(null, 0, stPageInfo.PageCount);
            RefreshProductList();
        }
        /// <summary>
        /// Anything excluded from price sync also counts as excluded from stock sync. Otherwise the
        /// stock exclude text is split on ',' and ';', and each entry is trimmed and compared
        /// case-insensitively. For example, "Drinks; Snacks" matches category "snacks" but not "
        /// snacks", because the argument itself is not trimmed.
        /// </summary>
        private bool ContainClassOnSyncStock(string category)
        {
            if (ContainClassOnSyncPrice(category))
            {
                return true;
            }
            string strExcludeCats = txtExcludeCatsOnSyncStock.Text;
            string[] cats = strExcludeCats.Split(new char[] { ',', ';' },
                StringSplitOptions.RemoveEmptyEntries);
            foreach (string cat in cats)
            {
                if (string.IsNullOrWhiteSpace(cat))
                {
                    continue;
                }
                if (cat.Trim().Equals(category, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds a food payload from every stored SKU whose com_no, as text, is a key in the
        /// branch dictionary and whose SPU key has template info. It then sends that payload in a
        /// single remote call.
        /// </summary>
        private void btnSyncProducts_Click(object sender, EventArgs e)
        {

            StringBuilder stbr = new StringBuilder();


            TOBPTempSku[] skus = mp.LoadAllToBPTempSkus();

            MTAddFood food = null;

            if (skus != null)
            {
                for (int i = 0; i < skus.Length; i++)
                {
                    // The dictionary is keyed by Meituan shop ID, so this lookup succeeds only
                    // when com_no as text equals a shop ID that LoadToBPBranches kept.
                    if (dctToBPBranchForMeituanRefs.ContainsKey(skus[i].com_no.ToString()))
                    {
                        skus[i].sto_chk_no = dctToBPBranchForMeituanRefs[skus[i].com_no.ToString()].sto_chk_no;
                        KeyValuePair<string, TOBPTempSpu.TempSpuInfo> pair;
                        if (dctTempKeyInfosByCateNameItemName.TryGetValue(skus[i].SPU.DataKeyValue, out pair))
                        {
                            ErpCatInfo[] infos = new ErpCatInfo[1];
                            infos[0] = new ErpCatInfo();
                            infos[0].pd_class = pair.Value.catalog;
                            infos[0].pd_code = pair.Value.code_json;
                            infos[0].pd_class_name = pair.Value.cat_name;
                            infos[0].pd_name = pair.Value.name;
                            infos[0].pd_sort = 1;
                            infos[0].pd_py = PopUtilities.GetFirstSpell(pair.Value.name);
                            infos[0].pd_bar = pair.Value.EANCode13;
                            infos[0].pd_unit = "份";
                            if (skus[i].spec.Contains("份"))
                            {
                                infos[0].pd_unit = "份";
                            }

                            // food is rebuilt for each matching SKU, so the payload sent below is
                            // the one built for the last match, holding that SKU.
                            food = infos.FoodInfo();
                            food.backend_category_name = "";
                            MTSkuSync sku = new MTSkuSync(Convert.ToDecimal(skus[i].price), skus[i].sku_code, skus[i].name + "-" + skus[i].spec, skus[i].spec);
                            food.skus.Add(sku);
                        }
                    }
                }
            }

            try
            {
                stbr.AppendLine("开始同步商品");
                // The status string is the concatenation "400"; only that value takes the success
                // path. Any other value shows and logs Item2 as the failure text, and exceptions
                // from the call are traced and shown instead.
                var actResult = WCFClient.GetClient(Client).TigerActionBackJson(null, "Meituan_SyntoTable_food", food.ToJson(), null, null, null, null, null, null, null);
                stbr.Append(actResult.Item1);
                if (actResult.Item1 != ("4" + "00"))
                {
                    MessageBox.Show(string.Format("{0}, 同步商品时失败", actResult.Item2));
                    Log.Instance.Error(string.Format("{0}, 同步商品时失败", actResult.Item2));

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine($"Exceptino: {ex.StackTrace + ex.Message}");
                MessageBox.Show(string.Format("{0}, 同步商品时发生异常", ex.ToString()));
            }

        }

        /// <summary>
        /// Sends a name-and-spec code update for each SKU whose DataKeyValue is already known and
        /// whose sku_code or category code differs from the stored food. Returns how many calls
        /// came back with "400". For example, three SKUs where one is unknown, one is unchanged and
        /// one differs and succeeds return 1. Failed calls are neither counted nor logged.
        /// </summary>
        int UpFoodCodeByNameAndSpec(TOBPTempSku[] skus)
        {
            int nSumUpdated = 0;
            for (int i = 0; i < skus.Length; i++)
            {
                KeyValuePair<string, TOBPAppFood> infoLoaded;
                if (this.DictToBPAppFoodInfoForSpecNameExisted.TryGetValue(skus[i].DataKeyValue, out infoLoaded))
                {
                    if ((skus[i].sku_code != infoLoaded.Value.app_food_code)
                        || (skus[i].SPU.cat_code != infoLoaded.Value.category_code))
                    {
                        UpdateAppFoodCodeByNameAndSpecRequest request = new UpdateAppFoodCodeByNameAndSpecRequest();
                        request.sku_id = skus[i].sku_code;
                        request.category_code = skus[i].SPU.cat_code;
                        request.category_name = skus[i].SPU.cat_name;
                        request.name = skus[i].SPU.item_name;
                        request.spec = skus[i].spec;


                        var client = WCFClient.GetClient(Client);
                        // This local result is separate from the shared result field that the grid
                        // handlers use.
                        var result = client.TigerActionBackJson(null, "update_app_food_code_by_name_and_spec", JsonTools.JavaObjectToJson(request), 
                            null, null, null, null, null, null, null);
                        if (result.Item1 == ("4" + "00"))
                        {
                            MultiSharedMethods.logger.Info($"{skus[i].DataKeyValue}的菜品编码更新为{skus[i].sku_code}");
                            ++nSumUpdated;
                        }
                    }
                }
            }
            return nSumUpdated;
        }

        /// <summary>
        /// Needs rows on the current page and a batch ID before it builds one match item per SKU
        /// and submits the batch.
        /// </summary>
        private void btnSyncStocks_Click(object sender, EventArgs e)
        {
            List<TOBPTempSku> CurrentPage_List = (result?.Data as IEnumerable<TOBPTempSku>)?.ToList() ?? new List<TOBPTempSku>();
            if (CurrentPage_List.Count <= 0)
            {
                MessageBox.Show("请确认您是否有要同步的商品");
                return;
            }
            UserItemMatchRequest userItemMatchReq = new UserItemMatchRequest();
            if (txtBatchid.Text == "")
            {
                MessageBox.Show("批次 号任然为空");
                return;
            }
            else
            {
                userItemMatchReq.batch_no = txtBatchid.Text;
            }
            List<ItemMatchRequestInfo> subReqInfos = new List<ItemMatchRequestInfo>();
            foreach (TOBPTempSku sku in CurrentPage_List)
            {
                ItemMatchRequestInfo si = new ItemMatchRequestInfo();
                si.sku_com_no = sku.com_no;
                si.sku_code = sku.sku_code;
                // The food code is filled in only for SKUs whose category is in the stock-sync
                // excludes; the rest are sent with just the branch number and SKU code.
                if (IsCategoryInStockSyncExcludes(sku.SPU.cat_name))
                {
                    si.app_food_code = sku.sku_code;
                }
                subReqInfos.Add(si);
            }

            userItemMatchReq.items = subReqInfos.ToArray();
            var reqResult = mp.ReqIsSucceseWithSku(userItemMatchReq);
            if (reqResult.Data)
            {
                //更新SKU表的同步标亮
                UpDateStaus(CurrentPage_List);
                // Runs in the background: it polls the batch result every 5000 ms and stops only
                // once the backend reports completion. There is no attempt limit, so the loop
                // keeps going until that happens.
                Task.Factory.StartNew(() =>
                {
                    Log.Instance.Info($"开始获取商品匹配结果，批次号:{userItemMatchReq.batch_no}");
                    int nMileSeconds = 5000;
                    while (true)
                    {
                        var returnResult = mp.GetReqResultFromDb(userItemMatchReq.batch_no);

                        var foodMatchInfo = returnResult?.Data as UserItemMatchResultInfo;
                        // 同步结束时SKU表中状态全是T,否则为F
                        if (foodMatchInfo != null && foodMatchInfo.IsBackEndSyncCompleted == true)
                        {
                            List<UserItemMatchResultSubInfo> infos = foodMatchInfo.data.ToList<UserItemMatchResultSubInfo>();
                            var foodInfo = infos.ToArray();
                            Log.Instance.Info($"获取到商品数量:{foodInfo.Length}");

                            // The grid update is handed to PerformDataBinding from the background
                            // task rather than touching controls there directly.
                            PerformDataBinding((ss, ee) =>
                            {
                                this.Ex_RBind(foodInfo);
                            });
                            break;
                        }
                        Thread.Sleep(nMileSeconds);
                    }
                });
            }
        }
        /// <summary>
        /// Sends a status update for each SKU whose xf_sta_statu is "F", passing com_no as text.
        /// Only calls that return "400" are logged, and failures are skipped silently.
        /// </summary>
        private void UpDateStaus(List<TOBPTempSku> skus)
        {
            foreach (var item in skus)
            {
                if (item.xf_sta_statu == "F")
                {
                    var productResult = WCFClient.GetClient(Client).TigerActionBackJson(null, "update_product_file_status", item.com_no.ToString(), null, null, null, null, null, null, null);
                    if (productResult.Item1 == "4" + "00")
                    {
                        Log.Instance.Info(item.good_code + "," + item.name + "更新成功");

                    }
                }
            }
        }
        /// <summary>
        /// Used as the item-match window's AfterDbConnect callback. It picks one of three queries
        /// from the two radio buttons and appends optional item and batch filters.
        /// </summary>
        private MonitorInfo MonitorGetData(FrmNewBase f)
        {
            var monitorInfo = new MonitorInfo();

            // Single quotes are doubled before the text goes inside a SQL literal. For example,
            // item A'1 becomes " and sku_code = 'A''1'"; blank inputs add no filter at all.
            string strItemNo = txtItemNO.Text.Replace("'", "''");
            string strBatchId = txtBatchid.Text.Replace("'", "''");
            var condition = $"{(string.IsNullOrWhiteSpace(strItemNo) ? "" : $" and sku_code = '{strItemNo}'")}";
            var condition_com_no = $"{(string.IsNullOrWhiteSpace(strBatchId) ? "" : $" and batch_no = '{strBatchId}'")}";
            // With neither radio checked, the query keeps rows that have a dishe_id and a
            // non-empty batch number. The first radio keeps rows without a dishe_id, and the
            // second also requires pd_price >= 0, where a null price counts as 1. All three
            // require non-zero spu, price and spec status and usable_type 0.
            if ((radnomatchyrb.Checked == false) && (radnomatchnyrb.Checked == false))
            {
                monitorInfo.ItemMatch = mp.LoadAllToBPTempSkus(@"select  convert(Decimal(38,20),sku.com_no) com_no, sku.sku_id,spu.code_json, spec.sp_code as price,sku.batch_no,
		                                                      spet.price_code, sku.code,sku.barcode, na.category_code cat_code,  ns.code catalog,
		                                                      na.category_name cat_name, na.name  item_name,spec.name  spec,sku.status
	                                                         from  ns_product_goods spec 	left join ns_product_branch sku on sku.pro_spe_id = spec.pro_spe_id
                                                             left join ns_product_name na on spec.pro_id = na.pro_id left join ns_product_price   spet
                                                             on (spec.pro_spe_id = spet.pro_spe_id and na.pro_id = spet.pro_id)
	                                                          left join ns_product_spu spu  on na.spu_id = spu.spu_id left join ns_product_system	 ns 
                                                              on (na.category_code = ns.id) 
                                                         where   isnull(convert(varchar(36),dishe_id),'')!= '' " + condition + @"
                                                              and (ISNULL(sku.BATCH_NO,'') <> '')   and isnull(spu.status,0)<> 0  
                                                                   and isnull(spet.status,0)<>0  and isnull(spec.status,0)<>0 
                                                              and isnull(na.usable_type,0)=0 " + condition_com_no);
            }
            else if (radnomatchyrb.Checked == true)
            {
                monitorInfo.ItemMatch = mp.LoadAllToBPTempSkus(@"select  convert(Decimal(38,20),sku.com_no) com_no, sku.sku_id,spu.code_json,sku.batch_no,
                                                          spet.price_code, spec.sp_code as price,sku.code,sku.barcode, na.category_code cat_code,  ns.code catalog,
                                                          na.category_name cat_name, na.name  item_name,spec.name  spec,sku.status
                                                         from  ns_product_goods spec  left join ns_product_branch sku on sku.pro_spe_id = spec.pro_spe_id 
                                                      	 left join ns_product_name na on spec.pro_id = na.pro_id left join ns_product_price   spet
                                                         on (spec.pro_spe_id = spet.pro_spe_id and na.pro_id = spet.pro_id)
                                                         left join ns_product_spu spu  on na.spu_id = spu.spu_id left join ns_product_system	 ns 
                                                         on (na.category_code = ns.id)
                                                         where   isnull(convert(varchar(36),dishe_id),'')= '' " + condition + @"
                                                         and isnull(spu.status,0)<> 0 and isnull(spet.status,0)<>0 and isnull(spec.status,0)<>0 and isnull(na.usable_type,0)=0" + condition_com_no);
            }
            else if(radnomatchnyrb.Checked == true)
            {
                monitorInfo.ItemMatch = mp.LoadAllToBPTempSkus(@"select  convert(Decimal(38,20),sku.com_no) com_no, sku.sku_id,spu.code_json,sku.batch_no,
                                                          spet.price_code, spec.sp_code as price,sku.code,sku.barcode, na.category_code cat_code,  ns.code catalog,
                                                          na.category_name cat_name, na.name  item_name,spec.name  spec,sku.status
                                                         from  ns_product_goods spec  left join ns_product_branch sku on sku.pro_spe_id = spec.pro_spe_id 
                                                      	 left join ns_product_name na on spec.pro_id = na.pro_id left join ns_product_price   spet
                                                         on (spec.pro_spe_id = spet.pro_spe_id and na.pro_id = spet.pro_id)
                                                         left join ns_product_spu spu  on na.spu_id = spu.spu_id left join ns_product_system	 ns 
                                                         on (na.category_code = ns.id)
                                                         where  ISNULL(spet.pd_price,1)>=0 and (isnull(dishe_id,'')) = ''" + condition + @"
                                                         and isnull(spu.status,0)<> 0 and isnull(spet.status,0)<>0 and isnull(spec.status,0)<>0 and isnull(na.usable_type,0)=0" + condition_com_no);  
            }
            return monitorInfo;
        }
        /// <summary>
        /// Used as the item-match window's AfterRefreshConditionData callback. A null monitorInfo
        /// binds an empty DisplaySku, and a null ItemMatch binds nothing. Otherwise ItemMatch must
        /// be a TOBPTempSku array, or the cast throws.
        /// </summary>
        private void MonitorDataBinding(BindingSource bsMonitor, MonitorInfo monitorInfo)
        {
            if (monitorInfo == null)
            {
                bsMonitor.DataSource = new DisplaySku();
                return;
            }
            TOBPTempSku[] skus = null;
            if (monitorInfo.ItemMatch != null)
            {
                skus = (TOBPTempSku[])monitorInfo.ItemMatch;
                BindMatchedResults(skus);
            }
        }
        /// <summary>
        /// Builds a user-match info marked empty with a zero-length row array.
        /// </summary>
        private static ItemMatchInfo CreateItemMatchInfo()
        {
            var itemMatchInfo = new ItemMatchInfo();
            itemMatchInfo.IsUserItemMatch = true;
            itemMatchInfo.IsEmpty = true;
            itemMatchInfo.DataRows = new TOBPTempSku[0];
            return itemMatchInfo;
        }
        #region
        /// <summary>
        /// Saves PageIndex across ClearData so that paging handlers keep their position. Plain SKU
        /// arrays are turned into a DataTable for the grid; ItemMatchInfo data is bound as
        /// DisplaySku rows instead.
        /// </summary>
        private void RefreshProductList()
        {
            int nPageIndex = stPageInfo.PageIndex;
            this.ClearData();
            stPageInfo.PageIndex = nPageIndex;
            if (result == null)
            {
                MessageBox.Show("没有数据");
                return;
            }

            ItemMatchInfo itemMatchInfo = result.Data as ItemMatchInfo;
            bool isUnMatchVisible = itemMatchInfo == null;
            if (isUnMatchVisible)
            {
                string backendCatName = "";
                var skus = result.Data as TOBPTempSku[];
                DataTable distbrInfo = EnumObjectExtends.AssignMatchInfo(skus, backendCatName);
                // TotalCount is set to the number of rows on this page only. The label is 1-based,
                // so PageIndex 0 with TotalPage 3 shows "1 / 3 页".
                stPageInfo.TotalCount = skus.Length;
                lblPage.Text = string.Format("{0} / {1} 页", stPageInfo.PageIndex + 1, stPageInfo.TotalPage);
                dgvSku.DataSource = distbrInfo;
            }
            else
            {
                int pageIndex = itemMatchInfo.PageIndex;
                int pageCount = itemMatchInfo.PageCount;

                // ItemMatch must hold a DisplaySku array, or the cast throws.
                DisplaySku[] dsSkus = (DisplaySku[])itemMatchInfo.ItemMatch;
                BindMatchedResults(dsSkus);
            }
        }
        private void BindEmptySku(DataGridView dS)
        {
        }

        private void ShowDisplaySkuUsingPageInfo(ItemMatchInfo itemMatchInfo)
        {
            var dgResources = itemMatchInfo.Data;
            DisplaySku[] skus = (DisplaySku[])dgResources;

            BindMatchedResults(skus);
        }

        /// <summary>
        /// Clears the grid, shows "0 / TotalPage" and shows the message, all inside
        /// PerformDataBinding.
        /// </summary>
        private void ShowEmptyDisplaySkuUsingPageInfoAndErrorMessage(ItemMatchInfo itemMatchInfo, string outMessage)
        {
            PerformDataBinding((ss, ee) =>
            {
                BindEmptySku(dgvSku);
                lblPage.Text = $"0 / {itemMatchInfo.TotalPage} 页";
                MessageBox.Show(outMessage);

            });
        }
        /// <summary>
        /// Binds the items through PerformDataBinding and then stores them back into the
        /// ItemMatchInfo held in result, so result.Data must be an ItemMatchInfo when this is
        /// called.
        /// </summary>
        private void ShowMathedItemsByPage(DisplaySku[] items, int pageIndex, int pageCount)
        {
            PerformDataBinding((ss, ee) =>
            {
                this.BindMatchedResults(items);
            });
            var itemMatchInfo = result.Data as ItemMatchInfo;
            itemMatchInfo.UpdateData(items, pageIndex, pageCount);
            lblPage.Text = string.Format("{0} / {1} 页", stPageInfo.PageIndex + 1, stPageInfo.TotalPage);
        }
        #endregion
        /// <summary>
        /// Makes a remote check only when type is "GetReqStatus"; every other type returns true
        /// without a call. A "400" reply needs a numeric Item2: a negative number warns and returns
        /// false, and zero or more returns true. Any other status code returns false.
        /// </summary>
        private bool CheckForErpState(object jojo, string type, string batchno, string Client)
        {
            if (type == "GetReqStatus")
            {
                System.Diagnostics.Stopwatch sw = new Stopwatch();
                sw.Start();
                var actResult = WCFClient.GetClient(Client).TigerActionBackJson(null, type, batchno, null, null, null, null, null, null, null);
                sw.Stop();

                if (actResult.Item1 == ("4" + "00"))
                {
                    if (Convert.ToInt32(actResult.Item2) < 0)
                    {
                        MessageBox.Show("ERP 崩溃");
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            return true;

        }
        int nRecAge = 0;
        #endregion
        #region 控件类型处理
        private static ComboBox ptypeErp;
        private static TextBox txtProductBatchId;
        private static TextBox txtProductItemNo;
        private static dynamic SetWthBaseInfo(Dictionary<string, string> wcx)
        {
            return null;
        }
        #endregion

        #region 额外的ActionBack操作
        /// <summary>
        /// Wraps the given text in a one-item tuple.
        /// </summary>
        private Tuple<string> TigerActionBackJsonError(string returnString)
        {
            Tuple<string> retBack = new Tuple<string>(returnString);
            return retBack;
        }

        /// <summary>
        /// Formats message1 with message2 as its {0} argument; for example, "failed: {0}" with "X"
        /// gives "failed: X".
        /// </summary>
        private Tuple<string> TigerActionBackJsonError1(string message1, string message2)
        {
            Tuple<string> retBack = new Tuple<string>(string.Format(message1, message2));
            return retBack;
        }
        #endregion

        /// <summary>
        /// Checks the store ID and then copies every option control into a MeituanClientOptions.
        /// The field list must match what frmItemMatch_Load reads back. Only success is reported; a
        /// failed save shows nothing.
        /// </summary>
        private void btnSaveOptions_Click(object sender, EventArgs e)
        {
            const string FMT_MEITUAN_SHOP_ID_START_WRONG = "门店ID不能以0开头({0})";
            const string FMT_MEITUAN_BRAND_ID_EMPTY = "品牌ID不为空";
            MeituanClientOptions request = new MeituanClientOptions();

            string strMeiTianShopID = txtClientID.Text;
            if (string.IsNullOrWhiteSpace(strMeiTianShopID))
            {
                MessageBox.Show(FMT_MEITUAN_BRAND_ID_EMPTY);
                return;
            }
            // IDs with a leading zero are rejected; for example, "0123" stops here with the
            // formatted message.
            if (strMeiTianShopID.StartsWith("0"))
            {
                string strFailedMsg = string.Format(FMT_MEITUAN_SHOP_ID_START_WRONG,
                    strMeiTianShopID);
                MessageBox.Show(strFailedMsg);
                return;
            }

            request.AutoSync = rbSyncOn.Checked;

            request.AutoMapByUpc = cbIsAutoMapByUpc.Checked;
            request.AutoSyncStock = cbSyncProductStock.Checked;
            request.AutoShelfWhenHasStock = cbPutOnSellWhenHasStock.Checked;
            request.ExcludeClassesOnStockSync = txtExcludeCatsOnSyncStock.Text;
            request.UpdateStockForJointVentureItems = chkUpdateJointMarketingItems.Checked;
            // Saved as the control's decimal value in text form; the load handler parses it back
            // with int.Parse.
            request.StockCountForJointVentureItems = nudAutoSyncQtyForJointMarketingItems.Value.ToString();
            request.AutoSyncPrice = cbSyncProductPrice.Checked;
            request.AutoSyncPriceType = cmbPriceType.SelectedValue as string;
            request.AutoSyncSpecPrice = cbSyncSpecPrice.Checked;
            request.ExcludeClassesOnPriceSync = txtExcludeCatsOnSyncPrice.Text;
            request.AutoWriteOffOrder = cbWriteOffRefundOrder.Checked;
            request.AutoWriteOffSaleMan = cbIsToBPWriteOffSaleManNo.Text;
            request.AutoWriteOffItemNoWhenRefundNoItem = cbIsRefundItemNoExpectedAsNoRefundItem.Checked.ToString();
            var result1 = mp.SaveOptions(txtClientID.Text, request);
            if (result1.IsSuccess == true)
                MessageBox.Show("保存成功");
        }
        #region
        /// <summary>
        /// Opens a separate, non-modal item-match window that loads data through MonitorGetData and
        /// binds it through MonitorDataBinding. Its clear callback resets this control's grid and
        /// paging. A new window with new handlers is created on each click.
        /// </summary>
        private void btnItemMatch_Click(object sender, EventArgs e)
        {
            FrmNewBase back = new FrmNewBase();
            back.Client = this.Client;
            back.AfterDbConnect += MonitorGetData;
            back.AfterRefreshConditionData += MonitorDataBinding;
            back.Owner = this.FindForm();
            back.GiveFeedbackForDataClear += () =>
            {
                BindEmptySku(dgvSku);
                stPageInfo.CurrentPage.Value = 1;
                stPageInfo.TotalCount = 0;
                lblPage.Text = "第   /   页";
            };

            back.Show();
        }

        /// <summary>
        /// Clears the item number and product text only when this radio becomes checked, not when
        /// it is unchecked.
        /// </summary>
        private void radnomatchyrb_CheckedChanged(object sender, EventArgs e)
        {
            if (radnomatchyrb.Checked == true)
            {
                txtItemNO.Text = "";
                txtProducts.Text = "";
            }
        }

        private void radnomatchnyrb_CheckedChanged(object sender, EventArgs e)
        {
            if (radnomatchnyrb.Checked == true)
            {
                txtItemNO.Text = "";
                txtProducts.Text = "";
            }
        }
        #endregion


        /// <summary>
        /// Same steps as btnQueryErpProducts_Click: it requires a store ID and reloads page 0 into
        /// the shared result.
        /// </summary>
        private void btnQueryErpProducts_Click_1(object sender, EventArgs e)
        {
            this.ClearData();
            string strTipForInputClientId = "请输入门店ID";
            MeitunShopParam stMeitunShopParam = null;
            if (!string.IsNullOrWhiteSpace(txtClientID.Text))
            {
                stMeitunShopParam = new MeitunShopParam();
                stMeitunShopParam.ClientId = txtClientID.Text;
            }
            else
            {
                MessageBox.Show(strTipForInputClientId);
                return;
            }
            result = mp.LoadToBPTempSkus(stMeitunShopParam, stPageInfo.PageIndex, stPageInfo.PageCount);
            RefreshProductList();
        }

        private void lblPage_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
