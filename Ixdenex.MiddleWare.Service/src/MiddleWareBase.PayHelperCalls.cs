using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.BastPay;
using Ixdenex.MiddleWare.Service.BLL.ESale;
using Ixdenex.MiddleWare.Service.BLL.NaHuaSuan;
using Ixdenex.MiddleWare.Service.BLL.OkPaySDK;
using Ixdenex.MiddleWare.Service.BLL.UMPay;
using Ixdenex.MiddleWare.Service.SmsService;
using Tiger.NewHandler.Tools;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase : IMiddleWare
    {
        /// <summary>
        /// Every wrapper in this class casts its object arguments to the exact type the called
        /// helper takes. An argument of any other type throws InvalidCastException before the
        /// helper runs. Null passes a string or array cast and reaches the helper as null.
        /// </summary>
        internal static void WritePayLogEntry(object a, object b)
        {
            LogService.Logger.WritePayLog((string)a, (string)b);
        }

        /// <summary>
        /// The rights object must be a RightsInfo. A null argument throws NullReferenceException
        /// instead of returning false, so a missing rights object is never read as a disabled
        /// feature. IsZyeSaleEnabled, IsBestPayEnabled, IsUmPayEnabled and IsNaHuanSuanEnabled
        /// follow the same rule.
        /// </summary>
        internal static bool IsOkPayEnabled(object a)
        {
            return ((RightsInfo)a).OkPay;
        }

        /// <summary>
        /// Trim strips Unicode white space from both ends and returns a new string, so "  ab \t"
        /// becomes "ab". A null argument throws NullReferenceException.
        /// </summary>
        internal static object TrimText(object a)
        {
            return ((string)a).Trim();
        }

        /// <summary>
        /// The last argument must be a real string[]. An object[] that happens to hold only strings
        /// still fails the cast. The amount is handed on unchanged, with no rounding or sign check
        /// here.
        /// </summary>
        internal static W82OrderResult SubmitOkPayOrder(object a, object b, decimal sheetAmt, object c, object d, object e, object f)
        {
            return SubmitOrderAndPayHelper.SubmitOrderAndPay((string)a, (string)b, sheetAmt, (string)c, (string)d, (string)e, (string[])f);
        }

        internal static W82QueryResult QueryOkPaySheetState(object a, object b)
        {
            return SubmitOrderAndPayHelper.QuerySheetState((string)a, (string)b);
        }

        internal static bool IsZyeSaleEnabled(object a)
        {
            return ((RightsInfo)a).ZYESale;
        }

        internal static QUALEVEXLoginUser ESaleLogin(object a, object b, object c, object d, object e)
        {
            return ESaleHelper.LoginIn((string)a, (string)b, (string)c, (string)d, (string)e);
        }

        internal static W82RetMsg ESaleLogout(object a, object b, object c, object d, object e)
        {
            return ESaleHelper.LoginOut((string)a, (string)b, (string)c, (string)d, (string)e);
        }

        internal static W82RetMsg ESaleSubmitTrade(object a, object b, object c, object d, object e, object f, object g, object j, object n, object o, object p)
        {
            return ESaleHelper.SubmitTrade((string)a, (string)b, (string)c, (string)d, (string)e, (string)f, (string)g, (string)j, (string)n, (string)o, (string)p);
        }

        internal static W82RetMsg ESaleRegisterUser(object a, object b, object c, object d, object e, object f, object g, object j, object n, object o, object p)
        {
            return ESaleHelper.RegeditUser((string)a, (string)b, (string)c, (string)d, (string)e, (string)f, (string)g, (string)j, (string)n, (string)o, (string)p);
        }

        internal static W82RetMsg ESaleGetUserInfo(object a, object b, object c, object d, object e, object f, object g, object j)
        {
            return ESaleHelper.GetEUserInfo((string)a, (string)b, (string)c, (string)d, (string)e, (string)f, (string)g, (string)j);
        }

        internal static W82RetMsg ESaleResetCustomerPassword(object a, object b, object c, object d, object e, object f)
        {
            return ESaleHelper.ResCustomerPwd((string)a, (string)b, (string)c, (string)d, (string)e, (string)f);
        }

        internal static W82RetMsg ESaleSubmitReturnRecord(object a, object b, object c, object d, object e, object f, object g, object j, object n, object o)
        {
            return ESaleHelper.SubmitReturnRecord((string)a, (string)b, (string)c, (string)d, (string)e, (string)f, (string)g, (string)j, (string)n, (string)o);
        }

        internal static W82RetMsg ESaleChangeCasherPassword(object a, object b, object c, object d, object e)
        {
            return ESaleHelper.ChangeCasherPwd((string)a, (string)b, (string)c, (string)d, (string)e);
        }

        internal static W82RetMsg ESaleAddOrModifyCasherInfo(object a, object b, object c, object d, object e)
        {
            return ESaleHelper.AddOrModifyCasherInfo((string)a, (string)b, (string)c, (string)d, (string)e);
        }

        internal static W82RetMsg ESaleAddStorageInfo(object a, object b, object c, object d, object e, object f)
        {
            return ESaleHelper.AddStorageInfo((string)a, (string)b, (string)c, (string)d, (string)e, (string)f);
        }

        internal static W82RetMsg ESaleAddGoodsStocksInfo(object a, object b, object c, object d, object e, object f)
        {
            return ESaleHelper.AddGoodsStocksInfo((string)a, (string)b, (string)c, (string)d, (string)e, (string)f);
        }

        internal static CalculatorReturnOrderInfo ESaleCalculateReturnOrder(object a, object b, object c, object d, object e, object f, object g, object j, object n)
        {
            return ESaleHelper.ReturnCalculator((string)a, (string)b, (string)c, (string)d, (string)e, (string)f, (string)g, (string)j, (string)n);
        }

        /// <summary>
        /// Both dates go through as given, including their time parts, and no range check is made
        /// here.
        /// </summary>
        internal static object GetSupplierItemInOutFlows(object a, DateTime startDate, DateTime endDate)
        {
            return ItemInOutHelper.GetSupItemInOutFlows((string)a, startDate, endDate);
        }

        internal static W82ItemInfo[] download_ItemInfo(int itemIndex)
        {
            return ItemInOutHelper.GetItemInfo(itemIndex);
        }

        internal static W82RetItemImageMsg download_GetItemImage(object a)
        {
            return ItemInOutHelper.GetItemImage((string)a);
        }

        internal static object GetParameterInfoByType(int type)
        {
            return ItemInOutHelper.GetParameterInfo(type);
        }

        internal static object GetVipInfoOfFile(object a)
        {
            return ItemInOutHelper.GetVIPInfoOfFile((string)a);
        }

        /// <summary>
        /// These master-data wrappers hand their object arguments through uncast, so this layer
        /// imposes no type on them.
        /// </summary>
        internal static W82RetMsg DeleteTyClassInfo(object a)
        {
            return BLL.ElementaryHelper.TYDeleteClassInfo(a);
        }

        internal static W82RetMsg UpdateTyClassInfo(object a, object b, W82TYClassInfo newClassInfo)
        {
            return BLL.ElementaryHelper.TYUpdateClassInfo(a, b, newClassInfo);
        }

        internal static W82RetMsg DeleteTyUnitInfo(object a)
        {
            return BLL.ElementaryHelper.TYDeleteUnitInfo(a);
        }

        internal static W82RetMsg UpdateTyUnitInfo(object a, object b, W82TYUnitInfo newUnitInfo)
        {
            return BLL.ElementaryHelper.TYUpdateUnitInfo(a, b, newUnitInfo);
        }

        internal static W82RetMsg DeleteTyBrandInfo(object a)
        {
            return BLL.ElementaryHelper.TYDeleteBrandInfo(a);
        }

        internal static W82RetMsg UpdateTyBrandInfo(object a, object b, W82TYBrandInfo newBrandInfo)
        {
            return BLL.ElementaryHelper.TYUpdateBrandInfo(a, b, newBrandInfo);
        }

        internal static W82RetMsg DeleteTySupInfo(object a)
        {
            return BLL.ElementaryHelper.TYDeleteSupInfo(a);
        }

        internal static W82RetMsg UpdateTySupInfo(object a, object b, W82HLSupInfo newSupInfo)
        {
            return BLL.ElementaryHelper.TYUpdateSupInfo(a, b, newSupInfo);
        }

        internal static W82RetMsg DeleteTyCustInfo(object a)
        {
            return BLL.ElementaryHelper.TYDeleteCustInfo(a);
        }

        internal static W82RetMsg UpdateTyCustInfo(object a, object b, W82CustInfo newSupInfo)
        {
            return BLL.ElementaryHelper.TYUpdateCustInfo(a, b, newSupInfo);
        }

        internal static W82RetMsg DeleteTyItemInfo(object a)
        {
            return BLL.ElementaryHelper.TYDeleteItemInfo(a);
        }

        internal static W82RetMsg UpdateTyItemInfo(object a, object b, object c)
        {
            return BLL.ElementaryHelper.TYUpdateItemInfo(a, b, c);
        }

        /// <summary>
        /// The argument must be an array whose runtime element type is W82ShopsSaleflow or a type
        /// derived from it. A List or an object[] throws InvalidCastException.
        /// </summary>
        internal static W82RetMsg UploadMerchantSalePayflow(object a)
        {
            return ItemInOutHelper.UpLoadMerchantSalePayflow((W82ShopsSaleflow[])a);
        }

        internal static W82RetMsg SmsUserRegister(object a, object b)
        {
            return LJServiceHelper.UserRegister((string)a, (string)b);
        }

        internal static W82RetMsg SmsGetUserInfo(object a, object b)
        {
            return LJServiceHelper.GerUserInfo((string)a, (string)b);
        }

        internal static W82RetMsg SmsGetCheckId(object a, object b)
        {
            return LJServiceHelper.GetCheckID((string)a, (string)b);
        }

        internal static W82RetMsg SmsCheckId(object a, object b, object c, object d)
        {
            return LJServiceHelper.CheckID((string)a, (string)b, (string)c, (string)d);
        }

        internal static W82RetMsg SmsCheckDKey(object a, object b, object c)
        {
            return LJServiceHelper.CheckDKey((string)a, (string)b, (string)c);
        }

        internal static W82RetMsg SmsSubmitOrder(object a, object b, object c, object d, object e, object f)
        {
            return LJServiceHelper.SubmitOrder((string)a, (string)b, (string)c, (string)d, (string)e, (string)f);
        }

        internal static W82NewRetMsg GetJcVipCardId(object a)
        {
            return BLL.JCCardHelper.JCGetVipCardID(a);
        }

        internal static W82RetMsg InsertJcCardFlow(object a, object b, object c, object d, object e, int operNumber, object f, int changeNum, decimal changePrice, object g)
        {
            return BLL.JCCardHelper.JCCardFlowInsert(a, b, c, d, e, operNumber, f, changeNum, changePrice, g);
        }

        internal static object GetSaleflowsByOneFlow(object a, object b)
        {
            return BLL.ElementaryHelper.TYGetSaleflowsByOneFlow(a, b);
        }

        internal static object GetSaveCardInfoFromJson(object a)
        {
            return BLL.SaveCardHelper.GetSaveCardInfoOfJson((string)a);
        }

        /// <summary>
        /// The decimal amounts and the isResult flag pass through unchanged; no arithmetic relating
        /// payAmt to residualAmount happens in this layer.
        /// </summary>
        internal static object SaveCardPayAndResult(object a, object b, object c, object d, object e, decimal payAmt, decimal residualAmount, object f, bool isResult)
        {
            return BLL.SaveCardHelper.SaveCardPayAndResult((string)a, (string)b, (string)c, (string)d, (string)e, payAmt, residualAmount, (string)f, isResult);
        }

        internal static object SaveCardCharge(object a, object b, decimal addAmount, decimal realAmount, decimal ResidualAmount, object c, bool isResult)
        {
            return BLL.SaveCardHelper.SaveCardCharge((string)a, (string)b, addAmount, realAmount, ResidualAmount, (string)c, isResult);
        }

        internal static object GetSaveCardInfoBySend(object a, object b)
        {
            return BLL.SaveCardHelper.GetSaveCardInfoBySend((string)a, (string)b);
        }

        internal static object GetSaveCardInfoByEdit(object a, object b)
        {
            return BLL.SaveCardHelper.GetSaveCardInfoByEdit((string)a, (string)b);
        }

        internal static object GetCardSaleFlowRecords(object a, object b, object c)
        {
            return BLL.SaveCardHelper.GetCardSaleFlowOf20150410((string)a, (string)b, (string)c);
        }

        internal static object GetSaveCardAddMoneyFlow(object a, object b, object c)
        {
            return BLL.SaveCardHelper.GetSaveCardAddMoneyFlowOf20150410((string)a, (string)b, (string)c);
        }

        internal static object GetSaveCardReplaceLog(object a, object b)
        {
            return BLL.SaveCardHelper.GetSaveCardReplaceLog20150410((string)a, (string)b);
        }

        internal static void WriteErrorLogEntry(object a, object b)
        {
            LogService.Logger.WriteErrorLog((string)a, (string)b);
        }

        /// <summary>
        /// Length counts UTF-16 code units, not characters or bytes. "é" gives 1 but encodes to 2
        /// UTF-8 bytes, and an emoji outside the Basic Multilingual Plane gives 2. A null argument
        /// throws NullReferenceException.
        /// </summary>
        internal static int GetTextLength(object a)
        {
            return ((string)a).Length;
        }

        /// <summary>
        /// A Thread can be started only once. Calling this again on the same thread, or on one that
        /// has finished, throws ThreadStateException.
        /// </summary>
        internal static void StartThread2(object a)
        {
            ((System.Threading.Thread)a).Start();
        }

        /// <summary>
        /// GetBytes on this instance never adds a byte order mark; only GetPreamble returns one, so
        /// byte arrays built from it carry no BOM.
        /// </summary>
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        internal static object ConvertJavaObjectToJson(object a)
        {
            return JsonTools.JavaObjectToJson(a);
        }

        /// <summary>
        /// a must be an Encoding and b a string. A null string makes GetBytes throw
        /// ArgumentNullException rather than return an empty array. With UTF-8, "aé" yields 3 bytes
        /// although its Length is 2.
        /// </summary>
        internal static object GetEncodedBytes(object a, object b)
        {
            return ((Encoding)a).GetBytes((string)b);
        }

        /// <summary>
        /// The string cast selects the string inequality operator, which compares contents
        /// ordinally and case-sensitively rather than comparing references. Two nulls count as
        /// equal, while null and "" count as different, as do "A" and "a".
        /// </summary>
        internal static bool IsTextDifferent(object a, object b)
        {
            return (string)a != (string)b;
        }

        internal static object GetItemPluInfo(object a, int b)
        {
            return RalriTixHelper.GetItemPluInfo((string)a, b);
        }

        internal static bool IsBestPayEnabled(object a)
        {
            return ((RightsInfo)a).BestPay;
        }

        internal static W82OrderResult SubmitBastPayOrder(object a, object b, decimal amount, decimal attachAmount, object c, object d, object e, object f, object g)
        {
            return BastPayHelper.SubmitOrderAndPay((string)a, (string)b, amount, attachAmount, (string)c, (string)d, (string)e, (string)f, (string)g);
        }

        internal static W82QueryResult QueryBastPayOrder(object a)
        {
            return BastPayHelper.QueryOrder((string)a);
        }

        /// <summary>
        /// orderAmount goes on unchanged, and this layer does not compare it with the amount of the
        /// original order.
        /// </summary>
        internal static W82RefundResult RefundBastPayOrder(object a, decimal orderAmount)
        {
            return BastPayHelper.RefundOrder((string)a, orderAmount);
        }

        internal static W82RefundResult ReverseBastPayOrder(object a, decimal orderAmount)
        {
            return BastPayHelper.ReverseOrder((string)a, orderAmount);
        }

        internal static bool IsUmPayEnabled(object a)
        {
            return ((RightsInfo)a).UMPay;
        }

        internal static W82OrderResult SubmitUmPayOrder(object a, object b, decimal amount, decimal attachAmount, object c, object d, object e, object f, object g)
        {
            return UMPayHelper.SubmitOrderAndPay((string)a, (string)b, amount, attachAmount, (string)c, (string)d, (string)e, (string)f, (string)g);
        }

        internal static W82QueryResult QueryUmPayOrder(object a)
        {
            return UMPayHelper.QueryOrder((string)a);
        }

        internal static W82RefundResult RefundUmPayOrder(object a, decimal orderAmount)
        {
            return UMPayHelper.RefundOrder((string)a, orderAmount);
        }

        internal static W82RefundResult ReverseUmPayOrder(object a, decimal orderAmount)
        {
            return UMPayHelper.ReverseOrder((string)a, orderAmount);
        }

        internal static W82RefundResult GetUmPayOrderDetail(object a)
        {
            return UMPayHelper.UMPayGetOrderDetail((string)a);
        }

        internal static bool IsNaHuanSuanEnabled(object a)
        {
            return ((RightsInfo)a).NaHuanSuan;
        }

        /// <summary>
        /// Unlike the other payment providers, the NaHuaSuan wrappers pass every argument through
        /// uncast, so the accepted argument types are whatever NaHuaSuanPayHelper takes.
        /// </summary>
        internal static W82OrderResult SubmitNaHuaSuanOrder(object a, object b, decimal amount, object c, object d, object e, object f, object g)
        {
            return NaHuaSuanPayHelper.SubmitOrderAndPay(a, b, amount, c, d, e, f, g);
        }

        internal static W82QueryResult QueryNaHuaSuanOrder(object a)
        {
            return NaHuaSuanPayHelper.QueryOrder(a);
        }

        internal static W82RefundResult RefundNaHuaSuanOrder(object a, decimal orderAmount)
        {
            return NaHuaSuanPayHelper.RefundOrder(a, orderAmount);
        }

        internal static W82CancelResult CancelNaHuaSuanOrder(object a)
        {
            return NaHuaSuanPayHelper.CancelOrder(a);
        }
    }
}
