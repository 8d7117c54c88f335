/*
 * Two background loops that reschedule themselves for WeChat template messages. CheckWechatMessage
 * runs a stored procedure every five minutes to build the message list. SendWechatMessage, every
 * two minutes, reads pending messages, pushes them through the server RPC proxy and marks each one
 * the server confirmed as sent. It takes a getter instead of a client so each round can use the
 * RpcTcpClient the socket instance holds at that time.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Ixdenex.MobileReport.Abstracts;
using Ixdenex.MobileReport.Console.LogService;

namespace Ixdenex.MobileReport.Console.Services
{
    internal static class WechatClientService
    {
        public static async Task SendWechatMessage(Func<GalriDex.RpcTcpClient> getRpc)
        {
            // Read before the two-minute wait, so this round uses the client that was current at
            // that moment.
            var rpcClient = getRpc.Invoke();

            await Ixdenex.Abstracts.Tasks.Delay(TimeSpan.FromMinutes(2));

            try
            {
                // When there is no client or it is disconnected, this round is skipped and the
                // next one is scheduled below.
                if (rpcClient != null && rpcClient.IsConnected)
                {
                    //获取微信消息的openid
                    List<openid_obj> lstobj = new List<openid_obj>();
                    // Fills lstobj with the recipient ids through ref; every message is sent to
                    // that same recipient list.
                    List<ls_wechat_msg> lstmsg = GlobalHelper.GetWechatMessageContent(ref lstobj);//获得待发送的消息

                    if (lstmsg.Count > 0)
                    {
                        string openIdJson = JsonTools.JavaObjectToJson(lstobj);
                        var proxy = rpcClient.GetRemoteProxy<IMbobileReportServerRpc>();

                        foreach (ls_wechat_msg MSGTemp in lstmsg)
                        {
                            var sendReault = await proxy.SendSheetWechatMessage(MSGTemp.msg_type, openIdJson, JsonTools.JavaObjectToJson(MSGTemp.content));
                            // Only messages the server confirmed get the sent flag.
                            if (sendReault)
                            {
                                SetWechatMessage(MSGTemp);//设置单据的消息发送状态
                            }
                        }

                        //发送新的微信消息
                        SendWechatMessage(getRpc);
                        // The next round is started without being awaited, and the return skips
                        // the second rescheduling call at the end.
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteErrorLog("SendWechatMessage", e.Message);
            }

            //发送新的微信消息
            SendWechatMessage(getRpc);
        }


        public static void CheckWechatMessage()
        {
            Ixdenex.Abstracts.Tasks.Delay(TimeSpan.FromMinutes(5)).ContinueWith(t =>
            {
                try
                {
                    GlobalHelper.GetDBHelper().ExecuteNonQuery("exec pr_mrp_check_wechat_message");
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("生成微信模版消息列表发生错误", ex.ToString());
                }

                // Schedules the next check whether or not the procedure failed.
                CheckWechatMessage();
            });
        }

        private static void SetWechatMessage(ls_wechat_msg data)
        {
            try
            {
                // Flags every row that matches both the voucher number and the message type.
                string strsql = @"update mrp_wechat_message_info set send_flag='T' where voucher_no=@voucher_no and msg_type=@msg_type";
                GlobalHelper.GetDBHelper().ExecuteNonQuery(strsql,
                    new SqlParameter("@voucher_no", data.voucher_no),
                    new SqlParameter("@msg_type", data.msg_type));
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("微信消息状态写入错误：", ex.Message);
            }

        }
         
    }
}
