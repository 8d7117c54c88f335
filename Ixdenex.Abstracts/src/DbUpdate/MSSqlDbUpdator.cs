/*
 * SQL Server implementation of DbUpdator, using Dapper over one lazily opened connection shared by
 * all its overrides. The record table holds one row per object (name, MD5) plus a reserved row
 * keyed by dbVerKey whose md5 column stores the major version number. OnBeforeUpdate begins a
 * transaction that the update SQL, object drops and creates, record saves and version save all
 * join. OnUpdateCompleted commits and closes, and OnUpdateError rolls back and closes. Table
 * creation and the first reads run before that transaction exists.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Abstracts.DbUpdate
{
    /// <summary>
    /// Pairs SQL text with its Dapper parameters so the record-save batch can be built in one
    /// method and run in another.
    /// </summary>
    internal struct Sql
    {
        public string sql;
        public DynamicParameters parameters;

        public Sql(string sql,DynamicParameters parameters)
        {
            this.sql = sql;
            this.parameters = parameters;
        }
    }
    internal class MSSqlDbUpdator : DbUpdator
    {
        internal MSSqlDbUpdator(DbUpdatorOptions options, DbUpdateInstance updateInstance) : base(options, updateInstance)
        {
        }

        /// <summary>
        /// Reserved obj_name for the version row; the record query excludes it so it never appears
        /// as an object.
        /// </summary>
        const string dbVerKey = "$$dbver_Key$$";
        DbConnection cn;
        DbTransaction trans;
        /// <summary>
        /// Creates the connection once and reopens it whenever it is not Open, so calls after a
        /// Close get it opened again.
        /// </summary>
        DbConnection GetConnection()
        {
            if (cn == null)
                cn = Options.CreateConnection();

            if (cn.State != System.Data.ConnectionState.Open)
                cn.Open();

            return cn;
        }

        #region [表结构部分]

        /// <summary>
        /// 确保存在DbObject标记表
        /// </summary>
        private string GetCreateDbObjectTableSql()
        {
            return $@"
                if not exists (select 1 from sysobjects where id = object_id('{Options.ObjectRecordTableName}') and xtype = 'U')
                begin
                    create table {Options.ObjectRecordTableName}(
	                    obj_name varchar(50) primary key not null,
	                    md5 varchar(50) not null
                    )
                end";
        }
        protected override bool EnsureDbObjectTable(out Exception ex)
        {
            ex = null;
            // Runs outside any transaction; errors surface as exceptions that RunUpdate catches
            // rather than through ex.
            GetConnection().Execute(GetCreateDbObjectTableSql());
            return true;
        }
        #endregion //end of [表结构部分]


        #region [执行更新部分]
        /// <summary>
        /// 执行T-Sql语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        protected override bool ExecuteUpdateSql(UpdateSql sql, out Exception ex)
        {
            ex = null;
            // Runs each UpdateSql inside the transaction begun in OnBeforeUpdate.
            GetConnection().Execute(sql.SQL, null, trans);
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
            // A missing version row means version 0; a stored value such as "5" becomes Ver 5 with
            // SubVer always 0, and non-integer text makes int.Parse throw.
            if (verStr == null) return new DbVer { Ver=0,SubVer=0};
            return new DbVer { Ver = int.Parse(verStr), SubVer = 0 };
        }

        #endregion

        protected override void OnBeforeUpdate()
        {
            // Every later Execute passes this transaction, so a failure can roll back all update
            // SQL and object changes together.
            this.trans=GetConnection().BeginTransaction();
        }
        /// <summary>
        /// Exceptions from rollback or close are swallowed so that RunUpdate returns the original
        /// error.
        /// </summary>
        protected override void OnUpdateError(Exception ex)
        {
            try
            {
                if (trans != null) trans.Rollback();
                if (cn != null && cn.State != System.Data.ConnectionState.Closed)
                    cn.Close();
            }
            catch { }
        }
        protected override void OnUpdateCompleted()
        {
            if (trans != null) trans.Commit();
            GetConnection().Close();
        }

        #region [保存DbObject状态]

        private Sql GetSaveDbRecordsSql(List<DbObjectRecord> insertRecords, List<DbObjectRecord> updateRecords)
        {
            int index = 0;
            var param = new DynamicParameters();
            var sql = new StringBuilder();

            if(insertRecords.Count>0)
            {
                sql.Append($"insert into {Options.ObjectRecordTableName}(obj_name,md5) ");
                for(int i = 0; i < insertRecords.Count; i++)
                {
                    var nameParam = "p" + index++;
                    var md5Param = "p" + index++;
                    param.Add(nameParam, insertRecords[i].Name);
                    param.Add(md5Param, insertRecords[i].MD5);
                    if(i>0) sql.Append("union ");
                    sql.Append($"select @{nameParam},@{md5Param} ");
                }
                sql.AppendLine();
            }

            if(updateRecords.Count>0)
            {
                // The {0} and {1} placeholders are filled by string.Format with the parameter
                // names; the @ prefixes stay in the template.
                string tsql = "update " + Options.ObjectRecordTableName + " set md5=@{0} where obj_name=@{1}";
                for (int i = 0; i < updateRecords.Count; i++)
                {
                    // Updates take the md5 parameter first and the name second, the reverse of the
                    // insert order above.
                    var md5Param = "p" + index++;
                    var nameParam = "p" + index++;
                    param.Add(md5Param, updateRecords[i].MD5);
                    param.Add(nameParam, updateRecords[i].Name);

                    sql.AppendLine(string.Format(tsql, md5Param, nameParam));
                }
            }
            return new Sql(sql.ToString(), param);
        }

        protected override void SaveDbRecords(List<DbObjectRecord> insertRecords, List<DbObjectRecord> updateRecords)
        {
            var sql = GetSaveDbRecordsSql(insertRecords, updateRecords);
            GetConnection().Execute(sql.sql, sql.parameters, trans);
        }

        private string GetSaveDbVersionSql(DbVer dbVer)
        {
            // Upserts the version row with only dbVer.Ver; the unnamed values list relies on the
            // obj_name, md5 column order of the created table.
            return $@"if exists(select 1 from {Options.ObjectRecordTableName} where obj_name='{dbVerKey}')
                    update {Options.ObjectRecordTableName} set md5='{dbVer.Ver}' where obj_name='{dbVerKey}'
                else
                    insert into {Options.ObjectRecordTableName} values('{dbVerKey}','{dbVer.Ver}')";
        }

        protected override void SaveDbVersion(DbVer dbVer)
        {
            var sql = GetSaveDbVersionSql(dbVer);
            GetConnection().Execute(sql, null, trans);
        }
        #endregion //end of [保存DbObject状态]

        #region [获取数据库中记录的状态]
        /// <summary>
        /// 查询获取数据库中记录的DbObject状态的Sql
        /// </summary>
        /// <returns></returns>
        string GetSelectDbRecordsSql()
        {
            return $"select obj_name as Name,md5 as MD5 from {Options.ObjectRecordTableName} where obj_name<>'{dbVerKey}'";
        }
        protected override List<DbObjectRecord> SelectDbDataRecords(out Exception ex)
        {
            ex = null;
            // Buffered and copied to a list, so the reader is closed before the connection is used
            // again.
            return GetConnection().Query<DbObjectRecord>(GetSelectDbRecordsSql(), buffered: true).ToList();
        }

        #endregion //end of [获取数据库中记录的状态]

        #region [更新DbObject]
        protected override bool UpdateDbObject(DbObject dbObject, DbObjectRecord rec, out Exception ex)
        {
            ex = null;
            // The drop runs first so the create statement does not collide with an existing
            // object; both run inside the transaction.
            if (dbObject.DropIfExists)
            {
                GetConnection().Execute(DropIfExistsSql(dbObject), null, trans);
            }
            GetConnection().Execute(dbObject.CreateSQL, null, trans);
            return true;
        }
        #endregion //end of [更新DbObject]


        protected override void OnSqlListCreated(DbVer dbVer, DbVer maxVer, List<UpdateSql> sqllist)
        {
            // Removes every update SQL whose Version equals the stored version; with a stored
            // version of 3, all version-3 entries are dropped before validation and execution.
            sqllist.RemoveAll(a => a.Version == dbVer.Ver);
        }

        /// <summary>
        /// Builds a drop guarded by an existence check on sysobjects; procedures must also match
        /// xtype 'P', while views and functions match by name only. Any other type throws
        /// NotSupportedException, which RunUpdate reports as an error.
        /// </summary>
        private string DropIfExistsSql(DbObject obj)
        {
            string sql;
            switch (obj.DbObjectType)
            {
                case DbObjectType.Procedure:
                    sql = $"if exists(select 1 from sysobjects where name = '{obj.Name}' and xtype='P') drop proc {obj.Name}";
                    break;
                case DbObjectType.View:
                    sql = $"if exists(select 1 from sysobjects where name = '{obj.Name}') drop view {obj.Name}";
                    break;
                case DbObjectType.Function:
                    sql = $"if exists(select 1 from sysobjects where name = '{obj.Name}') drop function {obj.Name}";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return sql;
        }
    }
}
