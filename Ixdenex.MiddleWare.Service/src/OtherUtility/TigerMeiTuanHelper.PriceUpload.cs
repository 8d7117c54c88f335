/*
 * Pushes item prices to the Meituan platform for each store whose material types are marked for
 * Meituan, and keeps per-store watermarks so later runs send only changed rows. UploadPrice
 * selects the stores and calls SyncItemPrice and, depending on the PriceUpdateMode config row,
 * SyncItemSpecPrice; each loads rows through a procedure whose name is built from the stored
 * MT_AuthToken and sends them to UpdateItemPrice in batches. Both helpers take their watermark by
 * ref and overwrite it with the editorTime from the second result table, and UploadPrice saves
 * that new value only after the helper reports success. The sell-status method wraps a single
 * form-encoded request in one retry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 美团接口帮助类
    /// </summary>
    public partial class TigerMeiTuanHelper
    {

        /// <summary>
        /// 价格上传
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="isAll">不传时间，全部更新</param>
        /// <returns></returns>
        public static object UploadPrice(string branch_no, bool isAll = false)
        {
            try
            {
                //是否需要比较价格(1 价格不同才进行更新，0 重新进行价格更新)
                bool isComparisonPrice = BLL.StringHelper.ConvertToStr(GlobalHelper._Global.GetSingle($@"select top 1 Config_value from tbConfig where Config_Code='PriceUpdateMode'")) == "0";
                bool allSendSuccess = true;
                // The @branch_no parameter is always supplied, as DBNull when null, but the filter
                // is added only for a non-blank branch; the t2 conditions in WHERE drop rows with
                // no matching medium record.
                foreach (DataRow dr in GlobalHelper._Global.GetDataSet($@"select t2.* from tbStoreInMaterielType t left join tbUastMedium t2 on t.Com_No = t2.Com_No and t.MT_No = t2.MT_No where t.Into_Business ='MT' { (string.IsNullOrWhiteSpace(branch_no) ? "" : "and t.Branch_no=@branch_no")} and t2.open_in_meituan = 1 AND t2.PLU IS NOT NULL", new IDbDataParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? DBNull.Value) }).Tables[0].Rows)
                {
                    string mt_no = BLL.StringHelper.ConvertToStr(dr["MT_No"]);
                    string gg_no = BLL.StringHelper.ConvertToStr(dr["app_poi_codes"]);
                    // Rows with no Meituan store code have nowhere to send prices, so they are
                    // skipped.
                    if (string.IsNullOrWhiteSpace(gg_no))
                    {
                        continue;
                    }

                    string sync_price_date = "";
                    // With isAll the stored watermark is ignored, so the date falls to 1900-01-01
                    // below and every price row since then is sent.
                    if (!isAll)
                    {
                        var uploadDate = dr["uploaded_date"];
                        if (uploadDate != DBNull.Value)
                        {
                            sync_price_date = uploadDate.ToString();
                        }
                        else
                        {
                            sync_price_date = "";
                        }

                    }

                    if (string.IsNullOrWhiteSpace(sync_price_date))
                    {
                        sync_price_date = "1900-01-01";
                    }

                    // sync_price_date comes back advanced to the source's latest editorTime, and
                    // that value is what the record procedure saves.
                    var msg = SyncItemPrice(mt_no, gg_no, ref sync_price_date);
                    if (msg.ErrorTimes != 0)
                    {
                        allSendSuccess = false;
                        // The first store that fails ends the whole run and returns false; stores
                        // after it are not processed and its watermark is not saved.
                        break;
                    }

                    // The mt_no value is bound to the @branch_no parameter of the procedure.
                    GlobalHelper._Global.ExecuteNonQuery("Send_MT_DishesPrice_Record",
                    new SqlParameter[]
                    {
                        new SqlParameter("@branch_no", mt_no),
                        new SqlParameter("@gg_no", gg_no),
                        new SqlParameter("@sync_price_date", sync_price_date)
                    });

                    if (!isComparisonPrice)
                    {
                        continue;
                    }

                    // A DBNull column gives an empty string, which SyncItemSpecPrice turns into
                    // "basic", as it does for the cleared value when isAll is set.
                    string sync_price_com_no = dr["sync_price_com_no"].ToString();
                    if (isAll)
                    {
                        sync_price_com_no = "";
                    }

                    if (SyncItemSpecPrice(mt_no, gg_no, ref sync_price_com_no))
                    {
                        GlobalHelper._Global.ExecuteNonQuery("Send_MT_DishesSpecPrice_Record",
                        new SqlParameter[]
                        {
                            new SqlParameter("@branch_no", mt_no),
                            new SqlParameter("@gg_no", gg_no),
                            new SqlParameter("@sync_price_com_no", sync_price_com_no)
                        });
                    }
                    else
                    {
                        allSendSuccess = false;
                        break;
                    }


                }

                // The normal path returns a bool, while the catch returns an anonymous object, so
                // callers receive different shapes.
                return allSendSuccess;

            }
            catch (Exception ex)
            {
                ApplicationLog.SaveLog("UploadPrice_Meituan", ex.ToString());
                return new { sendResult = false, message = "同步报错" };
            }
        }

        /// <summary>
        /// 上传菜品价格
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <returns></returns>
        private static SyncPriceResult SyncItemPrice(object branch_no, object app_poi_code, ref string sync_price_date)
        {
            string modelName = "";
            int timesAll = 0;
            int timesError = 0;
            try
            {
                // A null config value is interpolated as an empty string, so the procedure name
                // then has no suffix.
                string appAuthToken = $"{GlobalHelper._Global.GetSingle($@"select Config_value from tbConfig where Config_Code = 'MT_AuthToken'")}";
                // When called from UploadPrice the date is never empty (at least "1900-01-01"), so
                // the Editime procedure is used.
                if (!string.IsNullOrEmpty(sync_price_date))
                {
                    modelName = $"UploadPriceDataEditime_mt{appAuthToken}";
                }
                else
                {
                    modelName = $"UploadPriceData_mt{appAuthToken}";
                }
                DataSet item = GlobalHelper._Global.GetDataSet(modelName, new SqlParameter[] { new SqlParameter("@edit_time", sync_price_date), new SqlParameter("@branch_no", branch_no) });


                // The watermark is advanced before the row count is checked, so it moves forward
                // even when nothing is sent; an empty second table throws and is counted as an
                // error.
                sync_price_date = ((DateTime)item.Tables[1].Rows[0]["editorTime"]).ToString("yyyy-MM-dd HH:mm:ss.fff");

                if (item.Tables[0].Rows.Count == 0)
                {
                    return new SyncPriceResult() { SendTimes = 0, ErrorTimes = 0 };
                }
                List<string> app_food_codes = new List<string>();
                List<stock_info> sku_info = new List<stock_info>();
                foreach (DataRow it in item.Tables[0].Rows)
                {
                    var PLU = it["MeiTuan_Spec_PLU"].ToString();//商品PLU
                    if (string.IsNullOrWhiteSpace(PLU))
                        continue;
                    decimal mt_price = Convert.ToDecimal(it["mt_price"].ToString());//美团 市价
                    if (mt_price <= 0)
                        continue;
                    // A PLU already queued during this call is skipped, even if it appears with a
                    // different spec code or arrives after a flush.
                    if (app_food_codes.Contains(it["PLU"].ToString()))
                        continue;
                    app_food_codes.Add(it["PLU"].ToString());
                    // Rows sharing a spec code are merged into one entry, but only within the
                    // current batch, because the list is cleared on each flush.
                    if (sku_info.Exists(_n => _n.sku_code == it["MeiTuan_Spec_PLU"].ToString()))
                    {
                        sku_info.Where(_S => _S.sku_code == it["MeiTuan_Spec_PLU"].ToString()).First().skus.Add(new { stock_code = it["PLU"], box_price = mt_price.ToString("0.00") });
                    }
                    else
                    {
                        sku_info.Add(new stock_info()
                        {
                            sku_code = PLU,
                            skus = new List<object>()
                                                            {
                                new
                                {
                                    stock_code=it["PLU"],box_price= mt_price.ToString("0.00")
                                }
                            }
                        });
                    }
                    // A flush happens when the list reaches 51 spec entries, not 50; for example
                    // 120 distinct spec codes go out as 51, 51 and 18.
                    if (sku_info.Count > 50)
                    {
                        timesAll++;
                        if (!UpdateItemPrice(branch_no, app_poi_code, sku_info))
                            timesError++;
                        sku_info.Clear();
                        // Short pauses between batches and after the run space out the requests to
                        // the platform.
                        Thread.Sleep(300);
                    }

                }
                if (sku_info.Count > 0)
                {
                    timesAll++;
                    if (!UpdateItemPrice(branch_no, app_poi_code, sku_info))
                        timesError++;
                    sku_info.Clear();
                }
                Thread.Sleep(600);

            }
            catch (Exception ex)
            {
                // An exception is logged and counted as an error, so the caller does not record
                // the advanced watermark.
                timesError++;
                // modelName is logged so the procedure that failed can be identified.
                ApplicationLog.SaveLog($"美团菜品价格上传,门店{branch_no}美团id:{app_poi_code}更新时间：", ex + " 异常 " + modelName);
            }
            return new SyncPriceResult()
            {
                SendTimes = timesAll,
                ErrorTimes = timesError
            };
        }
        /// <summary>
        /// 上传菜品规格价格
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <returns></returns>
        private static bool SyncItemSpecPrice(object branch_no, object app_poi_code, ref string sync_price_com_no)
        {
            string modelName = "";
            try
            {
                bool sendResult = true;
                string appAuthToken = $"{GlobalHelper._Global.GetSingle($@"select Config_value from tbConfig where Config_Code = 'MT_AuthToken'")}";

                // An empty value, or one longer than 15 characters, is reset to "basic", which
                // selects the basic procedure below.
                if (string.IsNullOrWhiteSpace(sync_price_com_no) || BLL.StringHelper.ConvertToStr(sync_price_com_no).Length > 15)
                {
                    sync_price_com_no = "basic";
                }

                // The lookup runs before modelName is chosen, so the choice of procedure uses the
                // value from before the lookup result replaces it.
                var retCommitNo = GlobalHelper._Global.GetSingle("Send_MT_DishesPriceCommNo_Record",
                new SqlParameter[] {
                    new SqlParameter("@sync_price_com_no",sync_price_com_no),
                    new SqlParameter("@branch_no",branch_no),
                    new SqlParameter("@mt_no",string.Empty)
                });

                if (sync_price_com_no == "basic")
                {
                    modelName = $"UploadPriceData_mt basic{appAuthToken}";
                }
                else
                {
                    modelName = $"UploadPriceDataDish_mt";
                }

                // A non-null lookup result becomes the @edit_time argument for the data procedure.
                if (retCommitNo != null)
                {
                    sync_price_com_no = retCommitNo.ToString();
                }

                DataSet item = GlobalHelper._Global.GetDataSet(modelName, new SqlParameter[] { new SqlParameter("@edit_time", sync_price_com_no), new SqlParameter("@branch_no", branch_no) });
                // As in SyncItemPrice, the ref value advances before the empty check, and the
                // caller saves it only if true is returned.
                sync_price_com_no = item.Tables[1].Rows[0]["editorTime"].ToString();
                if (item.Tables[0].Rows.Count == 0)
                {
                    // An empty result counts as success, so the advanced value is still recorded.
                    return true;
                }
                List<string> app_food_codes = new List<string>();
                List<stock_info> sku_info = new List<stock_info>();
                foreach (DataRow it in item.Tables[0].Rows)
                {
                    var PLU = it["PLU"].ToString();//商品PLU
                    decimal mt_price = Convert.ToDecimal(it["mt_price"].ToString());//美团 市价
                    if (mt_price <= 0)
                        continue;

                    if (app_food_codes.Contains(PLU))
                        continue;
                    app_food_codes.Add(PLU);

                    // Unlike SyncItemPrice, each row becomes its own entry, so entries with the
                    // same spec code are not merged.
                    sku_info.Add(new stock_info()
                    {
                        sku_code = it["MeiTuan_Spec_PLU"].ToString(),
                        skus = new List<object>()
                                                        {
                            new
                            {
                                stock_code=it["PLU"],box_price= mt_price.ToString("0.00")
                            }
                        }
                    });
                    // A failed mid-run batch returns false at once and skips the rest; a failed
                    // final batch only sets sendResult, so the pause still happens before false is
                    // returned.
                    if (sku_info.Count > 50)
                    {
                        if (!UpdateItemPrice(branch_no, app_poi_code, sku_info))
                            return false;
                        sku_info.Clear();
                        Thread.Sleep(300);
                    }

                }
                if (sku_info.Count > 0)
                {
                    if (!UpdateItemPrice(branch_no, app_poi_code, sku_info))
                        sendResult = false;
                    sku_info.Clear();
                }
                Thread.Sleep(600);
                return sendResult;
            }
            catch (Exception ex)
            {
                ApplicationLog.SaveLog($"美团菜品价格上传,门店{branch_no}美团id:{app_poi_code}规格价格上传异常", ex + " 异常 " + modelName);
            }
            // Reached only after an exception, so any throw counts as failure.
            return false;
        }
        /// <summary>
        /// 更新美团售卖状态
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        private static void UpdateSellStatus(object branch_no, object app_poi_code, object items, int times = 1)
        {

            try
            {
                string modelName = $"ModifyShopFoodStatus-applyCodes";
                // Keys are read back in Hashtable order, which is not guaranteed to match
                // insertion order, and the values are concatenated into key=value pairs as they
                // are.
                Hashtable dics = new Hashtable();
                dics.Add("app_poi_codes", app_poi_code);
                dics.Add("app_food_codes", items);
                string post_field_items = "";
                foreach (string key in dics.Keys)
                {
                    if (post_field_items.Length > 0)
                    {
                        post_field_items = $"{post_field_items}&";
                    }
                    post_field_items = $"{post_field_items}{key}={dics[key]}";
                }
                MeiTuanRequest(modelName, post_field_items, GetAppAuthToken(), false, "POST");
            }
            catch (Exception ex)
            {
                // The first failure calls this method again with times = 2, and only a failure on
                // that second attempt is logged, so there is at most one retry.
                if (times > 1)
                {
                    ApplicationLog.SaveLog($"美团菜品价格上传,门店{branch_no}美团id:{app_poi_code}售卖状态上传异常", ex.ToString());
                }
                else
                {
                    UpdateSellStatus(branch_no, app_poi_code, items, 2);
                }
            }


        }
    }
}
