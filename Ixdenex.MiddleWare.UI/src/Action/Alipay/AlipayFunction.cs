namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UAlipayTab), closes through its helper.
    /// </summary>
    public class AlipayFunction : ConfirmCloseFunction
    {
        public AlipayFunction(string title) : base(new UAlipayTab(), title, (ref string msg) => AlipayHelper._AlipayHelper.CloseAlipay(ref msg))
        {
        }
    }
}
