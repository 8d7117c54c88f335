/*
 * Row tying one coupon and a quantity to a coupon-buy scheme detail; the string keys default to
 * empty rather than null.
 */
using System;

namespace Ixdenex.eShopCore.CommModels
{
	public class CouponBuySchemeCouponDetail
	{
		public string Id { get; set; }=string.Empty;
		
		public string DetailId { get; set; }=string.Empty;
		
		public string SchemeNo { get; set; }=string.Empty;
		
		public string CouponId { get; set; }=string.Empty;
		
		public int Quantity { get; set; }
		
		
		public DateTime ModifyTime { get; set; }
		
		
	}
}
