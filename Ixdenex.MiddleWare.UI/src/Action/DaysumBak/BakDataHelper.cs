/*
 * Loads and saves database backup, archive and restart settings as FLAG/VALUE rows in the SYS_BAK
 * table, and maps them to and from a BakDataInfo model. One shared instance is created by the
 * static constructor and reached through _BakDataHelper; Reload swaps in a fresh one.
 * GetDatabaseSettingInfo reads every row and sets the model property matching each flag, while
 * SaveSetting writes one delete-then-insert pair per flag in a single transaction. The archive
 * password is Base64-encoded on save and decoded on load, so both methods must keep the same UTF-8
 * Base64 scheme. Close only turns the timed-backup flag off.
 */
using System;
using System.Data;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.DaysumBak
{
    /// <summary>
    /// 数据库备份工具设置辅助类
    /// </summary>
    class BakDataHelper
    {
        /// <summary>
        /// Holds the shared instance as object, so the _BakDataHelper property has to cast it back
        /// on every read.
        /// </summary>
        private static object _bakDataHelper;
        /// <summary>
        /// Set by SaveSetting to the model it was given, and only once the batch has run without
        /// error.
        /// </summary>
        private object BakData;

        /// <summary>
        /// 静态构造函数
        /// 负责初始化辅助类在内存中唯一的实例
        /// </summary>
        static BakDataHelper() { _bakDataHelper = new BakDataHelper(); }

        /// <summary>
        /// Replaces the shared instance with a new one, which drops the BakData value of the old
        /// instance; callers that kept a reference to the old instance go on using it.
        /// </summary>
        public static void Reload()
        {
            _bakDataHelper = new BakDataHelper();
        }

        /// <summary>
        /// Returns whichever instance the static constructor or the latest Reload call created.
        /// </summary>
        public static BakDataHelper _BakDataHelper
        {
            get { return ((BakDataHelper)_bakDataHelper); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BakDataHelper()
        {
        }
        /// <summary>
        /// 从数据库配置表获取配置信息
        /// </summary>
        /// <param name="bakData">定时备份数据信息模型</param>
        /// <param name="message">返回操作说明信息</param>
        /// <returns>是否成功</returns>
        public Boolean GetDatabaseSettingInfo(out BakDataInfo bakData, ref string message)
        {
            try
            {
                // Reads all rows with no filter: each row is one setting, told apart by its FLAG
                // column.
                string strSql = "SELECT * FROM SYS_BAK ";
                BakDataInfo m_bakData = new BakDataInfo();
                // Defaults to true, so a table with no ISREMOVE row still reports suffix removal
                // as on; every other property keeps the model's own default when its flag row is
                // missing.
                m_bakData.Remove_Ruffix = true;
                // The out parameter is assigned before any database work, so it already points at
                // the model being filled; the catch block sets it to null if anything fails.
                bakData = m_bakData;
                using (IDataReader reader = ((MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteReader(strSql))
                {
                    while (reader.Read())
                    {
                        // Flags are matched exactly and case-sensitively, so "Account" and
                        // "ACCOUNT" are different keys; if the table holds two rows with the same
                        // flag, the row read last wins.
                        string strFlag = reader["FLAG"].ToString().Trim();
                        switch (strFlag)
                        {
                            case "BAKNUM":
                                // int.Parse throws on an empty or non-numeric value such as "ten";
                                // the catch block then logs it and the whole load returns false.
                                m_bakData.BakNumber = int.Parse(reader["VALUE"].ToString().Trim());
                                break;
                            case "ISTIMEBAK":
                                // Only the exact text "1" counts as true after trimming; "0",
                                // "true" or an empty value all give false. The same rule applies
                                // to every boolean flag below.
                                m_bakData.TimeBak = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "ISCLOSE":
                                m_bakData.CloseSystem = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "Account":
                                m_bakData.Account = reader["VALUE"].ToString().Trim();
                                break;
                            case "PassWord":
                                m_bakData.PassWord = reader["VALUE"].ToString().Trim();
                                break;
                            case "TIME":
                                m_bakData.Time = reader["VALUE"].ToString().Trim();
                                break;
                            case "ISTIMEDAYSUM":
                                m_bakData.TimeDaysum = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "BAKPATH":
                                m_bakData.BakPath = reader["VALUE"].ToString().Trim();
                                break;
                            case "ISREMOVE":
                                m_bakData.Remove_Ruffix = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "RUFFIX":
                                m_bakData.Ruffix_Name = reader["VALUE"].ToString().Trim();
                                break;
                            case "ISRESTARTPC":
                                m_bakData.Restart_PC = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "ISRESTARTSOFT":
                                m_bakData.Restart_Soft = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "RESTARTTIME":
                                m_bakData.Restart_Time = reader["VALUE"].ToString().Trim();
                                break;
                            case "WEEKDAY1":
                                m_bakData.Restart_Week1 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "WEEKDAY2":
                                m_bakData.Restart_Week2 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "WEEKDAY3":
                                m_bakData.Restart_Week3 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "WEEKDAY4":
                                m_bakData.Restart_Week4 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "WEEKDAY5":
                                m_bakData.Restart_Week5 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "WEEKDAY6":
                                m_bakData.Restart_Week6 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "WEEKDAY7":
                                m_bakData.Restart_Week7 = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "BAKZIP":
                                m_bakData.BakZip = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            case "BAKZIPPath":
                                m_bakData.BakZipPath = reader["VALUE"].ToString().Trim();
                                break;
                            case "BAKZIPUserName":
                                m_bakData.BakZipUserName = reader["VALUE"].ToString().Trim();
                                break;
                            case "BAKZIPPWD":
                                m_bakData.BakZipPwd = reader["VALUE"].ToString().Trim();
                                break;
                            case "CheckFile":
                                m_bakData.Check_File = (reader["VALUE"].ToString().Trim() == "1");
                                break;
                            // Unknown flags are ignored, including BAKTYPE, which SaveSetting
                            // writes but no case reads back.
                            default:
                                break;
                        }
                    }
                }
                // An empty stored password is left as it is. Otherwise the value is Base64-decoded
                // into UTF-8 text, undoing the encoding in SaveSetting; a value that is not valid
                // Base64 throws FormatException and makes the load fail.
                if (!string.IsNullOrEmpty(m_bakData.BakZipPwd))
                {
                    byte[] decBytes = System.Convert.FromBase64String(m_bakData.BakZipPwd);
                    m_bakData.BakZipPwd = System.Text.Encoding.UTF8.GetString(decBytes);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The text returned by the logging call becomes the caller's message, and the out
                // model is cleared so callers can't use a half-filled one.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("数据库备份工具获取配置失败。", "信息为：" + ex.ToString());
                bakData = null;
                return false;
            }
        }
        /// <summary>
        /// 保存备份设置到数据库
        /// </summary>
        /// <param name="bakData">定时备份数据信息模型</param>
        /// <param name="message">返回操作说明信息</param>
        /// <returns>是否成功</returns>
        public Boolean SaveSetting(BakDataInfo bakData, ref string message)
        {
            // Fetched outside the try block, so a failure here is not caught or logged by this
            // method.
            MSSqlDbExecutor dataHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction tran = null;
            IDbConnection con = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // Every setting is written as a DELETE of its flag followed by an INSERT, which
                // leaves exactly one row per flag whatever was there before; all pairs go to the
                // server as one batch.
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='TIME' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                // Free-text values pass through SqlText so an embedded quote does not end the SQL
                // literal; a null value is formatted as an empty string, so the row stores ''.
                sb.Append(string.Format(" VALUES('TIME','{0}') ", SqlText(bakData.Time)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISTIMEBAK' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                // Booleans are stored as '1' or '0', matching the exact "1" check used when
                // loading.
                sb.Append(string.Format(" VALUES('ISTIMEBAK','{0}') ", (bakData.TimeBak ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISTIMEDAYSUM' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('ISTIMEDAYSUM','{0}') ", (bakData.TimeDaysum ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKPATH' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('BAKPATH','{0}') ", SqlText(bakData.BakPath)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKNUM' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('BAKNUM','{0}') ", bakData.BakNumber));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKZIP' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('BAKZIP','{0}') ", (bakData.BakZip ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKZIPPath' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('BAKZIPPath','{0}') ", SqlText(bakData.BakZipPath)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKZIPUserName' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('BAKZIPUserName','{0}') ", SqlText(bakData.BakZipUserName)));
                string pwdStr = string.Empty;
                if (!string.IsNullOrEmpty(bakData.BakZipPwd))
                {
                    // Example: "abc" becomes the UTF-8 bytes 61 62 63 and then "YWJj". An empty or
                    // null password stays empty and is stored as ''.
                    pwdStr = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(bakData.BakZipPwd));
                }                
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKZIPPWD' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                // No SqlText call is needed here, because Base64 output uses only letters, digits,
                // '+', '/' and '=' and can't contain a quote.
                sb.Append(string.Format(" VALUES('BAKZIPPWD','{0}') ", pwdStr));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISCLOSE' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('ISCLOSE','{0}') ", (bakData.CloseSystem ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='Account' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('Account','{0}') ", SqlText(bakData.Account)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='PassWord' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('PassWord','{0}') ", SqlText(bakData.PassWord)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='BAKTYPE' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                // Always written as '0'; the model has no property for this flag.
                sb.Append(string.Format(" VALUES('BAKTYPE','0') "));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISREMOVE' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('ISREMOVE','{0}') ", (bakData.Remove_Ruffix ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='RUFFIX' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('RUFFIX','{0}') ", SqlText(bakData.Ruffix_Name)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISRESTARTPC' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('ISRESTARTPC','{0}') ", (bakData.Restart_PC ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISRESTARTSOFT' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('ISRESTARTSOFT','{0}') ", (bakData.Restart_Soft ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='RESTARTTIME' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('RESTARTTIME','{0}') ", SqlText(bakData.Restart_Time)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY1' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY1','{0}') ", (bakData.Restart_Week1 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY2' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY2','{0}') ", (bakData.Restart_Week2 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY3' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY3','{0}') ", (bakData.Restart_Week3 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY4' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY4','{0}') ", (bakData.Restart_Week4 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY5' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY5','{0}') ", (bakData.Restart_Week5 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY6' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY6','{0}') ", (bakData.Restart_Week6 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='WEEKDAY7' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('WEEKDAY7','{0}') ", (bakData.Restart_Week7 ? 1 : 0)));
                sb.Append(" DELETE FROM SYS_BAK WHERE FLAG='CheckFile' ");
                sb.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) ");
                sb.Append(string.Format(" VALUES('CheckFile','{0}') ", (bakData.Check_File ? 1 : 0)));
                // The transaction is opened only once the whole batch has been built, so a failure
                // while building it leaves tran and con null.
                tran = dataHelper.GetTransaction();
                // The connection is taken right after the transaction opens so the finally block
                // can still pass it to DestroyTrans after Commit or Rollback.
                con = tran.Connection;
                dataHelper.ExecuteNonQuery(tran, sb.ToString());
                // The cached model and the success message are set before Commit; if Commit
                // throws, the catch block replaces the message and returns false, but BakData
                // already holds the new model.
                BakData = bakData;
                message = "设置成功";
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so the original exception is the one logged and
                // reported.
                try
                {
                    if (tran != null)
                        tran.Rollback();
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("数据库备份工具获取配置失败。", "信息为：" + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on success and on failure, with tran and con both null if GetTransaction
                // threw.
                Business.GlobalHelper.DestroyTrans(con, tran);
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote, so O'Brien becomes O''Brien inside the literal; null is
            // returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 关闭定时备份线程
        /// </summary>
        /// <param name="message">返回信息</param>
        /// <returns>是否成功</returns>
        public Boolean Close(ref string message)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Resets only the ISTIMEBAK flag to '0' with the same delete-then-insert pair, run
                // as one statement without an explicit transaction; every other setting stays
                // unchanged.
                strSql.Append(" DELETE FROM SYS_BAK WHERE FLAG='ISTIMEBAK' ");
                strSql.Append(" INSERT INTO SYS_BAK(FLAG,VALUE) VALUES('ISTIMEBAK','0')  ");
                ((MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(strSql.ToString());
                // Success returns a fixed status text rather than an empty message.
                message = "BAK工具没有开启";
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the error is not logged: the full exception text goes
                // back to the caller.
                message = ex.ToString();
                return false;
            }
        }
    }
}
