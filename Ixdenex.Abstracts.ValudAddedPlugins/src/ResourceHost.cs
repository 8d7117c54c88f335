namespace Ixdenex.Abstracts.ValudAddedPlugins.Middleware.Json
{
    /// <summary>
    /// Stand-in for the hidden string table that RawBodyWriter reads its element name from
    /// (key 930); the table is not in the repository and is not rebuilt. Nothing is decoded: each
    /// key answers the marker "#n", a text that equals no real value, as the suite's one
    /// hidden-string stand-in (Globals' Crypto.Resources.EmbeddedCrypto) does; this project references no
    /// other project, so it keeps this copy.
    /// </summary>
    internal static class ResourceHost
    {
        internal static class StringTable
        {
            internal static object GetString(int key)
            {
                return "#" + key;
            }
        }
    }
}
