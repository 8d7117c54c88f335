/*
 * Sends a payment request and queries its status through OKPayApi, mapping each response to a
 * result whose State tells the caller the outcome. Both methods take account settings from
 * PayConfig, and exceptions from the API call come back as State -1 with Code "999" rather than
 * being thrown.
 */
using System;
using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public class MicroPay
    {
        /// <summary>
        /// State 1 with the order number needs both code and desc to match; otherwise State 0
        /// carries the response's own code and desc.
        /// </summary>
        public static W82OrderResult Pay(ParameterPay para)
        {
            OKPayData ret;
            W82OrderResult result;
            try
            {
                // Caller-supplied clientNo and merchantId are always replaced by the configured
                // values.
                para.clientNo = PayConfig.clientNo;
                para.merchantId = PayConfig.merchantId;
                ret = OKPayApi.Micropay(para.ToPayData(), PayConfig.clientKey, PayConfig.MainUrl, 30);
                if (ret.GetValue("code").ToString() == "00000" && ret.GetValue("desc").ToString() == "00005")
                {
                    OKLog.Debug("OKPAY", "OKPayApi.Micropay:" + ret.ToXml());
                    result = new W82OrderResult();
                    result.State = 1;
                    result.Desc = "指令发送成功";
                    result.Code = ret.GetValue("code").ToString();
                    result.TradeNO = ret.GetValue("orderno").ToString();
                }
                else
                {
                    OKLog.Error("OKPAY", "MicroPay:" + ret.ToXml());
                    result = new W82OrderResult();
                    result.State = 0;
                    result.Code = ret.GetValue("code").ToString();
                    result.Desc = ret.GetValue("desc").ToString();
                }
            }
            catch (Exception exp)
            {
                OKLog.Error("OKPAY", "MicroPay:" + exp.Message);
                result = new W82OrderResult();
                result.Desc = "OKPAY接口异常:" + exp.ToString();
                result.Code = "999";
                result.State = -1;
            }
            return result;
        }
        /// <summary>
        /// Queries by the earlier request id in sheetNo, or by tradeNO when sheetNo is null or
        /// empty.
        /// </summary>
        public static W82QueryResult Query(string sheetNo, string tradeNO)
        {
            W82QueryResult result;
            ParameterOrderSearch QueryPara = new ParameterOrderSearch();
            QueryPara.clientNo = PayConfig.clientNo;
            // The cashier number is the first two characters of sheetNo, e.g. "0512" gives "05";
            // without sheetNo it defaults to "00".
            if (!string.IsNullOrEmpty(sheetNo))
            {
                QueryPara.cashierNo = sheetNo.Substring(0, 2);
            }
            else
            {
                QueryPara.cashierNo = "00";
            }
            // Each query gets a new 32-character hex request id: the GUID with its dashes removed.
            QueryPara.requestId = Guid.NewGuid().ToString().Replace("-", "");
            QueryPara.merchantId = PayConfig.merchantId;
            // With no sheetNo, tradeNO replaces the configured merchantId; otherwise sheetNo is
            // sent as oldRequestId to find that earlier request.
            if (string.IsNullOrEmpty(sheetNo))
            {
                QueryPara.merchantId = tradeNO;
            }
            else
            {
                QueryPara.oldRequestId = sheetNo;
            }
            QueryPara.cashierNo = QueryPara.cashierNo;
            QueryPara.clientIP = QueryPara.getip();
            QueryPara.clientMac = QueryPara.getmac();
            QueryPara.mercClientNo = QueryPara.mercClientNo;
            try
            {
                OKPayData ret = OKPayApi.OrderQuery(QueryPara.ToPayData(), PayConfig.clientKey, PayConfig.MainUrl, 6);
                result = new W82QueryResult();
                string code = ret.GetValue("code").ToString();
                // Only a success code leads to reading TransStatus: 00024 gives State 1, 00026
                // gives 2, and any other status gives 5; every branch copies the order number.
                if (code == "00000")
                {
                    string TransStatus = ret.GetValue("TransStatus").ToString();
                    if (TransStatus == "00024")
                    {
                        result.State = 1;
                        result.Desc = "指令发送成功";
                        result.Code = ret.GetValue("code").ToString();
                        result.TradeNO = ret.GetValue("orderno").ToString();
                    }
                    else if (TransStatus == "00026")//旧指令待发送状态
                    {
                        result.State = 2;
                        result.Desc = "指令待发送";
                        result.Code = ret.GetValue("code").ToString();
                        result.TradeNO = ret.GetValue("orderno").ToString();
                    }
                    else
                    {
                        result.State = 5;
                        result.Desc = "指令处理中";
                        result.Code = ret.GetValue("code").ToString();
                        result.TradeNO = ret.GetValue("orderno").ToString();
                    }
                }
                else
                {
                    // Non-success codes give State 0 with no TradeNO.
                    result.State = 0;
                    result.Desc = ret.GetValue("desc").ToString();
                    result.Code = ret.GetValue("code").ToString();
                }
            }
            catch (Exception exp)
            {
                // Unlike Pay, exceptions here are not logged; the full exception text goes into
                // Desc.
                result = new W82QueryResult();
                result.Desc = "指令处理中:" + exp.ToString();
                result.Code = "999";
                result.State = -1;
            }
            return result;
        }

    }
}
