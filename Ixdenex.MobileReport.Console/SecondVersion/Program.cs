/*
 * Entry point of the console plugin host. It takes launch arguments from the command line or, when
 * none are given, from args.data saved by an earlier launch, and stores them in GlobalHelper. It
 * then starts a socket client for each plugin type named in the decoded URL argument. If at least
 * one client starts, Main never returns and keeps the process alive while the clients run on
 * background tasks. Unhandled exceptions from any thread are logged, followed by a one-second
 * pause.
 */
using System;
using System.IO;
using System.Text;
using Ixdenex.MobileReport.ClientModels;
using Ixdenex.MobileReport.Abstracts;
using GalriDex;

using System.Windows.Forms;
using Ixdenex.MobileReport.Console.Services;
using System.Threading;
using Ixdenex.MobileReport.Console.LogService;
using Tiger.Utility;
using Tiger.Utility.Product;
using Ixdenex.Abstracts;

namespace Ixdenex.MobileReport.Console
{
    static class Program
    {
        public static string SoftTypeId { get; private set; }

        static readonly string ArgsFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "args.data");

        static void Main(string[] args)
        {
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ApplicationExit += Application_ApplicationExit;

            // Counts as new arguments only when the command line supplied at least one.
            var isNewArgs = args != null && args.Length > 0;

            if (!isNewArgs)
            {
                if (File.Exists(ArgsFileName))
                {
                    args = File.ReadAllLines(ArgsFileName, Encoding.UTF8);
                }
            }

            // Fewer than 3 entries ends the program without logging; with 3 or 4 entries, reading
            // args[3] or args[4] below throws and is logged in the catch.
            if (args == null || args.Length < 3)
            {
                return;
            }

            if (isNewArgs)
            {
                // Saved only after the length check passes, so a short command line does not
                // overwrite the stored arguments.
                File.WriteAllLines(ArgsFileName, args, Encoding.UTF8);
            }

            GlobalHelper._Args = args;

            try
            {
                // args[3] is Base64-encoded UTF-8 text used as the SQL connection string; args[1]
                // is the serial number; args[2] must name a ProductType member or Enum.Parse
                // throws into the catch below.
                GlobalHelper.SetSqlConnection(Encoding.UTF8.GetString(Convert.FromBase64String(args[3])));
                GlobalHelper._SerialNo = args[1];
                GlobalHelper._ProductType = (ProductType)Enum.Parse(typeof(Tiger.Utility.Product.ProductType), args[2]);

                // Any other first argument ends the program silently.
                if (args[0] != "TigerMiddleWare")
                {
                    return;
                }

                var url = Encoding.UTF8.GetString(Convert.FromBase64String(args[4]));

                // This check is case-sensitive, while StartSocketPlugins compares against the
                // lower-cased URL.
                if (url.Contains("MobileAssistant"))
                {
                    SoftTypeId = SocketClientInstance.SoftTypeId_MobileReport;
                }
                else
                {
                    SoftTypeId = SocketClientInstance.SoftTypeId_SupplierQuery;
                }

                LogHelper.WriteLog("启动", "");

                if (StartSocketPlugins(args, url))
                {
                    // Keeps the main thread alive; the clients run through RunAsync continuations
                    // on the thread pool.
                    while (true)
                    {
                        Thread.Sleep(100);
                    }
                }

                LogHelper.WriteLog("退出", "");

                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("未知异常", ex.ToString());
                Thread.Sleep(1000);
                Application.Exit();
            }
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            LogHelper.WriteErrorLog("Application_ApplicationExit", "");
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Starts a client for each substring found in the URL, so both start when both are
        /// present. Returns true if at least one started. AppSettings RpcTrace equal to "1" turns
        /// on RPC tracing.
        /// </summary>
        private static bool StartSocketPlugins(string[] args, string url)
        {
            bool startSuccess = false;

            var rpcTrace = System.Configuration.ConfigurationManager.AppSettings["RpcTrace"];

            ThreadPool.SetMaxThreads(50, 50);
            ThreadPool.SetMinThreads(15, 15);

            if (url.ToLower().Contains("mobileassistant"))
            {
                startSuccess = true;
                LogHelper.WriteLog("StartSocketPlugins", "手机助手");
                new SocketClientInstance(rpcTrace == "1", SocketClientInstance.SoftTypeId_MobileReport, "手机助手", GlobalHelper._SerialNo, GlobalHelper._ProductType)
                    .RunAsync()
                    .ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            LogHelper.WriteErrorLog("运行手机助手客户端失败", t.Exception.ToString());
                        }
                    });
            }

            if (url.ToLower().Contains("supplierquery"))
            {
                startSuccess = true;
                LogHelper.WriteLog("StartSocketPlugins", "供应商助手");
                new SocketClientInstance(rpcTrace == "1", SocketClientInstance.SoftTypeId_SupplierQuery, "供应商助手", GlobalHelper._SerialNo, GlobalHelper._ProductType)
                    .RunAsync()
                    .ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            LogHelper.WriteErrorLog("运行供应商助手客户端失败", t.Exception.ToString());
                        }
                    });
            }

            if (startSuccess)
            {
                // Starts the periodic WeChat database check only when some client was started.
                WechatClientService.CheckWechatMessage();
            }

            return startSuccess;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogHelper.WriteErrorLog("手机助手客户端严重异常", e.ExceptionObject.ToString());
            Thread.Sleep(1000);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogHelper.WriteErrorLog("手机助手客户端严重异常", e.Exception.ToString());
            Thread.Sleep(1000);
        }
    }
}
