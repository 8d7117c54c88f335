/*
 * Reads a member's pay card number from the VIP table and records JC card flows through a stored
 * procedure. Both methods take the database executor from GlobalHelper._Global. The lookup runs
 * one scalar query. The flow insert runs its procedure in a transaction and commits or rolls back
 * according to an output state. Each method catches every exception, logs it with
 * WriterErrorLogToDataBase and returns a failed message object rather than throwing.
 */
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;

using Tiger.Utility.DbAccess;
using System.Data;
using System.Data.SqlClient;
namespace Ixdenex.MiddleWare.Service.BLL
{
    internal static class JCCardHelper
    {
        /// <summary>
        /// 根据卡号/手机号单号与JC会员的连接方法
        /// </summary>
        /// <param name="cardIDorMobileNo">卡号/手机号</param>
        /// <returns>PlatCardNo[JC平台的会员号]</returns>
        #region == JCGetVipCardID==
        public static W82NewRetMsg JCGetVipCardID(object cardIDorMobileNo)
        {
                // Any failure, including a non-string argument failing the cast below, ends in the
                // catch block and comes back as State = false.
                try
                {     
                    W82NewRetMsg ret = new W82NewRetMsg();
                    using (IDbConnection conn = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).GetConnection())
                    {
                        conn.Open();
                        // The input is trimmed before it is bound, so a value such as " 1001 "
                        // matches VipNo 1001; the first row's paycard column is the result.
                        object valCardID = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteScalar("select paycard from RalriTix..wq_sot_vip where VipNo = @VipNo", new SqlParameter[] { new SqlParameter("@VipNo", ((string)cardIDorMobileNo).Trim()) });
                        // A null scalar means no row matched. A database NULL comes back as
                        // DBNull, whose ToString is empty, so it fails the check below. Both cases
                        // give the same "member does not exist" message.
                        if (valCardID != null)
                        {
                            if (!string.IsNullOrEmpty(valCardID.ToString().Trim()))
                            {
                                ret.State = true;
                                ret.Message = "查询成功！";
                                ret.RetValue = valCardID.ToString().Trim();
                            }
                            else
                            {
                                ret.State = false;
                                ret.Message = "您好，该会员不存在！请重新输入！";
                            }
                        }
                        else
                        {
                            ret.State = false;
                            ret.Message = "您好，该会员不存在！请重新输入！";
                        }
                        // The using block would also dispose the connection; Close here just ends
                        // it on the normal path.
                        conn.Close();
                    }

                    return ret;
                }
                catch (System.Exception ex)
                {
                    // The full exception text is logged and also copied into the returned Message.
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JC连接扩展方法", "JC会员查询错误：" + ex.ToString());
                    return new W82NewRetMsg() { State = false, Message = "服务器处理错误\n" + ex.ToString() };
                }
           

        }
        #endregion


        #region ==JC卡流水记录==
        /// <summary>
        /// 根据JC卡流水记录
        /// </summary>
        /// <returns></returns>
        public static W82RetMsg JCCardFlowInsert(object branchNo, object flowNo, object jCCardNo, object itemNo, object actionType,
            int operNumber, object itemNoChange, int changeNum, decimal changePrice, object operName)
        {
            MSSqlDbExecutor _DbExecutor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction tran = null;
            IDbConnection conn = null;
                try
                {
                        // The procedure call, the commit or rollback, and the cleanup in finally
                        // all use this one transaction.
                        tran = _DbExecutor.GetTransaction();
                        // The connection is read from the transaction before Commit or Rollback
                        // runs, so finally can still pass it to DestroyTrans.
                        conn = tran.Connection;
                        W82RetMsg ret = new W82RetMsg();
                        SqlParameter ParamMsg = new SqlParameter();
                        ParamMsg.ParameterName = "@Msg";
                        // The message output is a fixed-length NChar(100), so SQL Server pads it
                        // with trailing spaces; Trim below removes them.
                        ParamMsg.SqlDbType = System.Data.SqlDbType.NChar;
                        ParamMsg.Size = 100;
                        ParamMsg.Direction = System.Data.ParameterDirection.Output;
                        SqlParameter ParamState = new SqlParameter();
                        ParamState.ParameterName = "@State";
                        ParamState.SqlDbType = System.Data.SqlDbType.Int;
                        ParamState.Direction = System.Data.ParameterDirection.Output;
                        // The procedure signals its outcome only through @State and @Msg. Any row
                        // it returns as a scalar result is ignored.
                        _DbExecutor.ExecuteScalar(tran, "P_Wq_jc_CreateJcCardFlow", new IDbDataParameter[] { 
                        new SqlParameter("@branchNo",branchNo),
                        new SqlParameter("@flowNo",flowNo),
                        new SqlParameter("@jCCardNo",jCCardNo),
                        new SqlParameter("@itemNo",itemNo),
                        new SqlParameter("@actionType",actionType),
                        new SqlParameter("@operNumber",operNumber),
                        new SqlParameter("@itemNoChange",itemNoChange),
                        new SqlParameter("@changeNum",changeNum),
                        new SqlParameter("@changePrice",changePrice),
                        new SqlParameter("@operName",operName),
                        ParamState,
                        ParamMsg
                });
                        // A state of exactly 0 commits the flow record. Any other value, for
                        // example 1, rolls back, and the message still carries the procedure's
                        // text.
                        if (ParamState.SqlValue.ToString() != "0")
                        {
                            tran.Rollback();
                            ret.State = false;
                        }
                        else
                        {
                            ret.State = true;
                            tran.Commit();
                        }
                        // Output values stay readable after the commit or rollback, so @Msg is
                        // taken here for either outcome.
                        ret.Msg = ParamMsg.Value.ToString().Trim();
                        return ret;
                }
                catch (System.Exception ex)
                {
                    // The rollback is wrapped in its own try so that a second failure, such as the
                    // connection already being broken, still lets the original error be logged and
                    // returned.
                    try
                    {
                        if (tran != null)
                            tran.Rollback();
                    }
                    catch { }
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JC连接扩展方法", "服务器处理错误\n" + ex.ToString());
                    return new W82RetMsg() { State = false, Msg = "服务器处理错误\n" + ex.ToString() };
                }
                finally
                {
                    // This runs on success and on failure, after the return value has been built.
                    Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tran);
                }
            

        }
        #endregion
    }
}
