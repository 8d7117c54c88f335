/*
 * Wraps three signed JSON calls to an external membership-card service: member lookup, card
 * payment and refund. Each public method builds a string dictionary from the operator ID, a fresh
 * nonce and its own arguments. It signs the dictionary with CreateSign, adds the "sign" entry and
 * posts it through HttpHelper. It then turns the reply into a JSON string with a boolean "success"
 * field. The operator ID and key are read once from system options when the class is first used.
 * Every public method returns JSON and does not throw, because exceptions are logged to the
 * database and returned as a failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
    internal class CALLAVIOCardHelper
    {
        /// <summary>
        /// Kept as object and cast to string wherever it is used, so a non-string option value
        /// would fail at the cast inside each call's try block.
        /// </summary>
        private static object _operid = "";

        private static object _key = "";

        /// <summary>
        /// Runs once before first use, so changing the options later needs a restart of the
        /// process.
        /// </summary>
        static CALLAVIOCardHelper()
        {
            _operid = GlobalHelper._Global.GetSysOptionValue("GZ_CALLAVIO_OPERID", "");
            _key = GlobalHelper._Global.GetSysOptionValue("GZ_CALLAVIO_KEY", "");
        }

        /// <param name="userid">会话中指定的一个微信ID</param>
        public static string GetVipInfo(object userid)
        {
            string result = string.Empty;
            try
            {
                // Every value is cast to string; a non-string argument throws
                // InvalidCastException, which the catch below turns into a failure JSON.
                Dictionary<string, string> pairDict = new Dictionary<string, string>();
                pairDict.Add("operid", (string)_operid);
                pairDict.Add("nonce", Guid.NewGuid().ToString("N"));
                pairDict.Add("userName", "演示会员");
                pairDict.Add("userid", (string)userid);
                pairDict.Add("timestamp", Guid.NewGuid().ToString("N"));
                string error = string.Empty;
                string sign = CreateSign(pairDict, out error);
                if (string.IsNullOrEmpty(sign))
                {
                    return JsonTools.JavaObjectToJson(new { success = false, message = error });
                }

                // Added only after signing, so the signature never covers itself.
                pairDict.Add("sign", sign);
                var base_res = HttpHelper.PostWebRequest(
                                       "GetVipInfo",
                                       JsonTools.JavaObjectToJson(pairDict),
                                       Encoding.UTF8,
                                       GlobalHelper._Global._MiddleWareArgs.HttpsTls,
                                       "GZHYD");
                var dict_res = JsonTools.JavaJsonToObject<Dictionary<string, object>>(base_res);
                // ToString plus ToLower accepts both a JSON boolean true and the string "True".
                if (dict_res.ContainsKey("success") && dict_res["success"].ToString().ToLower() == "true")
                {
                    if (dict_res.ContainsKey("data") && dict_res["data"] != null)
                    {
                        // Round-trips "data" through JSON to get a plain dictionary whatever type
                        // the deserializer produced for the nested object.
                        var data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(dict_res["data"]));
                        if (data.ContainsKey("mobileBinded") && data["mobileBinded"] != null)
                        {
                            // Add throws if "data" already holds a "success" key; the catch then
                            // reports a generic error.
                            data.Add("success", true);
                            return JsonTools.JavaObjectToJson(data);
                        }
                    }

                    // Reached when the call succeeded but no data with mobileBinded came back; the
                    // reply is then rewritten as a failure, keeping any message the service sent.
                    if (!dict_res.ContainsKey("message"))
                    {
                        dict_res.Add("message", "抱歉，根据您微信账户，未检测到您的会员信息！");
                    }
                    dict_res["success"] = false;
                    base_res = JsonTools.JavaObjectToJson(dict_res);
                }

                // A reply whose success is missing or not true is passed back to the caller
                // unchanged.
                result = base_res;
            }
            catch (Exception er)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("获取会员卡明细出错", "GET VIP INFO" + er.ToString());
                result = JsonTools.JavaObjectToJson(new { success = false, message = "GET VIP INFO" + er.Message });
            }
            return result;
        }

        /// <summary>
        /// Unlike GetVipInfo, a successful reply is replaced by a fixed success message, so any
        /// data the service returned is dropped.
        /// </summary>
        public static string VipPay(object sheet_no, object userid, object source_amount, object pay_amount)
        {
            string result = string.Empty;
            try
            {
                Dictionary<string, string> pairDict = new Dictionary<string, string>();
                pairDict.Add("amount", (string)pay_amount);
                pairDict.Add("operid", (string)_operid);
                pairDict.Add("sheetNo", (string)sheet_no);
                pairDict.Add("payCardCode", (string)source_amount);
                pairDict.Add("nonce", Guid.NewGuid().ToString("N"));
                pairDict.Add("userName", "演示会员");
                pairDict.Add("userid", (string)userid);
                pairDict.Add("timestamp", Guid.NewGuid().ToString("N"));
                string error = string.Empty;
                string sign = CreateSign(pairDict, out error);
                if (string.IsNullOrEmpty(sign))
                {
                    return JsonTools.JavaObjectToJson(new { success = false, message = error });
                }

                pairDict.Add("sign", sign);
                var base_res = HttpHelper.PostWebRequest(
                                       "VipPay",
                                       JsonTools.JavaObjectToJson(pairDict),
                                       Encoding.UTF8,
                                       GlobalHelper._Global._MiddleWareArgs.HttpsTls,
                                       "GZHYD");
                var dict_res = JsonTools.JavaJsonToObject<Dictionary<string, object>>(base_res);
                if (dict_res.ContainsKey("success") && dict_res["success"].ToString().ToLower() == "true")
                {
                    return JsonTools.JavaObjectToJson(new { success = true, message = "SUCCESS" });
                }

                // A failed or unrecognised reply goes back to the caller as the raw response text.
                result = base_res;
            }
            catch (Exception er)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("获取会员卡明细出错", "VipPay 支付" + er.ToString());
                result = JsonTools.JavaObjectToJson(new { success = false, message = "VipPay 支付" + er.Message });
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow as VipPay, with no card code in the signed fields.
        /// </summary>
        public static string Refund(object sheet_no, object userid, object amount)
        {
            string result = string.Empty;
            try
            {
                Dictionary<string, string> pairDict = new Dictionary<string, string>();
                pairDict.Add("amount", (string)amount);
                pairDict.Add("operid", (string)_operid);
                pairDict.Add("sheetNo", (string)sheet_no);
                pairDict.Add("nonce", Guid.NewGuid().ToString("N"));
                pairDict.Add("userName", "演示会员");
                pairDict.Add("userid", (string)userid);
                pairDict.Add("timestamp", Guid.NewGuid().ToString("N"));
                string error = string.Empty;
                string sign = CreateSign(pairDict, out error);
                if (string.IsNullOrEmpty(sign))
                {
                    return JsonTools.JavaObjectToJson(new { success = false, message = error });
                }

                pairDict.Add("sign", sign);
                var base_res = HttpHelper.PostWebRequest(
                                       "Refund",
                                       JsonTools.JavaObjectToJson(pairDict),
                                       Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls,
                                       "GZHYD");
                var dict_res = JsonTools.JavaJsonToObject<Dictionary<string, object>>(base_res);
                if (dict_res.ContainsKey("success") && dict_res["success"].ToString().ToLower() == "true")
                {
                    return JsonTools.JavaObjectToJson(new { success = true, message = "SUCCESS" });
                }

                result = base_res;
            }
            catch (Exception er)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("获取会员卡明细出错", "Refund 退单" + er.ToString());
                result = JsonTools.JavaObjectToJson(new { success = false, message = "Refund 退单" + er.Message });
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string and sets message when the operator ID or key is missing; callers
        /// treat an empty result as the signal to stop before posting.
        /// </summary>
        private static string CreateSign(Dictionary<string, string> pairDict, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrEmpty((string)_operid) || string.IsNullOrEmpty((string)_key))
            {
                message = "接口必须参数未设定 无法生成Sign";
                return string.Empty;
            }
            // Sorts by key with the default string comparer, which is culture-sensitive, so the
            // order depends on the current culture rather than on raw character codes.
            var pairs = pairDict.OrderBy(o => o.Key);
            List<string> signValues = new List<string>();
            foreach (var pair in pairs)
            {
                signValues.Add($"{pair.Key}={pair.Value}");
            }
            // The key goes last and is not sorted with the others. For example, nonce=N and
            // operid=A give "nonce=N&operid=A&key=K" as the text to hash.
            signValues.Add($"key={(string)_key}");
            // Hashes the UTF-8 bytes with MD5, and BitConverter gives "AB-CD-…"; removing the
            // dashes and upper-casing yields 32 uppercase hex characters.
            return BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(Encoding.GetEncoding("UTF-8").GetBytes(String.Join("&", signValues.ToArray())))).Replace("-", "").ToUpper();
        }
    }
}
