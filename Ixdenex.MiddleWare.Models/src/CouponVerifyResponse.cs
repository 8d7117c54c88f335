using System;

namespace Ixdenex.MiddleWare.Models
{
	/// <summary>
	/// 核销返回结果
	/// </summary>
	public class CouponVerifyResponse
	{
		/// <summary>
		/// couponType is the only value set at construction; moneyUsed stays null and the arrays
		/// stay null until the caller fills them.
		/// </summary>
		public CouponVerifyResponse(string couponType)
		{
			this.couponType = couponType;
		}
       	/// <summary>
		/// 类型
		/// </summary>
		public string couponType { get; set; }


		/// <summary>
		/// 用于折扣消费的金额
		/// </summary>
		public decimal? moneyUsed { get; set; }

		/// <summary>
		/// 每一个挂单预扣的金额
		/// </summary>
		public decimal discount { get; set; }

		/// <summary>
		/// 用于折扣消费的项
		/// </summary>
		public CouponVerifyItem[] itemsUsed { get; set; }

		/// <summary>
		/// 核销的优惠券列表
		/// </summary>
		public String[] copuonsUsed { get; set; }

	}
}
