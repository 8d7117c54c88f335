/*
 * Adds a private delegate type, taking no arguments and returning nothing, to the partial
 * UCreateShop control.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Models;
using System;
using System.Web;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UCreateShop : UserControl
    {
        #region Delegate
        /// <summary>
        /// Any parameterless void method can be wrapped in this delegate type.
        /// </summary>
        private delegate void OnLoadDataHandler();
        #endregion
    }
}
