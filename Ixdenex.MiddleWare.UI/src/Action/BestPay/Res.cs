namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    /// The Best Pay screens' message resources: their resource file is not part of this source.
    /// Nothing is put in their place: each reads as an opaque marker naming it.
    /// </summary>
    internal static class Res
    {
        internal static class Message
        {
            internal static string Message_1 => "#Message_1";
        }
    }
}
