/*
 * Wraps a payment gateway behind static methods for barcode Alipay payment, order query,
 * cancellation, refund and an order-data sync call. A static constructor reads the gateway
 * settings once from system options into a shared settings object, and every method casts that
 * object back to read the merchant id, keys, version, encoding and URLs. The first four methods
 * each build a form-style body, add an MD5 signature over that body with separators stripped plus
 * the merchant key, post it under the main URL, and map the JSON reply to a State. In every method
 * State -1 means the post failed or an exception was thrown, and 0 means the reply was rejected,
 * empty or not parsed. The sync method signs only a timestamp with the shop key and posts to its
 * own URL. Exceptions are logged to the database and returned in the result, never thrown to the
 * caller.
 */
using System;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Global;
using System.Linq;
using System.Text;
using Ixdenex.Alipay.Trade;
using Tiger.NewHandler;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL.NaHuaSuan
{
    /// <summary>
    /// 哪吒算支付业务主类
    /// </summary>
    class NaHuaSuanPayHelper
    {
        /// <summary>
        /// Holds the NaHuaSuanSettingInfo built by the static constructor, typed as object so every
        /// use casts it back; it stays null if that constructor fails.
        /// </summary>
        static object _NaHuaSuanSettingInfo;
        /// <summary>
        /// Runs once before first use and reads each setting with an empty-string default, except
        /// the encoding, which defaults to "utf-8". If any read or Encoding.GetEncoding throws, the
        /// error is logged and the field is never assigned. Each later call then fails on the cast
        /// and member access, and its catch returns State -1.
        /// </summary>
        static NaHuaSuanPayHelper()
        {
            try
            {
                NaHuaSuanSettingInfo setting = new NaHuaSuanSettingInfo();
                setting.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue(SysOption.MiddleWare, "");
                setting.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanSyncNotifyUrl", "");
                setting.MerchantId = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanMerchantId", "");
                setting.Key = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanMerchantKey", "");
                setting.ShopID = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanShopID", "");
                setting.ShopName = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanShopName", "");
                setting.ShopKey = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanShopKey", "");
                setting.SyncUrl = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanSyncUrl", "");
                setting.Version = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanVersion", "");
                setting.MainUrl = GlobalHelper._Global.GetSysOptionValue("NaHuaSuanMainUrl", "");
                setting.Encoding = System.Text.Encoding.GetEncoding(GlobalHelper._Global.GetSysOptionValue("NaHuaSuanEncoding", "utf-8"));
                _NaHuaSuanSettingInfo = setting;
            }
            catch(Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算支付初始化", "初始化异常：" + ex.ToString());
            }
        }
        /// <summary>
        /// Posts a barcode payment to "/alipay/pay" and maps the reply: 1 paid, 2 pending, 3
        /// failed, 0 rejected or unreadable, -1 expired channel, failed post or exception. The
        /// itemString argument must be a string or null, since the cast throws otherwise and the
        /// catch turns that into State -1.
        /// </summary>
        public static W82OrderResult SubmitOrderAndPay(object sheetNo, object subject, decimal amount, object userBarcode, object cashierNo, object branchNo, object terminalID,object itemString)
        {
            W82OrderResult result = new W82OrderResult();
            try
            {
                // An expiry date under either function-date key closes the channel. If the stored
                // value does not parse as a date, DateTime.Parse throws and the call ends with
                // State -1.
                if (GlobalHandler.Func_date.ContainsKey("NaHuaSuanTestRate") || GlobalHandler.Func_date.ContainsKey("NaHuaSuanTestOpenDate"))
                {
                    // When both keys exist, First takes whichever the dictionary enumerates first,
                    // so only one of the two dates is checked.
                    var date = DateTime.Parse(GlobalHandler.Func_date.Where(t => t.Key == "NaHuaSuanTestRate" ||t.Key== "NaHuaSuanTestOpenDate").First().Value);
                    if (DateTime.Now > date)
                    {
                        result.State = -1;//如果已经到期关闭支付通道
                        result.Desc = "哪吒算支付通道已到期";
                        return result;
                    }
                }

                // The fields are joined as they stand, with no URL encoding, and their order
                // matters because the signature is computed over this exact text.
                StringBuilder bodyData = new StringBuilder();
                bodyData.Append("authcode=" + userBarcode);
                bodyData.Append("&payChannel=alipay");
                // A null or empty itemString is sent as an empty value, so the field name still
                // appears in the body and in the signed text.
                bodyData.Append("&itemString=" + (string.IsNullOrEmpty((string)itemString)?"":itemString));
                bodyData.Append("&merchantId=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).MerchantId);
                bodyData.Append("&cashierNo=" + cashierNo);
                bodyData.Append("&tradeNo=" + sheetNo);
                bodyData.Append("&tradeType=barcode");
                bodyData.Append("&signType=MD5");
                bodyData.Append("&branchNo=" + branchNo);
                bodyData.Append("&body=" + subject);
                bodyData.Append("&terminalID=" + terminalID);
                bodyData.Append("&amount=" + amount);
                bodyData.Append("&version=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Version);
                // The signature takes the body built so far, trims it, and removes every "&" and
                // "=". It appends the merchant key, encodes the text with the configured encoding,
                // hashes it with MD5 and upper-cases the digest. For example "a=1&b=2" with key
                // "K" is signed as "a1b2K". Values that contain "&" or "=" lose those characters
                // in the signed text too.
                bodyData.Append("&sign=" + Ixdenex.Global.MD5Helper.GetMD5HashFromByte(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding.GetBytes(bodyData.ToString().Trim().Replace("&", "").Replace("=", "") + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Key)).ToUpper());
                string desc = "";
                string result_value = "";
                // PostWebRequest reports success as its return value and fills desc and
                // result_value through ref. A false return carries the transport message in desc,
                // which becomes the result's Desc.
                if (Ixdenex.Global.HttpHelper.PostWebRequest(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).MainUrl + "/alipay/pay", bodyData.ToString(), ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding, ref desc, ref result_value, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    if (string.IsNullOrEmpty(result_value))
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据为空";
                        return result;
                    }
                    // A null from the JSON parser is treated as an unreadable reply. That branch
                    // reports desc, which came from the transport layer, not from the reply body.
                    NaHuaSuanResultInfo resultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<NaHuaSuanResultInfo>(result_value);
                    if (resultInfo != null)
                    {
                        // Gateway code 1 means the call was accepted, and any other code is
                        // reported as State 0 with the code and message.
                        if (resultInfo.code != 1)
                        {
                            result.State = 0;
                            result.Desc = "错误码：" + resultInfo.code + ":" + resultInfo.msg;
                        }
                        else if (resultInfo.data == null)
                        {
                            // An accepted reply without order data still reports State 1, so
                            // callers see success. The raw reply is logged so the missing data can
                            // be checked later.
                            result.State = 1;
                            result.Desc = "返回订单信息为空：" + resultInfo.msg;
                            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算返回数据异常", "返回内容：" + result_value);
                        }
                        else
                        {
                            result.TradeNO = resultInfo.data.orderNo;
                            result.Desc = resultInfo.msg;
                            // If payState is none of the three listed values, State keeps whatever
                            // value the new W82OrderResult started with.
                            switch (resultInfo.data.payState)
                            {
                                case PayState.Pending:
                                    result.State = 2;
                                    break;
                                case PayState.Success:
                                    result.State = 1;
                                    break;
                                case PayState.Failed:
                                    result.State = 3;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据异常：" + desc;
                    }

                }
                else
                {
                    // Only failures inside the post helper reach this branch. A gateway rejection
                    // is reported as State 0, not -1.
                    result.State = -1;
                    result.Desc = desc;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算支付异常", "支付异常：" + ex.ToString());
                // The whole exception text, stack trace included, goes back to the caller in Desc.
                result = new W82OrderResult() { State = -1, Desc = ex.ToString() };
            }
            return result;
        }
        /// <summary>
        /// Asks "/alipay/query" for the state of a trade by its sheet number. Replies are mapped
        /// like a payment: 1 paid, 2 pending, 3 failed, 0 rejected, empty or unparsed, -1 post
        /// failure or exception.
        /// </summary>
        public static W82QueryResult QueryOrder(object sheetNo)
        {
            W82QueryResult result = new W82QueryResult();
            try
            {
                StringBuilder bodyData = new StringBuilder();
                bodyData.Append("merchantId=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).MerchantId);
                // rawTradeNo is sent empty and is left out of the signature by the first Replace
                // below.
                bodyData.Append("&rawTradeNo=");
                bodyData.Append("&tradeNo=" + sheetNo);
                bodyData.Append("&signType=MD5");
                bodyData.Append("&version=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Version);
                // "&rawTradeNo=" is removed whole before the separators, so neither its name nor
                // its empty value is signed. For example "merchantId=M&rawTradeNo=&tradeNo=T"
                // becomes "merchantIdMtradeNoT" before the key is appended.
                bodyData.Append("&sign=" + Ixdenex.Global.MD5Helper.GetMD5HashFromByte(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding.GetBytes(bodyData.ToString().Trim().Replace("&rawTradeNo=", "").Replace("&", "").Replace("=", "") + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Key)).ToUpper());
                string desc = "", result_value = "";
                if (Ixdenex.Global.HttpHelper.PostWebRequest(((NaHuaSuanSettingInfo)NaHuaSuanPayHelper._NaHuaSuanSettingInfo).MainUrl + "/alipay/query", bodyData.ToString(), ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding, ref desc, ref result_value, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    if (!string.IsNullOrEmpty(result_value))
                    {
                        NaHuaSuanResultInfo resultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<NaHuaSuanResultInfo>(result_value);
                        if (resultInfo != null)
                        {
                            if (resultInfo.code != 1)
                            {
                                result.State = 0;
                                result.Desc = "错误码：" + resultInfo.code + ":" + resultInfo.msg;
                            }
                            else if (resultInfo.data == null)
                            {
                                // As with payment, an accepted reply that lacks data counts as
                                // State 1, and the raw reply is logged.
                                result.State = 1;
                                result.Desc = "返回订单信息为空：" + resultInfo.msg;
                                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算返回数据异常", "返回内容：" + result_value);
                            }
                            else
                            {
                                result.TradeNO = resultInfo.data.orderNo;
                                result.Desc = resultInfo.msg;
                                switch (resultInfo.data.payState)
                                {
                                    case PayState.Pending:
                                        result.State = 2;
                                        break;
                                    case PayState.Success:
                                        result.State = 1;
                                        break;
                                    case PayState.Failed:
                                        result.State = 3;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            result.State = 0;
                            result.Desc = "哪吒算返回数据异常：" + desc;
                        }
                    }
                    else
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据为空";
                    }
                }
                else
                {
                    result.State = -1;
                    result.Desc = desc;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算支付异常", "查询异常：" + ex.ToString());
                result = new W82QueryResult() { State = -1, Desc = ex.ToString() };
            }
            return result;
        }

        /// <summary>
        /// Asks "/alipay/cancel" to cancel a trade and maps the reply with the same State values as
        /// payment and query.
        /// </summary>
        public static W82CancelResult CancelOrder(object sheetNo)
        {
            W82CancelResult result = new W82CancelResult();
            try
            {
                StringBuilder bodyData = new StringBuilder();
                bodyData.Append("merchantId=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).MerchantId);
                // The sheet number is sent as both rawTradeNo and tradeNo, so unlike the query
                // both names and the value are part of the signature.
                bodyData.Append("&rawTradeNo=" + sheetNo);
                bodyData.Append("&tradeNo=" + sheetNo);
                bodyData.Append("&signType=MD5");
                bodyData.Append("&version=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Version);
                // Removing "=" before "&" gives the same signed text as the other methods, because
                // the two replacements do not affect each other.
                bodyData.Append("&sign=" + Ixdenex.Global.MD5Helper.GetMD5HashFromByte(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding.GetBytes(bodyData.ToString().Trim().Replace("=", "").Replace("&", "") + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Key)).ToUpper());
                string desc = "", result_value = "";

                if (Ixdenex.Global.HttpHelper.PostWebRequest(((NaHuaSuanSettingInfo)NaHuaSuanPayHelper._NaHuaSuanSettingInfo).MainUrl + "/alipay/cancel", bodyData.ToString(), ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding, ref desc, ref result_value, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    if (!string.IsNullOrEmpty(result_value))
                    {
                        NaHuaSuanResultInfo resultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<NaHuaSuanResultInfo>(result_value);
                        if (resultInfo != null)
                        {
                            if (resultInfo.code != 1)
                            {
                                result.State = 0;
                                result.Desc = "错误码：" + resultInfo.code + ":" + resultInfo.msg;
                            }
                            else if (resultInfo.data == null)
                            {
                                // An accepted cancel with no order data reports State 1 and logs
                                // the raw reply with a cancel-specific label.
                                result.State = 1;
                                result.Desc = "撤单返回订单信息为空：" + resultInfo.msg;
                                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算返回数据异常", "撤单返回内容：" + result_value);
                            }
                            else
                            {
                                result.TradeNO = resultInfo.data.orderNo;
                                result.Desc = resultInfo.msg;
                                // The reported payState is mapped as in query: 1 for Success, 2
                                // for Pending, 3 for Failed. Any other value leaves State at its
                                // initial value.
                                switch (resultInfo.data.payState)
                                {
                                    case PayState.Success:
                                        result.State = 1;
                                        break;
                                    case PayState.Pending:
                                        result.State = 2;
                                        break;
                                    case PayState.Failed:
                                        result.State = 3;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            result.State = 0;
                            result.Desc = "哪吒算返回数据异常：" + desc;
                        }
                    }
                    else
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据为空";
                    }
                }
                else
                {
                    result.State = -1;
                    result.Desc = desc;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算支付异常", "撤单异常：" + ex.ToString());
                result = new W82CancelResult() { State = -1, Desc = ex.ToString() };
            }
            return result;
        }
        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        public static W82RefundResult RefundOrder(object sheetNo, decimal orderAmount)
        {
            // Requests a refund of orderAmount against the trade from "/alipay/refund". Gateway
            // code 1 gives State 1 whether or not order data came back, any other code gives State
            // 0, and post failures or exceptions give -1.
            W82RefundResult result = new W82RefundResult();
            try
            {
                // Every call creates a new refund number, so calling twice for one trade sends two
                // separate refund requests.
                Guid outRequestNo = Guid.NewGuid();
                // Removing the hyphens leaves the GUID's 32 hex digits, for example
                // "0f8fad5b-d9cb-469f-a165-70867728950e" becomes
                // "0f8fad5bd9cb469fa16570867728950e".
                string id = outRequestNo.ToString().Replace("-", "");
                StringBuilder bodyData = new StringBuilder();
                bodyData.Append("merchantId=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).MerchantId);
                bodyData.Append("&refundChannel=alipay");
                // Only this empty field is left out of the signature. The empty refundReason,
                // operatorId and storeId fields below lose just their "&" and "=", so their names
                // stay in the signed text.
                bodyData.Append("&rawTradeNo=");
                bodyData.Append("&tradeNo=" + sheetNo);
                bodyData.Append("&refundNo=" + id);
                // The decimal is written with its own scale through string concatenation, so
                // 12.50m is sent as "12.50". The signature covers that same text.
                bodyData.Append("&amount=" + orderAmount);
                bodyData.Append("&refundReason=");
                bodyData.Append("&signType=MD5");
                bodyData.Append("&operatorId=");
                bodyData.Append("&storeId=");
                bodyData.Append("&version=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Version);
                // The MD5 digest here is appended without the ToUpper call used in the other
                // requests, so it is sent in whatever case the helper returns.
                bodyData.Append("&sign=" + Ixdenex.Global.MD5Helper.GetMD5HashFromByte(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding.GetBytes(bodyData.ToString().Trim().Replace("&rawTradeNo=", "").Replace("&", "").Replace("=", "") + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Key)));
                string desc = "";
                string result_value = "";
                if (Ixdenex.Global.HttpHelper.PostWebRequest(((NaHuaSuanSettingInfo)NaHuaSuanPayHelper._NaHuaSuanSettingInfo).MainUrl + "/alipay/refund", bodyData.ToString(), ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding, ref desc, ref result_value, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    if (string.IsNullOrEmpty(result_value))
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据为空";
                        return result;
                    }
                    NaHuaSuanResultInfo resultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<NaHuaSuanResultInfo>(result_value);
                    if (resultInfo != null)
                    {
                        // The refund result carries no payState. Code 1 alone decides success, and
                        // TradeNO is filled only when data is present.
                        if (resultInfo.code == 1)
                        {
                            if (resultInfo.data != null)
                                result.TradeNO = resultInfo.data.orderNo;
                            result.Desc = resultInfo.msg;
                            result.State = 1;
                        }
                        else
                        {
                            result.State = 0;
                            result.Desc = "错误码：" + resultInfo.code + ":" + resultInfo.msg;
                        }
                    }
                    else
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据异常：" + desc;
                    }
                }
                else
                {
                    result.State = -1;
                    result.Desc = desc;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算支付异常", "退款异常：" + ex.ToString());
                result = new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }
            return result;
        }
        /// <summary>
        /// 哪吒算数据通知
        /// </summary>
        /// <returns></returns>
        public static W82OrderResult NaHuaSuanSyncOrder(object sheetNo, object vipMobile, object createTime, object payTime, decimal otherAmount, decimal nahuasuanAmount, decimal totalAmount, decimal payAmount, object itemString)
        {
            // Sends order details to the sync URL's "/orders" endpoint and returns State 1 with
            // the reply's payAdFee in Desc and orderNum in TradeNO when errCode is 0. Other
            // errCodes give State 0, and post failures or exceptions give -1.
            W82OrderResult result = new W82OrderResult();
            try
            {
                // Every field, the last one included, ends with "&". The whole list is sent as the
                // value of orderData without escaping and is not part of any signature.
                StringBuilder bodyData = new StringBuilder();
                bodyData.Append("partnerAmount=" + nahuasuanAmount + "&");
                bodyData.Append("gmtCreate=" + createTime + "&");
                bodyData.Append("otherAmt=" + otherAmount + "&");
                bodyData.Append("payAmount=" + payAmount + "&"); ;
                bodyData.Append("gmtPayment=" + payTime + "&");
                // As in payment, itemString must be a string or null, or the cast throws and the
                // call returns State -1.
                bodyData.Append("orderItems=" + (string.IsNullOrEmpty((string)itemString) ? "" : itemString) + "&");
                bodyData.Append("shopID=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).ShopID + "&");
                bodyData.Append("shopName=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).ShopName + "&");
                bodyData.Append("totalAmount=" + totalAmount + "&");
                bodyData.Append("tradeNO=" + sheetNo + "&");
                bodyData.Append("vipMobile=" + vipMobile + "&");

                // The timestamp is local time in 14-digit yyyyMMddHHmmss form, and the same value
                // is both signed and sent.
                string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                // Only the timestamp and the shop key are signed, as
                // "timestamp=<value>&key=<ShopKey>". The result is an upper-cased MD5 digest in
                // the configured encoding.
                var sign = Ixdenex.Global.MD5Helper.GetMD5HashFromByte(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding.GetBytes("timestamp=" + timestamp + "&key=" + ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).ShopKey)).ToUpper();
                string bodyString = "timestamp=" + timestamp + "&sign=" + sign;
                string desc = "", resultString = "";
                // Uses PostWebRequests, not the PostWebRequest used elsewhere. The timestamp and
                // signature travel in the query string and the order data travels in the body.
                if (Ixdenex.Global.HttpHelper.PostWebRequests(((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).SyncUrl + "/orders?" + bodyString, "orderData=" + bodyData.ToString() + "&", ((NaHuaSuanSettingInfo)_NaHuaSuanSettingInfo).Encoding, ref desc, ref resultString, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    if (string.IsNullOrEmpty(resultString))
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据为空";
                        return result;
                    }
                    NaHuaSuanResultSyncInfo resultInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<NaHuaSuanResultSyncInfo>(resultString);
                    if (resultInfo != null)
                    {
                        // This reply type reports success with errCode 0, while the payment
                        // replies use code 1.
                        if (resultInfo.errCode == 0)
                        {
                            result.State = 1;
                            // Reading result.payAdFee assumes result is present whenever errCode
                            // is 0. If it is null, the exception is caught and returned as State
                            // -1.
                            result.Desc = resultInfo.result.payAdFee.ToString();
                            result.TradeNO = resultInfo.result.orderNum;
                        }
                        else
                        {
                            result.State = 0;
                            result.Desc = "错误码：" + resultInfo.errCode + ":" + resultInfo.errMsg;
                        }
                    }
                    else
                    {
                        result.State = 0;
                        result.Desc = "哪吒算返回数据异常：" + desc;
                    }
                }
                else
                {
                    result.State = -1;
                    result.Desc = desc;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("哪吒算支付异常", "数据通知异常：" + ex.ToString());
                result = new W82OrderResult() { State = -1, Desc = ex.ToString() };
            }
            return result;
        }
    }
}
