/*
 * Wraps the HttpUtility GET and POST helpers behind one shared instance, passing the same value
 * 6000 as the last numeric argument on every call. Each typed overload calls its string
 * counterpart and then turns the response body into TResult with Json.NET. The PostJsonAsync
 * overloads that take a TRequest serialize it to JSON first. Form posts build a key=value body
 * joined by ampersands, JSON posts send the given text, and the bodyless PostAsync sends no
 * content. Get is the only synchronous call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Ixdenex.Abstracts.Http
{
    /// <summary>
    /// HttpClient辅助类。
    /// </summary>
    public class HttpClientService
    {
        /// <summary>
        /// The private constructor and the static initializer make this the single instance. The
        /// class has no instance fields, so callers share it without any per-call state.
        /// </summary>
        private HttpClientService() { }
        private static HttpClientService instance = new HttpClientService();
        public static HttpClientService Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Uses Json.NET default settings, so JSON property names follow the .NET member names
        /// unless attributes on the type say otherwise.
        /// </summary>
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static TResult Deserialize<TResult>(string json)
        {
            return JsonConvert.DeserializeObject<TResult>(json);
        }

        /// <summary>
        /// 发送Get请求，并以UTF8的编码方式将返回的内容解码为字符串。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <param name="headers">请求头</param>
        /// <returns>返回的内容</returns>
        public string Get(string uri, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            return HttpUtility.HttpGet(uri, headers, 6000);
        }

        public TResult Get<TResult>(string uri, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            // Blocks until the text arrives, then deserializes it. A body that is not valid JSON
            // for TResult makes Json.NET throw.
            string str = this.Get(uri, headers);
            return Deserialize<TResult>(str);
        }

        /// <summary>
        /// 异步发送Get请求，并以UTF8的编码方式将返回的内容解码为字符串。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <returns>返回的内容</returns>
        public async Task<string> GetAsync(string uri, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            return await HttpUtility.HttpGetAsync(uri, headers, 6000);
        }

        public async Task<TResult> GetAsync<TResult>(string uri, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            string str = await this.GetAsync(uri, headers);
            return Deserialize<TResult>(str);
        }


        /// <summary>
        /// 异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <returns>返回的内容</returns>
        public async Task<string> PostAsync(string uri)
        {
            // Sends null as the body and null as the headers, yet still declares the form content
            // type.
            return await HttpUtility.HttpPostAsync(uri, null, null, 6000, "application/x-www-form-urlencoded;charset=utf-8");
        }
        /// <summary>
        /// 异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <returns>返回的内容</returns>
        public async Task<TResult> PostAsync<TResult>(string uri)
        {
            string str = await this.PostAsync(uri);
            return Deserialize<TResult>(str);
        }

        /// <summary>
        /// 以Form表单的形式异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <param name="formData">请求的内容</param>
        /// <returns>返回的内容</returns>
        public async Task<string> PostFormAsync(string uri, IEnumerable<KeyValuePair<string, string>> formData, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            // Pairs are concatenated as given, with no encoding in this method. For {a:1, b:2} the
            // loop yields "a=1&b=2", because count adds "&" only before the second and later
            // pairs. An empty formData posts an empty string.
            string str = string.Empty;
            int count = 0;
            foreach (var kv in formData)
            {
                if (count > 0)
                {
                    str = str + "&";
                }
                str = str + kv.Key + "=" + kv.Value;
                count++;
            }

            return await HttpUtility.HttpPostAsync(uri, str, headers, 6000, "application/x-www-form-urlencoded;charset=utf-8");
        }


        /// <summary>
        /// 以Form表单的形式异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <param name="formData">请求的内容</param>
        /// <returns>返回的内容</returns>
        public async Task<TResult> PostFormAsync<TResult>(string uri, IEnumerable<KeyValuePair<string, string>> formData, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            string str = await PostFormAsync(uri, formData, headers);
            return Deserialize<TResult>(str);
        }

        /// <summary>
        /// 以Json的形式异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <param name="json">请求的内容</param>
        /// <returns>返回的内容</returns>
        public async Task<string> PostJsonAsync(string uri, string json, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            return await HttpUtility.HttpPostAsync(uri, json, headers, 6000, "application/json;charset=utf-8");
        }

        /// <summary>
        /// 以Json的形式异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <param name="json">请求的内容</param>
        /// <returns>返回的内容</returns>
        public async Task<TResult> PostJsonAsync<TResult>(string uri, string json, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            string str = await PostJsonAsync(uri, json, headers);
            return Deserialize<TResult>(str);
        }

        /// <summary>
        /// Returns the inner task without awaiting it. A string argument binds to the non-generic
        /// overload above instead of this one, so raw JSON text is not serialized again.
        /// </summary>
        public Task<string> PostJsonAsync<TRequest>(string uri, TRequest data, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            string json = Serialize(data);
            return PostJsonAsync(uri, json, headers);
        }

        /// <summary>
        /// 以Json的形式异步发送Post请求。
        /// </summary>
        /// <param name="uri">请求的uri</param>
        /// <param name="data">请求的内容</param>
        /// <returns>返回的内容</returns>
        public async Task<TResult> PostJsonAsync<TRequest, TResult>(string uri, TRequest data, IEnumerable<KeyValuePair<string, string>> headers = null)
        {
            // Here data has the static type TRequest, so this call binds to the serializing
            // overload even when TRequest is string. A JSON string passed here is therefore sent
            // as a quoted JSON string literal.
            string str = await PostJsonAsync(uri, data, headers);
            return Deserialize<TResult>(str);
        }
    }
}
