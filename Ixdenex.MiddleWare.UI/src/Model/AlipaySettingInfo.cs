/*
 * Holds settings as auto-properties with no logic or validation. Strings start null and flags
 * start false. BranchTokens stays null until assigned, so readers check it before adding to it or
 * looking up in it.
 */
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 支付宝 settings of the store, read from and saved to the database by the Alipay helpers.
    /// </summary>
    public class AlipaySettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        /// <summary>
        /// With the default comparer, keys are case-sensitive; the indexer replaces the value under
        /// an existing key, while Add throws ArgumentException on a duplicate.
        /// </summary>
        public Dictionary<string, string> BranchTokens { get; set; }
        public string AlipayAppID { get; set; }
        public string AlipayAccount { get; set; }
        /// <summary>
        /// All four flags are independent and start false; nothing here makes IsOpenBranch depend
        /// on IsUserMainBranch or the reverse.
        /// </summary>
        public bool IsOpenBranch { get; set; }
        public bool IsUserMainBranch { get; set; }
        public bool IsMiniMch { get; set; }
        public bool NoUploadItem { get; set; }
        public string PayMethod { get; set; }
        public string DefaultBank { get; set; }
        public string PartArnerLogin { get; set; }
        public string PartnerId { get; set; }
        public string SignKey { get; set; }
        public string AlipayUserName { get; set; }
        public string ActiveFlag { get; set; }
        public string WebXmlModeFlag { get; set; }
        public string ServerUrl { get; set; }
        public string NotifyUrl { get; set; }
        public string BackUrl { get; set; }
        public string TransactionId { get; set; }
        public string TrandetailId { get; set; }
        public string Charset { get; set; }
        public string Service { get; set; }
        public string PaymentType { get; set; }
        public string InputCharset { get; set; }
        public string ShowType { get; set; }
        public string ShowUrl { get; set; }
        public string ForceDirectPay { get; set; }
    }
}
