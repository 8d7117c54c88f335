/*
 * Builds click handlers that each send a fixed pair of action codes and a branch number to the
 * middleware WCF service on the configured port, then report the outcome in a message box. Success
 * is judged by the reply JSON containing the literal substring "flag":true.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.UI.ServiceReference1;
using RalriTix.Client.Model;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class UItems : UserControl
    {
        /// <summary>
        /// The lambda captures branch_no, so each handler stays bound to the branch it was built
        /// for.
        /// </summary>
        private EventHandler CreateGetListHandler(string branch_no)
        {
            return (sender, args) =>
            {
                string result = WCFClient.GetClient(GlobalHelper._Global._MiddleWareArgs.Port.ToString()).TigerActionBackJson("6233", "6233448",
                branch_no, "", "", "", "", "", null, null);

                if (result.Contains("\"flag\":true"))
                {
                    // Invoke runs ClearTabPages on the UI thread; tabs are cleared only on
                    // success, but the raw reply is shown either way.
                    this.Invoke(new MethodInvoker(ClearTabPages));
                }
                MessageBox.Show(result);
            };
        }

        private EventHandler CreateSubmitHandler(string branch_no)
        {
            return (sender, args) =>
            {
                // The reply is discarded, so the message confirms only that the call returned, not
                // that it succeeded.
                WCFClient.GetClient(GlobalHelper._Global._MiddleWareArgs.Port.ToString()).TigerActionBackJson("6233", "6233400", branch_no, "", "", "", "", "", null, null);
                MessageBox.Show("请求已发送");
            };
        }

        private EventHandler CreateGetTocopHandler(string branch_no)
        {
            return (sender, args) =>
            {
                string result = WCFClient.GetClient(GlobalHelper._Global._MiddleWareArgs.Port.ToString()).TigerActionBackJson("6233", "6233332", branch_no, "", "", "", "", "", null, null);
                if (result.Contains("\"flag\":true"))
                {
                    MessageBox.Show("操作成功");
                }
                else
                {
                    // On failure, the local time and the raw reply are added to the message.
                    MessageBox.Show("操作失败 时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 返回:" + result);
                }
            };
        }
    }
}
