using System;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 返回包装类
    /// </summary>
    [DataContract]
    public struct WxdhxRet
    {
        /// <summary>
        /// 状态码
        /// </summary>
        [DataMember]
        public Int32 code { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public String msg { get; set; }

        /// <summary>
        /// 数据对象
        /// </summary>
        [DataMember]
        public VerificationOrderResult data { get; set; }
    }
}
