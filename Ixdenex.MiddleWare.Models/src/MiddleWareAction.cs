namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The action names a client passes as the type of MiddleWareBase.TigerActionBackStr; each
    /// value is the action's own name.
    /// </summary>
    public static class MiddleWareAction
    {
        /// <summary>
        /// Continue a payment (par1 to par3); every other name goes to TigerMiddleWareAction.
        /// </summary>
        public const string PAY_CONTINUE = "PAY_CONTINUE";
    }
}
