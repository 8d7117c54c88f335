/*
 * Declares per-property column metadata that is read back through reflection. It covers the column
 * name, primary-key and insert/update permissions, data type, auto-increment, default value,
 * nullability, title, uniqueness, a local-only flag and a table name. The four constructors fill
 * progressively more of these values, and anything a constructor does not take keeps its C#
 * default (null or false). The remaining values can still be supplied as named arguments, for
 * example [Column(Uniquene = true)], because every property has a public setter.
 */
using System;

namespace Globals.Attributes
{
    /// <summary>
    /// Only properties can carry this attribute, at most once each, and an overriding property in a
    /// derived class does not pick it up.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class ColumnAttribute : Attribute
    {
        /// <summary>
        /// Insert and update permission are true after the parameterless constructor, but every
        /// other constructor takes them explicitly.
        /// </summary>
        private bool m_AllowInserted;
        private bool m_AllowUpdated;
        private string m_ColumnName;
        private string m_Title;
        private bool m_IsPrimary;
        /// <summary>
        /// Data type, auto-increment, default value and nullability stay null or false unless the
        /// eight- or nine-argument constructor or a named argument sets them.
        /// </summary>
        private string m_DataType;
        private bool m_IsAutoIncrement;
        private string m_DefaultValue;
        private bool m_AllowNull;
        /// <summary>
        /// No constructor sets uniqueness, the local-only flag or the table name, so they remain
        /// false or null unless assigned through their properties.
        /// </summary>
        private bool m_Uniquene;
        private bool m_OnlyLocal;
        private string  m_tableName;


        /// <summary>
        /// A bare [Column] gives a null column name, not primary, and insert and update both
        /// allowed; note that AllowNull is false here.
        /// </summary>
        public ColumnAttribute()
        {
            m_ColumnName = null;
            m_IsPrimary = false;
            m_AllowUpdated = true;
            m_AllowInserted = true;
        }
        /// <summary>
        /// Sets only name, key and permission flags; for example, ("Id", true, false, true) marks a
        /// primary key that can be inserted but never updated, with DataType left null.
        /// </summary>
        public ColumnAttribute(string columnName,bool isPrimary,bool allowUpdated,bool allowInserted)
        {
            this.m_ColumnName = columnName;
            this.m_IsPrimary = isPrimary;
            this.m_AllowUpdated = allowUpdated;
            this.m_AllowInserted = allowInserted;
        }
        /// <summary>
        /// Adds storage details; defaultValue is kept as a string exactly as given.
        /// </summary>
        public ColumnAttribute(string columnName, bool isPrimary, bool allowUpdated, bool allowInserted,
            string dataType, bool isAutoIncrement, string defaultValue, bool allowNull)
        {
            this.m_ColumnName = columnName;
            this.m_IsPrimary = isPrimary;
            this.m_AllowUpdated = allowUpdated;
            this.m_AllowInserted = allowInserted;
            this.m_DataType = dataType;
            this.m_IsAutoIncrement = isAutoIncrement;
            this.m_DefaultValue = defaultValue;
            this.m_AllowNull = allowNull;
        }
        /// <summary>
        /// Same as the eight-argument form plus a title; without it, Title is null unless assigned
        /// as a named argument.
        /// </summary>
        public ColumnAttribute(string columnName, bool isPrimary, bool allowUpdated, bool allowInserted,
            string dataType, bool isAutoIncrement, string defaultValue, bool allowNull,string title)
        {
            this.m_ColumnName = columnName;
            this.m_IsPrimary = isPrimary;
            this.m_AllowUpdated = allowUpdated;
            this.m_AllowInserted = allowInserted;
            this.m_DataType = dataType;
            this.m_IsAutoIncrement = isAutoIncrement;
            this.m_DefaultValue = defaultValue;
            this.m_AllowNull = allowNull;
            this.m_Title = title;

        }
        /// <summary>
        /// 是否允许插入
        /// </summary>
        public bool AllowInserted
        {
            get
            {
                return m_AllowInserted;
            }
            set
            {
                m_AllowInserted = value;
            }
        }
        /// <summary>
        /// 是否允许更新
        /// </summary>
        public bool AllowUpdated
        {
            get
            {
                return m_AllowUpdated;
            }
            set
            {
                m_AllowUpdated = value;
            }
        }
        /// <summary>
        /// 列名称
        /// </summary>
        public string ColumnName
        {
            get
            {
                return m_ColumnName;
            }
            set
            {
                m_ColumnName = value;
            }
        }
        /// <summary>
        /// 是否主键
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                return m_IsPrimary;
            }
            set
            {
                m_IsPrimary = value;
            }
        }
        /// <summary>
        /// 数据类型
        /// </summary>
        public string DataType
        {
            get
            {
                return m_DataType;
            }
            set
            {
                m_DataType = value;
            }
        }
        /// <summary>
        /// 是否自增列
        /// </summary>
        public bool IsAutoIncrement
        {
            get
            {
                return m_IsAutoIncrement;
            }
            set
            {
                m_IsAutoIncrement = value;
            }
        }
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
            set
            {
                m_DefaultValue = value;
            }
        }
        /// <summary>
        /// 是否可以为空
        /// </summary>
        public bool AllowNull
        {
            get
            {
                return m_AllowNull;
            }
            set
            {
                m_AllowNull = value;
            }
        }

        public bool OnlyLocal
        {
            get
            {
                return this.m_OnlyLocal;
            }
            set
            {
                this.m_OnlyLocal = value;
            }
        }
        public bool Uniquene
        {
            get
            {
                return this.m_Uniquene;
            }
            set
            {
                this.m_Uniquene = value;
            }
        }
        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
            }
        }
        /// <summary>
        /// Has no constructor parameter, so it is only ever set through this setter.
        /// </summary>
        public string TableName
        {
            get
            {
                return this.m_tableName;
            }
            set
            {
                this.m_tableName = value;
            }
        }
    }
}
