namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    /// Names of the Best Pay (翼支付) link's rows in SysOption, as Best2PayHelper writes and reads
    /// them. The value keys (K3) are the option names the middleware service reads back
    /// (Bast2PayHelper: BestPayUserID, BestPayEncoding, BestPayZoneShareRule, BestPaySignPwd,
    /// BestPaySignPath, BestPayUrl).
    /// </summary>
    internal static class ToolGlobalVariable
    {
        /// <summary>Header of the link's rows.</summary>
        public const string BestPayClientPath = "BestPay";
        /// <summary>Header of the store (branch) middleware URL row.</summary>
        public const string BestPayBranchClientPath = "BestPayBranch";
        /// <summary>Value the URL row takes back when the link is closed.</summary>
        public const string BestPayMiddleWareUrl = "";
        /// <summary>Enabled flag (是否启用).</summary>
        public const string BestPayClientKey2 = "BestPayEnabled";
        /// <summary>Merchant id (商户号).</summary>
        public const string BestPayClientKey3 = "BestPayUserID";
        /// <summary>Character encoding (字符编码).</summary>
        public const string BestPayClientKey4 = "BestPayEncoding";
        /// <summary>Ledger detail (台账明细).</summary>
        public const string BestPayClientKey5 = "BestPayZoneShareRule";
        /// <summary>Signing certificate password (签名证书密码).</summary>
        public const string BestPayClientKey6 = "BestPaySignPwd";
        /// <summary>Signing certificate path (签名证书路径).</summary>
        public const string BestPayClientKey7 = "BestPaySignPath";
        /// <summary>Payment address (支付地址).</summary>
        public const string BestPayClientKey8 = "BestPayUrl";
        /// <summary>Store mode switch (是否开启门店), stored as '1' or '0'.</summary>
        public const string BestPayClientBranchKey4 = "BestPayOpenBranch";
        /// <summary>The text a switch row holds when it is on.</summary>
        public const string IsTrueValue = "1";
        /// <summary>Message after the settings are saved and the link enabled.</summary>
        public const string SaveAndEnabledOK = "保存并启用成功";
    }
}
