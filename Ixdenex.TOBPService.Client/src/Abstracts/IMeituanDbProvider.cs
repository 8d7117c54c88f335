/*
 * Declares the data-access contract for the Meituan side of the client, with the same groups of
 * calls as the JingDong contract: branches, options, item sync and SKU mapping, stock and price
 * upload, and platform orders and refunds. Unlike that contract, a connection can be requested per
 * branch, InitDb runs on a given connection, and options are loaded by branch but still saved by
 * tenant id. Results come wrapped in AjaxResult.
 */
using System.Collections.Generic;
using System.Data;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.TOBPService.Client.Abstracts
{
    public interface IMeituanDbProvider
    {
        IDbConnection GetConnection();
        /// <summary>
        /// Returns a connection for a given branch; the parameterless overload takes no branch.
        /// </summary>
        IDbConnection GetConnection(TOBPBranchInfo branchInfo);
        bool RunDbRepair();
        /// <summary>
        /// InitDb and RunDbRepair return only a bool. InitDb works on a connection the caller
        /// passes in.
        /// </summary>
        bool InitDb(IDbConnection cn);

        TOBPBranchInfo[] GetMeituanBranches();
        TOBPBranchInfo QueryMeituanBranchInfo(string tenantId, string branchNo);
        TOBPBranchInfo[] GetMeituanBranchesForEdit(string tenantId);

        AjaxResult UpdateMeituanBranches(TOBPBranchInfoUpdateRequest request);
        AjaxResult<MeituanClientOptions> LoadOptions(TOBPBranchInfo branch);


        /// <summary>
        /// LoadAllOptions takes branch objects yet returns a string-keyed dictionary, while
        /// SaveOptions takes a tenant id, so loads and saves are not addressed the same way.
        /// </summary>
        AjaxResult<Dictionary<string, MeituanClientOptions>> LoadAllOptions(TOBPBranchInfo[] branches);
        AjaxResult SaveOptions(string tenantId, MeituanClientOptions options);

        AjaxResult SetBranchInitialized(TOBPBranchInfo branch, bool initialized);

        /// <summary>
        /// Returns a dictionary whose string keys each carry a string array, read on the caller's
        /// connection.
        /// </summary>
        AjaxResult<Dictionary<string, string[]>> TryGetSkuCodeBySpuCodes(IDbConnection cn, TOBPBranchInfo branch, string[] spucodes);

        AjaxResult<PaggedResult<TOBPTempSku>> GetUnmatchedItems(TOBPBranchInfo branch, int pageIndex, int take);

        AjaxResult<bool> HasUnMatchedMeituanItems(TOBPBranchInfo branch);

        AjaxResult UpdateItemSyncStatus(TOBPBranchInfo branch, string item_sync_info_json);
        AjaxResult UpdateOrderSyncPoint(TOBPBranchInfo branch, string order_sync_point);

        AjaxResult InsertSyncItems(TOBPBranchInfo branch, List<TOBPTempSpu> items, bool ClearPrevs);
        /// <summary>
        /// GetNoSpuItems and GetAutoMapableSkus read in batches bounded by a lower com number and a
        /// row cap, not by the page index that GetUnmatchedItems uses.
        /// </summary>
        AjaxResult<TOBPTempSpu[]> GetNoSpuItems(TOBPBranchInfo branch, long minComNo, int maxRows);

        AjaxResult InsertDownloadReparedMeituanItems(TOBPBranchInfo branch, string batch_no);

        AjaxResult<TOBPAutoMapInfo[]> GetAutoMapableSkus(TOBPBranchInfo branch, long minComNo, int maxRows);
        AjaxResult SaveSkuMapResult(TOBPBranchInfo branch, List<SkuMap> skuMaps);
        AjaxResult UpdateSpu(IDbConnection cn, TOBPBranchInfo branch, long spu_com_no, string spu_code);


        AjaxResult StartUploadStockAndPrice(TOBPBranchInfo branch);
        /// <summary>
        /// Returns a bare bool and takes no connection. The price step instead takes the caller's
        /// connection and the MeituanClientOptions from LoadOptions.
        /// </summary>
        bool PrepareMeituanBranchStockForUpload(TOBPBranchInfo branch, string excludeCls, bool forceFullSync, int inout_sheet_no, int saleflow_com_no);
        AjaxResult PrepareMeituanBranchPriceForUpload(IDbConnection cn, TOBPBranchInfo branch, MeituanClientOptions options);
        AjaxResult<SkuStockInfo[]> QueryInventoryChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls);
        AjaxResult<SkuPriceInfo[]> QueryPriceChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls);
        AjaxResult SaveSyncedStockRecords(IDbConnection cn, TOBPBranchInfo branch, List<ApiModels.SpuStockSync> syncedRecords);
        AjaxResult SaveSyncedPriceRecords(IDbConnection cn, TOBPBranchInfo branch, List<ApiModels.SpuPriceSync> syncedRecords);


        /// <summary>
        /// Expiry cleanup takes only a cutoff time, with no branch or connection argument; the
        /// other order calls take both.
        /// </summary>
        AjaxResult DeleteExpiredPlatformOrders(System.DateTime maxTime);
        AjaxResult DeleteExpiredPlatformRefundOrders(System.DateTime maxTime);
        AjaxResult DeletePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id);
        AjaxResult<TOBPOrder[]> QueryNotSavedOrders(IDbConnection cn, TOBPBranchInfo branch, System.DateTime minTime);
        AjaxResult<TOBPRefundOrder[]> QueryNotSavedRefundOrders(IDbConnection cn, TOBPBranchInfo branch, System.DateTime minTime);
        AjaxResult<TOBPOrder[]> QueryPlatformOrdersByMinTime(IDbConnection cn, TOBPBranchInfo branch, string order_status, System.DateTime minTime);

        AjaxResult<TOBPOrder> GetPlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id);

        AjaxResult<TOBPOrder[]> GetPlatformOrders(IDbConnection cn, TOBPBranchInfo branch, string[] order_ids);
        /// <summary>
        /// Order write-off and error marking take the order object, while refund write-off takes
        /// only a src_order_key string.
        /// </summary>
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
