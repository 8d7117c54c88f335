/*
 * Pushes item prices from the local database to a remote open-API router at url + "/api/router?",
 * and also holds helpers that post stock, sell-status and price updates there. UploadPrice walks
 * the Channel_fx_Details rows and calls SyncItemPrice for each row. If a key-item setting is
 * active, it also calls SyncItemSpecPrice. Each sync method runs a query chosen by a stored
 * watermark and hands back a new watermark through its ref argument. UploadPrice writes that
 * watermark back to the row only after the sync succeeds. Priced rows are sent in batches through
 * ItemPriceBatchUploadAll, and every request is signed by BuildRequestQueryString over the JSON of
 * the same hashtable that forms the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdenex.Global;
using SqlHelper = Ixdenex.Global.SQLHelper;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerEleHelper
    {
        /// <summary>
        /// 更新商品规格库存
        /// </summary>
        private static void UpdateSpecStock(object shop_id,object app_key,object app_secret,object sku_id, List<object> items)
        {
            try
            {
                Hashtable ht = new Hashtable();
                ht.Add("shop_id", shop_id);
                ht.Add("sku_id", sku_id);
                ht.Add("sku_stock", items);

                // The signature is built from the method name and a Newtonsoft serialization of
                // ht. The body on the next line is serialized from the same hashtable, so any key
                // added to ht after this point would not be covered by the signature.
                string sign = BuildRequestQueryString(shop_id, app_key, app_secret, "eleme.product.sku.stock.update", Newtonsoft.Json.JsonConvert.SerializeObject(ht));
                var tmr = HttpHelper.PostWebRequest(url + "/api/router?" + sign, JsonTools.JavaObjectToJson(ht), System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                var mresult = GetResponse(tmr);
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb(string.Format("饿了么商品规格库存上传出错(饿了么门店ID:{0})", shop_id), ex, "UpdateSpecStock");
            }
        }

        /// <summary>
        /// Changes sell status in one batch call. The items argument is sent under the "sku_id" key
        /// as given, and errors are only logged.
        /// </summary>
        private static void UpdateSellStatus(object shop_id, object app_key, object app_secret, object  items)
        {
            string mresult = "";
            try
            {
                Hashtable ht = new Hashtable();
                ht.Add("shop_id", shop_id);
                ht.Add("sku_id", items);

                 // Despite its name, mresult holds the signed query string, which is appended to
                 // the router URL.
                 mresult = (string)BuildRequestQueryString(shop_id, app_key, app_secret, "eleme.product.sku.sellStatus.batchMapping.update", ht.ToJson());

                var tmr = HttpHelper.PostWebRequest(url + "/api/router?" + mresult, JsonTools.JavaObjectToJson(ht), System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                var mresu = GetResponse(tmr);
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb(string.Format("饿了么商品规格上下架出错(饿了么门店ID:{0})", shop_id), ex, "UpdateSellStatus");
            }
        }

        /// <summary>
        /// Returns a boxed bool when it completes (true only if every row synced) and an anonymous
        /// { ret = false, msg } object when an exception escapes, so callers must handle both
        /// shapes.
        /// </summary>
        static public object UploadPrice(string branch_no, bool isAll = false)
        {
            try
            {
                // This is true when any row exists for the "关键商品设置" / "正常" setting; only then is
                // the spec-price pass run for each row.
                bool is_key_user = Enumerable.Any<DataRow>(GlobalHelper._Global.EnumerableRowCollection("关键商品设置", "正常"));
                bool result = true;
                // Rows with eleme_items_upload_status = 1 are skipped. The branch filter is
                // appended only when branch_no is non-empty, but the parameter is always supplied,
                // with null replaced by "".
                foreach (DataRow row in SqlHelper.ExecuteDataset(GlobalHelper._Global.GetConnectionString(), "select a.* from Channel_fx_Details a where 1 <> 0 and eleme_items_upload_status <> 1" + (string.IsNullOrEmpty(branch_no) ? "" : " and a.shop_id in (select com_no from company where branch_no = @branch_no)"),
                    new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") }).Tables[0].AsEnumerable())
                {
                    string sync_price_date = row["sync_price_date"].ToString();
                    // A full resync clears the watermark, so SyncItemPrice takes its "_end" query
                    // instead of the by-date one.
                    if (isAll)
                    {
                        sync_price_date = "";
                    }
                    if (!SyncItemPrice(row["itemcode"].ToString(), row["shop_id"].ToString(), row["app_key"].ToString(), row["app_secret"].ToString(), ref sync_price_date))
                    {
                        result = false;
                        // Stops at the first failing row. Rows already processed keep their saved
                        // watermarks, and this row's watermark is not saved, so the next run
                        // retries from the old value.
                        break;
                    }

                    // Persists the watermark returned through ref only after success. The
                    // @branch_no parameter here is bound to itemcode.
                    SqlHelper.ExecuteNonQuery(GlobalHelper._Global.GetConnectionString(), "update Channel_fx_Details set sync_price_date=@sync_price_date where itemcode=@branch_no and shop_id=@shop_id",
                      new SqlParameter[] { new SqlParameter("@sync_price_date", sync_price_date), new SqlParameter("@branch_no", row["itemcode"].ToString()), new SqlParameter("@shop_id", row["shop_id"].ToString()) });

                    if (!is_key_user)
                    {
                        continue;
                    }

                    string sync_price_com_no = row["sync_price_com_no"].ToString();
                    if (isAll)
                    {
                        sync_price_com_no = "";
                    }
                    if (!SyncItemSpecPrice(row["itemcode"].ToString(), row["shop_id"].ToString(), row["app_key"].ToString(), row["app_secret"].ToString(), ref sync_price_com_no))
                    {
                        result = false;
                        break;
                    }

                    // Same persistence rule for the spec-price watermark, keyed by itemcode and
                    // shop_id.
                    SqlHelper.ExecuteNonQuery(GlobalHelper._Global.GetConnectionString(), "update Channel_fx_Details set sync_price_com_no=@com_no where itemcode=@branch_no and shop_id=@shop_id",
                      new SqlParameter[] { new SqlParameter("@branch_no", row["itemcode"].ToString()), new SqlParameter("@shop_id", row["shop_id"].ToString()), new SqlParameter("@com_no", sync_price_com_no) });
                }
                return result;
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb("上传饿了么价格失败", ex, "UploadPriceSpec");
                return new { ret = false, msg = "数据异常" };
            }
        }


        /// <summary>
        /// 饿了么商品价格同步
        /// </summary>
        /// <param name="branch_no">门店编号</param>
        /// <param name="shop_id">饿了么门店Id</param>
        /// <param name="sync_price_date">上一次同步的日期</param>
        /// <returns></returns>
        private static bool SyncItemPrice(object branch_no, object shop_id, object app_key, object app_secret, ref string sync_price_date)
        {
             // Returns true on success or when there is nothing to send, and false on any upload
             // failure or exception. sync_price_date is the incoming and outgoing watermark.
             bool result = true;
            string sPath = "";
            try
            {
                string token = GlobalHelper._Global._MiddleWareArgs.ApiToken;
                //默认当前价格
                if (!string.IsNullOrEmpty(sync_price_date))
                {
                    // A non-empty watermark picks the incremental query, and an empty one picks
                    // the "_end" variant. Either way the query name is suffixed with the API
                    // token.
                    sPath = string.Format("同步商品MGetPriceByDate_{0}", token);
                }
                else
                {
                    sPath = string.Format("同步商品MGetPriceByDate_{0}_end", token);
                }
                // The query must return two tables: table 0 holds the priced rows with specId and
                // price, and table 1 row 0 holds "column1", the next watermark.
                DataSet ds = SqlHelper.ExecuteDataset(GlobalHelper._Global.GetConnectionString(), sPath
                                                               , new SqlParameter("@last_sync_date", sync_price_date)
                                                               , new SqlParameter("@branch_no", branch_no));

                // The watermark advances before the rows are checked, so an empty result still
                // moves it forward. A DBNull or non-DateTime value fails the cast and lands in the
                // catch, which returns false.
                sync_price_date = ((DateTime)ds.Tables[1].Rows[0]["column1"]).ToString("yyyy-MM-dd HH:mm:ss");

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return true;
                }

                List<string> items;

                items = new List<string>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    decimal item_price;

                    item_price = BaseConvert.ToDecimal(row["price"].ToString());

                    // Zero prices, including values that convert to zero, are never uploaded.
                    if (item_price == 0)
                    {
                        continue;
                    }

                    // Prices are sent multiplied by 100, so 12.5 becomes 1250, with an empty type
                    // field.
                    items.Add(new { specId = row["specId"].ToString(), type = "", price = (item_price * 100) }.ToJson());
                    // The batch flushes when it reaches 51 entries. For example, 120 priced rows
                    // are sent as 51, 51 and then the final 18 below, with a 300 ms pause after
                    // each full batch.
                    if (items.Count > 50)
                    {
                        if (!ItemPriceBatchUploadAll(shop_id, app_key, app_secret, items))
                        {
                            result = false;
                            // The early return leaves the ref watermark already advanced, but
                            // UploadPrice discards it because the result is false.
                            return result;
                        }
                        System.Threading.Thread.Sleep(300);
                        items.Clear();
                    }

                }
                if (items.Count > 0)
                {
                    if (!ItemPriceBatchUploadAll(shop_id, app_key, app_secret, items))
                    {
                        result = false;
                    }
                    items.Clear();
                }

                System.Threading.Thread.Sleep(600);
            }
            catch (Exception ex)
            {
                // The query name is appended to the exception text, so the log shows which variant
                // failed.
                WriteErrorLogToDb((string)string.Concat("同步饿了么商品全部价格出错(branch_no", branch_no,",shop_id",shop_id, ")sql"), new Exception(ex.ToString() + sPath), "饿了么");
                result = false;
            }
            return result;
        }

        private static bool SyncItemSpecPrice(object branch_no, object shop_id, object app_key, object app_secret, ref string sync_price_com_no)
        {
            bool result = true;
            string sPath = "";
            try
            {
                string token = GlobalHelper._Global._MiddleWareArgs.ApiToken;

                // An empty watermark, or one longer than 15 characters, is reset to "".
                if (string.IsNullOrEmpty(sync_price_com_no) || (sync_price_com_no.Length > 15))
                {
                    //默认当前价格
                    sync_price_com_no = "";
                }
                // ExecuteScalar yields the first column of the first row (com_no), or null when
                // there are no rows.
                object com_no = SqlHelper.ExecuteScalar(GlobalHelper._Global.GetConnectionString(), "select com_no,odd_at from 同步商品售价_全部",
                    new SqlParameter("@com_no", sync_price_com_no),
                    new SqlParameter("@branch_no", branch_no),
                    new SqlParameter("@type", "ele"));

                // The query is chosen from the watermark before it is overwritten below: an empty
                // value picks the token-suffixed query, and any other value picks the "_全部" one.
                if (sync_price_com_no == "")
                {
                    sPath = string.Format("同步商品MGetPriceSpecByDate_{0}", token);
                }
                else
                {
                    sPath = "同步商品MGetPriceSpecByDate_全部";
                }

                if (com_no != null)
                {
                    // A non-null scalar replaces the watermark passed to the query, so the scalar
                    // result wins over the stored value.
                    sync_price_com_no = com_no.ToString();
                }

                DataSet ds = SqlHelper.ExecuteDataset(GlobalHelper._Global.GetConnectionString(), sPath
                    , new SqlParameter("@last_sync_date", sync_price_com_no)
                    , new SqlParameter("@branch_no", branch_no));

                // Unlike SyncItemPrice, column1 is taken as a string with no date cast or
                // formatting.
                sync_price_com_no = ds.Tables[1].Rows[0]["column1"].ToString();

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return true;
                }

                List<string> items;

                items = new List<string>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    decimal item_price;

                    item_price = BaseConvert.ToDecimal(row["price"].ToString());

                    if (item_price == 0)
                    {
                        continue;
                    }


                    items.Add(new { specId = row["specId"].ToString(), type = "", price = (item_price * 100) }.ToJson());
                    // Uses the same 51-entry batching and pacing as SyncItemPrice.
                    if (items.Count > 50)
                    {
                        if (!ItemPriceBatchUploadAll(shop_id, app_key, app_secret, items))
                        {
                            result = false;
                            return result;
                        }
                        System.Threading.Thread.Sleep(300);
                        items.Clear();
                    }
                }

                if (items.Count > 0)
                {
                    if (!ItemPriceBatchUploadAll(shop_id, app_key, app_secret, items))
                    {
                        result = false;
                    }


                    items.Clear();
                }

                System.Threading.Thread.Sleep(600);
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb(string.Concat("同步饿了么商品部分价格出错(branch_no", branch_no, ",shop_id", shop_id, ")sql"), new Exception(ex.ToString() + sPath), "饿了么");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sends one price-list update. It returns false only when an exception is thrown; the
        /// response in mresult is not inspected.
        /// </summary>
        private static bool UpdateItemPrice(object shop_id, object app_key, object app_secret, object ls_items)
        {
            try
            {
                Hashtable ht = new Hashtable();
                ht.Add("shop_id", shop_id);
                ht.Add("item_prices", ls_items);

                string sign = BuildRequestQueryString(shop_id, app_key, app_secret, "eleme.product.specItem.priceList.update", ht.ToJson());
                var tmr = HttpHelper.PostWebRequest(url + "/api/router?" + sign, JsonTools.JavaObjectToJson(ht), System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                var mresult = GetResponse(tmr);

                // Logs the shop id and the serialized price list to a file after the post returns.
                WriteLogToFile("饿了么上传价格", shop_id + "->" + ls_items.ToJson());
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb("饿了么商品价格批量上架(门店ID)" + shop_id, ex, "饿了么");
                return false;
            }

            return true;
        }
    }
}
