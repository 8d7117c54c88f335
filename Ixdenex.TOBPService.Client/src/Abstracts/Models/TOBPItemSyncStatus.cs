using System.ComponentModel;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    /// <summary>
    /// Item sync stages, in the order the numbers give; the Description text is shown to users.
    /// </summary>
    public enum TOBPItemSyncStatus
    {
        [Description("商品同步")]
        ItemSync = 0,
        [Description("修复平台不完整的数据")]
        CreateSpuSkuId = 1,
        [Description("自动商品映射")]
        AutoMapping = 2,
        [Description("人工处理商品映射")]
        UserMapping = 3,
        // The stage a sync ends in when the platform store is also bound to another branch, and
        // the match way that matches items without a SKU number (the window's JingDongConfig).
        [Description("已终止")]
        Terminated = 4,
        [Description("无SKU编码匹配")]
        NoSkuNo = 5
    }
}
