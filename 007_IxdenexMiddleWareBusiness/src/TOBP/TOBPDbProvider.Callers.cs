using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    /// <summary>
    /// The names the window's Meituan settings screen calls the provider by.
    /// </summary>
    public partial class MeituanDbProvider
    {
        public bool UpdateDB() { return RunDbRepair(); }
        public TOBPBranchInfo[] GetBranches() { return GetMeituanBranches(); }
        public TOBPBranchInfo GetBranchInfo(string tenantId, string branchNo) { return QueryMeituanBranchInfo(tenantId, branchNo); }
        public TOBPBranchInfo[] LoadBranches(string tenantId) { return GetMeituanBranchesForEdit(tenantId); }
        public AjaxResult UpdateBranches(TOBPBranchInfoUpdateRequest request) { return UpdateMeituanBranches(request); }
        public AjaxResult UpdateOptions(string tenantId, MeituanClientOptions options) { return SaveOptions(tenantId, options); }
    }

    /// <summary>
    /// The names the window's JingDong settings screen calls the provider by.
    /// </summary>
    public partial class JingDongDbProvider
    {
        public bool EnsureDbUpdated() { return RunDbRepair(); }
        public TOBPBranchInfo[] GetBranchBinds() { return GetJingDongBranches(); }
        public TOBPBranchInfo GetTOBPBranchInfo(string tenantId, string branchNo) { return QueryJingDongBranchInfo(tenantId, branchNo); }
        public TOBPBranchInfo[] LoadBranches(string tenantId) { return GetJingDongBranchesForEdit(tenantId); }
        public AjaxResult UpdateBusinessBranches(TOBPBranchInfoUpdateRequest request) { return UpdateJingDongBranches(request); }
    }
}
