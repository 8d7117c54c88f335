/*
 * Serves files from a local folder over HTTP and gates the self-service HTML pages behind a
 * terminal code, a per-type license count and an on/off switch. Initialize stores the port, root
 * folder and default page in static fields and returns the one shared instance. Start must run
 * after it, because it builds the listener prefix from the stored port and then begins accepting
 * requests. Each accepted request re-arms the accept before it is handled, so the handler runs
 * once per request, maps the URL to a file, applies the checks and writes the bytes with a content
 * type chosen by file extension. All state is static and shared by every request thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.MiddleWare.Models;
using System.IO;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.BLL.WebServer
{
    /// <summary>
    /// Holds no instance state of its own; the instance returned by Initialize only exists so Start
    /// can be called on it, and every member it uses is static.
    /// </summary>
    public class OMCWebServer
    {
        public const string FuncId = "omcweb";

        /// <summary>
        /// While false, every page in _htmlnames except those in _not_validate_htmlnames is
        /// answered with status 203 and the text "自助服务未开启" instead of the file.
        /// </summary>
        public static bool OmcChange = false;

        private static HttpListener _httpListener = new HttpListener();
        /// <summary>
        /// Set only by Initialize; they stay empty or zero until it runs.
        /// </summary>
        private static string _webroot = string.Empty;
        private static string _defaultpage = string.Empty;
        private static int _port = 0;
        private static OMCWebServer _instance = new OMCWebServer();

        //识别用到的Html页面名称
        private static List<string> _htmlnames = new List<string>
        {
            "index",
            "loading",
            "welcome",
            "err395",
            "setting",
            "order_menu",
            "order_cart",
            "order_pay",
            "order_result",
            "order_detail",
            "order_table",
            "order_member",
            "order_coupon",
            "order_remark",
            "order_confirm",
            "order_success",
            "order_fail",
            "recharge_card",
            "recharge_pay",
            "recharge_result",
            "query_bill",
            "trade_advertisement",
            "advertisement",
            "keyboard",
            "message"
        };
        /// <summary>
        /// 无须认证直接通过的页面
        /// </summary>
        private static List<string> _not_validate_htmlnames = new List<string>
        {
            "err395",
            "welcome"
        };
        /// <summary>
        /// 指定自助机型对应的Html页面
        /// </summary>
        private static List<OMCHtmlGroup> _omc_html_group = new List<OMCHtmlGroup>
        {
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_menu" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_cart" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_pay" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_result" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_detail" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_table" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_member" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_coupon" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_remark" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_confirm" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_success" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfOrder, HtmlName = "order_fail" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfRecharge, HtmlName = "recharge_card" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfRecharge, HtmlName = "recharge_pay" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfRecharge, HtmlName = "recharge_result" },
            new OMCHtmlGroup { SelfPosType = SelfPosType.SelfQuery, HtmlName = "query_bill" }
        };
        /// <summary>
        /// MIME_Type
        /// </summary>
        private static Dictionary<string, string> MIME_Type = new Dictionary<string, string>
        {
            { "htm", "text/html" },
            { "html", "text/html" },
            { "asp", "text/html" },
            { "css", "text/css" },
            { "json", "application/json" },
            { "txt", "text/plain" },
            { "js", "application/x-javascript" },
            { "xml", "text/xml" },
            { "png", "image/png" },
            { "gif", "image/gif" },
            { "bmp", "image/bmp" },
            { "mp4", "video/mp4" },
            { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "webp", "image/webp" },
            { "pdf", "application/pdf" },
            { "*", "application/octet-stream" }
        };

        /// <summary>
        /// 初始化网页服务器
        /// </summary>
        /// <param name="port">端口</param>
        /// <param name="webroot">网页根目录</param>
        /// <param name="defaultpage">默认起始页面</param>
        public static OMCWebServer Initialize(int port, string webroot, string defaultpage = "index.html")
        {
            // Only the root is checked; the port and default page are stored as given.
            if (string.IsNullOrEmpty(webroot))
                throw new ArgumentNullException("网页服务器初始化参数异常");

            _webroot = webroot;
            _port = port;
            _defaultpage = defaultpage;

            // Every call returns the same object and overwrites the shared settings used by all
            // later requests.
            return _instance;
        }

        /// <summary>
        /// 开启服务
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                // The * host matches requests for any host name on this port.
                _httpListener.Prefixes.Add(string.Format("http://*:{0}/", _port));
                _httpListener.Start();
                Logger.WriteFuncLog("网页引擎", "网页服务启动成功", "");
                // The listener is passed as the state object so OnWebResponse can recover it from
                // AsyncState. Any exception from adding the prefix, starting or beginning the
                // accept is logged and reported as false.
                _httpListener.BeginGetContext(OnWebResponse, _httpListener);
            }
            catch (Exception ex)
            {
                Logger.WriteFuncLog("网页引擎", "网页服务启动失败", ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 关闭服务: MiddleWareController.Close ends the listener that Open started, so the
        /// middleware's port is free again; the next Open starts it anew.
        /// </summary>
        public static void Stop()
        {
            try
            {
                // The IsListening check makes a Stop before Start, or a second Stop, do nothing;
                // errors are logged, not thrown.
                if (_httpListener.IsListening)
                    _httpListener.Stop();
            }
            catch (Exception ex)
            {
                Logger.WriteFuncLog("网页引擎", "网页服务关闭失败", ex.ToString());
            }
        }

        #region 内部事件

        /// <summary>
        /// 当收到WEB请求
        /// </summary>
        /// <param name="ar"></param>
        private static void OnWebResponse(object ar)
        {
            try
            {
                var httpListener = ((IAsyncResult)ar).AsyncState as HttpListener;
                // Once the listener has been stopped, this call throws, the outer catch swallows
                // it and no new accept is begun, which ends the loop.
                var httpListenerContext = httpListener.EndGetContext((IAsyncResult)ar);

                Thread.Sleep(1);
                // The next accept is begun before this request is processed, so another request
                // can be taken while this one is still handled.
                httpListener.BeginGetContext(OnWebResponse, httpListener);

                HttpListenerRequest httpListenerRequest = httpListenerContext.Request;

                HttpListenerResponse httpListenerResponse = httpListenerContext.Response;
                string userAgent = httpListenerRequest.UserAgent;

                string url = httpListenerRequest.RawUrl;
                string strfilename = string.Empty;

                // Examples: "/" maps to webroot\index.html; "/setting" has no dot and maps to
                // webroot\setting\index.html.
                if (url == "" || url == "/")
                {
                    strfilename = Path.Combine(_webroot, _defaultpage);
                }
                else if (url.IndexOf('.') == -1)
                {
                    strfilename = Path.Combine(_webroot, Path.Combine(url.Substring(1), _defaultpage));
                }
                else
                {
                    // Query strings are cut off only here, for URLs with a dot. Example:
                    // "/order_menu.html?code=12" has '?' at index 16, so Substring(1, 15) gives
                    // "order_menu.html".
                    int index = url.IndexOf('?');
                    if (index > -1)
                    {
                        strfilename = _webroot + @"\" + url.Substring(1, index - 1);
                    }
                    else
                    {
                        strfilename = _webroot + @"\" + url.Substring(1);
                    }
                }

                // The extension is lowercased without its dot, so "X.HTML" gives "html"; it drives
                // both the page checks and the content type.
                string strext = Path.GetExtension(strfilename).TrimStart('.').ToLower();

                byte[] sendByte = null;
                // A path that resolves outside the root, such as one built from "/../secret.txt",
                // is answered exactly like a missing file.
                if (!IsUnderWebRoot(strfilename) || !File.Exists(strfilename))
                {
                    sendByte = Encoding.UTF8.GetBytes("404 not found");
                    httpListenerResponse.StatusCode = 404;
                }
                else
                {
                    try
                    {
                        // Stays true only if no check below has put its own body and status in
                        // place; then the real file is sent.
                        bool verify = true;

                        //html页面需校验
                        if (strext == "html")
                        {
                            //拿到html页面的名字
                            var filename = Path.GetFileNameWithoutExtension(strfilename).ToLower();

                            // Only the order, recharge and query pages get the session and
                            // terminal-code checks; other pages skip straight to the name and
                            // switch checks.
                            if (_omc_html_group.Any(t => t.HtmlName == filename))
                            {
                                var temp = _omc_html_group.Where(t => t.HtmlName == filename).FirstOrDefault();

                                var session = OMCSessionManager.GetOrCreateSession(httpListenerContext);

                                session.SelfPosType = temp.SelfPosType;

                                // The terminal code comes from the query string; without it the
                                // page is refused with 203.
                                var code = httpListenerRequest.QueryString["code"];

                                if (string.IsNullOrEmpty(code))
                                {
                                    verify = false;

                                    sendByte = Encoding.UTF8.GetBytes("缺少终端标识");
                                    httpListenerResponse.StatusCode = 203;
                                }
                                else if (!code.StartsWith("0"))
                                {
                                    //判断是否为自助机且在授权范围内
                                    int sessionCount = OMCSessionManager.GetSessionCount(temp.SelfPosType, session.Identity);
                                    // With no registration for this machine type the limit stays
                                    // 0, so sessionCount >= 0 always refuses the page. Example: a
                                    // limit of 2 and a count of 2 gives 2 >= 2, so the session is
                                    // removed and err395.html is sent.
                                    int licenseCount = 0;
                                    if (MiddleWareController.OMCRegisterInfos.Any(t => t.SelfPosType == temp.SelfPosType))
                                    {
                                        licenseCount = MiddleWareController.OMCRegisterInfos.Where(t => t.SelfPosType == temp.SelfPosType).FirstOrDefault().LicenseCount;
                                    }

                                    if (sessionCount >= licenseCount)
                                    {
                                        OMCSessionManager.Instance.RemoveSession(session.Identity);

                                        verify = false;
                                        // If err395.html cannot be read, the inner catch answers
                                        // 500.
                                        sendByte = File.ReadAllBytes(Path.Combine(_webroot, "err395.html"));
                                        httpListenerResponse.StatusCode = 203;
                                    }

                                    session.Verify = true;
                                }
                            }

                            // These checks run after the license check and assign sendByte too, so
                            // with OmcChange false the switch message replaces err395.html. A file
                            // that exists but is not in _htmlnames is still refused.
                            if (!_htmlnames.Contains(filename))
                            {
                                verify = false;

                                sendByte = Encoding.UTF8.GetBytes("页面不存在");
                                httpListenerResponse.StatusCode = 203;
                            }
                            else if (!_not_validate_htmlnames.Contains(filename) && !OmcChange)
                            {
                                verify = false;

                                sendByte = Encoding.UTF8.GetBytes("自助服务未开启");
                                httpListenerResponse.StatusCode = 203;
                            }
                        }

                        if (verify)
                        {
                            sendByte = File.ReadAllBytes(strfilename);
                            httpListenerResponse.StatusCode = 200;
                        }
                    }
                    catch (Exception)
                    {
                        // A failed read leaves sendByte null, so the write below throws, is logged
                        // and the status is set to 500.
                        httpListenerResponse.StatusCode = 500;
                    }
                }

                // The type follows the requested extension even when the body is an error text,
                // and unknown extensions fall back to the "*" entry.
                if (MIME_Type.ContainsKey(strext))
                {
                    httpListenerResponse.ContentType = MIME_Type[strext];
                }
                else
                {
                    httpListenerResponse.ContentType = MIME_Type["*"];
                }

                //允许跨域
                httpListenerResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                httpListenerResponse.ContentEncoding = Encoding.UTF8;
                System.IO.Stream myOutPut = httpListenerResponse.OutputStream;
                // The outer finally disposes the output stream even if Close throws.
                try
                {
                    try
                    {
                        myOutPut.Write(sendByte, 0, sendByte.Length);
                    }
                    catch (Exception ex)
                    {
                        httpListenerResponse.StatusCode = 500;
                        Logger.WriteFuncLog("网页引擎", string.Format("WEB引擎发送请求:{0}时发生异常.{1}", "页面数据", "报错信息"), ex.ToString());
                    }
                    finally
                    {
                        // Close sends the response and ends it whether or not the write succeeded.
                        httpListenerResponse.Close();
                    }
                }
                finally
                {
                    if (myOutPut != null)
                        myOutPut.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 判断文件路径是否位于网页根目录内
        /// </summary>
        private static bool IsUnderWebRoot(string path)
        {
            try
            {
                // The root gets exactly one trailing separator, so for root "C:\web" the path
                // "C:\web2\a.js" does not match on the shared prefix "C:\web".
                string root = Path.GetFullPath(_webroot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // GetFullPath collapses "." and ".." segments before the comparison.
                string full = Path.GetFullPath(path);
                // The comparison ignores case.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that GetFullPath rejects, for example ones with invalid characters, count
                // as outside the root and end in 404.
                return false;
            }
        }

        #endregion
    }
}
