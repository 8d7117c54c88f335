/*
 * Talks to a payment gateway over HTTP POST for four operations: pay by scanned barcode, query a
 * payment, refund, and query a refund. A static constructor reads the gateway settings once into a
 * shared static object, and every public method reads it. Each method builds its parameters, sorts
 * them by key, joins them into a key=value&... string, and adds an uppercase MD5 signature
 * computed with the app secret. It then posts to PayUrl plus an operation path and maps the JSON
 * reply to a result whose State is 1 (success), 2 (pay and query only), 0 (gateway reported
 * failure) or -1 (transport failure or exception).
 */
using System;
using System.Data;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.NewHandler;
using System.Text;

namespace Ixdenex.MiddleWare.Service.BLL.BastPay
{
    /// <summary>
    /// Has only static members, so all callers share one copy of the settings.
    /// </summary>
    public class Bast3PayHelper
    {
        
        /// <summary>
        /// Written once by the static constructor and read by every request method. It stays null
        /// if the constructor fails before the assignment, and any method then throws inside its
        /// own try and returns State -1.
        /// </summary>
        public static Best3PaySettingInfo _Bast3PaySettingInfo;
        

        #region 支付沙箱设置
        /// <summary>
        /// The runtime runs this once, before the first member of the class is used. Each setting
        /// comes from the system options, and the second argument is the fallback when an option is
        /// missing.
        /// </summary>
        static Bast3PayHelper()
        {
            // On any exception the error is logged to the database and nothing is rethrown. The
            // settings object is only published after every option has been read, so a failure
            // part way through leaves the field null rather than half-filled.
            try
            {
                Best3PaySettingInfo Best3PaySettingInfo = new Best3PaySettingInfo();
                Best3PaySettingInfo.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");//中间件域名
                Best3PaySettingInfo.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("BranchMiddleWareUrl", "");//门店中间件域名
                Best3PaySettingInfo.AppID = GlobalHelper._Global.GetSysOptionValue("BastPayAppID", ""); //应用ID
                Best3PaySettingInfo.Appsecret = GlobalHelper._Global.GetSysOptionValue("BastPayAppsecret", ""); //应用密钥
                Best3PaySettingInfo.OpenID = GlobalHelper._Global.GetSysOptionValue("BastPayOpenID", ""); //应用商户号
                Best3PaySettingInfo.PayUrl = GlobalHelper._Global.GetSysOptionValue("BastPayPayUrl", ""); //支付地址
                // The option value is passed straight to Encoding.GetEncoding. An empty or unknown
                // name makes that call throw, which lands in the catch below.
                Best3PaySettingInfo.Encoding = System.Text.Encoding.GetEncoding(GlobalHelper._Global.GetSysOptionValue("BastPayEncoding", "")); //编码
                Best3PaySettingInfo.manufacturer = GlobalHelper._Global.GetSysOptionValue("BastPaymanufacturer", "UnityPay"); //厂商
                Best3PaySettingInfo.modelNum = GlobalHelper._Global.GetSysOptionValue("BastPaymodelNum", "TigerPayPad"); //型号


                // Publishes the settings for all request methods.
                _Bast3PaySettingInfo = Best3PaySettingInfo;
                // Whatever the options returned, both device values end up fixed as TigerPayPad
                // and UnityPay.
                _Bast3PaySettingInfo.modelNum = "TigerPayPad";
                _Bast3PaySettingInfo.manufacturer = "UnityPay";
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Bast3PayHelper", "支付设置失败||" + ex);
            }
        }
        #endregion


        /// <summary>
        /// 错误代码描述
        /// </summary>
        /// <param name="code">错误代码</param>
        /// <returns>错误代码描述</returns>
        private static string GetError(object code)
        {
            // The cast requires a string argument and throws for any other type. A null string
            // falls through to the default branch.
            switch ((string)code)
            {
                case "-1": return "系统异常";
                case "6008": return "操作太频繁请稍后再试";
                case "831": return "该商户授权过期";
                case "823": return "交易金额与订单金额不符";
                case "841": return "无效交易码";
                case "842": return "交易日期不正确";
                case "843": return "无效交易幟";
                case "846": return "无原交易";
                case "847": return "状态不正确";
                case "848": return "授权码冲正，返回jhm原交易不存在";
                case "851": return "商户私钥未配置";
                case "852": return "商户号未配置或不存在";
                case "853": return "商户应用配置不存在";
                case "844": return "全额退款时，退款金额不等于原交易交易金额";
                case "861": return "微信公众号支付失败";
                case "862": return "微信公众号退款失败";
                case "863": return "公众账号格式不正确";
                case "864": return "微信公众账号和密钥不匹配";
                case "832": return "支付宝公钥不正确";
                case "833": return "支付宝私钥不正确";
                case "834": return "支付宝公钥和支付宝私钥不匹配";
                case "835": return "支付宝退款失败";
                case "881": return "银联交易金额小于最小限制";
                case "871": return "网络通讯异常，建议查询确认后再发起交易";
                // Codes not in the table are returned unchanged, so callers still show the raw
                // gateway code. Null comes back as null, and when concatenated with err_msg it
                // adds nothing.
                default: return (string)code;
            }
        }



