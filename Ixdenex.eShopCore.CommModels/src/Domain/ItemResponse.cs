namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 在线商品响应类应对象（创建在线更新）
    /// </summary>
    public class ItemResponse : Item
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
        /// 目录名称
        /// </summary>
        public string? OnlineClassName { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string? UnitName { get; set; }

    }
}
