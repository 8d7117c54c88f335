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
    }
}
