/*
 * Plugs the supplier query feature into the FunctionBase framework with a USupplierQueryTab page.
 * It reports the feature as active when the SupplierQueryInstance system option is non-empty, and
 * removes it through SupplierQueryHelper only after the user confirms.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.UI.Action.SupplierQuery
{
    public class SupplierQueryFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (USupplierQueryTab).
        /// </summary>
        public SupplierQueryFunction(string title) : base(new USupplierQueryTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue(@"SupplierQueryInstance", ""));
        }
        public override bool CloseFunction(ref string msg)
        {
            // On No the method returns false and leaves msg unchanged; on Yes the helper's result
            // and message are passed back.
            if (MessageBox.Show("开启中间件时，将卸载掉你正在使用的的供应商查询接口，确定开启中间件?", "中间件提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                return SupplierQueryHelper._SupplierQueryHelper.CloseSupplierQuery(ref msg);
            }
            return false;
        }
    }
}
