using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 小程序消息
    /// </summary>
    public class WechatMessage
    {
        /// <summary>
        /// 接收人Id
        /// </summary>
        public string OpenId { get; set; } = string.Empty;

        /// <summary>
        /// 消息类型
        /// </summary>
        public WechatMessageType MessageType { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public List<KeyValuePair<string, string>?> MessageBody { get; set; }

        /// <summary>
        /// 跳转页面
        /// </summary> 
        public string Page { get; set; }
    }
}
