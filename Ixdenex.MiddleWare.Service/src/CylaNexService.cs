/*
 * Keeps an external API program running only while the product registration is valid. Run starts a
 * background thread that reads the registration text about once a minute and parses an expiry date
 * and a rights text from it. A valid registration launches the program, hidden, with its settings
 * passed as one encoded argument. A changed rights text relaunches it, and an expired or
 * unreadable registration kills it. Stop ends the thread and kills the program. The watcher thread
 * and Stop share the stop flag and the started and rights fields.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using LitJson;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler;
using Ixdenex.Open.Abstract;
using Tiger.Utility;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service
{
    class CylaNexService
    {
        static object pluginDirectory;
        static object apiExeName;
        /// <summary>
        /// The static constructor creates this object once, so every caller shares one watcher
        /// state.
        /// </summary>
        public static CylaNexService Instance
        {
            get
            {
                return (CylaNexService)instance;
            }
        }
        static object instance;
        public void Run()
        {
            // Open after a Close runs the watch again: the stop of the last Close is lifted.
            stopFlag = false;
            new Thread(WatchRegistration).Start();
        }

        /// <summary>
        /// The watcher checks the flag every 100 ms while it waits, so its thread ends soon after
        /// this call; the program is killed at once.
        /// </summary>
        public void Stop()
        {
            stopFlag = true;
            StopExe();
        }

        /// <summary>
        /// exeStarted and oldRights record the last launch, so the watcher can tell when the rights
        /// text has changed.
        /// </summary>
        bool stopFlag;
        bool exeStarted;
        object oldRights;
        readonly object RegPropertySpliter ;
        /// <summary>
        /// Processes are killed by name, so any process with that name ends, not only one launched
        /// here. Clearing the fields makes the next valid check launch again.
        /// </summary>
        void StopExe()
        {
            MiddleWareController.KillProcess("tigermobileapi");
            oldRights = null;
            exeStarted = false;
        }

        void StartExe(string rightsText)
        {
            // Stopping first means a rights change replaces the running program instead of
            // starting a second copy.
            StopExe();
            if (File.Exists((string)apiExeName))
            {
                MiddleWareController.KillProcess("tigermobileapi");
                using (Process process = new Process())
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = false;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.RedirectStandardError = false;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.Verb = "";
                    process.StartInfo.FileName = (string)apiExeName;
                    ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                    object serialNo = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), productType);
                    string dbServer = GlobalHelper._Global._MiddleWareArgs.DatabaseServer;
                    string arguments = GenerateArgs(serialNo, productType, dbServer);
                    process.StartInfo.Arguments = arguments;
                    process.Start();
                }
            }
            // These are set even when the file is missing, so no new launch is tried until the
            // rights change or the registration lapses.
            oldRights = rightsText;
            exeStarted = true;
        }

        private static string GenerateArgs(object serialNo, ProductType productType, object dbServer)
        {
            CylaNexService.ApiJsonArgs args = new CylaNexService.ApiJsonArgs();
            // The program is always told to use this fixed port.
            args.Port = 9008;
            args.SerialNo = (string)serialNo;
            args.ProductType = (int)productType;

            args.DatabaseServer = (string)dbServer;
            string text = JsonConvert.SerializeObject(args);

            // Newtonsoft writes a JSON object such as {"Port":9008,...}. Base64 turns its quotes
            // and spaces into one plain token that passes as a single command-line argument.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
        class ApiJsonArgs
        {
            /// <summary>
            /// API端口
            /// </summary>
            public  int Port { get;  set; }
            /// <summary>
            /// 当前机身号
            /// </summary>
            public  string SerialNo { get;  set; }
            /// <summary>
            /// This is the ProductType enum value as an integer.
            /// </summary>
            public  int ProductType { get;  set; }
            /// <summary>
            /// 数据库服务
            /// </summary>
            public  string DatabaseServer { get;  set; }
        }
          
        public CylaNexService()
        {
            RegPropertySpliter = new string[] { "" };
        }

         static CylaNexService()
        {
            CylaNexService.pluginDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "");
            CylaNexService.apiExeName = Path.Combine((string)CylaNexService.pluginDirectory, "");
            CylaNexService.instance = new CylaNexService();
        }

        private void WatchRegistration()
        {
            // The first check waits two seconds after Run.
            Thread.Sleep(2000);
            for (; ; )
            {
                string regText = GlobalHandler.GetFuncRegText("");
                bool valid = false;
                string rights = "";
                if (!string.IsNullOrEmpty(regText))
                {
                    // Empty entries are dropped. With fewer than two parts, or a first part that
                    // is not a date, valid stays false and the registration is handled like an
                    // expired one.
                    string[] parts = regText.Split((string[])this.RegPropertySpliter, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2)
                    {
                        string expireText = parts[0];
                        rights = parts[1];
                        DateTime expireDate;
                        if (DateTime.TryParse(expireText, out expireDate))
                        {
                            // The date is compared with today's midnight, so an expiry of today
                            // still counts as valid.
                            valid = expireDate >= DateTime.Now.Date;
                        }
                    }
                }

                if (valid)
                {
                    // The program is relaunched only when it is not running or the rights text
                    // differs from the one it was launched with.
                    if (!this.exeStarted || rights != (string)this.oldRights)
                    {
                        this.StartExe(rights);
                    }
                }
                else if (this.exeStarted)
                {
                    this.StopExe();
                }

                // 600 waits of 100 ms give about 60 seconds between checks, and the stop flag is
                // seen within 100 ms.
                int waitCount = 0;
                while (waitCount < 600)
                {
                    if (this.stopFlag)
                    {
                        return;
                    }
                    Thread.Sleep(100);
                    waitCount = checked(waitCount + 1);
                }
            }

        }
    }
}
