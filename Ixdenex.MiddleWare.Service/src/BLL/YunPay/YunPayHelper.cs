/*
 * Runs checkout payments against a card payment gateway: a deduction for inventory-count sheets, a
 * barcode-scan purchase, and query, cancel and refund of orders. Each public method builds a
 * dictionary of request fields from Config._YunPaySettingInfo and its arguments, signs it with
 * AcpService, posts it to a configured URL, checks the reply's signature and maps respCode to an
 * integer State plus a Desc text. A static constructor starts a background thread that asks
 * RalriTixHelper whether the configured merchant number is authorized and keeps the answer in
 * static fields shared by all callers. The two payment methods refuse to send while that flag is
 * false. Exceptions inside the try blocks are logged to the database and returned as State -1 with
 * the exception text instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Tiger.NewHandler.Tools;
using Ixdenex.Open.Abstract;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using RalriTix.ClientModels;
using Tiger.NewHandler;

namespace Ixdenex.MiddleWare.Service.BLL.YunPay
{
    public class YunPayHelper
    {
        private static YunPaySettingInfo _YunPaySettingInfo;

        /// <summary>
        /// Shared authorization flag written by the background check and read by both payment
        /// methods. It starts false, so payments are refused until the first check completes with
        /// an authorized answer.
        /// </summary>
        private static bool AllowPayState;

        /// <summary>
        /// Text returned as Desc whenever a payment is refused because AllowPayState is false.
        /// </summary>
        private static string AllowPayStateMsg;

        /// <summary>
        /// Runs once, on first use of the class, so the authorization check starts in the
        /// background before or alongside the first payment call. IsBackground keeps the thread
        /// from holding the process open.
        /// </summary>
        static YunPayHelper()
        {
            new Thread(GetOtherISVShopState) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Asks the platform whether this merchant number may use the gateway and stores the answer
        /// in AllowPayState. On any exception it logs the error, marks payment as not allowed,
        /// waits 60 seconds and starts the check again on a new background thread. It repeats this until a call
        /// completes without throwing.
        /// </summary>
        private static void GetOtherISVShopState()
        {
            try
            {
                // The merchant number is sent as a one-element JSON array built from the list.
                List<string> list = new List<string>();
                list.Add(Config._YunPaySettingInfo.MerId);
                ResultInfo resultInfo = RalriTixHelper.CheckAlipayOtherISVShopPay(JsonTools.JavaObjectToJson(list), 1);
                if (resultInfo.State)
                {
                    // The reply is a single string; if the merchant number does not appear in it
                    // at all, the merchant is treated as not authorized.
                    if (resultInfo.Result.Contains(Config._YunPaySettingInfo.MerId))
                    {
                        // The reply is split on ';' and every segment containing the merchant
                        // number sets the flag by whether that segment also contains "TRUE". If
                        // several segments match, the last one decides; a segment with the number
                        // but no "TRUE" sets false.
                        string[] strArr = resultInfo.Result.Split(';');

                        foreach (string s in strArr)
                        {
                            if (s.Contains(Config._YunPaySettingInfo.MerId))
                            {
                                AllowPayState = s.Contains("TRUE");
                            }
                        }
                    }
                    else
                    {
                        AllowPayState = false;
                    }
                }
                else
                {
                    AllowPayState = false;
                }
                // The message is set whatever the outcome, but it is only shown to callers when
                // AllowPayState is false.
                AllowPayStateMsg = "银联商户号【" + Config._YunPaySettingInfo.MerId + "】未授权使用银联支付接口";
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("GetOtherISVShopState异常", "数据：" + ex.ToString());
                AllowPayState = false;
                AllowPayStateMsg = "银联商户号【" + Config._YunPaySettingInfo.MerId + "】未授权使用银联支付接口";
                // Retries after one minute on a fresh thread; the failing thread then ends. Until
                // a retry succeeds, every payment call is refused with AllowPayStateMsg.
                Thread.Sleep(60000);
                new Thread(GetOtherISVShopState) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// 盘点单扣款
        /// </summary>
        public static W82PartialOrderResult SubmitPartialOrder(string sheetNo, string subject, decimal amount, string branchNo, string terminalID, string payTime)
        {
            // A null or empty payTime is replaced with local time as 14 digits, year through
            // seconds. One pass is enough, since the formatted string is never empty. The value
            // becomes TxnTime and is returned in Code.
            while (string.IsNullOrEmpty(payTime))
            {
                payTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            }

            try
            {
                // Unlike SubmitOrderAndPay this does not wait for the background check, so a call
                // made before that check finishes is refused at once.
                if (!AllowPayState)
                {
                    W82PartialOrderResult orderResult = new W82PartialOrderResult();
                    orderResult.State = -1;
                    orderResult.Desc = AllowPayStateMsg;
                    return orderResult;
                }

                // TxnAmt is in cents: Convert.ToInt32 rounds amount * 100 to the nearest integer
                // with ties to even, so 12.30 gives "1230" and 12.345 gives "1234". An amount
                // beyond the int range throws OverflowException, which the catch turns into State
                // -1.
                Dictionary<string, string> dataDic = new Dictionary<string, string>
                {
                    {"Version",Config._YunPaySettingInfo.Version},
                    {"Encoding",Config._YunPaySettingInfo.Encoding},
                    {"SignMethod",Config._YunPaySettingInfo.SignMethod},
                    {"TxnType","01"},
                    {"TxnSubType","07"},
                    {"BizType","000000"},
                    {"Channeltype","07"},
                    {"BackUrl","" },
                    {"AccessType","0"},
                    {"CurrencyCode","156" },
                    {"MerId",Config._YunPaySettingInfo.MerId },
                    {"OrderId",sheetNo},
                    {"TxnTime",payTime},
                    {"TxnAmt", Convert.ToInt32(amount * 100).ToString()},
                };

                // Every request field is placed in the dictionary before it is signed, and the
                // same dictionary is then posted.
                AcpService.Sign(dataDic, Encoding.UTF8);

                string url = Config._YunPaySettingInfo.BackTransUrl;

                Dictionary<string, string> rspData = AcpService.Post(dataDic, url, Encoding.UTF8);
                W82PartialOrderResult result;

                // An empty reply dictionary is treated as a communication failure and returns
                // State 0, not -1.
                if (rspData.Count == 0)
                {
                    result = new W82PartialOrderResult();
                    result.State = 0;
                    result.Desc = "通讯异常！";
                    return result;
                }
                else
                {
                    if (AcpService.Validate(rspData, Encoding.UTF8).State)
                    {
                        // The Dictionary indexer throws KeyNotFoundException if respCode is
                        // missing, which ends in the catch block with State -1. The same holds for
                        // respMsg in the failure branch.
                        string respCode = rspData["respCode"];
                        if ("00" == respCode)
                        {
                            result = new W82PartialOrderResult();
                            result.State = 1;
                            result.Desc = "交易成功！";
                            // queryId is optional in the reply and becomes an empty string when
                            // absent. It is the value later passed as tradeNo to CancelOrder or
                            // RefundOrder.
                            result.TradeNO = rspData.ContainsKey("queryId") ? rspData["queryId"] : "";
                            // Code carries the TxnTime that was sent, which QueryOrder,
                            // CancelOrder and RefundOrder need as payTime.
                            result.Code = payTime;
                            return result;
                        }
                        else
                        {
                            result = new W82PartialOrderResult();
                            result.State = 0;
                            result.Desc = "支付失败！" + rspData["respMsg"];
                            return result;
                        }
                    }
                    else
                    {
                        result = new W82PartialOrderResult();
                        result.State = 0;
                        result.Desc = "验签失败！";
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("盘点支付异常", "数据：" + ex.ToString());
                W82PartialOrderResult result = new W82PartialOrderResult();
                result.State = -1;
                result.Desc = ex.ToString();
                result.Code = payTime;
                return result;

            }
        }

        /// <summary>
        /// 一网通下单扣款
        /// </summary>
        public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string payTime)
        {
            // Before anything is sent, an operation date found under either key is compared with
            // the current time, and once that date has passed the payment is refused with State
            // -1. This check sits outside the try block, so a value DateTime.Parse cannot read
            // throws to the caller instead of becoming a result.
            if (GlobalHandler.Func_date.ContainsKey("ProduceOperDate") || GlobalHandler.Func_date.ContainsKey("OperDate"))
            {
                // If both keys exist, whichever the enumeration yields first supplies the date.
                KeyValuePair<string, string> poPair = GlobalHandler.Func_date.Where(kv => kv.Key == "ProduceOperDate" || kv.Key == "OperDate").First();
                String operDate = poPair.Value;

                if (DateTime.Now > DateTime.Parse(operDate))
                {
                    W82OrderResult orderResult = new W82OrderResult();
                    orderResult.State = -1;
                    orderResult.Desc = "测试台禁用银联支付";

                    return orderResult;
                }
            }

            if (string.IsNullOrEmpty(payTime))
            {
                DateTime dtTime = DateTime.Now;
                payTime = dtTime.ToString("yyyyMMddHHmmss");
            }

            try
            {
                // Waits at most once for authorization. On the first pass, if the flag is false,
                // it sleeps 3 seconds and sets isPosing. On the second pass it exits whether or
                // not the flag has turned true. This gives the startup background check a short
                // time to finish before the request is refused.
                bool isPosing = false;
                while (true)
                {
                    if (AllowPayState)
                    {
                        break;
                    }
                    if (isPosing)
                    {
                        break;
                    }
                    Thread.Sleep(3 * 1000);
                    isPosing = true;
                }

                if (!AllowPayState)
                {
                    W82OrderResult orderResult = new W82OrderResult();
                    orderResult.State = -1;
                    orderResult.Desc = AllowPayStateMsg;
                    return orderResult;
                }

                // Stays null until one of the branches below creates the result.
                W82OrderResult result = default(W82OrderResult);

                Dictionary<string, string> dataDic = new Dictionary<string, string>();


                dataDic["Version"] = Config._YunPaySettingInfo.Version;
                dataDic["Encoding"] = Config._YunPaySettingInfo.Encoding;
                dataDic["SignMethod"] = Config._YunPaySettingInfo.SignMethod;
                dataDic["TxnType"] = "01";//交易类型 01：消费
                dataDic["TxnSubType"] = "01";//交易子类 01：自助消费
                dataDic["BizType"] = "000000";//业务类型
                dataDic["Channeltype"] = "07";//渠道类型，这个字段区分B2C网关支付和手机wap支付；07：PC,平板 08：手机
                // The notification address is a literal here, while the transaction endpoint comes
                // from settings.
                dataDic["BackUrl"] = "http://www.shop.example/WMS25/API/BackUrl";//通知url，根据具体业务请改为自己的。
                // AccessType is read from settings here, whereas SubmitPartialOrder, CancelOrder
                // and RefundOrder send the literal "0".
                dataDic["AccessType"] = Config._YunPaySettingInfo.AccessType;    //接入类型，商户接入固定填0，不需修改        
                dataDic["PayMethod"] = "01";
                dataDic["CurrencyCode"] = "156";//交易币种
                dataDic["MerId"] = Config._YunPaySettingInfo.MerId;//商户号码，请改自己的测试商户号
                dataDic["OrderId"] = sheetNo;//商户订单号，8-32位数字字母，不能含“-”或“_”，可以自行定制规则
                dataDic["TxnTime"] = payTime;//订单发送时间
                // Same cents conversion and rounding as in SubmitPartialOrder.
                dataDic["TxnAmt"] = Convert.ToInt32(amount * 100).ToString();//交易金额
                dataDic["AuthCode"] = userBarcode;//authCode：二维码

                // terminalID may carry two parts separated by '^'. The part before it is joined to
                // branchNo and left-padded with zeros to 8 characters. For example, branchNo "12"
                // and terminalID "34^ABC" give DeivceNo "00001234". Longer strings are sent
                // unpadded. A null terminalID throws here and ends in the catch block.
                if (terminalID.Contains("^"))
                {
                    dataDic["DeivceNo"] = (branchNo + terminalID.Split('^')[0]).PadLeft(8, '0');//商户ID+店ID+机器ID;
                }
                else
                {
                    dataDic["DeivceNo"] = (branchNo + terminalID).PadLeft(8, '0');//商户ID+店ID+机器ID;
                }

                // Only the '^' form adds TerminalID, a JSON object holding the second segment.
                // Given "34^ABC" it is {"deviceID":"ABC"}. Without '^' the field is left out of
                // the request.
                if (terminalID.Contains("^"))
                {
                    dataDic["TerminalID"] = "{\"deviceID\":\"" + terminalID.Split('^')[1] + "\"}";
                }

                AcpService.Sign(dataDic, Encoding.UTF8);

                string url = Config._YunPaySettingInfo.BackTransUrl;

                Dictionary<string, string> rspData = AcpService.Post(dataDic, url, Encoding.UTF8);

                if (rspData.Count == 0)
                {
                    result = new W82OrderResult();
                    result.State = 0;
                    result.Desc = "通讯异常！";
                    return result;
                }

                if (AcpService.Validate(rspData, Encoding.UTF8).State)
                {
                    string respCode = rspData["respCode"];
                    if ("00" == respCode)
                    {
                        result = new W82OrderResult();
                        // Success is State 2 here, while SubmitPartialOrder reports success as 1.
                        // Callers must check the value that matches the method they called.
                        result.State = 2;
                        result.Desc = "交易成功！";
                        result.TradeNO = rspData.ContainsKey("queryId") ? rspData["queryId"] : "";
                        result.Code = payTime;
                    }
                    else if ("03" == respCode || "04" == respCode || "05" == respCode)
                    {
                        result = new W82OrderResult();
                        result.State = 4;
                        result.Desc = "系统繁忙或网络异常，交易结果未知！";
                        result.Code = payTime;
                    }
                    else
                    {
                        result = new W82OrderResult();
                        result.State = 0;
                        result.Desc = "支付失败！" + rspData["respMsg"];
                    }

                    return result;
                }
                else
                {
                    result = new W82OrderResult();
                    result.State = 0;
                    result.Desc = "验签失败！";
                    return result;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("银联消费异常", "数据：" + ex.ToString());
                W82OrderResult result = new W82OrderResult();
                result.State = -1;
                result.Desc = ex.ToString();
                result.Code = payTime;
                return result;
            }
        }

        /// <summary>
        /// 查询订单
        /// </summary>
        public static W82QueryResult QueryOrder(string sheetNo, string payTime)
        {
            try
            {
                Dictionary<string, string> data2 = new Dictionary<string, string>();

                data2["Version"] = Config._YunPaySettingInfo.Version;
                data2["Encoding"] = Config._YunPaySettingInfo.Encoding;//参照商户接口规范
                data2["SignMethod"] = Config._YunPaySettingInfo.SignMethod;
                data2["TxnType"] = "00";                    //交易类型 ，00：查询
                data2["TxnSubType"] = "00";                 //交易子类，默认00
                data2["BizType"] = "000000";                //业务类型，000000
                data2["AccessType"] = Config._YunPaySettingInfo.AccessType;    //接入类型，商户接入固定填1，不需修改
                data2["Channeltype"] = "07";                //渠道类型，这个字段区分B2C网关支付和手机wap支付；07：PC,平板 08：手机
                data2["OrderId"] = sheetNo;                 //商户订单号
                data2["MerId"] = Config._YunPaySettingInfo.MerId;    //商户号码
                data2["TxnTime"] = payTime;                 //订单发送时间

                // The query is posted to SingleQueryUrl, not to BackTransUrl like the other
                // requests.
                AcpService.Sign(data2, Encoding.UTF8);//签名，商户接入调用此方法

                String url = Config._YunPaySettingInfo.SingleQueryUrl;

                Dictionary<string, string> rspData = AcpService.Post(data2, url, Encoding.UTF8);
                W82QueryResult result = default(W82QueryResult);

                if (rspData.Count != 0)
                {
                    W82RetMsg retMsg = AcpService.Validate(rspData, Encoding.UTF8);
                    if (retMsg.State)
                    {
                        String respCode = rspData["respCode"];
                        // respCode only says whether the query itself succeeded. The original
                        // transaction's outcome is read from origRespCode, and a missing
                        // origRespCode throws and ends as State -1.
                        if ("00" == respCode)
                        {
                            String origRespCode = rspData["origRespCode"];
                            if ("00" == origRespCode)
                            {
                                result = new W82QueryResult();
                                result.State = 1;
                                result.Desc = "查询成功！";
                                return result;
                            }
                            else if ("03" == origRespCode || "04" == origRespCode || "05" == origRespCode || "01" == origRespCode || "02" == origRespCode || "77" == origRespCode || "A6" == origRespCode)
                            {
                                result = new W82QueryResult();
                                result.State = 2;
                                result.Desc = "交易处理中，结果未知！";
                                return result;
                            }
                            else
                            {
                                result = new W82QueryResult();
                                result.State = 0;
                                result.Desc = "原交易失败：" + rspData["origRespMsg"];
                                return result;
                            }
                        }
                        else if ("03" == respCode || "04" == respCode || "05" == respCode)
                        {
                            result = new W82QueryResult();
                            result.State = 2;
                            result.Desc = "系统繁忙或网络异常，请通过查询确认支付结果。";
                            return result;
                        }
                        else
                        {
                            result = new W82QueryResult();
                            result.State = 0;
                            result.Desc = "查询失败！" + rspData["respMsg"];
                            return result;
                        }
                    }
                    else
                    {
                        // Unlike the other methods, a signature failure here returns the message
                        // from Validate rather than a fixed text.
                        result = new W82QueryResult();
                        result.State = 0;
                        result.Desc = retMsg.Msg;
                        return result;
                    }
                }
                else
                {
                    result = new W82QueryResult();
                    result.State = 0;
                    result.Desc = "通信异常！";
                    return result;
                }

            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("银联查询订单异常", "数据：" + ex.ToString());
                W82QueryResult result = new W82QueryResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }
        /// <summary>
        /// 撤销订单
        /// </summary>
        public static W82CancelResult CancelOrder(string tradeNo, string sheetNo, string payTime, decimal amount)
        {

            try
            {
                Dictionary<string, string> data2 = new Dictionary<string, string>();

                data2["Version"] = Config._YunPaySettingInfo.Version;
                data2["Encoding"] = Config._YunPaySettingInfo.Encoding;
                data2["SignMethod"] = Config._YunPaySettingInfo.SignMethod;

                /***以下信息非特殊情况不需要改动***/
                data2["TxnType"] = "31";                 //交易类型 
                data2["TxnSubType"] = "00";               //交易子类型  
                data2["BizType"] = "000000";              //业务类型
                data2["Channeltype"] = "07";              //渠道类型，07-PC，08-手机
                data2["BackUrl"] = "http://www.shop.example/WMS25/API/BackUrl";

                /***商户接入参数***/
                data2["AccessType"] = "0";                 //接入类型，商户接入固定填0，不需修改
                // The cancel request is sent under its own order number, the current time as 14
                // digits, rather than under sheetNo.
                data2["OrderId"] = DateTime.Now.ToString("yyyyMMddHHmmss");                 //商户订单号,8-32位数字字母，不能含“-”或“_”，可以自行定制规则，重新产生
                data2["MerId"] = Config._YunPaySettingInfo.MerId;                    //商户号码
                data2["TxnTime"] = DateTime.Now.ToString("yyyyMMddHHmmss");               //订单发送时间，格式为YYYYMMDDhhmmss，不能提前于原始订单发送时间，可以取系统当前时间
                // The cancel amount is converted to cents with the same rounding as the payment
                // methods.
                data2["TxnAmt"] = Convert.ToInt32(amount * 100).ToString();;                 //交易金额

                string origQryId = tradeNo;
                string origOrderId = sheetNo;
                string origTxnTime = payTime;
                if (origQryId != "")
                {
                    data2["OrigQryId"] = origQryId;              //原消费的queryId，可以从查询接口或者通知接口中获取
                }
                if (origOrderId != "")
                {
                    data2["Orderid"] = origOrderId;
                }
                if (origTxnTime != "")
                {
                    data2["OrigTxnTime"] = origTxnTime;
                }

                AcpService.Sign(data2, Encoding.UTF8);

                string url = Config._YunPaySettingInfo.BackTransUrl;

                Dictionary<string, string> rspData = AcpService.Post(data2, url, Encoding.UTF8);
                if (rspData.Count != 0)
                {
                    if (AcpService.Validate(rspData, Encoding.UTF8).State)
                    {
                        string respCode = rspData["respCode"];//00代表交易成功
                        if (respCode == "00")
                        {
                            W82CancelResult result = new W82CancelResult();
                            result.State = 1;
                            result.Desc = "撤销成功！";
                            return result;
                        }
                        else if (respCode == "03" || respCode == "04" || respCode == "05")
                        {
                            W82CancelResult result = new W82CancelResult();
                            result.State = -1;
                            result.Desc = "系统繁忙或网络异常，请通过查询确认支付结果。";
                            return result;
                        }
                        else
                        {
                            W82CancelResult result = new W82CancelResult();
                            result.State = 0;
                            result.Desc = "交易失败！" + rspData["respMsg"];
                            return result;
                        }
                    }
                    else
                    {
                        W82CancelResult result = new W82CancelResult();
                        result.State = 0;
                        result.Desc = "验签失败！";
                        return result;
                    }
                }
                else
                {
                    W82CancelResult result = new W82CancelResult();
                    result.State = 0;
                    result.Desc = "通讯异常！";
                    return result;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("银联消费异常", "数据：" + ex.ToString());
                W82CancelResult result = new W82CancelResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// 退款单
        /// </summary>
        public static W82RefundResult RefundOrder(string tradeNo, string sheetNo, string payTime, decimal amount)
        {

            try
            {
                Dictionary<string, string> data2 = new Dictionary<string, string>();

                data2["Version"] = Config._YunPaySettingInfo.Version;
                data2["Encoding"] = Config._YunPaySettingInfo.Encoding;
                data2["SignMethod"] = Config._YunPaySettingInfo.SignMethod;
                /***以下信息非特殊情况不需要改动***/
                data2["TxnType"] = "04";                 //交易类型 
                data2["TxnSubType"] = "00";               //交易子类型  
                data2["BizType"] = "000000";              //业务类型
                data2["Channeltype"] = "07";              //渠道类型，07-PC，08-手机
                data2["BackUrl"] = "http://www.shop.example/WMS25/API/BackUrl";

                /***商户接入参数***/
                data2["AccessType"] = "0";                 //接入类型，商户接入固定填0，不需修改
                // Unlike CancelOrder, the refund request reuses sheetNo as its own OrderId, while
                // TxnTime is the current time.
                data2["OrderId"] = sheetNo;                 //商户订单号,8-32位数字字母，不能含“-”或“_”，可以自行定制规则，重新产生
                data2["MerId"] = Config._YunPaySettingInfo.MerId;                    //商户号码
                data2["TxnTime"] = DateTime.Now.ToString("yyyyMMddHHmmss");               //订单发送时间，格式为YYYYMMDDhhmmss，不能提前于原始订单发送时间，可以取系统当前时间
                // The refund amount is converted to cents with the same rounding as the payment
                // methods.
                data2["TxnAmt"] = Convert.ToInt32(amount * 100).ToString();                 //交易金额

                string origQryId = tradeNo;
                string origOrderId = sheetNo;
                string origTxnTime = payTime;
                // Optional original-transaction fields are added only when they are not an empty
                // string, as in CancelOrder.
                if (origQryId != "")
                {
                    data2["OrigQryId"] = origQryId;              //原消费的queryId，可以从查询接口或者通知接口中获取
                }
                if (origOrderId != "")
                {
                    data2["Orderid"] = origOrderId;
                }
                if (origTxnTime != "")
                {
                    data2["OrigTxnTime"] = origTxnTime;
                }

                AcpService.Sign(data2, Encoding.UTF8);

                string url = Config._YunPaySettingInfo.BackTransUrl;

                Dictionary<string, string> rspData = AcpService.Post(data2, url, Encoding.UTF8);

                if (rspData.Count != 0)
                {
                    if (AcpService.Validate(rspData, Encoding.UTF8).State)
                    {
                        string respCode = rspData["respCode"];//00代表交易成功
                        if (respCode == "00")
                        {
                            W82RefundResult result = new W82RefundResult();
                            result.State = 1;
                            result.Desc = "退款成功！";
                            return result;
                        }
                        else if (respCode == "03" || respCode == "04" || respCode == "05")
                        {
                            W82RefundResult result = new W82RefundResult();
                            // State 2 marks an unknown outcome that the caller should confirm with
                            // QueryOrder.
                            result.State = 2;
                            result.Desc = "系统繁忙或网络异常，请通过查询确认支付结果。";
                            return result;
                        }
                        else
                        {
                            W82RefundResult result = new W82RefundResult();
                            result.State = 0;
                            result.Desc = "退款失败！" + rspData["respMsg"];
                            return result;
                        }
                    }
                    else
                    {
                        W82RefundResult result = new W82RefundResult();
                        result.State = 0;
                        result.Desc = "验签失败！";
                        return result;
                    }
                }
                else
                {
                    W82RefundResult result = new W82RefundResult();
                    result.State = 0;
                    result.Desc = "通讯异常！";
                    return result;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("银联退款异常", "数据：" + ex.ToString());
                W82RefundResult result = new W82RefundResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// 冲正接口
        /// </summary>
        public static W82RefundResult ReverseOrder(string sheetNo, decimal orderAmount)
        {
            try
            {
                W82RefundResult result = new W82RefundResult();
                result.State = -1;
                result.Desc = "";

                return result;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("银联冲正异常", "数据：" + ex.ToString());
                W82RefundResult result = new W82RefundResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }
    }
}
