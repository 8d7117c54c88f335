namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// The returned order_id is what later cancel requests must send.
    /// </summary>
    public class FnpsCreateOrderResp
    {
        /// <summary>
        /// 配送 id 下单响应参数返回，后续取消时使用此参数	
        /// </summary>
        public long order_id { get; set; }
    }
}
