using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UQueryShop : UserControl
    {
        /// <summary>
        /// The shop list's selection handler that the layout attaches; choosing a shop is acted on
        /// by the list's own buttons, so a selection alone changes nothing.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
