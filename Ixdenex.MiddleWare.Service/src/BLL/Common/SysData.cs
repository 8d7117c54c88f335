namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The session data that SaveCardHelper.GetChargePlan reads (SysData.Session.BranchNo). The
    /// middleware serves no signed-in session, so the branch is the store's own, from the program's
    /// appSettings "BranchNo" ("" when unset).
    /// </summary>
    internal static class SysData
    {
        internal static class Session
        {
            public static string BranchNo
            {
                get { return System.Configuration.ConfigurationManager.AppSettings["BranchNo"] ?? ""; }
            }
        }
    }
}
