/*
 * Reads and saves, for each function type, which store branches receive its data. Reading
 * left-joins every row of branch with t_mw_branch_down_data, so a branch with no saved row comes
 * back with IsDown false. Saving deletes the type's rows and inserts the given list inside one
 * transaction. Both methods run CreateTableSql first and report failure through false and msg
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// Which branches take the data of a function (FrmBranchDownData): the branches of the store
    /// database (branch, as TigerPayHelper reads them) and one row a function and branch in t_mw_branch_down_data, a table
    /// that is created on first use (read or save).
    /// </summary>
    public static class BranchDownDataHelper
    {
        /// <summary>
        /// The object_id check makes the statement do nothing once the table exists, so it can run
        /// on every call; the primary key allows one row per type and branch, so a duplicate branch
        /// in a save fails the insert and rolls it all back.
        /// </summary>
        private const string CreateTableSql =
            "if object_id('t_mw_branch_down_data') is null " +
            "create table t_mw_branch_down_data (type varchar(50) not null, branch_no varchar(20) not null, is_down bit not null, primary key (type, branch_no))";

        public static bool GetBranchDownDataSetting(OpenToolType type, out List<OpenToolBranchDownDataInfo> settings, ref string msg)
        {
            settings = new List<OpenToolBranchDownDataInfo>();
            try
            {
                var db = GlobalHelper._Global.GetDBHelper();
                db.ExecuteNonQuery(CreateTableSql);
                // isnull turns a missing row into 0: with branches 001 and 002 and only (type,
                // 001, 1) saved, 001 reads true and 002 false.
                DataTable table = db.ExecuteDataSet(
                    "select b.branch_no, b.branch_chname branch_name, isnull(d.is_down, 0) is_down from branch b " +
                    "left join t_mw_branch_down_data d on d.branch_no = b.branch_no and d.type = @type order by b.branch_no",
                    new SqlParameter("@type", type.ToString())).Tables[0];
                foreach (DataRow row in table.Rows)
                {
                    settings.Add(new OpenToolBranchDownDataInfo
                    {
                        BranchNo = Convert.ToString(row["branch_no"]).Trim(),
                        BranchName = Convert.ToString(row["branch_name"]),
                        Type = type,
                        IsDown = Convert.ToBoolean(row["is_down"])
                    });
                }
                return true;
            }
            catch (Exception ex)
            {
                // msg is written only on failure; a successful read leaves it as passed in.
                msg = "读取分店配货设置失败:" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Replaces the function's rows with <paramref name="settings"/>, all or none.
        /// </summary>
        public static bool SetBranchDownDataSetting(OpenToolType type, List<OpenToolBranchDownDataInfo> settings, ref string msg)
        {
            IDbConnection cn = null;
            IDbTransaction trans = null;
            try
            {
                var db = GlobalHelper._Global.GetDBHelper();
                // The table is created before the transaction starts, so its creation is not
                // rolled back.
                db.ExecuteNonQuery(CreateTableSql);
                cn = db.GetConnection();
                if (cn.State != ConnectionState.Open)
                    cn.Open();
                trans = cn.BeginTransaction();
                // An empty settings list leaves the type with no rows, which then read back as
                // false for every branch.
                db.ExecuteNonQuery(trans, "delete from t_mw_branch_down_data where type = @type", new SqlParameter("@type", type.ToString()));
                foreach (OpenToolBranchDownDataInfo item in settings)
                {
                    db.ExecuteNonQuery(trans, "insert into t_mw_branch_down_data (type, branch_no, is_down) values (@type, @branch_no, @is_down)",
                        new SqlParameter("@type", type.ToString()), new SqlParameter("@branch_no", item.BranchNo), new SqlParameter("@is_down", item.IsDown));
                }
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // trans is still null when the failure came before BeginTransaction, such as while
                // opening the connection.
                if (trans != null)
                    trans.Rollback();
                msg = "保存分店配货设置失败:" + ex.Message;
                return false;
            }
            finally
            {
                // This runs after both success and failure, so the connection is closed either
                // way.
                if (cn != null)
                    cn.Close();
            }
        }
    }
}
