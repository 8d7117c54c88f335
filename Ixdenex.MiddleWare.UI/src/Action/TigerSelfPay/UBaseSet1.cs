using Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// 掌上收银基础设置: the value that IxdenexSelfPayHelper saves under hospital_setting 'ixdenex_mobile_pay'
    /// (the panel UTigerMobilePayTab opens). The helper reads no
    /// stored value back, so the box starts empty.
    /// </summary>
    public class UBaseSet1 : UBaseSet
    {
        public UBaseSet1()
            : base("掌上收银设置", "UBaseSet1",
                (out string tsp, ref string message) =>
                {
                    tsp = "";
                    return true;
                },
                (string tsp, ref string message) => IxdenexSelfPayHelper._scbHelper.SaveIxdenexMobilePaySetting(tsp, ref message))
        {
        }
    }
}
