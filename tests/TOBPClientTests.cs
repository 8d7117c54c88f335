/*
 * Drives MeituanClientAPI and JingDongClientAPI through TOBPClientHost, which acts as their HTTP
 * transport, JSON serializer and logger at once. Each HttpPost or GetHttp call is recorded in
 * Calls, and Reply picks the answer for the URL. The tests read the recorded request back,
 * unpacking the stock-upload form body or the JSON body, and then check how each shape of reply is
 * sorted into a result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using Ixdenex.TOBPService.Client;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Newtonsoft.Json;
using Xunit;

namespace Store.Tests
{
    /// <summary>The transport, serializer and logger that the middleware hands to the platform clients.</summary>
    internal sealed class TOBPClientHost : IHttpImpl, IJsonSerializer, ITOBPClientLogger
    {
        /// <summary>
        /// Each entry is { url, body, content type }; GET calls store null for the last two.
        /// </summary>
        public readonly List<string[]> Calls = new List<string[]>();
        /// <summary>
        /// Defaults to an empty JSON object; tests replace it between calls to change the reply.
        /// </summary>
        public Func<string, string> Reply = url => "{}";

        public string HttpPost(string url, string paramData, string contentType = "application/json", Dictionary<string, string> headers = null, string acceptContentType = null)
        {
            Calls.Add(new[] { url, paramData, contentType });
            return Reply(url);
        }

        public string GetHttp(string url, Dictionary<string, string> headers = null)
        {
            Calls.Add(new[] { url, null, null });
            return Reply(url);
        }

        public HttpMultipleResponse HttpGetStringOrStream(string url, Dictionary<string, string> headers = null)
        {
            // Routed through GetHttp so that these calls are recorded as well; only the text of
            // the reply is filled.
            return new HttpMultipleResponse { ResponseText = GetHttp(url, headers) };
        }

        /// <summary>
        /// Newtonsoft is used here and also in the assertions, so a body is compared against the
        /// same serialization the client produced.
        /// </summary>
        public T DeserializeObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
        public string SerializeObject(object obj) { return JsonConvert.SerializeObject(obj); }
        /// <summary>
        /// The logging calls are discarded.
        /// </summary>
        public void Info(string title, string msg) { }
        public void Error(string title, string msg) { }
        public void Error(string title, Exception ex) { }
    }

    public class TOBPClientTests
    {
        /// <summary>
        /// The assertions later find app_poi_code poi9 in each request and branch_no 001 copied
        /// into the downloaded order.
        /// </summary>
        private static readonly TOBPBranchInfo Branch = new TOBPBranchInfo { tenant_id = "t1", branch_no = "001", app_poi_code = "poi9" };

        [Fact]
        public void Meituan_UploadStock_PostsGzippedStockForm_AndReadsOkReply()
        {
            var host = new TOBPClientHost { Reply = url => "{\"data\":\"ok\"}" };
            var api = new MeituanClientAPI(host, host, host);
            var stocks = new List<SpuStockSync>
            {
                new SpuStockSync { app_spu_code = "6901", skus = new List<SkuStockSyncItem> { new SkuStockSyncItem { sku_id = "6901", stock = "12" } } }
            };

            // The stock list travels as JSON that is gzipped, Base64-encoded and then URL-encoded
            // into the stocks form field; the assertions below peel these layers off in reverse
            // order.
            AjaxResult<bool> ok = api.UploadStockToMeituan(Branch, stocks);

            Assert.True(ok.Succed);
            Assert.True(ok.Data);
            string[] call = host.Calls[0];
            Assert.Equal("application/x-www-form-urlencoded", call[2]);
            Assert.StartsWith("app_poi_code=poi9&stocks=", call[1]);
            // The body is form-encoded: the server form-decodes the value before reading the Base64.
            byte[] zipped = Convert.FromBase64String(WebUtility.UrlDecode(call[1].Substring("app_poi_code=poi9&stocks=".Length)));
            using (var gz = new GZipStream(new MemoryStream(zipped), CompressionMode.Decompress))
            using (var reader = new StreamReader(gz, Encoding.UTF8))
                Assert.Equal(JsonConvert.SerializeObject(stocks), reader.ReadToEnd());

            // A reply without "ok" is an answered call that did not apply: no retry, Data false.
            host.Reply = url => "{\"data\":\"ng\",\"error\":{\"msg\":\"x\"}}";
            AjaxResult<bool> refused = api.UploadStockToMeituan(Branch, stocks);
            Assert.True(refused.Succed);
            Assert.False(refused.Data);
            // Two calls in all: the refused reply was not retried.
            Assert.Equal(2, host.Calls.Count);
        }

        [Fact]
        public void Meituan_DownloadOrderDetail_SortsRepliesIntoOrderExpiredOrError()
        {
            var host = new TOBPClientHost();
            var api = new MeituanClientAPI(host, host, host);

            // status 4 becomes order_status "4", and ctime is taken as seconds counted from
            // 1970-01-01 in local time.
            host.Reply = url => "{\"data\":{\"status\":4,\"ctime\":1700000000,\"order_id\":\"77\"}}";
            OrderDetailsDownloadResponse ok = api.DownloadOrderDetail(Branch, "77");
            Assert.Equal(OrdeResponseStatus.Succed, ok.Status);
            Assert.Equal("4", ok.order.order_status);
            Assert.Equal("001", ok.order.branch_no);
            Assert.Contains("app_poi_code=poi9&order_id=77", host.Calls[0][0]);
            // 1700000000 seconds are added to the local-time epoch, so the expected value follows
            // the machine's time zone.
            Assert.Equal(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(1700000000), ok.order.order_time);

            // result_code 3 with error code 838 is sorted as Expired, a status distinct from
            // RespError.
            host.Reply = url => "{\"result_code\":3,\"error\":{\"code\":838,\"msg\":\"expired\"}}";
            Assert.Equal(OrdeResponseStatus.Expired, api.DownloadOrderDetail(Branch, "78").Status);

            // Other error codes become RespError, and the code is put into msg.
            host.Reply = url => "{\"result_code\":1,\"error\":{\"code\":700,\"msg\":\"bad\"}}";
            OrderDetailsDownloadResponse bad = api.DownloadOrderDetail(Branch, "79");
            Assert.Equal(OrdeResponseStatus.RespError, bad.Status);
            Assert.Contains("700", bad.msg);

            // A data object without the order_id and ctime of the first reply is still counted as
            // RespError.
            host.Reply = url => "{\"data\":{\"status\":4}}";
            Assert.Equal(OrdeResponseStatus.RespError, api.DownloadOrderDetail(Branch, "80").Status);

            // A body that is not JSON yields RespError rather than an exception.
            host.Reply = url => "<html><body>502 Bad Gateway</body></html>";
            Assert.Equal(OrdeResponseStatus.RespError, api.DownloadOrderDetail(Branch, "81").Status);
        }

        [Fact]
        public void JingDong_UpdateSku_PostsRequestAsJson()
        {
            // The reply's own Succed field becomes the result.
            var host = new TOBPClientHost { Reply = url => "{\"Succed\":true}" };
            var api = new JingDongClientAPI(host, host, host);

            AjaxResult result = api.UpdateSku(new JdUserItemMatchRequest { mch_id = "m1", tenantId = "t1" });

            Assert.True(result.Succed);
            Assert.Equal("application/json", host.Calls[0][2]);
            // mch_id is sent both in the query string and in the JSON body.
            Assert.Contains("mch_id=m1", host.Calls[0][0]);
            Assert.Equal("m1", JsonConvert.DeserializeObject<JdUserItemMatchRequest>(host.Calls[0][1]).mch_id);
        }
    }
}
