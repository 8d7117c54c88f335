/*
 * Static wrappers that take plain object arguments, cast them to an Alipay SDK request or response
 * type, a string, a StringBuilder or a fund-bill list, and return one property or library call
 * result. The setters assign a biz content string to a precreate, cancel, query, refund or
 * refund-query request. The Invoke wrappers pass their arguments on to the class's own Cancel,
 * QueryOrder, Refund and QueryRefund. NoInlining keeps each wrapper a separate call. A wrong
 * argument type throws InvalidCastException at the cast.
 */
using Aop.Api;
using Aop.Api.Domain;
using Aop.Api.Request;
using Aop.Api.Response;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
	internal partial class SubmitOrderAndPayHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPayTradeNo(object response)
		{
			// A null response passes the cast but then throws NullReferenceException at the
			// property read, and every response getter here behaves the same way.
			return ((AlipayTradePayResponse)response).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPayBuyerLogonId(object response)
		{
			return ((AlipayTradePayResponse)response).BuyerLogonId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object text)
		{
			// A null text also throws NullReferenceException, because a null string cast succeeds.
			return ((string)text).Length;
		}

		/// <summary>
		/// A negative startIndex or length, or startIndex + length past the end, throws
		/// ArgumentOutOfRangeException. For "ABCDEF", startIndex = 2 and length = 3 give "CDE".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExtractSubstring(object text, int startIndex, int length)
		{
			return ((string)text).Substring(startIndex, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPayBuyerUserId(object response)
		{
			return ((AlipayTradePayResponse)response).BuyerUserId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CountFundBills(object fundBills)
		{
			// The argument must be exactly a List<TradeFundBill>; any other list type fails the
			// cast.
			return ((List<TradeFundBill>)fundBills).Count;
		}

		/// <summary>
		/// args must be an object[]. Any other non-null type throws InvalidCastException, and a
		/// placeholder index past its last element throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatText(object format, object args)
		{
			return string.Format((string)format, (object[])args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeCancel(object bizContent, object branchNo)
		{
			// Cancel gets both arguments uncast, unlike InvokeRefund and InvokeQueryRefund, which
			// cast to string first.
			return Cancel(bizContent, branchNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResponseBody(object response)
		{
			// Body is declared on the SDK's AopResponse base, so this one getter serves every
			// response type derived from it.
			return ((AopResponse)response).Body;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCancelTradeNo(object response)
		{
			return ((AlipayTradeCancelResponse)response).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint HashString(object text)
		{
			// StringHasher returns 0 for null, so a null text yields 0 here rather than throwing.
			return global::StringHasher.ComputeStringHash((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatFour(object first, object second, object third, object fourth)
		{
			// string.Concat treats null parts as empty, so "A", null, "B" and "C" give "ABC".
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		/// <summary>
		/// Only BizContent is assigned, and the other request fields keep whatever values the
		/// caller already set; the other four setters work the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPrecreateBizContent(object request, object bizContent)
		{
			((AlipayTradePrecreateRequest)request).BizContent = (string)bizContent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCancelBizContent(object request, object bizContent)
		{
			((AlipayTradeCancelRequest)request).BizContent = (string)bizContent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SleepMilliseconds(int milliseconds)
		{
			// Blocks the calling thread. Zero gives up the rest of its time slice, -1 waits
			// forever, and any other negative value throws ArgumentOutOfRangeException.
			Thread.Sleep(milliseconds);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCancelRetryFlag(object response)
		{
			// The flag is returned as the SDK holds it, with no conversion to bool.
			return ((AlipayTradeCancelResponse)response).RetryFlag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetQueryBizContent(object request, object bizContent)
		{
			((AlipayTradeQueryRequest)request).BizContent = (string)bizContent;
		}

		/// <summary>
		/// Setting ignoreCase to true ignores case under the current culture. Only the sign of the result
		/// means anything, so compare it with 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CompareStrings(object left, object right, bool ignoreCase)
		{
			return string.Compare((string)left, (string)right, ignoreCase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryTradeStatus(object response)
		{
			return ((AlipayTradeQueryResponse)response).TradeStatus;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryOutTradeNo(object response)
		{
			return ((AlipayTradeQueryResponse)response).OutTradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryTradeNo(object response)
		{
			return ((AlipayTradeQueryResponse)response).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryBuyerUserId(object response)
		{
			return ((AlipayTradeQueryResponse)response).BuyerUserId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryBuyerLogonId(object response)
		{
			return ((AlipayTradeQueryResponse)response).BuyerLogonId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Ixdenex.Alipay.Trade.W82QueryResult InvokeQueryOrder(object branchNo, object sheetNo)
		{
			// This is the only wrapper with a typed return, so callers get the result without a
			// cast.
			return QueryOrder(branchNo, sheetNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimText(object text)
		{
			// Only leading and trailing white space is removed, so "  A B " gives "A B".
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeRefund(object bizContent, object branchNo)
		{
			return Refund((string)bizContent, (string)branchNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundTradeNo(object response)
		{
			return ((AlipayTradeRefundResponse)response).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundBuyerUserId(object response)
		{
			return ((AlipayTradeRefundResponse)response).BuyerUserId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundBuyerLogonId(object response)
		{
			return ((AlipayTradeRefundResponse)response).BuyerLogonId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetBuilderLength(object builder)
		{
			// The count is the characters currently held, not the capacity.
			return ((StringBuilder)builder).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeQueryRefund(object bizContent, object branchNo)
		{
			// The cast to string happens here, so a non-string argument fails before QueryRefund
			// runs.
			return QueryRefund((string)bizContent, (string)branchNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundQueryTradeNo(object response)
		{
			return ((AlipayTradeFastpayRefundQueryResponse)response).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundReason(object response)
		{
			return ((AlipayTradeFastpayRefundQueryResponse)response).RefundReason;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRefundBizContent(object request, object bizContent)
		{
			((AlipayTradeRefundRequest)request).BizContent = (string)bizContent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRefundQueryBizContent(object request, object bizContent)
		{
			((AlipayTradeFastpayRefundQueryRequest)request).BizContent = (string)bizContent;
		}
	}
}
