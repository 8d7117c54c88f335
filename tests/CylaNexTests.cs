using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using CylaNex.Service;
using CylaNex.Service.Utility;
using Newtonsoft.Json;
using Tiger.Utility.Product;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The CylaNex console as the middleware starts it: CylaNex.exe with a base64 JSON argument.
    /// Its database is a TdsServer of the test's own (or an address where nothing answers).
    /// </summary>
    [Collection("CylaNex")]
    public class CylaNexConsoleTests
    {
        static string Arg(int productType, int port, string server = "127.0.0.1")
        {
            string json = JsonConvert.SerializeObject(new { Port = port, SerialNo = "", ProductType = productType, DatabaseServer = server });
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        // APIController.State is a System.ServiceModel CommunicationState; read by name.
        static string State(APIController controller)
        {
            return typeof(APIController).GetProperty("State").GetValue(controller).ToString();
        }

        // CylaNex.exe in the test's output folder, run as the middleware starts it; its stdin stays open.
        static Process StartExe(string arg)
        {
            // CodeBase, not Location: the runner may shadow-copy the assembly away from its dependencies.
            string exe = new Uri(typeof(APIController).Assembly.CodeBase).LocalPath;
            bool mono = Type.GetType("Mono.Runtime") != null;
            var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + arg)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardInput = true,
                WorkingDirectory = Path.GetDirectoryName(exe),
            };
            return Process.Start(psi);
        }

        static Process RunExe(string arg, out string stderr)
        {
            var p = StartExe(arg);
            var err = p.StandardError.ReadToEndAsync();
            if (!p.WaitForExit(30000))
            {
                p.Kill();
                Assert.Fail("CylaNex.exe did not end");
            }
            stderr = err.Result;
            return p;
        }

        [Fact]
        public void NotBase64Argument_EndsWithFormatException()
        {
            string stderr;
            using (var p = RunExe("not*base64", out stderr))
            {
                Assert.NotEqual(0, p.ExitCode);
                Assert.Contains("FormatException", stderr);
            }
        }

        [Fact]
        public void UnknownProduct_MainReturnsWithoutOpening()
        {
            string stderr;
            using (var p = RunExe(Arg(999, TestSupport.FreePort()), out stderr))
            {
                Assert.Equal(0, p.ExitCode);
                Assert.Equal("", stderr.Trim());
            }
        }

        // Main as the middleware runs it, on a thread of its own (Mono's mex listener leaves an ambient
        // TransactionScope on the thread that opens the host); stdin at its end lets ReadLine return.
        static void RunMain(string server, int port)
        {
            TextReader stdin = Console.In;
            Console.SetIn(new StringReader(""));
            string json = JsonConvert.SerializeObject(new { Port = port, SerialNo = "", ProductType = (int)ProductType.虎威超市, DatabaseServer = server });
            var main = new Thread(() => typeof(APIController).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) } }));
            main.Start();
            bool ended = main.Join(60000);
            Console.SetIn(stdin);
            Assert.True(ended, "Main did not return");
        }

        // A GET on the opened API (a failing status throws); the document page is GB2312.
        static string Get(string url, Encoding encoding)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = 20000;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                return reader.ReadToEnd();
            }
        }

        // The GET once the program has opened the API (within a minute of its start).
        static string GetOnceOpen(string url, Encoding encoding)
        {
            string reply = null;
            Assert.True(TestSupport.WaitFor(() =>
            {
                try { reply = Get(url, encoding); return true; }
                catch (WebException) { return false; }
            }, 60), "the API did not open");
            return reply;
        }

        [Fact]
        public void DatabaseDown_ApiStaysClosedWhileAThreadWaits()
        {
            var controller = APIController.Instance;
            try
            {
                // Nothing answers on port 1; the server value goes into the connection string, so it
                // carries a short Connect Timeout (the default 15 s is spent retrying the refusal).
                RunMain("127.0.0.1,1;Connect Timeout=1", TestSupport.FreePort());
                Assert.Equal(ProductType.虎威超市, APIController.SavedArgs.Product.ProductType);
                Assert.True(ServiceRightsState.BasicRead);
                Assert.Equal("Closed", State(controller));
                var dbThread = (Thread)typeof(APIController).GetField("dbThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
                Assert.True(dbThread.IsAlive);
                dbThread.Abort();
            }
            finally
            {
                controller.Close();
            }
        }

        [Fact]
        public void DatabaseDown_CloseEndsTheThreadThatWaits()
        {
            var controller = APIController.Instance;
            RunMain("127.0.0.1,1;Connect Timeout=1", TestSupport.FreePort());
            var dbThread = (Thread)typeof(APIController).GetField("dbThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
            // Close while the thread sleeps out its 30 s before the next try.
            Assert.True(TestSupport.WaitFor(() => dbThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin, 20));
            controller.Close();
            bool ended = dbThread.Join(5000);
            if (!ended)
                dbThread.Abort();
            Assert.True(ended, "the database wait outlived Close");
        }

        // CylaNex.exe as the middleware starts it, on a TdsServer of the test's own; job gets its port.
        static void WithProgram(TextWriter sqlLog, Action<int> job)
        {
            using (var sql = new SqlServer.TdsServer(0, sqlLog))
            {
                sql.Start();
                int port = TestSupport.FreePort();
                Process p = StartExe(Arg((int)ProductType.虎威超市, port, "127.0.0.1," + sql.Port));
                try
                {
                    job(port);
                }
                finally
                {
                    TestSupport.Stop(p);
                }
            }
        }

        [Fact]
        public void DatabaseAnswers_MainOpensTheApi_AndFlowQueriesNameTheirTable()
        {
            var log = new StringWriter();
            // The program itself: its WCF host in this runner, after the application domains that
            // other tests unload, has brought Mono down now and then.
            WithProgram(TextWriter.Synchronized(log), port =>
            {
                // A sale-flow query: its model names table and columns in the named attribute form.
                string url = "http://127.0.0.1:" + port + "/CylaNex/Web/GetSaleFlow1?whereStr=" + Uri.EscapeDataString("[{\"AttributeName\":\"ItemNo\",\"Value\":\"01\",\"Symbols\":0,\"Relation\":0}]");
                Assert.Contains("\"State\":true", GetOnceOpen(url, Encoding.UTF8));
            });
            Assert.Contains("item_no as item_no", log.ToString());
            Assert.Contains("from pos_t_saleflow", log.ToString());
        }

        [Fact]
        public void DocumentPage_ListsTheMethodsWithItsScriptsAndStylesheet()
        {
            // The program itself: the page reads its files from the program's folder.
            WithProgram(TextWriter.Null, port =>
            {
                string page = GetOnceOpen("http://127.0.0.1:" + port + "/CylaNex/Web/document.html", Encoding.GetEncoding("GB2312"));
                Assert.Contains(">/GetUnitInfo?whereStr={whereStr}</a><br/>Soap方式:W83ResultInfo GetUnitInfo(String whereStr)", page);
                Assert.DoesNotContain("找不到", page);
            });
        }
    }

    /// <summary>
    /// Rules the API's jobs rest on: licence rights gate each interface, writes need conditions,
    /// start arguments are validated.
    /// </summary>
    [Collection("CylaNex")]
    public class CylaNexServiceRuleTests
    {
        [Fact]
        public void RegisterRights_HexDigitsMapToInterfaceRights()
        {
            // "8001" = 1000 0000 0000 0001: basic read and super rights only.
            RightsHelper.SetRights("8001");
            Assert.True(ServiceRightsState.BasicRead);
            Assert.False(ServiceRightsState.BasicWrite);
            Assert.False(ServiceRightsState.VipInterface);
            Assert.False(ServiceRightsState.AutoInterface);
            Assert.True(ServiceRightsState.SuperRights);
        }

        [Fact]
        public void CallsWithoutRights_AreRefused()
        {
            RightsHelper.SetRightsByOcs("0000000000000000");
            var service = new CylaNexBase();
            var read = service.GetUnitInfo("[]");
            Assert.False(read.State);
            Assert.Equal("没有权限使用此功能", read.Message);
            var write = service.UpdateUnitInfo("{}", "UnitName", "[]");
            Assert.False(write.State);
            Assert.Equal("没有权限使用此功能", write.Message);
        }

        [Fact]
        public void UpdateWithoutConditions_IsRefusedBeforeTheDatabase()
        {
            RightsHelper.SetRightsByOcs("1111111111111111");
            var result = new CylaNexBase().UpdateUnitInfo("{\"UnitNo\":\"01\"}", "UnitName", "[]");
            Assert.False(result.State);
            Assert.StartsWith("为防止误操作", result.Message);
        }

        [Fact]
        public void StartArguments_NeedPortServerAndSupportedProduct()
        {
            var product = APIController.SupportSystems().First(p => p.ProductType == ProductType.虎威超市);
            Assert.True(APIController.ValidateAPIArgs(new APIArgs { Port = 9008, DatabaseServer = "127.0.0.1", Product = product }));
            Assert.False(APIController.ValidateAPIArgs(new APIArgs { Port = 0, DatabaseServer = "127.0.0.1", Product = product }));
            Assert.False(APIController.ValidateAPIArgs(new APIArgs { Port = 9008, DatabaseServer = "", Product = product }));
            Assert.False(APIController.ValidateAPIArgs(new APIArgs { Port = 9008, DatabaseServer = "127.0.0.1", Product = null }));
            Assert.DoesNotContain(APIController.SupportSystems(), p => p.ProductType == ProductType.Retail);
        }

        [Fact]
        public void DeleteOnAColumnThatIsNoDeleteKey_IsRefused()
        {
            // W83BranchStock (wh_stock) marks no column as a delete key, so the condition would be
            // dropped and "delete wh_stock" would empty the whole table.
            RightsHelper.SetRightsByOcs("1111111111111111");
            var result = new CylaNexBase().DeleteItemStockInfo("[{\"AttributeName\":\"ItemNo\",\"Symbols\":0,\"Relation\":0,\"Value\":\"A1\"}]");
            Assert.False(result.State);
            Assert.Equal("删除条件字段不是删除键！", result.Message);
        }

        [Fact]
        public void WriteOnANameTheModelLacks_IsRefusedBeforeTheDatabase()
        {
            // Names are case-sensitive: "unitNo" matches no property of W83TYUnitInfo, so no where
            // clause would be built and the whole ba_unit_info would be deleted or updated.
            RightsHelper.SetRightsByOcs("1111111111111111");
            var log = new StringWriter();
            using (var sql = new SqlServer.TdsServer(0, TextWriter.Synchronized(log)))
            {
                sql.Start();
                DBHelper.SetConnection("server=127.0.0.1," + sql.Port + ";uid=dbuser;pwd=x;database=store");
                string where = "[{\"AttributeName\":\"unitNo\",\"Symbols\":0,\"Relation\":0,\"Value\":\"01\"}]";
                var delete = new CylaNexBase().DeleteUnitInfo(where);
                var update = new CylaNexBase().UpdateUnitInfo("{\"UnitNo\":\"01\",\"UnitName\":\"box\"}", "UnitName", where);
                Assert.Equal("删除条件字段不是删除键！", delete.Message);
                Assert.Equal("修改条件字段不存在！", update.Message);
            }
            Assert.DoesNotContain("ba_unit_info", log.ToString());
        }
    }
}
