/*
 * Reads a file of length-prefixed protobuf records, each a SyncObjectType tag followed by its
 * changed-data payload, and collects one payload per type. It then applies each type's deletes and
 * upserts to SQL Server over a single connection and saves an OfflineDownloadRecord. Upserts go
 * through a work table filled by SqlBulkCopy, then either one MERGE or an update followed by an
 * insert, depending on the server's major version. Generated SQL is cached per table name on the
 * instance, and deserializer invokers are cached statically per entity type.
 */
using Dapper;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Ixdenex.eShopCore.Abstracts.DbBatchTools;
using Ixdenex.Middleware.Plugins.Components;
using Ixdenex.Middleware.Plugins.Components.DataSync;
using Ixdenex.eShopCore.SyncModels;
using Ixdenex.Abstracts.Reflection;
using System.Reflection;
using System.Text;
using System.IO;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.SyncModels;
using IMethodInvoker = Ixdenex.Abstracts.Reflection.FastMethodInvoker.IMethodInvoker;

namespace Ixdenex.Middleware.Plugins.EShopCore
{
    internal class DownloadDataSyncExecutor
    {
        /// <summary>
        /// Null until the first server version check, then reused for the rest of this instance's
        /// life, so every table on this executor takes the same MERGE or update/insert path.
        /// </summary>
        private bool? enableMerge = null;

        private class CachedSql
        {
            public CachedSql(string tmpTableName)
            {
                TempTableName = tmpTableName;
            }

            public void SetUpdate(string updateSql, string insertSql, string mergeSql)
            {
                UpdateSql = updateSql;
                InsertSql = insertSql;
                MergeSql = mergeSql;
            }
            public string UpdateSql { get; set; }
            public string InsertSql { get; set; }

            public string MergeSql { get; set; }
            public string TempTableName { get; set; }
        }

        /// <summary>
        /// Open generic DeserializeWithLengthPrefix&lt;T&gt;(Stream, PrefixStyle), closed per
        /// entity type in GetSerializeMethodInvoker.
        /// </summary>
        private static MethodInfo method = typeof(Serializer).GetMethod("DeserializeWithLengthPrefix", new Type[] { typeof(Stream), typeof(PrefixStyle) });

        /// <summary>
        /// Keyed by entity type only, so the key type passed on the first call for an entity type
        /// decides the closed generic type used afterwards.
        /// </summary>
        private static Dictionary<Type, IMethodInvoker> serializers = new Dictionary<Type, IMethodInvoker>();

        private static IMethodInvoker GetSerializeMethodInvoker(Type entityType, Type keyType)
        {
            IMethodInvoker serializer;
            if (!serializers.TryGetValue(entityType, out serializer))
            {
                // For example, entity Product with key Guid closes to
                // TableChangedDataWithTenantId<Product, Guid>.
                var type = typeof(TableChangedDataWithTenantId<,>).MakeGenericType(entityType, keyType);
                var m = method.MakeGenericMethod(type);
                serializer = FastMethodInvoker.GetInvoker(m);
                serializers.Add(entityType, serializer);
            }
            return serializer;
        }

        public async Task<OfflineDownloadRecord> SyncData(Guid taskId, string fileName, VersionFlag version)
        {
            Dictionary<SyncObjectType, ITableChangedData> dictdata = new Dictionary<SyncObjectType, ITableChangedData>();
            using (var s = File.OpenRead(fileName))
            {
                // Each pass consumes a type tag and then its payload, both Base128
                // length-prefixed; the loop stops only when the whole file has been read.
                while (s.Position != s.Length)
                {
                    SyncObjectType typeName = Serializer.DeserializeWithLengthPrefix<SyncObjectType>(s, PrefixStyle.Base128);
                    var meta = SyncObjectTypeLoader.GetDownload(typeName);
                    var serializer = GetSerializeMethodInvoker(meta.EntityType, meta.KeyType);
                    object o = serializer.Invoke(null, new object[] { s, PrefixStyle.Base128 });
                    if (o != null)
                    {
                        // A type tag that appears twice in the file makes Add throw, and a null
                        // payload is skipped.
                        dictdata.Add(typeName, (ITableChangedData)o);
                    }
                }
            }
            // Each type's changes are applied on this one connection, in the order the dictionary
            // enumerates them.
            using (var cn = (SqlConnection)DbUtil.CreateConnection())
            {
                cn.Open();

                foreach (var kv in dictdata)
                {
                    var meta = SyncObjectTypeLoader.GetDownload(kv.Key);

                    ITableChangedData changed = kv.Value;

                    await DbUpdate(cn, meta, changed);
                }
            }
            // Saved only after every type has been applied; an exception from any DbUpdate
            // propagates and no record is written.
            var syncRcd = new OfflineDownloadRecord { SyncId = taskId, CompletedTime = DateTime.Now, VersionType = version };
            SyncDbAccess.SaveDownloadRecord(syncRcd);
            return syncRcd;
        }

