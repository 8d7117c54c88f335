/*
 * Runs the helpers of Ixdenex.Global (HTTP posting, RSA, JSON, barcodes) against servers on
 * loopback. LoopbackHttpServer binds an HttpListener to a free port and records every request's
 * method, content type and body in Seen. It answers through the handler that each test passes in,
 * and tests assert on Seen or on values their handler captured after the client call returns. The
 * TLS-callback test swaps a static hook inside HttpHelper and clears it in finally, so posts made
 * later in the process go out directly again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.Global;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Store.Tests
{
    /// <summary>One loopback HTTP server on 127.0.0.1 that answers each request through a handler.</summary>
    internal sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        /// <summary>
        /// One entry per request, formatted as "METHOD content-type body", appended by the serving
        /// task under a lock on the list itself.
        /// </summary>
        public readonly List<string> Seen = new List<string>();

        /// <summary>
        /// The handler gets the request, its body already read as UTF-8, and the response, so it
        /// can set headers such as ContentType. The bytes it returns become the whole reply.
        /// </summary>
        public LoopbackHttpServer(Func<HttpListenerRequest, string, HttpListenerResponse, byte[]> handler)
        {
            Url = "http://127.0.0.1:" + TestSupport.FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // Requests are served one after another on a single background task. The loop ends
            // when Stop or Close makes GetContext throw.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    string body;
                    // The body is read before the handler runs, so the handler sees it as a string
                    // and the request stream is already consumed.
                    using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                    lock (Seen) Seen.Add(ctx.Request.HttpMethod + " " + ctx.Request.ContentType + " " + body);
                    byte[] reply = handler(ctx.Request, body, ctx.Response);
                    // Setting ContentLength64 before writing sends a fixed-length reply rather
                    // than a chunked one.
                    ctx.Response.ContentLength64 = reply.Length;
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            // Stopping makes the pending GetContext throw, which ends the serving task. Errors
            // during shutdown are swallowed.
            try { listener.Stop(); listener.Close(); } catch { }
        }
    }

    public class IxdenexGlobalTests
    {
        [Fact]
        public void PayHttpService_PostsEncodedBodyAndHeaders_AndReturnsReply()
        {
            string sign = null;
            long length = -1;
            using (var server = new LoopbackHttpServer((req, body, resp) =>
            {
                sign = req.Headers["X-Sign"];
                length = req.ContentLength64;
                return Encoding.UTF8.GetBytes("paid:" + body);
            }))
            {
                // The body holds non-ASCII text, so the asserted Content-Length is its UTF-8 byte
                // count, not its character count: the two Han characters take 3 bytes each, plus
                // "=" and "1", giving 8 bytes for 4 characters.
                var request = new PayHttpRequest(false, server.Url + "pay", "金额=1", "application/x-www-form-urlencoded")
                {
                    Headers = new Dictionary<string, string> { { "X-Sign", "abc" } },
                    ConnectionTimeout = 5000,
                    ResponseTimeout = 5000
                };

                // HttpPost returns a PayHttpResponse in every case shown here rather than
                // throwing. Failures are reported through Status and Exception.
                PayHttpResponse resp = PayHttpService.HttpPost(request);

                Assert.Equal(PayHttpStatus.Succed, resp.Status);
                Assert.Equal("paid:金额=1", resp.Response);
                Assert.Equal("abc", sign);
                Assert.Equal(Encoding.UTF8.GetByteCount("金额=1"), length);
            }
        }

        [Fact]
        public void PayHttpService_RefusedPort_IsConnectError()
        {
            // The test relies on nothing listening on this port, so the connection fails before
            // any byte of the request is sent, and no response text exists.
            var request = new PayHttpRequest(true, "http://127.0.0.1:" + TestSupport.FreePort() + "/q", "a=1", "text/plain")
            {
                ConnectionTimeout = 5000
            };

            PayHttpResponse resp = PayHttpService.HttpPost(request);

            Assert.Equal(PayHttpStatus.ConnectError, resp.Status);
            Assert.NotNull(resp.Exception);
            Assert.Null(resp.Response);
        }

        // The server takes the whole body and answers nothing in time: the request went out, so
        // the failure is no connect error.
        [Fact]
        public void PayHttpService_ServerGotTheBodyButTheReplyTimesOut_IsSendError()
        {
            // A raw TcpListener on port 0 lets the OS choose the port. Unlike HttpListener, it can
            // read the whole request and then keep silent.
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var serve = Task.Run(() =>
            {
                using (var peer = listener.AcceptSocket())
                {
                    var seen = new StringBuilder();
                    var buf = new byte[1024];
                    // Receives until the collected text ends with the body "a=1" or the peer
                    // closes (n becomes 0). n starts at 1 so the first Receive runs. This shows
                    // the full request arrived before the client timed out.
                    for (int n = 1; n > 0 && !seen.ToString().EndsWith("a=1"); seen.Append(Encoding.UTF8.GetString(buf, 0, n))) n = peer.Receive(buf);
                    // Holding the socket open for 1500 ms outlasts the 500 ms ResponseTimeout, so
                    // the client gives up while the connection is still alive.
                    System.Threading.Thread.Sleep(1500);
                }
            });
            var request = new PayHttpRequest(false, "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/pay", "a=1", "text/plain")
            {
                ConnectionTimeout = 5000,
                ResponseTimeout = 500
            };

            PayHttpResponse resp = PayHttpService.HttpPost(request);

            // Waiting for the server task lets its socket close before the listener stops and the
            // status is checked.
            serve.Wait();
            listener.Stop();
            Assert.Equal(PayHttpStatus.SendError, resp.Status);
        }

        [Fact]
        public void HttpHelper_PostWebRequest_GoesDirectUntilTlsCallbackIsSet()
        {
            using (var server = new LoopbackHttpServer((req, body, resp) => Encoding.UTF8.GetBytes(req.Headers["providerToken"] + "|" + body)))
            {
                string result = null;
                // The last argument is httpsTls. With no callback installed, the post reaches the
                // loopback server, which echoes the providerToken header and the body, giving
                // "tok|x=1".
                Assert.True(HttpHelper.PostWebRequest(server.Url + "p", "x=1", "tok", ref result, true));
                Assert.Equal("tok|x=1", result);

                string seenUrl = null;
                Dictionary<string, string> seenHeaders = null;
                // InitCallback installs a process-wide hook. This lambda records the URL and
                // headers and replies "via-callback" without touching the network.
                HttpHelper.InitCallback((url, body, ct, enc, headers, cookies, cert, accept) =>
                {
                    seenUrl = url;
                    seenHeaders = headers;
                    return "via-callback";
                }, null, null, null);
                try
                {
                    // With the hook set and httpsTls true, the request goes through the hook, so
                    // the server does not see it.
                    Assert.True(HttpHelper.PostWebRequest(server.Url + "p", "x=2", "tok2", ref result, true));
                    Assert.Equal("via-callback", result);
                    Assert.Equal(server.Url + "p", seenUrl);
                    Assert.Equal("tok2", seenHeaders["providerToken"]);

                    // Without httpsTls the callback is passed by and the request goes out itself.
                    Assert.Equal("|y=3", HttpHelper.PostWebRequest(server.Url + "p", "y=3", Encoding.UTF8, false));
                }
                finally
                {
                    // Clearing the hook restores direct posts for any later code in the process
                    // that uses the static HttpHelper.
                    HttpHelper.InitCallback(null, null, null, null);
                }
                // Exactly two requests reached the server: the first direct post and the later one
                // without httpsTls. The hooked call never arrived.
                Assert.Equal(2, server.Seen.Count);
            }
        }

        [Fact]
        public void HttpHelper_GetHttp_DecodesByReplyCharset()
        {
            // The reply is encoded in gb2312 and labelled that way in Content-Type. GetHttp
            // returns the original text only if it decodes by that charset rather than by UTF-8.
            Encoding gb = Encoding.GetEncoding("gb2312");
            using (var server = new LoopbackHttpServer((req, body, resp) =>
            {
                resp.ContentType = "text/plain; charset=gb2312";
                return gb.GetBytes("泰格收银");
            }))
            {
                Assert.Equal("泰格收银", HttpHelper.GetHttp(server.Url + "g", false, 5000));
                Assert.StartsWith("GET", server.Seen[0]);
            }
        }

        [Fact]
        public void Rsa_SignsAndVerifies_AndEncryptsLongTextBlockwise()
        {
            var gen = new RsaKeyPairGenerator();
            // A fresh 1024-bit key is made each run. The private key is handed over as Base64
            // PKCS#8 and the public key as Base64 SubjectPublicKeyInfo.
            gen.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new SecureRandom(), 1024));
            var pair = gen.GenerateKeyPair();
            string priv = Convert.ToBase64String(PrivateKeyInfoFactory.CreatePrivateKeyInfo(pair.Private).GetEncoded());
            string pub = Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(pair.Public).GetEncoded());

            string data = "app_id=1&amount=12.50&时间=2026-12-13";
            string sign = TigerOpenRsaSha256Helper.Sign(priv, data);
            Assert.True(TigerOpenRsaSha256Helper.Verify(pub, data, sign));
            // Changing a single digit of the signed text must make verification fail.
            Assert.False(TigerOpenRsaSha256Helper.Verify(pub, data.Replace("12.50", "12.51"), sign));

            // 300 UTF-8 bytes need three 127-byte blocks of a 1024-bit key.
            string text = new string('票', 100);
            string cipher = TigerOpenRsaSha256Helper.Encrypt(pub, text);
            // Decrypt must join the blocks back in order to recover all 100 characters.
            Assert.Equal(text, TigerOpenRsaSha256Helper.Decrypt(priv, cipher));

            // Assert.Throws matches the exact type, so Sign must throw a plain Exception carrying
            // exactly this message, not a more specific exception type.
            Assert.Equal("私钥无效", Assert.Throws<Exception>(() => TigerOpenRsaSha256Helper.Sign("bm90IGEga2V5", data)).Message);
        }

        [Fact]
        public void JsonTools_GetJsonValue_ReadsTopLevelKeyOnly()
        {
            // The nested object also has a shop_id key. Only the top-level one is read, the number
            // 1002 comes back as the string "1002", and an absent key gives null.
            string token = JsonTools.Stringify(new Dictionary<string, object> { { "shop_id", 1002 }, { "inner", new { shop_id = "x" } } });

            Assert.Equal("1002", JsonTools.GetJsonValue(token, "shop_id"));
            Assert.Null(JsonTools.GetJsonValue(token, "app_id"));
        }

        [Fact]
        public void BarCode_Create2BarCode_GivesBmpBytes_AndRefusesEmptyText()
        {
            string msg = null;
            byte[] bytes = null;
            // A BMP file begins with the two bytes "B" and "M", so checking them shows the output
            // is the bytes of a bitmap file.
            Assert.True(BarCodeHelper.Create2BarCode("https://pay.example/q?id=42", ref msg, ref bytes));
            Assert.Equal((byte)'B', bytes[0]);
            Assert.Equal((byte)'M', bytes[1]);

            bytes = null;
            // Empty text makes the call return false, leaves bytes unset and puts a reason in msg.
            Assert.False(BarCodeHelper.Create2BarCode("", ref msg, ref bytes));
            Assert.Null(bytes);
            Assert.False(string.IsNullOrEmpty(msg));
        }
    }
}
