/*
 * Declares the data-access contract for the JingDong side of the client. It covers branch lookup
 * and editing, per-tenant options, staging and SKU mapping of synced items, preparing stock and
 * price for upload, and storing platform orders and refund orders. Most results come wrapped in
 * AjaxResult. Members with an IDbConnection parameter leave the connection to the caller, who can
 * take one from GetConnection and pass it through several calls.
 */
using System.Collections.Generic;
using System.Data;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.TOBPService.Client.Abstracts
{
    public interface IJingDongDbProvider
    {
        /// <summary>
        /// The connection returned here has the type that every cn parameter below takes.
        /// </summary>
        IDbConnection GetConnection();

        bool RunDbRepair();

        TOBPBranchInfo[] GetJingDongBranches();
        TOBPBranchInfo QueryJingDongBranchInfo(string tenantId, string branchNo);
        TOBPBranchInfo[] GetJingDongBranchesForEdit(string tenantId);

        AjaxResult UpdateJingDongBranches(TOBPBranchInfoUpdateRequest request);
        /// <summary>
        /// Options are addressed by tenant id for both loading and saving. LoadAllOptions reads
        /// several tenants in one call and returns them in a string-keyed dictionary.
        /// </summary>
        AjaxResult<JingDongClientOptions> LoadOptions(string tenantId);
        AjaxResult<Dictionary<string, JingDongClientOptions>> LoadAllOptions(string[] tenantIdArray);
        AjaxResult SaveOptions(string tenantId, JingDongClientOptions options);

        AjaxResult SetBranchInitialized(TOBPBranchInfo branch, bool initialized);

        /// <summary>
        /// Returns a dictionary whose string keys each carry a string array, so one key can come
        /// back with several codes.
        /// </summary>
        AjaxResult<Dictionary<string, string[]>> TryGetSkuCodeBySpuCodes(IDbConnection cn, TOBPBranchInfo branch, string[] spucodes);

        AjaxResult<PaggedResult<TOBPTempSku>> GetUnmatchedItems(TOBPBranchInfo branch, int pageIndex, int take);
        AjaxResult<bool> HasUnMatchedJingDongItems(TOBPBranchInfo branch);


        AjaxResult UpdateItemSyncStatus(TOBPBranchInfo branch, string item_sync_info_json);
        AjaxResult UpdateOrderSyncPoint(TOBPBranchInfo branch, string order_sync_point);

        AjaxResult InsertSyncItems(TOBPBranchInfo branch, List<TOBPTempSpu> items, bool ClearPrevs);
        /// <summary>
        /// GetNoSpuItems and GetAutoMapableSkus read in batches bounded by a lower com number and a
        /// row cap, not by the page index that GetUnmatchedItems uses.
        /// </summary>
        AjaxResult<TOBPTempSpu[]> GetNoSpuItems(TOBPBranchInfo branch, long minComNo, int maxRows);
        AjaxResult InsertDownloadReparedJingDongItems(TOBPBranchInfo branch, string batch_no);

        AjaxResult<TOBPAutoMapInfo[]> GetAutoMapableSkus(TOBPBranchInfo branch, long minComNo, int maxRows);
        /// <summary>
        /// SaveSkuMapResult and SaveLocalSkuMapResult take the same branch and SkuMap list and
        /// differ only in name.
        /// </summary>
        AjaxResult SaveSkuMapResult(TOBPBranchInfo branch, List<SkuMap> skuMaps);
        AjaxResult SaveLocalSkuMapResult(TOBPBranchInfo branch, List<SkuMap> skuMaps);
        AjaxResult UpdateSpu(IDbConnection cn, TOBPBranchInfo branch, long spu_com_no, string spu_code);


        AjaxResult StartUploadStockAndPrice(TOBPBranchInfo branch);
        /// <summary>
        /// Returns a bare bool and takes no connection, unlike the price step that follows. It
        /// shares the excludeCls string parameter with the two changed-list queries.
        /// </summary>
        bool PrepareJingDongBranchStockForUpload(TOBPBranchInfo branch, string excludeCls, bool forceFullSync, int inout_sheet_no, int saleflow_com_no);
        AjaxResult PrepareJingDongBranchPriceForUpload(IDbConnection cn, TOBPBranchInfo branch,JingDongClientOptions options);
        AjaxResult<SkuStockInfo[]> QueryInventoryChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls);
        AjaxResult<SkuPriceInfo[]> QueryPriceChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls);
        AjaxResult SaveSyncedStockRecords(IDbConnection cn, TOBPBranchInfo branch, List<ApiModels.SpuStockSync> syncedRecords);
        AjaxResult SaveSyncedPriceRecords(IDbConnection cn, TOBPBranchInfo branch, List<ApiModels.SpuPriceSync> syncedRecords);


        /// <summary>
        /// Expiry cleanup takes only a cutoff time, with no branch or connection argument.
        /// </summary>
        AjaxResult DeleteExpiredPlatformOrders(System.DateTime maxTime);
        AjaxResult DeleteExpiredPlatformRefundOrders(System.DateTime maxTime);
        AjaxResult DeletePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id);
        AjaxResult<TOBPOrder[]> QueryNotSavedOrders(IDbConnection cn, TOBPBranchInfo branch, System.DateTime minTime);
        AjaxResult<TOBPRefundOrder[]> QueryNotSavedRefundOrders(IDbConnection cn, TOBPBranchInfo branch, System.DateTime minTime);
        AjaxResult<TOBPOrder[]> QueryPlatformOrdersByMinTime(IDbConnection cn, TOBPBranchInfo branch, string order_status, System.DateTime minTime);

        AjaxResult<TOBPOrder> GetPlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id);

        AjaxResult<TOBPOrder[]> GetPlatformOrders(IDbConnection cn, TOBPBranchInfo branch, string[] order_ids);
        AjaxResult SetPlatformOrderWriteoffCompleted(IDbConnection cn, TOBPBranchInfo branch, TOBPOrder order);
        AjaxResult SetPlatformOrderError(IDbConnection cn, TOBPBranchInfo branch, TOBPOrder dbOrder);
        AjaxResult SetPlatformRefundOrderWriteoffCompleted(IDbConnection cn, TOBPBranchInfo branch, string src_order_key);
        AjaxResult<TOBPRefundOrder[]> QueryRefundOrders(IDbConnection cn, TOBPBranchInfo branch, string[] src_order_id_keys);
        AjaxResult SavePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, TOBPOrder order);

        AjaxResult SavePlatformRefundOrder(IDbConnection cn, TOBPBranchInfo branch, TOBPRefundOrder refundOrder);

        AjaxResult<bool> IsOrderWriteOff(IDbConnection cn, TOBPBranchInfo branch, string order_id);

        AjaxResult<string[]> GetWriteOffOrderIds(IDbConnection cn, TOBPBranchInfo branch, string[] order_ids);

        AjaxResult<string[]> GetWriteOffRefundIds(IDbConnection cn, TOBPBranchInfo branch, string[] reund_ids);

        /// <summary>
        /// Both item lookups take a platform_id string plus SKU ids. GetExistsItemNos returns only
        /// a string set, while GetExistsItems returns full TOBPSku rows.
        /// </summary>
        AjaxResult<HashSet<string>> GetExistsItemNos(IDbConnection cn, TOBPBranchInfo branch, string platform_id, string[] sku_ids);

        AjaxResult<List<TOBPSku>> GetExistsItems(IDbConnection cn, TOBPBranchInfo branch, string platform_id, string[] sku_ids);
    }
}
