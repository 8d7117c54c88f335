using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Tiger.Utility
{
    /// <summary>
    /// Shows an enum member as the text of its [Description] (the member's name when it has
    /// none), and reads such a text back to the member.
    /// </summary>
    public class DescriptionEnumConverter : EnumConverter
    {
        public DescriptionEnumConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType().IsEnum)
            {
                return GetString(value.GetType(), Convert.ToInt32(value));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                foreach (var pair in GetDic(EnumType))
                {
                    if (pair.Value.Description == text)
                        return Enum.ToObject(EnumType, pair.Key);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Description of the member with that number; the number itself when no member has it.
        /// </summary>
        public static string GetString(Type enumType, int value)
        {
            DescriptionAttribute desc;
            return GetDic(enumType).TryGetValue(value, out desc) ? desc.Description : value.ToString();
        }

        /// <summary>
        /// Every member's number with its description, in declaration order.
        /// </summary>
        public static Dictionary<int, DescriptionAttribute> GetDic(Type enumType)
        {
            var dic = new Dictionary<int, DescriptionAttribute>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                int number = Convert.ToInt32(field.GetValue(null));
                if (!dic.ContainsKey(number))
                    dic.Add(number, attr ?? new DescriptionAttribute(field.Name));
            }
            return dic;
        }
    }
}
