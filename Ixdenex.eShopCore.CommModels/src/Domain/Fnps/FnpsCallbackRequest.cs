namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Callback envelope; timestamp is a string here but a long in FnpsBusinessRequest, and
    /// signature has to be checked against app_id, business_data and timestamp.
    /// </summary>
    public class FnpsCallbackRequest
    {
        /// <summary>
        /// 分配定义client_id
        /// </summary>
        public string app_id { get; set; }
        /// <summary>
        /// 精确到ms的时间戳
        /// </summary>
        public string timestamp { get; set; }
        /// <summary>
        /// APP_ID，BUSINESS_DATA，TIMESTAMP 进行MD5，用于鉴权
        /// </summary>
        public string signature { get; set; }
        /// <summary>
        /// 透传参数
        /// </summary>
        public string business_data { get; set; }
    }
}
