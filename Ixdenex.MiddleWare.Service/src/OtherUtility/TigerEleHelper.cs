/*
 * Talks to a food-delivery platform's supplier API on behalf of shops: it checks each shop's
 * authorization, builds MD5-signed request query strings, unwraps replies and pushes item data
 * read from the database. BuildRequestQueryString calls CheckStatus first and throws when a shop
 * is not authorized, so no request is signed for an unauthorized shop. CheckStatus keeps its
 * results in the static authCache, and WriteErrorLogToDb records keys in the static dbLogKeys;
 * both sets are locked because callers, including the threads Start launches, can run at once.
 * GetItem sends flagged items through SaveGoods and then marks each one as sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.UI;
using Communication.Core;
using Newtonsoft.Json;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Tiger.NewHandler;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 饿了么供应商API对接帮助类
    /// </summary>
    public partial class TigerEleHelper
    {
        /// <summary>
        /// Set once, when the type is first used, so a changed shop address is only read again
        /// after a restart.
        /// </summary>
        private static string url = GlobalHelper.GetUrlByShopNo("TGA0761");

        // 存储已写入数据库的日志key，避免重复写入
        private static readonly HashSet<string> dbLogKeys = new HashSet<string>();

        /// <summary>
        /// Keyed by the shop id string; each entry's CacheTime is set only when the entry is
        /// created.
        /// </summary>
        private static Dictionary<string, BranchAuthResult> authCache = new Dictionary<string, BranchAuthResult>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteErrorLog(object title, object ex)
        {
            // ex.ToString() is called here, so a null ex throws NullReferenceException.
            EleHelper.WriteErrorLog("饿了么-", title, ex.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteLog(object title, object errMsg)
        {
            EleHelper.WriteErrorLog("饿了么-", title, errMsg);
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="title">错误标题</param>
        /// <param name="ex">异常</param>
        /// <param name="onceKey">唯一标识key，确保只写入一次</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteErrorLogToDb(object title, object ex, string onceKey = null)
        {
            // The plain log entry is written on every call; only the second write below is limited
            // by onceKey.
            WriteErrorLog(title, ex);
            bool needWrite = true;
            string suffix = string.Empty;
            if (!string.IsNullOrEmpty(onceKey))
            {
                // The key is checked and added under one lock, so only the first caller writes.
                lock (dbLogKeys)
                {
                    // Add returns false when the key is already present, so a repeated key leaves
                    // needWrite false.
                    needWrite = dbLogKeys.Add(onceKey);
                }
                if (needWrite)
                {
                    suffix = "(仅记录一次)";
                }
            }
            // With a null or empty onceKey, nothing is deduplicated and no suffix is added.
            if (needWrite)
            {
                WriteLog(title + suffix, ex.ToString());
            }
        }

        /// <summary>
        /// 检查授权状态
        /// </summary>
        /// <param name="shop_id">门店ID</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>授权状态</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckStatus(object shop_id, out string errMsg)
        {
            errMsg = null;
            BranchAuthResult authResult = null;
            bool cached;
            lock (authCache)
            {
                // The cast is outside the try, so a shop_id that is not a string throws
                // InvalidCastException to the caller.
                cached = authCache.TryGetValue((string)shop_id, out authResult);
            }
            if (cached)
            {
                // A cached entry that IsTokenValid accepts skips the HTTP check.
                if (IsTokenValid(authResult))
                {
                    return true;
                }
                DateTime now = DateTime.Now;
                var span = now.Subtract(authResult.CacheTime);
                // 10分钟有效
                if (span.TotalMinutes <= 10)
                {
                    errMsg = $"门店ID:{shop_id}未授权";
                    return false;
                }
            }
            try
            {
                // The call blocks the calling thread for the whole round trip; the third argument
                // evaluates to 180000.
                string result = HttpHelper.GetHttp($"http://localhost:2080/OpenEle/ChackStatus?shop_id={shop_id}", false, 30*1000*6);
                if (string.IsNullOrEmpty(result))
                {
                    errMsg = $"门店ID:{shop_id}未授权";
                    return false;
                }
                var response = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);
                if (response == null)
                {
                    errMsg = $"门店ID:{shop_id}的授权信息解析失败";
                    return false;
                }
                object accessToken;
                object refreshToken;
                // Both keys must be present, access_Token trimmed must equal "0", and
                // refresh_Token must hold JSON whose shop_id matches. For example, access_Token
                // "0" with refresh_Token {"shop_id":"S1"} is valid for shop "S1". A null value
                // throws here and falls into the catch.
                bool isValid = response.TryGetValue("access_Token", out accessToken) && response.TryGetValue("refresh_Token", out refreshToken)
                               && accessToken.ToString().Trim() == "0"
                               && JsonTools.GetJsonValue(refreshToken.ToString(), "shop_id") == (string)shop_id;
                // The entry is updated in place and CacheTime is left unchanged, so once ten
                // minutes have passed an unauthorized shop is re-checked on every call.
                if (authResult != null)
                {
                    authResult.SetAccessTokenValid(isValid);
                }
                else
                {
                    var newAuthResult = new BranchAuthResult();
                    newAuthResult.Branch_No = shop_id.ToString(); // 设置分支编号
                    newAuthResult.CacheTime = DateTime.Now; // 设置缓存时间为当前时间
                    newAuthResult.SetAccessTokenValid(isValid);
                    authResult = newAuthResult;
                    var cache = authCache;
                    lock (cache)
                    {
                        authCache[(string)shop_id] = authResult;
                    }
                }
                if (!isValid) errMsg = $"门店ID:{shop_id}未授权";
                return isValid; // 授权状态
            }
            catch (Exception ex)
            {
                WriteErrorLog("检查授权状态失败", ex);
                // After a failure errMsg is empty, so the exception thrown by
                // BuildRequestQueryString has no message; the detail is only in the log.
                errMsg = "";
                return false;
            }
        }

        /// <summary>
        /// 设置定时同步商品价格、库存
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start()
        {
            try
            {
                var gg = new EleSyncSetting();
                // Each option defaults to "0", so a sync flag is on only when its option is set to
                // "1".
                gg.ele_sync_price = GlobalHelper._Global.GetSysOptionValue("ele_sync_price", "0") == "1";
                gg.ele_sync_time = GlobalHelper._Global.GetSysOptionValue("ele_sync_time", "0");
                gg.ele_sync_stock = GlobalHelper._Global.GetSysOptionValue("ele_sync_stock", "0") == "1";
                bool ele_sync_soldes = GlobalHelper._Global.GetSysOptionValue("ele_sync_soldes", "1") == "1";
                // The three threads run on their own, and Start returns without waiting for them.
                // Calling Start again starts another set.
                new Thread(gg.SyncPrice).Start();
                new Thread(AutoCheckOrderStatus).Start();
                new Thread(gg.SyncStock).Start();
            }
            catch (Exception ex)
            {
                // This only catches failures while reading options or starting threads; exceptions
                // inside the threads are not caught here.
                WriteLog("Start-饿了么自动检查订单状态线程启动失败", ex.ToString());
            }
        }

        /// <summary>
        /// 构建接口请求参数
        /// </summary>
        /// <param name="shop_id">门店ID</param>
        /// <param name="appid">应用ID</param>
        /// <param name="secret">应用秘钥</param>
        /// <param name="body">业务参数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string BuildRequestQueryString(object shop_id, object appid, object secret, object action, object body)
        {
            string errMsg;
            if (!CheckStatus(shop_id, out errMsg))
            {
                throw new Exception(errMsg);
            }
            Hashtable hashtable = new Hashtable();
            hashtable.Add("app_id", appid);
            // Seconds since 1970-01-01, taken as the local clock minus the epoch converted to
            // local time, truncated to a whole number.
            hashtable.Add("timestamp", (long)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds);
            hashtable.Add("sign_method", "md5");
            hashtable.Add("nonce", "");
            hashtable.Add("request_id", Guid.NewGuid().ToString().ToUpper());
            hashtable.Add("action", action);
            hashtable.Add("body", body);
            // The secret is added as "sign" so it is part of the hashed text; it is cut out of the
            // returned string below.
            hashtable.Add("sign", secret);
            ArrayList keys = new ArrayList(hashtable.Keys);
            // With the default comparer, the order is action, app_id, body, nonce, request_id,
            // sign, sign_method, timestamp, giving
            // action=…&app_id=…&…&sign=SECRET&sign_method=md5&timestamp=….
            keys.Sort();
            string query = "";
            foreach (string key in keys)
            {
                // A key named "key" is kept out of the hashed text; the hash itself is appended
                // under that name.
                if (string.IsNullOrEmpty(key) || key == "key")
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(query))
                {
                    query += "&";
                }
                // Values are joined as their ToString text, with no encoding.
                query = query + key + "=" + hashtable[key];
            }
            // The MD5 of the UTF-8 bytes of the joined string, in upper case, is appended as key.
            query = query + "&key=" + MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(query)).ToUpper();
            // "sign" is never the first key after sorting, so it is always preceded by "&" and
            // this removes the secret from the string that is sent.
            return query.Replace("&sign=" + secret, "");
        }

        /// <summary>
        /// 根据应答响应返回数据
        /// </summary>
        /// <param name="resultStr">应答响应</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetResponse(object resultStr)
        {
            // A null resultStr makes DeserializeObject throw ArgumentNullException.
            EleResult eleResult = Newtonsoft.Json.JsonConvert.DeserializeObject<EleResult>((string)resultStr);
            if (eleResult.body == null)
            {
                throw new Exception((string)resultStr);
            }
            // Any code other than the string "ok" throws with the serialized body, so the caller
            // sees the platform's error fields.
            if (!eleResult.body.ContainsKey("code") || eleResult.body["code"] == null || eleResult.body["code"].ToString() != "ok")
            {
                throw new Exception(JsonConvert.SerializeObject(eleResult.body));
            }
            if (eleResult.body.ContainsKey("message") && eleResult.body["message"] != null)
            {
                // The message text is returned when present; otherwise the result is "ok".
                return eleResult.body["message"].ToString();
            }
            return "ok";
        }

        /// <summary>
        /// 【查询】查询所有商品
        /// </summary>
        /// <param name="branch_no">门店编号</param>
        /// <param name="isall">扫描未上架的商品</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetItem(string branch_no, bool isall = false)
        {
            object value = null;
            try
            {
                // A SERIAL_NO value that is not an integer throws before any item is processed,
                // and GetItem then reports failure.
                int ser_id = Convert.ToInt32(GlobalHelper._Global.GetSysOptionValue("SERIAL_NO", "0"));
                // The branch filter is added only when branch_no is given; the join skips items
                // that have no ITEM_ASSIST row.
                string sql = "SELECT t.ITEM_NO,t.ITEM_CNAME,t.ITEM_UPRICE,t.STOCK_QTY FROM ITEM t  join ITEM_ASSIST m on t.ITEM_NO=m.ITEM_NO   WHERE 1=1 " + (string.IsNullOrEmpty(branch_no) ? "" : " AND t.BRANCH_NO=@BranchNo");
                IEnumerable<DataRow> rows = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, new IDbDataParameter[] { new SqlParameter("@BranchNo", (object)branch_no ?? DBNull.Value) }).Tables[0].AsEnumerable();
                foreach (DataRow row in rows)
                {
                    // WEB_FLAG is read again for each row, by item number alone, which costs one
                    // extra query per item.
                    value = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT WEB_FLAG FROM ITEM WHERE ITEM_NO = @ItemNo",
                        new IDbDataParameter[] { new SqlParameter("@ItemNo", row["ITEM_NO"].ToString().Trim()) });
                    // 检查是否需要处理该商品
                    if ((value != null && value.ToString() == "0") || isall)
                    {
                        string item_no = row[("ITEM_NO")].ToString().Trim();
                        SaveGoods(item_no, row["ITEM_CNAME"].ToString().Trim(), row["ITEM_UPRICE"].ToString().Trim(), row["STOCK_QTY"].ToString().Trim(), ser_id);
                        // Runs only after SaveGoods returns. If SaveGoods throws, the loop stops:
                        // items already sent stay at '9' and the rest keep their flags.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE ITEM SET WEB_FLAG='9' WHERE ITEM_NO = @ItemNo",
                            new SqlParameter[]
                            {
                                new SqlParameter("@UpdateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                new SqlParameter("@ItemNo", item_no)
                            });
                    }
                }
                // Errors come back inside the serialized result instead of being thrown.
                return JsonConvert.SerializeObject(new ResultInfo<bool, string>(true, "查询成功"));
            }
            catch (Exception ex)
            {
                // A null onceKey means every failure is logged.
                WriteErrorLogToDb(string.Format("{0}-查询全部商品信息失败", "GetItem"), ex, null);
                return JsonConvert.SerializeObject(new ResultInfo<bool, string>(false, "查询失败:" + ex.Message));
            }
        }
    }
}
