/*
 * Sends SMS messages through an HTTP SMS gateway and queries it, using the account and password
 * held in SendSmsHelper.smsSender, with the password sent as a lowercase MD5 hex digest. Both
 * public send methods go through one private builder. It reads a message counter from a local text
 * file, puts the counter, account, number and GB2312-encoded content into a query string, and
 * hands the full URL to the HTTP helper. The gateway's reply code is then turned into a status
 * text in msg. The counter is written back only after a reply of "100", so each send reads the
 * counter before it writes it. The status, fetch and account-check methods use the same HTTP
 * helper and classify the reply by its first three characters.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Net;
using System.Web.Security;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;



namespace Ixdenex.MiddleWare.Service.Sms.KLT
{
    public class KLTShortMessageHelper
    {

        /// <summary>
        /// Shared send path for immediate and timed messages. It returns true only when the gateway
        /// answers exactly "100". On any other reply it returns false, and msg holds either a
        /// mapped failure text or the raw reply.
        /// </summary>
        private bool SendMessage(string mobileNo, string sendData, string data, string time, bool isTiming, ref string msg)
        {
            // Stays 0 when ReadMsgID finds no counter file, so the first send after the file is
            // created uses MsgId=0.
            int msgId = 0;
            bool success = true;
            string url;
            // Without an account nothing is sent and the counter file is not touched.
            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
            {
                msg = "参数未配置";
                success = false;
                return success;
            }
            else
            {
                ReadMsgID(SendSmsHelper.smsSender.SenderAccount, ref msgId);
                url = "http://sms.example/SendSms";

                string message;
                // A timed send adds Message, data and time to the query. The plain send carries
                // the text only in EncodingCode.
                if (isTiming == true)
                {
                    // Message, data and time are URL-encoded with the default encoding.
                    // EncodingCode is the trimmed text encoded as GB2312.
                    message = "account=" + SendSmsHelper.smsSender.SenderAccount.Trim() + 
                              "&password=" + MD5_Encrypt(SendSmsHelper.smsSender.SenderPassWord.Trim(), 32) + 
                              "&MobileNo=" + HttpUtility.UrlEncode(mobileNo.Trim()) +
                              "&MsgId=" + msgId +
                              "&Message=" + HttpUtility.UrlEncode(sendData) +
                              "&data=" + HttpUtility.UrlEncode(data) +
                              "&time=" + HttpUtility.UrlEncode(time) +
                              "&EncodingCode=" + HttpUtility.UrlEncode(sendData.Trim(), Encoding.GetEncoding("GB2312"));
                }
                else
                {
                    message = "account=" + SendSmsHelper.smsSender.SenderAccount.Trim() + 
                              "&password=" + MD5_Encrypt(SendSmsHelper.smsSender.SenderPassWord.Trim(), 32) +
                              "&MobileNo=" + HttpUtility.UrlEncode(mobileNo.Trim()) +
                              "&MsgId=" + msgId +
                              "&EncodingCode=" + HttpUtility.UrlEncode(sendData.Trim(), Encoding.GetEncoding("GB2312"));
                }


                // All parameters travel in the URL query string, because the HTTP helper posts no
                // request body.
                string sendD = url + "?" + message;
                msg = SendMessage(sendD);
                // Maps exact reply strings. "100" is success. "800" and "code3" to "code8" each
                // get a failure text naming the code. Anything else, such as " 100" with a leading
                // space, falls to default.
                switch (msg)
                {
                    case "100":
                        msg = "发送成功";
                        success = true;
                        // The counter is advanced only on success. If the counter file held id=41,
                        // this send used 42, and 42 is now stored for the next read to turn into
                        // 43.
                        Write(SendSmsHelper.smsSender.SenderAccount, msgId);
                        break;
                    case "800":
                        msg = "发送失败(800)";
                        success = false;
                        break;
                    case "code3":
                        msg = "发送失败(code3)";
                        success = false;
                        break;
                    case "code4":
                        msg = "发送失败(code4)";
                        success = false;
                        break;
                    case "code5":
                        msg = "发送失败(code5)";
                        success = false;
                        break;
                    case "code6":
                        msg = "发送失败(code6)";
                        success = false;
                        break;
                    case "code7":
                        msg = "发送失败(code7)";
                        success = false;
                        break;
                    case "code8":
                        msg = "发送失败(code8)";
                        success = false;
                        break;
                    // This case also covers exception text returned by the HTTP helper. msg keeps
                    // that text unchanged.
                    default:
                        success = false;
                        break;
                }
                return success;
            }
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="mobileNo">电话号码</param>
        /// <param name="sendData">短信内容</param>
        /// <param name="msg">返回信息</param>
        /// <returns>true:成功 false:失败</returns>
        public bool SendMessage(string mobileNo, string sendData, ref string msg)
        {
            // An immediate send passes null for data and time. Those values are only used in the
            // timed branch.
            return SendMessage(mobileNo, sendData, null, null, false, ref msg);
        }

        /// <summary>
        /// 定时发送短信
        /// </summary>
        public bool SendMessageOfDate(string mobileNo, string sendData, string data, string time, ref string msg)
        {
            // The data and time strings are forwarded as given and URL-encoded into the request.
            return SendMessage(mobileNo, sendData, data, time, true, ref msg);
        }

        /// <summary>
        /// Posts to the given URL and returns the response body as text. Any exception is caught
        /// and its full text is returned in place of a body, so callers see failures as ordinary
        /// reply strings.
        /// </summary>
        private string SendMessage(string formUrl)
        {
            string response;
            try
            {
                // A new cookie container per call means no cookies carry over between requests.
                CookieContainer cookieContainer = new CookieContainer();

                HttpWebRequest httpWebRequest = (HttpWebRequest)System.Net.WebRequest.Create(formUrl);
                httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = false;
                httpWebRequest.AllowAutoRedirect = true;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded; charset=GB2312";
                httpWebRequest.UserAgent = "CSharp HttpPost Test";
                httpWebRequest.CookieContainer = cookieContainer;
                // A non-success HTTP status makes GetResponse throw, which ends up in the catch
                // below.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    response = streamReader.ReadToEnd();
                    httpWebResponse.Close();
                    streamReader.Close();
                }
            }
            catch (Exception ex)
            {
                // Callers compare this text against reply codes, so a failed request never matches
                // "100" or "800".
                response = ex.ToString();
            }
            return response;

        }

        /// <summary>
        /// 读取是否发送成功
        /// </summary>
        public bool GetSendSmsStatus(ref string msg)
        {
            bool success = false;
            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
            {
                msg = "参数未配置";
                return success;
            }
            else
            {
                string message = "http://sms.example/GetSendSmsStatus?account=" + SendSmsHelper.smsSender.SenderAccount.Trim() + "&password=" + MD5_Encrypt(SendSmsHelper.smsSender.SenderPassWord.Trim(), 32);
                msg = SendMessage(message);
                // Only the first three characters of the trimmed reply are compared. For example,
                // "800,..." counts as a match for "800".
                string strTemp = msg.Trim().Substring(0, 3);
                // Here "800" means success, unlike the send path where "100" does. Any other reply
                // returns false with the raw reply left in msg.
                if (strTemp == "800")
                {
                    success = true;
                    msg = "状态查询成功";
                }
                else
                {
                    success = false;
                    return success;
                }
            }
            return success;

        }
        /// <summary>
        /// 发送短信
        /// </summary>
        public bool GetSendSms(ref string msg)
        {
            bool success = true;
            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
            {
                success = false;
                msg = "参数未配置";
                return success;
            }
            else
            {
                string message = "http://sms.example/GetSendSms?account=" + SendSmsHelper.smsSender.SenderAccount.Trim() + "&password=" + MD5_Encrypt(SendSmsHelper.smsSender.SenderPassWord.Trim(), 32);
                msg = SendMessage(message);
                string strTemp = msg.Trim().Substring(0, 3);
                // "100" and "800" replace msg with a status text. Any other prefix returns false
                // and leaves the raw reply or exception text in msg.
                if (strTemp == "100")
                {
                    success = true;
                    msg = "获取成功";
                }
                else if (strTemp == "800")
                {
                    success = false;
                    msg = "获取失败";
                }
                else
                {
                    success = false;
                    return success;
                }
            }
            return success;

        }
        /// <summary>
        /// 账户连接检查响应接口
        /// </summary>
        public bool CheckAccountSend(ref string msg)
        {
            bool success = false;
            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
            {
                msg = "参数未配置";
                return success;
            }
            else
            {
                string message = "http://sms.example/CheckAccount?account=" + SendSmsHelper.smsSender.SenderAccount.Trim() + "&password=" + MD5_Encrypt(SendSmsHelper.smsSender.SenderPassWord.Trim(), 32);
                msg = SendMessage(message);
                string strTemp = msg.Trim().Substring(0, 3);
                // On success msg keeps the gateway's raw reply. Only the "800" case overwrites it.
                if (strTemp == "100")
                {
                    success = true;
                }
                else if (strTemp == "800")
                {
                    success = false;
                    msg = "账户检查失败";
                }
                else
                {
                    success = false;
                    return success;
                }
            }
            return success;

        }
        /// <summary>
        /// md5加密
        /// </summary>
        public static string MD5_Encrypt(string str, int code)
        {
            // With 16, returns characters 8 through 23 of the 32-character lowercase hex digest,
            // which is the middle half.
            if (code == 16)
            {
                return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower().Substring(8, 16);
            }
            if (code == 32)
            {
                return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower();
            }
            // Any length other than 16 or 32 returns the input unhashed.
            return str;

        }
        /// <summary>
        /// 读取编号
        /// </summary>
        /// <param name="account">账户</param>
        public void ReadMsgID(string account, ref int msgId)
        {
            // The counter file is a file named ".txt" directly in the application base directory,
            // shared by every account.
            string file = AppDomain.CurrentDomain.BaseDirectory + ".txt";
            FileStream fileStream = null;
            StreamReader streamReader = null;
            // A missing file is created empty and the method returns at once, leaving msgId as the
            // caller passed it.
            if (!(File.Exists(file)))
            {
                File.Create(file).Close();
                return;
            }
            else
            {
                fileStream = new FileStream(file, FileMode.Open);
                streamReader = new StreamReader(fileStream);
            }
            string line = streamReader.ReadLine();
            if (line != null)
            {
                // Reads "key=value" lines until end of file or an empty line. Each "id" line sets
                // msgId, so the last one wins.
                do
                {
                    string[] fields = line.Split(new char[] {
					'='
				});
                    if (fields[0].Trim() == "id")
                    {
                        // The stored value is the last id used, so the next id is one higher. For
                        // example, "id=7" yields 8.
                        msgId = int.Parse(fields[1]) + 1;
                    }
                    line = streamReader.ReadLine();
                }
                while (line != null && line != "");
            }
            streamReader.Close();
            streamReader.Dispose();
            fileStream.Close();
            fileStream.Dispose();
        }
        /// <summary>
        /// 写入编码
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="msgId">编码</param>
        public void Write(string account, int msgId)
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + ".txt";
            try
            {
                FileStream fileStream;
                StreamWriter streamWriter;
                // Creating the file first lets FileMode.Open below succeed on the first write.
                if (!File.Exists(file)) //文件不存在创建文件
                {
                    //创建文件
                    File.Create(file).Close();
                }
                // FileMode.Open starts writing at offset 0, over the existing content, and does
                // not truncate the file.
                fileStream = new FileStream(file, FileMode.Open);
                streamWriter = new StreamWriter(fileStream);
                // Writes the same "id=" form that ReadMsgID parses.
                streamWriter.WriteLine("id=" + msgId);
                streamWriter.Flush();
                streamWriter.Close();
                streamWriter.Dispose();
                fileStream.Close();
                fileStream.Dispose();
            }
            catch (Exception er)
            {

                // Errors are logged, not thrown, so a failed counter write does not change the
                // result of the send that has already succeeded.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("KLTShortMessgerHelper", er.ToString());
            }
        }

    }



}
