/*
 * Builds the ordered list of SQL statements a database still has to run to reach the newest
 * schema. A subclass supplies versioned UpdateSqlCollection sets. GetUpdateSqlList checks that
 * their version numbers are positive and distinct, and keeps the sets at or above the current
 * major version. It then drops statements already applied, stamps each kept statement with its
 * set's version, and reports the highest version reached through maxVer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.Abstracts.DbUpdate.Models
{
    public abstract class DbUpdateInstance
    {
        protected abstract List<UpdateSqlCollection> GetSqlUpdateCollections();

        /// <summary>
        /// 获取对象列表
        /// </summary>
        /// <param name="systemType"></param>
        /// <returns></returns>
        public abstract List<DbObject> GetDbObjects(SystemType systemType);

        /// <summary>
        /// On any validation error errMsg is set and an empty list is returned, so callers must
        /// check errMsg before using the list.
        /// </summary>
        public List<UpdateSql> GetUpdateSqlList(SystemType systemType, DbVer dbVer, out DbVer maxVer, out string errMsg)
        {
            errMsg = null;
            maxVer = new DbVer { Ver = 0, SubVer = 0 };
            List<UpdateSql> result = new List<UpdateSql>();
            var allVersions = GetSqlUpdateCollections();

            #region 检测版本冲突

            HashSet<int> vers = new HashSet<int>();
            foreach (var a in allVersions)
            {
                if (a.Version < 1)
                {
                    errMsg = "更新集定版本号必须大于0";
                }
                if (vers.Add(a.Version) == false)
                {
                    errMsg = string.Format("不同的更新集定义了相同的版本号{0}", a.Version);
                }
                // Both checks run before this test, so a set that fails both reports the
                // duplicate-version message.
                if (errMsg != null)
                {
                    return result;
                }
            }

            #endregion

            // Sets below the current major version are fully applied, but the set equal to it may
            // still hold unapplied statements, which is why >= is used.
            var tempUpgrader = allVersions.Where(a => a.Version >= dbVer.Ver).OrderBy(a => a.Version).ToList();

            if (tempUpgrader.Count == 0)
                return result;

            #region 处理需要更新的

            for (var i = 0; i < tempUpgrader.Count; i++)
            {
                var v = tempUpgrader[i].GetUpdateSqlList(systemType).OrderBy(a => a.ExecuteIndex);
                int verChange = tempUpgrader[i].Version; //当前更新集的目标版本
                // The same hash set is reused here, so duplicate ExecuteIndex values are detected
                // within one collection only.
                vers.Clear();
                foreach (var item in v)
                {
                    if (vers.Add(item.ExecuteIndex) == false)
                    {
                        errMsg = string.Format("版本为{0}的更新集，定义了重复的ExecuteIndex:{1}", verChange, item.ExecuteIndex);
                        result.Clear();
                        return result;
                    }
                    //如果目标版本大于当前版本，则该更新语句有必要加入；
                    //如果目标版本等于当前版本并且执行序号大于当前版本的执行序号，则加入；
                    if (verChange > dbVer.Ver || (verChange == dbVer.Ver && item.ExecuteIndex > dbVer.SubVer))
                    {
                        ((IVersiondSql)item).SetVersion(verChange);
                        // Example: with dbVer 3.2, set 3 keeps only the indexes above 2 and set 4
                        // keeps all of its statements. SetVersion needs the interface cast because
                        // it is implemented explicitly.
                        result.Add(item);
                    }
                }
            }
            #endregion

            #region 准备最大版本

            // Sets are taken in ascending version and statements in ascending index, so the last
            // kept statement is the highest. If none is kept, maxVer stays 0.0.
            if (result.Count > 0)
            {
                UpdateSql lastSql = result[result.Count - 1];
                maxVer.Ver = lastSql.Version;
                maxVer.SubVer = lastSql.ExecuteIndex;
            }

            #endregion
            return result;
        }

    }
}
