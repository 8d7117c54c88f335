namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums
{
    /// <summary>
    /// 商品对接类型
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// ESHOP
        /// </summary>
        ESHOP = 0,
        /// <summary>
        /// ESHOP_CORE
        /// </summary>
        ESHOP_CORE
    }
}
