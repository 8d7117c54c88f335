namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UUMpayTab), closes through its helper.
    /// </summary>
    public class UMpayFunction : ConfirmCloseFunction
    {
        public UMpayFunction(string title) : base(new UUMpayTab(), title, (ref string msg) => UMpayHelper._UMPayHelper.Close(ref msg))
        {
        }
    }
}