        /// <summary>
        /// 提交支付
        /// </summary>
        /// <param name="sheetNo">订单号</param>
        /// <param name="subject">订单标题</param>
        /// <param name="amount">支付金额</param>
        /// <param name="attachAmount">附加金额</param>
        /// <param name="userBarcode">条形码(3支付微信二维码,支付宝的付款码)</param>
        /// <param name="cashierNo">机器号</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="terminalID">设备号</param>
        /// <param name="itemString">描述</param>
        /// <returns></returns>
        public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount,decimal attachAmount, string userBarcode,
            string cashierNo, string branchNo, string terminalID, string itemString)
        {
            // Every failure path, including a bad cutoff date, an amount overflow or a null
            // settings object, ends in the catch and yields State -1 with the exception text.
            try
            {


                //系统设置的支付截止时间
                if (GlobalHandler.Func_date.ContainsKey("BastPayOpenBranchNo") || GlobalHandler.Func_date.ContainsKey("BranchBastPayOpenBranchNo"))
                {
                    // If both keys are present, the first match in the dictionary's enumeration
                    // order wins.
                    var keyVale = GlobalHandler.Func_date.Where(x => x.Key == "BastPayOpenBranchNo" || x.Key == "BranchBastPayOpenBranchNo").First();


                    string openBranchNo = keyVale.Value;

                    // The stored value is parsed with DateTime.Parse. Once the current time is
                    // past it, the method refuses to pay without contacting the gateway. An
                    // unparsable value throws and is reported through the catch.
                    if (DateTime.Now > DateTime.Parse(openBranchNo))
                    {
                        return new W82OrderResult()
                        {
                            State = -1,
                            Desc = "无效支付"
                        };
                    }
                }


                DateTime dtAddTime = DateTime.Now;
                string addTime = dtAddTime.ToString("yyyyMMddHHmmss");

                //组织报文字符串
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("AppID", _Bast3PaySettingInfo.AppID); //应用ID
                // Sends the total of amount and attachAmount in cents. For example, 10.00 + 0.50
                // gives 1050. Convert.ToInt32 rounds a fractional cent to the nearest integer,
                // with ties going to the even value, so 12.345 becomes 1234. Totals above
                // int.MaxValue cents throw OverflowException.
                dictionary.Add("Amount", Convert.ToInt32((amount + attachAmount) * 100)); //金额 单位分
                dictionary.Add("Subject", subject); //展示信息
                dictionary.Add("OpenID", _Bast3PaySettingInfo.OpenID); //应用商户号
                dictionary.Add("Barcode", userBarcode); //用户ID
                // The "N" format already has no hyphens, so each call sends a fresh 32-character
                // hex value. The merchant's own reference travels in SheetNo.
                dictionary.Add("OrderNo", Guid.NewGuid().ToString("N").Replace("-", "")); //订单号
                dictionary.Add("SheetNo", sheetNo); //单号
                dictionary.Add("UserId", "telrovocashier"); //操作员号
                dictionary.Add("DeviceType", "01"); //设备类型
                dictionary.Add("manufacturer", _Bast3PaySettingInfo.modelNum); //模块品牌
                dictionary.Add("modelNum", _Bast3PaySettingInfo.manufacturer); //品牌型号
                //规则：参数名ASCII码从小到大排序（字典序）；

                string arg = "";

                #region 排序
                // Keys are sorted before joining because the signature is computed over this exact
                // string. Values are concatenated as-is, with no URL encoding.
                foreach (var key in dictionary.Keys.OrderBy(x => x))
                {
                    if (string.IsNullOrEmpty(arg))
                    {
                        arg = string.Concat(key, "=", dictionary[key]);
                    }
                    else
                    {
                        arg = string.Concat(arg, "&" + key, "=", dictionary[key]);
                    }
                }
                #endregion


                // The secret is appended only to the hashed text, never to the request body. The
                // MD5 hex digest is uppercased, and the same recipe is repeated in the query and
                // refund methods.
                string sign = Ixdenex.Global.MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(arg + "&AppSecret=" + _Bast3PaySettingInfo.Appsecret)).ToUpper();
                
                string result = "";
                string strErr = "";
                // Posts the form-style string with Sign appended. A true return means the HTTP
                // exchange succeeded and result holds the response body; otherwise strErr carries
                // the transport error.
                if (Ixdenex.Global.HttpHelper.Best3PayPostWebRequests
                    (_Bast3PaySettingInfo.PayUrl + "/pay", arg + "&Sign=" + sign, _Bast3PaySettingInfo.Encoding, ref strErr, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    // Code "0" means the gateway handled the call. trade_state then decides the
                    // outcome: VALID is a completed payment, "0" gives State 2 with the trade id,
                    // and anything else is a failure.
                    var Best3PayResultInfo = JsonTools.JavaJsonToObject<Best3PayResultInfo>(result);
                    if (Best3PayResultInfo != null)
                    {
                        if (Best3PayResultInfo.code == "0")
                        {
                            if (Best3PayResultInfo.trade_state == "VALID")
                            {
                                return new W82OrderResult
                                {
                                    State = 1,
                                    TradeNO = Best3PayResultInfo.trade_id,
                                    Desc = "支付成功"
                                };
                            }
                            else if (Best3PayResultInfo.trade_state == "0")
                            {
                                return new W82OrderResult
                                {
                                    State = 2,
                                    TradeNO = Best3PayResultInfo.trade_id,
                                    Desc = "现在支持"
                                };
                            }
                            // The gateway accepted the request, but the trade state is neither
                            // VALID nor "0". The state is translated through GetError and followed
                            // by the gateway's own message.
                            return new W82OrderResult
                            {
                                State = 0,
                                Desc = GetError(Best3PayResultInfo.trade_state) + Best3PayResultInfo.err_msg
                            };
                        }
                        // A non-zero code is translated through GetError. TradeNO is not filled on
                        // this path.
                        return new W82OrderResult
                        {
                            State = 0,
                            Desc = GetError(Best3PayResultInfo.code) + Best3PayResultInfo.err_msg
                        };
                    }
                }
                // Reached when the post fails, or when the body could not be parsed into a result
                // object. In the second case strErr may be empty.
                return new W82OrderResult
                {
                    State = -1,
                    Desc = strErr
                };
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Bast3PayHelper", "提交支付失败||" + ex);
                return new W82OrderResult
                {
                    State = -1,
                    Desc = ex.ToString()
                };
            }
        }




