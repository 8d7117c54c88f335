using System;
using Tiger.NewHandler.Handler;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// One HTTP request that ObmeNiaService.transfer_http forwards for the EDI system: it runs on its
    /// own thread (RecursiveRequest) and leaves its result in GlobalHelper.transfer_http_result
    /// under its token, where get_transfer_http_result picks it up (code 0 answered, 2 failed; a
    /// token not there yet reads as 3). Entries older than ten minutes are dropped by GlobalHelper.
    /// </summary>
    public class TrasferedRequest
    {
        public TrasferedRequest(string token)
        {
            Token = token;
            RequestTime = DateTime.Now;
        }

        public string Token { get; private set; }
        public DateTime RequestTime { get; private set; }
        public string url { get; set; }
        public string method { get; set; }
        public string contentType { get; set; }
        public string body { get; set; }
        public int code { get; set; }
        public string resp { get; set; }

        public void RecursiveRequest()
        {
            try
            {
                resp = string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase)
                    ? TigerIsolatedService.HttpGet(url, 60000, null, false)
                    : TigerIsolatedService.HttpPost(url, body, contentType, System.Text.Encoding.UTF8, null, false, null, null);
                code = 0;
            }
            catch (Exception ex)
            {
                code = 2;
                resp = ex.Message;
            }
            lock (GlobalHelper.transfer_http_result)
                GlobalHelper.transfer_http_result[Token] = this;
        }
    }

    /// <summary>The answer of get_transfer_http_result.</summary>
    public class TrasferResp
    {
        public int code { get; set; }
        public string resp { get; set; }
    }
}
