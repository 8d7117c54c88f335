/*
 * Applies database upgrade scripts from a DbUpdateInstance in four passes (plain statements, then
 * functions, views and stored procedures), each pass in ascending version order through
 * GlobalHelper's DB helper. For functions, views and procedures, any sysobjects entry with the
 * item's name is dropped before the item's script runs. A failing item is written to the error log
 * and the run goes on. The highest version seen is stored as a system option only when no item
 * failed.
 */
using System.Data.SqlClient;
using System.Linq;
using RalriTix.ClientModels;
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.Console;

namespace Ixdenex.MobileReport.Console.DBAccessHelper
{
    //本地数据库访问库，相当于本地数据库的数据访问层

    public static class LocalDbUpdator
    {

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="dbInstance"></param>
        public static void UpgradeDB(DbUpdateInstance dbInstance)
        {
            // Holds a type prefix plus the item name, so an error entry names the item that was
            // running when the exception was thrown.
            string itemLabel = "";
            // Stays -1 if no set has items, but then succeeded stays false and the version is not
            // saved.
            int ver = -1; //数据库脚本的最大版本号
            // Only the last item run sets this value; failed records whether any item failed.
            bool succeeded = false;  //执行是否成功，成功才更新版本号
            // Never reset once set, so a single failure in any pass blocks saving the version even
            // if every later item succeeds.
            bool failed = false;

            try
            {
                //执行版本更新
                var sqlupdates = dbInstance.GetSqlUpdateCollections();
                // A null or empty collection skips this pass and leaves ver unchanged.
                if (sqlupdates != null && sqlupdates.Count > 0)
                {
                    // Each later set overwrites ver, so the saved version is the highest version
                    // in the last non-empty set: procs, then views, functions, updates.
                    ver = sqlupdates.Max(a => a.version);
                    // Runs in ascending version order. A failing item is logged and skipped, and
                    // the next item still runs.
                    foreach (var item in sqlupdates.OrderBy(a => a.version))
                    {
                        try
                        {
                            // Set before the call, so if ExecuteNonQuery throws, the log names
                            // this item.
                            itemLabel = "语句" + item.Name;
                            succeeded = true;
                            // The script text runs as one command, with no parameters.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery(item.Content);
                        }
                        catch (System.Exception ex)
                        {
                            succeeded = false;
                            failed = true;
                            // WriteErrorLog only queues the entry for the background log thread
                            // and echoes it to the console, so a failure does not wait on file
                            // I/O.
                            Ixdenex.MobileReport.Console.LogService.LogHelper.WriteErrorLog("[手机报表严重错误]", itemLabel + "严重错误，错误信息：" + ex.Message);
                        }
                    }
                }

                var functions = dbInstance.GetFunctions();
                if (functions != null && functions.Count > 0)
                {
                    ver = functions.Max(a => a.version);
                    foreach (var item in functions.OrderBy(a => a.version))
                    {
                        try
                        {
                            itemLabel = "函数" + item.Name;
                            succeeded = true;
                            // Drops any existing object of this name before creating it, so a
                            // script can be reapplied. quotename keeps the name from being read as
                            // SQL.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery("if exists(select 1 from sysobjects where name = @name) begin declare @sql nvarchar(4000); set @sql = 'drop function ' + quotename(@name); exec(@sql); end",
                                new SqlParameter[] { new SqlParameter("@name", item.Name) });
                            // Runs only if the drop did not throw; otherwise the catch skips
                            // creating this function.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery(item.Content);
                        }
                        catch (System.Exception ex)
                        {
                            succeeded = false;
                            failed = true;
                            Ixdenex.MobileReport.Console.LogService.LogHelper.WriteErrorLog("[手机报表严重错误]", itemLabel + "严重错误，错误信息：" + ex.Message);
                        }
                    }
                }

                var views = dbInstance.GetViews();
                if (views != null && views.Count > 0)
                {
                    ver = views.Max(a => a.version);
                    foreach (var item in views.OrderBy(a => a.version))
                    {
                        try
                        {
                            itemLabel = "视图" + item.Name;
                            succeeded = true;
                            // Drops any existing view first, using the same pattern as for
                            // functions.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery("if exists(select 1 from sysobjects where name = @name) begin declare @sql nvarchar(4000); set @sql = 'drop view ' + quotename(@name); exec(@sql); end",
                                new SqlParameter[] { new SqlParameter("@name", item.Name) });
                            // Skipped if the drop threw, because the catch takes over.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery(item.Content);
                        }
                        catch (System.Exception ex)
                        {
                            succeeded = false;
                            failed = true;
                            Ixdenex.MobileReport.Console.LogService.LogHelper.WriteErrorLog("[手机报表严重错误]", itemLabel + "严重错误，错误信息：" + ex.Message);
                        }
                    }
                }

                var procs = dbInstance.GetProcs();
                if (procs != null && procs.Count > 0)
                {
                    ver = procs.Max(a => a.version);
                    foreach (var item in procs.OrderBy(a => a.version))
                    {
                        try
                        {
                            itemLabel = "存储过程" + item.Name;
                            succeeded = true;
                            // Drops any existing procedure first, using the same pattern as for
                            // functions.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery("if exists(select 1 from sysobjects where name = @name) begin declare @sql nvarchar(4000); set @sql = 'drop proc ' + quotename(@name); exec(@sql); end",
                                new SqlParameter[] { new SqlParameter("@name", item.Name) });
                            // Skipped if the drop threw, because the catch takes over.
                            GlobalHelper.GetDBHelper().ExecuteNonQuery(item.Content);
                        }
                        catch (System.Exception ex)
                        {
                            succeeded = false;
                            failed = true;
                            Ixdenex.MobileReport.Console.LogService.LogHelper.WriteErrorLog("[手机报表严重错误]", itemLabel + "严重错误，错误信息：" + ex.Message);
                        }
                    }
                }

                // Example: three statements succeed, one function fails, and all views and
                // procedures succeed. At the end succeeded is true but failed is true, so nothing
                // is saved. If every collection is empty, succeeded stays false, so nothing is
                // saved.
                if (succeeded && !failed)
                {
                    // Saved under mrp_main_var only if every item run succeeded.
                    GlobalHelper.SetSysOptionValue("mrp_main_var", ver.ToString());
                }
            }
            catch (System.Exception ex)
            {
                // Catches errors outside the per-item tries, such as from a Get call or
                // SetSysOptionValue. Any passes not yet run are then skipped and the version is
                // not saved.
                Ixdenex.MobileReport.Console.LogService.LogHelper.WriteErrorLog("[手机报表严重错误]", "严重错误，错误信息：" + ex.Message);
            }
        }
    }
}
