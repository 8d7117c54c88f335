using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the clients of the pay and coupon clouds that NewPay, QueryOrder and
    /// CouponCancelVerify hand the MSYH, LSPAY and JHCP types to, which are not part of this source and
    /// which are not rebuilt: every call answers the callers' own failure result (not paid, nothing
    /// verified), naming the channel.
    /// </summary>
    public abstract class UnavailablePayCloud<TChannel> where TChannel : UnavailablePayCloud<TChannel>
    {
        private static readonly string NotAvailable = typeof(TChannel).Name + ": pay cloud not available";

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

    /// <summary>The Minsheng bank pay and coupon cloud (MSYH).</summary>
    public sealed class MsyhPayService : UnavailablePayCloud<MsyhPayService> { }

    /// <summary>The LeShua pay and coupon cloud (LSPAY).</summary>
    public sealed class LeShuaPayService : UnavailablePayCloud<LeShuaPayService> { }

    /// <summary>The JHCP pay and coupon cloud.</summary>
    public sealed class JhcpPayService : UnavailablePayCloud<JhcpPayService> { }
}
