namespace ResourceCrypto
{
    /// <summary>
    /// Stand-in for the lookup of the strings LogInstance keeps hidden (the log folder name, the
    /// error-file suffix and the level tags). The hidden strings and their decoder are not part of
    /// this repository and are not rebuilt: nothing is decoded, and each number answers the marker
    /// "#n", a text that equals no real value, as the suite's one hidden-string stand-in
    /// (Globals' Crypto.Resources.EmbeddedCrypto) does; this plug-in does not reference Globals, so it
    /// keeps this copy. The log therefore goes to a folder named "#1444" beside the plug-in.
    /// </summary>
    internal static class CryptoHelper
    {
        public static object ReadEmbeddedString(int key)
        {
            return "#" + key;
        }
    }
}
