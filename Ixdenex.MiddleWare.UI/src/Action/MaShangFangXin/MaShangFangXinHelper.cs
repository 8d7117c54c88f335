/*
 * Manages the 码上放心 reconciliation settings kept in SYS_OPTION, S_SHOP_INFO and S_SUPPLIER_INFO.
 * The static constructor creates one shared instance, which callers reach through _Helper, and
 * Reload swaps in a new one. Close, GetDatabaseInfo and SaveSetting each reject any product type
 * other than Standard. They report the outcome as a bool with a message passed by reference rather
 * than letting exceptions escape. SaveSetting writes shop rows, supplier rows and the option flags
 * in one transaction, while the start-upload-date setting goes through the separate MsfxDbProvider
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business.TOBP;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    /// <summary>
    /// 码上放心对帐Helper
    /// </summary>
    class MaShangFangXinHelper
    {
        /// <summary>
        /// 码上放心对帐Helper实例
        /// </summary>
        private static Object maShangFangXinHelper;

        /// <summary>
        /// 码上放心对帐数据库提供对象
        /// </summary>
        public static Object MsfxDbProvider;

        /// <summary>
        /// 重新加载
        /// </summary>
        public static void Reload()
        {
            // Later reads of _Helper return the new object, but references already taken keep the
            // old one, and MsfxDbProvider is not recreated here.
            maShangFangXinHelper = new MaShangFangXinHelper();
        }

        /// <summary>
        /// 初始化码上放心对帐Helper
        /// </summary>
        /// <returns>码上放心对帐Helper</returns>
        public static MaShangFangXinHelper _Helper
        {
            get
            {
                // The cast cannot fail because the private field is only ever assigned
                // MaShangFangXinHelper instances within this class.
                return (MaShangFangXinHelper)maShangFangXinHelper;
            }
        }

        /// <summary>
        /// 初始化码上放心对帐Helper
        /// </summary>
        static MaShangFangXinHelper()
        {
            maShangFangXinHelper = new MaShangFangXinHelper();
            // The provider is handed the GetConnection method itself rather than an opened
            // connection, so each call to that delegate asks the global DB helper for one.
            MsfxDbProvider = new MsfxDbProvider(GetConnection);
        }

        /// <summary>
        /// 获取连接
        /// </summary>
        /// <returns>连接</returns>
        private static IDbConnection GetConnection()
        {
            return GlobalHelper._Global.GetDBHelper().GetConnection();
        }

        /// <summary>
        /// 关闭码上放心对帐功能
        /// </summary>
        /// <param name="message">返回消息</param>
        /// <returns>调用结果</returns>
        public bool Close(ref string message)
        {
            try
            {
                // Any product type other than Standard is turned into an exception, so the catch
                // below reports it as a failure with its text in message.
                if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType !=
                    Tiger.Utility.Product.ProductType.Standard)
                {
                    throw new Exception("没有对应的系统版本");
                }

                StringBuilder updateSql = new StringBuilder();
                // Only the MASFX_USE flag is reset to '0'; other MASFX options such as the sync
                // time are left as they are, so a later SaveSetting sets the flag back to '1'.
                updateSql.Append("UPDATE SYS_OPTION SET SYS_VALUE='0' WHERE SYS_ID='MASFX_USE'");

                // This runs on its own, outside any transaction, with no parameters.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(updateSql.ToString(), null);
                message = "码上放心对帐功能已关闭！";
                return true;
            }
            catch (Exception e)
            {
                // Unlike the other methods, the full exception text including its stack trace goes
                // straight back to the caller and nothing is logged.
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// 数据库取得信息
        /// </summary>
        /// <param name="sync_time">相互间允许的时差</param>
        /// <param name="message">返回消息</param>
        /// <returns>调用结果</returns>
        public bool GetDatabaseInfo(ref int sync_time, ref string message)
        {
            try
            {
                if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType !=
                    Tiger.Utility.Product.ProductType.Standard)
                {
                    throw new Exception("没有对应的系统版本");
                }

                string query_sql = "SELECT SYS_ID,SYS_VALUE FROM SYS_OPTION WHERE SYS_ID IN ('MASFX_USE', 'MASFX_SYNC_TIME')";
                DataTable dt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(query_sql, null).Tables[0];
                string sys_id;
                foreach (DataRow dr in dt.Rows)
                {
                    // Trim lets an ID stored with trailing padding still match the literal below.
                    sys_id = dr["SYS_ID"].ToString().Trim();
                    if (sys_id == "MASFX_SYNC_TIME")
                    {
                        // If no MASFX_SYNC_TIME row exists, sync_time keeps the caller's value and
                        // the method still returns true. For example, a stored "30" yields 30. A
                        // non-numeric value makes int.Parse throw, and the method returns false.
                        sync_time = int.Parse(dr["SYS_VALUE"].ToString());
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // message receives whatever the log writer returns, not the exception text itself.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("MaShangFangXinHelper.SaveSetting", " 异常信息如下：" + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="sync_time">相互间允许的时差</param>
        /// <param name="shopInfos">店铺信息</param>
        /// <param name="suppInfos">备货商信息</param>
        /// <param name="message">返回消息</param>
        /// <returns>调用结果</returns>
        public bool SaveSetting(int sync_time, List<SqlParameter[]> shopInfos, List<SqlParameter[]> suppInfos, ref string message)
        {
            MSSqlDbExecutor msSqlDbHelper = GlobalHelper._Global.GetDBHelper();
            // transaction and conn are declared outside the try so that catch can roll back and
            // finally can release them. Both stay null if the version check throws before
            // GetTransaction runs.
            IDbTransaction transaction = null;
            IDbConnection conn = null;
            try
            {
                if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType !=
                    Tiger.Utility.Product.ProductType.Standard)
                {
                    throw new Exception("没有对应的系统版本");
                }

                #region 系统参数更新语句

                // These statements are only collected here and are executed last, inside the same
                // transaction as the shop and supplier writes.
                StringBuilder updateSql = new StringBuilder();
                updateSql.Append("UPDATE SYS_OPTION SET SYS_VALUE='1' WHERE SYS_ID='MASFX_USE'\r\n");
                updateSql.Append("\r\n");
                updateSql.Append(string.Format("UPDATE SYS_OPTION SET SYS_VALUE='{0}' WHERE SYS_ID='MASFX_KEY'\r\n ", "YOUR_MASFX_KEY"));
                updateSql.Append("UPDATE SYS_OPTION SET SYS_VALUE='1' WHERE SYS_ID='MASFX_USE'\r\n");
                updateSql.Append("\r\n");
                // sync_time is written into the SQL as its decimal text; for example, 30 becomes
                // SYS_VALUE='30'.
                updateSql.Append("UPDATE SYS_OPTION SET SYS_VALUE='"+ sync_time +"' WHERE SYS_ID='MASFX_SYNC_TIME'\r\n ");
                #endregion

                transaction = msSqlDbHelper.GetTransaction();
                // The connection is kept separately so finally can close it even after Commit or
                // Rollback, when the transaction may no longer expose it.
                conn = transaction.Connection;

                #region 保存店铺备货商信息

                foreach (SqlParameter[] param in shopInfos)
                {
                    // Each array must supply @SUPP_ID, @DQBH, @CLIENTDBID and @SHOP_ID. A null or
                    // empty value keeps the existing column; for example, @DQBH='' leaves DQBH
                    // unchanged. An unknown SHOP_ID updates no row and raises no error.
                    msSqlDbHelper.ExecuteNonQuery(transaction, @"UPDATE S_SHOP_INFO SET SUPP_ID = (
                                                    CASE WHEN isnull(@SUPP_ID, '') = '' THEN SUPP_ID
		                                            ELSE @SUPP_ID END)
                                                    ,DQBH = (
                                                    CASE WHEN isnull(@DQBH,'') = '' THEN DQBH
		                                            ELSE @DQBH END),CLIENT_DBID = (
                                                    CASE WHEN isnull(@CLIENTDBID, '') = '' THEN CLIENT_DBID
		                                            ELSE @CLIENTDBID END)
                                                    WHERE SHOP_ID = @SHOP_ID", param);
                }

                // The upsert is keyed on SUPP_ID plus COMPANY_CODE, so the same SUPP_ID under two
                // company codes gives two rows. The update path leaves COMPANY_CODE alone and
                // resets SETDATE to the server time. Every named parameter must be present in each
                // array.
                foreach (SqlParameter[] param in suppInfos)
                {
                    /*客户端保存备货商信息至S_SUPPLIER_INFO表IF不存在执行Insert，如果存在执行Update*/
                    msSqlDbHelper.ExecuteNonQuery(transaction, @"
                    IF NOT EXISTS (SELECT * FROM S_SUPPLIER_INFO WHERE SUPP_ID = @SUPP_ID AND COMPANY_CODE = @COMPANY_CODE)
                    INSERT INTO S_SUPPLIER_INFO
                    (
                    SUPP_ID,
                    DQBH,
                    SHOP_ID,
                    SUPP_CODE,
                    SUPP_NAME,
                    SUPP_FZJC,
                    ADDR,
                    TEL,
                    POST,
                    LINKMAN,
                    JYFW,
                    YEARIN,
                    AUDITOR,
                    SETDATE,
                    COMPANY_CODE
                    ) VALUES
                    (
                    @SUPP_ID,
                    @DQBH,
                    @SHOP_ID,
                    @SUPP_CODE,
                    @SUPP_NAME,
                    @SUPP_FZJC,
                    @ADDR,
                    @TEL,
                    @POST,
                    @LINKMAN,
                    @JYFW,
                    @YEARIN,
                    @AUDITOR,
                    getdate(),
                    @COMPANY_CODE
                    )
                    ELSE
                    UPDATE S_SUPPLIER_INFO SET
                    SUPP_ID = @SUPP_ID,
                    DQBH = @DQBH,
                    SHOP_ID = @SHOP_ID,
                    SUPP_CODE = @SUPP_CODE,
                    SUPP_NAME = @SUPP_NAME,
                    SUPP_FZJC = @SUPP_FZJC,
                    ADDR = @ADDR,
                    TEL = @TEL,
                    POST = @POST,
                    LINKMAN = @LINKMAN,
                    JYFW = @JYFW,
                    YEARIN = @YEARIN,
                    AUDITOR = @AUDITOR,
                    SETDATE = getdate()
                    WHERE SUPP_ID = @SUPP_ID
                    AND COMPANY_CODE = @COMPANY_CODE", param);
                }
                #endregion

                // The option updates run after all shop and supplier statements, so a failure in
                // any of those leaves MASFX_USE and MASFX_SYNC_TIME untouched after rollback.
                msSqlDbHelper.ExecuteNonQuery(transaction, updateSql.ToString(), null);

                // message is set before Commit; if Commit throws, the catch overwrites it with the
                // logged error result.
                message = "码上放心系统设置保存成功！";
                transaction.Commit();

                return true;
            }
            catch (Exception e)
            {
                // Errors from Rollback are swallowed so that the original exception is the one
                // logged.
                try
                {
                    if (transaction != null)
                    {
                        //回滚事务
                        transaction.Rollback();
                    }
                }
                catch
                {
                }

                // The caller receives the log writer's return value as the message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("MaShangFangXinHelper.SaveSetting", "码上放心系统设置保存异常:" + e.ToString());

                return false;
            }
            finally
            {
                //关闭链接
                Business.GlobalHelper.DestroyTrans(conn, transaction);
            }
        }

        /// <summary>
        /// 保存起始上传日期设置
        /// </summary>
        /// <param name="startUplaodDate">上传日期</param>
        /// <param name="message">返回消息</param>
        /// <returns>调用结果</returns>
        public bool SaveStartUplaodDateSetting(string startUplaodDate,
                                                ref string message)
        {
            // The ID is used exactly as written, spelling included, so changing it would store the
            // date under a different setting.
            return SaveMsfxSetting("StartUplaodDate",
                                   "码上放心对帐系统上传日期",
                                   startUplaodDate,
                                   ref message);
        }

        /// <summary>
        /// 保存码上放心系统的配置
        /// </summary>
        /// <param name="system_ID">码上放心系统ID</param>
        /// <param name="system_name">码上放心系统名</param>
        /// <param name="system_value">码上放心系统取值</param>
        /// <param name="message">输出消息</param>
        /// <returns>保存是否成功</returns>
        public bool SaveMsfxSetting(string system_ID, string system_name,
                string system_value, ref string message)
        {
            // The provider's parameter order differs from this method's: the value comes second
            // and the display name is passed last.
            return ((MsfxDbProvider)MsfxDbProvider).SaveMsfxSetting(
                                        system_ID, system_value,
                                        ref message, system_name);
        }
    }
}
