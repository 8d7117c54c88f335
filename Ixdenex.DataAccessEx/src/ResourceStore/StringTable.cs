namespace Ixdenex.DataAccessEx.ResourceStore
{
    /// <summary>
    /// Stand-in for the missing lookup of the strings this assembly keeps hidden (two SQL
    /// fragments of EntityRelation), under the name its caller uses. Nothing is decoded: it hands
    /// on to the suite's one hidden-string stand-in (Globals' Crypto.Resources.EmbeddedCrypto), which
    /// answers the marker "#n", a text that equals no real value.
    /// </summary>
    internal static class StringTable
    {
        internal static object Get(int id)
        {
            return global::Crypto.Resources.EmbeddedCrypto.ReadEmbeddedString(id);
        }
    }
}
