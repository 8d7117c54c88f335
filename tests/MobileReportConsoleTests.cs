using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalriDex;
using GalriDex.PluginSupport;
using Ixdenex.Abstracts;
using Ixdenex.MobileReport.Abstracts;
using Ixdenex.MobileReport.ClientModels;
using RalriTix.ClientModels;
using Ixdenex.MobileReport.Console;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The mobile-report console: its start from arguments or args.data, run as its own
    /// process, and its RPC client joined to a GalriDex server on loopback standing in for the
    /// report server (port 9991, the mobile-assistant port the console dials).
    /// </summary>
    public class MobileReportConsoleTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        private static readonly Assembly ConsoleAssembly = typeof(GlobalHelper).Assembly;

        private const string Exe = "Ixdenex.MobileReport.Console.exe";

        private static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        // ---- start: arguments, args.data, bad arguments -------------------------------------

        private static string CopyConsole()
        {
            var dir = TestSupport.TempDir("part033_");
            var from = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var f in Directory.GetFiles(from, "*.dll").Concat(new[] { Path.Combine(from, Exe) }))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            return dir;
        }

        /// <summary>Runs the console in dir, waits for its end and returns its error log.</summary>
        private static string Run(string dir, params string[] args)
        {
            var logDir = Path.Combine(dir, "log");
            if (Directory.Exists(logDir)) Directory.Delete(logDir, true);
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, Exe) + "\" " + string.Join(" ", args))
            { UseShellExecute = false, CreateNoWindow = true, WorkingDirectory = dir, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                if (!p.WaitForExit((int)Wait.TotalMilliseconds))
                {
                    p.Kill();
                    Assert.Fail("console did not end");
                }
                Assert.True(p.ExitCode == 0, p.StandardError.ReadToEnd());
            }
            return Directory.Exists(logDir)
                ? string.Concat(Directory.GetFiles(logDir, "error_*.log").Select(f => File.ReadAllText(f, Encoding.UTF8)))
                : "";
        }

        [Fact]
        public void Arguments_or_args_data_start_the_console_and_bad_ones_end_it()
        {
            var dir = CopyConsole();
            try
            {
                var argsData = Path.Combine(dir, "args.data");

                // Fewer than three arguments and no args.data: it ends at once and saves nothing.
                Assert.Equal("", Run(dir, "TigerMiddleWare", "S033"));
                Assert.False(File.Exists(argsData));

                // The middleware's arguments: tag, serial, product type, base64 SQL connection,
                // base64 URL. They are saved to args.data and the decoded connection is opened; with
                // no SQL Server here it ends at that step, as GlobalHelper.SetSqlConnection says.
                var good = new[] { "TigerMiddleWare", "S033", "Retail", B64(TestSupport.NoSqlServer), B64("http://127.0.0.1/MobileAssistant;") };
                Assert.Contains("设置sql链接发生错误", Run(dir, good));
                Assert.Equal(good, File.ReadAllLines(argsData, Encoding.UTF8));

                // Started again with no arguments, it reads args.data and takes the same path.
                Assert.Contains("设置sql链接发生错误", Run(dir));

                // A connection that is not base64 ends in the catch-all ("未知异常") before any
                // database step; the new arguments still replace args.data.
                var log = Run(dir, "TigerMiddleWare", "S033", "Retail", "not-base64!", B64("x"));
                Assert.Contains("未知异常", log);
                Assert.Contains("FormatException", log);
                Assert.DoesNotContain("设置sql链接发生错误", log);
                Assert.Equal("not-base64!", File.ReadAllLines(argsData, Encoding.UTF8)[3]);
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch { }
            }
        }

        // ---- the RPC client against a loopback report server ---------------------------------

        public class ReportServer : IMbobileReportServerRpc
        {
            public Func<ClientSignInRequest, ClientSignInResponse> OnSignIn;
            public readonly TaskCompletionSource<ClientSignInRequest> SignedIn = new TaskCompletionSource<ClientSignInRequest>();
            public int Synced;

            public Task<ClientSignInResponse> SignIn(ClientSignInRequest request)
            {
                SignedIn.TrySetResult(request);
                return Task.FromResult(OnSignIn(request));
            }

            public Task<bool> SendSheetWechatMessage(string msg_type, string openIdJson, string contentJson) => Task.FromResult(true);
            public Task<PluginFileMeta[]> GetPluginMetas() => Task.FromResult(new PluginFileMeta[0]);
            public Task<byte[]> GetPluginFileBody(string dir, string name, int offset, int count) => Task.FromResult(new byte[0]);
            public Task ReportPluginSynced() { Interlocked.Increment(ref Synced); return Task.FromResult(0); }
        }

        private sealed class Session : IDisposable
        {
            public RpcTcpServer Server;
            public object Instance;
            public string Token;
            public RpcChannel Channel;
            public readonly ReportServer Report = new ReportServer();
            public readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Disconnected = new ManualResetEventSlim();

            public void Dispose()
            {
                // The console retries its server for ever; without its token each later attempt
                // fails before it opens a socket (logged, then retried 20 s on), so no retry of this
                // session reaches the server of a later test.
                Instance?.GetType().GetField("token", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Instance, null);
                var client = Instance?.GetType().GetField("rpcClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Instance) as RpcTcpClient;
                try { client?.Dispose(); } catch { }
                Server?.Dispose();
            }
        }

        /// <summary>
        /// A report server on 127.0.0.1:9991, then the console's own SocketClientInstance for the
        /// mobile assistant, as Program.StartSocketPlugins makes it, pointed there by RpcHost.
        /// </summary>
        private static Session Start(Func<ClientSignInRequest, ClientSignInResponse> onSignIn)
        {
            var s = new Session();
            s.Report.OnSignIn = onSignIn;
            var options = new RpcTcpOptions(new IPEndPoint(IPAddress.Loopback, 9991),
                (channel, token) => { s.Token = token; return Task.FromResult(ValidateResponse.Succed(token)); })
            { AllowSynchronizeInvoke = true };
            s.Server = new RpcTcpServer(options);
            s.Server.AttachService<IMbobileReportServerRpc>(s.Report);
            s.Server.RegisterRemote<IMobileReportClient>();
            s.Server.ChannelConnected += (o, e) => { s.Channel = e.Channel; s.Connected.Set(); };
            s.Server.ChannelDisconnected += (o, e) => s.Disconnected.Set();
            s.Server.Start();

            var type = ConsoleAssembly.GetType("Ixdenex.MobileReport.Console.SocketClientInstance");
            type.GetField("RpcHost", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "127.0.0.1");
            s.Instance = Activator.CreateInstance(type, false, "mobilereport", "手机助手", "S033", SystemType.tigerv26);
            type.GetMethod("RunAsync").Invoke(s.Instance, null);
            return s;
        }

        [Fact]
        public async Task Console_signs_in_and_answers_the_servers_sql_action_over_loopback()
        {
            using (var s = Start(r => new ClientSignInResponse { Succed = true }))
            {
                Assert.True(s.Connected.Wait(Wait), "console did not connect");
                var request = await s.Report.SignedIn.Task.WithTimeout(Wait);

                // The channel token and the sign-in carry the serial and the system type; with no
                // store database the local version reads as its default -1.
                Assert.True(ChannelToken.TryParse(s.Token, out var token));
                Assert.Equal(SystemType.tigerv26, token.SystemType);
                Assert.Equal("S033", request.SerialNo);
                Assert.Equal(SystemType.tigerv26, request.SystemType);
                Assert.Equal(-1, request.DbVersion);
                Assert.Equal(1, s.Report.Synced);

                // The server calls the console's IMobileReportClient.InvokeSqlAction; a command the
                // store database cannot run comes back as a failed response, not a dropped call.
                var action = new ActionBase { Guid = "g1", Request = new ActionRequestBase { Command = "select 1" } };
                var proxy = s.Channel.GetRemoteProxy<IMobileReportClient>();
                var reply = await Task.Run(() => proxy.InvokeSqlAction(JsonTools.ObjectToByte(action)));
                var response = JsonTools.ByteToObject<ActionResultBase>(reply);
                Assert.False(response.ResultState);
                Assert.StartsWith("执行操作请求发生错误", response.Message);
                Assert.False(s.Disconnected.IsSet);
            }
        }

        [Fact]
        public async Task Console_drops_the_connection_when_sign_in_or_its_database_update_fails()
        {
            using (var s = Start(r => new ClientSignInResponse { Succed = false, ErrorMsg = "serial refused" }))
            {
                Assert.True(s.Connected.Wait(Wait), "console did not connect");
                Assert.True(s.Disconnected.Wait(Wait), "refused console stayed connected");
            }

            // Signed in, but the database update in the reply is a failed result.
            var failed = JsonTools.Compression(JsonTools.ObjectToByte(new ClientMobileReportResult<DbUpdateInstance>(null, false, "no update")), CompressionMode.Compress);
            using (var s = Start(r => new ClientSignInResponse { Succed = true, DbUpdateObject = failed }))
            {
                Assert.True(s.Connected.Wait(Wait), "console did not connect");
                await s.Report.SignedIn.Task.WithTimeout(Wait);
                Assert.True(s.Disconnected.Wait(Wait), "console kept a connection whose update failed");
            }

            // The sign-in call itself fails on the server: the console logs it and restarts.
            using (var s = Start(r => throw new InvalidOperationException("sign-in failed")))
            {
                Assert.True(s.Connected.Wait(Wait), "console did not connect");
                Assert.True(s.Disconnected.Wait(Wait), "console stayed connected after its sign-in failed");
                Assert.True(s.Report.SignedIn.Task.IsCompleted);
            }
        }

        // ---- paging of a report page by the console (sidePagination "server") -----------------

        [Fact]
        public void Server_side_page_sorts_searches_literally_and_sums_footers()
        {
            var ds = new DataSet();
            var t = ds.Tables.Add("t");
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("qty", typeof(decimal));
            t.Rows.Add("a 5% off", 1m);
            t.Rows.Add("b 50", 2m);
            t.Rows.Add("c", 3m);
            t.Rows.Add("d 5% x", 4m);

            var build = ConsoleAssembly.GetType("Ixdenex.MobileReport.Console.Services.MobileReportClient")
                .GetMethod("BuildPagedResponse", BindingFlags.Static | BindingFlags.NonPublic);
            Func<ActionBase, ActionResultBase> page = a => (ActionResultBase)build.Invoke(null, new object[] { a, ds });
            Func<ActionResultBase, string[]> names = r => JsonTools.ByteToObject<DataSet>(r.Result.ToArray()).Tables[0]
                .Rows.Cast<DataRow>().Select(x => (string)x["name"]).ToArray();

            // Sorted by ordername/order, then offset and limit; DataRows counts every row.
            var sorted = page(new ActionBase { sidePagination = "server", ordername = "qty", order = "desc", offset = 1, limit = 2 });
            Assert.True(sorted.ResultState);
            Assert.Equal(4, sorted.DataRows);
            Assert.Equal(new[] { "c", "b 50" }, names(sorted));
            Assert.Null(sorted.TotalFooterSum);

            // "%" in the search is a character, not a wildcard: "b 50" does not match; a column
            // the result lacks is skipped. Footers sum all matches and the page's rows.
            var found = page(new ActionBase
            {
                sidePagination = "server", searchText = "5%", ShowColumnNames = new[] { "name", "missing" },
                offset = 1, limit = 1, SumColumnNames = new[] { "qty" },
            });
            Assert.Equal(2, found.DataRows);
            Assert.Equal(new[] { "d 5% x" }, names(found));
            Assert.Equal(new object[] { "{ \"field\": \"qty\", \"value\":\"5\" }" }, found.TotalFooterSum);
            Assert.Equal(new object[] { "{ \"field\": \"qty\", \"value\":\"4\" }" }, found.PageFooterSum);

            // A null in a summed column adds nothing; the page still comes back.
            t.Rows.Add("e", DBNull.Value);
            var withNull = page(new ActionBase { sidePagination = "server", ordername = "name", order = "asc", offset = 3, limit = 2, SumColumnNames = new[] { "qty" } });
            Assert.True(withNull.ResultState);
            Assert.Equal(new object[] { "{ \"field\": \"qty\", \"value\":\"10\" }" }, withNull.TotalFooterSum);
            Assert.Equal(new object[] { "{ \"field\": \"qty\", \"value\":\"4\" }" }, withNull.PageFooterSum);
        }
    }

    internal static class TaskExtensions
    {
        public static async Task<T> WithTimeout<T>(this Task<T> task, TimeSpan wait)
        {
            if (await Task.WhenAny(task, Task.Delay(wait)) != task)
                throw new TimeoutException();
            return await task;
        }
    }
}
