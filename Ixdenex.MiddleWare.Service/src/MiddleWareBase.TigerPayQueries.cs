/*
 * Sends payment-result queries, refunds and refund queries to one of several payment helpers, and
 * saves member notices. The helper is chosen by the "PayParameters" system option, read on every
 * call. Where a provider needs part of the trade number, the number is split on underscores to get
 * it. An empty trade number, an unmatched option value or a trade number with too few segments
 * gives a result with State -1 and the "trade in progress" text. SendVipNotice1 packs its separate
 * extra arguments into a four-element array for SendVipNotice, which saves the notice through
 * TigerService and reports the outcome as a W82RetMsg.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using RalriTix.Client.Model;
using Ixdenex.Global;
using System.Web;
using System.Web.Script.Serialization;
using Tiger.Utility;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 外围接口调用接口类
    /// </summary>
    public partial class MiddleWareBase : IMiddleWare
    {
        #region  支付宝支付

        /// <summary>
        /// 支付宝支付支付结果查询
        /// </summary>
        /// <param name="tradeNo">支付宝订单号</param>
        /// <param name="sheetNo">购物单号</param>
        /// <param name="otherParameters">其他参数</param>
        public virtual Alipay.Trade.W82QueryResult TigerPayQueryOrder(string tradeNo, string sheetNo, string[] otherParameters)
        {
            // This object is only returned for the fallback cases, so an empty or unusable input
            // reads as pending (State -1, "交易进行中") rather than as a provider error.
            Alipay.Trade.W82QueryResult retData = new Alipay.Trade.W82QueryResult();
            if (!string.IsNullOrEmpty(tradeNo))
            {
                // The option value selects the switch branch, with "weixin" passed as the second
                // argument; a value matching no case falls to the default pending result.
                var type = GlobalHelper._Global.GetSysOptionValue("PayParameters", "weixin");
                switch (type)
                {
                    case "weixin":
                        {
                            return WxPayHelper.Query(sheetNo, tradeNo);
                        }
                    case "ccb"://建行扫码
                        {
                            // The third underscore segment is the order reference for the
                            // scan-code query, e.g. "P_123_987" gives "987"; with fewer than three
                            // segments no query is made.
                            string[] cs = tradeNo.Split('_');
                            if (cs.Length >= 3)
                            {
                                return CcbPayHelper.Query(sheetNo, cs[2], "", tradeNo);
                            }
                            else
                            {
                                retData.State = -1;
                                retData.Desc = "交易进行中";
                                return retData;
                            }
                        }
                    case "cmb"://招行
                        {
                            string tradeLast = "";
                            // With an underscore, the second segment is taken, e.g. "123_X" gives
                            // "X"; further segments are ignored.
                            if (tradeNo.Contains("_"))
                            {
                                tradeLast = tradeNo.Split('_')[1];
                            }
                            else
                            {
                                // Without an underscore, the first two characters classify the
                                // payment code: A1 to A6 map to "TYPE_A", B1 to B6 map to
                                // "TYPE_B", and any other prefix returns State -1 with the code
                                // echoed in the description.
                                switch (tradeNo.Substring(0, 2))
                                {
                                    case "A1":
                                    case "A2":
                                    case "A3":
                                    case "A4":
                                    case "A5":
                                    case "A6":
                                        tradeLast = "TYPE_A";
                                        break;
                                    case "B1":
                                    case "B2":
                                    case "B3":
                                    case "B4":
                                    case "B5":
                                    case "B6":
                                        tradeLast = "TYPE_B";
                                        break;
                                    default:
                                        retData.State = -1;
                                        retData.Desc = "无法识别的付款码[" + tradeNo + "]";
                                        return retData;
                                }
                            }
                            // This is reached with an empty value only when the split segment
                            // itself is empty, e.g. "123_", which is treated as pending.
                            if (string.IsNullOrEmpty(tradeLast))
                            {
                                retData.State = -1;
                                retData.Desc = "交易进行中";
                                return retData;
                            }
                            return CmbPayHelper.Query(sheetNo, tradeLast);
                        }
                    case "leshua":
                        {
                            // The LeShua query is made with an empty trade number, so it is keyed
                            // by sheetNo and the fixed argument 1.
                            tradeNo = "";
                            return Ixdenex.MiddleWare.Service.BLL.LeShua.SubmitOrderAndPayHelper.Query(tradeNo, sheetNo, 1);
                        }
                    default:
                        {
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                            return retData;
                        }
                }
            }
            retData.State = -1;
            retData.Desc = "交易进行中";
            return retData;
        }

        /// <summary>
        /// 支付宝支付记录退款
        /// </summary>
        /// <param name="trandNo">支付宝返回订单号</param>
        /// <param name="sheetNo">退款购物单号</param>
        /// <param name="amount">退款金额</param>
        /// <param name="otherParameters">其他参数</param>
        public virtual Alipay.Trade.W82RefundResult TigerPayRefundOrder(string trandNo, string sheetNo, decimal amount, string[] otherParameters)
        {
            Alipay.Trade.W82RefundResult retData = new Alipay.Trade.W82RefundResult();

            // This is the same empty-or-null guard as the payment query, written out by hand;
            // without a trade number nothing is refunded.
            if (trandNo != null && trandNo != "")
            {
                var type = GlobalHelper._Global.GetSysOptionValue("PayParameters", "weixin");
                switch (type)
                {
                    case "weixin":
                        {
                            return WxPayHelper.Refund(sheetNo, trandNo);
                        }
                    case "ccb"://建行扫码
                        {
                            // The CCB refund uses the third segment like the query does, e.g.
                            // "P_123_987" refunds order "987" for the given amount.
                            string[] parameters = trandNo.Split('_');
                            if (parameters.Length >= 3)//建行扫码
                            {
                                // The refund description "退款" + sheetNo is the same key that
                                // TigerPayQueryRefundOrder passes to CcbPayHelper.RefundQuery, so
                                // the two strings must stay identical.
                                return CcbPayHelper.Refund(sheetNo, parameters[2], "退款" + sheetNo, amount);
                            }
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                            return retData;
                        }
                    case "cmb"://招行
                        {
                            string[] parameters = trandNo.Split('_');
                            // CMB refunds need at least three segments but pass the second one,
                            // e.g. "a_b_c" sends "b"; a two-segment number that the payment query
                            // accepts is treated as pending here.
                            if (parameters.Length >= 3)
                            {
                                return CmbPayHelper.Refund(sheetNo, parameters[1], amount);
                            }
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                            return retData;
                        }
                    case "leshua":
                        {
                            // The LeShua refund uses only sheetNo and amount; the trade number
                            // serves only to pass the empty check above.
                            return Ixdenex.MiddleWare.Service.BLL.LeShua.SubmitOrderAndPayHelper.RefundOrder(sheetNo, amount);
                        }
                    default:
                        {
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                            return retData;
                        }
                }

            }
            retData.State = -1;
            retData.Desc = "交易进行中";
            return retData;

        }
        /// <summary>
        /// 支付宝退款查询
        /// </summary>
        public virtual Alipay.Trade.W82QueryResult TigerPayQueryRefundOrder(string trandNo, string sheetNo, string[] otherParameters)
        {
            // Unlike the two methods above, the pending branches here set retData and break to the
            // single return at the end instead of returning early.
            Alipay.Trade.W82QueryResult retData = new Alipay.Trade.W82QueryResult();
            if (!string.IsNullOrEmpty(trandNo))
            {
                var type = GlobalHelper._Global.GetSysOptionValue("PayParameters", "weixin");
                switch (type)
                {
                    case "weixin":
                        {
                            // The WeChat refund query is keyed by the shopping sheet only; the
                            // trade number is used only to pass the empty check.
                            return WxPayHelper.RefundQuery(sheetNo);
                        }
                    case "ccb"://建行扫码
                        {
                            // The segment count only gates the call; the refund is looked up by
                            // the same "退款" + sheetNo description that TigerPayRefundOrder sent.
                            if (trandNo.Split('_').Length >= 3)
                            {
                                return CcbPayHelper.RefundQuery("退款" + sheetNo);
                            }
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                        }
                        // Reached only when the CCB number has fewer than three segments,
                        // returning the pending result set just above.
                        break;
                    case "cmb"://招行
                        {
                            string[] parameters = trandNo.Split('_');
                            if (parameters.Length >= 3)
                            {
                                // The segments are checked but not passed; CmbPayHelper.Query is
                                // called with sheetNo alone.
                                return CmbPayHelper.Query(sheetNo);
                            }
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                        }
                        break;
                    case "leshua":
                        {
                            // The LeShua refund query is keyed by sheetNo alone.
                            return Ixdenex.MiddleWare.Service.BLL.LeShua.SubmitOrderAndPayHelper.QueryRefundOrder(sheetNo);
                        }
                    default:
                        {
                            retData.State = -1;
                            retData.Desc = "交易进行中";
                        }
                        break;
                }
            }
            else
            {
                retData.State = -1;
                retData.Desc = "交易进行中";
            }
            return retData;
        }
        #endregion

        #region 会员推送

        public virtual W82RetMsg SendVipNotice1(string sendType, string branchNo, string vipNo, string flowNo, decimal amount, decimal integral, string time, string other1, string other2, string other3, string otherParameters)
        {
            // The array always has exactly four elements, so SendVipNotice always forwards these
            // values, even when some of them are null.
            return SendVipNotice(sendType, branchNo, vipNo, flowNo, amount, integral, time, new string[] { other1, other2, other3, otherParameters });
        }
        /// <summary>
        /// 会员通知
        /// </summary>
        /// <param name="sendType">通知类型；充值1，删除2，暂停3</param>
        /// <param name="branchNo">门店编码</param>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="flowNo">流水号</param>
        /// <param name="amount">金额</param>
        /// <param name="integral">积分</param>
        /// <param name="time">时间</param>
        /// <param name="parameters">自定义参数区</param>
        public virtual W82RetMsg SendVipNotice(string sendType, string branchNo, string vipNo,
            string flowNo, decimal amount, decimal integral, string time,
            string[] parameters)
        {
            W82RetMsg data;
            try
            {
                var vipId = ApplicationInfo.getInstance().GetWXVipId();

                // When IsTest returns true for the WeChat member id and "17", the call arguments
                // are logged as JSON before saving; the extra parameters are not included in the
                // log.
                if (Tiger.Utility.Other.IsTest(vipId, "17"))
                {
                    GlobalHelper.Logger.LogInfo("WcfTigerService_WxVipNotic", JsonConvert.SerializeObject(new object[] { sendType, branchNo, vipNo, flowNo, amount, integral, time }));
                }

                // Only an array of exactly four entries is forwarded to WxVip_SaveNotice; null or
                // any other length sends four empty strings and discards what was given.
                if (parameters != null && parameters.Length == 4)
                {
                    TigerService.WxVip_SaveNotice(sendType, branchNo, vipNo, flowNo, amount, integral, time, parameters[0], parameters[1], parameters[2], parameters[3]);
                }
                else
                {
                    TigerService.WxVip_SaveNotice(sendType, branchNo, vipNo, flowNo, amount, integral, time, "", "", "", "");
                }

                // Success is reported only when the save returned without throwing.
                data = new W82RetMsg() { State = true, Msg = "" };
            }
            catch (Exception e)
            {
                // Any exception from the id lookup, logging or save is logged in full, and the
                // caller gets State false with the fixed message "异常".
                GlobalHelper.Logger.LogInfo("WcfTigerService_WxVipNotic", e.ToString());
                data = new W82RetMsg() { State = false, Msg = "异常" };
            }
            return data;

        }
        #endregion

    }
}
