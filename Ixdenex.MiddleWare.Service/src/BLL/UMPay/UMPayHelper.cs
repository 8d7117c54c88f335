/*
 * Routes UMPay payment operations (submit, query, refund, reverse and order-detail lookup) to one
 * of two implementations, OtherUMPayHelper or NormalUMPayHelper, chosen by whether
 * Config._UMPaySettingInfo.Type is null or empty. Every operation forwards its arguments unchanged
 * and returns that implementation's result. Submitting first checks an expiry date held in
 * GlobalHandler.Func_date and may refuse before either implementation is reached.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Linq;
using System.Xml;
using Ixdenex.Global;
using System.Web;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.NewHandler;
using System.Security.Cryptography;
using Tiger.Utility;
using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    public class UMPayHelper
    {
        #region merSubmit 商户提交下单
        public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            #region 校验Func_config有效期
            //判断是否铺面已经上传Func_config
            if (GlobalHandler.Func_date.ContainsKey("Func_config") || GlobalHandler.Func_date.ContainsKey("Func.Config"))
            {
                //铺面已经上传Func_config
                string orderTimeoutStr = GlobalHandler.Func_date.Where(p => p.Key == "Func_config"||p.Key=="Func.Config").First().Value;
                // The current local time is compared against the stored value; when both the
                // "Func_config" and "Func.Config" keys exist, First() takes whichever the
                // dictionary enumerates first.
                DateTime isExpire = DateTime.Now;
                // A value that DateTime.Parse cannot read throws here, so no order result is
                // returned in that case.
                DateTime confEffectTime = DateTime.Parse(orderTimeoutStr);
                // A stored moment earlier than now means the configuration has expired, so the
                // order is refused without contacting either implementation.
                if (isExpire > confEffectTime)
                {
                    //订单交易主体信息结构
                    W82OrderResult orderResult = new W82OrderResult();
                    // State -1 with the description text is the refusal signal for this path.
                    orderResult.State = -1;
                    orderResult.Desc = "配置已过期";
                    return orderResult;
                }
            }
            #endregion

            // Null and empty Type are treated alike and both select the Other implementation; any
            // non-empty value selects Normal.
            if (string.IsNullOrEmpty(Config._UMPaySettingInfo.Type))
            {
                return OtherUMPayHelper.SubmitOrderAndPay(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
            return NormalUMPayHelper.SubmitOrderAndPay(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
        }
        /// <summary>
        /// Runs nodeName as an XPath query against node and returns the first match's inner XML; on
        /// any exception, including no match or a failed cast, the exception's text is returned in
        /// place of a value.
        /// </summary>
        private static string GetXmlNodeValue(object nodeName, object node)
        {
            try
            {
                return ((XmlNode)node).SelectSingleNode((string)nodeName).InnerXml;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        #endregion

        #region 提交请求到钱宝并同步等待返回 queryOrder
        /// <param name="sheetNo">本地单号</param>
        public static W82QueryResult QueryOrder(string sheetNo)
        {
            if (string.IsNullOrEmpty(Config._UMPaySettingInfo.Type))
            {
                return OtherUMPayHelper.QueryOrder(sheetNo);
            }
            return NormalUMPayHelper.QueryOrder(sheetNo);
        }
        #endregion

        #region 订单退款 refund
        public static W82RefundResult RefundOrder(string sheetNo, decimal orderAmount)
        {
            if (string.IsNullOrEmpty(Config._UMPaySettingInfo.Type))
            {
                return OtherUMPayHelper.RefundOrder(sheetNo, orderAmount);
            }
            return NormalUMPayHelper.RefundOrder(sheetNo, orderAmount);
        }
        #endregion

        #region 订单撤销
        public static W82RefundResult ReverseOrder(string sheetNo, decimal orderAmount)
        {
            if (string.IsNullOrEmpty(Config._UMPaySettingInfo.Type))
            {
                return OtherUMPayHelper.ReverseOrder(sheetNo, orderAmount);
            }
            return NormalUMPayHelper.ReverseOrder(sheetNo, orderAmount);
        }
        #endregion

        #region UMPayGetOrderDetail
        /// <summary>
        /// The orderDate string is passed through as given, with no parsing or validation here.
        /// </summary>
        public static W82RefundResult UMPayGetOrderDetail(string orderDate)
        {
            if (string.IsNullOrEmpty(Config._UMPaySettingInfo.Type))
            {
                return OtherUMPayHelper.UMPayGetOrderDetail(orderDate);
            }
            return NormalUMPayHelper.UMPayGetOrderDetail(orderDate);
        }
        #endregion
    }

}
