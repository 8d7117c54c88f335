/*
 * Sends four kinds of request to a payment gateway: barcode payment, order query, refund and
 * refund query. Each public method builds a dictionary of request fields and joins its key-sorted
 * pairs as "KEY=value" with "|". It signs that string through SignHelper.sign, adds the signature
 * as SIGNVALUE, posts the dictionary as JSON to a path under the configured BestPayUrl, and maps
 * the JSON reply to a result object whose State and Desc the caller reads. The static constructor
 * fills the shared _Bast2PaySettingInfo once, and every method reads its merchant id, URL and
 * encoding. Each public method catches all exceptions and returns State -1 with the exception text
 * instead of throwing.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Text;
using System.Collections.Generic;

using System.Linq;
using System.Web.Script.Serialization;


using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Tiger.NewHandler;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.Service.BLL.BastPay
{
    /// <summary>
    /// 版本:[1.0]
    /// 文件描述:Best2Sign签约版
    /// 创建时间:2015-11-04 17:39:03
    /// </summary>
    public class Bast2PayHelper
    {
        /// <summary>
        /// 翼支付设置
        /// </summary>
        public static Best2PaySettingInfo _Bast2PaySettingInfo;

        /// <summary>
        /// 静态参数构造函数
        /// </summary>
        static Bast2PayHelper()
        {
            // If any read below throws, the exception is logged and swallowed, so
            // _Bast2PaySettingInfo stays null; every later call then throws inside its own try
            // block and returns State -1.
            try
            {
                Best2PaySettingInfo settingInfo = new Best2PaySettingInfo();
                // Each option falls back to an empty string when it is not configured, so a
                // missing merchant id or URL shows up only when a request is built or posted.
                settingInfo.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                settingInfo.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("BranchMiddlewareUrl", "");
                settingInfo.MerchantId = GlobalHelper._Global.GetSysOptionValue("BestPayUserID", "");
                settingInfo.BestPayUrl = GlobalHelper._Global.GetSysOptionValue("BestPayUrl", "");
                // The certificate path is plain string concatenation onto the application base
                // directory, so the configured value must be a path relative to that directory.
                settingInfo.SignCertPath = AppDomain.CurrentDomain.BaseDirectory + GlobalHelper._Global.GetSysOptionValue("BestPaySignPath", "");
                settingInfo.SignCertPwd = GlobalHelper._Global.GetSysOptionValue("BestPaySignPwd", "");
                // Encoding.GetEncoding throws for an unknown encoding name, which sends control to
                // the catch below before any settings are published.
                settingInfo.Encoding = Encoding.GetEncoding(GlobalHelper._Global.GetSysOptionValue("BestPayEncoding", "utf-8"));
                // The share rule string is consumed only by GetLedgerDetail, which expects
                // "name:percent" entries separated by "|".
                settingInfo.LedgerDetail = GlobalHelper._Global.GetSysOptionValue("BestPayZoneShareRule", "");
                // The field is assigned only after every read has succeeded, so callers see either
                // the complete settings object or null, never a half-filled one.
                _Bast2PaySettingInfo = settingInfo;
            }
            catch (Exception ex)
            {
                 // The error is written to the database log and not rethrown, so type
                 // initialization itself succeeds even when the settings are unusable.
                 Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("机器错误", string.Format("217_翼支付初始化信息出错:{0}", ex));
            }
        }

        /// <summary>
        /// 刷卡支付预下单接口
        /// </summary>
        /// <param name="sheetNo">订单单号</param>
        /// <param name="subject">商品描述</param>
        /// <param name="amount">标价金额</param>
        /// <param name="attachAmount">附加费用</param>
        /// <param name="userBarcode">64到128 位的授权码</param>
        /// <param name="cashierNo">门店店员ID不超过64个字符</param>
        /// <param name="branchNo">终端ID不超过64个字符</param>
        /// <param name="terminalID">门店终端 不超过32个字符</param>
        public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            // Set here so the exception log always has a start time; it is reset just before the
            // post so the pay log measures only the gateway round trip.
            DateTime dtlBeginDate = DateTime.Now;
            // Stays empty until the JSON is built, so an exception raised before that point is
            // logged with an empty request.
            string strRequest = "";

            try
            {
                // When either expiry key is present, the first matching entry in the collection's
                // enumeration order supplies the date; once the current time is past it, the
                // method returns State -1 without contacting the gateway. An unparsable date makes
                // DateTime.Parse throw, which lands in the catch and also yields State -1.
                if (Tiger.NewHandler.GlobalHandler.Func_date.ContainsKey("ExpireDate") || Tiger.NewHandler.GlobalHandler.Func_date.ContainsKey("客户端过期"))
                {
                    var re = GlobalHandler.Func_date.Where(u => u.Key == "ExpireDate" || u.Key == "客户端过期").First();
                    string expiretime = re.Value;
                    if (DateTime.Now > DateTime.Parse(expiretime))
                    {
                        W82OrderResult _W82OrderInfo = new W82OrderResult();
                        _W82OrderInfo.State = -1;
                        _W82OrderInfo.Desc = "客户端已过期";
                        return _W82OrderInfo;
                    }
                }

                // Seventeen digits, down to milliseconds, sent as the transaction time.
                string strTimeStamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                dicResult.Add("MPAYMERID", _Bast2PaySettingInfo.MerchantId);
                dicResult.Add("ORDERSEQ", sheetNo);              //支付等于商户订单号，退款等于商户订单号
                // The total is sent in integer cents: amount 12.34 plus attachAmount 0.50 gives
                // 12.84 * 100 = 1284. Convert.ToInt32 on a decimal rounds a half-cent to the
                // nearest even value, so 1284.5 becomes 1284, and a total beyond the int range
                // throws OverflowException, which becomes State -1.
                dicResult.Add("ORDERAMOUNT", Convert.ToInt32((amount + attachAmount) * 100).ToString());     //订单金额,支付等于订单金额，退款等于退货金额
                dicResult.Add("PRODUCTDESC", subject);           //商品描述 交易名 支付宝订单标题,图片路径(仅支付宝旧模式跳转)
                dicResult.Add("PAYERID", userBarcode);              //付款人标识 Wap支付时付款人标识非空，扫码支付时用验证串接收扫码设备截取的付款人唯一标识
                dicResult.Add("PRODUCTID", "0009");               //产品ID
                dicResult.Add("TRANDATETIME", strTimeStamp);     //交易日期时间
                dicResult.Add("TRANSTYPE", "0001");       //交易类型  
                dicResult.Add("VERSION", "C.01");                   //版本号
                dicResult.Add("CASHIERID", cashierNo);             //收银员标识
                // branchNo fills both STOREID and SELLERID.
                dicResult.Add("STOREID", branchNo);             //门店标识
                dicResult.Add("SELLERID", branchNo);             //收单商户标识
                dicResult.Add("TERMINALID", terminalID);         //终端设备号                    
                dicResult.Add("NOTIFYMODE", "notify");         //返回方式--notify通知--return

                string strSignSource = "";
                // Keys are visited in sorted order so the signed string does not depend on the
                // order in which fields were added; the gateway must rebuild the same string to
                // verify SIGNVALUE.
                IEnumerator<string> iorDictionary = dicResult.Keys.OrderBy(t => t).GetEnumerator();
                try
                {
                    while (iorDictionary.MoveNext())
                    {
                        string strKey = iorDictionary.Current;
                        // The separator is added only before the second and later pairs, so fields
                        // A=1 and B=2 give "A=1|B=2" with no leading or trailing "|".
                        if (!string.IsNullOrEmpty(strSignSource))
                            strSignSource += "|";
                        // Values go in unescaped, and a null value formats as an empty string,
                        // giving "KEY=".
                        strSignSource += string.Format("{0}={1}", strKey, dicResult[strKey]);
                    }
                }
                finally
                {
                    // The enumerator is obtained by hand rather than through foreach, so it is
                    // disposed here explicitly.
                    iorDictionary.Dispose();
                }
                string strSignMsg = "";
                String strSignValue = "";
                // SignHelper.sign returns the signature and any error text through its ref
                // parameters; on failure no request is sent and the error text becomes Desc with
                // State -1.
                if (!SignHelper.sign(strSignSource, _Bast2PaySettingInfo.Encoding, ref strSignValue, ref strSignMsg))
                {
                    W82OrderResult _W82OrderInfo = new W82OrderResult();
                    _W82OrderInfo.State = -1;
                    _W82OrderInfo.Desc = strSignMsg;
                    return _W82OrderInfo;
                }
                // SIGNVALUE is added only after signing, so it is sent in the request but never
                // part of the string that was signed.
                dicResult.Add("SIGNVALUE", strSignValue);
                strRequest = Ixdenex.Global.JsonTools.JavaObjectToJson(dicResult);

                string strResponse = "";
                // Restarting the clock here makes the pay log show the duration of the HTTP call
                // alone.
                dtlBeginDate = DateTime.Now;

                // strSignMsg is passed by ref, so on a failed post it carries the HTTP helper's
                // error text, which the else branch returns as Desc. The TLS setting comes from
                // the shared middleware arguments.
                if (HttpHelper.Best2PayPostWebRequests(_Bast2PaySettingInfo.BestPayUrl + "/trans/unioncodepay.do?", strRequest, _Bast2PaySettingInfo.Encoding, ref strSignMsg, ref strResponse, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    // The raw request and response are logged before parsing, so a reply that
                    // cannot be deserialized is still recorded.
                    LogService.Logger.WritePayLog("刷卡翼支付支付:" + dtlBeginDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + ";" + sheetNo + ",req:" + strRequest + " rsp:", strResponse);
                    Ixdenex.MiddleWare.Models.Best2PayResultInfo _Best2PayResultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<Ixdenex.MiddleWare.Models.Best2PayResultInfo>(strResponse);

                    // A reply that deserializes to null returns State -1, with whatever text the
                    // post left in strSignMsg.
                    if (_Best2PayResultInfo != null)
                    {

                        if (_Best2PayResultInfo.success)
                        {
                            // A reply flagged success but carrying no result object is treated as
                            // a failure, preferring the gateway's errorMsg and otherwise using a
                            // fixed text.
                            if (_Best2PayResultInfo.result == null)
                            {
                                W82OrderResult _W82OrderInfo = new W82OrderResult();
                                _W82OrderInfo.State = -1;
                                _W82OrderInfo.Desc = string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "翼支付支付失败" : _Best2PayResultInfo.errorMsg;
                                return _W82OrderInfo;
                            }
                            // The description prefers payResultDesc, falls back to
                            // tradeResultDesc, and then to a fixed success text when both are
                            // null.
                            string strPayResultDesc = (string.IsNullOrEmpty(_Best2PayResultInfo.result.payResultDesc) ? _Best2PayResultInfo.result.tradeResultDesc : _Best2PayResultInfo.result.payResultDesc);
                            if (strPayResultDesc == null) strPayResultDesc = "翼支付调用成功";
                            string strTransStatus = _Best2PayResultInfo.result.tradeStatus;
                            // tradeStatus is mapped to State: "10" gives 2, "7.d" gives 1 with a
                            // prompt to confirm through QueryOrder, "0" gives 0 with failure text,
                            // and any other value, null included, gives 4 with in-progress text.
                            if (strTransStatus == "10")
                            {
                                W82OrderResult _W82OrderInfo = new W82OrderResult();
                                _W82OrderInfo.State = 2;
                                _W82OrderInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.result.payResultCode) ? "翼支付支付成功" : _Best2PayResultInfo.result.payResultDesc);
                                return _W82OrderInfo;
                            }
                            else if (strTransStatus == "7.d")
                            {
                                W82OrderResult _W82OrderInfo = new W82OrderResult();
                                _W82OrderInfo.State = 1;
                                // Desc starts with payResultCode when one is present, or with
                                // nothing, and the fixed prompt follows.
                                _W82OrderInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.result.payResultCode) ? "" : _Best2PayResultInfo.result.payResultCode) + "，请使用单据查询接口确认订单状态";
                                return _W82OrderInfo;
                            }
                            else if (strTransStatus == "0")
                            {
                                W82OrderResult _W82OrderInfo = new W82OrderResult();
                                _W82OrderInfo.State = 0;
                                // When payResultCode is empty, Desc starts directly with the
                                // failure text and strPayResultDesc follows.
                                _W82OrderInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.result.payResultCode) ? "" : _Best2PayResultInfo.result.payResultCode) + "支付失败：" + strPayResultDesc;
                                return _W82OrderInfo;
                            }
                            else
                            {
                                W82OrderResult _W82OrderInfo = new W82OrderResult();
                                _W82OrderInfo.State = 4;
                                // This catch-all branch uses State 4, which QueryOrder does not
                                // use for its own unknown statuses.
                                _W82OrderInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.result.payResultCode) ? "" : _Best2PayResultInfo.result.payResultCode) + "翼支付支正在支付中：" + strPayResultDesc;
                                return _W82OrderInfo;
                            }
                        }
                        else
                        {
                            // success false from the gateway gives State 0 with
                            // "errorCode:errorMsg"; null parts format as empty, so both missing
                            // gives just ":".
                            W82OrderResult _W82OrderInfo = new W82OrderResult();
                            _W82OrderInfo.State = 0;
                            _W82OrderInfo.Desc = _Best2PayResultInfo.errorCode + ":" + _Best2PayResultInfo.errorMsg;
                            return _W82OrderInfo;
                        }

                    }
                    else
                    {
                        W82OrderResult _W82OrderInfo = new W82OrderResult();
                        _W82OrderInfo.State = -1;
                        _W82OrderInfo.Desc = strSignMsg;
                        return _W82OrderInfo;
                    }
                }
                else
                {
                    // The post itself failed, so Desc is the HTTP helper's text from strSignMsg.
                    W82OrderResult _W82OrderInfo = new W82OrderResult();
                    _W82OrderInfo.State = -1;
                    _W82OrderInfo.Desc = strSignMsg;
                    return _W82OrderInfo;
                }
                
            }
            catch (System.Exception ex)
            {
                // Every exception, including signing, parsing and date errors, is logged to both
                // the pay log and the database and returned as State -1 with the full exception
                // text.
                LogService.Logger.WritePayLog("刷卡翼支付支付异常:" + dtlBeginDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + ";" + sheetNo + ",req:" + strRequest + " 异常:", ex.ToString());
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("网络堵塞", string.Format("373_翼支付支付提交异常：{0}", ex));
                W82OrderResult _W82OrderInfo = new W82OrderResult();
                _W82OrderInfo.State = -1;
                _W82OrderInfo.Desc = ex.ToString();
                return _W82OrderInfo;
            }
        }

        /// <summary>
        /// 单据查询接口
        /// </summary>
        /// <param name="sheetNo">订单单号</param>
        public static W82QueryResult QueryOrder(string sheetNo)
        {
            string strRequest = "";
            DateTime dtlBeginDate = DateTime.Now;
            try
            {
                string strTimeStamp = DateTime.Now.ToString("yyyyMMddHHmmssSSS");
                string strPayData;
                // The payment date is cut from the sheet number. With 15 or more characters,
                // characters 4 to 11 are read as yyyyMMdd; with fewer, characters 0 to 7 are. A
                // number shorter than 8 characters, or null, throws and returns State -1 through
                // the catch.
                if (sheetNo.Length >= 15)
                    strPayData = sheetNo.Substring(4, 4) + "-" + sheetNo.Substring(8, 2) + "-" + sheetNo.Substring(10, 2);
                else
                    strPayData = sheetNo.Substring(0, 4) + "-" + sheetNo.Substring(4, 2) + "-" + sheetNo.Substring(6, 2);
                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                dicResult.Add("MPAYMERID", _Bast2PaySettingInfo.MerchantId);
                dicResult.Add("ORDERSEQ", sheetNo);              //支付等于商户订单号，退款等于商户订单号
                // The field is sent in the "yyyy-MM-dd" form built above; for example, characters
                // "yyyyMMdd" become "yyyy-MM-dd".
                dicResult.Add("PAYEDDATE", strPayData);      //已支付订单支付日期

                string strSignSource = "";
                // Same sorted "KEY=value|KEY=value" signing string as in SubmitOrderAndPay, here
                // over three fields.
                IEnumerator<string> iorDictionary = dicResult.Keys.OrderBy(t => t).GetEnumerator();
                try
                {
                    while (iorDictionary.MoveNext())
                    {
                        string strKey = iorDictionary.Current;
                        if (!string.IsNullOrEmpty(strSignSource))
                            strSignSource += "|";
                        strSignSource += string.Format("{0}={1}", strKey, dicResult[strKey]);
                    }
                }
                finally
                {
                    iorDictionary.Dispose();
                }
                string strSignMsg = "";
                String strSignValue = "";
                if (!SignHelper.sign(strSignSource, _Bast2PaySettingInfo.Encoding, ref strSignValue, ref strSignMsg))
                {
                    W82QueryResult _W82QueryInfo = new W82QueryResult();
                    _W82QueryInfo.State = -1;
                    _W82QueryInfo.Desc = strSignMsg;
                    return _W82QueryInfo;
                }
                strSignSource = strSignSource + "&SIGNVALUE=" + strSignValue;
                // As in the payment method, the signature is added to the dictionary after signing
                // and sent as its own JSON field.
                dicResult.Add("SIGNVALUE", strSignValue);
                strRequest = Ixdenex.Global.JsonTools.JavaObjectToJson(dicResult);

                string strResponse = "";
                dtlBeginDate = DateTime.Now;
                // This request goes to the base URL with a txnCode query parameter rather than to
                // a path as in the other methods.
                if (HttpHelper.Best2PayPostWebRequests(_Bast2PaySettingInfo.BestPayUrl + "?txnCode=5014", strRequest, _Bast2PaySettingInfo.Encoding, ref strSignMsg, ref strResponse, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    // The request and raw response are logged with the round-trip times before the
                    // reply is parsed.
                    LogService.Logger.WritePayLog("翼支付查询:" + dtlBeginDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + ";" + sheetNo + ",req:" + strRequest + " rsp:", strResponse);

                    Ixdenex.MiddleWare.Models.Best2PayResultInfo _Best2PayResultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<Ixdenex.MiddleWare.Models.Best2PayResultInfo>(strResponse);

                    if (_Best2PayResultInfo != null)
                    {
                        if (_Best2PayResultInfo.success)
                        {
                            // A successful reply without a result object returns State -1 rather
                            // than reading result fields that are not there.
                            if(_Best2PayResultInfo.result==null)
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = -1;
                                _W82QueryInfo.Desc = string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "翼支付查询失败" : _Best2PayResultInfo.errorMsg;
                                return _W82QueryInfo;
                            }
                            // Message priority: errorMsg when it is not null, even if empty;
                            // otherwise payResultDesc if non-empty, else tradeResultDesc, else a
                            // fixed text. It is used only by the "3" branch and the catch-all
                            // branch.
                            string strMessage = _Best2PayResultInfo.errorMsg != null ? _Best2PayResultInfo.errorMsg : (!string.IsNullOrEmpty(_Best2PayResultInfo.result.payResultDesc) ? _Best2PayResultInfo.result.payResultDesc : _Best2PayResultInfo.result.tradeResultDesc);
                            if (strMessage == null) strMessage = "翼支付调用成功";
                            string strTransStatus = _Best2PayResultInfo.result.tradeStatus;

                            // The State mapping differs from SubmitOrderAndPay: "10" gives 2,
                            // "7.d" gives 1, "3" gives 3, and any other status gives -1 rather
                            // than 4.
                            if (strTransStatus == "10") //交易成功
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 2;
                                _W82QueryInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "支付宝支付成功" : _Best2PayResultInfo.errorMsg);
                                return _W82QueryInfo;

                            }
                            else if (strTransStatus == "7.d")
                            {
                                // refundFlag is compared after ToLower, so any casing of that
                                // value matches. It changes only the default Desc text; State is 1
                                // either way.
                                if (!string.IsNullOrEmpty(_Best2PayResultInfo.result.refundFlag) && _Best2PayResultInfo.result.refundFlag.ToLower() == "cres510066")
                                {
                                    W82QueryResult _W82TimeoutInfo = new W82QueryResult();
                                    _W82TimeoutInfo.State = 1;
                                    _W82TimeoutInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "交易超时" : _Best2PayResultInfo.errorMsg);
                                    return _W82TimeoutInfo;
                                }
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 1;
                                _W82QueryInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "处理中" : _Best2PayResultInfo.errorMsg);
                                return _W82QueryInfo;
                            }
                            else if (strTransStatus == "3") //交易失败
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 3;
                                _W82QueryInfo.Desc = strMessage;
                                return _W82QueryInfo;
                            }
                            else  //其它情况一律按未支付处理，提示前台再次扫描
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = -1;
                                // Unrecognised statuses, null included, return State -1 with the
                                // gateway's message appended.
                                _W82QueryInfo.Desc = "翼支付调用失败：" + strMessage;
                                return _W82QueryInfo;
                            }
                        }
                        else
                        {
                            // success false gives State 0, matching the payment method's treatment
                            // of a rejected call.
                            W82QueryResult _W82QueryInfo = new W82QueryResult();
                            _W82QueryInfo.State = 0;
                            _W82QueryInfo.Desc = _Best2PayResultInfo.errorCode + ":" + _Best2PayResultInfo.errorMsg;
                            return _W82QueryInfo;
                        }
                    }
                    else
                    {
                        // A reply that deserializes to null returns State -1 with the current text
                        // in strSignMsg.
                        W82QueryResult _W82QueryInfo = new W82QueryResult();
                        _W82QueryInfo.State = -1;
                        _W82QueryInfo.Desc = strSignMsg;
                        return _W82QueryInfo;
                    }
                }
                else
                {
                    W82QueryResult _W82QueryInfo = new W82QueryResult();
                    _W82QueryInfo.State = -1;
                    _W82QueryInfo.Desc = strSignMsg;
                    return _W82QueryInfo;
                }

            }
            catch (Exception ex)
            {
                // Exceptions, including a sheet number too short for the date cut, are logged to
                // the pay log and database and returned as State -1.
                LogService.Logger.WritePayLog("翼支付查询异常:" + dtlBeginDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + ";" + sheetNo + ",req:" + strRequest + " 异常:", ex.ToString());
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("网络堵塞", string.Format("481_翼支付支付提交异常：{0}", ex));
                W82QueryResult _W82QueryInfo = new W82QueryResult();
                _W82QueryInfo.State = -1;
                _W82QueryInfo.Desc = ex.ToString();
                return _W82QueryInfo;
            }
        }

        /// <summary>
        /// 翼支付退款发起接口
        /// </summary>
        /// <param name="sheetNo">支付单据号</param>
        /// <param name="reSheetNo">退款单据号</param>
        /// <param name="orderAmount">退款金额</param>
        /// <returns></returns>
        public static W82RefundResult RefundOrder(string sheetNo, string reSheetNo, decimal orderAmount)
        {
            try
            {
                string strTimeStamp = DateTime.Now.ToString("yyyyMMddHHmmssSSS");
                string strPayData;
                // PAYEDDATE is derived from the original payment number by the same positional
                // rule as in QueryOrder, not from the refund number.
                if (sheetNo.Length >= 15)
                    strPayData = sheetNo.Substring(4, 4) + "-" + sheetNo.Substring(8, 2) + "-" + sheetNo.Substring(10, 2);
                else
                    strPayData = sheetNo.Substring(0, 4) + "-" + sheetNo.Substring(4, 2) + "-" + sheetNo.Substring(6, 2);
                // An empty or null refund number is replaced by a fresh GUID string in its
                // 36-character hyphenated form.
                if (string.IsNullOrEmpty(reSheetNo))
                    reSheetNo = Guid.NewGuid().ToString();//退款单号

                // Fourteen digits, down to seconds, with no milliseconds, unlike the payment
                // timestamp.
                string strCurrDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                dicResult.Add("MPAYMERID", _Bast2PaySettingInfo.MerchantId);
                dicResult.Add("ORDERSEQ", sheetNo);     //支付单据号
                dicResult.Add("VRFORDERSEQ", reSheetNo);    //退款单据号
                dicResult.Add("ORDERDATE", strCurrDate);    //退款日期  
                // The refund amount is sent in integer cents: 5.00 gives 500. A half-cent is
                // rounded to the nearest even value, and amounts past the int range throw, which
                // returns State -1.
                dicResult.Add("VRFORDERAMOUNT", Convert.ToInt32(orderAmount * 100).ToString());    //退款金额
                dicResult.Add("PAYEDDATE", strPayData);    //已支付订单支付日期
                dicResult.Add("VERSION", "C.01");    //版本号
                dicResult.Add("TRANSTYPE", "0012"); //0012,表示后台退款
                dicResult.Add("PRODUCTTYPE", "0009"); //超市缴费
                dicResult.Add("NOTIFYMODE", "notify"); //返回方式--notify通知--return

                string strSignSource = "";
                // Same sorted, "|"-joined signing string as the other methods, here over ten
                // fields.
                IEnumerator<string> iorDictionary = dicResult.Keys.OrderBy(t => t).GetEnumerator();
                try
                {
                    while (iorDictionary.MoveNext())
                    {
                        string strKey = iorDictionary.Current;
                        if (!string.IsNullOrEmpty(strSignSource))
                            strSignSource += "|";
                        strSignSource += string.Format("{0}={1}", strKey, dicResult[strKey]);
                    }
                }
                finally
                {
                    iorDictionary.Dispose();
                }
                String strSignMsg = "";
                String strSignValue = "";
                // A signing failure returns State -1 before anything is posted.
                if (!SignHelper.sign(strSignSource, _Bast2PaySettingInfo.Encoding, ref strSignValue, ref strSignMsg))
                {
                    W82RefundResult _W81RefundInfo = new W82RefundResult();
                    _W81RefundInfo.State = -1;
                    _W81RefundInfo.Desc = strSignMsg;
                    return _W81RefundInfo;
                }
                // SIGNVALUE is added after signing, so it is excluded from the signed string.
                dicResult.Add("SIGNVALUE", strSignValue);

              
                string strResponse = "";
                // The JSON is built inline and not kept, and this method writes no pay log entry;
                // only exceptions are recorded, in the database log.
                if (HttpHelper.Best2PayPostWebRequests(_Bast2PaySettingInfo.BestPayUrl + "/trans/commitpayb.do?", Ixdenex.Global.JsonTools.JavaObjectToJson(dicResult), _Bast2PaySettingInfo.Encoding, ref strSignMsg, ref strResponse, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    Ixdenex.MiddleWare.Models.Best2PayResultInfo _Best2PayResultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<Ixdenex.MiddleWare.Models.Best2PayResultInfo>(strResponse);
                    if (_Best2PayResultInfo != null)
                    {
                        // Any reply flagged success returns State 1 without inspecting a result
                        // object; Desc is "errorCode:errorMsg", so it may read just ":".
                        if (_Best2PayResultInfo.success)
                        {
                            W82RefundResult _W82RefundInfo = new W82RefundResult();
                            _W82RefundInfo.State = 1;
                            _W82RefundInfo.Desc = _Best2PayResultInfo.errorCode + ":" + _Best2PayResultInfo.errorMsg;
                            return _W82RefundInfo;
                        }
                        else
                        {
                            // success false returns State 0 with the gateway's error code and
                            // message.
                            W82RefundResult _W82RefundInfo = new W82RefundResult();
                            _W82RefundInfo.State = 0;
                            _W82RefundInfo.Desc = _Best2PayResultInfo.errorCode + ":" + _Best2PayResultInfo.errorMsg;
                            return _W82RefundInfo;
                        }
                    }
                    else
                    {
                        // A null deserialization or a failed post both return State -1 with
                        // strSignMsg as Desc.
                        W82RefundResult _W82RefundInfo = new W82RefundResult();
                        _W82RefundInfo.State = -1;
                        _W82RefundInfo.Desc = strSignMsg;
                        return _W82RefundInfo;
                    }
                }
                else
                {
                    W82RefundResult _W82RefundInfo = new W82RefundResult();
                    _W82RefundInfo.State = -1;
                    _W82RefundInfo.Desc = strSignMsg;
                    return _W82RefundInfo;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged to the database only and returned as State -1 with the
                // exception text.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("网络堵塞", string.Format("582_翼支付退款提交异常：{0}", ex));
                W82RefundResult _W82RefundInfo = new W82RefundResult();
                _W82RefundInfo.State = -1;
                _W82RefundInfo.Desc = ex.ToString();
                return _W82RefundInfo;
            }

                
        }

        /// <summary>
        /// 翼支付退款查询接口
        /// </summary>
        /// <param name="sheetNo">退款单据号</param>
        /// <returns></returns>
        public static W82QueryResult QueryRefoundOrder(string sheetNo)
        {
            try
            {
                string strPayData;
                // The date is cut from the refund number by the same positional rule, so the
                // refund number must carry yyyyMMdd at characters 4 to 11 (15 or more characters)
                // or 0 to 7 (fewer).
                if (sheetNo.Length >= 15)
                    strPayData = sheetNo.Substring(4, 4) + "-" + sheetNo.Substring(8, 2) + "-" + sheetNo.Substring(10, 2);
                else
                    strPayData = sheetNo.Substring(0, 4) + "-" + sheetNo.Substring(4, 2) + "-" + sheetNo.Substring(6, 2);

                // Only the merchant id, refund number and refund date are sent and signed, plus
                // the signature added afterwards.
                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                dicResult.Add("MPAYMERID", _Bast2PaySettingInfo.MerchantId);
                dicResult.Add("VRFORDERSEQ", sheetNo);      //退款单据号
                dicResult.Add("VRFORDERDATE", strPayData);  //退款日期   

                string strSignSource = "";
                // Sorted "KEY=value" pairs joined with "|", as in the other methods.
                IEnumerator<string> iorDictionary = dicResult.Keys.OrderBy(t => t).GetEnumerator();
                try
                {
                    while (iorDictionary.MoveNext())
                    {
                        string strKey = iorDictionary.Current;
                        if (!string.IsNullOrEmpty(strSignSource))
                            strSignSource += "|";
                        strSignSource += string.Format("{0}={1}", strKey, dicResult[strKey]);
                    }
                }
                finally
                {
                    iorDictionary.Dispose();
                }
                String strSignMsg = "";
                String strSignValue = "";
                // A signing failure returns State -1 with SignHelper's message.
                if (!SignHelper.sign(strSignSource, _Bast2PaySettingInfo.Encoding, ref strSignValue, ref strSignMsg))
                {
                    W82QueryResult _W82QueryInfo = new W82QueryResult();
                    _W82QueryInfo.State = -1;
                    _W82QueryInfo.Desc = strSignMsg;
                    return _W82QueryInfo;
                }
                dicResult.Add("SIGNVALUE", strSignValue);

                string strResponse = "";
                // The refund query is posted to a path of its own under BestPayUrl, with the same
                // encoding and TLS setting.
                if (HttpHelper.Best2PayPostWebRequests(_Bast2PaySettingInfo.BestPayUrl + "/trans/bestquerypaydetail.do?", Ixdenex.Global.JsonTools.JavaObjectToJson(dicResult), _Bast2PaySettingInfo.Encoding, ref strSignMsg, ref strResponse, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    // This reply is read into BestPayResultInfo, a model separate from the other
                    // three methods, and its status comes from result.transStatus instead of
                    // tradeStatus.
                    Ixdenex.MiddleWare.Models.BestPayResultInfo _Best2PayResultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<Ixdenex.MiddleWare.Models.BestPayResultInfo>(strResponse);
                    if (_Best2PayResultInfo != null)
                    {
                        if (_Best2PayResultInfo.success)
                        {
                            if(_Best2PayResultInfo.result==null)
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = -1;
                                _W82QueryInfo.Desc = string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "翼支付查询失败" : _Best2PayResultInfo.errorMsg;
                                return _W82QueryInfo;
                            }
                            string strTransStatus = _Best2PayResultInfo.result.transStatus;
                            // Mapping: "0000" gives 2, "0001" gives 1, "0003" gives 3, "2001"
                            // gives 5, and anything else, null included, gives -1. State 5 occurs
                            // only in this method.
                            if (strTransStatus == "0000") //交易成功
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 2;
                                _W82QueryInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "翼支付查询成功" : _Best2PayResultInfo.errorMsg);
                                return _W82QueryInfo;
                            }
                            else if (strTransStatus == "0001") //交易处理中
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 1;
                                _W82QueryInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "处理中" : _Best2PayResultInfo.errorMsg);
                                return _W82QueryInfo;
                            }
                            else if (strTransStatus == "0003")
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 3;
                                _W82QueryInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "翼支付退款处理中" : _Best2PayResultInfo.errorMsg);
                                return _W82QueryInfo;
                            }
                            else if (strTransStatus == "2001") //交易失败
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = 5;
                                _W82QueryInfo.Desc = (string.IsNullOrEmpty(_Best2PayResultInfo.errorMsg) ? "翼支付退款失败" : _Best2PayResultInfo.errorMsg);
                                return _W82QueryInfo;
                            }
                            else  //其它情况一律按未支付处理，提示前台再次扫描
                            {
                                W82QueryResult _W82QueryInfo = new W82QueryResult();
                                _W82QueryInfo.State = -1;
                                _W82QueryInfo.Desc = "翼支付调用失败";
                                return _W82QueryInfo;
                            }
                        }
                        else
                        {
                            // success false returns State 0 with "errorCode:errorMsg".
                            W82QueryResult _W82QueryInfo = new W82QueryResult();
                            _W82QueryInfo.State = 0;
                            _W82QueryInfo.Desc = _Best2PayResultInfo.errorCode + ":" + _Best2PayResultInfo.errorMsg;
                            return _W82QueryInfo;
                        }
                    }
                    else
                    {
                        W82QueryResult _W82QueryInfo = new W82QueryResult();
                        _W82QueryInfo.State = -1;
                        _W82QueryInfo.Desc = strSignMsg;
                        return _W82QueryInfo;
                    }
                }
                else
                {
                    // A failed post returns State -1 with the helper's text from strSignMsg.
                    W82QueryResult _W82QueryInfo = new W82QueryResult();
                    _W82QueryInfo.State = -1;
                    _W82QueryInfo.Desc = strSignMsg;
                    return _W82QueryInfo;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a refund number too short for the date cut, is logged
                // to the database and returned as State -1.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("网络堵塞", string.Format("704_翼支付退款查询发起解析Json时异常：{0}", ex));
                W82QueryResult _W82QueryInfo = new W82QueryResult();
                _W82QueryInfo.State = -1;
                _W82QueryInfo.Desc = ex.ToString();
                return _W82QueryInfo;
            }


        }

        /// <summary>
        /// 提供商用来解释分账详情
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        private static string GetLedgerDetail(decimal amount)
        {
            // Expects the rule as "name:percent" entries separated by "|". Each entry becomes
            // "name:" followed by percent * amount / 100, so rule "A:30|B:70" with amount 200
            // gives "A:60|B:140".
            try
            {
                string str = "";
                StringBuilder sb = new StringBuilder();
                // An empty or unset rule returns an empty string at once; null settings throw here
                // and reach the catch, which also returns an empty string.
                if (string.IsNullOrEmpty(_Bast2PaySettingInfo.LedgerDetail))
                    return str;
                string[] LedgerDetailArray = _Bast2PaySettingInfo.LedgerDetail.Split('|');
                for (int i = 0; i < LedgerDetailArray.Length; i++)
                {
                    // An entry without ":" makes the index lookup throw, and a non-integer percent
                    // makes int.Parse throw; either way the whole result becomes an empty string.
                    string[] LedgerDetail = LedgerDetailArray[i].Split(':');

                    // The "|" separator is added only when something has already been appended, so
                    // the output has no leading "|".
                    if (sb.Length == 0)
                        sb.Append(LedgerDetail[0] + ":" + int.Parse(LedgerDetail[1]) * amount / 100);
                    else
                        sb.Append("|" + LedgerDetail[0] + ":" + int.Parse(LedgerDetail[1]) * amount / 100);

                }
                str = sb.ToString();
                return str;
            }
            catch (Exception ex)
            {
                // Parse errors are logged to the database, and an empty string is returned in
                // place of a partial result.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("机器错误", string.Format("740_解析翼支付规则时错误:{0}", ex));
                return "";
            }
        }
    }
}
