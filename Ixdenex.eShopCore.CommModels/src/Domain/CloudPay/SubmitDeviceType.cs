namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// 联动支付提交来源类型
    /// </summary>
    public enum SubmitDeviceType:byte
    {
        /// <summary>
        /// 18 pos端
        /// </summary>
        Pos=0,//18 pos端
        /// <summary>
        /// 17 backend端
        /// </summary>
        Backend=1,//17 backend端

        /// <summary>
        /// 04terminal端
        /// </summary>
        Middleware=2,//04terminal端

        /// <summary>
        /// 09 webserver
        /// </summary>
        WebServer=9//09 webserver
    }
}
