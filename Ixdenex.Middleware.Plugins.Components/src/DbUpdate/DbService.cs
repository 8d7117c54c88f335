/*
 * Runs a database update for the configured system type against MSSql and reports whether it
 * succeeded. Options pass a table name and the DbUtil connection factory to DbUpdatorFactory, and
 * the resulting updator does the work. After a successful run, a row in sys_option is added if
 * absent. Updated turns true only after success.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    public class DbService : IDbService
    {
        public DbService(SystemType systemType)
        {
            SystemType = systemType;
        }

        /// <summary>
        /// Set only after a successful run and never reset in this class, so Updated stays true
        /// once reached.
        /// </summary>
        private bool dbupdated;
        public bool Updated { get => dbupdated; }

        public SystemType SystemType { get; private set; }

        public async Task<bool> UpdateDbAsync()
        {
            var options = new DbUpdatorOptions(DatabaseType.MSSql,
                this.SystemType, "esc_sys_dbobj_rec", DbUtil.CreateConnection);
            var updator = DbUpdatorFactory.Create(options, new LocalDbUpdateInstance());
            if (updator == null)
            {
                throw new Exception("数据库更新组件创建失败");
            }
            // RunUpdate is called synchronously, so StartNew moves it off the caller's thread and
            // the await waits for its result.
            var updateResult = await Task.Factory.StartNew(() => updator.RunUpdate());
            if (updateResult.Succed)
            {
                dbupdated = true;
                // Failure of this insert is only logged; it neither clears dbupdated nor changes
                // the returned result.
                try
                {
                    // The if-not-exists guard means repeated successful runs add the
                    // new_eshop_open row only once.
                    var sql = @"if not exists (select 1 from sys_option where system_id='new_eshop_open')
                                            insert into sys_option values('new_eshop_open', '新商城开通', '1', '111', '1.其它设置', '7')";
                    using (var conn = DbUtil.CreateConnection())
                    {
                        conn.Open();
                        DbHelper.ExecuteNonQuery(conn, sql);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(DbService), nameof(UpdateDbAsync), ex.ToString());
                }
            }
            else
            {
                // Logs the failing step and exception; dbupdated stays false.
                Logger.Error(nameof(DbService), nameof(UpdateDbAsync), $"更新数据库时失败，步骤为{updateResult.ErrorStep}", updateResult.Exception);
            }
            return updateResult.Succed;
        }
    }
}
