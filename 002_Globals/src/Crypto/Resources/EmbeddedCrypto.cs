using System;

namespace Crypto.Resources
{
    /// <summary>
    /// Stand-in. The first commit reads some of its strings from an encrypted embedded resource
    /// (ZipHelper's entry-name separator, key 230). That resource and its decoder are not part of
    /// this repository and are deliberately not rebuilt: every read throws, so the job that needs
    /// the hidden string (ZipHelper.ZipDirectory on a folder holding files) stops there.
    /// </summary>
    internal static class EmbeddedCrypto
    {
        public static object ReadEmbeddedString(int key)
        {
            throw new NotSupportedException(string.Format("Embedded string {0} is hidden and is not decoded here.", key));
        }
    }
}
