/*
 * Resolves, for each sync object type, an upload version string, a download version string and an
 * upload REPLACE statement; each is computed once and then served from its own static cache. A
 * version lookup finds the object type's descriptor in SyncObjectTypeLoader's upload or download
 * list, creates the entity type with its parameterless constructor, and calls its public
 * GetVersion method by reflection. A missing descriptor, a missing method or a null result throws
 * NotSupportedException.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixdenex.eShopCore.SyncModels;


namespace Ixdenex.eShopCore.Abstracts.DbBatchTools
{
    /// <summary>
    /// 同步对象的文本事件脚本生成器
    /// </summary>
    public class SyncEntityVersionAccessor
    {
        private static ConcurrentDictionary<SyncObjectType, Lazy<string>> UploadVersionCaches = new ConcurrentDictionary<SyncObjectType, Lazy<string>>();
        private static ConcurrentDictionary<SyncObjectType, Lazy<string>> DownloadVersionCaches = new ConcurrentDictionary<SyncObjectType, Lazy<string>>();
        private static ConcurrentDictionary<SyncObjectType, Lazy<string>> UploadSqlCaches = new ConcurrentDictionary<SyncObjectType, Lazy<string>>();

        public static string GetUploadVersion(SyncObjectType objectType)
        {
            // Lazy caches exceptions as well as results, so a type that fails here fails the same
            // way on every later call without retrying.
            return UploadVersionCaches.GetOrAdd(objectType, t => new Lazy<string>(() =>
            {
                var data = SyncObjectTypeLoader.GetUploadObjectTypes().FirstOrDefault(a => a.ObjectType == t);
                if (data == null)
                {
                    throw new NotSupportedException("不支持的请求");
                }
                object ins = Activator.CreateInstance(data.EntityType);
                object version = (data.EntityType.GetMethod("GetVersion")?.Invoke(ins, null));
                if (version != null)
                {
                    // A non-string result throws InvalidCastException instead.
                    return (string)version;
                }
                else
                {
                    throw new NotSupportedException("不支持的请求");
                }
            })).Value;
        }
        /// <summary>
        /// Same steps as GetUploadVersion, but over the download list with its own cache.
        /// </summary>
        public static string GetDownloadVersion(SyncObjectType objectType)
        {
            return DownloadVersionCaches.GetOrAdd(objectType, t => new Lazy<string>(() =>
            {
                var data = SyncObjectTypeLoader.GetDownloadObjectTypes().FirstOrDefault(a => a.ObjectType == t);
                if (data == null)
                {
                    throw new NotSupportedException("不支持的请求");
                }
                object ins = Activator.CreateInstance(data.EntityType);
                object version = (data.EntityType.GetMethod("GetVersion")?.Invoke(ins, null));
                if (version != null)
                {
                    return (string)version;
                }
                else
                {
                    throw new NotSupportedException("不支持的请求");
                }
            })).Value;
        }
        public static string GetReplaceSql(SyncObjectType objectType)
        {
            return UploadSqlCaches.GetOrAdd(objectType, t => new Lazy<string>(() =>
            {
                var data = SyncObjectTypeLoader.GetUploadObjectTypes().FirstOrDefault(a => a.ObjectType == t);
                if (data == null)
                {
                    throw new NotSupportedException("不支持的请求");
                }
                // Only public instance properties become columns, in reflection order, and each
                // column is bound by a parameter of the same name prefixed with @.
                var properties = data.EntityType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(ap => ap.Name).ToList();
                var values = properties.Select(aq => "@" + aq).ToList();
                var sb = new StringBuilder();
                // E.g. a table T with properties Id and Name yields: replace into T (Id,Name)
                // values (@Id,@Name);
                sb.Append("replace into ").Append(data.TableName).Append(" (").Append(string.Join(",", properties)).Append(")")
                    .Append(" values").Append(" (").Append(string.Join(",", values)).Append(");");
                return sb.ToString();
            })).Value;
        }
    }
}
