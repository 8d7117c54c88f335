/*
 * Static adapters that take loosely typed object arguments, cast them to concrete types and pass
 * them to string, URL, Base64, logging, thread-pool and business helper calls. Each method makes
 * one call and keeps no state of its own, so the only ordering rule comes from the client objects.
 * A Meituan or JingDong client is first obtained from GetMeituanClient or GetJingDongClient and
 * then passed back in as the client argument of the matching wrappers. Explicit casts throw
 * InvalidCastException when an argument has another runtime type, while a null passes any
 * reference-type cast unchanged and reaches the target call as null.
 */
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
        /// All six arguments are cast to string before the call. A null reaches ZBLPayQuery as
        /// null, and a boxed number or other non-string throws before the query is made.
        /// </summary>
        internal static Ixdenex.Alipay.Trade.W82QueryResult ZblPayQuery(object branch_no, object flow_no, object shop_id, object other1, object other2, object other3)
        {
            return Ixdenex.MiddleWare.Service.BLL.ZBLHelper.ZBLPayQuery((string)branch_no, (string)flow_no, (string)shop_id, (string)other1, (string)other2, (string)other3);
        }

        /// <summary>
        /// Lowercases with the current culture's casing rules, so results can differ between
        /// machines with different cultures. A null text passes the cast and then throws
        /// NullReferenceException on ToLower.
        /// </summary>
        internal static System.Object ToLowerText(System.Object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// Returns the same result as ToLowerText, including the current-culture casing and the
        /// NullReferenceException on null.
        /// </summary>
        internal static System.Object ToLowerValue(System.Object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// The string overload of StartsWith compares using the current culture, so it is not an
        /// ordinal byte match. An empty prefix returns true for any non-null text; a null prefix
        /// throws ArgumentNullException.
        /// </summary>
        internal static Boolean StartsWithText(System.Object text, System.Object prefix)
        {
            return ((string)text).StartsWith((string)prefix);
        }

        /// <summary>
        /// Uri.Query keeps the leading '?' and is an empty string when the URI has no query. The
        /// argument must already be a System.Uri and not a string.
        /// </summary>
        internal static System.Object GetUriQuery(System.Object uri)
        {
            return ((System.Uri)uri).Query;
        }

        /// <summary>
        /// ParseQueryString ignores a leading '?', so the output of GetUriQuery can be passed
        /// straight in. It URL-decodes the keys and values, and a null query throws
        /// ArgumentNullException.
        /// </summary>
        internal static System.Object ParseQuery(System.Object query)
        {
            return System.Web.HttpUtility.ParseQueryString((string)query);
        }

        /// <summary>
        /// The NameValueCollection indexer returns null for a missing key. It joins repeated keys
        /// with commas, so for the query "a=1&amp;a=2" the key "a" gives "1,2".
        /// </summary>
        internal static System.Object GetQueryValue(System.Object collection, System.Object key)
        {
            return ((NameValueCollection)collection)[(string)key];
        }

        /// <summary>
        /// string.Concat treats null parts as empty strings. For example, ("ab", null, "c", "d")
        /// gives "abcd".
        /// </summary>
        internal static System.Object ConcatText(System.Object part1, System.Object part2, System.Object part3, System.Object part4)
        {
            return string.Concat((string)part1, (string)part2, (string)part3, (string)part4);
        }

        /// <summary>
        /// The string overload of IndexOf is culture-sensitive. It returns -1 when value is not
        /// found and 0 when value is empty; a null value throws ArgumentNullException.
        /// </summary>
        internal static Int32 IndexOfText(System.Object text, System.Object value)
        {
            return ((string)text).IndexOf((string)value);
        }

        /// <summary>
        /// Returns a byte[] inside an object, which suits the byte[] casts in GetInvoicePrintCmd
        /// and the InvokeTigerAction wrappers. Invalid Base64 throws FormatException.
        /// </summary>
        internal static System.Object DecodeBase64(System.Object text)
        {
            return System.Convert.FromBase64String((string)text);
        }

        /// <summary>
        /// The data argument must be a byte[], such as the result of DecodeBase64, and printer must
        /// be a string.
        /// </summary>
        internal static System.Object GetInvoicePrintCmd(System.Object data, System.Object printer)
        {
            return Ixdenex.MiddleWare.Service.BLL.Invoice.InvoiceController.GetPrintCmd((byte[])data, (string)printer);
        }

        /// <summary>
        /// The first eight arguments are cast to string and the last two to byte[], so a null may
        /// be passed for either data slot.
        /// </summary>
        internal static System.Object InvokeTigerActionBackByte(System.Object type, System.Object par1, System.Object par2, System.Object par3, System.Object par4, System.Object par5, System.Object par6, System.Object par7, System.Object data1, System.Object data2)
        {
            return Tiger.NewHandler.Handler.TigerActionHandler.TigerActionBackByte((string)type, (string)par1, (string)par2, (string)par3, (string)par4, (string)par5, (string)par6, (string)par7, (byte[])data1, (byte[])data2);
        }

        internal static System.Object GetCallavioVipInfo(System.Object card)
        {
            // The card is passed on uncast, so its expected type is decided by CALLAVIOCardHelper.
            return Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper.GetVipInfo(card);
        }

        /// <summary>
        /// No argument is cast, so the types expected for the sheet number, user id and amounts are
        /// decided by CALLAVIOCardHelper.VipPay.
        /// </summary>
        internal static System.Object CallavioVipPay(System.Object sheet_no, System.Object userid, System.Object source_amount, System.Object pay_amount)
        {
            return Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper.VipPay(sheet_no, userid, source_amount, pay_amount);
        }

        /// <summary>
        /// The arguments are passed through uncast, as in CallavioVipPay.
        /// </summary>
        internal static System.Object CallavioRefund(System.Object sheet_no, System.Object userid, System.Object amount)
        {
            return Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper.Refund(sheet_no, userid, amount);
        }

        /// <summary>
        /// The card is passed on uncast, so its expected type is decided by
        /// WSHardHelper.GetVipInfo.
        /// </summary>
        internal static System.Object GetWsHardVipInfo(System.Object card)
        {
            return Ixdenex.MiddleWare.Service.BLL.WSHardHelper.GetVipInfo(card);
        }

        /// <summary>
        /// Decimal.Parse uses the current culture's separators. Under a culture with '.' as the
        /// decimal point, "12.50" gives 12.50m. Bad text throws FormatException, null throws
        /// ArgumentNullException and out-of-range values throw OverflowException.
        /// </summary>
        internal static decimal ParseDecimal(System.Object text)
        {
            return System.Decimal.Parse((string)text);
        }

        /// <summary>
        /// Only the amount is strongly typed as decimal, so callers holding text convert it first,
        /// for example through ParseDecimal. The other arguments pass through uncast.
        /// </summary>
        internal static System.Object WsHardCreate(System.Object sheet_no, System.Object open_id, decimal amount)
        {
            return Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Create(sheet_no, open_id, amount);
        }

        /// <summary>
        /// The sheet number, pay id and code are passed to WSHardHelper.Pay without casting.
        /// </summary>
        internal static System.Object WsHardPay(System.Object sheet_no, System.Object pay_id, System.Object code)
        {
            return Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Pay(sheet_no, pay_id, code);
        }

        internal static System.Object WsHardQuery(System.Object sheet_no, System.Object pay_id)
        {
            return Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Query(sheet_no, pay_id);
        }

        /// <summary>
        /// The original sheet number, pay id and refund sheet number are passed to
        /// WSHardHelper.Refund uncast.
        /// </summary>
        internal static System.Object WsHardRefund(System.Object sheet_no, System.Object pay_id, System.Object refund_sheet_no)
        {
            return Ixdenex.MiddleWare.Service.BLL.WSHardHelper.Refund(sheet_no, pay_id, refund_sheet_no);
        }

        internal static System.Object GetQuaviNixUser(System.Object content)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.QuaviNixHelper.GetUser((string)content);
        }

        /// <summary>
        /// Returns the static Instance property. Callers keep this object and pass it as the client
        /// argument of the Meituan wrappers below.
        /// </summary>
        internal static System.Object GetMeituanClient()
        {
            return Ixdenex.MiddleWare.Service.TOBPClient.PBProductMeituanClientService.Instance;
        }

        /// <summary>
        /// The client argument must be a MeituanClientServiceBase, or the cast throws
        /// InvalidCastException. The same holds for every Meituan wrapper in this file.
        /// </summary>
        internal static Boolean IsMeituanDbUpdated(System.Object client)
        {
            return ((MeituanClientServiceBase)client).DbUpdated;
        }

        /// <summary>
        /// The tenant id and branch number are cast to string. The AjaxResult from SyncItems is
        /// returned unwrapped.
        /// </summary>
        internal static AjaxResult MeituanSyncItems(System.Object client, System.Object tenantId, System.Object branch_no)
        {
            return ((MeituanClientServiceBase)client).SyncItems((string)tenantId, (string)branch_no);
        }

        internal static AjaxResult MeituanIgnoreItemMatch(System.Object client, System.Object tenantId, System.Object branch_no)
        {
            return ((MeituanClientServiceBase)client).IgnoreItemMatch((string)tenantId, (string)branch_no);
        }

        /// <summary>
        /// Builds the failed AjaxResult through the factory method CreateFaild, keeping the method
        /// name as it is spelled.
        /// </summary>
        internal static AjaxResult CreateFailedResult(System.Object message)
        {
            return AjaxResult.CreateFaild((string)message);
        }

        /// <summary>
        /// The request must be a UserItemMatchRequest from the Abstracts.Models namespace;
        /// JingDongMatchItems uses a different request type.
        /// </summary>
        internal static AjaxResult MeituanMatchItems(System.Object client, System.Object request)
        {
            return ((MeituanClientServiceBase)client).MatchItems((Ixdenex.TOBPService.Client.Abstracts.Models.UserItemMatchRequest)request);
        }

        /// <summary>
        /// Returns the Boolean from StartUploadStockAndPrice directly.
        /// </summary>
        internal static Boolean MeituanStartUploadStockAndPrice(System.Object client, System.Object tenantId, System.Object branch_no)
        {
            return ((MeituanClientServiceBase)client).StartUploadStockAndPrice((string)tenantId, (string)branch_no);
        }

        /// <summary>
        /// Returns nothing; all three arguments are cast to string before logging.
        /// </summary>
        internal static void WriteTobpLog(System.Object platformId, System.Object title, System.Object msg)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog((string)platformId, (string)title, (string)msg);
        }

        /// <summary>
        /// Returns the static Instance property, which is then passed as the client to the JingDong
        /// wrappers.
        /// </summary>
        internal static System.Object GetJingDongClient()
        {
            return Ixdenex.MiddleWare.Service.TOBPClient.PBProductJingDongClientService.Instance;
        }

        /// <summary>
        /// Reads the client's Intialized property, keeping the property name as it is spelled. The
        /// client must be a JingDongClientServiceBase, or the cast throws InvalidCastException.
        /// </summary>
        internal static Boolean IsJingDongInitialized(System.Object client)
        {
            return ((JingDongClientServiceBase)client).Intialized;
        }

        internal static Boolean IsJingDongDbUpdated(System.Object client)
        {
            return ((JingDongClientServiceBase)client).DbUpdated;
        }

        internal static AjaxResult JingDongSyncItems(System.Object client, System.Object tenantId, System.Object branch_no)
        {
            return ((JingDongClientServiceBase)client).SyncItems((string)tenantId, (string)branch_no);
        }

        internal static AjaxResult JingDongIgnoreItemMatch(System.Object client, System.Object tenantId, System.Object branch_no)
        {
            return ((JingDongClientServiceBase)client).IgnoreItemMatch((string)tenantId, (string)branch_no);
        }

        /// <summary>
        /// The request must be a JdUserItemMatchRequest from the Abstracts.ApiModels namespace, not
        /// the Models type used by MeituanMatchItems.
        /// </summary>
        internal static AjaxResult JingDongMatchItems(System.Object client, System.Object request)
        {
            return ((JingDongClientServiceBase)client).MatchItems((Ixdenex.TOBPService.Client.Abstracts.ApiModels.JdUserItemMatchRequest)request);
        }

        internal static Boolean JingDongStartUploadStockAndPrice(System.Object client, System.Object tenantId, System.Object branch_no)
        {
            return ((JingDongClientServiceBase)client).StartUploadStockAndPrice((string)tenantId, (string)branch_no);
        }

        /// <summary>
        /// The order id is cast to string along with the tenant id and branch number.
        /// </summary>
        internal static System.Object QueryMeituanOrderDetails(System.Object client, System.Object tenantId, System.Object branch_no, System.Object order_id)
        {
            return ((MeituanClientServiceBase)client).QueryOrderDetailsById((string)tenantId, (string)branch_no, (string)order_id);
        }

        /// <summary>
        /// Calls WriteoffMeituanOrder on the Meituan client using the tenant id, branch number and
        /// sheet number.
        /// </summary>
        internal static System.Object WriteoffMeituanOrder(System.Object client, System.Object tenantId, System.Object branch_no, System.Object sheet_no)
        {
            return ((MeituanClientServiceBase)client).WriteoffMeituanOrder((string)tenantId, (string)branch_no, (string)sheet_no);
        }

        /// <summary>
        /// Calls WriteoffJingDongOrder on the JingDong client, with the same argument order as
        /// WriteoffMeituanOrder.
        /// </summary>
        internal static System.Object WriteoffJingDongOrder(System.Object client, System.Object tenantId, System.Object branch_no, System.Object sheet_no)
        {
            return ((JingDongClientServiceBase)client).WriteoffJingDongOrder((string)tenantId, (string)branch_no, (string)sheet_no);
        }

        internal static System.Object GetHiboosOrder(System.Object branch_no, System.Object transaction_id)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.TigerHiboosHelper.GetOrder((string)branch_no, (string)transaction_id);
        }

        /// <summary>
        /// The callback must be a WaitCallback delegate. QueueUserWorkItem returns once the item is
        /// queued, the callback later runs on a pool thread with a null state argument, and a null
        /// callback throws ArgumentNullException.
        /// </summary>
        internal static Boolean QueueWorkItem(System.Object callback)
        {
            return System.Threading.ThreadPool.QueueUserWorkItem((WaitCallback)callback);
        }

        internal static System.Object PostGm2d(System.Object shop_name, System.Object branch_no, System.Object pos_id, System.Object code)
        {
            return Ixdenex.MiddleWare.Service.BLL.GM2DHelper.PostGM2D((string)shop_name, (string)branch_no, (string)pos_id, (string)code);
        }

        /// <summary>
        /// The amount and the image data both stay strings here; base64 is not decoded before it is
        /// passed on.
        /// </summary>
        internal static System.Object RlxfFacePay(System.Object orderNo, System.Object deviceNo, System.Object amount, System.Object base64)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.RlxfsourceHelper.FacePay((string)orderNo, (string)deviceNo, (string)amount, (string)base64);
        }

        internal static System.Object GetWxdOrder(System.Object orderNo, System.Object branchNo)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.IxdenexWxdOrderHelper.GetOrder((string)orderNo, (string)branchNo);
        }

        internal static System.Object WxdPosWriteOffOrder(System.Object orderNo, System.Object branchNo)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.IxdenexWxdOrderHelper.PosWriteOffOrder((string)orderNo, (string)branchNo);
        }

        internal static System.Object DrugtraceQueryRelation(System.Object shopNo, System.Object drugtraceCode)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.MaShangFangXinHelper.DrugtraceQueryRelation((string)shopNo, (string)drugtraceCode);
        }

        internal static System.Object QuerySupplierOutDetail(System.Object shopNo, System.Object drugtraceCode)
        {
            // Calls the helper's QuerySpplierOutDetail, keeping the method name as it is spelled.
            return Ixdenex.MiddleWare.Service.OtherUtility.MaShangFangXinHelper.QuerySpplierOutDetail((string)shopNo, (string)drugtraceCode);
        }

        internal static System.Object UploadPurchaseInVoucher(System.Object sheetNo, System.Object branch_no)
        {
            // Calls UpLoadPurchaseInVoucher, passing the sheet number and branch number as
            // strings.
            return Ixdenex.MiddleWare.Service.OtherUtility.MaShangFangXinHelper.UpLoadPurchaseInVoucher((string)sheetNo, (string)branch_no);
        }

        /// <summary>
        /// The url argument is passed with each LCJFPayHelper call, so the endpoint is chosen by
        /// the caller and not by this wrapper.
        /// </summary>
        internal static System.Object LcjfFindPeoplePoint(System.Object qrCode, System.Object url)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.LCJFPayHelper.FindPeoplePoint((string)qrCode, (string)url);
        }

        internal static System.Object LcjfConsumerPoint(System.Object shopId, System.Object orderId, System.Object cardNo, System.Object point, System.Object url)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.LCJFPayHelper.ConsumerPoint((string)shopId, (string)orderId, (string)cardNo, (string)point, (string)url);
        }

        internal static System.Object LcjfFindPayRecord(System.Object orderId, System.Object url)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.LCJFPayHelper.FindPayRecord((string)orderId, (string)url);
        }

        /// <summary>
        /// Takes no arguments and returns whatever SignIn returns, uncast.
        /// </summary>
        internal static System.Object ZytkSignIn()
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.SignIn();
        }

        internal static System.Object ZytkGetAccInfo(System.Object sIDNo, System.Object sIDType, System.Object sEWalletNum)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.GetAccInfo((string)sIDNo, (string)sIDType, (string)sEWalletNum);
        }

        /// <summary>
        /// Returns an Int32 that fits the typed integer parameters of ZytkPaymentA and
        /// ZytkAntiPaymentA.
        /// </summary>
        internal static Int32 ZytkToInt(System.Object text)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.ToInt((string)text);
        }

        /// <summary>
        /// Only account and extra are cast; the six Int32 values are already typed, so callers
        /// convert any text first, for example with ZytkToInt.
        /// </summary>
        internal static System.Object ZytkPaymentA(System.Object account, Int32 nIDType, Int32 nStaNum, Int32 nOptNum, Int32 nDealerNum, Int32 nEWalletNum, Int32 nMonDeal, System.Object extra)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.PaymentA((string)account, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, (string)extra);
        }

        /// <summary>
        /// Takes the same parameter layout as ZytkPaymentA and calls AntiPaymentA.
        /// </summary>
        internal static System.Object ZytkAntiPaymentA(System.Object account, Int32 nIDType, Int32 nStaNum, Int32 nOptNum, Int32 nDealerNum, Int32 nEWalletNum, Int32 nMonDeal, System.Object extra)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.AntiPaymentA((string)account, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, (string)extra);
        }

        /// <summary>
        /// Every argument, including appSecret, is cast to string and passed to
        /// AliyunSmsHelper.SendSms.
        /// </summary>
        internal static System.Object AliyunSendSms(System.Object url, System.Object appID, System.Object appSecret, System.Object templateParam, System.Object templateCode, System.Object signName)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.AliyunSmsHelper.SendSms((string)url, (string)appID, (string)appSecret, (string)templateParam, (string)templateCode, (string)signName);
        }

        /// <summary>
        /// Calls the helper's LisTemplat, keeping the method name as it is spelled. Page and rows
        /// are passed as strings, not numbers.
        /// </summary>
        internal static System.Object AliyunListTemplate(System.Object url, System.Object appID, System.Object appSecret, System.Object page, System.Object rows, System.Object status, System.Object tempId)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.AliyunSmsHelper.LisTemplat((string)url, (string)appID, (string)appSecret, (string)page, (string)rows, (string)status, (string)tempId);
        }

        internal static System.Object AliyunListSign(System.Object url, System.Object appID, System.Object appSecret, System.Object page, System.Object rows, System.Object status, System.Object searchContent)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.AliyunSmsHelper.ListSign((string)url, (string)appID, (string)appSecret, (string)page, (string)rows, (string)status, (string)searchContent);
        }

        /// <summary>
        /// Takes the same ten-argument layout and casts as InvokeTigerActionBackByte, but calls
        /// TigerActionBackJson.
        /// </summary>
        internal static System.Object InvokeTigerActionBackJson(System.Object type, System.Object par1, System.Object par2, System.Object par3, System.Object par4, System.Object par5, System.Object par6, System.Object par7, System.Object data1, System.Object data2)
        {
            return Tiger.NewHandler.Handler.TigerActionHandler.TigerActionBackJson((string)type, (string)par1, (string)par2, (string)par3, (string)par4, (string)par5, (string)par6, (string)par7, (byte[])data1, (byte[])data2);
        }

        /// <summary>
        /// Writes through Logger.WriteDebugLog and returns nothing.
        /// </summary>
        internal static void WriteDebugLog(System.Object title, System.Object msg)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteDebugLog((string)title, (string)msg);
        }

        /// <summary>
        /// The XML body is passed as a string; it is not parsed or checked here.
        /// </summary>
        internal static System.Object MhcInvokeService(System.Object url, System.Object funName, System.Object xmlBody)
        {
            return Ixdenex.MiddleWare.Service.OtherUtility.MHCHelper.InvokeService((string)url, (string)funName, (string)xmlBody);
        }

        /// <summary>
        /// Takes the same argument layout as the other InvokeTigerAction wrappers and calls
        /// TigerActionBackStr.
        /// </summary>
        internal static System.Object InvokeTigerActionBackStr(System.Object type, System.Object par1, System.Object par2, System.Object par3, System.Object par4, System.Object par5, System.Object par6, System.Object par7, System.Object data1, System.Object data2)
        {
            return Tiger.NewHandler.Handler.TigerActionHandler.TigerActionBackStr((string)type, (string)par1, (string)par2, (string)par3, (string)par4, (string)par5, (string)par6, (string)par7, (byte[])data1, (byte[])data2);
        }
    }
}
