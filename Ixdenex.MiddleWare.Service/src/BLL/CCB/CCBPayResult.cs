/*
 * Holds nine string values in one mutable object. Each upper-case property reads and writes its
 * own private field with no checks, conversion or defaulting, so anything never assigned reads
 * back as null. The class does not tie the values together, and any parsing is left to the caller.
 * Every get and set accessor carries MethodImplOptions.NoInlining, so the JIT compiles each as a
 * separate call rather than folding it into its caller.
 */
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.BLL.CCB
{
	public class CCBPayResult
	{
		private string result;

		private string orderId;

		/// <summary>
		/// Kept as text, so format is not checked: a value such as "10.50" is stored and returned
		/// exactly as given, and converting it to a number is up to the reader.
		/// </summary>
		private string amount;

		private string qrCodeType;

		/// <summary>
		/// Also text rather than a number or TimeSpan, so no unit or range is enforced here.
		/// </summary>
		private string waitTime;

		private string traceId;

		private string errCode;

		private string errMsg;

		private string sign;

		public string RESULT
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.result = value;
			}
		}

		public string ORDERID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.orderId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.orderId = value;
			}
		}

		public string AMOUNT
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.amount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.amount = value;
			}
		}

		public string QRCODETYPE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.qrCodeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.qrCodeType = value;
			}
		}

		public string WAITTIME
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.waitTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.waitTime = value;
			}
		}

		public string TRACEID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.traceId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.traceId = value;
			}
		}

		/// <summary>
		/// No link to RESULT is enforced, so ERRCODE and ERRMSG can be set, or left null,
		/// independently of it.
		/// </summary>
		public string ERRCODE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.errCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.errCode = value;
			}
		}

		public string ERRMSG
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.errMsg;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.errMsg = value;
			}
		}

		/// <summary>
		/// Stores whatever text is assigned; nothing in this class computes it or checks it against
		/// the other fields.
		/// </summary>
		public string SIGN
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.sign;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.sign = value;
			}
		}
	}
}
