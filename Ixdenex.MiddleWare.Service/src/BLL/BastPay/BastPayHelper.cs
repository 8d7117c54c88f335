/*
 * Sends payment, order query, refund and reversal calls to one of three backend helpers, chosen
 * once per process by the static BestPayType string. The static constructor reads the system
 * option with a default of "Bast1". When that option is "Bast3" and the main serial number is
 * longer than three characters, it fetches remote settings, saves each returned pair as a system
 * option and stores "Bast3" again. Any exception in that setup is logged to the database. Each
 * public method then branches on the mode, and any value other than "Bast1" or "Bast3" goes to
 * Bast2PayHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.BastPay
{
    public class BastPayHelper
    {
        static Ixdenex.MiddleWare.Models.OpenToolInfo.BestPaySettingInfo _BastPaySettingInfo = null;

        /// <summary>
        /// Set only in the static constructor, so a later change to the stored option is not seen
        /// until the process restarts.
        /// </summary>
        static string BestPayType;
        static BastPayHelper()
        {
            // Assigned before the try block, so if reading the option throws, the mode stays
            // "Bast1".
            BestPayType = "Bast1";
            try
            {
                BestPayType = GlobalHelper._Global.GetSysOptionValue("Tiger_IntervPayOption", "Bast1");

                if (BestPayType == "Bast3" && !string.IsNullOrEmpty(CheckRegister._MainSerialNo) && CheckRegister._MainSerialNo.Length > 3)
                {
                    try
                    {
                        // Passes the serial number without its first three characters; for
                        // example, "ABC12345" sends "12345".
                        string s = GlobalHelper._Global.RalriTixHelper.
                            GetTigerNormalAction(CheckRegister._MainSerialNo.Substring(3, CheckRegister._MainSerialNo.Length - 3),
                            "TBD_HouKaiBest1Controller.ashx",
                            GlobalHelper._Global._MiddleWareArgs.HttpsTls, 1);

                        // An empty response leaves the mode as read and writes no options.
                        if (!string.IsNullOrEmpty(s))
                        {
                            BestPayType = "Bast3";
                            Dictionary<string, string> result = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<string, string>>(s);

                            // Each returned key overwrites any system option that has the same
                            // name.
                            foreach (string key in result.Keys)
                            {
                                GlobalHelper._Global.SetSysOptionValue(key, result[key]);
                            }

                            GlobalHelper._Global.SetSysOptionValue("Tiger_IntervPayOption", "Bast3");
                        }
                    }
                    catch (Exception ex)
                    {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("BastHepler", "" + ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("BastHepler", "" + ex);
            }
        }


        /// <summary>
        /// 通过App刷卡直付交易
        /// </summary>
        public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            if (BestPayType == "Bast1")
            {
                return Bast1PayHelper.SubmitOrderAndPay(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
            else if (BestPayType == "Bast3")
            {
                return Bast3PayHelper.SubmitOrderAndPay(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
            else
            {
                return Bast2PayHelper.SubmitOrderAndPay(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
        }

        /// <summary>
        /// 订单查询
        /// 在支付超时、支付结果未知时可调用查询接口查询订单状态，确定订单状态后进行相应后续处理
        /// </summary>
        /// <param name="sheetNo">订单号</param>
        public static W82QueryResult QueryOrder(string sheetNo)
        {
            if (BestPayType == "Bast1")
            {
                return Bast1PayHelper.QueryOrder(sheetNo);
            }
            else if (BestPayType == "Bast3")
            {
                return Bast3PayHelper.QueryOrder(sheetNo);
            }
            else
            {
                return Bast2PayHelper.QueryOrder(sheetNo);
            }
        }

        /// <summary>
        /// 交易退款
        /// </summary>
        /// <param name="sheetNo">原单号+^微信商户号</param>
        /// <param name="orderAmount">订单金额</param>
        public static W82RefundResult RefundOrder(string sheetNo, decimal orderAmount)
        {
            string brandMerchantCode = "";

            // For "S001^M9", brandMerchantCode becomes "M9" and sheetNo becomes "S001". Only the
            // part after the first caret is used as the merchant code. Without a caret, the
            // merchant code stays empty.
            if (sheetNo.Contains("^"))
            {
                brandMerchantCode = sheetNo.Split('^')[1];
                sheetNo = sheetNo.Split('^')[0];
            }

            if (BestPayType == "Bast1")
            {
                // The Bast1 backend takes no merchant code, so any caret suffix is dropped here.
                return Bast1PayHelper.RefundOrder(sheetNo, orderAmount);
            }
            else if (BestPayType == "Bast3")
            {
                return Bast3PayHelper.RefundOrder(sheetNo, brandMerchantCode, orderAmount);
            }
            else
            {
                return Bast2PayHelper.RefundOrder(sheetNo, brandMerchantCode, orderAmount);
            }
        }

        /// <summary>
        /// 交易撤销
        /// </summary>
        /// <param name="sheetNo">原单号</param>
        /// <param name="orderAmount">订单金额</param>
        public static W82RefundResult ReverseOrder(string sheetNo, decimal orderAmount)
        {
            W82RefundResult bastRefundResult = new W82RefundResult();

            // Only the Bast1 mode supports reversal. Every other mode makes no backend call and
            // returns State -1 with a fixed description.
            if (BestPayType == "Bast1")
            {
                return Bast1PayHelper.ReverseOrder(sheetNo, orderAmount);
            }
            else
            {
                bastRefundResult.State = -1;
                bastRefundResult.Desc = "威富通未开发撤销接口";
            }

            return bastRefundResult;
        }
    }
}
