/*
 * Sends SMS messages through an HTTP gateway whose account, password and base URL come from
 * SendSmsHelper.smsSender. Both public entry points lead into one private overload, which builds a
 * query string, appends it to the service URL and passes it to the string-returning overload. That
 * overload POSTs the request and returns the raw response body. The body is parsed as XML, and its
 * text is matched against gateway result codes to produce a bool, with a message placed in msg.
 */
using System;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using System.Net;
using System.Xml;
using System.IO;
using System.Web;

namespace Ixdenex.MiddleWare.Service.Sms.JXT
{
    public class JXTSmsHelper
    {
        //发送信息供外部调用，不涉及定时发送
        public static bool SendMessage(string mobileNo, string sendData, ref string msg)
        {
            // Immediate send: no date or time is passed, and isTiming is false.
            return SendMessage(mobileNo, sendData, null, null, false, ref msg);
        }

        public static bool SendMessageOfDate(string mobileNo, string sendData, string data, string time, ref string msg)
        {
            // data and time pass straight through and become the sendtype and sendtime parameters.
            return SendMessage(mobileNo, sendData, data, time, true, ref msg);
        }

        private static bool SendMessage(
            object mobileNo,   //手机号(这里的手机号码也可以是个座机号（用户已经绑定此座机）)
            object sendData,  //发送内容
            object data,   //定时日期  如果不为null，就代表这是定时发送
            object time,//定时时间 如果不为null，就代表这是定时发送
            bool isTiming,
            ref string msg)
        {
            bool isSuccess = true;
            // Without an account no request is made, and the caller only gets a generic error
            // message.
            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount))
            {
                msg = "发送短信时出现未知异常";
                return false;
            }
            string tempSender = SendSmsHelper.smsSender.ServiceUrl;
            string para = string.Empty;
            if (!isTiming)
            {
                // The immediate form leaves sendtype empty and puts msg last. Only the text is
                // UTF-8 URL-encoded; username, password and phone are just trimmed.
                para = string.Concat("username=", SendSmsHelper.smsSender.SenderAccount.Trim(), "&password=",
                SendSmsHelper.smsSender.SenderPassWord.Trim(), "&phone=", mobileNo.ToString().Trim(),
                "&msg=", System.Web.HttpUtility.UrlEncode(sendData.ToString().Trim(),
                System.Text.Encoding.GetEncoding("UTF-8")), "&sendtype=");
            }
            else
            {
                // data and time are cast with (string), so they must be strings or null; a null
                // value concatenates as an empty string.
                para = string.Concat("username=", SendSmsHelper.smsSender.SenderAccount.Trim(), "&password=",
                SendSmsHelper.smsSender.SenderPassWord.Trim(), "&phone=", mobileNo.ToString().Trim(),
                "&sendtype=", (string)data, "&sendtime=", (string)time, "&msg=",
                System.Web.HttpUtility.UrlEncode(sendData.ToString().Trim(),
                System.Text.Encoding.GetEncoding("UTF-8")));
            }
            // The parameters are joined to ServiceUrl with "&", extending whatever query part it
            // already holds.
            tempSender = string.Concat(tempSender, "&", para);
            try
            {
                msg = SendMessage(tempSender);
                // A response containing "<State>" counts as failure before any parsing, and the
                // raw response stays in msg.
                if (msg.IndexOf("<State>") > -1)
                {
                    return false;
                }
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // If the request failed, the inner overload returns exception text, which is not
                // XML. LoadXml then throws, and the catch below handles it.
                doc.LoadXml(msg);
                // InnerText joins every text node, so a case matches only when the whole document
                // text is exactly that code.
                string s = doc.InnerText;
                switch (s)
                {
                    case "3400": msg = "无效的用户名或密码"; isSuccess = false; break;
                    case "3401": msg = "通道鉴权异常"; isSuccess = false; break;
                    case "3406": msg = "用户发送短信权限没有开通"; isSuccess = false; break;
                    case "3410": msg = "超出发送限制，被屏蔽的关键词/号码/频率"; isSuccess = false; break;
                    case "3411": msg = "端口无效不存在"; isSuccess = false; break;
                    case "3413": msg = "包含非法关键字"; isSuccess = false; break;
                    case "3414": msg = "提交官方平台被退回"; isSuccess = false; break;
                    case "3416": msg = "无效的关键词"; isSuccess = false; break;
                    case "3417": msg = "验证码发送过快"; isSuccess = false; break;
                    case "3418": msg = "验证码当天发送条数过多"; isSuccess = false; break;
                    case "3419": msg = "当前时间发送内容过多"; isSuccess = false; break;
                    case "3429": msg = "日月上限"; isSuccess = false; break;
                    // For an unlisted code, success depends only on "3300" appearing anywhere in
                    // the raw response, and msg keeps that raw response. For example, a body whose
                    // text is 3300 returns true.
                    default: isSuccess = msg.IndexOf("3300") != -1; break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged to the database, and the caller receives only the exception
                // message.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("短信发送Http://sms.news10086.com", string.Concat("异常：", ex.Message));
                msg = ex.Message;
                isSuccess = false;
            }
            return isSuccess;

        }

        //发送短信的核心方法 formUrl为发送短信的完全url地址
        private static string SendMessage(object formUrl)
        {
            try
            {
                //创建CookieContainer
                CookieContainer cookie = new CookieContainer();
                // formUrl is converted with as, so a non-string value reaches Create as null.
                HttpWebRequest request = System.Net.WebRequest.Create(formUrl as string) as HttpWebRequest;
                // The POST has no body; every parameter travels in the URL.
                request.Method = "POST";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = "application/x-www-form-urlencoded";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0;";
                request.CookieContainer = cookie;

                //response接受请求，并返回状态
                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(webResponse.GetResponseStream());
                string result = reader.ReadToEnd();
                webResponse.Close();
                reader.Close();
                return result;
            }
            catch (Exception ex)
            {
                // This overload returns the exception text instead of throwing, and the caller
                // then fails to parse that text as XML.
                return ex.ToString();
            }

        }

    }
}
