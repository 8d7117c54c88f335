/*
 * Runs two self-repeating timed loops for message delivery. SendWechatMessage waits two minutes
 * and, if the RPC client is connected, loads pending messages and recipient ids from GlobalHelper.
 * It sends each message through the remote proxy, marks successful ones as sent in the database,
 * then starts itself again. CheckWechatMessage runs a stored procedure every five minutes and
 * reschedules itself the same way. Errors are logged and do not stop either loop.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdenex.MobileReport.Console.LogService;
using Tiger.Utility.DbAccess;
using GalriDex;
using Ixdenex.MobileReport.Abstracts;

namespace Ixdenex.MobileReport.Console.Services
{
    internal static class WechatClientService
    {
        /// <summary>
        /// 客户端发送微信消息
        /// </summary>
        public static async Task SendWechatMessage(Func<RpcTcpClient> getRpc)
        {
            #region 客户端发送微信消息
            // The client is fetched before the delay, so a reconnect during the wait is only seen
            // on the next cycle.
            var rpc = getRpc();
            await Ixdenex.Abstracts.Tasks.Delay(TimeSpan.FromMinutes(2));
            try
            {
                if (rpc != null && rpc.IsConnected)
                {
                    List<openid_obj> openids = new List<openid_obj>();
                    // openids is filled through the ref argument alongside the returned list, and
                    // the same recipient JSON is sent with every message.
                    var datas = GlobalHelper.GetWechatMessageContent(ref openids);
                    if (datas.Count > 0)
                    {
                        string openid_json = JsonTools.JavaObjectToJson(openids);
                        var service = rpc.GetRemoteProxy<IMbobileReportServerRpc>();
                        //发送微信信息
                        foreach (ls_wechat_msg data in datas)
                        {
                            // Messages go out one at a time; a false result leaves that row's send
                            // flag unchanged.
                            bool result = await service.SendSheetWechatMessage(data.msg_type, openid_json, JsonTools.JavaObjectToJson(data.content));
                            if (result)
                            {
                                //修改发送状态
                                SetWechatMessage(data);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogService.LogHelper.WriteErrorLog("SendWechatMessage", ex.Message);
            }
            // The next cycle is started without awaiting, so this task completes here; it is
            // reached after both success and a logged error.
            SendWechatMessage(getRpc);
            #endregion
        }
        /// <summary>
        /// 微信发送消息提示
        /// </summary>
        public static void CheckWechatMessage()
        {
            #region
            // The continuation schedules the next run itself, so checks are spaced five minutes
            // plus the procedure's run time.
            Ixdenex.Abstracts.Tasks.Delay(TimeSpan.FromMinutes(5)).ContinueWith(t =>
            {
                try
                {
                    //更新微信消息列表(已生成任务，5分钟检查一次)
                    string commandText = "exec pr_mrp_check_wechat_message";
                    GlobalHelper.GetDBHelper().ExecuteNonQuery(commandText);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("生成微信模版消息列表发生错误", ex.ToString());
                }
                CheckWechatMessage();
            });
            #endregion
        }
        /// <summary>
        /// 修改发送状态
        /// </summary>
        /// <param name="data"></param>
        private static void SetWechatMessage(ls_wechat_msg data)
        {
            #region
            try
            {
                // Every row matching both the voucher number and the message type is set to 'T'.
                string sqlText = "update mrp_wechat_message_info set send_flag='T' where voucher_no=@voucher_no and msg_type=@msg_type";
                GlobalHelper.GetDBHelper().ExecuteNonQuery(sqlText, new System.Data.SqlClient.SqlParameter[] {
                        new System.Data.SqlClient.SqlParameter("@voucher_no",data.voucher_no),
                        new System.Data.SqlClient.SqlParameter("@msg_type",data.msg_type)
                });
            }
            catch (System.Exception ex)
            {
                // A failure is only logged, and the message's send flag stays unchanged.
                Ixdenex.MobileReport.Console.LogService.LogHelper.WriteErrorLog("微信消息状态写入错误：", ex.Message);
            }
            #endregion
        }
    }
}
