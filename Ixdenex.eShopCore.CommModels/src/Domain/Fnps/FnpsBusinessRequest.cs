namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Outer request envelope; business_data carries the serialized inner payload as a string, not
    /// as a nested object.
    /// </summary>
    public class FnpsBusinessRequest
    {
        /// <summary>
        /// 分配定义client_id
        /// </summary>
        public string app_id { get; set; }
        /// <summary>
        /// 精确到ms的时间戳
        /// </summary>
        public long timestamp { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public string merchant_id { get; set; }
        /// <summary>
        /// 商家授权后生成的access_token
        /// </summary>
        public string access_token { get; set; }
        /// <summary>
        /// 平台公共参数JSON
        /// </summary>
        public string business_data { get; set; }
        /// <summary>
        /// 版本号 
        /// </summary>
        public string version { get; set; }
    }
}
