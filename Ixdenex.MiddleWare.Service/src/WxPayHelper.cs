using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the WeChat pay channel's client (the "weixin" channel of the TigerPay query and
    /// refund operations): the WeChat pay cloud is not reachable from here, so every call answers the
    /// code's own failure result, never a payment or a refund.
    /// </summary>
    internal static class WxPayHelper
    {
        private const string NotAvailable = "微信支付通道不可用";

        public static W82QueryResult Query(string sheetNo, string tradeNo)
        {
            return new W82QueryResult { State = -1, Code = "-1", Desc = NotAvailable };
        }

        public static W82RefundResult Refund(string sheetNo, string tradeNo)
        {
            return new W82RefundResult { State = 0, Desc = NotAvailable };
        }

        public static W82QueryResult RefundQuery(string sheetNo)
        {
            return new W82QueryResult { State = -1, Code = "-1", Desc = NotAvailable };
        }
    }
}
