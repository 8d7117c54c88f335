/*
 * Mini-program settings for app id, secret and merchant id. Each defaults to an empty string.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// 微信小程序配置
    /// </summary>
    public class WeChatOptions
    {
        public string MiniAppId { get; set; } = string.Empty;
        public string MiniSecret { get; set; } = string.Empty;
        public string MiniMchid{ get; set; } = string.Empty;
    }
}
