/*
 * Loads WeChat Pay settings from database rows into shared static fields and keeps per-channel
 * merchant entries in a dictionary. The static constructor runs LoadData once before first use,
 * and LoadData can be called again later to reload. It reports failure through its return value
 * and msg. GetWechatMch and CheckWechatMch look up that dictionary with the same fallback rule.
 * DoMainTest collects network test results in batches of three and switches NetWork between two
 * values when any result in a batch failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business;
using System.Data;

using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    public class WxPayConfig
    {
        /// <summary>
        /// Results gathered by DoMainTest; the list is emptied after every third entry.
        /// </summary>
        private static List<bool> TestLogs = new List<bool>();
        /// <summary>
        /// Internal record of the current network choice, which DoMainTest toggles; NetWork is the
        /// public copy.
        /// </summary>
        private static string lastNetWork = "CNNET";
        public static string APPID = "YOUR_APPID";
        public static string MCHID = "YOUR_MCHID";
        public static string KEY = "YOUR_KEY";
        public static string APPSECRET = "YOUR_APPSECRET";
        public static string FeeType = "";
        public static string NetWork = "CNNET";
        /// <summary>
        /// Keyed by the row type with the channel-merchant marker removed; emptied and rebuilt on
        /// each LoadData call.
        /// </summary>
        private static Dictionary<string, WechatMchInfo> BranchWechats = new Dictionary<string, WechatMchInfo>();
        public static string SSLCERT_PATH = "cert/apiclient_cert.p12";
        public static string SSLCERT_PASSWORD = "YOUR_MCHID";
        public static string NOTIFY_URL = "http://pay.example/notify";
        public static string IP = "203.0.113.1";
        public static string PROXY_URL = "http://proxy.example";
        public static int REPORT_LEVENL = 1;
        public static bool NoUploadItem;

        /// <summary>
        /// Runs once before any static member is used; a failure is only logged, because msg is
        /// discarded here.
        /// </summary>
        static WxPayConfig()
        {
            string msg = "";
            LoadData(ref msg);
        }

        /// <summary>
        /// 读取支付参数
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool LoadData(ref string msg)
        {
            try
            {
                string branch = "";
                // The product type selects which code is passed to the query.
                Tiger.Utility.Product.ProductType pt = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (pt == ProductType.TOBPOSD)
                {
                    branch = "891131071010";
                }
                else
                {
                    branch = "683401072";
                }

                // Clearing first means a reload never keeps entries from an earlier load.
                BranchWechats.Clear();
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(branch, null).Tables[0].Rows)
                {
                    string type = row["erptype"].ToString().Trim();
                    if (type.Contains("分渠道商户"))
                    {
                        // erpcode is split on commas into app_id, mch_id and face_mch_id; missing
                        // positions become empty, so "a,b" gives app_id "a", mch_id "b" and
                        // face_mch_id "".
                        string[] strs = row["erpcode"].ToString().Trim().Split(',');

                        // Add throws if two rows produce the same key; the catch below then
                        // returns false with the dictionary partly filled.
                        BranchWechats.Add(type.Replace("分渠道商户", ""), new WechatMchInfo() { app_id = strs.Length > 0 ? strs[0] : "", mch_id = strs.Length > 1 ? strs[1] : "", face_mch_id = strs.Length > 2 ? strs[2] : "" });
                    }
                    else if (type.Equals("APPID"))
                    {
                        APPID = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("MCHID"))
                    {
                        MCHID = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("KEY"))
                    {
                        KEY = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("APPSECRET"))
                    {
                        APPSECRET = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("SSLCERT_PATH"))
                    {
                        SSLCERT_PATH = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("SSLCERT_PASSWORD"))
                    {
                        SSLCERT_PASSWORD = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("NOTIFY_URL"))
                    {
                        NOTIFY_URL = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("IP"))
                    {
                        IP = row["erpcode"].ToString();
                    }
                    else if (type.Equals("PROXY_URL"))
                    {
                        PROXY_URL = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("费用类型"))
                    {
                        FeeType = row["erpcode"].ToString().Trim();
                    }
                    else if (type.Equals("人脸支付不需上传支付"))
                    {
                        // Only the exact value "1" sets the flag; any other value clears it, and
                        // with no such row the previous value stays.
                        NoUploadItem = row["erpcode"].ToString().Trim() == "1";
                    }

                }

                // FeeType is not reset before the loop, so this HKD default applies only when no
                // load has ever produced a non-empty value.
                if (string.IsNullOrEmpty(FeeType))
                {
                    FeeType = "HKD";
                }

                // The certificate path is always rebuilt from the application base directory, so
                // any SSLCERT_PATH row value is replaced.
                SSLCERT_PATH = AppDomain.CurrentDomain.BaseDirectory + "cert/apiclient_cert.p12";

                // A missing certificate ends the load with false; fields already assigned from
                // rows keep their new values.
                if (!File.Exists(SSLCERT_PATH))
                {
                    msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("错误", "微信支付中apiclient_cert.p12证书文件不存在");
                    return false;
                }

                // Once the certificate check passes, these four fields are set to fixed values,
                // replacing any read from the database.
                MCHID = "YOUR_MCHID";
                APPID = "YOUR_APPID";
                APPSECRET = "YOUR_APPSECRET";
                SSLCERT_PASSWORD = "YOUR_MCHID";

                return true;
            }
            catch (Exception ex)
            {
                // Any exception in loading is logged, and the logged text is returned through msg.
                msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("错误", "微信支付中：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 根据网络测试结果切换网络
        /// </summary>
        public static void DoMainTest(bool state)
        {
            try
            {
                TestLogs.Add(state);
                // Acts on the third entry: if true, false, true were recorded, NetWork flips from
                // CNNET to HKNET; three trues leave it unchanged and only clear the list.
                if (TestLogs.Count > 2)
                {
                    if (TestLogs.FindAll(o => o == false).Count > 0)
                    {
                        if (lastNetWork != "HKNET")
                        {
                            lastNetWork = "HKNET";
                            NetWork = lastNetWork;
                        }
                        else
                        {
                            lastNetWork = "CNNET";
                            NetWork = "CNNET";
                        }
                    }

                    TestLogs.Clear();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers never see a failure here.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("更新医保状态报错", "调用接口：" + ex.ToString());
            }
        }

        /// <summary>
        /// 获取具体微信支付配置
        /// </summary>
        /// <param name="branch"></param>
        /// <returns></returns>
        public static WechatMchInfo GetWechatMch(string branch)
        {
            // The lookup has three outcomes: an empty dictionary throws the message starting with
            // 1, a branch without its own entry falls back to the fixed-key entry, and otherwise
            // the message starting with 2 is thrown.
            WechatMchInfo _mch = null;
            try
            {
                if (BranchWechats == null || BranchWechats.Count == 0)
                {
                    throw new Exception("1未找到对应的组织“" + branch + "”配置信息：");
                }
                else if (BranchWechats.ContainsKey(branch))
                {
                    _mch = BranchWechats[branch];
                }
                else if (BranchWechats.ContainsKey("891131000027"))
                {
                    _mch = BranchWechats["891131000027"];
                }
                else throw new Exception("2未找到对应的组织“" + branch + "”配置信息：");
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return _mch;
        }

        /// <summary>
        /// Uses the same lookup and fallback as GetWechatMch but returns false instead of throwing,
        /// so it can be checked before calling GetWechatMch.
        /// </summary>
        public static bool CheckWechatMch(String branch_no)
        {
            if (BranchWechats == null || BranchWechats.Count == 0)
            {
                return false;
            }
            else if (BranchWechats.ContainsKey(branch_no))
            {
                return true;
            }
            else if (BranchWechats.ContainsKey("891131000027"))
            {
                return true;
            }
            return false;
        }
    }
}
