using System;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The maker's value conversions as the REST requests call them (dt.isnull, dt.ToString,
    /// dt.ToDecimal, dt.ToInt32): null,
    /// DBNull and blank text count as empty, and an empty value converts to "" or 0.
    /// </summary>
    public static class dt
    {
        public static bool isnull(object value)
        {
            return value == null || value is DBNull || string.IsNullOrWhiteSpace(value.ToString());
        }

        public static string ToString(object value)
        {
            return isnull(value) ? "" : value.ToString();
        }

        public static decimal ToDecimal(object value)
        {
            return isnull(value) ? 0m : Convert.ToDecimal(value.ToString().Trim());
        }

        public static int ToInt32(object value)
        {
            return isnull(value) ? 0 : Convert.ToInt32(value);
        }
    }
}
