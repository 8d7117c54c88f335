using System.Collections.Generic;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// Where the member-card settings panel (WechatScanCodeBuy.UVipInitSet) reads its lists and
    /// reads and saves its keys: the scan-code-buy helper's tables, or the self-pay helper's for the
    /// self-pay tabs (TigerSelfPay.UVipInitSet).
    /// </summary>
    internal interface IVipInitSource
    {
        List<ListSource> GetVipType();
        List<ListSource> GetVipRegion();
        List<ListSource> GetVipUser();
        Dictionary<string, string> GetVipInitSetting(List<string> keys);
        bool SetVipInitSetting(Dictionary<string, string> vals, ref string msg);
    }
}
