using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    /// <summary>
    /// 抖音优惠券方案
    /// </summary>
    public partial class CouponItemPlansManager : System.Windows.Forms.UserControl
    {
        #region 私有成员

        /// <summary>
        /// 编辑状态
        /// </summary>
        private enum EditorMode
        {
            /// <summary>
            /// 就绪状态
            /// </summary>
            View,

            /// <summary>
            /// 新增状态
            /// </summary>
            Insert,

            /// <summary>
            /// 更新状态
            /// </summary>
            Edit
        }

        #endregion
    }
}
