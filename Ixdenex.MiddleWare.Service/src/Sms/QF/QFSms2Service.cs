/*
 * Sends SMS and voice messages and queries delivery reports through a remote HTTP gateway. The
 * account name and password come from the shared SendSmsHelper.smsSender configuration. Every
 * request goes through PostHttp, which posts a GBK-encoded form body and returns the reply decoded
 * as UTF-8. The send methods sign in with the MD5 hex digest of the password and map the trimmed
 * reply code to a Chinese status message returned through the ref parameter. On success they
 * record the message id in a text file through Write, while the report queries parse LIST_G
 * elements from the XML reply into a three-column DataTable of strings.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Data;
using System.Web;
using System.Xml;
using System.Security.Cryptography;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Business;

#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service.Sms.QF
{
    class QFSms2Service
    {
        /// <summary>
        /// 向服务器发起http的Post请求,返回结果
        /// </summary>
        /// <param name="postContent">post内容</param>
        /// <param name="url">接口url</param>
        private string PostHttp(string postContent, string url)
        {
            try
            {
                string result = string.Empty;
                // The body is encoded as GBK while the reply is decoded as UTF-8 below, so
                // non-ASCII text in the request and in the response use different encodings.
                var encoding = Encoding.GetEncoding("GBK");
                var byteArray = encoding.GetBytes(postContent); //转化
                var webReq = (HttpWebRequest)WebRequest.Create(url);
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded";
                // Timeout is in milliseconds, so 1000000 allows about 1000 seconds, over 16
                // minutes, for the request.
                webReq.Timeout = 1000000;
                // ContentLength must be the byte count, not the character count: a two-character
                // Chinese string is 4 bytes in GBK.
                webReq.ContentLength = byteArray.Length;
                // The body must be written and the stream closed before GetResponse is called,
                // because the request completes only when the response is requested.
                var newStream = webReq.GetRequestStream();
                newStream.Write(byteArray, 0, byteArray.Length);
                newStream.Close();

                var response = webReq.GetResponse();
                var responseStream = response.GetResponseStream();
                using (var sr = new StreamReader(responseStream, Encoding.UTF8))
                {
                    result = sr.ReadToEnd();
                    sr.Close();
                }
                responseStream.Close();
                response.Close();
                return result;
            }
            catch (Exception exp)
            {
                // Any network failure, including a non-success HTTP status that GetResponse raises
                // as WebException, goes on to the caller; the send methods turn it into a false
                // result.
                throw exp;
            }
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="mobile">发送号码</param>
        /// <param name="data">发送短信内容</param>
        /// <param name="dateTime">定时时间为空时，为发送，不为空为定时,格式yyyyMMddHHmmss</param>
        public bool SendMessage(string mobile, string data, string dateTime, ref string msg)
        {
            try
            {
                var msgId = 0;
                var result = true;
                StringBuilder sbUrl;
                // Without an account the method returns false before any network call, so msg
                // holds the configuration error rather than a gateway code.
                if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
                {
                    msg = "发送失败:未配置短信接收账户";
                    return false;
                }

                sbUrl = new StringBuilder();
                // The password is not sent as entered; spwd carries the MD5 hex digest from
                // EncryptTomd5.
                sbUrl.AppendFormat("sname={0}&spwd={1}",
                    SendSmsHelper.smsSender.SenderAccount, EncryptTomd5(SendSmsHelper.smsSender.SenderPassWord));
                sbUrl.AppendFormat("&sdstime={0}", string.IsNullOrEmpty(dateTime) ? "" : dateTime);
                sbUrl.AppendFormat("&scorpid=");
                sbUrl.AppendFormat("&sdst={0}", mobile);
                // Values are placed into the form body exactly as passed, so mobile and data reach
                // the gateway unchanged.
                sbUrl.AppendFormat("&smsg={0}", data);
                sbUrl.AppendFormat("&msgid={0}", msgId);
                sbUrl.Append("&sprdid=1012888");
                sbUrl.Append("&sms_type=1");

                var postResult = PostHttp(sbUrl.ToString(), "http://203.0.113.10:19016"); //发送
                // Trim removes surrounding whitespace, so a reply of "0\r\n" still counts as
                // success; any unlisted code, including an empty reply, falls to the unknown-error
                // branch.
                var item = postResult.Trim();
                if (item == "0")
                {
                    result = true;
                    msg = "发送成功";
                }
                else if (item == "-1")
                {
                    result = false;
                    msg = "验证失败：账户或密码错误";
                }
                else if (item == "-4")
                {
                    result = false;
                    msg = "发送失败：余额不足";
                }
                else if (item == "-5")
                {
                    result = false;
                    msg = "发送失败：您没有权限";
                }
                else if (item == "-6")
                {
                    result = false;
                    msg = "发送失败：IP限制";
                }
                else
                {
                    result = false;
                    msg = "发送失败：未知错误";
                }
                // Only a "0" reply records the message id; every failure branch leaves the id file
                // untouched.
                if (result == true)
                {
                    Write(SendSmsHelper.smsSender.SenderAccount, msgId);
                }
                return result;
            }
            catch (Exception exp)
            {
                // The full exception text, stack trace included, is appended to msg, and false is
                // returned instead of rethrowing.
                msg = "发送失败：" + exp.ToString();
                return false;
            }
        }

        /// <summary>
        /// 发送语音
        /// </summary>
        /// <param name="mobile">发送号码</param>
        /// <param name="data">发送短信内容</param>
        public bool SendVoiceMessage(string mobile, string data, ref string msg)
        {
            try
            {
                var msgId = 0;
                var result = true;
                StringBuilder sbUrl;
                if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
                {
                    msg = "发送失败:未配置短信接收账户";
                    return false;
                }
                sbUrl = new StringBuilder();
                sbUrl.AppendFormat("https://api.qf316.com/qf/voice.php?sname={0}&spwd={1}", SendSmsHelper.smsSender.SenderAccount,
                    EncryptTomd5(SendSmsHelper.smsSender.SenderPassWord));
                sbUrl.Append("&scorpid=");
                sbUrl.Append("&ivr_line=1");
                sbUrl.Append("&ivr_voice=1");
                sbUrl.Append("&ivr_silence=0");
                sbUrl.Append("&ivr_speed=0");
                sbUrl.AppendFormat("&scontent_t={0}", data);
                sbUrl.Append("&linenumber=");
                sbUrl.AppendFormat("&sdst={0}", mobile);
                sbUrl.AppendFormat("&msgid={0}", msgId);
                var postResult = PostHttp(sbUrl.ToString(), "http://203.0.113.10:19016"); //发送
                var item = postResult.Trim();
                // Reply codes are read with the same table as SendMessage.
                if (item == "0")
                {
                    result = true;
                    msg = "发送成功";
                }
                else if (item == "-1")
                {
                    result = false;
                    msg = "验证失败：账户或密码错误";
                }
                else if (item == "-4")
                {
                    result = false;
                    msg = "发送失败：余额不足";
                }
                else if (item == "-5")
                {
                    result = false;
                    msg = "发送失败：您没有权限";
                }
                else if (item == "-6")
                {
                    result = false;
                    msg = "发送失败：IP限制";
                }
                else
                {
                    result = false;
                    msg = "发送失败：未知错误";
                }
                if (result == true)
                {
                    Write(SendSmsHelper.smsSender.SenderAccount, msgId);
                }
                return result;
            }
            catch (Exception exp)
            {
                msg = "发送失败：" + exp.ToString();
                return false;
            }
        }
        #region ID
        /// <summary>
        /// Reads key=value lines from the id file and sets msgId to the value of the last "id" line
        /// plus one, so "id=41" gives 42. If the file does not exist, it is created empty and msgId
        /// keeps the value passed in.
        /// </summary>
        public void ReadMsgID(string account, ref int msgId)
        {

            var filePath = AppDomain.CurrentDomain.BaseDirectory + ".txt";
            FileStream fs = null;
            StreamReader str;
            string line;
            if (!File.Exists(filePath))
            {
                using (File.Create(filePath))
                {
                }
                return;
            }
            fs = new FileStream(filePath, FileMode.Open);
            str = new StreamReader(fs);
            line = str.ReadLine();
            while (line != null)
            {
                // A line that is just "id" with no '=' makes ss[1] throw IndexOutOfRangeException,
                // and a non-numeric value makes int.Parse throw FormatException; neither is caught
                // here.
                var ss = line.Split('=');
                if (ss[0].Trim() == "id")
                {
                    msgId = int.Parse(ss[1]) + 1;
                }
                line = str.ReadLine();
                // Reading stops at the first empty line, so key=value lines after a blank line are
                // never seen.
                if (line == "")
                {
                    break;
                }
            }
            str.Close();
            str.Dispose();
            fs.Close();
            fs.Dispose();

        }
        /// <summary>
        /// Creates the file if needed, then opens it without truncating and writes "id=" plus msgId
        /// and a line break from the start, overwriting the first bytes of any existing content.
        /// </summary>
        public void Write(string account, int msgId)
        {
            var filePath = AppDomain.CurrentDomain.BaseDirectory + ".txt";
            try
            {
                if (!File.Exists(filePath))
                {
                    using (File.Create(filePath))
                    {
                    }
                }
                FileStream fs = new FileStream(filePath, FileMode.Open);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine("id=" + msgId);
                sw.Close();
                sw.Dispose();
                fs.Close();
                fs.Dispose();

            }
            catch (Exception ex)
            {
                // Failures are logged to the database and swallowed, so a failed id record never
                // changes the result of a send.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("维易互动发送短信记录msgid出错", ex.ToString());
            }
        }
        #endregion

        #region EncryptTo32
        /// <summary>
        /// Returns the lowercase hexadecimal MD5 digest of the ASCII bytes of strPassword;
        /// ASCIIEncoding turns characters outside ASCII into '?' before hashing, and a null
        /// password makes GetBytes throw ArgumentNullException.
        /// </summary>
        private string EncryptTomd5(string strPassword)
        {
            var enc = new ASCIIEncoding();
            //对strPassword进行编码 
            string pwd = ""; //定义保存加密后的密文的变量 
            byte[] buffer = {};
            var md5 = new MD5CryptoServiceProvider();
            //加密后是一个字节类型的数组 
            buffer = md5.ComputeHash(enc.GetBytes(strPassword));
            // 通过使用循环，将字节类型的数组转换为字符串，此字符串是常规 

            //字符格式化字符串
            for (int i = 0; i < buffer.Length; i++)
            {
                // Each of the 16 hash bytes is appended with the "x" format, so byte 171 gives
                // "ab".
                byte b = buffer[i];
                if (b < 16)
                {
                    pwd = pwd + "" + b.ToString("x");
                    continue;
                }
                pwd = pwd + b.ToString("x");
            }
            return pwd;
        }
        #endregion
        #region 转化成base64
        /// <summary>
        /// Returns the whole file content as a Base64 string, where every 3 bytes become 4
        /// characters, so a 3-byte file gives a 4-character string. FileMode.Open throws
        /// FileNotFoundException if the path does not exist.
        /// </summary>
        private string FormatToBase64(string FilePath)
        {
            string fileContent;
            fileContent = string.Empty;
            using (FileStream fs = new FileStream(FilePath, FileMode.Open))
            {
                // The cast to int limits the buffer to files below 2 GB.
                int len = (int)fs.Length;
                byte[] buff = new byte[len];
                fs.Read(buff, 0, (int)fs.Length);

                fileContent = Convert.ToBase64String(buff);

                fs.Close();

            }
            return fileContent;
        }
        #endregion

        #region 获取状态报告
        /// <summary>
        /// Requests one page of delivery reports for a time range from the report page and returns
        /// one string row per LIST_G element.
        /// </summary>
        private DataTable GetSendSmsState(DateTime startDate, DateTime endDate, int pageSize, int pageIndex)
        {
            var result = new DataTable("Table1");
            result.Columns.Add("senddate", typeof(string));
            result.Columns.Add("state", typeof(string));
            result.Columns.Add("mobile", typeof(string));
            var sb = new StringBuilder();
            sb.AppendFormat("sname={0}&spwd={1}&scorpid=", SendSmsHelper.smsSender.SenderAccount,
                EncryptTomd5(SendSmsHelper.smsSender.SenderPassWord));
            // startDate and endDate go through DateTime's default ToString under the current
            // culture, so the text the gateway receives depends on the thread's culture settings.
            sb.AppendFormat("&startDate={0}", startDate);
            sb.AppendFormat("&endDate={0}", endDate);
            sb.AppendFormat("&pageSize={0}", pageSize);
            sb.AppendFormat("&pageIndex={0}", pageIndex);
            var strXml = PostHttp(sb.ToString(), "http://203.0.113.10:19016/smsReport.aspx");
            var doc = new XmlDocument();
            // LoadXml throws XmlException if the reply is not well-formed XML, such as a bare
            // error code, and nothing here catches it.
            doc.LoadXml(strXml);
            // "//LIST_G" matches LIST_G elements at any depth; when there are none, the table is
            // returned with its three columns and no rows.
            var xnRoot = doc.SelectNodes("//LIST_G");
            if (xnRoot != null && xnRoot.Count > 0)
            {
                var xe = xnRoot.GetEnumerator();
                while (xe.MoveNext())
                {
                    var xn2 = (XmlNode)xe.Current;
                    var dr = result.NewRow();
                    // Each LIST_G element must contain UN_TIME, UN_STATE and UN_MOBILE children;
                    // if one is missing, SelectSingleNode returns null and reading InnerText
                    // throws NullReferenceException.
                    dr["senddate"] = xn2.SelectSingleNode("UN_TIME").InnerText;
                    dr["state"] = xn2.SelectSingleNode("UN_STATE").InnerText;
                    dr["mobile"] = xn2.SelectSingleNode("UN_MOBILE").InnerText;
                    result.Rows.Add(dr);
                }
            }
            return result;
        }

        /// <summary>
        /// Selects reports by a range of search ids instead of dates, posting to the same report
        /// page and returning the same table shape as the date overload.
        /// </summary>
        private DataTable GetSendSmsState(int startSearchId, int endSearchId)
        {
            var result = new DataTable("Table1");
            result.Columns.Add("senddate", typeof(string));
            result.Columns.Add("state", typeof(string));
            result.Columns.Add("mobile", typeof(string));
            var sb = new StringBuilder();
            sb.AppendFormat("sname={0}&spwd={1}", SendSmsHelper.smsSender.SenderAccount,
                EncryptTomd5(SendSmsHelper.smsSender.SenderPassWord));
            sb.Append("&scorpid=");
            sb.AppendFormat("&startSearchId={0}", startSearchId);
            sb.AppendFormat("&endSearchId={0}", endSearchId);
            var strXml = PostHttp(sb.ToString(), "http://203.0.113.10:19016/smsReport.aspx");
            var doc = new XmlDocument();
            doc.LoadXml(strXml);
            var xnRoot = doc.SelectNodes("//LIST_G");
            if (xnRoot != null && xnRoot.Count > 0)
            {
                var xe = xnRoot.GetEnumerator();
                while (xe.MoveNext())
                {
                    var xn2 = (XmlNode)xe.Current;
                    var dr = result.NewRow();
                    dr["senddate"] = xn2.SelectSingleNode("UN_TIME").InnerText;
                    dr["state"] = xn2.SelectSingleNode("UN_STATE").InnerText;
                    dr["mobile"] = xn2.SelectSingleNode("UN_MOBILE").InnerText;
                    result.Rows.Add(dr);
                }
            }
            return result;
        }

        #endregion
    }
}

#pragma warning restore 1591
