namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 自动发券方案
    /// </summary>
    public class AutoGiveCouponResponse : AutoGiveCoupon
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
		
		/// <summary>
		/// 可用门店
		/// </summary>
		public string AvailableShopNo { get { return string.IsNullOrEmpty(ShopNo) ? "全部": ShopNo; } } 
		
		
		/// <summary>
		/// 创建人姓名
		/// </summary>
		public string CreatorName { get; set; } =  string.Empty;
		
		
		/// <summary>
		/// 修改人姓名
		/// </summary>
		public string ModifierName { get; set; } =  string.Empty;
		
		
	}
}
