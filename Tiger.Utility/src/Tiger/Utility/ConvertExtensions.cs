namespace Tiger.Utility
{
    /// <summary>
    /// Text to number: a value that is not a whole number gives 0.
    /// </summary>
    public static class ConvertExtensions
    {
        public static int Cvt2Int32(this string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        public static int ToInt(this string value)
        {
            return value.Cvt2Int32();
        }

        public static int ToInt(this object value)
        {
            return value == null ? 0 : value.ToString().Cvt2Int32();
        }

        public static decimal ToDecimal(this object value)
        {
            decimal result;
            return value != null && decimal.TryParse(value.ToString(), out result) ? result : 0m;
        }

        /// <summary>The object as JSON text (the window's JingDong item match request).</summary>
        public static string TOJsonString(this object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
    }
}
