using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the client of the WeChat pay cloud's order query (the app's scan query), which
    /// is not part of this source and is not rebuilt: the order always reads as not paid.
    /// </summary>
    public static class WeiXinPayService
    {
        public static W82QueryResult QueryWXOrder(string uuid, string bussinessNo, string remark, string mchNo)
        {
            return new W82QueryResult { State = -1, Desc = "WeiXinPayService: pay cloud not available" };
        }
    }
}
