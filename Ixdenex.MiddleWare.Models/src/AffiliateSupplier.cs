using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 远程服务商上传的供应商
    /// </summary>
    [DataContract()]
    public class AffiliateSupplier
    {
        /// <summary>
        /// 供应商编号
        /// </summary>
        [DataMember()]
        public string sup_no { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        [DataMember()]
        public string sup_name { get; set; }
    }
}
