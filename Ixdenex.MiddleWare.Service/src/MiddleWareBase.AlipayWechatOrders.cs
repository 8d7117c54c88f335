/*
 * Puts checks in front of the Alipay and WeChat order helpers in the BLL namespace: submit,
 * partial submit, query, cancel and refund. Most methods first check GlobalHelper.MustUpGrade and,
 * when it is set, return State 99 with the upgrade message instead of calling a helper. The full
 * submit methods also stop early when the TigerBillingModel app setting is non-empty, then check
 * the sheet number and the customer barcode before handing the checked values to the helper. When
 * a helper is reached, its result object is returned unchanged.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

using Ixdenex.Alipay.Trade;

using Ixdenex.Open.Abstract;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase : IMiddleWare
    {
        #region 单笔订单退款
        /// <summary>
        /// Contacts no payment provider and checks no flag or setting: for any arguments it returns
        /// State -1 with the upgrade message as Desc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public W82RefundResult RefundOrder(string srcOrderid, decimal amount, string refundReason)
        {
            W82RefundResult result = new W82RefundResult();
            result.State = -1;
            result.Desc = GlobalHelper.UpGradeMessage;
            return result;
        }
        #endregion

        #region 支付宝
        /// <summary>
        /// The checks run in a fixed order: the upgrade flag, then the TigerBillingModel setting,
        /// then the sheet number, then the barcode. The first one that fails decides the returned
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82OrderResult Alipay2SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            string msg;
            W82OrderResult result = new W82OrderResult();
            // Results from a failed check keep this State 0 and carry the reason in Desc. Only the
            // upgrade check uses 99.
            result.State = 0;
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            else
            {
                // A missing or empty TigerBillingModel setting lets processing continue. Any
                // non-empty value ends the call with State 0 and a Desc built from the format
                // string with 7, and no payment is submitted.
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["TigerBillingModel"]))
                {
                    msg = "";
                }
                else
                {
                    result.State = 0;
                    result.Desc = string.Format("({0}位数字、大小写字母或者“_”组成)", 7);
                    return result;
                }
            }
            #region 对传入的单号格式进行判断
            // The argument true selects the sheet-number check. Its out parameter overwrites
            // sheetNo, so the helper receives the value as the check returns it rather than the
            // raw input.
            if (!CheckAlipayWechatSheetNo(true, sheetNo, out sheetNo, out msg))
            {
                result.Desc = msg;
                return result;
            }
            // The argument false selects the check for the customer barcode. It runs only after
            // the sheet number passes, so when both are bad the sheet-number message is the one
            // reported.
            if (!CheckAlipayWechatSheetNo(false, userBarcode, out userBarcode, out msg))
            {
                result.Desc = msg;
                return result;
            }
            #endregion

            // The result comes from the Alipay helper, so its State and Desc are set there and not
            // by this method.
            return Ixdenex.MiddleWare.Service.BLL.Alipay.SubmitOrderAndPayHelper.Alipay2SubmitOrderAndPay(sheetNo, subject, amount, userBarcode, cashierNo, branchNo, terminalID, itemString, false);
        }

        /// <summary>
        ///     提交部分订单支付
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="subject">消费理由</param>
        /// <param name="amount">消费金额</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="terminalID">终端号</param>
        /// <param name="itemString">订单信息容器</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public W82PartialOrderResult Alipay2SubmitPartialOrder(string sheetNo, string subject, decimal amount, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            string msg;
            W82PartialOrderResult result = new W82PartialOrderResult();
            result.State = 0;
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }

            // This method has no TigerBillingModel check and no barcode check, because a partial
            // order takes no barcode. Only the sheet number is checked, and it is replaced by its
            // checked form.
            if (!CheckAlipayWechatSheetNo(true, sheetNo, out sheetNo, out msg))
            {
                result.Desc = msg;
                return result;
            }

            return BLL.Alipay.SubmitOrderAndPayHelper.Alipay2SubmitPartialOrder(sheetNo, subject, amount, cashierNo, branchNo, terminalID, itemString);
        }

        /// <summary>
        ///     查询订单
        /// </summary>
        /// <param name="sheet_no">原单号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82QueryResult Alipay2QueryOrder(string sheet_no)
        {
            W82QueryResult result = new W82QueryResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // Apart from the upgrade check, sheet_no goes to the helper unchanged. Query, cancel
            // and refund methods do not run the sheet-number check.
            return BLL.Alipay.SubmitOrderAndPayHelper.QueryOrder(sheet_no);
        }

        /// <summary>
        ///     交易撤销
        /// </summary>
        /// <param name="orderid">商户的交易单号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82CancelResult Alipay2CancelOrder(string orderid)
        {
            W82CancelResult result = new W82CancelResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // orderid is passed to the helper exactly as received.
            return BLL.Alipay.SubmitOrderAndPayHelper.CancelOrder(orderid);
        }

        /// <summary>
        ///     退款(支付宝单号退款)
        ///     传入三个参数(交易单号,原单号,退款金额)
        /// </summary>
        /// <param name="trandNo">交易单号</param>
        /// <param name="sheetNo">原单号</param>
        /// <param name="amount">退款金额</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82RefundResult Alipay2RefundOrder(string trandNo, string sheetNo, decimal amount)
        {
            W82RefundResult result = new W82RefundResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // Calls the three-argument ReFundOrder overload. Alipay2RefundOrder2 below reaches the
            // four-argument overload, which also takes a refund sheet number.
            return BLL.Alipay.SubmitOrderAndPayHelper.ReFundOrder(trandNo, sheetNo, amount);
        }

        /// <summary>
        ///     退款(商户单号退款)
        ///     传入四个参数(支付宝交易号,支付单号,退款单号,退款金额)
        /// </summary>
        /// <param name="alypayTradeNo">支付宝交易号</param>
        /// <param name="tigerPaySheetNo">支付单号</param>
        /// <param name="tigerRefundSheetNo">退款商户后台返回的订单号</param>
        /// <param name="amount">退款金额</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82RefundResult Alipay2RefundOrder2(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo, decimal amount)
        {
            W82RefundResult result = new W82RefundResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // All four values, including the amount, go to the helper unchecked. Any limit on the
            // amount is left to the helper.
            return BLL.Alipay.SubmitOrderAndPayHelper.ReFundOrder(alypayTradeNo, tigerPaySheetNo, tigerRefundSheetNo, amount);
        }

        /// <summary>
        ///     退款查询方法(商户订单号查询)
        ///     传入三个参数(支付宝交易号,支付单号,退款单号)
        /// </summary>
        /// <param name="alypayTradeNo">支付宝交易号</param>
        /// <param name="tigerPaySheetNo">支付单号</param>
        /// <param name="tigerRefundSheetNo">退款单号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82QueryResult Alipay2QueryRefundOrder(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo)
        {
            W82QueryResult result = new W82QueryResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // The three identifiers pass straight through to the refund query.
            return BLL.Alipay.SubmitOrderAndPayHelper.QueryReFundOrder(alypayTradeNo, tigerPaySheetNo, tigerRefundSheetNo);
        }
        #endregion

        #region 微信
        /// <summary>
        /// Uses the same check order as Alipay2SubmitOrderAndPay. It takes no item details and
        /// passes null for them to the WeChat helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82OrderResult Wechat1SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID)
        {

            string msg;
            W82OrderResult result = new W82OrderResult();
            result.State = 0;
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            else
            {
                // A non-empty TigerBillingModel value ends the call here with State 0 and the
                // formatted description, before the sheet number is checked.
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["TigerBillingModel"]))
                {
                    msg = "";
                }
                else
                {
                    result.State = 0;
                    result.Desc = string.Format("({0}位数字、大小写字母或者“_”组成)", 7);
                    return result;
                }
            }

            if (!CheckAlipayWechatSheetNo(true, sheetNo, out sheetNo, out msg))
            {
                result.Desc = msg;
                return result;
            }
            if (!CheckAlipayWechatSheetNo(false, userBarcode, out userBarcode, out msg))
            {
                result.Desc = msg;
                return result;
            }

            // The trailing false matches the flag the Alipay submit passes to its own helper.
            return Ixdenex.MiddleWare.Service.BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitOrderAndPay(sheetNo, subject, amount, userBarcode, branchNo, terminalID, null, false);
        }

        /// <summary>
        /// Checks the TigerBillingModel setting first, without looking at the upgrade flag itself.
        /// The upgrade check happens inside Wechat3SubmitOrderAndPay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82OrderResult Wechat2SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string[] itemInfo)
        {
            W82OrderResult result = new W82OrderResult();
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["TigerBillingModel"]))
            {
                result.State = 0;
                result.Desc = string.Format("({0}位数字、大小写字母或者“_”组成)", 7);
                return result;
            }

            // The itemInfo array is not passed on: null goes in its place. The call therefore
            // reaches the WeChat helper with no item details.
            return Wechat3SubmitOrderAndPay(sheetNo, subject, amount, userBarcode, branchNo, terminalID, null);
        }

        /// <summary>
        ///     微信提交订单支付(门店)
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="subject">项目信息</param>
        /// <param name="amount">交易总金额</param>
        /// <param name="userBarcode">微信二维码</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="terminalID">设备号</param>
        /// <param name="itemInfo">订单详情</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82OrderResult Wechat3SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string itemInfo)
        {
            // There is no TigerBillingModel check here. Called directly, this method submits
            // whatever that setting holds; only Wechat2SubmitOrderAndPay checks it before
            // forwarding.
            W82OrderResult result = new W82OrderResult();
            result.State = 0;
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            #region 对传入的 sheetNo 和 userBarcode 进行判断
            // The msg declared by this out var is reused by the barcode check that follows.
            if (!CheckAlipayWechatSheetNo(true, sheetNo, out sheetNo, out var msg))
            {
                result.Desc = msg;
                return result;
            }
            if (!CheckAlipayWechatSheetNo(false, userBarcode, out userBarcode, out msg))
            {
                result.Desc = msg;
                return result;
            }
            #endregion

            // The caller's itemInfo string goes to the same helper that Wechat1SubmitOrderAndPay
            // uses, which otherwise receives null for it.
            return Ixdenex.MiddleWare.Service.BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitOrderAndPay(sheetNo, subject, amount, userBarcode, branchNo, terminalID, itemInfo, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82PartialOrderResult Wechat1SubmitPartialOrdery(string sheetNO, string subject, decimal sheetAmt, string branchNo, string terminalID, string[] otherParameters)
        {
            // Forwards the order values with null item info. The otherParameters array is not
            // passed on.
            return Wechat2SubmitPartialOrdery(sheetNO, subject, sheetAmt, branchNo, terminalID, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82PartialOrderResult Wechat2SubmitPartialOrdery(string sheetNO, string subject, decimal sheetAmt, string branchNo, string terminalID, string itemInfo)
        {
            string msg;
            W82PartialOrderResult result = new W82PartialOrderResult();
            result.State = 0;
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // The success path returns the helper result directly. Only a failed sheet-number
            // check falls through and reports msg with State 0.
            if (CheckAlipayWechatSheetNo(true, sheetNO, out sheetNO, out msg))
            {
                return BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitPartialOrdery(sheetNO, subject, sheetAmt, branchNo, terminalID, itemInfo);
            }
            result.Desc = msg;
            return result;
        }

        /// <summary>
        ///     微信查询订单(门店)
        /// </summary>
        /// <param name="trandNo">原交易凭证单号</param>
        /// <param name="sheetNo">交易单号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82QueryResult Wechat1QueryOrder(string trandNo, string sheetNo)
        {
            W82QueryResult result = new W82QueryResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // Both numbers reach the helper as given. The trailing false is the same flag the
            // submit calls pass.
            return BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryOrder(trandNo, sheetNo, false);
        }

        /// <summary>
        ///     微信交易撤销(门店)
        /// </summary>
        /// <param name="trandNo">交易单号</param>
        /// <param name="sheetNo">商户单号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual W82CancelResult Wechat1CancelOrder(string trandNo, string sheetNo)
        {
            W82CancelResult result = new W82CancelResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = GlobalHelper.UpGradeMessage;
                return result;
            }
            // The cancel request goes to the WeChat helper without any check of trandNo or
            // sheetNo.
            return BLL.Wechat.SubmitOrderAndPayHelper.Wechat1CancelOrder(trandNo, sheetNo, false);
        }
        #endregion
    }
}
