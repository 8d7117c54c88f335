namespace Ixdenex.Abstracts.ValudAddedPlugins
{
    /// <summary>
    /// 增值插件所连接的系统类别。插件从启动参数的系统编号转换而来，通道凭据原样带上该编号；
    /// the source names the members but not their numbers, so they are numbered in order here.
    /// </summary>
    public enum SystemType
    {
        Tiger,
        Jewelry,
        EconomyMarket,
        Brand,
        Lepos,
        R3Web,
        eShopCore,
        eShopCoreWithWxYY,
        ZZAssistant,
        ZZErpAssistant,
        ZZPosAssistant,
        ZZPosErpAssistant,
        ErpPro,
        ZZErpProAssistant,
        ShiWuSheHuiXiao
    }
}
