/*
 * Describes one table column: its name, type string, nullability, default value and primary-key
 * and auto-increment flags. The shorter constructors chain to the six-argument one with the key
 * and auto-increment flags false. The five-argument one instead derives auto-increment from the
 * key flag and the type.
 */
using System;

namespace Ixdenex.DataAccessEx.Build
{
    public class UFieldInfo
    {
        public string FieldName { get; set; }
        public string DataType { get; set; }
        public bool Nullable { get; set; }
        public string DefaultValue { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsAutoIncrement { get; set; }

        public UFieldInfo()
        { }
        /// <summary>
        /// Here Nullable defaults to true and DefaultValue to null, so new UFieldInfo("Id",
        /// DataBaseType.Int) yields a nullable column that is neither a key nor auto-increment.
        /// </summary>
        public UFieldInfo(string fieldName, string dataType) : this(fieldName, dataType, true, null, false, false)
        { }
        public UFieldInfo(string fieldName, string dataType, bool nullable) : this(fieldName, dataType, nullable, null, false, false)
        { }
        public UFieldInfo(string fieldName, string dataType, bool nullable, string defaultValue) : this(fieldName, dataType, nullable, defaultValue, false, false)
        { }
        /// <summary>
        /// IsAutoIncrement is set only when isPrimaryKey is true and the column is typed
        /// DataBaseType.Int.
        /// </summary>
        public UFieldInfo(string fieldName, string dataType, bool nullable, string defaultValue, bool isPrimaryKey)
        {
            FieldName = fieldName;
            DataType = dataType;
            Nullable = nullable;
            DefaultValue = defaultValue;
            IsPrimaryKey = isPrimaryKey;
            IsAutoIncrement = isPrimaryKey && dataType == DataBaseType.Int;
        }
        /// <summary>
        /// Takes isAutoIncrement as given, with no check against isPrimaryKey or the type, unlike
        /// the five-argument overload.
        /// </summary>
        public UFieldInfo(string fieldName, string dataType, bool nullable, string defaultValue, bool isPrimaryKey, bool isAutoIncrement)
        {
            FieldName = fieldName;
            DataType = dataType;
            Nullable = nullable;
            DefaultValue = defaultValue;
            IsPrimaryKey = isPrimaryKey;
            IsAutoIncrement = isAutoIncrement;
        }
    }
}
