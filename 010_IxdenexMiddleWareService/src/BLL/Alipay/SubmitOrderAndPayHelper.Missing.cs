namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// Members of SubmitOrderAndPayHelper that its pieces call and the first commit does not hold,
    /// written from those callers.
    /// </summary>
    internal partial class SubmitOrderAndPayHelper
    {
        /// <summary>Whether the order text carries the third-party store id part (Config.Third_id).</summary>
        private static bool ShouldAppendExtraInfo()
        {
            return Config.Third_id;
        }

        private static string GetExceptionMessage(System.Exception ex)
        {
            return ex == null ? "" : ex.Message;
        }

        /// <summary>Logs the error into the database log; the logged message back.</summary>
        private static object ShowErr(string title, string msg)
        {
            return Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(title, msg);
        }

        /// <summary>A gateway reply into the pay log.</summary>
        private static void WriteLog(string title, string body)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(title, body);
        }

        /// <summary>The account text kept for a buyer id; the reply carries no other, so the id itself.</summary>
        private static string GetValue(string buyerUserId)
        {
            return buyerUserId ?? "";
        }

        /// <summary>The buyer's account as the result shows it: the kept text, else the buyer id.</summary>
        private static string GetBuyerAccount(string buyerUserId, string value)
        {
            return string.IsNullOrEmpty(value) ? (buyerUserId ?? "") : value;
        }
    }
}
