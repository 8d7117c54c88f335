/*
 * Gives the partial class a set of internal static adapters that take loosely typed object
 * arguments, cast them to the types the business helpers expect, and return each helper's result
 * unchanged. They cover pay and error logging, rights flags that gate the payment channels,
 * submit, query, refund, reverse and cancel calls, ESale, item and parameter downloads, Ty record
 * maintenance, SMS, JC card and save card services, plus a few string, encoding and thread
 * primitives. None of these methods keeps state or checks call order, so any sequence a remote
 * service needs has to come from the caller. A null passes through a string cast as null, while an
 * argument of another type throws InvalidCastException before the helper runs.
 */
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
        /// Both arguments are cast to string rather than formatted with ToString, so passing a
        /// number or any other non-string object throws InvalidCastException instead of writing a
        /// log line.
        /// </summary>
        internal static void WritePayLogEntry(object title, object msg)
        {
            LogService.Logger.WritePayLog((string)title, (string)msg);
        }

        /// <summary>
        /// Reads one flag from the rights object and nothing more; the caller uses it to decide
        /// whether the OkPay path may be taken. A null argument throws NullReferenceException when
        /// the flag is read.
        /// </summary>
        internal static bool IsOkPayEnabled(object a)
        {
            return ((RightsInfo)a).OkPay;
        }

        /// <summary>
        /// Removes leading and trailing white space, for example "  A01 " becomes "A01", and hands
        /// the result back as object, so the caller must cast it again; a null argument throws
        /// NullReferenceException.
        /// </summary>
        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// The amount stays a decimal and is not rounded or checked here. otherParameters must
        /// really be a string[] or null: an object[] that happens to hold strings is a different
        /// array type and fails the cast.
        /// </summary>
        internal static W82OrderResult SubmitOkPayOrder(object sheetNo, object subject, decimal sheetAmt, object userBarcode, object branchNo, object terminalID, object otherParameters)
        {
            return SubmitOrderAndPayHelper.SubmitOrderAndPay((string)sheetNo, (string)subject, sheetAmt, (string)userBarcode, (string)branchNo, (string)terminalID, (string[])otherParameters);
        }

        /// <summary>
        /// Both keys are cast to string and the result is returned without reading its state, so
        /// interpreting success, pending or failure is left to the caller.
        /// </summary>
        internal static W82QueryResult QueryOkPaySheetState(object sheetNo, object tradeNo)
        {
            return SubmitOrderAndPayHelper.QuerySheetState((string)sheetNo, (string)tradeNo);
        }

        /// <summary>
        /// Same flag read as the other channel checks, here for the ZYESale right; null throws when
        /// the flag is read.
        /// </summary>
        internal static bool IsZyeSaleEnabled(object a)
        {
            return ((RightsInfo)a).ZYESale;
        }

        /// <summary>
        /// The five leading strings here recur, in the same order, as the first arguments of every
        /// ESale wrapper below; this one returns a login user object instead of a W82RetMsg.
        /// </summary>
        internal static QUALEVEXLoginUser ESaleLogin(object branchNo, object terminalNo, object verData, object shopData, object timeData)
        {
            return ESaleHelper.LoginIn((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData);
        }

        /// <summary>
        /// Takes the same five strings as the login call; whether a prior login is required is not
        /// checked here.
        /// </summary>
        internal static W82RetMsg ESaleLogout(object branchNo, object terminalNo, object verData, object shopData, object timeData)
        {
            return ESaleHelper.LoginOut((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData);
        }

        /// <summary>
        /// Forwards eleven strings in a fixed order; since all are object, swapping two arguments
        /// is not caught by the compiler and only shows up in the helper's result.
        /// </summary>
        internal static W82RetMsg ESaleSubmitTrade(object branchNo, object terminalNo, object verData, object shopData, object timeData, object userData, object cardData, object proofData, object addressData, object cartData, object serviceData)
        {
            return ESaleHelper.SubmitTrade((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)userData, (string)cardData, (string)proofData, (string)addressData, (string)cartData, (string)serviceData);
        }

        /// <summary>
        /// Takes exactly the same argument list as the trade submission but forwards it to the user
        /// registration call.
        /// </summary>
        internal static W82RetMsg ESaleRegisterUser(object branchNo, object terminalNo, object verData, object shopData, object timeData, object userData, object cardData, object proofData, object addressData, object cartData, object serviceData)
        {
            return ESaleHelper.RegeditUser((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)userData, (string)cardData, (string)proofData, (string)addressData, (string)cartData, (string)serviceData);
        }

        /// <summary>
        /// Uses only user, card and address data after the five common strings, with no proof, cart
        /// or service data.
        /// </summary>
        internal static W82RetMsg ESaleGetUserInfo(object branchNo, object terminalNo, object verData, object shopData, object timeData, object userData, object cardData, object addressData)
        {
            return ESaleHelper.GetEUserInfo((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)userData, (string)cardData, (string)addressData);
        }

        internal static W82RetMsg ESaleResetCustomerPassword(object branchNo, object terminalNo, object verData, object shopData, object timeData, object userData)
        {
            return ESaleHelper.ResCustomerPwd((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)userData);
        }

        /// <summary>
        /// Same list as trade submission minus the trailing service data.
        /// </summary>
        internal static W82RetMsg ESaleSubmitReturnRecord(object branchNo, object terminalNo, object verData, object shopData, object timeData, object userData, object cardData, object proofData, object addressData, object cartData)
        {
            return ESaleHelper.SubmitReturnRecord((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)userData, (string)cardData, (string)proofData, (string)addressData, (string)cartData);
        }

        internal static W82RetMsg ESaleChangeCasherPassword(object branchNo, object terminalNo, object verData, object shopData, object timeData)
        {
            return ESaleHelper.ChangeCasherPwd((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData);
        }

        /// <summary>
        /// Forwards only the five common strings, like the password change above it.
        /// </summary>
        internal static W82RetMsg ESaleAddOrModifyCasherInfo(object branchNo, object terminalNo, object verData, object shopData, object timeData)
        {
            return ESaleHelper.AddOrModifyCasherInfo((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData);
        }

        /// <summary>
        /// Adds cart data to the five common strings; the stock wrapper below takes the identical
        /// list.
        /// </summary>
        internal static W82RetMsg ESaleAddStorageInfo(object branchNo, object terminalNo, object verData, object shopData, object timeData, object cartData)
        {
            return ESaleHelper.AddStorageInfo((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)cartData);
        }

        internal static W82RetMsg ESaleAddGoodsStocksInfo(object branchNo, object terminalNo, object verData, object shopData, object timeData, object cartData)
        {
            return ESaleHelper.AddGoodsStocksInfo((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)cartData);
        }

        /// <summary>
        /// Unlike the other ESale wrappers, this returns a CalculatorReturnOrderInfo, and it omits
        /// proof and service data.
        /// </summary>
        internal static CalculatorReturnOrderInfo ESaleCalculateReturnOrder(object branchNo, object terminalNo, object verData, object shopData, object timeData, object userData, object cardData, object addressData, object cartData)
        {
            return ESaleHelper.ReturnCalculator((string)branchNo, (string)terminalNo, (string)verData, (string)shopData, (string)timeData, (string)userData, (string)cardData, (string)addressData, (string)cartData);
        }

        /// <summary>
        /// The dates are passed as DateTime values; nothing here checks that startDate precedes
        /// endDate.
        /// </summary>
        internal static object GetSupplierItemInOutFlows(object supNo, DateTime startDate, DateTime endDate)
        {
            return ItemInOutHelper.GetSupItemInOutFlows((string)supNo, startDate, endDate);
        }

        /// <summary>
        /// The index goes through unchecked, and the helper's array is returned as is.
        /// </summary>
        internal static W82ItemInfo[] download_ItemInfo(int itemIndex)
        {
            return ItemInOutHelper.GetItemInfo(itemIndex);
        }

        internal static W82RetItemImageMsg download_GetItemImage(object itemNo)
        {
            return ItemInOutHelper.GetItemImage((string)itemNo);
        }

        /// <summary>
        /// The integer type code is forwarded without a range check; the result stays object.
        /// </summary>
        internal static object GetParameterInfoByType(int type)
        {
            return ItemInOutHelper.GetParameterInfo(type);
        }

        /// <summary>
        /// operDate is cast to string and not parsed here, so its format is whatever the helper
        /// accepts.
        /// </summary>
        internal static object GetVipInfoOfFile(object operDate)
        {
            return ItemInOutHelper.GetVIPInfoOfFile((string)operDate);
        }

        /// <summary>
        /// Unlike the string wrappers, the key is passed on as object without a cast, so any type
        /// check happens inside ElementaryHelper; the other Ty delete and update calls follow the
        /// same pattern.
        /// </summary>
        internal static W82RetMsg DeleteTyClassInfo(object classNo)
        {
            return BLL.ElementaryHelper.TYDeleteClassInfo(classNo);
        }

        /// <summary>
        /// Only the new record is typed; the key and the editColumns value reach the helper as
        /// plain objects.
        /// </summary>
        internal static W82RetMsg UpdateTyClassInfo(object classNo, object editColumns, W82TYClassInfo newClassInfo)
        {
            return BLL.ElementaryHelper.TYUpdateClassInfo(classNo, editColumns, newClassInfo);
        }

        internal static W82RetMsg DeleteTyUnitInfo(object unitNo)
        {
            return BLL.ElementaryHelper.TYDeleteUnitInfo(unitNo);
        }

        internal static W82RetMsg UpdateTyUnitInfo(object unitNo, object editColumns, W82TYUnitInfo newUnitInfo)
        {
            return BLL.ElementaryHelper.TYUpdateUnitInfo(unitNo, editColumns, newUnitInfo);
        }

        internal static W82RetMsg DeleteTyBrandInfo(object brandNo)
        {
            return BLL.ElementaryHelper.TYDeleteBrandInfo(brandNo);
        }

        internal static W82RetMsg UpdateTyBrandInfo(object brandNo, object editColumns, W82TYBrandInfo newBrandInfo)
        {
            return BLL.ElementaryHelper.TYUpdateBrandInfo(brandNo, editColumns, newBrandInfo);
        }

        internal static W82RetMsg DeleteTySupInfo(object supNo)
        {
            return BLL.ElementaryHelper.TYDeleteSupInfo(supNo);
        }

        /// <summary>
        /// The new record is typed W82HLSupInfo, not a Ty-named class like the others.
        /// </summary>
        internal static W82RetMsg UpdateTySupInfo(object supNo, object editColumns, W82HLSupInfo newSupInfo)
        {
            return BLL.ElementaryHelper.TYUpdateSupInfo(supNo, editColumns, newSupInfo);
        }

        internal static W82RetMsg DeleteTyCustInfo(object custNo)
        {
            return BLL.ElementaryHelper.TYDeleteCustInfo(custNo);
        }

        /// <summary>
        /// Despite its parameter name, the new record here is a W82CustInfo.
        /// </summary>
        internal static W82RetMsg UpdateTyCustInfo(object custNo, object editColumns, W82CustInfo newSupInfo)
        {
            return BLL.ElementaryHelper.TYUpdateCustInfo(custNo, editColumns, newSupInfo);
        }

        internal static W82RetMsg DeleteTyItemInfo(object itemNo)
        {
            return BLL.ElementaryHelper.TYDeleteItemInfo(itemNo);
        }

        /// <summary>
        /// The new item record is an untyped object, unlike the sibling update calls, so the
        /// compiler checks nothing about it.
        /// </summary>
        internal static W82RetMsg UpdateTyItemInfo(object itemNo, object editColumns, object newItemInfo)
        {
            return BLL.ElementaryHelper.TYUpdateItemInfo(itemNo, editColumns, newItemInfo);
        }

        /// <summary>
        /// flows must be a W82ShopsSaleflow[] or null; any other array type throws
        /// InvalidCastException.
        /// </summary>
        internal static W82RetMsg UploadMerchantSalePayflow(object flows)
        {
            return ItemInOutHelper.UpLoadMerchantSalePayflow((W82ShopsSaleflow[])flows);
        }

        /// <summary>
        /// Each SMS wrapper takes the token first; most then take a mobile number.
        /// </summary>
        internal static W82RetMsg SmsUserRegister(object token, object mobile)
        {
            return LJServiceHelper.UserRegister((string)token, (string)mobile);
        }

        internal static W82RetMsg SmsGetUserInfo(object token, object mobile)
        {
            return LJServiceHelper.GerUserInfo((string)token, (string)mobile);
        }

        internal static W82RetMsg SmsGetCheckId(object token, object mobile)
        {
            return LJServiceHelper.GetCheckID((string)token, (string)mobile);
        }

        /// <summary>
        /// Sends the issued checkID together with the value the user typed, userWriteID, for
        /// comparison by the helper.
        /// </summary>
        internal static W82RetMsg SmsCheckId(object token, object mobile, object checkID, object userWriteID)
        {
            return LJServiceHelper.CheckID((string)token, (string)mobile, (string)checkID, (string)userWriteID);
        }

        /// <summary>
        /// Identifies the user by userID rather than by mobile number.
        /// </summary>
        internal static W82RetMsg SmsCheckDKey(object token, object userID, object userWriteID)
        {
            return LJServiceHelper.CheckDKey((string)token, (string)userID, (string)userWriteID);
        }

        /// <summary>
        /// All six arguments are cast to string, including items, so any list of items must already
        /// be serialized text.
        /// </summary>
        internal static W82RetMsg SmsSubmitOrder(object token, object mobile, object checkID, object key, object summery, object items)
        {
            return LJServiceHelper.SubmitOrder((string)token, (string)mobile, (string)checkID, (string)key, (string)summery, (string)items);
        }

        /// <summary>
        /// The single argument may hold a card ID or a mobile number and is passed uncast; the
        /// result type is W82NewRetMsg, not W82RetMsg.
        /// </summary>
        internal static W82NewRetMsg GetJcVipCardId(object cardIDorMobileNo)
        {
            return BLL.JCCardHelper.JCGetVipCardID(cardIDorMobileNo);
        }

        /// <summary>
        /// Object arguments go through uncast, while the counts and price keep their int and
        /// decimal types.
        /// </summary>
        internal static W82RetMsg InsertJcCardFlow(object branchNo, object flowNo, object jCCardNo, object itemNo, object actionType, int operNumber, object itemNoChange, int changeNum, decimal changePrice, object operName)
        {
            return BLL.JCCardHelper.JCCardFlowInsert(branchNo, flowNo, jCCardNo, itemNo, actionType, operNumber, itemNoChange, changeNum, changePrice, operName);
        }

        internal static object GetSaleflowsByOneFlow(object branchNO, object flowNO)
        {
            return BLL.ElementaryHelper.TYGetSaleflowsByOneFlow(branchNO, flowNO);
        }

        internal static object GetSaveCardInfoFromJson(object cardID)
        {
            return BLL.SaveCardHelper.GetSaveCardInfoOfJson((string)cardID);
        }

        /// <summary>
        /// pwd is cast to string like the other keys; payAmt and residualAmount are passed in that
        /// order and the isResult flag is forwarded unchanged.
        /// </summary>
        internal static object SaveCardPayAndResult(object accountId, object cardId, object payDate, object voucherNo, object branchNo, decimal payAmt, decimal residualAmount, object pwd, bool isResult)
        {
            return BLL.SaveCardHelper.SaveCardPayAndResult((string)accountId, (string)cardId, (string)payDate, (string)voucherNo, (string)branchNo, payAmt, residualAmount, (string)pwd, isResult);
        }

        /// <summary>
        /// The three decimals go in the order addAmount, realAmount, ResidualAmount; being the same
        /// type, a swap compiles silently.
        /// </summary>
        internal static object SaveCardCharge(object operID, object cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, object branchNo, bool isResult)
        {
            return BLL.SaveCardHelper.SaveCardCharge((string)operID, (string)cardID, addAmount, realAmount, ResidualAmount, (string)branchNo, isResult);
        }

        /// <summary>
        /// The date range arrives as strings and is not parsed here; the edit-based query below has
        /// the same shape.
        /// </summary>
        internal static object GetSaveCardInfoBySend(object startDate, object endDate)
        {
            return BLL.SaveCardHelper.GetSaveCardInfoBySend((string)startDate, (string)endDate);
        }

        internal static object GetSaveCardInfoByEdit(object startDate, object endDate)
        {
            return BLL.SaveCardHelper.GetSaveCardInfoByEdit((string)startDate, (string)endDate);
        }

        /// <summary>
        /// Forwards the card ID and date strings to the dated sale-flow query; the add-money and
        /// replace-log wrappers below work the same way.
        /// </summary>
        internal static object GetCardSaleFlowRecords(object cardID, object startDate, object endDate)
        {
            return BLL.SaveCardHelper.GetCardSaleFlowOf20150410((string)cardID, (string)startDate, (string)endDate);
        }

        internal static object GetSaveCardAddMoneyFlow(object cardID, object startDate, object endDate)
        {
            return BLL.SaveCardHelper.GetSaveCardAddMoneyFlowOf20150410((string)cardID, (string)startDate, (string)endDate);
        }

        internal static object GetSaveCardReplaceLog(object startDate, object endDate)
        {
            return BLL.SaveCardHelper.GetSaveCardReplaceLog20150410((string)startDate, (string)endDate);
        }

        /// <summary>
        /// Mirrors the pay log writer but targets the error log; non-string arguments throw
        /// InvalidCastException.
        /// </summary>
        internal static void WriteErrorLogEntry(object title, object msg)
        {
            LogService.Logger.WriteErrorLog((string)title, (string)msg);
        }

        /// <summary>
        /// Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
        /// counts as 2; null throws NullReferenceException.
        /// </summary>
        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Thread.Start returns without waiting for the thread; starting the same Thread twice
        /// throws ThreadStateException.
        /// </summary>
        internal static void StartThread2(object thread)
        {
            ((System.Threading.Thread)thread).Start();
        }

        /// <summary>
        /// Returns the shared UTF8 instance as object, meant to be passed back into
        /// GetEncodedBytes.
        /// </summary>
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// The value is handed to JsonTools uncast, so any object may be given.
        /// </summary>
        internal static object ConvertJavaObjectToJson(object value)
        {
            return JsonTools.JavaObjectToJson(value);
        }

        /// <summary>
        /// encoding must be an Encoding, such as the one from GetUtf8Encoding; GetBytes adds no
        /// preamble, so "ab" yields 2 bytes and "é" yields 2 in UTF-8. A null text throws
        /// ArgumentNullException.
        /// </summary>
        internal static object GetEncodedBytes(object encoding, object text)
        {
            return ((Encoding)encoding).GetBytes((string)text);
        }

        /// <summary>
        /// Uses string equality, which is ordinal and case-sensitive: "A" against "a" gives true,
        /// null against null gives false, and null against "" gives true.
        /// </summary>
        internal static bool IsTextDifferent(object text, object other)
        {
            return (string)text != (string)other;
        }

        /// <summary>
        /// tryTimes is forwarded unchanged; no limit is applied here.
        /// </summary>
        internal static object GetItemPluInfo(object itemNo, int tryTimes)
        {
            return RalriTixHelper.GetItemPluInfo((string)itemNo, tryTimes);
        }

        internal static bool IsBestPayEnabled(object a)
        {
            return ((RightsInfo)a).BestPay;
        }

        /// <summary>
        /// Carries both an amount and an attachAmount, plus cashier and item text, unlike the OkPay
        /// submission.
        /// </summary>
        internal static W82OrderResult SubmitBastPayOrder(object sheetNo, object subject, decimal amount, decimal attachAmount, object userBarcode, object cashierNo, object branchNo, object terminalID, object itemString)
        {
            return BastPayHelper.SubmitOrderAndPay((string)sheetNo, (string)subject, amount, attachAmount, (string)userBarcode, (string)cashierNo, (string)branchNo, (string)terminalID, (string)itemString);
        }

        internal static W82QueryResult QueryBastPayOrder(object sheetNo)
        {
            return BastPayHelper.QueryOrder((string)sheetNo);
        }

        /// <summary>
        /// Refund and the reverse call below take the same sheet number and amount; which one
        /// applies is the caller's choice.
        /// </summary>
        internal static W82RefundResult RefundBastPayOrder(object sheetNo, decimal orderAmount)
        {
            return BastPayHelper.RefundOrder((string)sheetNo, orderAmount);
        }

        internal static W82RefundResult ReverseBastPayOrder(object sheetNo, decimal orderAmount)
        {
            return BastPayHelper.ReverseOrder((string)sheetNo, orderAmount);
        }

        internal static bool IsUmPayEnabled(object a)
        {
            return ((RightsInfo)a).UMPay;
        }

        /// <summary>
        /// Same argument list as the BastPay submission, forwarded to UMPayHelper instead.
        /// </summary>
        internal static W82OrderResult SubmitUmPayOrder(object sheetNo, object subject, decimal amount, decimal attachAmount, object userBarcode, object cashierNo, object branchNo, object terminalID, object itemString)
        {
            return UMPayHelper.SubmitOrderAndPay((string)sheetNo, (string)subject, amount, attachAmount, (string)userBarcode, (string)cashierNo, (string)branchNo, (string)terminalID, (string)itemString);
        }

        internal static W82QueryResult QueryUmPayOrder(object sheetNo)
        {
            return UMPayHelper.QueryOrder((string)sheetNo);
        }

        internal static W82RefundResult RefundUmPayOrder(object sheetNo, decimal orderAmount)
        {
            return UMPayHelper.RefundOrder((string)sheetNo, orderAmount);
        }

        internal static W82RefundResult ReverseUmPayOrder(object sheetNo, decimal orderAmount)
        {
            return UMPayHelper.ReverseOrder((string)sheetNo, orderAmount);
        }

        /// <summary>
        /// Queries by order date as a string, yet returns a W82RefundResult.
        /// </summary>
        internal static W82RefundResult GetUmPayOrderDetail(object orderDate)
        {
            return UMPayHelper.UMPayGetOrderDetail((string)orderDate);
        }

        internal static bool IsNaHuanSuanEnabled(object a)
        {
            return ((RightsInfo)a).NaHuanSuan;
        }

        /// <summary>
        /// No casts at all: every argument except the amount reaches NaHuaSuanPayHelper as object.
        /// </summary>
        internal static W82OrderResult SubmitNaHuaSuanOrder(object sheetNo, object subject, decimal amount, object userBarcode, object cashierNo, object branchNo, object terminalID, object itemStr)
        {
            return NaHuaSuanPayHelper.SubmitOrderAndPay(sheetNo, subject, amount, userBarcode, cashierNo, branchNo, terminalID, itemStr);
        }

        internal static W82QueryResult QueryNaHuaSuanOrder(object sheetNo)
        {
            return NaHuaSuanPayHelper.QueryOrder(sheetNo);
        }

        internal static W82RefundResult RefundNaHuaSuanOrder(object sheetNo, decimal orderAmount)
        {
            return NaHuaSuanPayHelper.RefundOrder(sheetNo, orderAmount);
        }

        /// <summary>
        /// Cancelling takes only the sheet number, with no amount, and returns a W82CancelResult
        /// rather than a refund result.
        /// </summary>
        internal static W82CancelResult CancelNaHuaSuanOrder(object sheetNo)
        {
            return NaHuaSuanPayHelper.CancelOrder(sheetNo);
        }
    }
}
