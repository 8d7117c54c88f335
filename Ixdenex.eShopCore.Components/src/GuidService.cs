using System;

namespace Ixdenex.eShopCore.Components
{
    /// <summary>
    /// New keys for the Id columns (varchar(32)).
    /// </summary>
    public static class GuidService
    {
        /// <summary>
        /// A new guid as 32 hex digits without hyphens, upper case unless upper is false.
        /// </summary>
        public static string GetGuid32(bool upper = true)
        {
            var text = Guid.NewGuid().ToString("N");
            return upper ? text.ToUpperInvariant() : text;
        }
    }
}
