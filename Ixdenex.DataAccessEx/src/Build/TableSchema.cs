/*
 * Describes one table: its name, an optional display name and the ordered UFieldInfo columns
 * callers append.
 */
using System.Collections.Generic;

namespace Ixdenex.DataAccessEx.Build
{
    public class TableSchema
    {
        public string TableName { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Every constructor sets an empty list, so Add works without a null check unless a caller
        /// assigns null.
        /// </summary>
        public IList<UFieldInfo> FieldInfos { get; set; }

        public TableSchema()
        {
            FieldInfos = new List<UFieldInfo>();
        }

        public TableSchema(string tableName)
        {
            TableName = tableName;
            FieldInfos = new List<UFieldInfo>();
        }

        public TableSchema(string tableName, string displayName)
        {
            TableName = tableName;
            DisplayName = displayName;
            FieldInfos = new List<UFieldInfo>();
        }
    }
}
