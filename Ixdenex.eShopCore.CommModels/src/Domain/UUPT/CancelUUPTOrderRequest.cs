using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.UUPT
{
    /// <summary>
    /// 第三方物流蓝牛三方API接口-UU跑腿取消订单实体
    /// </summary>
    public class CancelUUPTOrderRequest
    {
        /// <summary>
        /// UU跑腿API的配置信息
        /// </summary>

        public TenantUUPTOption tenantUUPTOption { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>        
        public string origin_id { get; set; }

        /// <summary>
        /// 蓝牛运单编号
        /// </summary>
        public string uuOrderNo { get; set; }
    }
}
