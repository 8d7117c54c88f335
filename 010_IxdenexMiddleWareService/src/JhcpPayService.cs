using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the client of the JHCP pay and coupon cloud, which the first commit lacks and which is not
    /// rebuilt: every call answers the callers' own failure result (not paid, nothing verified).
    /// </summary>
    public static class JhcpPayService
    {
        private const string NotAvailable = "JhcpPayService: pay cloud not available";

        public static TigerPayResult Pay(string sheetNo, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalId, string itemStr, string extra)
        {
            return new TigerPayResult { State = PayResultState.Fail, Desc = NotAvailable };
        }

        public static TigerPayResult QueryOrder(string branchNo, string sheetNo)
        {
            return new TigerPayResult { State = PayResultState.Fail, Desc = NotAvailable };
        }

        public static CouponCancelResponse CouponCancelVerify(CouponCancelRequest request)
        {
            return CouponCancelResponse.CreateFaild(NotAvailable);
        }
    }
}
