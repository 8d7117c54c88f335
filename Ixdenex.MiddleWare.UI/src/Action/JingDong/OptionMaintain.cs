namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    /// <summary>
    /// System option names that the JD (京东到家) function reads.
    /// </summary>
    internal static class OptionMaintain
    {
        /// <summary>The cloud pay key; the function can be opened only when it is set.</summary>
        public const string SYSPARA_CLOUD_PAY_KEY = "cloudpay_key";
    }
}
