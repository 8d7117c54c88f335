/*
 * Carries the outcome of a coupon cancel request: an overall state, an error message and
 * per-coupon results. Three static factories each set the state and then fill either the results
 * or the message, leaving the other null. Only properties marked DataMember are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
	[Serializable]
	[DataContract()]
	public class CouponCancelResponse
	{

		/// <summary>
		/// 成功返回结果
		/// </summary>
		/// <param name="results"></param>
		/// <returns></returns>
		public static CouponCancelResponse CreateSucced(CouponCacnelResult[] results)
		{
			// Only state and results are set and message stays null, so any per-coupon error text
			// lives in each CouponCacnelResult.
			CouponCancelResponse resp = new CouponCancelResponse();
			resp.state = CouponCancelResponseState.Success;
			resp.results = results;
			return resp;
		}

		//失败及错误返回结果
		public static CouponCancelResponse CreateFaild(string errMsg)
		{
			CouponCancelResponse resp = new CouponCancelResponse();
			resp.state = CouponCancelResponseState.Faild;
			resp.message = errMsg;
			return resp;
		}

		/// <summary>
		/// Builds the same shape as CreateFaild and differs only in the Error state, so callers
		/// must branch on state, not on message.
		/// </summary>
		public static CouponCancelResponse CreateError(string errMsg)
		{
			CouponCancelResponse resp = new CouponCancelResponse();
			resp.state = CouponCancelResponseState.Error;
			resp.message = errMsg;
			return resp;
		}

		public CouponCancelResponse()
		{
		}
		/// <summary>
		/// 核销结果
		/// </summary>
		[DataMember()]
		public CouponCancelResponseState state { get; set; }

		/// <summary>
		/// 错误信息
		/// </summary>
		[DataMember()]
		public string message { get; set; }

		/// <summary>
		/// 优惠券核销结果列表
		/// </summary>
		[DataMember()]
		public CouponCacnelResult[] results { get; set; }
	}

	/// <summary>
	/// 优惠券核销返回结果
	/// </summary>
	[Serializable]
	[DataContract()]
	public class CouponCacnelResult
	{
		/// <summary>
		/// Each result pairs one coupon number with its own state and message.
		/// </summary>
		public CouponCacnelResult()
		{

		}

		/// <summary>
		/// 核销结果
		/// </summary>
		[DataMember()]
		public CouponResponseState state { get; set; }


		/// <summary>
		/// 错误信息
		/// </summary>
		[DataMember()]
		public string message { get; set; }


		/// <summary>
		/// 优惠券编号
		/// </summary>
		[DataMember()]
		public string coupon { get; set; }
	}
}
