/*
 * Holds the service's process-wide state in static fields: the business helper, the auto-business
 * loader, the file upgrade service, a global success flag with its message, and a table of
 * transferred HTTP requests keyed by token. The static constructor fills in defaults, probes the
 * registry for .NET Framework 4.x, reads the assembly file version and starts a timer that prunes
 * the request table. ReCreateGlobalHelper must be called to build the business objects. Until it
 * runs, _Global, _AutoBusiness and fileSvc stay null, and calling it again rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Win32;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    public static class GlobalHelper
    {
        // Opens a connection the service's helpers hand in, unless it is open already.
        public static void OpenDatabase(System.Data.IDbConnection cn) { if (cn.State != System.Data.ConnectionState.Open) cn.Open(); }

        /// <summary>
        /// Only DetectDotnet sets these, during static construction; both stay false when the
        /// registry key is missing or reading it throws.
        /// </summary>
        private static bool net45Flag = false;
        private static bool net40Flag = false;
        public static bool SupportNet45 { [MethodImpl(MethodImplOptions.NoInlining)] get { return GlobalHelper.net45Flag; } }
        public static bool SupportNet40 { [MethodImpl(MethodImplOptions.NoInlining)] get { return GlobalHelper.net40Flag; } }
        /// <summary>
        /// Stays empty unless the executing assembly carries an AssemblyFileVersionAttribute.
        /// </summary>
        public static string version_no;
        /// <summary>
        /// Starts true. ReCreateGlobalHelper passes it and _GlobalMsg by ref to the business helper
        /// and the auto-business loader, and it sets it to false on any exception.
        /// </summary>
        public static bool _GlobalState;
        public static Message _GlobalMsg;
        public static Ixdenex.MiddleWare.Business.GlobalHelper _Global;
        public static Ixdenex.MiddleWare.Service.OtherUtility.FileUpgradeService fileSvc;

        public static AutoBusinessHelper _AutoBusiness;
        public static bool MustUpGrade;
        public static RightsInfo StopRights;
        public static bool allow_noregedit_use;
        /// <summary>
        /// Keyed by request token; the clean timer drops entries whose RequestTime is more than 600
        /// seconds old.
        /// </summary>
        internal static Dictionary<string, TrasferedRequest> transfer_http_result;
        /// <summary>
        /// Holding the timer in a static field keeps it referenced, so it is not collected and
        /// pruning goes on.
        /// </summary>
        private static Timer cleanTimer;

        // Messages and helpers the service's requests read from here (texts as their comments give them).
        public static readonly string ServiceNotAvailable = "服务暂未开放";
        public static readonly string UpGradeMessage = "服务器需要升级";
        public static readonly string MustUpGradeMsg = "必须升级";
        public static readonly ServiceLogger Logger = new ServiceLogger();

        /// <summary>A message by its resource key; without the resources the key itself is the text.</summary>
        public static string GetValueFromKey(string key) => key;

        /// <summary>A platform's address by its shop code: the appSettings entry of that name ("" when unset).</summary>
        public static string GetUrlByShopNo(string shopNo) => System.Configuration.ConfigurationManager.AppSettings[shopNo] ?? "";

        /// <summary>A helper's log line, written under its source name.</summary>
        public static void WriteLogs(string source, object title, object msg) => Logger.LogInfo(source + " " + title, Convert.ToString(msg));

        /// <summary>The query of the LeShua serial number of an organisation (BLL/LeShua); its SQL is not part of this source, so it fails naming itself (the caller catches).</summary>
        public static string LeshuaSerialNoSql(string orgId) => throw new NotSupportedException("GlobalHelper.LeshuaSerialNoSql");

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GlobalHelper()
        {
            version_no = "";
            GlobalHelper._GlobalState = true;
            GlobalHelper._GlobalMsg = new Message();
            StopRights = new RightsInfo();
            allow_noregedit_use = false;
            // Must exist before the timer is created, because the callback enumerates it.
            transfer_http_result = new Dictionary<string, TrasferedRequest>();
            DetectDotnet();
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (attributes.Length > 0)
                version_no = (attributes[0] as AssemblyFileVersionAttribute).Version;
            // First fires 10 minutes after static construction and then every 10 minutes, so an
            // entry lives from just over 600 up to about 1200 seconds before it is removed.
            GlobalHelper.cleanTimer = new Timer(new TimerCallback((state) =>
              {
                  try
                  {
                      DateTime now = DateTime.Now;
                      // Copying the values to an array lets entries be removed from the dictionary
                      // while this loop runs.
                      var requests = transfer_http_result.Values.ToArray();
                      for (int i = 0; i < requests.Length; i++)
                      {
                          var req = requests[i];
                          TimeSpan trans_time = now.Subtract(req.RequestTime);
                          // Example: a request made 660 seconds before the tick is removed, while
                          // one exactly 600 seconds old is kept until the next tick.
                          if (trans_time.TotalSeconds > 600)
                          {
                              transfer_http_result.Remove(req.Token);
                          }
                      }

                  }
                  catch(Exception ex)
                  {
                      // The exception is logged and swallowed here, so it does not escape the
                      // callback.
                      Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("cleanTimer",ex.Message);
                  }
              }), null, 10*60*1000, 10*60*1000);//10分定时器
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void DetectDotnet()
        {
            try
            {
                net45Flag = false;
                net45Flag = false;
                // A Release value that parses to at least 378389 sets both flags. Otherwise a
                // version value of exactly "4.0" sets only net40Flag.
                using (var ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (ndpKey == null)
                        return;
                    string[] valueNames = ndpKey.GetValueNames();
                    int versionKey;
                    // Example: Release 378389 sets net45Flag and so net40Flag. Release 300000 with
                    // version "4.0" leaves net45Flag false and sets net40Flag.
                    if (valueNames.Any(a => a.ToLower() == "release")
                        && int.TryParse(ndpKey.GetValue("Release").ToString(), out versionKey)
                        && versionKey >= 378389)
                    {
                        net45Flag = true;
                    }
                    if (net45Flag)
                        net40Flag = true;
                    if (!net40Flag
                        && valueNames.Any(a => a.ToLower() == "version")
                        && ndpKey.GetValue("version").ToString() == "4.0")
                    {
                        net40Flag = true;
                    }
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReCreateGlobalHelper()
        {
            try
            {
                // The business helper may set _GlobalState to false and write into _GlobalMsg
                // through the ref arguments.
                GlobalHelper._Global = new Ixdenex.MiddleWare.Business.GlobalHelper(MiddleWareController.AppName, ref GlobalHelper._GlobalState, ref GlobalHelper._GlobalMsg, true);
                // Business services load only when the helper reported success, and their result
                // replaces _GlobalState.
                if (GlobalHelper._GlobalState)
                {
                    GlobalHelper._AutoBusiness = new AutoBusinessHelper();
                    GlobalHelper._GlobalState = GlobalHelper._AutoBusiness.LoadServiceBusiness(ref GlobalHelper._GlobalMsg);
                }
                // Built whatever _GlobalState holds, provided nothing above threw; it is rooted at
                // the application base directory with a trailing backslash.
                fileSvc = new Ixdenex.MiddleWare.Service.OtherUtility.FileUpgradeService(AppDomain.CurrentDomain.BaseDirectory + "\\", 20, new Ixdenex.MiddleWare.Models.FileUpgradeDataProvider(), new Ixdenex.MiddleWare.Service.OtherUtility.BandWidthController(256));
            }
            catch (Exception ex)
            {
                _GlobalState = false;
                // The return value of the database error logger is what gets appended to the
                // global message.
                _GlobalMsg.Append(Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("全局初始化错误", "全局初始化错误:" + ex.ToString()));
            }
        }
    }
}
