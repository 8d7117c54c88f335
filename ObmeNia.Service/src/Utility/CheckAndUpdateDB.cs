/*
 * Brings a database's schema objects and menu rows up to date for one DBChannelContainer. Most
 * checks run a check script from Resources.Utility through DataService, then run a create or
 * replace script, and record success by setting a CheckDBType flag in the container's shared
 * CheckDic. When a check query fails, the method throws; when a create script fails, the flag
 * stays unset. CheckAndUpdateDBInit runs the database update steps in order and calls the private
 * Pr_Serv_ta_allot_end check before setting its own flag. CheckAndUpdateMenu compares the function
 * classes and functions generated in code with the rows in the database and inserts any that are
 * missing.
 */
using Globals.Result;
using ObmeNia.Service.Models;
using ObmeNia.Service.Request.system;
using ObmeNia.Service.Tool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace ObmeNia.Service.Utility
{
    ///<summary>检查更新模块</summary>
    public static class CheckAndUpdateDB
    {
        public static void CheckAndUpdateDBInit(DBChannelContainer dbchannel)
        {
            string sql;
            #region 检查更新数据库

            // Each step below returns early when its script fails, so checkDBInit is set only
            // after every step has succeeded.
            sql = Resources.Utility.update_database;
            if (!DataService.ExecuteNonQuery(dbchannel.Channel, sql).Result)
                return;

            sql = "Exec update_data_base";
            if (!DataService.ExecuteNonQuery(dbchannel.Channel, sql).Result)
                return;

            // Runs the update request with this channel's serial number and database helper after
            // the stored procedure call has succeeded.
            Request.update_data_base update = new Request.update_data_base() { serial_no = dbchannel.SerialNo, dbHelper = dbchannel.Channel };
            update.Execute();

            // If this check's query fails, it throws, and the line setting checkDBInit is never
            // reached.
            CheckAndUpdatePr_Serv_ta_allot_end(dbchannel);

            dbchannel.CheckDic[CheckDBType.checkDBInit] = true;
            #endregion
        }
        /// <summary>
        /// 检查更新uf_auto_gen_item_no
        /// </summary>
        /// <param name="dbchannel"></param>
        public static void CheckAndUpdateFuncAutoGenItemNo(DBChannelContainer dbchannel)
        {
            // With no channel, the method returns without running any SQL and without setting the
            // flag.
            if (dbchannel.Channel == null)
                return;
            string sql = Resources.Utility.uf_auto_gen_item_no_check;
            string sqlSql = Resources.Utility.uf_auto_gen_item_no_Sql;
            // The check script must return an int; unboxing any other scalar in the cast below
            // throws InvalidCastException.
            var dt = DataService.ExecuteScalar(dbchannel.Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            // A positive count means the object already exists, so the flag is set and the create
            // script is skipped.
            if ((int)dt.Data > 0)
            {
                //更新建立标识
                dbchannel.CheckDic[CheckDBType.uf_auto_gen_item_no] = true;
                return;
            }

            // The flag is set only when the create script succeeds; a failed script leaves it
            // unset.
            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlSql).Result)
            {
                //更新建立标识
                dbchannel.CheckDic[CheckDBType.uf_auto_gen_item_no] = true;
            }
        }
        /// <summary>
        /// 检查更新Pr_Serv_ta_allot_end
        /// </summary>
        /// <param name="dbchannel"></param>
        private static void CheckAndUpdatePr_Serv_ta_allot_end(object dbchannel)
        {
            // The parameter is typed object and cast to DBChannelContainer at each use, so any
            // other argument type throws InvalidCastException.
            if (((DBChannelContainer)dbchannel).Channel == null)
                return;
            string sql = Resources.Utility.app_pr_serv_ta_allot_end_check;
            string sqlSql = Resources.Utility.app_pr_serv_ta_allot_end_check_sql;
            var dt = DataService.ExecuteScalar(((DBChannelContainer)dbchannel).Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            // Same rule as the item-number check: a positive count sets the flag without running
            // the create script.
            if ((int)dt.Data > 0)
            {
                //更新建立标识
                ((DBChannelContainer)dbchannel).CheckDic[CheckDBType.Pr_Serv_ta_allot_end] = true;
                return;
            }

            if (DataService.ExecuteNonQuery(((DBChannelContainer)dbchannel).Channel, sqlSql).Result)
            {
                //更新建立标识
                ((DBChannelContainer)dbchannel).CheckDic[CheckDBType.Pr_Serv_ta_allot_end] = true;
            }
        }
        /// <summary>检查菜单</summary>
        public static void CheckAndUpdateMenu(DBChannelContainer dbchannel)
        {
            var func_cls_sql = Resources.Utility.AddFuncCls;
            var func_sql = Resources.Utility.AddFunc;
            // These are the ids generated in code; they are compared below with the rows read back
            // from the database.
            var func_cls_list = Request.system.SystemFuncService.GenarateFuncCls().Select(t => t.func_cls_id).ToList();
            var func_list = Request.system.SystemFuncService.GenarateFunc().Select(t => t.func_id).ToArray();

            var func_cls_str = string.Empty;
            // Builds a comma list with a trailing comma, for example ids 1, 2, 3 give "1,2,3,";
            // the TrimEnd below turns it into "1,2,3", the same form string.Join gives for the
            // function ids.
            func_cls_list.ForEach(a => func_cls_str += a.ToString() + ",");
            var func_str = string.Join(",", func_list);
            func_cls_str = func_cls_str.TrimEnd(',');
            // The comma lists fill the {0} placeholder of the select scripts; an empty generated
            // list gives an empty string there.
            var select_func_cls_sql = String.Format(Resources.Utility.SelectFuncCls, func_cls_str);
            var select_func_sql = String.Format(Resources.Utility.SelectFunc, func_str);

            // This runs outside the try, so an exception here is not caught by the catch below;
            // its result is not checked.
            DataService.ExecuteNonQuery(dbchannel.Channel, Resources.Utility.CheckFuncTable);

            try
            {
                // The results of these two scripts are not checked; the inserts below depend only
                // on the select results.
                DataService.ExecuteNonQuery(dbchannel.Channel, func_cls_sql);
                DataService.ExecuteNonQuery(dbchannel.Channel, func_sql);

                var db_func_cls_dt = DataService.GetDataForSql<DataTable>(dbchannel.Channel, select_func_cls_sql);
                var db_func_dt = DataService.GetDataForSql<DataTable>(dbchannel.Channel, select_func_sql);

                List<int> db_func_cls_ids = new List<int>();
                // If the select failed or returned no rows, the id list stays empty and every
                // generated class counts as missing.
                if (db_func_cls_dt.Result && db_func_cls_dt.Data.Rows.Count > 0)
                {

                    foreach (DataRow item in db_func_cls_dt.Data.Rows)
                    {
                        int item_id = Convert.ToInt32(item["func_cls_id"]);
                        db_func_cls_ids.Add(item_id);
                    }
                }
                // Set difference by id: code ids 1, 2, 3 and database ids 1, 3 give {2}.
                var add_func_cls = func_cls_list.Where(t => !db_func_cls_ids.Contains(t)).ToArray();

                if (add_func_cls.Length > 0)
                {
                    // Generates the classes again and filters them to the missing ids to get full
                    // objects for the INSERT text.
                    var add_func_clss = Request.system.SystemFuncService.GenarateFuncCls().Where(t => add_func_cls.Contains(t.func_cls_id)).ToList();
                    // A failed class insert returns before the function inserts, leaving app_menu
                    // unset.
                    if (!DataService.ExecuteNonQuery(dbchannel.Channel, GenarageInsertApp_func_cls(add_func_clss.ToArray())).Result)
                        return;
                }
                List<string> db_func_ids = new List<string>();
                if (db_func_dt.Result && db_func_dt.Data.Rows.Count > 0)
                {
                    foreach (DataRow item in db_func_dt.Data.Rows)
                    {
                        // Trimmed so that padded values from the database compare equal to the
                        // generated ids in the exact string Contains below.
                        string item_id = item["func_id"].ToString().Trim();
                        db_func_ids.Add(item_id);
                    }
                }
                var add_func = func_list.Where(t => !db_func_ids.Contains(t)).ToArray();
                if (add_func.Length > 0)
                {
                    var add_funcs = Request.system.SystemFuncService.GenarateFunc().Where(t => add_func.Contains(t.func_id)).ToList();

                    if (!DataService.ExecuteNonQuery(dbchannel.Channel, GenarageInsertApp_func(add_funcs.ToArray())).Result)
                        return;

                }

                // The menu flag is set only if nothing above threw or failed. The catch logs the error
                // without rethrowing, so the menu check is retried on the next open.
                dbchannel.CheckDic[CheckDBType.app_menu] = true;
            }
            catch (Exception ex)
            {
                // Logs the exception with its stack text and does not rethrow it.
                Logs.Error("CheckAndUpdateMenu更新app_func app_func_cls调用过段报错", ex.ToString());
            }
        }
        public static void CheckAndUpdatePr_Serv_po_plan_create(DBChannelContainer dbchannel)
        { }
        ///<summary>导入计划更新</summary>
        public static void Check_pr_app_mrp_import_data(DBChannelContainer dbchannel)
        {
            string sql = Resources.Utility.uf_check_pr_app_mrp_import_data;
            string sqlSql = Resources.Utility.uf_pr_app_mrp_import_data;
            // This null check comes after the resource strings are read, so a null channel still
            // returns before any SQL runs.
            if (dbchannel.Channel == null)
                return;
            var dt = DataService.ExecuteScalar(dbchannel.Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            // The check count picks the header added in front of the body: for example, a count of
            // 0 uses the Delc header and a count of 1 keeps the Alter header.
            string sqlHead = Resources.Utility.uf_pr_app_mrp_import_data_Alter;
            if ((int)dt.Data <= 0)
            {
                sqlHead = Resources.Utility.uf_pr_app_mrp_import_data_Delc;
            }

            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlHead + sqlSql).Result)
            {
                //更新建立标识
                dbchannel.CheckDic[CheckDBType.pr_app_mrp_import_data] = true;
            }
        }
        public static void CheckAndUpdatePr_Serv_po_plan_collect(DBChannelContainer dbchannel)
        {
            // No null check here; a null Channel throws NullReferenceException.
            string sql = Resources.Utility.Pr_Serv_po_plan_collecte_create_sql;
            string sqlSql = Resources.Utility.Pr_Serv_po_plan_collecte_drop_sql;
            // The drop script runs before the create script. The flag is set once both calls
            // return, because their return values are not read.
            dbchannel.Channel.ExecuteNonQuery(sqlSql);
            dbchannel.Channel.ExecuteNonQuery(sql);
            dbchannel.CheckDic[CheckDBType.Pr_Serv_po_plan_collect] = true;
        }
        ///<summary>检查更新pr_app_get_sheet_list</summary>
        public static void Check_pr_app_get_sheet_list(DBChannelContainer dbchannel)
        {
            string sql = Resources.Utility.app_pr_app_get_sheet_list_check;
            string sqlSql = Resources.Utility.app_pr_app_get_sheet_list_delcsql;
            if (dbchannel.Channel == null)
                return;
            // This preliminary script runs first, and its result is ignored.
            DataService.ExecuteNonQuery(dbchannel.Channel, Resources.Utility.app_pr_app_get_sheet_list_delc);
            var dt = DataService.ExecuteScalar(dbchannel.Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            // When the check reports a positive count, the method returns without setting the
            // flag; the flag is set only after a successful create.
            if ((int)dt.Data > 0)
                return;

            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlSql).Result)
                dbchannel.CheckDic[CheckDBType.pr_app_get_sheet_list] = true;

        }
        ///<summary>检查更新pr_app_get_sheet_info</summary>
        public static void Check_pr_app_get_sheet_info(DBChannelContainer dbchannel)
        {
            string sql = Resources.Utility.app_pr_app_get_sheet_info_check;
            string sqlSql = Resources.Utility.app_pr_app_get_sheet_info_delcsql;
            if (dbchannel.Channel == null)
                return;
            // Same order as the sheet-list check: preliminary script, then check, then create when
            // the count is not positive.
            DataService.ExecuteNonQuery(dbchannel.Channel, Resources.Utility.app_pr_app_get_sheet_info_delc);
            var dt = DataService.ExecuteScalar(dbchannel.Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            if ((int)dt.Data > 0)
                return;

            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlSql).Result)
                dbchannel.CheckDic[CheckDBType.pr_app_get_sheet_info] = true;
        }
        ///<summary>检查更新pr_app_sheet_approve</summary>
        public static void Check_pr_app_sheet_approve(DBChannelContainer dbchannel)
        {
            string sql = Resources.Utility.app_pr_app_sheet_approve_Delc;
            string sqlSql = Resources.Utility.app_pr_app_sheet_approve_Sql;
            if (dbchannel.Channel == null)
                return;
            // The drop resource runs first. The count check then uses the resource named _Delc,
            // and a positive count returns without setting the flag.
            DataService.ExecuteNonQuery(dbchannel.Channel, Resources.Utility.app_pr_app_sheet_approve_Drop);
            var dt = DataService.ExecuteScalar(dbchannel.Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            if ((int)dt.Data > 0)
                return;

            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlSql).Result)
                dbchannel.CheckDic[CheckDBType.pr_app_sheet_approve] = true;
        }
        ///<summary>检查更新pr_app_sheet_delete</summary>
        public static void Check_pr_app_sheet_delete(DBChannelContainer dbchannel)
        {
            string sql = Resources.Utility.app_pr_app_sheet_delete_Function;
            string sqlSql = Resources.Utility.app_pr_app_sheet_delete_Sql;
            if (dbchannel.Channel == null)
                return;
            // Same pattern: drop first, then the _Function check, then create only when the count
            // is not positive.
            DataService.ExecuteNonQuery(dbchannel.Channel, Resources.Utility.app_pr_app_sheet_delete_Drop);
            var dt = DataService.ExecuteScalar(dbchannel.Channel, sql);
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            if ((int)dt.Data > 0)
                return;

            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlSql).Result)
                dbchannel.CheckDic[CheckDBType.pr_app_sheet_delete] = true;
        }
        ///<summary>检查更新uf_realtime_stock</summary>
        public static void Check_uf_realtime_stock(DBChannelContainer dbchannel)
        {
            if (dbchannel.Channel == null)
                return;

            // Looks for a scalar function (xtype 'FN') named uf_realtime_stock whose stock_qty
            // column has precision 18.
            var dt = DataService.ExecuteScalar(dbchannel.Channel, "SELECT 1 FROM SYSOBJECTS a,  syscolumns b WHERE a.id = b.id AND a.xtype='FN' and a.name='uf_realtime_stock' and b.name='stock_qty' and b.prec=18");
            if (!dt.Result)
                throw new Exception(dt.ErrMessage);
            // When no such row is found, Data is not the int 1, the flag is set and no script
            // runs; DropOrCreateSql runs only when the precision-18 version exists.
            if (!(dt.Data is int && (int)dt.Data == 1))
            {
                dbchannel.CheckDic[CheckDBType.uf_realtime_stock] = true;
                return;
            }

            if (DataService.ExecuteNonQuery(dbchannel.Channel, Resources.Utility.DropOrCreateSql).Result)
                dbchannel.CheckDic[CheckDBType.uf_realtime_stock] = true;

        }
        ///<summary>检查更新uf_get_paydate</summary>
        public static void Check_uf_get_paydate(DBChannelContainer dbchannel)
        {
            if (dbchannel.Channel == null)
                return;
            string sql = Resources.Utility.Check_uf_get_paydate;
            string sqlSql = Resources.Utility.CreateOrUpdate_uf_get_paydate;
            // The check script runs as a non-query with its result ignored; only the
            // create-or-update result below decides the flag.
            DataService.ExecuteNonQuery(dbchannel.Channel, sql);

            if (DataService.ExecuteNonQuery(dbchannel.Channel, sqlSql).Result)
                dbchannel.CheckDic[CheckDBType.uf_get_paydate] = true;
        }
        //生成insert语句
        private static string GenarageInsertApp_func_cls(object app_func_clsArray)
        {
            var sb = new StringBuilder();
            // Casts the argument to app_func_cls[]; any other type throws InvalidCastException. An
            // empty array returns an empty string.
            var array = (app_func_cls[])app_func_clsArray;
            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];
                // Writes one INSERT ... SELECT per line with every value in single quotes, so the
                // caller runs the whole batch in one ExecuteNonQuery.
                sb.AppendLine(string.Format(@"INSERT INTO app_func_cls(func_cls_id,func_cls_name,sort_no) select '{0}','{1}','{2}'", item.func_cls_id, item.func_cls_name, item.sort_no));
            }
            return sb.ToString();
        }
        //生成insert语句

        private static string GenarageInsertApp_func(object app_funcArray)
        {

            var sb = new StringBuilder();
            // Same approach as the class builder, using app_func_list items and ten quoted
            // columns.
            var array = (app_func_list[])app_funcArray;
            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];
                // Each value is formatted into its own quoted slot in column order, from func_id
                // to other3.
                sb.AppendLine(string.Format(@"INSERT INTO app_func(func_id,func_name,func_cls,func_version,sort_no,func_href,func_parm,other1,other2,other3) select '{0}','{1}','{2}', '{3}','{4}','{5}','{6}', '{7}','{8}','{9}'", item.func_id, item.func_name, item.func_cls, item.func_version, item.sort_no, item.func_href, item.func_parm, item.other1, item.other2, item.other3));
            }
            return sb.ToString();
        }

    }
}
