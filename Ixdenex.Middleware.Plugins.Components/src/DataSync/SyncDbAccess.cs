/*
 * Reads and writes the offline-sync bookkeeping tables and collects incremental changes for one
 * table. GetChangedData queries a table's rows and deleted keys at or after a task's saved times.
 * It returns them with a ChangedDataExtra holding the point the next query should resume from.
 * That type mirrors the MaxUpdateTime, MaxUpdateKeys, MaxDeleteTime and MaxDeleteKeys values
 * SaveOfflineSyncPoint writes per object type. GetOfflineSyncPoint loads a sync point with its
 * details and purges older ones, and the download-record methods read and insert per-version
 * completion records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.SyncModels;
using Ixdenex.eShopCore.SyncModels;
using System.IO;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System.Threading;

namespace Ixdenex.Middleware.Plugins.Components.DataSync
{
    /// <summary>
    /// Marks how far GetChangedData got: the resume time for updates and for deletes, plus, when
    /// rows share exactly that time, a key string so the next run can drop the ones already
    /// returned.
    /// </summary>
    public class ChangedDataExtra
    {
        public DateTime? MaxUpdateTime { get; set; }
        public string MaxUpdateKeys { get; set; }
        public DateTime? MaxDeleteTime { get; set; }
        public string MaxDeleteKeys { get; set; }
        /// <summary>
        /// True when MaxUpdateTime, MaxUpdateKeys or MaxDeleteTime is set; a freshly constructed
        /// instance returns false.
        /// </summary>
        public bool IsValid()
        {
            return MaxUpdateTime != null || MaxUpdateKeys != null || MaxDeleteTime != null ||
                MaxUpdateKeys != null;
        }
    }

    public class _TableDataResult
    {
        public MemoryStream Stream { get; set; }
        public int RowsChanged { get; set; }
        public int RowsDeleted { get; set; }
        public ChangedDataExtra Extra { get; set; }
    }

    public static class SyncDbAccess
    {
        /// <summary>
        /// Both SELECTs run in one batch, and the detail result set is read only when the header
        /// row exists. Details are keyed by ObjectType, so two detail rows with the same ObjectType
        /// make ToDictionary throw.
        /// </summary>
        public static OfflineSyncPoint GetOfflineSyncPoint(Guid syncId)
        {
            var sql = @"select * from esc_syncpoint where SyncId=@SyncId;
                select * from esc_syncpoint_detail where SyncId=@SyncId";
            OfflineSyncPoint sp = null;
            using (var conn = DbUtil.CreateConnection())
            {
                DbUtil.QueryMultiple(conn, r =>
                {
                    sp = r.ReadFirstOrDefault<OfflineSyncPoint>();
                    if (sp != null)
                    {
                        var details = r.Read<OfflineSyncPointDetail>().ToDictionary(a => a.ObjectType, a => a);
                        sp.Details = details;

                    }
                }, sql, new { SyncId = syncId });
                // Once a sync point is found, every sync point created before it is deleted with
                // its details, and detail rows left without a header are removed too, on the same
                // connection; an unknown syncId changes nothing and returns null.
                if (sp != null)
                {
                    sql = @"delete from esc_syncpoint_detail where SyncId in (select SyncId from esc_syncpoint where CreateTime<@CreateTime)
                        delete from esc_syncpoint where CreateTime<@CreateTime
                        delete from esc_syncpoint_detail where SyncId not in(select SyncId from esc_syncpoint)";
                    DbUtil.Execute(conn, sql, new { CreateTime = sp.CreateTime });
                }
                return sp;
            }
        }

        /// <summary>
        /// Changes only the Status column of the matching sync point; an unknown syncId updates no
        /// rows.
        /// </summary>
        public static void UpdateSyncStatus(Guid syncId, OfflineSyncPointStatus status)
        {
            var sql = "update esc_syncpoint set Status=@Status where SyncId=@SyncId";
            DbUtil.Execute(null, sql, new { Status = status, SyncId = syncId });
        }

        public static void SaveOfflineSyncPoint(OfflineSyncPoint osp)
        {
            var para = new Dapper.DynamicParameters();
            var sql = new StringBuilder();
            para.Add("SyncId", osp.SyncId);
            para.Add("CreateTime", osp.CreateTime);
            para.Add("Status", osp.Status);
            para.Add("VersionType", osp.VersionType);
            sql.AppendLine("insert into esc_syncpoint(SyncId, CreateTime, Status,VersionType) values(@SyncId, @CreateTime,@Status,@VersionType)");
            int index = 0;
            foreach (var d in osp.Details.Values)
            {
                var col1 = "ObjectType" + (index + 1);
                var col2 = "MaxUpdateTime" + (index + 1);
                var col3 = "MaxUpdateKeys" + (index + 1);
                var col4 = "MaxDeleteTime" + (index + 1);
                var col5 = "MaxDeleteKeys" + (index + 1);
                para.Add(col1, d.ObjectType);
                para.Add(col2, d.MaxUpdateTime);
                para.Add(col3, d.MaxUpdateKeys);
                para.Add(col4, d.MaxDeleteTime);
                para.Add(col5, d.MaxDeleteKeys);
                sql.AppendLine("insert into esc_syncpoint_detail(SyncId,ObjectType,MaxUpdateTime,MaxUpdateKeys,MaxDeleteTime,MaxDeleteKeys)");
                sql.AppendLine("values(@SyncId,@" + col1 + ",@" + col2 + ",@" + col3 + ",@" + col4 + ",@" + col5 + ")");
                index++;
            }
            DbUtil.Execute(null, sql.ToString(), para);
        }

        /// <summary>
        /// Returns the rows changed at or after task.UpdateTime and the deleted keys at or after
        /// task.DeleteTime, plus the resume point. The first item is null when nothing changed, but
        /// extra is still filled so the caller can advance.
        /// </summary>
        public static (TableChangedData<TEntity, TKey> updated, ChangedDataExtra extra) GetChangedData<TEntity, TKey>(
           TableSyncTask<TEntity, TKey> task)
            where TEntity : ISyncEntity<TKey>
        {
            DateTime now;
            List<TEntity> updated;
            List<KeyValuePair<string, DateTime>> deleted;
            ChangedDataExtra extra;
            // Each pass rebuilds the query and all state from scratch; a pass repeats only when
            // the keys at a resume time exceed 150 characters.
            while (true)
            {
                var p = new Dapper.DynamicParameters();
                StringBuilder sql = new StringBuilder();
                // The database clock, read in the same batch as the data, becomes the resume point
                // when it is later than the newest returned row.
                sql.AppendLine("select getdate();");
                sql.Append("select * from ").Append(task.TableCode);
                if (task.UpdateTime != null)
                {
                    // Uses >= so rows written in the same tick as the last resume time are not
                    // lost; the UpdateKeys filter below removes the ones already sent.
                    sql.Append(" where ").Append(task.UpdateTimeColumn).Append(">=@UpdateTime");
                    p.Add("UpdateTime", task.UpdateTime.Value);
                }
                sql.AppendLine(";");
                sql.Append("select KeyVal 'Key', DeleteTime 'Value' from esc_deleted_keys where ObjectType=@ObjectType");
                p.Add("ObjectType", task.DeleteType);
                if (task.DeleteTime != null)
                {
                    sql.Append(" and DeleteTime>=@DeleteTime");
                    p.Add("DeleteTime", task.DeleteTime.Value);
                }
                sql.AppendLine(";");
                updated = null;
                deleted = null;
                extra = new ChangedDataExtra();
                now = default(DateTime);
                DbUtil.QueryMultiple(null, reader =>
                {
                    now = reader.ReadFirst<DateTime>();
                    updated = reader.Read<TEntity>().ToList();
                    deleted = reader.Read<KeyValuePair<string, DateTime>>().ToList();
                }, sql.ToString(), p);

                // Drops rows whose key was recorded at the last resume point and whose update time
                // still equals it. For example, with UpdateTime 10:00:05 and UpdateKeys [A], row A
                // at 10:00:05 is removed, while A at 10:00:07 stays.
                if (updated != null && updated.Count > 0 && task.UpdateKeys != null && task.UpdateKeys.Length > 0)
                {
                    foreach (var k in task.UpdateKeys)
                    {
                        var u = updated.FirstOrDefault(a => a.GetKey().Equals(k));
                        if (u != null && task.UpdateTime != null && u.GetUpdateTime() == task.UpdateTime.Value)
                            updated.Remove(u);
                    }
                }
                var maxUpdateTime = updated?.Count > 0 ? updated.Max(a => a.GetUpdateTime()) : default(DateTime);
                // If getdate() is past the newest row, the resume point is the server time and no
                // keys are kept. This also holds when no rows came back, because the default time
                // is DateTime.MinValue. Otherwise the resume point is the newest row time, and the
                // keys of rows at exactly that time are kept.
                if (now > maxUpdateTime)
                {
                    extra.MaxUpdateTime = now;
                }
                else
                {
                    extra.MaxUpdateTime = maxUpdateTime;
                    var maxUpdateKeys = updated.Where(a => a.GetUpdateTime() == extra.MaxUpdateTime.Value)
                    .Select(a => a.GetKey()).ToArray();
                    extra.MaxUpdateKeys = KeysUtility.GetStringByKeys(maxUpdateKeys);
                    // A key string over 150 characters is not kept; the pass sleeps 1 ms and
                    // re-queries, so a later getdate() can pass the newest row time and make the
                    // keys unnecessary.
                    if (extra.MaxUpdateKeys?.Length > 150)
                    {
                        Thread.Sleep(1);
                        continue;
                    }
                }
                // Same de-duplication for deleted keys, matched on key and the previous
                // DeleteTime.
                if (deleted != null && deleted.Count > 0 && task.DeleteKeys != null && task.DeleteKeys.Length > 0)
                {
                    foreach (var k in task.DeleteKeys)
                    {
                        var u = deleted.FirstOrDefault(a => a.Key.Equals(k));
                        if (task.DeleteTime != null && u.Value == task.DeleteTime.Value)
                            deleted.Remove(u);
                    }
                }
                var maxDeleteTime = deleted?.Count > 0 ? deleted.Max(a => a.Value) : default(DateTime);
                // As with updates, a server time past the newest delete ends the loop without
                // keys.
                if (now > maxDeleteTime)
                {
                    extra.MaxDeleteTime = now;
                    break;
                }
                extra.MaxDeleteTime = maxDeleteTime;
                var maxDeletedKeys = deleted.Where(a => a.Value == extra.MaxDeleteTime.Value).Select(a => a.Key).ToArray();
                extra.MaxDeleteKeys = KeysUtility.GetStringByKeys(maxDeletedKeys);
                if (extra.MaxDeleteKeys?.Length > 150)
                {
                    Thread.Sleep(1);
                    continue;
                }
                break;
            }
            if ((updated == null || updated.Count == 0) && (deleted == null || deleted.Count == 0))
                return (null, extra);
            return (new TableChangedData<TEntity, TKey>
            {
                Updated = updated,
                Deleted = deleted == null ? null : KeysUtility.GetKeys<TKey>(deleted.Select(a => a.Key).ToArray())
            }, extra);
        }

        /// <summary>
        /// Newest sync point for the version by CreateTime whose Status is not 0; null when none
        /// matches.
        /// </summary>
        public static OfflineSyncPoint GetLatestOfflineSyncPoint(VersionFlag version)
        {
            var sql = "select top 1 * from esc_syncpoint where status<> 0 and VersionType=@VersionType order by CreateTime desc";
            return DbUtil.QueryFirstOrDefault<OfflineSyncPoint>(null, sql, new { VersionType = version });
        }

        public static OfflineDownloadRecord GetLatestDownloadRecord(VersionFlag version)
        {
            // The first SQL line is a T-SQL comment, so only the SELECT runs, returning the newest
            // download record for the version by CompletedTime.
            var sql = $@"
            -- delete * from esc_download_rec where CompletedTime
            select top 1 * from esc_download_rec where VersionType=@VersionType order by CompletedTime desc;";
            return DbUtil.QueryFirstOrDefault<OfflineDownloadRecord>(null, sql, new { VersionType = version });
        }

        public static void SaveDownloadRecord(OfflineDownloadRecord rec)
        {
            // The NOT EXISTS guard makes repeated saves for the same SyncId insert nothing; the
            // parameters are bound from rec's SyncId, CompletedTime and VersionType.
            var sql = " if not exists (select 1 from esc_download_rec where  SyncId = @SyncId) insert into esc_download_rec(SyncId,CompletedTime,VersionType) values(@SyncId,@CompletedTime,@VersionType)";
            DbUtil.QueryFirstOrDefault<OfflineDownloadRecord>(null, sql, rec);
        }
    }
}
