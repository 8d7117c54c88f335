using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 前段优惠券购买方案响应
    /// </summary>
    public class FrontEndFCouponBuySchemeResponse
    {
        /// <summary>
        /// 优惠券方案码
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 优惠券方案名称
        /// </summary>
        public string SchemeName { get; set; }
        /// <summary>
        /// 优惠券购买方案类型
        /// </summary>
        public ShareSchemeType SchemeType { get; set; }
        
        /// <summary>
        /// 优惠券方案详情
        /// </summary>
        public List<FrontEndCouponBuySchemeDetailResponse> Detail { get; set; }
    }
}
