/*
 * Links a message type and template id to the class that supplies its fields.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    public struct WechatMessageObject
    {
        public WechatMessageType Type { get; set; }

        public string Name { get; set; }

        public string Tid { get; set; }

        /// <summary>
        /// For example, this could be typeof(PaymentSuccessfulMessage), whose static fields list
        /// the keys.
        /// </summary>
        public System.Type DataSourceType { get; set; }
    }
}
