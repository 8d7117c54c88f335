/*
 * Sends payment and member-balance requests for a trade sheet to external HTTP services and
 * chooses between two backend flows based on the id it is given. Create posts an order and stores
 * the returned transaction id in the static sheets map, keyed by sheet number. Ids from the
 * MicroCreate branch get a leading underscore. Pay, Query and Refund take an explicit pay id, or
 * fall back to that map when it is empty, so the fallback needs Create to have run earlier in the
 * same process. An underscore in the id sends them to the Micro variants. Every outbound request
 * carries an "Ak" header built by sign, and every public method returns a JSON string with a
 * success flag instead of throwing.
 */
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections;
using System.Text;
using Ixdenex.Global;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Models;
using LitJson;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 合作方微信支付处理帮助类
    /// </summary>
    class WSHardHelper
    {
        #region 屬性
        /// <summary>
        /// 合作方分配的应用识别号
        /// </summary>
        static object app_id = "";
        /// <summary>
        /// 合作方分配的应用识别密钥
        /// </summary>
        static object app_sec = "";
        /// <summary>
        /// 交易单号及支付单号
        /// </summary>
        static Dictionary<string, string> sheets;
        #endregion

        #region 构造函数
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static WSHardHelper()
        {
            // The map is written by Create and MicroCreate and read by Pay, Query and Refund. A
            // second Create for the same sheet overwrites the earlier id, and no shown method
            // removes entries, so it lives for the life of the process and is empty again after a
            // restart.
            sheets = new Dictionary<string, string>();

            // Both options are read once, when the class is first touched, with an empty string
            // passed as the fallback. Later changes to the system options are not picked up until
            // the process restarts.
            app_id = GlobalHelper._Global.GetSysOptionValue("compid", "");
            app_sec = GlobalHelper._Global.GetSysOptionValue("apikey", "");
        }
        #endregion

        #region 方法
        /// <summary>
        /// 签名加密字符串
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        static string sign(object body)
        {
            // Builds the value that follows the fixed prefix in the "Ak" header. Each call gets a
            // fresh GUID and timestamp, so the header differs even for the same body. Callers pass
            // a string, such as serialized JSON or a raw user id, because the cast at the MD5 step
            // fails on any other type.
            try
            {
                Hashtable parameters = new Hashtable();
                // A Hashtable is used only as a key bag. Its own order is not relied on, because
                // the keys are copied out and sorted below.
                parameters.Add("app_id", app_id);
                parameters.Add("id", Guid.NewGuid().ToString("N"));
                // The timestamp is the number of whole seconds from the 1970-01-01 epoch,
                // converted to local time, to the local now. The cast to long drops the fraction.
                parameters.Add("ts", (long)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds);
                // Only the MD5 of the UTF-8 body goes into the signed string, so the header length
                // does not grow with the request size.
                parameters.Add("body", MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes((string)body)));
                ArrayList keys = new ArrayList(parameters.Keys);
                // The default comparer sorts the four fixed keys as app_id, body, id, ts. The
                // joined string therefore always has the shape "app_id=X&body=H&id=G&ts=T".
                keys.Sort();
                string str = "";
                foreach (string key in keys)
                {
                    if (key == null || key == "" || key == "sign")
                        continue;
                    // An ampersand is added only between pairs, so the string neither starts nor
                    // ends with a separator.
                    if (!string.IsNullOrEmpty(str))
                        str += "&";
                    str += key + "=" + parameters[key];
                }
                // The digest is taken over the joined pairs with the secret appended directly,
                // with no separator. It is then attached as a final bare segment with no key. For
                // example, "app_id=A&body=H&id=G&ts=T" becomes that same text plus "&" plus MD5 of
                // "app_id=A&body=H&id=G&ts=TSECRET".
                return str + "&" + MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(str + app_sec));
            }
            catch (Exception ex)
            {
                // The exception is passed up to the calling method, which catches it and turns it
                // into a JSON failure reply.
                throw ex;
            }
        }

        /// <summary>
        /// 用户会员信息
        /// </summary>
        /// <param name="userid">微信用户openid</param>
        /// <returns></returns>
        public static string GetVipInfo(object userid)
        {
            // rv keeps the last raw HTTP response so that the failure reply can show whichever
            // call went wrong.
            string rv = null;
            Dictionary<string, object> m = null;
            String result = null;
            Dictionary<string, object> h = null;
            Dictionary<string, decimal> user = null;
            try
            {
                // A 19-character id is answered locally with a fixed balance of "0.0" and no
                // network call. Create uses the same length test to choose the MicroCreate flow.
                if (userid.ToString().Length == 19)
                {
                    h = new Dictionary<string, object>();
                    h.Add("success", true);
                    h.Add("data", "0.0");
                    h.Add("message", "ok");
                    h.Add("user", userid);
                    h.Add("code", "OK");
                    h.Add("status", "OK");
                    result = JsonTools.JavaObjectToJson(h);
                }
                else
                {
                    // The first GET resolves the login name to an internal user id. Its signature
                    // covers the raw id string, not a JSON body.
                    String url = @"http://backoffice.example:8011/hp/query?login_name=" + userid;
                    Dictionary<String, String> h1 = new Dictionary<string, string>();
                    h1.Add("Ak", "YOUR_AK_PREFIX" + sign(userid));
                    rv = HttpHelper.GetHttp(url, h1, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                    m = JsonTools.JavaJsonToObject<Dictionary<string, object>>(rv);
                    // success is compared as lower-cased text, so both a JSON boolean true and the
                    // string "true" pass.
                    if (m.ContainsKey("success") && m["success"].ToString().ToLower() == "true" && m.ContainsKey("description") && m["description"] != null)
                    {
                        // The nested description object is serialized and parsed again to get a
                        // plain dictionary. h becomes the reply itself, so every field the lookup
                        // returned is passed through to the caller.
                        h = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(m["description"]));
                        if (h.ContainsKey("user") && h["user"] != null)
                        {
                            // The second GET uses the user id found by the first call to fetch
                            // that user's balance record.
                            url = "http://members.example:8001/api/user/hp/get?user_id=" + h["user"].ToString();
                            Dictionary<String, String> header = new Dictionary<string, string>();
                            header.Add("Ak", "YOUR_AK_PREFIX" + sign(h["user"].ToString()));
                            rv = HttpHelper.GetHttp(url, header, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                            m = JsonTools.JavaJsonToObject<Dictionary<string, object>>(rv);
                            if (m.ContainsKey("success") && m["success"].ToString().ToLower() == "true" && m.ContainsKey("description") && m["description"] != null)
                            {
                                // The description of this response is decoded with decimal values.
                                // A field that cannot be read as a decimal ends in the catch
                                // block.
                                user = JsonTools.JavaJsonToObject<Dictionary<string, decimal>>(JsonTools.JavaObjectToJson(m["description"]));
                                if (user.ContainsKey("data"))
                                {
                                    // Dictionary.Add throws on a duplicate key. If the first
                                    // lookup's description already held "data", "success" or
                                    // "message", the catch block produces the failure reply.
                                    h.Add("data", user["data"]);
                                    h.Add("success", true);
                                    h.Add("message", "ok");
                                    result = JsonTools.JavaObjectToJson(h);
                                }
                            }
                        }
                    }
                    // result stays null whenever a success check or key check above fails. The
                    // reply then carries the latest raw response text.
                    if (result == null)
                        result = JsonTools.JavaObjectToJson(new { success = false, description = "余额查询失败:" + rv });
                }
            }
            catch (Exception ex)
            {
                // Failures are written to the database error log with full details, while the
                // caller only gets the exception message.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "官方:" + ex.ToString());
                result = JsonTools.JavaObjectToJson(new { success = false, description = "官方:" + ex.Message });
            }
            return result;
        }

        /// <summary>
        /// 根据前端请求的信息获取微信下单信息
        /// </summary>
        /// <param name="sheet_no">交易单号</param>
        /// <param name="open_id">用户微信openid</param>
        /// <param name="amount">交易金额</param>
        /// <returns></returns>
        public static string Create(object sheet_no, object open_id, decimal amount)
        {
            try
            {
                string res;
                string captcha;
                // A 19-character open id is handed to the MicroCreate flow, whose ids are marked
                // with an underscore. All other ids go through the create-then-confirm flow below.
                if (((string)open_id).Length == 19)
                    return MicroCreate(sheet_no, open_id, amount);

                // The mall subject, detail and goods tag are fixed. Only the open id, sheet number
                // and amount come from the caller.
                var body = new { id = (string)open_id, sheet_no = (string)sheet_no, amount = amount, subject = "商城购物", detail = "商城订单", attach = "", goods_tag = "mall" };
                DateTime start = DateTime.Now;
                String url = "http://gateway.example:7700/pay/hp/create";
                Dictionary<String, String> header = new Dictionary<string, string>();
                // The body is serialized once for the signature and again for the POST. The header
                // matches the payload only as long as both serializations produce the same text.
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                res = HttpHelper.PostWebRequest(url, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                // The log records the start and end time to the millisecond, the request and the
                // raw reply, whether or not the call succeeded.
                Logger.WritePayLog("创建订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", res);

                var data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                // Without a true success flag, the raw reply is returned as the description and
                // nothing is stored in sheets.
                if (!data.ContainsKey("success") || data["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, description = res });
                data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(data["description"]));
                // A missing confirm flag counts as false. A value that is neither "true" nor
                // "false" makes bool.Parse throw, which ends in the catch block.
                bool confirm = data.ContainsKey("confirm") ? bool.Parse(data["confirm"].ToString()) : false;
                captcha = data["transaction_id"].ToString();
                // The id is stored before the confirm step, so Pay, Query and Refund can find it
                // even if confirmation fails later.
                sheets[(string)sheet_no] = captcha;
                // When no confirmation is asked for, the order is finished here and the caller
                // gets the id as captcha with confirm false.
                if (!confirm)
                    return JsonTools.JavaObjectToJson(new { success = true, description = "下单成功", captcha = captcha, confirm = confirm });

                /// 确认外部订单
                start = DateTime.Now;
                // The confirm call sends the transaction id from the create reply as out_trade_no.
                // It is signed the same way as the create call.
                url = "http://gateway.example:7700/pay/hp/confirm";
                var confirmBody = new { out_trade_no = captcha };
                header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(confirmBody)));
                res = HttpHelper.PostWebRequest(url, JsonTools.JavaObjectToJson(confirmBody), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("确认订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + captcha + "&WSpay=", res);

                data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                if (!data.ContainsKey("success") || data["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, description = "外部参数错误:" + data["message"], captcha = captcha, confirm = confirm });
                return JsonTools.JavaObjectToJson(new { success = true, description = "下单成功", captcha = captcha, confirm = confirm });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "合作方失败:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, description = "合作方失败:" + ex.Message });
            }
        }

        /// <summary>
        /// 根据前端请求的信息获取微信下单信息
        /// </summary>
        /// <param name="sheet_no">交易单号</param>
        /// <param name="open_id">用户微信openid</param>
        /// <param name="amount">交易金额</param>
        /// <returns></returns>
        private static string MicroCreate(object sheet_no, object open_id, decimal amount)
        {
            try
            {
                // This flow sends the open id under the key app_id, where Create sends it under
                // id.
                var body = new { app_id = (string)open_id, sheet_no = (string)sheet_no, amount = amount, subject = "商城购物", detail = "商城订单", attach = "", goods_tag = "mall" };
                DateTime start = DateTime.Now;
                /// 从业务中台获取微信支付下单信息
                String createWSPayUrl = "http://members.example:8889/pay/hp/create";
                Dictionary<String, String> header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                // Only one POST is made here. Unlike Create, there is no confirm step.
                String wspay = HttpHelper.PostWebRequest(createWSPayUrl, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("创建微信订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", wspay);
                /// 给微信下单后的结果转换格式
                var data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(wspay);
                if (!data.ContainsKey("success") || data["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, description = wspay });
                data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(data["description"]));
                // The underscore prefix marks the id as coming from this flow. For example, a
                // returned "T100" is stored and returned as "_T100". Pay, Query and Refund check
                // for the underscore to route back to the Micro methods.
                String captcha = "_" + data["transaction_id"].ToString();
                sheets[(string)sheet_no] = captcha;
                // confirm is always false in this flow, so callers never expect a second step.
                return JsonTools.JavaObjectToJson(new { success = true, description = "下单成功", captcha = captcha, confirm = false });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "微信支付内部连接异常:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, description = "微信支付内部连接异常:" + ex.Message });
            }
        }

        /// <summary>
        /// 根据前端请求的信息支付微信账户
        /// </summary>
        /// <param name="sheet_no">交易单号</param>
        /// <param name="pay_id">微信支付订单号</param>
        /// <returns>微信账户支付结果</returns>
        public static string Pay(object sheet_no, object pay_id, object code)
        {
            try
            {
                string res;
                // An empty pay id means the caller relies on the id Create stored for this sheet
                // number.
                if (string.IsNullOrEmpty((string)pay_id))
                {
                    // A sheet that was never created in this process, or was created before a
                    // restart, gives the parameter-error reply without any network call.
                    if (!sheets.ContainsKey((string)sheet_no))
                        return JsonTools.JavaObjectToJson(new { success = false, description = "传入参数错误!" });
                    pay_id = sheets[(string)sheet_no];
                }
                // Any underscore anywhere in the id routes it to MicroPay, not only a leading one.
                if (((string)pay_id).Contains("_"))
                    return MicroPay(sheet_no, pay_id);

                /// 调用业务中台发起支付请求
                var body = new { transaction_id = (string)pay_id, third_transaction_id = (string)code, amount = 0 };
                DateTime start = DateTime.Now;
                String payUrl = "http://gateway.example:7700/pay/hp/ready";
                Dictionary<String, String> header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                res = HttpHelper.PostWebRequest(payUrl, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("支付转账 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", res);

                Dictionary<String, Object> keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                if (!keys.ContainsKey("success") || keys["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, description = res });
                // On success the resolved pay id is echoed back, so a caller that passed an empty
                // id still learns which transaction was paid.
                return JsonTools.JavaObjectToJson(new { success = true, description = "支付成功", transaction_id = (string)pay_id });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "支付转账:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, description = "支付转账:" + ex.Message });
            }
        }



        /// <summary>
        /// 根据前端请求的信息支付合作方账户
        /// </summary>
        /// <param name="sheet_no">交易单号</param>
        /// <param name="pay_id">微信支付订单号</param>
        /// <returns>微信账户支付结果</returns>
        public static string MicroPay(object sheet_no, object pay_id)
        {
            try
            {
                // No request is made. Success is reported at once with the given id, and the only
                // thing that can fail is the cast of pay_id to string.
                return JsonTools.JavaObjectToJson(new { success = true, description = "微信支付成功", transaction_id = (string)pay_id });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "支付转账:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, description = "支付转账:" + ex.Message });
            }
        }



        /// <summary>
        /// 根据前端请求的信息查询合作方账户支付结果
        /// </summary>
        /// <param name="sheet_no"></param>
        /// <param name="pay_id"></param>
        /// <returns></returns>
        public static string Query(object sheet_no, object pay_id)
        {
            try
            {
                string res;
                // The id is resolved from sheets exactly as in Pay, so a query for an unknown
                // sheet fails the same way.
                if (string.IsNullOrEmpty((string)pay_id))
                {
                    if (!sheets.ContainsKey((string)sheet_no))
                        return JsonTools.JavaObjectToJson(new { success = false, description = "传入参数错误!" });
                    pay_id = sheets[(string)sheet_no];
                }
                if (((string)pay_id).Contains("_"))
                    return MicroQuery(sheet_no, pay_id);

                /// 从业务中台获取是否支付成功信息
                var body = new { out_trade_no = (string)pay_id };
                DateTime start = DateTime.Now;
                String queryUrl = "http://pay.example:8889//pay/wx/js-query";
                Dictionary<String, String> header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                res = HttpHelper.PostWebRequest(queryUrl, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("查询订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", res);

                Dictionary<String, Object> keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                // Query replies use ret_code and data instead of description. A failed call is
                // marked with ret_code "FAIL" and carries the raw reply as data.
                if (!keys.ContainsKey("success") || keys["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, data = res, ret_code = "FAIL" });
                keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(keys["description"]));
                // error_code and message are taken from the nested description. If either is
                // missing, a KeyNotFoundException sends control to the catch block, which also
                // returns ret_code "FAIL".
                return JsonTools.JavaObjectToJson(new { success = true, ret_code = keys["error_code"].ToString(), data = keys["message"].ToString() });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "合作方失败:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, data = "合作方失败:" + ex.Message, ret_code = "FAIL" });
            }
        }

        /// <summary>
        /// 根据前端请求的信息查询合作方账户支付结果
        /// </summary>
        /// <param name="sheet_no"></param>
        /// <param name="pay_id"></param>
        /// <returns></returns>
        private static string MicroQuery(object sheet_no, object pay_id)
        {
            try
            {
                // Replace removes every underscore, not only the leading marker. For example,
                // "_T1_2" is sent as "T12".
                var body = new { out_trade_no = ((string)pay_id).Replace("_", "") };
                DateTime start = DateTime.Now;
                /// 从业务中台获取是否支付成功信息
                String queryUrl = "http://pay.example:8889/appdown/pay/wx/js-query";
                Dictionary<String, String> header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                String res = HttpHelper.PostWebRequest(queryUrl, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("查询微信订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", res);
                Dictionary<String, Object> keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                if (!keys.ContainsKey("success") || keys["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, data = res, ret_code = "FAIL" });
                keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(keys["description"]));
                // This reply has the same shape as in Query, so callers read both flows the same
                // way.
                return JsonTools.JavaObjectToJson(new { success = true, ret_code = keys["error_code"].ToString(), data = keys["message"].ToString() });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "合作方失败:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, data = "合作方失败:" + ex.Message, ret_code = "FAIL" });
            }
        }


        /// <summary>
        /// 根据前端请求的信息退款合作方账户
        /// </summary>
        /// <param name="sheet_no"></param>
        /// <param name="pay_id"></param>
        /// <param name="refund_sheet_no"></param>
        /// <returns></returns>
        public static string Refund(object sheet_no, object pay_id, object refund_sheet_no)
        {
            try
            {
                string res;

                // An empty pay id is resolved from sheets, and an unknown sheet gives the
                // parameter-error reply before any request is sent.
                if (string.IsNullOrEmpty((string)pay_id))
                {
                    if (!sheets.ContainsKey((string)sheet_no))
                        return JsonTools.JavaObjectToJson(new { success = false, description = "传入参数错误!" });
                    pay_id = sheets[(string)sheet_no];
                }
                if (((string)pay_id).Contains("_"))
                    return MicroRefund(sheet_no, pay_id, refund_sheet_no);

                /// 调用业务中台发起退款请求
                var body = new { out_trade_no = (string)pay_id, out_refund_no = (string)refund_sheet_no };
                DateTime start = DateTime.Now;
                String queryUrl = "http://pay.example:8889/appdown/pay/wx/refund";
                Dictionary<String, String> header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                res = HttpHelper.PostWebRequest(queryUrl, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("退款订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", res);

                Dictionary<String, Object> keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                if (!keys.ContainsKey("success") || keys["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, description = res });
                // Success depends only on the reply's success flag. No other field of the refund
                // reply is read.
                return JsonTools.JavaObjectToJson(new { success = true, description = "退款成功" });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "支付退款:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, description = "支付退款:" + ex.Message });
            }
        }

        /// <summary>
        /// 根据前端请求的信息退款合作方账户
        /// </summary>
        /// <param name="sheet_no"></param>
        /// <param name="pay_id"></param>
        /// <param name="refund_sheet_no"></param>
        /// <returns></returns>
        private static string MicroRefund(object sheet_no, object pay_id, object refund_sheet_no)
        {
            try
            {
                // As in MicroQuery, every underscore is stripped to recover the id the service
                // issued before it is sent as out_trade_no.
                var body = new { out_trade_no = ((string)pay_id).Replace("_", ""), out_refund_no = (string)refund_sheet_no };
                DateTime start = DateTime.Now;
                /// 调用业务中台发起微信退款请求
                String queryUrl = "http://members.example:8889/appdown/pay/wx/refund";
                Dictionary<String, String> header = new Dictionary<string, string>();
                header.Add("Ak", "YOUR_AK_PREFIX" + sign(JsonTools.JavaObjectToJson(body)));
                String res = HttpHelper.PostWebRequest(queryUrl, JsonTools.JavaObjectToJson(body), header, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                Logger.WritePayLog("退款微信订单 time:" + start.ToString("yyyy-MM-dd HH:mm:ss fff") + "~" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "&out_trade_no=" + sheet_no + "&request=" + JsonTools.JavaObjectToJson(body) + "&WSpay=", res);
                Dictionary<String, Object> keys = JsonTools.JavaJsonToObject<Dictionary<string, object>>(res);
                if (!keys.ContainsKey("success") || keys["success"].ToString().ToLower() != "true")
                    return JsonTools.JavaObjectToJson(new { success = false, description = res });
                // This reply has the same shape as the one from Refund, so callers need not know
                // which flow handled the refund.
                return JsonTools.JavaObjectToJson(new { success = true, description = "退款成功" });
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付", "支付退款:" + ex.ToString());
                return JsonTools.JavaObjectToJson(new { success = false, description = "支付退款:" + ex.Message });
            }
        }

        #endregion
    }
}
