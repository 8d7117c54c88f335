using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 前端优惠券单验证请求
    /// </summary>
    public class FrontEndCouponUesRequest
    {
        /// <summary>
        /// 有效卷租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 是否是会员
        /// </summary>
        public bool VipFlag { get; set; }
        /// <summary>
        /// 会员卡Id
        /// </summary>
        public string VipCardId { get; set; }
        /// <summary>
        /// 购物车商品列表
        /// </summary>
        public List<FrontEndCouponUseItem> ItemCarts { get; set; }
    }

    /// <summary>
    /// 优惠券验证条件
    /// </summary>
    public class FrontEndCouponUesValidateRequest: FrontEndCouponUesRequest
    {
        /// <summary>
        /// 优惠券标识符
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public List<string>  CouponNos { get; set; }
    }

    /// <summary>
    /// 优惠券使用请求
    /// </summary>
    public class FrontEndCouponUseRequest
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 租户标识符
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 有效卷租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 门店码
        /// </summary>
        public string ShopNo { get; set; }
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public List<string> CouponNos { get; set; }
    }
}
