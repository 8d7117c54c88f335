/*
 * Pushes each branch's sellable stock to an external platform and records which SKU quantities
 * were sent. UploadStock reads a list of store mappings. For each row with a non-empty store code,
 * it decides through NeedStockUpload whether to call DoStockUpload, and it stops at the first
 * store that fails or is judged not to need an upload. DoStockUpload loads one branch's SKU stock
 * rows, groups them by product code and sends them in batches of 50 products as gzip-compressed,
 * Base64-encoded JSON over HTTP with retries. After each accepted batch it runs a generated SQL
 * statement on the same connection, and it may first call UpdateSellStatus for products with zero
 * stock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ICSharpCode.SharpZipLib.Zip;
using Dapper;
using Ixdenex.Global;
using Tiger.NewHandler;
using Tiger.Utility;
using Communication.Core;
using System.Data.Common;
using RalriTix.Client.Model;
using Newtonsoft.Json;
using Ixdenex.TOBPService.Client;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerMeiTuanHelper
    {
        /// <summary>
        /// 分门店全量同步可销售的库存到美团平台
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static int DoStockUpload(object branchNo, object app_poi_code)
        {
            // meituanSync holds a system option that is later compared with a fixed value to
            // decide whether zero-stock products get a sell-status update before their stock is
            // posted.
            string meituanSync = "";
            SqlConnection sqlConnection = null;
            try
            {
                GlobalHelper._Global.GetSysOptionValue(DecryptString(319974), DecryptString(36556));
                meituanSync = (string)GlobalHelper._Global.GetSysOptionValue(DecryptString(320018), DecryptString(36556));
                GlobalHelper._Global.GetSysOptionValue(DecryptString(320060), DecryptString(36556));
                GlobalHelper._Global.GetSysOptionValue(DecryptString(320104), DecryptString(23866));
                // The stock query and every batch's update statement share this connection, and
                // only the finally block disposes it, so the early returns below still release it.
                sqlConnection = (SqlConnection)GlobalHelper._Global.GetDBHelper().GetConnection();
                string sql = DecryptString(320144);
                string log = string.Empty;
                DynamicParameters para = new DynamicParameters();
                para.Add(DecryptString(37832), branchNo, DbType.AnsiString, ParameterDirection.Input);
                SkuStockInfo[] skuInfos;
                try
                {
                    // A failed query is logged and reported as -1, the same failure code the HTTP
                    // and update steps use; UploadStock treats -1 as a reason to stop.
                    skuInfos = sqlConnection.Query<SkuStockInfo>(sql, para).ToArray();
                }
                catch (Exception ex)
                {
                    PFileLogHelper.WriteErrorLog(DecryptString(209312), ex);
                    return -1;
                }
                // Rows are grouped by frontend_product_code into product-level groups that keep
                // all their SKU rows; an empty code forms its own group, which is skipped with a
                // log entry further down.
                KeyValuePair<string, SkuStockInfo[]>[] groupedBySpu = skuInfos.GroupBy(p => p.frontend_product_code).Select(p => new KeyValuePair<string, SkuStockInfo[]>(p.Key, p.Select(x => x).ToArray())).ToArray();
                int remainSpuCount = groupedBySpu.Length;
                // Returning 0 here rather than -1 means a branch with no stock rows counts as a
                // success to UploadStock.
                if (remainSpuCount == 0)
                {
                    UploadStockLog(DecryptString(34550), string.Concat(DecryptString(316526), branchNo, DecryptString(44784), app_poi_code), DecryptString(321702));
                    return 0;
                }
                UploadStockLog(DecryptString(34550), string.Concat(DecryptString(316526), branchNo, DecryptString(44784), app_poi_code), string.Format(DecryptString(321730), remainSpuCount));
                int recallCount = 0;
                while (remainSpuCount > 0)
                {
                    recallCount++;
                    log = string.Format(DecryptString(321762), recallCount);
                    UploadStockLog(DecryptString(34550), string.Concat(DecryptString(316526), branchNo, DecryptString(44784), app_poi_code), log);
                    DynamicParameters para2 = new DynamicParameters();
                    para2.Add(DecryptString(37832), branchNo, DbType.AnsiString, ParameterDirection.Input);
                    // remainSpuCount drives the paging: with 120 groups the rounds take groups
                    // 0-49, 50-99 and 100-119, because Skip uses Length minus what remains and
                    // Take caps each round at 50.
                    KeyValuePair<string, SkuStockInfo[]>[] spuSkuStocks = groupedBySpu.Skip(groupedBySpu.Length - remainSpuCount).Take(50).ToArray();
                    // The statement text covers every SKU of this batch. r counts the SKUs added
                    // so far, so the first SKU uses one format and later ones get a separator plus
                    // another format. r restarts at zero each round.
                    StringBuilder updateSkuWxVisitCornItems = new StringBuilder(DecryptString(321792));
                    IList<object> unselectSpu = new List<object>();
                    IList<stock_info> skus = new List<stock_info>();
                    var r = 0;
                    foreach (var item in spuSkuStocks)
                    {
                        if (string.IsNullOrEmpty(item.Key))
                        {
                            UploadStockLog(DecryptString(34550), string.Concat(DecryptString(316526), branchNo, DecryptString(44784), app_poi_code), DecryptString(321936));
                            continue;
                        }
                        stock_info stock_Info = new stock_info();
                        stock_Info.app_food_code = item.Key;
                        stock_Info.skus = new List<object>();
                        bool needReCheckSell = false;    //库存为0的需要打开售卖状态
                        foreach (var sku in item.Value)
                        {
                            // Negative on-hand quantities are clamped to 0 on the row object
                            // itself, so both the posted stock and the SQL text see 0, and such
                            // SKUs also trigger the zero-stock handling.
                            if (sku.ORG_QTYONHAND1 < 0)
                            {
                                sku.ORG_QTYONHAND1 = 0;
                            }
                            stock_Info.skus.Add(new { sku_id = sku.frontend_routing_code, stock = Convert.ToInt32(sku.ORG_QTYONHAND1).ToString() });
                            if (sku.ORG_QTYONHAND1 == 0)
                            {
                                needReCheckSell = true;
                            }
                            {
                                if (r == 0)
                                {
                                    // Single quotes in the trimmed SKU code are doubled because
                                    // the code is embedded as a literal in the SQL text rather
                                    // than passed as a parameter.
                                    updateSkuWxVisitCornItems.Append(string.Format(DecryptString(322002), sku.frontend_routing_code.Trim().Replace("'", "''"), sku.ORG_QTYONHAND1));
                                }
                                else
                                {
                                    updateSkuWxVisitCornItems.Append(DecryptString(209746));
                                    updateSkuWxVisitCornItems.Append(string.Format(DecryptString(322066), sku.frontend_routing_code.Trim().Replace("'", "''"), sku.ORG_QTYONHAND1));
                                }
                                r++;
                            }
                        }
                        // A product is listed for UpdateSellStatus once, even if several of its
                        // SKUs are at zero.
                        if (meituanSync == DecryptString(27556) && needReCheckSell)
                        {
                            unselectSpu.Add(new { app_food_code = item.Key });
                        }
                        skus.Add(stock_Info);
                    }
                    updateSkuWxVisitCornItems.Append(DecryptString(209804));
                    log = string.Format(DecryptString(322106), recallCount);
                    if (unselectSpu.Count > 0)
                    {
                        var unselectItems = JsonConvert.SerializeObject(unselectSpu);
                        // This runs before the stock post, so the sell status is requested even if
                        // the post later fails.
                        UpdateSellStatus(branchNo, app_poi_code, unselectItems, 1);
                    }
                    log = string.Format(DecryptString(322140), recallCount);
                    Hashtable items = new Hashtable();
                    items.Add(DecryptString(315620), app_poi_code);
                    // The stock payload is the JSON of the batch's stock_info list, encoded as
                    // UTF-8, gzip-compressed, then turned into Base64 text.
                    items.Add(DecryptString(322178), Convert.ToBase64String(JsonTools.GZipCompression(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(skus)), CompressionMode.Compress)));
                    string args = "";
                    // Pairs are joined as key, separator, value, with a second separator between
                    // pairs; values are appended as they are.
                    foreach (string itemKey in items.Keys)
                    {
                        if (args.Length > 0)
                        {
                            args += DecryptString(50828) + itemKey + DecryptString(222022) + items[itemKey];
                        }
                        else args += itemKey + DecryptString(222022) + items[itemKey];
                    }
                    log = string.Format(DecryptString(322194), recallCount);
                    string result;
                    // The post is tried up to four times. retryTimes is incremented before each
                    // try, tries 1 to 3 sleep one second after an exception, and a fourth
                    // exception logs and returns -1, leaving earlier batches' database updates in
                    // place.
                    for (int retryTimes = 0; ; )
                    {
                        try
                        {
                            retryTimes++;
                            result = HttpHelper.PostWebRequest(DecryptString(322224), args, DecryptString(55062), Encoding.UTF8, false);
                            break;
                        }
                        catch (Exception ex)
                        {
                            if (retryTimes < 4)
                            {
                                Thread.Sleep(1000);
                            }
                            else
                            {
                                UploadStockLog(DecryptString(34550), string.Concat(DecryptString(322348), branchNo, DecryptString(44784), app_poi_code), ex.ToString());
                                return -1;
                            }
                        }
                    }
                    log = string.Format(DecryptString(322368), recallCount);
                    Dictionary<string, object> mapData = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);
                    bool doRecall = false;
                    // A batch counts as accepted only when the parsed map holds the status key
                    // with a non-null value whose trimmed text matches one fixed value; anything
                    // else, including an unparsable reply, is treated as rejected.
                    if (mapData != null && mapData.ContainsKey(DecryptString(68866)) && mapData[DecryptString(68866)] != null && mapData[DecryptString(68866)].ToString().Trim() == DecryptString(322398))
                    {
                        UploadStockLog(DecryptString(34550), string.Concat(DecryptString(322406), branchNo, DecryptString(44784), app_poi_code), JsonConvert.SerializeObject(skus));
                    }
                    else
                    {
                        doRecall = true;
                        UploadStockLog(DecryptString(34550), string.Concat(new string[] { DecryptString(316526), (string)branchNo, DecryptString(44784), (string)app_poi_code, DecryptString(225680) }), string.Concat(result, DecryptString(225708), JsonConvert.SerializeObject(skus)));
                    }
                    // The batch counts as done whether accepted or rejected, so a rejected batch
                    // is logged and not sent again; only its database update is skipped.
                    remainSpuCount -= spuSkuStocks.Length;
                    if (!doRecall)
                    {
                        log = string.Format(DecryptString(322422), recallCount);
                        try
                        {
                            // The statement runs with the branch parameter and a 20000-second
                            // command timeout; a failure logs the full statement text and ends the
                            // whole call with -1.
                            sqlConnection.Execute(updateSkuWxVisitCornItems.ToString(), para2, null, 20000, CommandType.Text);
                        }
                        catch (Exception ex)
                        {
                            PFileLogHelper.WriteErrorLog(DecryptString(322460) + updateSkuWxVisitCornItems.ToString(), ex);
                            return -1;
                        }
                    }
                    // The 600 ms pause follows every batch, including the last one.
                    Thread.Sleep(600);
                }
                // The result is the number of queried rows, which includes rows with empty product
                // codes and rows in rejected batches.
                return skuInfos.Length;
            }
            finally
            {
                if (sqlConnection != null)
                    sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// Walks store rows from a query and uploads stock for each. It returns true when every row
        /// with a store code succeeds and false at the first failure or at a store judged not to
        /// need an upload. When an exception escapes, including one thrown inside DoStockUpload, it
        /// returns an anonymous object with success set to false.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static object UploadStock(object branchNo, bool forceFullSync = false)
        {
            try
            {
                bool uploadRlt = true;
                // When branchNo is null or empty the base query runs unfiltered; otherwise a
                // quoted, quote-escaped branch value is appended.
                foreach (DataRow dr in
                    ((DataSet)GlobalHelper._Global.GetDBHelper().ExecuteDataSet(DecryptString(232406) + (string.IsNullOrEmpty((string)branchNo) ? "" : DecryptString(221446) + ((string)branchNo).Replace("'", "''") + DecryptString(32060)), new IDbDataParameter[0])).Tables[0].Rows)
                {
                    string app_poi_code = dr[DecryptString(315620)].ToString().Trim();

                    string zb_branchno = dr[DecryptString(40266)].ToString().Trim();

                    if (string.IsNullOrEmpty(app_poi_code))
                        continue;

                    int pollingJudge = 0;
                    int minInterval = 0;
                    if (!forceFullSync)
                    {
                        // Convert.ToInt32 on the cell text throws for an empty or non-numeric
                        // value, which ends in the catch below; with forceFullSync both values
                        // stay 0.
                        pollingJudge = Convert.ToInt32(dr[DecryptString(223394)].ToString());
                        minInterval = Convert.ToInt32(dr[DecryptString(223426)].ToString());
                    }
                    bool judgeFlag = true;
                    // Without forceFullSync, DoStockUpload runs once unconditionally, then
                    // NeedStockUpload decides whether a second run follows; with forceFullSync
                    // only the run gated by NeedStockUpload happens.
                    if (!forceFullSync && DoStockUpload(zb_branchno, app_poi_code) == -1)
                        judgeFlag = false;
                    if (judgeFlag && !NeedStockUpload(zb_branchno, app_poi_code, forceFullSync, pollingJudge, minInterval))
                        judgeFlag = false;
                    if (judgeFlag)
                        judgeFlag = DoStockUpload(zb_branchno, app_poi_code) != -1;
                    // judgeFlag is false after a -1 result or a negative NeedStockUpload answer,
                    // and either one ends the loop with false.
                    if (judgeFlag)
                        continue;

                    uploadRlt = false;
                    break;
                }
                return uploadRlt;
            }
            catch (Exception ex)
            {
                OrderLog.WriteErrorLogMsg(DecryptString(322348), ex.ToString());
                return new { success = false, message = DecryptString(223790) };
            }
        }
    }
}
