using System.Runtime.Serialization;



namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 类别、供应商接入验证
    /// </summary>
    [DataContract()]
    public class AuthInfo
    {
        /// <summary>
        /// 远程服务商编号
        /// </summary>
        [DataMember()]
        public string AffiliateNo { get; set; }

        /// <summary>
        /// 远程服务商密码
        /// </summary>
        [DataMember()]
        public string Password { get; set; }
    }


    /// <summary>
    /// 类别请求数据
    /// </summary>
    [DataContract()]
    public class ClassRequest
    {

        /// <summary>
        /// 验证消息
        /// </summary>
        [DataMember()]
        public AuthInfo Auth { get; set; }


        /// <summary>
        /// 类别列表
        /// </summary>
        [DataMember()]
        public AffiliateClass[] ItemClasses { get; set; }

    }

    /// <summary>
    /// 供应商请求
    /// </summary>
    [DataContract()]
    public class SupplierRequest
    {

        /// <summary>
        /// 验证消息
        /// </summary>
        [DataMember()]
        public AuthInfo Auth { get; set; }


        /// <summary>
        /// 供应商列表
        /// </summary>
        [DataMember()]
        public AffiliateSupplier[] Suppliers { get; set; }

    }
}
