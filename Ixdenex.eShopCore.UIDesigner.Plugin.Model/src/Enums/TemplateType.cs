using System.ComponentModel;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums
{
    /// <summary>
    /// 模板类型
    /// </summary>
    public enum TemplateType
    {
        /// <summary>
        /// 首页
        /// </summary>
        [Description("首页")]
        Home = 0
    }
}
