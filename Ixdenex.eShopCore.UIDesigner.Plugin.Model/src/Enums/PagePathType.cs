namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums
{
    /// <summary>
    /// PagePath类型
    /// </summary>
    public enum PagePathType
    {
        /// <summary>
        /// 页面
        /// </summary>
        Page = 0,
        /// <summary>
        /// 商品
        /// </summary>
        Product,
        /// <summary>
        /// 商品分类
        /// </summary>
        ProductClass,
        /// <summary>
        /// 商品类型
        /// </summary>
        ProductType
    }
}
