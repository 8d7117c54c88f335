using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixdenex.Alipay.Trade
{
    /// <summary>
    /// 微信刷脸支付初始化接口的返回结构
    /// </summary>
    [DataContract]
    public struct W82WxFacePayInitResult
    {
        /// <summary>
        /// 服务状态
        /// </summary>
        [DataMember]
        public Boolean State;
        /// <summary>
        /// 客户端需要展示的信息
        /// </summary>
        [DataMember]
        public string Message;
        /// <summary>
        /// 微信子商户公众账号ID 
        /// </summary>
        [DataMember]
        public string sub_app_id;
        /// <summary>
        /// 微信子商户号
        /// </summary>
        [DataMember]
        public string sub_mch_id;
    }
}
