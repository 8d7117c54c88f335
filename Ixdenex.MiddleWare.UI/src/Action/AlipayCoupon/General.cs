namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    /// <summary>Option codes of the Alipay coupon link (SystemOption, group PlatformPayParams).</summary>
    internal static class General
    {
        internal static class SystemOption
        {
            /// <summary>支付宝优惠券链接: set while the link is open.</summary>
            public const string OPTIONCODE_ZFBYHQLJ = "ZFBYHQLJ";
            /// <summary>The same option in the Basic edition.</summary>
            public const string OPTIONCODE_IGHTCARDZFBYHQLJ = "IGHTCARDZFBYHQLJ";
        }
    }
}
