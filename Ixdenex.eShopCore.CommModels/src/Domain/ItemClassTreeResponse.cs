using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 目录树对象
    /// </summary>
    public class ItemClassTreeResponse : ItemClass
    {
        /// <summary>
        /// 创建人
        /// </summary>
        public string? CreatorName { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string? ModifierName { get; set; }

        /// <summary>
        /// 父目录名称
        /// </summary>
        public string ParentClassName { get; set; } = string.Empty;

        /// <summary>
        /// 子目录列表
        /// </summary>
        public List<ItemClassTreeResponse> Children { get; set; } = new List<ItemClassTreeResponse>();
    }
}
