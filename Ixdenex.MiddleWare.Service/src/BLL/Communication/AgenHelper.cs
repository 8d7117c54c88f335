/*
 * Links this middleware service to a remote agent. It keeps a push socket open to the notice host
 * and decodes each compressed JSON message. For a task notice it fetches the task over HTTP, runs
 * the requested SQL on the local database and posts the serialized result back to the agent.
 * Initialize must run before Start: it builds the agent URLs, creates the socket client,
 * subscribes its events and starts two timers whose callbacks restart the client when messages
 * stop or the agent reports no connection. It also holds authorization data read from a local file
 * and checked against the serial number, plus a list of recently refreshed sessions.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Generic;
using System.Linq;
using Communication.Core.Socket.Client;
using System.Threading;
using Communication.Core.Socket.Enums;
using Communication.Core.Socket.Message;
using Communication.Core.Socket.HandlerEvent;
using Communication.Core.Compress;
using System.Net;
using System.Net.NetworkInformation;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.IO.Compression;
using Ixdenex.Global;
using System.Data;
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.ClientModels;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Models;
using System.Net.Sockets;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.LogService;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Service.OtherUtility;
using Tiger.NewHandler;
using System.Text;
using System.Web;
using Globals.Result;
using ObmeNia.Service.Models;
using ExecutionType = RalriTix.ClientModels.ExecutionType;
using ActionBase = RalriTix.ClientModels.ActionBase;
using ActionResultBase = RalriTix.ClientModels.ActionResultBase;
using SqlParameterBase = RalriTix.ClientModels.SqlParameterBase;

namespace Ixdenex.MiddleWare.Service.BLL.Communication
{
    using TigerResult = Globals.Result.TigerResult;
    /// <summary>
    /// 客户端通讯助手
    /// </summary>
    public class AgenHelper
    {
        /// <summary>
        /// The single shared object; the check timer stops and restarts the client through it, and
        /// the static fields below are read by the static timer callbacks.
        /// </summary>
        public static AgenHelper Instance { get { return _instance; } }
        /// <summary>
        /// Base HTTP address of the agent, set by Initialize; the ConnectionRequest, TaskRequest,
        /// TaskReply and CheckConnection addresses are all built from it.
        /// </summary>
        static string _agent_url = string.Empty;
        static string _notice_url = string.Empty;
        static app_address _app_address_info { get; set; }
        static AgenHelper _instance = new AgenHelper();
        static string _serial_no { get; set; }
        string _user_id { get { return "MiddleWareUser"; } }
        
        int _taskcount;
        string _connection_request_url { get; set; }
        /// <summary>
        /// Set true by the Connected event and false on Disconnected or a Closed state;
        /// DoTaskRequest drops tasks while it is false, and Client_Reconnected skips its own
        /// restart while it is true.
        /// </summary>
        bool _connection_status = false;
        string _task_request_url { get; set; }
        string _reply_task_request_url { get; set; }
        Timer _task;
        /// <summary>
        /// Moved forward after each handled message and after each watchdog restart; ProcessTask
        /// restarts the client when it falls more than _interval behind.
        /// </summary>
        static DateTime _last_refresh_datetime = DateTime.Now;
        static CommunicationClient _communication_client;
        /// <summary>
        /// Date of the authorization data last saved; SetVerifysign compares incoming dates with it
        /// to decide whether to load or persist them.
        /// </summary>
        DateTime _sync_lastupdate_datetime;
        string _sync_verify_sign_path { get; set; }

        /// <summary>
        /// 300000 ms is five minutes; it serves both as the ProcessTask timer period and as the
        /// silence threshold that triggers a restart.
        /// </summary>
        static int _interval = 300000;
        /// <summary>
        /// 120000 ms is two minutes; this is the period of the CheckCommunication timer.
        /// </summary>
        static int _check_interval = 120000;
        static Timer _check_timer = null;

        /// <summary>
        /// Last send state reported by the client's Sended event.
        /// </summary>
        SendState CurrentSendState;
        /// <summary>
        /// Last non-empty endpoint received in an Identify message.
        /// </summary>
        string endPoint;
        string session;

        public AgenHelper()
        {
            _connection_request_url = string.Empty;
            _task_request_url = string.Empty;
            _reply_task_request_url = string.Empty;
            // Starting ten years back means any real saved date is later, so the first valid
            // authorization is persisted rather than only loaded.
            _sync_lastupdate_datetime = DateTime.Now.AddYears(-10);
            // BaseDirectory normally ends with a separator, so the path resolves to the Config
            // folder under the application directory.
            _sync_verify_sign_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "Config", "verifysign.dat");
            endPoint = string.Empty;
            session = Guid.NewGuid().ToString();
            verifysignEntity = new VerifysignEntity();
            verifySession = new List<VerifySession>();
        }

        /// <summary>
        /// Returns true only for an IPStatus.Success reply; a timeout or any other status gives
        /// false, and so does any exception, such as an unresolvable host name.
        /// </summary>
        public static bool PingConnectInternet(string hostNameOrAddress)
        {
            try
            {
                Ping ping = new Ping();

                PingReply pingReply = ping.Send(hostNameOrAddress);

                if (pingReply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True only when the IsBranchStore option, trimmed, equals "1"; it gates forwarding in
        /// ExecuteSyncToMainBranch.
        /// </summary>
        static bool branch_store_flag = false;
        /// <summary>
        /// Headquarters service address, normalized in Initialize to end in QuabeNexService.asmx;
        /// it stays empty when the store is not a branch or no address is set.
        /// </summary>
        static string headquarterZjjUrl = string.Empty;
        /// <summary>
        /// Makes a check callback return at once while an earlier check is still running.
        /// </summary>
        static bool is_check = false;
        /// <summary>
        /// 初始化客户端通讯
        /// </summary>
        public AgenHelper Initialize(app_address app_address_info, string serial_no)
        {
            // The address info and serial number are stored in static fields, so a second
            // Initialize call replaces the values that the timers and handlers read.
            _app_address_info = app_address_info;

            _agent_url = new LinkAddrss(_app_address_info.agent_host, _app_address_info.agent_port).ToString();
            _notice_url = new LinkAddrss(_app_address_info.notice_host, _app_address_info.notice_port).ToString();

            _serial_no = serial_no;

            #region 检测是否有授权数据
            // An empty file is created up front so that ReadAllText below and later writes always
            // find the file.
            if (!File.Exists(_sync_verify_sign_path))
            {
                File.Create(_sync_verify_sign_path).Close();
            }

            // The stored file is reloaded only when the saved date option parses. Because TryParse
            // writes that date into _sync_lastupdate_datetime, SetVerifysign then sees matching
            // dates and loads the entity into memory.
            string last_update_datetime = GlobalHelper._Global.GetSysOptionValue("SyncVerifyLastUpdateDateTime", "");

            // When the option is non-empty but does not parse, TryParse still overwrites the
            // field, setting it to DateTime.MinValue.
            if (!string.IsNullOrEmpty(last_update_datetime) && DateTime.TryParse(last_update_datetime, out _sync_lastupdate_datetime))
            {
                string old_verifysign = File.ReadAllText(_sync_verify_sign_path);

                if (!string.IsNullOrEmpty(old_verifysign))
                {
                    TempVerifysignEntity old_verify_entity = JsonTools.JavaJsonToObject<TempVerifysignEntity>(old_verifysign);

                    if (old_verify_entity != null)
                    {
                        SetVerifysign(old_verify_entity);
                    }
                }
            }
            #endregion

            try
            {
                // The case-insensitive comparer lets the option keys match however their case is
                // stored.
                Dictionary<string, string> dict = new Dictionary<string, string>
                    (GlobalHelper._Global.GetSysOptionValuesByKeys(new string[] { "HeadquarterAddress", "IsBranchStore" }), StringIgnoreCaseComparer.Instance);

                string branch_store_value = string.Empty;
                // A missing IsBranchStore key leaves the value null, so Trim throws and the catch
                // below skips the rest of setup, including the socket client and the timers.
                dict.TryGetValue("IsBranchStore", out branch_store_value);

                branch_store_flag = branch_store_value.Trim() == "1";

                if (branch_store_flag)
                {
                    dict.TryGetValue("HeadquarterAddress", out headquarterZjjUrl);

                    if (!string.IsNullOrEmpty(headquarterZjjUrl))
                    {
                        headquarterZjjUrl = headquarterZjjUrl.ToLower();

                        if (!headquarterZjjUrl.StartsWith("http"))
                        {
                            headquarterZjjUrl = string.Format("http://{0}", headquarterZjjUrl);
                        }
                        if (headquarterZjjUrl.EndsWith("/quabenexservice.asmx?wsdl"))
                        {
                            headquarterZjjUrl = headquarterZjjUrl.Replace("/quabenexservice.asmx?wsdl", "/");
                        }
                        if (headquarterZjjUrl.EndsWith("/quabenexservice.asmx"))
                        {
                            headquarterZjjUrl = headquarterZjjUrl.Replace("/quabenexservice.asmx", "/");
                        }
                        if (!headquarterZjjUrl.EndsWith("/"))
                        {
                            headquarterZjjUrl += "/";
                        }
                        if (!headquarterZjjUrl.EndsWith("/"))
                        {
                            headquarterZjjUrl += "/";
                        }
                        headquarterZjjUrl += "QuabeNexService.asmx";
                    }
                }

                // A request to the agent with a 180-second timeout runs before the client is
                // built; its result is ignored, but if it throws, the catch skips client creation
                // and both timers.
                Ixdenex.Global.HttpHelper.GetHttp(_agent_url, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000);

                // Only the first resolved address of the notice host is used; a host with no
                // addresses makes indexing throw and aborts setup.
                IPAddress address = Dns.GetHostEntry(new Uri(_notice_url).Host).AddressList[0];

                // Path.Combine joins the segments with a backslash unless _agent_url already ends
                // in a slash or backslash.
                _connection_request_url = Path.Combine(_agent_url, "ConnectionRequest");
                _task_request_url = Path.Combine(_agent_url, "TaskRequest");
                _reply_task_request_url = Path.Combine(_agent_url, "TaskReply");

                // The client is only created and wired here; it does not connect until Start calls
                // its own Start.
                _communication_client = new CommunicationClient(address, _app_address_info.notice_port);
                _communication_client.AutomaticReconnect = true;

                _communication_client.Disconnected += new EventHandler<DisconnectedEventArgs>(Client_Disconnected);
                _communication_client.Connected += new EventHandler<ConnectedEventArgs>(Client_Connected);
                _communication_client.Reconnected += new EventHandler<ReConnectedEventArgs>(Client_Reconnected);
                _communication_client.Received += new EventHandler<ReceiveDatadEventArgs>(Client_ReceiveData);
                _communication_client.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(Client_ConnectionStateChanged);
                _communication_client.Sended += new EventHandler<SendDatadEventArgs>(Client_SendData);

                // Both timers first fire one full period after creation, so the first watchdog
                // tick comes after five minutes and the first check after two.
                _task = new Timer(ProcessTask, null, _interval, _interval);
                _check_timer = new Timer(CheckCommunication, null, _check_interval, _check_interval);
            }
            catch (Exception ex)
            {
                LogService.Logger.WriteFuncLog("AgenHelper", "Initialize", ex.ToString());
            }

            return this;
        }

        /// <summary>
        /// Asks the agent whether this serial number is connected. Only a reply that is exactly
        /// "false" after trimming restarts the client; any other reply leaves it running, and an
        /// exception is only logged.
        /// </summary>
        private static void CheckCommunication(object state)
        {
            try
            {
                if (is_check)
                    return;
                is_check = true;

                if (Ixdenex.Global.HttpHelper.GetHttp(Path.Combine(_agent_url, "CheckConnection?serial_no=" + _serial_no), GlobalHelper._Global._MiddleWareArgs.HttpsTls, 10000).Trim() == "false")
                {
                    // Stop followed by Start performs the restart; Start pings first, so with no
                    // network the client stays stopped until a later check succeeds.
                    AgenHelper.Instance.Stop();
                    AgenHelper.Instance.Start();
                }
                return;
            }
            catch (Exception ex)
            {
                LogService.Logger.WriteFuncLog("AgenHelper", "CheckCommunication", String.Concat("Communication check failed: ", ex.ToString()));
            }
            finally
            {
                is_check = false;
            }
        }
        /// <summary>
        /// 超时未刷新时重启通讯客户端
        /// </summary>
        static void ProcessTask(Object state)
        {
            // Example: a tick arrives 6 minutes after the last message, so the client restarts and
            // the timestamp resets. A tick at 4.9 minutes does nothing, so silence can last nearly
            // two periods before a restart.
            if ((DateTime.Now - _last_refresh_datetime).TotalMilliseconds > _interval)
            {
                _last_refresh_datetime = DateTime.Now;
                _communication_client.ReStart();
            }
        }
        void Client_SendData(object sender, SendDatadEventArgs e)
        {
            LogService.Logger.WriteFuncLog("AgenHelper", "Client_SendData", e.State.ToString());
            // Stores the most recent send state reported by the client.
            CurrentSendState = e.State;
        }
        /// <summary>
        /// 客户端连接状态发生变化
        /// </summary>
        void Client_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // Only Closed clears the connection flag here; every other state is just logged, and
            // the flag is set true only by Client_Connected.
            switch (e.State)
            {
                case SocketState.Closed:
                    _connection_status = false;
                    break;
                default:
                    break;
            }
            LogService.Logger.WriteFuncLog("AgenHelper", "Client_ConnectionStateChanged", e.State.ToString());
        }
        /// <summary>
        /// 客户端重新连接
        /// </summary>
        void Client_Reconnected(object sender, ReConnectedEventArgs e)
        {
            try
            {
                // A restart is forced only when the reconnect attempt did not end Connected and no
                // Connected event has since set the status flag.
                if (e.SocketState == SocketState.Connected)
                {
                    return;
                }
                if (_connection_status)
                {
                    return;
                }
                _communication_client.ReStart();
            }
            catch (Exception ex)
            {
                LogService.Logger.WriteFuncLog("AgenHelper", "Client_Reconnected", ex.ToString());
            }
        }
        /// <summary>
        /// 客户端接收数据包
        /// </summary>
        void Client_ReceiveData(object sender, ReceiveDatadEventArgs e)
        {
            try
            {
                // An empty packet returns before the session refresh at the end, so it does not
                // count as activity for the watchdog.
                if ((e.Data).Length == 0)
                {
                    return;
                }
                // Each payload is compressed UTF-8 JSON of a MessageContent; a payload that
                // decodes to null is ignored.
                byte[] content = (byte[])CompressByte.Decompress(e.Data);
                MessageContent messageContent = JsonTools.JavaJsonToObject<MessageContent>(UTF8Encoding.UTF8.GetString(content));
                if (messageContent == null)
                {
                    return;
                }
                // Any type that is dispatched, including unknown ones, falls through to the
                // session refresh below; early returns and exceptions skip it.
                SocketMassageType type = messageContent.SocketMassageType;
                switch (type)
                {
                    case SocketMassageType.Identify:
                        DoSendIdentify(messageContent.Content);
                        break;
                    case SocketMassageType.StartReplyAndRequest:
                        // Content is expected in the form "Print;A;B"; content without the Print
                        // marker is ignored, and fewer than three parts makes the indexing below
                        // throw into the catch.
                        string[] terminals = messageContent.Content.Split(';');
                        if (terminals.Length == 0)
                        {
                            break;
                        }
                        if (!terminals[0].Equals("Print"))
                        {
                            break;
                        }
                        LogService.Logger.WriteFuncLog("AgenHelper", "Client_ReceiveData", messageContent.Content);
                        string databaseName = GlobalHelper._Global._MiddleWareArgs.Product.DatabaseName;
                        string databaseServer = GlobalHelper._Global._MiddleWareArgs.DatabaseServer;
                        // Builds "product|server|A|B". Example: if the database name parses to an
                        // enum value of 3 and the server is "srv\inst", the text is
                        // "3|srv/inst|A|B". A name that is not a ProductType member makes
                        // Enum.Parse throw.
                        string printText = string.Concat((int)Enum.Parse(typeof(ProductType), databaseName), "|", databaseServer.Replace("\\", "/"), "|", terminals[1], "|", terminals[2]);
                        // Printing runs on its own thread so this receive handler returns without
                        // waiting for it.
                        new Thread(() => PrintHelper.PrintCenter(printText)).Start();
                        LogService.Logger.WriteFuncLog("AgenHelper", "Client_ReceiveData", "");
                        break;
                    case SocketMassageType.AsyncTaskRequest:
                        DoTaskRequest(messageContent.Content);
                        break;
                    default:
                        break;
                }
                // Refreshing here is what keeps ProcessTask from treating the link as silent.
                _communication_client.RefreshSession();
                _last_refresh_datetime = DateTime.Now;
            }
            catch (Exception ex)
            {
                LogService.Logger.WriteErrorLog(string.Format("{0}.{1}", "AgenHelper", "Client_ReceiveData"), string.Format("Receive data failed: {0}", ex));
            }
        }

        /// <summary>
        /// 客户端断开连接
        /// </summary>
        void Client_Disconnected(object sender, DisconnectedEventArgs e)
        {
            // Clears the status flag, so task notices are dropped until Connected fires again.
            _connection_status = false;
            LogService.Logger.WriteFuncLog("AgenHelper", "Client_Disconnected", e.DisconnectedMode.ToString());
        }
        /// <summary>
        /// 客户端发送身份识别码
        /// </summary>
        void DoSendIdentify(string endPoint)
        {
            // Empty endpoints are ignored; otherwise a connection request is queued and the
            // endpoint is stored.
            if (string.IsNullOrEmpty(endPoint))
            {
                return;
            }

            DoConnectionRemote(endPoint);
            this.endPoint = endPoint;
        }
        /// <summary>
        /// 客户端连接成功
        /// </summary>
        void Client_Connected(object sender, ConnectedEventArgs e)
        {
            // Setting the flag allows DoTaskRequest to accept tasks and stops Client_Reconnected
            // from forcing restarts.
            _connection_status = true;
            LogService.Logger.WriteFuncLog("AgenHelper", "Client_Connected", "");
        }
        /// <summary>
        /// 启动客户端程序
        /// </summary>
        public void Start()
        {
            // These ServicePointManager settings apply to every HTTP request in the process: up to
            // 1024 connections per host, Nagle disabled, and a one-hour (3600000 ms) idle limit.
            ServicePointManager.DefaultConnectionLimit = 1024;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.MaxServicePointIdleTime = 3600000;

            try
            {
                // A failed ping logs the problem and returns without starting the client; the
                // periodic check can try again later.
                if (!PingConnectInternet("www.example.com"))
                {
                    LogService.Logger.WriteFuncLog("AgenHelper", "Start", "Network is not available.");
                    return;
                }
                // The client is null when Initialize failed before creating it, and Start then
                // does nothing apart from the ping.
                if ((null != _communication_client))
                {
                    _communication_client.Start();
                    LogService.Logger.WriteFuncLog("AgenHelper", "Start", "Communication client started.");
                }
            }
            catch (Exception ex)
            {
                LogService.Logger.WriteFuncLog("AgenHelper", "Start", "Start failed: " + ex.ToString());
            }
        }
        /// <summary>
        ///  停止客户端程序
        /// </summary>
        public void Stop()
        {
            // Stopping is skipped when no client exists, but the stop is logged either way.
            if ((null != _communication_client))
            {
                _communication_client.Stop();
            }
            LogService.Logger.WriteFuncLog("AgenHelper", "Stop", "Communication client stopped.");
        }

        void TaskProcess(Object state)
        {
        }

        /// <summary>
        /// 尝试进行UDP打洞
        ///</summary>
        void DoConnectionRemote(string endPoint)
        {
            // The body has the form "0|serial|endpoint"; the HTTP post runs on the thread pool so
            // the socket handler is not blocked.
            String data = string.Format("0|{0}|{1}", _serial_no, endPoint);
            ThreadPool.QueueUserWorkItem(new WaitCallback(TaskConnection), data);
        }

        void TaskConnection(object state)
        {
            try
            {
                string requestCode = string.Empty;
                string response = string.Empty;

                // A failed post is written to the database error log together with the response
                // text.
                if (!Ixdenex.Global.HttpHelper.HttpWebRequestPost(_connection_request_url, state.ToString(), ref response, ref requestCode, null, null))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Connection request failed: " + response);
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Connection request failed: " + ex.ToString());
            }
        }

        void DoTaskRequest(string taskIdentify)
        {
            // Task notices that arrive while the connection flag is false are dropped, and no
            // request is made for them.
            if (!_connection_status)
                return;

            GC.Collect();

            // The body uses the same "0|serial|id" form as the connection request and is posted to
            // TaskRequest on the thread pool.
            String data = string.Format("0|{0}|{1}", _serial_no, taskIdentify);

            ThreadPool.QueueUserWorkItem(new WaitCallback(StartPostThread), data);
        }

        void StartPostThread(Object state)
        {
            try
            {
                string taskData = String.Empty;
                string response = string.Empty;
                // The request body is logged only for the two listed serial numbers.
                if (_serial_no == "SERIAL_NO_PLACEHOLDER_1" || _serial_no == "SERIAL_NO_PLACEHOLDER_2")
                {
                    LogService.Logger.WriteFuncLog("AgenHelper", "StartPostThread", "Task request: " + state);
                }
                // A task is handled only when the post succeeds, taskData is non-empty and
                // response contains neither "Exception" nor "<html"; otherwise the task is dropped
                // without a reply.
                if (Ixdenex.Global.HttpHelper.HttpWebRequestPost(_task_request_url, state.ToString(), ref response, ref taskData, null, null))
                {
                    if (string.IsNullOrEmpty(taskData))
                    {
                        return;
                    }
                    if (response.Contains("Exception"))
                    {
                        return;
                    }
                    if (response.Contains("<html"))
                    {
                        return;
                    }
                    TaskTarget target = JsonTools.JavaJsonToObject<TaskTarget>(taskData);
                    if (target != null)
                    {
                        DoTaskHandle(target);
                    }
                }
                else
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Task request failed: " + response);
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Task request error: " + ex.ToString());
            }
        }
        /// <summary>
        /// 处理任务数据
        /// </summary>
        /// <param name="taskTarget"></param>
        void DoTaskHandle(TaskTarget taskTarget)
        {
            // Spaces are turned back into "+" before Base64 decoding, because a "+" that passed
            // through form-style decoding arrives as a space.
            string _parameter = taskTarget.Info.Replace(" ", "+");

            ActionBase action = null;

            try
            {
                // A task that fails to parse is logged and gets no reply, and neither does one
                // that parses to null.
                action = JsonTools.JavaJsonToObject<ActionBase>(JsonTools.Base64StringToString(_parameter));
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Parse task failed: " + ex.ToString());
                return;
            }

            if (action == null)
            {
                return;
            }

            bool result = true;
            string message = null;

            MSSqlDbExecutor dbExecutor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            System.Data.IDbTransaction translation = null;

            System.Data.SqlClient.SqlParameter[] sqlparameters;
            SqlParameterBase[] resultsqlparameters;

            IDbConnection conn = null;
            try
            {
                // The same SqlParameter objects go to the executor as an array, so output values
                // written by the command are read back from this list after execution.
                List<System.Data.SqlClient.SqlParameter> parameters = new List<System.Data.SqlClient.SqlParameter>();

                if (action.Request.SqlParameters != null)
                {
                    foreach (SqlParameterBase p in action.Request.SqlParameters)
                    {
                        parameters.Add(p.ToSqlParameter());
                    }
                }

                sqlparameters = parameters.ToArray();

                resultsqlparameters = new SqlParameterBase[parameters.Count];
                List<byte> result_data = null;

                // A transaction is opened only when DisableTransaction is explicitly false; null
                // or true runs the command with a null transaction.
                if (action.Request.DisableTransaction != null && action.Request.DisableTransaction == false)
                {
                    translation = dbExecutor.GetTransaction();
                    conn = translation.Connection;
                }
                // Each branch serializes its result into bytes through JsonTools; an unlisted
                // execution type leaves result_data null and the reply's length at 0.
                switch (action.Request.ExecutionType)
                {
                    case ExecutionType.SqlDataSet:
                        result_data = JsonTools.ObjectToByte(dbExecutor.ExecuteDataSet(translation, action.Request.Command, sqlparameters)).ToList();
                        break;
                    case ExecutionType.SqlMainMaster:
                        // The headquarters call runs first; only if it succeeds is the command
                        // read locally. On failure the reply carries its message with ResultState
                        // false, though the transaction is still committed.
                        TigerResult r = ExecuteSyncToMainBranch(action);
                        if (r.Result)
                        {
                            using (IDataReader p = dbExecutor.ExecuteReader(translation, action.Request.Command, sqlparameters))
                                result_data = JsonTools.ObjectToByte(ReaderToTable(p)).ToList();
                        }
                        else
                        {
                            result = false;
                            message = r.ErrMessage;
                        }
                        break;
                    case ExecutionType.SqlDataNonQuery:
                        // The reply carries the constant 1, not the number of affected rows.
                        int count = 1;
                        dbExecutor.ExecuteNonQuery(translation, action.Request.Command, sqlparameters);
                        result_data = JsonTools.ObjectToByte(count).ToList();
                        break;
                    case ExecutionType.SqlDataScalar:
                        int flag = 1;
                        dbExecutor.ExecuteNonQuery(translation, action.Request.Command, sqlparameters);
                        result_data = JsonTools.ObjectToByte(flag).ToList();
                        break;
                    case ExecutionType.SqlDataCustomDataSet:
                        result_data = JsonTools.ObjectToByte(dbExecutor.ExecuteDataSet(translation, action.Request.Command, sqlparameters)).ToList();
                        break;
                    case ExecutionType.SqlString:
                        result_data = JsonTools.ObjectToByte(dbExecutor.ExecuteScalar(translation, action.Request.Command, sqlparameters)).ToList();
                        break;
                    case ExecutionType.SqlReader:
                        using (IDataReader p = dbExecutor.ExecuteReader(translation, action.Request.Command, sqlparameters))
                            result_data = JsonTools.ObjectToByte(ReaderToTable(p)).ToList();
                        break;
                    default:
                        break;
                }
                // Commit happens only when a transaction was opened, after every branch above has
                // finished without throwing.
                if (translation != null)
                {
                    translation.Commit();
                }
                // Parameters, including output values, are converted back so the caller receives
                // them in the same order it sent them.
                for (int i = 0; i < parameters.Count; i++)
                {
                    resultsqlparameters[i] = SqlParameterBase.FromSqlParameter(parameters[i]);
                }

                action.Response = new ActionResultBase() { Result = result_data };
                action.Response.ResultState = result;
                action.Response.ResultSqlParameters = resultsqlparameters;
                if (!result)
                {
                    action.Response.Message = message;
                }
                // ResultTotalLength is the byte count of the serialized result, or 0 when there is
                // none.
                action.Response.ResultTotalLength = result_data == null ? 0 : result_data.Count;
            }
            catch (Exception ex)
            {
                // A failed rollback is swallowed so that the error reply is still built and sent.
                try
                {
                    if (translation != null)
                    {
                        translation.Rollback();
                    }
                }
                catch { }
                // The error reply carries only the exception message, with no result data or
                // parameters.
                action.Response = new ActionResultBase();
                action.Response.ResultState = false;
                action.Response.Message = ex.Message;
            }
            finally
            {
                // DestroyTrans receives null for both arguments when no transaction was opened.
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, translation);
            }

            // Every task that parsed gets a reply here, whether it succeeded or failed.
            PutTaskResult(action, "", 1);
        }
        /// <summary>
        /// 回传任务结果
        /// </summary>
        void PutTaskResult(ActionBase action, string target_user, int count)
        {
            // Only the action is passed on, and the reply is posted on the thread pool.
            ThreadPool.QueueUserWorkItem(new WaitCallback(TaskRequstReply), action);
        }

        void TaskRequstReply(Object obj)
        {
            try
            {
                ActionBase action = obj as ActionBase;
                byte[] data = JsonTools.ObjectToByte(action);
                // The payload is compressed when the request is missing or asks for compression; a
                // request with IsCompression false gets raw bytes.
                if (action.Request == null || action.Request.IsCompression)
                {
                    data = (byte[])JsonTools.Compression((byte[])data, CompressionMode.Compress);
                }
                string response = string.Empty, responsemsg = string.Empty;
                Dictionary<String, String> header = new Dictionary<String, String>();
                // SerialNo and Guid headers let the agent match the reply to its task.
                header.Add("SerialNo", action.SerialNo);
                header.Add("Guid", action.Guid);
                // A failed post is logged to the database; the task is not retried.
                if (!Ixdenex.Global.HttpHelper.HttpWebRequestPost(_reply_task_request_url, data, ref responsemsg, ref response, null, header))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Reply task result failed: " + responsemsg);
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Reply task result error: " + ex.ToString());
            }
        }
        /// <summary>
        /// 回传任务结果
        /// </summary>
        void TaskRusult(Object state)
        {
            // Posts the same serialized, optionally compressed action to TaskReply with a
            // hand-built HttpWebRequest and reads the response text without using it.
            HttpWebRequest httpWeb = null;
            HttpWebResponse httpResp = null;
            StreamReader stReader = null;
            try
            {
                ActionBase action = state as ActionBase;
                byte[] sendData = JsonTools.ObjectToByte(action);

                if (action.Request == null || action.Request.IsCompression)
                {
                    sendData = (byte[])JsonTools.Compression((byte[])sendData, CompressionMode.Compress);
                }
                httpWeb = (HttpWebRequest)WebRequest.Create(_reply_task_request_url);
                httpWeb.ContentType = "application/octet-stream";
                // Turning off Expect100Continue sends the body at once instead of waiting for a
                // 100 Continue response.
                httpWeb.ServicePoint.Expect100Continue = false;
                httpWeb.Method = "POST";

                httpWeb.Headers.Add("SerialNo:" + action.SerialNo);
                httpWeb.Headers.Add("Guid:" + action.Guid);
                httpWeb.KeepAlive = false;
                httpWeb.Proxy = null;
                httpWeb.ContentLength = sendData.Length;
                //创建输入流
                using (Stream reqStream = httpWeb.GetRequestStream())
                {
                    reqStream.Write(sendData, 0, sendData.Length);
                }
                //发送请求并获取相应回应数据
                httpResp = (HttpWebResponse)httpWeb.GetResponse();
                // Encoding.GetEncoding throws when the response declares an unknown charset; the
                // catch logs that like any other failure.
                Encoding coding = Encoding.GetEncoding(httpResp.CharacterSet);
                using (Stream respStream = httpResp.GetResponseStream())
                {
                    stReader = new StreamReader(respStream, coding);
                    String result = stReader.ReadToEnd();
                    return;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AgenHelper", "Reply task result error: " + ex.ToString());
            }
            finally
            {
                if (stReader != null)
                {
                    stReader.Close();
                }
                if (httpResp != null)
                {
                    httpResp.Close();
                }
                // Aborting the request in finally releases the connection even when writing or
                // reading failed.
                if (httpWeb != null)
                {
                    httpWeb.Abort();
                }
            }
        }

        /// <summary>
        /// Copies a forward-only reader into a DataTable named "Table". A column name that repeats
        /// keeps only its first column, and values are read by name. AcceptChanges marks every row
        /// as Unchanged.
        /// </summary>
        private static DataTable ReaderToTable(object reader)
        {
            IDataReader dataReader = (IDataReader)reader;
            DataTable p;
            DataColumn colcomm;
            DataRow rowcomm;

            int NoColumn = 0;

            p = new DataTable();

            for (NoColumn = 0; NoColumn <= dataReader.FieldCount - 1; NoColumn++)
            {
                colcomm = new DataColumn();
                colcomm.ColumnName = dataReader.GetName(NoColumn);
                colcomm.DataType = dataReader.GetFieldType(NoColumn);
                if (!p.Columns.Contains(colcomm.ColumnName))
                    p.Columns.Add(colcomm);
            }

            while (dataReader.Read())
            {
                rowcomm = p.NewRow();
                for (NoColumn = 0; NoColumn <= p.Columns.Count - 1; NoColumn++)
                {
                    rowcomm[NoColumn] = dataReader[p.Columns[NoColumn].ColumnName];
                }
                p.Rows.Add(rowcomm);
            }

            p.TableName = "Table";
            p.AcceptChanges();

            return p;
        }

        /// <summary>
        /// Authorization data in memory, loaded by SetVerifysign when dates match; VerifySession
        /// requires its OcsInfos to be non-empty.
        /// </summary>
        VerifysignEntity verifysignEntity { get; set; }
        /// <summary>
        /// Client sessions, each kept for five minutes after its last refresh.
        /// </summary>
        List<VerifySession> verifySession { get; set; }

        /// <summary>
        /// Shared lock that makes SetVerifysign calls run one at a time.
        /// </summary>
        static object lockSync = new object();

        /// <summary>
        /// Accepts authorization data whose serial number matches this one after its first three
        /// characters, or which lists a matching extended serial. It decrypts the date and machine
        /// list, and then loads the data into memory, persists it, or ignores it depending on the
        /// date.
        /// </summary>
        public TigerResult SetVerifysign(TempVerifysignEntity entity)
        {
            lock (lockSync)
            {
                try
                {
                    TigerResult result = new TigerResult();

                    if (String.IsNullOrEmpty(entity.SerialNo))
                    {
                        result.ErrKey = -1;
                        result.ErrMessage = "Serial number is empty.";
                        result.Result = false;
                        return result;
                    }

                    bool check = false;
                    // Only the part after the first three characters is compared; for example
                    // "ABC12345" and "XYZ12345" match. A serial shorter than three characters
                    // makes Remove throw, which ends in the catch below.
                    if (entity.SerialNo.Remove(0, 3) != _serial_no.Remove(0, 3))
                    {
                        if (!String.IsNullOrEmpty(entity.extend_serialnos))
                        {
                            string[] datas = entity.extend_serialnos.Split(',');
                            if (datas.Length > 0)
                            {
                                foreach (string data in datas)
                                {
                                    if (data.Remove(0, 3).Equals(_serial_no.Remove(0, 3)))
                                    {
                                        check = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!check)
                        {
                            result.ErrKey = -1;
                            result.ErrMessage = "Serial number does not match.";
                            result.Result = false;
                            return result;
                        }
                    }

                    // The date is stored encrypted and must decrypt into text that
                    // DateTime.TryParse accepts; otherwise the data is refused.
                    string last_update_datetime_source = MD5Helper.DecryptDES(entity.LastUpdateDateTime, "YOUR_DES_KEY");

                    DateTime last_update_datetime;

                    if (!DateTime.TryParse(last_update_datetime_source, out last_update_datetime))
                    {
                        result.ErrKey = -1;
                        result.ErrMessage = "Invalid authorization date.";
                        result.Result = false;
                        return result;
                    }

                    VerifysignEntity temp = new VerifysignEntity() { Machinerys = new List<string>() };
                    temp.LastUpdateDateTime = last_update_datetime_source;

                    if (entity.Machinerys.Count > 0)
                    {
                        foreach (string t in entity.Machinerys)
                        {
                            temp.Machinerys.Add(MD5Helper.DecryptDES(t, "YOUR_DES_KEY"));
                        }
                    }

                    temp.OcsInfos = entity.OcsInfos;

                    // An equal date loads the data into memory. A later date saves the date option
                    // and the raw entity file, and the next Initialize then loads it through the
                    // equal-date path. An earlier date stores nothing, yet all three cases report
                    // success.
                    if (last_update_datetime == _sync_lastupdate_datetime)
                    {
                        this.verifysignEntity = temp;
                    }
                    else if (last_update_datetime > _sync_lastupdate_datetime)
                    {
                        GlobalHelper._Global.SetSysOptionValue("SyncVerifyLastUpdateDateTime", last_update_datetime_source);
                        File.WriteAllText(_sync_verify_sign_path, JsonTools.ObjectToJson(entity));
                    }

                    result.ErrKey = 1;
                    result.ErrMessage = string.Empty;
                    result.Result = true;
                    return result;
                }
                catch (Exception ex)
                {
                    TigerResult result = new TigerResult();

                    // An exception also returns ErrKey 1, but with Result false and the exception
                    // message.
                    result.ErrKey = 1;
                    result.ErrMessage = ex.Message;
                    result.Result = false;
                    return result;
                }
            }
        }

        /// <summary>
        /// Registers or refreshes a session after checking the serial number and the loaded
        /// authorization; an empty serial or missing authorization returns ErrKey 99999, and a
        /// mismatch returns -1.
        /// </summary>
        public TigerResult VerifySession(VerifySession session)
        {
            try
            {
                TigerResult result = new TigerResult();

                if (String.IsNullOrEmpty(session.serial_no))
                {
                    result.ErrKey = 99999;
                    result.ErrMessage = "Serial number is empty.";
                    result.Result = false;
                    return result;
                }

                bool check = false;
                // The session passes this first check if its own serial matches, or if any of its
                // extended serials matches this one, ignoring the first three characters in both
                // cases.
                if (_serial_no.Remove(0, 3).Equals(session.serial_no.Remove(0, 3)))
                {
                    check = true;
                }
                else
                {
                    if (!String.IsNullOrEmpty(session.extend_serialnos))
                    {
                        string[] datas = session.extend_serialnos.Split(',');
                        if (datas.Length > 0)
                        {
                            foreach (string data in datas)
                            {
                                if (data.Remove(0, 3).Equals(_serial_no.Remove(0, 3)))
                                {
                                    check = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!check)
                {
                    result.ErrKey = -1;
                    result.ErrMessage = "Serial number does not match.";
                    result.Result = false;
                    return result;
                }

                // This second check requires the session's own serial to match, so a session
                // accepted only through an extended serial still fails here with 99999.
                if (!_serial_no.Remove(0, 3).Equals(session.serial_no.Remove(0, 3))
                    || verifysignEntity == null
                    || verifysignEntity.OcsInfos == null
                    || verifysignEntity.OcsInfos.Count == 0)
                {
                    result.ErrKey = 99999;
                    result.ErrMessage = "No valid authorization found.";
                    result.Result = false;
                    return result;
                }

                // Sessions not refreshed within five minutes are pruned first; the incoming uuid
                // then refreshes an existing entry or adds a new one.
                verifySession.RemoveAll(t => t.refresh_datetime < DateTime.Now.AddMinutes(-5d));
                if (verifySession.Any(t => t.uuid == session.uuid))
                {
                    verifySession.FirstOrDefault(t => t.uuid == session.uuid).refresh_datetime = DateTime.Now;
                }
                else
                {
                    session.refresh_datetime = DateTime.Now;
                    verifySession.Add(session);
                }

                result.ErrKey = 1;
                result.ErrMessage = string.Empty;
                result.Result = true;
                return result;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("VerifySession", ex.ToString());
                // The error is logged to the database and then rethrown to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Forwards the command to headquarters only when this store is a branch and the command
        /// text contains "SyncToMainBranch"; in every other case it reports success without a call.
        /// </summary>
        TigerResult ExecuteSyncToMainBranch(ActionBase action)
        {
            if (branch_store_flag && action.Request.Command.Contains("SyncToMainBranch"))
            {
                if (String.IsNullOrEmpty(headquarterZjjUrl))
                {
                    TigerResult _result = new TigerResult();
                    _result.Result = false;
                    _result.ErrMessage = "Headquarters address is not configured.";
                    return _result;
                }

                try
                {
                    string date = "";

                    // The request body is "DataService_NoTransaction@<url-encoded command>@", and
                    // the reply text is written into date.
                    Ixdenex.Global.HttpHelper.PostWebRequest
                        (headquarterZjjUrl, "DataService_NoTransaction@" + HttpUtility.UrlEncode(action.Request.Command) + "@", Encoding.UTF8, ref date, false);

                    if (String.IsNullOrEmpty(date) || date == "false")
                    {
                        TigerResult _result = new TigerResult();
                        _result.Result = false;
                        _result.ErrMessage = "Headquarters did not respond.";
                        return _result;
                    }

                    // The reply is a JSON byte array holding a serialized DataSet; its first row
                    // must carry ErrCode and ErrMessage columns.
                    DataSet dataSet = JsonTools.ByteToObject<DataSet>(JsonTools.JavaJsonToObject<byte[]>(date), false);

                    if (dataSet == null || dataSet.Tables.Count <= 0 || dataSet.Tables[0].Rows.Count <= 0)
                    {
                        TigerResult _result = new TigerResult();
                        _result.Result = false;
                        _result.ErrMessage = "Headquarters returned no data.";
                        return _result;
                    }

                    // ErrCode "0" means success; any other code fails with the ErrMessage from
                    // headquarters.
                    if (dataSet.Tables[0].Rows[0]["ErrCode"].ToString() == "0")
                    {
                        TigerResult _result = new TigerResult();
                        _result.Result = true;
                        return _result;
                    }
                    else
                    {
                        TigerResult _result = new TigerResult();
                        _result.Result = false;
                        _result.ErrMessage = dataSet.Tables[0].Rows[0]["ErrMessage"].ToString();
                        return _result;
                    }
                }
                catch (Exception ex)
                {
                    LogService.Logger.WriteFuncLog("AgenHelper", "ExecuteSyncToMainBranch", ex.ToString());

                    TigerResult _result = new TigerResult();
                    _result.Result = false;
                    _result.ErrMessage = ex.Message;
                    return _result;
                }
            }

            TigerResult result = new TigerResult();
            result.Result = true;

            return result;
        }
    }
}
