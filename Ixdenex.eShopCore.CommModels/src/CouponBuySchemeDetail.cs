/*
 * Purchase terms of a coupon-buy scheme: points and money paid, and a limit count with its factor
 * type; strings default to empty.
 */
using System;

namespace Ixdenex.eShopCore.CommModels
{
	public class CouponBuySchemeDetail
	{
		public string Id { get; set; }=string.Empty;
		
		public string SchemeNo { get; set; }=string.Empty;
		
		public decimal PayIntegral { get; set; }
		
		public decimal PayMoney { get; set; }
		
		public LimitFactorType LimitFactorType { get; set; }
		
		public int LimitTimes { get; set; }
		
		public string ModifierId { get; set; }=string.Empty;
		
		public DateTime ModifyTime { get; set; }
		
		
	}
}
