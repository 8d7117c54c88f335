namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    using System;
    using System.Windows.Forms;
    public partial class UCreateShop : UserControl
    {
    }
}