        private Array GetArrayByList(IList list)
        {
            var arr = Array.CreateInstance(((IDeleteKeyWithTenantId)list[0]).Key.GetType(), list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                arr.SetValue(((IDeleteKeyWithTenantId)list[i]).Key, i);
            }
            return arr;
        }


        /// <summary>
        /// Reads the major version from productversion: "10.50.1600.1" becomes "10", giving true;
        /// "9.00.5000.00" gives 9 and false; a non-numeric value also gives false.
        /// </summary>
        private bool CheckEnableMerge(SqlConnection cn)
        {
            string sql = "select serverproperty('productversion')";
            var version = cn.QueryFirst<string>(sql);
            int idx = version.IndexOf('.');
            if (idx > 0)
            {
                version = version.Substring(0, idx);
            }
            int ver;
            if (!int.TryParse(version, out ver))
            {
                return false;
            }

            return ver >= 10;
        }

        /// <summary>
        /// Column names whose lowercase form is in this list get bracketed in generated SQL, so
        /// "LineNo" becomes "[LineNo]".
        /// </summary>
        List<string> sqlKeys = new List<string>() { "lineno", "address", "Status" };
        /// <summary>
        /// Per-instance cache keyed by table name; the SQL built on first use of a table is reused
        /// for every later call.
        /// </summary>
        Dictionary<string, CachedSql> cachedSqlDic = new Dictionary<string, CachedSql>();

        private CachedSql GetCachedSql(SqlConnection cn, MssqlSyncEntityAccessor accessor, ISyncObjectTypeMeta meta)
        {
            CachedSql val;
            if (!cachedSqlDic.TryGetValue(meta.TableName, out val))
            {
                string updateSql = null;
                string insertSql = null;
                string mergeSql = null;

                // A regular table, not a #temp table, so it stays visible to each separate command
                // on the connection; e.g. "tmp_d_Orders".
                var tmpTableName = "tmp_d_" + meta.TableName;

                if (enableMerge == null)
                {
                    enableMerge = CheckEnableMerge(cn);
                }

                StringBuilder Columns = new StringBuilder();
                StringBuilder ColumnsT = new StringBuilder();

                int j = 0;
                // Columns and ColumnsT are built in the same property order so the insert column
                // list and its values line up: Id, Name, Status give "Id,Name,[Status]" and
                // "tmp.Id,tmp.Name,tmp.[Status]".
                for (j = 0; j < accessor.Properties.Length; j++)
                {
                    var p = accessor.Properties[j];
                    if (j > 0)
                    {
                        Columns.Append(",");
                        ColumnsT.Append(",");
                    }

                    string pname = p.Property.Name;
                    var lower = p.Property.Name.ToLower();
                    if (sqlKeys.Contains(lower))
                    {
                        pname = "[" + p.Property.Name + "]";
                    }
                    Columns.Append(pname);
                    ColumnsT.Append("tmp.").Append(pname);
                }

                StringBuilder SetValues = new StringBuilder();

                // The key column is left out of the SET list, and j counts only appended entries,
                // so no leading comma appears even when the key is the first property.
                j = 0;
                foreach (var p in accessor.Properties)
                {
                    if (p.Property.Name == meta.KeyColumnName)
                    {
                        continue;
                    }
                    if (j > 0)
                    {
                        SetValues.Append(",");
                    }
                    string pname = p.Property.Name;
                    var lower = p.Property.Name.ToLower();
                    if (sqlKeys.Contains(lower))
                    {
                        pname = "[" + p.Property.Name + "]";
                    }


                    SetValues.Append("t.").Append(pname).Append("=tmp.").Append(pname);
                    j++;

                }

                // Only mergeSql is set on this path; UpdateSql and InsertSql stay null, which is
                // what DbUpdate tests to choose its path.
                if (enableMerge.Value)
                {
                    StringBuilder sbMergeSql = new StringBuilder();
                    sbMergeSql.Append("merge into ").Append(meta.TableName).AppendLine(" as t ")
                    .Append("using ").Append(tmpTableName).AppendLine(" as tmp")
                    .Append("on tmp.").Append(meta.KeyColumnName).Append("=t.").AppendLine(meta.KeyColumnName)
                    .Append("when matched then update set ").AppendLine(SetValues.ToString())
                    .Append("when not matched then insert(").Append(Columns).AppendLine(")")
                    .Append("values(").Append(ColumnsT.ToString()).AppendLine(");");
                    mergeSql = sbMergeSql.ToString();
                }
                else
                {
                    // Update joins on the key column, while the insert uses a left join with
                    // "t.key is null", so only temp rows with no match in the target are inserted.
                    StringBuilder sbUpdateSql = new StringBuilder("update t set  ");
                    sbUpdateSql.AppendLine(SetValues.ToString())
                    .Append("from ").Append(meta.TableName).Append(" t inner join ").Append(tmpTableName).Append(" tmp ")
                    .Append(" on t.").Append(meta.KeyColumnName).Append("=tmp.").Append(meta.KeyColumnName);
                    updateSql = sbUpdateSql.ToString();

                    StringBuilder sbInsertSql = new StringBuilder();
                    sbInsertSql.Append("insert into ").Append(meta.TableName).Append("(").Append(Columns).AppendLine(")");
                    sbInsertSql.Append("select ").AppendLine(ColumnsT.ToString())
                    .Append(" from ").Append(tmpTableName).Append(" tmp left join ").Append(meta.TableName).Append(" t")
                    .Append(" on tmp.").Append(meta.KeyColumnName).Append("=t.").Append(meta.KeyColumnName)
                    .Append(" where t.").Append(meta.KeyColumnName).Append(" is null");
                    insertSql = sbInsertSql.ToString();
                }
                val = new CachedSql(tmpTableName);
                val.SetUpdate(updateSql, insertSql, mergeSql);

                cachedSqlDic.Add(meta.TableName, val);
            }

            return val;

        }

