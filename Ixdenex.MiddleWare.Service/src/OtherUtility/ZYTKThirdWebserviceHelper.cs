/*
 * Wraps a third-party wallet web service behind static methods that each return a JSON string
 * shaped as IsSuccess, Msg and Error. All state is static and shared by every caller in the
 * process: the service client, the sign-in results and the cached service URL. SignIn must succeed
 * before GetAccInfo, PaymentA or AntiPaymentA will call the service, because each of them first
 * checks SignInDate. Every service call goes through Getpayitfcurl, which re-reads the URL from
 * system options at most every five minutes and points the shared client at it. On a non-success
 * return code, the service's own GetErrTxt supplies the error text, and exceptions are logged and
 * returned as failed JSON rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Net;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class ZYTKThirdWebserviceHelper
    {
        /// <summary>
        /// Shared client used by every method; it starts with the process's default credentials and
        /// no URL, and SignIn replaces it with a fresh instance.
        /// </summary>
        static ThirdWebservice ThirdWebS = new ThirdWebservice() { Credentials = System.Net.CredentialCache.DefaultCredentials };
        /// <summary>
        /// Filled through out parameters by the service's SignIn; SignIn returns these values from
        /// memory for the rest of the day once sign-in has succeeded.
        /// </summary>
        static int nStaNum = 0;
        static int nThirdType = 0;
        static int nSecret1 = 0;
        static string sSecret2;
        /// <summary>
        /// Set only on a successful sign-in; while it still holds MinValue, the other service
        /// methods refuse to run.
        /// </summary>
        static DateTime SignInDate = DateTime.MinValue;
        /// <summary>
        /// Cached URL read from the "payitf_server" system option, refreshed together with
        /// LastGetUrltime.
        /// </summary>
        static string pay_itfc_url = "";
        static DateTime LastGetUrltime = DateTime.MinValue;

        //取得第三方URL
        private static string Getpayitfcurl()
        {
            // Refreshes when the cache is empty or more than five minutes old; for example, a URL
            // read at 10:00 is reused until 10:05, and the first call after that reads it again.
            if (string.IsNullOrEmpty(pay_itfc_url) || DateTime.Now > LastGetUrltime.AddMinutes(5))
            {
                GlobalHelper._Global.GetSysOptionValuesByKeys(new string[] { "payitf_server" }).TryGetValue("payitf_server", out pay_itfc_url);
                Logger.WriteTOBPLog("ZYTKThirdWebservice", "ThirdWebS.Url", string.Format("{0}", pay_itfc_url));
                LastGetUrltime = DateTime.Now;
                // Keeps the shared client's Url in step with the option, so a changed option takes
                // effect at the next refresh.
                if (Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.ThirdWebS.Url != pay_itfc_url)
                {
                    Ixdenex.MiddleWare.Service.OtherUtility.ZYTKThirdWebserviceHelper.ThirdWebS.Url = pay_itfc_url;
                }
            }
            // Callers ignore this return value and test the field pay_itfc_url directly for empty.
            return pay_itfc_url;
        }

        //与第三方系统服务器签到
        public static string SignIn()
        {
            string sMsg = null, sJson = null, sErrTxt = "";
            try
            {
                // Compares calendar days only, so a sign-in at 23:50 is reused until midnight and
                // the first call after 00:00 signs in again.
                if (ZYTKThirdWebserviceHelper.SignInDate.Date == DateTime.Now.Date)
                {
                    sJson = JsonTools.JavaObjectToJson(new
                    {
                        IsSuccess = true,
                        Msg = new { StaNum = nStaNum, ThirdType = nThirdType, Secret1 = nSecret1, Secret2 = sSecret2 },
                        Error = sErrTxt
                    });
                    return sJson;
                }
                // Called here so the option lookup, logging and timestamp update happen even
                // though a new client is built below.
                Getpayitfcurl();
                if (string.IsNullOrEmpty(pay_itfc_url))
                {
                    sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = "未取得第三方接口地址." });
                    return sJson;
                }
                Logger.WriteTOBPLog("ZYTKThirdWebservice", "SignIn", string.Format("pay_itfc_url:{0}", pay_itfc_url));
                // A new client replaces the shared one, which drops any security header from an
                // earlier sign-in until this call succeeds.
                ThirdWebservice thirdWebS = new ThirdWebservice();
                thirdWebS.Url = pay_itfc_url;
                thirdWebS.Credentials = System.Net.CredentialCache.DefaultCredentials;
                ZYTKThirdWebserviceHelper.ThirdWebS = thirdWebS;
                // The out parameters write straight into the static fields, so they hold the
                // latest reply even when the return code is a failure.
                string ret = ZYTKThirdWebserviceHelper.ThirdWebS.SignIn(out nStaNum, out nThirdType, out nSecret1, out sSecret2);
                if (PubConstant.RETURN_SUCCESSED == ret)
                {
                    // The header object is assigned first and filled in afterwards; because it is
                    // the same object, the client sees the filled values, and later calls through
                    // the shared client go out with it.
                    SecurityHeader security = new SecurityHeader();
                    ZYTKThirdWebserviceHelper.ThirdWebS.SecurityHeaderValue = security;
                    security.ThirdType = nThirdType;
                    security.Secret1 = nSecret1;
                    security.Secret2 = sSecret2;
                    // Recording the date only on success means a failed sign-in is retried on the
                    // next call instead of being cached for the day.
                    ZYTKThirdWebserviceHelper.SignInDate = DateTime.Now;
                    Logger.WriteTOBPLog("ZYTKThirdWebservice", "SignIn", "返回StaNum:" + nStaNum);
                }
                else
                {
                    ZYTKThirdWebserviceHelper.ThirdWebS.GetErrTxt(ret, out sErrTxt);
                }

                Logger.WriteTOBPLog("ZYTKThirdWebservice", "SignIn", string.Format("{0}|{1}|{2}", ret, sErrTxt ?? "",
                    JsonTools.JavaObjectToJson(new { StaNum = nStaNum, ThirdType = nThirdType })));
                // IsSuccess reflects the return code, and Msg is included even on failure so
                // callers can see what the service sent back.
                sJson = JsonTools.JavaObjectToJson(new
                {
                    IsSuccess = PubConstant.RETURN_SUCCESSED == ret,
                    Msg = new { StaNum = nStaNum, ThirdType = nThirdType, Secret1 = nSecret1, Secret2 = sSecret2 },
                    Error = sErrTxt ?? ""
                });
            }
            catch (Exception ex)
            {
                sMsg = string.Format("与第三方系统服务器签到发生失败，原因：{0},{1}", sErrTxt ?? "", ex.ToString());
                WriteErrorLog("SignIn", sMsg);
                sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = sMsg });
            }
            return sJson;
        }

        /// <summary>
        /// 根据电子钱包账户获取电子钱包账户相关信息(真实姓名、余额 、帐户状态 、可消费状态 )
        /// </summary>
        /// <param name="sIDNo">电子钱包号</param>
        /// <param name="sIDType">电子钱包账户类型</param>
        /// <param name="sEWalletNum">电子钱包序列号</param>
        /// <returns></returns>
        public static string GetAccInfo(string sIDNo, string sIDType,string sEWalletNum)
        {
            string sErrTxt = "";
            int nIDType = 0;
            int nEWalletNum = 0;
            string sMsg = "";
            int nMoney = 0;
            Dictionary<string, object> accInfo;
            Dictionary<string, object> returnRst;
            string sJson = null;
            List<Dictionary<string, object>> reslist;
            try
            {
                // This is true only while no sign-in has succeeded since the process started; a
                // sign-in from an earlier day still passes this check.
                if (ZYTKThirdWebserviceHelper.SignInDate.Date == DateTime.MinValue)
                {
                    sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = string.Format("与第三方系统服务器未签到.") });
                    return sJson;
                }
                // Both numeric inputs are validated before any network call, and each failure
                // names the rejected value in its error.
                if (!int.TryParse(sIDType, out nIDType))
                {
                    sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = string.Format("电子钱包账户类型无效:{0}", sIDType) });
                    return sJson;
                }
                if (!int.TryParse(sEWalletNum, out nEWalletNum))
                {
                    sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = string.Format("电子钱包序列号无效:{0}", sEWalletNum) });
                    return sJson;
                }
                Getpayitfcurl();
                if (string.IsNullOrEmpty(pay_itfc_url))
                {
                    sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = "未取得第三方接口地址." });
                    return sJson;
                }
                //查账户基本信息，会根据其返回值给予对应的解释
                string ret = ZYTKThirdWebserviceHelper.ThirdWebS.GetAccInfo(sIDNo, nIDType, out sMsg);

                // The error text is looked up before logging so the log line carries both the code
                // and its explanation.
                if (PubConstant.RETURN_SUCCESSED != ret)
                {
                    ZYTKThirdWebserviceHelper.ThirdWebS.GetErrTxt(ret, out sErrTxt);
                }
                Logger.WriteTOBPLog("ZYTKThirdWebservice", "GetAccInfo", string.Format("{0}|{1}|{2}|{3}|{4}|{5}", pay_itfc_url, sIDNo, nIDType, ret, sErrTxt ?? "", sMsg ?? ""));

                if (PubConstant.RETURN_SUCCESSED == ret)
                {
                    // On success sMsg is expected to be a JSON object; on failure an empty
                    // dictionary is used so the code below has something to read.
                    accInfo = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<string, object>>(sMsg);
                }
                else
                {
                    accInfo = new Dictionary<string, object>();
                }
                returnRst = new Dictionary<string, object>();

                // Looking up a missing "list" key throws, and the catch block turns that into a
                // failed result.
                if (PubConstant.RETURN_SUCCESSED == ret && accInfo["list"] != null)
                {
                    // The list value is serialised and parsed again to turn whatever the JSON
                    // parser produced into a list of dictionaries.
                    reslist = Ixdenex.Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(JsonTools.JavaObjectToJson(accInfo["list"]));
                    if (reslist.Count > 0)
                    {
                        // Only the first account record is returned; additional records are
                        // discarded.
                        returnRst = reslist[0];

                        bool bStatus = false;
                        nMoney = 0;
                        //查账户状态及可消费状态
                        ZYTKThirdWebserviceHelper.ThirdWebS.GetAccStatus(sIDNo, nIDType, out bStatus);
                        //查余额
                        ZYTKThirdWebserviceHelper.ThirdWebS.GetAccDBMoney(sIDNo, nIDType, nEWalletNum, out nMoney);
                        // Dictionary.Add throws if the record already has an is_use or
                        // stand_balance key, which ends in the catch block with IsSuccess false.
                        returnRst.Add("is_use", bStatus);
                        returnRst.Add("stand_balance", nMoney);
                    }
                }

                // Any service error mentioning that the account does not exist is replaced with
                // one fixed not-found message.
                if (sErrTxt != null && sErrTxt.Contains("不存在"))
                {
                    sErrTxt = "电子钱包账户不存在.";
                }

                // When the call succeeds but the list is null or empty, IsSuccess is true and Msg
                // is an empty object.
                sJson = JsonTools.JavaObjectToJson(new 
                { 
                    IsSuccess = PubConstant.RETURN_SUCCESSED == ret, 
                    Msg = returnRst, 
                    Error = sErrTxt ?? ""
                });
            }
            catch (Exception ex)
            {
                string sFormatMsg = string.Format("查账户出现异常，请检查参数({0}|{1}|{2}|{3})格式！原因：{4}|{5}", 
                    pay_itfc_url, sIDNo, nIDType, sEWalletNum, sErrTxt ?? "", ex.ToString());
                WriteErrorLog("GetAccInfo", sFormatMsg);
                sJson = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = sFormatMsg });
            }

            return sJson;
        }

        //钱包消费
        public static string PaymentA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime)
        {
            string sErrTxt = "";
            uint uBalance = 0;
            string sMsg = null, sRetTxt = null;
            // Same sign-in guard as GetAccInfo; it runs before the try block, so it cannot throw
            // into the error handler.
            if (ZYTKThirdWebserviceHelper.SignInDate.Date == DateTime.MinValue)
            {
                return JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = string.Format("与第三方系统服务器未签到.") });
            }
            // Snapshot of every argument, built once and written into both the normal log line and
            // the exception message.
            sMsg = JsonTools.JavaObjectToJson(new
            {
                sIDNo = sIDNo,
                nIDType = nIDType,
                nStaNum = nStaNum,
                nOptNum = nOptNum,
                nDealerNum = nDealerNum,
                nEWalletNum = nEWalletNum,
                nMonDeal = nMonDeal,
                sDealTime = sDealTime,
            });
            try
            {
                Getpayitfcurl();
                if (string.IsNullOrEmpty(pay_itfc_url))
                {
                    sRetTxt = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = "未取得第三方接口地址." });
                    return sRetTxt;
                }
                // The nStaNum passed here is the method's parameter, which hides the static field
                // filled by SignIn.
                string ret = ZYTKThirdWebserviceHelper.ThirdWebS.PaymentA(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, out uBalance);
                if (PubConstant.RETURN_SUCCESSED != ret)
                {
                    ZYTKThirdWebserviceHelper.ThirdWebS.GetErrTxt(ret, out sErrTxt);
                }
                Logger.WriteTOBPLog("ZYTKThirdWebservice", "PaymentA", string.Format("{0}|{1}|{2}|{3}|{4}", pay_itfc_url, sMsg, ret, sErrTxt ?? "", uBalance));
                // Msg carries only the balance reported by the service, and on failure it keeps
                // whatever value the service wrote to uBalance.
                sRetTxt = JsonTools.JavaObjectToJson(new { IsSuccess = PubConstant.RETURN_SUCCESSED == ret, Msg = new { uBalance }, Error = sErrTxt ?? "" });
            }
            catch (Exception ex)
            {
                string sFormatMsg = string.Format("调用钱包消费服务失败({0}|{1}|{2})！原因：{3}",
                    pay_itfc_url, sMsg, sErrTxt ?? "", ex.ToString());
                WriteErrorLog("PaymentA", sFormatMsg);
                sRetTxt = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = sFormatMsg });
            }
            return sRetTxt;
        }

        /// <summary>
        /// 钱包退款功能(要求电子钱包账户必须存在且为启用状态)
        /// </summary>
        /// <param name="sIDNo"></param>
        /// <param name="nIDType"></param>
        /// <param name="nStaNum"></param>
        /// <param name="nOptNum"></param>
        /// <param name="nDealerNum"></param>
        /// <param name="nEWalletNum"></param>
        /// <param name="nMonDeal"></param>
        /// <param name="sDealTime"></param>
        /// <returns></returns>
        public static string AntiPaymentA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime)
        {
            string sErrTxt = "";
            uint uBalance = 0;
            // Follows the same sequence as PaymentA (sign-in guard, argument snapshot, URL check,
            // call, error text, log, JSON), differing only in the service method and the log and
            // error labels.
            string sMsg=null,sRetTxt = null;
            if (ZYTKThirdWebserviceHelper.SignInDate.Date == DateTime.MinValue)
            {
                return JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = string.Format("与第三方系统服务器未签到.") });
            }
            sMsg = JsonTools.JavaObjectToJson(new
            {
                sIDNo = sIDNo,
                nIDType = nIDType,
                nStaNum = nStaNum,
                nOptNum = nOptNum,
                nDealerNum = nDealerNum,
                nEWalletNum = nEWalletNum,
                nMonDeal = nMonDeal,
                sDealTime = sDealTime,
            });
            try
            {
                Getpayitfcurl();
                if (string.IsNullOrEmpty(pay_itfc_url))
                {
                    sRetTxt = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = "未取得第三方接口地址." });
                    return sRetTxt;
                }
                // As in PaymentA, nStaNum is the caller's argument rather than the value stored by
                // SignIn.
                string ret = ZYTKThirdWebserviceHelper.ThirdWebS.AntiPaymentA(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, out uBalance);
                if (PubConstant.RETURN_SUCCESSED != ret)
                {
                    ZYTKThirdWebserviceHelper.ThirdWebS.GetErrTxt(ret, out sErrTxt);
                }
                Logger.WriteTOBPLog("ZYTKThirdWebservice", "AntiPaymentA", string.Format("{0}|{1}|{2}|{3}|{4}", pay_itfc_url, sMsg, ret, sErrTxt ?? "", uBalance));
                sRetTxt = JsonTools.JavaObjectToJson(new { IsSuccess = PubConstant.RETURN_SUCCESSED == ret, Msg = new { uBalance }, Error = sErrTxt ?? "" });
            }
            catch (Exception ex)
            {
                string sFormatMsg = string.Format("调用钱包退款服务失败({0}|{1}|{2})！原因：{3}",
                    pay_itfc_url, sMsg, sErrTxt ?? "", ex.ToString());
                WriteErrorLog("AntiPaymentA", sFormatMsg);
                sRetTxt = JsonTools.JavaObjectToJson(new { IsSuccess = false, Error = sFormatMsg });
            }
            return sRetTxt;
        }

        /// <summary>
        /// string 转 int ，参数为空时返回 0 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int ToInt(string str)
        {
            // Returns 0 for null, empty, non-numeric or out-of-range input; for example
            // "3000000000" exceeds int.MaxValue, so TryParse fails and yields 0.
            int i = 0;
            if (string.IsNullOrEmpty(str))
                i = 0;
            int.TryParse(str, out i);
            return i;
        }

        /// <summary>
        /// Both arguments are cast to string, so this only works with string values, which is what
        /// every caller passes.
        /// </summary>
        private static void WriteErrorLog(object title, object ex)
        {
            Logger.WriteTOBPLog("ZYTKThirdWebservice", (string)title, (string)ex);
        }
    }
}
