/*
 * Brings up and tears down a middleware process. A singleton controller waits until the database
 * is reachable, then hosts several WCF HTTP services on one configured port and starts
 * option-driven helper threads and console processes. Open checks the main host's state and
 * rebuilds GlobalHelper. It then deploys at once through delopyWCF, or hands off to a thread that
 * retries the database every 30 seconds before deploying. Close stops services, kills helper
 * processes started from this install's directory and closes whichever hosts are open.
 * Long-running threads started during deployment (restart schedule, backup check) call Close and
 * Open themselves, so the hosts and flags here are shared across threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ServiceModel;
using Ixdenex.Open.Abstract;
using Ixdenex.MiddleWare.Service.SmsService;
using System.Text;
using System.Threading;
using Ixdenex.Global;
using Tiger.Utility;
using Tiger.Utility.Product;
using System.ServiceModel.Description;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using System.Diagnostics;
using Ixdenex.MiddleWare.Service.NewPosService;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Service.OtherUtility;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.Invoice;
using Ixdenex.MiddleWare.Service.BLL.WebServer;
using Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer;
using Ixdenex.MiddleWare.Service.CloudPay;
using Ixdenex.MiddleWare.Service.TOBPClient;
using Tiger.NewHandler.Handler;
using Tiger.NewHandler.Tools;
using Ixdenex.MiddleWare.Service.Model;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareController
    {
        #region private
        /// <summary>
        /// The one controller, created by the static constructor; the private constructor keeps
        /// other code from making a second.
        /// </summary>
        private static MiddleWareController _instance;
        /// <summary>
        /// Main SOAP host. The State property reports its state, and Open and Close test it to
        /// decide whether the middleware counts as running.
        /// </summary>
        private ServiceHost svrHost;
        private ServiceHost AppsvrHost;
        private ServiceHost UpgradedHost;
        /// <summary>
        /// New-POS hosts made by CreateNewPosWCFHost, filled during each deployment and emptied by
        /// Close.
        /// </summary>
        private List<ServiceHost> posHosts;
        /// <summary>
        /// Set only when Open finds the database unavailable; Close aborts it if it is still alive.
        /// </summary>
        private Thread dbThread;
        #endregion
        /// <summary>
        /// Runs once, before the first use of Instance, so the singleton, the shared register list
        /// and the HTTP callbacks are all in place before any caller reaches them.
        /// </summary>
        static MiddleWareController()
        {
            AppName = "tigerwms";
            OMCRegisterChange = false;
            _instance = new MiddleWareController();
            _omc_register_infos = new List<OMCRegisterInfo>();
            // Hands HttpHelper four delegates (TLS 1.2 post and get, plain post and get) from
            // TigerIsolatedService, so HTTP calls made through HttpHelper go through those
            // implementations.
            Ixdenex.Global.HttpHelper.InitCallback(Tiger.NewHandler.Handler.TigerIsolatedService.Tls12HtttPost, Tiger.NewHandler.Handler.TigerIsolatedService.Tls12HttpGet, Tiger.NewHandler.Handler.TigerIsolatedService.HttpPost, Tiger.NewHandler.Handler.TigerIsolatedService.HttpGet);
        }
        public static MiddleWareController Instance { get { return _instance; } }
        /// <summary>
        /// Public mutable static, set to "tigerwms" by the static constructor.
        /// </summary>
        public static string AppName;
        private MiddleWareController()
        {
            posHosts = new List<ServiceHost>();
            // With a minimum of 800 worker and 800 I/O threads, the pool creates threads on demand
            // up to that count before it starts throttling thread creation, so bursts of WCF calls
            // and queued work do not wait for gradual thread injection.
            ThreadPool.SetMinThreads(800, 800);
            ThreadPool.SetMaxThreads(999999, 999999);
        }

        /// <summary>
        /// 获取中间件状态
        /// </summary>
        public CommunicationState State
        {
            // Before the first deployment, or after a failed one that never built a host, there is
            // no host, and the middleware reports Closed.
            get
            {
                if (svrHost == null)
                    return CommunicationState.Closed;
                else
                {
                    return svrHost.State;
                }
            }
        }

        /// <summary>
        /// 开启中间件
        /// </summary>
        public bool Open()
        {
            try
            {
                // A second Open while the main host is Opened or Opening returns false and changes
                // nothing. Any other state (Created, Closed, Faulted) falls through to a fresh
                // deployment.
                if (svrHost != null)
                {
                    if (svrHost.State == CommunicationState.Opened)
                    {
                        return false;
                    }
                    if (svrHost.State == CommunicationState.Opening)
                    {
                        return false;
                    }
                }
                // Rebuilds GlobalHelper, whose _GlobalState flag then decides between deploying
                // now and deploying later.
                GlobalHelper.ReCreateGlobalHelper();
                if (!GlobalHelper._GlobalState)
                {
                    // Returns true at once while the database is down. Deployment continues on the
                    // background thread, so true here means "open or pending", not "hosts
                    // listening".
                    dbThread = new Thread(WaitForDBOpen);
                    dbThread.Start();
                    return true;
                }
                // True only when delopyWCF opened all hosts. False covers a failed database
                // validation or update and any exception during host setup.
                if (delopyWCF())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and reported as false; hosts opened before the exception
                // are left as they are.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
                return false;
            }
        }

        /// <summary>
        /// 安装证书
        /// </summary>
        private static void InstallCert()
        {
            X509Store x509Store = null;
            try
            {
                // The PFX files are read from the application base directory. A missing or
                // unreadable file throws, is logged below, and deployment still goes on, because
                // this method swallows every exception.
                X509Certificate2 c = new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + "cert.p12");

                // The LocalMachine Root store needs write access to the machine store. Without it,
                // Open throws and the catch below logs the error.
                x509Store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                x509Store.Open(OpenFlags.ReadWrite);
                // The Contains test keeps each deployment from adding a certificate that is
                // already in the store.
                if (!x509Store.Certificates.Contains(c))
                {
                    x509Store.Add(c);
                }
                c = new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + "basecert.p12");
                if (!x509Store.Certificates.Contains(c))
                {
                    x509Store.Add(c);
                }
                c = new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + "cert.p12");
                if (!x509Store.Certificates.Contains(c))
                {
                    x509Store.Add(c);
                }
                x509Store.Close();
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
            }
        }

        /// <summary>
        /// 等待数据库连接
        /// </summary>
        private void WaitForDBOpen()
        {
            try
            {
                // Each pass logs the failure, sleeps 30 seconds and rebuilds the helper. Example:
                // the database comes back after 95 s; checks at 0, 30, 60 and 90 s fail and log,
                // and the rebuild at 120 s succeeds. Deployment then starts about 120 s in, after
                // four log entries. Only success or an abort from Close ends the loop.
                while (!GlobalHelper._GlobalState)
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中间件初始化", "数据库连接失败!请检查config文件配置" + GlobalHelper._GlobalMsg.ToString() + "，请排查数据库配置及服务是否正常运行!");
                    Thread.Sleep(30000);
                    GlobalHelper.ReCreateGlobalHelper();
                }
                // The result is ignored on this thread; delopyWCF has already logged any failure.
                delopyWCF();
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
            }
        }

        /// <summary>
        /// 加载WCF
        /// </summary>
        private bool delopyWCF()
        {
            try
            {
                // Order: certificates, then database validation and update, then hosts. If either
                // database step returns false, the method returns false before any host is
                // created.
                InstallCert();
                IMiddleWare SmsMiddleWarehost = new SmsSendService();
                // Port and version are written as system options before validation, so they are
                // recorded even when validation then fails.
                GlobalHelper._Global.SetSysOptionValue("App_Port", GlobalHelper._Global._MiddleWareArgs.Port.ToString());
                GlobalHelper._Global.SetSysOptionValue("APP_Version", GlobalHelper._Global.GetVersionInfo().ToString());
                if (SmsMiddleWarehost.ValidateDataBase() == false)
                {
                    return false;
                }
                if (SmsMiddleWarehost.UpdateDataBase() == false)
                {
                    return false;
                }

                // GetDBHelper's result is cast to MSSqlDbExecutor. Any other executor type throws
                // InvalidCastException here, the outer catch handles it, and the method returns
                // false.
                LocationService.Init(GlobalHelper._Global._MiddleWareArgs.Product.ProductType, (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper());


                // Every service shares the one port from _MiddleWareArgs.Port and differs only by
                // path: TigerWMSMiddleWareService here, then ObmeNiaService, TigerUpgradedService
                // and the new-POS names.
                Uri wsaddress = new Uri(string.Format("http://localhost:{0}/TigerWMSMiddleWareService", GlobalHelper._Global._MiddleWareArgs.Port));
                // Built from a type, so WCF creates SmsSendService objects itself. The other hosts
                // below are handed one ready object, which WCF accepts only when that service
                // class is marked InstanceContextMode.Single.
                svrHost = new ServiceHost(typeof(SmsSendService), new Uri[] { wsaddress });
                BasicHttpBinding wb = new BasicHttpBinding();
                wb.MaxBufferPoolSize = long.MaxValue;
                // 2147483647 is int.MaxValue. With these quotas raised to their maximum, large
                // payloads are not rejected by WCF's small default limits, such as the 65536-byte
                // message size.
                wb.MaxReceivedMessageSize = 2147483647;
                wb.MaxBufferSize = int.MaxValue;
                wb.ReaderQuotas.MaxArrayLength = int.MaxValue;
                wb.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                wb.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                wb.ReaderQuotas.MaxDepth = int.MaxValue;
                wb.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                // SOAP endpoint timeouts are 30 s to open and receive and 40 s to send; the web
                // endpoints below use 3 minutes each.
                wb.OpenTimeout = TimeSpan.FromSeconds(30);
                wb.ReceiveTimeout = TimeSpan.FromSeconds(30);
                wb.SendTimeout = TimeSpan.FromSeconds(40);
                wb.TextEncoding = Encoding.UTF8;
                // Streamed mode does not buffer whole messages, and MaxBufferSize then bounds only
                // the headers. Bodies are limited by MaxReceivedMessageSize.
                wb.TransferMode = TransferMode.Streamed;
                // MessageInspectorEndpointBehavior sits on the SOAP, App and upgrade endpoints.
                // The new-POS hosts use CorsMessageInspector instead.
                svrHost.AddServiceEndpoint(typeof(IMiddleWare), wb, wsaddress).Behaviors.Add(new MessageInspectorEndpointBehavior());
                // ensure the throttling for each Service instance.
                ServiceThrottlingBehavior throttle = svrHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();
                // Both branches set the same three limits. Whether or not configuration supplied a
                // throttling behavior, calls, instances and sessions end up with no WCF throttle.
                if (throttle == null)
                {
                    throttle = new ServiceThrottlingBehavior();
                    throttle.MaxConcurrentCalls = int.MaxValue;
                    throttle.MaxConcurrentInstances = int.MaxValue;
                    throttle.MaxConcurrentSessions = int.MaxValue;
                    svrHost.Description.Behaviors.Add(throttle);
                }
                else
                {
                    // if it's not null, the throttling have been updated in configuration
                    throttle.MaxConcurrentCalls = int.MaxValue;
                    throttle.MaxConcurrentInstances = int.MaxValue;
                    throttle.MaxConcurrentSessions = int.MaxValue;
                }
                //创建支持APP和第三方对接的webhttp服务端设置

                AppsvrHost = new ServiceHost(new ObmeNiaService(), new System.Uri[] { new Uri(string.Format("http://localhost:{0}/ObmeNiaService", GlobalHelper._Global._MiddleWareArgs.Port)) });
                WebHttpBinding webbindingapp = new WebHttpBinding();
                webbindingapp.MaxBufferPoolSize = long.MaxValue;
                webbindingapp.MaxReceivedMessageSize = 2147483647;
                webbindingapp.MaxBufferSize = int.MaxValue;
                webbindingapp.ReaderQuotas.MaxArrayLength = int.MaxValue;
                webbindingapp.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                webbindingapp.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                webbindingapp.ReaderQuotas.MaxDepth = int.MaxValue;
                webbindingapp.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                webbindingapp.OpenTimeout = TimeSpan.FromMinutes(3);
                webbindingapp.ReceiveTimeout = TimeSpan.FromMinutes(3);
                // Web responses are written as UTF-8.
                webbindingapp.WriteEncoding = Encoding.UTF8;
                // WebBinding对象wsbinding中，webbinding.SendTimeout = TimeSpan.FromMinutes
                // （可配置）用来指定如果发送消息后不能在指定时间内收到对方的回应，将关闭连接。
                webbindingapp.SendTimeout = TimeSpan.FromMinutes(3);
                webbindingapp.TransferMode = TransferMode.Streamed;
                var serviceEndpoint = AppsvrHost.AddServiceEndpoint(typeof(IObmeNia), webbindingapp, new System.Uri(string.Format("http://localhost:{0}/ObmeNiaService", GlobalHelper._Global._MiddleWareArgs.Port)));
                serviceEndpoint.Behaviors.Add(new MessageInspectorEndpointBehavior());
                // WebHttpBehavior makes the endpoint answer plain HTTP requests mapped through the
                // contract's WebGet/WebInvoke attributes rather than SOAP envelopes.
                serviceEndpoint.Behaviors.Add(new WebHttpBehavior());

                //创建支持在线升级自动更新的webhttp服务端设置
                UpgradedHost = new ServiceHost(new UpgradeService(), new System.Uri[] { new Uri(string.Format("http://localhost:{0}/TigerUpgradedService", GlobalHelper._Global._MiddleWareArgs.Port)) });
                WebHttpBinding webbindingUpgraded = new WebHttpBinding();
                webbindingUpgraded.MaxBufferPoolSize = long.MaxValue;
                webbindingUpgraded.MaxReceivedMessageSize = 2147483647;
                webbindingUpgraded.MaxBufferSize = int.MaxValue;
                webbindingUpgraded.ReaderQuotas.MaxArrayLength = int.MaxValue;
                webbindingUpgraded.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                webbindingUpgraded.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                webbindingUpgraded.ReaderQuotas.MaxDepth = int.MaxValue;
                webbindingUpgraded.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                webbindingUpgraded.OpenTimeout = TimeSpan.FromMinutes(3);
                webbindingUpgraded.ReceiveTimeout = TimeSpan.FromMinutes(3);
                webbindingUpgraded.WriteEncoding = Encoding.UTF8;
                // WebBinding对象wsbinding中，webbinding.SendTimeout = TimeSpan.FromMinutes
                // （可配置）用来指定如果发送消息后不能在指定时间内收到对方的回应，将关闭连接。
                webbindingUpgraded.SendTimeout = TimeSpan.FromMinutes(3);
                webbindingUpgraded.TransferMode = TransferMode.Streamed;
                var serviceEndpointUpgraded = UpgradedHost.AddServiceEndpoint(typeof(IUpgradeService), webbindingUpgraded, new System.Uri(string.Format("http://localhost:{0}/TigerUpgradedService", GlobalHelper._Global._MiddleWareArgs.Port)));
                serviceEndpointUpgraded.Behaviors.Add(new MessageInspectorEndpointBehavior());
                serviceEndpointUpgraded.Behaviors.Add(new WebHttpBehavior());
                // The new-POS data service (its work in TelroVo.Service, on the store database), at http://localhost:{Port}/DataService.
                TelroVo.Service.EntryServiceFactory.Instance.InitDatabase(GlobalHelper._Global.GetConnectionString());
                // Each call to delopyWCF adds one host here; Close is what empties the list.
                posHosts.Add(CreateNewPosWCFHost<DataService>("DataService"));
                try
                {

                    // Hosts open in this order: App, upgrade, main, then new-POS. If one fails,
                    // those already opened stay open. The exception is logged here, rethrown,
                    // logged again by the outer catch, and the method returns false.
                    AppsvrHost.Open();
                    UpgradedHost.Open();
                    svrHost.Open();
                    foreach (var item in posHosts)
                    {

                        item.Open();
                    }
                    // Mono's WCF leaves an ambient transaction on the thread that opens a host
                    // (its transaction-flow channel opens a TransactionScope it never ends); every
                    // SqlClient connection on this thread would then ask the server for a DTC.
                    System.Transactions.Transaction.Current = null;

                    // The start-up log entry, carrying GlobalHelper.version_no, is written only
                    // after every host has opened.
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("启动", "环珅科技中间件(SaaS版)已成功启动 v" + GlobalHelper.version_no);

                }
                catch (Exception ex)
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
                    throw ex;
                }

                // The sender is the string "Open", not the controller; Close raises the same event
                // with "Close".
                if (StateChanged != null)
                {
                    StateChanged("Open", new System.EventArgs());
                }
                //运转中间件独有功能的统一处理函数。
                RunMiddleWareOperation();

                //台账独立监控线程
                LedgerHelper.Start();
                //小票独立监控线程
                InvoiceController.Start();
                //执行垃圾回收的线程
                Thread run_thread = new Thread(new ThreadStart(RunGCCollectTask));
                // The GC thread is a foreground thread that never ends, so it keeps the process
                // alive. One is started for each successful deployment.
                run_thread.Start();
                // True once the hosts are open, even if some later start-up step failed, because
                // RunMiddleWareOperation catches its own exceptions.
                return true;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
                return false;
            }
        }
        /// <summary>
        /// 启动新赞台主机
        /// </summary>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        private static ServiceHost CreateNewPosWCFHost<T>(object instanceName) where T :IPosServiceConstraint, new()
        {
            ServiceHost NewPosServerhost = new ServiceHost(new T(), new System.Uri(string.Format("http://localhost:{0}/{1}", GlobalHelper._Global._MiddleWareArgs.Port, instanceName)));
            //服务绑定
            WebHttpBinding wb = new WebHttpBinding();
            wb.MaxBufferPoolSize = long.MaxValue;
            wb.MaxReceivedMessageSize = 2147483647;
            wb.MaxBufferSize = int.MaxValue;
            wb.ReaderQuotas.MaxArrayLength = int.MaxValue;
            wb.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            wb.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            wb.ReaderQuotas.MaxDepth = int.MaxValue;
            wb.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            wb.OpenTimeout = TimeSpan.FromMinutes(3);
            wb.ReceiveTimeout = TimeSpan.FromMinutes(3);
            wb.WriteEncoding = Encoding.UTF8;
            // WebBinding对象wsbinding中，webbinding.SendTimeout = TimeSpan.FromMinutes
            // （可配置）用来指定如果发送消息后不能在指定时间内收到对方的回应，将关闭连接。
            wb.SendTimeout = TimeSpan.FromMinutes(3);
            wb.TransferMode = TransferMode.Streamed;
            // T is also used as the contract type, so T itself must carry the service contract.
            // The constraint additionally requires IPosServiceConstraint and a public
            // parameterless constructor.
            var serviceEndpoint = NewPosServerhost.AddServiceEndpoint(typeof(T), wb, new System.Uri(string.Format("http://localhost:{0}/{1}", GlobalHelper._Global._MiddleWareArgs.Port, instanceName)));
            // Added to Description.Behaviors, so CorsMessageInspector applies to the whole host
            // rather than one endpoint.
            NewPosServerhost.Description.Behaviors.Add(new CorsMessageInspector());
            serviceEndpoint.Behaviors.Add(new WebHttpBehavior());

            // Returned unopened; delopyWCF opens it with the other hosts.
            return NewPosServerhost;
        }

        /// <summary>
        /// 执行GC收集任务
        /// </summary>
        private static void RunGCCollectTask()
        {
            // Wakes every second and forces a full collection once more than 5 minutes have passed
            // since the last one. Example: at 301 s, TotalMinutes is about 5.02, so it collects
            // and restarts the count. Collections therefore land roughly every 5 min 1 s.
            DateTime startTime = DateTime.Now;
            DateTime endTime;
            TimeSpan ts;
            while (true)
            {
                endTime = DateTime.Now;
                ts = endTime.Subtract(startTime);
                if (ts.TotalMinutes > 5)
                {
                    startTime = DateTime.Now;
                    GC.Collect();
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// The same list object is handed to every reader. OmcChange clears and refills it in
        /// place, so a reader can see it empty or partly filled during a rebuild.
        /// </summary>
        public static List<OMCRegisterInfo> OMCRegisterInfos
        {
            get { return _omc_register_infos; }
        }
        bool OMCRun = false;
        /// <summary>
        /// Static flag that OmcChange sets to true at the start of each run, for other code to
        /// poll.
        /// </summary>
        public static bool OMCRegisterChange = false;
        private static List<OMCRegisterInfo> _omc_register_infos;
        /// <summary>
        /// Subscribed to CheckSelfPosRegister.OMCChanged in RunPluginServiceTask. It clears the
        /// list, then walks four SelfPosType values in fixed order. Each one registered with a
        /// count above 0 gets an entry with that count and MappingType 1 to 4, by its place in the
        /// order. Example: only the second type registered, with 3, gives a single entry with
        /// MappingType 2 and LicenseCount 3.
        /// </summary>
        private void OmcChange(object sender, EventArgs e)
        {
            OMCRegisterChange = true;
            OMCRegisterInfo omc_reg = null;
            try
            {
                _omc_register_infos.Clear();
                List<SelfPosType> posTypes = new List<SelfPosType>();
                posTypes.Add(SelfPosType.JingDong);
                posTypes.Add(SelfPosType.Eching);
                posTypes.Add(SelfPosType.Meituan);
                posTypes.Add(SelfPosType.Tmall);

                foreach (SelfPosType posType in posTypes)
                {
                    // The ContainsKey test lets types with no registration entry be skipped
                    // instead of throwing KeyNotFoundException.
                    if (CheckSelfPosRegister.RegisterInfos.ContainsKey(posType))
                    {
                        if (CheckSelfPosRegister.RegisterInfos[posType] > 0)
                        {
                            OMCRegisterInfo omcReg = new OMCRegisterInfo();
                            omcReg.SelfPosType = posType;
                            omcReg.LicenseCount = CheckSelfPosRegister.RegisterInfos[posType];
                            omc_reg = omcReg;
                            if (posType == SelfPosType.JingDong)
                            {
                                omc_reg.MappingType = 1;
                            }
                            else if (posType == SelfPosType.Eching)
                            {
                                omc_reg.MappingType = 2;
                            }
                            else if (posType == SelfPosType.Meituan)
                            {
                                omc_reg.MappingType = 3;
                            }
                            else if (posType == SelfPosType.Tmall)
                            {
                                omc_reg.MappingType = 4;
                            }
                            _omc_register_infos.Add(omc_reg);
                        }
                    }
                }

                // OMCRun is only ever assigned false in this class, so every rebuild that gets
                // this far sets OMCWebServer.OmcChange.
                if (OMCRun == false)
                {
                    OMCWebServer.OmcChange = true;
                }
            }
            catch (Exception ex)
            {

                // Because Clear ran first, an exception part-way leaves the list holding only the
                // entries added before it.
                OMCRun = false;
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("OMCWebServer", "错误：" + ex);
            }
        }
        /// <summary>
        /// Lets only one restart-schedule loop run per controller. It becomes true when the loop
        /// starts and false again only after the loop throws.
        /// </summary>
        private bool isRunReset = false;
        /// <summary>
        /// 定时掉线检查
        /// </summary>
        private void CheckResetHost()
        {
            try
            {
                if (isRunReset == false)
                {
                    isRunReset = true;
                    while (true)
                    {
                        // App_LastReset_Msg holds a date-time for a scheduled restart. A future
                        // value makes the thread sleep until then, close and reopen the
                        // middleware, then clear the option. Example: a value 90 minutes ahead
                        // gives a sleep of 5,400,000 ms and then a restart. An empty or past value
                        // is only rechecked hourly. An unparsable value throws into the catch.
                        string lastTimeStr = GlobalHelper._Global.GetMiddleSysOptionValue("App_LastReset_Msg", "");
                        if (!string.IsNullOrEmpty(lastTimeStr))
                        {
                            TimeSpan ts = DateTime.Parse(lastTimeStr) - DateTime.Now;
                            if (ts.TotalMinutes > 0)
                            {
                                Thread.Sleep((int)ts.TotalMilliseconds);
                                // Close and Open run on this same thread. Open's deployment starts
                                // a new restart thread, but because isRunReset is still true, that
                                // thread returns at once and this loop stays the only one.
                                Close();
                                this.Open();
                                GlobalHelper._Global.SetMiddleSysOptionValue("App_LastReset_Msg", "App_LastReset_Msg", "", "");
                            }
                        }
                        Thread.Sleep(3600000);
                    }
                }
            }
            catch (Exception)
            {
                // After any failure it waits an hour, clears the guard and starts again by calling
                // itself, so each failure adds one stack frame.
                Thread.Sleep(3600000);
                isRunReset = false;
                CheckResetHost();
            }
        }
        /// <summary>
        /// 运转中间件独有功能的统一处理函数。
        /// </summary>
        private void RunMiddleWareOperation()
        {
            try
            {
                // Reset here and set again at the end of Close, so console handlers can tell
                // whether the middleware is running.
                GlobalConsoleHandler.Closed.Reset();
                string payConsoleGuid = GlobalConsoleHandler.GetPayConsoleGuid();
                CloudPayService.Instance.Run(payConsoleGuid);

                GlobalConsoleHandler.StartMiteDorConsole();
                if (GlobalHelper._Global._MiddleWareArgs.run_eshop_plugin)
                    GlobalConsoleHandler.StartCorePluginConsole();

                // Only presence matters: any non-empty value turns a flag on. Example:
                // DomainAddressReadOnly set to "0" still adds "readonly". With neither option set,
                // Run gets an empty array.
                bool domainAddressReadOnly = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("DomainAddressReadOnly", ""));
                bool domainAddressNoGeoip = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("DomainAddressNoGeoip", ""));
                List<string> domainAddressTypes = new List<string>();
                if (domainAddressReadOnly)
                {
                    domainAddressTypes.Add("readonly");
                }
                if (domainAddressNoGeoip)
                {
                    domainAddressTypes.Add("nogeoip");
                }
                DomainAddressService.Instance.Run(domainAddressTypes.ToArray());

                CheckDLLMd5();

                // Runs on its own thread so start-up does not wait for this login.
                new Thread(() => GlobalHelper._AutoBusiness.LoginYunDog()).Start();

                // Builds the scan-code argument from two sale-mapping options. Each non-empty
                // value is prefixed by its type name and a colon, and only the first is followed
                // by ";". Both set gives "A:x;B:y"; only the second gives "B:y". The console
                // starts only when the result is non-empty.
                string scanCodeArgs = "";
                string saleMapping = GlobalHelper._Global.GetSysOptionValue("JingDongSaleMapping", "");
                if (!string.IsNullOrEmpty(saleMapping))
                {
                    scanCodeArgs = "JingDong:" + saleMapping + ";";
                }
                saleMapping = GlobalHelper._Global.GetSysOptionValue("MeituanSaleMapping", "");
                if (!string.IsNullOrEmpty(saleMapping))
                {
                    scanCodeArgs = scanCodeArgs + ("Meituan:" + saleMapping);
                }
                if (!string.IsNullOrEmpty(scanCodeArgs))
                {
                    // The product serial number is read from the database at each console start
                    // that needs it.
                    GlobalConsoleHandler.StartScanCodeBuyConsole("ScanCodeBuy", ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType), scanCodeArgs);
                }

                // Each non-empty option is appended with a trailing ";". Example: both set gives
                // "a;b;", only the second gives "b;". With neither set, no mobile console starts.
                string mobileArgs = "";
                string mobileOption = GlobalHelper._Global.GetSysOptionValue("MobileMaintain", "");
                if (!string.IsNullOrEmpty(mobileOption))
                {
                    mobileArgs = mobileArgs + mobileOption + ";";
                }
                mobileOption = GlobalHelper._Global.GetSysOptionValue("MaintainPos", "");
                if (!string.IsNullOrEmpty(mobileOption))
                {
                    mobileArgs = mobileArgs + mobileOption + ";";
                }
                if (!string.IsNullOrEmpty(mobileArgs))
                {
                    GlobalConsoleHandler.StartMobileConsole(mobileArgs, "Mobile", ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType));
                }

                new Thread(() => GlobalHelper._AutoBusiness.DownLoadUpgrade()).Start();

                // The clock is synced only when SyncDateTime is on in the start arguments.
                if (GlobalHelper._Global._MiddleWareArgs.SyncDateTime)//开启系统时间同步
                {
                    Thread SnycTimeThread = new Thread(new ThreadStart(RunSyncDateTimeTask));
                    SnycTimeThread.Start();
                }
                // A restart-schedule thread starts on every deployment; isRunReset keeps only the
                // first one looping.
                new Thread(new ThreadStart(RunCheckResetHostTask)).Start();

                GlobalConsoleHandler.StartGlobalConsole(ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType));

                // Each integration starts only when its option is exactly "1"; a missing option
                // reads as "0", so it stays off.
                if (GlobalHelper._Global.GetSysOptionValue("MeituanEnable", "0") == "1")
                {
                    new Thread(() => PBProductMeituanClientService.Instance.Start()).Start();
                }
                if (GlobalHelper._Global.GetSysOptionValue("EleEnable", "0") == "1")
                {
                    new Thread(() => TigerEleHelper.Start()).Start();
                }
                if (GlobalHelper._Global.GetSysOptionValue("JingDongEnable", "0") == "1")
                {
                    new Thread(() => PBProductJingDongClientService.Instance.Start()).Start();
                }
                if (GlobalHelper._Global.GetSysOptionValue("HiboosEnable", "0") == "1")
                {
                    new Thread(() => TigerHiboosHelper.Start()).Start();
                }
                if (GlobalHelper._Global.GetSysOptionValue("MaShangFangXinEnable", "0") == "1")
                {
                    // The Auto option defaults to "1", so setting the Enable option alone is
                    // enough to start it.
                    if (GlobalHelper._Global.GetSysOptionValue("MaShangFangXinAuto", "1") == "1")
                    {
                        new Thread(() => MaShangFangXinHelper.Start()).Start();
                    }
                }
                // Started unconditionally on every deployment.
                new Thread(() => IxdenexWxdOrderHelper.Start()).Start();
                // Default is on: a missing option reads as "", which is not "0". Only an exact "0"
                // keeps data collection off.
                if (GlobalHelper._Global.GetSysOptionValue("DataCollectEnable", "") != "0")
                {
                    new Thread(() => DataCollectService.Start()).Start();
                }
                if (!string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("UpgradeCustom", "")))
                {
                    GlobalConsoleHandler.UpgradeMonitoer();
                }

                new Thread(new ThreadStart(RunPluginServiceTask)).Start();

                // The image thread runs only for the five listed product types; for any other type
                // the flag has no effect.
                if (GlobalHelper._Global._MiddleWareArgs.item_image_edit)
                {
                    ProductType imageProductType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                    switch (imageProductType)
                    {
                        case ProductType.Product:
                        case ProductType.ProductUltimate:
                        case ProductType.Shanghui:
                        case ProductType.HePing:
                        case ProductType.Tree:
                            {
                                Thread getimagethread = new Thread(new ThreadStart(RunImageEditTask));
                                getimagethread.Start();
                            }
                            break;
                    }
                }

                // Builds two Base64 arguments for the function console. firewall encodes
                // "time,number" when IP checking is on, or "0" otherwise. fakeport encodes
                // "dbPorts,dbPort|deskPorts;" when either port list is set, where dbPort is the
                // part after the first comma in DatabaseServer. Example: DatabaseServer
                // "srv,1433", database ports "11433" and no desk ports give "11433,1433|;".
                if (GlobalHelper._Global._MiddleWareArgs.check_database_ip_black
                    || !string.IsNullOrEmpty(GlobalHelper._Global._MiddleWareArgs.fake_database_ports)
                    || !string.IsNullOrEmpty(GlobalHelper._Global._MiddleWareArgs.fake_desk_ports))
                {
                    string firewall = Convert.ToBase64String(Encoding.UTF8.GetBytes("0"));
                    if (GlobalHelper._Global._MiddleWareArgs.check_database_ip_black)
                    {
                        firewall = Convert.ToBase64String(Encoding.UTF8.GetBytes(GlobalHelper._Global._MiddleWareArgs.check_database_ip_time.ToString() + "," + GlobalHelper._Global._MiddleWareArgs.check_database_ip_number.ToString()));
                    }
                    string fakeport = Convert.ToBase64String(Encoding.UTF8.GetBytes("0"));
                    if (!string.IsNullOrEmpty(GlobalHelper._Global._MiddleWareArgs.fake_database_ports)
                        || !string.IsNullOrEmpty(GlobalHelper._Global._MiddleWareArgs.fake_desk_ports))
                    {
                        // A DatabaseServer with no comma makes Split(...)[1] throw
                        // IndexOutOfRangeException. The outer catch logs it, and the backup-check
                        // thread and CylaNexService are then not started.
                        fakeport = Convert.ToBase64String(Encoding.UTF8.GetBytes(GlobalHelper._Global._MiddleWareArgs.fake_database_ports + "," + GlobalHelper._Global._MiddleWareArgs.DatabaseServer.Split(new char[] { ',' })[1] + "|" + GlobalHelper._Global._MiddleWareArgs.fake_desk_ports + ";"));
                    }
                    Thread addfakeportThread = new Thread(() =>
                    {
                        FunctionConsoleHandler.RunFunctionConsole(firewall, fakeport);
                    });
                    addfakeportThread.Start();
                }

                // A backup-check thread starts on every deployment and loops for the life of the
                // process.
                new Thread(new ThreadStart(RunBackupCheckTask)).Start();

                // Started last; Close stops it before killing any helper process.
                CylaNexService.Instance.Run();
            }
            catch (Exception ex)
            {
                // An exception here ends the remaining start-up steps, but the hosts stay open and
                // delopyWCF still returns true.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
            }
        }

        /// <summary>
        /// 校验大图片线程
        /// </summary>
        private void RunImageEditTask()
        {
            // The first pass waits 20 s after start-up; later passes follow hourly.
            Thread.Sleep(20000);
            while (true)
            {
                try
                {
                    // Watermark kept in the MaxImageUpdateDate option. The default "1900-01-01"
                    // makes the first run take every row that has a picture date.
                    string systemMaxImageUpdateDate = GlobalHelper._Global.GetSysOptionValue("MaxImageUpdateDate", "1900-01-01");
                    // Selects rows strictly newer than the watermark, in ascending date order, so
                    // the watermark only ever moves forward as rows are read.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader("SELECT [ProductID],[PictureDate],[PictureData],[PictureData1],[PictureData2],[PictureDataBig] from [ProductPicture] where [PictureDate]>@MaxImageUpdateDate order by [PictureDate] asc", new IDbDataParameter[] { new SqlParameter("@MaxImageUpdateDate", systemMaxImageUpdateDate) }))
                    {

                        while (reader.Read())
                        {
                            if (!(reader["PictureDate"] is DBNull))
                            {
                                // The row's date becomes the new watermark, kept to milliseconds
                                // so the next run's ">" leaves this row out.
                                if ((DateTime)reader["PictureDate"] > DateTime.Parse(systemMaxImageUpdateDate))
                                {
                                    DateTime pictureDate = (DateTime)reader["PictureDate"];
                                    systemMaxImageUpdateDate = pictureDate.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                }
                            }
                            // Each non-null picture column is resized with ImageEdit(…, 600) and
                            // written to its matching "Small" column. A row can therefore cause up
                            // to four UPDATE statements.
                            byte[] smallinfo = null;
                            if (!(reader["PictureData"] is DBNull))
                            {
                                smallinfo = GlobalHelper._Global.ImageEdit(reader["PictureData"] as byte[], 600);
                                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE ProductPicture SET PictureDataSmall=@SmallPictureData WHERE ProductID=@ProductID",
                                    new SqlParameter[]
                                    {
                                        new SqlParameter("@SmallPictureData", smallinfo),
                                        new SqlParameter("@ProductID", reader["ProductID"])
                                    });
                            }
                            if (!(reader["PictureData1"] is DBNull))
                            {
                                smallinfo = GlobalHelper._Global.ImageEdit(reader["PictureData1"] as byte[], 600);
                                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE ProductPicture SET PictureData1Small=@SmallPictureData WHERE ProductID=@ProductID",
                                    new SqlParameter[]
                                    {
                                        new SqlParameter("@SmallPictureData", smallinfo),
                                        new SqlParameter("@ProductID", reader["ProductID"])
                                    });
                            }
                            if (!(reader["PictureData2"] is DBNull))
                            {
                                smallinfo = GlobalHelper._Global.ImageEdit(reader["PictureData2"] as byte[], 600);
                                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE ProductPicture SET PictureData2Small=@SmallPictureData WHERE ProductID=@ProductID",
                                    new SqlParameter[]
                                    {
                                        new SqlParameter("@SmallPictureData", smallinfo),
                                        new SqlParameter("@ProductID", reader["ProductID"])
                                    });
                            }
                            if (!(reader["PictureDataBig"] is DBNull))
                            {
                                smallinfo = GlobalHelper._Global.ImageEdit(reader["PictureDataBig"] as byte[], 600);
                                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE ProductPicture SET PictureDataBigSmall=@SmallPictureData WHERE ProductID=@ProductID",
                                    new SqlParameter[]
                                    {
                                        new SqlParameter("@SmallPictureData", smallinfo),
                                        new SqlParameter("@ProductID", reader["ProductID"])
                                    });
                            }
                        }
                    }
                    // The watermark is saved only after the reader is fully read. An exception
                    // part-way leaves the old value, and the next hourly pass redoes those rows.
                    GlobalHelper._Global.SetSysOptionValue("MaxImageUpdateDate", systemMaxImageUpdateDate);

                }
                catch (Exception ex)
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("安装", "错误：" + ex);
                }
                finally
                {
                    // Sleeps an hour after every pass, failed or not.
                    Thread.Sleep(TimeSpan.FromHours(1d));
                }


            }
        }

        /// <summary>
        /// 同步系统时间
        /// </summary>
        private void SnycDateTime()
        {
            try
            {
                // Sets the local clock from the time returned by RalriTixHelper. This happens once
                // on success; a failure waits 5 minutes and retries through a recursive call.
                SyncTime.UpdateTime(RalriTixHelper.GetTigerServiceDateTime(1));
            }
            catch (Exception)
            {
                Thread.Sleep(300000);
                SnycDateTime();
            }
        }

        /// <summary>
        /// 杀死进程
        /// </summary>
        /// <param name="name"></param>
        internal static void KillProcess(object name)
        {
            // Finds processes by name but kills only those whose program path contains this
            // application's base directory, so same-named processes from other installs are left
            // running. Errors for a single process are ignored and the loop continues.
            Process[] pList = GetProcessesByName((string)name);
            if (pList.Length == 0)
                return;
            foreach (Process p in pList)
            {
                try
                {
                    if (ProgramFile(p).Contains(AppDomain.CurrentDomain.BaseDirectory))
                    {
                        p.Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same name and base-directory filter as KillProcess. Returns true if any matching process
        /// belongs to this install and false when none do, including when no process has the name.
        /// </summary>
        internal static bool CheckRunning(object name)
        {
            bool success = false;
            Process[] pList = GetProcessesByName((string)name);
            if (pList.Length == 0)
                return success;

            foreach (Process p in pList)
            {
                try
                {
                    if (ProgramFile(p).Contains(AppDomain.CurrentDomain.BaseDirectory))
                    {
                        success = true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return success;
        }

        /// <summary>
        /// 关闭中间件
        /// </summary>
        public void Close()
        {
            // The wait thread is aborted while it is alive: it spends its time in its 30-second
            // sleep (WaitSleepJoin), so a test for Running alone would leave it retrying.
            if (dbThread != null && dbThread.IsAlive)
            {
                dbThread.Abort();
            }

            // The cloud-pay service and its publisher pipe run once the hosts were deployed.
            bool deployed = svrHost != null && svrHost.State == CommunicationState.Opened;
            if (deployed)
            {
                // CloudPayService is stopped only when the main host reached Opened.
                CloudPayService.Instance.Stop();
            }

            // Helper processes are stopped before the hosts close. The pay console, the plug-in
            // host and the report console go by the names GlobalConsoleHandler starts them under.
            CylaNexService.Instance.Stop();
            // Processes are matched by name and by path under the base directory, through
            // KillProcess. Names with no running process are skipped.
            KillProcess("MiteDor.Console");
            KillProcess("Ixdenex.Middleware.CorePlugin");
            KillProcess("ScanCodeBuy");
            KillProcess("Ixdenex.MobileReport.Console");
            KillProcess("GlobalConsole");
            KillProcess("FunctionConsole");
            KillProcess("UpgradeMonitor");
            KillProcess("OMC");
            KillProcess("CloudPay");
            KillProcess("DataCollect");
            KillProcess("BalanceService");

            // StateChanged("Close") is raised only when the main host was open; closing an
            // undeployed middleware raises no event.
            if (svrHost != null && svrHost.State == CommunicationState.Opened)
            {
                svrHost.Close();
                if (StateChanged != null)
                {
                    StateChanged("Close", new System.EventArgs());
                }
            }
            if (AppsvrHost != null && AppsvrHost.State == CommunicationState.Opened)
            {
                AppsvrHost.Close();
            }
            if (UpgradedHost != null && UpgradedHost.State == CommunicationState.Opened)
            {
                UpgradedHost.Close();
            }
            // Only hosts in the Opened state are closed; hosts in any other state are left as they
            // are.
            foreach (var item in posHosts)
            {
                if (item.State == CommunicationState.Opened)
                {

                    item.Close();
                }
            }
            // The next Open deploys new hosts; a closed one cannot open again.
            posHosts.Clear();
            // 关闭自建服务
            CommunicationProxy.Stop();
            // Stops the ledger monitor and the OMC web server started during deployment.
            LedgerHelper.Stop();
            OMCWebServer.Stop();
            // Set here and reset by RunMiddleWareOperation on the next deployment.
            GlobalConsoleHandler.Closed.Set();

            GC.Collect();
        }
        /// <summary>
        /// 中间件状态改变的事件
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Waits a minute after start-up before the one-time clock sync.
        /// </summary>
        private void RunSyncDateTimeTask()
        {
            Thread.Sleep(60000);
            SnycDateTime();
        }

        private void RunCheckResetHostTask()
        {
            CheckResetHost();
        }

        private void RunPluginServiceTask()
        {
            // Online registration info is fetched before the OMCChanged handler is attached, and
            // before OMCWebServer starts.
            CheckRegister.GetOnLineInfo();
            CheckSelfPosRegister.OMCChanged += new EventHandler(OmcChange);
            CommunicationProxy.Start();
            if (GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service)
            {
                // The balance edit-price service gets its own thread and port, taken from the
                // start arguments.
                new Thread(() => BalanceService.Start(GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service_port)).Start();
            }
            var fileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OMC.exe");
            // OMCWebServer is given the main port and the path of OMC.exe in the base directory,
            // and is started right away.
            OMCWebServer.Initialize(GlobalHelper._Global._MiddleWareArgs.Port, fileName, String.Empty).Start();

            var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
            // The Saas and SaasUltimate product types skip this initialisation; every other type
            // runs it.
            if (productType != ProductType.Saas && productType != ProductType.SaasUltimate)
            {
                _168shlPayHelper._168Init();
            }
        }

        private void RunBackupCheckTask()
        {
            // The first check comes 5 to 29 minutes after start-up (Next excludes its upper
            // bound). Later checks are 4 to 11 hours apart, plus another 5 to 29 minutes.
            Random _randomtimeengine = new Random();
            while (true)
            {
                Thread.Sleep(TimeSpan.FromMinutes(_randomtimeengine.Next(5, 30)));
                try
                {
                    object state = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT TOP 1 V.BackupCheck FROM dbo.V_SystemVersion V", new IDbDataParameter[0]);
                    // Close runs when the query returns nothing, returns a value other than the
                    // fixed string, or throws. The loop then goes on, so later checks may call
                    // Close again on a middleware that is already closed.
                    if (state == null || state.ToString() != "2495164e543d05a99fd335595c60880c")
                    {
                        Close();
                    }
                }
                catch
                {
                    Close();
                }
                finally
                {
                    Thread.Sleep(TimeSpan.FromHours(_randomtimeengine.Next(4, 12)));
                }
            }
        }
    }
}
