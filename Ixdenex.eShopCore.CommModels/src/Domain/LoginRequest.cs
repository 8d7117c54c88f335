/*
 * Login request body. UserName carries EncryptProperty and DecodePassword carries
 * DESEncryptProperty, both from System.Salver.CoreCommon. Only the four ProtoMember properties go
 * through protobuf serialization; ValidTenantKey and TenantId have no field number, so a
 * deserialized instance keeps their empty-string defaults.
 */
using ProtoBuf;
using System.Salver.CoreCommon;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 登录请求对象
    /// </summary>
    [ProtoContract]
    public class LoginRequest
    {
        /// <summary>
        /// 用户名
        /// </summary>
        [ProtoMember(1), EncryptProperty]
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// 密码（前端请求）
        /// </summary>
        [ProtoMember(2), DESEncryptProperty()]
        public string? DecodePassword {get;set;}

        /// <summary>
        /// 密码
        /// </summary>
        [ProtoMember(4)]
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Declared after Password but uses field 3 while Password uses 4; protobuf matches fields
        /// by number, not by order, so renumbering breaks payloads already in use.
        /// </summary>
        [ProtoMember(3)]
        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 企业唯一密码
        /// </summary>
        public string ValidTenantKey  {get;set;} = string.Empty;

        /// <summary>
        /// 企业唯一编码
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
    }
}
