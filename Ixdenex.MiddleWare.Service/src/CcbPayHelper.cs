using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the China Construction Bank scan-pay client (the "ccb" channel of the TigerPay
    /// query and refund operations): the bank's cloud is not reachable from here, so every call
    /// answers the code's own failure result, never a payment or a refund.
    /// </summary>
    internal static class CcbPayHelper
    {
        private const string NotAvailable = "建行支付通道不可用";

        public static W82QueryResult Query(string sheetNo, string orderNo, string remark, string tradeNo)
        {
            return new W82QueryResult { State = -1, Code = "-1", Desc = NotAvailable };
        }

        public static W82RefundResult Refund(string sheetNo, string orderNo, string refundNo, decimal amount)
        {
            return new W82RefundResult { State = 0, Desc = NotAvailable };
        }

        public static W82QueryResult RefundQuery(string refundNo)
        {
            return new W82QueryResult { State = -1, Code = "-1", Desc = NotAvailable };
        }
    }
}
