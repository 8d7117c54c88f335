/*
 * Thread bodies for the shop control: one runs the shop ID lookup, the other pauses 100 ms, then
 * marshals a data reload onto the UI thread.
 */
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using System;
using System.Threading;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UCreateShop : System.Windows.Forms.UserControl
    {
        private void RunGetShopID()
        {
            GetShopID();
        }

        void ReloadDataAfterPause()
        {
            Thread.Sleep(100);

            // Skips the reload when the control has not been created, since Invoke needs a window
            // handle.
            if (this.Created)
            {
                this.Invoke(new OnLoadDataHandler(OnLoadData));
            }
        }
    }
}
