/*
 * Drives a one-pass schema update through abstract hooks that a provider subclass implements.
 * RunUpdate makes sure the record table exists and reads the stored object records and version. It
 * then asks the DbUpdateInstance for update SQL from that version, validates and executes it, and
 * saves the highest version. Next it compares each declared DbObject's create-SQL MD5 with its
 * stored record, recreates only new or changed objects, and saves the changed records.
 * OnBeforeUpdate runs before any update SQL; failures after it, and exceptions thrown anywhere, go
 * through OnUpdateError, and success ends in OnUpdateCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Abstracts.DbUpdate
{
    public abstract class DbUpdator
    {
        /// <summary>
        /// Shared fallback for when EnsureDbObjectTable returns false but leaves its out exception
        /// null, so CreateError still receives an exception.
        /// </summary>
        static Exception unknownException=new Exception("未知错误");

        /// <summary>
        /// 创建DbObject表结构
        /// </summary>
        protected abstract bool EnsureDbObjectTable(out Exception ex);


        /// <summary>
        /// 查询数据库存在的DbObject列表
        /// </summary>
        protected abstract List<DbObjectRecord> SelectDbDataRecords(out Exception ex);

        /// <summary>
        /// 获取数据库版本
        /// </summary>
        protected abstract DbVer GetDbVersion(out Exception ex);

        /// <summary>
        /// 保存版本
        /// </summary>
        /// <param name="dbVer"></param>
        protected abstract void SaveDbVersion(DbVer dbVer);

        /// <summary>
        /// 保存数据中记录的DbObject
        /// </summary>
        /// <param name="insertRecords"></param>
        /// <param name="updateRecords"></param>
        protected abstract void SaveDbRecords(List<DbObjectRecord> insertRecords, List<DbObjectRecord> updateRecords);

        /// <summary>
        /// 执行一条更新语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        protected abstract bool ExecuteUpdateSql(UpdateSql sql, out Exception ex);


        /// <summary>
        /// 更新数据库对象
        /// </summary>
        /// <param name="dbObject"></param>
        /// <returns></returns>
        protected abstract bool UpdateDbObject(DbObject dbObject,DbObjectRecord rec, out Exception ex);

        /// <summary>
        /// OnBeforeUpdate runs once, after the update SQL list is built and before any update SQL
        /// or object change; OnUpdateCompleted runs only after records are saved, so subclasses can
        /// pair setup and teardown around the whole update.
        /// </summary>
        protected abstract void OnBeforeUpdate();
        protected abstract void OnUpdateError(Exception ex);
        protected abstract void OnUpdateCompleted();

        /// <summary>
        /// Stores the settings and the instance that supplies both the versioned update SQL and the
        /// declared DbObjects; no null checks are made here.
        /// </summary>
        public DbUpdator(DbUpdatorOptions options,DbUpdateInstance instance)
        {
            this.Options = options;
            this.UpdateInstance = instance;
        }

        /// <summary>
        /// Value holder pairing a success flag with either a result or the exception that occurred.
        /// </summary>
        public struct InvokeResult<T>
        {
            public bool Succed { get; set; }
            public T Result { get; set; }
            public Exception Exception { get; set; }
        }
        protected DbUpdatorOptions Options { get; }
        protected DbUpdateInstance UpdateInstance { get; }

        
        /// <summary>
        /// 执行更新
        /// </summary>
        /// <returns></returns>
        public DbUpdateResult RunUpdate()
        {
            Exception ex = null;
            string message;
            // Holds the name of the step in progress so an error result reports where it failed;
            // in the loops it also carries the version and index or the object name.
            string log = "";
            try
            {
                //确保DbObject表存在
                log = "EnsureDbObjectTable";
                // This hook signals failure through its return value, while the two reads below
                // signal failure through a non-null out exception.
                if (false == EnsureDbObjectTable(out ex))
                    return DbUpdateResult.CreateError(ex??unknownException,log);//操作错误

                //获取数据库g当前记录的DbObject
                log = "SelectDbDataRecords";
                var dbRecords = SelectDbDataRecords(out ex);
                if (ex != null)
                    return DbUpdateResult.CreateError(ex, log);//操作错误

                //获取数据库记录的数据库版本
                log = "GetDbVersion";
                var dbVer = GetDbVersion(out ex);
                if (ex != null)
                    return DbUpdateResult.CreateError(ex, log);//操作错误

                //获取待执行的更新Sql语句
                log = "GetUpdateSqlList";
                // maxVer is the version saved after all SQL runs; an empty list with a message is
                // an error, while an empty list without one just means there is nothing to run.
                var sqllist=UpdateInstance.GetUpdateSqlList(Options.SystemType, dbVer, out var maxVer, out message);
                if (sqllist.Count == 0 && !string.IsNullOrEmpty(message))
                    return DbUpdateResult.CreateError(new Exception(message), log);//操作错误
                // Subclasses may change the list here before it is validated and run; the MSSql
                // updator removes entries.
                OnSqlListCreated(dbVer, maxVer, sqllist);

                OnBeforeUpdate();
                
                //执行更新策略
                if (sqllist != null && sqllist.Count > 0)
                {
                    //验证语句合理性
                    log = "ValidateSqlList";
                    // Validation happens after OnBeforeUpdate, so a rejected list still goes
                    // through OnUpdateError.
                    if (false == ValidateSqlList(sqllist, out message))
                    {
                        ex = new Exception(message);
                        OnUpdateError(ex);
                        return DbUpdateResult.CreateError(ex, log);//操作错误
                    }

                    var baseLog = "ExecuteUpdateSql";
                    foreach (var sql in sqllist)
                    {
                        // For an entry with Version 3 and ExecuteIndex 2 this gives
                        // "ExecuteUpdateSql [ver:3, subVer:2]".
                        log = $"{baseLog} [ver:{sql.Version}, subVer:{sql.ExecuteIndex}]";
                        if (false == ExecuteUpdateSql(sql, out ex))
                        {
                            OnUpdateError(ex);
                            return DbUpdateResult.CreateError(ex, log);//操作错误
                        }
                    }

                    //记录数据库为最高版本
                    SaveDbVersion(maxVer);
                }

                //获取所有的DbObject
                var allDbObjects = UpdateInstance.GetDbObjects(Options.SystemType);
                // An empty object list skips validation and falls through to a loop that does
                // nothing.
                if(allDbObjects.Count>0)
                {
                    //验证DbObject可用性
                    log = "ValidateDbObjects";
                    if (false == ValidateDbObjects(allDbObjects, out message))
                    {
                        ex = new Exception(message);
                        OnUpdateError(ex);
                        return DbUpdateResult.CreateError(ex, log);//操作错误
                    }
                }

                var insertRecords = new List<DbObjectRecord>();
                var updateRecords = new List<DbObjectRecord>();
                var optLog = "InsertOrUpdate DbObject";
                // Objects run in ascending ExecuteIndex, so lower indexes are created first
                // whatever their order in the list.
                foreach(var dbObj in allDbObjects.OrderBy(a=>a.ExecuteIndex))
                {                   
                    //获取对比当前对象
                    var rec = dbRecords.FirstOrDefault(a => a.Name == dbObj.Name.Trim());
                    if (rec == null)
                    {
                        rec = new DbObjectRecord
                        {
                            Name = dbObj.Name.Trim(),
                            MD5 = dbObj.GetCreateSQLMD5()
                        };
                        insertRecords.Add(rec);
                    }
                    else
                    {
                        var newMd5 = dbObj.GetCreateSQLMD5();
                        // A matching MD5 skips the object completely: no drop, no create and no
                        // record write.
                        if (rec.MD5 == newMd5)
                            continue;//无需更新
                        // The record from dbRecords is changed in place before UpdateDbObject
                        // runs, and that same instance is saved later.
                        rec.MD5 = newMd5;
                        updateRecords.Add(rec);
                    }

                    log = optLog + " [name:" + dbObj.Name + "]";
                    if (false == UpdateDbObject(dbObj, rec, out ex))
                    {
                        OnUpdateError(ex);
                        return DbUpdateResult.CreateError(ex, log);//操作错误
                    }
                }

                //保存更新的记录
                if (updateRecords.Count > 0 || insertRecords.Count > 0)
                    SaveDbRecords(insertRecords, updateRecords);
                
                OnUpdateCompleted();

                return DbUpdateResult.CreateSucced();//成功！
            }
            catch (Exception exx)
            {
                // Any exception from a hook or from the instance ends the run here with the last
                // step name; OnUpdateError is called even if OnBeforeUpdate never ran.
                ex = exx;
                OnUpdateError(ex);
                return DbUpdateResult.CreateError(exx, log);//操作错误
            }
        }

        /// <summary>
        /// No-op by default; overrides may filter or reorder the list in place.
        /// </summary>
        protected virtual void OnSqlListCreated(DbVer dbVer, DbVer maxVer, List<UpdateSql> sqllist)
        {
        }
        /// <summary>
        /// Rejects the first duplicate Name or the first duplicate ExecuteIndex across all objects;
        /// names are compared untrimmed and case-sensitively by the default string comparer.
        /// </summary>
        protected virtual bool ValidateDbObjects(List<DbObject> dbOjects,out string errMsg)
        {
            errMsg = null;
            var nameSet = new HashSet<string>();
            var idxSet = new HashSet<int>();
            foreach(var obj in dbOjects)
            {
                if (false == nameSet.Add(obj.Name))
                {
                    errMsg = "重复命名了多个名为" + obj.Name + "的对象";
                    return false;
                }
                if (false == idxSet.Add(obj.ExecuteIndex))
                {
                    errMsg = $"重复定义了多个ExecuteIndex为{obj.ExecuteIndex}的对象";
                    return false;
                }
            }

            return true;
        }
        protected virtual bool ValidateSqlList(List<UpdateSql> sqllist,out string errMsg)
        {
            errMsg = "";
            // Starting at -1 makes the first entry always begin a new version run.
            int ver = -1;
            var set = new HashSet<int>();
            foreach(var sql in sqllist)
            {
                // The index set is reset whenever Version differs from the previous entry, so
                // ExecuteIndex must be unique only within each consecutive run of one version; for
                // example, versions 1,1,2 with indexes 1,2,1 pass, and versions 1,1 with indexes
                // 1,1 fail.
                if (sql.Version != ver)
                {
                    ver = sql.Version;
                    set.Clear();
                }

                if (false == set.Add(sql.ExecuteIndex))
                {
                    errMsg = $"版本为{sql.Version}的更新集中，重复定义了ExecuteIndex为{sql.ExecuteIndex}的更新语句";
                    return false;
                }
            }
            return true;
        }
    }
}
