namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 自动发券方案
    /// </summary>
	public class AutoGiveCouponRequst : AutoGiveCoupon
    {
		/// <summary>
		/// 优惠券名称
		/// </summary>
		public string CouponName { get; set; } =  string.Empty;
	
	}
}
