// Stand-in for the Alipay SDK's DefaultAopClient (Aop.Api); not the vendor's code. Execute builds the public gateway parameters (app_id, method, format, charset,
// sign_type, timestamp, version, app_auth_token, biz_content), signs the sorted "k=v&..." text
// with the merchant's RSA private key (RSA2 = SHA256withRSA, RSA = SHA1withRSA), posts them to the
// server URL (multipart when the request carries files), and reads the "<method>_response" node
// (or "error_response") of the JSON reply into the response; when an Alipay public key is set,
// a reply carrying "sign" must verify against the exact text of that node.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Aop.Api.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Aop.Api
{
    public class DefaultAopClient : IAopClient
    {
        private readonly string serverUrl;
        private readonly string appId;
        private readonly string privateKeyPem;
        private readonly string format;
        private readonly string version;
        private readonly string signType;
        private readonly string alipayPublicKey;
        private readonly string charset;
        private int timeout = 100000;

        private static readonly JsonSerializer Reader = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() },
            MissingMemberHandling = MissingMemberHandling.Ignore,
        });

        public DefaultAopClient(string serverUrl, string appId, string privateKeyPem, string format, string version, string signType, string alipayPublicKey, string charset)
        {
            this.serverUrl = serverUrl;
            this.appId = appId;
            this.privateKeyPem = privateKeyPem;
            this.format = string.IsNullOrEmpty(format) ? "json" : format;
            this.version = string.IsNullOrEmpty(version) ? "1.0" : version;
            this.signType = string.IsNullOrEmpty(signType) ? "RSA2" : signType;
            this.alipayPublicKey = alipayPublicKey;
            this.charset = string.IsNullOrEmpty(charset) ? "utf-8" : charset;
        }

        /// <summary>Time-out of one gateway call, in milliseconds.</summary>
        public void SetTimeout(int timeout)
        {
            this.timeout = timeout;
        }

        public T Execute<T>(IAopRequest<T> request) where T : AopResponse
        {
            return Execute(request, null, null);
        }

        public T Execute<T>(IAopRequest<T> request, string accessToken) where T : AopResponse
        {
            return Execute(request, accessToken, null);
        }

        public T Execute<T>(IAopRequest<T> request, string accessToken, string appAuthToken) where T : AopResponse
        {
            var apiName = request.GetApiName();
            var parameters = BuildSignedParameters(apiName, request.GetParameters(), accessToken, appAuthToken);
            var files = request.GetFileParameters();
            string body = (files != null && files.Count > 0)
                ? PostMultipart(parameters, files)
                : PostForm(parameters);
            return ParseResponse<T>(body, apiName);
        }

        internal SortedDictionary<string, string> BuildSignedParameters(string apiName, IDictionary<string, string> requestParameters, string accessToken, string appAuthToken)
        {
            // Unlike the SDK's client, no alipay_sdk, notify_url, return_url, prod_code or
            // terminal parameters are added here; only the ones set below are sent and signed.
            var p = new SortedDictionary<string, string>(StringComparer.Ordinal);
            p["app_id"] = appId;
            p["method"] = apiName;
            p["format"] = format;
            p["charset"] = charset;
            p["sign_type"] = signType;
            p["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            p["version"] = version;
            if (!string.IsNullOrEmpty(accessToken))
                p["auth_token"] = accessToken;
            if (!string.IsNullOrEmpty(appAuthToken))
                p["app_auth_token"] = appAuthToken;
            if (requestParameters != null)
                foreach (var kv in requestParameters)
                    if (!string.IsNullOrEmpty(kv.Value))
                        p[kv.Key] = kv.Value;
            p["sign"] = AopSignature.Sign(SignContent(p), privateKeyPem, charset, signType);
            return p;
        }

        /// <summary>The text that is signed: non-empty parameters sorted by name, "k=v" joined by "&amp;".</summary>
        public static string SignContent(IDictionary<string, string> parameters)
        {
            return string.Join("&", parameters
                .Where(kv => kv.Key != "sign" && !string.IsNullOrEmpty(kv.Value))
                .OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .Select(kv => kv.Key + "=" + kv.Value));
        }

        internal T ParseResponse<T>(string body, string apiName) where T : AopResponse
        {
            var nodeName = apiName.Replace('.', '_') + "_response";
            JObject root;
            try
            {
                root = JObject.Parse(body);
            }
            catch (JsonException ex)
            {
                throw new AopException("reply is not JSON: " + body, ex);
            }
            var node = root[nodeName] ?? root["error_response"];
            T rsp = node != null && node.Type == JTokenType.Object
                ? node.ToObject<T>(Reader)
                : Activator.CreateInstance<T>();
            rsp.Body = body;

            var sign = (string)root["sign"];
            // A reply that carries no "sign" is accepted here without any check, whereas the SDK's
            // own check rejects a non-error reply whose sign is empty once an Alipay public key is
            // set.
            if (!string.IsNullOrEmpty(alipayPublicKey) && !string.IsNullOrEmpty(sign) && node != null)
            {
                var signed = NodeText(body, root[nodeName] != null ? nodeName : "error_response");
                // A failed check throws at once; the SDK's own check tries again with every "\/"
                // in the signed text turned into "/" before it gives up.
                if (signed == null || !AopSignature.Verify(signed, sign, alipayPublicKey, charset, signType))
                    throw new AopException("sign check fail: check the Alipay public key and the reply " + body);
            }
            return rsp;
        }

        /// <summary>The exact text of the object that follows "name": in the reply (the signed part).</summary>
        internal static string NodeText(string body, string name)
        {
            int i = body.IndexOf("\"" + name + "\"", StringComparison.Ordinal);
            if (i < 0) return null;
            i = body.IndexOf('{', i + name.Length + 2);
            if (i < 0) return null;
            int depth = 0;
            bool inString = false;
            for (int j = i; j < body.Length; j++)
            {
                char c = body[j];
                if (inString)
                {
                    if (c == '\\') j++;
                    else if (c == '"') inString = false;
                    continue;
                }
                if (c == '"') inString = true;
                else if (c == '{') depth++;
                else if (c == '}' && --depth == 0) return body.Substring(i, j - i + 1);
            }
            return null;
        }

        private HttpWebRequest CreateRequest(string contentType)
        {
            var req = (HttpWebRequest)WebRequest.Create(serverUrl);
            req.Method = "POST";
            req.Timeout = timeout;
            req.ReadWriteTimeout = timeout;
            req.ContentType = contentType;
            return req;
        }

        private string PostForm(IDictionary<string, string> parameters)
        {
            var enc = Encoding.GetEncoding(charset);
            var form = string.Join("&", parameters.Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value, enc)));
            var data = enc.GetBytes(form);
            var req = CreateRequest("application/x-www-form-urlencoded;charset=" + charset);
            using (var s = req.GetRequestStream())
                s.Write(data, 0, data.Length);
            return ReadReply(req, enc);
        }

        private string PostMultipart(IDictionary<string, string> parameters, IDictionary<string, FileItem> files)
        {
            var enc = Encoding.GetEncoding(charset);
            var boundary = "----" + Guid.NewGuid().ToString("N");
            var req = CreateRequest("multipart/form-data;charset=" + charset + ";boundary=" + boundary);
            using (var s = req.GetRequestStream())
            {
                foreach (var kv in parameters)
                {
                    Write(s, enc, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\nContent-Type: text/plain\r\n\r\n" + kv.Value + "\r\n");
                }
                foreach (var kv in files)
                {
                    Write(s, enc, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"; filename=\"" + kv.Value.FileName + "\"\r\nContent-Type: " + kv.Value.MimeType + "\r\n\r\n");
                    var content = kv.Value.Content;
                    s.Write(content, 0, content.Length);
                    Write(s, enc, "\r\n");
                }
                Write(s, enc, "--" + boundary + "--\r\n");
            }
            return ReadReply(req, enc);
        }

        private static void Write(Stream s, Encoding enc, string text)
        {
            var b = enc.GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        private static string ReadReply(HttpWebRequest req, Encoding enc)
        {
            HttpWebResponse rsp;
            try
            {
                rsp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // A non-success HTTP status gives its reply body back for parsing here, while the
                // SDK's own web helper lets the WebException through to the caller.
                rsp = (HttpWebResponse)ex.Response;
            }
            using (rsp)
            using (var reader = new StreamReader(rsp.GetResponseStream(), enc))
                return reader.ReadToEnd();
        }
    }
}
