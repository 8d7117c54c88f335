/*
 * Sends a PayHttpRequest as an HTTP POST through HttpWebRequest and turns the outcome into a
 * PayHttpResponse. HttpPost is the public entry point. It calls DoHttpsPost, which builds the
 * request, writes the encoded body and reads the whole reply as text. DoHttpsPost releases its
 * objects through DisposeResources in a finally block, and any exception that escapes is sorted by
 * HttpPost into a PayHttpStatus. The static constructor runs HttpHelper.ConfigHttpsProtocols once,
 * before the class is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Ixdenex.Global
{
    /// <summary>
    /// HTTP连接服务
    /// </summary>
    public class PayHttpService
    {
        /// <summary>
        /// 静态构造
        /// </summary>
        static PayHttpService()
        {
            HttpHelper.ConfigHttpsProtocols();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="stream">流</param>
        /// <param name="request">请求</param>
        /// <param name="sr">读取</param>
        /// <param name="resp">响应</param>
        private static void DisposeResources(object stream, object request, object sr, object resp)
        {
            // Each release has its own try with an empty catch, so one failure does not skip the
            // rest and nothing is thrown out of the finally block that calls this.
            try
            {
                // The parameters are typed object so that null can be passed for steps not
                // reached; each non-null one is cast to the type it is released as.
                if (stream != null)
                    ((IDisposable)stream).Dispose();
            }
            catch { }

            try
            {
                if (sr != null)
                    ((IDisposable)sr).Dispose();
            }
            catch { }

            try
            {
                if (request != null)
                    ((WebRequest)request).Abort();
            }
            catch { }

            try
            {
                if (resp != null)
                    ((WebResponse)resp).Close();
            }
            catch { }
        }

        /// <summary>
        /// 提交（GET、POST）
        /// </summary>
        /// <param name="request">请求</param>
        /// <returns>响应</returns>
        public static PayHttpResponse HttpPost(PayHttpRequest request)
        {
            try
            {
                return DoHttpsPost(request);
            }
            catch(Exception ex)
            {
                string text = ex.ToString();

                // Failures are sorted by searching ex.ToString(), which includes inner exceptions
                // and type names. A failure to connect is already returned by DoHttpsPost, so the
                // send and receive phrases are tested before the broad connect ones: a timeout or
                // protocol violation after the body went out (a WebException) is no ConnectError.
                if (text.Contains("The server committed a protocol violation") ||//服务器违反了该协议。
                   text.Contains("System.ObjectDisposedException: Cannot access a disposed object") ||
                   text.Contains("The operation has timed out")) //操作超时
                    return PayHttpResponse.CreateError(PayHttpStatus.SendError, ex);

                // Because the text includes inner exceptions, a WebException wrapping an
                // IOException lands here as ReceiveError rather than in the ConnectError group
                // below.
                if (text.Contains("System.IO.IOException") || //写入通道错误
                   text.Contains("远程主机强迫关闭"))//远程主机强迫关闭了一个现有的连接
                    return PayHttpResponse.CreateError(PayHttpStatus.ReceiveError, ex);

                if (text.Contains("System.Net.Sockets.SocketException") || //远程服务器拒绝访问或拒绝端口
                   text.Contains("System.Net.WebException") ||
                   text.Contains("A connection attempt failed because the connected party did not properly respond after a period") ||//由于连接方正在一段时间后没有正确答复或连接的主机没有反应，连接尝试失败
                   text.Contains("The underlying connection was closed"))
                    return PayHttpResponse.CreateError(PayHttpStatus.ConnectError, ex);

                // Anything else becomes OtherError, such as an ArgumentNullException from a null
                // Body or a UriFormatException from a malformed Url.
                return PayHttpResponse.CreateError(PayHttpStatus.OtherError, ex);
            }
        }

        /// <summary>
        /// Https提交
        /// </summary>
        /// <param name="request">请求</param>
        /// <returns>响应</returns>
        private static PayHttpResponse DoHttpsPost(PayHttpRequest request)
        {
            Stream stream = null;
            HttpWebRequest req = null;
            HttpWebResponse resp = null;
            StreamReader sr = null;

            try
            {
                // UTF-8 is the default, and the same encoding both encodes the body and decodes
                // the reply below.
                Encoding encoding = request.Encoding == null ? Encoding.UTF8 : request.Encoding;
                byte[] bytes = encoding.GetBytes(request.Body);

                //创建连接
                req = (HttpWebRequest)WebRequest.Create(new Uri(request.Url));
                // A null Proxy sends the request directly, ignoring any system proxy settings.
                req.Proxy = null;
                req.Method = "POST";
                req.ContentType = request.ContentType;
                if (!string.IsNullOrEmpty(request.AcceptContentType))
                    req.Accept = request.AcceptContentType;
                // ContentLength counts bytes, not characters: a body of two Chinese characters is
                // 6 bytes in UTF-8.
                req.ContentLength = bytes.Length;
                req.KeepAlive = false;

                //头部协议
                if (request.Headers != null)
                {
                    foreach (KeyValuePair<string, string> ptmh in request.Headers)
                    {
                        // Headers that HttpWebRequest reserves for its own properties, such as
                        // Content-Type, throw ArgumentException here, which HttpPost reports as
                        // OtherError.
                        req.Headers[ptmh.Key] = ptmh.Value;
                    }
                }

                //Cookies
                if (request.UseCookies)
                {
                    // A new empty container is made on each call, so no cookies carry over between
                    // calls to HttpPost.
                    CookieContainer cookieContainer = new CookieContainer();
                    req.CookieContainer = cookieContainer;
                }

                ClientCertOption certOption = request.CertOption;
                if (certOption != null)
                {
                    X509Certificate2 cert;

                    // A null or empty Password loads the certificate file without a password.
                    if (string.IsNullOrEmpty(certOption.Password))
                        cert = new X509Certificate2(certOption.CertPath);
                    else
                        cert = new X509Certificate2(certOption.CertPath, certOption.Password);

                    req.ClientCertificates.Add(cert);//设置所要使用的安全证书
                }

                // Timeout is in milliseconds, and set here it bounds GetRequestStream; with no
                // ConnectionTimeout it is 3000 ms.
                req.Timeout = request.ConnectionTimeout.HasValue ? request.ConnectionTimeout.Value : 3000;

                //发送数据
                try
                {
                    stream = req.GetRequestStream();
                }
                catch (Exception ex)
                {
                    // Nothing has been sent yet, so this is reported directly as ConnectError; the
                    // finally block still releases req.
                    return PayHttpResponse.CreateError(PayHttpStatus.ConnectError, ex);
                }

                stream.Write(bytes, 0, bytes.Length);
                stream.Close();

                //接收数据
                req.Timeout = request.ResponseTimeout.HasValue ? request.ResponseTimeout.Value : (request.IsQuery ? 7500 : 16000);
                // Timeout was reset just above so GetResponse gets the response limit:
                // ResponseTimeout if given, else 7500 ms for a query or 16000 ms otherwise;
                // IsQuery true with no ResponseTimeout waits 7.5 s.
                resp = (HttpWebResponse)req.GetResponse();
                sr = new StreamReader(resp.GetResponseStream(), encoding);
                // HTTP error statuses make GetResponse throw WebException and never reach this
                // line, so HttpPost classifies them from their text.
                return PayHttpResponse.CreateSucced(sr.ReadToEnd());
            }
            finally
            {
                // Runs on success, on the early ConnectError return and on any exception, passing
                // null for objects not yet created.
                DisposeResources(stream, req, sr, resp);
            }
        }
    }
}
