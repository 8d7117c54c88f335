/*
 * Coupon pool entry of a coupon-buy scheme with quantity and limit factor; only CouponId lacks an
 * empty default, so it may be null.
 */
using System;

namespace Ixdenex.eShopCore.CommModels
{
	public class CouponBuySchemePool
	{
		public string Id { get; set; }=string.Empty;
		
		public string SchemeNo { get; set; }=string.Empty;
		
		public string CouponId { get; set; }
		
		public LimitFactorType LimitFactorType { get; set; }
		
		public int Quantity { get; set; }
		
		public string ModifierId { get; set; }=string.Empty;
		
		public DateTime ModifyTime { get; set; }
		
		
	}
}
