/*
 * Calls a remote HTTP service to log a cashier in, look up a member, send and check verification
 * codes, check a dynamic key and submit a sale, and returns a W82RetMsg from each call. A static
 * constructor runs once and fills the shared LJService with a base address and endpoint paths read
 * from syspara rows whose code matches Link_URL_%. Every public method joins ManUrl with one of
 * those endpoints. Five of the methods send a query-style string as a form-encoded POST body
 * through PostWebRequest, while CheckID and CheckDKey put their parameters in the URL and use
 * PostHttp. Each reply has U+FEFF removed and is parsed as LJRetMessage, where code "0000" means
 * success; failures are logged to the database and reported through State and Msg.
 */
using System;
using LitJson;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Net;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Global;


namespace Ixdenex.MiddleWare.Service.SmsService
{
    /// <summary>
    /// All members that do work are static, so callers use the class without an instance, and all
    /// calls share one set of addresses.
    /// </summary>
    public class LJServiceHelper
    {
        /// <summary>
        /// Holds ManUrl plus one path per operation, filled only by GetLJServier. An endpoint whose
        /// syspara row was not read keeps the value LJService starts with.
        /// </summary>
        private static LJService _Service;

        /// <summary>
        /// Runs once per application domain, before the first use of any static member. Later
        /// changes to the syspara rows are not seen until the process starts again.
        /// </summary>
        static LJServiceHelper()
        {
            GetLJServier();
        }

        /// <summary>
        /// Does nothing, because no instance state exists.
        /// </summary>
        public LJServiceHelper()
        {

        }

