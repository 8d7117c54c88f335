/*
 * Loads Alipay settings from system options into static fields and builds a dictionary of per-key
 * tokens that GetAlipayToken resolves. The static constructor seeds the fields from
 * RainbowSysVariable.Alipay, creates the dictionary, then calls LoadData, which can also be called
 * later to reload. LoadData reads the options, clears the dictionary and refills it. When aptype
 * is "1" it fills it from the MWApTokens table; otherwise it adds one default-branch entry taken
 * from aptoken. Load failures are logged and reported through msg and a false return instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business;
using System.Data;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    public partial class Config
    {
        public static string _Charset;
        public static string _Sign_type;
        public static string _AppId;
        public static string _Version;
        public static string _ServerUrl;
        public static bool _UserMainBranch;
        static string _Token;
        public static bool isMiniMch { get; set; }
        public static bool NoUploadItem { get; set; }
        public static decimal hb_fq_three_ratio;
        public static decimal hb_fq_six_ratio;
        public static decimal hb_fq_twelve_ratio;
        public static string _AlipayType;
        static Config()
        {
            _Charset = RainbowSysVariable.Alipay.APCharset;
            _Sign_type = RainbowSysVariable.Alipay.APSignType;
            _AppId = "";
            _Version = RainbowSysVariable.Alipay.APMethodVersion;
            _ServerUrl = RainbowSysVariable.Alipay.APIGatewayUrl;
            _Token = "";
            _AlipayType = "";
            // Must exist before LoadData runs, because LoadData clears it before filling it.
            AlipayTokens = new Dictionary<string, AlipayTokenInfo>();
            string msg = "";
            // The message is discarded here, so a failed first load only shows up in the error log
            // and in whatever state LoadData reached.
            LoadData(ref msg);
        }


        /// <summary>
        /// Looks up the branch key and falls back to the DefaultBranch entry when the branch is
        /// absent. It throws when the dictionary is empty, when neither key exists, or when the
        /// resolved token is empty. In the single-token mode only DefaultBranch is stored, so every
        /// branch gets that same entry.
        /// </summary>
        public static AlipayTokenInfo GetAlipayToken(string branch)
        {
            AlipayTokenInfo ti;

            try
            {
                if (AlipayTokens == null || AlipayTokens.Count == 0)
                {
                    throw new Exception("门店" + branch + "支付宝账号出错无使用权限");
                }
                if (AlipayTokens.ContainsKey(branch) == false)
                {
                    if (AlipayTokens.ContainsKey(RainbowSysVariable.DefaultBranch) == false)
                    {
                        throw new Exception("门店" + branch + "支付宝账号出错,总店" + RainbowSysVariable.DefaultBranch + "没有支付宝账号权限");
                    }
                    else
                    {
                        ti = AlipayTokens[RainbowSysVariable.DefaultBranch];
                    }
                }
                else
                {
                    ti = AlipayTokens[branch];
                }

                if (string.IsNullOrEmpty(ti.Token))
                {
                    throw new Exception("没有配置支付宝授权TOKEN");
                }


                return ti;

            }
            catch (Exception eo)
            {
                throw eo;
            }
        }
        public static Dictionary<string, AlipayTokenInfo> AlipayTokens;

        public static bool LoadData(ref string msg)
        {
            
            try
            {

                _Version = RainbowSysVariable.Alipay.APMethodVersion;

                _AppId = GlobalHelper._Global.GetSysOptionValue("apappid", "").ToLower();
                NoUploadItem = GlobalHelper._Global.GetSysOptionValue("apnouploaditem", "0").ToLower() == "1";
                GlobalHelper._Global.GetSysOptionValue("apgatewayurl", "").ToLower();
                _Sign_type = GlobalHelper._Global.GetSysOptionValue("apsigntype", "").ToUpper();
                _Charset = GlobalHelper._Global.GetSysOptionValue("apcharset", "UTF-8").ToLower();
                _Token = GlobalHelper._Global.GetSysOptionValue("aptoken", "");
                _AlipayType = GlobalHelper._Global.GetSysOptionValue("aptype", "");
                // Any value other than "0" (case-insensitive), including an empty string, sets the
                // flag; apsubmch on the next line works the same way.
                int f2 = GlobalHelper._Global.GetSysOptionValue("apusmainbranch", "0").ToLower() == "0" ? 0 : 1;
                int subflag = GlobalHelper._Global.GetSysOptionValue("apsubmch", "0").ToLower() == "0" ? 0 : 1;
                isMiniMch = subflag == 1;
                _UserMainBranch = f2 == 1;
                _AppId = RainbowSysVariable.Alipay.APAPPID;
                // Unset ratios default to 4. A non-numeric value throws and is caught below before
                // the dictionary is cleared, so the previous tokens stay in place.
                hb_fq_three_ratio = decimal.Parse(GlobalHelper._Global.GetSysOptionValue("ap_hb_fq_ratio_three", "4"));
                hb_fq_six_ratio = decimal.Parse(GlobalHelper._Global.GetSysOptionValue("ap_hb_fq_ratio_six", "4"));
                hb_fq_twelve_ratio = decimal.Parse(GlobalHelper._Global.GetSysOptionValue("ap_hb_fq_ratio_twelve", "4"));

                AlipayTokens.Clear();
                if (_AlipayType == "1")
                {
                    string s = "";
                    ProductType pt = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                  
                    // Product type 21 selects rows with the first intype value, and any other
                    // product type selects the second. Both queries also accept the intype value
                    // they share and require enabled=0 and a non-empty out_app_id.
                    if ((ProductType)21 == pt)
                    {
                        s = "SELECT out_app_id,branch,pid,token FROM dbo.MWApTokens WHERE enabled=0 AND out_app_id<>'' AND intype IN('暗码','所有类型')";
                    }
                    else
                    {
                        s = "SELECT out_app_id,branch,pid,token FROM dbo.MWApTokens WHERE enabled=0 AND out_app_id<>'' AND intype IN('条码','所有类型')";

                    }
                    DataTableCollection ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(s, null).Tables;
                    foreach (DataRow dr in ds[0].Rows)
                    {
                        string[] ss = new string[] { dr["pid"].ToString().Trim(), dr["token"].ToString().Trim() };
                        // Keys are out_app_id trimmed with hyphens removed, so "ab-cd" is stored
                        // as "abcd" and callers of GetAlipayToken must pass that form. Two rows
                        // that reduce to the same key make Add throw, which ends the load with a
                        // partly filled dictionary.
                        AlipayTokens.Add(dr["out_app_id"].ToString().Trim().Replace("-", ""), new AlipayTokenInfo()
                        {
                            PID = ss.Length > 0 ? ss[0] :"", Token=ss.Length > 1 ? ss[1] :""
                        });
                    }
                }
                else
                {
                    // Without a token the dictionary stays empty, and GetAlipayToken then throws
                    // for every branch.
                    if (string.IsNullOrEmpty(_Token) == false)
                    {
                        AlipayTokens.Add(RainbowSysVariable.DefaultBranch, new AlipayTokenInfo() { PID = "", Token = _Token });
                    }
                }
                return true;
            }
            catch (Exception eo)
            {
                // The log helper's return value becomes the caller's message.
                msg =Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Alipay Load Data:", "" + eo.ToString());
                return false;
            }
        }
    }
}
