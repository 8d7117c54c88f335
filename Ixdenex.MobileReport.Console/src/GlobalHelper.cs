/*
 * Process-wide helpers for the console. Static fields hold the start-up arguments, serial number
 * and product type, SetSqlConnection configures the shared SQL executor that GetDBHelper hands
 * out, and every database method here goes through that executor. The option reader and writer
 * pick their table from _ProductType, so it should hold the product before they run, and ReRun
 * replays _Args into a new process. The WeChat methods form a cycle: CheckWechatMessage asks a
 * stored procedure to queue messages every five minutes, GetWechatMessageContent reads the queue
 * and its recipients, and SetWechatMessage flags one message as sent.
 */
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.Abstracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MobileReport.Console.LogService;
using System.Linq;
using Tiger.Utility.Product;
using System.Reflection;

namespace Ixdenex.MobileReport.Console
{
    public class GlobalHelper
    {
        static LogService.DebugLogInstance debugLog = new LogService.DebugLogInstance();

        #region 程序公共变量
        /// <summary>
        /// ReRun replays these as the new process's command line, and it throws if this is still
        /// null when it enumerates it.
        /// </summary>
        public static string[] _Args;
        /// <summary>
        /// 机器码
        /// </summary>
        public static string _SerialNo;
        /// <summary>
        /// 产品类型
        /// </summary>
        public static ProductType _ProductType;
        #endregion

