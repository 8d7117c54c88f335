namespace Ixdenex.MiddleWare.UI.Action.AlipayScanCodeBuy
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UScanCodeBuyTab).
    /// </summary>
    public class ScanCodeBuyFunction : FunctionBase
    {
        public ScanCodeBuyFunction(string title) : base(new UScanCodeBuyTab(), "", title)
        {
        }
    }
}
