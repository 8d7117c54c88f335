/*
 * Reads and writes SMS gateway settings kept as key/value rows in an SmsSender table, and sends
 * messages through the configured gateway. The static constructor loads the settings once into the
 * shared smsSender field. SendSms then reads that field to check the credentials and pick a
 * gateway. InsertSmsTerraceInfo upserts one row per setting key, and GetSmsTerraceInfo reads the
 * same rows into a caller-supplied object. The Member product type addresses the table as
 * dbo.SmsSender in every query.
 */
namespace Ixdenex.MiddleWare.Service.BLL
{
    using Sms.JXT;
    using Sms.KLT;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Ixdenex.MiddleWare.Business;
    using Ixdenex.MiddleWare.Models;
    using Ixdenex.MiddleWare.Service.Sms;

    public class SendSmsHelper
    {
        /// <summary>
        /// Process-wide gateway settings, replaced by each GetSendSmsTerrace call; SendSms reads it
        /// without locking.
        /// </summary>
        public static SmsSender smsSender;

        private const string SaveSmsSenderInfoSql = "if exists(select 1 from SmsSender where SmsSenderInfo = '{0}') update SmsSender set SmsSenderInfoValue = @{0} where SmsSenderInfo = '{0}' else insert into SmsSender(SmsSenderInfo, SmsSenderInfoValue) values('{0}', @{0});";

        /// <summary>
        /// Runs before the first member use, so SendSms always sees an instance; if loading fails,
        /// the error is logged and smsSender holds whatever rows were read before the failure.
        /// </summary>
        static SendSmsHelper()
        {
            GetSendSmsTerrace();
        }

        public static W82RetMsg SendSms(string branchNo, string terminalNo, string mobileNo, string sms)
        {
            W82RetMsg retMsg = new W82RetMsg();
            // The middleware registration check runs first; on failure its message is written into
            // retMsg.Msg through the ref argument and no gateway checks run.
            retMsg.State = CheckRegister.ApplyUsersMiddleWare(branchNo, terminalNo, ref retMsg.Msg);
            if (retMsg.State)
            {
                // Account and password are checked one after the other and report the same
                // message, so the caller cannot tell which one was empty.
                if (string.IsNullOrEmpty(smsSender.SenderAccount))
                {
                    retMsg.State = false;
                    retMsg.Msg = "短信账号或密码不能为空";
                    return retMsg;
                }
                if (string.IsNullOrEmpty(smsSender.SenderPassWord))
                {
                    retMsg.State = false;
                    retMsg.Msg = "短信账号或密码不能为空";
                    return retMsg;
                }
                // Dispatch uses the gateway loaded at startup; a gateway that is neither KLT nor
                // JXT leaves the registration result as the final state.
                if (smsSender.SmsTerrace == SmsTerrace.KLT)
                {
                    KLTShortMessageHelper helper = new KLTShortMessageHelper();
                    retMsg.State = helper.SendMessage(mobileNo, sms, ref retMsg.Msg);
                }
                else if (smsSender.SmsTerrace == SmsTerrace.JXT)
                {
                    new JXTSmsHelper();
                    // For JXT, the only outcome set here is a failure when the service URL is
                    // empty.
                    if (string.IsNullOrEmpty(smsSender.ServiceUrl))
                    {
                        retMsg.State = false;
                        retMsg.Msg = "短信服务地址不能为空";
                    }
                }
            }
            return retMsg;
        }

        public static bool UpdateSmsMsgID(int newMsgID)
        {
            return false;
        }

