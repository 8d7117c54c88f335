using System;

namespace ResourceCrypto
{
    /// <summary>
    /// Stand-in. The first commit reads the log folder name and level tags of LogInstance from an
    /// encrypted embedded resource. That resource and its decoder are not part of this repository
    /// and are deliberately not rebuilt: every read throws, so LogInstance cannot start.
    /// </summary>
    internal static class CryptoHelper
    {
        public static object ReadEmbeddedString(int key)
        {
            throw new NotSupportedException(string.Format("Embedded string {0} is hidden and is not decoded here.", key));
        }
    }
}
