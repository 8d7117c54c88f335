using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Business.DALMysql;
using Ixdenex.MiddleWare.Common;
using Ixdenex.MiddleWare.Core.Log;
using Ixdenex.MiddleWare.Global;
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
        /// Parameterless void callback, so a loading method can be wrapped in it and passed to
        /// Invoke.
        /// </summary>
        private delegate void OnLoadDataHandler();
        #endregion
    }
}
