/*
 * MySQL implementation of DbUpdator over one lazily opened connection, with no transaction. Each
 * statement is sent in one batch together with an upsert into the record table. ExecuteUpdateSql
 * writes "version,index" to the reserved version row, and UpdateDbObject writes the object's name
 * and MD5. As a result SaveDbVersion and SaveDbRecords have nothing left to do, and the stored
 * version keeps both a major and a sub version.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Abstracts.DbUpdate
{
    internal class MySqlDbUpdator : DbUpdator
    {
        public MySqlDbUpdator(DbUpdatorOptions options, DbUpdateInstance instance) : base(options, instance)
        {
        }

        /// <summary>
        /// Reserved obj_name whose md5 column holds "version,index" rather than a hash.
        /// </summary>
        const string dbVerKey = "$$dbver_Key$$";
        System.Data.Common.DbConnection cn;

        System.Data.Common.DbConnection GetConnection()
        {
            if (cn == null)
                cn = Options.CreateConnection();

            // Reopens a closed connection, so it can be used again after OnUpdateError or
            // OnUpdateCompleted closes it.
            if (cn.State != System.Data.ConnectionState.Open)
                cn.Open();

            return cn;
        }

        #region [表结构部分]

        /// <summary>
        /// 确保存在DbObject标记表
        /// </summary>
        private string CreateDbObjectTableSql()
        {
            // MySQL's "if not exists" makes this safe to run on every update.
            return $@"create table if not exists {Options.ObjectRecordTableName}(
	                obj_name varchar(50) primary key not null,
	                md5 varchar(50) not null
                )";
        }
        protected override bool EnsureDbObjectTable(out Exception ex)
        {
            ex = null;
            GetConnection().Execute(CreateDbObjectTableSql());
            return true;
        }
        #endregion //end of [表结构部分]


        #region [执行更新部分]

        /// <summary>
        /// Ensures the update statement ends with ";" and appends an upsert of the version row. For
        /// Version 4 and ExecuteIndex 2, "alter table x add c int" becomes that statement followed
        /// by ";" and a newline, then an insert of (dbVerKey,'4,2') with ON DUPLICATE KEY UPDATE
        /// md5='4,2'.
        /// </summary>
        private string GetExecuteUpdateSql(UpdateSql usql)
        {
            var sql = usql.SQL;
            var subVer = usql.Version + "," + usql.ExecuteIndex;
            if (false == sql.TrimEnd().EndsWith(";"))
                sql = sql + ";" + Environment.NewLine;

            sql = sql + $@"insert into {Options.ObjectRecordTableName} values('{dbVerKey}','{subVer}') 
                ON DUPLICATE KEY UPDATE md5='{subVer}';";
            return sql;
        }

        protected override bool ExecuteUpdateSql(UpdateSql usql, out Exception ex)
        {
            ex = null;
            // No transaction is passed; the statement and its version write go as one batch.
            GetConnection().Execute(GetExecuteUpdateSql(usql));
            return true;
        }
               
        #endregion //end of [执行更新部分]

        #region [保存DbVersion]

        private string GetDbVersionSql()
        {
            return $"select md5 from {Options.ObjectRecordTableName} where obj_name='{dbVerKey}'";
        }

        protected override DbVer GetDbVersion(out Exception ex)
        {
            ex = null;
            var verStr = GetConnection().QueryFirstOrDefault<string>(GetDbVersionSql());
            if (verStr == null) return new DbVer { Ver=0,SubVer=0};

            // "4,2" becomes Ver 4 and SubVer 2; a value with no comma makes vers[1] throw, and
            // RunUpdate reports that as an error.
            var vers = verStr.Split(',');
            return new DbVer { Ver = int.Parse(vers[0]), SubVer = int.Parse(vers[1]) };
        }

        #endregion

        /// <summary>
        /// Nothing to prepare, because no transaction is used.
        /// </summary>
        protected override void OnBeforeUpdate()
        {
        }
        /// <summary>
        /// Only closes the connection; statements that already ran are not undone here.
        /// </summary>
        protected override void OnUpdateError(Exception ex)
        {
            try
            {
                if (cn != null && cn.State != System.Data.ConnectionState.Closed)
                    cn.Close();
            }
            catch { }
        }
        protected override void OnUpdateCompleted()
        {
            try
            {
                GetConnection().Close();
            }
            catch { }
        }

        #region [保存DbObject状态]

        /// <summary>
        /// Intentionally empty: UpdateDbObject already writes each object's record in the same
        /// batch as its create SQL.
        /// </summary>
        protected override void SaveDbRecords(List<DbObjectRecord> insertRecords, List<DbObjectRecord> updateRecords)
        {
        }

        /// <summary>
        /// Intentionally empty: ExecuteUpdateSql already writes the version row after each
        /// statement.
        /// </summary>
        protected override void SaveDbVersion(DbVer dbVer)
        {
        }
        #endregion //end of [保存DbObject状态]

        #region [获取数据库中记录的状态]
        /// <summary>
        /// 查询获取数据库中记录的DbObject状态的Sql
        /// </summary>
        /// <returns></returns>
        string GetSelectDbDataRecordsSql()
        {
            return $"select obj_name as Name,md5 as MD5 from {Options.ObjectRecordTableName} where obj_name<>'{dbVerKey}'";
        }
        protected override List<DbObjectRecord> SelectDbDataRecords(out Exception ex)
        {
            ex = null;
            return GetConnection().Query<DbObjectRecord>(GetSelectDbDataRecordsSql(), buffered: true).ToList();
        }
        #endregion //end of [获取数据库中记录的状态]

        #region [更新DbObject]

        /// <summary>
        /// Builds one batch: an optional drop, the create SQL ending in ";", and an upsert of the
        /// object's name and MD5. The name is written as given, without the trimming RunUpdate uses
        /// for matching.
        /// </summary>
        string GetUpdateDbObjectSql(DbObject dbObject, DbObjectRecord rec)
        {
            string sql = "";
            if (dbObject.DropIfExists)
            {
                sql = sql + DropIfExistsSql(dbObject) + Environment.NewLine;
            }
            var csql = dbObject.CreateSQL.TrimEnd();
            if (false == csql.EndsWith(";"))
                csql = csql + ";" + Environment.NewLine;

            sql = sql + csql;

            var md5 = dbObject.GetCreateSQLMD5();
            sql = sql + $@"insert into {Options.ObjectRecordTableName} values('{dbObject.Name}','{md5}') 
                ON DUPLICATE KEY UPDATE md5='{md5}';";
            return sql;
        }
        protected override bool UpdateDbObject(DbObject dbObject, DbObjectRecord rec, out Exception ex)
        {
            ex = null;
            GetConnection().Execute(GetUpdateDbObjectSql(dbObject,rec));
            return true;
        }
        #endregion //end of [更新DbObject]



        /// <summary>
        /// Uses MySQL's "drop … if exists" forms, each ending in ";" so it can lead the batch;
        /// other object types throw NotSupportedException.
        /// </summary>
        private string DropIfExistsSql(DbObject obj)
        {
            string sql;
            switch (obj.DbObjectType)
            {
                case DbObjectType.Procedure:
                    sql = $"drop procedure if exists {obj.Name};";
                    break;
                case DbObjectType.View:
                    sql = $"drop view if exists {obj.Name};";
                    break;
                case DbObjectType.Function:
                    sql = $"drop function if exists {obj.Name};";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return sql;
        }
    }
}