        /// <summary>
        /// 支付订单查询
        /// </summary>
        /// <param name="sheetNo">订单号</param>
        /// <returns>成功为支付信息，失败为null</returns>
        public static W82QueryResult QueryOrder(string sheetNo)
        {
            try
            {
                //组织报文字符串  
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("AppID", _Bast3PaySettingInfo.AppID); //应用ID
                // Each query carries a new random OrderNo, so the payment is identified by
                // SheetNo.
                dictionary.Add("OrderNo", Guid.NewGuid().ToString("N").Replace("-", "")); //订单号
                dictionary.Add("SheetNo", sheetNo); //单号
                dictionary.Add("UserId", "telrovocashier"); //操作员号

                string arg = "";
                //规则：参数名ASCII码从小到大排序（字典序）；
                foreach (var key in dictionary.Keys.OrderBy(x => x))//直接使用LINQ进行排序，而不是数组
                {
                    if (string.IsNullOrEmpty(arg))
                    {
                        arg = key + "=" + dictionary[key];
                    }
                    else
                    {
                        // Same sorted key=value joining as in payment, over four keys only.
                        arg += "&" + key + "=" + dictionary[key];
                    }
                }

                string result = "";
                string strErr = "";
                // Same signing recipe as payment: the sorted string plus "&AppSecret=" and the
                // secret, MD5-hashed and uppercased.
                string sign = Ixdenex.Global.MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(arg + "&AppSecret=" + _Bast3PaySettingInfo.Appsecret)).ToUpper();
                dictionary.Add("Sign", sign);

                arg = arg + "&Sign=" + sign;



                // Posts the signed form string to the /query path. The response is interpreted
                // exactly as for a payment.
                if (Ixdenex.Global.HttpHelper.Best3PayPostWebRequests
                    (_Bast3PaySettingInfo.PayUrl + "/query", arg, _Bast3PaySettingInfo.Encoding, ref strErr, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    var actionResult = Ixdenex.Global.JsonTools.JavaJsonToObject<Best3PayResultInfo>(result);

                    if (actionResult != null)
                    {
                        if (actionResult.code == "0")
                        {
                            if (actionResult.trade_state == "VALID")
                            {
                                return new W82QueryResult
                                {
                                    State = 1,
                                    TradeNO = actionResult.trade_id,
                                    Desc = "支付成功"
                                };
                            }
                            else if (actionResult.trade_state == "0")
                            {
                                return new W82QueryResult
                                {
                                    State = 2,
                                    TradeNO = actionResult.trade_id,
                                    Desc = "现在支持"
                                };
                            }
                            return new W82QueryResult
                            {
                                State = 0,
                                Desc = GetError(actionResult.trade_state) + actionResult.err_msg
                            };
                        }
                        // Unlike the payment method, a non-zero code still returns the trade id if
                        // the gateway sent one.
                        return new W82QueryResult
                        {
                            State = 0,
                            TradeNO = actionResult.trade_id,
                            Desc = GetError(actionResult.code) + actionResult.err_msg
                        };
                    }
                }
                // Transport failure or an unparsable body leads to State -1 with whatever error
                // text the HTTP helper produced.
                return new W82QueryResult
                {
                    State = -1,
                    Desc = strErr
                };


            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Bast3PayHelper", "支付查询失败||" + ex);
                return new W82QueryResult
                {
                    State = -1,
                    Desc = ex.ToString()
                };
            }
        }

