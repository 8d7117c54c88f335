using System;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// Members of SubmitOrderAndPayHelper that its pieces call.
    /// </summary>
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// The background loop the static constructor starts once per process. Its body is not part of
        /// this source and its callers don't show what it does: it logs that and ends (a throw here
        /// would end the process, as no caller catches it).
        /// </summary>
        private static void RunBackgroundTask()
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("LeShua SubmitOrderAndPayHelper.RunBackgroundTask", "not part of this source; nothing runs");
        }

        /// <summary>The LeShua organisation id sent with each request: the store's OrgId setting (appSettings "OrgId").</summary>
        private static string GetOrgId(object branchNo)
        {
            return GlobalHelper._Global._MiddleWareArgs.OrgId ?? "";
        }
    }

    /// <summary>
    /// The gateway's store code of a branch and terminal. Its caller doesn't show the mapping: it
    /// fails with NotSupportedException naming itself, which the caller catches (the request then
    /// goes without store_code).
    /// </summary>
    internal static class TransGatewayHelper
    {
        public static string ReGetTrueBranchNo(object branchNo, object terminalId)
        {
            throw new NotSupportedException("TransGatewayHelper.ReGetTrueBranchNo");
        }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The store code of a branch (LeShua Pay). Its caller doesn't show the mapping: it fails with
    /// NotSupportedException naming itself, which the caller's catch reports as the pay's failure.
    /// </summary>
    internal static class Service1
    {
        public static string GetStoreCode(string branchNo, int kind)
        {
            throw new NotSupportedException("Service1.GetStoreCode");
        }
    }
}
