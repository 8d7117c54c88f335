/*
 * Exposes payment-channel operations for three providers as public virtual members of the partial
 * MiddleWareBase class: refund and reversal for the first; submit-and-pay, query, refund, reversal
 * and statement retrieval for the second; submit and query for the third. Every member runs the
 * same gates before doing any work: an upgrade-required flag, then the registration rights flag,
 * then an application-stop flag. Each gate refuses with State 99 and its own resource message. The
 * two order-submission members add a per-branch, per-terminal registration check that refuses with
 * State -1 and the message it fills in. Once the gates pass, the call goes to a worker method of
 * the class, and any exception from that worker comes back as State -1 with the full exception
 * text, so the worker's failures reach callers as a result object rather than as an exception.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 中间件方法，供Restful、SOAP、WCF调用
    /// 备注 为了可以支持Resful服务，避免使用 in/out
    /// </summary>
    public partial class MiddleWareBase : IMiddleWare
    {
        #region 翼支付

        /// <summary>
        /// 申请翼支付退款
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="orderAmount">交易金额</param>
        /// <returns>退款结果</returns>
        public virtual W82RefundResult BestPayRefundOrder(string sheetNo, decimal orderAmount)
        {
            // Starts as an empty result that only the gates below write State and Desc into; the
            // success and exception paths replace it with another object.
            W82RefundResult result = new W82RefundResult();

            // Checked first, so when an upgrade is required its message wins even if the rights
            // checks would also fail. State 99 marks a refusal by a gate, as distinct from the -1
            // used for worker exceptions.
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            // Registration rights are checked before the stop flag, so when both fail the caller
            // sees the platform-invalid message, not the stop message.
            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                // The worker's result is returned as is, including whatever State it sets; this
                // method adds nothing to it on success.
                result = RefundBastPayOrder(sheetNo, orderAmount);
            }
            catch (Exception ex)
            {
                // Exception.ToString() puts the exception type, message and stack trace into Desc,
                // so the text can be long and span several lines; the result built above is
                // discarded.
                result = new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        /// <summary>
        /// 申请翼支付撤销
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="orderAmount">交易金额</param>
        /// <returns>退款结果</returns>
        public virtual W82RefundResult BestPayReverseOrder(string sheetNo, decimal orderAmount)
        {
            // Same gate sequence and codes as the refund method above; only the worker called
            // differs.
            W82RefundResult result = new W82RefundResult();

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                // The reversal gets the sheet number and amount exactly as supplied; no check on
                // the amount is made here, so zero or negative values reach the worker unchanged.
                result = ReverseBastPayOrder(sheetNo, orderAmount);
            }
            catch (Exception ex)
            {
                result = new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        #endregion

        #region 联动优势

        /// <summary>
        /// 提交联动优势订单，并支付
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="subject">商品描述</param>
        /// <param name="amount">交易金额</param>
        /// <param name="attachAmount">实际支付的交易金额</param>
        /// <param name="userBarcode">用户付款码</param>
        /// <param name="cashierNo">收银台号</param>
        /// <param name="branchNo">网点号</param>
        /// <param name="terminalID">终端号标识</param>
        /// <param name="itemString">购物清单</param>
        /// <returns>订单支付结果</returns>
        public virtual W82OrderResult UMPaySubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo,
            string terminalID, string itemString)
        {
            // Submission adds a fourth gate after the three shared ones, so a registration failure
            // can only be reported once the upgrade, rights and stop checks have passed.
            W82OrderResult result = new W82OrderResult();

            #region 是否需要升级

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #endregion

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            // msg is passed by ref so ApplyUsersMiddleWare can hand back its failure reason
            // alongside the bool it returns.
            string msg = "";
            // terminalID is trimmed for this check, so surrounding spaces do not affect
            // registration, but the untrimmed value is still passed to the worker below. A null
            // terminalID throws here, outside the try block, so that exception reaches the caller
            // instead of becoming State -1.
            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString().Trim(), ref msg))
            {
                // Unlike the gates above, this refusal uses State -1, the same code as a worker
                // exception, so callers cannot tell the two apart by State alone.
                result.State = -1;
                result.Desc = msg;
                return result;
            }

            try
            {
                // Both amount and attachAmount are forwarded; this method does not compare them,
                // so any relation between the billed amount and the amount actually paid is left
                // to the worker.
                result = SubmitUmPayOrder(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
            catch (Exception ex)
            {
                result = new W82OrderResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        /// <summary>
        /// 查询联动优势支付订单状态
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <returns>订单交易状态</returns>
        public virtual W82QueryResult UMPayQueryOrder(string sheetNo)
        {
            // Queries skip the per-terminal registration check and rely only on the three global
            // gates.
            W82QueryResult result = new W82QueryResult();

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                // The worker's return value is passed straight back with no check, so a null from
                // the worker would also be returned as null.
                result = QueryUmPayOrder(sheetNo); 
            }
            catch (Exception ex)
            {
                result = new W82QueryResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        /// <summary>
        /// 申请联动优势退款
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="orderAmount">交易金额</param>
        /// <returns>退款结果</returns>
        public virtual W82RefundResult UMPayRefundOrder(string sheetNo, decimal orderAmount)
        {
            // Refund and reversal for this provider mirror the first provider's pair: the three
            // global gates, no terminal check, then the worker inside try/catch.
            W82RefundResult result = new W82RefundResult();

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                result = RefundUmPayOrder(sheetNo, orderAmount);
            }
            catch (Exception ex)
            {
                result = new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        /// <summary>
        /// 申请联动优势撤销
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="orderAmount">交易金额</param>
        /// <returns>退款结果</returns>
        public virtual W82RefundResult UMPayReverseOrder(string sheetNo, decimal orderAmount)
        {
            W82RefundResult result = new W82RefundResult();

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                // As with the refund, failures thrown by the worker arrive as State -1 with Desc
                // holding the exception text.
                result = ReverseUmPayOrder(sheetNo, orderAmount);
            }
            catch (Exception ex)
            {
                result = new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        /// <summary>
        /// 获取联动优势对账单
        /// </summary>
        /// <param name="orderDate">对账日期</param>
        /// <returns>对账单对象</returns>
        public virtual W82RefundResult UMPayGetOrderDetail(string orderDate)
        {
            // The statement request reuses the refund result type; whatever the worker puts into
            // it is returned unchanged.
            W82RefundResult result = new W82RefundResult();

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                // orderDate is passed on as the raw string with no parsing or format check here,
                // so a bad date surfaces only through the worker's own result or exception.
                result = GetUmPayOrderDetail(orderDate);
            }
            catch (Exception ex)
            {
                result = new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        #endregion

        #region 纳华算

        /// <summary>
        /// 提交纳华算订单
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <param name="subject">商品描述</param>
        /// <param name="amount">交易金额</param>
        /// <param name="userBarcode">用户付款码</param>
        /// <param name="cashierNo">收银台号</param>
        /// <param name="branchNo">网点号</param>
        /// <param name="terminalID">终端号标识</param>
        /// <param name="itemString">购物清单</param>
        /// <returns>订单支付结果</returns>
        public virtual W82OrderResult NaHuaSuanSubmitOrder(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo,
            string terminalID, string itemString)
        {
            // Differs from the other submit method only in lacking attachAmount; the gate order
            // and result codes are the same.
            W82OrderResult result = new W82OrderResult();

            #region 是否需要升级

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #endregion

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }

            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            string msg = "";
            // Same trimmed-terminal registration check as the other submit method; a null
            // terminalID throws before the try block is reached.
            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString().Trim(), ref msg))
            {
                result.State = -1;
                result.Desc = msg;
                return result;
            }

            try
            {
                // The NaHuaSuan entry points hand on to the NaHuaSuan pay helper wrappers.
                result = SubmitNaHuaSuanOrder(sheetNo, subject, amount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
            catch (Exception ex)
            {
                // Only exceptions from the worker are caught; the gates and the registration check
                // above run outside the try.
                result = new W82OrderResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        /// <summary>
        /// 查询纳华算订单状态
        /// </summary>
        /// <param name="sheetNo">交易单号</param>
        /// <returns>订单交易状态</returns>
        public virtual W82QueryResult NaHuaSuanQueryOrder(string sheetNo)
        {
            // Query path for this provider: the global gates only, then the worker, with no
            // terminal registration check.
            W82QueryResult result = new W82QueryResult();

            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = ResString.MsgUpgrade;
                return result;
            }

            #region 功能权限

            if (!CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgPlatformInvalid;
                return result;
            }
            if (GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = ResString.MsgAppStop;
                return result;
            }

            #endregion

            try
            {
                // Returns whatever the worker reports for this sheet number; an exception becomes
                // State -1 below.
                result = QueryNaHuaSuanOrder(sheetNo);
            }
            catch (Exception ex)
            {
                result = new W82QueryResult() { State = -1, Desc = ex.ToString() };
            }

            return result;
        }

        #endregion
    }
}
