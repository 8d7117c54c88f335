/*
 * Maps each script name to a .sql file under Resources/Utility in the application's base
 * directory, and reads the file when the matching property is read. Every property is a getter
 * that calls Get, so nothing is cached: each access reads the disk again, and an edited file takes
 * effect at the next read. A missing file yields an empty string instead of an error, so a caller
 * that runs the result has to treat empty as nothing to run.
 */
using System;
using System.IO;

namespace ObmeNia.Service.Resources
{
    /// <summary>
    /// The database scripts that CheckAndUpdateDB runs on a store database (create or update
    /// the app's procedures, functions and menu tables). This source does not hold their
    /// texts: each is read from Resources/Utility/&lt;name&gt;.sql beside the assembly, and a
    /// script that is not there reads as empty.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Builds the path from the name alone and returns the whole file text; the name is used as
        /// given with ".sql" appended, so each property's argument must match its file name
        /// exactly.
        /// </summary>
        private static string Get(string name)
        {
            // For example, AddFunc resolves to <BaseDirectory>\Resources\Utility\AddFunc.sql;
            // BaseDirectory is the application's folder, not the current working directory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Utility", name + ".sql");
            // An empty file and a missing one give the same empty string; File.Exists also returns
            // false when the path cannot be checked, and ReadAllText can still throw if the file
            // is removed or locked after the check.
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        public static string AddFunc => Get("AddFunc");

        public static string AddFuncCls => Get("AddFuncCls");

        public static string CheckFuncTable => Get("CheckFuncTable");

        public static string Check_uf_get_paydate => Get("Check_uf_get_paydate");

        public static string CreateOrUpdate_uf_get_paydate => Get("CreateOrUpdate_uf_get_paydate");

        public static string DropOrCreateSql => Get("DropOrCreateSql");

        public static string Pr_Serv_po_plan_collecte_create_sql => Get("Pr_Serv_po_plan_collecte_create_sql");

        public static string Pr_Serv_po_plan_collecte_drop_sql => Get("Pr_Serv_po_plan_collecte_drop_sql");

        public static string SelectFunc => Get("SelectFunc");

        public static string SelectFuncCls => Get("SelectFuncCls");

        public static string app_pr_app_get_sheet_info_check => Get("app_pr_app_get_sheet_info_check");

        public static string app_pr_app_get_sheet_info_delc => Get("app_pr_app_get_sheet_info_delc");

        public static string app_pr_app_get_sheet_info_delcsql => Get("app_pr_app_get_sheet_info_delcsql");

        public static string app_pr_app_get_sheet_list_check => Get("app_pr_app_get_sheet_list_check");

        public static string app_pr_app_get_sheet_list_delc => Get("app_pr_app_get_sheet_list_delc");

        public static string app_pr_app_get_sheet_list_delcsql => Get("app_pr_app_get_sheet_list_delcsql");

        public static string app_pr_app_sheet_approve_Delc => Get("app_pr_app_sheet_approve_Delc");

        public static string app_pr_app_sheet_approve_Drop => Get("app_pr_app_sheet_approve_Drop");

        public static string app_pr_app_sheet_approve_Sql => Get("app_pr_app_sheet_approve_Sql");

        public static string app_pr_app_sheet_delete_Drop => Get("app_pr_app_sheet_delete_Drop");

        public static string app_pr_app_sheet_delete_Function => Get("app_pr_app_sheet_delete_Function");

        public static string app_pr_app_sheet_delete_Sql => Get("app_pr_app_sheet_delete_Sql");

        public static string app_pr_serv_ta_allot_end_check => Get("app_pr_serv_ta_allot_end_check");

        public static string app_pr_serv_ta_allot_end_check_sql => Get("app_pr_serv_ta_allot_end_check_sql");

        public static string uf_auto_gen_item_no_Sql => Get("uf_auto_gen_item_no_Sql");

        public static string uf_auto_gen_item_no_check => Get("uf_auto_gen_item_no_check");

        public static string uf_check_pr_app_mrp_import_data => Get("uf_check_pr_app_mrp_import_data");

        public static string uf_pr_app_mrp_import_data => Get("uf_pr_app_mrp_import_data");

        public static string uf_pr_app_mrp_import_data_Alter => Get("uf_pr_app_mrp_import_data_Alter");

        public static string uf_pr_app_mrp_import_data_Delc => Get("uf_pr_app_mrp_import_data_Delc");

        public static string update_database => Get("update_database");
    }
}
