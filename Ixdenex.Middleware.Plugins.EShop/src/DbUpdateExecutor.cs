/*
 * Applies schema upgrades to a SQL Server database and bulk-loads a prepared data set into one
 * table. UpdateDb reads the installed procedures, triggers, functions, views and user tables.
 * Then, inside one transaction, it runs the eShop and main upgrade scripts and stores the new
 * version numbers. It drops and recreates each supplied object whose create-script MD5 differs
 * from its stored record, saves the hashes to eshop_dbobjects through InsertDbRecords and
 * UpdateDbRecords, and finally runs the trigger scripts. BulkCopyToCusDBAndUpdatePoint copies rows
 * in its own transaction. Both methods catch failures, roll back, and report them in a
 * DbUpdateResult.
 */
using Ixdenex.eShop.DbSchema.Models;
using Ixdenex.Abstracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using System.Data.SqlClient;

namespace Ixdenex.Middleware.Plugins.EShop
{
    public static class DbUpdateExecutor
    {
        /// <summary>
        /// 执行数据库升级
        /// </summary>
        /// <param name="updateData"></param>
        /// <param name="systemType"> 各服务终端使用的 systemType 不同, 更新数据库版本时, 需要指定不同的 systemType </param>
        /// <param name="connectionString">数据库连接串</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DbUpdateResult UpdateDb(Ixdenex.eShop.DbSchema.Models.DbUpdateData updateData, Ixdenex.Abstracts.SystemType systemType, string connectionString)
        {
            // Holds already-installed objects whose create-script hash changed; they are written
            // back with UPDATE. New objects go into records below and are written with INSERT.
            // Objects from both the eShop list and the main list end up in these same two lists.
            List<DbObjectRecord> eshop_dbObjectRecords = new List<DbObjectRecord>();

            SqlConnection cn = new SqlConnection(connectionString);
            SqlTransaction trans = null;
            DbObjectRecord dbObjRec = null;
            string md5 = null;

            DbObjectRecord dbObjRec_sys = null;
            string md5_sys = null;
            List<DbObjectRecord> records = new List<DbObjectRecord>();

            // Holds the most recent upgrade or create script so that a failure can be reported
            // with it. Delete scripts and trigger scripts do not set it, so an error there is
            // reported with the text set before.
            string lastSql = null;
            try
            {
                cn.Open();

                // Read before the transaction starts, so the snapshot shows the database as it was
                // before any script in this run.
                List<DbObjectRecord> cusRecord = SelectDbRecords(cn);

                // Every write below passes this transaction, so the Commit at the end applies all
                // of them together or none.
                trans = cn.BeginTransaction();

                if (updateData.EShopUpdateSqls != null && updateData.EShopUpdateSqls.Count > 0)
                {
                    foreach (SqlUpdateInfo sqlInfo in updateData.EShopUpdateSqls)
                    {
                        lastSql = sqlInfo.UpdateSQL;
                        cn.Execute(sqlInfo.UpdateSQL, null, trans);
                    }

                    // The version option is written only when the maximum is not 9999 and is above
                    // the current one. For example, EshopDbVer 12 and MaxEshopDbVer 15 store "15"
                    // under eshop_dbver, while a maximum of 12 stores nothing. This happens only
                    // when the script list is non-empty.
                    if (updateData.MaxEshopDbVer != 9999 && updateData.MaxEshopDbVer > updateData.EshopDbVer)
                    {
                        Ixdenex.Abstracts.Product.SysOption.SetSysOption(cn, systemType, "eshop_dbver", updateData.MaxEshopDbVer.ToString(), trans);
                    }
                }

                if (updateData.MainUpdateSqls != null && updateData.MainUpdateSqls.Count > 0)
                {
                    foreach (SqlUpdateInfo sqlInfo in updateData.MainUpdateSqls)
                    {
                        lastSql = sqlInfo.UpdateSQL;
                        cn.Execute(sqlInfo.UpdateSQL, null, trans);
                    }

                    if (updateData.MaxMainDbVer != 9999 && updateData.MaxMainDbVer > updateData.MainDbVer)
                    {
                        Ixdenex.Abstracts.Product.SysOption.SetSysOption(cn, systemType, "dbver", updateData.MaxMainDbVer.ToString(), trans);
                    }
                }

                if (updateData.EshopDbObjects != null)
                {
                    foreach (DbObject dbObj in updateData.EshopDbObjects)
                    {
                        // Matches by the trimmed object name using C# ordinal string equality,
                        // which is case-sensitive.
                        dbObjRec = cusRecord.FirstOrDefault(
                            a => a.Name == dbObj.Name.Trim());

                        // An object that is already installed is skipped when its hash matches.
                        // Otherwise its record is changed in place and queued for update. Because
                        // the entry in cusRecord itself is modified, a later object with the same
                        // name and the same script finds a match and is skipped.
                        if (dbObjRec != null)
                        {
                            md5 = dbObj.GetCreateSQLMD5();

                            //如果两个 MD5 相同 则表示原来有的表 此次不必再生成. 否则要先删除
                            if (dbObjRec.MD5 == md5)
                            {
                                continue;
                            }

                            //写入更新记录
                            dbObjRec.MD5 = md5;
                            eshop_dbObjectRecords.Add(dbObjRec);
                        }
                        else
                        {
                            //写入更新记录
                            records.Add(
                                new DbObjectRecord()
                                {
                                    Name = dbObj.Name.Trim(),

                                    MD5 = dbObj.GetCreateSQLMD5()
                                });
                        }

                        //执行弃名
                        string sqlRiskFreeDelete = dbObj.GetRiskFreeDeleteSQL();

                        // The drop runs before the create so that the create script does not fail
                        // on an object that already exists.
                        cn.Execute(sqlRiskFreeDelete, null, trans);

                        lastSql = dbObj.CreateSQL;

                        //执行创建脚本
                        cn.Execute(dbObj.CreateSQL, null, trans);
                    }
                }

                // Uses the same hash check and drop-then-create steps as the eShop objects, and
                // records go into the same lists. Only the execution helper differs.
                if (updateData.MainDbObjects != null)
                {
                    foreach (DbObject dbObj in updateData.MainDbObjects)
                    {
                        dbObjRec_sys = cusRecord.FirstOrDefault(
                            a => a.Name == dbObj.Name.Trim());

                        if (dbObjRec_sys != null)
                        {
                            md5_sys = dbObj.GetCreateSQLMD5();

                            //比较 MD5 值
                            if (dbObjRec_sys.MD5 == md5_sys)
                            {
                                continue;
                            }

                            //写入更新记录
                            dbObjRec_sys.MD5 = md5_sys;
                            eshop_dbObjectRecords.Add(dbObjRec_sys);
                        }
                        else
                        {
                            //写入更新记录
                            records.Add(new DbObjectRecord() { Name = dbObj.Name.Trim(), MD5 = dbObj.GetCreateSQLMD5() });
                        }

                        //执行弃名
                        DbHelper.ExecuteNonQuery(cn, dbObj.GetRiskFreeDeleteSQL(), trans);

                        lastSql = dbObj.CreateSQL;

                        //执行创建脚本
                        DbHelper.ExecuteNonQuery(cn, dbObj.CreateSQL, trans);
                    }
                }

                // Runs after every object has been created, inside the same transaction, so the
                // stored hashes are rolled back if any later step fails.
                InsertDbRecords(trans, records);
                UpdateDbRecords(trans, eshop_dbObjectRecords);

                //更新系统配置 
                if (updateData.TriggerSqls != null && updateData.TriggerSqls.Count > 0)
                {
                    // Trigger and settings scripts run last, after the object records are written.
                    foreach (string sqlSysSetorTrigger in updateData.TriggerSqls)
                    {
                        cn.Execute(sqlSysSetorTrigger, null, trans);
                    }
                }

                // Reached only when every step succeeded. Any exception before this point rolls
                // back the scripts, the version options and the record writes together.
                trans.Commit();

                return new DbUpdateResult() { Succed = true };
            }
            catch (Exception ex)
            {
                // trans is still null when Open or SelectDbRecords failed, so there is nothing to
                // roll back.
                if (trans != null)
                {
                    trans.Rollback();
                }
                if (cn.State != System.Data.ConnectionState.Closed)
                {
                    cn.Close();
                }

                // The error message returned to the caller is the full exception text followed by
                // the last script that was set.
                Ixdenex.Abstracts.Logging.Logger.Error("", "UpdateDb", lastSql, ex);

                string logMsg = ex.ToString() + "  " + lastSql;

                return new DbUpdateResult() { Succed = false, ErrorMsg = logMsg };
            }
        }