        /// <summary>
        /// 退款订单
        /// </summary>
        /// <param name="sheetNo">订单号</param>
        /// <param name="reSheetNo">退货单号</param>
        /// <param name="orderAmount">退货金额</param>
        /// <returns></returns>
        public static W82RefundResult RefundOrder(string sheetNo, string reSheetNo, decimal orderAmount)
        {
            // Builds a refund request from the same settings and posts it to /refund. Only a
            // trade_state of REFUND counts as success.
            try
            {
                #region 报文

                //组织报文字符串  
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("AppID", _Bast3PaySettingInfo.AppID); //应用ID
                dictionary.Add("OrderNo", Guid.NewGuid().ToString("N").Replace("-", "")); //订单号
                dictionary.Add("SheetNo", sheetNo); //单号
                // When no refund sheet number is supplied, one is derived from the sale, e.g.
                // sheet "S001" becomes "RESHEETNOS001". Repeated refunds of the same sheet without
                // an explicit number therefore reuse one refund number.
                dictionary.Add("RefundSheetNo", string.IsNullOrEmpty(reSheetNo) ? "RESHEETNO" + sheetNo : reSheetNo); //退货单号
                dictionary.Add("UserId", "telrovocashier"); //操作员号
                dictionary.Add("OpenID", _Bast3PaySettingInfo.OpenID); //应用商户号
                // The refund amount in cents, as a string, since this dictionary holds strings
                // only. For example, 25.80 becomes "2580". Rounding and overflow behave as in
                // payment.
                dictionary.Add("RefundAmount", (Convert.ToInt32(orderAmount * 100)).ToString()); //退货金额
                dictionary.Add("DeviceType", "01"); //设备类型
                dictionary.Add("manufacturer", _Bast3PaySettingInfo.modelNum); //模块品牌
                dictionary.Add("modelNum", _Bast3PaySettingInfo.manufacturer); //品牌型号
                string arg = "";

                //规则：参数名ASCII码从小到大排序（字典序）；
                foreach (var key in dictionary.Keys.OrderBy(x => x))//直接使用LINQ进行排序，而不是数组
                {
                    if (string.IsNullOrEmpty(arg))
                    {
                        arg = key + "=" + dictionary[key];
                    }
                    else
                    {
                        arg += "&" + key + "=" + dictionary[key];
                    }
                }


                #endregion


                string result = "";
                string strErr = "";
                // Signed the same way as payment and query, over the sorted refund parameters.
                string sign = Ixdenex.Global.MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(arg + "&AppSecret=" + _Bast3PaySettingInfo.Appsecret)).ToUpper();
                dictionary.Add("Sign", sign);

                arg = arg + "&Sign=" + sign;


                if (Ixdenex.Global.HttpHelper.Best3PayPostWebRequests
                    (_Bast3PaySettingInfo.PayUrl + "/refund", arg, _Bast3PaySettingInfo.Encoding, ref strErr, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    var actionResult = Ixdenex.Global.JsonTools.JavaJsonToObject<Best3PayResultInfo>(result);
                    if (actionResult != null)
                    {
                        if (actionResult.code == "0")
                        {
                            // For a refund, the gateway reports success as trade_state REFUND
                            // rather than VALID.
                            if (actionResult.trade_state == "REFUND")
                            {
                                return new W82RefundResult()
                                {
                                    State = 1,
                                    TradeNO = actionResult.trade_id,
                                    Desc = "退款成功"
                                };
                            }
                            // The call was accepted but the refund state is something else. The
                            // state is translated and the gateway message appended, and no trade
                            // id is returned.
                            return new W82RefundResult
                            {
                                State = 0,
                                Desc = GetError(actionResult.trade_state) + actionResult.err_msg,
                            };
                        }
                        return new W82RefundResult()
                        {
                            State = 0,
                            TradeNO = actionResult.trade_id,
                            Desc = GetError(actionResult.code) + actionResult.err_msg
                        };
                    }
                }
                // Also returned when the response body could not be parsed, in which case strErr
                // may be empty.
                return new W82RefundResult
                {
                    State = -1,
                    Desc = strErr
                };

            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Bast3PayHelper", "退款失败||" + ex);
                return new W82RefundResult
                {
                    State = -1,
                    Desc = ex.ToString()
                };
            }
        }

