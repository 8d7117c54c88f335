namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (MoblieAppTab), closes through its helper.
    /// </summary>
    public class MoblieAppFunction : ConfirmCloseFunction
    {
        public MoblieAppFunction(string title) : base(new MoblieAppTab(), title, (ref string msg) => MoblieAppHelper._MoblieAppHelper.Close(ref msg))
        {
        }
    }
}
