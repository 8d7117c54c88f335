/*
 * Reads and writes the middleware's stored settings and opens its SQL Server connection.
 * SaveServiceArgs validates the arguments, then writes each setting in turn and stops at the first
 * write that fails. SetSqlConnection loads the stored arguments, builds a connection string and
 * hands it to MSSQLHandler, whose ConnectionString every later query reads through GetDBHelper and
 * GetConnectionString. With isLock set, it also checks the database lock and starts a monitoring
 * thread. The system-option lookups pick their SQL by the configured product type and fall back to
 * a default or null on any error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Dapper;
using Ixdenex.MiddleWare.Business.DBAccessHelper;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 中间件提供给其他应用系统使用的帮助类，此类主要提供了与数据库交互、配置文件读取及加解密等功能。
    /// </summary>
    public partial class GlobalHelper
    {
        /// <summary>
        /// 保存服务器的配置信息(加密-》存储)，返回操作信息
        /// </summary>
        /// <param name="args"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SaveServiceArgs(MiddleWareArgs args, ref Message msg)
        {
            bool result = false;

            // Validation runs before any write, so rejected arguments leave the stored settings
            // untouched; a warning-only result still lets the save go on.
            if (!ValidateMiddleWareArgs(args, ref msg))
            {
                return false;
            }
            // From here each write runs only if every earlier one succeeded. Writes already done
            // are not undone when a later one fails, so a failure part-way leaves the stored
            // settings partly updated.
            result = true;

            if (result)
            {
                // Null and empty both store as an empty string.
                result = StringConfigFileHandler.SetConfigItem("HospitalID", (args.HospitalID == "" || args.HospitalID == null ? "" : args.HospitalID));
            }
            if (result)
            {
                // HospSysID has already been checked to be above zero by validation.
                result = StringConfigFileHandler.SetConfigItem("HospSysID", args.HospSysID.ToString());
            }
            if (result)
            {
                // Only the encrypted form is stored. A null password (none given; the load does not
                // read the one-way stored form back) keeps the stored text, and validation allows
                // null through with only a warning.
                result = StringConfigFileHandler.SetConfigItem("superPassword", (args.SuperPassword != null ? args.SuperPassword.Encrypt() : System.Configuration.ConfigurationManager.AppSettings["superPassword"] ?? ""));
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("threadIntervalMillSecond", args.ThreadIntervalMillSecond.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("productAssemblyPath", (args.ProductAssemblyPath == "" || args.ProductAssemblyPath == null ? "" : args.ProductAssemblyPath));
            }
            // The server settings, under the names ReLoadServiceArgs reads them back by.
            if (result) { result = StringConfigFileHandler.SetConfigItem("SqlConnection", args.DatabaseServer ?? ""); }
            if (result) { result = StringConfigFileHandler.SetConfigItem("SqlUser", args.DatabaseUID ?? ""); }
            if (result) { result = StringConfigFileHandler.SetConfigItem("SqlPwd", args.DatabasePWD ?? ""); }
            if (result) { result = StringConfigFileHandler.SetConfigItem("ServicePort", args.Port.ToString()); }
            // The last step of the chain; its result becomes the return value.
            if (result) { result = SaveOtherPageArgs(args); }

            return result;
        }

        public bool SaveServiceOtherArgs(MiddleWareArgs args)
        {
            // Same short-circuit chain as SaveServiceArgs, but with no validation first; each
            // value is stored as its ToString text under the key shown.
            bool result = true;

            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("subDirectoryPath", args.SubDirectoryPath.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("userUnitID", args.UserUnitID.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("userID", args.UserID.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("termID", args.TermID.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("databaseVersion", args.DatabaseVersion.ToString());
            }
            if (result)
            {
                // Flags are stored as their ToString text, so a bool becomes "True" or "False".
                result = StringConfigFileHandler.SetConfigItem("testMode", args.TestMode.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("productIndex", args.ProductIndex.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("vip", args.VIP.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("signatureMode", args.SignatureMode.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("productType", args.ProductType.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isAutoPrintDetailListRpt", args.IsAutoPrintDetailListRpt.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isAutoPrintPatchbill", args.IsAutoPrintPatchbill.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isAutoPrintExpress", args.IsAutoPrintExpress.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isAutoPrintGreenExpress", args.IsAutoPrintGreenExpress.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isPreviewFormEnable", args.IsPreviewFormEnable.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isDisturbedModeEnabled", args.IsDisturbedModeEnabled.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isTigerEpidemicCode", args.IsTigerEpidemicCode.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isTigerEpidemicCode2", args.IsTigerEpidemicCode2.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isRestrictHospitalCode", args.IsRestrictHospitalCode.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("IsBloodBankIAutho", args.IsBloodBankIAutho.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isAutoPrintCheckReq", args.IsAutoPrintCheckReq.ToString());
            }
            if (result)
            {
                result = StringConfigFileHandler.SetConfigItem("isAutoPrintReagLabel", args.IsAutoPrintReagLabel.ToString());
            }

            return result;
        }

        public bool ValidateMiddleWareArgs(MiddleWareArgs args, ref Message msg)
        {
            // The checks run in this order and the first failure returns false with a single
            // message, so a zero HospSysID hides a missing HospitalID.
            if (args.HospSysID <= 0)
            {
                msg.AddMessage("医院分析系统ID参数错误！");
                return false;
            }
            if (string.IsNullOrEmpty(args.HospitalID))
            {
                msg.AddMessage("当前机构号不能为空！");
                return false;
            }
            // A null password only adds a warning and does not fail, so the success message below
            // is added after it.
            if (args.SuperPassword == null)
            {
                msg.AddMessage("超级密码未设置！");
            }

            msg.AddMessage("中间件参数校验通过！");
            return true;
        }

        /// <summary>
        /// 设置数据库连接字符串，注意这里是从client发送过来的方法，同时用来初始化中间件的调用，同时也适用于其他类型dll的短连接类型的
        /// </summary>
        /// <param name="databaseServer">所连数据库服务器</param>
        /// <param name="databaseName">所连数据库名称</param>
        /// <param name="uid">所连用户</param>
        /// <param name="pwd">密码</param>
        /// <param name="timeout">连接超时时间</param>
        /// <param name="msg">返回信息</param>
        /// <param name="isLock">为true时连接成功后检查数据库的锁定状态，并启动后台线程</param>
        /// <returns></returns>
        public bool SetSqlConnection(string databaseServer, string databaseName, string uid, string pwd, int timeout, ref Message msg, bool isLock = false)
        {
            String cnstr = "";
            String hospHostName = "";
            bool result = false;

            // Stored arguments must load first; if they fail, no connection is attempted and msg
            // holds the reason.
            if (!LoadServiceArgs(ref msg))
            {
                return false;
            }

            //未指定登录名时使用默认的登录帐户
            if (string.IsNullOrEmpty(uid))
            {
                // When no login name is given, the fixed account and its password replace both
                // arguments, so a pwd passed with an empty uid is ignored.
                uid = "sa";
                pwd = "<DEFAULT_DB_PASSWORD>";
            }

            // Worked case: server "db1", uid "u", database "Main", timeout 15 gives "Data
            // Source=db1;User Id=u;...;Initial Catalog=Main;...;Pooling=false;Connect Timeout=15".
            // Workstation ID is always empty here because hospHostName is never assigned.
            // Pooling=false means each GetConnection opens a fresh physical connection.
            cnstr = string.Format(
                "Data Source={0};User Id={1};Password={2};Initial Catalog={3};Application Name=" + GetVersionInfo()
                + ";Workstation ID=" + hospHostName + ";Pooling=false;Connect Timeout=" + timeout,
                databaseServer, uid, pwd, databaseName);
            // On success MSSQLHandler.ConnectionString is used by GetDBHelper from now on,
            // including the lock query below.
            result = Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection(cnstr, ref msg);

            // Without isLock, or when the connection failed, the method ends here with no lock
            // check and no monitor thread.
            if (!isLock || !result)
            {
                return result;
            }

            //检查数据库是否已被锁定
            String lockInfo = "";
            Object lockState;
            using (IDbConnection cn = GetDBHelper().GetConnection())
            {
                // The lock function is asked about this database for this machine's name.
                lockState = DapperHelper.ExecuteScalar(cn, "select dbo.fDatabase_Lock_Get(@databaseName, @hostName)",
                    new DynamicParameters(
                        new
                        {
                            databaseName = databaseName,
                            hostName = Environment.MachineName
                        }
                    ));
            }
            // A null result or "0" means not locked. Any other value is taken as the lock holder's
            // text and shown in the message, and the method returns false without starting the
            // monitor.
            if (lockState != null && lockState.ToString() != "0")
            {
                lockInfo = lockState.ToString();
                msg.AddMessage("数据库已被" + lockInfo + "锁定，无法使用数据库[" + databaseName + "]！");
                return false;
            }

            // The monitor thread gets the same connection string that was just set, and only
            // starts after the lock check has passed.
            new Thread(() => MonitorSqlConnection(cnstr)).Start();

            return true;
        }

        /// <summary>
        /// 获得中间件的版本信息
        /// </summary>
        /// <returns></returns>
        public string GetVersionInfo()
        {
            try
            {
                // The file version of this assembly is split into a version part and a build part.
                string testDate = (System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0] as AssemblyFileVersionAttribute).Version;

                // Version is everything before the second dot. For "1.2.34567.890" the second dot
                // is at index 3, so version is "1.2".
                string version = testDate.Substring(0, testDate.IndexOf('.', testDate.IndexOf('.') + 1));
                // Build date is the five characters after that dot ("34567"). Build time starts
                // two characters past them ("890"), so the third part must be exactly five
                // characters long for the time to line up. The result is "V1.2 Build 34567.890".
                string buildDate = testDate.Substring(version.Length + 1, 5);
                string buildTime = testDate.Substring(version.Length + 5 + 2);

                return "V" + version + " Build " + buildDate + "." + buildTime;
            }
            catch (Exception ex)
            {
                GlobalMessageQueue.WriteLoggerInfo("GetVersionInfoError", "读取中间件Dll信息出错：" + ex);
                // A version with fewer than two dots, or a missing attribute, throws into this
                // branch, which logs the error and returns the fixed text.
                return "1.1";
            }
        }

        /// <summary>
        /// 设置数据库连接字符串
        /// </summary>
        public void SetSqlConnection(string sqlConnection)
        {
            // Uses and fills the shared _Message field rather than a caller's message, and a
            // failure is only logged, never returned.
            if (!Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection(sqlConnection, ref _Message))
            {
                GlobalMessageQueue.WriteLoggerInfo("SetSqlConnectionError", "配置数据库连接字符串出错：" + _Message.GetErrorsText());
            }
        }

        /// <summary>
        /// 获取默认的数据库访问辅助对象(DbExecutor)
        /// </summary>
        /// <returns>DbExecutor</returns>
        public MSSqlDbExecutor GetDBHelper()
        {
            // The executor is looked up by the current connection string, so it follows whatever
            // SetSqlConnection last set; the cast assumes the provider gives back an
            // MSSqlDbExecutor.
            return (MSSqlDbExecutor)DbExecutorProvider.GetInstance(MSSQLHandler.ConnectionString);
        }

        public void DestroyTransAndConn(IDbConnection cn, IDbTransaction trans)
        {
            // Only delegates; the instance form of the static DestroyTrans.
            DestroyTrans(cn, trans);
        }

        /// <summary>
        /// 获取当前的数据库连接字符串
        /// </summary>
        public string GetConnectionString()
        {
            return MSSQLHandler.ConnectionString;
        }

        /// <summary>
        /// 在数据库访问方法执行完成后销毁事务及数据库连接对象
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="trans"></param>
        public static void DestroyTrans(IDbConnection cn, IDbTransaction trans)
        {
            // Both arguments may be null. The transaction is released before its connection, and
            // the connection is closed before its resources are released.
            if (trans != null)
            {
                trans.DestroyNeedResource();
            }
            if (cn != null)
            {
                cn.Close();
                cn.DestroyNeedResource();
            }
        }

        /// <summary>
        /// 获取指定系统选项的值
        /// </summary>
        /// <param name="systemID"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetSysOptionValue(string systemID, string defaultValue)
        {
            string sqlText;
            // The product type chooses which SQL is run; every product type other than zhuang uses
            // the function-based query.
            ProductType sysRoute = this._MiddleWareArgs.Product.ProductType;
            if (sysRoute == ProductType.zhuang)
            {
                sqlText = "select b.现金充值小票打印 from {0}..{1}System_Right b where b.系统选项ID=@systemID";
            }
            else
            {
                sqlText = "select 一帆一舟.dbo.fSystem_Right_Get_From_OldDb(@systemID)";
            }


            String value = null;

            try
            {
                using (IDbConnection cn = GetDBHelper().GetConnection())
                {
                    Object obj = DapperHelper.ExecuteScalar(cn, sqlText,
                        new DynamicParameters(
                            new
                            {
                                systemID = systemID
                            }
                        ));
                    // A null scalar (no row) gives defaultValue. Any other value is turned into a
                    // string.
                    if (obj != null)
                    {
                        value = Convert.ToString(obj);
                    }
                    else
                    {
                        value = defaultValue;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure to connect or query is logged and also gives defaultValue, so
                // callers cannot tell an error from a missing option.
                GlobalMessageQueue.WriteLoggerInfo("GlobalHelperError", "获取中间件配置信息中systemOptionValues属性出错！" + ex.ToString());
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        ///  新的获取系统配置项值的方法，根据传入的key前缀参数，返回该前缀对应的所有键值集合
        /// </summary>
        /// <param name="prefix">系统记载的选项ID前缀参数,建议采用标准编码“系统代码.模块名[.二级模块名]”格式,如XX医院中"Tiger.UpAuth"可作为XX医院系统上数所有关于HIS申请单自动同步相关系统选项</param>
        /// <returns></returns>
        public Dictionary<string, string> GetSysOptionValuesByKeyPrefix(string prefix)
        {
            // The prefix always ends with a dot, so "Tiger.UpAuth" becomes "Tiger.UpAuth." and
            // does not match keys such as "Tiger.UpAuthX". A null prefix throws here, before the
            // try block, straight to the caller.
            if (!prefix.EndsWith("."))
            {
                prefix = prefix + ".";
            }

            string sysRouteValue;
            ProductType sysRoute = this._MiddleWareArgs.Product.ProductType;
            // As in GetSysOptionValue, the product type chooses between two grouped-option
            // queries.
            if (sysRoute == ProductType.zhuang)
            {
                sysRouteValue = "select  系统选项ID ,对应参数值   from zhzl.fSystem_Right_Get_GroupBy_Old(@prefix)";
            }
            else
            {
                sysRouteValue = "select * from 一帆一舟.dbo.fSystem_Right_Get_GroupBy('lang_CN',@prefix);";
            }

            try
            {
                using (IDbConnection cn = GetDBHelper().GetConnection())
                {

                    // The first two columns of each row are taken as key and value and then
                    // collected by key. Duplicate keys throw inside the try block and end up as a
                    // null return.
                    return cn.Query(sysRouteValue,
                            new DynamicParameters(
                                new
                                {
                                    prefix = prefix
                                }))
                        .Cast<IDictionary<string, object>>()
                        .ToDictionary(r => Convert.ToString(r.Values.ElementAt(0)), r => Convert.ToString(r.Values.ElementAt(1)));

                }

            }
            catch (Exception ex)
            {
                // Errors are logged through the database writer, not the message queue, and the
                // caller gets null rather than an empty dictionary, so callers must check for
                // null.
                WriterErrorLogToDataBase("GlobalHelperError", "获取中间件配置信息中systemOptionValues属性出错！" + ex.ToString());
                return null;
            }

        }
    }
}
