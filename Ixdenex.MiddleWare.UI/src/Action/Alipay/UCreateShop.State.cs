using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UCreateShop : UserControl
    {
        /// <summary>
        /// Loads the request numbers of the shops already submitted (AlipayHelper.GetAlipayFlowID)
        /// into branchAlipayFlow; runs on its own thread when the screen loads, so a failure is
        /// only logged.
        /// </summary>
        private void LoadShopState()
        {
            string message = "";
            if (!AlipayHelper.Instance().GetAlipayFlowID(ref branchAlipayFlow, ref message))
            {
                Tiger.Utility.LogHelper.WriteErrorLog("TigerMiddleWare", message);
            }
        }
    }
}
