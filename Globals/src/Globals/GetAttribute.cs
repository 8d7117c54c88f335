using Globals.Attributes;
using System.Reflection;
using System;
namespace Globals
{
    public static class GetAttribute
    {

        /// <summary>
        /// Returns the first ColumnAttribute on the property, or null if there is none. Inherited
        /// attributes are not searched because false is passed.
        /// </summary>
        public static ColumnAttribute GetColumnAttribute(PropertyInfo pi)
        {
            // Get the attributes as a collection
            object[] attrs = pi.GetCustomAttributes(false);

            // Iterate the attributes
            for (int i = 0; i < attrs.Length; i++)
            {
                // The is check also matches subclasses of ColumnAttribute.
                if (attrs[i] is ColumnAttribute)
                    // If the attribute is what we want then return it
                    return (ColumnAttribute)attrs[i];
            }

            // Return null if we couldn't find the attribute
            return null;
        }
        /// <summary>
        /// Same lookup rule as GetColumnAttribute, for GridColumnAttribute.
        /// </summary>
        public static GridColumnAttribute GetGridColumnAttribute(PropertyInfo pi)
        {
            // Get the attributes as a collection
            object[] attrs = pi.GetCustomAttributes(false);

            // Iterate the attributes
            for (int i = 0; i < attrs.Length; i++)
            {
                if (attrs[i] is GridColumnAttribute)
                    // If the attribute is what we want then return it
                    return (GridColumnAttribute)attrs[i];
            }

            // Return null if we couldn't find the attribute
            return null;
        }
        /// <summary>
        /// Returns the TableName of the first TableAttribute declared on the type itself, or null
        /// when the type has none.
        /// </summary>
        public static String GetTableName(Type type)
        {

            // Get the attributes as a collection
            object[] attrs = type.GetCustomAttributes(false);

            // Iterate the attributes
            for (int i = 0; i < attrs.Length; i++)
            {
                if (attrs[i] is TableAttribute)
                    // If the attribute is what we want then return it
                    return ((TableAttribute)attrs[i]).TableName;
            }

            // Return null if we couldn't find the attribute
            return null;
        }
    }

}
