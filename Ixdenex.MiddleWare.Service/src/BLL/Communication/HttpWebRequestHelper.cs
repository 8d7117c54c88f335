/*
 * Posts a string body to a URL and hands the outcome to a caller-supplied callback, with
 * synchronous helpers for building the request and reading the response. SendHttpRequestAsync
 * checks its arguments, builds a POST request through GetWebRequest, and packs the callback,
 * input, caller state and request into a TigerCallbackParam. That object travels as AsyncState to
 * AsyncWriteRequestStream, which writes the body and starts the response. It then reaches
 * GetResponseCallback, which reads the reply. The callback receives the input text, the response
 * text, any exception, and either the caller's state or a deserialized ActionBase.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MobileReport.ClientModels;
using ActionBase = RalriTix.ClientModels.ActionBase;

namespace Ixdenex.MiddleWare.Service.BLL.Communication
{
    /// <summary>
    /// 通过HTTP请求微服务
    /// </summary>
    public class HttpWebRequestHelper
    {
        #region 异步方式

        /// <summary>
        /// Argument and setup failures here are written to the error log and never reach the
        /// callback; only failures inside the later async steps are reported through it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]  
        public static void SendHttpRequestAsync(string url, string input, Action<string, string, Exception, object> callback, object state)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    throw new ArgumentNullException("url");
                }
                if (input == null)
                {
                    throw new ArgumentNullException("input");
                }
                if (callback == null)
                {
                    throw new ArgumentNullException("callback");
                }

                var request = GetWebRequest(url, "POST");
                request.Timeout = 30000;
                /********** 设置参数 ***********/
                var param = new TigerCallbackParam { Callback = callback, InputData = input, State = state, Request = request };

                // The param object comes back as the AsyncState of the IAsyncResult passed to
                // AsyncWriteRequestStream.
                request.BeginGetRequestStream(AsyncWriteRequestStream, param);
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("HttpWebRequest.SendHttpRequestAsync", "出现异常" + ex.Message);   // 记录错误日志
            }
        }

        /// <summary>
        /// 一个私有的类
        /// </summary>
        private class TigerCallbackParam
        {
            /// <summary>
            /// Fields are typed object and cast back where they are used.
            /// </summary>
            public object InputData;
            public Action<string, string, Exception, object> Callback;
            public object State;
            public object Request;
        }

        /// <summary>
        /// 异步写回调
        /// </summary>
        /// <param name="ar"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AsyncWriteRequestStream(object ar)
        {
            // ar is the IAsyncResult from BeginGetRequestStream.
            var state = (TigerCallbackParam)((IAsyncResult)ar).AsyncState;
            var req = state.Request;

            try
            {
                // 发送请求流
                using (var rs = new BinaryWriter(((WebRequest)req).EndGetRequestStream((IAsyncResult)ar)))
                {
                    // Encoding.ASCII turns each character outside 0-127 into '?'.
                    var data = Encoding.ASCII.GetBytes((string)state.InputData);
                    rs.Write(data);
                }

                ((WebRequest)req).BeginGetResponse(GetResponseCallback, state);
            }
            catch (Exception ex)
            {
                // On failure the callback gets the input, empty response text, the exception and
                // the caller's state.
                state.Callback(state.InputData.ToString(), "", ex, state.State);
            }
        }

        /// <summary>
        /// 异步读回调
        /// </summary>
        /// <param name="ar"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetResponseCallback(object ar)
        {
            ActionBase result = null;
            var state = (TigerCallbackParam)((IAsyncResult)ar).AsyncState;
            var req = state.Request;

            try
            {
                using (var rsp = (HttpWebResponse)((WebRequest)req).EndGetResponse((IAsyncResult)ar))
                {
                    // The match needs the literal "application/json; charset=", so
                    // "application/json; charset=utf-8" takes the JSON branch, while a bare
                    // "application/json" falls to the text branch.
                    if (rsp.ContentType.Contains("application/json; charset="))
                    {
                        result = JsonTools.ByteToObject<ActionBase>(GetResponseAsByte(rsp),false);
                        // In this branch the response text is null and the fourth argument is the
                        // ActionBase rather than the caller's state.
                        state.Callback(state.InputData.ToString(), null, null, result);
                    }
                    else
                    {
                        // GetEncoding throws for an unknown or empty charset name, which the catch
                        // below reports to the callback.
                        var encoding = Encoding.GetEncoding(rsp.CharacterSet);
                        string ss = GetResponseAsString(rsp, encoding);
                        state.Callback(state.InputData.ToString(), ss, null, state.State); // 回调用户registerobj里面的方法
                    }
                    rsp.Close();
                    if (req != null)
                        ((WebRequest)req).Abort();
                }
            }
            catch (Exception ex)
            {
                // A WebException from EndGetResponse on an HTTP error status also ends up here.
                state.Callback(state.InputData.ToString(), "", ex, state.State);
            }
        }

        #endregion

        #region 同步方式

        /// <summary>
        /// POST方式隔离RequestHelper
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HttpWebRequest GetWebRequest(string url, string method)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // The text/xml content type is sent whatever the body format is.
            req.ContentType = "text/xml";
            // With this off, the body is sent without waiting for a 100 Continue reply. KeepAlive
            // off closes the connection after each request, and a null proxy skips proxy lookup.
            req.ServicePoint.Expect100Continue = false;
            req.Method = method;
            req.KeepAlive = false;
            req.Proxy = null;
            return req;
        }

        /// <summary>
        /// 正式获取返回内容
        /// </summary>
        /// <param name="rsp">Request请求回来的Response</param>
        /// <param name="encoding">采用的编码方式</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetResponseAsString(HttpWebResponse rsp, Encoding encoding)
        {
            Stream stream = null;
            StreamReader reader = null;
            try
            {
                // 以字符流的方式读取HTTP响应
                stream = rsp.GetResponseStream();
                reader = new StreamReader(stream, encoding);
                // The whole body is decoded with the given encoding in one read.
                return reader.ReadToEnd();
            }
            finally
            {
                // 释放资源
                if (reader != null) reader.Close();
                if (stream != null) stream.Close();
                // The response is closed here, so callers cannot read it again after this returns.
                if (rsp != null) rsp.Close();
            }
        }


        /// <summary>
        /// 正式获取返回内容
        /// </summary>
        /// <param name="rsp">Request请求回来的Response</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetResponseAsByte(HttpWebResponse rsp)
        {
            try
            {
                // A non-JSON reply is read as text and thrown as the exception message, so server
                // error text reaches the caller inside the exception.
                if (!rsp.ContentType.Contains("application/json; charset="))
                {
                    //出现异常信息，直接返回
                    var encoding = Encoding.GetEncoding(rsp.CharacterSet);
                    throw new Exception(GetResponseAsString(rsp, encoding));
                }
 
                //读取服务端返回的消息
                using (Stream stream = rsp.GetResponseStream())
                {
                    int count;
                    // The body is copied in chunks of up to 2048 bytes until Read returns 0; a
                    // 5000-byte body takes reads of 2048, 2048 and 904.
                    var buf = new byte[2048];
                    // 以字符流的方式读取HTTP响应
                    using (var ms = new MemoryStream())
                    {
                        while ((count = stream.Read(buf, 0, buf.Length)) > 0)
                        {
                            ms.Write(buf, 0, count);
                        }

                        // ToArray returns only the written bytes, not the buffer's spare capacity.
                        return ms.ToArray();
                    }
                }
            }
            finally
            {
                // 释放资源
                if (rsp != null) rsp.Close();
            }
        }

        #endregion
    }
}
