namespace Ixdenex.MiddleWare.UI.Action.OMC
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (OMCTab).
    /// </summary>
    public class OMCFunction : FunctionBase
    {
        public OMCFunction(string title) : base(new OMCTab(), "", title)
        {
        }
    }
}
