namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UBestPayTab), closes through its helper.
    /// </summary>
    public class BestFunction : ConfirmCloseFunction
    {
        public BestFunction(string title) : base(new UBestPayTab(), title, (ref string msg) => BestPayHelper._BestPayHelper.Close(ref msg))
        {
        }
    }
}
