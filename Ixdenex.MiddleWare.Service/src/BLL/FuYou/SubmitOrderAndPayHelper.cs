/*
 * Sends scan payments, page payments, order queries and refunds to a payment gateway as signed XML
 * over HTTP, and maps each reply code to a numeric State on the result. Every request follows the
 * same path: fill a key/value dictionary, join its sorted pairs into the string that Sign.sign
 * signs, build XML from the same pairs plus an hmac element, URL-encode the XML twice into a
 * "message" form field, and POST it to Config.NetWork plus the per-operation path from Config.
 * Each reply is URL-decoded and parsed with JsonTools.FromXml, and its ap_inner_resp code selects
 * both the State and, through GetErrorDescribe, the Desc text. Every request reports its outcome
 * to Config.DoMainTest, which may swap the main and backup hosts, so later calls can go to a
 * different host.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Tiger.NewHandler;

namespace Ixdenex.MiddleWare.Service.BLL.FuYou
{
    /// <summary>
    /// Holds no state of its own; the host, charset, merchant number and URL paths are read from
    /// Config's static fields when each request is built.
    /// </summary>
    public class SubmitOrderAndPayHelper
    {

        /// <summary>
        /// 获取支付类型
        /// </summary>
        /// <param name="userBarcode"></param>
        /// <returns></returns>
        private static string GetPayType(object userBarcode)
        {
            // Takes the first two characters of the barcode's text; a null barcode or one shorter
            // than two characters throws here, which inside Pay is caught and counted as a failed
            // request.
            string temp = userBarcode.ToString().Substring(0, 2);
            switch (temp)
            {
                // Prefixes 10 through 15 select "WECHAT", so a barcode such as "134..." yields
                // "WECHAT".
                case "10":
                case "11":
                case "12":
                case "13":
                case "14":
                case "15":
                    return "WECHAT";
                // Prefixes 25 through 30 select "ALIPAY"; for example "28..." yields "ALIPAY".
                case "25":
                case "26":
                case "27":
                case "28":
                case "29":
                case "30":
                    return "ALIPAY";
                // Any other prefix, such as "62", yields "none", which is still sent as order_type
                // and leaves the trade number without a prefix.
                default:
                    return "none";
            }
        }
        /// <summary>
        /// 获取优富支付错误描述
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string GetErrorDescribe(object code)
        {
            // The "as string" cast gives null for a non-string argument, which falls to the
            // default text; the callers here pass the result of ToString, so the code text is
            // matched directly.
            switch (code as string)
            {
                case "000000":
                    return "交易成功";
                case "000001":
                    return "系统异常";
                case "000002":
                    return "请求包解析错误";
                case "000003":
                    return "校验请求包签名错误";
                case "000005":
                case "100202":
                    return "无此交易权限";
                case "000006":
                    return "钱包支付ID号不能为空";
                case "000007":
                    return "交易数据验证不通过";
                case "000008":
                    return "交易金额错误";
                case "000010":
                    return "交易等待确认，不允许重复订单";
                case "000079":
                    return "异步通知KEY不匹配";
                case "100007":
                    return "客户端IP不能为空";
                case "100008":
                    return "渠道商户代码不能为空";
                case "100013":
                    return "支付渠道通道错误";
                case "100020":
                    return "支付结果通知地址错误";
                case "100200":
                    return "渠道商户号格式错误";
                case "200003":
                    return "账户冻结";
                case "200004":
                    return "密码错误（校验失败）";
                case "200101":
                    return "请求包无数据";
                case "200211":
                    return "交易已取消";
                case "200212":
                    return "交易失败，请确认是否已受理……";
                case "200214":
                    return "重复交易";
                case "200220":
                    return "客户端ip格式错误";
                case "200228":
                    return "交易冲正失败，请发起交易查询";
                case "200231":
                    return "重复退款";
                case "200233":
                    return "原交易已冲正，不允许继续退款";
                case "200500":
                    return "交易超时";
                case "200501":
                    return "交易失败";
                case "200504":
                    return "交易处理中，请稍后查询";
                case "200513":
                    return "交易没查询到，请确认是否已受理……";
                case "200514":
                    return "交易被风控拦截";
                case "200534":
                    return "订单号重复";
                case "200537":
                    return "签约等待确认，请读取实时扫描接口";
                case "200543":
                    return "押金金额格式错误";
                case "200548":
                    return "退款金额不能大于原交易金额";
                case "200553":
                    return "身份证号不能为空";
                case "200563":
                    return "持卡人姓名验证不通过";
                case "200565":
                    return "身份证号验证不通过";
                case "200569":
                    return "设备号错误";
                case "200571":
                    return "该商户未开通该银行";
                case "200900":
                    return "无此交易类型";
                // Codes missing from the table, including an empty one, get this fixed text rather
                // than an error.
                default:
                    return "优富支付没有返回描述";
            }
        }

        /// <summary>
        /// Returns State -1 when the authorisation has expired, the gateway sends nothing, the
        /// reply has no ap_inner_resp, or any step throws; otherwise the State comes from the reply
        /// code. cashierNo, branchNo, terminalID and itemString are not put into the request.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82OrderResult Pay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo,
           string terminalID, string itemString)
        {
            DateTime dtDateTime = DateTime.Now;
            dtDateTime.ToString("yyyyMMddHHmmss");
            try
            {

                // The expiry check runs only when GlobalHandler.Func_date holds a "TimeStamp" or a
                // "date_expire" key; without either, payment goes ahead.
                if (GlobalHandler.Func_date.ContainsKey("TimeStamp") || GlobalHandler.Func_date.ContainsKey("date_expire"))
                {
                    // If both keys exist, the first matching entry in the dictionary's enumeration
                    // order is used, and only that value is compared.
                    var date = GlobalHandler.Func_date.Where(w => w.Key == "TimeStamp" || w.Key == "date_expire").First();
                    string expire_time = date.Value;
                    // A value that DateTime.Parse cannot read throws and ends in the catch block;
                    // a past value stops the payment before any request is sent.
                    if (DateTime.Now > DateTime.Parse(expire_time))
                    {
                        return new W82OrderResult() { State = -1, Desc = "未付款！授权过期" };
                    }
                }

                // The barcode prefix decides both the order_type sent and the prefix added to the
                // returned trade number.
                string payType = GetPayType(userBarcode);//根据用户条码获取付款方式

                // order_amt is the amount in whole cents, truncated by the int cast: 12.345
                // becomes 1234.5 and then 1234, and 0.999 becomes 99. Fields with empty values are
                // still included, so they take part in the signature and the XML.
                var session = new Dictionary<string, string>()
                {
                    {"version","2.0"},
                    {"ins_cd","08X0006"},
                    {"mchnt_cd",Config.MchID},
                    {"term_id","78886666"},
                    {"random_str",Guid.NewGuid().ToString("N")},
                    {"order_type",payType},
                    {"goods_des",subject},
                    {"goods_detail",""},
                    {"addn_inf",""},
                    {"order_id",sheetNo},
                    {"curr_type","CNY"},
                    {"order_amt",((int)(amount*100)).ToString()},
                    {"term_ip","127.0.0.1"},
                    {"start_time",DateTime.Now.ToString("yyyyMMddHHmmss")},
                    {"goods_tag",""},
                    {"auth_code",userBarcode},//钱包支付ID
                    {"sence","1"},
                };//传给优富系统的参数

                string parameter = string.Empty, temp = string.Empty;
                // Keys are sorted with the default string comparer so the signed string always
                // lists fields in the same order; the XML body is built in that same order.
                foreach (var item in session.Keys.OrderBy(f => f))
                {
                    // The first pair has no leading "&"; for keys a and b this gives "a=1&b=2".
                    if (string.IsNullOrEmpty(parameter))
                        parameter += item + "=" + session[item];
                    else
                        parameter += "&" + item + "=" + session[item];
                    temp = temp + "<" + item + ">" + session[item] + "</" + item + ">";
                }
                // The sorted "key=value" string is replaced by its signature, made with the
                // fuyou_key from the pay configuration; the XML fields themselves are left
                // unsigned text.
                parameter = Sign.sign(parameter, Tiger.NewHandler.GlobalHandler.GetPayConfig().fuyou_key); //签名，生成签名并与签名域拼接

                // The signature travels as an hmac element after all data fields inside the same
                // xml root.
                temp = temp + "<hmac>" + parameter + "</hmac>";

                string strParam = string.Empty;

                // The XML is URL-encoded twice with Config.Charset before being sent as the
                // "message" form field, and the reply is written into strParam. An unknown charset
                // name makes Encoding.GetEncoding throw, which lands in the catch block.
                HttpHelper.PostWebRequest("http://" + Config.NetWork + "/" + Config.PayUrl, "message=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode("<xml>" + temp + "</xml>", System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset), ref strParam, GlobalHelper._Global._MiddleWareArgs.HttpsTls);//发起支付请求

                // Any request that returns without throwing counts as a success for host
                // switching, even when the reply turns out empty or unreadable.
                Config.DoMainTest(true);
                // An empty reply yields State -1 without reading any reply fields.
                if (string.IsNullOrEmpty(strParam))
                {//无返回数据
                    return new W82OrderResult() { State = -1, Desc = "优富主机无返回数据" };
                }
                else
                {
                    // The reply is URL-decoded once with the configured charset before it is
                    // parsed as XML.
                    strParam = System.Web.HttpUtility.UrlDecode(strParam, System.Text.Encoding.GetEncoding(Config.Charset));
                    var reply = JsonTools.FromXml(strParam);
                    // A reply without ap_inner_resp is returned as State -1 with the raw decoded
                    // text appended to Desc.
                    if (reply.ContainsKey("ap_inner_resp"))
                    {
                        // Desc joins the result_code (when present) and a full-width colon, the
                        // text for ap_inner_resp, and any scanpay_info; Code and TradeNO both
                        // start as ps_orderid.
                        var result = new W82OrderResult
                        {
                            TradeNO = reply.ContainsKey("ps_orderid") ? reply["ps_orderid"].ToString() : "",
                            Code = reply.ContainsKey("ps_orderid") ? reply["ps_orderid"].ToString() : "",
                            Desc = (reply.ContainsKey("result_code") ? reply["result_code"].ToString() + "：" : "") + GetErrorDescribe(reply["ap_inner_resp"].ToString()) + (reply.ContainsKey("scanpay_info") ? reply["scanpay_info"].ToString() : ""),
                            BuyerLogonID = reply.ContainsKey("buyer_id") ? reply["buyer_id"].ToString() : ""
                        };

                        // The trade number is prefixed with "wx@" or "alipay@" from the barcode
                        // type; for "none" it stays bare.
                        if (payType == "WECHAT")
                            result.TradeNO = "wx@" + result.TradeNO;
                        else if (payType == "ALIPAY")
                            result.TradeNO = "alipay@" + result.TradeNO;

                        switch (reply["ap_inner_resp"].ToString())
                        {
                            // These three codes give State 2; GetErrorDescribe lists them as
                            // system error, processing (query later) and failure to be confirmed.
                            case "000001":
                            case "200504":
                            case "200212":
                                result.State = 2;
                                break;
                            // Only "000000", described in the table as transaction success, gives
                            // State 4.
                            case "000000":
                                result.State = 4;
                                break;
                            case "200900":
                            case "200211":
                            case "000005":
                            case "100202":
                            // The listed codes and every other code give State -1.
                            default:
                                result.State = -1;
                                break;
                        }
                        return result;
                    }
                    else
                        return new W82OrderResult()
                        {
                            State = -1,
                            Desc = "优富主机返回" + strParam
                        };
                }
            }
            catch (Exception ex)
            {
                // A thrown exception counts as a failed request in Config.DoMainTest, which can
                // swap the hosts once two or more outcomes are gathered.
                Config.DoMainTest(false);
                // The full exception text is written to the error log, while the caller only gets
                // the exception message in Desc.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("优富交易相关问题。", "优富扫码支付异常：" + ex.ToString().Trim());//调用错误日志写入控制器
                return new W82OrderResult() { State = -1, Desc = ex.Message };
            }
        }


        /// <summary>
        /// Builds the request on the same path as Pay but with trade_type JSAPI and no order_type;
        /// it has no authorisation-expiry check, and its trade number gets no prefix.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82OrderResult JsapiPay(string sheetNo, string subject, decimal amount, string cashierNo
           , string branchNo, string terminalID, string itemString)
        {
            DateTime dtDateTime = DateTime.Now;
            dtDateTime.ToString("yyyyMMddHHmmss");

            try
            {
                // The same signing and XML rules apply: every key here, empty or not, is sorted
                // into the signature and written as an XML element.
                var session = new Dictionary<string, string>()
                    {
                        {"version","2.0"},
                        {"ins_cd","08X0006"},
                        {"mchnt_cd",Config.MchID},
                        {"term_id","78886666"},
                        {"random_str",Guid.NewGuid().ToString("N")},
                        {"goods_des",subject},
                        {"goods_detail",""},
                        {"goods_tag",""},
                        {"iss_ins_cd", ""},
                        {"addn_inf",""},
                        {"order_id",sheetNo},
                        {"curr_type","CNY"},
                        {"order_amt",((int)(amount*100)).ToString()},
                        {"term_ip","127.0.0.1"},
                        {"product_id", ""},
                        {"trade_type", "JSAPI"},
                        {"sub_appid", ""},
                        {"sub_openid", ""},
                        {"openid", ""},
                        {"notify_url", "http://baidu.com"},//h5支付-支付结果通知地址
                        {"limit_pay", ""},
                        {"page_url", ""},//h5支付-返回地址
                        {"zfb_trade_type", ""},
                        {"device_info", ""},
                        {"expire_time","20181229122645"},
                        {"start_time",DateTime.Now.ToString("yyyyMMddHHmmss")},
                    };//传给优富系统的参数

                string parameter = string.Empty, temp = string.Empty;
                foreach (var item in session.Keys.OrderBy(f => f))
                {
                    if (string.IsNullOrEmpty(parameter))
                        parameter += item + "=" + session[item];
                    else
                        parameter += "&" + item + "=" + session[item];
                    temp = temp + "<" + item + ">" + session[item] + "</" + item + ">";
                }
                parameter = Sign.sign(parameter, Tiger.NewHandler.GlobalHandler.GetPayConfig().fuyou_key); //签名，生成签名并与签名域拼接

                temp = temp + "<hmac>" + parameter + "</hmac>";

                string strParam = string.Empty;

                // Posts to the same PayUrl path as Pay, with the same double encoding and charset.
                HttpHelper.PostWebRequest("http://" + Config.NetWork + "/" + Config.PayUrl, "message=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode("<xml>" + temp + "</xml>", System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset), ref strParam, GlobalHelper._Global._MiddleWareArgs.HttpsTls);//发起支付请求

                Config.DoMainTest(true);
                if (string.IsNullOrEmpty(strParam))
                {//无返回数据
                    return new W82OrderResult() { State = -1, Desc = "优富主机无返回数据" };
                }
                else
                {
                    strParam = System.Web.HttpUtility.UrlDecode(strParam, System.Text.Encoding.GetEncoding(Config.Charset));
                    var reply = JsonTools.FromXml(strParam);
                    // The reply is mapped exactly as in Pay: "000000" gives State 4, the three
                    // pending codes give 2, and anything else gives -1.
                    if (reply.ContainsKey("ap_inner_resp"))
                    {
                        var result = new W82OrderResult
                        {
                            TradeNO = reply.ContainsKey("ps_orderid") ? reply["ps_orderid"].ToString() : "",
                            Code = reply.ContainsKey("ps_orderid") ? reply["ps_orderid"].ToString() : "",
                            Desc = (reply.ContainsKey("result_code") ? reply["result_code"].ToString() + "：" : "") + GetErrorDescribe(reply["ap_inner_resp"].ToString()) + (reply.ContainsKey("scanpay_info") ? reply["scanpay_info"].ToString() : ""),
                            BuyerLogonID = reply.ContainsKey("buyer_id") ? reply["buyer_id"].ToString() : ""
                        };

                        switch (reply["ap_inner_resp"].ToString())
                        {
                            case "000001":
                            case "200504":
                            case "200212":
                                result.State = 2;
                                break;
                            case "000000":
                                result.State = 4;
                                break;
                            case "200900":
                            case "200211":
                            case "000005":
                            case "100202":
                            default:
                                result.State = -1;
                                break;
                        }
                        return result;
                    }
                    else
                        return new W82OrderResult()
                        {
                            State = -1,
                            Desc = "优富主机返回" + strParam
                        };
                }
            }
            catch (Exception ex)
            {
                Config.DoMainTest(false);
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("优富交易相关问题。", "优富扫码支付异常：" + ex.ToString().Trim());//调用错误日志写入控制器
                return new W82OrderResult() { State = -1, Desc = ex.Message };
            }
        }
        /// <summary>
        /// 查询订单支付状态
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="paytype"></param>
        /// <returns></returns>
        public static Ixdenex.Alipay.Trade.W82QueryResult Query(string sheetNo, string paytype)
        {
            try
            {
                // Lower-case "alipay" and "wxpay" are turned into the gateway names; any other
                // value, including the upper-case names, is sent unchanged and decides the prefix
                // below.
                if (paytype == "alipay")
                    paytype = "ALIPAY";
                else if (paytype == "wxpay")
                    paytype = "WECHAT";
                // A query carries only the order identity, the type and a fresh random string,
                // signed the same way as a payment.
                var session = new Dictionary<string, string>()
                {
                    {"version","2.0"},
                    {"ins_cd","08X0006"},
                    {"mchnt_cd",Config.MchID},
                    {"term_id","78886666"},
                    {"order_type",paytype},
                    {"order_id",sheetNo},
                    {"random_str",Guid.NewGuid().ToString("N")},
                };//传给优富系统的参数

                string parameter = string.Empty, temp = string.Empty;
                foreach (var item in session.Keys.OrderBy(f => f))
                {
                    if (string.IsNullOrEmpty(parameter))
                        parameter += item + "=" + session[item];
                    else
                        parameter += "&" + item + "=" + session[item];
                    temp = temp + "<" + item + ">" + session[item] + "</" + item + ">";
                }
                parameter = Sign.sign(parameter, Tiger.NewHandler.GlobalHandler.GetPayConfig().fuyou_key); //签名，生成签名并与签名域拼接
                temp = temp + "<hmac>" + parameter + "</hmac>";

                string strParam = string.Empty;

                HttpHelper.PostWebRequest("http://" + Config.NetWork + "/" + Config.QueryUrl, "message=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode("<xml>" + temp + "</xml>", System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset), ref strParam, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                Config.DoMainTest(true);
                if (string.IsNullOrEmpty(strParam))
                {//无返回数据
                    return new W82QueryResult() { State = -1, Desc = "优富主机无返回数据" };
                }
                else
                {
                    strParam = System.Web.HttpUtility.UrlDecode(strParam, System.Text.Encoding.GetEncoding(Config.Charset));
                    var reply = JsonTools.FromXml(strParam);
                    // The State meanings here differ from Pay: unknown codes give 0, not -1, and
                    // only a missing reply or code gives -1.
                    if (reply.ContainsKey("ap_inner_resp"))
                    {
                        // Code holds the gateway reply code itself rather than the order number
                        // used in Pay.
                        var result = new W82QueryResult
                        {
                            TradeNO = reply.ContainsKey("ps_orderid") ? reply["ps_orderid"].ToString() : "",
                            Code = reply.ContainsKey("ap_inner_resp") ? reply["ap_inner_resp"].ToString() : "",
                            Desc = GetErrorDescribe(reply["ap_inner_resp"].ToString()) + (reply.ContainsKey("scanpay_info") ? reply["scanpay_info"].ToString() : ""),
                        };
                        if (paytype == "WECHAT")
                            result.TradeNO = "wx@" + result.TradeNO;
                        else if (paytype == "ALIPAY")
                            result.TradeNO = "alipay@" + result.TradeNO;

                        switch (reply["ap_inner_resp"].ToString())
                        {
                            // For the system-error and processing codes the transaction_status
                            // field, upper-cased, decides the State; without that field the State
                            // is 4.
                            case "000001":
                            case "200504":
                                if (reply.ContainsKey("transaction_status"))
                                {
                                    switch (reply["transaction_status"].ToString().ToUpper())
                                    {
                                        // Status "00" gives State 1 and "Y" gives State 2.
                                        case "00":
                                            result.State = 1;
                                            break;
                                        case "Y":
                                            result.State = 2;
                                            break;
                                        case "Z":
                                        // Statuses Z, 03, E, 20 and 04 give State 0; any other
                                        // status, such as "01", gives State 4.
                                        case "03":
                                        case "E":
                                        case "20":
                                        case "04":
                                            result.State = 0;
                                            break;
                                        default:
                                            result.State = 4;
                                            break;
                                    }
                                }
                                else
                                    result.State = 4;
                                break;
                            // The confirm-whether-accepted code gives State 2 without looking at
                            // transaction_status.
                            case "200212":
                                result.State = 2;
                                break;
                            case "000000":
                                result.State = 4;
                                break;
                            // Codes not listed, such as "200513", give State 0.
                            default:
                                result.State = 0;
                                break;
                        }
                        return result;
                    }
                    else
                        return new W82QueryResult()
                        {
                            State = -1,
                            Desc = "优富主机返回" + strParam
                        };
                }
            }
            catch (Exception ex)
            {
                // Query failures are logged with their own label, apart from the payment failures.
                Config.DoMainTest(false);
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("优富交易相关问题。", "优富查询支付结构异常：" + ex.ToString().Trim());//调用错误日志写入控制器
                return new W82QueryResult() { State = -1, Desc = ex.Message };
            }
        }

        /// <summary>
        /// 下单退款申请退款
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="paytype"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static W82RefundResult RefundOrder(string sheetNo, string paytype, decimal amount)
        {
            try
            {
                // The same "alipay"/"wxpay" mapping as Query; other values pass through to
                // order_type unchanged.
                if (paytype == "alipay")
                    paytype = "ALIPAY";
                else if (paytype == "wxpay")
                    paytype = "WECHAT";

                // The refund number is "RE" plus the sheet number, and both the original and the
                // refund amounts are set from the single amount argument, truncated to cents as in
                // Pay, so the request always asks to refund that whole amount.
                var session = new Dictionary<string, string>()
                {
                    {"version","2.0"},
                    {"ins_cd","08X0006"},
                    {"mchnt_cd",Config.MchID},
                    {"term_id","78886666"},
                    {"order_id",sheetNo},
                    {"random_str",Guid.NewGuid().ToString("N")},
                    {"order_type",paytype},
                    {"out_trade_no","RE"+sheetNo},//商户退款单号
                    {"org_order_amt",((int)(amount*100)).ToString()},
                    {"refund_amt",((int)(amount*100)).ToString()},
                    {"ps_refund_reason","用户退款"},
                };//传给优富系统的参数

                string parameter = string.Empty, temp = string.Empty;
                foreach (var item in session.Keys.OrderBy(f => f))
                {
                    if (string.IsNullOrEmpty(parameter))
                        parameter += item + "=" + session[item];
                    else
                        parameter += "&" + item + "=" + session[item];
                    temp = temp + "<" + item + ">" + session[item] + "</" + item + ">";
                }
                parameter = Sign.sign(parameter, Tiger.NewHandler.GlobalHandler.GetPayConfig().fuyou_key); //签名，生成签名并与签名域拼接
                temp = temp + "<hmac>" + parameter + "</hmac>";

                string strParam = string.Empty;

                HttpHelper.PostWebRequest("http://" + Config.NetWork + "/" + Config.RefundUrl, "message=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode("<xml>" + temp + "</xml>", System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset)), System.Text.Encoding.GetEncoding(Config.Charset), ref strParam, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                Config.DoMainTest(true);
                // An empty reply gives State 0 here, where the payment and query methods give -1.
                if (string.IsNullOrEmpty(strParam))
                {//无返回数据
                    // A reply without ap_inner_resp is returned with State 4 and the raw text in
                    // Desc.
                    return new W82RefundResult() { State = 0, Desc = "优富主机无返回数据" };
                }
                else
                {
                    strParam = System.Web.HttpUtility.UrlDecode(strParam, System.Text.Encoding.GetEncoding(Config.Charset));
                    var reply = JsonTools.FromXml(strParam);
                    if (reply.ContainsKey("ap_inner_resp"))
                    {
                        // TradeNO is taken from ps_refund_orderid, and Code keeps the raw reply
                        // code.
                        var result = new W82RefundResult
                        {
                            TradeNO = reply.ContainsKey("ps_refund_orderid") ? reply["ps_refund_orderid"].ToString() : "",
                            Code = reply.ContainsKey("ap_inner_resp") ? reply["ap_inner_resp"].ToString() : "",
                            Desc = GetErrorDescribe(reply["ap_inner_resp"].ToString()) + (reply.ContainsKey("scanpay_info") ? reply["scanpay_info"].ToString() : "")
                        };

                        switch (reply["ap_inner_resp"].ToString())
                        {
                            // The system-error and processing codes give State 1 and "200212"
                            // gives State 2.
                            case "000001":
                            case "200504":
                                result.State = 1;
                                break;
                            case "200212":
                                result.State = 2;
                                break;
                            case "000000":
                                result.State = 4;
                                break;
                            // Only "000000" gives State 4; any other code gives State 0.
                            default:
                                result.State = 0;
                                break;
                        }
                        return result;
                    }
                    else
                        return new W82RefundResult()
                        {
                            State = 4,
                            Desc = "优富主机返回" + strParam
                        };

                }
            }
            catch (Exception ex)
            {
                // The failure is counted for host switching, but unlike the other methods no error
                // log entry is written; the caller gets State -1 and the exception message.
                Config.DoMainTest(false);
                return new W82RefundResult() { State = -1, Desc = ex.Message };
            }
        }

        /// <summary>
        /// 查询退款
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        public static W82QueryResult QueryRefundOrder(string sheetNo)
        {
            try
            {
                return new W82QueryResult();
            }
            catch(Exception ex)
            {
                return new W82QueryResult() { State = -2, Desc = ex.Message };
            }
        }
    }
}
