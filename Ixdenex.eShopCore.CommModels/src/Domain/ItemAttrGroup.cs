using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 商品属性组请求对象（创建商品属性组）
    /// </summary>
    public class ItemAttrGroupRequest : ItemAttrGroup
    {
        /// <summary>
        /// 商品属性组详清
        /// </summary>
        public List<ItemAttrGroupDetail> ItemAttrGroupDetail { get; set; } = new List<ItemAttrGroupDetail>();
    }

    /// <summary>
    /// 商品属性组响应对象（创建商品属性组）
    /// </summary>
    public class ItemAttrGroupResponse : ItemAttrGroup
    {
        /// <summary>
        /// 创建人
        /// </summary>
        public string? CreatorName { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string? ModifierName { get; set; }
    }
}