        private async Task DbUpdate(SqlConnection cn, ISyncObjectTypeMeta meta, ITableChangedData changed)
        {
            // The version is checked here before GetCachedSql so the flag is set even on a cache
            // hit.
            if (enableMerge == null)
            {
                enableMerge = CheckEnableMerge(cn);
            }

            // A null or empty Updated or Deleted list simply skips that part, so a payload with
            // neither does nothing beyond building the cached SQL.
            bool hasUpdateRows = changed.Updated != null && changed.Updated.Count > 0;
            bool hasDeleteRows = changed.Deleted != null && changed.Deleted.Count > 0;

            var accessor = MssqlSyncEntityAccessor.Get(meta.EntityType);

            var val = GetCachedSql(cn, accessor, meta);
            DataTable dtData = null;

            if (hasUpdateRows)
            {
                // DataTable columns cannot be Nullable<T>, so enums are reduced to their
                // underlying type and nullables are unwrapped; null values are stored as DBNull.
                dtData = new DataTable();

                foreach (var p in accessor.Properties)
                {
                    var propType = p.Property.PropertyType;
                    if (p.IsEnumOrNullableEnumType)
                    {
                        propType = p.UnderlyingType;
                    }

                    if ((propType.IsGenericType) && (propType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                    {
                        propType = propType.GetGenericArguments()[0];
                    }
                    dtData.Columns.Add(p.Property.Name, propType);
                }

                foreach (var d in changed.Updated)
                {
                    DataRow rw = dtData.NewRow();

                    foreach (var p in accessor.Properties)
                    {
                        var obj = p.Accessor.GetValue(d);

                        rw[p.Property.Name] = obj ?? DBNull.Value;
                    }
                    dtData.Rows.Add(rw);
                }
            }

            // Deletes run before the upsert, so a key that is both deleted and updated in one
            // payload ends up present with the updated values.
            if (hasDeleteRows)
            {
                Array deleteIds = GetArrayByList(changed.Deleted);
                // The key array is bound as a parameter list, while the table and key column names
                // are placed directly into the SQL text.
                var sql = $"delete from {meta.TableName} where {meta.KeyColumnName} in @ids";
                DbUtil.Execute(cn, sql, new { ids = deleteIds });
            }

            if (dtData != null)
            {
                var dropTmp = $"if object_id(N'{val.TempTableName}', N'U') is not null drop table {val.TempTableName};";
                // Recreates the work table empty with the target's columns; SqlBulkCopy without
                // column mappings matches by ordinal, so the property order must match the table's
                // column order.
                var createTmp = $"select top 0 * into {val.TempTableName} from {meta.TableName};";
                DbUtil.Execute(cn, dropTmp + createTmp);

                using (var sbc = new SqlBulkCopy(cn))
                {
                    // Timeout is in seconds.
                    sbc.BulkCopyTimeout = 2000;
                    sbc.DestinationTableName = val.TempTableName;
                    sbc.WriteToServer(dtData);
                }

                // The primary key is added after the bulk load; duplicate keys in Updated make
                // this statement fail before any merge or update runs.
                var  KeyTmp = $"alter table {val.TempTableName} add CONSTRAINT pk_{val.TempTableName} primary key({meta.KeyColumnName});";
                DbUtil.Execute(cn, KeyTmp);
                if (val.MergeSql != null)
                {
                    DbUtil.Execute(cn, val.MergeSql);
                }
                else
                {
                    DbUtil.Execute(cn, val.UpdateSql);

                    DbUtil.Execute(cn, val.InsertSql);
                }

                // The work table is dropped only when every step before it succeeds; after a
                // failure it stays until the next DbUpdate for that table drops it before
                // recreating it.
                cn.Execute(dropTmp);

            }
        }
    }



}
