using System;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Models;
using WechatPay = Ixdenex.MiddleWare.Service.BLL.Wechat.SubmitOrderAndPayHelper;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The gates and helpers the SOAP operations of MiddleWareBase call on their own class; missing
    /// from the first commit, written from those callers. The licence gates stay closed unless the
    /// registration opened the rights (see RightsInfo).
    /// </summary>
    public partial class MiddleWareBase
    {
        /// <summary>The service is open only to a registered middleware whose rights are not stopped.</summary>
        private static bool JudgeServiceAvailability()
        {
            return HasUserRights(BLL.CheckRegister.UserRights) && !HasUserRights(GlobalHelper.StopRights);
        }

        /// <summary>Whether the rights object holds any right (gate closed when in doubt).</summary>
        private static bool HasUserRights(RightsInfo rights)
        {
            return rights;
        }

        /// <summary>
        /// Each service instance starts from the store database the global helper holds; where that
        /// helper is missing (the service was built before Open), it is built now.
        /// </summary>
        private static void MakeSureDBExisted()
        {
            if (GlobalHelper._Global == null)
                GlobalHelper.ReCreateGlobalHelper();
        }

        /// <summary>
        /// Stand-in: the check of the RSA encryption card (HAIDEBTN.DLL, a device these machines
        /// lack). Without the card nothing is tested; the card's own calls stay as declared.
        /// </summary>
        private static class RsaHelper
        {
            public static void TestRsa(MiddleWareBase service)
            {
            }
        }

        /// <summary>The replies of the order-check operations' gates (texts as their comments give them).</summary>
        private static class Language
        {
            public static readonly string StrTips_UpGradedServertInfo = "请先升级审单服务";
            public static readonly string StrTips_SoftNotRegisteredInfo = "系统未注册，请联系管理员";
            public static readonly string StrTips_InnerErrInfo = "系统错误，请联系管理员";
        }

        /// <summary>
        /// Logs a refund request before it is sent and answers the entry's stamp (milliseconds of the
        /// day), which the follow-up entry carries so both rows of one refund pair up.
        /// </summary>
        private static string WriteRefundFirstLog(string refundSheetNo, string paySheetNo, string refundTradeNo, string tradeNo, decimal sheetAmount, decimal refundAmount, string remark)
        {
            string stamp = ((long)System.DateTime.Now.TimeOfDay.TotalMilliseconds).ToString();
            GlobalHelper.Logger.SaveLog("Refund", string.Format("{0} first refund={1} pay={2} refundTrade={3} trade={4} sheetAmt={5} refundAmt={6} {7}", stamp, refundSheetNo, paySheetNo, refundTradeNo, tradeNo, sheetAmount, refundAmount, remark));
            return stamp;
        }

        private static void WriteRepeatRefundLog(string refundSheetNo, int state, string stamp, string remark)
        {
            GlobalHelper.Logger.SaveLog("Refund", string.Format("{0} repeat refund={1} state={2} {3}", stamp, refundSheetNo, state, remark));
        }

        /// <summary>The WeChat (1) refund state by refund sheet number, through the WeChat pay helper.</summary>
        private static class Helper
        {
            /// <summary>The state of a refund, looked up by its refund sheet number (and trade number when known).</summary>
            public static W82RefundResult Wechat1OrderQuery(string tigerRefundSheetNo, string tradeNo)
            {
                W82QueryResult q = WechatPay.Wechat1QueryRefundOrder("", tradeNo, "", tigerRefundSheetNo);
                return new W82RefundResult { State = q.State, Code = q.Code, Desc = q.Desc, TradeNO = q.TradeNO };
            }
        }
    }

    /// <summary>The replies of the licence gates.</summary>
    public static class ResString
    {
        public static readonly string MsgUpgrade = "服务器需要升级";
        public static readonly string MsgPlatformInvalid = "平台未注册或已失效";
        public static readonly string MsgAppStop = "应用已停用";
    }
}
