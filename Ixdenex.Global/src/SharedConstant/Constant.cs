namespace Ixdenex.Global.SharedConstant
{
    /// <summary>
    /// Shared settings keys that the middleware reads from T_SM_SysOption (the service's
    /// DouyinCouponHelper and the window's Douyin settings keep the same options): the shop is set
    /// up when DouyinCouponStoreName holds a value, and IsVerifyAll is "1" or "0".
    /// </summary>
    public static class Constant
    {
        public const string SHOP_DOUYIN_COUPON_CODE = "DouyinCouponStoreName";
        public const string SHOP_DOUYIN_COUPON_VERIFYALL = "IsVerifyAll";
        public const string TRUE_STRING = "1";
    }
}
