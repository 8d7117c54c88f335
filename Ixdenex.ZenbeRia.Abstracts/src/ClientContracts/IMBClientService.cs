/*
 * Declares the client-side service contract and the Tigerpay daily summary request and row types
 * it uses. Most methods wrap their payload in AjaxResp, so a caller checks Succed before reading
 * Data or falls back to Message. The three login methods return LoginResult instead and report
 * failure through its State. Enum script data comes in two calls, one for its MD5 string and one
 * for the raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Ixdenex.ZenbeRia.DomainModels;
using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.ZenbeRia.Abstracts.ClientContracts
{
    /// <summary>
    /// A struct, so assigning it copies the dates, limit and flag, while the two arrays stay shared
    /// references.
    /// </summary>
    public struct TigerpayDailySumarryRequest
    {
        public string[] TenantKeys { get; set; }
        public string[] TigerpayChannelPrefix { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public decimal AmountLimitPerTrans { get; set; }
        public bool IsDailyTask { get; set; }
    }

    public class TigerpayDailySumarry
    {
        public string TenantKey { get; set; }

        public string BranchId { get; set; }

        public string BranchCode { get; set; }

        public DateTime Date { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal TigerpayAmount { get; set; }

        public int TigerpayCount { get; set; }
        public decimal TotalAmountPf { get; set; }

        public decimal TigerpayAmountPf { get; set; }

        public int TigerpayCountPf { get; set; }
    }


    public interface IMBClientService
    {
        Task<AjaxResp<TigerpayDailySumarry[]>> GetTigerpayDailySummaries(TigerpayDailySumarryRequest request);
        Task<LoginResult> Login(string tenantKey, string usrCode, string pwd, bool IsBind = false);
        /// <summary>
        /// Unlike Login, this takes an edition that defaults to 零售类版本; the parameter is nullable,
        /// so null can also be passed explicitly.
        /// </summary>
        Task<LoginResult> LoginNew(string tenantKey, string usrCode, string pwd, bool IsBind = false, ZenbeRiaEdition? edition = ZenbeRiaEdition.零售类版本);
        Task<LoginResult> WxLogin(string tenantKey, string userId);
        Task<AjaxResp<TenantBranch[]>> GetBranches(string tenantKey);
        Task<AjaxResp> ValidateAdmin(string tenantKey, string uid, string pwd);
        Task<AjaxResp<Dictionary<string, string>>> GetLayouts(string uid);
        Task<AjaxResp> UpdateLayout(string uid, Dictionary<string, string> layouts);
        Task<string> GetEnumScriptMd5();
        Task<byte[]> GetEnumScript();
        Task<AjaxResp<List<UserInfo>>> GetUser(string tenantKey, string userCode);
        Task<AjaxResp<string>> SupplierGeneration(UserInfo user, string supplierCode);
    }
}
