using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券使用地图
    /// </summary>
    public class FrontEndCouponUseMap
    {
        /// <summary>
        /// 可使用
        /// </summary>
        public List<FrontEndCouponUseMate> CanUse { get; set; }
        /// <summary>
        /// 不可使用
        /// </summary>
        public List<FrontEndCouponUseMate> NotCanUse { get; set; }
    }
}
