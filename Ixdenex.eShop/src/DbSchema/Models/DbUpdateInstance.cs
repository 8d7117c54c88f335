/*
 * Base for a database update set: subclasses override the protected getters to supply views,
 * functions, procedures and versioned SQL collections, which the public methods flatten into
 * ordered lists. GetDbObjects returns views, then functions, then procedures. GetUpdateSqlList
 * keeps collections newer than a given version and reports the highest version it kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.eShop.DbSchema.Models
{
    public abstract class DbUpdateInstance
    {
        /// <summary>
        /// function info
        /// </summary>
        protected virtual List<FunctionInfo> GetFunctions() { return new List<FunctionInfo>(); }

        /// <summary>
        /// procedure info
        /// </summary>
        protected virtual List<ProcedureInfo> GetProcdures() { return new List<ProcedureInfo>(); }

        /// <summary>
        /// view info
        /// </summary>
        protected virtual List<ViewInfo> GetViews() { return new List<ViewInfo>(); }

        /// <summary>
        /// sql info
        /// </summary>
        protected virtual List<SqlUpdateCollection> GetSqlUpdateCollections() { return new List<SqlUpdateCollection>(); }

        /// <summary>
        /// db创建的对象
        /// </summary>
        public List<DbObject> GetDbObjects()
        {
            var returnValue = new List<DbObject>();
            // Group order is fixed whatever the ExecuteIndex values are, so an index only orders
            // items within its own group.
            var views = GetViews().OrderBy(a=>a.ExecuteIndex).ToList();
            returnValue.AddRange(views);
            var functions = GetFunctions().OrderBy(a => a.ExecuteIndex).ToList();
            returnValue.AddRange(functions);
            var procedures = GetProcdures().OrderBy(a => a.ExecuteIndex).ToList();
            returnValue.AddRange(procedures);
            return returnValue;
        }

        /// <summary>
        /// 获取执行的Sql
        /// </summary>
        public List<SqlUpdateInfo> GetUpdateSqlList(int lastUpdateVersion, out int maxVersion)
        {
            var list = GetSqlUpdateCollections().Where(a => a.Version > lastUpdateVersion).ToArray();
            // Version 9999 never counts toward maxVersion: lastUpdateVersion 3 with versions 2, 4,
            // 5 and 9999 keeps 4, 5 and 9999, and gives maxVersion 5.
            var versionList=list.Select(a => a.Version).Where(a => a != 9999).ToArray();
            if (versionList.Length == 0) maxVersion = 0;
            else maxVersion = versionList.Length > 0 ? versionList.Max() : 0;
            var returnValue = new List<SqlUpdateInfo>();
            // Collections are joined in the order the getter returns them, not by version, and
            // ExecuteIndex sorts only within one collection.
            foreach (var item in list)
            {
                returnValue.AddRange(item.GetUpdateSqlList().OrderBy(a => a.ExecuteIndex).ToArray());
            }
            return returnValue;
        }
    }
}
