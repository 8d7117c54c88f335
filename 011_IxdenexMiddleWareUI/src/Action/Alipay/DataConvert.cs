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

    /// <summary>Enum lookups of the Alipay screens.</summary>
    internal static class EnumUtils
    {
        /// <summary>The member of the enum type with the given name (or number).</summary>
        public static object GetValue(Type enumType, string name)
        {
            return Enum.Parse(enumType, name);
        }
    }

    /// <summary>The Alipay screens' log: each entry goes to the program's log file.</summary>
    internal static class Log
    {
        public static void Write(string title, string message)
        {
            Tiger.Utility.LogHelper.WriteLog(title, message);
        }
    }
}
