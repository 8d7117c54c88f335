using System;
using System.ComponentModel;

namespace Tiger.Utility.Product
{
    /// <summary>
    /// An enum value's text: its [Description] when it has one, else its name.
    /// </summary>
    public static class EnumExtensions
    {
        public static string ToDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }

        /// <summary>
        /// A product type's name (as the "productType" setting holds it) read back; a name that
        /// is none gives the default type.
        /// </summary>
        public static ProductType ToProductType(this string value)
        {
            ProductType type;
            return Enum.TryParse(value, out type) ? type : default(ProductType);
        }
    }
}
