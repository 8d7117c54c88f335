/*
 * Filter for querying auto coupon-giving schemes by title, coupon and validity interval type,
 * built on the shared condition base, plus a record of one coupon give.
 */
using System;

namespace Ixdenex.eShopCore.CommModels
{
	public class AutoGiveCouponConditionParameter : Ixdenex.eShopCore.CommModels.Domain.Conditions.ConditionParameterBase
	{
		/// <summary>
		/// 方案标题
		/// </summary>
		public string Title{get;set;}
		/// <summary>
		/// 优惠券Id
		/// </summary>
		public string CouponId{get;set;}
		/// <summary>
		/// 有效期类型
		/// </summary>
		public IntervalType? IntervalType{get;set;}
	}

    public class AutoGiveCouponMark
    {
        public int GiveType { get; set; }
        public string GiveSchemeId { get; set; }
        public DateTime GiveTime { get; set; }
    }
}
