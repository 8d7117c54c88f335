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
    /// The CylaNex console (016-018) as the middleware starts it: CylaNex.exe with a base64 JSON argument.
    /// No SQL Server runs here, so Open's database test fails and hosting waits for the database;
    /// the hosting step it then runs (DelopyWCF) is run by the test to show the API answering on loopback.
    /// </summary>
    [Collection("Part016_CylaNex")]
    public class Part016_CylaNexConsoleTests
    {
        static string Arg(int productType, int port)
        {
            string json = JsonConvert.SerializeObject(new { Port = port, SerialNo = "", ProductType = productType, DatabaseServer = "127.0.0.1" });
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        // APIController.State is a System.ServiceModel CommunicationState; read by name.
        static string State(APIController controller)
        {
            return typeof(APIController).GetProperty("State").GetValue(controller).ToString();
        }

        static Process RunExe(string arg, out string stderr)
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
            var p = Process.Start(psi);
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
        public void Part016_NotBase64Argument_EndsWithFormatException()
        {
            string stderr;
            using (var p = RunExe("not*base64", out stderr))
            {
                Assert.NotEqual(0, p.ExitCode);
                Assert.Contains("FormatException", stderr);
            }
        }

        [Fact]
        public void Part016_UnknownProduct_MainReturnsWithoutOpening()
        {
            string stderr;
            using (var p = RunExe(Arg(999, TestSupport.FreePort()), out stderr))
            {
                Assert.Equal(0, p.ExitCode);
                Assert.Equal("", stderr.Trim());
            }
        }

        [Fact]
        public void Part016_GoodArgument_WaitsForDatabase_ThenServesApiOnLoopback()
        {
            int port = TestSupport.FreePort();
            var controller = APIController.Instance;
            FieldInfo dbThreadField = typeof(APIController).GetField("dbThread", BindingFlags.Instance | BindingFlags.NonPublic);
            TextReader stdin = Console.In;
            try
            {
                // Main as the middleware runs it; stdin at its end lets Main's ReadLine return.
                Console.SetIn(new StringReader(""));
                typeof(APIController).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Arg((int)ProductType.虎威超市, port) } });

                Assert.Equal(ProductType.虎威超市, APIController.SavedArgs.Product.ProductType);
                Assert.True(ServiceRightsState.BasicRead);
                // No store database: Open leaves the host closed and a thread waits for the database.
                Assert.Equal("Closed", State(controller));
                var dbThread = (Thread)dbThreadField.GetValue(controller);
                Assert.True(dbThread.IsAlive);
                dbThread.Abort();

                // What the waiting thread does once the database answers, on a thread of its own as
                // there: Mono's mex (WSHttp) listener leaves an ambient TransactionScope on the thread
                // that opens the host, which would break SqlConnection.Open in later tests.
                Exception deployError = null;
                var deploy = new Thread(() =>
                {
                    try
                    {
                        typeof(APIController).GetMethod("DelopyWCF", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(controller, new object[] { APIController.SavedArgs });
                    }
                    catch (Exception ex) { deployError = ex; }
                });
                deploy.Start();
                Assert.True(deploy.Join(60000), "DelopyWCF did not return");
                Assert.Null(deployError);
                Assert.Equal("Opened", State(controller));

                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/CylaNex/Web/GetUnitInfo?whereStr=" + Uri.EscapeDataString("{not json"));
                request.Timeout = 20000;
                string body;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    body = reader.ReadToEnd();
                }
                Assert.Contains("\"State\":false", body);
                Assert.Contains("传入的条件数据解析失败", body);
            }
            finally
            {
                Console.SetIn(stdin);
                controller.Close();
            }
        }
    }

    /// <summary>
    /// Rules the API's jobs rest on: licence rights gate each interface, writes need conditions,
    /// start arguments are validated.
    /// </summary>
    [Collection("Part016_CylaNex")]
    public class Part018_CylaNexServiceRuleTests
    {
        [Fact]
        public void Part018_RegisterRights_HexDigitsMapToInterfaceRights()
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
        public void Part018_CallsWithoutRights_AreRefused()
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
        public void Part018_UpdateWithoutConditions_IsRefusedBeforeTheDatabase()
        {
            RightsHelper.SetRightsByOcs("1111111111111111");
            var result = new CylaNexBase().UpdateUnitInfo("{\"UnitNo\":\"01\"}", "UnitName", "[]");
            Assert.False(result.State);
            Assert.StartsWith("为防止误操作", result.Message);
        }

        [Fact]
        public void Part016_StartArguments_NeedPortServerAndSupportedProduct()
        {
            var product = APIController.SupportSystems().First(p => p.ProductType == ProductType.虎威超市);
            Assert.True(APIController.ValidateAPIArgs(new APIArgs { Port = 9008, DatabaseServer = "127.0.0.1", Product = product }));
            Assert.False(APIController.ValidateAPIArgs(new APIArgs { Port = 0, DatabaseServer = "127.0.0.1", Product = product }));
            Assert.False(APIController.ValidateAPIArgs(new APIArgs { Port = 9008, DatabaseServer = "", Product = product }));
            Assert.False(APIController.ValidateAPIArgs(new APIArgs { Port = 9008, DatabaseServer = "127.0.0.1", Product = null }));
            Assert.DoesNotContain(APIController.SupportSystems(), p => p.ProductType == ProductType.Retail);
        }
    }
}