        /// <summary>
        /// 查询退款
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        public static W82QueryResult QueryRefoundOrder(string sheetNo)
        {

            try
            {
                #region 报文

                //组织报文字符串
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("AppID", _Bast3PaySettingInfo.AppID); //应用ID
                dictionary.Add("OrderNo", Guid.NewGuid().ToString("N").Replace("-", "")); //订单号
                dictionary.Add("SheetNo", sheetNo); //单号
                dictionary.Add("UserId", "telrovocashier"); //操作员号

                string arg = "";

                //规则：参数名ASCII码从小到大排序（字典序）；
                foreach (var key in dictionary.Keys.OrderBy(x => x))//直接使用LINQ进行排序，而不是数组
                {
                    if (string.IsNullOrEmpty(arg))
                    {
                        arg = key + "=" + dictionary[key];
                    }
                    else
                    {
                        arg += "&" + key + "=" + dictionary[key];
                    }
                } 

                #endregion


                string result = "";
                string strErr = "";
                // The signature is computed over the sorted form string as in the other methods,
                // but the secret is appended under the name Appsecret.
                string sign = Ixdenex.Global.MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(arg + "&Appsecret=" + _Bast3PaySettingInfo.Appsecret)).ToUpper();
                // Sign has to be in the dictionary here, because this request sends the dictionary
                // itself rather than the form string.
                dictionary.Add("Sign", sign);

                arg = arg + "&Sign=" + sign;


                // The body is the dictionary serialized to JSON, Sign included, instead of the
                // key=value string used by the other three operations.
                if (Ixdenex.Global.HttpHelper.Best3PayPostWebRequests
                    (_Bast3PaySettingInfo.PayUrl + "/refund_query", Ixdenex.Global.JsonTools.JavaObjectToJson(dictionary), _Bast3PaySettingInfo.Encoding, ref strErr, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    var actionResult = Ixdenex.Global.JsonTools.JavaJsonToObject<Best3PayResultInfo>(result);

                    if (actionResult != null)
                    {
                        if (actionResult.code == "0")
                        {
                            // Here "VALID" or "REFUND" is the success state, and the message reused from
                            // payment is returned.
                            if (actionResult.trade_state == "VALID" || actionResult.trade_state == "REFUND")
                            {
                                return new W82QueryResult
                                {
                                    State = 1,
                                    TradeNO = actionResult.trade_id,
                                    Desc = "支付成功"
                                };
                            }
                            // Failure descriptions here come from GetError alone; the gateway's
                            // err_msg is not appended.
                            return new W82QueryResult
                            {
                                State = 0,
                                Desc = GetError(actionResult.trade_state),
                                TradeNO = actionResult.trade_id,
                            };
                        }
                        return new W82QueryResult
                        {
                            State = 0,
                            TradeNO = actionResult.trade_id,
                            Desc = GetError(actionResult.code)
                        };
                    }
                }
                // Transport failure or an unparsable reply gives State -1 with the helper's error
                // text.
                return new W82QueryResult
                {
                    State = -1,
                    Desc = strErr
                };


            }
            catch (Exception ex)
            {
                // Logged under the same message as a payment query failure, so log entries for the
                // two queries look alike.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Bast3PayHelper", "支付查询失败||" + ex);

                return new W82QueryResult
                {
                    State = -1,
                    Desc = ex.ToString()
                };
            }
        }
    }
}
