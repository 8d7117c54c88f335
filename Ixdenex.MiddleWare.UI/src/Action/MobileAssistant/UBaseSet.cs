/*
 * Passes the generic base panel a field label, a control name and two delegates, one loading the
 * stored mobile assistant record and one saving it, both through MobileAssistantHelper's shared
 * instance. ShowSetting copies a record's address and web-service flag into the address box and
 * check box, and Make builds a fresh record from an address and a flag.
 */
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.MobileAssistant
{
    /// <summary>
    /// 手机助手基础设置: the address and web-service switch that MobileAssistantHelper reads and
    /// saves (the panel UMobileAssistantTab opens).
    /// </summary>
    public class UBaseSet : USettingAddress<TigerMobileAssistantInfo>
    {
        public UBaseSet()
            : base("手机助手地址", "tb_MobileAssistantUrl",
                (out TigerMobileAssistantInfo info, ref string message) => MobileAssistantHelper._MobileAssistantHelper.GetDatabaseMobileAssistantInfo(out info, ref message),
                (TigerMobileAssistantInfo info, ref string message) => MobileAssistantHelper._MobileAssistantHelper.SaveAnalysisSetting(info, ref message))
        {
        }

        protected override void ShowSetting(TigerMobileAssistantInfo info)
        {
            tb_Url.Text = info.MobileAssistantUrl;
            cb_webservice.Checked = info.webservice;
        }

        protected override TigerMobileAssistantInfo Make(string url, bool webservice)
        {
            return new TigerMobileAssistantInfo() { MobileAssistantUrl = url, webservice = webservice };
        }
    }
}
