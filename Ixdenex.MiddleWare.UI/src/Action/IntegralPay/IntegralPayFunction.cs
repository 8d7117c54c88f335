/*
 * Hosts the integral pay tab as a function, reports it available only when the ConnectUrl system
 * option is set, and closes it through IntegralPayHelper after the user confirms.
 */
using System;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Ixdenex.MiddleWare.Business;
using Ixdenex.TOBPService;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RalriTix.Client.Model;
using Newtonsoft.Json.Linq;

namespace Ixdenex.MiddleWare.UI.Action.IntegralPay
{
    public class IntegralPayFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UIntegralPayTab).
        /// </summary>
        public IntegralPayFunction(string title) : base(new UIntegralPayTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return !String.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("ConnectUrl", ""));
        }

        public override bool CloseFunction(ref string msg)
        {
            // The && short-circuits, so CloseIntegralPay runs only after a Yes; a No returns false
            // and leaves msg unchanged.
            return MessageBox.Show("确定退出当前功能吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes && IntegralPayHelper._IntegralPayHelper.CloseIntegralPay(ref msg);
        }
    }
}
