using ProtoBuf;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 属性详情Info
    /// </summary>
    [ProtoContract]
    public class ItemAttrDetailInfo
    {
        /// <summary>
        /// id
        /// </summary>
        [ProtoMember(1)]
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 属性详情id
        /// </summary>
        [ProtoMember(4)]
        public string DetailId { get; set; } = string.Empty;

        /// <summary>
        /// 属性id
        /// </summary>
        [ProtoMember(2)]
        public string AttrId { get; set; } = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        [ProtoMember(3)]
        public string Caption { get; set; } = string.Empty;
    }
}
