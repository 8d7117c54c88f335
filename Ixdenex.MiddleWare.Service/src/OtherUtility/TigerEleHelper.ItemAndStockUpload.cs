/*
 * Pulls a shop's product list from the platform API page by page into the goods mapping table, and
 * pushes local stock counts back to the platform. SyncItem posts "eleme.product.syncAll" through
 * GetReqData and HttpMethodPost and inserts one cey_tw_goods_item_mapping row per SKU, tagged with
 * data_source_no 4. The public UploadStock reads each shop's credentials and two progress markers
 * from cey_u_branch and calls the private overload, which advances the markers by ref. The caller
 * saves the markers only when that overload returns true. The overload reads the items to upload
 * in batches of 99, sends stock per row, and marks mismatched rows sold out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using Tiger.NewHandler;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Data.Common;
using Ixdenex.Global;
using System.Data;using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Administration;
using Ixdenex.TOBPService.Client;
using System.Transactions;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 饿了么API帮助类
    /// 饿了么是通过API的方式进行数据交换。
    /// </summary>
    public partial class TigerEleHelper
    {

        #region 同步商品信息

        /// <summary>
        /// 同步商品信息
        /// </summary>
        /// <param name="branch_no">门店</param>
        /// <returns>同步结果</returns>
        private static object SyncItem(object branch_no,object shop_id, object app_key, object app_secret, int page)
        {
            // Any exception, including a missing key in the response, ends the whole call as a
            // (false, empty list, exception text) tuple.
            try
            {
                //1获取商品数据
                //店铺ID为数据库设置的饿了么商品参数传过来的参数
                Hashtable paramList = new Hashtable();
                paramList.Add("shopId", shop_id);
                paramList.Add("page", page);
                // The page size must stay equal to the 100 tested after the loop, or paging stops
                // early or asks for pages that do not follow on.
                paramList.Add("size", 100);
                // GetReqData builds the request body from the shop credentials, the API method
                // name and these parameters.
                string reqData = GetReqData(shop_id, app_key, app_secret, "eleme.product.syncAll", paramList);
                // url is a class-level field shared with the other API calls of this helper.
                string res = HttpMethodPost(url + "blockApi/", reqData, "", GlobalHelper._Global._MiddleWareArgs, "application/json");
                // From 10:00 onward (Hour > 9) the raw response is logged; before that the same
                // log entry is written with an empty body.
                if (DateTime.Now.Hour>9)
                    UpdateErr("SyncItem", "批次：" + branch_no + "，店铺Id：" + shop_id + " 返回数据", res);
                else
                    UpdateErr("SyncItem", "批次：" + branch_no + "，店铺Id：" + shop_id + " 返回数据", "");

                //2.1处理数据
                result_item result = JsonTools.JavaJsonToObject<result_item>(res);
                // Collects every SKU id seen on this page; it becomes Item2 of the returned tuple.
                List<string> list = new List<string>();
                string sql = "";
                foreach (Dictionary<string, object> foodsObj in result.list)
                {
                    // A product with a non-null "skus" entry is multi-spec and gets one mapping
                    // row per SKU; otherwise the product itself is treated as the single SKU.
                    if (foodsObj.ContainsKey("skus") && foodsObj["skus"] != null)
                    {
                        // Serialising and deserialising again turns whatever object the JSON
                        // parser produced into a list of dictionaries.
                        List<Dictionary<string, object>> skus = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(JsonConvert.SerializeObject(foodsObj["skus"]));
                        foreach (Dictionary<string, object> skusitem in skus)
                        {
                            list.Add(skusitem["skuId"].ToString());
                            // map_id and item_id both receive the SKU id, item_size receives the
                            // "specs" text and out_no the parent product's barCode. data_source_no
                            // 4 is what the upload query later uses to take out_no as the sku.
                            sql = @"    INSERT INTO [cey_tw_goods_item_mapping]
           ([branch_no]
           ,[map_id]
           ,[item_id]
           ,[data_source_no]
           ,[out_no]
		   ,[item_size])
     VALUES
           (@branch_no
           ,@parent_skuId
           ,@skusitem
           ,4
           ,@out_no
		   ,@skuId)";
                            OtherUtilityService.ExecuteNonQuery(GlobalHelper._Global, sql, new SqlParameter("@branch_no", branch_no),
                                        new SqlParameter("@parent_skuId", skusitem["skuId"].ToString()),
                                        new SqlParameter("@skuId", skusitem["specs"].ToString()),
                                        new SqlParameter("@out_no", foodsObj["barCode"].ToString()),
                                        new SqlParameter("@skusitem", skusitem["skuId"].ToString())
                                        );
                        }
                    }
                    else
                    {
                        list.Add(foodsObj["skuId"].ToString());
                        // For a single-spec product the skuId fills map_id, item_id and item_size.
                        sql = @"    INSERT INTO [cey_tw_goods_item_mapping]
           ([branch_no]
           ,[map_id]
           ,[item_id]
           ,[data_source_no]
           ,[out_no]
		   ,[item_size])
     VALUES
           (@branch_no
           ,@skuId
           ,@skuId
           ,4
           ,@out_no
		   ,@skuId)";
                        OtherUtilityService.ExecuteNonQuery(GlobalHelper._Global, sql, new SqlParameter("@branch_no", branch_no),
                                     new SqlParameter("@skuId", foodsObj["skuId"].ToString()),
                                     new SqlParameter("@out_no", foodsObj["barCode"].ToString()),
                                     new SqlParameter("@skusitem", foodsObj["skuId"].ToString())
                                    );
                    }
                }
                //2.2是否继续读取
                if (LINQHelper.Count(result.list) == 100)
                {
                    // A full page of 100 fetches the next page. If the total is an exact multiple
                    // of 100, the last request returns an empty page. This page's ids come first
                    // in the list that the later pages return.
                    var next = (Tuple<bool, List<string>, string>)SyncItem(branch_no, shop_id, app_key, app_secret, page + 1);
                    next.Item2.InsertRange(0, list);
                    // If a later page fails, its (false, ...) tuple still comes back with the ids
                    // of the earlier pages inserted in front, and Item3 holds the exception text.
                    return next;
                }
                //3返回数据
                return new Tuple<bool, List<string>, string>(true, list, "成功");
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb("SyncItem饿了么" + branch_no, ex, branch_no.ToString());
                return new Tuple<bool, List<string>, string>(false, new List<string>(), ex + "");
            }
        }

        #endregion

        #region 上传库存
        /// <summary>
        /// 上传库存
        /// </summary>
        /// <param name="branch_no">门店，为空时处理全部店铺</param>
        /// <param name="isAll">是否从头全部上传</param>
        /// <returns>成功失败</returns>
        public static object UploadStock(string branch_no, bool isAll = false)
        {
            // The normal path returns a boxed bool but the catch returns a Tuple<bool, string>, so
            // callers have to check the runtime type.
            try
            {
                bool res = true;
                // With no branch_no every row of cey_u_branch is processed.
                string shopSql = "select custom_pid,shop_id,app_key,app_secret,inout_sheet_no,saleflow_com_no FROM cey_u_branch" + (String.IsNullOrEmpty(branch_no) ? "" : " where branch_no=@branch_no");
                // The parameter is only supplied when the WHERE clause uses it.
                IDbDataParameter[] shopParams = String.IsNullOrEmpty(branch_no) ? new IDbDataParameter[0] : new IDbDataParameter[] { new SqlParameter("@branch_no", branch_no) };
                foreach (DataRow dr in ((DataSet)OtherUtilityService.ExecuteDataSet(GlobalHelper._Global, shopSql, shopParams)).Tables[0].Rows)
                {
                    // An empty or null marker makes Convert.ToInt32 throw, which ends the whole
                    // run in the catch below.
                    int inout_sheet_no = Convert.ToInt32(dr["inout_sheet_no"].ToString());
                    int saleflow_com_no = Convert.ToInt32(dr["saleflow_com_no"].ToString());
                    // Resetting both markers to 0 makes the query start from the beginning for
                    // this shop.
                    if (isAll)
                    {
                        inout_sheet_no = 0;
                        saleflow_com_no = 0;
                    }
                    if (!UploadStock(dr["custom_pid"].ToString().Trim(), dr["shop_id"].ToString().Trim(), dr["app_key"].ToString().Trim(), dr["app_secret"].ToString().Trim(), ref inout_sheet_no, ref saleflow_com_no))
                    {
                        res = false;
                        // The first failing shop stops the loop. Its markers are not saved, so the
                        // next run starts again from its old position, and later shops are not
                        // processed this time.
                        break;
                    }
                    // Only reached after success; it stores the markers the overload advanced.
                    OtherUtilityService.ExecuteNonQuery(GlobalHelper._Global, "update cey_u_branch set inout_sheet_no=@inout_sheet_no,saleflow_com_no=@saleflow_com_no where custom_pid=@branch_no and shop_id=@shop_id",
                        new SqlParameter("@branch_no", dr["custom_pid"].ToString().Trim()),
                        new SqlParameter("@shop_id", dr["shop_id"].ToString().Trim()),
                        new SqlParameter("@inout_sheet_no", inout_sheet_no),
                        new SqlParameter("@saleflow_com_no", saleflow_com_no));
                }
                return res;
            }
            catch (Exception ex)
            {
                WriteErrorLogToDb("UploadStock饿了么" + branch_no, ex, "饿了么数据同步");
                return new Tuple<bool, string>(false, "饿了么数据同步异常");
            }
        }
        /// <summary>
        /// 上传库存
        /// </summary>
        /// <param name="branch_no">门店</param>
        /// <param name="shop_id">饿了么店铺Id</param>
        /// <param name="app_key">开放平台app_key</param>
        /// <param name="app_secret">开放平台app_secret</param>
        /// <param name="inout_sheet_no">已处理到的出入库单号</param>
        /// <param name="saleflow_com_no">已处理到的销售流水号</param>
        /// <returns>成功失败</returns>
        private static bool UploadStock(object branch_no, object shop_id, object app_key, object app_secret, ref int inout_sheet_no, ref int saleflow_com_no)
        {
            string sql = "";
            DataSet ds;
            try
            {
                // Table 0 lists the items to upload by skuId; row 0 of table 1 carries the new
                // marker values.
                ds = (DataSet)OtherUtilityService.ExecuteDataSet(GlobalHelper._Global, "v_mw_stock_ele", new SqlParameter("@saleflow_com_no", saleflow_com_no), new SqlParameter("@inout_sheet_no", inout_sheet_no), new SqlParameter("@branch_no", branch_no));
                // Nothing to upload counts as success, and the markers stay unchanged.
                if (ds.Tables[0].Rows.Count == 0)
                    return true;
                // A null or empty new marker also returns success without advancing anything.
                if (ds.Tables[1].Rows[0]["saleflow_com_no"] == DBNull.Value || ds.Tables[1].Rows[0]["saleflow_com_no"].ToString() == "" || ds.Tables[1].Rows[0]["inout_sheet_no"] == DBNull.Value || ds.Tables[1].Rows[0]["inout_sheet_no"].ToString() == "")
                    return true;
                else
                {
                    // The markers are advanced before any upload; the caller only saves them if
                    // this method returns true.
                    saleflow_com_no = Convert.ToInt32(ds.Tables[1].Rows[0]["saleflow_com_no"].ToString());
                    inout_sheet_no = Convert.ToInt32(ds.Tables[1].Rows[0]["inout_sheet_no"].ToString());
                }

                // total is both the batch size and the loop condition: the loop repeats only after
                // a full batch of 99. For example, 250 rows give batches of 99, 99 and 52; 198
                // rows give 99, 99 and then an empty batch that ends the loop.
                int total = 99;
                int j = 0;
                // Set only when the sold-out call fails for a reason other than the busy message;
                // later batches still run.
                bool failed = false;
                // When the value equals the one the query compares @type against, the state and
                // stock_enable filter is bypassed.
                string isShowAll = OtherUtilityService.GetConfigValue(GlobalHelper._Global, "isShowAll", "否");
                // The value "P" enables the OffShelf call below.
                string sync_log = OtherUtilityService.GetConfigValue(GlobalHelper._Global, "sync_log", "否");
                string token = OtherUtilityService.GetConfigValue(GlobalHelper._Global, "token", "custom_ack");
                do
                {
                    // Skip(j * total) is correct because total is always 99 whenever the loop
                    // repeats.
                    IEnumerable<DataRow> rows = ds.Tables[0].AsEnumerable().Skip(j * total).Take(total); //每次取99条
                    string[] foodid = rows.Select(r => r["skuId"].ToString()).ToArray();
                    j++; //加1，下次取下一批
                    // A batch shorter than 99 is still processed, then ends the loop.
                    total = foodid.Count(); //实际多少条

                    if (total != 0)
                    {
                        List<SqlParameter> sqlParams = new List<SqlParameter>();
                        sqlParams.Add(new SqlParameter("@branch_no", branch_no));
                        sqlParams.Add(new SqlParameter("@type", isShowAll));
                        sqlParams.Add(new SqlParameter("@token", token));
                        // One named parameter per id (@id0, @id1, …) keeps the IN list
                        // parameterised; 99 ids plus 3 others stays far below SQL Server's
                        // 2100-parameter limit.
                        string[] idNames = new string[foodid.Length];
                        for (int i = 0; i < foodid.Length; i++)
                        {
                            idNames[i] = "@id" + i;
                            sqlParams.Add(new SqlParameter(idNames[i], foodid[i]));
                        }

                        // count is uploaded_qty minus is_cutstock_num plus c_limit_num. sku is
                        // out_no for data_source_no 4, and item_id otherwise. The out_no column is
                        // item_id for source 1 and out_no otherwise, so rows of source 4 match and
                        // get a stock update. A discount applies only when is_allow_dishcount is
                        // 'Y' and now lies strictly between start_time and end_time; an
                        // unparseable time counts as now, which fails the test. discount_rate is
                        // divided by 10, so 8.5 becomes 0.85.
                        sql = @"
select m.data_source_no,
	max(case when m.data_source_no=1 then m.item_id else m.out_no end) out_no, 
	max(isnull(m.uploaded_qty,0))-is_cutstock_num+c_limit_num count ,
	max(m.spec_no) spec_no,
    max(m.map_id) map_id,
    case when max(m.data_source_no)=4  then max(m.out_no) else m.item_id end as sku,
	max(m.goods_id) n_goods_id,
	max(m.stock_enable) stock_enable,
	max(f.is_allow_discount) is_allow_discount,
	min(iif(s.is_allow_dishcount='Y',iif(iif(ISDATE(s.start_time)=1,cast(s.start_time as datetime),getdate()) < getdate() and getdate() < iif(ISDATE(s.end_time)=1,cast(s.end_time as datetime),getdate()),cast(s.discount_price as money),null),null)) n_discount_price,
	min(iif(s.is_allow_dishcount='Y',iif(iif(ISDATE(s.start_time)=1,cast(s.start_time as datetime),getdate()) < getdate() and getdate() < iif(ISDATE(s.end_time)=1,cast(s.end_time as datetime),getdate()),cast(s.discount_rate as money)/10.0,null),null)) n_discount_rate  
from cey_tw_goods_item_mapping m
	left join cey_u_stock s on m.branch_no = s.branch_no  and m.item_id=s.goods_id
	left join cey_u_stock_class c on m.branch_no = c.branch_no  and s.s_class_id=c.s_class_id
	left join cey_u_stock_type y on m.branch_no = y.branch_no  and c.s_class_id=y.s_class_id
	left join cey_u_orderma f on m.branch_no=f.branch_no 
where m.branch_no = @branch_no and 
	m.item_id in (" + string.Join(",", idNames) + @") and isnull(m.out_no,'') <>'' and
	(f.state = 'Y' or @type = '是' or m.stock_enable='Y')
group by m.data_source_no,m.item_id,is_cutstock_num,s.c_limit_num, m.item_id,m.out_no
";
                        DataSet dso = (DataSet)OtherUtilityService.ExecuteDataSet(GlobalHelper._Global, sql, sqlParams.ToArray());
                        // Created inside the loop, so each batch's Add calls do not hit duplicate
                        // keys.
                        Hashtable paramList = new Hashtable();
                        // failDishNoIds holds "map_id:count" entries; successDishNoIds holds
                        // distinct skus with a positive count.
                        List<string> failDishNoIds = new List<string>();
                        List<string> successDishNoIds = new List<string>();
                        foreach (DataRow row in dso.Tables[0].Rows)
                        {
                            // The cast truncates toward zero, so 3.7 becomes 3 and -2 is raised to
                            // 0. A NULL count gives an empty string, which makes Convert.ToDecimal
                            // throw and fails the whole method.
                            int count = (int)Convert.ToDecimal(row["count"].ToString());
                            if (count < 0)
                                count = 0;
                            // Recorded before the clamp below, which only lowers values that are
                            // already positive.
                            if (count > 0 && !successDishNoIds.Contains(row["sku"].ToString().Trim()))
                                successDishNoIds.Add(row["sku"].ToString().Trim());
                            // Caps large values, e.g. 150000 becomes 99999.
                            if (count > 99999)
                                count = 99999;
                            // Rows whose out_no differs from sku get no stock update; they are
                            // queued for the sold-out call and may still appear in
                            // successDishNoIds.
                            if (!row["out_no"].ToString().Trim().Equals(row["sku"].ToString().Trim()))
                            {
                                failDishNoIds.Add(row["map_id"].ToString().Trim() + ":" + count);
                                continue;
                            }
                            // Each matching row sends its own call carrying a single (count,
                            // map_id) pair.
                            UpdateSpecStock(shop_id, app_key, app_secret, row["out_no"].ToString().Trim(), new List<object> { new Tuple<int, string>(count, row["map_id"].ToString().Trim()) });
                        }
                        if (failDishNoIds.Count > 0)
                        {
                            // OffShelf receives the comma-joined positive-count skus only in "P"
                            // mode.
                            if (successDishNoIds.Count > 0 && sync_log == "P")
                            {
                                OffShelf(shop_id, app_key, app_secret, string.Join(",", successDishNoIds.ToArray()));
                            }

                            paramList.Add("shopId", shop_id);
                            paramList.Add("skuIds", string.Join(",", failDishNoIds.ToArray()));
                            // Sends the queued "map_id:count" entries to the
                            // "eleme.product.skusoldout" method.
                            string reqData = GetReqData(shop_id, app_key, app_secret, "eleme.product.skusoldout", paramList);
                            string res = HttpMethodPost(url + "blockApi/", reqData, "", GlobalHelper._Global._MiddleWareArgs, "application/json");
                            try
                            {
                                // An exception from CheckResult lands in the catch below.
                                CheckResult(res);
                                UpdateErr("UploadStock", "将饿了么线上下架失败的商品下架完成-" + branch_no + "，店铺Id：" + shop_id, JsonConvert.SerializeObject(failDishNoIds));
                            }
                            catch (Exception ex)
                            {
                                // A busy response is logged but does not set failed, so the batch
                                // still counts as success and the caller saves the markers.
                                if (!ex.ToString().Contains("系统繁忙，请稍后重试!"))
                                {
                                    failed = true;
                                    UpdateErr("UploadStock", "将饿了么线上下架失败的商品下架失败-" + branch_no + "，店铺Id：" + shop_id + "，返回数据" + ex + " 错误 ", res + " 请求：" + JsonConvert.SerializeObject(failDishNoIds));
                                }
                                else
                                    UpdateErr("UploadStock", "将饿了么线上下架失败的商品下架失败-" + branch_no + "，店铺Id：" + shop_id + "，系统繁忙" + ex + " 错误 ", res + " 请求：" + JsonConvert.SerializeObject(failDishNoIds));
                            }
                        }
                    }
                } while (total == 99);
                // Returning false makes the caller keep the old markers and stop processing
                // further shops.
                if (failed)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad marker value or a NULL count, is logged and
                // reported as failure.
                WriteErrorLogToDb("UploadStock饿了么" + branch_no + "，店铺Id：" + shop_id, ex, "饿了么数据同步");
                return false;
            }
        }
        #endregion
    }
}
