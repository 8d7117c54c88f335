using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the client of the Alipay refund query cloud (REST refund query, ALIPAY), which
    /// is not part of this source and is not rebuilt: no refund is ever reported as done.
    /// </summary>
    public static class Wechat1
    {
        public static W82QueryResult aliQueryRefundOrder(string posNo, string billNo, string refundNo, string appTag, string appendNumber)
        {
            return new W82QueryResult { State = -1, Desc = "Wechat1: refund cloud not available" };
        }
    }
}
