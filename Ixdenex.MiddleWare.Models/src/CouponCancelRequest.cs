using System;

namespace Ixdenex.MiddleWare.Models
{
	/// <summary>
	/// 取消核销数据
	/// </summary>
	public struct CouponCancelRequest
	{
		/// <summary>
		/// 类型
		/// </summary>
		public string type { get; set; }

		/// <summary>
		/// 优惠券
		/// </summary>
		public String[] coupons { get; set; }

		/// <summary>
		/// 当前交易的门店编号
		/// </summary>
		public string branch_no { get; set; }

		/// <summary>
		/// 当前交易的流水号
		/// </summary>
		public string sheet_no { get; set; }
	}
}
