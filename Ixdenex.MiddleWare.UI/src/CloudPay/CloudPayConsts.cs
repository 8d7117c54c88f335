namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// Key prefixes of the store options that hold one branch's merchant number for a pay
    /// channel: the option key is the prefix followed by the branch number (CloudPayUtility).
    /// </summary>
    internal static class CloudPayConsts
    {
        public const string TigerPayLeshuaBranchPrefix = "TigerPayLeshuaBranch_";
        public const string OfficialWechatPayBranchPrefix = "OfficialWechatPayBranch_";
        public const string OfficialAlipayBranchPrefix = "OfficialAlipayBranch_";
    }
}
