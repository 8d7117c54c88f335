/*
 * Holds six string values in one mutable object. RESULT, ORDERID, ERRCODE, ERRMSG and SIGN match
 * property names in CCBPayResult and CCBQueryResult, while RECALL appears only here. Every
 * accessor is a NoInlining get or set over a private field with no checks, so unset values stay
 * null.
 */
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.BLL.CCB
{
	public class CCBRefundResult
	{
		private string result;

		private string orderId;

		private string recall;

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
		/// Like the other fields, RECALL is free text, and no conversion to a flag or number takes
		/// place here.
		/// </summary>
		public string RECALL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.recall;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.recall = value;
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
		/// Stored as given, with no check against the other fields.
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
