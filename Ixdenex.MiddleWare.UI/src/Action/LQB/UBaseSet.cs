using Ixdenex.MiddleWare.Models.OpenToolInfo;
namespace Ixdenex.MiddleWare.UI.Action.LQB
{
    /// <summary>
    /// 零钱宝基础配置: the settings that LQBHelper reads and saves (LQBSettingInfo), shown field by field;
    /// 保存 writes them (the panel the tab opens).
    /// </summary>
    public class UBaseSet : USettingGrid<LQBSettingInfo>
    {
        public UBaseSet()
            : base("UBaseSet",
                (out LQBSettingInfo setting, ref string message) => LQBHelper._LqbHelper.GetDatabaseLQBInfo(out setting, ref message),
                (LQBSettingInfo setting, ref string message) => LQBHelper._LqbHelper.SaveLQBSetting(setting, ref message))
        {
        }
    }
}
