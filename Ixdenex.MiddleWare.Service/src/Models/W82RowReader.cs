using System;
using System.Data;
using System.Reflection;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// Fills a model from a data record: each column sets the public writable property of the same
    /// name (case ignored), converted to the property's type; DBNull leaves the property as it is.
    /// The models' Get and PopulateToManyFields hand on to it, and so do the BLL's
    /// CreateDataProcessor and PopulateToManyFields (BllExtensions): a struct is filled in one box.
    /// </summary>
    internal static class W82RowReader
    {
        public static T Fill<T>(T target, IDataRecord record)
        {
            object boxed = target;
            var type = boxed.GetType();
            for (int i = 0; i < record.FieldCount; i++)
            {
                var property = type.GetProperty(record.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite || record.IsDBNull(i))
                    continue;
                var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var value = record.GetValue(i);
                property.SetValue(boxed, propertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, propertyType));
            }
            return (T)boxed;
        }
    }
}
