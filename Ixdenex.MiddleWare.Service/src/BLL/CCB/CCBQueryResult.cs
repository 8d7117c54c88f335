/*
 * Holds seven string values in one mutable object, using the same property names as CCBPayResult
 * but without QRCODETYPE and TRACEID. The two classes share no base type, so moving values between
 * them means copying each property by hand. Each accessor is a NoInlining get or set over a
 * private field with no validation, so unassigned values read back as null.
 */
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.BLL.CCB
{
	public class CCBQueryResult
	{
		private string result;

		private string orderId;

		private string amount;

		private string waitTime;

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

		/// <summary>
		/// Stored verbatim as text; no numeric parsing or range check happens here.
		/// </summary>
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
		/// Stored as given; nothing here checks it against the other fields.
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
