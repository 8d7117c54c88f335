/*
 * Serves the IMiddleWare operations whose work sits in other helpers: data uploads, the item
 * weight check, the no-cashier store, NaHuaSuan orders and the aggregate pay, plus a few answered
 * here (version, HMAC-MD5, a form post). The NaHuaSuan operations and the aggregate pay first pass
 * NaHuaSuanBlocked, which reads the shared GlobalHelper and CheckRegister state; a closed gate
 * answers State 99 with the gate's text. Exceptions from the NaHuaSuan calls answer State -1
 * carrying the full exception text, stack trace included.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.NaHuaSuan;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// IMiddleWare operations whose work the service's helpers hold; each hands on to that helper
    /// (which keeps its own checks).
    /// </summary>
    public partial class MiddleWareBase
    {
        public virtual string TigerActionBackJson(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            // The generic action comes back as object and is cast to string, so a null result
            // passes through as null.
            return (string)InvokeTigerActionBackJson(type, par1, par2, par3, par4, par5, par6, par7, par8, par9);
        }

        /// <summary>
        /// Each upload hands its request on unchanged and answers the helper's DCResult as is.
        /// </summary>
        public virtual DCResult UploadClasses(ClassRequest request)
        {
            return JMDUploadDataHelper.UploadClasses(request);
        }

        public virtual DCResult UploadSuppliers(SupplierRequest request)
        {
            return JMDUploadDataHelper.UploadSuppliers(request);
        }

        public virtual DCResult UploadItems(ItemRequest request)
        {
            return JMDUploadDataHelper.UploadItems(request);
        }

        public virtual DCResult UploadJxcflows(JxcflowRequest request)
        {
            return JMDUploadDataHelper.UploadJxcflows(request);
        }

        public virtual DCResult UploadUnapprovedJxcflows(JxcflowUnapproveRequest request)
        {
            return JMDUploadDataHelper.UploadUnapprovedJxcflows(request);
        }

        public virtual DCResult UploadStock(StockRequest request)
        {
            return JMDUploadDataHelper.UploadStock(request);
        }

        public virtual W82RetMsg CheckItemWeight(string itemNo, decimal weight, string[] parameters)
        {
            return ItemInOutHelper.CheckItemWeight(itemNo, weight, parameters);
        }

        public virtual NoCashierStoreBindItemNoResultInfo NoCashierStoreEpcBindItemNo(string guid, string epc, string itemNo, int itemType, string[] parameters)
        {
            // The bind operation is served by the helper's EpcBindItemSubNo method, with the same
            // arguments in the same order.
            return NoCashierStoreHelper.NoCashierStoreEpcBindItemSubNo(guid, epc, itemNo, itemType, parameters);
        }

        public virtual NoCashierStoreLoginOutResultInfo NoCashierStoreLoginOut(string branchNo, string posID, bool isLogin, string[] parameters)
        {
            return NoCashierStoreHelper.NoCashierStoreLoginOut(branchNo, posID, isLogin, parameters);
        }

        public virtual NoCashierStoreResultInfo NoCashierStoreGetItemOrPay(string guid, string epcs, int payType, string[] parameters)
        {
            // payInfo starts null and the helper fills it through ref; WritePaySaleFlow below
            // reads it, so the flow write must come after this call.
            NoCashierStorePayFlowInfo payInfo = null;
            string branchNo = "", posID = "";
            NoCashierStoreResultInfo result = NoCashierStoreHelper.NoCashierStoreGetItemOrPay(guid, epcs, parameters, payType, ref payInfo, ref branchNo, ref posID);
            // With a pay type the helper has drawn a pay flow number; the flow is written so that
            // NoCashierStoreGetPayState can find it.
            if (result.State && payType > 0)
                NoCashierStoreHelper.WritePaySaleFlow(payInfo);
            // With payType 0 or below, or a failed result, nothing is written and the helper's
            // answer goes back unchanged.
            return result;
        }

        public virtual NoCashierStorePayResultInfo NoCashierStoreGetPayState(string guid, string tradeNo, string[] parameters)
        {
            // The pay state is looked up by guid and trade number in the helper's ChectPayState,
            // which holds its own checks.
            return NoCashierStoreHelper.ChectPayState(guid, tradeNo, parameters);
        }

        // This source holds no work behind these two operations (no helper, table or caller):
        // they answer that the function is not available.
        public virtual W82RetMsg CreateCertImage(string parameters, byte[] content)
        {
            return new W82RetMsg { State = false, Msg = "CreateCertImage: not available" };
        }

        public virtual W82RetMsg GetDataTransActionState(string branchNo, string posID, string[] parameters)
        {
            return new W82RetMsg { State = false, Msg = "GetDataTransActionState: not available" };
        }

        public virtual string GetMiddleWareVersionNo()
        {
            // The version is the static text GlobalHelper holds; no database or settings lookup
            // happens here.
            return GlobalHelper.version_no;
        }

        /// <summary>HMAC-MD5 of content under key (UTF-8), as lower-case hex in RetValue.</summary>
        public virtual W82NewRetMsg GetHMACMD5(string key, string content)
        {
            try
            {
                // A null key or content counts as empty text, so the call still yields a hash
                // instead of failing on null.
                using (var hmac = new HMACMD5(Encoding.UTF8.GetBytes(key ?? "")))
                {
                    byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(content ?? ""));
                    // BitConverter writes the 16 hash bytes as pairs like "AB-CD"; dropping the
                    // dashes and lowering the case gives 32 lower-case hex characters.
                    return new W82NewRetMsg { State = true, Message = "", RetValue = BitConverter.ToString(hash).Replace("-", "").ToLower() };
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes State false with only its message, so the caller never
                // sees a throw.
                return new W82NewRetMsg { State = false, Message = ex.Message };
            }
        }

        /// <summary>Posts the aggregate-pay parameters (e.g. "oid=..&amt=..") to url and hands back the reply.</summary>
        public virtual W82NewRetMsg HwgzfPay(string url, string parameters)
        {
            string message = "", response = "";
            // The post fills message and response through ref; the TLS setting comes from the
            // middleware arguments held by the global helper.
            bool ok = HttpHelper.PostWebRequest(url, parameters, Encoding.UTF8, ref message, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
            // Both texts are handed back whatever the flag, so a failed post can still carry a
            // reply or error text.
            return new W82NewRetMsg { State = ok, Message = message, RetValue = response };
        }

        /// <summary>Same gates as NaHuaSuanQueryOrder: upgrade pending, platform rights, stopped rights.</summary>
        private static bool NaHuaSuanBlocked(out string desc)
        {
            desc = null;
            // The checks run in order and the first that fails sets the text: with an upgrade
            // pending and rights invalid, the upgrade message wins.
            if (GlobalHelper.MustUpGrade)
                desc = ResString.MsgUpgrade;
            else if (!CheckRegister.UserRights)
                desc = ResString.MsgPlatformInvalid;
            else if (GlobalHelper.StopRights)
                desc = ResString.MsgAppStop;
            // Blocked exactly when one of the three checks set a text; otherwise desc stays null.
            return desc != null;
        }

        public virtual W82RefundResult NaHuaSuanRefundOrder(string sheetNo, decimal orderAmount)
        {
            string desc;
            // State 99 marks a closed gate, kept apart from State -1, which marks an exception.
            if (NaHuaSuanBlocked(out desc))
                return new W82RefundResult { State = 99, Desc = desc };
            try
            {
                // The refund itself runs in this class's RefundNaHuaSuanOrder; its result goes
                // back unchanged.
                return RefundNaHuaSuanOrder(sheetNo, orderAmount);
            }
            catch (Exception ex)
            {
                return new W82RefundResult { State = -1, Desc = ex.ToString() };
            }
        }

        public virtual W82CancelResult NaHuaSuanCancelOrder(string sheetNo)
        {
            string desc;
            if (NaHuaSuanBlocked(out desc))
                return new W82CancelResult { State = 99, Desc = desc };
            try
            {
                // Cancelling follows the refund's pattern: gate first, then the class's own
                // cancel, exceptions as State -1.
                return CancelNaHuaSuanOrder(sheetNo);
            }
            catch (Exception ex)
            {
                return new W82CancelResult { State = -1, Desc = ex.ToString() };
            }
        }

        public virtual W82OrderResult NaHuaSuanSyncOrder(string sheetNo, string vipMobile, string createTime, string payTime, decimal otherAmount, decimal nahuasuanAmount, decimal totalAmount, decimal payAmount, string itemString)
        {
            string desc;
            if (NaHuaSuanBlocked(out desc))
                return new W82OrderResult { State = 99, Desc = desc };
            try
            {
                // Every order field is handed on unchanged; the pay helper checks and converts the
                // time and item texts itself.
                return NaHuaSuanPayHelper.NaHuaSuanSyncOrder(sheetNo, vipMobile, createTime, payTime, otherAmount, nahuasuanAmount, totalAmount, payAmount, itemString);
            }
            catch (Exception ex)
            {
                return new W82OrderResult { State = -1, Desc = ex.ToString() };
            }
        }

        /// <summary>
        /// Aggregate pay: the channel comes from the PayParameters setting, as in TigerPayQueryOrder;
        /// a channel with no pay helper answers State -1.
        /// </summary>
        public virtual W82OrderResult TigerPaySubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string cashierNo, string terminalID, string itemString, string[] otherParameters)
        {
            string desc;
            // The aggregate pay reuses the NaHuaSuan gates, so an upgrade or rights problem stops
            // every pay channel alike.
            if (NaHuaSuanBlocked(out desc))
                return new W82OrderResult { State = 99, Desc = desc };
            // An unset PayParameters option counts as "weixin"; the switch compares the text
            // exactly, so "WeiXin" or a padded value falls to the default case.
            switch (GlobalHelper._Global.GetSysOptionValue("PayParameters", "weixin"))
            {
                case "weixin":
                    // The WeChat channel takes no cashier number; ccb and leshua receive it just
                    // after userBarcode.
                    return BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitOrderAndPay(sheetNo, subject, amount, userBarcode, branchNo, terminalID, itemString);
                case "ccb":
                    return BLL.CCB.SubmitOrderAndPayHelper.Pay(sheetNo, subject, amount, userBarcode, cashierNo, branchNo, terminalID, itemString);
                case "leshua":
                    return BLL.LeShua.SubmitOrderAndPayHelper.Pay(sheetNo, subject, amount, userBarcode, cashierNo, branchNo, terminalID, itemString);
                default:
                    // An unknown channel sends no request to any pay helper and answers State -1
                    // with its fixed text.
                    return new W82OrderResult { State = -1, Desc = "交易进行中" };
            }
        }
    }
}
