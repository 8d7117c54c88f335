namespace Ixdenex.eShopCore.CommModels.Domain.UUPT
{
    /// <summary>
    /// 应用端跑腿参数配置
    /// </summary>
    public class UUPTOptions
    {
        /// <summary>
        /// 授权应用ID
        /// </summary>
        public string UUPTAppId { get; set; } = string.Empty;

        /// <summary>
        /// UU跑腿出参加密密钥
        /// </summary>
        public string UUPTSecret { get; set; } = string.Empty;

        /// <summary>
        /// UU绑定的用户的openID
        /// </summary>        
        public string UUOpenId { get; set; } = string.Empty;

        /// <summary>
        /// 是否开启UU
        /// </summary>
        public bool Enable { get; set; }
    }

    /// <summary>
    /// 租户UU第三方物流配置
    /// </summary>
    public class TenantUUPTOption : UUPTOptions
    {
        /// <summary>
        /// 租户Id
        /// 租户配置API时 为必填字段
        /// 内部使用请忽略该字段
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
    }
}
