using System;
using System.Windows.Forms;
using Tiger.EasySync.Manage.UI.Action.EasySet;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.TB;
using Tiger.Utility;
using Ixdenex.Global;
using Ixdenex.Global.FormManager;
using Ixdenex.Global.ModuleManager;

namespace Ixdenex.MiddleWare.UI.Action.SupplierQuery
{
    public class SupplierQueryFunction : FunctionBase
    {
        public override bool CheckFunctionState()
        {
            // The function counts as active whenever the SupplierQueryInstance option holds any
            // non-empty value.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue(@"SupplierQueryInstance", ""));
        }
        public override bool CloseFunction(ref string msg)
        {
            // Removal happens only when the user answers Yes; No returns false and leaves msg
            // unchanged.
            if (MessageBox.Show("开启中间件时，将卸载掉你正在使用的的供应商查询接口，确定开启中间件?", "中间件提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                return SupplierQueryHelper._SupplierQueryHelper.CloseSupplierQuery(ref msg);
            }
            return false;
        }
    }
}
