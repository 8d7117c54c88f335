/*
 * Starts and stops a WCF host for the configured product's service on the loopback address. It
 * also loads, checks and saves the start-up settings kept in the registry. A caller gets settings
 * from LoadServiceArgs and passes them to Open on the shared Instance. Open points DBHelper at the
 * product database and then either deploys at once or starts a thread that retries the connection
 * every 30 seconds and deploys once it succeeds. Deployment picks an implementation by product
 * type, runs its database checks and upgrade, and opens SOAP, web-HTTP and metadata endpoints on
 * one host, which State reads and Close tears down.
 */
using System;
using System.Linq;
using CylaNex.Service.BaseOverride.SuperMarkets;
using Tiger.Utility.Product;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Description;
using Tiger.Utility;
using System.Threading;
using System.ServiceModel.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Web;
//发布服务
namespace CylaNex.Service {
    public class APIController {
        private APIController() {
            // The first pair of values sets the worker-thread limits and the second the I/O
            // completion-thread limits; the maximum is set first, and the minimum of 90 must not
            // exceed it or SetMinThreads returns false and changes nothing.
            ThreadPool.SetMaxThreads(500, 300);
            ThreadPool.SetMinThreads(90, 90);
            if (StateChanged != null) {
                StateChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Created when the type is first used, so every caller shares one host, one set of
        /// arguments and one StateChanged event.
        /// </summary>
        private static APIController _instance = new APIController();
        public static APIController Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// 返回不同系统接口的对象
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private ICylaNex GetServiceType(APIArgs args) {
            try
            {
                // Only direct calls are checked for registration; a middleware call skips it. An
                // exception from the check is caught below, logged, and makes the method return
                // null.
                if (!args.IsMiddlewareCall)
                {
                    Service.Utility.CheckRegister.CheckRegidit();
                }
                // Any type without a case gets the CylaNexBase default, including 虎威经典超市, 移动盘点 and
                // 移动仓库, which SupportSystems accepts.
                switch (args.Product.ProductType)
                {
                    //服装系统
                    case ProductType.服装系统:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Gallatra();
                    //家饰系统
                    case ProductType.家饰业系统:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Tigerjb();
                    //网络超市V2.1
                    case ProductType.虎威自选超市V21:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Tigerv21();
                    //网络超市V2.5
                    case ProductType.虎威自选超市:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Tigerv25();
                    //网络超市V2.6
                    case ProductType.虎威超市:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Tigerv26();
                    //网络超市V2.9
                    case ProductType.虎威自选超市V29:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Tigerv28();
                    case ProductType.虎威自选超市V29工艺:
                        return new CylaNex.Service.BaseOverride.SuperMarkets.Tigerv29();
                    //药品系统
                    case ProductType.药品系统:
                        return new CylaNex.Service.BaseOverride.Medicine();
                    case ProductType.虎威服装:
                        return new CylaNex.Service.BaseOverride.Fashion();
                    default:
                        return new CylaNexBase();
                }
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Null until DelopyWCF runs, and null again after Close shuts an opened host; State
        /// reports Closed while it is null.
        /// </summary>
        private System.ServiceModel.ServiceHost svrHost;
        /// <summary>
        /// Assigned only when Open finds the database unreachable; Close aborts it if it is still
        /// waiting.
        /// </summary>
        private System.Threading.Thread dbThread;
        private APIArgs _args;
        public event EventHandler StateChanged;
        /// <summary>
        /// 开启服务
        /// </summary>
        /// <returns></returns>
        public void Open(APIArgs args) {
            try
            {
                // Stored before the null check, so a call with null also replaces the previously
                // stored arguments.
                _args = args;
                if (_args == null)
                {
                    LogUtility.WriteErrorLog("读取配置信息失败！服务无法开启！");
                    return;
                }
                // An opened or opening host makes a repeated Open do nothing; in any other state
                // Open goes on and DelopyWCF builds a new host.
                if (svrHost != null)
                {
                    if (svrHost.State == CommunicationState.Opened || svrHost.State == CommunicationState.Opening)
                        return;
                }

                //开启服务前前测试数据库是否已经连接
                DBHelper.SetConnection(string.Format("server={0};uid=dbuser;pwd=YOUR_DB_PASSWORD;database={1}", _args.DatabaseServer, _args.Product.DatabaseName));
                // The connection test chooses between deploying on the calling thread and
                // deferring to WaitForDBOpen on a new thread, so Open does not block while the
                // database is down.
                if (ProductUtility.TestProductDBConnection(_args.DatabaseServer, _args.Product))
                {
                    DelopyWCF(_args);
                }
                else
                {
                    dbThread = new System.Threading.Thread(WaitForDBOpen);
                    dbThread.Start(_args);
                }
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("开启服务发生异常，详细信息：" + ex.Message);
            }
        }
        /// <summary>
        /// Runs on dbThread and loops with no retry limit, sleeping 30 s between tries, so it ends
        /// only after a successful connection or when Close aborts the thread.
        /// </summary>
        void WaitForDBOpen(object state)
        {
            APIArgs args = state as APIArgs;
            //测试数据库是否可连接
            while (true)
            {
                if (ProductUtility.TestProductDBConnection(args.DatabaseServer, args.Product))
                {
                    break;
                }
                else
                {
                    LogUtility.WriteSysLog("无法连接到数据库,30s后将连.");
                }
                System.Threading.Thread.Sleep(30 * 1000);
            }
            LogUtility.WriteSysLog("已经成功连接到数据库.");
            DelopyWCF(args);
        }
        /// <summary>
        /// A failed database validation or upgrade is only logged and deployment continues; a
        /// failed host Open is logged too, so StateChanged fires either way and callers must read
        /// State for the outcome.
        /// </summary>
        void DelopyWCF(APIArgs args)
        {
            ICylaNex t = null;
            t = GetServiceType(args);
            //验证数据库服务器的版本。
            if (!t.ValidateDataBase())
            {
                LogUtility.WriteErrorLog("执行ValidateDataBase时，数据库服务器未通过验证。");
            }
            string lastError = "";
            if (!t.UpdateDataBase(args, out lastError))
            {
                LogUtility.WriteErrorLog("执行UpdateDataBase操作时出错:" + lastError);
            }

            // With Port 8080 the SOAP endpoint listens on port 8080 at path /CylaNex, the web
            // endpoint at /CylaNex/Web and metadata at /CylaNex/Metadata. Only local clients can
            // reach these endpoints.
            Uri uri = new Uri(string.Format("http://127.0.0.1:{0}/CylaNex", args.Port));
            // Passing an object rather than a type makes this one instance serve every request on
            // every endpoint.
            svrHost = new System.ServiceModel.ServiceHost(t, uri);
            // 添加服务元数据的HTTP_GET点
            ServiceMetadataBehavior metaBehavior = svrHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
            // Reuses a metadata behavior already in the description if there is one; otherwise a
            // new one is created and added below.
            if (metaBehavior == null)
            {
                metaBehavior = new ServiceMetadataBehavior();
            }
            metaBehavior.HttpGetEnabled = true;
            metaBehavior.HttpGetUrl = new Uri(uri.AbsoluteUri + "/Metadata");
            try
            {
                SetPolicyVersion(metaBehavior);
            }
            catch (MissingMethodException ex)
            {
                // Mono's System.ServiceModel has no MetadataExporter.PolicyVersion; its exporter's own policy version stays.
                LogUtility.WriteSysLog("元数据策略版本未设置：" + ex.Message);
            }
            svrHost.Description.Behaviors.Add(metaBehavior);
            // 添加 MEX 端点
            svrHost.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexHttpBinding(), "mex");

            //添加一个提供标准SOAP消息的result
            BasicHttpBinding sBinding = new BasicHttpBinding();
            // Quotas are raised to their type maxima (2147483647 equals Int32.MaxValue) so large
            // payloads are not rejected, and Streamed transfer keeps whole messages from being
            // buffered in memory.
            sBinding.MaxBufferPoolSize = Int64.MaxValue;
            sBinding.MaxReceivedMessageSize = 2147483647;
            sBinding.MaxBufferSize = Int32.MaxValue;
            sBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            sBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            sBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            sBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            sBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            // Twenty-minute timeouts give long operations and slow transfers time to finish before
            // the channel gives up.
            sBinding.OpenTimeout = TimeSpan.FromMinutes(20);
            sBinding.ReceiveTimeout = TimeSpan.FromMinutes(20);
            sBinding.SendTimeout = TimeSpan.FromMinutes(20);
            sBinding.TransferMode = TransferMode.Streamed;
            // Uses the base URI itself, so SOAP clients call the base address directly.
            svrHost.AddServiceEndpoint(typeof(ICylaNex), sBinding, uri);

            //添加一个提供标准Http消息的result
            WebHttpBinding httpBinding = new WebHttpBinding();
            httpBinding.MaxBufferPoolSize = Int64.MaxValue;
            httpBinding.MaxReceivedMessageSize = 2147483647;
            httpBinding.MaxBufferSize = Int32.MaxValue;
            httpBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            httpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            httpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            httpBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            httpBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            httpBinding.OpenTimeout = TimeSpan.FromMinutes(20);
            httpBinding.ReceiveTimeout = TimeSpan.FromMinutes(20);
            httpBinding.SendTimeout = TimeSpan.FromMinutes(20);
            httpBinding.TransferMode = TransferMode.Streamed;
            // A separate /Web address keeps the plain-HTTP endpoint apart from the SOAP endpoint
            // at the base URI.
            Uri uriDDD = new Uri(string.Format("http://127.0.0.1:{0}/CylaNex/Web", args.Port));
            ServiceEndpoint wsEndpoint = svrHost.AddServiceEndpoint(typeof(ICylaNex), httpBinding, uriDDD);
            // WebHttpBehavior lets the contract's operations be invoked as ordinary HTTP requests
            // over this binding.
            wsEndpoint.Behaviors.Add(new WebHttpBehavior());
            //开启监听
            try
            {
                // An open failure, such as a port already in use, is logged and not rethrown; the
                // host is then left in a state other than Opened, which State reports.
                svrHost.Open();
            }
            catch (Exception ex)
            {
                LogUtility.WriteSysLog("发布WCF失败:" + ex.ToString());
            }
            if (StateChanged != null)
            {
                StateChanged(this, new EventArgs());
            }
            LogUtility.WriteSysLog("成功发布WCF Service");
        }
        /// <summary>
        /// Keeping this out of line means a missing PolicyVersion member fails only when this
        /// method is compiled at the call, so the MissingMethodException is thrown inside the try
        /// in DelopyWCF and not when DelopyWCF itself is compiled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void SetPolicyVersion(ServiceMetadataBehavior metaBehavior)
        {
            metaBehavior.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
        }
        /// <summary>
        /// Reflects the live host; Closed when no host exists yet or after Close released it.
        /// </summary>
        public CommunicationState State
        {
            get
            {
                if (svrHost == null)
                    return CommunicationState.Closed;
                return svrHost.State;
            }
        }
        /// <summary>
        /// 关闭服务
        /// </summary>
        /// <returns></returns>
        public void Close() {
            try
            {
                // Stops a pending WaitForDBOpen so it cannot deploy a host after Close.
                if (dbThread != null && dbThread.IsAlive)
                    dbThread.Abort();
                if (svrHost == null)
                    return;
                // Only an opened host is closed, released and reported through StateChanged; a
                // host in any other state stays assigned and no event is raised.
                if (svrHost.State == System.ServiceModel.CommunicationState.Opened)
                {
                    svrHost.Close();
                    if (StateChanged != null)
                    {
                        StateChanged(this, new EventArgs());
                    }
                    svrHost = null;
                }
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("关闭服务发生异常，详细信息：" + ex.Message);
            }
        }
        /// <summary>
        /// When set, LoadServiceArgs returns this value unchanged and never reads the registry.
        /// </summary>
        private static APIArgs _savedargs;
        public static APIArgs SavedArgs
        {
            get
            {
                return _savedargs;
            }
            set
            {
                _savedargs = value;
            }
        }
        /// <summary>
        /// 获取服务启动所需的参数
        /// </summary>
        /// <returns></returns>
        public static APIArgs LoadServiceArgs()
        {
            if (SavedArgs != null)
                return SavedArgs;
            try
            {
                APIArgs args = new APIArgs();

                args.DatabaseServer = RegistryKeyUtility.GetRegisterValue("DatabaseServer");

                if (string.IsNullOrEmpty(args.DatabaseServer))
                {
                    // Turns an empty value into null; ValidateAPIArgs rejects both, so a missing
                    // server makes the load return null.
                    args.DatabaseServer = null;
                }

                int _intPort = 0;
                string fullPort = RegistryKeyUtility.GetRegisterValue("Port");
                // A missing or non-numeric value leaves the port at 0, which fails validation.
                int.TryParse(fullPort, out _intPort);
                args.Port = _intPort;

                string prodCode = RegistryKeyUtility.GetRegisterValue("ProductCode");

                // The stored code must match a product in SupportSystems; an empty or unknown code
                // leaves Product null, so validation fails and null is returned.
                if (string.IsNullOrEmpty(prodCode) || SupportSystems().Where(a => a.ProductCode == prodCode).Count() == 0)
                {
                    args.Product = null;
                }
                else
                {
                    args.Product = SupportSystems().First(a => a.ProductCode == prodCode);
                }

                if (ValidateAPIArgs(args))
                {
                    return args;
                }
                return null;
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("读取启动参数失败！详细错误信息：" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 保存启动参数
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool SaveServiceArgs(APIArgs args) {
            // Invalid arguments write nothing. Writes stop at the first key that fails, so if the
            // Port write fails, DatabaseServer is already updated while ProductCode keeps its old
            // value.
            if (!ValidateAPIArgs(args))
            {
                return false;
            }
            bool returnVal = true;
            returnVal = RegistryKeyUtility.SetRegisterValue("DatabaseServer", string.IsNullOrEmpty(args.DatabaseServer) ? "" : args.DatabaseServer);
            if (returnVal)
            {
                returnVal = RegistryKeyUtility.SetRegisterValue("Port", args.Port.ToString());
            }
            if (returnVal)
            {
                returnVal = RegistryKeyUtility.SetRegisterValue("ProductCode", args.Product != null ? args.Product.ProductCode : "");
            }
            return returnVal;
        }
        /// <summary>
        /// 检测启动参数的合法性
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool ValidateAPIArgs(APIArgs args)
        {
            // Port, database server and product are all required; a port of 0 or less, an empty
            // server or a null product each fail validation.
            if (args.Port <= 0)
            {
                return false;
            }
            if (string.IsNullOrEmpty(args.DatabaseServer)||args.Port <= 0 || args.Product == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public static ProductInfo[] SupportSystems()
        {
            // Filters the full product list to the types this service accepts; LoadServiceArgs
            // uses it to resolve the stored product code to a ProductInfo.
            return ProductUtility.GetAllProducts().Where(a => new ProductType[] {  ProductType.虎威自选超市V29工艺, ProductType.虎威自选超市V29, ProductType.虎威超市, ProductType.虎威自选超市, ProductType.虎威经典超市, ProductType.虎威服装, ProductType.家饰业系统, ProductType.药品系统, ProductType.服装系统,ProductType.移动盘点,ProductType.移动仓库 }.Contains(a.ProductType)).ToArray();
        }
        /// <summary>
        /// 服务器是否已经注册
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static CheckRegistionResult1 CheckSoftRegistion(APIArgs args)
        {
            // Reads the registration and serial numbers for the W83 add-on from the product
            // database and passes both to the registration check.
            string registrationNumber = ProductUtility.ValueAddSoftGetRegisterNo(args.DatabaseServer, args.Product, "W83");
            string serialNumber = ProductUtility.ValueAddSoftGetSerialNo(args.DatabaseServer, args.Product, "W83");
            return ProductUtility.ValueAddSoftCheckRegistion1(serialNumber, registrationNumber);
        }
    }
    /// <summary>
    /// 开启服务所必须的参数
    /// </summary>
    public class APIArgs {
        /// <summary>
        /// Listening port for every endpoint; ValidateAPIArgs requires it to be positive.
        /// </summary>
        public int Port {
            get;
            set;
        }
        public ProductInfo Product {
            get;
            set;
        }
        public string DatabaseServer {
            get;
            set;
        }
        /// <summary>
        /// When true, GetServiceType skips the registration check.
        /// </summary>
        public bool IsMiddlewareCall
        {
            get;
            set;
        }
    }
}
