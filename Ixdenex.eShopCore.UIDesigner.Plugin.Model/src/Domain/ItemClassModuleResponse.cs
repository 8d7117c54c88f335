using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 组合分类响应参数
    /// </summary>
    public class ItemClassModuleResponse : ModuleResponse
    {

    }
}
