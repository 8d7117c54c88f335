/*
 * Reads and writes the EleSalesOrder and EleAutoTimer rows of TB_AUTO_SYNC_SETTING through one
 * shared EleHelper instance that Reload replaces. Each method branches on the product type in the
 * global middleware arguments and gets its database helper from GlobalHelper. Each reports its
 * outcome as a bool plus a ref message rather than throwing. Close turns the EleSalesOrder flag
 * off, GetDatabaseInfo loads both items into the caller's variables, and SaveSetting writes both
 * in one transaction.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    internal class EleHelper
    {
        /// <summary>
        /// A reference a caller keeps still points at the old instance after Reload; only
        /// _EleHelper returns the current one.
        /// </summary>
        static object eleHelper = new EleHelper();
        /// <summary>
        /// 重新加载核心类
        /// </summary>
        public static void Reload() { eleHelper = new EleHelper(); }

        /// <summary>
        /// 核心类
        /// </summary>
        public static EleHelper _EleHelper { get { return (EleHelper)eleHelper; } }

        /// <summary>
        /// 检查是否关闭
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool Close(ref string message)
        {
            try
            {
                StringBuilder sqlBuilder = new StringBuilder();
                // The JE product type returns success without touching the database and leaves
                // message as passed in; every other type, CY included, sets VALUE to 'N'.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.CY:
                        sqlBuilder.Append("UPDATE TB_AUTO_SYNC_SETTING SET ");
                        sqlBuilder.Append("VALUE = 'N' ");
                        sqlBuilder.Append("WHERE ITEM = 'EleSalesOrder' ");
                        break;
                    case Tiger.Utility.Product.ProductType.JE:
                        return true;
                    default:
                        sqlBuilder.Append("UPDATE TB_AUTO_SYNC_SETTING SET ");
                        sqlBuilder.Append("VALUE = 'N' ");
                        sqlBuilder.Append("WHERE ITEM = 'EleSalesOrder' ");
                        break;
                }
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sqlBuilder.ToString());
                message = "关闭电子秤接口成功!";
                return true;
            }
            catch (Exception e)
            {
                // The full exception text is returned here, not written to the error log as the
                // other methods do.
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// 获取设置参数
        /// </summary>
        /// <param name="auto_sync">自动同步</param>
        /// <param name="sync_time">同步时间</param>
        /// <returns></returns>
        public bool GetDatabaseInfo(ref bool auto_sync, ref int sync_time, ref string message)
        {
            try
            {
                StringBuilder sqlBuilder = new StringBuilder();
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.CY:
                        // Throwing here sends the CY product type through the catch, so the call
                        // is logged and returns false.
                        throw new Exception("天行没有此项功能!");
                    default:
                        sqlBuilder.Append("SELECT * FROM TB_AUTO_SYNC_SETTING WHERE ITEM IN ('EleSalesOrder', 'EleAutoTimer')");
                        break;
                }
                // Only rows that are present change the ref values, so a missing item keeps the
                // caller's value; if an item repeats, the last row wins.
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sqlBuilder.ToString()).Tables[0].Rows)
                {
                    string item = dr["ITEM"].ToString().Trim();
                    switch (item)
                    {
                        case "EleSalesOrder":
                            // VALUE is compared untrimmed and case-sensitively, so only exactly
                            // "Y" means enabled.
                            auto_sync = dr["VALUE"].ToString() == "Y";
                            break;
                        case "EleAutoTimer":
                            // A VALUE of "30" gives 30; a non-numeric value throws into the catch,
                            // and auto_sync may already have been set by an earlier row.
                            sync_time = int.Parse(dr["VALUE"].ToString());
                            break;
                        default:
                            break;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("电子秤设置", "读取信息失败!" + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="auto_sync">自动同步</param>
        /// <param name="sync_time">同步间隔</param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SaveSetting(bool auto_sync, int sync_time, ref string message)
        {
            MSSqlDbExecutor dbExecutor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection connection = null;
            try
            {
                StringBuilder sqlBuilder = new StringBuilder();
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.CY:
                        throw new Exception("天行没有此项功能!");
                    default:
                        sqlBuilder.Append("UPDATE TB_AUTO_SYNC_SETTING SET ");
                        sqlBuilder.Append("VALUE = 'N' ");
                        sqlBuilder.Append("WHERE ITEM = 'EleSalesOrder' ");
                        // The three statements run as one batch with no separators; the flag is
                        // first set to 'N' and then to the requested value.
                        sqlBuilder.Append("UPDATE TB_AUTO_SYNC_SETTING SET ");
                        sqlBuilder.Append(string.Format("VALUE = '{0}' ", auto_sync ? "Y" : "N"));
                        sqlBuilder.Append("WHERE ITEM = 'EleSalesOrder' ");
                        sqlBuilder.Append("UPDATE TB_AUTO_SYNC_SETTING SET ");
                        // sync_time goes in unquoted, so 15 gives VALUE = 15.
                        sqlBuilder.Append(string.Format("VALUE = {0} ", sync_time));
                        sqlBuilder.Append("WHERE ITEM = 'EleAutoTimer' ");
                        break;
                }
                trans = dbExecutor.GetTransaction();
                // The connection is kept in its own variable so the finally block can still pass
                // it to DestroyTrans after commit or rollback.
                connection = trans.Connection;
                dbExecutor.ExecuteNonQuery(trans, sqlBuilder.ToString());
                // This is set before Commit; if Commit throws, the catch overwrites it with the
                // logged error text.
                message = "保存设置成功!";
                trans.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rollback failures are swallowed, so the original exception is the one logged and
                // returned.
                try
                {
                    if (trans != null)
                        trans.Rollback();
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("电子秤设置", "保存设置失败!" + e.ToString());
                return false;
            }
            finally { Business.GlobalHelper.DestroyTrans(connection, trans); }
        }
    }
}
