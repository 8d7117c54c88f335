/*
 * Runs the plug-in host as a separate process from private copies whose config points every OCS
 * address at a loopback port owned by the test. Each test then checks the exit code, stderr, files
 * left in the plug-in folder, or the HTTP requests the host sends. CopyHost writes the config,
 * StartHost launches and drains stdout, and RunHost waits a bounded time for the end. Listen and
 * Reply act as the OCS. BuildPluginFolder compiles a recording plug-in with CodeDom next to the
 * interface library. Tests that leave the host running stop it in a finally block.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.CSharp;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The plug-in host run as its own process under Mono, as the middleware starts it.
    /// Each test runs a private copy of the host whose settings point its OCS addresses at a
    /// loopback port of the test.
    /// </summary>
    public class PluginHostTests
    {
        /// <summary>
        /// File name of the plug-in interface library; it is copied beside each built plug-in and
        /// referenced when compiling it.
        /// </summary>
        private const string VapDll = "Ixdenex.Abstracts.ValudAddedPlugins.dll";

        /// <summary>
        /// Test output directory; the interface library and Newtonsoft.Json.dll are copied from
        /// here.
        /// </summary>
        private static string Bin => AppDomain.CurrentDomain.BaseDirectory;

        private static string TempDir(string name)
        {
            return TestSupport.TempDir("part027_" + name + "_");
        }

        /// <summary>A copy of the host with its settings pointing at 127.0.0.1:ocsPort.</summary>
        private static string CopyHost(int ocsPort)
        {
            // The config is written as "<exe>.config" next to the executable so the runtime reads
            // it as the host's app settings; "&amp;" is the XML escape for the query string's "&",
            // and the resident-mode test shows {0} and {1} filled as id and systemType.
            string dir = PluginHost.CopyHost();
            File.WriteAllText(Path.Combine(dir, PluginHost.HostExeName + ".config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"OldOcsCustomerServiceUrl\" value=\"http://127.0.0.1:" + ocsPort + "/CustomerService\" />" +
                "<add key=\"OcsValueAddedSoftInfoUrl\" value=\"http://127.0.0.1:" + ocsPort + "/OCSService/GetValueAddedSoftInfo?id={0}&amp;systemType={1}\" />" +
                "</appSettings></configuration>");
            return dir;
        }

        private static Process StartHost(string hostDir, string args)
        {
            // Stdout is drained and discarded so a chatty host never blocks on a full pipe; stderr
            // is left for the caller to read.
            var p = Process.Start(PluginHost.StartInfo(hostDir, args));
            p.StandardOutput.ReadToEndAsync();
            return p;
        }

        /// <summary>Runs the host to its end (bounded); returns exit code and stderr.</summary>
        private static int RunHost(string hostDir, string args, out string stderr)
        {
            using (var p = StartHost(hostDir, args))
            {
                var err = p.StandardError.ReadToEndAsync();
                // After 60 seconds the host is killed and the test fails with the arguments in the
                // message instead of hanging.
                if (!p.WaitForExit(60000))
                {
                    p.Kill();
                    throw new TimeoutException("host did not end: " + args);
                }
                // This wait runs only after the bounded wait succeeded, so the process has fully
                // ended before ExitCode and the stderr result are read.
                p.WaitForExit();
                stderr = err.Result;
                return p.ExitCode;
            }
        }

        private static HttpListener Listen(int port, string path)
        {
            var listener = new HttpListener();
            // HttpListener prefixes must end with "/", so callers pass paths such as
            // "/CustomerService/".
            listener.Prefixes.Add("http://127.0.0.1:" + port + path);
            listener.Start();
            return listener;
        }

        private static void Reply(HttpListenerContext ctx, int status, string body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            // The status is set before the body is written, because the first write sends the
            // headers.
            ctx.Response.StatusCode = status;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        /// <summary>
        /// A plug-in library as the host expects one: a public class implementing IValueAddPlugin,
        /// beside Ixdenex.Abstracts.ValudAddedPlugins.dll. It records what the host hands it.
        /// </summary>
        private static string BuildPluginFolder(string libName)
        {
            string dir = TempDir("plugin");
            File.Copy(Path.Combine(Bin, VapDll), Path.Combine(dir, VapDll));
            // Init writes the five option values joined by "|" to init.txt in the plug-in's
            // directory and RunAsync writes run.txt; tests look for these two files to see what
            // the host did. Doubled quotes are verbatim-string escapes.
            const string src = @"
using System.IO; using System.Threading.Tasks; using Ixdenex.Abstracts.ValudAddedPlugins;
public class RecordingPlugin : IValueAddPlugin {
    StartupOptions o; bool running;
    public bool IsRunning { get { return running; } }
    public void Init(StartupOptions startupOptions) {
        o = startupOptions;
        File.WriteAllText(Path.Combine(o.Directory, ""init.txt""), string.Join(""|"", o.SystemType, o.SerialNo, o.ConnectionString, o.HostServer, o.Library));
    }
    public Task RunAsync() { running = true; File.WriteAllText(Path.Combine(o.Directory, ""run.txt""), ""ran""); return Task.FromResult(0); }
    public void Stop() { running = false; }
    public void Dispose() { }
}";
            // The output assembly lands in dir under libName, compiled against System, System.Core
            // and the copied interface library.
            var parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", Path.Combine(dir, VapDll) }, Path.Combine(dir, libName));
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, src);
            // On compile errors the compiler's output lines become the failure message.
            Assert.False(result.Errors.HasErrors, string.Join(Environment.NewLine, result.Output.Cast<string>()));
            return dir;
        }

        [Fact]
        public void RunPlugin_FindsTheLibraryLoadsItsPluginClassAndRunsIt()
        {
            string host = CopyHost(TestSupport.FreePort());
            string dir = BuildPluginFolder("Ixdenex.Middleware.Plugins.Sample.dll");
            // The expected init.txt shows the values of -t, -s, -c and -h reaching the plug-in
            // unchanged, while the full library path arrives as its file name only.
            using (var p = StartHost(host, "-t 41 -s SN0042 -c \"Data Source=127.0.0.1\" -p -h 127.0.0.1:9997 -l \"" + Path.Combine(dir, "Ixdenex.Middleware.Plugins.Sample.dll") + "\""))
            {
                try
                {
                    string run = Path.Combine(dir, "run.txt");
                    // HasExited ends the wait early if the host dies, so a crash fails the
                    // assertion below instead of waiting out the limit.
                    TestSupport.WaitFor(() => File.Exists(run) || p.HasExited, 60);
                    Assert.True(File.Exists(run), "the plug-in did not run");
                    // Library is passed as a path without -d: the folder comes from the path.
                    Assert.Equal("41|SN0042|Data Source=127.0.0.1|127.0.0.1:9997|Ixdenex.Middleware.Plugins.Sample.dll", File.ReadAllText(Path.Combine(dir, "init.txt")));
                    // A started plug-in keeps the host running.
                    Assert.False(p.HasExited);
                }
                finally
                {
                    // Stopping in finally keeps the host from outliving a failed assertion.
                    TestSupport.Stop(p);
                }
            }
        }

        [Fact]
        public void ArgumentsAsTheMiddlewareBuildsThem_AreRejectedAndTheHostEndsWithOne()
        {
            // 010 GlobalConsoleHandler.RunCorePluginConsole passes "-n <type> -c <serial> -t <cnstr> -l".
            string stderr;
            // The option parser rejects -n: the host must exit with 1 and name the unknown option
            // on stderr.
            int code = RunHost(CopyHost(TestSupport.FreePort()), "-n 9 -c SN0001 -t \"Data Source=127.0.0.1;Initial Catalog=store;Application Name=ralritix\" -l", out stderr);

            Assert.Equal(1, code);
            Assert.Contains("Option 'n' is unknown", stderr);
        }

        [Fact]
        public void MissingLibrary_EndsWithOneAfterTheOptionsParse()
        {
            string dir = TempDir("missing");
            string stderr;
            // The -d folder is empty, so the library named by -l is absent; the missing "ERROR(S)"
            // text in stderr shows the options parsed and the failure came later.
            int code = RunHost(CopyHost(TestSupport.FreePort()), "-t 1 -s SN0001 -c cn -p -l Ixdenex.Middleware.Plugins.EShop.dll -d \"" + dir + "\"", out stderr);

            Assert.Equal(1, code);
            Assert.DoesNotContain("ERROR(S)", stderr);
        }

        [Fact]
        public void LibraryWithoutPluginClass_EndsWithOne()
        {
            string dir = BuildPluginFolder("Ixdenex.Middleware.Plugins.Sample.dll");
            // A real assembly with no IValueAddPlugin class, under a plug-in-like name; the
            // compiled plug-in sits in the same folder, but -l names only this file.
            File.Copy(Path.Combine(Bin, "Newtonsoft.Json.dll"), Path.Combine(dir, "NotAPlugin.dll"));
            string stderr;
            int code = RunHost(CopyHost(TestSupport.FreePort()), "-t 1 -s SN0001 -c cn -p -h 127.0.0.1 -l NotAPlugin.dll -d \"" + dir + "\"", out stderr);

            Assert.Equal(1, code);
            // No init.txt means no plug-in class was initialised, including the compiled one
            // beside it.
            Assert.False(File.Exists(Path.Combine(dir, "init.txt")));
        }

        [Fact]
        public void EShopLibraryWithoutHostServer_AsksTheOldOcsForTheDeployAddress()
        {
            int port = TestSupport.FreePort();
            string dir = TempDir("eshop");
            // An empty file under the EShop library name. Without -h the host must ask the old OCS
            // for the deploy address before loading anything.
            File.WriteAllText(Path.Combine(dir, "Ixdenex.Middleware.Plugins.EShop.dll"), "");
            var listener = Listen(port, "/CustomerService/");
            Process host = null;
            try
            {
                // The context task exists before the host starts, so the first request the host
                // sends is the one captured.
                var got = listener.GetContextAsync();
                host = StartHost(CopyHost(port), "-t 1 -s SN0042 -c cn -p -l Ixdenex.Middleware.Plugins.EShop.dll -d \"" + dir + "\"");
                Assert.True(got.Wait(TimeSpan.FromSeconds(60)), "the host did not call the old OCS");
                var ctx = got.Result;
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // The host gets a 500 reply; the method, SOAPAction header and serial number in
                // the body are asserted from the captured request afterwards.
                Reply(ctx, 500, "");

                Assert.Equal("POST", ctx.Request.HttpMethod);
                Assert.Contains("ICustomerService/GetProductDeployAddress", ctx.Request.Headers["SOAPAction"]);
                Assert.Contains("SN0042", body);
            }
            finally
            {
                if (host != null) TestSupport.Stop(host);
                listener.Stop();
            }
        }

        [Fact]
        public void UpgradeMode_MovesTheUpgradeFilesInBeforeLoading()
        {
            string dir = TempDir("upgrade");
            string lib = Path.Combine(dir, "Ixdenex.Middleware.Plugins.EShop.dll");
            File.WriteAllText(lib, "old");
            // The upgrade folder holds a replacement library and a nested file; with -u the host
            // must move both into the plug-in folder, keeping the subfolder layout.
            Directory.CreateDirectory(Path.Combine(dir, "upgrade", "sub"));
            File.WriteAllText(Path.Combine(dir, "upgrade", "Ixdenex.Middleware.Plugins.EShop.dll"), "new");
            File.WriteAllText(Path.Combine(dir, "upgrade", "sub", "extra.txt"), "x");

            string stderr;
            int code = RunHost(CopyHost(TestSupport.FreePort()), "-t 1 -s SN0007 -c cn -p -u -h 127.0.0.1 -l Ixdenex.Middleware.Plugins.EShop.dll -d \"" + dir + "\"", out stderr);

            // The copied library is not a plug-in and the folder lacks the plug-in interface library.
            Assert.Equal(1, code);
            Assert.Equal("new", File.ReadAllText(lib));
            Assert.Equal("x", File.ReadAllText(Path.Combine(dir, "sub", "extra.txt")));
            // The upgrade folder itself is gone once its contents are moved.
            Assert.False(Directory.Exists(Path.Combine(dir, "upgrade")));
        }

        [Fact]
        public void ResidentMode_WithoutPluginFolders_EndsWithZero()
        {
            string stderr;
            // Without -l the host runs in resident mode; the fresh copy has no plug-in folders, so
            // there is nothing to start and it ends with 0.
            int code = RunHost(CopyHost(TestSupport.FreePort()), "-t 9 -s SN0001 -c cn", out stderr);

            Assert.Equal(0, code);
        }

        [Fact]
        public void ResidentMode_StartsEachRegisteredPluginAsItsOwnHostUnderTheTenantKey()
        {
            int port = TestSupport.FreePort();
            string host = CopyHost(port);
            // The folder name matches the "Type" the OCS reply returns below.
            Directory.CreateDirectory(Path.Combine(host, "zenberia"));
            File.WriteAllText(Path.Combine(host, "zenberia", "Ixdenex.Middleware.Plugins.ZenbeRia.dll"), "");
            var listener = Listen(port, "/OCSService/");
            Process p = null;
            try
            {
                // The resident host asks the new OCS what the serial number has registered.
                var first = listener.GetContextAsync();
                p = StartHost(host, "-t 9 -s SN0100 -c cn");
                Assert.True(first.Wait(TimeSpan.FromSeconds(60)), "the resident host did not ask the new OCS");
                Assert.Equal("SN0100", first.Result.Request.QueryString["id"]);
                Assert.Equal("9", first.Result.Request.QueryString["systemType"]);
                // Registered with no server address: the plug-in host started for it asks again,
                // under the tenant key, for the address it lacks.
                var second = listener.GetContextAsync();
                // The second context task is created before this reply, so the started plug-in
                // host's request cannot be missed. Empty HostName and IpAddress leave that host
                // without a server address.
                Reply(first.Result, 200, "[{\"Type\":\"zenberia\",\"TenantKey\":\"TK0100\",\"Server1\":{\"HostName\":\"\",\"IpAddress\":\"\"}}]");
                Assert.True(second.Wait(TimeSpan.FromSeconds(60)), "no plug-in host was started");
                Assert.Equal("TK0100", second.Result.Request.QueryString["id"]);
                // Answering the second request keeps the started plug-in host from being left
                // waiting while the test stops the resident host.
                Reply(second.Result, 200, "[{\"Type\":\"zenberia\",\"TenantKey\":\"TK0100\",\"Server1\":{\"HostName\":\"\",\"IpAddress\":\"\"}}]");
            }
            finally
            {
                if (p != null) TestSupport.Stop(p);
                listener.Stop();
            }
        }
    }
}
