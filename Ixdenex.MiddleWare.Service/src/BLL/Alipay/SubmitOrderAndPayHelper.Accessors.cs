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
		/// <summary>
		/// Every accessor here casts its object argument. A reply of another type throws
		/// InvalidCastException, and a null reply throws NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPayTradeNo(object a)
		{
			return ((AlipayTradePayResponse)a).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPayBuyerLogonId(object a)
		{
			return ((AlipayTradePayResponse)a).BuyerLogonId;
		}

		/// <summary>
		/// A null string throws NullReferenceException here, as it does in ExtractSubstring and
		/// TrimText.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object a)
		{
			return ((string)a).Length;
		}

		/// <summary>
		/// b is the start index and c the length. A negative value, or b + c past the end, throws
		/// ArgumentOutOfRangeException. For "ABCDEF", b = 2 and c = 3 give "CDE".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExtractSubstring(object a, int b, int c)
		{
			return ((string)a).Substring(b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPayBuyerUserId(object a)
		{
			return ((AlipayTradePayResponse)a).BuyerUserId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CountFundBills(object a)
		{
			return ((List<TradeFundBill>)a).Count;
		}

		/// <summary>
		/// b must be an object[]. Any other non-null type throws InvalidCastException, and a
		/// placeholder index past its last element throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatText(object a, object b)
		{
			return string.Format((string)a, (object[])b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeCancel(object a, object b)
		{
			return Cancel(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResponseBody(object a)
		{
			return ((AopResponse)a).Body;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCancelTradeNo(object a)
		{
			return ((AlipayTradeCancelResponse)a).TradeNo;
		}

		/// <summary>
		/// Unlike the other string helpers, a null argument does not throw here; it hashes to 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint HashString(object a)
		{
			return global::StringHasher.ComputeStringHash((string)a);
		}

		/// <summary>
		/// A null part is joined as an empty string instead of throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatFour(object a, object b, object c, object d)
		{
			return string.Concat((string)a, (string)b, (string)c, (string)d);
		}

		/// <summary>
		/// The assignment replaces any earlier body. The string is stored as given, so it must
		/// already be the serialized request.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPrecreateBizContent(object a, object b)
		{
			((AlipayTradePrecreateRequest)a).BizContent = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCancelBizContent(object a, object b)
		{
			((AlipayTradeCancelRequest)a).BizContent = (string)b;
		}

		/// <summary>
		/// Blocks the calling thread. -1 waits forever, and any other negative value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SleepMilliseconds(int a)
		{
			Thread.Sleep(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCancelRetryFlag(object a)
		{
			return ((AlipayTradeCancelResponse)a).RetryFlag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetQueryBizContent(object a, object b)
		{
			((AlipayTradeQueryRequest)a).BizContent = (string)b;
		}

		/// <summary>
		/// Setting c to true ignores case under the current culture. Only the sign of the result
		/// means anything, so compare it with 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CompareStrings(object a, object b, bool c)
		{
			return string.Compare((string)a, (string)b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryTradeStatus(object a)
		{
			return ((AlipayTradeQueryResponse)a).TradeStatus;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryOutTradeNo(object a)
		{
			return ((AlipayTradeQueryResponse)a).OutTradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryTradeNo(object a)
		{
			return ((AlipayTradeQueryResponse)a).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryBuyerUserId(object a)
		{
			return ((AlipayTradeQueryResponse)a).BuyerUserId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetQueryBuyerLogonId(object a)
		{
			return ((AlipayTradeQueryResponse)a).BuyerLogonId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Ixdenex.Alipay.Trade.W82QueryResult InvokeQueryOrder(object a, object b)
		{
			return QueryOrder(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimText(object a)
		{
			return ((string)a).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeRefund(object a, object b)
		{
			return Refund((string)a, (string)b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundTradeNo(object a)
		{
			return ((AlipayTradeRefundResponse)a).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundBuyerUserId(object a)
		{
			return ((AlipayTradeRefundResponse)a).BuyerUserId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundBuyerLogonId(object a)
		{
			return ((AlipayTradeRefundResponse)a).BuyerLogonId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetBuilderLength(object a)
		{
			return ((StringBuilder)a).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeQueryRefund(object a, object b)
		{
			return QueryRefund((string)a, (string)b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundQueryTradeNo(object a)
		{
			return ((AlipayTradeFastpayRefundQueryResponse)a).TradeNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRefundReason(object a)
		{
			return ((AlipayTradeFastpayRefundQueryResponse)a).RefundReason;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRefundBizContent(object a, object b)
		{
			((AlipayTradeRefundRequest)a).BizContent = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRefundQueryBizContent(object a, object b)
		{
			((AlipayTradeFastpayRefundQueryRequest)a).BizContent = (string)b;
		}
	}
}
