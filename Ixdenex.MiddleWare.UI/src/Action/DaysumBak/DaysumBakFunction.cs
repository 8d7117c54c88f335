namespace Ixdenex.MiddleWare.UI.Action.DaysumBak
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UDaysumBakTab).
    /// </summary>
    public class DaysumBakFunction : FunctionBase
    {
        public DaysumBakFunction(string title) : base(new UDaysumBakTab(), "", title)
        {
        }
    }
}
