using Ixdenex.MiddleWare.Models.OpenToolInfo;
namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    /// 翼支付基础配置: the settings that BestPayHelper reads and saves (BestPaySettingInfo), shown field by field;
    /// 保存 writes them (the panel the tab opens).
    /// </summary>
    public class UBaseSet : USettingGrid<BestPaySettingInfo>
    {
        public UBaseSet()
            : base("UBaseSet",
                (out BestPaySettingInfo setting, ref string message) => BestPayHelper._BestPayHelper.GetDatabaseSettingInfo(out setting, ref message),
                (BestPaySettingInfo setting, ref string message) => BestPayHelper._BestPayHelper.SaveSetting(setting, ref message))
        {
        }
    }
}
