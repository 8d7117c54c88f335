/*
 * Holds one update statement, its execution order within a collection and an optional remark. The
 * constructor rejects an index below 1 and a null or empty SQL string. Version is set only through
 * the explicit IVersiondSql.SetVersion, which DbUpdateInstance calls when it selects the
 * statement.
 */
using System;

namespace Ixdenex.Abstracts.DbUpdate.Models
{
    /// <summary>
    /// 表示一条执行的SQL语句
    /// </summary>
    public class UpdateSql : IVersiondSql
    {
        public UpdateSql(int execIndex, string sql, string remark = null)
        {
            if (execIndex < 1)
            {
                throw new ArgumentException("不可小于1", "execIndex");
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql");
            }
            this.ExecuteIndex = execIndex;
            this.SQL = sql;
            this.Remark = remark;
        }


        public int ExecuteIndex { get; }
        public string SQL { get; }
        public string Remark { get; set; }

        public int Version { get; private set; }

        void IVersiondSql.SetVersion(int ver)
        {
            this.Version = ver;
        }
    }
}
