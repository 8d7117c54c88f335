using Tiger.NewHandler;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Whether a function is registered for a branch (ObmeNiaService.CheckFuncRegister); missing
    /// from the first commit. The registration of a function is the text the licence cloud hands
    /// out (GlobalHandler.GetFuncRegText): without it nothing is registered, so the check refuses.
    /// </summary>
    public static class LicenseHelper
    {
        public static bool CheckBranchRegister(string func, string branchNo)
        {
            string reg = GlobalHandler.GetFuncRegText(func);
            return !string.IsNullOrEmpty(reg) && !string.IsNullOrEmpty(branchNo) && reg.Contains(branchNo);
        }
    }
}

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>The reply text of the self-service pay request, sent as it is.</summary>
    public static class ResponseFormatter
    {
        public static string Format(string results)
        {
            return results;
        }
    }

    /// <summary>
    /// Stand-in: the maker's warning channel to WeChat (a cloud these machines lack); a warning is
    /// written to the error log instead.
    /// </summary>
    public static class Report
    {
        public static class WeChat
        {
            public static void WeChatWarn(string title, string msg)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(title, msg);
            }
        }
    }
}
