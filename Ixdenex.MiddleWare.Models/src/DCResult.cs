using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 类别、供应商接口返回结果
    /// </summary>
    [DataContract()]
    public class DCResult
    {
        /// <summary>
        /// 成功返回
        /// </summary>
        [DataMember()]
        public int RtnNO { get; set; }

        /// <summary>
        /// 成功返回
        /// </summary>
        [DataMember()]
        public string RtnCode { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        [DataMember()]
        public string Msg { get; set; }
    }
}
