using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 商品属性表请求对象（创建商品属性）
    /// </summary>
    public class ItemAttrRequest : ItemAttr
    {
        /// <summary>
        /// 商品属性明细
        /// </summary>
        public List<ItemAttrDetail> ItemAttrDetail { get; set; } = new List<ItemAttrDetail>();
    }

    /// <summary>
    /// 商品属性表响应对象（创建商品属性）
    /// </summary>
    public class ItemAttrResponse : ItemAttr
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
