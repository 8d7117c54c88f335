using System;

namespace Ixdenex.Abstracts.ValudAddedPlugins.Middleware.Json
{
    /// <summary>
    /// Stand-in. The first commit reads RawBodyWriter's element name (key 930) from a hidden string
    /// table that is not in the repository. It is deliberately not rebuilt and nothing is decoded:
    /// every read throws, so writing a RawBodyWriter body stops there.
    /// </summary>
    internal static class ResourceHost
    {
        internal static class StringTable
        {
            internal static object GetString(int key)
            {
                throw new NotSupportedException(string.Format("String {0} is hidden and is not decoded here.", key));
            }
        }
    }
}
