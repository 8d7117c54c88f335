namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 商品单位响应对象（创建商品单位）
    /// </summary>
    public class ItemUnitResponse :ItemUnit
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