        /// <summary>
        /// Returns false instead of throwing; every exception, including a bad SmsTerrace value or
        /// a NULL value column, is logged to the database.
        /// </summary>
        public static bool GetSendSmsTerrace()
        {
            try
            {
                string sql = "select SmsSenderInfo, SmsSenderInfoValue from SmsSender";
                // A fresh instance is assigned before the query, so settings missing from the
                // table keep their defaults rather than earlier values.
                smsSender = new SmsSender();
                if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == Tiger.Utility.Product.ProductType.Member)
                {
                    sql = "select SmsSenderInfo, SmsSenderInfoValue from dbo.SmsSender";
                }
                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    connection.Open();
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(connection, sql, null))
                    {
                        // Each row names one setting in column 0 and holds its text value in
                        // column 1. Unknown keys are skipped, and if a key is duplicated the later
                        // row wins.
                        while (reader.Read())
                        {
                            string str = reader.GetString(0);
                            if (str == "SmsSenderAccount")
                            {
                                smsSender.SenderAccount = reader.GetString(1);
                                continue;
                            }
                            if (str == "SmsSenderPassWord")
                            {
                                smsSender.SenderPassWord = reader.GetString(1);
                                continue;
                            }
                            if (str == "ExtendCode")
                            {
                                smsSender.ExtendCode = reader.GetString(1);
                                continue;
                            }
                            if (str == "SmsTerrace")
                            {
                                // Enum.Parse is case-sensitive here and throws on a name that is
                                // not a SmsTerrace member, which ends the load through the catch
                                // block.
                                smsSender.SmsTerrace = (SmsTerrace) Enum.Parse(typeof(SmsTerrace), reader.GetString(1));
                                continue;
                            }
                            if (str == "ServiceUrl")
                            {
                                smsSender.ServiceUrl = reader.GetString(1);
                                continue;
                            }
                            if (str == "IsSendVoiceMessage")
                            {
                                // Only a trimmed "1" enables voice messages, matching the "1"/"0"
                                // written by InsertSmsTerraceInfo.
                                smsSender.IsSendVoiceMessage = reader.GetString(1).Trim() == "1";
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                GlobalHelper.WriterErrorLogToDataBase("获取发送短信平台错误", "获取发送短信平台错误" + exception.ToString());
                return false;
            }
        }

        /// <summary>
        /// Saves all six settings in one batch. It does not refresh smsSender, so GetSendSmsTerrace
        /// must run again before SendSms uses the new values.
        /// </summary>
        public static W82RetMsg InsertSmsTerraceInfo(SmsSender sender)
        {
            W82RetMsg retMsg = new W82RetMsg();
            // Suppressing row counts keeps the batch of six upserts from producing count messages.
            string cmdText = "set nocount on;";
            cmdText = cmdText + string.Format(SaveSmsSenderInfoSql, "SmsTerrace");
            cmdText = cmdText + string.Format(SaveSmsSenderInfoSql, "SmsSenderAccount");
            cmdText = cmdText + string.Format(SaveSmsSenderInfoSql, "SmsSenderPassWord");
            cmdText = cmdText + string.Format(SaveSmsSenderInfoSql, "ExtendCode");
            cmdText = cmdText + string.Format(SaveSmsSenderInfoSql, "ServiceUrl");
            cmdText = cmdText + string.Format(SaveSmsSenderInfoSql, "IsSendVoiceMessage");
            if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == Tiger.Utility.Product.ProductType.Member)
            {
                // All three Replace calls are needed: the template names the table in its exists
                // check, its update and its insert.
                cmdText = cmdText.Replace("from SmsSender", "from dbo.SmsSender");
                cmdText = cmdText.Replace("update SmsSender", "update dbo.SmsSender");
                cmdText = cmdText.Replace("into SmsSender", "into dbo.SmsSender");
            }
            // Null text values are stored as empty strings, so reading them back yields "" rather
            // than the original null.
            IDbDataParameter[] parameters = new IDbDataParameter[]
            {
                new SqlParameter("@SmsTerrace", sender.SmsTerrace.ToString()),
                new SqlParameter("@SmsSenderAccount", sender.SenderAccount ?? ""),
                new SqlParameter("@SmsSenderPassWord", sender.SenderPassWord ?? ""),
                new SqlParameter("@ExtendCode", string.IsNullOrEmpty(sender.ExtendCode) ? "" : sender.ExtendCode),
                new SqlParameter("@ServiceUrl", string.IsNullOrEmpty(sender.ServiceUrl) ? "" : sender.ServiceUrl),
                new SqlParameter("@IsSendVoiceMessage", sender.IsSendVoiceMessage ? "1" : "0")
            };
            try
            {
                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    connection.Open();
                    // The batch is run through the helper's own ExecuteNonQuery rather than the
                    // connection opened above.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(cmdText, parameters);
                    retMsg.State = true;
                    retMsg.Msg = "保存配置信息成功";
                }
            }
            catch (Exception exception)
            {
                // On failure only the log is written; retMsg is returned without setting State or
                // Msg here.
                GlobalHelper.WriterErrorLogToDataBase("获取发送短信平台错误", "更新短信平台配置信息错误" + exception.ToString());
            }
            return retMsg;
        }

        /// <summary>
        /// Fills the caller's object in place, so any setting with no row keeps the value it had on
        /// entry. It returns false after logging any exception, and fields read before the failure
        /// stay assigned.
        /// </summary>
        public static bool GetSmsTerraceInfo(ref SmsSender sender)
        {
            try
            {
                string sql = "select SmsSenderInfo, SmsSenderInfoValue from SmsSender";
                if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == Tiger.Utility.Product.ProductType.Member)
                {
                    sql = "select SmsSenderInfo, SmsSenderInfoValue from dbo.SmsSender";
                }
                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    connection.Open();
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(connection, sql, null))
                    {
                        while (reader.Read())
                        {
                            string str = reader.GetString(0);
                            if (str == "SmsTerrace")
                            {
                                sender.SmsTerrace = (SmsTerrace) Enum.Parse(typeof(SmsTerrace), reader.GetString(1));
                                continue;
                            }
                            if (str == "SmsSenderAccount")
                            {
                                sender.SenderAccount = reader.GetString(1);
                                continue;
                            }
                            if (str == "SmsSenderPassWord")
                            {
                                sender.SenderPassWord = reader.GetString(1);
                                continue;
                            }
                            if (str == "ExtendCode")
                            {
                                sender.ExtendCode = reader.GetString(1);
                                continue;
                            }
                            if (str == "ServiceUrl")
                            {
                                sender.ServiceUrl = reader.GetString(1);
                                continue;
                            }
                            if (str == "IsSendVoiceMessage")
                            {
                                sender.IsSendVoiceMessage = reader.GetString(1).Trim() == "1";
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception exception)
            {
                GlobalHelper.WriterErrorLogToDataBase("获取发送短信平台错误", "获取发送短信平台错误" + exception.ToString());
                return false;
            }
        }
    }
}
