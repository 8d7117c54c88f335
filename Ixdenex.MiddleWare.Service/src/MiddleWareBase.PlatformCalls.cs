using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Web;

using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.Invoice;
using Ixdenex.MiddleWare.Service.OtherUtility;
using Tiger.NewHandler.Handler;
using Ixdenex.TOBPService.Client;
using Ixdenex.TOBPService.Client.Abstracts;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase : IMiddleWare
    {
        /// <summary>
        /// Each wrapper here takes and returns object, casts to the real types, and forwards to a
        /// single call. A wrong runtime type throws InvalidCastException before the callee runs. A
        /// null passes through every cast to a reference type, so null handling is left to the
        /// callee.
        /// </summary>
        internal static Ixdenex.Alipay.Trade.W82QueryResult ZblPayQuery(object arg1, object arg2, object arg3, object arg4, object arg5, object arg6)
        {
            Ixdenex.Alipay.Trade.W82QueryResult result;
            // All six arguments must be strings or null. Whatever the query result holds is
            // returned as is.
            result = Ixdenex.MiddleWare.Service.BLL.ZBLHelper.ZBLPayQuery((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6);
            return result;
        }

        internal static System.Object ToLowerText(System.Object text)
        {
            System.Object result;
            // The lowercasing uses the current thread culture, so the result can change with the
            // server locale. A null text throws NullReferenceException.
            result = ((string)text).ToLower();
            return result;
        }

        internal static System.Object ToLowerValue(System.Object text)
        {
            System.Object result;
            // This behaves the same as ToLowerText: it lowercases in the current culture and
            // throws on null.
            result = ((string)text).ToLower();
            return result;
        }

        internal static Boolean StartsWithText(System.Object text, System.Object prefix)
        {
            Boolean result;
            // The comparison is culture-sensitive. An empty prefix always gives true, and a null
            // text or prefix throws.
            result = ((string)text).StartsWith((string)prefix);
            return result;
        }

        internal static System.Object GetUriQuery(System.Object uri)
        {
            System.Object result;
            // Query includes the leading '?', or is empty when there is none, for example
            // "?a=1&b=2". A relative Uri throws InvalidOperationException.
            result = ((System.Uri)uri).Query;
            return result;
        }

        internal static System.Object ParseQuery(System.Object query)
        {
            System.Object result;
            // A leading '?' is skipped, so the result of GetUriQuery can be passed straight in.
            // Values come back URL-decoded, and a null query throws ArgumentNullException.
            result = System.Web.HttpUtility.ParseQueryString((string)query);
            return result;
        }

        internal static System.Object GetQueryValue(System.Object collection, System.Object key)
        {
            System.Object result;
            // The result is null when the key is absent. A key that appears more than once gives
            // its values joined with commas, for example "a=1&a=2" gives "1,2".
            result = ((NameValueCollection)collection)[(string)key];
            return result;
        }

        internal static System.Object ConcatText(System.Object part1, System.Object part2, System.Object part3, System.Object part4)
        {
            System.Object result;
            // Null parts are treated as empty strings, so the result is never null.
            result = string.Concat((string)part1, (string)part2, (string)part3, (string)part4);
            return result;
        }

        internal static Int32 IndexOfText(System.Object text, System.Object value)
        {
            Int32 result;
            // The search is culture-sensitive. It returns -1 when the value is not found and 0 for
            // an empty value. A null text or value throws.
            result = ((string)text).IndexOf((string)value);
            return result;
        }

        internal static System.Object DecodeBase64(System.Object text)
        {
            System.Object result;
            // Invalid Base64 throws FormatException, and null throws ArgumentNullException. The
            // result is a new byte[] boxed as object.
            result = System.Convert.FromBase64String((string)text);
            return result;
        }

        internal static System.Object GetInvoicePrintCmd(System.Object data, System.Object printer)
        {
            System.Object result;
            // The data must be a byte[] (for example the output of DecodeBase64) and the printer a
            // string.
            result = Ixdenex.MiddleWare.Service.BLL.Invoice.InvoiceController.GetPrintCmd((byte[])data, (string)printer);
            return result;
        }

        internal static System.Object InvokeTigerActionBackByte(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5, System.Object arg6, System.Object arg7, System.Object arg8, System.Object data1, System.Object data2)
        {
            System.Object result;
            // The first eight arguments are cast to string and the last two to byte[]. The three
            // InvokeTigerAction wrappers differ only in which handler method they call.
            result = Tiger.NewHandler.Handler.TigerActionHandler.TigerActionBackByte((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6, (string)arg7, (string)arg8, (byte[])data1, (byte[])data2);
            return result;
        }

        internal static System.Object GetCallavioVipInfo(System.Object card)
        {
            System.Object result;
            // The card is passed on uncast, so its expected type is decided by CALLAVIOCardHelper.
            result = Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper.GetVipInfo(card);
            return result;
        }

        internal static System.Object CallavioVipPay(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4)
        {
            System.Object result;
            // The arguments are forwarded uncast, in the same order.
            result = Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper.VipPay(arg1, arg2, arg3, arg4);
            return result;
        }

        internal static System.Object CallavioRefund(System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper.Refund(arg1, arg2, arg3);
            return result;
        }

        internal static System.Object GetWsHardVipInfo(System.Object card)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.BLL.WSHardHelper.GetVipInfo(card);
            return result;
        }

        internal static decimal ParseDecimal(System.Object text)
        {
            decimal result;
            // Parsing uses the current culture, so the decimal separator depends on the server
            // locale. It throws FormatException on bad text, OverflowException outside the decimal
            // range, and ArgumentNullException on null.
            result = System.Decimal.Parse((string)text);
            return result;
        }

        internal static System.Object WsHardCreate(System.Object arg1, System.Object arg2, decimal amount)
        {
            System.Object result;
            // The amount is already a decimal, for example the result of ParseDecimal. Only the
            // first two arguments stay uncast.
            result = Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Create(arg1, arg2, amount);
            return result;
        }

        internal static System.Object WsHardPay(System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Pay(arg1, arg2, arg3);
            return result;
        }

        internal static System.Object WsHardQuery(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Query(arg1, arg2);
            return result;
        }

        internal static System.Object WsHardRefund(System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Refund(arg1, arg2, arg3);
            return result;
        }

        internal static System.Object GetQuaviNixUser(System.Object arg1)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.QuaviNixHelper.GetUser((string)arg1);
            return result;
        }

        internal static System.Object GetMeituanClient()
        {
            System.Object result;
            // This returns the shared Instance rather than a new client, so state such as
            // DbUpdated is shared by all callers.
            result = Ixdenex.MiddleWare.Service.TOBPClient.PBProductMeituanClientService.Instance;
            return result;
        }

        internal static Boolean IsMeituanDbUpdated(System.Object client)
        {
            Boolean result;
            // The client must be a MeituanClientServiceBase. A JingDong client passed here throws
            // InvalidCastException.
            result = ((MeituanClientServiceBase)client).DbUpdated;
            return result;
        }

        internal static AjaxResult MeituanSyncItems(System.Object client, System.Object arg1, System.Object arg2)
        {
            AjaxResult result;
            // The first argument must be the Meituan client returned by GetMeituanClient.
            result = ((MeituanClientServiceBase)client).SyncItems((string)arg1, (string)arg2);
            return result;
        }

        internal static AjaxResult MeituanIgnoreItemMatch(System.Object client, System.Object arg1, System.Object arg2)
        {
            AjaxResult result;
            result = ((MeituanClientServiceBase)client).IgnoreItemMatch((string)arg1, (string)arg2);
            return result;
        }

        internal static AjaxResult CreateFailedResult(System.Object message)
        {
            AjaxResult result;
            // The message is cast to string, so a null message is forwarded as null.
            result = AjaxResult.CreateFaild((string)message);
            return result;
        }

        internal static AjaxResult MeituanMatchItems(System.Object client, System.Object request)
        {
            AjaxResult result;
            // The request must be a Models.UserItemMatchRequest. The JingDong variant uses
            // ApiModels.JdUserItemMatchRequest instead, and the two are not interchangeable.
            result = ((MeituanClientServiceBase)client).MatchItems((Ixdenex.TOBPService.Client.Abstracts.Models.UserItemMatchRequest)request);
            return result;
        }

        internal static Boolean MeituanStartUploadStockAndPrice(System.Object client, System.Object arg1, System.Object arg2)
        {
            Boolean result;
            // The returned bool comes straight from the client and is not wrapped in an
            // AjaxResult.
            result = ((MeituanClientServiceBase)client).StartUploadStockAndPrice((string)arg1, (string)arg2);
            return result;
        }

        internal static void WriteTobpLog(System.Object arg1, System.Object arg2, System.Object arg3)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog((string)arg1, (string)arg2, (string)arg3);
        }

        internal static System.Object GetJingDongClient()
        {
            System.Object result;
            // This returns the shared JingDong Instance, which is separate from the Meituan one.
            result = Ixdenex.MiddleWare.Service.TOBPClient.PBProductJingDongClientService.Instance;
            return result;
        }

        internal static Boolean IsJingDongInitialized(System.Object client)
        {
            Boolean result;
            // The property name Intialized is spelled this way on JingDongClientServiceBase.
            result = ((JingDongClientServiceBase)client).Intialized;
            return result;
        }

        internal static Boolean IsJingDongDbUpdated(System.Object client)
        {
            Boolean result;
            result = ((JingDongClientServiceBase)client).DbUpdated;
            return result;
        }

        internal static AjaxResult JingDongSyncItems(System.Object client, System.Object arg1, System.Object arg2)
        {
            AjaxResult result;
            result = ((JingDongClientServiceBase)client).SyncItems((string)arg1, (string)arg2);
            return result;
        }

        internal static AjaxResult JingDongIgnoreItemMatch(System.Object client, System.Object arg1, System.Object arg2)
        {
            AjaxResult result;
            result = ((JingDongClientServiceBase)client).IgnoreItemMatch((string)arg1, (string)arg2);
            return result;
        }

        internal static AjaxResult JingDongMatchItems(System.Object client, System.Object request)
        {
            AjaxResult result;
            // The request must be an ApiModels.JdUserItemMatchRequest.
            result = ((JingDongClientServiceBase)client).MatchItems((Ixdenex.TOBPService.Client.Abstracts.ApiModels.JdUserItemMatchRequest)request);
            return result;
        }

        internal static Boolean JingDongStartUploadStockAndPrice(System.Object client, System.Object arg1, System.Object arg2)
        {
            Boolean result;
            result = ((JingDongClientServiceBase)client).StartUploadStockAndPrice((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object QueryMeituanOrderDetails(System.Object client, System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            // The client must be the Meituan client. The three string arguments are forwarded in
            // order.
            result = ((MeituanClientServiceBase)client).QueryOrderDetailsById((string)arg1, (string)arg2, (string)arg3);
            return result;
        }

        internal static System.Object WriteoffMeituanOrder(System.Object client, System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            result = ((MeituanClientServiceBase)client).WriteoffMeituanOrder((string)arg1, (string)arg2, (string)arg3);
            return result;
        }

        internal static System.Object WriteoffJingDongOrder(System.Object client, System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            // The client must be the JingDong client. Passing the Meituan client throws
            // InvalidCastException.
            result = ((JingDongClientServiceBase)client).WriteoffJingDongOrder((string)arg1, (string)arg2, (string)arg3);
            return result;
        }

        internal static System.Object GetHiboosOrder(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.TigerHiboosHelper.GetOrder((string)arg1, (string)arg2);
            return result;
        }

        internal static Boolean QueueWorkItem(System.Object callback)
        {
            Boolean result;
            // The callback must be a WaitCallback delegate. It runs later on a pool thread, so any
            // exception it throws is not seen by this caller. A null callback throws
            // ArgumentNullException.
            result = System.Threading.ThreadPool.QueueUserWorkItem((WaitCallback)callback);
            return result;
        }

        internal static System.Object PostGm2d(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.BLL.GM2DHelper.PostGM2D((string)arg1, (string)arg2, (string)arg3, (string)arg4);
            return result;
        }

        internal static System.Object RlxfFacePay(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.RlxfsourceHelper.FacePay((string)arg1, (string)arg2, (string)arg3, (string)arg4);
            return result;
        }

        internal static System.Object GetWxdOrder(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.IxdenexWxdOrderHelper.GetOrder((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object WxdPosWriteOffOrder(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.IxdenexWxdOrderHelper.PosWriteOffOrder((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object DrugtraceQueryRelation(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.MaShangFangXinHelper.DrugtraceQueryRelation((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object QuerySupplierOutDetail(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            // The callee name is spelled QuerySpplierOutDetail.
            result = Ixdenex.MiddleWare.Service.OtherUtility.MaShangFangXinHelper.QuerySpplierOutDetail((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object UploadPurchaseInVoucher(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            // The callee name is spelled UpLoadPurchaseInVoucher.
            result = Ixdenex.MiddleWare.Service.OtherUtility.MaShangFangXinHelper.UpLoadPurchaseInVoucher((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object LcjfFindPeoplePoint(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.LCJFPayHelper.FindPeoplePoint((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object LcjfConsumerPoint(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.LCJFPayHelper.ConsumerPoint((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5);
            return result;
        }

        internal static System.Object LcjfFindPayRecord(System.Object arg1, System.Object arg2)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.LCJFPayHelper.FindPayRecord((string)arg1, (string)arg2);
            return result;
        }

        internal static System.Object ZytkSignIn()
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.SignIn();
            return result;
        }

        internal static System.Object ZytkGetAccInfo(System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.GetAccInfo((string)arg1, (string)arg2, (string)arg3);
            return result;
        }

        internal static Int32 ZytkToInt(System.Object text)
        {
            Int32 result;
            // Conversion is done by ZYTKThirdWebserviceHelper.ToInt, not by int.Parse, so its
            // handling of bad text is decided there.
            result = Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.ToInt((string)text);
            return result;
        }

        internal static System.Object ZytkPaymentA(System.Object account, Int32 nIDType, Int32 nStaNum, Int32 nOptNum, Int32 nDealerNum, Int32 nEWalletNum, Int32 nMonDeal, System.Object extra)
        {
            System.Object result;
            // The seven ints are value-typed parameters and are forwarded unchanged. Only the
            // account and extra are cast from object.
            result = Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.PaymentA((string)account, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, (string)extra);
            return result;
        }

        internal static System.Object ZytkAntiPaymentA(System.Object account, Int32 nIDType, Int32 nStaNum, Int32 nOptNum, Int32 nDealerNum, Int32 nEWalletNum, Int32 nMonDeal, System.Object extra)
        {
            System.Object result;
            // The parameter order matches ZytkPaymentA.
            result = Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.AntiPaymentA((string)account, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, (string)extra);
            return result;
        }

        internal static System.Object AliyunSendSms(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5, System.Object arg6)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.AliyunSmsHelper.SendSms((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6);
            return result;
        }

        internal static System.Object AliyunListTemplate(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5, System.Object arg6, System.Object arg7)
        {
            System.Object result;
            // The callee name is spelled LisTemplat.
            result = Ixdenex.MiddleWare.Service.OtherUtility.AliyunSmsHelper.LisTemplat((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6, (string)arg7);
            return result;
        }

        internal static System.Object AliyunListSign(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5, System.Object arg6, System.Object arg7)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.AliyunSmsHelper.ListSign((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6, (string)arg7);
            return result;
        }

        internal static System.Object InvokeTigerActionBackJson(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5, System.Object arg6, System.Object arg7, System.Object arg8, System.Object data1, System.Object data2)
        {
            System.Object result;
            // This has the same argument shape as InvokeTigerActionBackByte, with the last two
            // cast to byte[].
            result = Tiger.NewHandler.Handler.TigerActionHandler.TigerActionBackJson((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6, (string)arg7, (string)arg8, (byte[])data1, (byte[])data2);
            return result;
        }

        internal static void WriteDebugLog(System.Object arg1, System.Object arg2)
        {
            // Nothing is returned, so any failure inside the logger propagates as an exception.
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteDebugLog((string)arg1, (string)arg2);
        }

        internal static System.Object MhcInvokeService(System.Object arg1, System.Object arg2, System.Object arg3)
        {
            System.Object result;
            result = Ixdenex.MiddleWare.Service.OtherUtility.MHCHelper.InvokeService((string)arg1, (string)arg2, (string)arg3);
            return result;
        }

        internal static System.Object InvokeTigerActionBackStr(System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4, System.Object arg5, System.Object arg6, System.Object arg7, System.Object arg8, System.Object data1, System.Object data2)
        {
            System.Object result;
            // This has the same argument shape as the other TigerAction wrappers.
            result = Tiger.NewHandler.Handler.TigerActionHandler.TigerActionBackStr((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6, (string)arg7, (string)arg8, (byte[])data1, (byte[])data2);
            return result;
        }
    }
}