        /// <summary>
        /// 取出已经安装的数据库对象.
        /// </summary>
        /// <param name="cn">数据库连接</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<DbObjectRecord> SelectDbRecords(object cn)
        {
            // Type codes follow SQL Server: p procedures, tr triggers, fn scalar functions, v
            // views, U user tables. The column names of the first SELECT apply to the whole UNION,
            // so table rows carry xtype in the text column. A long definition split across several
            // syscomments rows yields several rows with the same name, and the caller's
            // FirstOrDefault takes the first.
            string sql = @"
select so.name, sm.text
from sysobjects so
	inner join syscomments sm on so.id = sm.id
where type in ('p', 'tr', 'fn', 'v')
union 
select so.name, so.xtype
from sysobjects so
WHERE so.type IN ('U')
";
            return ((IDbConnection)cn).Query<DbObjectRecord>(sql).ToList();
        }

        /// <summary>
        /// 插入已经更新的记录
        /// </summary>
        /// <param name="trans">数据库事务</param>
        /// <param name="records">数据库记录</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void InsertDbRecords(object trans, List<DbObjectRecord> records)
        {
            // An empty list returns without sending anything, since an INSERT with no VALUES rows
            // would not be valid SQL.
            if (records.Count == 0)
            {
                return;
            }

            DynamicParameters paras = new DynamicParameters();
            // Builds one multi-row INSERT. For two records the statement ends with "values
            // (@name0, @md50),(@name1, @md51)", and each row adds two numbered parameters.
            StringBuilder sb = new StringBuilder("insert into eshop_dbobjects(Name, MD5) values ");
            for (int i = 0; i < records.Count; i++)
            {
                DbObjectRecord record = records[i];

                string nameParaName = "name" + i;
                string md5ParaName = "md5" + i;
                paras.Add(nameParaName, record.Name);
                paras.Add(md5ParaName, record.MD5);
                // A comma is placed before every row except the first.
                if (i > 0)
                {
                    sb.Append(",");
                }
                sb.Append("(@" + nameParaName + ", @" + md5ParaName + ")");
            }

            ((IDbConnection)((SqlTransaction)trans).Connection).Execute(sb.ToString(), paras, (IDbTransaction)trans);
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="trans">数据库事务</param>
        /// <param name="records">数据库记录</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UpdateDbRecords(object trans, List<DbObjectRecord> records)
        {
            if (records.Count == 0)
            {
                return;
            }

            // {0} takes the MD5 parameter name and {1} takes the name parameter. For i = 0 this
            // gives "UPDATE c SET c.MD5 = @md50 FROM eshop_dbobjects c WHERE c.Name = @name0;".
            // All statements are joined by line breaks and sent as one batch.
            string sql = "UPDATE c SET c.MD5 = @{0} FROM eshop_dbobjects c WHERE c.Name = @{1};";
            DynamicParameters paras = new DynamicParameters();
            StringBuilder sb = new StringBuilder("");
            for (int i = 0; i < records.Count; i++)
            {
                DbObjectRecord record = records[i];

                string nameParaName = "name" + i;
                string md5ParaName = "md5" + i;
                paras.Add(nameParaName, record.Name);
                paras.Add(md5ParaName, record.MD5);
                sb.AppendLine(string.Format(sql, md5ParaName, nameParaName));

            }

            ((IDbConnection)((SqlTransaction)trans).Connection).Execute(sb.ToString(), paras, (IDbTransaction)trans);
        }
        /// <summary>
        /// 将一个数据集导入服务器数据库
        /// </summary>
        /// <param name="data"></param>
        /// <param name="systemType"> 各服务终端使用的 systemType 不同, 更新数据库版本时, 需要指定不同的 systemType </param>
        /// <param name="connectionString">数据库连接串</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DbUpdateResult BulkCopyToCusDBAndUpdatePoint(DownloadData data, Ixdenex.Abstracts.SystemType systemType, string connectionString)
        {

            // The external transaction is passed to SqlBulkCopy, so rolling it back undoes every
            // batch already sent.
            SqlConnection cn = new SqlConnection(connectionString);
            SqlTransaction trans = null;
            try
            {
                cn.Open();
                trans = cn.BeginTransaction();


                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(cn, SqlBulkCopyOptions.Default, trans))
                {
                    // Rows are sent 100 at a time, and the operation fails if it takes longer than
                    // 10 seconds.
                    bulkCopy.BatchSize = 100;
                    bulkCopy.BulkCopyTimeout = 10;

                    bulkCopy.DestinationTableName = data.DestTableName;

                    // Each supplied mapping is added as given. Without mappings, SqlBulkCopy
                    // matches columns by position.
                    foreach (SqlBulkCopyColumnMapping mapping in data.ColumnMappings)
                    {
                        bulkCopy.ColumnMappings.Add(mapping);
                    }

                    bulkCopy.WriteToServer(data.Data);

                }

                trans.Commit();

                return new DbUpdateResult() { Succed = true };
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }
                if (cn.State != System.Data.ConnectionState.Closed)
                {
                    cn.Close();
                }

                // No SQL text exists here, so the log entry and the error message carry only the
                // exception.
                Ixdenex.Abstracts.Logging.Logger.Error("", "UploadPoints", "", ex);

                string logMsg = ex.ToString();

                return new DbUpdateResult() { Succed = false, ErrorMsg = logMsg };
            }
        }
    }
}
