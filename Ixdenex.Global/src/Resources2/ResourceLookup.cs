namespace Ixdenex.Global.Resources2
{
    /// <summary>
    /// Stand-in for the missing lookup of the strings this assembly keeps hidden (BarCodeHelper's
    /// messages, three SQL fragments of JsonTools.GetInsertSql). Nothing is decoded: each number
    /// answers the marker "#n", a text that equals no real value, as the suite's one hidden-string
    /// stand-in (Globals' Crypto.Resources.EmbeddedCrypto) does; this project references no other
    /// project, so it keeps this copy.
    /// </summary>
    internal static class ResourceLookup
    {
        internal static object Get(int id)
        {
            return "#" + id;
        }
    }
}
