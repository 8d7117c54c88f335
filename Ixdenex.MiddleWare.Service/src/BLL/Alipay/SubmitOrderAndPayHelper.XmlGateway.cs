namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// Members of SubmitOrderAndPayHelper that its pieces call, with stand-ins for the Alipay retail
    /// XML gateway.
    /// </summary>
    internal partial class SubmitOrderAndPayHelper
    {
        private static string GetExceptionMessage(System.Exception ex)
        {
            return ex == null ? "" : ex.Message;
        }

        /// <summary>
        /// Stand-in for the Alipay retail XML gateway (refund by XML request): that cloud is not
        /// reachable from here, so the call fails and the caller's catch reports the failure.
        /// </summary>
        private static object ExecuteRequest(string xml, string sheetPrefix)
        {
            throw new System.NotSupportedException("SubmitOrderAndPayHelper.ExecuteRequest: the Alipay retail XML gateway is not available");
        }

        /// <summary>
        /// Stand-in for the Alipay retail XML gateway (precreate by XML request): not reachable
        /// from here, so the call fails and the caller's catch reports the failure.
        /// </summary>
        private static object createRetailTradePrecreateResponse(string xml, object branchNo)
        {
            throw new System.NotSupportedException("SubmitOrderAndPayHelper.createRetailTradePrecreateResponse: the Alipay retail XML gateway is not available");
        }

        /// <summary>The branch's Alipay settings as GetAlipaySmileInit reads them.</summary>
        internal class AlipayInfo
        {
            public string branch_no;
        }

        private static AlipayInfo GetAlipayInfo(object branch_no)
        {
            return new AlipayInfo { branch_no = System.Convert.ToString(branch_no) };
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

    /// <summary>
    /// The gateway and error-log helpers the refund pieces call as Alipay.Util.
    /// </summary>
    internal static class Util
    {
        /// <summary>
        /// Stand-in for the Alipay retail XML gateway (query by XML request): not reachable from
        /// here, so the call fails and the caller's catch reports the failure.
        /// </summary>
        public static T QueryExecuteSql<T>(string xml, string sheetPrefix)
        {
            throw new System.NotSupportedException("Alipay.Util.QueryExecuteSql: the Alipay retail XML gateway is not available");
        }

        /// <summary>An error into the pay log under name; the message back, for the result's Desc.</summary>
        public static string DoWrite(string name, string msg)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(name, msg);
            return msg;
        }
    }
}
