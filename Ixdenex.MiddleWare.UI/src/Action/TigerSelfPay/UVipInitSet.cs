using Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// 会员初始化设置 of the self-checkout and mobile-pay tabs (UTigerSelfPayTab,
    /// UTigerMobilePayTab): the membership-card keys that IxdenexSelfPayHelper reads and saves.
    /// The same panel as WechatScanCodeBuy.UVipInitSet, on the
    /// self-pay helper's own member tables.
    /// </summary>
    public class UVipInitSet : WechatScanCodeBuy.UVipInitSet
    {
        internal override IVipInitSource VipSource
        {
            get { return IxdenexSelfPayHelper._scbHelper; }
        }
    }
}
