using System;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Models;
using AlipayPay = Ixdenex.MiddleWare.Service.BLL.Alipay.SubmitOrderAndPayHelper;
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

        private static string ExceptionToString(Exception ex)
        {
            return ex == null ? "" : ex.ToString();
        }

        private static void WriteLog(string title, string msg)
        {
            GlobalHelper.Logger.SaveLog(title, msg);
        }

        // The logs the operations write through names of their own.
        private static class Log
        {
            public static void Writelog(string msg) => GlobalHelper.Logger.SaveLog("MiddleWareBase", msg);
        }

        private static class LoggerHelper
        {
            public static void Error(string title, string msg) => GlobalHelper.Logger.SaveLog(title, "ERROR " + msg);
        }

        private static class Logger
        {
            public enum Level
            {
                Info,
                Error,
            }

            public static readonly LogSource Source = new LogSource();

            public class LogSource
            {
                public void Record(Level level, string msg) => GlobalHelper.Logger.SaveLog("MiddleWareBase", level + " " + msg);
            }
        }

        /// <summary>The replies of the order-check operations' gates (texts as their comments give them).</summary>
        private static class Language
        {
            public static readonly string StrTips_UpGradedServertInfo = "请先升级审单服务";
            public static readonly string StrTips_SoftNotRegisteredInfo = "系统未注册，请联系管理员";
            public static readonly string StrTips_InnerErrInfo = "系统错误，请联系管理员";
        }

        // The master-data operations of MiddleWareBase.cs hand on to the port helper (BLL),
        // the VIP card ones to VipCardHelper (Service.BLL) and the TY insert to ElementaryHelper.
        private static W82RetMsg EditBrandInfoComm(string brandNo,string newBrandName) => BLL.PELVORAPortHelper.EditBrandInfo(brandNo, newBrandName);
        private static W82RetMsg DeleteBrandInfoComm(string brandNo) => BLL.PELVORAPortHelper.DeleteBrandInfo(brandNo);
        private static W82RetMsg InsertBrandInfoComm(string brandNo, string brandName) => BLL.PELVORAPortHelper.InsertBrandInfo(brandNo, brandName);
        private static W82RetMsg EditUnitInfoComm(string unitNo, string newUnitName) => BLL.PELVORAPortHelper.EditUnitInfo(unitNo, newUnitName);
        private static W82RetMsg DeleteUnitInfoComm(string unitNo) => BLL.PELVORAPortHelper.DeleteUnitInfo(unitNo);
        private static W82RetMsg InsertUnitInfoComm(string unitNo, string unitName) => BLL.PELVORAPortHelper.InsertUnitInfo(unitNo, unitName);
        private static W82RetMsg EditSupInfoComm(string[] editColumns, W82HLSupInfo newSupInfo) => BLL.PELVORAPortHelper.EditSupInfo(editColumns, newSupInfo);
        private static W82RetMsg DeleteSupInfoComm(string supNo) => BLL.PELVORAPortHelper.DeleteSupInfo(supNo);
        private static W82RetMsg InsertSupInfoComm(W82HLSupInfo supInfo) => BLL.PELVORAPortHelper.InsertSupInfo(supInfo);
        private static W82RetMsg EditItemInfoComm(string[] editColumns, W82ItemInfo newItem) => BLL.PELVORAPortHelper.EditItemInfo(editColumns, newItem);
        private static W82RetMsg InsertItemInfosComm(W82ItemInfo[] itemInfos) => BLL.PELVORAPortHelper.InsertItemInfos(itemInfos);
        private static W82RetMsg InsertItemInfoComm(W82ItemInfo itemInfo) => BLL.PELVORAPortHelper.InsertItemInfo(itemInfo);
        private static W82RetMsg DeleteItemInfoComm(string itemNo) => BLL.PELVORAPortHelper.DeleteItemInfo(itemNo);
        private static W82RetMsg InsertInOrderInfoComm(W82ReturnOrderInfo inStockOrderInfo) => BLL.PELVORAPortHelper.InsertInOrderInfo(inStockOrderInfo);
        private static W82SaleFlow[] GetBranchSaleFlowsComm(decimal comNo) => BLL.PELVORAPortHelper.GetBranchSaleFlows(comNo);
        private static W82PayFlow[] GetBranchPayFlowsComm(decimal comNo) => BLL.PELVORAPortHelper.GetBranchPayFlows(comNo);
        private static W82InOrderInfo[] GetInStockOrdersComm(DateTime startDate, DateTime endDate) => BLL.PELVORAPortHelper.GetInStockOrders(startDate, endDate);
        private static W82ReturnOrderInfo[] GetReturnOrdersComm(DateTime startDate, DateTime endDate) => BLL.PELVORAPortHelper.GetReturnOrders(startDate, endDate);
        private static W82SaveCardInfo GetVipCardInfoComm(string cardId) => Service.BLL.VipCardHelper.GetVipCardInfo(cardId);
        private static W82RetMsg EditVipCardInfoComm(string[] editColumns, W82PublicVipInfo newCardInfo) => Service.BLL.VipCardHelper.EditVipCardInfo(editColumns, newCardInfo);
        private static W82RetMsg VipLoginComm(string cardId, string passWord, int pwdType) => Service.BLL.VipCardHelper.VipLogin(cardId, passWord, pwdType);
        private static W82RetMsg VipIntegralPayComm(string accountID, string cardID, string voucherNo, DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount, string operID) => Service.BLL.VipCardHelper.VipIntegralPay(accountID, cardID, voucherNo, payDate, branchNo, posID, payInt, payAmount, operID);
        private static W82RetMsg TYInsertIntoVipCardInfoComm(W82PublicVipInfo vipInfo) => BLL.ElementaryHelper.TYInsertIntoVipCardInfo(vipInfo);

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

        // The Alipay (2) and WeChat partial-order operations hand on to their pay helpers.
        private static W82PartialOrderResult Alipay2SubmitPartialOrderHelper(string sheetNo, string subject, decimal amount, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            return AlipayPay.Alipay2SubmitPartialOrder(sheetNo, subject, amount, cashierNo, branchNo, terminalID, itemString);
        }

        private static W82QueryResult Alipay2QueryOrderHelper(string sheetNo)
        {
            return AlipayPay.QueryOrder(sheetNo);
        }

        private static W82CancelResult Alipay2CancelOrderHelper(string sheetNo)
        {
            return AlipayPay.CancelOrder(sheetNo);
        }

        private static W82RefundResult Alipay2RefundOrderHelper(string tradeNo, string sheetNo, decimal amount)
        {
            return AlipayPay.ReFundOrder(tradeNo, sheetNo, amount);
        }

        private static W82RefundResult Alipay2RefundOrderHelper2(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo, decimal amount)
        {
            return AlipayPay.ReFundOrder(alypayTradeNo, tigerPaySheetNo, tigerRefundSheetNo, amount);
        }

        private static W82QueryResult Alipay2QueryRefundOrderHelper(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo)
        {
            return AlipayPay.QueryReFundOrder(alypayTradeNo, tigerPaySheetNo, tigerRefundSheetNo);
        }

        private static W82PartialOrderResult Wechat1SubmitPartialOrderyHelper(string sheetNo, string subject, decimal sheetAmt, string branchNo, string terminalID, string itemInfo)
        {
            return WechatPay.Wechat1SubmitPartialOrdery(sheetNo, subject, sheetAmt, branchNo, terminalID, itemInfo);
        }

        /// <summary>The pay helper the WeChat (1) operations hand on to.</summary>
        private static class Helper
        {
            public static W82RefundResult Wechat1RefundOrder(string trandNo, string sheetNo, decimal sheetAmount, decimal refundAmount)
            {
                return WechatPay.Wechat1RefundOrder(trandNo, sheetNo, sheetAmount, refundAmount);
            }

            public static W82RefundResult Wechat1RefundOrder(string wechatTrandNo, string tigerPaySheetNo, string tigerRefundSheetNo, decimal sheetAmount, decimal refundAmount)
            {
                return WechatPay.Wechat1RefundOrder(wechatTrandNo, tigerPaySheetNo, tigerRefundSheetNo, sheetAmount, refundAmount);
            }

            public static W82QueryResult Wechat1QueryRefundOrder(string wechatRefundTrandNo, string wechatTrandNo, string tigerPaySheetNo, string tigerRefundSheetNo)
            {
                return WechatPay.Wechat1QueryRefundOrder(wechatRefundTrandNo, wechatTrandNo, tigerPaySheetNo, tigerRefundSheetNo);
            }

            // OK pay and the ZY e-sale operations hand on to their wrappers (MiddleWareBase.11).
            public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string[] otherParameters)
            {
                return SubmitOkPayOrder(sheetNo, subject, amount, userBarcode, branchNo, terminalID, otherParameters);
            }

            public static W82QueryResult QueryOrder(string sheetNo, string trandNo)
            {
                return QueryOkPaySheetState(sheetNo, trandNo);
            }

            public static Ixdenex.MiddleWare.Models.QUALEVEXLoginUser ZYLoginIn(string a, string b, string c, string d, string e)
            {
                return ESaleLogin(a, b, c, d, e);
            }

            public static Ixdenex.MiddleWare.Models.W82RetMsg ZYLoginOut(string a, string b, string c, string d, string e)
            {
                return ESaleLogout(a, b, c, d, e);
            }

            public static Ixdenex.MiddleWare.Models.W82RetMsg ZYSubmitTrade(string a, string b, string c, string d, string e, string f, string g, string j, string n, string o, string p)
            {
                return ESaleSubmitTrade(a, b, c, d, e, f, g, j, n, o, p);
            }

            public static Ixdenex.MiddleWare.Models.W82RetMsg ZYRegeditUser(string a, string b, string c, string d, string e, string f, string g, string j, string n, string o, string p)
            {
                return ESaleRegisterUser(a, b, c, d, e, f, g, j, n, o, p);
            }

            public static Ixdenex.MiddleWare.Models.W82RetMsg ZYGetEUserInfo(string a, string b, string c, string d, string e, string f, string g, string j)
            {
                return ESaleGetUserInfo(a, b, c, d, e, f, g, j);
            }

            public static Ixdenex.MiddleWare.Models.W82RetMsg ZYResCustomerPwd(string a, string b, string c, string d, string e, string f)
            {
                return ESaleResetCustomerPassword(a, b, c, d, e, f);
            }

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
