using System;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.FuYou
{
    /// <summary>
    /// Settings of the FuYou gateway as SubmitOrderAndPayHelper and the REST setting check
    /// (ObmeNiaService, LoadData) read them, on the pattern of LeShua.Config: values come from the
    /// system options, the host is switched by DoMainTest.
    /// </summary>
    public class Config
    {
        public static string NetWork;
        public static string Charset;
        public static string MchID;
        public static string PayUrl;
        public static string QueryUrl;
        public static string RefundUrl;
        public static bool ConfigState = false;

        private static List<bool> TestLogs = new List<bool>();
        private static string lastNetWork;

        static Config()
        {
            string msg = "";
            LoadData(ref msg);
        }

        /// <summary>
        /// Reads the settings; on failure msg gets the logged error and ConfigState keeps its value.
        /// </summary>
        public static bool LoadData(ref string msg)
        {
            try
            {
                NetWork = GlobalHelper._Global.GetSysOptionValue("FuYouNetWork", "");
                lastNetWork = GlobalHelper._Global.GetSysOptionValue("FuYouBakNetWork", NetWork);
                Charset = GlobalHelper._Global.GetSysOptionValue("FuYouCharset", "GBK");
                MchID = GlobalHelper._Global.GetSysOptionValue("FuYouMchID", "");
                PayUrl = GlobalHelper._Global.GetSysOptionValue("FuYouPayUrl", "micropay");
                QueryUrl = GlobalHelper._Global.GetSysOptionValue("FuYouQueryUrl", "commonQuery");
                RefundUrl = GlobalHelper._Global.GetSysOptionValue("FuYouRefundUrl", "commonRefund");
                ConfigState = true;
                return true;
            }
            catch (Exception ex)
            {
                msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ERR_MW_FuYou_Config_LoadData", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Collects the outcome of each request; once two or more are gathered and one failed, the
        /// main and backup hosts change places.
        /// </summary>
        public static void DoMainTest(bool state)
        {
            lock (TestLogs)
            {
                TestLogs.Add(state);
                if (TestLogs.Count > 1)
                {
                    if (TestLogs.Contains(false) && !string.IsNullOrEmpty(lastNetWork))
                    {
                        string current = NetWork;
                        NetWork = lastNetWork;
                        lastNetWork = current;
                    }
                    TestLogs.Clear();
                }
            }
        }
    }
}