        #region 数据库操作
        /// <summary>
        /// 设置sql链接
        /// </summary>
        /// <param name="sqlConnection"></param>
        public static void SetSqlConnection(string sqlConnection)
        {
            string errMsg = "";
            // On failure the process logs, pauses 2 seconds and exits with code 0, so this method
            // only returns when the connection string was accepted.
            if (!DBAccessHelper.MSSQLHandler.SetSqlConnection(sqlConnection, ref errMsg))
            {
                LogHelper.WriteErrorLog("[系统致命错误]", "设置sql链接发生错误，错误信息：" + errMsg.ToString());

                System.Threading.Thread.Sleep(2000);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// 获取sql连接
        /// </summary>
        public static MSSqlDbExecutor GetDBHelper()
        {
            return DBAccessHelper.MSSQLHandler.GetSqlHandler();
        }

        /// <summary>
        /// 销毁事务
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="trans"></param>
        public static void DestroyTrans(IDbConnection cn, IDbTransaction trans)
        {
            // Either argument may be null. The transaction is disposed before its connection is
            // closed and disposed.
            if (trans != null)
            {
                trans.Dispose();
            }
            if (cn != null)
            {
                cn.Close();
                cn.Dispose();
            }
        }

        /// <summary>
        /// 读取软件配置
        /// </summary>
        /// <param name="systemID"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string GetSysOptionValue(string systemID, string defaultValue)
        {
            try
            {
                string sql = "";
                // The eTiger_技信 product keeps options in sys_t_system under sys_var_id and
                // sys_var_value. Every other product type uses sys_option with system_id and
                // system_value.
                switch (_ProductType)
                {
                    case ProductType.eTiger_技信:
                        sql = "select sys_var_value from sys_t_system where sys_var_id=@system_id";
                        break;

                    default:
                        sql = "select system_value from sys_option where system_id=@system_id";
                        break;
                }

                object varValue = GetDBHelper().ExecuteScalar(sql, GetDBHelper().GetInParameter("system_id", systemID));

                // A missing row yields null and so the default. A found value is trimmed of
                // surrounding whitespace before it is returned.
                if (varValue == null)
                {
                    return defaultValue;
                }
                else
                {
                    return varValue.ToString().Trim();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and answered with the default too, so callers cannot tell
                // a database error from an unset option.
                LogHelper.WriteErrorLog("[系统严重错误]", "获取软件配置信息失败，错误信息：" + ex.ToString());
                return defaultValue;
            }
        }

        /// <summary>
        /// 设置软件配置
        /// </summary>
        /// <param name="systemID"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetSysOptionValue(string systemID, string value)
        {
            try
            {
                string sql = "";
                switch (_ProductType)
                {
                    case ProductType.eTiger_技信:
                        // The delete and insert run in one batch, which acts as an upsert keyed on
                        // the option id. This variant also writes the id into sys_var_name.
                        sql = "delete sys_t_system where sys_var_id=@system_id;insert into sys_t_system(sys_var_id,sys_var_name,sys_var_value)values(@system_id,@system_id,@system_value)";
                        break;
                    
                    default:
                        sql = "delete sys_option where system_id=@system_id;insert into sys_option(system_id,system_value)values(@system_id,@system_value)";
                        break;
                } 

                //更新sys_option 表格信息
                GetDBHelper().ExecuteNonQuery(sql, GetDBHelper().GetInParameter("system_id", systemID)
                    , GetDBHelper().GetInParameter("system_value", value));

                // True means only that no exception reached here. Errors are logged and reported
                // as false.
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("[系统严重错误]", "设置软件配置信息失败，错误信息：" + ex.ToString());
                return false;
            }
        }
        #endregion

        #region  程序重启


        /// <summary>
        /// 程序重启
        /// </summary>
        public static void ReRun()
        {
            string _args = "";
            // Arguments are joined with single spaces and no quoting, e.g. {"-a", "x"} becomes "-a
            // x".
            foreach (string argsTemp in _Args)
            {
                if (!string.IsNullOrEmpty(_args))
                {
                    _args += " ";
                }
                _args += argsTemp;
            }

            // Starts a new copy of the assembly holding this class, then waits 5 seconds and ends
            // the current process with code 0, so this call never returns.
            System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location, _args);

            System.Threading.Thread.Sleep(5000);
            System.Environment.Exit(0);
        }
        #endregion

        #region 微信消息

        /// <summary>
        /// 从数据库读取微信消息
        /// </summary>
        public static List<ls_wechat_msg> GetWechatMessageContent(ref List<openid_obj> openids)
        {
            try{
                List<ls_wechat_msg> datas =new List<ls_wechat_msg>();

                // Table 0 lists the recipients, one row each. Every later table holds message
                // rows, and each of those rows must carry msg_type and sheet_no columns.
                DataSet dsMsg = GetDBHelper().ExecuteDataSet("exec pr_mrp_get_wechat_message");

                // The caller's list is replaced, not appended to. If the procedure call throws
                // first, the caller keeps its original list.
                openids = new List<openid_obj>();
                foreach (DataRow row in dsMsg.Tables[0].Rows)
                {
                    openids.Add(new openid_obj{ openid=row["openid"].ToString().Trim()
                    , soft_type = row["soft_type"].ToString().Trim()
                    , user_id= row["user_id"].ToString().Trim()
                    , user_name = row["user_name"].ToString().Trim()
                    , join_no = row["join_no"].ToString().Trim()});
                }

                if (dsMsg.Tables.Count > 1)
                {
                    //模板信息节点
                    for (int i = 1; i < dsMsg.Tables.Count; i++)
                    {
                        foreach (DataRow row in dsMsg.Tables[i].Rows)
                        {
                            Dictionary<string, string> keyValue = new Dictionary<string, string>();

                            foreach (DataColumn column in dsMsg.Tables[i].Columns)
                            {
                                // Every column of the row goes into the content map under its own
                                // name, with DBNull becoming "" and other values trimmed. msg_type
                                // and sheet_no also stay in the map. Example: tables 1 and 2 with
                                // 2 and 1 rows give 3 messages.
                                keyValue.Add(column.ColumnName, row[column.ColumnName] is System.DBNull ? "" : row[column.ColumnName].ToString().Trim());
                            }

                            datas.Add(new ls_wechat_msg{msg_type=row["msg_type"].ToString().Trim(), voucher_no = row["sheet_no"].ToString().Trim(), content=keyValue });
                        }
                    }
                }

                return datas;
            }
            catch(Exception ex)
            {
                // Only the exception message is logged. The caller receives an empty list, and
                // openids may already be a new, partly filled list.
                LogHelper.WriteErrorLog("获取待收微信消息状态发生错误：", ex.Message);
            }
            
            return new List<ls_wechat_msg>();
        }

        /// <summary>
        /// 生成微信推送消息
        /// </summary>
        public static void CheckWechatMessage()
        {
            // Never returns. It runs the procedure, then sleeps five minutes even after an error,
            // so it blocks whatever thread calls it.
            while (true)
            {
                try
                {
                    //从数据库生成微信待推送消息状态
                    GetDBHelper().ExecuteNonQuery("exec pr_mrp_check_wechat_message");
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("生成微信模版消息列表发生错误", ex.ToString());
                }
                finally
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(5));
                }
            }
        }

        /// <summary>
        /// 重置微信消息状态
        /// </summary>
        /// <param name="data"></param>
        public static void SetWechatMessage(ls_wechat_msg data)
        {
            try
            {
                // Marks as sent ('T') every queued row that matches both the voucher number and
                // the message type. Failures are logged and swallowed, so the row keeps its flag
                // and no error reaches the caller.
                string sql = "update mrp_wechat_message_info set send_flag='T' where voucher_no=@voucher_no and msg_type=@msg_type";
                GetDBHelper().ExecuteNonQuery(sql, new SqlParameter("@voucher_no", data.voucher_no), new SqlParameter("@msg_type", data.msg_type));
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("微信消息状态写入错误：", ex.Message);
            }
        }
        #endregion

    }
}
