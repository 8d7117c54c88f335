/*
 * Attribute holding a Chinese caption. The message classes place it on their static field-name
 * constants to label each template field.
 */
using System;

namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 消息模版属性
    /// </summary>
    public class WechatMessageAttribute : Attribute
    {
        /// <summary>
        /// 消息体属性标题
        /// </summary>
        public string Caption { get; set; } = string.Empty;

        /// <summary>
        /// Stores the caption passed in; an empty string stays empty.
        /// </summary>
        public WechatMessageAttribute(string caption)
        {
            Caption = caption;
        }
    }
}
