namespace Ixdenex.MiddleWare.UI.Action.YunPay
{
    /// <summary>
    /// Lookup of the messages this screen keeps hidden by number (GetString). The texts are not part
    /// of this source and are not decoded here: each number answers the assembly's hidden-string
    /// marker (Obfuscator stand-in).
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int id)
        {
            return Ixdenex.MiddleWare.Service.HiddenText.Get(id);
        }
    }
}
