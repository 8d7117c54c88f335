using System.Collections.Generic;
using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 保存页面模板的请求参数
    /// </summary>
    public class SavePageTemplateRequestParameter
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        public string Caption { get; set; } = string.Empty;
        /// <summary>
        /// 模板编号
        /// </summary>
        public string TemplateId { get; set; }
        /// <summary>
        /// 模板类型
        /// </summary>
        public TemplateType TemplateType { get; set; }
        /// <summary>
        /// 配置
        /// </summary>
        public string Configured { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string OperId { get; set; }

        /// <summary>
        /// 模板模块数据
        /// </summary>
        public List<SavePageTemplateModuleRequestParameter> Module { get; set; }

    }
}
