/*
 * Passes the title and message unchanged to LogHelper.WriteErrorLog; nothing here adds a code to
 * either.
 */
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 错误结果码：错误文本带上结果码写入错误日志。
    /// </summary>
    public static class ResultCodeManagement
    {
        public static void WriteErrorLog(string title, string msg)
        {
            LogHelper.WriteErrorLog(title, msg);
        }
    }
}
