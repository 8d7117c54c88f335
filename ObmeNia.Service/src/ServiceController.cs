/*
 * Hosts the DataSvr web service through one shared instance that the static constructor creates.
 * Open checks any existing host's state and, unless it is already opening or opened, calls
 * delopyWCF. delopyWCF builds a fresh WebServiceHost on port 9008 with a streamed binding, very
 * large quotas and three-minute timeouts, opens it, then raises StateChanged. Close shuts an
 * opened host, raises the event and drops the host so the next Open rebuilds it. Failures are
 * logged and returned as false rather than thrown.
 */
using ObmeNia.Service.Tool;
using System;
using System.Collections.Generic;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace ObmeNia.Service
{
    /// <summary>
    /// 服务器管理
    /// </summary>
    public class ServiceController
    {
        #region 变量定义

        /// <summary>
        /// Assigned once by the static constructor and exposed read-only through Instance.
        /// </summary>
        private static ServiceController _instance;
        private WebServiceHost svrHost;
        private System.Threading.Thread dbThread;
        private bool DeployWSDL;               //启用DeployWSDL

        /// <summary>
        /// Backing delegate for StateChanged; it is invoked after a successful open and after an
        /// opened host is closed.
        /// </summary>
        private EventHandler cv;              //报送事件

        #endregion 变量定义

        #region 属性


        /// <summary>
        /// 获取瞬间单件类的实例。
        /// </summary>
        public static ServiceController Instance
        {
            get { return _instance; }
        }

        static ServiceController()
        {
            _instance = new ServiceController();
        }
        private ServiceController()
        {
            DeployWSDL = true;
            // These calls change the thread pool for the whole process, not just this service: at
            // most 500 worker and 300 I/O threads, and up to 90 of each created without the pool's
            // usual ramp-up delay.
            ThreadPool.SetMaxThreads(500, 300);
            ThreadPool.SetMinThreads(90, 90);
            if (cv != null)
            {
                cv(this, new EventArgs());
            }
        }

        /// <summary>
        /// 返回通讯层实例当前状态
        /// </summary>
        public CommunicationState State
        {
            get
            {
                // With no host, either before the first Open or after Close cleared it, this
                // reports Closed instead of dereferencing null.
                if (svrHost == null)
                    return CommunicationState.Closed;
                return svrHost.State;
            }
        }

        #endregion 属性

        #region 服务状态变化事件
        /// <summary>
        /// 当服务运行状态变化时发生
        /// </summary>
        public event EventHandler StateChanged
        {
            // Lock-free subscribe: CompareExchange stores the combined delegate only if cv still
            // equals the value read. If another thread changed cv in between, the returned value
            // differs, and the loop retries with the newer delegate.
            add
            {
                EventHandler newStateChanged;
                EventHandler stateChanged = cv;
                do
                {
                    newStateChanged = stateChanged;
                    EventHandler combined = (EventHandler)Delegate.Combine(newStateChanged, value);
                    stateChanged = Interlocked.CompareExchange<EventHandler>(ref cv, combined, newStateChanged);
                }
                while (stateChanged != newStateChanged);
            }
            // Same retry loop as add; removing a handler that was never added leaves the list
            // unchanged.
            remove
            {
                EventHandler newStateChanged;
                EventHandler stateChanged = cv;
                do
                {
                    newStateChanged = stateChanged;
                    EventHandler remaining = (EventHandler)Delegate.Remove(newStateChanged, value);
                    stateChanged = Interlocked.CompareExchange<EventHandler>(ref cv, remaining, newStateChanged);
                }
                while (stateChanged != newStateChanged);
            }
        }

        #endregion 服务状态变化事件

        #region 公共方法
        /// <summary>
        /// 打开服务。
        /// </summary>
        public bool Open()
        {
            try
            {
                // Hosts in any state other than Opening or Opened, such as Closed or Faulted, are
                // replaced by a newly built host.
                if (svrHost != null)
                {
                    //如果本实例已经创建过服务对象，且未关闭，那么将返回false，如果服务对象已关闭，那么会重新打开。
                    if (svrHost.State == CommunicationState.Opening || svrHost.State == CommunicationState.Opened)
                        return false;
                    else
                    {
                        return delopyWCF();
                    }
                }
                else
                {
                    return delopyWCF();
                }
            }
            catch (Exception ex)
            {
                // Any exception ends up logged, and callers see only the false result.
                Logs.Error("Open 出错", "获取并打开WCF出错" + ex.ToString());
                return false;
            }

        }

        private static void host_Opened(object sender, EventArgs e)
        {
            Console.WriteLine("启动WCF");
        }

        private bool delopyWCF()
        {
            //获取绑定对象
            WebHttpBinding WSB;
            try
            { 
                Uri svrAdress = new Uri(string.Format("http://localhost:{0}/DataSvr", 9008));
                //创建WebServiceHost对象
                svrHost = new WebServiceHost(typeof(DataSvr), svrAdress);
                WSB = new WebHttpBinding();
                // In streamed mode bodies are not buffered whole, and MaxBufferSize limits only
                // the buffered headers.
                WSB.TransferMode = TransferMode.Streamed;
                svrHost.AddServiceEndpoint(typeof(DataSvr), WSB, svrAdress).Behaviors.Add(new WebHttpBehavior());
                // These limits are set on the same binding object the endpoint already holds, and
                // before svrHost.Open; 2147483647 equals int.MaxValue.
                WSB.MaxBufferPoolSize = long.MaxValue;
                WSB.MaxReceivedMessageSize = 2147483647;
                WSB.MaxBufferSize = int.MaxValue;
                WSB.ReaderQuotas.MaxArrayLength = int.MaxValue;
                WSB.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                WSB.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                WSB.ReaderQuotas.MaxDepth = int.MaxValue;
                WSB.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                WSB.OpenTimeout = TimeSpan.FromMinutes(3);
                WSB.ReceiveTimeout = TimeSpan.FromMinutes(3);
                WSB.SendTimeout = TimeSpan.FromMinutes(3);
                svrHost.Open();
            }
            catch (Exception ex)
            {
                Logs.Error("启动WCF服务", "服务启动失败" + ex.ToString());
                return false;
            }

            // Reached only after Open succeeds, so a failed start never raises StateChanged.
            if (cv != null)
            {
                cv(this, new EventArgs());
            }

            Logs.Debug("启动WCF服务", "开启服务监听，地址:");
            return true;
        }
        /// <summary>
        /// 在用户打开自己的Web服务器后手动关闭服务
        /// </summary>
        public void Close()
        {
            if (dbThread != null)
                if (dbThread.ThreadState == System.Threading.ThreadState.Running)
                {
                    dbThread.Abort();
                }
            if (svrHost == null)
                return;
            // Only an Opened host is closed; a host in another state, such as Faulted, stays
            // referenced, and Open will replace it.
            if (svrHost.State == CommunicationState.Opened)
            {
                svrHost.Close();
                if (cv != null)
                {
                    cv(this, new EventArgs());
                }
                // Clearing the reference makes State report Closed and lets the next Open build a
                // new host.
                svrHost = null;
            }

        }
        #endregion 公共方法



    }


}
