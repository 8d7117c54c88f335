using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.IO;
using System.Net.Security;
using Newtonsoft.Json;

namespace ObmeNia.Service.Utility
{
    /// <summary>
    /// Static helpers that each build one HttpWebRequest, send it, and return the whole response
    /// body as a string. Every method writes the process-wide ServicePointManager settings
    /// (SecurityProtocol when httpsTls is true, and the certificate validation callback), so one
    /// call changes the settings for every later request in the process. Most methods let failures
    /// escape as exceptions; HttpWebRequestPost and HwjzfPostHttp instead return false and put the
    /// error text in message.
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// Posts paramData as a UTF-8 JSON body, with the Authorization header set to token exactly
        /// as given (no scheme is prepended, unlike _168GetHttp). On success it stores the body in
        /// result and returns true; any failure escapes as an exception, so the method never
        /// returns false.
        /// </summary>
        public static bool PostWebRequest(string postUrl, string paramData, string token, ref string result, bool httpsTls)
        {
            string ret = string.Empty;
            try
            {
                // When httpsTls is false, SecurityProtocol keeps whatever value an earlier call or
                // the runtime default left, because the setting is global rather than per request.
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                // This replaces any validator registered earlier, for all requests in the process;
                // CheckValidationResult lets the handshake continue only when there are no SSL
                // policy errors.
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                HttpWebRequest re = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                re.Method = "POST";
                re.Headers.Add("Authorization", token);
                // 把用户传过来的数据转成“UTF-8”的字节流
                byte[] postBytes = Encoding.UTF8.GetBytes(paramData);
                // The body bytes are computed before the headers are finished so that
                // ContentLength can be set to their exact count.
                re.ContentType = "application/json";

                re.UserAgent = "web pos api";
                re.KeepAlive = true;
                // The length is the byte count, not the character count: {"a":"é"} has 9
                // characters but encodes to 10 UTF-8 bytes, and 10 is the value sent.
                re.ContentLength = postBytes.Length;             // 设置请求的 ContentLength 
                // GetRequestStream opens the connection, so the protocol and validation settings
                // above have to be in place before this line.
                var requestStream = re.GetRequestStream();       // 获得请求流 
                requestStream.Write(postBytes, 0, postBytes.Length);  // 将请求数据写入流 
                requestStream.Close();                          // 请求流使用完毕，关闭请求流 

                // GetResponse throws a WebException for error statuses such as 404 or 500, so
                // result is only assigned when the server answers with a success status.
                var response = (HttpWebResponse)re.GetResponse();         // 获得响应流 
                // The response is decoded as UTF-8 no matter which charset the server declares.
                var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                result = sr.ReadToEnd();
                sr.Close();
                requestStream.Close();
                response.Close();

                re.Abort();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// GET请求(直银)2016-08-31
        /// </summary>
        /// <param name="formUrl">接口连接</param>
        /// <param name="key">APIKEY</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns>返回结果</returns>
        public static string ZBLGetHttp(string formUrl, string key, bool httpsTls)
        {
            // These are declared outside the try so that the finally block can close whichever of
            // them was already created when a failure happened.
            StreamReader sr = null;
            HttpWebResponse response = null;
            HttpWebRequest request = null;
            try
            {
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                // A new CookieContainer is made on each call, so cookies set during redirects of
                // this request are sent back to the server, but none carry over to later calls.
                CookieContainer cookie = new CookieContainer();
                request = WebRequest.Create(formUrl) as HttpWebRequest;
                // The key goes in a custom APIKEY header, not in Authorization.
                request.Headers.Add("APIKEY", key);
                request.Method = "GET";
                // With KeepAlive false the request asks the server to close the connection
                // afterwards, so the connection is not reused.
                request.KeepAlive = false;
                // Redirects are followed automatically, up to the request's
                // MaximumAutomaticRedirections limit; result is the body of the final response.
                request.AllowAutoRedirect = true;
                request.ContentType = "application/json";
                request.UserAgent = "web pos api";
                request.CookieContainer = cookie;
                response = request.GetResponse() as HttpWebResponse;
                // No encoding is given, so the reader uses a byte order mark if one is present and
                // UTF-8 otherwise.
                sr = new StreamReader(response.GetResponseStream());
                string ret = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                response.Close();
                request.Abort();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block also runs on the success path after the return value is
                // captured; it is null-guarded so that it only touches objects created before any
                // failure.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// POST请求(直银)2016-08-31
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="key">APIKEY</param>
        /// <param name="paramData"></param>
        /// <param name="encoding">编码方式</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns>返回结果</returns>
        public static string ZBLPostWebRequest(string postUrl, string key, string paramData, Encoding encoding, bool httpsTls)
        {
            // The body is encoded with the caller's encoding, but the response at the read below
            // is always decoded as UTF-8.
            string ret = string.Empty;
            try
            {
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                HttpWebRequest re = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                re.Method = "POST";
                re.Headers.Add("APIKEY", key);
                // 把用户传过来的数据按指定编码转成字节流
                byte[] postBytes = encoding.GetBytes(paramData);
                re.ContentType = "application/json";
                // The callback is assigned after the request object is created but before
                // GetRequestStream connects, so it still applies to this handshake.
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                re.KeepAlive = false;
                re.ContentLength = postBytes.Length;             // 设置请求的 ContentLength 
                var requestStream = re.GetRequestStream();       // 获得请求流 
                requestStream.Write(postBytes, 0, postBytes.Length);  // 将请求数据写入流 
                requestStream.Close();                          // 请求流使用完毕，关闭请求流 

                var response = (HttpWebResponse)re.GetResponse();         // 获得响应流 
                var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                ret = sr.ReadToEnd();
                sr.Close();
                requestStream.Close();
                response.Close();

                re.Abort();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region PostWebRequestGet

        /// <summary>
        /// Plain GET with no credential header. Otherwise it builds the same request and does the
        /// same cleanup as ZBLGetHttp: a new cookie container, automatic redirects, and no
        /// connection reuse.
        /// </summary>
        public static string GetHttp(string formUrl, bool httpsTls)
        {
            StreamReader sr = null;
            HttpWebResponse response = null;
            HttpWebRequest request = null;
            try
            {
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                CookieContainer cookie = new CookieContainer();
                request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Method = "GET";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = "application/json";
                request.UserAgent = "web pos api";
                request.CookieContainer = cookie;
                response = request.GetResponse() as HttpWebResponse;
                sr = new StreamReader(response.GetResponseStream());
                string ret = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                response.Close();
                request.Abort();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
        }
        #endregion

        /// <summary>
        /// GET with a bearer credential: an authcode of "abc" produces the header "Authorization:
        /// bearer abc". No UserAgent is set, and failures escape as exceptions.
        /// </summary>
        public static string _168GetHttp(string formUrl, string authcode, bool httpsTls)
        {
            try
            {
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                var cookie = new CookieContainer();

                HttpWebRequest request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Method = "GET";
                request.KeepAlive = false;
                request.Headers.Add("Authorization", string.Concat("bearer ", authcode));
                request.AllowAutoRedirect = true;
                request.ContentType = "application/json";
                request.CookieContainer = cookie;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                string result;
                // The using block disposes the reader even if ReadToEnd throws partway through the
                // body.
                using (var sr = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                    response.Close();
                    sr.Close();
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 其他版本增加

        /// <summary>
        /// POST请求
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode">编码方式</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns></returns>
        public static bool PostWebRequest(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            // The caller's encoding is used both to encode the request body and to decode the
            // response. Failures escape as exceptions, so the method returns only true or throws.
            string ret = string.Empty;
            try
            {
                // Encoding happens before any global setting is touched, so a null paramData
                // throws ArgumentNullException before ServicePointManager changes.
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化

                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));

                webReq.Method = "POST";

                // A null proxy makes the request connect directly and bypass any system or default
                // proxy.
                webReq.Proxy = null;

                // The body is sent at once without waiting for a 100 Continue reply. The
                // ServicePoint is shared by requests to the same host, so this also affects them.
                webReq.ServicePoint.Expect100Continue = false;

                webReq.ContentType = "application/json";

                webReq.ContentLength = byteArray.Length;

                System.IO.Stream newStream = webReq.GetRequestStream();

                //写入Byte类型
                newStream.Write(byteArray, 0, byteArray.Length);


                newStream.Close();

                HttpWebResponse response = (HttpWebResponse)webReq.GetResponse();


                //获得响应字符
                System.IO.StreamReader stream = new System.IO.StreamReader(response.GetResponseStream(), dataEncode);
                result = stream.ReadToEnd();
                stream.Close();
                newStream.Close();

                response.Close();
                webReq.Abort();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// HTTPFORM 返回
        /// </summary>
        /// <param name="formUrl"></param>
        /// <param name="httpsTls"></param>
        /// <returns></returns>
        public static string GetHttp(string formUrl, string key, bool httpsTls)
        {
            // Builds the same GET request and does the same finally cleanup as the two-argument
            // GetHttp above.
            Stream stream = null;
            StreamReader sr = null;
            HttpWebResponse response = null;
            HttpWebRequest request = null;
            try
            {
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                CookieContainer cookie = new CookieContainer();
                request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Method = "GET";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = "application/json";
                request.UserAgent = "web pos api";
                request.CookieContainer = cookie;
                // An error status throws here, and the finally block still closes the request and
                // whatever else was already created.
                response = request.GetResponse() as HttpWebResponse;
                sr = new StreamReader(response.GetResponseStream());
                string ret = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                response.Close();
                request.Abort();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
        }


        #region POST增强
        /// <summary>
        /// POST请求
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode">编码方式</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns></returns>
        public static bool PostWebRequest(string postUrl, string paramData, Encoding dataEncode, ref string result, bool httpsTls)
        {
            // Differs from the overload that also takes message: it keeps the default proxy,
            // leaves Expect100Continue as the ServicePoint has it, and sets KeepAlive explicitly.
            string ret = string.Empty;
            try
            {
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                webReq.Method = "POST";
                webReq.ContentType = "application/json";
                webReq.ContentLength = byteArray.Length;
                // True is also the HttpWebRequest default; it lets later requests to the same host
                // reuse the connection.
                webReq.KeepAlive = true;
                Stream newStream = webReq.GetRequestStream();
                //写入Byte类型
                newStream.Write(byteArray, 0, byteArray.Length);
                newStream.Close();

                HttpWebResponse response = (HttpWebResponse)webReq.GetResponse();
                //获得响应字符
                System.IO.StreamReader stream = new System.IO.StreamReader(response.GetResponseStream(), dataEncode);
                result = stream.ReadToEnd();
                stream.Close();
                newStream.Close();

                response.Close();
                webReq.Abort();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// POST请求(JS银行)
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode">编码方式</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns></returns>
        public static bool PostWebRequestJSBank(string postUrl, string paramData, Encoding dataEncode, ref string result, bool httpsTls)
        {
            // Takes the same steps as the overload above, apart from leaving KeepAlive at its
            // default; the caller's encoding covers both the body and the response.
            string ret = string.Empty;
            try
            {
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化

                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));

                webReq.Method = "POST";

                webReq.ContentType = "application/json";

                webReq.ContentLength = byteArray.Length;

                System.IO.Stream newStream = webReq.GetRequestStream();

                //写入Byte类型
                newStream.Write(byteArray, 0, byteArray.Length);


                newStream.Close();

                HttpWebResponse response = (HttpWebResponse)webReq.GetResponse();


                //获得响应字符
                System.IO.StreamReader stream = new System.IO.StreamReader(response.GetResponseStream(), dataEncode);
                result = stream.ReadToEnd();
                stream.Close();
                newStream.Close();

                response.Close();
                webReq.Abort();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// POST请求(仅英文API)
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode">编码方式</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns></returns>
        public static bool PostWebRequests(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            // Takes the same steps as PostWebRequestJSBank, and also accepts a message parameter;
            // failures still escape as exceptions.
            string ret = string.Empty;
            try
            {
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化

                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));

                webReq.Method = "POST";

                webReq.ContentType = "application/json";

                webReq.ContentLength = byteArray.Length;

                System.IO.Stream newStream = webReq.GetRequestStream();

                //写入Byte类型
                newStream.Write(byteArray, 0, byteArray.Length);


                newStream.Close();

                HttpWebResponse response = (HttpWebResponse)webReq.GetResponse();


                //获得响应字符
                System.IO.StreamReader stream = new System.IO.StreamReader(response.GetResponseStream(), dataEncode);
                result = stream.ReadToEnd();
                stream.Close();
                newStream.Close();

                response.Close();
                webReq.Abort();

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// POST请求(百付宝)
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode">编码方式</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns></returns>
        public static bool Best2PayPostWebRequests(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            // Sends the JSON body together with a client certificate loaded from disk, and does
            // not follow redirects.
            string ret = string.Empty;
            try
            {
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化
                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;


                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                webReq.Method = "POST";
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                // The file is read from the Incoming folder under the application base directory.
                // If it is missing or unreadable, the constructor throws and the exception
                // escapes. The certificate is offered to the server if it asks for a client
                // certificate during the TLS handshake.
                X509Certificate c = new X509Certificate(AppDomain.CurrentDomain.BaseDirectory + "Incoming/CFCA_ACS_OCA31.cer");
                webReq.ClientCertificates.Add(c);
                webReq.KeepAlive = false;
                // With redirects disabled, a 3xx reply is returned instead of followed, so the
                // body of that redirect response becomes result.
                webReq.AllowAutoRedirect = false;
                webReq.ContentType = "application/json";
                webReq.UserAgent = "web pos api";

                webReq.ContentType = "Content-Type, Content-Length";
                webReq.Accept = "application/json";

                // The length is still the byte count of the body, so the written body must match
                // it exactly.
                webReq.ContentLength = byteArray.Length;

                Stream newStream = webReq.GetRequestStream();

                newStream.Write(byteArray, 0, byteArray.Length);
                newStream.Close();
                HttpWebResponse response = (HttpWebResponse)webReq.GetResponse();
                //获得响应字符
                System.IO.StreamReader stream = new System.IO.StreamReader(response.GetResponseStream(), dataEncode);
                result = stream.ReadToEnd();
                stream.Close();
                newStream.Close();

                response.Close();
                webReq.Abort();


                return true;
            }
            catch (WebException ex)
            {
                // Response is non-null when the server actually replied, for example with status
                // 500, and null for failures that happen before any reply, such as a refused
                // connection. In both cases the exception is rethrown.
                if (ex.Response != null)
                {
                    StreamReader sr1 = new System.IO.StreamReader(ex.Response.GetResponseStream());
                    string text = sr1.ReadToEnd();
                }
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// POST请求(百付宝)
        /// </summary>
        /// <param name="postUrl">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode">编码方式</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        /// <returns></returns>
        public static bool Best3PayPostWebRequests(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            // Same steps as Best2PayPostWebRequests, but without a client certificate and without
            // reading an error body; redirects are still returned rather than followed.
            string ret = string.Empty;
            try
            {
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化

                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                webReq.Method = "POST";
                webReq.KeepAlive = false;
                webReq.AllowAutoRedirect = false;
                webReq.UserAgent = "web pos api";
                webReq.ContentType = "application/json";

                webReq.Accept = "application/json";

                webReq.ContentLength = byteArray.Length;

                Stream newStream = webReq.GetRequestStream();

                //写入Byte类型
                newStream.Write(byteArray, 0, byteArray.Length);


                newStream.Close();

                HttpWebResponse response = (HttpWebResponse)webReq.GetResponse();


                //获得响应字符
                System.IO.StreamReader stream = new System.IO.StreamReader(response.GetResponseStream(), dataEncode);
                result = stream.ReadToEnd();
                stream.Close();
                newStream.Close();

                response.Close();
                webReq.Abort();


                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>  
        /// 创建POST方式HTTPS请求  
        /// </summary>  
        /// <param name="post_url"></param>  
        /// <param name="param_data"></param>  
        /// <param name="result"></param>  
        /// <param name="encoding"></param>  
        /// <returns></returns>  
        public static bool HttpWebRequestPost(string post_url, string param_data, ref string message, ref string result, System.Text.Encoding encoding = null, Dictionary<string, string> headers = null)
        {
            // A null encoding falls back to UTF-8, which is then used to encode the string and
            // passed on to decode the response.
            if (encoding == null)
            {
                encoding = System.Text.Encoding.UTF8;
            }
            // This sits outside any try, so a null param_data throws here instead of producing the
            // false-plus-message result of the byte overload.
            byte[] data = encoding.GetBytes(param_data);
            return HttpWebRequestPost(post_url, data, ref message, ref result, encoding, headers);
        }

        /// <summary>  
        /// 创建POST方式HTTPS请求  
        /// </summary>  
        /// <param name="post_url"></param>  
        /// <param name="data"></param>  
        /// <param name="result"></param>  
        /// <param name="encoding"></param>  
        /// <returns></returns>  
        public static bool HttpWebRequestPost(string post_url, byte[] data, ref string message, ref string result, System.Text.Encoding encoding = null, Dictionary<string, string> headers = null)
        {


            // The byte-array overload does the actual send; it is the only POST helper here that
            // accepts extra headers and turns every failure into false.
            if (encoding == null)
            {
                encoding = System.Text.Encoding.UTF8;
            }

            string ret = string.Empty;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream stream = null;
            StreamReader sr = null;

            try
            {
                byte[] byteArray = data;

                // An inline validator with the same rule as CheckValidationResult; it too replaces
                // the global callback for every request in the process.
                ServicePointManager.ServerCertificateValidationCallback = (object sender,
                    X509Certificate certificate,
                    X509Chain chain,
                    SslPolicyErrors errors) => { return errors == SslPolicyErrors.None; };

                request = (HttpWebRequest)WebRequest.Create(new Uri(post_url));
                request.Method = "POST";
                request.Proxy = null;
                // Headers are added one at a time. Restricted headers such as Content-Type or
                // Content-Length make Headers.Add throw ArgumentException, which the catch below
                // turns into false.
                if (headers != null && headers.Count > 0)
                {
                    foreach (var keyValuePair in headers)
                    {
                        request.Headers.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                request.ServicePoint.Expect100Continue = false;
                // Disabling Nagle's algorithm sends small writes at once instead of batching them.
                // Like the other ServicePoint settings, it applies to all requests to this host.
                request.ServicePoint.UseNagleAlgorithm = false;
                // This raises the number of simultaneous connections allowed to this host for
                // every request that shares the ServicePoint.
                request.ServicePoint.ConnectionLimit = 65500;
                // With write buffering off, the body goes straight to the network, which is why
                // ContentLength must be set before GetRequestStream.
                request.AllowWriteStreamBuffering = false;
                request.ContentType = "application/json";

                // A null data array throws NullReferenceException here; the catch turns it into
                // false with that exception's message.
                request.ContentLength = byteArray.Length;

                stream = request.GetRequestStream();

                //写入Byte类型
                stream.Write(byteArray, 0, byteArray.Length);

                stream.Close();


                response = (HttpWebResponse)request.GetResponse();

                //获得响应字符
                sr = new System.IO.StreamReader(response.GetResponseStream(), encoding);
                result = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                stream.Close();
                stream.Dispose();
                response.Close();
                request.Abort();

                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
        }



        /// <summary>
        /// 富友POST请求(附客户端证书)
        /// </summary>
        /// <param name="url">接口连接</param>
        /// <param name="paramData"></param>
        /// <param name="message">错误信息</param>
        /// <param name="result">返回结果</param>
        /// <param name="httpsTls">是否ssl协议认证</param>
        public static bool HwjzfPostHttp(string url, string paramData, ref string message, ref string result, bool httpsTls)
        {
            try
            {
                // The certificate file is checked before any global setting changes; if it is
                // missing, the method returns false straight away with the message set.
                string certPath = AppDomain.CurrentDomain.BaseDirectory + "Incoming/preagcp.cer";
                if (!File.Exists(certPath))
                {
                    message = "证书文件不存在";
                    return false;
                }

                if (httpsTls)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }

                // The body is always UTF-8, regardless of the caller.
                byte[] request = Encoding.UTF8.GetBytes(paramData);

                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                HttpWebRequest rest = (HttpWebRequest)WebRequest.Create(url);
                // The certificate is attached to this request only, and is offered if the server
                // asks for a client certificate.
                X509Certificate c = new X509Certificate(certPath);
                rest.ClientCertificates.Add(c);

                rest.Method = "POST";
                rest.ContentType = "application/json";
                rest.ContentLength = request.Length;

                using (Stream stream = rest.GetRequestStream())
                {
                    stream.Write(request, 0, request.Length);
                    stream.Close();
                }
                HttpWebResponse response = (HttpWebResponse)rest.GetResponse();

                // Passing true makes the reader pick the encoding from a byte order mark and fall
                // back to UTF-8 when there is none.
                var reader = new StreamReader(response.GetResponseStream(), true);

                var bts = new char[1024];
                var content = new StringBuilder();
                int len;
                // The body is read in chunks of up to 1024 characters, and after each chunk result
                // is set to everything read so far. A 2500-character body is read as 1024, 1024
                // and 452 characters, then a read of 0 ends the loop. An empty body leaves result
                // unchanged.
                while ((len = reader.Read(bts, 0, 1024)) > 0)
                {
                    if (len > 0)
                    {
                        content.Append(bts, 0, len);
                        result = content.ToString();
                    }
                }
                rest.Abort();
                return true;
            }
            catch (Exception ex)
            {
                // ToString gives the exception type, message and stack trace, which is more detail
                // than the ex.Message used by HttpWebRequestPost.
                message = ex.ToString();
            }
            return false;
        }
        /// <summary>
        /// 证书验证--仅接受无错误的证书
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // SslPolicyErrors is a flags value, so any name mismatch, chain error or missing
            // certificate makes it differ from None. The handshake then fails, and
            // GetRequestStream or GetResponse throws a WebException.
            return errors == SslPolicyErrors.None;
        }

        #endregion
    }
}
