using ProtoBuf;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 属性组Info
    /// </summary>
    [ProtoContract]
    public class ItemAttrInfo
    {
        /// <summary>
        /// 属性id
        /// </summary>
        [ProtoMember(1)]
        public string AttrId { get; set; } = string.Empty;

        /// <summary>
        /// 属性名称
        /// </summary>
        [ProtoMember(2)]
        public string AttrName { get; set; } = string.Empty;

        /// <summary>
        /// 属性详情
        /// </summary>
        [ProtoMember(3)]
        public ItemAttrDetailInfo[]? ItemAttrDetail { get; set; }
    }
}
