/*
 * Defines the pay-function entry, which opens on a UTigerPayTab and reports its state from a
 * system option. Opening fails with a message when no product serial number is found. Closing asks
 * for confirmation first.
 */
using System;
using Ixdenex.MiddleWare.Business;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client;
using Ixdenex.MiddleWare.UI;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.TigerPay
{
    public class TigerPayFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UTigerPayTab).
        /// </summary>
        public TigerPayFunction(string title) : base(new UTigerPayTab(), "", title)
        {
        }

        /// <summary>
        /// 马上付状态
        /// </summary>
        public override bool CheckFunctionState()
        {
            // The function counts as active when the option has any non-empty value.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("MarsShangfuStyleIsUrl", ""));
        }
        public override bool CloseFunction(ref string msg)
        {
            // && short-circuits, so CloseTigerPay runs only after the user answers Yes.
            return MessageBox.Show("搜你马上付软件是否关闭？", "关闭马上付", MessageBoxButtons.YesNo) == DialogResult.Yes &&
                TigerPayHelper._TigerPayHelper.CloseTigerPay(ref msg);
        }
        /// <summary>
        /// 打开马上付
        /// </summary>
        public override bool OpenFunction(ref string msg)
        {
            try
            {
                // An empty or null serial number for the current product type stops the open.
                if (string.IsNullOrEmpty(ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType)))
                {
                    msg = "安装目录存在MarsShangfu,不是免密方式，不需要启动马上付软件";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the serial number ends in false, with the exception
                // text as the message.
                msg = ex.ToString();
                return false;
            }
            return base.OpenFunction(ref msg);
        }
    }
}
