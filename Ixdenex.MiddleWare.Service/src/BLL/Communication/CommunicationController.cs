/*
 * Keeps a remote connection alive by posting a heartbeat from one process-wide instance. Callers
 * take Instance, call Initialize with the server address and serial number, then call Start. Start
 * arms two thread-pool timers: one runs KeepAlive every ten seconds to post the cmw and uid fields
 * to ConnectionAlive.action, and the other runs TaskProcess once after five seconds. A reply
 * containing "200" sets ConnectionStatus, and failures are written to the database log instead of
 * being thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Net;
using Ixdenex.MiddleWare.Business;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.BLL.Communication
{
    /// <summary>
    /// 通讯控制器：通讯地址，心跳频率，状态维持，统一验证...
    /// </summary>
    [Obsolete]
    public class CommunicationController
    {
        //单例
        private static CommunicationController instance;

        /// <summary>
        /// 定时发送心跳数据
        /// </summary>
        private String RemoteUrl;
        private DateTime? LastConnctionDateTime;
        private DateTime? TryConnctiontime;
        /// <summary>
        /// Static, so each Start call, from whatever instance, replaces the timer references held
        /// here.
        /// </summary>
        private static System.Threading.Timer _connectionTimer;
        private static System.Threading.Timer _taskTimer;
        private int _BEATTIM;//发送频率 单位毫秒
        private int _TASK_BEATTIM;//发送频率 单位毫秒

        /// <summary>
        /// 连接配置
        /// </summary>
        private String cmw;
        static CommunicationController()
        {
            _connectionTimer = null;
            _taskTimer = null;
            // Built before the first Instance read, but Initialize must still run before Start, or
            // ConnectionRequestUrl stays empty.
            instance = new CommunicationController();
        }
        public static CommunicationController Instance
        {
            get { return instance; }
        }
        private String SerialNo
        {
            get { return cmw; }
            set { cmw = value; }
        }
        private String UserId
        {
            get { return "CMW"; }
        }
        /// <summary>
        /// 若有连接需求。
        /// </summary>
        private bool ConnectionStatus;
        private String ConnectionRequestUrl;
        public CommunicationController()
        {
            RemoteUrl = string.Empty;
            ConnectionRequestUrl = string.Empty;
            // 10 * 1000 = 10000 ms, so one heartbeat every ten seconds.
            _BEATTIM = 10 * 1000;
            _TASK_BEATTIM = 5 * 1000;
        }
        public CommunicationController Initialize(string remoteUrl, string serialNo)
        {
            // Both arguments are checked before any field is assigned, so a rejected call keeps
            // the earlier settings.
            if (String.IsNullOrEmpty(remoteUrl))
            {
                throw new ArgumentNullException("参数不能为空");
            }
            if (String.IsNullOrEmpty(serialNo))
            {
                throw new ArgumentNullException("参数不能为空");
            }
            RemoteUrl = remoteUrl;
            SerialNo = serialNo;
            // The endpoint is built only here, so a new address takes effect only through another
            // Initialize call.
            ConnectionRequestUrl = Path.Combine(RemoteUrl, "ConnectionAlive.action");
            return this;

        }
        public void Start()
        {  
            // The due time and the period are both _BEATTIM, so the first heartbeat goes out ten
            // seconds after Start.
            _connectionTimer = new Timer(new TimerCallback(this.KeepAlive), null, _BEATTIM, _BEATTIM);
            // A period of Timeout.Infinite makes this timer fire once, five seconds after Start.
            _taskTimer = new Timer(new TimerCallback(this.TaskProcess), null, _TASK_BEATTIM, Timeout.Infinite);
        }
        /// <summary>
        /// 模块独立线程内完成。
        /// </summary>
        /// <param name="state"></param>
        /// <remarks>
        /// 当前这种机制无法保证数据发送数据的有序性。
        /// 若通讯数据非重要，可以忽略该问题。
        /// 若通讯中有必须的前后呼叫关系，则该功能不能使用。
        /// 可增加队列机制进行有序发送。
        /// 也可增加后续消息的判断机制，本地变更后再发送等。
        /// </remarks>
        private void KeepAlive(object state)
        {
            DoConnectionRemote();
        }
        private void TaskProcess(object state)
        {
        }
        private void DoConnectionRemote()
        {
            string postData;
            // For serial number "A1", the body is "cmw=A1&uid=CMW".
            postData = string.Format("cmw={0}&uid={1}",
                SerialNo, UserId);
            byte[] byteArray = Encoding.ASCII.GetBytes(postData);
            try
            {
                // This sets a process-wide limit and is applied again on every heartbeat.
                System.Net.ServicePointManager.DefaultConnectionLimit = 1024;
                HttpWebRequest webrequest = HttpWebRequestHelper.GetWebRequest(ConnectionRequestUrl, "POST");
                webrequest.KeepAlive = false;
                // The body length must be set before GetRequestStream, and it equals the byte
                // count written below.
                webrequest.ContentLength = byteArray.Length;
                using (System.IO.Stream stream=webrequest.GetRequestStream())
                {
                    stream.Write(byteArray, 0, byteArray.Length);
                }
                HttpWebResponse response = (HttpWebResponse)webrequest.GetResponse();
                // The reply is decoded with the charset named in the response headers.
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(response.CharacterSet);
                string str = HttpWebRequestHelper.GetResponseAsString(response, encoding);
                response.Close();
                webrequest.Abort();
                // Any reply text containing "200" counts as success. ConnectionStatus is only ever
                // set to true in this class.
                if (str.Contains("200"))
                {
                    ConnectionStatus = true;
                }

            }
            catch (Exception ex)
            {

                // Errors from the request, the response or the decoding are logged and swallowed,
                // so later timer ticks still run.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("WriterErrorLogToDataBase", "Error:" + ex.ToString());
            }
        }
    }


}
