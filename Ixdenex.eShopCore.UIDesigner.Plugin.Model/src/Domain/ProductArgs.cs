using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 商品参数实体
    /// </summary>
    public class ProductArgs
    {
        /// <summary>
        /// 类型
        /// </summary>

        public ProductType ProductType { get; set; }
        /// <summary>
        /// API接口地址
        /// </summary>
        public string ApiUrl { get; set; } = string.Empty;

        /// <summary>
        /// 设计器Host
        /// </summary>
        public string DesignerHost { get; set; } = string.Empty;

        /// <summary>
        /// 请求获取页面模版方法
        /// </summary>
        public string GetPageTemplate { get; set; } = nameof(ProductMethodType.GetPageTemplate);

        /// <summary>
        /// 请求获取页面模版方法
        /// </summary>
        public string GetPageTemplates { get; set; } = nameof(ProductMethodType.GetPageTemplates);

        /// <summary>
        /// 请求保存页面模版方法
        /// </summary>
        public string SavePageTemplate { get; set; } = nameof(ProductMethodType.SavePageTemplate);

        /// <summary>
        /// 请求获取模块数据列表方法
        /// </summary>
        public string LoadModuleData { get; set; } = nameof(ProductMethodType.LoadModuleData);

        /// <summary>
        /// 请求获取PagePath类型方法
        /// </summary>
        public string LoadPagePathType { get; set; } = nameof(ProductMethodType.LoadPagePathType);

        /// <summary>
        /// 请求获取PagePath数据列表方法
        /// </summary>
        public string LoadPagePathData { get; set; } = nameof(ProductMethodType.LoadPagePathData);
    }
}
