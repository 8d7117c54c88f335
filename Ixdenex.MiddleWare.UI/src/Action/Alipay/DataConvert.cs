using System;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>Value conversions of the Alipay screens.</summary>
    internal static class DataConvert
    {
        /// <summary>The value's text; null reads as an empty string.</summary>
        public static string ToString(object value)
        {
            return Convert.ToString(value) ?? string.Empty;
        }
    }
}
