/*
 * Uploads a branch's item retail prices to a remote price service and clears the 'HiBoos' bit in
 * ITEM.Flag3 for items it handles. PriceIncrementUpdate selects changed items, converts their
 * prices to cents, and sends them to UploadPrices in batches of 50. After each accepted batch it
 * clears the bit for those PLUs on the same connection. PriceUpdate can first clear the bit on
 * every item, then runs one UPDATE whose filters come from configuration. The Upload methods all
 * serialize and sign a request, POST it to GetHost() plus a path, and return the parsed
 * Response<ItemResponse>; every method reads settings from the shared cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using Dapper;
using System.Data.SqlClient;

using Tiger.Utility;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using LogService = Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper  
    {
        /// <summary>
        /// Returns -1 when the query, an upload or a flag update fails, and 0 when no rows match.
        /// Otherwise it returns the number of rows the query returned, which includes rows skipped
        /// for a zero price. A failure in a later batch returns -1 after earlier batches were
        /// already uploaded and had their bit cleared.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static int PriceIncrementUpdate(object branchNo)
        {
            string deltaSql = "";
            DynamicParameters p = new DynamicParameters();
            // With full sync enabled, or no price upload recorded yet, no date filter is added
            // and every item is selected; otherwise items changed since the last price upload.
            if (!cache.Config.EnabledFullDataSync && cache.Config.PrevSyncTime_Prices != null)
            {
                // The leading newline and "and" let this fragment append directly after "WHERE 1 =
                // 1" in the query below.
                deltaSql = "\n\t\tand i.UpdateDate > @date";
                p.Add("@date", cache.Config.PrevSyncTime_Prices, DbType.DateTime, ParameterDirection.Input, null);
            }
            p.Add("@BranchNo", branchNo, DbType.AnsiString, ParameterDirection.Input, null);

            // This one connection serves both the item query and the flag update for every batch.
            using (SqlConnection conn = (SqlConnection)GlobalHelper._Global.GetDBHelper().GetConnection()) {
                string sql = $@"
SELECT
    i.PLU,
    i.RetailPrice,
    i.AddPrice1,
    i.AddPrice2,
    i.AddPrice3,
    CONVERT(BIT, CASE WHEN pci.QLFlag='W' THEN 1 ELSE 0 END) AS WeightFlag,
    CONVERT(BIT, CASE WHEN i.Flag1 & 32 = 32 THEN 1 ELSE 0 END) AS OffLineFlag
FROM item i
LEFT JOIN posclass pc ON pc.classno = i.classno
LEFT JOIN posclass pc2 ON pc2.ClassNo = pc.parent
LEFT JOIN PosClassCtf pci ON pci.CtfNo = isnull(pc2.ctfno, '000')
WHERE 1 = 1 {deltaSql}";
                ItemPriceQuery[] items;
                try
                {
                    items = conn.Query<ItemPriceQuery>(sql, p).ToArray();
                }
                catch (Exception e)
                {
                    LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", $"Executing sql[{sql}] failed: {e}");
                    return -1;
                }
                if (items.Length == 0)
                {
                    return 0;
                }

                var priceItems = new List<PriceUploadItemWrapper>();
                foreach (var item in items)
                {
                    // The price becomes whole cents and the cast truncates: a RetailPrice of
                    // 12.345 gives 1234.5, then 1234. Items whose cent price is 0, including
                    // prices under 0.01, are skipped and never uploaded.
                    int priceCent = (int)(item.RetailPrice * 100);
                    if (priceCent == 0) continue;

                    // For PLUs in WeightMaps the cent price is rescaled by 1000/k with integer
                    // division. 1234 with k 500 gives 1234*1000/500 = 2468, and with k 3000 it
                    // gives 411. The intermediate product fits in int only while priceCent is at
                    // most 2,147,483.
                    if (cache.WeightMaps.TryGetValue(item.PLU, out int k))
                    {
                        priceCent = priceCent * 1000 / k;
                    }
                    // Price and OriginalPrice get the same cent value, and ItemType carries the
                    // off-line flag as "1" or "0". The wrapper keeps the raw decimal price beside
                    // the item for the later update.
                    var i = new PriceUploadItem { PLU = item.PLU, SKU = item.PLU, Price = priceCent, OriginalPrice = priceCent, ItemType = item.OffLineFlag ? "1" : "0", Weightflag = item.WeightFlag ? 1 : 0 };
                    priceItems.Add(new PriceUploadItemWrapper { Item = i, PriceRaw = item.RetailPrice });
                }

                int requestCounter = 0;
                var request = new PriceUploadRequest { BranchNo = Convert.ToString(branchNo) };
                DateTime lastTick = DateTime.Now;
                while (priceItems.Count > 0)
                {
                    var tmp = priceItems.Take(50).ToArray();
                    request.Items = tmp.Select(t => t.Item).ToArray();
                    // The first batch only records the start time. Before sending each later
                    // batch, the milliseconds elapsed since the previous request go to
                    // SleepWithLog.
                    if (requestCounter++ == 0)
                    {
                        lastTick = DateTime.Now;
                    }
                    else
                    {
                        int requestInterval = (int)DateTime.Now.Subtract(lastTick).TotalMilliseconds;
                        Ixdenex.MiddleWare.Business.LogService.Logger.SleepWithLog(requestInterval);
                        lastTick = DateTime.Now;
                    }

                    // There are three outcomes. If ret.success is true, the whole batch is
                    // accepted. Otherwise, a non-empty data array whose entries all report success
                    // accepts only items matching a collected traceNumber. Anything else logs the
                    // trace numbers and errors and stops the run.
                    var ret = UploadPrices(request);
                    var sucessKeys = new List<string>();
                    if (ret.success)
                    {
                        LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", $"PLU[{request.Items.Length}] Upload");
                    }
                    else if (ret.data.Length != 0 && ret.data.All(t => t.success))
                    {
                        LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", $"PLU[{request.Items.Length}] Success");
                        foreach (var item in ret.data)
                        {
                            // The Contains check keeps sucessKeys free of duplicate trace numbers.
                            if (!sucessKeys.Contains(item.traceNumber))
                            {
                                sucessKeys.Add(item.traceNumber);
                            }
                        }
                        // Logs only when every key in this batch appears among the
                        // returned trace numbers.
                        if (sucessKeys.Count > 0 && tmp.Select(t => t.key).ToList().Except(sucessKeys.ToList()).ToList().Count == 0)
                        {
                            LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", $"PLU[{tmp.Length}] Confirmed");
                        }
                    }
                    else
                    {
                        LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", $"PLU[{String.Join(",", ret.data.Select(t => t.traceNumber))}] Faild Response[{string.Join(",", ret.data.Select(t => t.errorMessage))}]");
                        return -1;
                    }

                    // The parameters are rebuilt for each batch, so the names @PLU0, @PLU1 …
                    // restart at 0 and stay unique within this one statement.
                    sql = "";
                    p = new DynamicParameters();
                    p.Add("@BranchNo", branchNo, DbType.AnsiString, ParameterDirection.Input, null);
                    StringBuilder sb = new StringBuilder(@"UPDATE ITEM SET Flag3=Flag3 & (~rstype('HiBoos')) WHERE PLU IN (");
                    int i2 = 0;
                    foreach (var item in tmp) {
                        // When the whole response succeeded, every item in the batch qualifies.
                        // Otherwise only items whose PLU matches a returned trace number qualify.
                        // Only the @PLU parameters appear in the statement text.
                        if (ret.success || sucessKeys.Contains(item.Item.PLU)) {
                            var p1 = $"@PLU{i2}";
                            var p2 = $"@WeightFlag{i2}";
                            var p3 = $"@OffLineFlag{i2}";
                            p.Add(p1, item.Item.PLU, DbType.String, ParameterDirection.Input, null);
                            p.Add(p2, item.Item.Weightflag, DbType.Boolean, ParameterDirection.Input, null);
                            p.Add(p3, item.PriceRaw, DbType.Decimal, ParameterDirection.Input, null);
                            // For example, three qualifying items produce "... WHERE PLU IN
                            // (@PLU0,@PLU1,@PLU2)".
                            if (i2 == 0)
                            {
                                sb.Append($"{p1}");
                            }
                            else
                            {
                                sb.Append($",{p1}");
                            }
                            i2++;
                        }
                    }

                    sb.Append(")");
                    try
                    {
                        conn.Execute(sb.ToString(), p);
                    }
                    catch (Exception e)
                    {
                        LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", "Failed, " + e.ToString());
                        return -1;
                    }

                    // The list advances only after the batch's flag update succeeds, so each pass
                    // sends the next 50 items or fewer. For example, 120 items go as 50, 50 and
                    // 20.
                    priceItems = priceItems.Skip(50).ToList();
                }

                return items.Length;
            }
        }

        /// <summary>
        /// Returns true only when the flag-clearing update runs without error. It returns false
        /// when the optional reset fails, when branchNo converts to -1, or when the main update
        /// throws.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool PriceUpdate(object branchNo, bool forceFullSync)
        {
            using (SqlConnection conn = (SqlConnection)GlobalHelper._Global.GetDBHelper().GetConnection()) {
                if (forceFullSync) {
                    try
                    {
                        // Clears the bit on every item in chunks of at most 2000 rows, repeating
                        // until no row still has it, so each UPDATE touches a bounded number of
                        // rows. Any failure here ends the method before the branch check.
                        conn.Execute(@"WHILE 0 != (SELECT COUNT(1) FROM ITEM WHERE Flag3 & rstype('HiBoos') <> 0) BEGIN UPDATE TOP (2000) ITEM SET Flag3=Flag3 & (~rstype('HiBoos')) WHERE PLU IN (SELECT Top(2000) PLU FROM ITEM WHERE Flag3 & rstype('HiBoos') <> 0) END", null);
                    }
                    catch (Exception e)
                    {
                        LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", "Initailize data faild so that the request is terminated: " + e.ToString());
                        return false;
                    }
                }
                // Convert.ToInt32 throws if branchNo cannot be converted. A value of -1 logs an
                // empty message and returns false before the filtered update runs.
                if (Convert.ToInt32(branchNo) == -1)
                {
                    LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", "");
                    return false;
                }
                LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", $"branchNo[{branchNo}] forceFullSync[{forceFullSync}]");
                // Same rule as in PriceIncrementUpdate: no date filter under full sync, or when no
                // previous price sync time exists.
                string deltaSql = cache.Config.EnabledFullDataSync || cache.Config.PrevSyncTime_Prices == null ? "" : "\n\t\tand i.UpdateDate > @date";
                DynamicParameters p = new DynamicParameters();
                p.Add("@BranchNo", branchNo, DbType.AnsiString, ParameterDirection.Input, null);
                p.Add("@date", cache.Config.PrevSyncTime_Prices, DbType.DateTime, ParameterDirection.Input, null);
                p.Add("@showTime", cache.Config.EnabledFullDataSync, DbType.Boolean, ParameterDirection.Input, null);

                // priceMap turns ItemPriceField into a column expression, and the condition
                // matches items whose configured price is null or zero. When that field is not 1,
                // the condition also matches items whose field-1 price is null or zero.
                string select = $@"ISNULL({priceMap[cache.Config.ItemPriceField]}, 0)=0";
                if (cache.Config.ItemPriceField != 1)
                {
                    select = $@"ISNULL({priceMap[cache.Config.ItemPriceField]}, 0)=0 OR ISNULL({priceMap[1]}, 0)=0";
                }
                string boolConfig = "";
                if (cache.Config.ExcludedItemWithBoolFlag3.Length != 0)
                {
                    // Joins the configured flag values with " | ": {"1","4"} gives the text
                    // "i.Flag3 & 1 | 4 = 0". The Length check keeps Aggregate away from an empty
                    // array, where it would throw.
                    boolConfig = $"i.Flag3 & {cache.Config.ExcludedItemWithBoolFlag3.Aggregate((string s1, string s2) => $"{s1} | {s2}")} = 0";
                }

                string classConfg = "";
                if (cache.Config.ExcludedItemWithPosClass.Length != 0)
                {
                    // Each excluded class number becomes its own parameter (@ExcludedClass0,
                    // @ExcludedClass1 …). It is added to p while string.Join enumerates the
                    // Select.
                    string classParams = string.Join(",", cache.Config.ExcludedItemWithPosClass.Select((t, idx) =>
                    {
                        string name = $"@ExcludedClass{idx}";
                        p.Add(name, t, DbType.AnsiString, ParameterDirection.Input, null);
                        return name;
                    }));
                    classConfg = "i.ClassNo NOT IN {0}";
                    // With children enabled, the exclusion also covers classes whose direct Parent
                    // is in the list, one level down only. Excluding class 10 also excludes a
                    // class whose parent is 10, but not that class's own children.
                    if (cache.Config.ExcludedItemWithPosClassWithChild)
                    {
                        string subClassSql = classParams;
                        subClassSql = $@"SELECT classno FROM PosClass WHERE ClassNo IN ({subClassSql}) OR Parent IN ({subClassSql})";
                        classConfg = string.Format(classConfg, $"({subClassSql})");
                    }
                    else
                    {
                        classConfg = string.Format(classConfg, $"({classParams})");
                    }
                }


                // Each filter fragment built above stays an empty string when its configuration is
                // off, and is passed to GetUploadPriceSql that way.
                string sql = BeginConnectionLine + "UPDATE i SET i.Flag3 = Flag3 & (~rstype('HiBoos')) FROM ITEM i WHERE 1=1 " + deltaSql
                            + GetUploadPriceSql("i.Flag3 & rstype('HiBoos') <> 0 AND", select, boolConfig, classConfg, "i.Flag3 = i.Flag3 & (~rstype('HiBoos'))")
                            + EndConnectionLine + "select @@ROWCOUNT;";

                try
                {
                    conn.Execute(sql, p);
                }
                catch (Exception e)
                {
                    LogService.Logger.WriteTOBPLog("INFO", "PriceUpdate/PriceIncrementUpdate", "Failed, " + e.ToString());
                    return false;
                }

                if (Convert.ToInt32(branchNo) == -1)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// UploadItems, UploadPrices and UploadInventory follow one pattern. Each serializes the
        /// object to JSON, signs it, POSTs it as UTF-8 to GetHost() plus a fixed path, and
        /// deserializes the reply. The debug log records the URL, the unsigned JSON and the raw
        /// response. On failure the raw response text is stored in rawdata.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Response<ItemResponse> UploadItems(object items)
        {
            string json = JsonConvert.SerializeObject(items);
            string body = Sign(json);
            string url = GetHost() + "/ITEMS_UPLOAD_PATH";
            string response = HttpHelper.PostWebRequest(url, body, Encoding.UTF8);
            Response<ItemResponse> result = JsonConvert.DeserializeObject<Response<ItemResponse>>(response);
            // Debug logging is skipped whenever cache or its Config is null, not only when the
            // flag is off.
            if (cache != null && cache.Config != null && cache.Config.EnabledDebugLog)
            {
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("INFO", "UploadItems", "UploadItems url:" + url + " request:" + json + " response:" + response);
            }
            if (!result.success)
            {
                result.rawdata = response;
            }
            return result;
        }

        /// <summary>
        /// PriceIncrementUpdate calls this once per batch and reads success, data, traceNumber and
        /// errorMessage from the result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Response<ItemResponse> UploadPrices(object request)
        {
            string json = JsonConvert.SerializeObject(request);
            string body = Sign(json);
            string url = GetHost() + "/PRICES_UPLOAD_PATH";
            string response = HttpHelper.PostWebRequest(url, body, Encoding.UTF8);
            Response<ItemResponse> result = JsonConvert.DeserializeObject<Response<ItemResponse>>(response);
            if (cache != null && cache.Config != null && cache.Config.EnabledDebugLog)
            {
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("INFO", "UploadPrices", "UploadPrices url:" + url + " request:" + json + " response:" + response);
            }
            if (!result.success)
            {
                result.rawdata = response;
            }
            return result;
        }

        /// <summary>
        /// Unlike the other upload methods, this one writes no debug log. A reply whose success is
        /// false still counts as successful when its code equals "SUCCESS_CODE", and rawdata is
        /// kept only when both tests fail.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Response<ItemResponse> UploadCost(object request)
        {
            string body = Sign(JsonConvert.SerializeObject(request));
            string response = HttpHelper.PostWebRequest(GetHost() + "/COST_UPLOAD_PATH", body, Encoding.UTF8);
            Response<ItemResponse> result = JsonConvert.DeserializeObject<Response<ItemResponse>>(response);
            if (!result.success)
            {
                result.success = result.code == "SUCCESS_CODE";
                if (!result.success)
                {
                    result.rawdata = response;
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow as UploadItems, logging under the "UploadInventory" tag.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Response<ItemResponse> UploadInventory(object request)
        {
            string json = JsonConvert.SerializeObject(request);
            string body = Sign(json);
            string url = GetHost() + "/INVENTORY_UPLOAD_PATH";
            string response = HttpHelper.PostWebRequest(url, body, Encoding.UTF8);
            Response<ItemResponse> result = JsonConvert.DeserializeObject<Response<ItemResponse>>(response);
            if (cache != null && cache.Config != null && cache.Config.EnabledDebugLog)
            {
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("INFO", "UploadInventory", "UploadInventory url:" + url + " request:" + json + " response:" + response);
            }
            if (!result.success)
            {
                result.rawdata = response;
            }
            return result;
        }
    }
}
