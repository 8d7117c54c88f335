/*
 * Sends a WeChat face-payment charge and maps the reply to a W82OrderResult, and also fetches the
 * face-payment auth info that a store terminal needs. Run fills a WxPayData request, calls
 * WxPayApi.Facepay for the branch, writes one pay-log line with the request and the reply, and
 * then sets State, Desc, Code and TradeNO from return_code, result_code and err_code. Merchant
 * settings come from WxPayConfig, keyed by the branch or store code. The only shared state is the
 * static IP cache, which GetIP fills on first use and which each request then sends as client_ip.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using Ixdenex.MiddleWare.Service.BLL.lib;
using Ixdenex.Alipay.Trade;
using System.Net;
using System.Web;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.Wechat.business
{
    /// <summary>
    /// 微信刷脸支付
    /// </summary>
    public class FacePay
    {
        /// <summary>
        /// Static cache of the local IPv4 address, shared by every call and filled by GetIP on
        /// first use.
        /// </summary>
        private static string IP ;
       
        // 获取IP地址值
        private static string GetIP()
        {
            try
            {
                // The DNS lookup runs only while the cache is empty, so later calls reuse the
                // stored value.
                if (string.IsNullOrEmpty(IP))
                {
                    System.Net.IPAddress[] host = (Dns.GetHostAddresses(Dns.GetHostName()));
                    // Each IPv4 address overwrites the previous one, so the last IPv4 address in
                    // the host's list is the one kept.
                    for (int i = 0; i < host.Length; i++)
                    {
                        IPAddress ip = host[i];
                        if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            IP = ip.ToString();
                        }
                    }
                }
                // A single space is not empty, so after a failed lookup or a host with no IPv4
                // address, the lookup is not tried again.
                if (string.IsNullOrEmpty(IP))
                {
                    IP = " ";
                }
            }
            catch
            {
                IP = " ";
            }

            return IP;
        }

        /// <summary>
        /// 刷脸支付
        /// </summary>
        /// <param name="branchNo">门店编码</param>
        /// <param name="terminalID">付款终端</param>
        /// <param name="sheetNO">商户订单号</param>
        /// <param name="body">交易描述</param>
        /// <param name="total_fee">金额（分）</param>
        /// <param name="face_code">人脸凭证</param>
        /// <param name="openid">用户标识</param>
        /// <param name="itemInfo">商品明细</param>
        /// <returns>交易结果</returns>
        public static W82OrderResult Run(string branchNo, string terminalID, string sheetNO, string body, int total_fee, string face_code, string openid, string itemInfo)
        {
            // State values set below: 1 paid, 2 already paid, 4 still paying or unknown, 0
            // refused, and -1 for a failed exchange or an exception. On every path TradeNO gets a
            // leading "|": empty becomes "|", and "T1" becomes "|T1".
            W82OrderResult result = new W82OrderResult();
            try
            {
                WxPayData data = new WxPayData();
                

                data.SetValue("face_code", face_code);       
                // An empty app_id in the branch's merchant settings sends the user id as openid;
                // otherwise it is sent as sub_openid.
                if (string.IsNullOrEmpty(WxPayConfig.GetWechatMch(branchNo).app_id))
                    data.SetValue("openid", openid);
                else
                    data.SetValue("sub_openid", openid);
               
                //交易描述
                data.SetValue("body", body);
                // goods_detail is sent only when item info is given and the NoUploadItem setting
                // is off. The item JSON first goes through WechatItemJsonRepair.
                if (!string.IsNullOrEmpty(itemInfo))
                {
                    if (!WxPayConfig.NoUploadItem)   //是否上传包含商品名或描述信息
                    {
                        data.SetValue("goods_detail", WechatItemJsonRepair.Repair(itemInfo));
                    }
                }
                data.SetValue("fee_type", "CNY");
                //终端号
                data.SetValue("device_info", branchNo + terminalID);
                data.SetValue("total_fee", (int)total_fee);
                //商户订单号 
                data.SetValue("out_trade_no", sheetNO);
                // device_info, set just above, joins the branch code and the terminal id, so "01"
                // and "T3" give "01T3".
                data.SetValue("client_ip", GetIP());

                // The time is taken before the call so that the log line shows both the send time
                // and the reply time.
                DateTime now = DateTime.Now;
                WxPayData resultData = WxPayApi.Facepay(branchNo, data, 30);

                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("req:" + now.ToString("yyyy-MM-dd HH:mm:ss") + " 接口返回: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " no: " + sheetNO + " " + data.ToUrl(), resultData.ToUrl());

                // A reply with no return_code is handled like an explicit FAIL. Desc takes the
                // value returned by the error logger, and the method returns at once without
                // reaching the signature check.
                if (!resultData.IsSet("return_code") || resultData.GetValue("return_code").ToString() == "FAIL")
                {
                    result.State = -1;
                    result.Code = resultData.GetValue("return_code")?.ToString();
                    result.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信条码:", "通信失败：" + resultData.ToPrintStr());
                    if (string.IsNullOrEmpty(result.TradeNO))
                        result.TradeNO = "|";
                    else
                        result.TradeNO = "|" + result.TradeNO;
                    return result;
                }

                // This runs only once return_code is present and is not FAIL. An exception thrown
                // here goes to the catch below and gives State -1.
                resultData.CheckSign();

                // Payment counts as done only when return_code and result_code are both SUCCESS.
                // When a bank_type is given, it is added after a "|", as in "支付成功|X".
                if (resultData.GetValue("return_code").ToString() == "SUCCESS" && resultData.GetValue("result_code").ToString() == "SUCCESS")
                {
                    result.State = 1;
                    result.Desc = "支付成功" + (resultData.GetValue("bank_type") == null ? "" : "|" + resultData.GetValue("bank_type").ToString());
                    result.Code = resultData.GetValue("return_code").ToString();
                    result.TradeNO = resultData.GetValue("transaction_id").ToString();
                    // A missing openid in the reply leaves BuyerLogonID empty instead of null.
                    result.BuyerLogonID = resultData.GetValue("openid") == null ? "" : resultData.GetValue("openid").ToString();

                    // A coupon_fee or cash_fee that is missing or cannot be parsed counts as 0.
                    decimal couponFree = 0;
                    if (!decimal.TryParse(resultData.GetValue("coupon_fee")?.ToString(), out couponFree))
                    {
                        couponFree = 0;
                    }
                    decimal cashFree = 0;
                    if (!decimal.TryParse(resultData.GetValue("cash_fee")?.ToString(), out cashFree))
                    {
                        cashFree = 0;
                    }
                    // Fen amounts become yuan through a float division. A coupon_fee of 150 and a
                    // cash_fee of 850 give "couponmoney":1.5 and "realmoney":8.5.
                    result.ExtendParams = "{\"hyinfo\":\"\",\"couponmoney\":" + (float)couponFree / 100 +
                        ",\"realmoney\":" + (float)cashFree / 100 +
                        ",\"showhyinfo\":0}";
                }
                else if (resultData.GetValue("err_code") != null)
                {
                    string _err_code = resultData.GetValue("err_code").ToString();
                    switch (_err_code)
                    {
                        // USERPAYING is the only listed code left as pending (4), so the caller
                        // must confirm the final result later.
                        case "USERPAYING":  //用户支付中
                            result.State = 4;
                            result.Desc = "用户支付中，请稍后确认支付结果：";
                            break;
                        // ORDERPAID gets its own State 2, which tells it apart from both a new
                        // success and a refusal.
                        case "ORDERPAID":
                            result.State = 2;
                            result.Desc = "订单已支付：";
                            break;
                        case "AUTHCODEEXPIRE":
                            result.State = 0;
                            result.Desc = "付款码已失效：";
                            break;
                        case "PARAM_ERROR":
                            result.State = 0;
                            result.Desc = "参数错误：";
                            break;
                        case "INVALID_REQUEST":
                            result.State = 0;
                            result.Desc = "商户验证配置错误：";
                            break;
                        case "NOAUTH":
                            result.State = 0;
                            result.Desc = "商户无此接口权限：";
                            break;
                        case "NOTENOUGH":
                            result.State = 0;
                            result.Desc = "余额不足：";
                            break;
                        case "NOTSUPORTCARD":
                            result.State = 0;
                            result.Desc = "不支持的卡类型：";
                            break;
                        case "ORDERCLOSED":
                            result.State = 0;
                            result.Desc = "订单已关闭：";
                            break;
                        case "ORDERREVERSED":
                            result.State = 0;
                            result.Desc = "订单已撤销：";
                            break;
                        case "AUTH_CODE_ERROR":
                            result.State = 0;
                            result.Desc = "付款凭证错误：";
                            break;
                        case "AUTH_CODE_INVALID":
                            result.State = 0;
                            result.Desc = "付款凭证无效：";
                            break;
                        case "XML_FORMAT_ERROR":
                            result.State = 0;
                            result.Desc = "XML格式错误：";
                            break;
                        case "REQUIRE_POST_METHOD":
                            result.State = 0;
                            result.Desc = "请使用POST方法：";
                            break;
                        case "SIGNERROR":
                            result.State = 0;
                            result.Desc = "签名错误：";
                            break;
                        case "LACK_PARAMS":
                            result.State = 0;
                            result.Desc = "缺少参数：";
                            break;
                        case "NOT_UTF8":
                            result.State = 0;
                            result.Desc = "编码格式错误：";
                            break;
                        case "BUYER_MISMATCH":
                            result.State = 0;
                            result.Desc = "支付帐号错误：";
                            break;
                        case "APPID_NOT_EXIST":
                            result.State = 0;
                            result.Desc = "APPID不存在：";
                            break;
                        case "MCHID_NOT_EXIST":
                            result.State = 0;
                            result.Desc = "商户号不存在：";
                            break;
                        case "OUT_TRADE_NO_USED":
                            result.State = 0;
                            result.Desc = "商户订单号重复：";
                            break;
                        case "APPID_MCHID_NOT_MATCH":
                            result.State = 0;
                            result.Desc = "APPID和商户号不匹配：";
                            break;
                        case "TRADE_ERROR":
                            result.State = 0;
                            result.Desc = "付款失败：";
                            break;
                        // Codes not listed above are treated as unknown and pending (4) instead of
                        // refused. Only this case copies err_code into Code, and Desc takes the
                        // error logger's return value.
                        default:
                            result.State = 4;
                            result.Code = resultData.GetValue("err_code").ToString();
                            result.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信条码:", "支付结果未知：" + resultData.ToPrintStr());
                            break;
                    }
                    // The ?. operator means a missing return_msg adds nothing to Desc.
                    result.Desc += resultData.GetValue("return_msg")?.ToString();
                }
                else
                {
                    // This is reached when the result is not SUCCESS and there is no err_code. A
                    // return_code other than FAIL is treated as pending (4), with any err_code_des
                    // placed after "支付失败|".
                    string _ret_code = resultData.GetValue("return_code").ToString();
                    if (_ret_code == "FAIL")
                    {
                        result.State = 0;
                        result.Desc = resultData.GetValue("err_code_des").ToString();
                    }
                    else
                    {
                        result.State = 4;
                        result.Desc = "支付失败|" + (resultData.GetValue("err_code_des") == null ? "" : resultData.GetValue("err_code_des"));
                    }
                }

                // The same "|" prefix rule as on the early-return and exception paths, so callers
                // always get TradeNO in the same form.
                if (string.IsNullOrEmpty(result.TradeNO))
                    result.TradeNO = "|";
                else
                    result.TradeNO = "|" + result.TradeNO;
            }
            catch (Exception ex)
            {
                // Any exception in building, sending, logging or reading the reply ends up here,
                // with State -1 and Desc set to the error logger's return value.
                result.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信条码:", "支付时错误：" + ex.Message);
                result.State = -1;
                if (string.IsNullOrEmpty(result.TradeNO))
                    result.TradeNO = "|";
                else
                    result.TradeNO = "|" + result.TradeNO;

            }

            return result;
        }


        /// <summary>
        /// Returns an anonymous object instead of a typed result. On success it holds status,
        /// authinfo, app_id and mch_id; on failure it holds status false and msg. store_id serves
        /// both as a request field and as the key for the merchant settings and the API call.
        /// </summary>
        public static object get_wxpayface_authinfo(string store_id,string store_name,string device_id, string rawdata)
        {
            try
            {
                WxPayData data = new WxPayData();

                data.SetValue("store_id", store_id);

               
                data.SetValue("store_name", store_name);
                   
                data.SetValue("device_id", device_id);
                
                data.SetValue("rawdata", rawdata); 

                // The call is keyed by store_id in the same way that Run keys Facepay by branchNo.
                WxPayData resultData = WxPayApi.get_wxpayface_authinfo(store_id, data, 30);

                var tag = resultData.GetValue("return_code").ToString();
                // Success needs both a SUCCESS return_code and an authinfo field. A SUCCESS reply
                // without authinfo goes to the failure branch.
                if (tag == "SUCCESS" && resultData.IsSet("authinfo"))
                {
                    WechatMchInfo merchant = WxPayConfig.GetWechatMch(store_id);
                    // mch_id uses the merchant's face_mch_id when it is set, and falls back to
                    // mch_id when it is empty.
                    return new 
                    { status = true,  authinfo = resultData.GetValue("authinfo") .ToString(), app_id = merchant.app_id, mch_id = string.IsNullOrEmpty(merchant.face_mch_id)?merchant.mch_id:merchant.face_mch_id};
                }
                else
                {
                    // msg holds the whole printed reply so that the caller can see why the request
                    // was refused.
                    return new { status = false, msg = resultData.ToPrintStr() };
                }
            }
            catch (Exception ex)
            {
               // msg carries the full exception text, including the stack trace, instead of only
               // the message.
               return new { status = false, msg = ex.ToString() };

            }
        }
    }
}
