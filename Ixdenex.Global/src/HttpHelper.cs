/*
 * Sends HTTP GET and POST requests and returns the response body as a string or, for files, as
 * bytes. The static constructor calls ConfigHttpsProtocols, which sets process-wide
 * ServicePointManager options once, before any request method runs. Each request method first
 * checks its httpsTls flag against a delegate registered through InitCallback and hands the whole
 * request to that delegate. If the flag is false or the delegate is null, it builds an
 * HttpWebRequest itself. Direct-path failures reach the caller as exceptions, except in the
 * byte-array HttpWebRequestPost and in HwjzfPostHttp, which catch them and return false with a
 * message.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Ixdenex.Global
{
    /// <summary>
    /// POST Request
    /// </summary>
    public partial class HttpHelper
    {
        #region deal Https
        /// <summary>
        /// Default body type for the form POSTs. It is also sent as the Content-Type of the GET
        /// requests that set ContentType from this constant.
        /// </summary>
        private const string ContentType = "application/x-www-form-urlencoded";
        /// <summary>
        /// Browser-style user agent string. Only the direct-path methods that assign
        /// request.UserAgent send it; the others keep the HttpWebRequest default of no User-Agent
        /// header.
        /// </summary>
        private const string UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/45.0 Safari/537.36";

        /// <summary>
        /// Guards ConfigHttpsProtocols so that the ServicePointManager setup runs only once per
        /// process. There is no lock, so the flag is only checked and set, not synchronized.
        /// </summary>
        static bool protocolConfigFlag = false;
        /// <summary>
        /// The delegate fields stay null until InitCallback assigns them. While a field is null,
        /// every method that would use it falls through to its own HttpWebRequest code.
        /// </summary>
        static Tls12HttpPost tls12HtttPost;
        static Tls12HttpGet tls12HttpGet;
        /// <summary>
        /// Only the PostWebRequest overload that takes (dataEncode, ref result, httpsTls) reads
        /// this field, and only when httpsTls is false.
        /// </summary>
        static SslHtttPost sslHtttPost;
        static SslHttpGet sslHttpGet;

        /// <summary>
        /// A static constructor runs once, before the first use of any static member. Because of
        /// that, the protocol and certificate settings are already in place when any request method
        /// starts.
        /// </summary>
        static HttpHelper()
        {

            #region 验证服务器证书回调

            ConfigHttpsProtocols();

            #endregion
        }

        /// <summary>
        /// config Https Protocols
        /// </summary>
        public static void ConfigHttpsProtocols()
        {
            #region 验证服务器证书回调 and Https
            // Later calls to the public ConfigHttpsProtocols return at once after the first
            // successful pass, because the flag is then true.
            if (!protocolConfigFlag)
            {
                try
                {
                    // The setter throws if the runtime does not support a requested protocol. The
                    // nested catches then try narrower sets in turn: TLS 1.0, 1.1 and 1.2 first,
                    // then 1.0 and 1.1, then 1.0 alone.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 |
                                                           SecurityProtocolType.Tls12;
                }
                catch
                {
                    try
                    {
                        // This is the second attempt, reached only when the three-protocol set was
                        // rejected.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11;
                    }
                    catch
                    {
                        try
                        {
                            // This is the last attempt. If TLS 1.0 alone is also rejected, the
                            // empty catch keeps whatever SecurityProtocol value was already set.
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                        }
                        catch { }
                    }
                }
                // This is a process-wide limit on concurrent connections per host, and it applies
                // to ServicePoints created after this line. HttpWebRequestPost raises the limit
                // further on its own ServicePoint.
                ServicePointManager.DefaultConnectionLimit = 1024;
                // The callback is process-wide, so it affects every HttpWebRequest in the
                // application, not only those made here.
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                // The flag is set even if every SecurityProtocol attempt failed, so the protocol
                // setup is not retried later.
                protocolConfigFlag = true;
            }
            #endregion
        }

        /// <summary>
        /// init callback
        /// </summary>
        /// <param name="tls12HtttPostCb"></param>
        /// <param name="tls12HttpGetCb"></param>
        /// <param name="sslHtttPostCb"></param>
        /// <param name="sslHttpGetCb"></param>
        public static void InitCallback(Tls12HttpPost tls12HtttPostCb, Tls12HttpGet tls12HttpGetCb,
                                                SslHtttPost sslHtttPostCb, SslHttpGet sslHttpGetCb)
        {
            // Each argument may be null, which disables that route. Calling InitCallback again
            // replaces all four delegates, and every later call uses the new routing.
            tls12HtttPost = tls12HtttPostCb;
            tls12HttpGet = tls12HttpGetCb;
            sslHtttPost = sslHtttPostCb;
            sslHttpGet = sslHttpGetCb;
        }

        /// <summary>
        /// post WebRequest
        /// </summary>
        /// <param name="postUrl"></param>
        /// <param name="paramData"></param>
        /// <param name="token"></param>
        /// <param name="httpsTls"></param>
        /// <param name="result"></param>
        public static bool PostWebRequest(string postUrl, string paramData, string token, ref string result,
                                                                          bool httpsTls)
        {
            // The delegate path is taken only when httpsTls is true and the delegate exists. If
            // httpsTls is true but no delegate is registered, the method sends the request
            // directly.
            if (httpsTls && tls12HtttPost != null)
            {
                Dictionary<string, string> headers = null;
                headers = new Dictionary<string, string>();
                // The token travels in a custom providerToken header on both paths, so the server
                // sees the same header name either way.
                headers["providerToken"] = token;
                // The delegate receives the form content type, UTF-8, the single providerToken
                // header, false, and two null values. Its return value becomes result, and the
                // method reports true without inspecting it.
                result = tls12HtttPost(postUrl, paramData, ContentType, Encoding.UTF8, headers, false, null, null);
                return true;
            }
            try
            {
                // The body is always encoded as UTF-8 here. For example, "a=é" becomes 4 bytes,
                // because é takes two bytes, so ContentLength below is 4.
                byte[] postData = Encoding.UTF8.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.Headers.Add("providerToken", token);
                request.ContentType = ContentType;
                request.UserAgent = UserAgent;
                request.KeepAlive = true;
                // ContentLength must be set before GetRequestStream. HttpWebRequest throws if it
                // is changed after the stream is opened.
                request.ContentLength = postData.Length;
                // The request stream is written and closed before GetResponse. GetResponse sends
                // nothing until the declared number of bytes has been written.
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                // GetResponse throws a WebException for error statuses such as 404 or 500. That
                // exception reaches the catch below and is rethrown, so this method never returns
                // false.
                var response = (HttpWebResponse)request.GetResponse();
                var strReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                // The response is decoded as UTF-8 whatever charset the server declares.
                result = strReader.ReadToEnd();
                strReader.Close();
                response.Close();
                stream.Close();
                request.Abort();
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }

        }

        /// <summary>
        /// Sends a GET that carries the caller's key in a signature header and returns the body
        /// text. Errors are rethrown to the caller.
        /// </summary>
        public static string ZBLGetHttp(string formUrl, string key, bool httpsTls)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader reader = null;
            try
            {
                // On the delegate path the delegate gets a 3000 ms timeout argument. The direct
                // path below sets no Timeout, so it uses the HttpWebRequest default of 100
                // seconds.
                if (httpsTls && tls12HttpGet != null)
                {
                    Dictionary<string, string> headers = null;
                    headers = new Dictionary<string, string>();
                    headers["signature"] = key;
                    // The delegate's last argument is true here, as in most GET overloads.
                    // GetHttp(formUrl, contentType, httpsTls) passes false instead.
                    return tls12HttpGet(formUrl, 3000, headers, true);
                }
                request = (HttpWebRequest)WebRequest.Create(formUrl);
                request.Proxy = null;
                // The same signature header name is used on both paths. A null key sets an empty
                // header value on this path.
                request.Headers["signature"] = key;
                request.Method = "GET";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = ContentType;
                request.UserAgent = UserAgent;
                // A new container is created per call. Cookies set by the server can then follow
                // the request through automatic redirects, but none are kept between calls.
                CookieContainer cookie = new CookieContainer();
                request.CookieContainer = cookie;
                response = (HttpWebResponse)request.GetResponse();
                // Without an explicit encoding, StreamReader reads UTF-8 unless a byte order mark
                // says otherwise. The response's declared charset is not consulted.
                reader = new StreamReader(response.GetResponseStream());
                string result = reader.ReadToEnd();
                // The reader, response and request are released here on success. The finally block
                // repeats the same steps, which also covers a throw from GetResponse or ReadToEnd,
                // and closing an already closed reader or response again has no effect.
                reader.Close();
                reader.Dispose();
                response.Close();
                request.Abort();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Each object is checked for null because an exception may come before it is
                // created. For example, if GetResponse throws, reader and response are still null
                // and only the request is aborted.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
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
        /// post WebRequest
        /// </summary>
        /// <param name="postUrl"></param>
        /// <param name="paramData"></param>
        public static string ZBLPostWebRequest(string postUrl, string key, string paramData, Encoding encoding,
                                                              bool httpsTls)
        {
            // The delegate path always passes Encoding.UTF8. The caller's encoding is used only on
            // the direct path below.
            if (httpsTls && tls12HtttPost != null)
            {
                Dictionary<string, string> headers = null;
                headers = new Dictionary<string, string>();
                headers["signature"] = key;
                // The signature key goes in a header, and the body is labelled application/json on
                // both paths.
                return tls12HtttPost(postUrl, paramData, "application/json", Encoding.UTF8, headers, false, null, null);
            }
            try
            {
                // The body is encoded with the caller's encoding. The reply below is still read as
                // UTF-8, so request and response encodings can differ.
                byte[] postData = encoding.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.Headers["signature"] = key;
                request.ContentType = "application/json";
                // KeepAlive false sends Connection: close, so each call opens and closes its own
                // connection.
                request.KeepAlive = false;
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var strReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string result = strReader.ReadToEnd();
                strReader.Close();
                response.Close();
                stream.Close();
                request.Abort();
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Posts a JSON body with no extra headers. It has the same shape as ZBLPostWebRequest but
        /// without the signature header.
        /// </summary>
        public static string JsonPostWebRequest(string postUrl, string paramData, Encoding encoding,
                                                           bool httpsTls)
        {
            // This local hides the class-level ContentType constant inside the method, so both
            // paths send application/json.
            string ContentType = "application/json";

            if (httpsTls && tls12HtttPost != null)
            {
                // No headers are passed to the delegate. As in the other JSON post, the delegate
                // gets UTF-8 regardless of the encoding argument.
                return tls12HtttPost(postUrl, paramData, ContentType, Encoding.UTF8, null, false, null, null);
            }
            try
            {
                byte[] postData = encoding.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.ContentType = ContentType;
                request.KeepAlive = false;
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                // The response is decoded as UTF-8, while the request body above used the caller's
                // encoding.
                var strReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                var result = strReader.ReadToEnd();
                strReader.Close();
                response.Close();
                stream.Close();
                request.Abort();
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Matches JsonPostWebRequest line for line except for the form content type.
        /// </summary>
        public static string SDYBPostWebRequest(string postUrl, string paramData, Encoding encoding,
                                                           bool httpsTls)
        {
            // This local has the same value as the class constant it hides, so the result is the
            // same as using the constant.
            string ContentType = "application/x-www-form-urlencoded";

            if (httpsTls && tls12HtttPost != null)
            {
                // The delegate path ignores the encoding argument and passes UTF-8.
                return tls12HtttPost(postUrl, paramData, ContentType, Encoding.UTF8, null, false, null, null);
            }
            try
            {
                byte[] postData = encoding.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.ContentType = ContentType;
                request.KeepAlive = false;
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var strReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                var result = strReader.ReadToEnd();
                strReader.Close();
                response.Close();
                stream.Close();
                request.Abort();
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Send http request by get method
        /// </summary>
        /// <param name="formUrl"></param>
        /// <returns></returns>
        public static string GetHttp(string formUrl, bool httpsTls, int timeout = 180000)
        {
            // This overload is the only GET that applies its timeout on both paths. The default is
            // 180000 ms, which is three minutes.
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader reader = null;

            if (httpsTls && tls12HttpGet != null)
            {
                // The delegate path is chosen before any local objects are created, so the finally
                // block below has nothing to release on that path.
                return tls12HttpGet(formUrl, timeout, null, true);
            }

            try
            {
                // A fresh cookie container lets cookies follow redirects within this one call. No
                // cookies carry over to the next call.
                CookieContainer cookie = new CookieContainer();
                request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Proxy = null;
                request.Method = "GET";
                // Timeout covers the wait for GetResponse. With the default argument, a server
                // that does not answer within three minutes causes a WebException.
                request.Timeout = timeout;
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = ContentType;
                request.UserAgent = UserAgent;
                request.CookieContainer = cookie;
                response = (HttpWebResponse)request.GetResponse();
                // The reply is decoded with the charset the server declares, when it declares one.
                // For example, a header charset of utf-8 gives UTF-8, and an unknown name makes
                // GetEncoding throw, so the catch falls back to UTF-8.
                Encoding charset = Encoding.UTF8;
                if (!string.IsNullOrEmpty(response.CharacterSet))
                {
                    try
                    {
                        charset = System.Text.Encoding.GetEncoding(response.CharacterSet);
                    }
                    catch
                    {
                        charset = Encoding.UTF8;
                    }
                }
                // The reader uses the charset chosen above instead of StreamReader's default
                // detection.
                reader = new StreamReader(response.GetResponseStream(), charset);
                string result = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                response.Close();
                request.Abort();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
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
        /// Downloads a response body as raw bytes with no charset handling, so it suits binary
        /// files. It always uses the direct HttpWebRequest path, and errors are rethrown.
        /// </summary>
        public static byte[] GetHttpFile(string formUrl, bool httpsTls = true)
        {
            try
            {
                // Cookies are kept only across redirects within this download.
                CookieContainer cookie = new CookieContainer();
                HttpWebRequest request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Proxy = null;
                request.Method = "GET";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = ContentType;
                request.UserAgent = UserAgent;
                request.CookieContainer = cookie;

                // The response and its stream are closed when the using blocks end, also when a
                // read fails.
                // A 16 KB buffer is reused for every read. Only the n bytes actually read are
                // copied, so the last short read does not add stale bytes.
                byte[] bytes = new byte[16384];
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    int n;
                    while ((n = stream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        ms.Write(bytes, 0, n);
                    }
                    // ToArray returns exactly the bytes written. A body of 40000 bytes read
                    // through the 16384-byte buffer as 16384 + 16384 + 7232 yields a 40000-byte
                    // array.
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Send http request by get method
        /// </summary>
        /// <param name="formUrl"></param>
        /// <returns></returns>
        public static string GetHttp(string formUrl, Dictionary<string, string> headers, bool httpsTls)
        {
            // The delegate receives the caller's headers unchanged, with a 30000 ms timeout. The
            // direct path below sets no Timeout and so keeps the 100-second default.
            if (httpsTls && tls12HttpGet != null)
            {
                return tls12HttpGet(formUrl, 30000, headers, true);
            }
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader reader = null;
            try
            {
                CookieContainer cookie = new CookieContainer();
                request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Proxy = null;

                // Headers are added in dictionary order before the fixed properties are set. A
                // null or empty dictionary adds nothing.
                if (headers != null && headers.Count > 0)
                {
                    foreach (var header in headers)
                    {
                        // Headers.Add throws on a name that is already present or not allowed
                        // through the collection. The catch below rethrows that exception.
                        request.Headers.Add(header.Key, header.Value);
                    }
                }
                request.Method = "GET";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                request.ContentType = ContentType;
                request.UserAgent = UserAgent;
                request.CookieContainer = cookie;
                response = (HttpWebResponse)request.GetResponse();
                // The charset handling matches the first GetHttp overload: the declared charset is
                // used if GetEncoding accepts it, and UTF-8 otherwise.
                Encoding charset = Encoding.UTF8;
                if (!string.IsNullOrEmpty(response.CharacterSet))
                {
                    try
                    {
                        charset = System.Text.Encoding.GetEncoding(response.CharacterSet);
                    }
                    catch
                    {
                        charset = Encoding.UTF8;
                    }
                }
                reader = new StreamReader(response.GetResponseStream(), charset);
                string result = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                response.Close();
                request.Abort();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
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
        /// The caller chooses the Content-Type sent with the GET on the direct path. The delegate
        /// path does not receive it.
        /// </summary>
        public static string GetHttp(string formUrl, string contentType, bool httpsTls)
        {
            if (httpsTls)
            {
                // The delegate gets a 30000 ms timeout, no headers, and false as the last
                // argument, where the other GET overloads pass true.
                if (tls12HttpGet != null)
                    return tls12HttpGet(formUrl, 30000, null, false);
            }

            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader reader = null;
            try
            {
                CookieContainer cookie = new CookieContainer();
                request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Proxy = null;
                request.Method = "GET";
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                // A null contentType leaves the Content-Type header unset on this request.
                request.ContentType = contentType;
                request.UserAgent = UserAgent;
                request.CookieContainer = cookie;
                response = (HttpWebResponse)request.GetResponse();
                Encoding charset = Encoding.UTF8;
                if (!string.IsNullOrEmpty(response.CharacterSet))
                {
                    try
                    {
                        charset = System.Text.Encoding.GetEncoding(response.CharacterSet);
                    }
                    catch
                    {
                        charset = Encoding.UTF8;
                    }
                }
                reader = new StreamReader(response.GetResponseStream(), charset);
                string result = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                response.Close();
                request.Abort();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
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
        /// Sends a GET with bearer authorization and returns the body. The same header is built on
        /// both paths.
        /// </summary>
        public static string _168GetHttp(string formUrl, string authcode, bool httpsTls)
        {
            if (httpsTls && tls12HttpGet != null)
            {
                Dictionary<string, string> headers = null;
                headers = new Dictionary<string, string>();
                // The value is "Bearer " followed by the code, so "abc" gives "Bearer abc". A null
                // authcode concatenates as empty and gives "Bearer " alone.
                headers["Authorization"] = "Bearer " + authcode;
                return tls12HttpGet(formUrl, 30000, headers, true);
            }
            try
            {
                CookieContainer cookie = new CookieContainer();
                HttpWebRequest request = WebRequest.Create(formUrl) as HttpWebRequest;
                request.Proxy = null;

                request.Method = "GET";
                request.KeepAlive = false;
                request.Headers["Authorization"] = "Bearer " + authcode;
                request.AllowAutoRedirect = true;
                // This method sends application/json as its Content-Type and sets no User-Agent,
                // unlike the GET overloads above.
                request.ContentType = "application/json";
                request.CookieContainer = cookie;

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                string html;

                // The using block disposes the reader even if ReadToEnd throws. The response is
                // closed only on the success path inside it.
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // The reader is built without an encoding, so it uses StreamReader's default
                    // UTF-8 with byte-order-mark detection.
                    html = reader.ReadToEnd();
                    response.Close();
                    reader.Close();
                }
                return html;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts a form body in the caller's encoding and puts the reply in result. It returns true
        /// on success and rethrows any error.
        /// </summary>
        public static bool PostWebRequest(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result,
                                                                                                                bool httpsTls)
        {
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    // Unlike the first PostWebRequest, the delegate here receives the caller's
                    // encoding and no headers.
                    result = tls12HtttPost(postUrl, paramData, "application/x-www-form-urlencoded", dataEncode, null, false, null, null);
                    return true;
                }
            }

            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Method = "POST";
                request.Proxy = null;
                // Turning off Expect: 100-continue sends the body at once, without waiting for an
                // interim 100 response. The setting is on the ServicePoint for this host, so later
                // requests to the same host share it.
                request.ServicePoint.Expect100Continue = false;
                request.ContentType = ContentType;
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                // The reply is decoded with the same encoding as the request body, not with the
                // server's declared charset.
                var srReader = new StreamReader(response.GetResponseStream(), dataEncode);
                result = srReader.ReadToEnd();
                srReader.Close();
                request.Abort();
                response.Close();
                stream.Close();
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// A form POST on the direct path, as the form below with httpsTls false.
        /// </summary>
        public static string PostWebRequest(string postUrl, string paramData, Encoding dataEncode)
        {
            return PostWebRequest(postUrl, paramData, dataEncode, false);
        }

        /// <summary>
        /// The content type defaults to a form body but can be overridden. The caller's encoding is
        /// used for the body and the reply on both paths.
        /// </summary>
        public static string PostWebRequest(string postUrl, string paramData, Encoding dataEncode, bool httpsTls,
                                                          string contentType = "application/x-www-form-urlencoded")
        {
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    // The delegate receives the caller's content type and encoding, no headers,
                    // and false with two nulls.
                    return tls12HtttPost(postUrl, paramData, contentType, dataEncode, null, false, null, null);
                }
            }
            HttpWebRequest request = null;
            Stream stream = null;
            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Method = "POST";
                request.Proxy = null;
                // A fixed three-minute timeout applies to the direct path only.
                request.Timeout = 180000;
                request.ServicePoint.Expect100Continue = false;
                request.ContentType = contentType;
                // The length is the encoded byte count. For example, "x=1" in UTF-8 is 3 bytes.
                request.ContentLength = postData.Length;
                stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var srReader = new StreamReader(response.GetResponseStream(), dataEncode);
                string result = srReader.ReadToEnd();
                srReader.Close();
                request.Abort();
                response.Close();
                stream.Close();
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// This overload adds caller headers to the POST on both paths. The content type defaults
        /// to a form body.
        /// </summary>
        public static string PostWebRequest(string postUrl, string paramData, Dictionary<string, string> headers, Encoding dataEncode, bool httpsTls, string contentType = "application/x-www-form-urlencoded")
        {
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    return tls12HtttPost(postUrl, paramData, contentType, dataEncode, headers, false, null, null);
                }
            }
            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                // Headers are copied one by one before Method and ContentType are set. A null or
                // empty dictionary skips the loop.
                if (headers != null && headers.Count > 0)
                {
                    foreach (var header in headers)
                    {
                        request.Headers.Add(header.Key, header.Value);
                    }
                }
                request.Method = "POST";
                request.Proxy = null;
                request.ServicePoint.Expect100Continue = false;
                request.ContentType = contentType;
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var srReader = new StreamReader(response.GetResponseStream(), dataEncode);
                string result = srReader.ReadToEnd();
                srReader.Close();
                request.Abort();
                response.Close();
                stream.Close();
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// The content type is required here and has no default. The caller's encoding is used for
        /// the body and the reply.
        /// </summary>
        public static string PostWebRequest(string postUrl, string paramData, string contentType, Encoding dataEncode, bool httpsTls)
        {
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    return tls12HtttPost(postUrl, paramData, contentType, dataEncode, null, false, null, null);
                }
            }
            HttpWebRequest request = null;
            Stream stream = null;
            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                // The URL is lowercased before the check, so the match ignores case. Only URLs
                // containing this host fragment are switched to HTTP/1.0; all others keep the
                // default version.
                if (postUrl.ToLower().Contains("http10-gateway.example"))
                {
                    request.ProtocolVersion = HttpVersion.Version10;
                }
                //Post
                request.Method = "POST";
                request.Proxy = null;
                request.ServicePoint.Expect100Continue = false;
                request.ContentType = contentType;
                request.ContentLength = postData.Length;
                stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var srReader = new StreamReader(response.GetResponseStream(), dataEncode);
                string result = srReader.ReadToEnd();
                srReader.Close();
                request.Abort();
                response.Close();
                stream.Close();
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// HTTP POST PARA
        /// </summary>
        /// <param name="post_url"></param>
        /// <param name="post_data"></param>
        /// <param name="message"></param>
        /// <param name="result"></param>
        /// <param name="encoding"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        public static bool HttpWebRequestPost(string post_url, string param_data, ref string message, ref string result, Encoding encoding = null, Dictionary<string, string> headers = null)
        {
            // A null encoding becomes UTF-8 before the text is converted. The byte-array overload
            // then does the request work.
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }
            // This conversion is outside any try block, so a null param_data throws here instead
            // of returning false.
            byte[] post_data = encoding.GetBytes(param_data);
            return HttpWebRequestPost(post_url, post_data, ref message, ref result, encoding, headers);
        }

        /// <summary>
        /// This is the only POST that catches every error on its direct path and reports it through
        /// message and the return value. It has no delegate path.
        /// </summary>
        public static bool HttpWebRequestPost(string post_url, byte[] data, ref string message, ref string result, Encoding encoding = null, Dictionary<string, string> headers = null)
        {
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream stream = null;
            StreamReader srReader = null;
            try
            {
                // The bytes are sent exactly as given. The encoding argument is used only to
                // decode the reply.
                byte[] postData = data;
                request = (HttpWebRequest)WebRequest.Create(new Uri(post_url));
                request.Method = "POST";
                request.Proxy = null;
                if (headers != null && headers.Count > 0)
                {
                    foreach (var header in headers)
                    {
                        request.Headers.Add(header.Key, header.Value);
                    }
                }
                // These ServicePoint settings apply to the connection group for this host, so
                // later requests to the same host share them.
                request.ServicePoint.Expect100Continue = false;
                // With Nagle's algorithm off, small writes go out immediately instead of waiting
                // to be combined with later data.
                request.ServicePoint.UseNagleAlgorithm = false;
                // This raises the per-host connection limit for this host's ServicePoint above the
                // process-wide 1024 set in ConfigHttpsProtocols.
                request.ServicePoint.ConnectionLimit = 65500;
                // With buffering off, the body is written straight to the connection. That is why
                // ContentLength must be known before GetRequestStream is called.
                request.AllowWriteStreamBuffering = false;
                request.ContentType = ContentType;
                // A null data array throws at this line inside the try. The method then returns
                // false, and message holds the exception text.
                request.ContentLength = postData.Length;
                stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                response = (HttpWebResponse)request.GetResponse();
                srReader = new StreamReader(response.GetResponseStream(), encoding);
                result = srReader.ReadToEnd();
                srReader.Close();
                srReader.Dispose();
                stream.Close();
                stream.Dispose();
                response.Close();
                request.Abort();
                return true;
            }
            catch (Exception err)
            {
                // Only the exception's Message is kept. result keeps whatever it held before the
                // failure.
                message = err.Message;
                return false;
            }
            finally
            {
                // The finally block releases whatever was created, also after a failure. Releasing
                // objects that were already closed on the success path has no further effect.
                if (srReader != null)
                {
                    srReader.Close();
                    srReader.Dispose();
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
        /// The routing here depends on both flag values. When httpsTls is true, the TLS 1.2
        /// delegate is used if it exists. When httpsTls is false, sslHtttPost is used if it exists.
        /// In either case the method falls back to the direct request.
        /// </summary>
        public static bool PostWebRequest(string postUrl, string paramData, Encoding dataEncode, ref string result, bool httpsTls)
        {
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    result = tls12HtttPost(postUrl, paramData, ContentType, dataEncode, null, false, null, null);
                    return true;
                }
            }
            else
            {
                if (sslHtttPost != null)
                {
                    // The second delegate receives the same arguments as the first one would: the
                    // form content type, the caller's encoding, no headers, false, and two nulls.
                    result = sslHtttPost(postUrl, paramData, ContentType, dataEncode, null, false, null, null);
                    return true;
                }
            }

            // This direct path has no try block, so encoding and network errors propagate straight
            // to the caller.
            byte[] postData = dataEncode.GetBytes(paramData);

            var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
            request.Proxy = null;
            request.Method = "POST";
            request.ContentType = ContentType;
            request.ContentLength = postData.Length;
            request.KeepAlive = false;
            Stream stream = request.GetRequestStream();
            stream.Write(postData, 0, postData.Length);
            stream.Close();
            var response = (HttpWebResponse)request.GetResponse();
            var srReader = new StreamReader(response.GetResponseStream(), dataEncode);
            result = srReader.ReadToEnd();
            srReader.Close();
            stream.Close();
            request.Abort();
            response.Close();
            return true;
        }

        /// <summary>
        /// jsbank
        /// </summary>
        /// <param name="postUrl"></param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode"></param>
        /// <param name="result"></param>
        /// <param name="httpsTls"></param>
        /// <returns></returns>
        public static bool PostWebRequestJSBank(string postUrl, string paramData, Encoding dataEncode, ref string result, bool httpsTls)
        {
            // This is a form POST in the caller's encoding. Apart from the absence of a KeepAlive
            // setting, it does the same as the PostWebRequest overload above.
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    result = tls12HtttPost(postUrl, paramData, "application/x-www-form-urlencoded", dataEncode, null, false, null, null);
                    return true;
                }
            }

            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                // The reply is decoded with the caller's encoding.
                var strReader = new StreamReader(response.GetResponseStream(), dataEncode);
                result = strReader.ReadToEnd();
                strReader.Close();
                stream.Close();
                response.Close();
                request.Abort();
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// It is the same as PostWebRequestJSBank but sends application/json on both paths.
        /// </summary>
        public static bool PostWebRequests(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            if (httpsTls)
            {
                if (tls12HtttPost != null)
                {
                    result = tls12HtttPost(postUrl, paramData, "application/json", dataEncode, null, false, null, null);
                    return true;
                }
            }

            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.ContentType = "application/json";
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var strReader = new StreamReader(response.GetResponseStream(), dataEncode);
                result = strReader.ReadToEnd();
                strReader.Close();
                stream.Close();
                response.Close();
                request.Abort();
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #region 优畅充

        public static bool Best2PayPostWebRequests(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            // The certificate path is the application base directory followed by a relative file
            // name. Both paths use it.
            string path = AppDomain.CurrentDomain.BaseDirectory + ("omsca/O10009400002.cer");
            if (httpsTls && tls12HtttPost != null)
            {
                // The delegate's seventh argument is a JSON text of a ClientCertOption holding the
                // certificate path, and its eighth is application/json. On the direct path below,
                // application/json is also the Accept value.
                result = tls12HtttPost(postUrl, paramData, "application/json", dataEncode, null, false, JsonTools.ObjectToJson(new ClientCertOption { CertPath = path }), "application/json");
                return true;
            }

            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                // The certificate file is read when this object is built. A missing or unreadable
                // file throws here, before any request is sent.
                X509Certificate cer = new X509Certificate(path);
                request.ClientCertificates.Add(cer);
                request.KeepAlive = false;
                // Redirects are not followed, so only the first response from the URL is used.
                request.AllowAutoRedirect = false;
                request.UserAgent = UserAgent;
                request.ContentType = "application/json";
                request.Accept = "application/json";
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var strReader = new StreamReader(response.GetResponseStream(), dataEncode);
                result = strReader.ReadToEnd();
                strReader.Close();
                stream.Close();
                response.Close();
                request.Abort();
                return true;
            }
            catch (WebException e)
            {
                // For an HTTP error status, the error body is read to its end, and then the same
                // WebException is rethrown. The caller never receives the error body.
                if (e.Response != null)
                {
                    var reader = new StreamReader(((HttpWebResponse)e.Response).GetResponseStream());
                    reader.ReadToEnd();
                }
                throw e;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region 优畅充3
        /// <summary>
        /// Posts a form body with Accept set to application/json and no client certificate. Both
        /// paths are covered.
        /// </summary>
        public static bool Best3PayPostWebRequests(string postUrl, string paramData, Encoding dataEncode, ref string message, ref string result, bool httpsTls)
        {
            if (httpsTls && tls12HtttPost != null)
            {
                // The delegate gets null for the seventh argument and application/json for the
                // eighth, the reverse of Best2PayPostWebRequests.
                result = tls12HtttPost(postUrl, paramData, "application/x-www-form-urlencoded", dataEncode, null, false, null, "application/json");
                return true;
            }

            try
            {
                byte[] postData = dataEncode.GetBytes(paramData);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Proxy = null;
                request.Method = "POST";
                request.KeepAlive = false;
                request.AllowAutoRedirect = false;
                request.UserAgent = UserAgent;
                request.ContentType = "application/x-www-form-urlencoded";
                request.Accept = "application/json";
                request.ContentLength = postData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(postData, 0, postData.Length);
                stream.Close();
                var response = (HttpWebResponse)request.GetResponse();
                var strReader = new StreamReader(response.GetResponseStream(), dataEncode);
                result = strReader.ReadToEnd();
                strReader.Close();
                stream.Close();
                response.Close();
                request.Abort();
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region hwjzf
        /// <summary>
        /// PostHttp
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramData"></param>
        /// <param name="message"></param>
        /// <param name="result"></param>
        /// <param name="httpsTls"></param>
        /// <returns></returns>
        public static bool HwjzfPostHttp(string url, string paramData, ref string message, ref string result, bool httpsTls)
        {
            // The certificate file is checked before routing. A missing file therefore returns
            // false even when the delegate path would have been used.
            string path = AppDomain.CurrentDomain.BaseDirectory + ("hwjzfca/hwjzfca.cer");
            if (!File.Exists(path))
            {
                // message gets a fixed error text, and result is left unchanged.
                message = "合纬金柘富异常，没有证书文件。";
                return false;
            }

            if (httpsTls && tls12HtttPost != null)
            {
                // The delegate gets the form content type, UTF-8, and the certificate path packed
                // as ClientCertOption JSON.
                result = tls12HtttPost(url, paramData, ContentType, Encoding.UTF8, null, false, JsonTools.ObjectToJson(new ClientCertOption { CertPath = path }), null);
                return true;
            }
            try
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(paramData);
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Proxy = null;

                // The file is attached as a client certificate for the TLS handshake.
                X509Certificate cer = new X509Certificate(path);
                httpWebRequest.ClientCertificates.Add(cer);

                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = ContentType;
                httpWebRequest.ContentLength = bytes.Length;
                Stream requestStream = httpWebRequest.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                // Only the response stream is kept, and the response itself is not closed here.
                Stream responseStream = ((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream();
                // With true, the reader picks its encoding from a byte order mark and otherwise
                // reads UTF-8.
                StreamReader streamReader = new StreamReader(responseStream, true);
                char[] buffer = new char[1024];
                StringBuilder builder = new StringBuilder();
                int count;
                // The reply is read in 1024-character chunks, and result is updated after each
                // chunk. An empty reply leaves result with the caller's value, and the method
                // still returns true.
                while ((count = streamReader.Read(buffer, 0, 1024)) > 0)
                {
                    builder.Append(buffer, 0, count);
                    result = builder.ToString();
                }
                httpWebRequest.Abort();
                return true;
            }
            catch (Exception ex)
            {
                // Unlike HttpWebRequestPost, message gets the full ToString text, including the
                // exception type and stack trace.
                message = ex.ToString();
                return false;
            }
        }
        #endregion


        /// <summary>
        /// Server certificate check installed process-wide by ConfigHttpsProtocols. A certificate
        /// is accepted only when the chain and name checks report no error. An expired or
        /// mismatched certificate yields a non-None value, so the request fails with a
        /// WebException.
        /// </summary>
        static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Each resource is released inside its own try block, so a failure on one does not stop
        /// the others. Null arguments are skipped. The order is stream, reader, request abort, then
        /// response close.
        /// </summary>
        private static void DisposeResources(object stream, object request, object sr, object resp)
        {
            try
            {
                if (stream != null)
                {
                    ((Stream)stream).Dispose();
                }
            }
            catch { }
            try
            {
                if (sr != null)
                {
                    ((TextReader)sr).Dispose();//关闭流读取
                }
            }
            catch { }
            try
            {
                if (request != null)
                {
                    ((WebRequest)request).Abort();
                }
            }
            catch { }
            try
            {
                if (resp != null)
                {
                    ((WebResponse)resp).Close();
                }
            }
            catch { }
        }
        #endregion
    }
}
