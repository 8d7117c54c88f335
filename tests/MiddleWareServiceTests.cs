/*
 * Drives middleware service parts end to end on loopback: invoice print commands, the self-service
 * web server, the scale price TCP server, row mapping, log-folder sweeping, card and receipt
 * calls, the heartbeat and several helpers that issue SQL. The web server and the scale server
 * start once per process behind a lock and a static port, so all tests of their class share one
 * instance. Tests that touch the service's static globals call a MarshalByRefObject Runner through
 * TestSupport.InDomain. Each runner sets GlobalHelper._Global and the SQL connection in that
 * domain and returns only strings or numbers. Database tests point the connection at a TdsServer
 * on a free port and assert on the statement text it logs, or on the bytes a relay captures.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer;
using Ixdenex.MiddleWare.Service.BLL.WebServer;
using Newtonsoft.Json;
using Xunit;

namespace Store.Tests
{
    /// <summary>Invoice QR print commands (InvoiceController.GetPrintCmd) for the ESC bitmap formats.</summary>
    public class InvoicePrintTests
    {
        /// <summary>
        /// Builds an all-white PNG of the given size. The test then checks only the length of the
        /// command, which the expected formula derives from width, height and format.
        /// </summary>
        private static byte[] WhitePng(int width, int height)
        {
            using (var bmp = new System.Drawing.Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                // Disposing the Graphics before Save makes sure the fill is complete when the
                // bitmap is encoded.
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                    g.Clear(System.Drawing.Color.White);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        // Each band is the 5-byte ESC * header, the column bytes (1 a column for 8-dot modes,
        // 3 for 24-dot modes) and a line feed, after the 16-byte lead-in.
        [Theory]
        [InlineData("36", 1, 2)]
        [InlineData("37", 1, 2)]
        [InlineData("34", 3, 1)]
        [InlineData("35", 3, 1)]
        public void EscBitmapSendsOnlyTheDotBytesOfEachColumn(string format, int bytesPerColumn, int bands)
        {
            byte[] cmd = Ixdenex.MiddleWare.Service.BLL.Invoice.InvoiceController.GetPrintCmd(WhitePng(10, 16), format);
            // Worked example for format 36: 16 rows make 2 bands of 8 dots, each 5 + 10·1 + 1 = 16
            // bytes, so 16 + 2·16 = 48. For format 34, the 16 rows fit one 24-dot band of 5 + 10·3
            // + 1 = 36 bytes, so the total is 16 + 36 = 52.
            Assert.Equal(16 + bands * (5 + 10 * bytesPerColumn + 1), cmd.Length);
        }
    }

    /// <summary>The OMC web server (self-service pages) that MiddleWareController starts, on loopback.</summary>
    public class OmcWebServerTests
    {
        private static readonly object Gate = new object();
        /// <summary>
        /// Stays 0 until the server has started. A non-zero value tells later calls to skip
        /// startup, so all tests in the class use one server.
        /// </summary>
        private static int port;

        private static void EnsureStarted()
        {
            lock (Gate)
            {
                if (port != 0)
                    return;
                // A new temp folder holds four pages with distinct bodies, so each reply shows
                // which file was served. other.html exists on disk but is refused by the server's
                // page rules, and nothing.html does not exist at all.
                string root = Path.Combine(Path.GetTempPath(), "omc_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(root);
                File.WriteAllText(Path.Combine(root, "index.html"), "omc-index");
                File.WriteAllText(Path.Combine(root, "welcome.html"), "omc-welcome");
                File.WriteAllText(Path.Combine(root, "order_menu.html"), "omc-menu");
                File.WriteAllText(Path.Combine(root, "other.html"), "omc-other");
                int p = TestSupport.FreePort();
                // port is set only after Start reports success, so a failed start is tried again
                // by the next test instead of leaving a dead port recorded.
                Assert.True(OMCWebServer.Initialize(p, root).Start());
                port = p;
            }
        }

        private static Tuple<int, string> Get(string path)
        {
            EnsureStarted();
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + path);
            // Both timeouts limit a hanging server to ten seconds per request.
            request.Timeout = 10000;
            request.ReadWriteTimeout = 10000;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // GetResponse throws for 4xx and 5xx codes. Taking the error response lets a 404
                // be checked like a 200 or a 203; a 203 is a success code and does not throw.
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return Tuple.Create((int)response.StatusCode, reader.ReadToEnd());
            }
        }

        [Fact]
        public void Pages_are_served_once_the_self_service_is_opened()
        {
            // OmcChange is a static switch shared by all tests of this class. Each test sets it
            // first because the order the tests run in is not fixed.
            OMCWebServer.OmcChange = false;
            var closed = Get("/");
            Assert.Equal(203, closed.Item1);
            Assert.Equal("自助服务未开启", closed.Item2);

            // The welcome page needs no opening.
            var welcome = Get("/welcome.html");
            Assert.Equal(200, welcome.Item1);
            Assert.Equal("omc-welcome", welcome.Item2);

            OMCWebServer.OmcChange = true;
            var index = Get("/");
            Assert.Equal(200, index.Item1);
            Assert.Equal("omc-index", index.Item2);
        }

        [Fact]
        public void Order_pages_ask_for_the_terminal_code()
        {
            // The code query is checked before the page is served, so with the switch on, a
            // request without it still gets 203.
            OMCWebServer.OmcChange = true;
            var noCode = Get("/order_menu.html");
            Assert.Equal(203, noCode.Item1);
            Assert.Equal("缺少终端标识", noCode.Item2);

            // A code starting with "0" is not a licensed self-service machine: no licence count is asked.
            var withCode = Get("/order_menu.html?code=0001");
            Assert.Equal(200, withCode.Item1);
            Assert.Equal("omc-menu", withCode.Item2);
        }

        [Fact]
        public void Unknown_pages_and_missing_files_are_refused()
        {
            OMCWebServer.OmcChange = true;
            // other.html exists on disk, so its 203 comes from the server's page rules. A file
            // that is absent gets a plain 404 instead.
            var unknown = Get("/other.html");
            Assert.Equal(203, unknown.Item1);
            Assert.Equal("页面不存在", unknown.Item2);

            var missing = Get("/nothing.html");
            Assert.Equal(404, missing.Item1);
            Assert.Equal("404 not found", missing.Item2);
        }
    }

    /// <summary>The scale price-change TCP server (BalanceService) and its signed JSON protocol, on loopback.</summary>
    public class ScaleServerTests
    {
        private static readonly object Gate = new object();
        private static int port;

        private static void EnsureStarted()
        {
            lock (Gate)
            {
                if (port != 0)
                    return;
                int p = TestSupport.FreePort();
                // BalanceService.Start keeps serving the port, so it runs on a background thread
                // that ends with the process. port is recorded at once, possibly before the socket
                // is bound, which is why senders retry on SocketException.
                var thread = new Thread(() => BalanceService.Start(p)) { IsBackground = true };
                thread.Start();
                port = p;
            }
        }

        private static int CountInLog(string part)
        {
            // The server writes to a monthly log named after the current yyyyMM. Counting
            // occurrences before and after a send tells a new line apart from lines left by
            // earlier runs.
            return TestSupport.Count(TestSupport.ReadLogs("服务处理_LogFile_" + DateTime.Now.ToString("yyyyMM") + ".log"), part);
        }

        /// <summary>Sends one message and waits (bounded) until the server's log holds one more line with the text.</summary>
        private static bool SendAndWaitForLog(string message, string expected)
        {
            EnsureStarted();
            int before = CountInLog(expected);
            // Connection attempts and log polling share one 20-second deadline and repeat every
            // 200 ms.
            DateTime deadline = DateTime.Now.AddSeconds(20);
            bool sent = false;
            while (DateTime.Now < deadline)
            {
                if (!sent)
                {
                    try
                    {
                        using (var client = new TcpClient())
                        {
                            client.Connect(IPAddress.Loopback, port);
                            byte[] bytes = Encoding.UTF8.GetBytes(message);
                            // The client is disposed right after the write, so the server sees the
                            // message and then the connection closing.
                            client.GetStream().Write(bytes, 0, bytes.Length);
                        }
                        // sent becomes true only after a successful write, so a refused connection
                        // is retried on the next pass rather than counted as sent.
                        sent = true;
                    }
                    catch (SocketException)
                    {
                        // The listener thread may not be listening yet.
                    }
                }
                if (sent && CountInLog(expected) > before)
                    return true;
                Thread.Sleep(200);
            }
            // false means the expected line did not appear within the deadline, whether or not the
            // message was ever sent.
            return false;
        }

        /// <summary>The signature the scale sends: CRC-32/MPEG-2 of the hex of the message's JSON with the magic word.</summary>
        private static string Sign(NotifyRequestModel body)
        {
            // A JSON round trip copies the matching fields into the CRC model, which then gets the
            // magic word before being serialised again.
            var crc = JsonConvert.DeserializeObject<NotifyRequestCrcModel>(JsonConvert.SerializeObject(body));
            crc.magic = "xyjhdpt00110";
            var sb = new StringBuilder();
            // Each UTF-8 byte becomes two uppercase hex digits, and the CRC runs over that hex
            // text. For example, "1" becomes "31".
            foreach (byte b in Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(crc)))
                sb.Append(b.ToString("X2"));
            return Crc32.CRC32_MPEG_2_Str(sb.ToString());
        }

        private static NotifyRequestModel Message(string storeId, string ean, string priceValue)
        {
            // Each message gets a fresh device id and a fixed timestamp string. The single item
            // carries one price whose value the caller chooses.
            return new NotifyRequestModel
            {
                timestamp = "20260101120000",
                storeid = storeId,
                deviceid = "scale-" + Guid.NewGuid().ToString("N"),
                merchantid = "m1",
                items = new System.Collections.Generic.List<items>
                {
                    new items { id = "1", ean = ean, name = "apple", price = new System.Collections.Generic.List<price> { new price { type = "v1", uom = "kg", value = priceValue } } }
                }
            };
        }

        [Fact]
        public void Signature_is_crc32_mpeg2_of_the_hex_text()
        {
            // The standard check value of CRC-32/MPEG-2 for "123456789".
            Assert.Equal("0376E6E7", Crc32.CRC32_MPEG_2_Str("313233343536373839"));
            // Empty input leaves the initial register FFFFFFFF untouched, since CRC-32/MPEG-2
            // applies no final XOR.
            Assert.Equal("FFFFFFFF", Crc32.CRC32_MPEG_2_Str(""));
        }

        [Fact]
        public void Message_with_a_wrong_signature_is_refused()
        {
            var body = Message("S1", "690000000001", "1.50");
            // With this signature, the server logs the received and the computed signature. The
            // expected line therefore contains Sign(body), computed here with the same recipe the
            // server uses.
            body.signature = "00000000";
            Assert.True(SendAndWaitForLog(JsonConvert.SerializeObject(body), "传入签=>00000000，生成签=>" + Sign(body)));
        }

        [Fact]
        public void Signed_message_passes_to_the_store_and_price_checks()
        {
            // An empty store id with a correct signature gets past the signature check and is
            // logged by the store check.
            var noStore = Message("", "690000000002", "1.50");
            noStore.signature = Sign(noStore);
            Assert.True(SendAndWaitForLog(JsonConvert.SerializeObject(noStore), "未获取到门店ID"));

            // The tick digits from the ninth onward change every run, so the EAN, and with it the
            // expected log line, cannot match a line from an earlier run.
            string ean = "69" + DateTime.Now.Ticks.ToString().Substring(8);
            var badPrice = Message("S1", ean, "abc");
            badPrice.signature = Sign(badPrice);
            // The expected text is the start of the item's JSON as the server logs it, so its key
            // order (id, then ean) must match the server's serialisation.
            Assert.True(SendAndWaitForLog(JsonConvert.SerializeObject(badPrice), "价格格式错误，商品信息=>{\"id\":\"1\",\"ean\":\"" + ean + "\""));
        }

        [Fact]
        public void Message_split_in_two_writes_and_a_reset_client_do_not_lose_messages()
        {
            EnsureStarted();
            // A client that resets its connection must not stop the listener.
            for (DateTime until = DateTime.Now.AddSeconds(20); ; Thread.Sleep(200))
            {
                try
                {
                    using (var reset = new TcpClient())
                    {
                        reset.Connect(IPAddress.Loopback, port);
                        // Linger enabled with a zero timeout makes Dispose send a TCP reset
                        // instead of a normal close.
                        reset.LingerState = new LingerOption(true, 0);
                    }
                    break;
                }
                catch (SocketException) when (DateTime.Now < until)
                {
                    // The listener thread may not be listening yet.
                }
            }

            // A message that arrives in two segments is read whole.
            var body = Message("S1", "690000000003", "1.50");
            // Each step uses its own signature value, so the log lines of the split message and of
            // the follow-up message cannot be confused.
            body.signature = "11111111";
            string text = JsonConvert.SerializeObject(body);
            int before = CountInLog("传入签=>11111111，生成签=>" + Sign(body));
            using (var client = new TcpClient())
            {
                // NoDelay and the 500 ms pause make the two halves go out as separate segments.
                // The server logs the line only if it joins both reads into one message.
                client.NoDelay = true;
                client.Connect(IPAddress.Loopback, port);
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                // half rounds down. For a 401-byte message, the first write carries 200 bytes and
                // the second 201.
                int half = bytes.Length / 2;
                client.GetStream().Write(bytes, 0, half);
                client.GetStream().Flush();
                Thread.Sleep(500);
                client.GetStream().Write(bytes, half, bytes.Length - half);
                DateTime deadline = DateTime.Now.AddSeconds(20);
                // The wait stays inside the using block, so the connection stays open until the
                // server has logged the message or the deadline passes.
                while (DateTime.Now < deadline && CountInLog("传入签=>11111111，生成签=>" + Sign(body)) == before)
                    Thread.Sleep(200);
            }
            Assert.True(CountInLog("传入签=>11111111，生成签=>" + Sign(body)) > before);

            // And the listener still takes the next message.
            var next = Message("S1", "690000000004", "1.50");
            next.signature = "22222222";
            Assert.True(SendAndWaitForLog(JsonConvert.SerializeObject(next), "传入签=>22222222，生成签=>" + Sign(next)));
        }

        public class PriceRunner : MarshalByRefObject
        {
            /// <summary>A price change through the public price route (ObtarenSyncItemPrice), the service switched on.</summary>
            public string Sync(string branch)
            {
                bool state = true;
                var msg = new Ixdenex.MiddleWare.Business.Message();
                // The global is built from this domain's config file, whose connection string the
                // test rewrote to the local TdsServer's port. The price-edit switch is then set on
                // the loaded arguments.
                Ixdenex.MiddleWare.Service.GlobalHelper._Global = new Ixdenex.MiddleWare.Business.GlobalHelper("Store.Tests", ref state, ref msg);
                Ixdenex.MiddleWare.Service.GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service = true;
                return BalanceService.ObtarenSyncItemPrice(new ObtarenEditItemPriceRequest { branchkey = branch, scalecode = "S9", item_no = "6901", price = 2.5m }).message;
            }
        }

        [Fact]
        public void Price_change_goes_to_the_requests_branch()
        {
            var log = new StringWriter();
            // The TdsServer writes each statement it receives to log. Synchronized serialises the
            // writes coming from its connection threads.
            var sql = new SqlServer.TdsServer(0, TextWriter.Synchronized(log));
            sql.Start();
            string dir = TestSupport.TempDir("scale_");
            try
            {
                string config = Path.Combine(dir, "Ixdenex.MiddleWare.UI.exe.config");
                // The UI program's config is copied with its server address localhost,1433
                // replaced by the local TdsServer's port, and the copy becomes the new domain's
                // configuration file.
                File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdenex.MiddleWare.UI.exe.config"))
                    .Replace("localhost,1433", "127.0.0.1," + sql.Port));
                // The runner is a MarshalByRefObject called through InDomain with the rewritten
                // config. Only the returned message crosses back into this domain.
                Assert.Equal("成功", TestSupport.InDomain(config, (PriceRunner r) => r.Sync("0007")));
            }
            finally
            {
                sql.Dispose();
                Directory.Delete(dir, true);
            }
            // The request's branch must appear as @Branch_No while @SaveMode stays '0'. The second
            // assertion checks that the branch value did not end up in @SaveMode.
            Assert.Contains("@Branch_No = '0007',@Item_Code = N'6901', @Item_Name = N'6901 - 调价', @Price = 2.5, @Bar_Code = N'6901', @Total_Sales = 1, @Department_No = 1, @Cost = 0, @SaveMode = '0';", log.ToString());
            Assert.DoesNotContain("@SaveMode = '0007'", log.ToString());
        }
    }

    /// <summary>CreateSqlHelper maps data rows and records onto models by property name.</summary>
    public class CreateSqlHelperTests
    {
        public class Flags
        {
            public bool Enabled { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// CreateSqlHelper is reached by reflection through BalanceService's assembly. Each named
        /// method takes the model and a data source and returns the model.
        /// </summary>
        private static object Call(string method, object obj, object source)
        {
            var type = typeof(BalanceService).Assembly.GetType("Ixdenex.MiddleWare.Service.BLL.CreateSqlHelper", true);
            return type.GetMethod(method).Invoke(null, new[] { obj, source });
        }

        [Fact]
        public void Bit_columns_holding_false_are_read_back_as_false()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("Enabled", typeof(bool));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(false, "off");
            table.Rows.Add(true, "on");

            // The model starts with Enabled set to true, so only reading the false bit from the
            // row can make it false.
            var off = (Flags)Call("SetVal", new Flags { Enabled = true }, table.Rows[0]);
            Assert.False(off.Enabled);
            Assert.True(((Flags)Call("SetVal", new Flags(), table.Rows[1])).Enabled);

            // cst does the same mapping over an IDataReader. CreateDataReader yields a reader over
            // the same table rows.
            using (var reader = table.CreateDataReader())
            {
                Assert.True(reader.Read());
                Assert.False(((Flags)Call("cst", new Flags { Enabled = true }, reader)).Enabled);
            }
        }
    }

    /// <summary>PosLoggerService sweeps the day folders (yyyyMMdd) of the till logs older than ten days.</summary>
    public class PosLoggerServiceTests
    {
        [Fact]
        public void Day_folders_older_than_ten_days_are_removed_at_start()
        {
            // A random till folder under PosLog keeps the test away from other folders. It holds
            // one day folder 30 days old and one for today.
            string till = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PosLog", "T" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_01");
            string old = Path.Combine(till, DateTime.Now.AddDays(-30).ToString("yyyyMMdd"));
            string today = Path.Combine(till, DateTime.Now.ToString("yyyyMMdd"));
            Directory.CreateDirectory(old);
            Directory.CreateDirectory(today);
            try
            {
                // The sweep may finish after the constructor returns, so the test polls for up to
                // ten seconds for the old folder to disappear.
                new Ixdenex.MiddleWare.Service.OtherUtility.PosLoggerService();
                DateTime deadline = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < deadline && Directory.Exists(old))
                    Thread.Sleep(100);
                Assert.False(Directory.Exists(old));
                Assert.True(Directory.Exists(today));
            }
            finally
            {
                // Deleting the till folder recursively also removes the today folder that the
                // sweep kept.
                Directory.Delete(till, true);
            }
        }
    }

    /// <summary>The member-card platform calls (CALLAVIOCardHelper), with the SQL Server stand-in and the middleware's TLS post.</summary>
    public class CallavioCardTests
    {
        public class Runner : MarshalByRefObject
        {
            /// <summary>The addresses a pay and a refund post to.</summary>
            public string Endpoints()
            {
                var urls = new System.Collections.Generic.List<string>();
                using (var sql = new SqlServer.TdsServer(0, TextWriter.Null))
                {
                    sql.Start();
                    var msg = new Ixdenex.MiddleWare.Business.Message();
                    Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection("Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x", ref msg);
                    // GetUninitializedObject creates a GlobalHelper without running its
                    // constructor, so no config or database is read. Only the arguments set below
                    // exist.
                    var global = (Ixdenex.MiddleWare.Business.GlobalHelper)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Ixdenex.MiddleWare.Business.GlobalHelper));
                    // HttpsTls is on so the helper's posts take the TLS path, where the callback
                    // installed below records them.
                    global._MiddleWareArgs = new Ixdenex.MiddleWare.Models.MiddleWareArgs { HttpsTls = true, Product = new Tiger.Utility.Product.ProductInfo() };
                    Ixdenex.MiddleWare.Service.GlobalHelper._Global = global;
                    var helper = typeof(BalanceService).Assembly.GetType("Ixdenex.MiddleWare.Service.BLL.CALLAVIOCardHelper", true);
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
                    // Running the static constructor first means it cannot later overwrite the
                    // _operid and _key values set by reflection.
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(helper.TypeHandle);
                    helper.GetField("_operid", flags).SetValue(null, "7");
                    helper.GetField("_key", flags).SetValue(null, "K");
                    // The callback records each posted URL instead of sending it and answers with
                    // a success JSON. The two calls then leave their URLs in order.
                    Ixdenex.Global.HttpHelper.InitCallback((url, body, ct, enc, headers, cookies, cert, accept) => { urls.Add(url); return "{\"success\":true}"; }, null, null, null);
                    helper.GetMethod("VipPay").Invoke(null, new object[] { "S1", "U1", "C1", "1.00" });
                    helper.GetMethod("Refund").Invoke(null, new object[] { "S1", "U1", "1.00" });
                }
                return string.Join(",", urls);
            }
        }

        [Fact]
        public void Pay_and_refund_post_to_their_own_endpoints()
        {
            // The expected text shows the pay call posted to VipPay and the refund call to Refund,
            // in that order.
            Assert.Equal("VipPay,Refund", TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) => r.Endpoints()));
        }
    }

    /// <summary>The WeChat V3 receipt upload (MicroPay.UploadShoppingReceipts), its address led to a local server.</summary>
    public class ReceiptUploadTests
    {
        /// <summary>
        /// Registered for the platform's https prefix, this creator rebuilds each request against
        /// the loopback server's URL and keeps the path and query.
        /// </summary>
        private class ToLoopback : IWebRequestCreate
        {
            public string Url;
            public WebRequest Create(Uri uri) { return WebRequest.CreateHttp(Url + uri.PathAndQuery.TrimStart('/')); }
        }

        public class Runner : MarshalByRefObject
        {
            /// <summary>What the upload returns, or the message it throws.</summary>
            public string Upload(string url)
            {
                using (var sql = new SqlServer.TdsServer(0, TextWriter.Null))
                {
                    sql.Start();
                    var msg = new Ixdenex.MiddleWare.Business.Message();
                    Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection("Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x", ref msg);
                    var global = (Ixdenex.MiddleWare.Business.GlobalHelper)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Ixdenex.MiddleWare.Business.GlobalHelper));
                    global._MiddleWareArgs = new Ixdenex.MiddleWare.Models.MiddleWareArgs { Product = new Tiger.Utility.Product.ProductInfo() };
                    Ixdenex.MiddleWare.Service.GlobalHelper._Global = global;
                    // The merchant id names the certificate file read from the program folder and
                    // also serves as its password below.
                    Ixdenex.MiddleWare.Service.BLL.lib.WxPayConfig.MCHID = "T1900";
                    // The merchant's certificate, as the upload reads it beside the program.
                    string p12 = AppDomain.CurrentDomain.BaseDirectory + "T1900_zsjs.p12";
                    // A throwaway 1024-bit key and a self-signed certificate, valid from a day ago
                    // to a day ahead, are saved as a PKCS#12 file for the upload to load.
                    var gen = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
                    gen.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new Org.BouncyCastle.Security.SecureRandom(), 1024));
                    var pair = gen.GenerateKeyPair();
                    var cg = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
                    cg.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.One);
                    cg.SetIssuerDN(new Org.BouncyCastle.Asn1.X509.X509Name("CN=T1900"));
                    cg.SetSubjectDN(new Org.BouncyCastle.Asn1.X509.X509Name("CN=T1900"));
                    cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
                    cg.SetNotAfter(DateTime.UtcNow.AddDays(1));
                    cg.SetPublicKey(pair.Public);
                    var store = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
                    store.SetKeyEntry("k", new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(pair.Private), new[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(cg.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHRSA", pair.Private))) });
                    using (var fs = File.Create(p12))
                        store.Save(fs, "T1900".ToCharArray(), new Org.BouncyCastle.Security.SecureRandom());
                    // RegisterPrefix makes WebRequest.Create use ToLoopback for every URL under
                    // that prefix, so the upload reaches the local server.
                    WebRequest.RegisterPrefix("https://api.mch.weixin.qq.com/", new ToLoopback { Url = url });
                    try
                    {
                        // The upload returns an anonymous object, and its ToString gives the "{
                        // state = ..., msg = ... }" text the test compares.
                        return Ixdenex.MiddleWare.Service.BLL.business.MicroPay.UploadShoppingReceipts("M1", "0001", "S1", "T1", "O1", new byte[] { 1, 2 }).ToString();
                    }
                    catch (Exception ex)
                    {
                        return ex.Message;
                    }
                    finally
                    {
                        // The certificate file is deleted whether the upload returns or throws.
                        File.Delete(p12);
                    }
                }
            }
        }

        [Fact]
        public void Plain_success_reply_is_a_success()
        {
            // The server answers every request with JSON holding only out_trade_no. The test
            // expects that reply to count as success.
            using (var server = new LoopbackHttpServer((req, body, resp) => Encoding.UTF8.GetBytes("{\"out_trade_no\":\"T1\"}")))
            {
                Assert.Equal("{ state = True, msg = 调用成功 }", TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) => r.Upload(server.Url)));
            }
        }
    }

    /// <summary>The heartbeat (CommunicationController) posts the serial and user to ConnectionAlive.action.</summary>
    public class HeartbeatTests
    {
        [Fact]
        public void Heartbeat_tick_posts_the_serial_and_user()
        {
            int port = TestSupport.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string body = null;
            // The thread takes exactly one request, records its path with the body appended after
            // "?", and replies "200" as UTF-8 text.
            var server = new Thread(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    body = ctx.Request.Url.AbsolutePath + "?" + reader.ReadToEnd();
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                byte[] ok = Encoding.UTF8.GetBytes("200");
                ctx.Response.OutputStream.Write(ok, 0, ok.Length);
                ctx.Response.Close();
            }) { IsBackground = true };
            server.Start();
            try
            {
                // Initialize takes the server's base URL and the serial "S1" that the heartbeat
                // must send.
                var controller = new Ixdenex.MiddleWare.Service.BLL.Communication.CommunicationController().Initialize("http://127.0.0.1:" + port + "/", "S1");
                // One tick of the heartbeat timer that Start sets.
                controller.GetType().GetMethod("KeepAlive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(controller, new object[] { null });
                // A true Join shows the single request was handled within ten seconds, so body has
                // been set before it is checked.
                Assert.True(server.Join(10000));
                // The body carries the serial given to Initialize as cmw and a fixed uid.
                Assert.Equal("/ConnectionAlive.action?cmw=S1&uid=CMW", body);
            }
            finally
            {
                // Closing the listener also releases a GetContext still waiting when no request
                // came.
                listener.Close();
            }
        }
    }

    /// <summary>SaveCardHelper's flow queries and the big-buy sheet query, run on the SQL Server stand-in (which prints each statement).</summary>
    public class SaveCardFlowTests
    {
        public class Runner : MarshalByRefObject
        {
            /// <summary>The statements the stand-in receives while the edition's helper method runs.</summary>
            public string Statements(string helperName, int productType, string method, params object[] args)
            {
                var log = new StringWriter();
                using (var sql = new SqlServer.TdsServer(0, TextWriter.Synchronized(log)))
                {
                    sql.Start();
                    var msg = new Ixdenex.MiddleWare.Business.Message();
                    Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection("Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x", ref msg);
                    var global = (Ixdenex.MiddleWare.Business.GlobalHelper)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Ixdenex.MiddleWare.Business.GlobalHelper));
                    // ProductType selects the edition. The flow test shows the two editions build
                    // their card_id filters with different spacing.
                    global._MiddleWareArgs = new Ixdenex.MiddleWare.Models.MiddleWareArgs { Product = new Tiger.Utility.Product.ProductInfo { ProductType = (Tiger.Utility.Product.ProductType)productType } };
                    Ixdenex.MiddleWare.Service.GlobalHelper._Global = global;
                    // The helper is found by name in SaveCardHelper's assembly, and the method by
                    // name and argument count, so an overload with a different parameter count is
                    // not picked.
                    var helper = typeof(Ixdenex.MiddleWare.Service.BLL.SaveCardHelper).Assembly.GetType("Ixdenex.MiddleWare.Service.BLL." + helperName);
                    Array.Find(helper.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static),
                        m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
                }
                // The log is read after the server is disposed, so it holds every statement of the
                // run.
                return log.ToString();
            }
        }

        [Fact]
        public void Flows_asked_with_neither_date_are_read_without_a_date_filter()
        {
            // Three runs in one domain: the add-money flow under two editions, then the sale flow.
            // All three pass null for both dates.
            string seen = TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) =>
                r.Statements("SaveCardHelper", (int)Tiger.Utility.Product.ProductType.SelbeTix, "GetSaveCardAddMoneyFlowOf20150410", "C1", null, null)
                + r.Statements("SaveCardHelper", (int)Tiger.Utility.Product.ProductType.VelnoZoCai, "GetSaveCardAddMoneyFlowOf20150410", "C2", null, null)
                + r.Statements("SaveCardHelper", (int)Tiger.Utility.Product.ProductType.SelbeTix, "GetSaveCardSaleFlow", "C3", null, null));
            Assert.Contains("card_id ='C1'", seen);
            Assert.Contains("card_id='C2'", seen);
            Assert.Contains("card_id ='C3'", seen);
            // No statement mentions oper_date, so with both dates null, no date filter is added.
            Assert.DoesNotContain("oper_date", seen);
        }

        [Fact]
        public void Big_buy_sheets_of_a_date_range_are_read_with_their_lines()
        {
            string seen = TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) =>
                r.Statements("ItemInOutHelper", (int)Tiger.Utility.Product.ProductType.SelbeTix, "GetCoBigBuySheetByOne", null, false, "2026-01-01", "2026-01-31"));
            // The two date strings bound the master query, and the detail query reuses the same
            // master filter through EXISTS.
            Assert.Contains("from co_big_buy_sheet_master a where 1=1 and a.oper_date>='2026-01-01'", seen);
            Assert.Contains("from co_big_buy_sheet_detail b where exists (select 1 from co_big_buy_sheet_master a where", seen);
        }
    }

    /// <summary>The cloud-pay completion lookup (CloudPayResultCompletionService.BuildRequest), run on the SQL Server stand-in.</summary>
    public class CloudPayCompletionTests
    {
        public class Runner : MarshalByRefObject
        {
            /// <summary>The statements the stand-in receives while BuildRequest runs.</summary>
            public string LookupStatements()
            {
                var log = new StringWriter();
                using (var sql = new SqlServer.TdsServer(0, TextWriter.Synchronized(log)))
                {
                    sql.Start();
                    var msg = new Ixdenex.MiddleWare.Business.Message();
                    Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection("Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x", ref msg);
                    // _Global is an uninitialised GlobalHelper with no arguments set, which is all
                    // this lookup is given.
                    Ixdenex.MiddleWare.Service.GlobalHelper._Global = (Ixdenex.MiddleWare.Business.GlobalHelper)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Ixdenex.MiddleWare.Business.GlobalHelper));
                    var type = typeof(BalanceService).Assembly.GetType("Ixdenex.MiddleWare.Service.CloudPay.CloudPayResultCompletionService", true);
                    // BuildRequest is found with non-public instance flags, and CreateInstance
                    // with true also accepts a non-public constructor.
                    type.GetMethod("BuildRequest", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Activator.CreateInstance(type, true), new object[] { "T1", "S1" });
                }
                return log.ToString();
            }
        }

        [Fact]
        public void Lookup_names_the_tracking_table_by_its_aliases()
        {
            string seen = TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) => r.LookupStatements());
            // The lookup must refer to the tracking table through its aliases (ee, EXIST, g)
            // rather than by its bracketed table name.
            Assert.Contains("on ee.branch_no=g.client_no", seen);
            Assert.Contains("WHERE EXIST.branch_no IS NULL", seen);
            Assert.DoesNotContain("[_cloud_pay_lacked_gateway_transaction].", seen);
        }
    }

    /// <summary>Member login and the Hiboos price query, run on the SQL Server stand-in through a relay that keeps what the client sends (statements and their parameter declarations).</summary>
    public class SentSqlTests
    {
        public class Runner : MarshalByRefObject
        {
            /// <summary>A card login on an account-type product.</summary>
            public string AccountLogin()
            {
                return Sent(global =>
                {
                    global._MiddleWareArgs = new Ixdenex.MiddleWare.Models.MiddleWareArgs { Product = new Tiger.Utility.Product.ProductInfo { ProductType = Tiger.Utility.Product.ProductType.AccountOne_Standard } };
                    Ixdenex.MiddleWare.Service.Service.BLL.VipCardHelper.VipLogin("C1", "p1", 1);
                });
            }

            /// <summary>A branch's incremental price query (PriceIncrementUpdate), full sync off, with a price upload recorded.</summary>
            public string PriceIncrement()
            {
                return Sent(global =>
                {
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
                    var helper = typeof(Ixdenex.MiddleWare.Service.OtherUtility.TigerHiboosHelper);
                    // The nested config and cache types are private, so they are built by
                    // reflection. The config's PrevSyncTime_Prices stands for the recorded upload
                    // time, and the cache is placed in the static field PriceIncrementUpdate
                    // reads.
                    var config = Activator.CreateInstance(helper.GetNestedType("HiboosConfig", System.Reflection.BindingFlags.NonPublic), true);
                    config.GetType().GetProperty("PrevSyncTime_Prices").SetValue(config, new DateTime(2026, 1, 1));
                    var cache = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(helper.GetNestedType("HiboosCache", System.Reflection.BindingFlags.NonPublic));
                    cache.GetType().GetProperty("Config").SetValue(cache, config);
                    helper.GetField("cache", flags).SetValue(null, cache);
                    helper.GetMethod("PriceIncrementUpdate", flags).Invoke(null, new object[] { "0001" });
                });
            }

            /// <summary>The bytes the client sends while the job runs, read as UTF-16 text at both alignments.</summary>
            private static string Sent(Action<Ixdenex.MiddleWare.Business.GlobalHelper> job)
            {
                // Collects only the bytes the client sends. The pumps write to it from their own
                // threads under a lock on it.
                var sent = new MemoryStream();
                using (var sql = new SqlServer.TdsServer(0, TextWriter.Null))
                {
                    sql.Start();
                    var relay = new TcpListener(IPAddress.Loopback, 0);
                    relay.Start();
                    // The relay accepts connections until Stop makes AcceptTcpClient throw, and
                    // links each one to a fresh connection to the TdsServer.
                    new Thread(() =>
                    {
                        try
                        {
                            while (true)
                            {
                                TcpClient client = relay.AcceptTcpClient(), server = new TcpClient("127.0.0.1", sql.Port);
                                // Only the client-to-server direction is copied into sent. Replies
                                // are forwarded without a copy.
                                Pump(client.GetStream(), server.GetStream(), sent);
                                Pump(server.GetStream(), client.GetStream(), null);
                            }
                        }
                        catch (Exception) { }
                    }) { IsBackground = true }.Start();
                    var msg = new Ixdenex.MiddleWare.Business.Message();
                    // The connection string names the relay's port, so every byte the client sends
                    // passes through the relay.
                    Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection("Data Source=127.0.0.1," + ((IPEndPoint)relay.LocalEndpoint).Port + ";Initial Catalog=store;User ID=sa;Password=x", ref msg);
                    var global = (Ixdenex.MiddleWare.Business.GlobalHelper)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Ixdenex.MiddleWare.Business.GlobalHelper));
                    Ixdenex.MiddleWare.Service.GlobalHelper._Global = global;
                    job(global);
                    // Stopping the relay ends its accept loop, while pumps already running
                    // continue on background threads.
                    relay.Stop();
                }
                // The lock matches the one the pumps take, so the snapshot does not interleave
                // with a write in progress.
                lock (sent)
                {
                    byte[] bytes = sent.ToArray();
                    // TDS sends SQL text as UTF-16LE, but a statement can start at an odd offset
                    // in the stream. Decoding from byte 0 and again from byte 1 makes it readable
                    // in one of the two: bytes 01 41 00 give "A" only when read from offset 1.
                    return Encoding.Unicode.GetString(bytes) + Encoding.Unicode.GetString(bytes, 1, bytes.Length - 1);
                }
            }

            /// <summary>
            /// Copies one direction on its own background thread until the source ends or fails,
            /// mirroring each chunk into copy before forwarding it.
            /// </summary>
            private static void Pump(Stream from, Stream to, MemoryStream copy)
            {
                new Thread(() =>
                {
                    var buffer = new byte[8192];
                    try
                    {
                        for (int n; (n = from.Read(buffer, 0, buffer.Length)) > 0; )
                        {
                            if (copy != null)
                                lock (copy) copy.Write(buffer, 0, n);
                            to.Write(buffer, 0, n);
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }
        }

        [Fact]
        public void Account_products_log_in_through_the_account_procedure()
        {
            string sent = TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) => r.AccountLogin());
            // The account edition must log in through the sp_VipAccountLogin procedure, and no
            // statement may touch T_VipInfo.
            Assert.Contains("exec sp_VipAccountLogin @CardNo, @pwd, CardPwdNo2", sent);
            Assert.DoesNotContain("T_VipInfo", sent);
        }

        [Fact]
        public void Incremental_price_query_declares_the_last_upload_date()
        {
            string sent = TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) => r.PriceIncrement());
            Assert.Contains("and i.UpdateDate > @date", sent);
            // Parameterised commands reach the server through sp_executesql along with their
            // declaration text, which is why "@date datetime" appears in the captured bytes.
            Assert.Contains("@date datetime", sent);
        }
    }

    /// <summary>The Ele product sync (TigerEleHelper.SyncItem) against a local platform and the SQL Server stand-in.</summary>
    public class EleSyncItemTests
    {
        public class Runner : MarshalByRefObject
        {
            /// <summary>The SKU ids SyncItem returns for a shop whose products fill one page of 100 and one more.</summary>
            public int SyncedIds()
            {
                int port = TestSupport.FreePort();
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = new Thread(() =>
                {
                    // The server answers exactly two requests: a full page of 100 items, then a
                    // page with one item. Their ids 100-0 to 100-99 and 1-0 give 101 in all.
                    foreach (int count in new[] { 100, 1 })
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        var items = new System.Collections.Generic.List<object>();
                        for (int i = 0; i < count; i++)
                            items.Add(new { skuId = count + "-" + i, barCode = "69" + i });
                        byte[] reply = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { list = items }));
                        ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                        ctx.Response.Close();
                    }
                }) { IsBackground = true };
                server.Start();
                using (var sql = new SqlServer.TdsServer(0, TextWriter.Null))
                {
                    sql.Start();
                    var msg = new Ixdenex.MiddleWare.Business.Message();
                    Ixdenex.MiddleWare.Business.DBAccessHelper.MSSQLHandler.SetSqlConnection("Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x", ref msg);
                    var global = (Ixdenex.MiddleWare.Business.GlobalHelper)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Ixdenex.MiddleWare.Business.GlobalHelper));
                    global._MiddleWareArgs = new Ixdenex.MiddleWare.Models.MiddleWareArgs();
                    Ixdenex.MiddleWare.Service.GlobalHelper._Global = global;
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
                    var ele = typeof(Ixdenex.MiddleWare.Service.OtherUtility.TigerEleHelper);
                    // Running the static constructor first means it cannot later overwrite the url
                    // set just below.
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(ele.TypeHandle);
                    ele.GetField("url", flags).SetValue(null, "http://127.0.0.1:" + port + "/");
                    // The shop's authorisation is already cached as valid, as after a successful check.
                    var auth = Activator.CreateInstance(ele.GetNestedType("BranchAuthResult", System.Reflection.BindingFlags.NonPublic));
                    auth.GetType().GetProperty("Status").SetValue(auth, true);
                    ((System.Collections.IDictionary)ele.GetField("authCache", flags).GetValue(null))["shop1"] = auth;
                    // SyncItem returns a success flag, the SKU ids and a message, and the message
                    // is used as the assertion text when the flag is false.
                    var result = (Tuple<bool, System.Collections.Generic.List<string>, string>)ele.GetMethod("SyncItem", flags).Invoke(null, new object[] { "0001", "shop1", "key", "secret", 1 });
                    // The listener is closed once SyncItem returns, ending the server thread if it
                    // still waits for a request.
                    listener.Close();
                    Assert.True(result.Item1, result.Item3);
                    return result.Item2.Count;
                }
            }
        }

        [Fact]
        public void Ids_of_every_page_are_returned()
        {
            // 100 ids from the first page plus 1 from the second make 101.
            Assert.Equal(101, TestSupport.InDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (Runner r) => r.SyncedIds()));
        }
    }
}
