using Ixdenex.MiddleWare.Models.OpenToolInfo;
namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    /// 翼支付(二)基础配置: the settings that Best2PayHelper reads and saves (Best2PaySettingInfo), shown field by field;
    /// 保存 writes them (the panel the tab opens).
    /// </summary>
    public class UBase2Set : USettingGrid<Best2PaySettingInfo>
    {
        public UBase2Set()
            : base("UBase2Set",
                (out Best2PaySettingInfo setting, ref string message) => Best2PayHelper._Best2PayHelper.GetDatabaseSettingInfo(out setting, ref message),
                (Best2PaySettingInfo setting, ref string message) => Best2PayHelper._Best2PayHelper.SaveSetting(setting, ref message))
        {
        }
    }
}
