/*
 * Checks the pay console in two ways. First it launches the console executable under mono with a
 * fixed argument list and passes only if the process is still running after four seconds; it then
 * kills the process. Then it calls ZenraVexHostService directly against an in-process
 * HttpListener. A POST must come back as a JSON HttpResponse carrying the content type and body
 * the listener received. A POST to a port nothing serves must come back with Succed false,
 * MemoryError false, an error message and no response.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using MiteDor.Console;
using Newtonsoft.Json;
using Xunit;

namespace Store.Tests
{
    public class PayConsoleTests
    {
        [Fact]
        public void Console_StartedWithTheMiddlewaresArguments_KeepsItsPayHostOpen()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MiteDor.Console.exe");
            // The database argument is a JSON object with Item1 to Item3, encoded as Base64 of its
            // UTF-8 bytes so it holds no spaces or quotes and stays a single command-line
            // argument.
            string db = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"Item1\":\"store\",\"Item2\":\"127.0.0.1\",\"Item3\":\"1433\"}"));
            // The executable path is quoted so a base directory containing spaces still reaches
            // mono as one argument.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" 1 0123456789abcdef0123456789abcdef 3 8080 False " + db)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var console = Process.Start(start))
            {
                // Reading stderr starts before the wait so a full pipe cannot stall the child; the
                // text is only used in the failure message when the process has already exited.
                var stderr = console.StandardError.ReadToEndAsync();
                try
                {
                    // A host that fails to open ends the process; an open one serves until killed.
                    Assert.False(console.WaitForExit(4000), "pay console exited: " + (console.HasExited ? stderr.Result : ""));
                }
                finally
                {
                    // Kill throws on a process that has already exited, hence the HasExited check.
                    if (!console.HasExited) console.Kill();
                    // The bounded wait lets the killed process finish ending before the using
                    // block disposes it.
                    console.WaitForExit(5000);
                }
            }
        }

        [Fact]
        public void HostService_RelaysAPost_AndReportsAFailedOneAsJson()
        {
            int port = TestSupport.FreePort();
            string url = "http://127.0.0.1:" + port + "/gateway/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                // The background task serves exactly one request and echoes "ContentType|body", so
                // one string comparison proves both the header and the payload arrived intact.
                var served = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.ContentType + "|" + body);
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                });

                IZenraVexHostService host = new ZenraVexHostService();
                Assert.True(host.Test());
                var ok = JsonConvert.DeserializeObject<HttpResponse>(host.PostWebRequest(url, "{\"amt\":\"1.00\"}", "application/json"));
                // Waiting on the task confirms the listener side finished; a fault inside it would
                // surface here as an AggregateException.
                Assert.True(served.Wait(10000));
                Assert.True(ok.Succed);
                Assert.Equal("application/json|{\"amt\":\"1.00\"}", ok.Response);
            }
            finally
            {
                listener.Stop();
            }

            // A freshly picked free port has no listener, so the connection fails and
            // PostWebRequest must report that as JSON rather than throw.
            var failed = JsonConvert.DeserializeObject<HttpResponse>(new ZenraVexHostService().PostWebRequest("http://127.0.0.1:" + TestSupport.FreePort() + "/", "x", "text/plain"));
            Assert.False(failed.Succed);
            Assert.False(failed.MemoryError);
            Assert.False(string.IsNullOrEmpty(failed.ErrorMsg));
            Assert.Null(failed.Response);
        }
    }
}
