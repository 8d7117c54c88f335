namespace Ixdenex.Global
{
    /// <summary>
    /// The Douyin coupon service's API version, put into the DouyinCouponServiceUrl setting where
    /// that address names it with Key (the middleware service's DouyinCouponHelper).
    /// </summary>
    public static class DouyinCouponSharedConstant
    {
        public static class DOUYIN_VERSION
        {
            public const string Key = "{version}";
            public const string V1 = "v1";
        }
    }
}
