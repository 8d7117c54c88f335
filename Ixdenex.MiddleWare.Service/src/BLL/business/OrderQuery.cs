/*
 * Queries a WeChat Pay order's status for a branch and maps the reply onto a W82QueryResult. Run
 * picks the lookup key and sends it through WxPayApi.OrderQuery. The platform transaction id is
 * used when it is present, otherwise the merchant order number. Run then turns return_code,
 * result_code, trade_status and err_code into a numeric State and a Chinese Desc. A paid order
 * also gets TradeNO, BuyerLogonID and a JSON ExtendParams string; exceptions are logged through
 * GlobalHelper and reported as State -1.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

using Ixdenex.MiddleWare.Service.BLL.lib;

using TelroVo;
using Ixdenex.MiddleWare.Business;

using Ixdenex.Alipay.Trade;


namespace Ixdenex.MiddleWare.Service.BLL.business
{
    /// <summary>
    /// Stateless holder for Run; callers invoke it directly without an instance.
    /// </summary>
    public class OrderQuery
    {
        /// <summary>
        /// 微信订单查询
        /// </summary>
        /// <param name="transaction_id">微信订单号</param>
        /// <param name="out_trade_no">商户订单号</param>
        /// <returns></returns>
        public static W82QueryResult Run(string branchNo, string transaction_id, string out_trade_no, bool isFacePay = false)
        {
            // Created before the try so the catch block can still fill it in and return it.
            W82QueryResult ReturnData = new W82QueryResult();
            try
            {

                WxPayData data;
                WxPayData result;

                string tradeStatus = "";

                // With both identifiers missing nothing can be queried, so it returns State 0
                // without calling WeChat.
                if (String.IsNullOrEmpty(transaction_id) && String.IsNullOrEmpty(out_trade_no))
                {
                    ReturnData.State = 0;
                    ReturnData.Desc = "订单号不能为空";

                    return ReturnData;
                }

                // The literal text "null" is treated like an empty transaction id, so the query
                // falls back to out_trade_no; whenever both identifiers are usable, transaction_id
                // wins.
                if (String.IsNullOrEmpty(transaction_id) || transaction_id == "null")
                {
                    data = new WxPayData();
                    data.SetValue("out_trade_no", out_trade_no);


                    result = WxPayApi.OrderQuery(branchNo, data, 30, isFacePay);
                }
                else
                {

                    data = new WxPayData();
                    data.SetValue("transaction_id", transaction_id);


                    result = WxPayApi.OrderQuery(branchNo, data, 30, isFacePay);
                }


                // Both return_code and result_code must be SUCCESS before trade_status is read.
                // Otherwise the err_code branch, then the return_code FAIL branch, then the final
                // else handle the reply, in that order.
                if (result.GetValue("return_code").ToString() == "SUCCESS" && result.GetValue("result_code").ToString() == "SUCCESS")
                {
                    // tradeStatus is captured in the switch expression so the default case can
                    // quote the unrecognised status in Desc.
                    switch (tradeStatus = result.GetValue("trade_status").ToString())
                    {
                        case "SUCCESS":

                            //交易支付成功
                            ReturnData.State = 1;

                            ReturnData.BuyerLogonID = result.GetValue("openid").ToString();

                            // The amount stays 0 when the field is absent or does not parse,
                            // because the TryParse result is ignored.
                            decimal buyer_pay_amount = 0;
                            if (result.GetValue("buyer_pay_amount") != null)
                            {
                                decimal.TryParse(result.GetValue("buyer_pay_amount").ToString(), out buyer_pay_amount);

                            }

                            ReturnData.TradeNO = result.GetValue("transaction_id").ToString();
                            decimal Coupon_Amout = 0;
                            if (result.GetValue("coupon_fee") != null)
                            {
                                decimal.TryParse(result.GetValue("coupon_fee").ToString(), out Coupon_Amout);
                            }
                            // Amounts arrive in cents and are divided by 100 for the JSON, so
                            // buyer_pay_amount 1234 becomes "12.34" and coupon_fee 0 becomes "0".
                            // The coupon total is reported as a single fund_bill_list entry with
                            // channel MDISCOUNT.
                            ReturnData.ExtendParams = @"{""gmt_payment"":""2016-08-02 14:32:13"",""buyer_pay_amount"":""" + ((float)buyer_pay_amount / 100f).ToString() + @""",""fund_bill_list"":[{""amount"":""" + ((float)Coupon_Amout / 100f).ToString() + @""",""fundChannel"":""MDISCOUNT""}],""out_trade_no"":""" + out_trade_no + @"""}";

                            ReturnData.Desc = "支付成功";

                            break;

                        // USERPAYING, NOTPAY and ACCEPTED all map to State 2, a still-pending
                        // result the caller can query again.
                        case "USERPAYING":

                            ReturnData.State = 2;
                            ReturnData.Desc = "用户支付中";

                            break;

                        // CLOSED and TRCLOSED share State 4, while REVOKED gets its own State 5.
                        case "CLOSED":

                            ReturnData.Desc = "微信已关单";
                            ReturnData.State = 4;

                            break;

                        case "NOTPAY": //交易未支付

                            ReturnData.State = 2;
                            ReturnData.Desc = "订单未支付";

                            break;

                        case "ACCEPTED":

                            ReturnData.State = 2;
                            ReturnData.Desc = "订单已受理";

                            break;

                        case "TRCLOSED": //交易已经被关闭

                            ReturnData.State = 4;
                            ReturnData.Desc = "微信已在平台关单";

                            break;

                        case "REVOKED":

                            ReturnData.State = 5;
                            ReturnData.Desc = "微信订单已撤销";

                            break;

                        default:

                            // An unrecognised status leaves State unassigned here and only records
                            // err_code_des together with the status.
                            ReturnData.Desc = result.GetValue("err_code_des").ToString() + ",交易状态:" + tradeStatus;

                            break;
                    }
                }
                else if (result.GetValue("err_code") != null)
                {
                    // Reached when the call was not a full success but WeChat supplied an error
                    // code. Every case in this switch reports State 0, with SYSTEMERROR worded as
                    // a payment still in progress.
                    string err_code = result.GetValue("err_code").ToString();

                    switch (err_code)
                    {
                        case "ORDERNOTEXIST":

                            ReturnData.State = 0;
                            ReturnData.Desc = "微信无此订单";

                            break;

                        case "SYSTEMERROR": //系统错误

                            ReturnData.State = 0;
                            ReturnData.Desc = "支付中,请继续查询支付结果";

                            break;

                        default:

                            ReturnData.State = 0;
                            ReturnData.Desc = result.GetValue("err_code_des").ToString() + ",错误码:" + err_code;

                            break;
                    }
                }
                else if (result.GetValue("return_code").ToString() == "FAIL")
                {
                    ReturnData.State = 0;


                    // string.Concat turns a null argument into empty text, so Desc is err_code_des
                    // followed by message, and either one may be missing.
                    ReturnData.Desc = string.Concat(result.GetValue("err_code_des") == null ? "" : result.GetValue("err_code_des"), result.GetValue("message"));
                }
                else
                {
                    // A reply that is neither a full success nor FAIL, and carries no err_code, is
                    // reported as a failed query with State 4.
                    ReturnData.State = 4;
                    ReturnData.Desc = "查询失败" + (result.GetValue("message") == null ? "" : result.GetValue("message"));
                }


                if (isFacePay == true)
                {
                    if (string.IsNullOrEmpty(ReturnData.TradeNO))
                    {
                        ReturnData.TradeNO = "";
                    }
                    else
                    {
                        ReturnData.TradeNO = "" + ReturnData.TradeNO;
                    }
                }

                return ReturnData;


            }
            catch (Exception ex)
            {
                // State -1 marks a thrown exception, such as a ToString call on a field GetValue
                // returned as null, as opposed to a failure WeChat reported. Desc receives
                // whatever text the logging call returns.
                ReturnData.State = -1;
                ReturnData.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("OrderQuery_微信", "微信查询异常:" + ex.Message);
            }


            return ReturnData;
        }
    }
}
