/*
 * Keeps local tables in step with Meituan takeaway stores. Start reads sync options from system
 * settings and starts the ToSync, ShopUpDate and ToSendProduct threads. GetItem walks the store
 * map returned by a stored procedure. For each selected store it pulls goods page by page through
 * SycnItem into T_MEITUAN_SHOP, stamps the store's sign time and starts a DoStockUpload thread.
 * DbUpdate adds the schema the stock backup relies on and records success in a static flag.
 * PrepareStockData compares stored flow numbers with the ones passed in and reruns the stock-flow
 * procedure only when they differ or a full sync is forced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Dapper;
using Ixdenex.Global;
using Ixdenex.Open.Abstract;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 美团外卖的Helper,不是开放平台新技能，所以要连数据库更新库存修改等
    /// </summary>
    public partial class TigerMeiTuanHelper
    {
        /// <summary>
        /// Set only after DbUpdate gets through all three schema steps. It is static, so for the
        /// rest of the process later calls return true without touching the database.
        /// </summary>
        private static bool dbUpdateFlag = false;
        /// <summary>
        /// Filled by Start from the meituan_writeoff_salesman option, or set to an empty string
        /// when reading that option throws.
        /// </summary>
        private static string writeoffSalesman = "";
        static object locker = new object();
        /// <summary>
        /// 获取专属的数据库连接
        /// </summary>
        /// <returns></returns>
        private static SqlConnection GetConnection()
        {
            // Returns a new connection on every call; callers wrap it in using so it is disposed
            // when their work ends.
            return new SqlConnection(GlobalHelper._Global.GetConnectionString());
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="title"></param>
        /// <param name="ex"></param>
        private static void WriteErrorLog(object title, object ex)
        {
            'К'.ToString().WriteExceptionToLog(title, ex.ToString());
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <returns></returns>
        private static bool DbUpdate()
        {
            string sql;
            // A failed earlier run leaves the flag false, so the next call repeats every step from
            // the start.
            if (dbUpdateFlag) return true;

            // Adds the MEITUAN_WRITEOFF column (default 0) to T_SALESMEN only when the field
            // catalogue does not already list it, so running this again changes nothing.
            sql = "IF NOT EXISTS (SELECT CAST(RDB$FIELD_NAME AS VARCHAR) AS COLUMN_NAME FROM RDB$RELATION_FIELDS AS RF WHERE RF.RDB$RELATION_NAME= 'T_SALESMEN' AND RTRIM(RF.RDB$FIELD_NAME) = 'MEITUAN_WRITEOFF') THEN EXECUTE STATEMENT 'ALTER TABLE T_SALESMEN ADD MEITUAN_WRITEOFF TINYINT DEFAULT 0'; ";
            using (var connection = GetConnection())
            {
                try
                {
                    connection.Execute(sql);
                }
                catch (Exception ex)
                {
                    // Each step logs under its own numbered title (1, 2, 3) and returns false,
                    // which skips the remaining steps and leaves the flag unset.
                    WriteErrorLog("库存备份 CreateFullStockData Error 1", ex);
                    return false;
                }

                try
                {
                    sql = "SELECT 1 AS CNT FROM RDB$RELATIONS WHERE RTRIM(RDB$RELATION_NAME) = 'T_STOCKBKMT'";
                    // FirstOrDefault yields 0 when no catalogue row comes back; that is not 1, so
                    // the backup table gets created.
                    if (connection.Query<int>(sql).FirstOrDefault() != 1)
                    {
                        // The table is created here only when it is absent. The next step indexes
                        // RN.
                        sql = "RECREATE TABLE T_STOCKBKMT (" +
                                    "RN INTEGER NOT NULL," +
                                    "GOODSNO INTEGER NOT NULL," +
                                    "STOCKOUT DOUBLE PRECISION DEFAULT 0 NOT NULL," +
                                    "BRANCH_NO INTEGER NOT NULL);";
                        connection.Execute(sql);
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorLog("库存备份 CreateFullStockData Error 2", ex);
                    return false;
                }

                try
                {
                    // The index is created only if the catalogue does not list it. The trigger is
                    // issued through EXECUTE STATEMENT as CREATE OR ALTER with an empty
                    // after-delete body.
                    sql = @"IF NOT EXISTS (SELECT RDB$INDEX_NAME FROM RDB$INDICES WHERE RDB$INDEX_NAME = 'K_T_STOCKBKMT') 
                            THEN CREATE INDEX K_T_STOCKBKMT ON T_STOCKBKMT (RN);";
                    connection.Execute(sql);
                    sql = @"IF NOT EXISTS (SELECT RDB$TRIGGER_NAME FROM RDB$TRIGGERS WHERE RDB$TRIGGER_NAME = 'TI_MTSTOCKBKMT') 
                            THEN execute statement 'CREATE OR ALTER TRIGGER TI_MTSTOCKBK FOR T_STOCKBKMT ACTIVE AFTER DELETE POSITION 2 AS BEGIN END'";
                    connection.Execute(sql);
                }
                catch (Exception ex)
                {
                    WriteErrorLog("库存备份 CreateFullStockData Error 3", ex);
                    return false;
                }

            }

            dbUpdateFlag = true;
            return dbUpdateFlag;

        }


        /// <summary>
        /// 启动
        /// </summary>
        public static void Start()
        {
            try
            {
                // A flag counts as on only when its text is exactly "True"; any other text,
                // including "true", turns that feature off.
                var meituan_sync_stock = GlobalHelper._Global.GetSysOptionValue("meituan_sync_stock", "True") == "True";
                var meituan_sync_price = GlobalHelper._Global.GetSysOptionValue("meituan_sync_price", "True") == "True";
                // int.Parse throws on non-numeric text. The outer catch then logs it, and no
                // thread is started.
                var meituan_sync_time = int.Parse(GlobalHelper._Global.GetSysOptionValue("meituan_sync_time", "2"));
                var meituan_sync_order = (string)GlobalHelper._Global.GetSysOptionValue("meituan_sync_order", "True") == "True";
                var meituan_sync_refund_order = (string)GlobalHelper._Global.GetSysOptionValue("meituan_sync_refund_order", "True") == "True";
                var meituan_sync_refund_order_time = GlobalHelper._Global.GetSysOptionValue("meituan_sync_refund_order_time", "18:00:00").ToString();

                try
                {
                    // A failure reading this one option is caught on its own, so it does not stop
                    // the threads from starting.
                    writeoffSalesman = (string)GlobalHelper._Global.GetSysOptionValue("meituan_writeoff_salesman", "");
                }
                catch
                {
                    writeoffSalesman = "";
                }

                // All three threads get the option values read at this moment, so changed options
                // take effect only after another Start.
                var thread = new Thread(() => ToSync(meituan_sync_stock, meituan_sync_price, meituan_sync_time, meituan_sync_order, meituan_sync_refund_order, meituan_sync_refund_order_time));
                thread.Start();

                // Reusing the variable does not affect the first thread, which keeps running;
                // nothing joins any of these threads.
                thread = new Thread(ShopUpDate);
                thread.Start();

                var thread2 = new Thread(() => ToSendProduct(meituan_sync_stock, meituan_sync_price, meituan_sync_time, meituan_sync_order, meituan_sync_refund_order, meituan_sync_refund_order_time));
                thread2.Start();
            }
            catch (Exception ex)
            {
                WriteErrorLog("美团发布上下架任务失败 TigerMeiTuanHelper.Start", ex.ToString());
            }
        }

        /// <summary>
        /// 上下架
        /// </summary>
        public static string GetItem(string branch_no, bool isall = false)
        {
            try
            {
                // A non-numeric value throws here and lands in the catch, which returns the error
                // JSON.
                var pageSize = int.Parse(GlobalHelper._Global.GetSysOptionValue("meituan_pagesize", "500"));
                // A configured 0 becomes 1. Pulling starts from page 1.
                if (pageSize == 0) pageSize = 1;

                // When a branch is given, its number is appended to the procedure name: branch 12
                // calls ShopMeiTuanMap_12, and an empty branch calls ShopMeiTuanMap. The call
                // passes no parameters.
                var data = SQLHelper.ExecuteDataset(GlobalHelper._Global.GetConnectionString(), "ShopMeiTuanMap" + (string.IsNullOrEmpty(branch_no) ? "" : "_" + branch_no), new SqlParameter[0]);

                // count includes rows skipped below, so the message reports rows returned, not
                // stores synced.
                var count = data.Tables[0].Rows.Count;

                foreach (System.Data.DataRow dr in data.Tables[0].Rows)
                {
                    // Value supplies the local branch number and Key the store code sent to the
                    // remote API. Rows with an empty Key are passed over.
                    var branchNo = dr["Value"].ToString().Trim();
                    var app_poi_code = dr["Key"].ToString().Trim();

                    if (!string.IsNullOrEmpty(app_poi_code))
                    {

                        var is_online = SQLHelper.ExecuteScalar(GlobalHelper._Global.GetConnectionString(), "SELECT IS_ONLINE FROM T_MEITUAN_BRANCH_MAP WHERE POI_ID = @POI_ID",
                            new SqlParameter("@POI_ID", dr["PoiId"].ToString().Trim()));

                        // A store counts as online only when IS_ONLINE reads "2"; a missing map
                        // row gives null and counts as offline.
                        var online = is_online != null ? is_online.ToString() == "2" : false;
                        // With isall set, offline stores are processed too.
                        if (!(online | isall)) continue;

                        // Pulling begins at page 1. An exception from SycnItem ends the whole
                        // loop, leaving later stores unprocessed, and the catch returns an error
                        // JSON.
                        SycnItem(branchNo, app_poi_code, 1);

                        // The sign time is sent as text in yyyy-MM-dd HH:mm:ss form.
                        SQLHelper.ExecuteNonQuery(GlobalHelper._Global.GetConnectionString(), "UPDATE T_PLANWORK_SCALE SET SIGNTIME = @STIME WHERE StoreId = @ID",
                            new SqlParameter("@STIME", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                            new SqlParameter("@ID", branchNo)
                        );

                        // The upload thread is not awaited, so GetItem returns before uploads
                        // finish. branchNo and app_poi_code are declared inside the loop, so each
                        // thread captures its own pair.
                        var thread = new Thread(() => DoStockUpload(branchNo, app_poi_code));
                        thread.Start();
                    }
                }

                return new { code = true, msg = "共处理门店：" + count.ToString() + "个" }.ToJson();
            }
            catch (Exception ex)
            {
                WriteErrorLog("美团门店拉取数据失败 TigerMeiTuanHelper.GetItem", ex.ToString());
                return new { code = false, msg = "出错：" + ex.Message }.ToJson();
            }
        }

        /// <summary>
        /// 主动请求接口更新全部库存
        /// </summary>
        /// <returns></returns>
        public static bool StartUploadAllStock()
        {
            // Runs the stock procedure with -1. Any database error is swallowed and reported only
            // as false, with no log entry.
            var sql = "EXEC P_MeiTuanStockAll -1";
            try
            {
                using (var connection = GetConnection())
                {
                    connection.Execute(sql);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 同步商品
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <param name="page"></param>
        /// <param name="times"></param>
        private static void SycnItem(object branch_no, object app_poi_code, int page, int times = 1)
        {

            string str;
            try
            {
                // The page size is fixed at 200, which matches the end-of-data test at the bottom,
                // and the request waits up to 180000 ms.
                str = Http.Post(MeiTuanConfig.Host + "/goods/datapull/pulldatabypage?page=" + page + "&pageSize=200&storeId=" + app_poi_code, MeiTuan.Builder.RequestBuilder.Get(GlobalHelper._Global._MiddleWareArgs), 180000);
            }
            catch (Exception ex)
            {
                // A first failure triggers one retry with times set to 2; if that also fails, the
                // exception goes to the caller.
                if (times == 1)
                {
                    SycnItem(branch_no, app_poi_code, page, 2);
                    return;
                }
                throw ex;
            }

            // The response body is logged only from 10:00 onward; earlier entries carry an empty
            // body.
            if (DateTime.Now.Hour > 9)
            {
                'К'.ToString().WriteExceptionToLog($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code} ", str);
            }
            else
            {
                'К'.ToString().WriteExceptionToLog($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code} ", "");
            }

            // The response is base64 text wrapping a gzip stream of UTF-8 JSON; bad base64 or gzip
            // data throws out of the method.
            using (var input = new MemoryStream(Convert.FromBase64String(str)))
            using (var zip = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(zip, Encoding.UTF8))
            {
                str = reader.ReadToEnd();
            }

            var ret = JsonTools.JavaJsonToObject<Dictionary<string, object>>(str);

            // A reply without a non-null data entry aborts the pull with the raw decompressed text
            // in the message.
            if (ret == null || !ret.ContainsKey("data") || ret["data"] == null)
            {
                throw new Exception($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code}" + " 返回数据异常：" + str);
            }

            // data is serialized again and reparsed so it can be read as a list of dictionaries.
            var ret_data = JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(ret["data"].ToJson());

            foreach (var d in ret_data)
            {
                // Items that lack both the spId and spCode keys are logged by name and skipped.
                if (!d.ContainsKey("spId") && !d.ContainsKey("spCode"))
                {
                    'К'.ToString().WriteExceptionToLog($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code}", $"美团商品{d["name"]}没有商品编码无法关联商品库里唯一的商品编码。");
                    continue;
                }
                try
                {
                    var skus = JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(d["skus"].ToString());

                    // spId is used when it is non-empty; otherwise spCode is used, or an empty
                    // string when spCode is null. For example, spId "" with spCode "690" gives
                    // "690".
                    object barcode = d.ContainsKey("spId") && d["spId"] != null && !string.IsNullOrEmpty(d["spId"].ToString()) ? d["spId"].ToString() : d["spCode"] ?? "";

                    if (barcode == null)
                    {
                        'К'.ToString().WriteExceptionToLog($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code}", $"美团商品{d["name"]}没有商品编码无法关联商品库里唯一的商品编码。");
                        continue;
                    }

                    // One connection serves every SKU of this item.
                    using (var connection = GetConnection())
                    {
                        foreach (var sku in skus)
                        {
                            try
                            {
                                // SKUs with no skuCode are skipped; each remaining SKU inserts one
                                // row, so an item with three coded SKUs adds three rows.
                                if (!sku.ContainsKey("skuCode") || sku["skuCode"] == null || sku["skuCode"].ToString() == "") continue;

                                // SHOP_ID takes id unless its text is empty, then spu_id. The name
                                // is stored twice: as plain text and as base64 of its UTF-8 bytes.
                                OpenOperator.Update(GlobalHelper._Global.GetConnectionString(), connection,
                                    "INSERT INTO T_MEITUAN_SHOP (BRANCH_NO, SHOP_ID, MEITUAN_GOODS_NAME, MEITUAN_GOODS_NAME_CODE, GOODSBARCODE, SKU_CODE) VALUES (@BRANCH_NO, @SHOP_ID, @GOODS_NAME, @GOODS_NAME_CODE, @GOODSBARCODE, @SKU_CODE)",
                                    new SqlParameter[]
                                    {
                                        new SqlParameter("@BRANCH_NO", branch_no),
                                        new SqlParameter("@SHOP_ID", string.IsNullOrEmpty(d["id"].ToString()) ? d["spu_id"] : d["id"].ToString()),
                                        new SqlParameter("@GOODS_NAME", d["name"]),
                                        new SqlParameter("@GOODS_NAME_CODE", Convert.ToBase64String(Encoding.UTF8.GetBytes(d["name"].ToString()))),
                                        new SqlParameter("@GOODSBARCODE", barcode),
                                        new SqlParameter("@SKU_CODE", sku["skuCode"])
                                    });
                            }
                            catch (Exception ex)
                            {
                                // Any single failing insert stops the whole pull. This wrap adds
                                // branch, store and item id, and the outer catch wraps it again.
                                throw new Exception($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code}" + $" 商品：{(string.IsNullOrEmpty(d["id"].ToString()) ? d["spu_id"] : d["id"].ToString())} 门店数据库错误：{ex.ToString()}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception($"美团拉取数据指令： BrancNo:{branch_no} StoreId:{app_poi_code}" + $" 商品数据：{(string.IsNullOrEmpty(d["id"].ToString()) ? d["spu_id"] : d["id"].ToString())} 门店数据库错误：{ex.ToString()}");
                }
            }

            // Page 0 fetches a single page. Other pages recurse while a page comes back full, so
            // 450 items take pages 1, 2 and 3, which return 200, 200 and 50 items. Each recursive
            // page starts again with times 1, so it gets its own retry.
            if (page == 0)
            {
                return;
            }
            else
            {
                if (ret_data.Count < 200) return;
                SycnItem(branch_no, app_poi_code, page + 1);
            }
        }

        /// <summary>
        /// 更新单品库存信息，及同步至美团的二级接口
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="app_poi_code"></param>
        /// <param name="forceFullSync"></param>
        /// <param name="inoutflowno"></param>
        /// <param name="saleflowno"></param>
        /// <returns></returns>
        private static bool PrepareStockData(object branchNo, object app_poi_code, bool forceFullSync, int inoutflowno, int saleflowno)
        {
            using (var connection = GetConnection())
            {
                string sql;
                StockSyncPoint syncPoint;

                // Reads the stored flow numbers for the branch. First throws when no row matches;
                // that is logged and false is returned.
                sql = "SELECT INOUTFLOWNO, SALEFLOWNO FROM T_MEITUAN_BRANCH_MAP WHERE (BRANCH_NO = CAST(@PARAM1 AS INTEGER))";
                try
                {
                    syncPoint = connection.Query<StockSyncPoint>(sql, new { PARAM1 = Convert.ToString(branchNo) }).First();
                }
                catch (Exception ex)
                {
                    WriteErrorLog("库存备份 CreateFullStockData Error 4", ex);
                    return false;
                }

                // When both numbers match what was stored, nothing has moved since the last run,
                // so the procedure is skipped unless a full sync is forced.
                if (!forceFullSync && syncPoint.InoutflowNo == inoutflowno && syncPoint.SaleflowNo == saleflowno)
                {

                    return true;
                }

                var ps = new DynamicParameters();
                ps.Add("PARAM1", branchNo, DbType.AnsiString, ParameterDirection.Input);
                // The sale flow number goes before the inout one. A forced sync sends 0 for both,
                // so the procedure works from zero instead of the current numbers.
                ps.Add("PARAM2", forceFullSync ? 0 : saleflowno, DbType.Int32, ParameterDirection.Input);
                ps.Add("PARAM3", forceFullSync ? 0 : inoutflowno, DbType.Int32, ParameterDirection.Input);
                sql = "EXEC P_MEITUAN_STOCK_FLOW @PARAM1, @PARAM2, @PARAM3";
                try
                {
                    // The procedure may run for up to 240 seconds before the command times out.
                    connection.Execute(sql, ps, commandTimeout: 240, commandType: CommandType.Text);
                }
                catch (Exception ex)
                {
                    WriteErrorLog("库存备份 CreateFullStockData Error 5", ex);
                    return false;
                }

                // The flow numbers passed in are written back to the map row
                // matching both branch and store.
                SQLHelper.ExecuteNonQuery(GlobalHelper._Global.GetConnectionString(), "UPDATE T_MEITUAN_BRANCH_MAP SET INOUTFLOWNO=@INOUTFLOWNO, SALEFLOWNO=@SALEFLOWNO WHERE BRANCH_NO=@BRANCH_NO AND STORE_ID=@STORE_ID",
                    new System.Data.SqlClient.SqlParameter("@BRANCH_NO", branchNo),
                    new System.Data.SqlClient.SqlParameter("@STORE_ID", app_poi_code),
                    new System.Data.SqlClient.SqlParameter("@INOUTFLOWNO", inoutflowno),
                    new System.Data.SqlClient.SqlParameter("@SALEFLOWNO", saleflowno)
                );
                // The update's row count is not checked. Once the procedure has run, true is
                // returned, but an exception from the update still propagates.
                return true;
            }
        }
    }
}
