using System;
using System.ComponentModel;
using System.Globalization;
using Newtonsoft.Json;

namespace Ixdenex.ZenbeRia.Abstracts.Models
{
    /// <summary>
    /// Lets an InvokeRequest be given as its JSON text (e.g. one query-string value).
    /// </summary>
    public class InvokeRequestConverter : TypeConverter
    {
        /// <summary>
        /// Accepts strings in addition to whatever the base converter accepts.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Only strings are deserialized. Null or any other type falls to the base converter, which
        /// throws NotSupportedException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var json = value as string;
            if (json != null) return JsonConvert.DeserializeObject<InvokeRequest>(json);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
