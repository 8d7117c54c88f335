/*
 * Marks a class with table metadata: a table name, a separate update table name, a description, an
 * update-time string and a SynchLocal flag. The constructors set only the two table names, and the
 * other values come from named arguments or setters.
 */
using System;

namespace Globals.Attributes
{
    /// <summary>
    /// Only classes can carry this attribute, once each, and derived classes do not inherit it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public  class TableAttribute:Attribute
    {
        private string m_TableName;
        private string m_UpdateTableName;
        private string m_TableDesc;
        private string m_UpdateTime;
        private bool m_SynchLocal;
        /// <summary>
        /// Both table names start null, which matches the field defaults.
        /// </summary>
        public TableAttribute()
        {
            m_TableName = null;
            m_UpdateTableName = null;
        }
        /// <summary>
        /// The read table and the update table are stored independently, so they may differ or be
        /// identical.
        /// </summary>
        public TableAttribute(string tableName,string updateTableName)
        {
            this.m_TableName = tableName;
            this.m_UpdateTableName = updateTableName;
        }
        public string TableName
        {
            get
            {
                return m_TableName;
            }
            set
            {
                m_TableName = value;
            }
        }
        public string TableDesc
        {
            get
            {
                return this.m_TableDesc;
            }
            set
            {
                this.m_TableDesc = value;
            }
        }
        public string UpdateTableName
        {
            get
            {
                return m_UpdateTableName;
            }
            set
            {
                m_UpdateTableName = value;
            }
        }
        /// <summary>
        /// The update time is kept as a plain string, with no parsing or validation.
        /// </summary>
        public string UpdateTime
        {
            get
            {
                return this.m_UpdateTime;
            }
            set
            {
                this.m_UpdateTime = value;
            }
        }

        public bool SynchLocal
        {
            get
            {
                return this.m_SynchLocal;
            }
            set
            {
                this.m_SynchLocal = value;
            }
        }
    }
}