        private static void GetLJServier()
        {
            try
            {
                _Service = new LJService();
                // Applying upper to both sides makes the match case-insensitive. The '_'
                // characters are LIKE wildcards, so rows outside the expected names can come back,
                // but the switch below ignores any code it does not list.
                var sql = "select code,propally from syspara where upper(code) like upper('Link_URL_%')";
                
                using (IDbConnection iDbConnection = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    // The reader runs on this connection, so it is opened before ExecuteReader and
                    // closed when the using block ends.
                    iDbConnection.Open();
                    using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(iDbConnection, sql))
                    {
                        while (dr.Read())
                        {

                            // Lower-casing lets the stored code use any case. If two rows map to
                            // the same case, the row read last sets the value.
                            switch (dr.GetString(0).ToLower())
                            {
                                case "link_url_man":
                                    _Service.ManUrl = dr.GetString(1);
                                    break;
                                case "link_url_cashierlogin":
                                    _Service.LoginUrl = dr.GetString(1);
                                    break;
                                case "link_url_userregister":
                                    _Service.RegisterUrl = dr.GetString(1);
                                    break;
                                case "link_url_getuserinfo":
                                    _Service.GetUserUrl = dr.GetString(1);
                                    break;
                                case "link_url_getcheckid":
                                    _Service.GetCheckIDUrl = dr.GetString(1);
                                    break;
                                case "link_url_checkid":
                                    _Service.CheckIDUrl = dr.GetString(1);
                                    break;
                                case "link_url_checkdkey":
                                    // This value is an endpoint path despite its name, and the
                                    // CheckDKey method appends it to ManUrl.
                                    _Service.CheckDKey = dr.GetString(1);
                                    break;
                                case "link_url_submitorder":
                                    _Service.SubmitOrderUrl = dr.GetString(1);
                                    break;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // The exception is logged and swallowed, so the static constructor never throws. A
                // throw there would make every later use of the class fail with a
                // type-initialization error. Addresses not yet loaded stay unset.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());
            }

        }

        ///<summary>
        ///收银员登录
        ///</summary>
        public static W82RetMsg CashierLogin(string casherNo, string cashierPWD, ref string token)
        {
            // A fresh result is returned on every path, and State is false unless the server
            // answers with code 0000.
            W82RetMsg result = new W82RetMsg();

            try
            {
                // The body starts with '?' and carries the cashier number as cmd. For example,
                // cashier 001 with password abc gives ?cmd=001&cashierPWD=abc.
                string res = "?cmd=" + casherNo + "&cashierPWD=" + cashierPWD;

                // PostWebRequest returns an empty string when it fails (after logging the error),
                // so that case and an empty reply both reach the else branch below.
                string postresult = PostWebRequest(LJServiceHelper._Service.ManUrl + _Service.LoginUrl, res, Encoding.UTF8);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        // Replace removes every U+FEFF in the text, not only a leading one, before
                        // the JSON is parsed.
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    // Only "0000" counts as success. Any other code passes the server's msg
                    // through with State false.
                    if (retMeseg.code == "0000")
                    {
                        // The token is written back through ref only on success, so on any failure
                        // the caller's variable keeps its old value.
                        token = retMeseg.data["token"].Trim();

                        result.Msg = retMeseg.msg;

                        result.State = true;
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;

                        result.State = false;
                    }
                }
                else
                {
                    result.Msg = "登录失败";

                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "登录失败！返回结果为空");

                    result.State = false;
                }

            }
            catch (Exception ex)
            {
                // Any exception while building the body, posting or parsing ends here. The caller
                // gets a fixed message and State false, and the full exception text goes to the
                // error log.
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }

        /// <summary>
        /// 用户退出
        /// </summary>
        public static W82RetMsg UserRegister(string token, string mobile)
        {
            // Posts the token as cmd with the mobile number to RegisterUrl. On success Msg carries
            // the trimmed backList value rather than the server's msg.
            W82RetMsg result = new W82RetMsg();

            try
            {
                string res = "?cmd=" + token + "&mobile=" + mobile;

                string postresult = PostWebRequest(_Service.ManUrl + LJServiceHelper._Service.RegisterUrl, res, Encoding.UTF8);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    if (retMeseg.code == "0000")
                    {
                        result.State = true;

                        // On success the caller receives the service's backList text rather than a
                        // status message.
                        result.Msg = retMeseg.data["backList"].Trim();
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;

                        result.State = false;
                    }
                }
                else
                {
                    result.Msg = "退出失败！";

                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "退出失败！返回结果为空");

                    result.State = false;
                }
            }
            catch (Exception ex)
            {
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }


        /// <summary>
        /// 获取云洋客户信息
        /// </summary>
        public static W82RetMsg GerUserInfo(string token, string mobile)
        {
            // Posts the token and mobile number to GetUserUrl. On success it turns five data
            // fields into display text.
            W82RetMsg result = new W82RetMsg();

            try
            {
                string res = "?cmd=" + token + "&mobile=" + mobile;

                string postresult = PostWebRequest(_Service.ManUrl + LJServiceHelper._Service.GetUserUrl, res, Encoding.UTF8);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    if (retMeseg.code == "0000")
                    {
                        result.State = true;

                        // Each field is trimmed and placed on its own line, separated by CRLF,
                        // with a label in front. The result has five lines in the order name,
                        // member state, points, level and card number.
                        result.Msg = "姓名:" + retMeseg.data["realName"].Trim() + 
                                     "\r\n会员状态:" + retMeseg.data["vipState"].Trim() + 
                                     "\r\n会员积分:" + retMeseg.data["score"].Trim() + 
                                     "\r\n会员等级:" + retMeseg.data["vipLevel"].Trim() + 
                                     "\r\n会员卡号:" + retMeseg.data["vipNo"].Trim();
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;

                        result.State = false;
                    }
                }
                else
                {
                    result.Msg = "获取客户信息失败！";

                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "获取客户信息失败！返回结果为空");

                    result.State = false;
                }
            }
            catch (Exception ex)
            {
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }

        /// <summary>
        /// 验证码核销-发送验证码
        /// </summary>
        public static W82RetMsg GetCheckID(string token, string mobile)
        {
            // Asks the service to send a verification code for the mobile number, with the same
            // empty-reply and exception handling as the other calls.
            W82RetMsg result = new W82RetMsg();

            try
            {
                // The fixed source=pos is sent after the token and mobile number in every request.
                string res = "?cmd=" + token + "&mobile=" + mobile + "&source=pos";

                string postresult = PostWebRequest(_Service.ManUrl + LJServiceHelper._Service.GetCheckIDUrl, res, Encoding.UTF8);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    if (retMeseg.code == "0000")
                    {
                        result.State = true;

                        // As in UserRegister, success returns the backList value as Msg.
                        result.Msg = retMeseg.data["backList"].Trim();
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;

                        result.State = false;
                    }

                }
                else
                {
                    result.Msg = "发送验证码失败！";

                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "发送验证码失败！返回结果为空");

                    result.State = false;
                }
            }
            catch (Exception ex)
            {
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }


