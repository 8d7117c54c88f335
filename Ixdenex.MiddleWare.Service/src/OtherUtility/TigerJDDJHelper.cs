/*
 * Keeps a local restaurant database in step with a remote delivery-platform gateway. It pulls the
 * platform's item list and stores each item's platform ID against the local menu code, pushes
 * stock counts and on-sale flags for menu codes sold since the last run, and reads an order's
 * lines back as local menu codes. Every outbound call goes through GetRequestPars, which first
 * runs checkStatus to load the static key, secret and token and then signs the parameters. Callers
 * turn the signed table into a sorted query string, post it, and unwrap the reply with
 * GetResponse. Start launches three endless threads that drive GetItem and the public UploadStock
 * on timers, and the credentials and authorization map are static and shared by every branch and
 * thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using System.Data.SqlClient;
using System.Threading;
using System.Linq;
using Newtonsoft.Json;
using LogService = Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 对接京东到家
    /// </summary>
    public class TigerJDDJHelper
    {
        /// <summary>
        /// 京东到家门店授权状态
        /// </summary>
        static Dictionary<string, bool> shop_status = new Dictionary<string, bool>();

        /// <summary>
        /// Platform credentials filled in by checkStatus and read by GetRequestPars and by log
        /// lines. They are single static values, so every branch is signed with whatever the last
        /// successful checkStatus loaded. A machine ID already marked true in shop_status never
        /// reloads them.
        /// </summary>
        static string app_key;

        /// <summary>
        /// Placed before and after the sorted key/value string in GetRequestPars before hashing; it
        /// is never sent in a request itself.
        /// </summary>
        static string app_secret;

        /// <summary>
        /// Sent as access_token in every signed request.
        /// </summary>
        static string token;

        /// <summary>
        /// Base endpoint for all business calls. Each caller appends ?method=&lt;name&gt;&amp; plus
        /// the signed query string, and also posts that same string as the body.
        /// </summary>
        static string url = "http://msg.jddj-gateway.example:82/JDDJService/Service/jddj.aspx";

        /// <summary>
        /// 基础返回-带有result
        /// </summary>
        private class result_base_info
        {
            /// <summary>
            /// Outer envelope of every reply. GetResponse accepts it only when code is 0 and data
            /// is non-null, then parses data again as one of the inner shapes.
            /// </summary>
            public int code { get; set; }

            public string msg { get; set; }

            /// <summary>
            /// The inner reply arrives as a JSON string rather than an object, so it needs a second
            /// deserialization.
            /// </summary>
            public string data { get; set; }
        }

        /// <summary>
        /// 详情返回-带有result
        /// </summary>
        /// <typeparam name="T"></typeparam>
        private class result_data_info<T>
        {
            /// <summary>
            /// Inner shape for the item query. Code 0 means success and result carries the payload;
            /// otherwise msg becomes the error text.
            /// </summary>
            public int code { get; set; }

            public string msg { get; set; }

            public bool success { get; set; }

            public T result { get; set; }

            public object detail { get; set; }
        }

        /// <summary>
        /// Inner shape for stock updates, sale-status updates and order queries. ret true means
        /// success and data carries the payload; otherwise retMsg becomes the error text.
        /// </summary>
        private class result_stock_info<T>
        {
            public bool ret { get; set; }

            public string retCode { get; set; }

            public string retMsg { get; set; }

            public T data { get; set; }
        }

        /// <summary>
        /// 商品上下架状态
        /// </summary>
        private class status_info
        {
            /// <summary>
            /// Local menu code, the same value sent as outSkuId in the stock list.
            /// </summary>
            public string outSkuId { get; set; }

            /// <summary>
            /// Only ever set to true here, because UploadStock adds an entry just for items with
            /// positive stock.
            /// </summary>
            public bool doSale { get; set; }
        }

        /// <summary>
        /// 检查门店授权状态并读取接口参数
        /// </summary>
        private static void checkStatus(object mch_id, object shop_id)
        {
            // Fetches credentials for a machine/shop pair from the auth endpoint unless that
            // machine is already marked authorized. On a matching reply it marks the machine and
            // overwrites the three static credentials. An empty or non-matching reply leaves the
            // credentials as they were, so GetRequestPars then signs with the previous values or
            // with null.
            try
            {
                // Fast path: once a machine ID maps to true, it is never checked remotely again
                // for the life of the process.
                if (shop_status.ContainsKey(mch_id.ToString()) && shop_status[mch_id.ToString()])
                {
                    return;
                }

                // Plain GET with a three-minute timeout (3 × 60 × 1000 = 180000 ms). mch_id and
                // shop_id are appended to the query as given.
                string str = Ixdenex.Global.HttpHelper.GetHttp("http://auth.jddj-gateway.example/JDDJService/Service/check.aspx?machine_id=" + mch_id + "&shop_id=" + shop_id, false, 3 * 60 * 1000);

                // No reply means no state change and no exception.
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }

                // The reply is a flat JSON object; inst, venderSkuChainInfo and the three
                // credential keys are read from it.
                Dictionary<string, object> d = Global.JsonTools.JavaJsonToObject<Dictionary<string, object>>(str);

                // Only this inst value, compared case-insensitively, leads to loading credentials.
                if (d.ContainsKey("inst") && d["inst"].ToString().ToLower() == "grant_fail")
                {
                    // The reply must also carry the machine ID encrypted under a fixed DES key.
                    // Decrypting it and comparing it with the caller's machine ID ties the
                    // returned credentials to this machine.
                    if (Ixdenex.Global.MD5Helper.DecryptDES(d["venderSkuChainInfo"].ToString(), "DES_KEY_PLACEHOLDER") == (string)mch_id)
                    {
                        // Marks the machine authorized, so later calls take the fast path above.
                        shop_status.Add(mch_id.ToString(), true);

                        app_key = d["app_key"].ToString();

                        app_secret = d["app_secret"].ToString();

                        token = d["access_token"].ToString();
                    }
                }
                else
                {
                    // Any other inst value leaves the machine marked false if it already has an
                    // entry; machines without an entry are not added.
                    if (shop_status.ContainsKey(mch_id.ToString()))
                    {
                        shop_status[mch_id.ToString()] = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows to GetRequestPars, which rethrows again, so a failed auth call aborts
                // the request being built.
                throw ex;
            }
        }

        /// <summary>
        /// 启动京东到家定时同步
        /// </summary>
        public static void Start()
        {
            // Both options are read once here and captured by the threads, so later changes need a
            // restart. Only exceptions raised before or while starting the threads reach the catch
            // below; failures inside a thread are not handled by it.
            try
            {
                // Interval in whole minutes between incremental stock pushes; the default is 1.
                object jd_sync_time = GlobalHelper._Global.GetSysOptionValue("jd_sync_time", "1");

                // Stock pushing runs only when this option is exactly "1".
                bool jd_sync_stock = GlobalHelper._Global.GetSysOptionValue("jd_sync_stock", "0") == "1";

                // Thread 1: incremental push for all branches, then a fixed sleep. The first push
                // happens immediately.
                new Thread(() =>
                {
                    while (true)
                    {
                        if (jd_sync_stock)
                        {
                            //推送库存
                            UploadStock("", false, false);
                        }

                        // The option is parsed on every pass, e.g. "5" waits five minutes between
                        // pushes.
                        Thread.Sleep(TimeSpan.FromMinutes(int.Parse(jd_sync_time.ToString())));
                    }

                }).Start();


                // Thread 2: once a day, a full item sync for every linked branch plus a full stock
                // push from cursor zero. After each pass it sleeps 25 hours minus the time of day,
                // e.g. at 22:30 that is 2.5 hours, so it wakes at 01:00 the next day.
                new Thread(() =>
                {
                    while (true)
                    {
                        // Random.Next(1, 15) waits 1 to 14 whole minutes, so installations do not
                        // hit the gateway at the same moment.
                        Thread.Sleep(TimeSpan.FromMinutes(new Random().Next(1, 15)));//打散请求

                        //当天尚未同步过商品
                        if (GlobalHelper._Global.GetSysOptionValue("jd_get_item", DateTime.Now.AddDays(-1).ToString("yyyyMMdd")) != DateTime.Now.ToString("yyyyMMdd"))
                        {
                            // jd_get_item holds the last day (yyyyMMdd) a full sync succeeded. Its
                            // default is yesterday, so a fresh install syncs on the first pass.
                            // The date is stored only when GetItem's JSON contains its success
                            // text, so a failed day is retried on the next pass.
                            if (TigerJDDJHelper.GetItem("", true).Contains("库存同步成功"))
                            {
                                GlobalHelper._Global.SetSysOptionValue("jd_get_item", DateTime.Now.ToString("yyyyMMdd"));
                            }

                            // Runs whenever the day was not yet recorded, even if GetItem failed.
                            // It restarts every branch's cursors at zero.
                            if (jd_sync_stock)
                            {
                                //全量推送库存
                                TigerJDDJHelper.UploadStock("", true, false);
                            }
                        }

                        //等到次日凌晨1点
                        Thread.Sleep(TimeSpan.FromHours(25) - DateTime.Now.TimeOfDay);
                    }
                }).Start();

                // Thread 3: a daily item sync only for branches whose auto_status is 1, skipped on
                // Thursdays. It uses its own random delay and the same 01:00 wake-up.
                new Thread(() =>
                {
                    while (true)
                    {
                        // Next(1, 25) gives 1 to 24 minutes.
                        Thread.Sleep(TimeSpan.FromMinutes(new Random().Next(1, 25)));//打散请求

                        DateTime now = DateTime.Now;

                        // On Thursdays no sync happens, but the sleep until 01:00 below still
                        // runs.
                        if (now.DayOfWeek != DayOfWeek.Thursday)
                        {
                            TigerJDDJHelper.GetItem("", false);
                        }

                        //等到次日凌晨1点
                        Thread.Sleep(TimeSpan.FromHours(25) - DateTime.Now.TimeOfDay);
                    }
                }).Start();
            }
            catch (Exception ex)
            {
                // Logs only; threads already started keep running, and none are retried.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("TigerJDDJHelperStart", ex.ToString());
            }
        }

        /// <summary>
        /// 创建请求需要的参数
        /// </summary>
        private static Hashtable GetRequestPars(object mch_id, object shop_id, object data)
        {
            // Builds the signed parameter table. Authorization is refreshed first, then six fixed
            // parameters are signed and the signature is added under sign. Callers sort the keys
            // again when they build the query string.
            try
            {
                // Must run before the statics below are read, because it may replace token,
                // app_key and app_secret.
                checkStatus(mch_id, shop_id);

                Hashtable ht = new Hashtable();

                ht.Add("access_token", token);
                ht.Add("app_key", app_key);
                // Local time, which is part of the signed string.
                ht.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                ht.Add("v", "1.0");
                ht.Add("sign_method", "md5");
                // The business payload is already a JSON string and is signed as that exact
                // string.
                ht.Add("360buy_param_json", data);
                ArrayList akeys = new ArrayList(ht.Keys);
                akeys.Sort();//把请求参数按参数名的字典顺序排序
                string temp_str = "";
                foreach (string s in akeys)
                {
                    // Pairs are joined with no separators, e.g. access_token=T and app_key=K give
                    // "access_tokenTapp_keyK". A null value adds nothing.
                    temp_str = temp_str + s + ht[s];//按字符串 key value 连接
                }

                //MD5加密后获得签字
                temp_str = Global.MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(app_secret + temp_str + app_secret)).ToUpper();

                // The hashed string is secret + pairs + secret, and the result is upper-case hex
                // MD5. sign is added only after hashing, so it is not part of what is signed.
                ht.Add("sign", temp_str);//将签名加入参数

                return ht;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 解析接口返回结果
        /// </summary>
        private static T GetResponse<T>(object type, object resultStr)
        {
            // Unwraps a two-level reply. The outer envelope must have code 0 and non-null data,
            // and then the type label picks which inner shape to parse. Every other outcome
            // throws. An unknown label or a failed envelope throws with the whole raw reply. A
            // failed inner reply throws with its message or, when it has none, with data
            // serialized again as a JSON string.
            try
            {
                var query_res = JsonConvert.DeserializeObject<result_base_info>(resultStr.ToString());

                if (query_res.code == 0 && query_res.data != null)
                {
                    // Item query: success is inner code 0. A null result returns default(T), which
                    // is null for the dictionary type its caller uses.
                    if (type.ToString() == "商品原子化批量查询")
                    {
                        var end_query_res = JsonConvert.DeserializeObject<result_data_info<T>>(query_res.data);

                        if (end_query_res != null && end_query_res.code == 0)
                        {
                            return end_query_res.result != null ? end_query_res.result : default(T);
                        }

                        throw new Exception(end_query_res == null || string.IsNullOrEmpty(end_query_res.msg) ?
                                            JsonConvert.SerializeObject(query_res.data) : end_query_res.msg);
                    }

                    // Stock update: success is ret true.
                    if (type.ToString() == "库存原子化批量更新")
                    {
                        var stock_set_res = JsonConvert.DeserializeObject<result_stock_info<T>>(query_res.data);

                        if (stock_set_res != null && stock_set_res.ret)
                        {
                            return stock_set_res.data != null ? stock_set_res.data : default(T);
                        }

                        throw new Exception(stock_set_res == null || string.IsNullOrEmpty(stock_set_res.retMsg) ?
                                            JsonConvert.SerializeObject(query_res.data) : stock_set_res.retMsg);
                    }

                    // Same check as the stock update; UpdateSellStatus and GetOrder both pass this
                    // label.
                    if (type.ToString() == "库存排查批量查询")
                    {
                        var stock_set_res = JsonConvert.DeserializeObject<result_stock_info<T>>(query_res.data);

                        if (stock_set_res != null && stock_set_res.ret)
                        {
                            return stock_set_res.data != null ? stock_set_res.data : default(T);
                        }

                        throw new Exception(stock_set_res == null || string.IsNullOrEmpty(stock_set_res.retMsg) ?
                                            JsonConvert.SerializeObject(query_res.data) : stock_set_res.retMsg);
                    }
                }

                // Reached when the outer code is non-zero, data is null, or the label matches none
                // of the three branches.
                throw new Exception(resultStr.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 同步京东到家自定义菜码 
        /// </summary>
        /// <returns></returns>
        public static string GetItem(string branch_no, bool isall = false)
        {
            // Runs SycnItem for each branch that has a sale link, optionally limited to one
            // branch, and stamps jd_item_time on each branch it syncs. It never throws. The first
            // failing branch stops the loop, the failure is logged and returned as JSON, and
            // branches after it are not synced in that run.
            try
            {
                // Starting page number for the paged item query; SycnItem counts up from here.
                int page = int.Parse(GlobalHelper._Global.GetSysOptionValue("jd_sync_page", "1"));//分页

                // The Branch_No filter is appended only when branch_no is non-empty. The parameter
                // is supplied in both cases.
                System.Data.DataSet shops = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(@"Select *,[branch_mch_id],[branch_shop_id] From [REST].[dbo].[BRANCH] Where Branch_No In (Select Branch_No From [REST].[dbo].[Branch_Sale_Link])" + (string.IsNullOrEmpty(branch_no) ? "" : " And Branch_No=@Branch_No"),
                    new IDbDataParameter[] { new SqlParameter("@Branch_No", branch_no ?? "") });

                IEnumerator branchs = shops.Tables[0].Rows.GetEnumerator();//部门循环

                while (branchs.MoveNext())
                {
                    DataRow downBranchS = (DataRow)branchs.Current;

                    // auto_status is re-read for each branch with a separate query, not taken from
                    // the row already loaded.
                    object auto_status = GlobalHelper._Global.GetDBHelper().ExecuteScalar("Select auto_status From [REST].[dbo].[BRANCH] Where Branch_No=@branch_no",
                        new IDbDataParameter[] { new SqlParameter("@branch_no", downBranchS["Branch_No"].ToString().Trim()) });

                    // isall bypasses auto_status. Otherwise only branches whose auto_status is "1"
                    // are synced.
                    if ((auto_status != null && auto_status.ToString() == "1") || isall)
                    {
                        object sync_res = SycnItem(downBranchS["branch_no"].ToString().Trim(), downBranchS["branch_mch_id"].ToString().Trim(), downBranchS["branch_shop_id"].ToString().Trim(), page, 0);//同步商品

                        // SycnItem returns an anonymous object, so success and detail are read by
                        // reflection. Renaming those properties there breaks this line at run
                        // time.
                        if (!(bool)sync_res.GetType().GetProperty("success").GetValue(sync_res, null))
                        {
                            throw new Exception(Convert.ToString(sync_res.GetType().GetProperty("detail").GetValue(sync_res, null)));
                        }

                        // Records when this branch last completed an item sync.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("Update [REST].[dbo].[BRANCH] Set jd_item_time=@jd_item_time Where Branch_No=@Branch_No",
                            new IDbDataParameter[]
                            {
                                new SqlParameter("@jd_item_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                new SqlParameter("@Branch_No", downBranchS["branch_no"].ToString().Trim())
                            });
                    }
                }

                // Start searches for this detail text with Contains to decide whether to record
                // the day as done, so it must stay as is.
                return Global.JsonTools.JavaObjectToJson(new { success = true, detail = "库存同步成功" });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("TigerJDDJHelperGetItem", ex.ToString());

                // The message is prefixed, and the failure reaches callers as JSON.
                return Global.JsonTools.JavaObjectToJson(new { success = false, detail = "获取菜码异常:" + ex.Message });
            }
        }

        /// <summary>
        /// 获取原子化商品并回写京东商品编号
        /// </summary>
        /// <param name="page">页码</param>
        /// <param name="searchAfterSkuId">搜索上下文</param>
        /// <returns></returns>
        private static object SycnItem(object branch_no, object mch_id, object shop_id, int page, int searchAfterSkuId)
        {
            // Fetches one page of 50 platform items for a shop and writes each item's platform
            // skuId into Jd_Item_Id for the matching menu code of this branch. It then recurses to
            // the next page while pages come back full. Errors are returned, not thrown, as
            // success=false with the message in detail. outskuids holds only the IDs from the page
            // that ended the recursion, since each call starts its own list.
            try
            {
                // The payload carries both a page number and a search-after cursor; the first call
                // passes cursor 0.
                Hashtable ht = GetRequestPars(mch_id, shop_id, Global.JsonTools.JavaObjectToJson(new
                {
                    page_no = page,
                    page_size = 50,
                    searchAfterSkuId = searchAfterSkuId
                }));

                // Turns the signed table into key=value pairs joined by &, in sorted key order.
                // Values are inserted as they are.
                ArrayList akeys = new ArrayList(ht.Keys);
                akeys.Sort();//把请求参数按参数名的字典顺序排序
                string temp_str = "";
                foreach (string s in akeys)
                {
                    if (!string.IsNullOrEmpty(temp_str))
                    {
                        temp_str = temp_str + "&";
                    }

                    temp_str = temp_str + s + "=" + ht[s];//按字符串 key value 连接
                }

                //查询
                string queryResult = Global.HttpHelper.SDYBPostWebRequest(url + "?method=queryItemVenderSkuInfo&" + temp_str, temp_str, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // A failed reply throws here and ends this call as success=false.
                Dictionary<string, object> c_res = GetResponse<Dictionary<string, object>>("商品原子化批量查询", queryResult);

                // venderSkuChainInfo is itself a JSON array string. Each element needs outSkuId
                // and skuId for the update below; a missing skuId throws and fails the page.
                List<Dictionary<string, object>> item_sku_list = Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(c_res["venderSkuChainInfo"].ToString());

                // Deduplicates within this page so each menu code is updated once; the first skuId
                // seen for a code wins.
                List<string> outSkuIds = new List<string>();//已处理的商品ID

                string upload_sql = "";

                foreach (Dictionary<string, object> re in item_sku_list)
                {
                    if (re.ContainsKey("outSkuId"))
                    {
                        // Entries with a null outSkuId are skipped.
                        if (re["outSkuId"] != null && !outSkuIds.Contains(re["outSkuId"].ToString()))
                        {
                            outSkuIds.Add(re["outSkuId"].ToString());

                            // Only rows for this branch are touched; a code with no local row
                            // updates nothing.
                            upload_sql = @"Update [REST].[dbo].[BRANCH_QRCODE_LINK] Set Jd_Item_Id=@Jd_Item_Id
Where Qrcode_No=@Qrcode_No And Branch_No=@Branch_No";

                            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(upload_sql, new SqlParameter[]
                            {
                         new SqlParameter("@Branch_No",branch_no),
                         new SqlParameter("@Qrcode_No",re["outSkuId"].ToString()),
                         new SqlParameter("@Jd_Item_Id",re["skuId"].ToString())
                            });
                        }
                    }
                }

                // Runs after every page. Neither statement filters by branch, so both act on the
                // whole table. The second sets Item_Status to 1 for codes whose Jd_Item_Status is
                // 1. With XACT_ABORT ON, a run-time error ends the batch.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(@"SET XACT_ABORT ON;
update t set t.Item_Status=0
from [REST].[dbo].[BRANCH_QRCODE_LINK] as t
Where Qrcode_No Not In (Select Qrcode_No From [REST].[dbo].[BRANCH_QRCODE_LINK] Where Qrcode_No = t.Qrcode_No)
Update [REST].[dbo].[BRANCH_QRCODE_LINK] Set Item_Status=1 where Qrcode_No in (Select Qrcode_No From [REST].[dbo].[BRANCH_QRCODE_LINK] Where Qrcode_No = [REST].[dbo].[BRANCH_QRCODE_LINK].Qrcode_No AND Jd_Item_Status=1)", new IDbDataParameter[0]);

                // A full page of 50 means more may follow, and 49 or fewer ends the recursion.
                // With exactly 100 items, the third call gets an empty page and stops.
                if (item_sku_list.Count == 50)
                {
                    // The next cursor comes from the outer result. If it is missing, the cursor
                    // falls back to 0 while the page number still advances.
                    int newSearchAfterSkuId = c_res.ContainsKey("newSearchAfterSkuId") && c_res["newSearchAfterSkuId"] != null ? int.Parse(c_res["newSearchAfterSkuId"].ToString()) : 0;

                    // Each page adds a recursion level, and the deepest call's result is passed
                    // straight up to GetItem.
                    return SycnItem(branch_no, mch_id, shop_id, page + 1, newSearchAfterSkuId);
                }

                return new { success = true, outskuids = outSkuIds, detail = "执行成功" };
            }
            catch (Exception ex)
            {
                return new { success = false, outskuids = new List<string>(), detail = ex.Message };
            }
        }

        /// <summary>
        /// 批量推送库存到京东到家平台
        /// </summary>
        /// <param name="branch_no">门店编号，空为全部</param>
        /// <param name="isAll">从头全量推送</param>
        /// <param name="process">成功后5分钟再推送一次</param>
        /// <returns></returns>
        public static object UploadStock(string branch_no, bool isAll = false, bool process = false)
        {
            // For each linked branch, or only the one given, passes its saved Inout_Sheet_No and
            // Saleflow_Com_No cursors to the private overload. The advanced cursors are saved only
            // when that overload returns true. The first failing branch stops the loop, so its
            // cursors and those of later branches stay unchanged, and those sales are sent again
            // next time. The result is a bool normally, but an anonymous failure object when an
            // exception escapes.
            try
            {
                bool success = true;

                IEnumerator branchs = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("Select *,[branch_mch_id],[branch_shop_id] From [REST].[dbo].[BRANCH] Where Branch_No In (Select Branch_No From [REST].[dbo].[Branch_Sale_Link])" + (string.IsNullOrEmpty(branch_no) ? "" : " And Branch_No=@Branch_No"),
                    new IDbDataParameter[] { new SqlParameter("@Branch_No", branch_no ?? "") }).Tables[0].Rows.GetEnumerator();//部门循环

                while (branchs.MoveNext())
                {
                    DataRow downBranchS = (DataRow)branchs.Current;

                    // Both columns must hold integers; an empty value makes int.Parse throw, which
                    // ends the run through the catch below.
                    int inout_sheet_no = int.Parse(downBranchS["Inout_Sheet_No"].ToString());

                    int saleflow_com_no = int.Parse(downBranchS["Saleflow_Com_No"].ToString());

                    //全量推送从头开始
                    if (isAll)
                    {
                        // Zero cursors make the overload select every inout_type 4 row for the
                        // branch, so all sold codes are pushed.
                        inout_sheet_no = 0;

                        saleflow_com_no = 0;
                    }

                    // The cursors are passed by ref; the overload moves them to the branch's
                    // current maxima before it pushes.
                    if (UploadStock(downBranchS["branch_no"].ToString().Trim(), downBranchS["branch_mch_id"].ToString().Trim(), downBranchS["branch_shop_id"].ToString().Trim(), ref inout_sheet_no, ref saleflow_com_no) == false)
                    {
                        success = false;

                        break;
                    }

                    //记录本次同步到的位置
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("Update [REST].[dbo].[BRANCH] Set Inout_Sheet_No=@Inout_Sheet_No,Saleflow_Com_No=@Saleflow_Com_No Where Branch_No=@Branch_No",
                        new IDbDataParameter[]
                        {
                            new SqlParameter("@Branch_No", downBranchS["branch_no"].ToString().Trim()),
                            new SqlParameter("@Inout_Sheet_No", inout_sheet_no),
                            new SqlParameter("@Saleflow_Com_No", saleflow_com_no)
                        });
                }

                // process repeats the whole run once after five minutes, with process off so it
                // does not repeat again, and returns the repeat's result. The calling thread is
                // blocked for those five minutes.
                if (process && success)
                {
                    Thread.Sleep(TimeSpan.FromMinutes(5));

                    return UploadStock(branch_no, isAll, false);
                }

                return success;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("UploadStock", ex.ToString());

                return new { success = false, detail = "上传库存接口异常" };
            }
        }

        /// <summary>
        /// 推送某个门店自上次同步位置以来售出菜码的库存
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="mch_id"></param>
        /// <param name="shop_id"></param>
        /// <param name="inout_sheet_no">上次同步到的单号</param>
        /// <param name="saleflow_com_no">上次同步到的流水号</param>
        /// <returns></returns>
        private static bool UploadStock(object branch_no, object mch_id, object shop_id, ref int inout_sheet_no, ref int saleflow_com_no)
        {
            // Finds the menu codes sold at a branch since the saved cursors, reads their stock in
            // batches of 49, and pushes each batch's stock to the platform, plus on-sale flags
            // when that is enabled. Returns true when there is nothing to push or every batch's
            // stock reply succeeded. Returns false on a failed reply or any exception. The ref
            // cursors move to the current maxima before pushing, but the caller keeps them only on
            // true.
            try
            {
                // Two result sets. Tables[0] holds codes from inout_type 4 rows past either
                // cursor, newest first. Tables[1] holds the branch's maximum of each cursor over
                // all such rows. A row counts as new if either number is larger, e.g. cursors
                // 10/20 pick up a row numbered 8/25.
                DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(@"SELECT QRCODE
FROM [REST].[dbo].[BDSALEFLOW] WITH(NOLOCK)
WHERE inout_type=4
AND ( Inout_Sheet_No > @Inout_Sheet_No OR Saleflow_Com_No > @Saleflow_Com_No )
and branch_no=@Branch_No
ORDER BY Trans_Time DESC, Trans_Seq DESC;
SELECT MAX(Inout_Sheet_No) As Inout_Sheet_No, MAX(Saleflow_Com_No) As Saleflow_Com_No
FROM [REST].[dbo].[BDSALEFLOW] WITH(NOLOCK)
WHERE inout_type=4
and branch_no=@Branch_No", new SqlParameter[] { new SqlParameter("@Saleflow_Com_No", saleflow_com_no), new SqlParameter("@Inout_Sheet_No", inout_sheet_no), new SqlParameter("@Branch_No", branch_no) });

                if (ds.Tables[0].Rows.Count == 0)
                {
                    // No new sales, so the cursors are left as they were.
                    return true;
                }

                // A NULL or empty maximum also returns true without pushing anything.
                if (ds.Tables[1].Rows[0]["Saleflow_Com_No"] == DBNull.Value || ds.Tables[1].Rows[0]["Saleflow_Com_No"].ToString() == "" ||
                            ds.Tables[1].Rows[0]["Inout_Sheet_No"] == DBNull.Value || ds.Tables[1].Rows[0]["Inout_Sheet_No"].ToString() == "")
                {
                    return true;
                }

                saleflow_com_no = int.Parse(ds.Tables[1].Rows[0]["Saleflow_Com_No"].ToString());

                inout_sheet_no = int.Parse(ds.Tables[1].Rows[0]["Inout_Sheet_No"].ToString());

                // Batch size. It is later reused to hold the size of the last batch, which
                // controls the loop below.
                int item_num = 49;

                int start = 0;

                bool result = true;

                // When "1", codes with a BRANCH_SALEPLAN_ACLINK row are included as well;
                // otherwise the SQL filters them out.
                string stock_control = GlobalHelper._Global.GetSysOptionValue("jddj_stock_control", "0");

                // When "1", positive-stock items are also pushed as on sale through
                // UpdateSellStatus.
                string write_stock = GlobalHelper._Global.GetSysOptionValue("jddj_write_stock", "0");

                string batchType = GlobalHelper._Global.GetSysOptionValue("jd_batchType", "2");

                // The loop runs while a batch is full. 100 codes go out as 49, 49 and 2; 98 codes
                // go out as 49, 49, then an empty batch that exits at once.
                do
                {
                    // Pages through Tables[0] by batch index. Codes are trimmed but not
                    // deduplicated.
                    string[] qrcodes = ds.Tables[0].AsEnumerable().Skip(start * item_num).Take(item_num).Select(p => p["QRCODE"].ToString().Trim()).ToArray();

                    start = start + 1;

                    item_num = qrcodes.Count();

                    // continue in a do-while jumps to the while test, which fails for 0, so an
                    // empty batch ends the loop.
                    if (item_num == 0)
                    {
                        continue;
                    }

                    List<SqlParameter> pars = new List<SqlParameter>();

                    pars.Add(new SqlParameter("@Stock_Control", stock_control));

                    pars.Add(new SqlParameter("@Batch_Type", batchType));

                    pars.Add(new SqlParameter("@Branch_No", branch_no));

                    // Each code gets its own parameter name (@Qrcode_0, @Qrcode_1 and so on), so
                    // the IN lists stay parameterized. qrcode_in joins them as
                    // "@Qrcode_0,@Qrcode_1".
                    string[] qrcode_pars = new string[qrcodes.Length];

                    for (int i = 0; i < qrcodes.Length; i++)
                    {
                        qrcode_pars[i] = "@Qrcode_" + i;

                        pars.Add(new SqlParameter(qrcode_pars[i], qrcodes[i]));
                    }

                    string qrcode_in = string.Join(",", qrcode_pars);

                    //按菜码计算销售方案下的库存
                    string sql = @"select 
                        t_stock.Branch_No,
                        t_stock .SkuId as QRCode_No, 
                        t_stock.Stock_Num,
                        t_stock.stock_enable,
                        (case 
                        when t_query_sale.SalePlan_Stock>0 
                        and t_query_sale.IsWeekday=0 
                        and t_query_sale.Plan_Begin_Date<=dbo.GetBussinessDate(getdate(),default) and t_query_sale.Plan_End_Date >=dbo.GetBussinessDate(getdate(),default) 
                        and t_query_sale.Plan_Begin_Time <= cast(getdate() as time) and t_query_sale.Plan_End_Time >= cast(getdate() as time) 
                        and not exists (select 1 from [REST].[dbo].[BRANCH_SALETIME_SALELINK] where spid=t_query_sale.spid and sale_type=1)
                        then t_query_sale.SalePlan_Stock

                        when t_query_sale.SalePlan_Stock>0 
                        and t_query_sale.IsWeekday=1 
                        and t_query_sale.Plan_Begin_Date<=dbo.GetBussinessDate(getdate(),default) 
                        and t_query_sale.Plan_End_Date >=dbo.GetBussinessDate(getdate(),default) 
                        and t_query_sale.Plan_Begin_Time<=cast(getdate() as time) and t_query_sale.Plan_End_Time>=cast(getdate() as time) 
                        and DATEPART(WEEKDAY, getdate())-1 in (SELECT SubString(WEEKDAY,row, 1) as WEEKDAY FROM GetTimeRowTable((SELECT CAST(weekdays AS int) FROM [REST].[dbo].[BRANCH_SALETIME_SALELINK] WHERE sptcid = t_query_sale.sptcid))) 
                        and not exists (select 1 from [REST].[dbo].[BRANCH_SALETIME_SALELINK] where spid=t_query_sale.spid and sale_type=1)
                        then t_query_sale.SalePlan_Stock
                        else null
                        end
			            ) as T_Sale_Stock
                        ,[REST].[dbo].[BRANCH_QRCODE_LINK].Jd_Item_Id
                        ,t_query_sale.IsWeekday As Weekly
                        ,t_query_sale.Plan_Begin_Date As Begin_Date
                        ,t_query_sale.Plan_End_Date As End_Date
                        ,t_query_sale.Plan_Begin_Time As Begin_Time
                        ,t_query_sale.Plan_End_Time As End_Time
                        ,Weekdays
                        ,[REST].[dbo].[BRANCH_QRCODE_LINK].Jd_Item_Status As Status_Item
                        ,t_query_sale.Priority
                        ,t_query_sale.Spid
                        ,t_query_sale.SalePlan_Stock
                        ,t_query_sale.Sptc
                        from[REST].[dbo].[BRANCH_SALELIMITED_STOCK] As t_stock 
                        left join [REST].[dbo].[BRANCH_QRCODE_LINK] on t_stock.SkuId = [REST].[dbo].[BRANCH_QRCODE_LINK].Qrcode_No
                        left join [REST].[dbo].[Branch_Sale_Link] As BSL on BSL.Branch_No = t_stock.Branch_No
                        left join [REST].[dbo].[BRANCH_PROJECT_SALE] As BPS on BSL.Sp_No = BPS.SpNo 
                        left join [REST].[dbo].[BRANCH_PROJECT_DETAIL] as t_detail on BPS.Spid = t_detail.Spid
                        left join [REST].[dbo].[BRANCH_PROJECT_TIMEDETAIL] As BPT on t_detail.Sptc = BPT.Sptc
                        left join [REST].[dbo].[BRANCH_SALEPLAN_QRCODE_LINK] As BSPQ on BSPQ.Spid = t_detail.Spid and [REST].[dbo].[BRANCH_QRCODE_LINK].Qrcode_No = BSPQ.QrcodeSpec
                        left join [REST].[dbo].[BRANCH_SALEPLAN_ACLINK] As BSA on BSA.SpNo=BSL.Sp_No and  BSA.QrcodeSpec=[REST].[dbo].[BRANCH_QRCODE_LINK].Qrcode_No
                        outer apply 
		                (select 
		                    ai.qrcode_no,
		                    ai.SalePlan_Stock,
		                    ai.Plan_Begin_Date,
		                    ai.Plan_End_Date,
		                    ai.Plan_Begin_Time,
		                    ai.Plan_End_Time,
		                    ai.IsWeekday,
		                    ai.Weekdays,
		                    ai.Priority,
		                    ai.spid,
		                    ai.Sptc,
		                    case when ai.qrcodes is null then 0 else 1 end as ExistACLink
                        from (
                        select 0 as 'groupflag', qrcode_no, BT1.SalePlan_Stock, isnull(BPD.Spid,BT1.Spid) as 'Spid', isnull(BPD2.Sptc, BPD.Sptc) as 'Sptc', BPD2.Plan_Begin_Date, BPD2.Plan_End_Date, BPD2.Plan_Begin_Time, BPD2.Plan_End_Time, BPD2.IsWeekday, BPD2.Weekdays as 'Weekdays', BPD2.Priority, BQL2.QrcodeSpec as 'qrcodes'
                        from (
                        select BSM.Moneyblock_No, BSM.Moneyblock_Name, 
                            case 
                                when dbo.GetBussinessDate(getdate(), default) between BSP.Plan_Begin_Day and BSP.Plan_End_Day and 
                                    CAST(getdate() AS TIME) > BSP.Plan_Begin_Time and Cast(getdate() AS TIME) < BSP.Plan_End_Time
                                then BSP.Spid
                                else 0
                            end as 'Spid', 
                            BSP.SalePlan_Type, BSP.SalePlan_No, BSP.SalePlan_Desc, BQR.QRCode_No, BQR.QRCode_Desc, BSP.SalePlan_Priority, BSPD.Balance_Type, BSPD.SalePlan_Stock
                        from [REST].[dbo].BRANCH_SALEPLAN AS BSP
                        left join [REST].[dbo].BRANCH_SALEPLAN_DETAIL as BSPD on BSP.Spid = BSPD.Spid
                        left join [REST].[dbo].BRANCH_MONEY_BLOCK as BSM on BSPD.Moneyblock_No = BSM.Moneyblock_No
                        left join [REST].[dbo].BRANCH_QRCODE as BQR ON BSPD.Qrcode_No = BQR.QRCode_No
                        where BSP.Effective_Status = '1' AND BSM.Moneyblock_State = '1' AND @Branch_No in (select Branch_No from [REST].[dbo].Branch_Sale_Link where Sp_No = BSP.SalePlan_No)
                        and BSM.Moneyblock_AmountTotal > BSM.Moneyblock_AmountUsed + BSM.Moneyblock_AmountFrozen AND BQR.QRCode_No in (" + qrcode_in + @")
                        ) As BT1
                        LEFT JOIN [REST].[dbo].BRANCH_PROJECT_DETAIL as BPD on BT1.Spid = BPD.Spid
                        LEFT JOIN [REST].[dbo].BRANCH_PROJECT_TIMEDETAIL as BPD2 on BPD.Sptc = BPD2.Sptc
                        LEFT JOIN [REST].[dbo].[BRANCH_SALEPLAN_QRCODE_LINK] As BQL2 on BPD.Spid = BQL2.Spid and BT1.QRCode_No = BQL2.QrcodeSpec
                        where BT1.Spid = 0 or BPD.Spid is null or BT1.Spid = BPD.Spid And dbo.GetBussinessDate(getdate(), default) between BPD2.Plan_Begin_Date and BPD2.Plan_End_Date And (cast(getdate() as time) Between BPD2.Plan_Begin_Time And BPD2.Plan_End_Time)
                        union all 
                        select 1 as 'groupflag', ai.qrcode_no, ai.SalePlan_Stock, ai.Spid, ai.Sptc, ai.Plan_Begin_Date, ai.Plan_End_Date, ai.Plan_Begin_Time, ai.Plan_End_Time, ai.IsWeekday, ai.Weekdays, ai.Priority, serecial.QrcodeSpec as 'qrcodes' from (
                        select Res.Spid, Res.par_id, padt.Sptc,padt.Plan_Begin_Date as 'Plan_Begin_Date', padt.Plan_End_Date as 'Plan_End_Date',
                            padt.Plan_Begin_Time as 'Plan_Begin_Time', padt.Plan_End_Time as 'Plan_End_Time',
                            padt.IsWeekday,padt.Weekdays, sel.qrcode_no,sel.spnum*Res.Times as 'SalePlan_Stock', pa.Priority 
                        from (
                        select par.Spid,par.Spid as 'par_id',[1],[2] from (
                        select Spid,QrcodeSpec,num from REST.dbo.BRANCH_SALEPLAN_QRCODE_LINK where Spid in (select Spid from REST.dbo.BRANCH_PROJECT_SALE where SpNo in (  
                        select Sp_No from [REST].[dbo].[Branch_Sale_Link] where Branch_No=@Branch_No
                        )) and QrcodeSpec in (" + qrcode_in + @")
                        )a pivot (max(num) for QrcodeSpec in ([1],[2])
                        ) par group by par.Spid,par.Spid,[1],[2]
                        union all 
                        select par.Spid,par.par_id,[1],[2] from (
                        select pd.Spid, pd.Par_Spid as 'par_id', sel.QrcodeSpec,sel.num from REST.dbo.BRANCH_PROJECT_DETAIL pd join REST.dbo.BRANCH_SALEPLAN_QRCODE_LINK sel on sel.Spid=pd.Spid where pd.Spid in (select Spid from REST.dbo.BRANCH_PROJECT_SALE where SpNo in (  
                        select Sp_No from [REST].[dbo].[Branch_Sale_Link] where Branch_No=@Branch_No
                        )) and sel.QrcodeSpec in (" + qrcode_in + @")
                        )a pivot (max(num) for QrcodeSpec in ([1],[2])
                        ) par
                        ) as Res left join REST.dbo.BRANCH_PROJECT_TIMEDETAIL as padt on padt.Spid = Res.Spid left join REST.dbo.BRANCH_SALEPLAN_QRCODE_LINK as sel on sel.Spid=Res.Spid left join REST.dbo.BRANCH_PROJECT as pa on pa.Spid=Res.par_id
                        where dbo.GetBussinessDate(getdate(), default) between padt.Plan_Begin_Date and padt.Plan_End_Date and (cast(getdate() as time) Between padt.Plan_Begin_Time and padt.Plan_End_Time) and sel.QrcodeSpec in (" + qrcode_in + @")
                        )ai left join REST.dbo.BRANCH_SALEPLAN_QRCODE_LINK as serecial on serecial.Spid = ai.Spid and QrcodeSpec in (" + qrcode_in + @") and serecial.[type]= 2
                        ) as BQL
                        ) as t_query_sale
                        Where [REST].[dbo].[BRANCH_QRCODE_LINK].Jd_Item_Id IS NOT NULL And t_stock.stock_enable=1 And (@Stock_Control = '1' Or Bsa.Branch_No IS NULL) And t_stock.Branch_No = @Branch_No And t_stock .SkuId in (" + qrcode_in + @")";

                    // T_Sale_Stock is the sale-plan stock when the plan's date range, time window
                    // and, for weekly plans, weekday match now and the plan has no sale_type 1
                    // link; otherwise it is NULL. Only rows with a Jd_Item_Id, stock_enable 1 and
                    // this branch come back.
                    DataSet ds2 = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, pars.ToArray());

                    List<object> final_data = new List<object>();

                    List<status_info> status_infos = new List<status_info>();

                    foreach (DataRow dr in ds2.Tables[0].Rows)
                    {
                        // Parsed through double, so a decimal value keeps only its whole part,
                        // e.g. "3.7" becomes 3.
                        int stock = (int)double.Parse(dr["T_Sale_Stock"].ToString());

                        // Negative stock is sent as 0.
                        if (stock < 0)
                        {
                            stock = 0;
                        }

                        //有库存的商品上架
                        if (stock > 0 && !status_infos.Exists(p => p.outSkuId == dr["QRCode_No"].ToString().Trim()))
                        {
                            // One entry per code, even when the query returns several rows for it.
                            status_infos.Add(new status_info { outSkuId = dr["QRCode_No"].ToString().Trim(), doSale = true });
                        }

                        // Upper clamp, applied after the on-sale check, e.g. 150000 becomes 99999.
                        if (stock > 99999)
                        {
                            stock = 99999;
                        }

                        // Every returned row is sent, including zero stock. Zero-stock items are
                        // pushed as 0 but are not marked off sale.
                        final_data.Add(new
                        {
                            outSkuId = dr["QRCode_No"].ToString().Trim(),
                            airstockDisplayStatus = stock
                        });
                    }

                    // Nothing is sent for a batch with no matching rows.
                    if (final_data.Count > 0)
                    {
                        if (status_infos.Count > 0 && write_stock == "1")
                        {
                            // Sale status goes out before the stock update. Its failures are only
                            // logged and do not change result.
                            TigerJDDJHelper.UpdateSellStatus(branch_no, mch_id, shop_id, Global.JsonTools.JavaObjectToJson(status_infos));
                        }

                        // skuStockList is serialized to a string first, so it is nested as a JSON
                        // string inside the payload.
                        Hashtable ht_item = GetRequestPars(mch_id, shop_id, Global.JsonTools.JavaObjectToJson(new
                        {
                            shopId = (string)shop_id,
                            userPin = "system",
                            skuStockList = Global.JsonTools.JavaObjectToJson(final_data)
                        }));

                        // Same sorted key=value&... query string as the other callers build.
                        string temp_item = "";

                        ArrayList item_akeys = new ArrayList(ht_item.Keys);

                        item_akeys.Sort();//把请求参数按参数名的字典顺序排序

                        foreach (string s in item_akeys)
                        {
                            if (string.IsNullOrEmpty(temp_item))
                            {
                                temp_item = s + "=" + ht_item[s];//按字符串 key value 连接
                            }
                            else
                            {
                                temp_item = temp_item + "&" + s + "=" + ht_item[s];//按字符串 key value 连接
                            }
                        }

                        string queryResult2 = Global.HttpHelper.SDYBPostWebRequest(url + "?method=updateBatchItemStock&" + temp_item, temp_item, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                        try
                        {
                            // A successful reply is logged; a failed reply throws and is caught
                            // below.
                            GetResponse<List<Dictionary<string, object>>>("库存原子化批量更新", queryResult2);

                            LogService.Logger.WriteTOBPLog("JDSds", "库存推送CK" + branch_no + "---" + app_key, Global.JsonTools.JavaObjectToJson(final_data));
                        }
                        catch (Exception)
                        {
                            // Marks failure but goes on with later batches. The caller then keeps
                            // the old cursors, so this branch's sales are resent on the next run.
                            result = false;

                            LogService.Logger.WriteTOBPLog("JDSds", "门店" + branch_no + "---" + app_key + "库存推送CK失败", queryResult2 + "---" + Global.JsonTools.JavaObjectToJson(final_data));
                        }

                    }
                }
                while (item_num == 49);

                return result;

            }
            catch (Exception e)
            {
                // Any exception, whether from the database, parsing or authorization, ends with
                // false, so the cursors are not saved.
                LogService.Logger.WriteTOBPLog("JDSds", "UploadStock" + branch_no + "---" + shop_id, e.ToString());

                return false;
            }
        }

        /// <summary>
        /// 推送商品上下架状态
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="mch_id"></param>
        /// <param name="shop_id"></param>
        /// <param name="items"></param>
        private static void UpdateSellStatus(object branch_no, object mch_id, object shop_id, object items)
        {
            // Pushes a JSON list of outSkuId/doSale pairs for a shop. It never throws: a failed
            // reply and any exception are only written to the log, so callers cannot tell whether
            // it worked.
            try
            {
                // items must already be a JSON string, because it is cast to string and embedded
                // as a string field.
                Hashtable ht_item = GetRequestPars(mch_id, shop_id, Global.JsonTools.JavaObjectToJson(new
                {
                    shopId = (string)shop_id,
                    userPin = "system",
                    itemIdStatus = (string)items
                }));

                string temp_item = "";

                ArrayList item_akeys = new ArrayList(ht_item.Keys);
                item_akeys.Sort();//把请求参数按参数名的字典顺序排序

                foreach (string s in item_akeys)
                {
                    if (string.IsNullOrEmpty(temp_item))
                    {
                        temp_item = s + "=" + ht_item[s];//按字符串 key value 连接
                    }
                    else
                    {
                        temp_item = temp_item + "&" + s + "=" + ht_item[s];//按字符串 key value 连接
                    }
                }

                // Same sorted query-string construction as the stock push, with a different method
                // name.
                string queryResult = Global.HttpHelper.SDYBPostWebRequest(url + "?method=updatebatchitemskustatus&" + temp_item, temp_item, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                try
                {
                    // The reply is checked with the same shape as stock updates, where ret must be
                    // true.
                    GetResponse<List<Dictionary<string, object>>>("库存排查批量查询", queryResult);
                    LogService.Logger.WriteTOBPLog("JDSds", "接口推送商品状态成功" + branch_no + "---" + app_key, (string)items);

                }
                catch (Exception)
                {
                    LogService.Logger.WriteTOBPLog("JDSds", "门店" + branch_no + "---" + app_key + "接口推送商品状态失败", queryResult + "---" + items);
                }
            }
            catch (Exception ex)
            {
                LogService.Logger.WriteTOBPLog("JDSds", "接口推送商品状态异常" + shop_id, ex.ToString());
            }
        }

        /// <summary>
        /// 京东到家订单详情
        /// </summary>
        /// <param name="order_id"></param>
        /// <returns></returns>
        public static object GetOrder(string branch_no, string mch_id, string shop_id, string order_id)
        {
            // Fetches one order's detail from the platform and maps its items back to local menu
            // codes with quantity, amount, unit price and discount. The branch check only confirms
            // that a sale link exists; the request itself is signed for the mch_id and shop_id
            // passed in. Errors are returned as success=false with the message.
            try
            {
                // An empty branch_no matches every linked branch.
                System.Data.DataSet shops = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(@"Select * From [REST].[dbo].[Branch] Inner Join [REST].[dbo].[Branch_Sale_Link] On [REST].[dbo].[Branch].Branch_No=[REST].[dbo].[Branch_Sale_Link].Branch_No
 Where ([REST].[dbo].[Branch].branch_no=@Branch_No Or @Branch_No='')", new IDbDataParameter[] { new SqlParameter("@Branch_No", branch_no) });

                if (shops.Tables[0].Rows.Count == 0)
                {
                    return new { success = false, detail = "门店编号:" + branch_no + ",无自动京东(到家)机" };
                }

                Hashtable ht = GetRequestPars(mch_id, shop_id, Global.JsonTools.JavaObjectToJson(new
                {
                    orderId = order_id,
                }));

                ArrayList akeys = new ArrayList(ht.Keys);
                akeys.Sort();//把请求参数按参数名的字典顺序排序
                string temp_str = "";
                foreach (string s in akeys)
                {
                    if (!string.IsNullOrEmpty(temp_str))
                    {
                        temp_str = temp_str + "&";
                    }

                    temp_str = temp_str + s + "=" + ht[s];//按字符串 key value 连接
                }

                string queryResult = Global.HttpHelper.SDYBPostWebRequest(url + "?method=queryOrder&" + temp_str, temp_str, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // The order reply uses the ret/data shape, and data is taken as a raw JSON string
                // for the next parse.
                string detail = GetResponse<string>("库存排查批量查询", queryResult);

                Dictionary<string, object> o_res = Global.JsonTools.JavaJsonToObject<Dictionary<string, object>>(detail);

                // itemInfoList is serialized back to JSON and parsed again into plain
                // dictionaries. Only the first entry is read below.
                List<Dictionary<string, object>> order_list = Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(Global.JsonTools.JavaObjectToJson(o_res["itemInfoList"]));

                List<object> qrcodelist = new List<object>();

                if (order_list.Count > 0)
                {
                    List<Dictionary<string, object>> order_sku_list = Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(Global.JsonTools.JavaObjectToJson(order_list[0]["skuList"]));

                    // Items without a skuId are skipped, and those whose skuId matches no
                    // Jd_Item_Id are logged and skipped, so the returned list can be shorter than
                    // the order.
                    foreach (Dictionary<string, object> re in order_sku_list)
                    {
                        if (re["skuId"] == null)
                        {
                            continue;
                        }

                        // Looks up the menu code that SycnItem wrote for this platform skuId.
                        object qrcode_no = GlobalHelper._Global.GetDBHelper().ExecuteScalar(@"Select Qrcode_No From [REST].[dbo].[BRANCH_QRCODE_LINK] Where Jd_Item_Id=@Jd_Item_Id",
                                            new IDbDataParameter[] { new SqlParameter("@Jd_Item_Id", re["skuId"]) });

                        if (qrcode_no == null || string.IsNullOrEmpty(qrcode_no.ToString()))
                        {
                            LogService.Logger.WriteTOBPLog("JDSds", "京东到家订单商品未匹配", "订单:" + order_id + ",商品:" + re["skuId"] + ",未找到对应菜码");

                            continue;
                        }

                        // Amount is unit price times quantity, e.g. jdPrice 12.5 and skuNum 2 give
                        // 25.0. Quantity stays a string while the prices are decimals. A missing
                        // or non-numeric field throws and fails the whole order.
                        qrcodelist.Add(new
                        {
                            qrcode = qrcode_no.ToString().Trim(),//菜码
                            qrcode_cnt = re["skuNum"].ToString(),//数量
                            qrcode_amt = decimal.Parse(re["jdPrice"].ToString()) * decimal.Parse(re["skuNum"].ToString()),//金额
                            qrcode_per = decimal.Parse(re["jdPrice"].ToString()),//单价
                            qrcode_ba = decimal.Parse(re["elemeRebatePlatCharge"].ToString())//优惠金额
                        });
                    }
                }

                return new
                {
                    success = true,
                    detail = "获取订单详情成功",
                    qrcodelist
                };
            }
            catch (Exception ex)
            {
                return new { success = false, detail = ex.Message };
            }
        }
    }
}
