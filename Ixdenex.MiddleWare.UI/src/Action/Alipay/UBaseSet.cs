using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// 支付宝基础配置: the Alipay link's record (AlipayHelper._AlipayInfo: app id, partner id,
    /// keys and tokens) shown field by field; 保存 keeps it for the shop screens and writes it
    /// (AlipayHelper.SaveAlipaySetting). The panel UAlipayTab opens.
    /// </summary>
    public class UBaseSet : USettingGrid<Alipay>
    {
        /// <summary>Where the tab leads on after a save (store lookup).</summary>
        public EventHandler NextAction;

        public UBaseSet()
            : base("UBaseSet",
                (out Alipay setting, ref string message) =>
                {
                    setting = AlipayHelper.Instance()._AlipayInfo ?? new Alipay();
                    return true;
                },
                (Alipay setting, ref string message) =>
                {
                    AlipayHelper helper = AlipayHelper.Instance();
                    helper._AlipayInfo = setting;
                    return helper.SaveAlipaySetting(ref message);
                })
        {
        }

        protected override void Saved(string message)
        {
            MessageBox.Show(string.IsNullOrEmpty(message) ? "保存成功" : message);
            NextAction?.Invoke(null, null);
        }
    }
}
