/*
 * Holds one shared list of raw MySQL update scripts, each tagged with an execution index and the
 * product types it applies to. A static constructor creates the single instance, and its private
 * constructor fills the list in the order written; callers reach the list through Instance and
 * SqlList.
 */
using System.Collections.Generic;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.DBUpdate
{
    /// <summary>
    /// 定义无实体类的 SQL 语句
    /// </summary>
    public class SqlDefinitions
    {
        private static SqlDefinitions _instance;
        private List<UpdateSqlInfo> _sqllist;

        private SqlDefinitions()
        {
            _sqllist = new List<UpdateSqlInfo>();

            // The truncate empties sys_config first, so this script rebuilds the table from
            // exactly the nine rows that follow.
            _sqllist.Add(new UpdateSqlInfo { ExecuteIndex = 20250124, SupportSystems = new ProductType[] { ProductType.IHR }, UpdateSQL =
                "truncate `sys_config`;\r\n\r\n" +
                "Insert into `sys_config` values ('-9', '-9', '申请者', '-9', '申请者', '0','2023-03-29 13:20:00','申请者');\r\n" +
                "Insert into `sys_config` values ('-9', '-9', '申请者', '0', '自己', '0','2023-03-29 13:20:00','申请者');\r\n" +
                "Insert into `sys_config` values ('-9', '-9', '申请者', '6', '部门领导', '0','2023-03-29 13:20:00','申请者');\r\n" +
                "Insert into `sys_config` values ('-9', '-9', '申请者', '7', '跨级领导', '0','2023-03-29 13:20:00','申请者');\r\n" +
                "Insert into `sys_config` values ('-9', '-9', '申请者', '8', '中层领导', '0','2023-03-29 13:20:00','申请者');\r\n" +
                "Insert into `sys_config` values('0', '0', '自己', '0', '自己', '0','2023-03-29 13:20:00','人事行政');\r\n" +
                "Insert into `sys_config` values ('6', '6', '部门领导', '6', '部门领导', '0','2023-03-29 13:20:00','人事行政');\r\n" +
                "Insert into `sys_config` values('7', '7', '跨级领导', '7', '跨级领导', '0','2023-03-29 13:20:00','人事行政');\r\n" +
                "Insert into `sys_config` values ('8', '8', '中层领导', '8', '中层领导', '0','2023-03-29 13:20:00','人事行政');\r\n" });

            // INSERT IGNORE skips a row whose key already exists, so these two entries can run on
            // a table that already holds the rows without failing; both share one ExecuteIndex.
            _sqllist.Add(new UpdateSqlInfo { ExecuteIndex = 20260108, SupportSystems = new ProductType[] { ProductType.IHR }, UpdateSQL =
                "Insert ignore into `sys_config` values ('8', '8', '中层领导', '8', '中层领导', '0','2023-03-29 13:20:00','人事行政') ;" });

            _sqllist.Add(new UpdateSqlInfo { ExecuteIndex = 20260108, SupportSystems = new ProductType[] { ProductType.IHR }, UpdateSQL =
                "Insert ignore into `sys_config` values('7', '7', '跨级领导', '7', '跨级领导', '0','2023-03-29 13:20:00','人事行政');" });

#region CloudHris

            // One UpdateSQL string can hold several statements separated by semicolons; here the
            // mark column in both tables becomes a nullable VARCHAR(250).
            _sqllist.Add(new UpdateSqlInfo { ExecuteIndex = 20260720, SupportSystems = new ProductType[] { ProductType.IHR }, UpdateSQL= "ALTER TABLE `hristiger_com_v2`.`ta_shift_row1` " +
                 "CHANGE COLUMN `mark` `mark` VARCHAR(250) NULL DEFAULT NULL COMMENT '备注' ;" +
                 "ALTER TABLE `hristiger_com_v2`.`ta_shift_user1` " +
                 "CHANGE COLUMN `mark` `mark` VARCHAR(250) NULL DEFAULT NULL COMMENT '备注'; " });
#endregion
        }
    public static SqlDefinitions Instance => _instance;

        /// <summary>
        /// Returns the field itself, so every caller shares the same list and sees any change made
        /// to it.
        /// </summary>
        public List<UpdateSqlInfo> SqlList => _sqllist;

        /// <summary>
        /// Runs once before Instance is first read, so Instance never returns null.
        /// </summary>
        static SqlDefinitions()
        {
            _instance = new SqlDefinitions();
        }
    }
}
