using System;
using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Entitys
{
    /// <summary>
    /// 模块模板实体类
    /// </summary>
    public class TemplateModuleEntity
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// 模块模板编号
        /// </summary>
        public string TemplateId { get; set; } = string.Empty;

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
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
