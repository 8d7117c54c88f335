/*
 * Builds the middleware's shared runtime context and reports failure through the ref state flag
 * and message instead of throwing. The constructor filters the central server's product list into
 * SupportSystems, loads the product model, and fills _MiddleWareArgs from appSettings through
 * ReLoadServiceArgs. It then opens the SQL connection with those arguments, creates the two helper
 * objects, and lets database system options override some of the loaded settings. The order of
 * these steps matters: ReLoadServiceArgs looks up PaySystem in SupportSystems and copies
 * _productModel, and SetSqlConnection reads _MiddleWareArgs, so each must already be filled when
 * the next step runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.Product;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using Dapper;
using System.ServiceProcess;
using System.Web.Security;
using RalriTix.Client.Model;
using QRCoder;
using System.ServiceModel.Channels;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Ixdenex.Global;
using Newtonsoft.Json;
using Tiger.NewHandler.Tools;


namespace Ixdenex.MiddleWare.Business
{
    [Serializable]
    public partial class GlobalHelper
    {

        /// <summary>
        /// 线程状态主键GUID+_thread
        /// </summary>
        public static string _Guid;


        /// <summary>
        /// 记录调试信息的 Message
        /// </summary>
        public Message _Message;

        /// <summary>
        /// 当前中间数据库配置项
        /// </summary>
        public MiddleWareArgs _MiddleWareArgs;

        /// <summary>
        /// 依赖的服务类
        /// </summary>
        private ProductInfo[] _supportSystems;

        /// <summary>
        /// Read-only view of the array filtered in the constructor; ReLoadServiceArgs picks
        /// PaySystem from it, so it must be filled before that call.
        /// </summary>
        public ProductInfo[] SupportSystems
        {
            get { return _supportSystems; }
        }

        /// <summary>
        /// 数据服务
        /// </summary>
        private RalriTixHelper _RalriTixHelper;

        /// <summary>
        /// Stays null when ReLoadServiceArgs or SetSqlConnection fails in the constructor, because
        /// the helper is created only after both succeed.
        /// </summary>
        public RalriTixHelper RalriTixHelper
        {
            get { return _RalriTixHelper; }
        }

        /// <summary>
        /// 加密狗
        /// </summary>
        private ZenreRelDogHelper _ZenreRelDogHelper;

        /// <summary>
        /// Like RalriTixHelper, stays null if the constructor returns early or throws before the
        /// helper is created.
        /// </summary>
        public ZenreRelDogHelper ZenreRelDogHelper
        {
            get { return _ZenreRelDogHelper; }
        }


        /// <summary>
        /// 协议包处理超时控制
        /// </summary>
        public Dictionary<string, long> PackageConnection = new Dictionary<string, long>();

        /// <summary>
        /// Public lock object next to PackageConnection; a plain Dictionary does no locking of its
        /// own, so concurrent users of that map need to share a lock such as this one.
        /// </summary>
        public object Pakeagelocker = new object();

        /// <summary>
        /// Maps a middleware name to a system code; the constructor fills it with the single
        /// BSPRemote to BSP pair when it is still null.
        /// </summary>
        private Dictionary<string, string> _serviceDepends;

        /// <summary>
        /// Local time of construction, formatted as year-month-day hours:minutes:seconds with a
        /// 24-hour clock.
        /// </summary>
        public string lastTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// 构造函数,初始化参数
        /// </summary>
        /// <param name="regeditName"></param>
        /// <param name="state"></param>
        /// <param name="message"></param>
        /// <param name="isLockDatabase"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GlobalHelper(string regeditName, ref bool state, ref Message message,bool isLockDatabase=false)
        {
            // A fresh debug Message for this instance, separate from the ref message that carries
            // errors back to the caller.
            _Message = new Message();        // 初始化调试消息类
            // Registered before any loading, so _Global points at this instance even when a later
            // step fails.
            _Global = this;
            #region 中间件加载参数
            if (_serviceDepends == null)
            {
                _serviceDepends = new Dictionary<string, string> { { MWName.BSPRemote, SystemModel.BSP } };
            }

            // Keeps a product when either its SysCode or its MwName matches one of the listed
            // values; repeated tests in the condition do not change the result. The array is built
            // before ReLoadServiceArgs because PaySystem must be found in it.
            _supportSystems = MWName.GetProvideServices(ServiceModel.CentralServer).Where(a => (a.SysCode == SystemModel.CN
                || a.SysCode == SystemModel.AC || a.SysCode == SystemModel.CS || a.SysCode == SystemModel.QY || a.SysCode == SystemModel.MB || a.SysCode == SystemModel.FB
                || a.SysCode == SystemModel.MC || a.SysCode == SystemModel.PD || a.MwName == MWName.ElasticService || a.SysCode == SystemModel.FBC ||
                a.SysCode == SystemModel.YD || a.MwName == MWName.BSP_SLI || a.MwName == MWName.BSP_DataSync_MSMQ 
                || a.MwName == MWName.BSP_DataSync_MSMQ
                || a.MwName == MWName.MemApplyTimes_Liff || a.MwName == MWName.MemApplyProgress_Liff || a.MwName == MWName.MemIdentifyNotice_Liff
                || a.MwName == MWName.MemAssetsDisplay_Liff || a.MwName == MWName.MemPosHistory_Liff || a.MwName == MWName.MemPreferentialStatus_Liff
                || a.MwName == MWName.MemImmMessage_Liff ||  a.MwName == MWName.MemTransactionHistory_Liff
                || a.MwName == MWName.MemPreferentialStatus_Liff|| a.MwName == MWName.PaymentMethods_Liff || a.MwName == MWName.Orderregister_Liff
                || a.SysCode == SystemModel.WECHAT || a.MwName == MWName.MemberInfo || a.MwName == MWName.BindMemberCard_Liff || a.MwName == MWName.BindAccountInfo
                )).ToArray();
            #endregion

            string RalriTix_AssyNumber, Midware_Open_time, MarketingSystem;
            try
            {
                // Starts as true; each later step overwrites it, so an early return leaves false
                // and the reason sits in message.
                state = true;
                // Must run before ReLoadServiceArgs, which copies _productModel into the new
                // MiddleWareArgs.Product.
                LoadProductModelFile(regeditName);

                // On failure the constructor returns with both helpers still null and no database
                // connection attempted.
                state = ReLoadServiceArgs(ref message);
                if (!state)
                {
                    return;
                }

                // Uses the server, database name and credentials just read from appSettings;
                // SqlDbName, UID and password fall back to empty strings when their keys are
                // missing. The value 60 and isLockDatabase are passed through unchanged.
                state = SetSqlConnection(_MiddleWareArgs.DatabaseServer, _MiddleWareArgs.SqlDbName, _MiddleWareArgs.DatabaseUID, _MiddleWareArgs.DatabasePWD, 60, ref message, isLockDatabase);
                if (!state)
                {
                    return;
                }

                // Created only after the database connection has succeeded.
                _RalriTixHelper = new RalriTixHelper();
                _ZenreRelDogHelper = new ZenreRelDogHelper();
                // Database options override the appSettings values only when they are non-empty;
                // the "" default keeps the configured value.
                MarketingSystem = GetSysOptionValue("MarketingSystem", "");
                RalriTix_AssyNumber = GetSysOptionValue("RalriTix_AssyNumber", "");

                if (!string.IsNullOrEmpty(MarketingSystem))
                    _MiddleWareArgs.MarketingSystem = MarketingSystem;
                if (!string.IsNullOrEmpty(RalriTix_AssyNumber))
                    _MiddleWareArgs.RalriTix_AssyNumber = RalriTix_AssyNumber;

                // Only the exact text "1" turns this on; a missing option or any other value sets
                // it to false, whatever was set before.
                _MiddleWareArgs.RalriTix_IsOpen = GetSysOptionValue("RalriTix_IsOpen", "0") == "1";

                if (_MiddleWareArgs.RalriTix_IsOpen)
                {
                    // Read only when the feature is on; an empty or unparsable value leaves
                    // ColudPayOpenTime as it was.
                    Midware_Open_time = GetSysOptionValue("mivoro_midware_open_time", "");
                    DateTime dtColudPayOpenTime;
                    if (!string.IsNullOrEmpty(Midware_Open_time) && DateTime.TryParse(Midware_Open_time, out dtColudPayOpenTime))
                    {
                        _MiddleWareArgs.ColudPayOpenTime = dtColudPayOpenTime;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the steps above, is reported under code 15110
                // with the full exception text and is not rethrown, so the caller gets a partly
                // built instance with state false.
                message.AppendError(GetErrorResultCode("15110", "全局变量异常捕捉，系统返回异常信息为：" + ex.ToString()));
                state = false;
            }
        }

        /// <summary>
        /// 错误日志转数据库
        /// </summary>
        /// <param name="msgTitle"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string WriterErrorLogToDataBase(string msgTitle, string msg)
        {
            // Returns the two strings joined with no separator, e.g. "Title" and "Body" give
            // "TitleBody".
            ResultCodeManagement.WriteErrorLog(msgTitle, msg);
            return msgTitle + msg;
        }


        /// <summary>
        /// 重新加载中间件设置项
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReLoadServiceArgs(ref Message msg)
        {
            // Assigned only in the catch block; every success or validation path returns directly.
            bool state;

            try
            {
                // Settings go into a new local object and reach _MiddleWareArgs only after
                // validation, so a half-read configuration is never published.
                MiddleWareArgs args = new MiddleWareArgs();
                args.Product = _productModel;
                string cryptValue;

                // Each key below follows one pattern: a missing or empty value takes the default
                // shown in its else branch. Convert.ToBoolean accepts "true" or "false" in any
                // case and Convert.ToInt32 needs an integer; any other text throws, and the catch
                // then ends the whole reload.
                cryptValue = ConfigurationManager.AppSettings["SqlConnection"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.DatabaseServer = cryptValue;
                else
                    args.DatabaseServer = null;

                cryptValue = ConfigurationManager.AppSettings["SliOpen"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.SliOpen = Convert.ToBoolean(cryptValue);
                else
                    args.SliOpen = true;

                cryptValue = ConfigurationManager.AppSettings["LoadData_Frequency"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.LoadDataFrequency = Convert.ToInt32(cryptValue);
                else
                    args.LoadDataFrequency = 5;
                // Values under 3 are replaced by 5, e.g. a configured 2 becomes 5, and so do 0 and
                // negative numbers.
                if (args.LoadDataFrequency < 3)
                    args.LoadDataFrequency = 5;

                cryptValue = ConfigurationManager.AppSettings["RetryTimes"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.RetryTimes = Convert.ToInt32(cryptValue);
                else
                    args.RetryTimes = 3;

                cryptValue = ConfigurationManager.AppSettings["PanclubOpen"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.PanclubOpen = Convert.ToBoolean(cryptValue);
                else
                    args.PanclubOpen = false;

                cryptValue = ConfigurationManager.AppSettings["ThreadCount"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.ThreadCount = Convert.ToInt32(cryptValue);
                else
                    args.ThreadCount = 3;

                cryptValue = ConfigurationManager.AppSettings["RecoveryCash"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.RecoveryCash = Convert.ToBoolean(cryptValue);
                else
                    args.RecoveryCash = true;

                cryptValue = ConfigurationManager.AppSettings["MarketingSyncSystem"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.MarketingSyncSystem = cryptValue;
                else
                    args.MarketingSyncSystem = "";

                cryptValue = ConfigurationManager.AppSettings["InnerTestCaseOpen"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.InnerTestCaseOpen = Convert.ToBoolean(cryptValue);
                else
                    args.InnerTestCaseOpen = false;

                cryptValue = ConfigurationManager.AppSettings["IPMacAuditOpen"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.IpMacAuditOpen = Convert.ToBoolean(cryptValue);
                else
                    args.IpMacAuditOpen = false;

                cryptValue = ConfigurationManager.AppSettings["SundryAccount_OpenCharg"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.SundryAccountOpenCharg = Convert.ToBoolean(cryptValue);
                else
                    args.SundryAccountOpenCharg = true;

                cryptValue = ConfigurationManager.AppSettings["CentralCacheSupplyingTime"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.CentralCacheSupplyingTime = Convert.ToInt32(cryptValue);
                else
                    args.CentralCacheSupplyingTime = 30;

                // Credentials are read as plain strings and passed to SetSqlConnection by the
                // constructor.
                cryptValue = ConfigurationManager.AppSettings["SqlUser"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.DatabaseUID = cryptValue;
                else
                    args.DatabaseUID = "";

                cryptValue = ConfigurationManager.AppSettings["SqlPwd"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.DatabasePWD = cryptValue;
                else
                    args.DatabasePWD = "";

                cryptValue = ConfigurationManager.AppSettings["MemberValidate"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.MemberValidate = Convert.ToBoolean(cryptValue);
                else
                    args.MemberValidate = false;

                cryptValue = ConfigurationManager.AppSettings["QueueRetryTimes"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.QueueRetryTimes = Convert.ToInt32(cryptValue);
                else
                    args.QueueRetryTimes = 3;

                cryptValue = ConfigurationManager.AppSettings["DealerValidate"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.DealerValidate = Convert.ToBoolean(cryptValue);
                else
                    args.DealerValidate = false;

                cryptValue = ConfigurationManager.AppSettings["PartnerValidate"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.PartnerValidate = Convert.ToBoolean(cryptValue);
                else
                    args.PartnerValidate = false;

                cryptValue = ConfigurationManager.AppSettings["CornerValidate"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.CornerValidate = Convert.ToBoolean(cryptValue);
                else
                    args.CornerValidate = false;

                cryptValue = ConfigurationManager.AppSettings["ForbidDishNegativeSales"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.ForbidDishNegativeSales = Convert.ToBoolean(cryptValue);
                else
                    args.ForbidDishNegativeSales = false;

                // Port number the service uses when ServicePort is not set.
                cryptValue = ConfigurationManager.AppSettings["ServicePort"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.Port = Convert.ToInt32(cryptValue);
                else
                    args.Port = 2331;

                cryptValue = ConfigurationManager.AppSettings["ArrearDay"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.ArrearDay = Convert.ToInt32(cryptValue);
                else
                    args.ArrearDay = 10;

                cryptValue = ConfigurationManager.AppSettings["HeartbeatInterval"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.HeartbeatInterval = Convert.ToInt32(cryptValue);
                else
                    args.HeartbeatInterval = 5;

                cryptValue = ConfigurationManager.AppSettings["SqlDbName"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.SqlDbName = cryptValue;
                else
                    args.SqlDbName = "";

                cryptValue = ConfigurationManager.AppSettings["WeChatPublicID"];
                if (!string.IsNullOrEmpty(cryptValue))
                    args.WeChatPublicID = cryptValue;
                else
                    args.WeChatPublicID = "";

                // Unlike the Convert calls above, TryParse does not throw: a missing or
                // non-numeric AssetParValue leaves 0.
                int assetParValue = 0;
                int.TryParse(ConfigurationManager.AppSettings["AssetParValue"], out assetParValue);
                args.AssetParValue = assetParValue;

                // The items SaveServiceArgs writes and ValidateMiddleWareArgs checks.
                args.HospitalID = ConfigurationManager.AppSettings["HospitalID"];
                // HospitalID stays null when its key is missing; HospSysID uses the same TryParse
                // rule and becomes 0 when missing or invalid.
                int hospSysID = 0;
                int.TryParse(ConfigurationManager.AppSettings["HospSysID"], out hospSysID);
                args.HospSysID = hospSysID;
                // These two calls add more fields to the same args object before
                // ValidateMiddleWareArgs sees it.
                LoadPlatformArgs(args);
                LoadOtherPageArgs(args);

                // PaySystem must equal the SysCode of an entry in SupportSystems, and the first
                // match is used. When it is missing or matches nothing, the method returns false
                // and leaves _MiddleWareArgs as it was.
                string prodCode = ConfigurationManager.AppSettings["PaySystem"];
                if (!string.IsNullOrEmpty(prodCode) && SupportSystems.Where(a => a.SysCode == prodCode).Count() != 0)
                {
                    args.PaySystem = SupportSystems.First(a => a.SysCode == prodCode);
                }
                else
                {
                    args.PaySystem = null;
                    msg.AppendError("支付系统配置无效");
                    return false;
                }

                if (!ValidateMiddleWareArgs(args, ref msg))
                {
                    // Failed validation clears any earlier arguments, so LoadServiceArgs will try
                    // a reload on its next call.
                    _MiddleWareArgs = null;
                    return false;
                }

                _MiddleWareArgs = args;
                return true;
            }
            catch (Exception ex)
            {
                // Conversion errors from the settings above end here under code 15110;
                // _MiddleWareArgs keeps its previous value.
                msg.AppendError(GetErrorResultCode("15110", "系统Catch错误:" + ex.ToString()));
                state = false;
            }
            return state;
        }

        /// <summary>
        /// 加载中间件设置项
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadServiceArgs(ref Message msg)
        {
            // Reloads lazily: when arguments are already cached the || short-circuits and no
            // configuration is read.
            return _MiddleWareArgs != null || ReLoadServiceArgs(ref msg);
        }

    }
}
