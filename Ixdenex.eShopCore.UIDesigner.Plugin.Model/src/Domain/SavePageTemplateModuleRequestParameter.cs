using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 保存模板模块数据请求参数
    /// </summary>
    public class SavePageTemplateModuleRequestParameter
    {
        /// <summary>
        /// 模块编号
        /// </summary>
        public string ModuleId { get; set; } = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        public string Headline { get; set; } = string.Empty;
        /// <summary>
        /// 模块类型
        /// </summary>

        public ModuleType ModuleType { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        public string Subhead { get; set; }
        /// <summary>
        /// 模块图片地址
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// 模块页面地址
        /// </summary>
        public string PagePath { get; set; }
        /// <summary>
        /// 标记
        /// </summary>
        public string Tag { get; set; }
    }
}
