namespace Ixdenex.Global
{
    /// <summary>
    /// Lenient conversions of database and JSON values, as the middleware service's platform helpers
    /// use them: null gives "" or 0, text that is not a number gives 0.
    /// </summary>
    public static class TypeHelper
    {
        public static string ObjectToString(object value)
        {
            return value == null ? "" : value.ToString();
        }

        public static decimal ObjectToDecimal(object value)
        {
            decimal result;
            return value != null && decimal.TryParse(value.ToString(), out result) ? result : 0m;
        }
    }
}
