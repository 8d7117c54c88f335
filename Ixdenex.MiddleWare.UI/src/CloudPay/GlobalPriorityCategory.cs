/*
 * Lists the two online payment modes with fixed integer values 0 and 1.
 */
using Ixdenex.MiddleWare.Business;
using System.Windows.Forms;
using Ixdenex;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// 在线支付模式
    /// </summary>
    public enum GlobalPriorityCategory
    {
        MiteDorOnly=0,
        /// <summary>
        /// 商户自有在线支付
        /// </summary>
        NoneMiteDor=1,
    }
}