        /// <summary>
        /// 验证码核销-验证验证码
        /// </summary>
        public static W82RetMsg CheckID(string token, string mobile, string checkID, string userWriteID)
        {
            // Checks the code and writer ID against CheckIDUrl using PostHttp, so the whole
            // request sits in the address.
            W82RetMsg result = new W82RetMsg(); ;

            try
            {
                // The checkID argument is sent under the name userCheckID.
                string res = "?cmd=" + token + "&userCheckID=" + checkID + "&userWriteID=" + userWriteID;

                // The final address has the form base + endpoint + "?cmd=…": res already starts with "?".
                string postresult = PostHttp(_Service.ManUrl + LJServiceHelper._Service.CheckIDUrl + res);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    // Msg is the server's msg in both branches, and only State differs.
                    if (retMeseg.code == "0000")
                    {
                        result.State = true;
                        result.Msg = retMeseg.msg;
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;
                        result.State = false;
                    }
                }
                else
                {
                    result.Msg = "验证失败！";
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "验证失败！返回结果为空");
                    result.State = false;
                }
            }
            catch (Exception ex)
            {
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }

        /// <summary>
        /// 验证动态密钥
        /// </summary>
        public static W82RetMsg CheckDKey(string token, string userID, string userWriteID)
        {
            // Sends userID and userWriteID with the token to the CheckDKey endpoint and reports
            // the server's msg.
            W82RetMsg result = new W82RetMsg();

            try
            {
                string res = "&userID=" + userID + "&userWriteID=" + userWriteID;

                // cmd is placed in the URL here. Appending res, which starts with "&",
                // gives an address ending in "?cmd=T&userID=U&userWriteID=W".
                string url = _Service.ManUrl + LJServiceHelper._Service.CheckDKey + "?cmd=" + token;

                // When PostHttp fails it returns the exception text, which is not empty. That text
                // therefore goes on to parsing rather than into the empty-reply branch.
                string postresult = PostHttp(url + res);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    if (retMeseg.code == "0000")
                    {
                        result.State = true;
                        result.Msg = retMeseg.msg;
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;
                        result.State = false;
                    }
                }
                else
                {
                    result.Msg = "验证失败！";
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "验证失败！返回结果为空");
                    result.State = false;
                }
            }
            catch (Exception ex)
            {
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }

        /// <summary>
        /// 推送订单
        /// </summary>
        public static W82RetMsg SubmitOrder(string token, string mobile, string checkID, string key, string summery, string items)
        {
            // Builds a form body for one sale from a comma-separated summary and a list of item
            // lines, then posts it to SubmitOrderUrl.
            W82RetMsg result = new W82RetMsg();

            try
            {
                string res = "";

                // The summary needs at least four comma-separated fields in the order sellNo,
                // sellDate, fee, score. Fewer fields throw an index error, which the catch below
                // reports.
                string[] sumerys = summery.Split(',');

                res += "&sellNo=" + sumerys[0].Trim();
                res += "&sellDate=" + sumerys[1].Trim();
                // Score is read from index 3 and fee from index 2, but score is appended first.
                // For example, "S1,D1,12.5,3" gives &sellNo=S1&sellDate=D1&score=3&fee=12.5.
                res += "&score=" + sumerys[3].Trim();
                res += "&fee=" + sumerys[2].Trim();

                // Items are separated by ';', and each item is barCode,quantity,price,fee. A
                // trailing ';' produces an empty item with too few fields, which throws.
                string[] iteminfo = items.Split(';');

                for (int i = 0; i < iteminfo.Length; i++)
                {
                    string[] info = iteminfo[i].Split(',');

                    // The loop index numbers the fields, and item values are not trimmed. For
                    // example, "A,2,1.5,3;B,1,4,4" gives &items[0].barCode=A&items[0].quantity=2…
                    // and then &items[1].barCode=B….
                    res += "&items[" + i + "].barCode=" + info[0];
                    res += "&items[" + i + "].quantity=" + info[1];
                    res += "&items[" + i + "].price=" + info[2];
                    res += "&items[" + i + "].fee=" + info[3];
                }

                // The key is used when present, and checkID only when the key is null or empty.
                var newKey = string.IsNullOrEmpty(key) ? checkID : key;

                // cmd and userID come before the summary and item fields, so the body begins
                // ?cmd=T&userID=K&sellNo=….
                string postData = "?cmd=" + token + "&userID=" + newKey + res;//化妆品启用key，去除验证码

                String postresult = PostWebRequest(_Service.ManUrl + LJServiceHelper._Service.SubmitOrderUrl, postData, Encoding.UTF8);

                if (!string.IsNullOrEmpty(postresult))
                {
                    if (postresult.Contains("\ufeff")) //ufeff是加在文件开头用来标识文件是UTF-8格式的。
                    {
                        postresult = postresult.Replace("\ufeff", "");
                    }

                    LJRetMessage retMeseg = JsonTools.JavaJsonToObject<LJRetMessage>(postresult);

                    if (retMeseg.code == "0000")
                    {
                        result.State = true;

                        result.Msg = retMeseg.msg;
                    }
                    else
                    {
                        result.Msg = retMeseg.msg;

                        result.State = false;
                    }
                }
                else
                {
                    result.Msg = "发送失败！";

                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", "发送订单失败！返回结果为空");

                    result.State = false;
                }
            }
            catch (Exception ex)
            {
                result.Msg = "调用云洋接口出错";

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());

                result.State = false;
            }

            return result;
        }


        /// <summary>     
        /// 通过WebRequest发送Post请求     
        /// </summary>     
        /// <param name="postUrl">提交网址</param>     
        /// <param name="paramData">提交信息/参数</param>     
        /// <param name="dataEncode">参数编码</param>     
        /// <returns>响应信息</returns>     
        private static string PostWebRequest(string postUrl, string paramData, Encoding dataEncode)
        {
            // Starts as empty so that any failure returns "", which callers treat as an empty
            // reply.
            Stream newStream = null;
            String ret = string.Empty;
            try
            {
                // ContentLength is set from this byte count, so the bytes written must be exactly
                // this array.
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化    

                // new Uri throws on an address that is not absolute, such as a path with no base.
                // The catch below logs that and returns "".
                System.Net.HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded";
                webReq.ContentLength = byteArray.Length;
                newStream = webReq.GetRequestStream();
                newStream.Write(byteArray, 0, byteArray.Length);//写入参数     
                newStream.Close();
                HttpWebResponse httpWebResponse = (HttpWebResponse)webReq.GetResponse();
                // The reply is decoded with Encoding.Default, which depends on the platform, and
                // not with dataEncode. That is why callers strip U+FEFF themselves.
                StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.Default);
                ret = sr.ReadToEnd();
                sr.Close();
                httpWebResponse.Close();
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("乐居服务调用接口错误", ex.ToString());
            }
            finally
            {
                // Closes the request stream even when writing or reading failed part way through.
                if (newStream != null) { newStream.Close(); }
            }

            return ret;
        }

       
        ///<summary>
        ///WEB调用发送
        ///</summary>
        private static string PostHttp(object formUrl)
        {
            // Sends a POST with no body, so every parameter must already be in formUrl. On failure
            // it returns the exception text instead of an empty string.
            string retString;

            try
            {
                // A formUrl that is not a string becomes null here, and Create then throws into
                // the catch below.
                HttpWebRequest webRequest = WebRequest.Create(formUrl as string) as HttpWebRequest;
                // A new container is created on every call, so no cookie carries over from one
                // request to the next.
                CookieContainer cookie = new CookieContainer();
                webRequest.Method = "POST";
                // With KeepAlive off, the connection closes after each request instead of being
                // reused.
                webRequest.KeepAlive = false;
                webRequest.AllowAutoRedirect = true;
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.UserAgent = "User-Agent: Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1; .NET CLR 1.1.4322)";
                webRequest.CookieContainer = cookie;

                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                // StreamReader without an encoding reads UTF-8 and detects a byte order mark.
                StreamReader str = new StreamReader(webResponse.GetResponseStream());
                retString = str.ReadToEnd();

                webResponse.Close();
                str.Close();
            }
            catch (Exception ex)
            {
                // Callers receive this text as though it were the reply and pass it on to their
                // own parsing.
                return ex.ToString();
            }

            return retString;
        }

        

    }

    
  
}
