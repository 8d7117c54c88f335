using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 远程服务商上传的类别
    /// </summary>
    [DataContract()]
    public class AffiliateClass
    {
        /// <summary>
        /// 类别编号
        /// </summary>
        [DataMember()]
        public string class_no { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        [DataMember()]
        public string class_name { get; set; }
    }
}
