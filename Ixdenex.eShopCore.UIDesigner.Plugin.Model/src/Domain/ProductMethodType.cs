namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 商品方法类型
    /// </summary>
    public enum ProductMethodType
    {
        /// <summary>
        /// 获取PageTemplate
        /// </summary>
        GetPageTemplate = 0,
        /// <summary>
        /// 保存PageTemplate
        /// </summary>
        SavePageTemplate,
        /// <summary>
        /// 模块数据
        /// </summary>
        LoadModuleData,
        /// <summary>
        /// 跳转页面类型
        /// </summary>
        LoadPagePathType,
        /// <summary>
        /// 跳转页面数据
        /// </summary>
        LoadPagePathData,
        /// <summary>
        /// 获取可用的PageTemplate
        /// </summary>
        GetPageTemplates
    }
}
