/*
 * Collects log entries in a thread-safe queue and, on Flush, drains them all and writes them to
 * the log table with one parameterized multi-row INSERT.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixdenex.MiddleWare.Business.LogService
{
    class DbLogInstance : LoggerInstance
    {
        private ConcurrentQueue<log> logs;
        public void Add(log log)
        {
            this.logs.Enqueue(log);
        }

        public override int Flush()
        {
            // Returning early avoids building an INSERT with an empty values list.
            if (this.logs.Count == 0)
            {
                return 0;
            }
            List<log> logs = new List<log>();
            // Entries added while this loop drains the queue are taken too.
            while (this.logs.TryDequeue(out log log))
            {
                logs.Add(log);
            }
            var insertSql = @"insert into [log] (
title,
content
) values ";
            List<System.Data.SqlClient.SqlParameter> sqlParameters = new List<System.Data.SqlClient.SqlParameter>();
            StringBuilder sbSql = new StringBuilder(insertSql);
            int i = 0;
            for (; i < logs.Count; i++)
            {
                var sqlParam = string.Concat("log", i);
                var log = logs[i];
                if (i > 0)
                {
                    sbSql.Append(",");
                }
                // Each entry gets a title and content parameter pair; with two entries the SQL
                // ends in (@log0,@log0_c),(@log1,@log1_c).
                sbSql.Append(string.Format(@"(@{0},@{0}_c)", sqlParam));
                // A null title or content becomes DBNull, since a parameter whose value is null is
                // treated as not supplied.
                var sqlParameter = new System.Data.SqlClient.SqlParameter(sqlParam, (object)log.title ?? System.DBNull.Value);
                sqlParameters.Add(sqlParameter);
                sqlParameters.Add(new System.Data.SqlClient.SqlParameter(string.Concat(sqlParam, "_c"), (object)log.content ?? System.DBNull.Value));
            }
            try
            {
                //使用GetSqlHandler方法获取你想要操作的数据库的连接
                Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.GetSqlHandler().ExecuteNonQuery(sbSql.ToString(), sqlParameters.ToArray());
            }
            catch { }
            // The count is of drained entries and is returned even when the insert throws, because
            // the catch above swallows the exception.
            return logs.Count;
        }


    }
}
