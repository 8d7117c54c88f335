using System;
using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Entitys
{
    /// <summary>
    /// 页面模块实体类
    /// </summary>
    public class PageTemplateEntity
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
        /// 模板类型
        /// </summary>
        public TemplateType TemplateType { get; set; }
        /// <summary>
        /// 配置
        /// </summary>
        public string Configured { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierId { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }
    }
}
