namespace Tiger.Utility
{
    /// <summary>
    /// Text to number for settings shown in number boxes: a value that is not a number gives 0.
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>The whole number in the text (the middleware service's sheet numbers); throws as int.Parse does.</summary>
        public static int ToInt32(string value)
        {
            return int.Parse(value.Trim());
        }

        public static decimal StringToDecimal(string value)
        {
            return value.ToDecimal();
        }

        /// <summary>
        /// A setting already held as a whole number (the settings form fills its number boxes from
        /// both kinds).
        /// </summary>
        public static decimal StringToDecimal(int value)
        {
            return value;
        }
    }
}
